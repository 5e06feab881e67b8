/*
 * Holds one entry's data as a bindable object: identifier, name, current and override values,
 * label, group, data type, unit, allowed enum strings and three flags. Each setter stores its
 * value in a private field and then calls NotifyPropertyChanged with the property's own name, so a
 * bound view refreshes after every assignment, even when the value is unchanged. Nothing here
 * checks or converts values.
 */
using System;

namespace Dorrevia.T4CClient.models
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ManualIOModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region "Variable Initialization"

        /// <summary>
        /// Until they are assigned, fields keep their defaults: zero for uniqueID, null for every
        /// string and for enums, and false for each flag.
        /// </summary>
        private int uniqueID;
        private string name;
        /// <summary>
        /// Backs the Value property despite its plural name; Value and OverrideValues are stored
        /// separately, and nothing here keeps them in step.
        /// </summary>
        private string values;
        private string overrideValues;
        private string label;
        private string groupname;
        private string datatype;
        private bool readOnly;
        private bool isFavourite;
        private bool isManualVisible;
        private string unit;
        /// <summary>
        /// Backs the Enum property and holds only the array reference, so editing the array's
        /// elements in place raises no change notification.
        /// </summary>
        private string[] enums;

        #endregion "Variable Initialization"

        #region "Properties"

        /// <summary>
        /// UniqueID.
        /// </summary>
        public int UniqueID
        {
            get { return uniqueID; }
            set
            {
                uniqueID = value;
                // The string passed must match the property name exactly, because binding
                // listeners compare it with the property they watch; a misspelling silently stops
                // updates.
                NotifyPropertyChanged("UniqueID");
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Value.
        /// </summary>
        public string Value
        {
            get { return values; }
            set
            {
                values = value;
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Label.
        /// </summary>
        public string Label
        {
            get { return label; }
            set
            {
                label = value;
                NotifyPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Override Value.
        /// </summary>
        public string OverrideValues
        {
            get { return overrideValues; }
            set
            {
                overrideValues = value;
                NotifyPropertyChanged("OverrideValues");
            }
        }

        /// <summary>
        /// Group Name.
        /// </summary>
        public string Groupname
        {
            get { return groupname; }
            set
            {
                groupname = value;
                NotifyPropertyChanged("Groupname");
            }
        }

        /// <summary>
        /// ReadOnly.
        /// </summary>
        public bool Readonly
        {
            // The field is spelled readOnly, but the property and its notification name are
            // spelled Readonly; bindings must use the property spelling.
            get { return readOnly; }
            set
            {
                readOnly = value;
                NotifyPropertyChanged("Readonly");
            }
        }

        /// <summary>
        /// IsFavourite.
        /// </summary>
        public bool IsFavourite
        {
            get { return isFavourite; }
            set
            {
                isFavourite = value;
                NotifyPropertyChanged("IsFavourite");
            }
        }

        /// <summary>
        /// IsManualVisible.
        /// </summary>
        public bool IsManualVisible
        {
            get { return isManualVisible; }
            set
            {
                isManualVisible = value;
                NotifyPropertyChanged("IsManualVisible");
            }
        }

        /// <summary>
        /// Datatype.
        /// </summary>
        public string Datatype
        {
            get { return datatype; }
            set
            {
                datatype = value;
                NotifyPropertyChanged("Datatype");
            }
        }

        /// <summary>
        /// Enum.
        /// </summary>
        public string[] Enum
        {
            get { return enums; }
            set
            {
                // Assigning any array, including null, raises Enum. To make a view show changed
                // options, assign a fresh array rather than mutating the current one.
                enums = value;
                NotifyPropertyChanged("Enum");
            }
        }

        /// <summary>
        /// Unit.
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                NotifyPropertyChanged("Unit");
            }
        }

        #endregion "Properties"

        #region INotifyPropertyChanged Members

        /// <summary>
        /// INotify Property Changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter in the class routes through here; each call builds a new
        /// PropertyChangedEventArgs and passes this model as the sender.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so this check turns the notification into a
            // no-op instead of a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members
    }
}
