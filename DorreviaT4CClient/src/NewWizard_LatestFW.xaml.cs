/*
 * Runs a four-tab quick-setup wizard that walks the user through a device's key parameters, shows
 * help text and images for the focused one, and saves the edited values through the controller
 * when the user finishes. Window_Loaded fetches four lists of parameter keys, one per tab, and
 * each navigationN method turns its list into QuickSetupModel rows, applies the controller's
 * visibility (ED) rules and selects the tab. Edits from text boxes and combo boxes go into
 * mTempParameterCollection in the displayed unit; btnFinish_Click converts, validates and saves
 * each one, while btnClose_Click resets them to defaults. The shared field objIParameter is
 * overwritten by many helpers, so each caller sets it again just before
 * showWizardImageandDescription reads it. The constructor must run first because it sets the
 * thread culture and the localized column names that every later lookup depends on.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = System.Drawing.Image;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for NewWizard_LatestFW.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class NewWizard_LatestFW : Window
    {
        /// <summary>
        /// The dictionary passed by ref is stored as a reference, so Value changes made here to its
        /// IParameter entries are seen by the caller's collection; DeviceKey, Name1 and Name0 are
        /// kept as the device and product identifiers used by the controller and product-config
        /// calls.
        /// </summary>
        public NewWizard_LatestFW(IController controller, HomePage homeUI, ref Dictionary<string, IParameter> ParameterCollection, string DeviceKey, string Name1, string Name0)
        {
            InitializeComponent();          
            mController = controller;
            mMapMgr = mController.GetMapMgr();
            mProductConfig = mController.GetproductConfig();
            mParameterCollection = ParameterCollection;
            mDeviceKey = DeviceKey;
            mName1 = Name1;
            mName0 = Name0;

            // Localized wizard messages and labels are read from the assembly's Resources table,
            // always with mCultureKey as the explicit culture.
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());

            string Language = string.Empty;
            if (mController != null)
            {
                // The thread culture is changed only when both controller calls return RetCode.OK;
                // otherwise mCultureKey stays null and the thread keeps its existing culture.
                int status = mController.GetDefaultLanguage(out Language);

                if (status == RetCode.OK)
                {
                    status = mController.GetLanguageCulture(Language, out mCultureKey);

                    if (status == RetCode.OK)
                    {

                        // Setting both cultures makes every later float.Parse and ToString in this
                        // window use the controller language's number format, and makes resource
                        // lookups use the same language.
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
            }

            /***** Get parameter name, help and Enum column name ****/

            string fileName = string.Empty;
            // The product configuration names the map file that describes parameter display; its
            // Name, Help and Enum column names are then looked up so that localized text is read
            // from the right DataRow columns.
            mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out fileName);

            mMapMgr.GetColumnName(fileName, "Name", out mParameterNameColumnName);
            mMapMgr.GetColumnName(fileName, "Help", out mHelpColumnName);
            mMapMgr.GetColumnName(fileName, "Enum", out mEnumColumnName);
        }

        /// <summary>
        /// Maps each of the keys QuickScreen1Parameter to QuickScreen4Parameter to the list of
        /// parameter keys shown on that tab, filled in Window_Loaded.
        /// </summary>
        private Dictionary<string, List<string>> mQuickSetupParameterStrings;
        private string mParameterNameColumnName;
        private string mHelpColumnName;
        private string mEnumColumnName;
        /// <summary>
        /// Same dictionary as the caller's, keyed by parameter variable name; lookups elsewhere
        /// trim the key before indexing.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection;
        /// <summary>
        /// The rows of the tab that was loaded last; applyVisibility and ComboBox_SelectionChanged
        /// change IsParameterVisible on these rows.
        /// </summary>
        private ObservableCollection<QuickSetupModel> mQuickSetUpList;
        /// <summary>
        /// IDs on the current tab that an ED rule marked visible ("V"); the arrow handlers skip a
        /// tab when this set is empty after loading it.
        /// </summary>
        private HashSet<string> mCurrentVisibleItems;

        public string mName0 { get; set; } = null;
        public string mName1 { get; set; } = null;
        public string mName2 { get; set; } = null;
        public string mName3 { get; set; } = null;
        public string mName4 { get; set; } = null;
        public string mName5 { get; set; } = null;
        public string mConfigName { get; set; } = null;

        /// <summary>
        /// Values the user saw or edited in the wizard, keyed by parameter; numbers are stored in
        /// the displayed temperature unit and enum parameters as their integer value.
        /// </summary>
        public Dictionary<string, float> mTempParameterCollection = new Dictionary<string, float>();
        /// <summary>
        /// Union of all parameters from the four tabs plus the variant parameter, passed to the
        /// controller so ED rules can be evaluated across screens.
        /// </summary>
        private ConcurrentDictionary<string, IParameter> mQuickSettingCollection = null;
        private ILogFile mLogFile = new LogFile();
        private ResourceManager mResourceMgr = null;
        private CultureInfo mCultureKey = null;
        /// <summary>
        /// Temperature unit text from the controller; a value containing "°F" switches on
        /// Fahrenheit-to-Celsius conversion before values are stored.
        /// </summary>
        private string mTempUnitsettings = string.Empty;
        private IMAPMgr mMapMgr = null;
        private IController mController = null;
        private IProductConfig mProductConfig = null;
        /// <summary>
        /// Stays false while a tab's list is being loaded, so ComboBox_SelectionChanged ignores
        /// selections that come from binding rather than from the user.
        /// </summary>
        private bool mIsComboBoxActive = false;
        private string mDeviceKey = null;
        private ShowWizardParameterInfo mShowWizardParameterInfo = new ShowWizardParameterInfo();
        /// <summary>
        /// Parameter IDs on the current tab collected by applyVisibility; its first entry picks
        /// which parameter's help is shown when the tab opens.
        /// </summary>
        private List<string> mWizardscreenParameters = new List<string>();
        private string mNumericTextboxText = string.Empty;
        private ResetWizardToDefaultValue objResetWizardToDefaultValue = new ResetWizardToDefaultValue();
        private TextBoxValidation txtValidation = new TextBoxValidation();

        /// <summary>
        /// Dependency entries in the form "sourceKey,Min#targetKey" or "sourceKey,Max#targetKey":
        /// when sourceKey changes, its value is written into targetKey's Min or Max column.
        /// </summary>
        List<string> mEKE1xDynMinMaxDependencyList = new List<string>();

        #region "Window"

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Activate brings the wizard to the foreground as soon as it is shown.
            Activate();

            int status = mController.GetQuickParameterStrings(mDeviceKey, out mQuickSetupParameterStrings);

            // The rest of the setup runs only when the controller returns 1; otherwise the tabs
            // stay empty.
            if (status == 1)
            {
                //Fill the EKE1xMinMax dependecy list
                getEKE1xDynMinMaxDependency(mParameterCollection);

                // The order matters: the dependency list must exist before
                // initializeEKE1xUpdateDynMinMax uses it, and mQuickSettingCollection must be
                // filled before navigation1 applies ED rules to it.
                intializeQuickSettingsParam();
                initializeEKE1xUpdateDynMinMax();

                // The unit is read before navigation1 because building rows and converting values
                // both depend on mTempUnitsettings.
                mController.GetTempratureUnit(out mTempUnitsettings);

                navigation1();
            }
        }

        /// <summary>
        /// Collects the parameters of all four tabs into one concurrent dictionary; each of the
        /// four screen keys and each listed parameter key (after trimming) must exist, otherwise
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        public void intializeQuickSettingsParam()
        {
            mQuickSettingCollection = new ConcurrentDictionary<string, IParameter>();
            List<string> quickParameterList = mQuickSetupParameterStrings["QuickScreen1Parameter"];

            foreach (string key in quickParameterList)
            {
                IParameter iParameter = mParameterCollection[key.Trim()];

                // TryAdd ignores a key already added from an earlier tab, so a parameter shown on
                // two tabs appears once; the stored key keeps its original untrimmed spelling.
                mQuickSettingCollection.TryAdd(key, iParameter);
            }

            quickParameterList = mQuickSetupParameterStrings["QuickScreen2Parameter"];

            foreach (string key in quickParameterList)
            {
                IParameter iParameter = mParameterCollection[key.Trim()];

                mQuickSettingCollection.TryAdd(key, iParameter);
            }

            quickParameterList = mQuickSetupParameterStrings["QuickScreen3Parameter"];

            foreach (string key in quickParameterList)
            {
                IParameter iParameter = mParameterCollection[key.Trim()];

                mQuickSettingCollection.TryAdd(key, iParameter);
            }

            quickParameterList = mQuickSetupParameterStrings["QuickScreen4Parameter"];

            foreach (string key in quickParameterList)
            {
                IParameter iParameter = mParameterCollection[key.Trim()];

                mQuickSettingCollection.TryAdd(key, iParameter);
            }

            // The variant parameter is added even though it is not on any tab, so ED rules that
            // depend on it can still be evaluated.
            string variantKey = "Par_EKE_1V_Variant";
            mQuickSettingCollection.TryAdd(variantKey, mParameterCollection[variantKey.Trim()]);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling writes default values back for every parameter the wizard touched, using
            // the temporary collection as the list of keys, and then discards that collection.
            objResetWizardToDefaultValue.resetWizardParametersToDefaultValue(mTempParameterCollection, mParameterCollection);

            mTempParameterCollection = null;

            // The user is told the project is created with default values; the message text comes
            // from resources in the controller language.
            string DefaultMsg = mResourceMgr.GetString("Msg_ProjectCreateWithDefaultvalue", mCultureKey);

            MessageBoxDisplay.Show(DefaultMsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

            Close();
        }

        /// <summary>
        /// Moves forward one tab and keeps moving while the new tab has no rule-visible items; for
        /// example, from tab 0 with tab 1 empty, navigation3 runs next, and if tab 2 is also empty
        /// navigation4 is shown even when it is empty as well.
        /// </summary>
        private void btnRightArrow_Click(object sender, RoutedEventArgs e)
        {
            if (tabNewproject.SelectedIndex == 0)
            {
                navigation2();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation3();
                }
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation4();
                }
            }
            else if (tabNewproject.SelectedIndex == 1)
            {
                navigation3();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation4();
                }
            }
            else if (tabNewproject.SelectedIndex == 2)
            {
                navigation4();
            }
        }

        /// <summary>
        /// Mirror of the right arrow: steps back and skips tabs whose rule-visible set is empty,
        /// always ending on tab 0 at the latest.
        /// </summary>
        private void btnLeftArrow_Click(object sender, RoutedEventArgs e)
        {
            if (tabNewproject.SelectedIndex == 3)
            {
                navigation3();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation2();
                }
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation1();
                }
            }
            else if (tabNewproject.SelectedIndex == 2)
            {
                navigation2();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation1();
                }
            }
            else if (tabNewproject.SelectedIndex == 1)
            {
                navigation1();
            }
        }

        private void tabNewproject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the last tab shows Finish; the null check covers the handler running before
            // btnFinish has been assigned while the window is being built.
            if (tabNewproject.SelectedIndex == tabNewproject.Items.Count - 1)
            {
                if (btnFinish != null)
                {
                    btnFinish.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (btnFinish != null)
                {
                    btnFinish.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Saves every value in mTempParameterCollection: the controller first applies its EKE
        /// rules to the whole set (it may change values through the ref), then each value is
        /// converted back to Celsius if needed, normalized to invariant text and saved with its Min
        /// and Max.
        /// </summary>
        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            objIParameter = null;
            if (mTempParameterCollection.Count > 0)
            {
                //apply EKE Rule to the changed parameter values
                int status = mController.ApplyEKERule(mDeviceKey, ref mTempParameterCollection);

                // Keys not found in mParameterCollection are skipped without a message.
                foreach (string key in mTempParameterCollection.Keys)
                {
                    if (mParameterCollection.ContainsKey(key))
                    {
                        mParameterCollection.TryGetValue(key, out objIParameter);

                        objIParameter.GetColumnValue("Min", out string Minvalue);
                        objIParameter.GetColumnValue("Max", out string Maxvalue);

                        float Value = 0;
                        string val = string.Empty;

                        // A float's ToString uses the thread culture, so a comma means a
                        // comma-decimal format; for example the value 12.5 printed as "12,5" is
                        // parsed back with de-DE rules to 12.5 and kept as the text "12,5".
                        if (mTempParameterCollection[key].ToString().Contains(","))
                        {
                            Value = float.Parse(mTempParameterCollection[key].ToString(), CultureInfo.GetCultureInfo("de-DE").NumberFormat);
                            val = mTempParameterCollection[key].ToString();

                        }
                        else
                        {
                            Value = float.Parse(mTempParameterCollection[key].ToString());
                            val = Value.ToString();
                        }

                        // Only FLOAT and INT parameters are converted; the stored value is in °F,
                        // and ConvertToC returns the Celsius text in val using the parameter's
                        // Unit and Decimal columns.
                        if (mTempUnitsettings.Contains("°F") && (objIParameter.DataType.ToUpper() == "FLOAT" || objIParameter.DataType.ToUpper() == "INT"))
                        {
                            string paramUnit = string.Empty;
                            string paramDecimal = string.Empty;

                            objIParameter.GetColumnValue("Decimal", out paramDecimal);
                            objIParameter.GetColumnValue("Unit", out paramUnit);

                            mController.ConvertToC(mTempUnitsettings, paramUnit, float.Parse(val), paramDecimal, out val);
                        }

                        Value = float.Parse(val);
                        // Value, Min and Max are all passed to Save as invariant-culture text,
                        // such as "12.5", regardless of the controller language.
                        string TempVal = getStringCultureValue(val);
                        Minvalue = getStringCultureValue(Minvalue);
                        Maxvalue = getStringCultureValue(Maxvalue);

                        status = mController.Save(key, TempVal, Minvalue.ToString(), Maxvalue.ToString(), objIParameter.DataType, mDeviceKey);

                        // Only a successful save (status 1) updates the in-memory parameter; a
                        // failed save shows the parameter key in an error message and the loop
                        // continues with the next key.
                        if (status == 1)
                        {
                            mParameterCollection[key].Value = Value;
                        }
                        else
                        {
                            string SavingFailureMsg = mResourceMgr.GetString("Msg_UnableToSaveParameter", mCultureKey);

                            MessageBoxDisplay.Show(SavingFailureMsg + " " + key, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }
                }

                // status holds the result of the last Save call, or of ApplyEKERule when no key
                // was found, so the checksum is added only when that last result is 1.
                if (status == 1)
                {
                    mController.AddCheckSumValue(mDeviceKey, mDeviceKey);
                }
            }

            Close();
        }

        /// <summary>
        /// Parses text with the thread culture and prints it in invariant format; with a German
        /// thread culture "12,5" becomes "12.5". Text that is not a number for the thread culture
        /// makes float.Parse throw.
        /// </summary>
        private string getStringCultureValue(string cultureValue)
        {
            string DotNetCultureValue = string.Empty;
            DotNetCultureValue = float.Parse(cultureValue).ToString(CultureInfo.InvariantCulture.NumberFormat);
            return DotNetCultureValue;
        }

        /// <summary>
        /// Converts a GDI bitmap to a WPF image by writing it as BMP into memory;
        /// BitmapCacheOption.OnLoad makes EndInit read the whole stream, so the returned image
        /// stays usable after the using block disposes the stream.
        /// </summary>
        private BitmapImage BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                return bitmapimage;
            }
        }

        /// <summary>
        /// Loads tab 0: builds its rows (which also records their values in
        /// mTempParameterCollection), applies ED visibility, shows help and image for the first
        /// parameter and sets the buttons for a first page.
        /// </summary>
        private void navigation1()
        {
            mWizardscreenParameters = new List<string>();
            List<string> paramList = mQuickSetupParameterStrings["QuickScreen1Parameter"];
            ObservableCollection<QuickSetupModel> quickSetUpList = GetQuickSetupModels(paramList);

            // applyVisibility runs only after mQuickSetUpList points to this tab's rows, because
            // it changes visibility on that list.
            if (quickSetUpList != null && quickSetUpList.Count > 0)
            {
                lstQuickWizardSettingScreen1.ItemsSource = quickSetUpList;
                mQuickSetUpList = quickSetUpList;
                mIsComboBoxActive = false;
                applyVisibility();
            }

            // Tab 0 always describes the first listed parameter; the list must not be empty or
            // indexing throws.
            string paramName = paramList[0];
            setUIValues(paramName);

            // objIParameter is reset and looked up again because building the rows overwrote it in
            // GetTooltipText and TemporarlySaveWizardValue.
            objIParameter = null;
            mParameterCollection.TryGetValue(paramName, out objIParameter);

            if (objIParameter != null)
            {
                // This image lookup uses mName1 as it was before the next lines replace it with
                // the product number text.
                updateWizardImage(objIParameter);
            }

            txtselect.Text = mResourceMgr.GetString("SelectControllerLanguageAndApplication", mCultureKey);//"Please select the controller Language and Application";
            txtTitleTemplate.Text = txtProductNumber.Text;
            mName1 = txtProductNumber.Text;

            //Enable and disable controls
            productInfoPanelTemplateA.Visibility = Visibility.Visible;
            productInfoPanelTemplateB.Visibility = Visibility.Collapsed;
            productInfoPanelTemplateC.Visibility = Visibility.Collapsed;
            productInfoPanelTemplateD.Visibility = Visibility.Collapsed;

            btnCancel.Visibility = Visibility.Visible;
            btnLeftArrow.Visibility = Visibility.Collapsed;
            btnRightArrow.Visibility = Visibility.Visible;
            btnFinish.Visibility = Visibility.Collapsed;
            tabNewproject.SelectedIndex = 0;
            dockInformation.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Loads tab 1 the same way as navigation1, but the first rule-collected parameter, when
        /// there is one, is described instead of simply the first listed one.
        /// </summary>
        private void navigation2()
        {
            mWizardscreenParameters = new List<string>();
            List<string> paramList = mQuickSetupParameterStrings["QuickScreen2Parameter"];
            ObservableCollection<QuickSetupModel> quickSetUpList = GetQuickSetupModels(paramList);

            if (quickSetUpList != null && quickSetUpList.Count > 0)
            {
                lstQuickWizardSettingScreen2.ItemsSource = quickSetUpList;
                mQuickSetUpList = quickSetUpList;
                mIsComboBoxActive = false;
                applyVisibility();
            }
            txtselect.Text = mResourceMgr.GetString("SelectSuperHeatSHControl", mCultureKey);//"Please select the SuperHeat (SH) control parameters";

            txtTitleTemplate.Text = txtProductNumber.Text;
            string paramName = paramList[0];
            // mWizardscreenParameters is filled only when applyVisibility ran and a rule matched a
            // row, so an empty list falls back to the first listed key.
            if (mWizardscreenParameters.Count > 0)
            {
                paramName = mWizardscreenParameters[0];
            }

            setUIValues(paramName);

            objIParameter = null;
            mParameterCollection.TryGetValue(paramName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }

            productInfoPanelTemplateA.Visibility = Visibility.Visible;
            dockInformation.Visibility = Visibility.Visible;

            btnCancel.Visibility = Visibility.Visible;

            //Visibility of the Finish button
            btnFinish.Visibility = Visibility.Collapsed;

            //Visibility of the Left and Right Arrows
            btnLeftArrow.Visibility = Visibility.Visible;
            btnRightArrow.Visibility = Visibility.Visible;
            tabNewproject.SelectedIndex = 1;
        }

        /// <summary>
        /// Loads tab 2 with its own prompt text; the layout and button state match tab 1.
        /// </summary>
        private void navigation3()
        {
            mWizardscreenParameters = new List<string>();
            List<string> paramList = mQuickSetupParameterStrings["QuickScreen3Parameter"];
            ObservableCollection<QuickSetupModel> quickSetUpList = GetQuickSetupModels(paramList);

            if (quickSetUpList != null && quickSetUpList.Count > 0)
            {
                lstQuickWizardSettingScreen3.ItemsSource = quickSetUpList;
                mQuickSetUpList = quickSetUpList;
                mIsComboBoxActive = false;
                applyVisibility();
            }
            string paramName = paramList[0];
            if (mWizardscreenParameters.Count > 0)
            {
                paramName = mWizardscreenParameters[0];
            }

            setUIValues(paramName);

            objIParameter = null;
            mParameterCollection.TryGetValue(paramName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }

            txtselect.Text = mResourceMgr.GetString("SetControllerInput", mCultureKey);//"To set the Controller Input";

            txtTitleTemplate.Text = txtProductNumber.Text;
            dockInformation.Visibility = Visibility.Visible;
            productInfoPanelTemplateA.Visibility = Visibility.Visible;

            //Visibility of the Cross button
            btnCancel.Visibility = Visibility.Visible;

            //Visibility of the Finish button
            btnFinish.Visibility = Visibility.Collapsed;

            //Visibility of the Left and Right Arrows
            btnLeftArrow.Visibility = Visibility.Visible;
            btnRightArrow.Visibility = Visibility.Visible;
            tabNewproject.SelectedIndex = 2;
        }

        /// <summary>
        /// Loads the last tab, which shows Finish and hides the right arrow.
        /// </summary>
        private void navigation4()
        {
            mWizardscreenParameters = new List<string>();
            List<string> paramList = mQuickSetupParameterStrings["QuickScreen4Parameter"];
            ObservableCollection<QuickSetupModel> quickSetUpList = GetQuickSetupModels(paramList);

            if (quickSetUpList != null && quickSetUpList.Count > 0)
            {
                lstQuickWizardSettingScreen4.ItemsSource = quickSetUpList;
                mQuickSetUpList = quickSetUpList;
                mIsComboBoxActive = false;
                applyVisibility();
            }
            string paramName = paramList[0];
            if (mWizardscreenParameters.Count > 0)
            {
                paramName = mWizardscreenParameters[0];
            }

            setUIValues(paramName);

            objIParameter = null;
            mParameterCollection.TryGetValue(paramName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }

            txtselect.Text = mResourceMgr.GetString("SetControllerOutput", mCultureKey);//"To set the Controller Output";

            txtTitleTemplate.Text = txtProductNumber.Text;

            productInfoPanelTemplateA.Visibility = Visibility.Visible;

            btnCancel.Visibility = Visibility.Visible;
            btnFinish.Visibility = Visibility.Visible;

            //Visibility of the Left and Right Arrows
            btnLeftArrow.Visibility = Visibility.Visible;
            btnRightArrow.Visibility = Visibility.Collapsed;
            tabNewproject.SelectedIndex = 3;
            dockInformation.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Builds one row per key and also records each row's displayed value in
        /// mTempParameterCollection, so values the user never changes are still saved on Finish; an
        /// empty or null list gives an empty collection.
        /// </summary>
        private ObservableCollection<QuickSetupModel> GetQuickSetupModels(List<string> quickSettingList)
        {
            ObservableCollection<QuickSetupModel> quickSetUpList = new ObservableCollection<QuickSetupModel>();

            if (quickSettingList != null && quickSettingList.Count > 0)
            {
                foreach (string key in quickSettingList)
                {
                    QuickSetupModel model = getQuickModelFromKey(key);
                    quickSetUpList.Add(model);
                    TemporarlySaveWizardValue(key, model.Value);
                }
            }

            return quickSetUpList;
        }

        /// <summary>
        /// Builds one display row from a parameter: reads its columns, converts unit-related values
        /// to the selected temperature unit, and returns either a combo-box row for enum parameters
        /// or a text-box row with a range tooltip.
        /// </summary>
        public QuickSetupModel getQuickModelFromKey(string key)
        {
            string name = key;
            string DisplayParameterName = string.Empty;
            string Enum = null;
            string variablename = string.Empty;
            string DefaultValue = string.Empty;
            string convertedUnit = string.Empty;
            string unitInfo = string.Empty;
            string Min = string.Empty;
            string Max = string.Empty;
            string readOnly = string.Empty;
            string convertedDecimal = string.Empty;
            string Tooltipext = string.Empty;
            string ParameterResolution = string.Empty;
            string temperatureUnit = string.Empty;
            string convertedValue = string.Empty;
            float value = 0f;
            int selectedIndex = 0;
            string selectedEnumString = string.Empty;

            List<string> enumStringList = new List<string>();

            mController.GetTempratureUnit(out temperatureUnit);

            IParameter parameter = mParameterCollection[name.Trim()];
            parameter.GetColumnValue("VariableName", out variablename);
            parameter.GetColumnValue("DefaultValue", out DefaultValue);
            parameter.GetColumnValue("Unit", out unitInfo);
            parameter.GetColumnValue("Decimal", out ParameterResolution);

            //Convert the unit related columns to the selected temperature unit
            if (!String.IsNullOrEmpty(unitInfo))
            {
                // For parameters with a Unit, the controller returns converted unit, default, Min,
                // Max, read-only and decimal values; DefaultValue is overwritten here with the
                // converted default.
                mController.CheckAndConvertUnitInfo(mTempUnitsettings, "Unit", "DefaultValue", "Min", "Max", "ReadOnly", "Decimal", parameter, out convertedUnit, out DefaultValue, out Min, out Max, out readOnly, out convertedDecimal);
            }

            // The stored value is converted into the display unit; for parameters that need no
            // conversion the controller returns it as text.
            mController.ConvertToF(temperatureUnit, unitInfo, parameter.Value, ParameterResolution, out convertedValue);

            try
            {
                value = float.Parse(convertedValue);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // If the converted text is not a number, the row falls back to the default value,
                // which must then be integer text or int.Parse throws.
                value = int.Parse(DefaultValue);
                mLogFile.LogData(Dorrevia.Framework.Constants.LOGFILE_PATH, ex.Message);
            }

            // The numeric value doubles as the combo-box index; the cast truncates, so 2.0 gives
            // index 2 and 2.7 would give 2 as well.
            selectedIndex = (int)value;

            parameter.GetColumnValue(mEnumColumnName, out Enum);
            parameter.GetColumnValue(mParameterNameColumnName, out DisplayParameterName);

            string[] enumStringArray = null;

            // An empty Enum column means a numeric text-box row; a non-empty one is parsed as
            // comma-separated "value:text" pairs.
            if (Enum != "")
            {
                // Each pair contributes the text after its first colon, so "0:Off,1:On" gives the
                // items Off and On in that order; a pair without a colon throws
                // IndexOutOfRangeException.
                string[] Splitenums = Enum.Split(',');
                // The row's Value is the enum text for the current value as resolved by the
                // controller, not the combo item at selectedIndex.
                mController.GetEnumName(mDeviceKey, Enum, (int)value, out selectedEnumString);

                foreach (string enumItem in Splitenums)
                {
                    string compEnumValue = enumItem.Split(':')[1];
                    enumStringList.Add(compEnumValue);
                }
                enumStringArray = enumStringList.ToArray();
                return new QuickSetupModel() { ParameterName = DisplayParameterName, UniqueID = variablename, SelectedIndex = selectedIndex, Enums = enumStringArray, Value = selectedEnumString, ParameterValue = value, IsComboBoxVisibile = true, IsTextBoxVisible = false, IsParameterVisible = true, ParameterUnit = convertedUnit };
            }
            else
            {
                GetTooltipText(variablename, out Tooltipext);

                // For numeric rows convertedValue must parse in the thread culture, because
                // ParameterValue is parsed again here without the fallback used above.
                return new QuickSetupModel() { ParameterName = DisplayParameterName, UniqueID = variablename, SelectedIndex = selectedIndex, Enums = enumStringArray, Value = Convert.ToString(convertedValue), ParameterValue = float.Parse(convertedValue), IsComboBoxVisibile = false, IsTextBoxVisible = true, IsParameterVisible = true, ParameterUnit = convertedUnit, ToolTipText = Tooltipext };
            }
        }

        /// <summary>
        /// Asks the controller for ED rules of every parameter in mQuickSettingCollection and
        /// applies them to the current tab's rows; each rule string has the form
        /// "flag:parameterName", where flag "V" shows the row and any other flag hides it.
        /// </summary>
        private void applyVisibility()
        {
            mCurrentVisibleItems = new HashSet<string>();
            mWizardscreenParameters = new List<string>();
            foreach (KeyValuePair<string, IParameter> entry in mQuickSettingCollection)
            {
                string key = entry.Key;
                IParameter value = entry.Value;

                string[] s = null;

                // Each parameter's current Value is passed along with the whole quick-settings
                // collection, so a rule can depend on parameters from other tabs.
                mController.GetParameterEDRule(mDeviceKey, key, value.Value, value, mQuickSettingCollection, out s);

                if (s != null)
                {
                    if (s.Length != 0)
                    {
                        foreach (string eDCharAndHideParamName in s)
                        {
                            string EDChar = eDCharAndHideParamName.Split(':')[0];
                            string hideParamName = eDCharAndHideParamName.Split(':')[1];

                            foreach (QuickSetupModel item in mQuickSetUpList)
                            {
                                // Every row ID is added once per rule string processed, so the
                                // list holds duplicates; only its first entry is read by the
                                // navigation methods.
                                mWizardscreenParameters.Add(item.UniqueID);
                                if (item.UniqueID == hideParamName)
                                {
                                    // Rows no rule mentions keep whatever visibility they already
                                    // had and are not added to mCurrentVisibleItems, so a tab
                                    // counts as empty unless some rule marks one of its rows "V".
                                    if (EDChar == "V")
                                    {
                                        item.IsParameterVisible = true;
                                        mCurrentVisibleItems.Add(item.UniqueID);

                                    }
                                    else
                                    {
                                        item.IsParameterVisible = false;
                                        mCurrentVisibleItems.Remove(item.UniqueID);
                                        mWizardscreenParameters.Remove(item.UniqueID);
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the image and description for a parameter's current value, using the "Name" column
        /// directly and, for enum parameters, the controller's text for the value instead of the
        /// number.
        /// </summary>
        private void updateWizardImage(IParameter parameter)
        {
            string name = "EKE1x";
            string paramname = string.Empty;
            string Enum = string.Empty;
            string enumValue = string.Empty;

            paramname = parameter.ParameterDataRow["Name"].ToString();

            parameter.GetColumnValue(mEnumColumnName, out Enum);

            if (!String.IsNullOrEmpty(Enum))
            {
                // The cast truncates the float value to the enum's integer value before the name
                // lookup.
                mController.GetEnumName(mDeviceKey, Enum, (int)parameter.Value, out enumValue);
            }
            else
            {
                enumValue = parameter.Value.ToString();
            }

            showWizardImageandDescription(name, paramname, enumValue);
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Begin dragging the window
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }


        /// <summary>
        /// Builds the "enter a value between Min and Max" tooltip; Min and Max come from the raw
        /// columns, parse to 0 when the text is not a number, and are converted to the display unit
        /// before being joined with the localized word for "to".
        /// </summary>
        private void GetTooltipText(string ParameterName, out string TooltipText)
        {
            TooltipText = string.Empty;
            objIParameter = null;
            float Min, Max;

            mParameterCollection.TryGetValue(ParameterName, out objIParameter);

            if (objIParameter != null)
            {
                objIParameter.GetColumnValue("Datatype", out string Datatype);

                objIParameter.GetColumnValue("Min", out string minvalue);
                objIParameter.GetColumnValue("Max", out string maxvalue);
                objIParameter.GetColumnValue("Unit", out string paramUnit);
                objIParameter.GetColumnValue("Decimal", out string paramDecimal);

                float.TryParse(minvalue, out Min);
                float.TryParse(maxvalue, out Max);

                // Both limits are converted so the tooltip matches the unit the user types in; for
                // example a °C range shown with °F settings is converted by the controller.
                mController.ConvertToF(mTempUnitsettings, paramUnit, Min, paramDecimal, out var MinF);
                mController.ConvertToF(mTempUnitsettings, paramUnit, Max, paramDecimal, out var MaxF);
                string DisplayMsg = mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey);
                string Displayto = mResourceMgr.GetString("to", mCultureKey);
                TooltipText = DisplayMsg + " " + MinF + " " + Displayto + " " + MaxF;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox SelectedTB = sender as TextBox;
            // Keeps the box's current text so PreviewTextInput can validate the character about to
            // be added against the full string.
            mNumericTextboxText = SelectedTB.Text;
        }

        private void txtNumeric_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox SelectedTB = sender as TextBox;
            // When text is selected, the typed character replaces it, so validation starts from
            // empty text instead of the old value.
            if (SelectedTB.SelectedText != string.Empty)
            {
                mNumericTextboxText = string.Empty;
            }
            string tag = SelectedTB.Tag.ToString();

            mParameterCollection.TryGetValue(tag, out IParameter parameter);

            string DataType = parameter.DataType;

            // The decimal separator of the controller language, matching the culture set in the
            // constructor, or of the thread culture when no controller culture was found.
            char Separator = (mCultureKey ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator[0];

            // Setting Handled to true rejects the typed character; the validator decides from the
            // data type, the decimal separator and the text so far.
            e.Handled = txtValidation.TxtNumeric_PreviewTextInput(DataType, Separator, mNumericTextboxText, mParameterCollection, e);
        }

        /// <summary>
        /// Records a value in mTempParameterCollection under Key, adding or replacing it; empty key
        /// or value is ignored and the parameter must exist in mParameterCollection.
        /// </summary>
        private void TemporarlySaveWizardValue(string Key, string Value)
        {
            objIParameter = null;
            int status;

            if (!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(Value))
            {
                mParameterCollection.TryGetValue(Key, out objIParameter);

                objIParameter.GetColumnValue(mEnumColumnName, out string Enum);

                objIParameter.GetColumnValue("Datatype", out string DataType);

                // Enum parameters are stored as the integer the controller maps the text to; if
                // that lookup does not return 1 nothing is stored.
                if (DataType.ToUpper() == "Enum".ToUpper() && !string.IsNullOrEmpty(Enum))
                {
                    status = mController.GetEnumValue(mDeviceKey, Enum, Value, out int enumValue);

                    if (status == 1)
                    {
                        if (mTempParameterCollection.ContainsKey(Key))
                        {
                            mTempParameterCollection[Key] = enumValue;
                        }
                        else
                        {
                            mTempParameterCollection.Add(Key, enumValue);
                        }
                    }
                }
                else
                {
                    float Val;
                    // Comma text is parsed with de-DE rules, so "3,5" is stored as 3.5; other text
                    // is parsed with the thread culture.
                    if (Value.Contains(","))
                    {
                        Val = float.Parse(Value, CultureInfo.GetCultureInfo("de-DE").NumberFormat);
                    }
                    else
                    {
                        Val = float.Parse(Value);
                    }

                    if (mTempParameterCollection.ContainsKey(Key))
                    {
                        mTempParameterCollection[Key] = Val;
                    }
                    else
                    {
                        mTempParameterCollection.Add(Key, Val);
                    }
                }
            }
        }

        /// <summary>
        /// Enter, Escape and Space are swallowed so they cannot change tabs or press buttons inside
        /// the tab control.
        /// </summary>
        private void tabNewproject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Tab)
            {

                // Each Tab press adds another subscription, so after three Tab presses one focus
                // change runs tabNewproject_LostKeyboardFocus three times.
                tabNewproject.LostKeyboardFocus += tabNewproject_LostKeyboardFocus;
            }
        }

        /// <summary>
        /// When keyboard focus moves to a control whose name contains "txt" or "cmb", shows the
        /// help text and image for the parameter named in its Tag.
        /// </summary>
        private void tabNewproject_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FrameworkElement newFocus = e.NewFocus as FrameworkElement;
            if (newFocus == null)
            {
                return;
            }
            string name = newFocus.Name.ToString();

            string controllerName = "EKE1x";

            string selectedParamName = string.Empty;
            if (name.Contains("txt") || name.Contains("cmb"))
            {
                // FindName looks the control up by name in gridLayout; a control not found there
                // gives null and the combo-box branch then uses an empty selection text.
                string tag = (((FrameworkElement)e.NewFocus).Tag.ToString());
                object element = gridLayout.FindName(name);

                setUIValues(tag);

                objIParameter = null;
                mParameterCollection.TryGetValue(tag, out objIParameter);

                string enumParam = string.Empty;
                enumParam = objIParameter.ParameterDataRow["Name"].ToString();

                if (name.Contains("cmb"))
                {
                    if (element is ComboBox)
                    {
                        ComboBox cb = (ComboBox)element;
                        selectedParamName = cb.SelectedItem.ToString();
                    }
                    // For combo boxes the image is chosen by the selected item text; text boxes
                    // pass an empty value, so only the general image is resolved.
                    showWizardImageandDescription(controllerName, enumParam, selectedParamName);
                }
                else if (name.Contains("txt"))
                {
                    showWizardImageandDescription(controllerName, enumParam, "");
                }
            }
        }

        /// <summary>
        /// Fills the help panel with the menu code, localized name and help text of the parameter,
        /// read through the localized column names set up in the constructor.
        /// </summary>
        private void setUIValues(string paramName)
        {
            mShowWizardParameterInfo.ShowParameterInfo(paramName, mParameterCollection, mParameterNameColumnName, mHelpColumnName, out string menucode, out string DisplayParameterName, out string DisplayHelpDescription);

            txtMenuCode.Text = menucode + " :";
            txtParameterName.Text = DisplayParameterName;
            txtDescription.Text = DisplayHelpDescription;
        }

        private void txtParamInfo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The text box Tag holds the parameter key, and its current text is passed as the
            // value for the image lookup.
            string uniqueID = ((TextBox)sender).Tag.ToString();

            objIParameter = null;
            mParameterCollection.TryGetValue(uniqueID, out objIParameter);

            string paramname = objIParameter.ParameterDataRow["Name"].ToString();
            string controllerName = "EKE1x";

            string enumvalue = ((TextBox)sender).Text;
            setUIValues(uniqueID);
            showWizardImageandDescription(controllerName, paramname, enumvalue);
        }
        private void cmbParamInfo_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            string uniqueID = ((ComboBox)sender).Tag.ToString();
            // The combo box must have a selected item here, otherwise SelectedItem.ToString
            // throws.
            string enumValue = comboBox.SelectedItem.ToString();
            updateHelpDescription(uniqueID, enumValue);
        }

        /// <summary>
        /// Check EKE1x Dependency
        /// </summary>
        private void checkEKE1xDynMinMaxDepenedency(string key_EKE1x, string value_EKE1x)
        {
            // Finds entries whose source key is key_EKE1x and writes value_EKE1x into the named
            // column of the target parameter; for example the entry "A,Min#B" with A set to "5"
            // writes "5" into B's Min column.
            if (mEKE1xDynMinMaxDependencyList.Count > 0)
            {
                // Contains is only a first filter, because a key can appear inside another key or
                // target; the exact comparison below keeps only entries whose part before the
                // comma equals the key.
                IEnumerable<string> result = mEKE1xDynMinMaxDependencyList.Where(x => x.Contains(key_EKE1x));

                IParameter parameter = null;

                foreach (string item in result)
                {
                    string actualKey = item.Split(',')[0];

                    if (actualKey == key_EKE1x)
                    {
                        string ColumnNameAndKey = item.Split(',')[1];

                        string columnName = ColumnNameAndKey.Split('#')[0];

                        string key = ColumnNameAndKey.Split('#')[1];

                        // The target key must exist in mParameterCollection, otherwise parameter
                        // is null and the column write throws.
                        mParameterCollection.TryGetValue(key, out parameter);

                        parameter.ParameterDataRow[columnName] = value_EKE1x;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the parameter, updates the help panel and shows the image that matches
        /// paramValue; it also sets objIParameter, which showWizardImageandDescription reads.
        /// </summary>
        private void updateHelpDescription(string paramName, string paramValue)
        {
            objIParameter = null;
            mParameterCollection.TryGetValue(paramName, out objIParameter);

            string enumParam = string.Empty;

            enumParam = objIParameter.ParameterDataRow["Name"].ToString();

            string controllerName = "EKE1x";

            setUIValues(paramName);
            showWizardImageandDescription(controllerName, enumParam, paramValue);
        }

        /// <summary>
        /// Builds mEKE1xDynMinMaxDependencyList from the DynMin and DynMax columns of all
        /// parameters, turning "parameter B has DynMin A" into the entry "A,Min#B".
        /// </summary>
        private void getEKE1xDynMinMaxDependency(Dictionary<string, IParameter> parameterCollection)
        {
            IParameter parameter = null;

            string DynMin;
            string DynMax = string.Empty;

            try
            {
                for (int i = 0; i < parameterCollection.Count; i++)
                {
                    string key = parameterCollection.Keys.ElementAt(i);

                    parameterCollection.TryGetValue(key, out parameter);

                    // The loop stops at the first parameter whose row table has no DynMin column,
                    // so parameters after it are not scanned.
                    if (parameter.ParameterDataRow.Table.Columns.Contains("DynMin"))
                    {
                        parameter.GetColumnValue("DynMin", out DynMin);
                        parameter.GetColumnValue("DynMax", out DynMax);

                        if (!string.IsNullOrEmpty(DynMin))
                        {
                            mEKE1xDynMinMaxDependencyList.Add(DynMin + ",Min#" + key);
                        }
                        if (!string.IsNullOrEmpty(DynMax))
                        {
                            mEKE1xDynMinMaxDependencyList.Add(DynMax + ",Max#" + key);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// For each quick-setting parameter that has a DynMin or DynMax value, pushes its current
        /// value into every parameter listed as depending on its key, so dependent Min and Max
        /// columns are set before the first tab is shown.
        /// </summary>
        private void initializeEKE1xUpdateDynMinMax()
        {
            objIParameter = null;

            foreach (KeyValuePair<string, IParameter> entry in mQuickSettingCollection)
            {
                objIParameter = entry.Value;

                objIParameter.GetColumnValue("DynMin", out string DynMin);
                objIParameter.GetColumnValue("DynMax", out string DynMax);

                if (!string.IsNullOrEmpty(DynMin) || !string.IsNullOrEmpty(DynMax))
                {
                    checkEKE1xDynMinMaxDepenedency(entry.Key, objIParameter.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Holds the value text used to pick the value-specific image; it is rewritten on every
        /// showWizardImageandDescription call.
        /// </summary>
        string selectedImageParameter = String.Empty;
        /// <summary>
        /// Shared scratch reference to the current parameter; many methods overwrite it, and
        /// showWizardImageandDescription requires it to be non-null when called.
        /// </summary>
        IParameter objIParameter = null;

        /// <summary>
        /// Asks the controller for the general and value-specific image and text of a parameter and
        /// value, then shows each image panel only when its image exists and the value text panel
        /// only when its text is not null.
        /// </summary>
        private void showWizardImageandDescription(string name, string paramName, string enumValue)
        {
            Image tempValueSpecificImage = null;
            Image tempGeneralImage = null;
            string valueSpecificDescription = string.Empty;
            string generalDescription = string.Empty;

            selectedImageParameter = enumValue;

            // Only parameters whose DataType is exactly "Enum" replace the lookup value with the
            // enum text of objIParameter's current value, read through the fixed "Enum" column.
            if (objIParameter.DataType == "Enum")
            {
                objIParameter.GetColumnValue("Enum", out string enumKey);

                if (!string.IsNullOrEmpty(enumKey))
                {
                    mController.GetEnumName(mDeviceKey, enumKey, (int)objIParameter.Value, out selectedImageParameter);
                }
            }

            mController.GetWizardImageandText(mName1, name, paramName, enumValue, out tempGeneralImage, out tempValueSpecificImage, out generalDescription, out valueSpecificDescription, selectedImageParameter);

            if (tempValueSpecificImage != null)
            {
                valueSpecificImagePanelA.Visibility = Visibility.Visible;
                // The controller's image is cast to Bitmap, so it must be a bitmap-based image or
                // the cast throws.
                imgValueSpecificA.Source = BitmapToImageSource((System.Drawing.Bitmap)tempValueSpecificImage);
            }
            else
            {
                valueSpecificImagePanelA.Visibility = Visibility.Collapsed;
                imgValueSpecificA.Source = null;
            }
            if (tempGeneralImage != null)
            {
                generalImagePanelA.Visibility = Visibility.Visible;

                imgGeneralA.Source = BitmapToImageSource((System.Drawing.Bitmap)tempGeneralImage);
            }
            else
            {
                generalImagePanelA.Visibility = Visibility.Collapsed;
                imgGeneralA.Source = null;
            }

            if (valueSpecificDescription != null)
            {
                valueSpecificTextPanelA.Visibility = Visibility.Visible;
                txtValueSpecificA.Text = valueSpecificDescription;
            }
            else
            {
                valueSpecificTextPanelA.Visibility = Visibility.Collapsed;
                txtValueSpecificA.Text = null;
            }
        }

        #endregion "Window"

        #region "Zoom Functionality"
        /// <summary>
        /// origin is the image offset when dragging starts and start is the mouse position inside
        /// imgBorder at that moment; both are set on mouse down and read on mouse move.
        /// </summary>
        private Point origin;
        private Point start;

        private void imgValueSpecificA_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Prepare for dragging by by capturing the mouse and
            // recording the point that is 'holding' the image
            if (imgValueSpecificA.IsMouseCaptured) return;
            // Capturing the mouse keeps MouseMove events coming even when the pointer leaves the
            // image during a drag.
            imgValueSpecificA.CaptureMouse();
            start = e.GetPosition(imgBorder);
            origin.X = imgValueSpecificA.RenderTransform.Value.OffsetX;
            origin.Y = imgValueSpecificA.RenderTransform.Value.OffsetY;
        }

        private void imgValueSpecificA_MouseMove(object sender, MouseEventArgs e)
        {
            if (!imgValueSpecificA.IsMouseCaptured) return;
            // When the mouse is captured, drag the image by
            // adjusting the tranform matrix
            Point p = e.MouseDevice.GetPosition(imgBorder);
            Matrix mElementMatrix = imgValueSpecificA.RenderTransform.Value;
            // The new offset is the start offset plus how far the mouse moved; for example origin
            // (10,0) with a move from (50,50) to (70,40) gives offset (30,-10).
            mElementMatrix.OffsetX = origin.X + (p.X - start.X);
            mElementMatrix.OffsetY = origin.Y + (p.Y - start.Y);
            imgValueSpecificA.RenderTransform = new MatrixTransform(mElementMatrix);
        }

        /// <summary>
        /// Each wheel notch up scales by 1.1 and each notch down by 1/1.1 around the mouse
        /// position, so two notches up give 1.21 and one up plus one down returns to 1.
        /// </summary>
        private void imgValueSpecificA_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Set our zoom factor
            Point p = e.MouseDevice.GetPosition(imgBorder);
            Matrix mElementMatrix = imgValueSpecificA.RenderTransform.Value;

            // Depending on direction zoom in or out
            if (e.Delta > 0)
                mElementMatrix.ScaleAtPrepend(1.1, 1.1, p.X, p.Y);
            else
                mElementMatrix.ScaleAtPrepend(1 / 1.1, 1 / 1.1, p.X, p.Y);

            // Apply the new matrix
            imgValueSpecificA.RenderTransform = new MatrixTransform(mElementMatrix);
        }

        private void imgValueSpecificA_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // No longer dragging, so release the mouse
            imgValueSpecificA.ReleaseMouseCapture();
        }
        #endregion "Zoom Functionality"

        /// <summary>
        /// Escape is swallowed at window level as well, so it does not reach other handlers.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                e.Handled = true;
        }

        /// <summary>
        /// Opens a modal preview of the value-specific image; the wizard waits until the preview
        /// closes.
        /// </summary>
        private void imgValueSpecificA_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ImagePreview preview = new ImagePreview();
            preview.SetImage(imgValueSpecificA);
            preview.ShowDialog();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only user-driven selections are handled; the flag is set true by
            // LstQuickWizardSettingScreen1_GotFocus and false whenever a tab's rows are reloaded.
            if (mIsComboBoxActive)
            {
                if (sender != null)
                {
                    string tag = string.Empty;
                    string enumValue = string.Empty;
                    ComboBox cb = sender as ComboBox;
                    tag = cb.Tag.ToString();

                    IParameter param = mParameterCollection[tag.Trim()];

                    param.GetColumnValue(mEnumColumnName, out enumValue);
                    if (cb.SelectedValue != null)
                    {
                        string Text = cb.SelectedItem.ToString();
                        int value = -1;
                        // value starts at -1 and stays there if the controller cannot map the
                        // text, in which case nothing is stored and no rules are applied.
                        mController.GetEnumValue(mDeviceKey, enumValue, Text, out value);

                        if (value != -1)
                        {
                            // The parameter gets the new integer value before the rule check, so
                            // rules are evaluated against the selection.
                            param.Value = value;
                            mParameterCollection[tag.Trim()] = param;
                            TemporarlySaveWizardValue(tag, Text);

                            string[] x = null;

                            // The rules here only toggle row visibility; unlike applyVisibility
                            // they leave mCurrentVisibleItems and mWizardscreenParameters
                            // unchanged, so arrow skipping still uses the state from when the tab
                            // was loaded.
                            mController.GetParameterEDRule(mDeviceKey, tag, value, param, mQuickSettingCollection, out x);

                            if (x != null)
                            {
                                if (x.Length != 0)
                                {
                                    foreach (string eDCharAndHideParamName in x)
                                    {
                                        string EDChar = eDCharAndHideParamName.Split(':')[0];
                                        string hideParamName = eDCharAndHideParamName.Split(':')[1];

                                        foreach (QuickSetupModel item in mQuickSetUpList)
                                        {
                                            if (item.UniqueID == hideParamName)
                                            {
                                                if (EDChar == "V")
                                                {
                                                    item.IsParameterVisible = true;
                                                }
                                                else
                                                {
                                                    item.IsParameterVisible = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Help and image are refreshed for any non-null selection, even when the
                        // enum lookup failed.
                        string paramName = ((ComboBox)sender).Tag.ToString();

                        if (((ComboBox)sender).SelectedValue != null)
                        {
                            string selectedValue = ((ComboBox)sender).SelectedValue.ToString();

                            updateHelpDescription(paramName, selectedValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates and applies a numeric entry when its box loses focus: a failed range check
        /// puts the validator's value back in the box, while a valid entry is converted, propagated
        /// to dependent Min and Max columns and recorded.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            MinMaxValidation minmaxvalidator = new MinMaxValidation();
            int hassucceeded;

            string validvalue = string.Empty;
            TextBox inputBox = sender as TextBox;

            string tag = inputBox.Tag.ToString();

            IParameter parameter = mParameterCollection[tag.Trim()];

            GetValidNumber getValidNumber = new GetValidNumber();

            // Text that is empty or not a number in the controller culture goes straight to the
            // validator below, which supplies the value shown in the box instead.
            if (!string.IsNullOrEmpty(inputBox.Text) && getValidNumber.IsValidNumber(inputBox.Text, mCultureKey))
            {
                string text = inputBox.Text;
                string stringValue = string.Empty;

                if (!string.IsNullOrEmpty(text))
                {
                    hassucceeded = minmaxvalidator.ValidateMinMaxRange(tag, text, mParameterCollection, mParameterNameColumnName, mController, mResourceMgr, mCultureKey, mName0, out validvalue);

                    // Any result other than 1 means the entry was outside the range and the box is
                    // reset to the validator's value, without updating the parameter.
                    if (hassucceeded != 1)
                    {
                        inputBox.Text = validvalue;
                    }
                    else
                    {
                        // With °F settings the typed value stays in the box and stringValue
                        // becomes its Celsius equivalent for the stored parameter.
                        if (mTempUnitsettings.Contains("°F"))
                        {
                            string paramUnit = string.Empty;
                            string paramDecimal = string.Empty;

                            parameter.GetColumnValue("Decimal", out paramDecimal);
                            parameter.GetColumnValue("Unit", out paramUnit);

                            mController.ConvertToC(mTempUnitsettings, paramUnit, float.Parse(text), paramDecimal, out stringValue);
                        }
                        else
                        {
                            stringValue = inputBox.Text;
                            if (parameter.DataType.ToUpper() == "FLOAT" || parameter.DataType.ToUpper() == "DOUBLE")
                            {
                                // FLOAT and DOUBLE values are trimmed or rounded to the
                                // parameter's decimal precision, and the box shows the adjusted
                                // text.
                                txtValidation.checkDecimalPrecision(parameter, ref stringValue);
                            }
                            inputBox.Text = stringValue;
                        }

                        // Dependent parameters receive the stored (Celsius) value, while the
                        // temporary collection gets the typed display value, which btnFinish_Click
                        // converts again on save.
                        checkEKE1xDynMinMaxDepenedency(tag, stringValue);

                        TemporarlySaveWizardValue(tag, text);
                        // stringValue is parsed with the thread culture, which the constructor set
                        // to the controller language.
                        parameter.Value = float.Parse(stringValue);

                        mParameterCollection[tag.Trim()] = parameter;
                    }
                }
            }
            else
            {
                minmaxvalidator.ValidateMinMaxRange(tag, inputBox.Text, mParameterCollection, mParameterNameColumnName, mController, mResourceMgr, mCultureKey, mName0, out validvalue);
                inputBox.Text = validvalue.ToString();
            }
        }

        private void TextBox_MouseMove(object sender, MouseEventArgs e)
        {
            string paramName = string.Empty;
            string tooltipText = string.Empty;
            TextBox inputBox = sender as TextBox;

            paramName = inputBox.Tag.ToString();

            // The tooltip is rebuilt on every mouse move so it reflects the current unit setting
            // and any Min or Max updated by dependencies.
            GetTooltipText(paramName, out tooltipText);

            inputBox.ToolTip = tooltipText;
        }

        private void TextBox_GotMouseCapture(object sender, MouseEventArgs e)
        {
            TextBox SelectedTB = sender as TextBox;
            // Selecting all on mouse capture lets a click replace the whole value with the next
            // keystroke.
            SelectedTB.SelectAll();
        }

        private void LstQuickWizardSettingScreen1_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus on the list marks that the user is now interacting, so later combo-box
            // selections are saved and trigger rules.
            mIsComboBoxActive = true;
        }

        /// <summary>
        /// Opens a modal preview of the general image on mouse down; the touch handlers below do
        /// the same for touch input.
        /// </summary>
        private void imgGeneralA_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ImagePreview preview = new ImagePreview();
            preview.SetImage(imgGeneralA);
            preview.ShowDialog();
        }

        private void imgGeneralA_TouchDown(object sender, TouchEventArgs e)
        {
            ImagePreview preview = new ImagePreview();
            preview.SetImage(imgGeneralA);
            preview.ShowDialog();
        }

        private void imgValueSpecificA_TouchDown(object sender, TouchEventArgs e)
        {
            ImagePreview preview = new ImagePreview();
            preview.SetImage(imgValueSpecificA);
            preview.ShowDialog();
        }
    }
}
