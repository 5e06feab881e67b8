/*
 * Holds one parameter's data and display state for WPF data binding, with each public property
 * wrapping a private field. Only some setters call NotifyPropertyChanged so that bound controls
 * refresh. Value raises the event only when the new string differs from the stored one, while the
 * other notifying setters raise it on every assignment. Setters that do not notify, such as Key,
 * Unit or Description, are read when a binding first evaluates, so a later change reaches the view
 * only if something else makes the binding re-read it. Field initializers give each new instance
 * white and black brushes, a dark gray circle brush, Visible visibilities and empty arrays rather
 * than null.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The attribute keeps the whole class out of code coverage measurements taken by tools that
    /// honor it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ParameterModel : INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Raises PropertyChanged on every assignment, even one that repeats the current value. The
        /// field starts true, so the flag is on until code clears it.
        /// </summary>
        public bool IsManualColumnVisible
        {
            get
            {
                return mIsManualColumnVisible;
            }
            set
            {
                mIsManualColumnVisible = value;
                NotifyPropertyChanged("IsManualColumnVisible");
            }
        }

        public string ManualStatus
        {
            get
            {
                return mManualStatus;
            }
            set
            {
                mManualStatus = value;
                NotifyPropertyChanged("ManualStatus");
            }
        }

        /// <summary>
        /// Visibility and GroupVisibility are independent flags that both start Visible. This class
        /// never derives one from the other or from IsHiddenByFilter, so each changes only through
        /// its own setter.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return mVisibility;
            }
            set
            {
                mVisibility = value;
                NotifyPropertyChanged("Visibility");
            }
        }

        public Visibility GroupVisibility
        {
            get
            {
                return mGroupVisibility;
            }
            set
            {
                mGroupVisibility = value;
                NotifyPropertyChanged("GroupVisibility");
            }
        }

        public bool CircleVisible
        {
            get
            {
                return mCircleVisible;
            }
            set
            {
                mCircleVisible = value;
                NotifyPropertyChanged("CircleVisible");
            }
        }

        /// <summary>
        /// Starts as a dark gray SolidColorBrush created separately for each instance, so replacing
        /// it on one parameter leaves every other parameter's brush as it was.
        /// </summary>
        public System.Windows.Media.Brush CircleColor
        {
            get
            {
                return mCircleColor;
            }
            set
            {
                mCircleColor = value;
                NotifyPropertyChanged("CircleColor");
            }
        }

        public bool IsEnabled
        {
            get
            {
                return mIsEnabled;
            }
            set
            {
                mIsEnabled = value;
                NotifyPropertyChanged("IsEnabled");
            }
        }

        public bool ReadOnly
        {
            get
            {
                return mReadOnly;
            }
            set
            {
                mReadOnly = value;
                NotifyPropertyChanged("ReadOnly");
            }
        }

        public bool IsHiddenByFilter
        {
            get
            {
                return mIsHiddenByFilter;
            }
            set
            {
                mIsHiddenByFilter = value;
                NotifyPropertyChanged("IsHiddenByFilter");
            }
        }

        /// <summary>
        /// This setter stores the value without raising PropertyChanged, as do the setters of
        /// MenuCode, DefaultUnit, Unit, DefaultValue and RedAlert below. A bound view therefore
        /// sees a change only when the binding re-reads the property. The field starts as an empty
        /// array, not null.
        /// </summary>
        public string[] AccessValue
        {
            get
            {
                return mAccessValue;
            }
            set
            {
                mAccessValue = value;
            }
        }

        public string MenuCode
        {
            get
            {
                return mMenuCode;
            }
            set
            {
                mMenuCode = value;
            }
        }

        public string DefaultUnit
        {
            get
            {
                return mDefaultUnit;
            }
            set
            {
                mDefaultUnit = value;
            }
        }

        public string Unit
        {
            get
            {
                return mUnit;
            }
            set
            {
                mUnit = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return mDefaultValue;
            }
            set
            {
                mDefaultValue = value;
            }
        }

        public bool RedAlert
        {
            get
            {
                return mRedAlert;
            }
            set
            {
                mRedAlert = value;
            }
        }

        /// <summary>
        /// Only replacing the whole array raises the event. Writing into an element of the existing
        /// array does not call this setter, so nothing is announced. EnumText, just below, stores
        /// its value silently.
        /// </summary>
        public string[] Enum
        {
            get
            {
                return mEnum;
            }
            set
            {
                mEnum = value;
                NotifyPropertyChanged("Enum");
            }
        }

        public string EnumText
        {
            get
            {
                return mEnumText;
            }
            set
            {
                mEnumText = value;
            }
        }

        /// <summary>
        /// ImagePath, Datatype, Description, ParameterName and Key all store without notification.
        /// Their fields have no initializer, so they start null, unlike the string fields that are
        /// given string.Empty.
        /// </summary>
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
            }
        }

        public string Datatype
        {
            get
            {
                return datatype;
            }
            set
            {
                datatype = value;
            }
        }

        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        public string ParameterName
        {
            get
            {
                return mParameterName;
            }
            set
            {
                mParameterName = value;
            }
        }

        public string Key
        {
            get
            {
                return mKey;
            }
            set
            {
                mKey = value;
            }
        }

        /// <summary>
        /// The notification names "Minvalue" and "Maxvalue" match these property names with a
        /// lowercase v, not the mMinValue and mMaxValue field names. Bindings listen for the
        /// property name.
        /// </summary>
        public string Minvalue
        {
            get
            {
                return mMinValue;
            }
            set
            {
                mMinValue = value;
                NotifyPropertyChanged("Minvalue");
            }
        }

        public string Maxvalue
        {
            get
            {
                return mMaxValue;
            }
            set
            {
                mMaxValue = value;
                NotifyPropertyChanged("Maxvalue");
            }
        }

        /// <summary>
        /// Only this setter compares before storing. String != compares contents, so assigning "5"
        /// while "5" is held raises nothing. Changing null to "" does raise, because null and an
        /// empty string are not equal.
        /// </summary>
        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                if (mValue != value)
                {
                    mValue = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// OEMValue, SVCValue and SHPValue are each stored and announced on every set. No
        /// comparison is made against Value or against each other, and each starts null.
        /// </summary>
        public string OEMValue
        {
            get
            {
                return mOEMValue;
            }
            set
            {
                mOEMValue = value;
                NotifyPropertyChanged("OEMValue");
            }
        }

        public string SVCValue
        {
            get
            {
                return mSVCValue;
            }
            set
            {
                mSVCValue = value;
                NotifyPropertyChanged("SVCValue");
            }
        }

        public string SHPValue
        {
            get
            {
                return mSHPValue;
            }
            set
            {
                mSHPValue = value;
                NotifyPropertyChanged("SHPValue");
            }
        }

        /// <summary>
        /// GroupName and SubGroupName store without notification and start null.
        /// </summary>
        public string GroupName
        {
            get
            {
                return mGroupName;
            }
            set
            {
                mGroupName = value;
            }
        }

        public string SubGroupName
        {
            get
            {
                return mSubGroupName;
            }
            set
            {
                mSubGroupName = value;
            }
        }

        /// <summary>
        /// FavouritesValue and IsSelectedForPlotting raise PropertyChanged on every assignment,
        /// including one that repeats the current value.
        /// </summary>
        public bool FavouritesValue
        {
            get
            {
                return mFavouritesValue;
            }
            set
            {
                mFavouritesValue = value;
                NotifyPropertyChanged("FavouritesValue");
            }
        }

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
        /// Starts as a white SolidColorBrush that BrushConverter parses from "#FFFFFF" for each new
        /// instance. ForegroundBrush starts black, parsed from "#000000".
        /// </summary>
        public System.Windows.Media.Brush BackgroundBrush
        {
            get
            {
                return mBackgroundBrush;
            }
            set
            {
                mBackgroundBrush = value;
                NotifyPropertyChanged("BackgroundBrush");
            }
        }

        public System.Windows.Media.Brush ForegroundBrush
        {
            get
            {
                return mForegroundBrush;
            }
            set
            {
                mForegroundBrush = value;
                NotifyPropertyChanged("ForegroundBrush");
            }
        }

        /// <summary>
        /// The four Style properties start null, meaning no style is assigned until code sets one.
        /// Each setter announces its own property name.
        /// </summary>
        public System.Windows.Style BackgroundStyle
        {
            get
            {
                return mBackgroundStyle;
            }
            set
            {
                mBackgroundStyle = value;
                NotifyPropertyChanged("BackgroundStyle");
            }
        }

        public System.Windows.Style OEMBackgroundStyle
        {
            get
            {
                return mOEMBackgroundStyle;
            }
            set
            {
                mOEMBackgroundStyle = value;
                NotifyPropertyChanged("OEMBackgroundStyle");
            }
        }

        public System.Windows.Style SVCBackgroundStyle
        {
            get
            {
                return mSVCBackgroundStyle;
            }
            set
            {
                mSVCBackgroundStyle = value;
                NotifyPropertyChanged("SVCBackgroundStyle");
            }
        }

        public System.Windows.Style SHPBackgroundStyle
        {
            get
            {
                return mSHPBackgroundStyle;
            }
            set
            {
                mSHPBackgroundStyle = value;
                NotifyPropertyChanged("SHPBackgroundStyle");
            }
        }
        #endregion
        /// <summary>
        /// Stays null until a subscriber attaches, and the null check in NotifyPropertyChanged
        /// relies on that.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Private Methods

        /// <summary>
        /// Raises PropertyChanged synchronously, so every handler runs before the calling setter
        /// returns. With no subscriber it does nothing. The name passed must equal the public
        /// property name exactly, because bindings match on that string.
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
        private string mKey;
        private string mDefaultUnit = string.Empty;
        private string mUnit = string.Empty;
        private string mParameterName;
        private string mMenuCode = string.Empty;
        private string mMinValue;
        private string mMaxValue;
        private string mValue;
        private bool mRedAlert = false;
        private string mOEMValue;
        private string mSVCValue;
        private string mSHPValue;
        private string mGroupName;
        private string mSubGroupName;
        private string mDescription;
        /// <summary>
        /// Empty arrays rather than null let callers read Length or loop over AccessValue and Enum
        /// on a fresh instance without a null check.
        /// </summary>
        private string[] mAccessValue = new string[0];
        private bool mIsSelectedForPlotting;

        private string[] mEnum = new string[0];
        private string mEnumText = string.Empty;
        private bool mFavouritesValue;
        /// <summary>
        /// BrushConverter.ConvertFrom returns object, and the cast to SolidColorBrush relies on a
        /// hex color string producing that type.
        /// </summary>
        private System.Windows.Media.Brush mBackgroundBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFFFFF"));
        private System.Windows.Media.Brush mForegroundBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#000000"));
        private string mDefaultValue;

        private bool mReadOnly;
        private bool mIsEnabled;
        private System.Windows.Media.Brush mCircleColor = new SolidColorBrush(System.Windows.Media.Colors.DarkGray);
        private bool mCircleVisible;
        private System.Windows.Style mBackgroundStyle = null;
        private System.Windows.Style mOEMBackgroundStyle = null;
        private System.Windows.Style mSVCBackgroundStyle = null;
        private System.Windows.Style mSHPBackgroundStyle = null;
        private string datatype;
        private string imagePath;

        private System.Windows.Visibility mVisibility = System.Windows.Visibility.Visible;
        private System.Windows.Visibility mGroupVisibility = System.Windows.Visibility.Visible;
        private bool mIsHiddenByFilter = false;
        private string mManualStatus = string.Empty;
        /// <summary>
        /// Has no access modifier, so it is private by the C# default, like the fields above.
        /// </summary>
        bool mIsManualColumnVisible = true;
        #endregion
    }
}
