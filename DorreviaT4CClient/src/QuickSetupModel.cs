/*
 * Holds one quick-setup row for WPF binding, with each public property wrapping a private field.
 * Every setter raises PropertyChanged with its own property name on each assignment, whether or
 * not the value changed. No setter validates its input or keeps any property in step with another.
 */
using System.ComponentModel;
namespace Dorrevia.T4CClient
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class QuickSetupModel : INotifyPropertyChanged
    {
        public string ParameterName

        {
            get
            {
                return mParameterName;
            }
            set
            {
                mParameterName = value;
                NotifyPropertyChanged("ParameterName");
            }
        }

        /// <summary>
        /// ParameterValue is a float and Value below is a string. Neither setter converts or copies
        /// into the other, so setting one leaves the other unchanged.
        /// </summary>
        public float ParameterValue
        {
            get
            {
                return mParameterValue;
            }
            set
            {
                mParameterValue = value;
                NotifyPropertyChanged("ParameterValue");
            }
        }

        /// <summary>
        /// Starts at 0. The setter accepts any int, including negatives or values past the end of
        /// Enums, without checking.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return mSelectedIndex;
            }
            set
            {
                mSelectedIndex = value;
                NotifyPropertyChanged("SelectedIndex");
            }
        }

        public string UniqueID
        {
            get
            {
                return mUniqueID;
            }
            set
            {
                mUniqueID = value;
                NotifyPropertyChanged("UniqueID");
            }
        }

        public string ToolTipText
        {
            get
            {
                return mToolTipText;
            }
            set
            {
                mToolTipText = value;
                NotifyPropertyChanged("ToolTipText");
            }
        }

        /// <summary>
        /// Unlike the string fields, mEnums has no initializer and starts null. Reading Enums on a
        /// fresh row returns null until an array is assigned, and changing an element of the array
        /// raises nothing.
        /// </summary>
        public string[] Enums
        {
            get
            {
                return mEnums;
            }
            set
            {
                mEnums = value;
                NotifyPropertyChanged("Enums");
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

        /// <summary>
        /// The property is spelled IsComboBoxVisibile, and the notification string repeats that
        /// spelling. A binding must use the name exactly as written to receive updates.
        /// </summary>
        public bool IsComboBoxVisibile
        {
            get
            {
                return mIsComboBoxVisibile;
            }
            set
            {
                mIsComboBoxVisibile = value;
                NotifyPropertyChanged("IsComboBoxVisibile");
            }
        }

        /// <summary>
        /// IsTextBoxVisible and IsParameterVisible, like IsComboBoxVisibile, start false until code
        /// sets them.
        /// </summary>
        public bool IsTextBoxVisible
        {
            get
            {
                return mIsTextBoxVisible;
            }
            set
            {
                mIsTextBoxVisible = value;
                NotifyPropertyChanged("IsTextBoxVisible");
            }
        }

        public bool IsParameterVisible
        {
            get
            {
                return mIsParameterVisible;
            }
            set
            {
                mIsParameterVisible = value;
                NotifyPropertyChanged("IsParameterVisible");
            }
        }

        public string ParameterUnit
        {
            get
            {
                return mParameterUnit;
            }
            set
            {
                mParameterUnit = value;
                NotifyPropertyChanged("ParameterUnit");
            }
        }

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Private Methods

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise it calls every handler synchronously
        /// before the setter returns.
        /// </summary>
        private void NotifyPropertyChanged(string pPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }
        #endregion

        #region Private Variables
        private string mParameterName;
        private float mParameterValue;
        private string[] mEnums;
        private bool mIsComboBoxVisibile;
        private bool mIsTextBoxVisible;
        private bool mIsParameterVisible;
        private string mValue = string.Empty;
        private string mUniqueID = string.Empty;
        private int mSelectedIndex = 0;
        private string mToolTipText = string.Empty;
        private string mParameterUnit = string.Empty;
        #endregion
    }
}
