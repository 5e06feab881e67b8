/*
 * Describes one alarm row as a bindable object: names, menu code, start and end times, priority,
 * limit, values, help text, row position, identifier, visibility and a search-match flag. Every
 * setter writes its private field and then calls NotifyPropertyChanged with the matching property
 * name, so a bound list redraws after each assignment, even when the value is unchanged. Times,
 * priority and limit are kept as plain strings, and nothing here parses, orders or validates them.
 */
namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// class to view RPCFormat
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class RPCAlarmModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region "Declaration"

        private string alarmName;

        private string alarmGroupName;

        private string menuCode;

        private string startTime;

        private string endTime;

        private string priority;

        private string limit;

        private string values;

        private string helpText;

        /// <summary>
        /// Starts at zero; nothing in this class keeps it in step with the row's actual position in
        /// any collection.
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// Held as a string, unlike the integer UniqueID on ManualIOModel, so comparing identifiers
        /// across the two types needs a conversion.
        /// </summary>
        private string uniqueID;

        /// <summary>
        /// Defaults to Visibility.Visible, the enumeration's zero value, so a new row is shown
        /// until a caller changes it.
        /// </summary>
        private System.Windows.Visibility visibility;

        /// <summary>
        /// Starts false; callers must set it, because nothing in this class compares any text
        /// against search keywords.
        /// </summary>
        private bool isContainsSerachKeywords;

        #endregion "Declaration"

        #region "Properties"

        public string AlarmName
        {
            get { return alarmName; }
            set
            {
                alarmName = value;
                NotifyPropertyChanged("AlarmName");
            }
        }

        public string AlarmGroupName
        {
            get { return alarmGroupName; }
            set
            {
                alarmGroupName = value;
                NotifyPropertyChanged("AlarmGroupName");
            }
        }

        public string MenuCode
        {
            get { return menuCode; }
            set
            {
                menuCode = value;
                NotifyPropertyChanged("MenuCode");
            }
        }

        public string StartTime
        {
            get { return startTime; }
            set
            {
                startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        public string EndTime
        {
            get { return endTime; }
            set
            {
                endTime = value;
                NotifyPropertyChanged("EndTime");
            }
        }

        public string Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                NotifyPropertyChanged("Priority");
            }
        }

        public string Limit
        {
            get { return limit; }
            set
            {
                limit = value;
                NotifyPropertyChanged("Limit");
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

        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                NotifyPropertyChanged("RowIndex");
            }
        }

        public string HelpText
        {
            get { return helpText; }
            set
            {
                helpText = value;
                NotifyPropertyChanged("HelpText");
            }
        }

        public string UniqueID
        {
            get { return uniqueID; }
            set
            {
                uniqueID = value;
                NotifyPropertyChanged("UniqueID");
            }
        }

        public System.Windows.Visibility Visibility
        {
            get { return visibility; }
            set
            {
                // Raising under the name Visibility lets a binding on this property hide or
                // collapse a row without removing it from its collection.
                visibility = value;
                NotifyPropertyChanged("Visibility");
            }
        }

        public bool IsContainsSerachKeywords
        {
            get { return isContainsSerachKeywords; }
            set
            {
                isContainsSerachKeywords = value;
                NotifyPropertyChanged("IsContainsSerachKeywords");
            }
        }

        #endregion "Properties"

        /// <summary>
        /// INotify Property Changed
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // When nothing has subscribed the event is null, so no notification is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
