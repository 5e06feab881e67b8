/*
 * Pairs an alarm name with its values as a bindable object; each setter stores the string and
 * raises PropertyChanged under the property's own name.
 */
namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// class to view RPCFormat
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class RPCAlarmDetails : System.ComponentModel.INotifyPropertyChanged
    {
        #region "Declaration"

        private string name;
        private string values;

        #endregion "Declaration"

        #region "Properties"

        public string AlarmName
        {
            get { return name; }
            set
            {
                // The backing field is called name, but the notification uses the property name
                // AlarmName, because that is what bindings watch.
                name = value;
                NotifyPropertyChanged("AlarmName");
            }
        }

        public string Values
        {
            get { return values; }
            set
            {
                values = value;
                NotifyPropertyChanged("Values");
            }
        }

        #endregion "Properties"

        /// <summary>
        /// INotify Property Changed
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Raises nothing when no handler has subscribed, which avoids invoking a null
            // delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
