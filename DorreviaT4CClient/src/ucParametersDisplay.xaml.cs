/*
 * Partial WPF user control that shows a connected device's product details, its input/output
 * status rows and its active alarms. showProductInfoOnUI clears the product panel, then fills it
 * from a raw key/value dictionary in a layout chosen by the upper-cased model name.
 * updateStatusForList turns each status variable into a formatted value and unit through
 * getValuesBasedOnDatatype and mController, then adds it to the input or output grid.
 * ERC11XAlarmStatus reads an alarm bit mask into the active-alarm grid, and the check helpers keep
 * that grid's selection, header and help panel in step with its row count. Several flags sit
 * behind properties that lock on their own lock objects, so other threads can read and write them.
 */
#region namespace
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Views;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

#endregion

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParametersDisplay.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        #region variable
        /// <summary>
        /// Column names used as keys for IParameter.GetColumnValue; the decimal, unit and
        /// parameter-name columns are read below when building status rows.
        /// </summary>
        private String mKeyColumnName;
        private String mDefaultValueColumnName;
        private String mUnitColumnName;
        private String mGroupColumnName;
        private String mDecimalColumnName;
        private String mParameterNameColumnName;

        private TextBlock tb1;
        private TextBlock tb2;
        private TextBlock tb3;
        private TextBlock tb4;
        private TextBlock tb5;
        private TextBlock tbm1;
        private TextBlock tbm2;
        private TextBlock tbm3;
        private TextBlock tbm4;
        private TextBlock tbm5;
        private ComboBox cmbEnums;

        // heart beat variables
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState", SetLastError = true)]
        public static extern uint SetThreadExecutionState([In] uint esFlags);

        /// <summary>
        /// Flag values for SetThreadExecutionState: ES_CONTINUOUS keeps the requested state in
        /// force until another call changes it, and the other two ask Windows to keep the system
        /// and the display awake.
        /// </summary>
        public const uint ES_CONTINUOUS = 0x80000000;
        public const uint ES_SYSTEM_REQUIRED = 0x00000001;
        public const uint ES_DISPLAY_REQUIRED = 0x00000002;

        Timer mServiceTestButtonHelpClosingTimer;

        public ICollectionView RPCAlarmCollection { get; private set; }
        public ICollectionView RPCAlarmDetailsCollection { get; private set; }

        private ICollectionView mManualIOCollection;
        /// <summary>
        /// The setter raises PropertyChanged, so WPF bindings pick up a replaced collection; it can
        /// only be replaced from inside this class.
        /// </summary>
        public ICollectionView ManualIOCollection
        {
            get
            {
                return mManualIOCollection;
            }
            private set
            {
                mManualIOCollection = value;
                NotifyPropertyChanged("ManualIOCollection");
            }
        }
        List<string> QWSettingParamList = new List<string>();

        private ConnectedDeviceInfo mPreviousConnectedInfo = null;

        public FunctionMode mMode;

        private DateTime uploadstarttime;
        private DateTime uploadEndtime;

        private DateTime ParameterReadStartTime;
        private DateTime ParameterReadStopTime;
        private Dictionary<String, IParameter> mParameterCollection;
        private Notification mNotification;

        /// <summary>
        /// Reads and writes go through a lock so threads never interleave access to the flag; each
        /// of these properties locks its own object, so one property never blocks another.
        /// </summary>
        private bool IsHeartBeatRunning
        {
            get
            {
                bool value = false;
                lock (mIsHeartBeatRunningLock)
                {
                    value = mIsHeartBeatRunning;
                }
                return value;
            }
            set
            {
                lock (mIsHeartBeatRunningLock)
                {
                    mIsHeartBeatRunning = value;
                }
            }
        }

        /// <summary>
        /// The getter trims but the setter stores the value as given, so storing " P1 " reads back
        /// as "P1"; the stored value must not be null, because the getter calls Trim on it.
        /// </summary>
        private string LastSelectedParameterKey
        {
            get
            {
                string key = string.Empty;
                lock (mLastSelectedParameterKeyLock)
                {
                    key = mLastSelectedParameterKey.Trim();
                }
                return key;
            }
            set
            {
                lock (mLastSelectedParameterKeyLock)
                {
                    mLastSelectedParameterKey = value;
                }
            }
        }

        private bool TriggedByCode
        {
            get
            {
                bool value = false;
                lock (mTriggedByCodeLock)
                {
                    value = mTriggedByCode;
                }
                return value;
            }
            set
            {
                lock (mTriggedByCodeLock)
                {
                    mTriggedByCode = value;
                }
            }
        }

        private bool IsChartOpen
        {
            get
            {
                bool hvalue = false;
                lock (mIsChartOpenLock)
                {
                    hvalue = mIsChartOpen;
                }
                return hvalue;
            }
            set
            {
                lock (mIsChartOpenLock)
                {
                    mIsChartOpen = value;
                }
            }
        }

        /// <summary>
        /// These three pass straight through to mProjectInfo, so it must be set before use, and
        /// they raise no PropertyChanged.
        /// </summary>
        public string ProjectName0
        {
            get
            {
                return mProjectInfo.Name0;
            }
            set
            {
                mProjectInfo.Name0 = value;
            }
        }

        public string ProjectName1
        {
            get
            {
                return mProjectInfo.Name1;
            }
            set
            {
                mProjectInfo.Name1 = value;
            }
        }

        public string ProjectName2
        {
            get
            {
                return mProjectInfo.Name2;
            }
            set
            {
                mProjectInfo.Name2 = value;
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
        #endregion // variable

        #region function

        /// <summary>
        /// Clears the panel first so values from a previously shown device never remain; the
        /// product-name row is filled only when the controller returns an image.
        /// </summary>
        private void showProductInfoOnUI(string Name0, string Name1, string Name2, Dictionary<string, string> ProductInfoRaw)
        {
            resetProductInfo();
            System.Drawing.Image img = null;
            mController.GetProductHelpImage(Name0, Name1, Name2, out img);
            if (img != null)
            {
                imgProductleft.Source = BitmapToImageSource((System.Drawing.Bitmap)img);
                tbProductInfoName0.Text = mResourceMgr.GetString("ProductName", mCultureKey);
                tbProductInfoValue0.Text = Name1;
            }

            // For these four families the rows come from fixed keys; when a key is missing,
            // TryGetValue sets resValue to null, so that row shows empty text instead of the
            // previous lookup's value.
            if ((Name0.ToUpper() == "ERC11X" || Name0.ToUpper() == "EET" || Name0.ToUpper() == "ERC21X" || Name0.ToUpper() == "MPK") && ProductInfoRaw != null)
            {
                tbProductInfoName1.Text = mResourceMgr.GetString("CodeNumber", mCultureKey);
                string resValue;
                ProductInfoRaw.TryGetValue("CodeNumber", out resValue);
                tbProductInfoValue1.Text = resValue;
                tbProductInfoName2.Text = mResourceMgr.GetString("SWVersion", mCultureKey);
                ProductInfoRaw.TryGetValue("SWVersion", out resValue);
                tbProductInfoValue2.Text = resValue;
                tbProductInfoName3.Text = mResourceMgr.GetString("PVVersion", mCultureKey);
                ProductInfoRaw.TryGetValue("PVVersion", out resValue);
                tbProductInfoValue3.Text = resValue;
            }
            // Uses the first three entries in the dictionary's enumeration order, so it needs at
            // least three entries or ElementAt throws; only the first label gets a trailing colon.
            if (Name0.ToUpper() == "ETC1HX" && ProductInfoRaw != null)
            {
                tbProductInfoName1.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(0).Key, mCultureKey) + ":";
                tbProductInfoValue1.Text = ProductInfoRaw.ElementAt(0).Value;
                tbProductInfoName2.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(1).Key, mCultureKey);
                tbProductInfoValue2.Text = ProductInfoRaw.ElementAt(1).Value;
                tbProductInfoName3.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(2).Key, mCultureKey);
                tbProductInfoValue3.Text = ProductInfoRaw.ElementAt(2).Value;
            }
            // The last comparison is case-sensitive, so only exactly "EKC22x" matches. When the
            // first entry can't be read, for example because the dictionary is null or empty, that
            // row falls back to the "Application:" label and Name2 and the message is logged. The
            // second row is read outside the try, so it needs at least two entries.
            if (Name0.ToUpper() == "EKE1X" || Name0.ToUpper() == "EKF" || Name0.ToUpper() == "EIM" || Name0.ToUpper() == "EKE-100" || Name0.ToUpper() == "EKE-110" || Name0 == "EKC22x")
            {
                try
                {
                    tbProductInfoName1.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(0).Key, mCultureKey);
                    tbProductInfoValue1.Text = ProductInfoRaw.ElementAt(0).Value;
                }
                catch (Exception ex)
                {
                    tbProductInfoName1.Text = mResourceMgr.GetString("Application", mCultureKey) + ":";
                    tbProductInfoValue1.Text = Name2;
                    mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
                }
                tbProductInfoName2.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(1).Key, mCultureKey);
                tbProductInfoValue2.Text = ProductInfoRaw.ElementAt(1).Value;
            }
            // Same layout and first-row fallback as the previous group, for AK-PC only.
            if (Name0.ToUpper() == "AK-PC")
            {
                try
                {
                    tbProductInfoName1.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(0).Key, mCultureKey);
                    tbProductInfoValue1.Text = ProductInfoRaw.ElementAt(0).Value;
                }
                catch (Exception ex)
                {
                    tbProductInfoName1.Text = mResourceMgr.GetString("Application", mCultureKey) + ":";
                    tbProductInfoValue1.Text = Name2;
                    mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
                }
                tbProductInfoName2.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(1).Key, mCultureKey);
                tbProductInfoValue2.Text = ProductInfoRaw.ElementAt(1).Value;
            }
            // The first value is cut to its first 8 characters, so "12345678AB" shows as
            // "12345678". A shorter value makes Substring throw; the error is logged, and the
            // value text stays empty from resetProductInfo while its label is already set.
            if (Name0.ToUpper() == "AK-CC55" || Name0.ToUpper() == "AK-CC25")
            {
                try
                {
                    tbProductInfoName1.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(0).Key, mCultureKey);
                    tbProductInfoValue1.Text = ProductInfoRaw.ElementAt(0).Value.Substring(0, 8);
                }
                catch (Exception ex)
                {
                    mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
                }
                tbProductInfoName2.Text = mResourceMgr.GetString(ProductInfoRaw.ElementAt(1).Key, mCultureKey);
                tbProductInfoValue2.Text = ProductInfoRaw.ElementAt(1).Value;
            }
        }

        /// <summary>
        /// Clears the image and all four label/value pairs so each product layout starts from
        /// blank.
        /// </summary>
        private void resetProductInfo()
        {
            imgProductleft.Source = null;
            tbProductInfoName0.Text = "";
            tbProductInfoValue0.Text = "";
            tbProductInfoName1.Text = "";
            tbProductInfoValue1.Text = "";
            tbProductInfoName2.Text = "";
            tbProductInfoValue2.Text = "";
            tbProductInfoName3.Text = "";
            tbProductInfoValue3.Text = "";
        }

        private void showProductInfo()
        {
            this.dockPanelProductInfo.Visibility = Visibility.Visible;
        }

        private void hideProductInfo()
        {
            this.dockPanelProductInfo.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The tabctrlST tab only changes visibility for AK-CC55 and AK-CC25; mHomePage must be a
        /// HomePage, because its read toggle is enabled through a cast. hideStatusInfo below
        /// reverses each step.
        /// </summary>
        private void showStatusInfo()
        {
            if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
            {
                tabctrlST.Visibility = Visibility.Visible;
            }
            this.btnServiceTestMain.Visibility = Visibility.Visible;
            this.dockPanelStatusInfo.Visibility = Visibility.Visible;
            ((HomePage)mHomePage).toggleReadEngine.IsEnabled = true;
        }

        private void hideStatusInfo()
        {
            if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
            {
                tabctrlST.Visibility = Visibility.Collapsed;
            }
            this.btnServiceTestMain.Visibility = Visibility.Collapsed;
            this.dockPanelStatusInfo.Visibility = Visibility.Collapsed;
            ((HomePage)mHomePage).toggleReadEngine.IsEnabled = false;
        }

        /// <summary>
        /// The grids are filled through Items.Add rather than ItemsSource, which is what lets
        /// Items.Clear empty them here.
        /// </summary>
        private void resetStatusInfo()
        {
            dataGridInput.Items.Clear();
            dataGridOutput.Items.Clear();
            dataGridAlarm.Items.Clear();
            dataGridActiveAlarm.Items.Clear();
        }

        /// <summary>
        /// Leaves value empty when no branch matches. INT and FLOAT values go through ConvertToF
        /// with the unit settings, the unit id and the decimals column. BIT values are resolved by
        /// the controller. Enum values are resolved first, then int.Parse turns the result into the
        /// index looked up in the parameter's enum table, so a non-numeric result throws. The first
        /// two checks expect dataType already upper-cased, as updateStatusForList passes it.
        /// </summary>
        private void getValuesBasedOnDatatype(IParameter iParameter, string dataType, out string value, string deviceKey)
        {
            string unit = string.Empty;
            value = string.Empty;
            if (dataType == "INT" || dataType == "FLOAT")
            {
                unit = getUnitUniqueId(iParameter);
                string decimalpoints;
                iParameter.GetColumnValue(mDecimalColumnName, out decimalpoints);

                mController.ConvertToF(mTempUnitSettings, unit, iParameter.Value, decimalpoints, out value);
            }
            if (dataType == "BIT")
            {
                iParameter.GetColumnValue(mUnitColumnName, out unit);
                mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out value);
            }
            if (dataType.ToUpper() == "Enum".ToUpper())
            {
                string tempValue;
                mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out tempValue);
                string enumValue;
                iParameter.GetColumnValue(mEnumColumnName, out enumValue);
                if (!string.IsNullOrEmpty(tempValue))
                {
                    mController.GetEnumName(deviceKey, enumValue, int.Parse(tempValue), out value);
                }
            }
        }

        /// <summary>
        /// Variable names are trimmed before lookup, and names missing from mParameterCollection
        /// are skipped. Each StatusModel in statusList is filled in place and that same instance is
        /// added to the grid.
        /// </summary>
        private void updateStatusForList(Dictionary<string, StatusModel> statusList, string deviceKey, string grid)
        {
            for (int rowCount = 0; rowCount < statusList.Count; rowCount++)
            {
                string varName = statusList.ElementAt(rowCount).Key.Trim();

                if (mParameterCollection.ContainsKey(varName))
                {
                    Dorrevia.Framework.IParameter iParameter = mParameterCollection[varName];

                    string dataType = iParameter.DataType;
                    dataType = dataType.ToUpper();
                    string value;
                    getValuesBasedOnDatatype(iParameter, dataType, out value, deviceKey);

                    // For EKE-100/110 the raw value is stripped of '.', ',' and '|' and compared
                    // with "32767", so both "32767" and "327.67" display as "***". The regex
                    // timeout makes an overrunning match throw RegexMatchTimeoutException.
                    if ((mConnectedDeviceInfo.Name0 == "EKE-100" || mConnectedDeviceInfo.Name0 == "EKE-110") && Regex.Replace(iParameter.Value.ToString(), "[.|,]", "", RegexOptions.None, TimeSpan.FromMilliseconds(200)) == "32767")
                    {
                        value = "***";
                    }
                    string unit;
                    mController.CheckAndGetUnit(mTempUnitSettings, mUnitColumnName, iParameter, out unit);
                    StatusModel statusViewModel = statusList.ElementAt(rowCount).Value;
                    string label;
                    iParameter.GetColumnValue(mParameterNameColumnName, out label);
                    string menucode;
                    iParameter.GetColumnValue("MenuCode", out menucode);
                    statusViewModel.Name = label;
                    statusViewModel.Label = menucode;
                    // Value and unit are joined with a space, for example "5.0" and "K" give "5.0
                    // K"; with an empty unit a trailing space remains.
                    statusViewModel.Value = value + " " + unit;
                    statusViewModel.VarName = varName;
                    ParameterModel paramModel;
                    // paramModel stays null for variables not in the read list, and
                    // addStatusModelToIODataGrid then drops the row.
                    mParameterModelListToRead.TryGetValue(varName, out paramModel);
                    addStatusModelToIODataGrid(paramModel, grid, statusViewModel);
                }
            }

        }

        /// <summary>
        /// Adds a row only for a known model that is not hidden by a filter; any grid name other
        /// than "Input" goes to the output grid.
        /// </summary>
        private void addStatusModelToIODataGrid(ParameterModel paramModel, string grid, StatusModel statusViewModel)
        {
            if (paramModel != null && !paramModel.IsHiddenByFilter)
            {
                if (grid == "Input")
                {
                    dataGridInput.Items.Add(statusViewModel);
                }
                else
                {
                    dataGridOutput.Items.Add(statusViewModel);
                }
            }
        }

        /// <summary>
        /// Only the low 16 bits are checked. Bit positions 0 to 15 are tested through IsBitSet, and
        /// position n maps to the n-th entry of mAlarmList in its enumeration order, only while n
        /// is below the list count. Rows are added without clearing the grid; resetStatusInfo is
        /// what empties it.
        /// </summary>
        private void ERC11XAlarmStatus()
        {
            int alarmValue = 0;
            mController.GetERCActiveAlarms(mConnectedDeviceInfo.DeviceKey, out alarmValue);
            if ((alarmValue & 0xFFFF) > 0)
            {
                for (int count = 0; count < 16; count++)
                {
                    if (IsBitSet(alarmValue, count) && count < mAlarmList.Count)
                    {
                        StatusModel statusList = mAlarmList.ElementAt(count).Value;
                        // Each alarm key must contain a comma: "A01,High temp" gives Name "A01"
                        // and Label "High temp". Without a comma IndexOf returns -1 and Substring
                        // throws.
                        statusList.Name = mAlarmList.ElementAt(count).Key.Substring(0, mAlarmList.ElementAt(count).Key.IndexOf(","));
                        statusList.Label = mAlarmList.ElementAt(count).Key.Substring(mAlarmList.ElementAt(count).Key.IndexOf(",") + 1);
                        dataGridActiveAlarm.Items.Add(statusList);
                    }
                }
                // The count header is set, and the first row selected, only when nothing is
                // selected yet; with a selection already made, the header is left as it was.
                if (dataGridActiveAlarm.SelectedItem == null && dataGridActiveAlarm.Items.Count > 0)
                {
                    activeAlarmCountHeader.Header = dataGridActiveAlarm.Items.Count.ToString();
                    dataGridActiveAlarm.SelectedItem = dataGridActiveAlarm.Items[0];
                }
            }
            else
            {
                // Runs when no alarm bit is set in the low 16 bits, so the grid and its border are
                // hidden.
                dataGridActiveAlarm.Visibility = Visibility.Collapsed;
                bdrActiveAlarm.Visibility = Visibility.Collapsed;

            }
        }

        /// <summary>
        /// Acts only while the tree selection reads "ACTIVE ALARMS" in any case. The upper-cased
        /// status value is compared with the AlarmOn/AlarmOff resource strings as stored, so it
        /// matches only if those strings are upper case; a value matching neither leaves the
        /// parameter unchanged. The sleep then blocks the calling thread for 5 ms.
        /// </summary>
        private void treeViewOfAlarmList(StatusModel statusViewModel, string key)
        {
            if (treeViewParameters.SelectedItem != null && treeViewParameters.SelectedItem.ToString().ToUpper() == "ACTIVE ALARMS")
            {
                if (statusViewModel.Value.ToUpper() == mResourceMgr.GetString("AlarmOn", mCultureKey))
                {
                    showParameter(key);
                }
                if (statusViewModel.Value.ToUpper() == mResourceMgr.GetString("AlarmOff", mCultureKey))
                {
                    collapseParameter(key);
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Visibility follows the number of configured alarms in mAlarmList, not the number of rows
        /// now in the grid.
        /// </summary>
        private void getVisibilityForAlarmList()
        {
            if (mAlarmList.Count > 0)
            {
                dataGridActiveAlarm.Visibility = Visibility.Visible;
                bdrActiveAlarm.Visibility = Visibility.Visible;
            }
            else
            {
                dataGridActiveAlarm.Visibility = Visibility.Collapsed;
                bdrActiveAlarm.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// With no rows, the count header is cleared and the help panel hidden so stale text from
        /// an earlier alarm is not shown.
        /// </summary>
        private void checkDatagridActivealarmCountZero()
        {
            if (dataGridActiveAlarm.Items.Count == 0)
            {
                activeAlarmCountHeader.Header = "";
                dockActiveAlarmHelp.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// With exactly one row, that row is selected, its help shown, and mAlarmSelectedItem reset
        /// so no earlier choice is restored.
        /// </summary>
        private void checkDataGridActiveAlarmCountOne()
        {
            if (dataGridActiveAlarm.Items.Count == 1)
            {
                dataGridActiveAlarm.SelectedItem = dataGridActiveAlarm.Items[0];
                showFirstActiveAlarmHelp();
                mAlarmSelectedItem = "";
            }
        }

        /// <summary>
        /// Only acts when nothing is selected. An empty mAlarmSelectedItem falls back to the first
        /// row, which needs at least one row or Items[0] throws. Otherwise the row under the
        /// current cell is reselected and its info shown when the remembered key is in the read
        /// list. A non-StatusModel row falls back to the first row. mAlarmSelectedItem must not be
        /// null, because the else branch calls Trim on it.
        /// </summary>
        private void checkDataGridActiveAlarmForNull()
        {
            if (dataGridActiveAlarm.SelectedItem == null)
            {
                if (mAlarmSelectedItem == "")
                {
                    dataGridActiveAlarm.SelectedItem = dataGridActiveAlarm.Items[0];
                    showFirstActiveAlarmHelp();
                }
                else
                {
                    StatusModel status = dataGridActiveAlarm.CurrentCell.Item as StatusModel;
                    if (status != null)
                    {
                        dataGridActiveAlarm.SelectedItem = status;
                        if (mParameterModelListToRead.ContainsKey(mAlarmSelectedItem.Trim()))
                        {
                            showActiveAlarmInfo(mParameterModelListToRead[mAlarmSelectedItem.Trim()], null);
                        }
                    }
                    else
                    {
                        dataGridActiveAlarm.SelectedItem = dataGridActiveAlarm.Items[0];
                        showFirstActiveAlarmHelp();
                    }
                }
            }
        }
        #endregion /// functions

    }
}
