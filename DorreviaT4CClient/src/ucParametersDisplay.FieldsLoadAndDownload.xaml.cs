namespace Dorrevia.T4CClient
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Linq;
    using System.IO;
    using System.Resources;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;

    using Dorrevia.T4CClient.models;
    using Dorrevia.T4CClient.Utility;
    using Dorrevia.Framework;
    using Dorrevia.Utility;
    using System.Globalization;
    
    using Dorrevia.Core;
    using Newtonsoft.Json;
    using Microsoft.Win32;
    using System.Windows.Markup;
    using System.Reflection.Emit;
    using System.Runtime.Remoting.Contexts;
    using System.Security.AccessControl;
    using Dorrevia.T4CClient.Views;
    using System.Data;
    using System.Windows.Documents;
    using System.Windows.Annotations;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Interop;

    /// <summary>
    /// Interaction logic for ucParameterView.xaml
    /// </summary>
    public partial class ucParametersDisplay : System.Windows.Controls.UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        public List<System.EventHandler> mDelegateList { get; set; } = new List<EventHandler>();
        private CommonUIInfoMgr mCommonUIInfoMgr = null;
        private CommonUIInfo mCommonInfo = null;

        public bool mQuickWizardOpen { get; set; } = false;

        public bool mCompareSettingsOpen { get; set; } = false;
        public bool mIsQuickSettingBtnClicked { get; set; } = false;


        /// <summary>
        /// Variabled defined for logging the application
        /// </summary>
        private ILogFile mLogFile = new LogFile();
        /// <summary>
        /// Variabled defined for creating of Map service category
        /// </summary>
        private IMAPMgr mMapMgr = null;
        /// <summary>
        /// Variabled defined for creating of Controller service category
        /// </summary>
        private IController mController = null;
        /// <summary>
        /// Variabled defined for creating of homepage of kool prog
        /// </summary>
        private IHomePage mHomePage = null;
        private IProductConfig mProductConfig = null;


        /// <summary>
        /// Variable to distingiush whether the view is parameter or alarm
        /// </summary>
        private bool mIsFav_Search_Logs_Clicked = false;

        /// <summary>
        /// Variable to distingiush whether the view is parameter or alarm
        /// </summary>
        private bool mIsFavouriteSelected = false;

        /// <summary>
        /// bool variable to set expanded visibility and collapse visibility indicator controls and show and hide gridview style
        /// </summary>
        private bool mIsExpanded = false;

        /// <summary>
        /// Variable to check Home button pressed or not
        /// </summary>
        private bool mIsHomePressed = false;

        /// <summary>
        /// Variable to distingiush whether manual view is accessed first time or not
        /// </summary>
        private bool mIsFirstTimeManual = true;

        /// <summary>
        /// Variable to check tab control item clicked
        /// </summary>
        private bool mIsTabClicked = false;

        /// <summary>
        /// Variable to distingiush whether Service Test view is accessed first time or not
        /// </summary>
        private bool mIsFirstTimeExport = true;

        /// <summary>
        /// Variable to distingiush whether Read selection open
        /// </summary>
        private bool mIsFirstTimeRead = true;

        /// <summary>
        /// Variable which stores mainswitch protected value from loop detail.
        /// </summary>
        private int mIsMainSwitchProtected = 0;

        /// <summary>
        /// variable to decide whether a node is selected or not .. If mIsSelectedTreeNode variable set to false then node is not selected
        /// </summary>
        private bool mIsSelectedTreeNode = false;
        /// <summary>
        /// Variable object for colletion
        /// </summary>
        /// 
        private string mApplicationUniqueID = string.Empty;
        /// <summary>
        /// Variable to check Read Firsttime Rule and hide button
        /// </summary>
        private bool mFirstTimeRuleReading = false;

        /// <summary>
        /// Variable to controll the Eval All Counts to hide Eval All button
        /// </summary>
        private int mCountForEvalAllRule = 0;
        ///

        private bool startChartBeat = false;
        private bool mIsComboBoxOpened = false ;
        private bool mIsTxtboxFocus = false;
        bool isFactoryReset = false;

        string mTreeNode = string.Empty;
        System.Collections.Generic.List<string> mMultipleKeyList = new System.Collections.Generic.List<string>();

        private bool mIsAutomationParse = false;

        private bool mIsFirstTimeParameter = true;
        private bool mIsFirstTimeLoad = true;
        private bool mIsMainSwitchPopupOpened = false;
        private bool mIsExportSettingsClicked = false;

        /// <summary>
        ///  The below bool variable crated for bypassing the selection if compare settings option is triggered for a loop
        /// </summary>
        private bool mISCompareSettingClicked = false;

        /// <summary>
        /// The below bool variable is used to check whether write operation is triggered or triggered from service test
        /// </summary>
        bool mIsWriteOperationTrigerredInServiceTest = false;
        private ObservableCollection<RPCAlarmModel> RPCAllAlarmList = new ObservableCollection<RPCAlarmModel>();
        private ObservableCollection<RPCAlarmModel> RPCSearchedAlarmList = new ObservableCollection<RPCAlarmModel>();
        /// <summary>
        /// List variable to hold group visiblity
        /// </summary>
        private List<string> mDynMinMaxDependencyList = new List<string>();
        /// <summary>
        /// List variable to hold manual IO ID of controller
        /// </summary>
        private List<string> mManualIOIDList = new List<string>();
        /// <summary>
        /// Variable object for collection
        /// </summary>
        private HashSet<string> mDynMinMaxParameterList = new HashSet<string>();
        /// <summary>
        /// Variable object for Writing parameter Model Collections
        /// </summary>
        private Dictionary<string, ParameterModel> mParameterModelListToWrite = null;
        /// <summary>
        /// Variable object for Comparing and Updating Changed ParameterModels
        /// </summary>
        private Dictionary<string, ParameterModel> mDiffParameterModelListToRead = new Dictionary<string, ParameterModel>();

        /// <summary>
        /// Variable object for Reading Parameter Model Collections
        /// </summary>
        private Dictionary<string, ParameterModel> mParameterModelListToRead = new Dictionary<string, ParameterModel>();
        /// <summary>
        /// Variable object for Parameter Dependency Model Collections
        /// </summary>
        private Dictionary<string, IParameter> mDependantParameterCollection = new Dictionary<string, IParameter>();
        /// <summary>
        /// Variable object for Alarm Dependency Model Collection
        /// </summary>
        private Dictionary<string, ParameterModel> mDependantAlarmCollection = new Dictionary<string, ParameterModel>();
        /// <summary>
        /// Variable object for collection
        /// </summary>
        private Dictionary<string, string> mManualDICollection = new Dictionary<string, string>();
        /// <summary>
        /// Variable object for Parameter Dependency Model Collections
        /// </summary>
        private ConcurrentDictionary<string, IParameter> mWriteParameterCollection = null;
        private ConcurrentDictionary<string, IParameter> tempmWriteParameterCollection = null;
        /// <summary>
        /// Variable object for collection
        /// </summary>
        private Dictionary<string, StatusModel> mSpecialParameterList = new Dictionary<string, StatusModel>();
        /// <summary>
        /// Variable object for collection
        /// </summary>
        private Dictionary<string, string> mGroupVisibilityCollection = new Dictionary<string, string>();
        /// <summary>
        /// variable objects for get message
        /// </summary>
        private ResourceManager mResourceMgr = null;
        /// <summary>
        /// variable objects for get culture general
        /// </summary>
        private CultureInfo mCultureKey = null;
        /// <summary>
        /// variable object for Model and View
        /// </summary>
        private ParameterViewModel mViewmodel = new ParameterViewModel();
        /// <summary>
        /// variable object for input status model
        /// </summary>
        private Dictionary<string, StatusModel> mInputList = new Dictionary<string, StatusModel>();
        /// <summary>
        /// variable object for Output status model
        /// </summary>
        private Dictionary<string, StatusModel> mOutputList = new Dictionary<string, StatusModel>();
        /// <summary>
        /// variable object for Alarm status model
        /// </summary>
        private Dictionary<string, StatusModel> mAlarmList = new Dictionary<string, StatusModel>();
        List<string> mQWSettingAllParamList = new List<string>();
        private bool mIsProtectedPopUpEnabled = false;
        private SkipInvisibleGroup skipInvisible = new SkipInvisibleGroup();
        private TextBoxValidation txtValidation = new TextBoxValidation();
        /// <summary>
        /// to check for latest update
        /// </summary>
        CheckForUpdates checkForUpdate = null;

        /// <summary>
        /// Variable object for Manual IO Dependency Group List
        /// </summary>
        private List<string> mManualIOGroupNameList = new List<string>();
        /// <summary>
        /// Variable object for Analog Input ID List (ETC)
        /// </summary>
        private List<string> mAnalogInputIDList = new List<string>();
        /// <summary>
        /// Variable object for Analog Output ID List (ETC)
        /// </summary>
        private List<string> mAnalogOutputIDList = new List<string>();
        /// <summary>
        /// Variable object for Digital Input ID List (ETC)
        /// </summary>
        private List<string> mDigitalInputIDList = new List<string>();
        /// <summary>
        /// Variable object for Digital Output ID List (ETC)
        /// </summary>
        private List<string> mDigitalOutputIDList = new List<string>();
        /// <summary>
        /// Variable object for Service Parameter List
        /// </summary>
        private List<string> mListServiceParams = new List<string>();

        ///
        /// Variable object for Chart Service Parameter list
        /// <summary>
        List<string> mKeyList = new List<string>();

        Dictionary<string, string> mTempQWCollection = new Dictionary<string, string>();
        /// <summary>
        /// Datagrid row model object for the first item
        /// </summary>
        private string mAlarmFirstKey = string.Empty;

        /// <summary>
        /// datagrid row field for help tip
        /// </summary>
        private string mHelpColumnName = string.Empty;
        /// <summary>
        /// datagrid row field for Enum Description
        /// </summary>
        public string mEnumColumnName = string.Empty;

        /// <summary>
        /// parameter object for filter device parameter collection
        /// </summary>
        private Dictionary<string, IParameter> filteredDeviceParameterCollection = new Dictionary<string, IParameter>();

        /// <summary>
        /// Variable object for Chart View
        /// </summary>
        private IChartView mChartView = null;

        private string mTempUnitSettings = string.Empty;
        private string mAlarmSelectedItem = string.Empty;
        private int mCycleCount = 0;
        /// <summary>
        /// Variable object for textbox event of datagrid
        /// </summary>
        private System.Windows.Controls.TextBox mTxtLastEdited = null;

        /// <summary>
        /// Variable object for detecting the last selected row in datagridview
        /// </summary>
        private string mLastSelectedParameterKey = string.Empty;

        /// <summary>
        /// variable holds the Parameter Heading Text Value for the Export selected or Import selected
        /// </summary>
        private string mHeaderTextST = string.Empty;

        /// <summary>
        /// Dictionary oject created to hold the group names and the parameter keys if any quick setting items found
        /// </summary>
        private Dictionary<string, string> mGroupNamesOfFoundParameters = new Dictionary<string, string>();

        /// <summary>
        /// Variable object for Create the .CBK file
        /// </summary>
        CreateCbkFile createCbk = new CreateCbkFile();

        /// <summary>
        /// Variable object for Heart beating
        /// </summary>
        private bool mIsHeartBeatRunning = false;

        /// <summary>
        /// Variable object for Lock the Heart beat Running
        /// </summary>
        private readonly object mIsHeartBeatRunningLock = new object();

        /// <summary>
        /// Variable object for Not Supported Controller
        /// </summary>
        private bool mIsNotSupportedController = false;

        /// <summary>
        /// Variable object for Not Supported Controller
        /// </summary>
        private bool mIsUnkownController = false;

        /// <summary>
        /// Variable object for bool to validate Read Status
        /// </summary>
        bool IsUnKnownReadTrigreed = false;

        /// <summary>
        /// Variable object for Chart Open
        /// </summary>
        private bool mIsChartOpen = false;

        /// <summary>
        /// Variable object for Chart Open Lock
        /// </summary>
        private readonly object mIsChartOpenLock = new object();

        /// <summary>
        /// Variable check whether Alarm tab clicked
        /// </summary>
        private bool ISAlarmtabClicked = false;
        /// <summary>
        /// Variable check whether Prameter tab clicked
        /// </summary>
        private bool ISParameterTabClicked = false;
        /// <summary>
        /// Variable check whether Alarm Engine running
        /// </summary>
        private bool IsAlarmEngineRunning = false;

        /// <summary>
        /// Variable object for Thread Read alarm engine
        /// </summary>
        private Thread mThreadReadAlarmEngine = null;

        /// <summary>
        /// Variable object for holding Alarm ui control
        /// </summary>
        private AlarmView mAlarmView = null;

        /// <summary>
        /// Variable object for holding IO ui control
        /// </summary>
        private IOView mIOView = null;

        /// <summary>
        /// Variable object for IStatus View
        /// </summary>
        private IStatusView mStatusView = null;
        string mMainswitch_key = string.Empty;

        /// <summary>
        /// Variable object for holding the connected device details
        /// </summary>
        ConnectedDeviceInfo mConnectedDeviceInfo = new ConnectedDeviceInfo();

        /// <summary>
        /// Variable object for holding the project details
        /// </summary>
        ConnectedDeviceInfo mProjectInfo = new ConnectedDeviceInfo();

        /// <summary>
        /// Holds "key:previousValue" entries recorded before a download overwrites a parameter
        /// value.
        /// </summary>
        List<string> ResetWriteCollection = new List<string>();

        private bool mIsCmbSelectionChanged = false;

        /// <summary>
        /// Variable object for holding Temperature ui control
        /// </summary>
        private TemperatureGraph tempGraph = null;

        public Dictionary<string, string> mGraphParameter = new Dictionary<string, string>();

        private List<string> mHideParameterList = new List<string>();
        private List<string> mVisibleParameterList = new List<string>();
        private List<string> mEnableParameterList = new List<string>();
        private List<string> mDisableParameterList = new List<string>();
        string mDescription = string.Empty;

        string operation = "";


        /// <summary>
        /// Variable object for seriscope logging
        /// </summary>
        private System.Diagnostics.Stopwatch mEngineStopWatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Variable object for seriscope logging
        /// </summary>
        private System.Diagnostics.Stopwatch mCycleStopWatch = new System.Diagnostics.Stopwatch();


        public string Cycletime { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to Value. processParametersDownload switches AK-CC25 back to it before writing.
        /// </summary>
        public string ColumnName { 
            get;
            set;
        } = "Value";
        public string CopyToSelectedOEM { get; set; } = "Value";
        private string mProtocol = string.Empty;

        /// <summary>
        /// Variable object for Create BLE device object.
        /// </summary>
        BluetoothLE BleObject = BluetoothLE.GetInstance();

        private readonly System.Windows.Shapes.Line firstLine = new System.Windows.Shapes.Line();
        private readonly System.Windows.Shapes.Line secondLine = new System.Windows.Shapes.Line();
        private readonly System.Windows.Shapes.Line thirdLine = new System.Windows.Shapes.Line();
        private readonly System.Windows.Shapes.Line fourthLine = new System.Windows.Shapes.Line();
        private readonly System.Windows.Shapes.Line fifthLine = new System.Windows.Shapes.Line();
        // to collect numeric textbox value
        private string mNumericTextboxText = string.Empty;

        GetValidFileExtension getValidFileExtension = new GetValidFileExtension();

        HomePage mmHomePage = null;
        public bool KoolKeyNotificationActivated = false;

        /// <summary>
        /// Starts at "Value" like ColumnName, so a download with the column never changed skips the
        /// reload.
        /// </summary>
        string mPreviousSelectedValue = "Value";

        bool IsOEMSelectionTrigreed = false;

        bool mTriggedByCode = false;


        bool isFirstSelection = true;

        /// <summary>
        /// Initializes a new instance of the ParameterViewUC class
        /// </summary>
        public ucParametersDisplay()
        {
            this.InitializeComponent();
            mParameterCollection = new Dictionary<string, IParameter>();
            QWSettingParamList = new List<string>();
        }

        private void loadViewModel(string deviceKey, string name0, string name2, FunctionMode mode)
        {
            datagridParameters.Visibility = Visibility.Visible;
            dpInnerBar.Visibility = Visibility.Visible;
            stackNoData.Visibility = Visibility.Collapsed;
            btnexpandParamHelp.Visibility = Visibility.Visible;
            treeViewContainer.Visibility = Visibility.Visible;
            // DataContext is cleared before the new view model, built on the current
            // mParameterCollection, is attached.
            DataContext = null;
            mViewmodel = new ParameterViewModel(mController, name0, name2, mParameterCollection, deviceKey, mode);
            DataContext = mViewmodel;
            AutoCompleteStringCollection mAutoStringCollection = mViewmodel.GetParameterNames();
            // Refresh and UpdateLayout run synchronously so the grid reflects the new DataContext
            // before its Items are read below.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                datagridParameters.Items.Refresh();
                datagridParameters.UpdateLayout();
            });
            // An empty action queued at Background priority. Invoke returns only after the
            // dispatcher has run the pending higher-priority layout and render work, so the grid
            // rows and group expanders exist before the help text and tree below read them.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => {
            }));
            showFirstParameterHelp();
            getTreeViewItems();
            // Project name and description are filled only when the view model returned a name
            // collection.
            if (mAutoStringCollection != null)
            {
                // The project name is the last backslash segment of the device key without its
                // extension; "Dir\Site.ext" gives "Site". A key without backslashes is used whole.
                string[] keySplit = deviceKey.Split('\\');
                string mProjectName = System.IO.Path.GetFileNameWithoutExtension(keySplit[keySplit.Length - 1]);
                txtprojectFilename.Text = mProjectName;
                txtDescription.Clear();
                txtDescription.Text = mDescription;

            }
            // Row styles are applied last, after the tree pass may have collapsed rows of hidden
            // groups.
            loadDefaultStyleToGridRows();
        }
        void getTreeViewItems()
        {
            string grpColumnName = string.Empty;
            mMultipleKeyList.Clear();
            treeViewParameters.Items.Clear();
            // The tree is built from the grid's generated items, so loadViewModel must fill the
            // grid first. With an empty grid, the tree and mMultipleKeyList stay cleared.
            if (datagridParameters.Items.Count > 0)
            {
                ItemCollection iEnumerable = datagridParameters.Items;
                // ETC1HX groups by the GroupCode column. This is checked against the project and,
                // in service test, also the connected device. Every other model uses
                // mGroupColumnName, and the uppercase compare makes both checks case-insensitive.
                if (mProjectInfo.Name0.ToUpper() == "ETC1HX" || (mMode == FunctionMode.SERVICETEST && mConnectedDeviceInfo.Name0.ToUpper() == "ETC1HX"))
                {
                    grpColumnName = "GroupCode";
                }
                else
                {
                    grpColumnName = mGroupColumnName;
                }
                TreeviewControl treeViewControl = new TreeviewControl(mController);
                List<Dorrevia.T4CClient.models.TreeViewParameters> treeViewParameters;

                // mMultipleKeyList is replaced by the out value here. The Clear above matters only
                // when the grid is empty.
                treeViewControl.TreeViewUI(grpColumnName, mMode, iEnumerable, mParameterCollection, out mMultipleKeyList, out treeViewParameters);

                foreach (Dorrevia.T4CClient.models.TreeViewParameters tempObj in treeViewParameters)
                {
                    this.treeViewParameters.Items.Add(tempObj);
                }

                // Group visibility from mGroupVisibilityCollection is applied first. The
                // model-specific hiding runs last.
                updateGroupVisibility();

                hideInvisibleGroup();
            }
        }


        private void hideInvisibleGroup()
        {
            string controllerName = string.Empty;
            // Offline and online use the project's model, and service test uses the
            // connected one. In any other mode the name stays empty and nothing is hidden.
            if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
            {
                controllerName = mProjectInfo.Name0;
            }
            else if (mMode == FunctionMode.SERVICETEST)
            {
                controllerName = mConnectedDeviceInfo.Name0;
            }
            // Model names are compared case-sensitively here.
            if (controllerName == "AK-CC55" || controllerName == "EKC22x" || controllerName == "AK-CC25")
            {
                // Forces layout so the group expanders exist in the visual tree before
                // FindVisualChildren walks it.
                datagridParameters.UpdateLayout();
                Dictionary<string, string> groupNames = new Dictionary<string, string>();
                Dictionary<string, List<string>> ctrParam;
                List<string> paramKeys;
                // Lists, per model, the parameters whose group is hidden. The group name itself is
                // read from each parameter.
                ctrParam = new Dictionary<string, List<string>>
                {
                    { "AK-CC55", new List<string>() { "Id_1048590" } },
                    { "EKC22x", new List<string>() { "Params_o06SensorConfig#2" } },
                    { "AK-CC25", new List<string>() { "Id_1048590", "Id_1054062#2" } }
                };

                if (ctrParam.TryGetValue(controllerName, out paramKeys))
                {
                    foreach (string paramKey in paramKeys)
                    {
                        IParameter parameter;
                        if (mParameterCollection.TryGetValue(paramKey, out parameter))
                        {
                            if (parameter != null)
                            {
                                string strGroupValue;
                                parameter.GetColumnValue(mGroupColumnName, out strGroupValue);
                                // The group column text must contain '|', with the group name
                                // after the first one; "Tab | Group" gives "Group". A value
                                // without '|' would throw IndexOutOfRangeException.
                                string[] groupandTabString = strGroupValue.Split('|');
                                string groupName = groupandTabString[1].Trim();
                                // Keys listed for one model must sit in different groups, since
                                // Add throws on a repeated group name.
                                groupNames.Add(groupName, groupName);
                            }
                        }
                    }
                }
                foreach (Expander item in FindVisualChildren<Expander>(this))
                {
                    if (item.Name == "datagridExpander")
                    {
                        StackPanel stackPanel = FindVisualChild<StackPanel>(item);
                        if (stackPanel != null)
                        {
                            TextBlock tb = FindVisualChild<TextBlock>(stackPanel);
                            if (tb != null)
                            {

                                // Expander headers can carry a suffix after '-'. When the part
                                // before the first '-' is a hidden group, the header is cut to
                                // that part so the check below matches; "G1-2" becomes "G1".
                                if (tb.Text.Contains('-') && groupNames.ContainsKey(tb.Text.Split('-')[0]))
                                {
                                    string finalGroupName = tb.Text.Split('-')[0];
                                    tb.Text = finalGroupName;
                                }
                                if (groupNames.ContainsKey(tb.Text.Trim()))
                                {
                                    // Collapses the group and hides its header and expand/collapse
                                    // image so it cannot be reopened.
                                    item.IsExpanded = false;
                                    stackPanel.Visibility = Visibility.Collapsed;
                                    Image imgExpandCollapse = FindVisualChild<Image>(item);
                                    if (imgExpandCollapse != null)
                                    {
                                        imgExpandCollapse.Visibility = Visibility.Collapsed;
                                    }

                                }
                            }
                        }
                    }
                    // This pass and the key pass below sit inside the expander loop, so they run
                    // once per Expander found. Rows already collapsed are skipped through
                    // IsHiddenByFilter on later runs.
                    foreach (var item1 in treeViewParameters.Items)
                    {
                        Dorrevia.T4CClient.models.TreeViewParameters tvparam = (Dorrevia.T4CClient.models.TreeViewParameters)item1;
                        List<Dorrevia.T4CClient.models.TreeViewParameters> remove = new List<Dorrevia.T4CClient.models.TreeViewParameters>();
                        try
                        {
                            // The tree has three levels, and hidden groups are matched by AllMenu
                            // only at the third level.
                            foreach (var item2 in tvparam.SubItems)
                            {
                                Dorrevia.T4CClient.models.TreeViewParameters tempparam1 = (Dorrevia.T4CClient.models.TreeViewParameters)item2;
                                if (tempparam1.SubItems.Count > 0)
                                {
                                    foreach (var item3 in tempparam1.SubItems)
                                    {
                                        Dorrevia.T4CClient.models.TreeViewParameters tempparam = (Dorrevia.T4CClient.models.TreeViewParameters)item3;
                                        if (groupNames.ContainsKey(tempparam.AllMenu.ToString()))
                                        {
                                            remove.Add(tempparam);
                                        }

                                    }

                                    // Matches are collected first and removed after the inner
                                    // loop, because changing SubItems while it is enumerated would
                                    // throw.
                                    if (remove.Count > 0)
                                    {
                                        tempparam1.SubItems.Remove(remove[0]);

                                    }
                                }
                            }
                        }
                        catch (Exception exe)
                        {
                            Console.WriteLine(exe.Message);
                            Dorrevia.Utility.MessageBoxDisplay.Show("Hide Invisible Issue", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }

                    // Rows whose group text contains a hidden group name are collapsed in the grid
                    // too. IsHiddenByFilter marks them so each is collapsed once.
                    ArrayList listOfKeys = getInvisibleParamKeys(groupNames);

                    for (int i = 0; i < listOfKeys.Count; i++)
                    {
                        string paramKey = listOfKeys[i].ToString();
                        if (mParameterModelListToRead.ContainsKey(paramKey))
                        {
                            ParameterModel paramModel = mParameterModelListToRead[paramKey];
                            if (!paramModel.IsHiddenByFilter)
                            {
                                paramModel.Visibility = Visibility.Collapsed;
                                paramModel.IsHiddenByFilter = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the trimmed key of every parameter whose group text contains any of the given
        /// names. Parameters with an empty key or group are skipped.
        /// </summary>
        ArrayList getInvisibleParamKeys(Dictionary<string, string> groupNames)
        {
            ArrayList invisibleKeys = new ArrayList();
            // Iterates over a copy of the values.
            foreach (IParameter parameter in mParameterCollection.Values.ToList())
            {
                string strKey;
                parameter.GetColumnValue(mKeyColumnName, out strKey);
                string strGroup;
                parameter.GetColumnValue(mGroupColumnName, out strGroup);
                if (string.IsNullOrEmpty(strKey) || string.IsNullOrEmpty(strGroup))
                    continue;

                foreach (string key in groupNames.Keys)
                {
                    // Containment is a substring test, so a name also matches any longer group
                    // text that includes it.
                    if (!strGroup.Contains(key))
                        continue;

                    invisibleKeys.Add(strKey.Trim());
                    // Stops at the first match so each key is listed once.
                    break;
                }
            }
            return invisibleKeys;
        }


        private void updateGroupVisibility()
        {
            if (mGroupVisibilityCollection.Count > 0)
            {
                for (int i = 0; i < mGroupVisibilityCollection.Count; i++)
                {
                    string strKey = mGroupVisibilityCollection.ElementAt(i).Key;
                    string strValue = mGroupVisibilityCollection.ElementAt(i).Value;

                    // "C" collapses the group; any other value, including empty, makes it visible.
                    if (strValue == "C")
                    {
                        hideGroups(strKey);
                    }
                    else
                    {
                        visibleGroups(strKey);
                    }
                }
            }
        }

        private void setImageSource()
        {
            Image img = getHeaderImages("imgCollapse");
            if (img != null)
            {
                img.Source = null;
                img.IsEnabled = false;
            }
        }
        /// <summary>
        /// Expands the first group, then the group named by the first '#'-separated entry of the
        /// expanded group names.
        /// </summary>
        private void parameterExpander()
        {
            Expander innerExpander = getFirstExpander();
            expand(innerExpander);//firstexpander
            string AllExpandedParameter = getAllExpandedExpanderGroupName();
            // Split always yields at least one element, so v[0] exists even for an empty string.
            // The lookup below may then return null.
            string[] v = AllExpandedParameter.Split('#');
            Expander innerExpandeData = getExpander(v[0].ToString());
            if (innerExpandeData != null)
            {
                expand(innerExpandeData);//second expander
            }
        }
        //Parameter
        /// <summary>
        /// Method that adds a status model for every input, output and special parameter
        /// that is found in the parameter collection
        /// </summary>
        /// <param name="inputList">List of strings holds the input value</param>
        /// <param name="outputList">List of strings holds the output value</param>
        /// <param name="specialParameterList">List of strings holds the special parameter value</param>
        private void loadParameterForIOSpecialList(string[] inputList, string[] outputList, string[] specialParameterList)
        {
            // All three lists are required. A single null leaves every collection unchanged.
            if (inputList == null || outputList == null || specialParameterList == null)
            {
                return;
            }
            // Pairs each name list with the collection it fills. The dictionary is keyed by array
            // reference, so passing the same array for two arguments makes the initializer throw
            // on a duplicate key.
            Dictionary<string[], Dictionary<string, StatusModel>> objCollections = new Dictionary<string[], Dictionary<string, StatusModel>>
            {
                { inputList, mInputList },
                { outputList, mOutputList },
                { specialParameterList, mSpecialParameterList }
            };
            foreach (KeyValuePair<string[], Dictionary<string, StatusModel>> item in objCollections)
            {
                if (item.Key == null)
                    continue;
                for (int i = 0; i < item.Key.Length; i++)
                {
                    // Names are trimmed, and only names present in mParameterCollection are added.
                    // An existing entry keeps its current value.
                    if (mParameterCollection.ContainsKey(item.Key[i].Trim()) && !item.Value.ContainsKey(item.Key[i].Trim()))
                    {
                        item.Value.Add(item.Key[i].Trim(), new StatusModel() { IsSelectedForPlotting = false, Name = item.Key[i].Trim(), Value = "" });
                    }
                }
            }
        }

        /// <summary>
        /// Method that adds a status model for every alarm of the alarm list
        /// </summary>
        /// <param name="alarmList">List of string holds the alarm value</param>
        private void loadParameterForAlarmList(string[] alarmList)
        {
            // Case-insensitive model check. For models other than ERC11X, an alarm needs a
            // matching parameter, and an existing entry is kept.
            if (mConnectedDeviceInfo.Name0.ToUpper() != "ERC11X")
            {
                for (int i = 0; i < alarmList.Length; i++)
                {
                    if (mParameterCollection.ContainsKey(alarmList[i].Trim()) && !mAlarmList.ContainsKey(alarmList[i].Trim()))
                    {
                        mAlarmList.Add(alarmList[i].Trim(), new StatusModel() { IsSelectedForPlotting = false, Name = alarmList[i].Trim(), Value = "", VarName = alarmList[i].Trim() });
                    }
                }
            }
            else
            {
                // ERC11X adds every alarm, with or without a parameter. Any existing entry is
                // replaced by a fresh one with an empty Value.
                for (int i = 0; i < alarmList.Length; i++)
                {
                    mAlarmList[alarmList[i].Trim()] = new StatusModel() { IsSelectedForPlotting = false, Name = alarmList[i].Trim(), Value = "", VarName = alarmList[i].Trim() };
                }
            }
        }
        /// <summary>
        /// Method that adds the manual IO IDs of the virtual selection list
        /// </summary>
        /// <param name="virtualList">List of strings which holds dependency list information</param>
        private void loadParameterForAkccVirtualList(string[] virtualList)
        {
            // Each entry has the form "a#b". Id_a is always added, and Id_b only when b is
            // non-empty: "12#34" adds Id_12 and Id_34, "12#" adds only Id_12. An entry without '#'
            // throws.
            if (virtualList != null)
            {
                // The list is appended to, not cleared; the caller clears it.
                for (int i = 0; i < virtualList.Length; i++)
                {
                    string okey = "Id_" + virtualList[i].Split('#')[0];
                    string vkey = virtualList[i].Split('#')[1];
                    mManualIOIDList.Add(okey);
                    if (vkey != "")
                    {
                        string manualKey = "Id_" + vkey;
                        mManualIOIDList.Add(manualKey);
                    }
                }
            }
        }
        /// <summary>
        /// Method that loads the manual IO IDs of the connected controller
        /// </summary>
        /// <param name="deviceKey">device key</param>
        private void loadParameterForAkccManualIO(string deviceKey)
        {
            // Runs only for AK-CC55 and AK-CC25, compared case-sensitively. For other models
            // mManualIOIDList keeps its previous content.
            if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0 == "AK-CC25")
            {
                mManualIOIDList.Clear();
                string[] analogInput;
                string[] aoutputParms;
                string[] digialInput;
                string[] doutputParms;
                string[] virtualSelection;
                mController.GetManualIOInfoList(deviceKey, out analogInput, out aoutputParms, out digialInput, out doutputParms, out virtualSelection);
                List<string[]> ConfigList = new List<string[]> { analogInput, aoutputParms, digialInput, doutputParms };
                foreach (string[] temp in ConfigList)
                {
                    // A null list from the controller is skipped.
                    if (temp != null)
                    {
                        for (int i = 0; i < temp.Length; i++)
                        {
                            // IO entries use the part after the first '#'; "x#100" adds Id_100.
                            // The virtual list below also uses the part before it.
                            string key = "Id_" + temp[i].Split('#')[1];
                            mManualIOIDList.Add(key);
                        }
                    }
                }
                // Virtual selections are appended after the IO IDs.
                loadParameterForAkccVirtualList(virtualSelection);
            }
        }

        /// <summary>
        /// Used to handle On line service UI
        /// </summary>
        private void handleOnlineServiceUI()
        {
            // Compared with the localized header text, so the header must have been set with the
            // same resource culture. For the IO header, the grid, status panel and tree are hidden
            // and the manual text is shown instead.
            if (mHeaderTextST != mResourceMgr.GetString("InputOutput", mCultureKey))
            {
                showStatusInfo();
            }
            else
            {
                datagridParameters.Visibility = Visibility.Collapsed;
                dockPanelStatusInfo.Visibility = Visibility.Collapsed;
                txtApplicationManual.Visibility = Visibility.Visible;
                treeViewContainer.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Handles the download of the settings to the connected controller
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void ucParametersDisplay_Download(object sender, EventArgs e)
        {
            mNotification.Visibility = Visibility.Collapsed;
            // The notification button is disabled for the download. The cancel branch below turns
            // it back on.
            mmHomePage.NotificationButton.IsEnabled = false;
            // Confirmation is asked only when the project model supports a main switch and the
            // connected controller reports it as on.
            if (MainSwitchProtected.IsMainSwitchSupported(mProjectInfo.Name0) && MainSwitchProtected.checkMainSwitchONState(mController, mConnectedDeviceInfo.DeviceKey))
            {
                string mainSwitchText = mResourceMgr.GetString("ControllerMainSwitch", mCultureKey);
                // ERC21X projects get the switch-off message; all others get the stop message.
                string messageKey = isCurrentProjectAvailable("ERC21X") ? "Msg_MainswitchOff" : "Msg_MainswitchStop";
                System.Windows.Forms.DialogResult userChoice = Dorrevia.Utility.MessageBoxDisplay.Show(mainSwitchText + Environment.NewLine + mResourceMgr.GetString(messageKey, mCultureKey), "KoolProg", System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                // Cancel leaves before any search state, progress or heartbeat is touched.
                if (userChoice == System.Windows.Forms.DialogResult.Cancel)
                {
                    mmHomePage.NotificationButton.IsEnabled = true;
                    return;
                }
            }
            mIsFav_Search_Logs_Clicked = false;
            resetSearchUI();
            // Without a connected device key nothing is written.
            if (mConnectedDeviceInfo.DeviceKey != string.Empty)
            {
                mHomePage.showProgressText(mResourceMgr.GetString("ExportSettingsToController", mCultureKey));
                mLogFile.LogUsageData("Download");
                showProgress();
                setTimeDelayETC();
                // Both steps are queued at Background priority, so the progress shown above can
                // render first. Because they are queued in this order at the same priority, the
                // heartbeat stops before processParametersDownload starts.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => stopHeartBeat()));
                mStatusView.EnableConnectedController();
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => processParametersDownload()));
            }
        }

        /// <summary>
        /// Writes the changed parameters to the connected controller
        /// </summary>
        private async void processParametersDownload()
        {
            // Pending edits are saved before the write set is filtered.
            if (mWriteParameterCollection.Count > 0)
            {
                saveWriteCollection();
            }
            // AK-CC25 writes from the Value column. If another OEM column is shown, the combo is
            // reset to Value before writing. mIsExportSettingsClicked marks the selection change
            // as coming from the download.
            if (mProjectInfo.Name0.ToLower() == "AK-CC25".ToLower() && ColumnName != "Value")
            {
                mIsExportSettingsClicked = true;
                isFirstSelection = true;
                CmbOEMs.SelectedItem = "Value";
                CmbOEMs.SelectedIndex = 0;
                // Reloads only when the last applied selection was not already Value. The progress
                // text is then queued again at Background priority.
                if ("Value" != mPreviousSelectedValue)
                {
                    await HandleOEMSelectionChangedAsync("Value");
                    await System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.showProgressText(mResourceMgr.GetString("ExportSettingsToController", mCultureKey))));
                }
                SetSelectedColumnName("Value", CopyToSelectedOEM, mProjectInfo.DeviceKey);
                mIsExportSettingsClicked = false;
            }
            // Writing happens only offline and online. In service test
            // mode only the closing steps at the end run.
            if (mWriteParameterCollection != null && (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE))
            {
                int result = 1;
                string name0 = mConnectedDeviceInfo.Name0;
                mIsExportSettingsClicked = false;
                string deviceKey = mConnectedDeviceInfo.DeviceKey;
                List<string> skipParameterList = new List<string>();
                // The skip list is requested by project model, while the filter below tests the
                // connected model in name0.
                if (mProjectInfo.Name0 == "EIM" || mProjectInfo.Name0 == "AK-CC25" || mProjectInfo.Name0 == "AK-CC55")
                {
                    mController.GetSkipParameterlist(deviceKey, ref skipParameterList);
                }
                // With no pending edits, addAllToWriteCollection alone fills the write set.
                if (mWriteParameterCollection.Count == 0)
                {
                    addAllToWriteCollection();
                }
                else
                {
                    // ConcurrentDictionary allows TryRemove inside this foreach without the
                    // enumerator throwing.
                    foreach (KeyValuePair<string, IParameter> writeItem in mWriteParameterCollection)
                    {
                        string paramKey = writeItem.Key;
                        if (!mParameterCollection.ContainsKey(paramKey) || !mParameterModelListToRead.ContainsKey(paramKey))
                            continue;

                        ParameterModel paramModel = mParameterModelListToRead[paramKey];
                        IParameter parameter;
                        mParameterCollection.TryGetValue(paramKey, out parameter);
                        if (parameter == null)
                            continue;

                        // The previous value is stored as "key:value" before it is overwritten.
                        // For example, Id_7 holding 4 gives "Id_7:4".
                        ResetWriteCollection.Add(paramKey + ":" + parameter.Value.ToString());
                        // The local parameter takes the new value even when the key is then
                        // dropped from the write set below.
                        parameter.Value = writeItem.Value.Value;
                        if (!parameter.ParameterDataRow.Table.Columns.Contains("CopyType"))
                            continue;

                        string copyType;
                        parameter.GetColumnValue("CopyType", out copyType);
                        // These are never written: keys containing '#' on MPK, CopyType "N",
                        // MAIN_SWITCH, and keys in the controller's skip list.
                        bool skipWrite = (name0 == "MPK" && paramKey.Contains("#")) || copyType == "N" || paramKey == "MAIN_SWITCH";
                        if (skipWrite || skipParameterList.Contains(paramKey))
                        {
                            // TryRemove rebinds parameter to the removed write entry, so DataType
                            // below comes from that entry. The cell colour goes back to white
                            // because this edit will not be sent.
                            mWriteParameterCollection.TryRemove(paramKey, out parameter);
                            setValueUIColor(parameter.DataType, paramModel, "#FFFFFF");
                        }
                    }
                    addAllToWriteCollection();
                }
                // Every parameter of the view is removed from the device's read set before the
                // write.
                foreach (KeyValuePair<string, IParameter> readItem in mParameterCollection)
                {
                    mController.RemoveReadParameter(deviceKey, readItem.Key);
                }
                if (!string.IsNullOrEmpty(deviceKey) && mWriteParameterCollection.Count > 0)
                {
                    operation = "DOWNLOAD";
                    // These models get PF-type handling of the write set first. AK-CC25 also uses
                    // a per-device operation name instead of DOWNLOAD.
                    if (name0 == "EKF" || name0 == "AK-CC55" || name0 == "AK-CC25" || name0 == "EIM" || name0 == "EKE-100" || name0 == "EKE-110" || name0 == "EKC22x")
                    {
                        mIsExportSettingsClicked = true;
                        handlePFTypeParameters(mWriteParameterCollection);
                        if (name0 == "AK-CC25")
                        {
                            operation = "writeJsonFileFor" + getDeviceKey();
                        }
                    }
                    if (result == 1)
                    {
                        enableProgramming(name0);
                        // Only a result of 1 clears the write set and resets the operation. With
                        // any other result both are kept.
                        result = SaveCollection(mWriteParameterCollection, operation, deviceKey);
                        getexportsuccessresult(mWriteParameterCollection, result);
                        if (result == 1)
                        {
                            hideProgress();
                            enableState();
                            getexportsuccessresult(mWriteParameterCollection, result);
                            operation = "";
                            mWriteParameterCollection.Clear();
                        }
                    }
                }
                else
                {
                    // An empty write set or missing device key is reported as result 0.
                    getexportsuccessresult(mWriteParameterCollection, 0);
                }
            }
            // Runs in every mode and after any result. It hides the progress text, rebuilds the
            // tree so group hiding is applied again, and restarts the heartbeat stopped by the
            // download handler.
            mHomePage.hideProgressText();
            getTreeViewItems();
            startHeartBeat();
            mIsExportSettingsClicked = false;
        }

        /// <summary>
        /// Enables the parameter programming on the connected controller
        /// </summary>
        /// <param name="name0">controller name</param>
        private void enableProgramming(string name0)
        {
            // ERC11X is written without enabling parameter programming first. The compare is
            // case-insensitive.
            if (name0.ToUpper() != "ERC11X")
            {
                mController.EnableParameterProgramming(mConnectedDeviceInfo.DeviceKey);
            }
        }
    }
}
