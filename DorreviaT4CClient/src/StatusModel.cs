/*
 * Holds one status entry for WPF binding. Only IsSelectedForPlotting, Count and Value raise
 * PropertyChanged, and they do so on every assignment. Name, VarName and Label are stored
 * silently.
 */
using System.ComponentModel;
namespace Dorrevia.T4CClient
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class StatusModel : INotifyPropertyChanged
    {
        #region Public Properties
        public bool IsSelectedForPlotting
        {
            get
            {
                return mIsSelectedForPlotting;
            }
            set
            {
                mIsSelectedForPlotting = value;
                NotifyPropertyChanged("IsSelectedForPlotting");
            }
        }

        /// <summary>
        /// Name, VarName and Label raise no notification, so a bound view shows a later change only
        /// when the binding re-reads the property.
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        public string VarName
        {
            get
            {
                return mVarName;
            }
            set
            {
                mVarName = value;
            }
        }

        public string Label
        {
            get
            {
                return mLabel;
            }
            set
            {
                mLabel = value;
            }
        }

        /// <summary>
        /// Count is held as text, like Value, and the setter neither parses nor checks it.
        /// </summary>
        public string Count
        {
            get
            {
                return mCount;
            }
            set
            {
                mCount = value;
                NotifyPropertyChanged("Count");
            }
        }

        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
                NotifyPropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Private Methods

        /// <summary>
        /// Calls every attached handler synchronously and does nothing when none is attached.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// Every string field starts as "" rather than null, so a fresh entry returns empty text
        /// from each string property.
        /// </summary>
        private bool mIsSelectedForPlotting = false;
        private string mName = "";
        private string mValue = "";
        private string mLabel = "";
        private string mCount = "";
        private string mVarName = "";
        #endregion
    }
}
