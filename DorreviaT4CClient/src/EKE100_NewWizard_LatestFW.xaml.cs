/*
 * Runs a tabbed WPF wizard of up to four screens that walks the user through quick-setup
 * parameters for one device. It keeps a float copy of every value it shows in
 * mTempParameterCollection and writes those through the controller only when Finish is pressed.
 * The constructor stores the controller, the caller's parameter dictionary and the names, and
 * resolves the culture and the map column names. Window_Loaded then reads the per-screen key
 * lists, gathers the quick-setting parameters, seeds dynamic min/max limits and opens screen 1.
 * Each navigationN method binds that screen's models, which also seeds the temp values, evaluates
 * visibility rules and sets the buttons; the arrow handlers skip screens with no parameter
 * switched visible. Combo box and text box edits update the shared dictionary and the temp values
 * at once, re-run visibility or dynamic limit updates, and refresh the help text and images, whose
 * value-specific image can be dragged and zoomed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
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
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using Point = System.Windows.Point;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for EKE100_NewWizard_LatestFW.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class EKE100_NewWizard_LatestFW : Window
    {
        #region Data Members

        /// EKE100 Wizard
        public string mName0 { get; set; } = null;
        /// EKE100 Wizard Name1
        public string mName1 { get; set; } = null;
        /// EKE100 Wizard Name2
        public string mName2 { get; set; } = null;
        /// EKE100 Wizard Name3
        public string mName3 { get; set; } = null;
        /// EKE100 Wizard Name4
        public string mName4 { get; set; } = null;
        /// EKE100 Wizard Name5
        public string mName5 { get; set; } = null;
        /// EKE100 Project Name
        public string mConfigName { get; set; } = null;
        /// Text Validation
        TextBoxValidation txtValidation = new TextBoxValidation();
        /// Temporary Parameter Collection dictionary for EKE100
        Dictionary<string, float> mTempParameterCollection = new Dictionary<string, float>();
        /// Parameter Collection dictionary for EKE100
        ConcurrentDictionary<string, IParameter> mQuickSettingCollection_EKE100 = null;
        /// EKE100 Quick Setup Parameter Strings
        Dictionary<string, List<string>> mQuickSetupParameterStrings;
        /// EKE100 Quick Setup Temp Parameter Strings
        Dictionary<string, List<string>> mQuickSetupParameterStrings_Temp;
        /// LogFile Reference.
        ILogFile mLogFile_EKE100 = new LogFile();
        /// ResourceManager Reference.
        ResourceManager mResourceMgr_EKE100 = null;
        /// CultureKey Reference.
        CultureInfo mCultureKey_EKE100 = null;
        /// Parameter Name Column Name
        string mParameterNameColumnName;
        /// Help Column Name
        string mHelpColumnName;
        /// Enum Column Name
        string mEnumColumnName;
        /// Temp Unit settings
        string mTempUnitsettings = string.Empty;
        /// MapMgr Reference.
        IMAPMgr mMapMgr_EKE100 = null;
        /// IController Reference.
        IController mController = null;
        /// IProductConfig Reference.
        IProductConfig mProductConfig = null;
        /// flag to identify the if the combobox was changed by user.
        bool mIsComboBoxActive_EKE100 = false;
        /// Device key.
        string mDeviceKey_EKE100 = null;       
        //Point of the mouse
        Point origin;
        /// <summary>
        /// Drag anchor: start is the mouse position relative to imgBorder when the left button went
        /// down on the value-specific image, and origin is the image's translation at that moment.
        /// MouseMove adds the distance moved since start to origin.
        /// </summary>
        Point start;
        /// Parameter collection of the device
        private Dictionary<string, IParameter> mParameterCollection;
        /// Quick setup models of the current screen
        private ObservableCollection<QuickSetupModel> mQuickSetUpList;
        //Current Visibile items
        private HashSet<string> mCurrentVisibleItems;       
        /// ShowWizardParameterInfo Class reference
        ShowWizardParameterInfo mShowWizardParameterInfo = new ShowWizardParameterInfo();
        /// screens Parameters To Update
        List<string> mWizardscreenParameters = new List<String>();
        /// Duplicate keys
        List<string> mDuplicateKeyList = new List<String>();
        /// String variable to store Numeric Textbox text
        string mNumericTextboxText = string.Empty;
        /// string to hold the parameter key to get the image
        string selectedImageParameter = string.Empty;
        /// For wizard EKE100Key
        string EKE100VariantKey = "Params_Hardware_Variant";
        /// Operation Mode key for Map A
        string par_Operation_Mode_A = "Par_Operation_mode_A";
        /// Operation Mode key for Map B
        string par_Operation_Mode_B = "Par_Operation_mode_B";
        /// IParameter object
        IParameter objIParameter = null;
        /// object for ResetWizardToDefaultValue class
        ResetWizardToDefaultValue objResetWizardToDefaultValue = new ResetWizardToDefaultValue();
        /// object for GetWizardImage class
        GetWizardImage objGetWizardImage = new GetWizardImage();
        /// object for dynamic min max value
        List<string> mEKE100DynMinMaxDependencyList = new List<string>();

        #endregion Data Members

        #region AppStart
        /// <summary>
        /// AppStart
        /// </summary>
        public EKE100_NewWizard_LatestFW(IController controller, HomePage homeUI, ref Dictionary<string, IParameter> ParameterCollection, string DeviceKey, string Name1, string Name0)
        {
            // The caller's dictionary is stored as the same instance, so Value changes and entry
            // replacements made here land directly in the caller's collection, not in a copy.
            // mTempParameterCollection is the only separate record of wizard values.
            InitializeComponent();
            this.mController = controller;
            this.mMapMgr_EKE100 = this.mController.GetMapMgr();
            this.mProductConfig = this.mController.GetproductConfig();
            this.mParameterCollection = ParameterCollection;
            this.mDeviceKey_EKE100 = DeviceKey;
            this.mName1 = Name1;
            this.mName0 = Name0;
            // Message and caption strings are read from this resource set with mCultureKey_EKE100.
            // When that key stays null, ResourceManager falls back to the current UI culture.
            mResourceMgr_EKE100 = new System.Resources.ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());

            string uiLanguage = string.Empty;

            //Initializing the culturekey with UI Language
            if (mController != null)
            {
                // The thread cultures change only when both the default language and its culture
                // are found. Otherwise the thread keeps its previous culture and
                // mCultureKey_EKE100 stays null.
                int result = mController.GetDefaultLanguage(out uiLanguage);
                if (result == RetCode.OK)
                {
                    result = mController.GetLanguageCulture(uiLanguage, out this.mCultureKey_EKE100);
                    if (result == RetCode.OK)
                    {
                        // Every float.Parse, TryParse and ToString in this window that passes no
                        // culture uses this CurrentCulture, so decimal separators in text boxes
                        // and in the temp-value conversions follow the chosen UI language.
                        Thread.CurrentThread.CurrentCulture = mCultureKey_EKE100;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey_EKE100;
                    }
                }
            }

            string mapFile = string.Empty;
            // The map file is looked up in product config by mName0. The column names for Name,
            // Help and Enum are then resolved in that file and used when reading parameter rows,
            // so they must be set before Window_Loaded builds any list models.
            mProductConfig.GetProductConfigInfo(this.mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mapFile);
            mMapMgr_EKE100.GetColumnName(mapFile, "Name", out mParameterNameColumnName);
            mMapMgr_EKE100.GetColumnName(mapFile, "Help", out mHelpColumnName);
            mMapMgr_EKE100.GetColumnName(mapFile, "Enum", out mEnumColumnName);
        }
        #endregion

        #region Events

        /// <summary>
        /// This method will have the intialisation code for the Quick Setup.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception during setup closes the window instead of showing a half-filled
            // wizard; for example, a screen key absent from the parameter dictionary throws in the
            // lookups.
            try
            {
                Activate();

                // Setup runs only when the controller returns 1. Any other result leaves the
                // window open with empty lists.
                int result = mController.GetQuickParameterStrings(mDeviceKey_EKE100, out mQuickSetupParameterStrings);
                if (result == 1)
                {
                    //Get Dynamic Dependency list
                    getEKE100DynamicMinMaxDependency(mParameterCollection);

                    // The dependency list must exist before initialUpdateDynamicMinMax walks the
                    // collection built here. The temperature unit must be read before
                    // navigation1_EKE100, since model building and tooltips convert values with
                    // mTempUnitsettings.
                    intializeQuickSettingsParam_EKE100();
                    //Calling Dynamic min max for initial
                    initialUpdateDynamicMinMax();
                    //Getting the Temperature setting unit
                    mController.GetTempratureUnit(out mTempUnitsettings);
                    navigation1_EKE100();
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// intialize Quick Settings Param for EKE100
        /// </summary>
        public void intializeQuickSettingsParam_EKE100()
        {
            // Builds the dictionary of parameters the wizard evaluates rules over. Keys are taken
            // as listed for each screen, looked up trimmed in mParameterCollection and stored
            // untrimmed. TryAdd keeps the first entry when a key repeats across screens. A missing
            // key throws KeyNotFoundException, which Window_Loaded turns into closing the window.
            mQuickSettingCollection_EKE100 = new ConcurrentDictionary<string, IParameter>();

            //Set the IParameter Collection from the keys present in the Quick Screen 1 Parameter
            List<string> multikeyCollection = mQuickSetupParameterStrings["QuickScreen1Parameter"];

            foreach (var multikey in multikeyCollection)
            {
                var dataRow = mParameterCollection[multikey.Trim()];
                mQuickSettingCollection_EKE100.TryAdd(multikey, dataRow);
            }

            //Checking the wizard name for EKE100 1V
            if (mName1 == "EKE-100 1V")
            {
                //Removing the 2-way map parameter
                mQuickSettingCollection_EKE100.TryRemove("Par_Thermostatic_mode_A", out _);
                //Removing the 2-way map parameter
                mQuickSettingCollection_EKE100.TryRemove("Par_Thermostatic_sensor_A", out _);

                //Remove the parameter for the listview
                mQuickSetupParameterStrings_Temp = mQuickSetupParameterStrings;

                // mQuickSetupParameterStrings_Temp refers to the same dictionary as
                // mQuickSetupParameterStrings, so removing the two thermostatic keys from the
                // screen 1 list changes that list in place. Screen 1 of a 1V wizard then neither
                // shows nor evaluates them.
                foreach (var mapParameter in mQuickSetupParameterStrings_Temp)
                {
                    Console.WriteLine(mapParameter.Key);

                    if (mapParameter.Key == "QuickScreen1Parameter")
                    {
                        //Removing the 2-way map parameter
                        mapParameter.Value.Remove("Par_Thermostatic_mode_A");
                        //Removing the 2-way map parameter
                        mapParameter.Value.Remove("Par_Thermostatic_sensor_A");
                    }
                }

                //Assigning the temporary object to the original object again
                mQuickSetupParameterStrings = mQuickSetupParameterStrings_Temp;
            }

            // Screen 2 keys are collected for every variant. Screens 3 and 4, which navigation3
            // and navigation4 show for circuit B, have their parameters collected only for the 2V
            // name.
            multikeyCollection = mQuickSetupParameterStrings["QuickScreen2Parameter"];

            foreach (var multikey in multikeyCollection)
            {
                var dataRow = mParameterCollection[multikey.Trim()];
                mQuickSettingCollection_EKE100.TryAdd(multikey, dataRow);
            }

            //Checking the wizard name for EKE100 2V
            if (mName1 == "EKE-100 2V")
            {
                multikeyCollection = mQuickSetupParameterStrings["QuickScreen3Parameter"];

                foreach (var multikey in multikeyCollection)
                {
                    var dataRow = mParameterCollection[multikey.Trim()];
                    mQuickSettingCollection_EKE100.TryAdd(multikey, dataRow);
                }

                multikeyCollection = mQuickSetupParameterStrings["QuickScreen4Parameter"];

                foreach (var multikey in multikeyCollection)
                {
                    var dataRow = mParameterCollection[multikey.Trim()];
                    mQuickSettingCollection_EKE100.TryAdd(multikey, dataRow);
                }
            }

            //Added for Variant parameter
            mQuickSettingCollection_EKE100.TryAdd(EKE100VariantKey, mParameterCollection[EKE100VariantKey.Trim()]);
        }

        /// <summary>
        /// initial update Dynamic Min Max
        /// </summary>
        private void initialUpdateDynamicMinMax()
        {
            // For each quick-setting parameter whose own DynMin or DynMax cell is non-empty, its
            // current value is passed as the source value to checkEKE100DynMinMaxDepenedency. That
            // method writes it into the row of any parameter that lists this key as its dynamic
            // limit source.
            IParameter objIParameter;

            foreach (KeyValuePair<string, IParameter> item in mQuickSettingCollection_EKE100)
            {
                objIParameter = item.Value;
                objIParameter.GetColumnValue("DynMin", out string dynMin);
                objIParameter.GetColumnValue("DynMax", out string dynMax);

                if (!string.IsNullOrEmpty(dynMin) || !string.IsNullOrEmpty(dynMax))
                {
                    //Checking Dynamic dependency in Map file
                    checkEKE100DynMinMaxDepenedency(item.Key, objIParameter.Value.ToString());
                }
            }
        }

        /// <summary>
        /// button Close Click
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hands the temp values and the shared dictionary to ResetWizardToDefaultValue, then
            // drops the temp dictionary, tells the user the project is created with default values
            // and closes. No controller Save is made on this path.
            objResetWizardToDefaultValue.resetWizardParametersToDefaultValue(mTempParameterCollection, mParameterCollection);

            mTempParameterCollection = null;
            string message = mResourceMgr_EKE100.GetString("Msg_ProjectCreateWithDefaultvalue", mCultureKey_EKE100);
            MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            Close();
        }

        /// <summary>
        /// Button Right Arrow Clicked
        /// </summary>
        private void btnRightArrow_Click(object sender, RoutedEventArgs e)
        {
            // The circuit A operation mode decides where the right arrow goes. TryGetValue leaves
            // operationMode null if the key was not collected.
            mQuickSettingCollection_EKE100.TryGetValue(par_Operation_Mode_A, out IParameter operationMode);
            
            // Modes 0 and 2 go to the sensor screen. On 2V, screens where no parameter was
            // switched visible are skipped, moving on to circuit B. On 1V with mode 1 no branch
            // matches, and Finish is the exit instead.
            if (tabNewprojectEke100.SelectedIndex == 0 && (operationMode.Value == 0 || operationMode.Value == 2))
            {
                // Example for 2V in mode 0: screen 2 is shown. If no parameter on it was switched
                // visible by a rule, screen 3 is shown, and if that also has none, screen 4. For
                // 1V only screen 2 is shown, even when it has no rule-visible parameter.
                navigation2_EKE100();
                // mCurrentVisibleItems is rebuilt by applyVisibility_EKE100 only when the screen
                // just shown has at least one model; otherwise it keeps the previous screen's set.
                if (mCurrentVisibleItems.Count == 0 && mName1 == "EKE-100 2V")
                {
                    navigation3_EKE100();
                }
                if (mCurrentVisibleItems.Count == 0 && mName1 == "EKE-100 2V")
                {
                    navigation4_EKE100();
                }
            }
            else if (tabNewprojectEke100.SelectedIndex == 0 && operationMode.Value == 1 && mName1 == "EKE-100 2V")
            {
                // Mode 1 on 2V skips the circuit A sensor screen and goes straight to circuit B.
                navigation3_EKE100();
            }
            else if (tabNewprojectEke100.SelectedIndex == 1 && mName1 == "EKE-100 2V")
            {
                // From screen 2 on 2V the arrow moves to circuit B, passing on to screen 4 when
                // screen 3 has no rule-visible parameter.
                navigation3_EKE100();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation4_EKE100();
                }
            }
            else if (tabNewprojectEke100.SelectedIndex == 2)
            {
                // From screen 3 the arrow always goes to screen 4, without a visibility check.
                navigation4_EKE100();
            }
        }

        /// <summary>
        /// Button Left Arrow Clicked
        /// </summary>
        private void btnLeftArrow_Click(object sender, RoutedEventArgs e)
        {
            // Walks back the same way: from screen 4 to 3, then on to 2 and 1 while each reached
            // screen has no rule-visible parameter. The walk ends at screen 1 whatever its count.
            if (tabNewprojectEke100.SelectedIndex == 3)
            {
                navigation3_EKE100();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation2_EKE100();
                }
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation1_EKE100();
                }
            }
            else if (tabNewprojectEke100.SelectedIndex == 2)
            {
                navigation2_EKE100();
                if (mCurrentVisibleItems.Count == 0)
                {
                    navigation1_EKE100();
                }
            }
            else if (tabNewprojectEke100.SelectedIndex == 1)
            {
                // Screen 2 always returns to screen 1.
                navigation1_EKE100();
            }
        }

        /// <summary>
        /// Tab control Selection Changed
        /// </summary>
        private void tabNewprojectEke100_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Text box mouse move event to show the tooltip
        /// </summary>
        private void TextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // The text box Tag holds the parameter key. The tooltip is rebuilt on each mouse move,
            // so it follows the unit setting and any dynamic Min/Max written since the last move.
            string parameterName_EKE100 = string.Empty;
            string TooltipText = string.Empty;

            TextBox tb = sender as TextBox;
            parameterName_EKE100 = tb.Tag.ToString();

            GetTooltipText(parameterName_EKE100, out TooltipText);

            //Applying the changes on frontend

            tb.ToolTip = TooltipText;
        }

        /// <summary>
        /// Gets the visibility for selection changed event.
        /// </summary>
        private void GetVisibilityForSelectionChanged(string paramName, object parameterValue)
        {
            //Cirucit A
            if (mName1 == "EKE-100 1V" && paramName == par_Operation_Mode_A && (Convert.ToInt32(parameterValue) == 0 || Convert.ToInt32(parameterValue) == 2))
            {
                // Only the two operation mode keys reach this method. For 1V, modes 0 and 2 mean a
                // sensor screen follows, so only the right arrow is offered. The value is
                // converted with Convert.ToInt32, so 2.0 compares equal to 2.
                btnFinish.Visibility = Visibility.Hidden;
                btnLeftArrow.Visibility = Visibility.Hidden;
                btnRightArrow.Visibility = Visibility.Visible;
            }
            else if (mName1 == "EKE-100 1V" && paramName == par_Operation_Mode_A && (Convert.ToInt32(parameterValue) == 1))
            {
                // Mode 1 on 1V ends the wizard on screen 1 itself.
                btnFinish.Visibility = Visibility.Visible;
                btnLeftArrow.Visibility = Visibility.Hidden;
                btnRightArrow.Visibility = Visibility.Hidden;
                
            }
            //Cirucit B
            else if (mName1 == "EKE-100 2V" && paramName == par_Operation_Mode_B && ((Convert.ToInt32(parameterValue) == 1 || Convert.ToInt32(parameterValue) == 9)) && tabNewprojectEke100.SelectedIndex == (tabNewprojectEke100.Items.Count-2))
            {
                // On 2V, circuit B mode 1 or 9 on the second-to-last tab (index 2 with four tabs)
                // makes that screen the last one, so Finish replaces the right arrow. The same
                // modes checked on another tab fall through to the branches below.
                btnFinish.Visibility = Visibility.Visible;
                btnLeftArrow.Visibility = Visibility.Visible;
                btnRightArrow.Visibility = Visibility.Hidden;
            }
            else if (mName1 == "EKE-100 2V" && paramName == par_Operation_Mode_B && (Convert.ToInt32(parameterValue) == 0 || Convert.ToInt32(parameterValue) == 2))
            {
                // Modes 0 and 2 for circuit B lead on to its sensor screen.
                btnFinish.Visibility = Visibility.Hidden;
                btnLeftArrow.Visibility = Visibility.Visible;
                btnRightArrow.Visibility = Visibility.Visible;
            }
            else
            {
                // Any other combination, such as a circuit A mode change on 2V, only hides Finish
                // and leaves both arrows as they were.
                btnFinish.Visibility = Visibility.Hidden;
            }            
        }

        /// <summary>
        /// button Finish Click
        /// </summary>
        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            // Saves each wizard value. Every temp key is expanded to all its '#' variants in
            // mParameterCollection, and each variant is written with Save as invariant-culture
            // text together with its Min and Max.
            List<string> EKE100WizardkeyList = new List<string>();
            objIParameter = null;
            int result = 0;
                       
            //if any value is changed the temp Collection should be more than 0
            if (mTempParameterCollection.Count > 0)
            {
                foreach (var key in mTempParameterCollection.Keys)
                {
                    //Multikey check to save all the parameters if duplicate keys are clicked

                    checkDuplicateKeyForEKE100(ref EKE100WizardkeyList, key);

                    // Only keys that exist in the dictionary are saved; the bare base key added by
                    // CheckKeyForEKE100 drops out here when only its '#' variants exist.
                    foreach (string EKE100Key in EKE100WizardkeyList.Where(mParameterCollection.ContainsKey))
                    {
                        if (mParameterCollection.TryGetValue(EKE100Key, out objIParameter))
                        {
                            objIParameter.GetColumnValue("Min", out string editMin);
                            objIParameter.GetColumnValue("Max", out string editMax);

                            // The value comes from the temp entry for the base key, so every '#'
                            // variant receives the same value.
                            SetCultureValue(EKE100Key, out float culturedvalue_EKE100, out string cultureValue_EKE100);

                            // Min and Max are parsed with the thread culture. Text that fails to
                            // parse becomes 0 and is sent as "0".
                            float.TryParse(editMin, out float realMin);
                            float.TryParse(editMax, out float realMax);

                            // Example: a temp value of 12.5 is sent as "12.5" whatever the UI
                            // culture, together with Min "-10" and Max "50" as read from the row.
                            if (float.TryParse(cultureValue_EKE100, out float cultureeditvalue))
                            {
                                string cultureeditvalue_EKE100 = cultureeditvalue.ToString(CultureInfo.InvariantCulture.NumberFormat);
                                string cultureEditMin = realMin.ToString(CultureInfo.InvariantCulture.NumberFormat);
                                string cultureEditMax = realMax.ToString(CultureInfo.InvariantCulture.NumberFormat);

                                result = this.mController.Save(EKE100Key, cultureeditvalue_EKE100, cultureEditMin, cultureEditMax, objIParameter.DataType, mDeviceKey_EKE100);

                                // Each save result decides whether the float is written back to
                                // the shared entry or an error naming the key is shown.
                                updatemParameterCollection(result, cultureeditvalue, EKE100Key);
                            }
                        }
                    }

                    // The key list is reused for the next temp key and the helper methods only
                    // append to it, so it is emptied here.
                    EKE100WizardkeyList.Clear();
                }

                // result holds the return of the last Save performed, and the device checksum is
                // added only when that one returned 1.
                if (result == 1)
                {
                    mController.AddCheckSumValue(mDeviceKey_EKE100, mDeviceKey_EKE100);
                }

                Close();
            }
            else
            {
                // No wizard value was recorded, so nothing is saved.
                Close();
            }
        }

        /// <summary>
        /// updatemParameterCollection function updates the Current Parameter Collection after Modifying the values
        /// for EKE100        
        /// </summary>
        private void updatemParameterCollection(int result, float val, string EKE100Key)
        {
            // On 1 the saved float becomes the entry's Value. On any other result the entry is
            // left as it was and the user sees the localized error followed by the key.
            if (result == 1)
            {
                mParameterCollection[EKE100Key].Value = val;
            }
            else
            {
                string errorMessage = mResourceMgr_EKE100.GetString("Msg_UnableToSaveParameter", mCultureKey_EKE100);
                MessageBoxDisplay.Show(errorMessage + " " + EKE100Key, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// checkDuplicateKeyForEKE100 will check Duplicate key for EKE100
        /// </summary>
        private void checkDuplicateKeyForEKE100(ref List<string> EKE100WizardkeyList, string EKE100key)
        {
            // Reduces a key such as "P#2" to its base "P" and fills the list with every dictionary
            // key sharing that base. When nothing matches, the base key alone is used, which
            // btnFinish_Click then saves only if it exists.
            if (EKE100key.Contains('#'))
            {
                string[] arrKeys = EKE100key.Split('#');
                EKE100key = arrKeys[0];
            }

            CheckKeyForEKE100(EKE100key, ref EKE100WizardkeyList);

            if (EKE100WizardkeyList.Count < 1)
            {
                EKE100WizardkeyList.Add(EKE100key);
            }
        }

        /// <summary>
        /// checkKeyForEKE100
        /// </summary>
        private void CheckKeyForEKE100(string EKE100key, ref List<string> EKE100WizardkeyList)
        {
            //Added for multi keys
            mDuplicateKeyList = mParameterCollection.Keys.ToList();
            // Substring match first, then exact comparison of the part before '#'. Example with
            // keys "P#1", "P#2" and "PX": all three contain "P", the first two are added, "PX" is
            // rejected, and because 2 is less than 3 the bare "P" is appended too.
            List<string> lst = mDuplicateKeyList.FindAll(x => x.Contains(EKE100key));

            if (lst.Count > 0)
            {
                foreach (var item in lst)
                {
                    string[] arrkey = item.Split('#');
                    if (EKE100key == arrkey[0])
                    {
                        EKE100WizardkeyList.Add(item);
                    }
                }

                // The bare key is added whenever some substring match was rejected, not only when
                // an exact bare key exists. btnFinish_Click filters it out again if it is absent.
                if (EKE100WizardkeyList.Count < lst.Count)
                {
                    EKE100WizardkeyList.Add(EKE100key);
                }
            }
        }

        /// <summary>
        /// setCultureValue
        /// </summary>
        private void SetCultureValue(string key, out float culturedvalue_EKE100, out string cultureValue_EKE100)
        {
            // Reads the temp float for the base key and formats it with the thread culture. Under
            // a comma-decimal culture 2.5 prints as "2,5", which is parsed with de-DE rules to 2.5
            // and returned as "2,5". Otherwise the text is parsed with the thread culture and
            // printed back, for example "2.5".
            if (key.Contains('#'))
            {
                string[] arrKeys = key.Split('#');
                key = arrKeys[0];
            }

            if (mTempParameterCollection[key].ToString().Contains(","))
            {
                culturedvalue_EKE100 = float.Parse(mTempParameterCollection[key].ToString(), CultureInfo.GetCultureInfo("de-DE").NumberFormat);
                cultureValue_EKE100 = mTempParameterCollection[key].ToString();
            }
            else
            {
                culturedvalue_EKE100 = float.Parse(mTempParameterCollection[key].ToString());
                cultureValue_EKE100 = culturedvalue_EKE100.ToString();
            }
        }      

        /// <summary>
        /// Converting Bitmap to Bitmapsource
        /// </summary>
        private BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            // Save leaves the stream at its end, so Position is reset before decoding. OnLoad
            // makes EndInit read the whole stream, which lets the using block dispose it while the
            // returned image stays usable.
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Bmp);
                memory.Position = 0;
                BitmapImage bitmapImageResult = new BitmapImage();
                bitmapImageResult.BeginInit();
                bitmapImageResult.StreamSource = memory;
                bitmapImageResult.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImageResult.EndInit();
                return bitmapImageResult;
            }
        }
        #endregion        

        #region NavigateToDifferentTabs

        /// <summary>
        /// button Navigation Page1 Click
        /// </summary>
        private void navigation1_EKE100()
        {
            // Shows screen 1 for circuit A. Binding new models also rewrites the temp values for
            // all its keys. mIsComboBoxActive_EKE100 is cleared so selection events raised while
            // the combo boxes bind are ignored until LstQuickWizardSettingScreen1_GotFocus sets it
            // again.
            mWizardscreenParameters = new List<string>();
            List<string> firstscreenParameters_EKE100 = mQuickSetupParameterStrings["QuickScreen1Parameter"];
            tabNewprojectEke100.SelectedIndex = 0;

            //Populate the list view with the quick setting parameter names
            ObservableCollection<QuickSetupModel> quickSetUpListScreen1 = GetQuickSetupModels_EKE100(firstscreenParameters_EKE100);

            if (quickSetUpListScreen1 != null && quickSetUpListScreen1.Count > 0)
            {
                this.lstQuickWizardSettingScreen1.ItemsSource = quickSetUpListScreen1;
                this.mQuickSetUpList = quickSetUpListScreen1;
                this.mIsComboBoxActive_EKE100 = false;

                applyVisibility_EKE100();
            }

            // The first key of the screen list drives the help panel and the image. Unlike on the
            // other screens, no rule-derived entry of mWizardscreenParameters is used here.
            string firstParamName = firstscreenParameters_EKE100[0];
            setUIValues(firstParamName);
            objIParameter = null;
            mParameterCollection.TryGetValue(firstParamName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }

            txtselect.Text = mResourceMgr_EKE100.GetString("SetParametersForCircuitA", mCultureKey_EKE100);
            txtTitleTemplate.Text = txtProductNumber.Text;
            // mName1 is replaced by the product number text shown in the window, and every later
            // 1V and 2V comparison uses this value.
            mName1 = txtProductNumber.Text;
            // Only panel A is shown. Screens 2 to 4 set A visible again but never touch B, C or D.
            productInfoPanelTemplateA.Visibility = Visibility.Visible;
            productInfoPanelTemplateB.Visibility = Visibility.Hidden;
            productInfoPanelTemplateC.Visibility = Visibility.Hidden;
            productInfoPanelTemplateD.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Visible;
            btnLeftArrow.Visibility = Visibility.Hidden;
            btnRightArrow.Visibility = Visibility.Visible;
            btnFinish.Visibility = Visibility.Hidden;
            dockInformation.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// button Navigation Page2 Click
        /// </summary>
        private void navigation2_EKE100()
        {
            // Shows screen 2, the circuit A sensor screen, with the same bind, visibility and help
            // sequence as navigation1_EKE100.
            mWizardscreenParameters = new List<string>();
            List<string> secondscreenParameters_EKE100 = mQuickSetupParameterStrings["QuickScreen2Parameter"];
            tabNewprojectEke100.SelectedIndex = 1;
            //Populate the list view with the quick setting parameter names
            ObservableCollection<QuickSetupModel> quickSetUpListScreen2 = GetQuickSetupModels_EKE100(secondscreenParameters_EKE100);

            if (quickSetUpListScreen2 != null && quickSetUpListScreen2.Count > 0)
            {
                this.lstQuickWizardSettingScreen2.ItemsSource = quickSetUpListScreen2;
                this.mQuickSetUpList = quickSetUpListScreen2;
                this.mIsComboBoxActive_EKE100 = false;

                applyVisibility_EKE100();
            }

            txtselect.Text = mResourceMgr_EKE100.GetString("SetSensorParametersForCircuitA", mCultureKey_EKE100);
            txtTitleTemplate.Text = txtProductNumber.Text;
            // When any quick-setting parameter returned rules, AddWizardScreenParameters has
            // filled mWizardscreenParameters with this screen's model IDs. Its first entry then
            // drives help and image instead of the first listed key.
            string firstParamName = secondscreenParameters_EKE100[0];

            //Added the condition because previewkeydown event was not setting the wizard value in text box
            if (mWizardscreenParameters.Count > 0)
            {
                firstParamName = mWizardscreenParameters[0];
            }

            setUIValues(firstParamName);
            objIParameter = null;
            mParameterCollection.TryGetValue(firstParamName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }

            productInfoPanelTemplateA.Visibility = Visibility.Visible;
            dockInformation.Visibility = Visibility.Visible;
            btnCancel.Visibility = Visibility.Visible;

            // On 1V screen 2 is the last screen, so Finish replaces the right arrow.
            if (mName1 == "EKE-100 1V")
            {
                btnFinish.Visibility = Visibility.Visible;
                btnRightArrow.Visibility = Visibility.Hidden;

            }
            else
            {                
                btnFinish.Visibility = Visibility.Hidden;
                btnRightArrow.Visibility = Visibility.Visible;
            }

            btnLeftArrow.Visibility = Visibility.Visible;
            
        }
        
        /// <summary>
        /// button Navigation Page3 Click
        /// </summary>
        private void navigation3_EKE100()
        {
            // Shows screen 3, the circuit B screen, in the same sequence.
            mWizardscreenParameters = new List<string>();
            List<string> thirdscreenParameters_EKE100 = mQuickSetupParameterStrings["QuickScreen3Parameter"];
            tabNewprojectEke100.SelectedIndex = 2;
            //Populate the list view with the quick setting parameter names
            ObservableCollection<QuickSetupModel> quickSetUpListScreen3 = GetQuickSetupModels_EKE100(thirdscreenParameters_EKE100);

            if (quickSetUpListScreen3 != null && quickSetUpListScreen3.Count > 0)
            {
                this.lstQuickWizardSettingScreen3.ItemsSource = quickSetUpListScreen3;
                this.mQuickSetUpList = quickSetUpListScreen3;
                this.mIsComboBoxActive_EKE100 = false;

                applyVisibility_EKE100();
            }

            string firstParamName = thirdscreenParameters_EKE100[0];

            //Added the condition because previewkeydown event was not setting the wizard value in text box
            if (mWizardscreenParameters.Count > 0)
            {
                firstParamName = mWizardscreenParameters[0];
            }

            setUIValues(firstParamName);
            objIParameter = null;
            mParameterCollection.TryGetValue(firstParamName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }
            txtselect.Text = mResourceMgr_EKE100.GetString("SetParametersForCircuitB", mCultureKey_EKE100);
            txtTitleTemplate.Text = txtProductNumber.Text;
            dockInformation.Visibility = Visibility.Visible;
            productInfoPanelTemplateA.Visibility = Visibility.Visible;
            btnCancel.Visibility = Visibility.Visible;

            // objIParameter here is the entry for the first key, or rule-derived ID, on this
            // screen. When its value is 1 or 9 on 2V, the screen is treated as the last, matching
            // the circuit B mode check in GetVisibilityForSelectionChanged.
            if (mName1 == "EKE-100 2V" && objIParameter != null && (objIParameter.Value == 1 || objIParameter.Value == 9))
            {
                btnFinish.Visibility = Visibility.Visible;
                btnRightArrow.Visibility = Visibility.Hidden;
            }
            else
            {
                btnFinish.Visibility = Visibility.Hidden;
                btnRightArrow.Visibility = Visibility.Visible;
            }

            btnLeftArrow.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// button Navigation Page4 Click
        /// </summary>
        private void navigation4_EKE100()
        {
            // Shows screen 4, the circuit B sensor screen, which is always last: Finish is shown
            // and the right arrow hidden.
            mWizardscreenParameters = new List<string>();
            List<string> fourthscreenParameters_EKE100 = mQuickSetupParameterStrings["QuickScreen4Parameter"];
            tabNewprojectEke100.SelectedIndex = 3;
            //Populate the list view with the quick setting parameter names
            ObservableCollection<QuickSetupModel> quickSetUpListScreen4 = GetQuickSetupModels_EKE100(fourthscreenParameters_EKE100);

            if (quickSetUpListScreen4 != null && quickSetUpListScreen4.Count > 0)
            {
                this.lstQuickWizardSettingScreen4.ItemsSource = quickSetUpListScreen4;
                this.mQuickSetUpList = quickSetUpListScreen4;
                this.mIsComboBoxActive_EKE100 = false;

                applyVisibility_EKE100();
            }

            string firstParamName = fourthscreenParameters_EKE100[0];

            //Added the condition because previewkeydown event was not setting the wizard value in text box
            if (mWizardscreenParameters.Count > 0)
            {
                firstParamName = mWizardscreenParameters[0];
            }

            setUIValues(firstParamName);
            objIParameter = null;
            mParameterCollection.TryGetValue(firstParamName, out objIParameter);

            if (objIParameter != null)
            {
                updateWizardImage(objIParameter);
            }

            txtselect.Text = mResourceMgr_EKE100.GetString("SetSensorParametersForCircuitB", mCultureKey_EKE100);
            txtTitleTemplate.Text = txtProductNumber.Text;
            productInfoPanelTemplateA.Visibility = Visibility.Visible;
            btnCancel.Visibility = Visibility.Visible;
            btnFinish.Visibility = Visibility.Visible;
            btnLeftArrow.Visibility = Visibility.Visible;
            btnRightArrow.Visibility = Visibility.Hidden;
            dockInformation.Visibility = Visibility.Visible;
        }

        #endregion

        #region Additional Methods for all parameter types

        /// <summary>
        /// Will return the the ObservableCollerction of Model: QuickWizardModel needed to populate list box.
        /// </summary>
        private ObservableCollection<QuickSetupModel> GetQuickSetupModels_EKE100(List<string> quickSettingList)
        {
            // Builds one model per key and also stores each displayed value in
            // mTempParameterCollection. Every parameter shown in the wizard therefore gets a temp
            // entry and is saved by Finish even when the user leaves it unchanged.
            ObservableCollection<QuickSetupModel> lstCollection = new ObservableCollection<QuickSetupModel>();

            if (quickSettingList != null && quickSettingList.Count > 0)
            {
                foreach (string key in quickSettingList)
                {
                    QuickSetupModel model = getQuickModelFromKey_EKE100(key);

                    lstCollection.Add(model);

                    string tempValue = model.Value;
                    mController.GetTempratureUnit(out string tempunit);

                    //Converting wizard value based on the Temperature unit
                    IParameter iparam = mParameterCollection[key.Trim()];

                    //Get Datatype from IParameter
                    iparam.GetColumnValue("Datatype", out string datatype_EKE100);

                    // Models hold display values. When the unit setting contains "°F", numeric
                    // values are passed through ConvertToC, so the temp entry is that result
                    // rather than the displayed text. Enum values skip this and are stored as
                    // their enum text, which AddTempCollection_EKE100 maps back to a number.
                    if (tempunit.Contains("°F") && datatype_EKE100.ToUpper() != "Enum".ToUpper())
                    {
                        //Get Unit, Decimal from IParameter
                        iparam.GetColumnValue("Unit", out string unit);
                        iparam.GetColumnValue("Decimal", out string decimals);
                        // model.Value is parsed with the thread culture.
                        mController.ConvertToC(mTempUnitsettings, unit, float.Parse(model.Value), decimals, out tempValue);
                    }

                    //Store the values in the temporary parameter collection
                    TemporarlySaveWizardValue(key, tempValue);
                }
            }
            return lstCollection;
        }

        /// <summary>
        /// Return the required Model to caller to Populate the Quick Collection listview
        /// </summary>
        /// <param name="key">EKE100 Key</param>
        /// <returns></returns>
        public QuickSetupModel getQuickModelFromKey_EKE100(string key)
        {
            // key Name to be returned for update purpose
            string mapKey = key;
            string paramName = string.Empty;
            string enumNames_EKE100 = null;
            string variableName_EKE100 = string.Empty;
            string defaultValue = string.Empty;
            //Unit shown to the user
            string displayUnit = string.Empty;
            string unit = string.Empty;
            string decimals = string.Empty;
            string editMin = string.Empty;
            string editMax = string.Empty;
            string readOnly = string.Empty;
            string tooltipText = string.Empty;
            string tempUnit = string.Empty;
            //Store the converted temperature value
            string ConvertedValue = string.Empty;
            //Stores the actual value for enum
            float value_Enum = 0;
            //index number for the combobox selected item
            int selectedIndex = 0;
            string enumValueInfo = string.Empty;
            //Store the enum values Example:Auto
            List<string> enumValueEKE100 = new List<string>();

            // The unit is fetched on each call, and the current value is converted for display
            // with ConvertToF using it. CheckAndConvertUnitInfo below gets mTempUnitsettings,
            // which is read once at load.
            mController.GetTempratureUnit(out tempUnit);

            //Get EKE100 Key IParameter
            IParameter iparam = mParameterCollection[mapKey.Trim()];


            //Get VariableName
            iparam.GetColumnValue("VariableName", out variableName_EKE100);
            //Get DefaultValue
            iparam.GetColumnValue("DefaultValue", out defaultValue);
            //Get Unit
            iparam.GetColumnValue("Unit", out unit);
            //Get Decimal
            iparam.GetColumnValue("Decimal", out decimals);

            // Only parameters with a Unit cell get a display unit and a converted default, Min,
            // Max and tooltip. For others displayUnit stays empty and defaultValue keeps the raw
            // cell.
            if (!string.IsNullOrEmpty(unit))
            {
                mController.CheckAndConvertUnitInfo(mTempUnitsettings, "Unit", "DefaultValue", "Min", "Max", "ReadOnly", "Decimal", iparam, out displayUnit, out defaultValue, out editMin, out editMax, out readOnly, out tooltipText);
            }

            mController.ConvertToF(tempUnit, unit, iparam.Value, decimals, out ConvertedValue);

            // If the converted value is not a number in the thread culture, the default value is
            // parsed as an integer instead and shown in its place, and the error is logged.
            try
            {
                value_Enum = float.Parse(ConvertedValue);
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                value_Enum = int.Parse(defaultValue);
                ConvertedValue = value_Enum.ToString();
                mLogFile_EKE100.LogData(Constants.LOGFILE_PATH, exp.Message);
            }

            //Convert the float value to int
            selectedIndex = (int)value_Enum;

            //Get Enum from IParameter
            iparam.GetColumnValue(mEnumColumnName, out enumNames_EKE100);

            //Get parameter name from IParameter
            iparam.GetColumnValue(mParameterNameColumnName, out paramName);
            //Checking the enum type
            if (enumNames_EKE100 != "")
            {
                // A non-empty Enum cell selects the combo box model. The cell is a comma list of
                // "number:text" pairs, and the part after the first ':' becomes an item, so
                // "0:Off,1:On" gives items Off and On. SelectedIndex is the truncated numeric
                // value, so it picks an item by position.
                string[] enumValues = enumNames_EKE100.Split(',');

                // GetEnumName returns the text for the current numeric value. It becomes Value,
                // the text that is later mapped back to a number when stored as a temp value.
                mController.GetEnumName(mDeviceKey_EKE100, enumNames_EKE100, (int)value_Enum, out enumValueInfo);

                //Looping the enum values
                foreach (string enumvalue in enumValues)
                {
                    string tempEnum = enumvalue.Split(':')[1];
                    enumValueEKE100.Add(tempEnum);
                }
                //Adding the enum value to the string array
                string[] enumValueToDisplay = enumValueEKE100.ToArray();
                return new QuickSetupModel { ParameterName = paramName, UniqueID = variableName_EKE100, SelectedIndex = selectedIndex, Enums = enumValueToDisplay, Value = enumValueInfo, ParameterValue = value_Enum, IsComboBoxVisibile = true, IsTextBoxVisible = false, IsParameterVisible = true, ParameterUnit = displayUnit };
            }
            else
            {
                //Temperature
                GetTooltipText(variableName_EKE100, out tooltipText);
                // Text box model: Value and ParameterValue both come from the converted text, and
                // the tooltip states the allowed range.
                return new QuickSetupModel { ParameterName = paramName, UniqueID = variableName_EKE100, SelectedIndex = selectedIndex, Enums = null, Value = Convert.ToString(ConvertedValue), ParameterValue = float.Parse(ConvertedValue), IsComboBoxVisibile = false, IsTextBoxVisible = true, IsParameterVisible = true, ParameterUnit = displayUnit, ToolTipText = tooltipText };               
            }
        }

        /// <summary>
        /// Fucntion that applies the visibility rules  for EKE100
        /// </summary>
        private void applyVisibility_EKE100()
        {
            //reset mCurrentVisibleItems
            mCurrentVisibleItems = new HashSet<string>();
            //reset mWizardscreenParameters
            mWizardscreenParameters = new List<string>();

            //Looping the quicksetting collection
            foreach (KeyValuePair<string, IParameter> item in mQuickSettingCollection_EKE100)
            {
                // Re-evaluates rules for every collected quick-setting parameter, from all screens
                // plus the variant entry, against its current value, but applies them only to the
                // current screen's models in mQuickSetUpList. Later rules override earlier ones
                // for the same ID. mCurrentVisibleItems ends up holding only IDs that a "V" rule
                // switched on. A parameter shown by default and named by no rule is not counted,
                // and that count is what the arrow handlers test.
                string paramName_EKE100 = item.Key;
                IParameter iparam = item.Value;

                string[] rules_EKE100;

                mController.GetParameterEDRule(mDeviceKey_EKE100, paramName_EKE100, iparam.Value, iparam, mQuickSettingCollection_EKE100, out rules_EKE100);

                if (rules_EKE100 != null && rules_EKE100.Length != 0)
                {
                    AddWizardScreenParameters(rules_EKE100, mWizardscreenParameters, mCurrentVisibleItems);
                }
            }
        }

        /// <summary>
        /// Adds the wizard screen parameters.
        /// </summary>
        private void AddWizardScreenParameters(string[] rules_EKE100, List<string> mWizardscreenParameters, HashSet<string> mCurrentVisibleItems)
        {
            //Looping for the returned visibility rules
            foreach (string rule_EKE100 in rules_EKE100)
            {
                // Each rule is "prefix:key". "V" shows the model whose UniqueID equals key, and
                // any other prefix hides it. Every model's UniqueID is appended once per rule, and
                // a hidden ID has one occurrence removed, so the list can hold repeats.
                string VorI_EKE100 = rule_EKE100.Split(':')[0];
                string keyVis_EKE100 = rule_EKE100.Split(':')[1];
                //Looping the QuicksetupModellist for IsParameterVisible                       

                foreach (QuickSetupModel EKE100Wizard in mQuickSetUpList)
                {
                    mWizardscreenParameters.Add(EKE100Wizard.UniqueID);
                    if (EKE100Wizard.UniqueID == keyVis_EKE100)
                    {
                        //if V means the parameter is visible else the parameter is invisible
                        if (VorI_EKE100 == "V")
                        {
                            EKE100Wizard.IsParameterVisible = true;
                            mCurrentVisibleItems.Add(EKE100Wizard.UniqueID);
                        }
                        else
                        {
                            EKE100Wizard.IsParameterVisible = false;
                            mCurrentVisibleItems.Remove(EKE100Wizard.UniqueID);
                            mWizardscreenParameters.Remove(EKE100Wizard.UniqueID);
                        }
                    }

                }
            }
        }        

        /// <summary>
        /// updateWizardImage
        /// </summary>  
        private void updateWizardImage(IParameter parameter)
        {
            // Gets the value text for the image lookup: the enum name when the Enum column is
            // filled, otherwise the number as text, so 4 gives "4". The image key is then fetched
            // with the objIParameter field, which every caller sets to this same parameter first.
            // showWizardImageandDescription fetches the key again before loading images.
            string name = "EKE-100";
            string paramName = string.Empty;
            string enumValue = string.Empty;
            string enums = string.Empty;
            // The "Name" column is read directly here, not through mParameterNameColumnName.
            paramName = parameter.ParameterDataRow["Name"].ToString();
            parameter.GetColumnValue("Enum", out enums);

            if (!string.IsNullOrEmpty(enums))
            {
                mController.GetEnumName(mDeviceKey_EKE100, enums, (int)parameter.Value, out enumValue);
            }
            else
            {
                enumValue = parameter.Value.ToString();
            }


            //Get wizard specific image
            selectedImageParameter = objGetWizardImage.GetWizardSpecificImage(mController, mDeviceKey_EKE100, name, mName1, objIParameter, paramName, enumValue, tabNewprojectEke100.SelectedIndex, mTempParameterCollection);

            //Showing the wizard image and description
            showWizardImageandDescription(name, paramName, enumValue);
        }

        /// <summary>
        /// Window Mouse down event to allow dragging of the window
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A left-button press that no child handles starts dragging the window.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        /// <summary>
        /// Get tooltip text for eke100
        /// </summary>
        private void GetTooltipText(string ParameterName_EKE100, out string TooltipText)
        {
            // Builds the range text from the row's Min and Max converted with ConvertToF; bounds
            // that fail to parse count as 0. It also leaves objIParameter pointing at this
            // parameter, or null when the key is absent, so the navigation methods set that field
            // again after building models.
            TooltipText = string.Empty;
            objIParameter = null;
            string editMin_EKE100, editMax_EKE100, datatype_EKE100, decimals = string.Empty, unit = string.Empty;

            mParameterCollection.TryGetValue(ParameterName_EKE100, out objIParameter);

            if (objIParameter != null)
            {
                objIParameter.GetColumnValue("Datatype", out datatype_EKE100);
                objIParameter.GetColumnValue("Min", out editMin_EKE100);
                objIParameter.GetColumnValue("Max", out editMax_EKE100);
                objIParameter.GetColumnValue("Unit", out unit);
                objIParameter.GetColumnValue("Decimal", out decimals);

                //Convert the unit from °C to °F
                string readMin, readMax;
                float.TryParse(editMin_EKE100, out float tempMin);
                float.TryParse(editMax_EKE100, out float tempMax);
                mController.ConvertToF(mTempUnitsettings, unit, tempMin, decimals, out readMin);
                mController.ConvertToF(mTempUnitsettings, unit, tempMax, decimals, out readMax);

                //Showing the tooltip text box
                string valueBetween = mResourceMgr_EKE100.GetString("PleaseEnterTheValueBetween", mCultureKey_EKE100);
                string mintomax = mResourceMgr_EKE100.GetString("to", mCultureKey_EKE100);
                TooltipText = valueBetween + " " + readMin + " " + mintomax + " " + readMax;
            }
        }

        /// <summary>
        /// TextBox TextChanged event to 
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            // Keeps the latest text so txtNumeric_PreviewTextInput can judge the next character
            // against the whole current entry.
            mNumericTextboxText = txt.Text;
        }

        /// <summary>
        /// Numeric textbox for box preview validation.
        /// </summary>
        private void txtNumeric_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Returning Handled true rejects the typed characters. A local TextBoxValidation is
            // used here, while TextBox_LostFocus uses the field instance.
            TextBox txt = sender as TextBox;

            TextBoxValidation txtValidation = new TextBoxValidation();

            //If Ctrl + A is pressed and then backspace is pressed the value is going to blank
            if (txt.SelectedText != string.Empty)
            {
                // With text selected, the typed character will replace the selection, so
                // validation starts from an empty entry instead of the old text.
                mNumericTextboxText = string.Empty;
            }

            //Key name of the selected row
            string paramName_EKE100 = txt.Tag.ToString();

            mParameterCollection.TryGetValue(paramName_EKE100, out IParameter config);

            string dataType_EKE100 = config.DataType;

            // The decimal separator comes from mCultureKey_EKE100, or from the thread culture
            // when the culture lookup in the constructor failed.
            char decimalDigit = (mCultureKey_EKE100 ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator[0];

            e.Handled = txtValidation.TxtNumeric_PreviewTextInput(dataType_EKE100, decimalDigit, mNumericTextboxText, mParameterCollection, e);
        }

        /// <summary>
        /// Temporarly saves EKE100 value into Temporarlocollection
        /// </summary>
        private void TemporarlySaveWizardValue(string Key, string Value)
        {
            // Empty keys or values are ignored. Otherwise the Enum column and Datatype of the
            // entry decide how AddTempCollection_EKE100 converts the text.
            objIParameter = null;

            if(!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(Value))
            {
                mParameterCollection.TryGetValue(Key, out objIParameter);

                //Get IParameter EnumNamesptr
                objIParameter.GetColumnValue(mEnumColumnName, out string enumNames_EKE100);

                //Get IParameter datatype_EKE100
                objIParameter.GetColumnValue("Datatype", out string dataTypeValue_EKE100);

                //AddTempCollection for EKE100
                AddTempCollection_EKE100(enumNames_EKE100, dataTypeValue_EKE100, Value, Key);
            }
        }

        /// <summary>
        /// Adding the selected wizard value in the temporary list.
        /// </summary>
        private void AddTempCollection_EKE100(string enumNames_EKE100, string dataTypeValue_EKE100, string Value_EKE100, string Key_EKE100)
        {
            int result;
            float cultured_editValue = 0;

            // For Enum-typed rows with enum names, the number GetEnumValue finds for the text is
            // stored, and only when that call returns 1; unmatched text leaves the temp entry as
            // it was.
            if (dataTypeValue_EKE100.ToUpper() == "Enum".ToUpper() && !string.IsNullOrEmpty(enumNames_EKE100))
            {
                result = mController.GetEnumValue(mDeviceKey_EKE100, enumNames_EKE100, Value_EKE100, out int enumInfo);

                if (result == 1)
                {
                    //Temporarly save the wizard values in mTempParameterCollection
                    if (mTempParameterCollection.ContainsKey(Key_EKE100))
                    {
                        mTempParameterCollection[Key_EKE100] = enumInfo;
                    }
                    else
                    {
                        mTempParameterCollection.Add(Key_EKE100, enumInfo);
                    }
                }
            }
            else
            {
                // Numbers are rounded to one decimal through "N1". With a comma-decimal thread
                // culture, "2,46" becomes 2.46m, then "2,5", parsed with de-DE rules to 2.5. With
                // a point culture, "2.46" becomes "2.5" and then 2.5.
                if (Value_EKE100.Contains(","))
                {
                    cultured_editValue = float.Parse(Convert.ToDecimal(Value_EKE100).ToString("N1"), CultureInfo.GetCultureInfo("de-DE").NumberFormat);
                }
                else
                {
                    cultured_editValue = float.Parse(Convert.ToDecimal(Value_EKE100).ToString("N1"));
                }

                //Temporarly save the wizard values in mTempParameterCollection
                if (mTempParameterCollection.ContainsKey(Key_EKE100))
                {
                    // Existing entries are overwritten, so the temp dictionary holds the latest
                    // value per key.
                    mTempParameterCollection[Key_EKE100] = cultured_editValue;
                }
                else
                {
                    mTempParameterCollection.Add(Key_EKE100, cultured_editValue);
                }
            }
        }

        /// <summary>
        /// tabNewprojectEke100_PreviewKeyDown
        /// </summary>
        private void tabNewprojectEke100_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return, Escape and Space are swallowed in the tunnelling preview, so they do not
            // reach the tab control's children. Tab attaches the focus-loss handler, so moving
            // through fields with Tab updates help and image as a mouse click does.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {                
                //This event is called when the window losses keyboard focus
                tabNewprojectEke100.LostKeyboardFocus += tabNewprojectEke100_LostKeyboardFocus;
            }
        }

        /// <summary>
        /// tabNewprojectEke100_LostKeyboardFocus
        /// </summary>
        private void tabNewprojectEke100_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving to something that is not a FrameworkElement ends here.
            FrameworkElement newFocus = e.NewFocus as FrameworkElement;
            if (newFocus == null)
            {
                return;
            }
            string parameterName = newFocus.Name.ToString();
            string name = "EKE-100";
            string enums = string.Empty;

            // Only controls whose name contains "txt" or "cmb" are treated as parameter fields,
            // and their Tag holds the parameter key.
            if (parameterName.Contains("txt") || (parameterName).Contains("cmb"))
            {
                //Getting the paramName and set them to the text controls
                string paramName = ((FrameworkElement)e.NewFocus).Tag.ToString();                

                object control = gridLayout.FindName(parameterName);

                if (paramName != null) { setUIValues(paramName); }

                objIParameter = null;
                mParameterCollection.TryGetValue(paramName, out objIParameter);
                string paramBitmapName = string.Empty;

                // The image lookup uses the parameter's "Name" column.
                paramBitmapName = objIParameter.ParameterDataRow["Name"].ToString();

                if (parameterName.Contains("cmb"))
                {

                    if (control is ComboBox)
                    {
                        ComboBox tmmCMB = (ComboBox)control;
                        // For combo boxes the selected item text is the value used to pick a
                        // value-specific image. Text boxes pass an empty value.
                        enums = tmmCMB.SelectedItem.ToString();
                    }
                    showWizardImageandDescription(name, paramBitmapName, enums);
                }
                else if (parameterName.Contains("txt"))
                {
                    showWizardImageandDescription(name, paramBitmapName, "");
                }
            }
        }

        /// <summary>
        /// setUIValues
        /// </summary>
        private void setUIValues(string paramName_EKE100)
        {
            //Get Help Information
            mShowWizardParameterInfo.ShowParameterInfo(paramName_EKE100, mParameterCollection, mParameterNameColumnName, mHelpColumnName, out string menuCode, out string shortName, out string description);

            //Display help information
            txtMenuCode.Text = menuCode + " :";
            txtParameterName.Text = shortName;
            txtDescription.Text = description;
        }

        /// <summary>
        /// txtParamInfoEKE100_MouseDown
        /// </summary>    
        private void txtParamInfoEKE100_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking a value text box shows its help and picks the image, using the text
            // currently in the box as the value.
            string paramName = ((TextBox)(sender)).Tag.ToString();
            objIParameter = null;
            mParameterCollection.TryGetValue(paramName, out objIParameter);
            string paramBitmapName = string.Empty;

            paramBitmapName = objIParameter.ParameterDataRow["Name"].ToString();
            string name = "EKE-100";
            string value = ((TextBox)(sender)).Text;
            setUIValues(paramName);
            showWizardImageandDescription(name, paramBitmapName, value);

        }

        /// <summary>
        /// cmbParamInfoEKE100_MouseDown
        /// </summary>
        private void cmbParamInfoEKE100_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A combo box click uses its selected item text as the value for help and image.
            string paramName = ((ComboBox)(sender)).Tag.ToString();
            //Store the selected ComboBox item as paramValue(Text)
            string paramValue = ((ComboBox)(sender)).SelectedItem.ToString();

            updateHelpDescription(paramName, paramValue);
        }

        /// <summary>
        /// Update the Description.
        /// </summary>
        /// <param name="paramName">name of parameter.</param>
        /// <param name="paramValue">value of the parameter.</param>

        private void updateHelpDescription(string paramName, string paramValue)
        {
            // Sets objIParameter to this parameter, which showWizardImageandDescription passes on
            // to the image lookup.
            objIParameter = null;
            //ShowWizardImage
            mParameterCollection.TryGetValue(paramName, out objIParameter);
            string paramBitmapName = string.Empty;

            paramBitmapName = objIParameter.ParameterDataRow["Name"].ToString();

            string name = "EKE-100";
            //Showing the selected parameter help description
            setUIValues(paramName);

            showWizardImageandDescription(name, paramBitmapName, paramValue);
        }

        /// <summary>
        /// This method will check for dynamic min max dependecies and sets the min max value for parameter
        /// </summary>
        private void checkEKE100DynMinMaxDepenedency(string key_EKE100, string value_EKE100)
        {
            // Entries look like "source,Min#target" or "source,Max#target". Example: with
            // "P_A,Max#P_B", a new value "40" for P_A writes "40" into the Max cell of P_B's row,
            // so tooltips built later for P_B read it. The Contains filter is followed by an exact
            // match on the source part.
            if (mEKE100DynMinMaxDependencyList.Count > 0)
            {
                var dependencyList = mEKE100DynMinMaxDependencyList.Where(x => x.Contains(key_EKE100));
                IParameter objIparum = null;
                foreach (string dependency in dependencyList)
                {
                    string dparam = dependency.Split(',')[0];

                    if (dparam == key_EKE100)
                    {
                        string proparamKey = dependency.Split(',')[1];
                        string proparam = proparamKey.Split('#')[0];
                        string paramKey = proparamKey.Split('#')[1];
                        mParameterCollection.TryGetValue(paramKey, out objIparum);
                        objIparum.ParameterDataRow[proparam] = value_EKE100;
                    }
                }
            }
        }

        /// <summary>
        /// This method will get dynamic min max dependecies and sets the min max value for Map File
        /// </summary>
        private void getEKE100DynamicMinMaxDependency(Dictionary<string, IParameter> parameterCollection)
        {
            // Builds those entries from each parameter's DynMin and DynMax cells, which name the
            // source parameter. Example: a row for P_B whose DynMax cell holds P_A gives
            // "P_A,Max#P_B". The scan stops at the first row whose table lacks a DynMin column. An
            // exception ends it with the entries found so far and its message written to the
            // console.
            IParameter param = null;
            string dynMinParameter;
            string dynMaxParameter = string.Empty;
            try
            {
                for (int i = 0; i < parameterCollection.Count; i++)
                {
                    string paramKey = parameterCollection.Keys.ElementAt(i);
                    parameterCollection.TryGetValue(paramKey, out param);
                    if (param.ParameterDataRow.Table.Columns.Contains("DynMin"))
                    {
                        param.GetColumnValue("DynMin", out dynMinParameter);
                        param.GetColumnValue("DynMax", out dynMaxParameter);
                        if (!string.IsNullOrEmpty(dynMinParameter))
                        {
                            mEKE100DynMinMaxDependencyList.Add(dynMinParameter + "," + "Min#" + paramKey);
                        }

                        if (!string.IsNullOrEmpty(dynMaxParameter))
                        {
                            mEKE100DynMinMaxDependencyList.Add(dynMaxParameter + "," + "Max#" + paramKey);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Loads help images for a parameter and value. A value-specific image hides the general
        /// panel, and a general image hides the value-specific panel. When both come back, the
        /// general image wins because it is applied second; when neither does, the panels keep
        /// their previous state. The value text panel shows whenever the text is not null.
        /// </summary>
        private void showWizardImageandDescription(string name, string paramName, string enumValue)
        {
            System.Drawing.Image WizardImage = null;
            System.Drawing.Image imageSpecific = null;
            string text = string.Empty;
            string valueSpecificText = string.Empty;
            selectedImageParameter = objGetWizardImage.GetWizardSpecificImage(mController, mDeviceKey_EKE100, name, mName1, objIParameter, paramName, enumValue, tabNewprojectEke100.SelectedIndex, mTempParameterCollection);
            mController.GetWizardImageandText(mName1, name, paramName, enumValue, out WizardImage, out imageSpecific, out text, out valueSpecificText, selectedImageParameter);

            if (imageSpecific != null)
            {
                this.valueSpecificImagePanelA.Visibility = Visibility.Visible;
                this.imgValueSpecificAEKE100.Source = BitmapToImageSource((Bitmap)imageSpecific);
                this.generalImagePanelA.Visibility = Visibility.Hidden;
            }
            if (WizardImage != null)
            {
                this.generalImagePanelA.Visibility = Visibility.Visible;
                this.imgGeneralA.Source = BitmapToImageSource((Bitmap)WizardImage);
                this.valueSpecificImagePanelA.Visibility = Visibility.Hidden;
            }
            if (valueSpecificText != null)
            {
                this.valueSpecificTextPanelA.Visibility = Visibility.Visible;
                this.txtValueSpecificA.Text = valueSpecificText;
            }
            else
            {
                this.valueSpecificTextPanelA.Visibility = Visibility.Hidden;
                this.txtValueSpecificA.Text = null;
            }
        }

        //Image Customization
        private void imgValueSpecificAEKE100_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A second press while dragging is ignored. Capturing the mouse keeps move events
            // coming even when the pointer leaves the image.
            if (imgValueSpecificAEKE100.IsMouseCaptured) return;

            // Capture and track the mouse.
            imgValueSpecificAEKE100.CaptureMouse();
            start = e.GetPosition(imgBorder);
            origin.X = imgValueSpecificAEKE100.RenderTransform.Value.OffsetX;
            origin.Y = imgValueSpecificAEKE100.RenderTransform.Value.OffsetY;

        }

        /// <summary>
        /// imgValueSpecificAEKE100_MouseMove
        /// </summary>
        private void imgValueSpecificAEKE100_MouseMove(object sender, MouseEventArgs e)
        {
            if (!imgValueSpecificAEKE100.IsMouseCaptured) return;

            // When "capturing" the mouse, all positions are relative to this MouseArea,
            //  so we can always translate in relation to start.
            Point p = e.MouseDevice.GetPosition(imgBorder);
            System.Windows.Media.Matrix m = imgValueSpecificAEKE100.RenderTransform.Value;
            // Example: origin (10, 0), start (100, 50) and the pointer now at (130, 40) give
            // offset (40, -10).
            m.OffsetX = origin.X + (p.X - start.X);
            m.OffsetY = origin.Y + (p.Y - start.Y);
            imgValueSpecificAEKE100.RenderTransform = new MatrixTransform(m);
        }

        /// <summary>
        /// imgValueSpecificAEKE100_MouseWheel
        /// </summary>
        private void imgValueSpecificAEKE100_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Point p = e.MouseDevice.GetPosition(imgBorder);
            System.Windows.Media.Matrix m = imgValueSpecificAEKE100.RenderTransform.Value;
            // Each wheel notch scales by 1.1 or by 1/1.1 about the pointer position. Two steps in
            // and one out leave a net scale of 1.1.
            if (e.Delta > 0)
                m.ScaleAtPrepend(1.1, 1.1, p.X, p.Y);
            else
                m.ScaleAtPrepend(1 / 1.1, 1 / 1.1, p.X, p.Y);
            imgValueSpecificAEKE100.RenderTransform = new MatrixTransform(m);
        }

        /// <summary>
        /// imgValueSpecificAEKE100_MouseLeftButtonUp
        /// </summary>
        private void imgValueSpecificAEKE100_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing capture ends the drag, and MouseMove then ignores movement.
            imgValueSpecificAEKE100.ReleaseMouseCapture();
        }

        //eke100wizard
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape is swallowed at window level as well.
            if (e.Key == Key.Escape)
                e.Handled = true;
        }

        /// <summary>
        /// imgValueSpecificAEKE100_MouseDown
        /// </summary>
        private void imgValueSpecificAEKE100_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the image in a modal preview, and the wizard waits until it closes.
            ImagePreview showAppImage = new ImagePreview();
            showAppImage.SetImage(imgValueSpecificAEKE100);
            showAppImage.ShowDialog();
        }

        /// <summary>
        /// comboBox SelectionChanged event.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored without a sender or while the lists are being rebound, since navigation
            // clears the flag. The selected text is mapped to its number, and -1 means no match
            // and leaves the value unchanged. A match updates the shared entry and the temp value;
            // the rules for the new value then show or hide models on the current screen.
            if (mIsComboBoxActive_EKE100 && sender != null)
            {
                string paramName_EKE100 = ((ComboBox)(sender)).Tag.ToString();

                string enums_EKE100 = string.Empty;

                string enumValue_EKE100 = string.Empty;

                ComboBox comboBox_EKE100 = sender as ComboBox;

                //Noticed in Softest that sometimes comboboxchanged event is called with empty tag value
                //so added the new variable to set the tag value to drop down
                paramName_EKE100 = comboBox_EKE100.Tag.ToString();

                //Get Quicksetting parameter key
                IParameter iparam = mParameterCollection[paramName_EKE100.Trim()];

                //Get Enum 
                iparam.GetColumnValue(mEnumColumnName, out enums_EKE100);

                //Checking if the control is combobox and SelectValue is not null
                if (comboBox_EKE100.SelectedValue != null)
                {
                    //getting the combobox value
                    enumValue_EKE100 = comboBox_EKE100.SelectedItem.ToString();

                    mController.GetEnumValue(mDeviceKey_EKE100, enums_EKE100, enumValue_EKE100, out int enumInfo);

                    if (enumInfo != -1)
                    {
                        // iparam is the dictionary's own entry, so setting Value changes it
                        // directly; the assignment back stores the same object.
                        iparam.Value = enumInfo;
                        mParameterCollection[paramName_EKE100.Trim()] = iparam;
                        TemporarlySaveWizardValue(paramName_EKE100, enumValue_EKE100);

                        //Get EDrule from IDevice
                        string[] rules_EKE100 = null;
                        mController.GetParameterEDRule(mDeviceKey_EKE100, paramName_EKE100, enumInfo, iparam, mQuickSettingCollection_EKE100, out rules_EKE100);
                        CheckParameterVisibility(rules_EKE100);
                    }
                }

                //Checking the combobox value not to be null - To update the help text
                if (comboBox_EKE100.SelectedValue != null)
                {
                    // Help uses SelectedValue, while the enum mapping above uses SelectedItem.
                    string paramValue = comboBox_EKE100.SelectedValue.ToString();
                    updateHelpDescription(paramName_EKE100, paramValue);
                }
                // Checking input or output selection changed only for wizard map. Not for quick setting
                if (paramName_EKE100 == par_Operation_Mode_A || paramName_EKE100 == par_Operation_Mode_B)
                {
                    // For the two operation mode keys the buttons are re-evaluated from the
                    // entry's value, which is still the previous value when the text had no match.
                    GetVisibilityForSelectionChanged(paramName_EKE100, iparam.Value);
                }
            }
        }

        /// <summary>
        /// Check the parameter visibility.
        /// </summary>
        /// <param name="rules">The rule collection.</param>
        private void CheckParameterVisibility(string[] rules)
        {
            // Applies rules to models of the current screen only and leaves mCurrentVisibleItems
            // unchanged, so arrow skipping keeps the set computed when the screen was shown.
            // Example: a rule "I:P_X" hides model P_X, and "V:P_X" shows it.
            if (rules == null || rules.Length == 0)
            {
                return;
            }
            else
            {
                foreach (var rule in rules)
                {
                    string vORi_EKE100 = rule.Split(':')[0];
                    string keyVis_EKE100 = rule.Split(':')[1];

                    foreach (QuickSetupModel myItem in mQuickSetUpList.Where(model => model.UniqueID == keyVis_EKE100))
                    {
                        myItem.IsParameterVisible = vORi_EKE100 == "V";
                    }
                }
            }
        }

        /// <summary>
        /// textBox LostFocus event for Min Max validation.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Validates the typed value on focus loss. An out-of-range entry is replaced by the
            // text ValidateMinMaxRange returns, and nothing is stored. A valid one updates dynamic
            // dependants, the temp value and the shared entry.
            MinMaxValidation minMaxValidation = new MinMaxValidation();
            int result;
            string editValidVal = string.Empty;

            TextBox txtBox = sender as TextBox;

            //Get Key
            string paramName = txtBox.Tag.ToString();

            //Get IParameter       
            IParameter iparam = mParameterCollection[paramName.Trim()];

            GetValidNumber getvalidnumber = new GetValidNumber();

            // IsValidNumber checks the text against mCultureKey_EKE100.
            if (!string.IsNullOrEmpty(txtBox.Text) && getvalidnumber.IsValidNumber(txtBox.Text, mCultureKey_EKE100))
            {
                string editValue = txtBox.Text;

                string cultureditValue = string.Empty;
                if (!string.IsNullOrEmpty(editValue))
                {
                    result = minMaxValidation.ValidateMinMaxRange(paramName, editValue, mParameterCollection, mParameterNameColumnName, mController, mResourceMgr_EKE100, mCultureKey_EKE100, mName0, out editValidVal);

                    if (result != 1)
                    {
                        txtBox.Text = editValidVal;
                        return;
                    }

                    //Checking for temp setting conditions
                    if (mTempUnitsettings.Contains("°F"))
                    {
                        //Get Unit
                        string unit = string.Empty;

                        //Get Decimal
                        string decimals = string.Empty;
                        iparam.GetColumnValue("Decimal", out decimals);

                        //Get Unit
                        iparam.GetColumnValue("Unit", out unit);

                        // With a °F setting the typed value is converted with ConvertToC before
                        // storing, while the box keeps showing the typed text.
                        mController.ConvertToC(mTempUnitsettings, unit, float.Parse(editValue), decimals, out cultureditValue);
                    }
                    else
                    {
                        cultureditValue = txtBox.Text;

                        if (iparam.DataType.ToUpper() == "FLOAT" ||
                            iparam.DataType.ToUpper() == "DOUBLE")
                        {
                            // Float and double values have their decimal precision adjusted by
                            // checkDecimalPrecision, and the adjusted text is written back to the
                            // box.
                            txtValidation.checkDecimalPrecision(iparam, ref cultureditValue);
                        }

                        txtBox.Text = cultureditValue;
                    }

                    //Check Dynamic dependency in Wizard file
                    checkEKE100DynMinMaxDepenedency(paramName, cultureditValue);

                    //Temperory save the edited value
                    TemporarlySaveWizardValue(paramName, cultureditValue);

                    //Update in Parameter collection
                    iparam.Value = float.Parse(cultureditValue);
                    // The converted or adjusted text, already passed to dependants and to the temp
                    // values, is parsed with the thread culture and stored as the shared entry's
                    // Value before Finish runs.
                    mParameterCollection[paramName.Trim()] = iparam;

                }
            }
            else
            {
                // For empty or non-numeric text, validation only produces replacement text for the
                // box, and the stored values stay unchanged.
                minMaxValidation.ValidateMinMaxRange(paramName, txtBox.Text, mParameterCollection, mParameterNameColumnName, mController, mResourceMgr_EKE100, mCultureKey_EKE100, mName0, out editValidVal);

                txtBox.Text = editValidVal.ToString();

            }
        }

        /// <summary>
        /// TextBox_GotMouseCapture function to select the text
        /// </summary>
        private void TextBox_GotMouseCapture(object sender, MouseEventArgs e)
        {
            // Selecting everything on mouse capture lets a typed entry replace the whole value, in
            // line with the selection check in txtNumeric_PreviewTextInput.
            TextBox txt = sender as TextBox;
            //Seelct all the text on the box
            txt.SelectAll();
        }

        /// <summary>
        /// listview focus received event
        /// </summary>
        private void LstQuickWizardSettingScreen1_GotFocus(object sender, RoutedEventArgs e)
        {
            // Once the list has focus, later selection changes are handled as user input.
            mIsComboBoxActive_EKE100 = true;
        }

        //Image Customization

        private void imgGeneralA_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a modal preview of the general image.
            ImagePreview showAppImage = new ImagePreview();
            showAppImage.SetImage(imgGeneralA);
            showAppImage.ShowDialog();
        }

        ///<summary>
        /// Opening the imagePreview when ImageTouched
        ///</summary>
        private void imgGeneralA_TouchDown(object sender, TouchEventArgs e)
        {
            // Touch opens the same modal preview of the general image.
            ImagePreview showAppImage = new ImagePreview();
            showAppImage.SetImage(imgGeneralA);
            showAppImage.ShowDialog();
        }

        /// <summary>
        /// Opening the imagePreview when ImageTouched
        /// </summary>       
        private void imgValueSpecificAEKE100_TouchDown(object sender, TouchEventArgs e)
        {
            // Touch on the value-specific image opens its modal preview.
            ImagePreview showAppImage = new ImagePreview();
            showAppImage.SetImage(imgValueSpecificAEKE100);
            showAppImage.ShowDialog();
        }
        #endregion
    }
}
