using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Dorrevia.T4CClient.Utils
{

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Selects the appropriate data template based on the datatype and editability of an input/output model.
    /// </summary>
    public class DatatypeSelectorIO : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the data template used for Enum input/output models.
        /// </summary>
        public DataTemplate EnumTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data template used for Integer input/output models.
        /// </summary>
        public DataTemplate IntegerTemplate { get; set; }

        /// <summary>
        /// Selects the appropriate <see cref="DataTemplate"/> based on the datatype and editability of the provided <see cref="InputOutputModel"/> item.
        /// </summary>
        /// <param name="item">The data object being presented.</param>
        /// <param name="container">The <see cref="DependencyObject"/> in which the template is presented.</param>
        /// <returns>
        /// The <see cref="DataTemplate"/> that should be used to represent the provided item.
        /// Returns the base selector template if <paramref name="item"/> is not an <see cref="InputOutputModel"/>.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            InputOutputModel info = item as InputOutputModel;
            DataTemplate d = null;

            if (info != null)
            {
                // IOModel and its Datatype must be non-null. Like the parameter selector, this
                // first if stands apart from the chain, and an editable Enum keeps EnumTemplate
                // because no later branch matches it.
                if (info.IOModel.Datatype.ToUpper() == ("Enum").ToUpper() && !info.IOModel.ReadOnly)
                {
                    d = EnumTemplate;
                }
                if (info.IOModel.Datatype.ToUpper() == ("Enum").ToUpper() && info.IOModel.ReadOnly)
                {
                    d = IntegerTemplate;
                }
                else if (info.IOModel.Datatype.ToUpper() == ("INT") || info.IOModel.Datatype.ToUpper() == ("FLOAT") || info.IOModel.Datatype.ToUpper() == ("DOUBLE"))
                {
                    d = IntegerTemplate;
                }
                else if (info.IOModel.Datatype.ToUpper() == ("BIT") && info.IOModel.ReadOnly)
                {
                    d = IntegerTemplate;
                }
                else if (info.IOModel.Datatype.ToUpper() == ("BIT") && !info.IOModel.ReadOnly)
                {
                    d = EnumTemplate;
                }
            }
            // Items that are not InputOutputModel defer to the base selector.
            if (info == null) d = base.SelectTemplate(item, container);
            return d;
        }
    }


}
