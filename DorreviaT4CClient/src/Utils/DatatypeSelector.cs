using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Dorrevia.T4CClient.Utils
{
    /// <summary>
    /// Provides a data template selector that chooses the appropriate data template
    /// based on the datatype and properties of a parameter model.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DatatypeSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the data template for Boolean parameters.
        /// </summary>
        public DataTemplate BooleanTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data template for Enum parameters.
        /// </summary>
        public DataTemplate EnumTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data template for Integer parameters.
        /// </summary>
        public DataTemplate IntegerTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data template for AccessType parameters.
        /// </summary>
        public DataTemplate AccessTemplate { get; set; }
        /// <summary>
        /// Gets or sets the data template for String parameters.
        /// </summary>
        public DataTemplate StringTemplate { get; set; }

        /// <summary>
        /// Selects the appropriate <see cref="DataTemplate"/> based on the datatype and editability of the given parameter item.
        /// </summary>
        /// <param name="item">The data object being presented.</param>
        /// <param name="container">The <see cref="DependencyObject"/> in which the template is presented.</param>
        /// <returns>
        /// The <see cref="DataTemplate"/> that should be used to represent the provided item.
        /// Returns the base selector template if <paramref name="item"/> is not a <see cref="ParameterModel"/>.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ParameterModel info = item as ParameterModel;
            DataTemplate d = null;

            if (info != null)
            {
                // This is a separate if, not part of the chain below. An editable Enum keeps
                // EnumTemplate only because the next if is false and no later branch matches
                // "ENUM". A final else that assigns d would overwrite it.
                if (info.Datatype.ToUpper() == ("Enum").ToUpper() && !info.ReadOnly)
                {
                    d = EnumTemplate;
                }
                if (info.Datatype.ToUpper() == ("Enum").ToUpper() && info.ReadOnly)
                {
                    // A read-only Enum is shown with the numeric template rather than a selectable
                    // list.
                    d = IntegerTemplate;
                }
                else if (info.Datatype.ToUpper() == ("BOOL"))
                {
                    d = BooleanTemplate;
                }
                else if (info.Datatype.ToUpper() == ("INT") || info.Datatype.ToUpper() == ("FLOAT") || info.Datatype.ToUpper() == ("DOUBLE"))
                {
                    d = IntegerTemplate;
                }
                else if (info.Datatype.ToUpper() == ("STRING"))
                {
                    d = StringTemplate;
                }
                else if (info.Datatype.ToUpper() == ("BIT") && info.ReadOnly)
                {
                    // BIT follows the same split as Enum: read-only values are numeric, and
                    // editable values are chosen from a list.
                    d = IntegerTemplate;
                }
                else if (info.Datatype.ToUpper() == ("BIT") && !info.ReadOnly)
                {
                    d = EnumTemplate;
                }
                else if (info.Datatype.ToUpper() == ("ALENUM"))
                {
                    d = AccessTemplate;
                }
            }
            // Any datatype not listed leaves d null. Items that are not ParameterModel defer to
            // the base selector.
            if (info == null) d = base.SelectTemplate(item, container);
            return d;
        }
    }
}
