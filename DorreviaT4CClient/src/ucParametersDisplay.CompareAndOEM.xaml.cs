/*
 * Compares parameter values read from a connected controller with the values the view holds,
 * switches the shown values between the plain value column and two OEM sets, copies current values
 * into an OEM set, and draws the frame of a temperature graph. A compare click runs checkAndSave,
 * builds a filtered collection in the shared filteredDeviceParameterCollection field, reads device
 * values into it and hands it to generateComparisonReport, which checks for any difference before
 * showing the report. OEM selection goes from the combo box handler into
 * HandleOEMSelectionChangedAsync, which swaps values in mParameterCollection in place and reruns
 * rules and visibility. Copying to an OEM set gathers writable parameters into
 * mWriteParameterCollection, saves them to the chosen column and resets the write data.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.T4CClient.Views;
using Dorrevia.Utility;
using Newtonsoft.Json;
using Force.DeepCloner;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Application = System.Windows.Application;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParametersDisplay.xaml
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus
    {
        /// <summary>
        /// Prepares the service-test comparison for the listed controller families. Pending write
        /// and read data are cleared first, then every shown parameter whose key neither starts
        /// with "Access" nor contains "#" is put into the ref dictionary and queued as a read
        /// parameter. The dictionary holds the same IParameter objects as mParameterCollection, not
        /// copies. It always returns 1, so the caller always goes on to the report.
        /// </summary>
        private int getControllerValuesCollectionFromAKCCServiceTest(ref Dictionary<String, IParameter> filteredDeviceParameterCollection)
        {
            resetWriteData();
            clearReadData();
            clearSpecialParameterInEngine();
            var mDeviceParameterCollection = this.mParameterCollection;
            int result = 1;
            mCompareSettingsOpen = true;
            filteredDeviceParameterCollection = mDeviceParameterCollection.Where(parameter => !parameter.Key.StartsWith("Access") && !parameter.Key.Contains("#"))
                             .ToDictionary(parameter => parameter.Key, parameter => parameter.Value);
            addReadParameterCollection(filteredDeviceParameterCollection);
            return result;
        }

        /// <summary>
        /// Fills the ref dictionary with the collection to compare. In service test it is a deep
        /// clone of the shown collection, so values written into it later do not change the
        /// displayed rows; otherwise the controller supplies the device's parameter list. The
        /// compare button is disabled here as well.
        /// </summary>
        private void getDeviceParameterCollection(ref Dictionary<String, IParameter> mDeviceParameterCollection)
        {
            btnCompareSetfile.IsEnabled = false;
            mISCompareSettingClicked= true;
            if (this.mMode == FunctionMode.SERVICETEST)
            {
                // In service test the comparison builds the collection from the shown values and
                // sets the parse flag. The flag is cleared again after the read in the click handler.
                mDeviceParameterCollection = mParameterCollection.DeepClone();
                mIsAutomationParse = true;
                mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
                // Waits synchronously for 100 ms after the parse flag is sent, blocking the
                // calling thread for that time.
                System.Threading.Tasks.Task.Delay(100).Wait();
            }
            else
            {
                mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref mDeviceParameterCollection);
            }
        }

        /// <summary>
        /// Runs a full comparison. Pending edits are saved first; a checkAndSave result of 0
        /// restores menus and progress and ends the click. Otherwise notifications are hidden and
        /// the notification button stays disabled until the end of the handler.
        /// </summary>
        private async void btnCompareSetfile_Click(object sender, RoutedEventArgs e)
        {
            btnCompareSetfile.IsEnabled = false;
            mISCompareSettingClicked = true;
            mHomePage.DisableAllMenuState();
            int result = checkAndSave(mMode);
            if (result == 0)
            {
                mHomePage.hideProgressText();
                hideProgress();
                enableState();
                mISCompareSettingClicked = false;
                return;
            }
            else
            {
                mNotification.Visibility = System.Windows.Visibility.Collapsed;
                mmHomePage.NotificationButton.IsEnabled = false;
            }
            string name0 = getName0();
            Dictionary<String, IParameter> mDeviceParameterCollection=new Dictionary<String,IParameter>();
            // The shortcut path is taken only in service test for AK-CC55, AK-CC25, ERC11X or
            // ERC21X; the ERC11x literal is upper-cased, so it matches a name0 of "ERC11X"
            // exactly. Other devices and modes read the values from the controller below.
            if ((name0 == "AK-CC55" || name0 == "AK-CC25" || name0 == "ERC11x".ToUpper() || name0 == "ERC21X") && this.mMode == FunctionMode.SERVICETEST)
            {
                string pleaseWaitString = mResourceMgr.GetString("Pleasewait", mCultureKey);
                // The progress text is posted at Render priority and awaited, so it is on screen
                // before the 1 s delays and the refill of the grid.
                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(
                     () => mHomePage.showProgressText(pleaseWaitString)));
                await Task.Delay(1000);
                // Selecting the All group shows every parameter before the comparison collection
                // is built from mParameterCollection.
                showParametersForSelectedGroup(mResourceMgr.GetString("All", mCultureKey), 0);
                result = getControllerValuesCollectionFromAKCCServiceTest(ref filteredDeviceParameterCollection);
                await Task.Delay(1000);
            }
            else
            {
                // The collection is fetched before the progress text appears; in service test this
                // also turns the automation parse flag on.
                getDeviceParameterCollection(ref mDeviceParameterCollection);
                string pleaseWaitString = mResourceMgr.GetString("Pleasewait", mCultureKey);
                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(
                        () => mHomePage.showProgressText(pleaseWaitString)));
                mCompareSettingsOpen = true;
                // The heartbeat stays stopped during the read and is restarted by
                // generateComparisonReport only when the read returns 1.
                stopHeartBeat();
                await Task.Delay(1000);                
                // Case-insensitive here: any spelling of ERC11x skips selecting the All group.
                if (name0.ToUpper() != "ERC11x".ToUpper() )
                {
                    showParametersForSelectedGroup(mResourceMgr.GetString("All", mCultureKey), 0);
                   
                }
                // Keeps entries whose key has no "#" and whose PNU column, read as int, is below
                // 32768; a PNU of 32768 or more is left out of the comparison. The cast requires
                // each PNU cell to hold a boxed int.
                filteredDeviceParameterCollection = mDeviceParameterCollection
                         .Where(parameter => !parameter.Key.Contains("#") && (int)parameter.Value.ParameterDataRow["PNU"] < 32768)
                         .ToDictionary(parameter => parameter.Key, parameter => parameter.Value);
                // For AK-CC55 and AK-CC25 each key is registered as a read parameter before the
                // values are fetched.
                if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
                {
                    foreach (var parameterValue in filteredDeviceParameterCollection)
                    {
                        mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, parameterValue.Key);
                    }
                }
                // The controller read runs on a thread-pool thread so the UI stays responsive; it
                // fills the ref dictionary with device values, and its result decides in
                // generateComparisonReport whether a report is shown (1) or the progress text is
                // only hidden.
                result = await Task.Run(() => mController.getControllerValues(mConnectedDeviceInfo.DeviceKey, mController, ref filteredDeviceParameterCollection));
                if (mMode == FunctionMode.SERVICETEST)
                {
                    mIsAutomationParse = false;
                    mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
                }
            }
  
                // Both branches end here; the report reads the shared
                // filteredDeviceParameterCollection field, not the local collection.
                generateComparisonReport(result);

            mmHomePage.NotificationButton.IsEnabled = true;
        }

        /// <summary>
        /// Shows the report only when the read returned 1: it first scans for any difference,
        /// restarts the heartbeat and passes the flag with the filtered collection. Any other
        /// result clears the compare flag and hides the progress text at Background priority,
        /// without a report.
        /// </summary>
        private void generateComparisonReport (int result)
        {
            if (result == 1)
            {
                bool comparisonFound;
                checkIfComparisonFound(out comparisonFound);
                startHeartBeat();
                showComparisonReport(comparisonFound, filteredDeviceParameterCollection);
            }
            else
            {
                mISCompareSettingClicked = false;
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                        new Action(() => mHomePage.hideProgressText()));
            }
        }

        /// <summary>
        /// Sets the flag when at least one shown, comparable parameter differs. Only keys present
        /// in the filtered device collection, mParameterCollection and mParameterModelListToRead
        /// are checked; serverParameterRow is the row from mParameterCollection and parameterValue
        /// holds the value read from the device. An empty collection leaves the flag false.
        /// </summary>
        private void checkIfComparisonFound (out bool comparisonFound)
        {
            comparisonFound = false;
            foreach (var parameterValue in filteredDeviceParameterCollection)
            {
                if (mParameterCollection.ContainsKey(parameterValue.Key) && mParameterModelListToRead.ContainsKey(parameterValue.Key))
                {
                    ParameterModel parameterModelObj;
                    mParameterModelListToRead.TryGetValue(parameterValue.Key, out parameterModelObj);
                    IParameter serverParameterRow;
                    mParameterCollection.TryGetValue(parameterValue.Key, out serverParameterRow);
                    string readWrite;
                    serverParameterRow.GetColumnValue("CopyType", out readWrite);
                    // Skips rows with ReadOnly 1 or 9, rows with CopyType N outside service test,
                    // and rows whose model is collapsed unless the device is ERC11X.
                    if (serverParameterRow.ReadOnly == 1 || serverParameterRow.ReadOnly == 9 || ((readWrite == "N") && (this.mMode != FunctionMode.SERVICETEST)) || (parameterModelObj.Visibility == Visibility.Collapsed && this.getName0().ToUpper() != "ERC11x".ToUpper()))
                        continue;
                    else if (skipInvisible.skipInvisibleGroup(mGroupColumnName, mParameterCollection, serverParameterRow, this.getName0()))
                    {
                        continue;
                    }
                    else if (mProjectInfo.Name0.ToUpper() == "AK-CC55".ToUpper() || mProjectInfo.Name0.ToUpper() == "AK-CC25" || mProjectInfo.Name0.ToUpper() == "EKE-100".ToUpper() || mProjectInfo.Name0.ToUpper() == "EKE-110".ToUpper() || mProjectInfo.Name0.ToUpper() == "EKF".ToUpper() || mProjectInfo.Name0.ToUpper() == "EKE1X".ToUpper() || (mProjectInfo.Name0.ToUpper() == "EIM".ToUpper()))
                    {
                        // For these project families rows are also skipped when the
                        // GroupVisibility or Visibility column holds one of the listed literal
                        // texts, such as "0" or "0 == 1"; any other text is still compared.
                        string groupVisibility;
                        serverParameterRow.GetColumnValue("GroupVisibility", out groupVisibility);

                        string visibility;
                        serverParameterRow.GetColumnValue("Visibility", out visibility);

                        if (groupVisibility == "0" || groupVisibility == "0 == 1" || visibility == "0" || visibility == "0 > 1")
                        {
                            continue;
                        }
                    }

                    var parameterModel = mParameterModelListToRead[parameterValue.Key];
                    string datatype;
                    serverParameterRow.GetColumnValue("Datatype", out datatype);
                    string deafultvalue;
                    serverParameterRow.GetColumnValue("DefaultValue", out deafultvalue);
                    string strlocalValue = string.Empty;
                    string strTransmittedValue = string.Empty;
                    string strdefaultValue = string.Empty;

                    // Values are turned into comparable strings by data type. For Enum each raw
                    // number is mapped to its enum name through the model's EnumText; text that
                    // fails to parse becomes 0 and is looked up as 0.
                    if (datatype.ToUpper() == "Enum".ToUpper())
                    {
                        int enumvalue;
                        int.TryParse(serverParameterRow.Value.ToString(), out enumvalue);
                        mController.GetEnumName(mConnectedDeviceInfo.DeviceKey, parameterModel.EnumText, enumvalue, out strlocalValue);

                        int enumvalue1;
                        int.TryParse(deafultvalue, out enumvalue1);
                        mController.GetEnumName(mConnectedDeviceInfo.DeviceKey, parameterModel.EnumText, enumvalue1, out strdefaultValue);

                        int enumvalue2;
                        int.TryParse(parameterValue.Value.Value.ToString(), out enumvalue2);
                        mController.GetEnumName(mConnectedDeviceInfo.DeviceKey, parameterModel.EnumText, enumvalue2, out strTransmittedValue);
                    }
                    else if (datatype.ToUpper() == "Float".ToUpper() || datatype.ToUpper() == "Int".ToUpper())
                    {
                        // Float and Int values are parsed and formatted with two decimals, so "5"
                        // and "5.0" both give "5.00" and count as equal, and differences past the
                        // second decimal vanish, e.g. 3.001 and 3.004 both give "3.00". Text that
                        // does not parse becomes "0.00".
                        float localValue;
                        float.TryParse(serverParameterRow.Value.ToString().Trim(), out localValue);

                        float TransmittedValue;
                        float.TryParse(parameterValue.Value.Value.ToString().Trim(), out TransmittedValue);

                        float defaultValue;
                        float.TryParse(deafultvalue.ToString().Trim(), out defaultValue);

                        strlocalValue = localValue.ToString("F2");
                        strTransmittedValue = TransmittedValue.ToString("F2");
                        strdefaultValue = defaultValue.ToString("F2");
                    }
                    else
                    {
                        // Any other data type is compared as its raw string, so "5" and "5.0"
                        // differ here.
                        strlocalValue = serverParameterRow.Value.ToString();
                        strTransmittedValue = parameterValue.Value.Value.ToString();
                        strdefaultValue = deafultvalue.ToString();                        
                    }
                    // In service test the device value is checked against the default value;
                    // otherwise it is checked against the project value. The loop stops at the
                    // first difference, so the flag only says whether at least one difference
                    // exists.
                    if ((this.mMode == FunctionMode.SERVICETEST && strdefaultValue != strTransmittedValue) || (this.mMode != FunctionMode.SERVICETEST && strlocalValue != strTransmittedValue))
                    {

                        comparisonFound = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Resets mIsComboBoxOpened once the list closes.
        /// </summary>
        private void cmbEnums_DropDownClosed(object sender, EventArgs e)
        {
            mIsComboBoxOpened = false;
        }

        /// <summary>
        /// Overwrites Value on every row of mParameterCollection in place with the chosen set:
        /// OEMValue1 for "OEM Set1", OEMValue2 for "OEM Set2", and TempDefaultvalue for any other
        /// name, including "Value". Rows whose stored entry is null are skipped.
        /// </summary>
        private void updateCollectionBasedOnDropDownSelectedForAKCC25(string columnName)
        {
            foreach (var item in mParameterCollection)
            {
                IParameter parameterRow;
                if (mParameterCollection.TryGetValue(item.Key, out parameterRow) && parameterRow != null)
                {
                    if (columnName == "OEM Set1")
                    {
                        parameterRow.Value = parameterRow.OEMValue1;
                    }
                    else if (columnName == "OEM Set2")
                    {
                        parameterRow.Value = parameterRow.OEMValue2;
                    }
                    else
                    {
                        parameterRow.Value = parameterRow.TempDefaultvalue;
                    }
                }
            }
        }
        /// <summary>
        /// Exposes the OEM combo box; the setter replaces the same field that
        /// cmbOEMs_SelectionChanged overwrites with its sender.
        /// </summary>
        public System.Windows.Controls.ComboBox CmbOEMs
        {
            get { return cmbEnums; }
            set { cmbEnums = value; }
        }
        /// <summary>
        /// Applies only to AK-CC25 when an OEM set rather than "Value" is chosen: every parameter
        /// whose CopyType is not "S" is hidden, and any key containing "Id_1056893" is disabled as
        /// well.
        /// </summary>
        private void updateRuleForOEMS(string columnName)
        {
           if (getName0() == "AK-CC25" && columnName != "Value")
            {

                foreach (var item in mParameterCollection)
                {
                    IParameter parameterRow = item.Value;

                    string copyType;
                    parameterRow.GetColumnValue("CopyType", out copyType);
                    if (copyType != "S")
                    {
                        hideParameter(item.Key);
                    }
                    if (item.Key.Contains("Id_1056893"))
                    {
                        disableParameter(item.Key);
                    }
                }
            }
        }
        /// <summary>
        /// Switches the view to another value column. Work is done only when the column changed and
        /// checkAndSave returns 1; otherwise the combo box is set back to the previous column.
        /// IsOEMSelectionTrigreed stays true from here until the rebuild below has finished.
        /// </summary>
        private async Task HandleOEMSelectionChangedAsync(string columnName)
        {
            IsOEMSelectionTrigreed = true;
            if (columnName != mPreviousSelectedValue && checkAndSave(mMode) == 1)
            {
                if (!mIsExportSettingsClicked)
                {
                    mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                }
                    
                mHomePage.DisableAllMenuState();
                mPreviousSelectedValue = columnName;
                ColumnName = columnName;
                // Quick setting and copy buttons are shown for the plain value column; both, and
                // the compare button, are collapsed when an OEM set is chosen.
                btnQuickSetting.Visibility = System.Windows.Visibility.Visible;
                btnCopyToOEM.Visibility = System.Windows.Visibility.Visible;
                if (columnName == "OEM Set1" || columnName == "OEM Set2")
                {
                    btnCompareSetfile.Visibility = System.Windows.Visibility.Collapsed;
                    btnCopyToOEM.Visibility = System.Windows.Visibility.Collapsed;
                    btnQuickSetting.Visibility = System.Windows.Visibility.Collapsed;
                }

                // Only offline mode swaps values and rebuilds the grid. The first dispatcher call
                // runs at Background priority and is awaited, so the view model and rules are
                // rebuilt before the second call, at ApplicationIdle, selects the All group.
                if (mMode == FunctionMode.OFFLINE)
                {
                    mIsFav_Search_Logs_Clicked = false;
                    updateCollectionBasedOnDropDownSelectedForAKCC25(columnName);                      
                    await Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        updateQuickSetupWhileOpen();
                        loadViewModel(mProjectInfo.DeviceKey, mProjectInfo.Name0, mProjectInfo.Name2, mMode);
                        addAllToReadDataGridRowCollection();
                        executeRuleForAllParameters();
                        datagridParameters.Focus();
                        this.EnableControls(mHomePage);
                    }, DispatcherPriority.Background);
                    await Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        showParametersForSelectedGroup(mResourceMgr.GetString("All", mCultureKey), 0);
                    }, DispatcherPriority.ApplicationIdle);
                }
                // Rules run after the rebuild: executeRuleForOEMs reapplies quick-setting rules on
                // the new values, then updateRuleForOEMS hides rows for OEM sets, with
                // updateOfflineState called before and after.
                IsOEMSelectionTrigreed = false;
                updateOfflineState();
                executeRuleForOEMs();
                updateRuleForOEMS(columnName);
                updateOfflineState();
            }
            else
            {
                // Declined or unchanged selection: the combo box goes back to the item whose Tag
                // matches the previous column, a missing Tag counting as empty text. The
                // SelectionChanged this raises finds ColumnName equal to mPreviousSelectedValue
                // and does not call back in.
                IsOEMSelectionTrigreed = false;
                btnCompareSetfile.Visibility = System.Windows.Visibility.Collapsed;
                cmbEnums.SelectedItem = cmbEnums.Items.Cast<ComboBoxItem>().FirstOrDefault(i => (i.Tag?.ToString() ?? "") == mPreviousSelectedValue);
            }
        }

        /// <summary>
        /// Reruns executeRule for every distinct key from mQWSettingAllParamList and
        /// QWSettingParamList, passing the row's current value as text; keys shared by both lists
        /// run once, and keys missing from mParameterCollection are skipped.
        /// </summary>
        private void executeRuleForOEMs()
        {
            var mQWSettingAllParamList1 = mQWSettingAllParamList
                                .Concat(QWSettingParamList)
                                .Distinct()
                                .ToList();
            foreach (var item in mQWSettingAllParamList1)
            {
                IParameter parameterRow;
                mParameterCollection.TryGetValue(item, out parameterRow);
                if (parameterRow != null)
                {
                    executeRule(item, parameterRow.Value.ToString(), parameterRow);
                }
            }
        }

        /// <summary>
        /// Stores the sender as cmbEnums, ignores the first selection event while isFirstSelection
        /// is set, and starts the OEM switch only when the selected item's Tag differs from the
        /// previous column. ColumnName is set to the Tag even when no switch follows.
        /// </summary>
        private async void cmbOEMs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.cmbEnums = sender as ComboBox;
            if (isFirstSelection)
            {
                isFirstSelection = false;
                return;
            }
            var selectedItem = this.cmbEnums?.SelectedItem as ComboBoxItem;
            if (selectedItem != null)
            {
                ColumnName = selectedItem.Tag.ToString();
                if (ColumnName != mPreviousSelectedValue)
                {
                    await HandleOEMSelectionChangedAsync(selectedItem.Tag.ToString());
                }
            }
        }

        /// <summary>
        /// For AK-CC25 offline, replays quick-setup updates for every enum-typed quick-setting
        /// parameter using its current value and enum name. Entries present in mTempQWCollection
        /// after readQuickSetupFile are passed to UpdateQuickSetup and then cleared, so each
        /// parameter starts with an empty collection. Afterwards the write collection is checked
        /// against the current mode.
        /// </summary>
        private void updateQuickSetupWhileOpen()
        {
            if (this.getName0() == "AK-CC25" && mMode == FunctionMode.OFFLINE)
            {


               var mQWSettingAllParamList1 = mQWSettingAllParamList
                                .Concat(QWSettingParamList)
                                .Distinct()
                                .ToList();
                foreach (var item in mQWSettingAllParamList1)
                {
                    IParameter parameterRow;
                    mParameterCollection.TryGetValue(item, out parameterRow);
                    if (parameterRow != null && parameterRow.DataType == "Enum")
                    {
                        string strValue = parameterRow.Value.ToString();
                        // Convert.ToInt32 requires the stored enum value text to be an integer.
                        int value = Convert.ToInt32(strValue);
                        string enumText;
                        parameterRow.GetColumnValue(mEnumColumnName, out enumText);
                        mController.GetEnumName(mProjectInfo.DeviceKey, enumText, value, out strValue);

                        readQuickSetupFile(item, "Enum", value, strValue);
                        // Iterates a snapshot of mTempQWCollection, so the collection can change
                        // while the loop runs.
                        foreach (var item2 in mTempQWCollection.ToList())
                        {
                            mParameterCollection.TryGetValue(item2.Key, out parameterRow);
                            UpdateQuickSetup(item2.Key, item2.Value, parameterRow.DataType, mMode, "QUICKWIZARD");                            
                        }

                        mTempQWCollection.Clear();
                    }
                }
                operation = getMode();
                checkConfigParamsSavecollection(mWriteParameterCollection, operation);
            }
        }

        /// <summary>
        /// Collects parameters to copy into the OEM column: each key in mParameterModelListToRead
        /// that exists in mParameterCollection and whose table has a CopyType column is added to
        /// mWriteParameterCollection, unless it is already there or its CopyType is "C" or "N".
        /// Existing entries keep their pending value. A save result of 1 shows the success message
        /// for the chosen set; any other result shows the save error and resets the pending values.
        /// </summary>
        private void fillWriteParameterCollection()
        {

            foreach (var item in mParameterModelListToRead.Keys.ToList())
            {
                IParameter readParameterRow;

                if (mParameterCollection.TryGetValue(item, out readParameterRow))
                {

                    if (readParameterRow?.ParameterDataRow?.Table?.Columns?.Contains("CopyType") == true)
                    {
                        string strReadWrite;
                        readParameterRow.GetColumnValue("CopyType", out strReadWrite);
                        if (!(mWriteParameterCollection.ContainsKey(item) || strReadWrite == "C" || strReadWrite == "N"))

                        {
                            mWriteParameterCollection.GetOrAdd(item, readParameterRow);
                        }
                    }
                }
            }
            if (saveValueToOEMColumn() == 1)
            {
                // Any target other than "OEM Set1" gets the OEM Set2 message.
                string oemCopiedMessage = CopyToSelectedOEM == "OEM Set1"
                    ? mResourceMgr.GetString("OEMSet1CopiedSuccess", mCultureKey)
                    : mResourceMgr.GetString("OEMSet2CopiedSuccess", mCultureKey);

                MessageBoxDisplay.Show(oemCopiedMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            else
            {
                showUnableToSaveMsg();
                setParamValuesToDefault(mWriteParameterCollection);
            }

        }

        /// <summary>
        /// Writes the pending collection into the OEM column named by CopyToSelectedOEM and returns
        /// the SaveCollection result. With nothing pending it returns 0 without saving, which the
        /// caller reports as a failed save. Write data is reset before the checksum step, which
        /// receives the save result.
        /// </summary>
        private int saveValueToOEMColumn()
        {
            int result = 0;
            if (mWriteParameterCollection.Count > 0)
            {
                string filePath = getDeviceKey();
                operation = getMode();
                SetSelectedColumnName(ColumnName, CopyToSelectedOEM, filePath);
                result = SaveCollection(mWriteParameterCollection, operation, filePath);
                resetWriteData();
               
          
                AddCheckSumAndCreateCBK(result);
            }

            return result;
        }

        /// <summary>
        /// Copies current values into an OEM set when the project file is writable. The
        /// OEM_Copy_Column dialog is modal and its Operation names the target set; an empty
        /// Operation ends with the progress hidden and nothing saved. A read-only file shows the
        /// save error and resets pending values.
        /// </summary>
        private void copyToOEMColumn()
        {
            string filePath = mProjectInfo.DeviceKey;
            FileInfo fileInfo = new FileInfo(filePath);
            if (!fileInfo.IsReadOnly)
            {
                mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                OEM_Copy_Column oem_Copy = new OEM_Copy_Column();

                oem_Copy.ShowDialog();

                CopyToSelectedOEM = oem_Copy.Operation;
                if (!string.IsNullOrEmpty(CopyToSelectedOEM))
                {
                    fillWriteParameterCollection();
                }
                else
                {
                    hideProgressAndEnableState();
                }

            }
            else
            {
                showUnableToSaveMsg();
                setParamValuesToDefault(mWriteParameterCollection);
            }
        }
        /// <summary>
        /// Hides both progress displays and re-enables the view; each ending of the OEM copy goes
        /// through here.
        /// </summary>
        private void hideProgressAndEnableState()
        {
            mHomePage.hideProgressText();
            this.hideProgress();
            this.enableState();
        }
        /// <summary>
        /// Entry point for copying to an OEM set. On every path that reaches the copy,
        /// CopyToSelectedOEM is set back to "Value" afterwards and the progress is hidden.
        /// </summary>
        private void btnCopyToOEM_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Copy Current value to OEM");
            mHomePage.DisableAllMenuState();
            mIsFav_Search_Logs_Clicked = false;
            resetSearchUI();

            // Pending edits must be saved by checkAndSave before copying. If that does not return
            // 1, the menus and progress display are restored and the handler returns.
            if (mWriteParameterCollection.Count == 0)
            {
                copyToOEMColumn();
            }
            else
            {
                mHomePage.hideProgressText();

                int result = checkAndSave(mMode);
                if (result == 1)
                {
                    copyToOEMColumn();
                }
                else
                {
                    hideProgressAndEnableState();
                    return;
                }
            }
            CopyToSelectedOEM = "Value";
            hideProgressAndEnableState();

        }

        private void txtValue_LostMouseCapture(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Redraws the graph frame and lines. The old lines and their labels tb1 to tb5 and tbm1 to
        /// tbm5 are removed only when all five lines exist; if any is null, nothing is removed
        /// before DrawNewLines adds the new set. The axis drawn by DrawAxis is added on each call
        /// and is not removed here.
        /// </summary>
        public void initTempGraphValues()
        {
            DrawAxis();

            if (firstLine != null && secondLine != null && thirdLine != null && fourthLine != null && fifthLine != null)
            {
                
                MainGrid.Children.Remove(firstLine);
                MainGrid.Children.Remove(secondLine);
                MainGrid.Children.Remove(thirdLine);
                MainGrid.Children.Remove(fourthLine);
                MainGrid.Children.Remove(fifthLine);
                MainGrid.Children.Remove(tb1);
                MainGrid.Children.Remove(tb2);
                MainGrid.Children.Remove(tb3);
                MainGrid.Children.Remove(tb4);
                MainGrid.Children.Remove(tb5);

                MainGrid.Children.Remove(tbm1);
                MainGrid.Children.Remove(tbm2);
                MainGrid.Children.Remove(tbm3);
                MainGrid.Children.Remove(tbm4);
                MainGrid.Children.Remove(tbm5);

                MainGrid.UpdateLayout();
            }
            DrawNewLines();
        }
        /// <summary>
        /// Adds the frame in MainGrid coordinates: a box from x 100 to 1000 and y 3 to 450 with
        /// 4-wide strokes, plus a 2-wide dashed line at x 550, the midpoint of 100 and 1000. The
        /// top edge sits at y 3, so its 4-wide stroke spans y 1 to 5.
        /// </summary>
        public void DrawAxis()
        {


            Line horizontalLine = new Line { X1 = 100, Y1 = 450, X2 = 1000, Y2 = 450 };
            horizontalLine.Stroke = Brushes.Black;
            horizontalLine.StrokeThickness = 4;
            MainGrid.Children.Add(horizontalLine);
            Line verticalLine = new Line { X1 = 100, Y1 = 0, X2 = 100, Y2 = 450 };
            verticalLine.Stroke = Brushes.Black;
            verticalLine.StrokeThickness = 4;
            MainGrid.Children.Add(verticalLine);
            Line verticalLine1 = new Line { X1 = 1000, Y1 = 0, X2 = 1000, Y2 = 450 };
            verticalLine1.Stroke = Brushes.Black;
            verticalLine1.StrokeThickness = 4;
            MainGrid.Children.Add(verticalLine1);
            Line horizontalLine1 = new Line { X1 = 100, Y1 = 3, X2 = 1000, Y2 = 3 };
            horizontalLine1.Stroke = Brushes.Black;
            horizontalLine1.StrokeThickness = 4;
            MainGrid.Children.Add(horizontalLine1);
            Line verticalLine2 = new Line { X1 = 550, Y1 = 0, X2 = 550, Y2 = 450 };
            verticalLine2.Stroke = Brushes.Black;
            verticalLine2.StrokeThickness = 2;
            // WPF scales dash lengths by stroke thickness, so {4} gives 8-unit dashes and 8-unit
            // gaps on this 2-wide line.
            verticalLine2.StrokeDashArray = new DoubleCollection { 4 };
            MainGrid.Children.Add(verticalLine2);

        }
    }
}
