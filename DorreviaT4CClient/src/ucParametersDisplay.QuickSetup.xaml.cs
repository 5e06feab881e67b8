/*
 * Part of the parameter display control that reacts to combo box choices: it applies
 * per-application defaults, min/max limits and visibility to application-related parameters, sends
 * quick-setup selections to the controller, and restarts the service-test chart or rule processing
 * when a device read cycle ends. Parameter data lives in two keyed maps shared by these methods:
 * mParameterCollection holds the row-backed IParameter entries, while mParameterModelListToRead
 * holds the view models whose Value, limits and visibility are changed here. Code that sets a view
 * model's Value raises TriggedByCode around the assignment, and both selection handlers in this
 * file return early while it is set. Much of the branching depends on mMode and on the device name
 * returned by getName0.
 */
using Dorrevia.Framework;
using Dorrevia.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Control = System.Windows.Controls.Control;

namespace Dorrevia.T4CClient
{
    using System.Collections.Concurrent;


    using Button = System.Windows.Controls.Button;
    using DataGrid = System.Windows.Controls.DataGrid;
    using ListBox = System.Windows.Controls.ListBox;

    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus
    {
        #region AK-CC25 Changes

        /// <summary>
        /// Applies the defaults of the application chosen as value to every parameter whose
        /// IsAppRelation column is "TRUE", compared case-insensitively. Column names are built from
        /// the application, so an application value "A" reads the "ADefaultValue" and
        /// "AModelCodeValue" columns. The selected key itself is stored first through updateValues
        /// as an Enum. When the main switch is protected and the mode is not offline, none of this
        /// runs and only executeERCWSVisibility is called.
        /// </summary>
        private void updateAppRelatedParameters(string appKey, string value)
        {

            string appParaDefaultValue = string.Empty;
            string appParaModeCodeValue = string.Empty;
            string key = string.Empty;
            string enumKey = string.Empty;

            bool isValueChanged = false;

            string decimalPlaces = string.Empty;
            ParameterModel objParaModel = null;
            IEnumerable<IParameter> appModelParameters = null;
            string deviceKey = getDeviceKey();
            this.updateValues(appKey, value, "Enum");
            if (mIsMainSwitchProtected == 0 || mMode == FunctionMode.OFFLINE)
            {
                // For ERC21X with dynamic min/max dependencies, limits are refreshed first and
                // parameters are visited in descending Order column value, so Order 5 is handled
                // before Order 2; Order must convert to an integer or Convert.ToInt32 throws.
                if (this.mDynMinMaxDependencyList != null && mDynMinMaxDependencyList.Count > 0 && getName0().ToUpper() == "ERC21X")
                {
                    UpdateDefaultMinMax();
                    appModelParameters =
                        this.mParameterCollection.Values.Where(x => x.ParameterDataRow["IsAppRelation"].ToString().ToUpper() == "TRUE")
                        .OrderByDescending(x => Convert.ToInt32(x.ParameterDataRow["Order"]));
                }
                else
                {
                    appModelParameters = this.mParameterCollection.Values.Where(x => x.ParameterDataRow["IsAppRelation"].ToString().ToUpper() == "TRUE");
                }

                if (appModelParameters != null)
                {
                    foreach (IParameter para in appModelParameters)
                    {
                        para.GetColumnValue(this.mKeyColumnName, out key);
                        // Default value of the parameter for the selected application.
                        para.GetColumnValue(value + "DefaultValue", out appParaDefaultValue);

                        // Application modelCode."1","2","3","4","6","7"
                        para.GetColumnValue(value + "ModelCodeValue", out appParaModeCodeValue);

                        string dataType = string.Empty;
                        para.GetColumnValue("DataType", out dataType);
                        // Only parameters that have a view model in mParameterModelListToRead are
                        // processed; the others are skipped without any message.
                        if (this.mParameterModelListToRead.Keys.Contains(key.Trim()))
                        {
                            objParaModel = this.mParameterModelListToRead[key];
                            // Visibility depends on the model code column and the device name; see
                            // isAppParametersVisible.
                            bool isAppVisible = this.isAppParametersVisible(appParaModeCodeValue);
                            // For enum parameters (type compared case-insensitively) the default
                            // is a numeric id, and int.Parse throws if it is not an integer;
                            // GetEnumName turns it into the display name, the view model takes
                            // that name whether or not the parameter is visible, and the name
                            // replaces the default for the updateValues calls below.
                            if (dataType.ToUpper() == "Enum".ToUpper())
                            {
                                string enumStr;
                                para.GetColumnValue(this.mEnumColumnName, out enumStr);
                                string enumName;
                                this.mController.GetEnumName(deviceKey, enumStr, int.Parse(appParaDefaultValue), out enumName);


                                // TriggedByCode is raised only around the assignment so the
                                // selection handlers in this file treat any resulting change as
                                // coming from code and return early.
                                TriggedByCode = true;
                                objParaModel.Value = enumName;
                                TriggedByCode = false;
                                appParaDefaultValue = enumName;
                            }
                            else
                            {
                                // When the temperature unit setting contains "°F", non-enum
                                // defaults are converted by ConvertToF using the parameter's unit
                                // id and decimal places before they are used.
                                if (this.mTempUnitSettings.Contains("°F"))
                                {
                                    string uniqueDegreeId = getUnitUniqueId(para);
                                    para.GetColumnValue(this.mDecimalColumnName, out decimalPlaces);
                                    this.mController.ConvertToF(this.mTempUnitSettings
                                                                       , uniqueDegreeId
                                                                       , float.Parse(appParaDefaultValue)
                                                                       , decimalPlaces
                                                                       , out appParaDefaultValue);
                                }

                                // Non-enum values reach the view model only for visible
                                // parameters.
                                if (isAppVisible)
                                {
                                    TriggedByCode = true;
                                    objParaModel.Value = appParaDefaultValue;
                                    TriggedByCode = false;
                                }

                            }

                            if (isAppVisible)
                            {
                                objParaModel.IsHiddenByFilter = false;
                                objParaModel.Visibility = System.Windows.Visibility.Visible;
                                this.updateValues(key, appParaDefaultValue, dataType);
                                isValueChanged = false;
                            }
                            else
                            {
                                // Hidden parameters normally keep their stored value, but model
                                // code "8" still writes the application default through
                                // updateValues while the row is collapsed.
                                if (appParaModeCodeValue == "8")
                                {
                                    this.updateValues(key, appParaDefaultValue, dataType);
                                }

                                // A hidden parameter is both flagged as hidden by filter and
                                // collapsed, mirroring the two settings made for visible ones.
                                objParaModel.IsHiddenByFilter = true;
                                objParaModel.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                    }

                    if (isValueChanged && mMode == FunctionMode.OFFLINE && !isFactoryReset)
                    {
                        MessageBoxDisplay.Show(mResourceMgr.GetString("Msg_DynamicAppSelection", mCultureKey),
                                                                                            "KoolProg"
                                                                                            , System.Windows.Forms.MessageBoxButtons.OK
                                                                                            , System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                executeERCWSVisibility();
            }
        }

        #region Updated for Unique params

        /// <summary>
        /// Method to update the latest min max in dataRow
        /// </summary>
        private void UpdateDefaultMinMax()
        {
            string minDefault = string.Empty;
            string maxDefault = string.Empty;
            IEnumerable<IParameter> appModelParameters = null;
            string appKey = string.Empty;
            string decimalPlaces = string.Empty;
            string uniqueDegreeId = string.Empty;
            appModelParameters = this.mParameterCollection.Values.Where(x => x.ParameterDataRow["IsAppRelation"].ToString().ToUpper() == "TRUE");

            // Runs only when the dependency list and the view model map are both non-empty; a
            // parameter is updated only if its key appears in mDynMinMaxParameterList,
            // mParameterModelListToRead and mParameterCollection.
            if (this.mDynMinMaxDependencyList != null && this.mDynMinMaxDependencyList.Count > 0 && this.mParameterModelListToRead != null && this.mParameterModelListToRead.Count > 0)
            {

                foreach (IParameter para in appModelParameters)
                {
                    para.GetColumnValue(this.mKeyColumnName, out appKey);

                    if (this.mDynMinMaxParameterList.Contains(appKey) && this.mParameterModelListToRead.ContainsKey(appKey)
                        && this.mParameterCollection.Count > 0 && mParameterCollection.ContainsKey(appKey))
                    {

                        ParameterModel appModelPara = this.mParameterModelListToRead[appKey];
                        IParameter dynMinMaxPara = this.mParameterCollection[appKey];
                        para.GetColumnValue(this.mDecimalColumnName, out decimalPlaces);

                        // Min and Max are read as floats from the collection entry for the key and
                        // formatted with two decimals, so a Min of -5 becomes "-5.00"; under °F
                        // both strings are converted with the parameter's decimal places before
                        // being written to the view model's Minvalue and Maxvalue.
                        dynMinMaxPara.GetColumnValue("Min", out float minvalue);
                        dynMinMaxPara.GetColumnValue("Max", out float maxvalue);
                        minDefault = minvalue.ToString("0.00");
                        maxDefault = maxvalue.ToString("0.00");

                        if (this.mTempUnitSettings.Contains("°F"))
                        {
                            uniqueDegreeId = getUnitUniqueId(para);
                            this.mController.ConvertToF(this.mTempUnitSettings
                                                               , uniqueDegreeId
                                                               , float.Parse(minDefault)
                                                               , decimalPlaces
                                                               , out minDefault);
                            this.mController.ConvertToF(this.mTempUnitSettings
                                                               , uniqueDegreeId
                                                               , float.Parse(maxDefault)
                                                               , decimalPlaces
                                                               , out maxDefault);
                        }

                        appModelPara.Minvalue = minDefault;
                        appModelPara.Maxvalue = maxDefault;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Method to get the application related parameter visibility.
        /// </summary>
        private bool isAppParametersVisible(string modelCode)
        {
            // The connected device's name is used in service test and online modes, the project's
            // name in every other mode.
            string deviceName1;

            // The connected device's name is used in service test and online, and the
            // project's name otherwise.
            if (mMode == FunctionMode.SERVICETEST || mMode == FunctionMode.ONLINE)
            {
                deviceName1 = mConnectedDeviceInfo.Name1;
            }
            else

            {
                deviceName1 = mProjectInfo.Name1;
            }


            // Codes "7" and "3" are visible on every device; "6" on every device except ERC211;
            // "1", "4" and "2" only on ERC211, ERC214 and ERC213 respectively, compared after
            // upper-casing the name. Any other code, including "8", gives false; for example code
            // "6" on an ERC211 is hidden.
            return (modelCode == "7") ||
                          (modelCode == "6" && deviceName1.ToUpper() != "ERC211") ||
                          (modelCode == "1" && deviceName1.ToUpper() == "ERC211") ||
                          (modelCode == "4" && deviceName1.ToUpper() == "ERC214") ||
                          (modelCode == "3") ||
                          (modelCode == "2" && deviceName1.ToUpper() == "ERC213") ? true : false;
        }
        #endregion

        #region Quick Setup

        private string getDataTypeForQW(string enumString)
        {
            var quickSetupDataType = string.Empty;
            // Only the exact empty string gives "FLOAT"; any other value, null included, gives
            // "Enum".
            if (enumString != string.Empty)
            {
                quickSetupDataType = "Enum";
            }
            else
            {
                quickSetupDataType = "FLOAT";
            }
            return quickSetupDataType;

        }

        /// <summary>
        /// Sends a quick-setup combo choice: the selected text is turned into its numeric enum id,
        /// recorded through readQuickSetupFile, then written through one of two paths. Nothing
        /// happens if the key is not a quick-setup parameter (index -1), nothing is selected, or
        /// the key has no non-null entry in mParameterCollection.
        /// </summary>
        private void QWSetting(int findQWParamIndex, ComboBox cmbEnums, string key)
        {
            if (findQWParamIndex == -1 || cmbEnums.SelectedItem == null)
                return;

            string strVal = cmbEnums.SelectedItem.ToString();

            if (!mParameterCollection.TryGetValue(key, out IParameter iParameter) || iParameter == null)
                return;

            this.mParameterCollection.TryGetValue(key, out IParameter para);
            para.GetColumnValue(this.mEnumColumnName, out string enumStr);
            // Unique Enum API to get the associated enum id

            string deviceKey = getDeviceKey();
            // The selected text is resolved against the enum named in the parameter's enum column
            // for this device key.
            this.mController.GetEnumValue(deviceKey, enumStr, strVal, out int selectedValue);

            // Updating the read write collection for only Quick setup params.
            readQuickSetupFile(key, "Enum", selectedValue, strVal);

            int writeStatus;

            // In service test, AK-CC25 and AK-CC55 (except keys containing "Id_1056768") and
            // EKC22X write only the changed key; all other cases write every pending entry in
            // mTempQWCollection. The EKC22X check compares getName0 case-sensitively with the
            // upper-case string.
            if (ShouldHandleAKCC25ServiceTest(key) || ((getName0() == "EKC22x".ToUpper()) && mMode == FunctionMode.SERVICETEST))
            {
                writeStatus = HandleAKCC25Update(key, iParameter);
            }
            else
            {
                writeStatus = HandleMultipleQuickSetupUpdates();
            }

            // A write status other than 1 counts as failure; in service test it discards the
            // pending write collection.
            if (mMode == FunctionMode.SERVICETEST && writeStatus != 1)
            {
                mWriteParameterCollection.Clear();
            }

            // Dependency checks run on what remains in mTempQWCollection, which a failed write may
            // already have emptied, so this must come before the clear below.
            updateDynamicMinMaxForQW();

            this.mTempQWCollection.Clear();
        }
        
        /// <summary>
        /// True only in service test, for AK-CC25 or AK-CC55, and when the key does not contain
        /// "Id_1056768".
        /// </summary>
        private bool ShouldHandleAKCC25ServiceTest(string key)
        {
            return mMode == FunctionMode.SERVICETEST && (getName0() == "AK-CC25" || getName0() == "AK-CC55") && !key.Contains("Id_1056768");
        }

        /// <summary>
        /// Writes just this key's pending value from mTempQWCollection, with the data type chosen
        /// from the parameter's Enum column. A failed write clears the pending map; a key with no
        /// pending value returns 1, the success status, without writing anything.
        /// </summary>
        private int HandleAKCC25Update(string key, IParameter param)
        {
            param.GetColumnValue("Enum", out string enumStr);
            var quickSetupDataType = getDataTypeForQW(enumStr);

            if (this.mTempQWCollection.TryGetValue(key, out string value))
            {
                int writeStatus = this.UpdateQuickSetup(key, value, quickSetupDataType, mMode, "DatagridQWParameters");
                if (writeStatus != 1)
                {
                    this.mTempQWCollection.Clear();
                }

                return writeStatus;
            }

            return 1;
        }

        /// <summary>
        /// Writes each pending quick-setup entry over a copy of the map, skipping keys without a
        /// non-null parameter and read-only ones (ReadOnly column "1"), except that AK-CC25 in
        /// offline mode writes read-only entries too. In service test the first failed write clears
        /// both pending collections and returns its status; in other modes failures are ignored and
        /// the loop continues. Returns 1 when no failure stops it.
        /// </summary>
        private int HandleMultipleQuickSetupUpdates()
        {
            foreach (var collection in mTempQWCollection.ToList())
            {
                var k = collection.Key;
                var v = collection.Value;

                if (!mParameterCollection.TryGetValue(k, out IParameter param) || param == null)
                    continue;

                param.GetColumnValue("Enum", out string enumStr);
                param.GetColumnValue("ReadOnly", out string isReadOnly);
                var quickSetupDataType = getDataTypeForQW(enumStr);
                var isParamReadOnly = (isReadOnly == "1");
                var name0 = getName0();

                // Not updating the QW for Read Only Parameter
                if (isParamReadOnly && !(name0 == "AK-CC25" && mMode == FunctionMode.OFFLINE))
                    continue;

                int writeCountStatus = this.UpdateQuickSetup(k, v, quickSetupDataType, mMode, "DatagridQWParameters");
                if (mMode == FunctionMode.SERVICETEST && writeCountStatus != 1)
                {
                    this.mTempQWCollection.Clear();
                    mWriteParameterCollection.Clear();
                    return writeCountStatus;
                }
            }

            return 1;
        }

        private void updateDynamicMinMaxForQW()
        {
            // Pairs each key with the value at the same index in Keys and Values and passes both
            // to checkDynMinMaxDepenedency.
            for (int i = 0; i < this.mTempQWCollection.Count; i++)
            {
                var quickSetupKey = this.mTempQWCollection.Keys.ElementAt(i).ToString();
                var quickSetupValue = this.mTempQWCollection.Values.ElementAt(i).ToString();

                checkDynMinMaxDepenedency(quickSetupKey, quickSetupValue);
            }
        }

        #endregion

        #region Events

        private void cmbEnums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made by code are ignored apart from clearing LastSelectedParameterKey.
            if(TriggedByCode)
            {
                LastSelectedParameterKey = string.Empty;
                return;
            }

            var comboBox = sender as ComboBox;

            // A null sender or empty selection only resets the last-selected key.
            if (comboBox?.SelectedItem == null)
            {
                LastSelectedParameterKey = string.Empty;
                setValueForLastSelectedParameterKey(comboBox);
                return;
            }

            var key = comboBox.Tag.ToString();
            var name0 = getName0();

            // The service-test start and end calls bracket the handling, so the AK-CC25 automation
            // flag is raised before the write and lowered after it.
            HandleServiceTestStart(name0, key);

            // The Tag key is replaced by the first entry checkDuplicateKey puts in the list; an
            // empty list throws ArgumentOutOfRangeException.
            key = ResolveKey(key);
            mIsCmbSelectionChanged = true;

            // The lookup uses the trimmed key, while the handler below receives it untrimmed.
            if (mParameterCollection.TryGetValue(key.Trim(), out IParameter iParameter))
            { 
                HandleQWOrAppRelatedParams(key, comboBox, name0, iParameter);
            }

            HandleServiceTestEnd(name0);

            // The key stored at service-test start is cleared here, so it is set only while the
            // selection is being handled; setValueForLastSelectedParameterKey may set it again
            // afterwards.
            LastSelectedParameterKey = string.Empty;
            setValueForLastSelectedParameterKey(comboBox);

            // For AK-CC55 and AK-CC25 projects the manual application box is refreshed from
            // readAKCCApplicationValue after each selection that gets this far.
            if (mProjectInfo.Name0 == "AK-CC55" || mProjectInfo.Name0 == "AK-CC25")
            {
                txtApplicationManual.Text = readAKCCApplicationValue();
            }
        }

        private void HandleServiceTestStart(string name0, string key)
        {
            if (mMode == FunctionMode.SERVICETEST)
            {
                LastSelectedParameterKey = key;

                if (name0 == "AK-CC25")
                {
                    // The automation-parse flag is passed by ref, so the controller can change it;
                    // the 100 ms Thread.Sleep blocks the thread raising the selection event before
                    // the write begins.
                    mIsAutomationParse = true;
                    mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
                    Thread.Sleep(100);
                }
            }
        }
         
        private string ResolveKey(string key)
        {
            List<string> lstCollection = new List<string>();
            checkDuplicateKey(ref lstCollection, key);
            return lstCollection[0];
        }

        private void HandleQWOrAppRelatedParams(string key, ComboBox comboBox, string name0, IParameter iParameter)
        {
            // Handle QW here
            int findQWParamIndex = QWSettingParamList.FindIndex(x => x.StartsWith(key));
            // Quick-setup membership is a prefix match: any entry of QWSettingParamList that
            // starts with the key counts, so key "A" matches an entry "AB". QWSetting runs for
            // every key and returns at once when the index is -1.
            QWSetting(findQWParamIndex, comboBox, key);

            // Handle App related here
            if (name0.ToUpper() == "ERC21X" && key == "Predefined applications")
            {
                // Selecting "Predefined applications" on ERC21X applies that application's
                // defaults and returns before manualLostFocus.
                updateAppRelatedParameters(key, comboBox.SelectedItem.ToString());
                return;
            }

            // Only parameters outside the quick-setup list go through manualLostFocus, using the
            // parameter's DataType.
            if (findQWParamIndex == -1)
            {
                manualLostFocus(comboBox, iParameter.DataType);
            }
        }

        private void HandleServiceTestEnd(string name0)
        {
            if (name0 == "AK-CC25" && mMode == FunctionMode.SERVICETEST)
            {
                mIsAutomationParse = false;
                mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
            }
        }

        private void setValueForLastSelectedParameterKey(ComboBox cmbEnums)
        {

            // Records the combo's key only when the change came from code, in service test, on a
            // device other than ETC1HX, and when the parameter's ItemType column is "C".
            if (TriggedByCode && mMode == FunctionMode.SERVICETEST && getName0().ToUpper() != "ETC1HX")
            {
                var key = cmbEnums.Tag.ToString();
                mParameterCollection.TryGetValue(key, out IParameter para);
                para.GetColumnValue("ItemType", out string isCmdPara);
                if (!string.IsNullOrEmpty(isCmdPara) && isCmdPara == "C")
                {
                    LastSelectedParameterKey = cmbEnums.Tag.ToString();
                }
            }
        }

        private void cmbAccess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!TriggedByCode)
            { 
                var cmbBox = sender as ComboBox;
                // The trimmed Tag key must exist in mParameterCollection, since the indexer throws
                // KeyNotFoundException otherwise.
                var para = mParameterCollection[cmbBox.Tag.ToString().Trim()];
                manualLostFocus(cmbBox, para.DataType);
            }
        }

        private void ShowAllParameters_MouseDown(object sender, MouseButtonEventArgs e)
        {
            resetFavouriteState();
        }

        #endregion

        public void startChartUpdate()
        {
            // Restarts the service-test chart, starting by emptying read buckets for the project
            // device. If IsLastConnectedDevice is false, the user is told the graph was
            // interrupted and the chart view is released and closed. Otherwise pending writes,
            // read data, the tooltip and special engine parameters are cleared before each chart
            // parameter is put back through updateServideListAndViewModel.
            mController.emptyReadPNUBuckets(mProjectInfo.DeviceKey);

            if (!IsLastConnectedDevice())
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("GraphInterrupted", mCultureKey), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                mChartView.UnInit();
                mChartView.CloseView();
                return;
            }

            resetWriteData();
            clearReadData();
            closeServiceTestToolTip(null);
            clearSpecialParameterInEngine();

            mListServiceParams = mChartView.GetParameterList();
            for (int i = 0; i < mListServiceParams.Count; i++)
            {
                updateServideListAndViewModel(mListServiceParams[i], true);
            }

            // The chart receives the parameter collection only after every chart parameter has
            // been re-added, then it toggles.
            mChartView.ResetView();
            mChartView.SetParameterCollection(this.mParameterCollection);
            mChartView.ToggleChart();

        }
        public void UpdateTheEndOfReadingStatus(bool value)
        {
            // For PNU-supported families in service test, a pending startChartBeat with value
            // false starts the chart once and clears the flag; otherwise rules and parameters are
            // reloaded. Any other family or mode only marks the read value status as updated on
            // the controller.
            if (mMode == FunctionMode.SERVICETEST && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0)) //for PNU Family
            {
                if (startChartBeat && !value)
                {
                    startChartUpdate();
                    startChartBeat = false;
                }
                else
                {
                    // The three Background-priority dispatcher calls are queued in order and later
                    // run in that order: progress text, then rules for all parameters, then
                    // loadParameters with the current mMode.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                         this.mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey))));
                    var deviceKey = mConnectedDeviceInfo.DeviceKey;

                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                         executeRuleForAllParameters()));

                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                         loadParameters(mMode)));


                    if ((mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25" || Constants.CROControllerFamilies.Contains(mConnectedDeviceInfo.Name0, StringComparer.OrdinalIgnoreCase) || mConnectedDeviceInfo.Name0.ToUpper() == "EKE-100" || mConnectedDeviceInfo.Name0.ToUpper() == "EKE-110") || getName0() == "EKE1X")
                    {
                        // For the listed families, dynamic min/max dependencies are rebuilt
                        // directly, not through the dispatcher, so this can run before the queued
                        // reload.
                        this.getDynamicMinMaxDependency(mParameterCollection);
                    }

                    // The application parameter key comes from Name3 of the connected device; when
                    // found it is added to the special polling list and, if it is in
                    // mParameterCollection, its rule is queued.
                    GetApplicationModeKey(mConnectedDeviceInfo.Name3, out mApplicationUniqueID);
                    if (!string.IsNullOrEmpty(mApplicationUniqueID))
                    {
                        // trying updatePolling list to avoid wrong value case.
                        mController.AddParameterToSpecialPollingList(deviceKey, mApplicationUniqueID);
                        IParameter objParameter = null;
                        mParameterCollection.TryGetValue(mApplicationUniqueID, out objParameter);
                        if (objParameter != null)
                        {
                            // The lambda reads objParameter.Value and mApplicationUniqueID when it
                            // runs, not when it is queued, so it uses the values present at that
                            // later time.
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                                                                         executeRule(mApplicationUniqueID, objParameter.Value.ToString(), objParameter)));
                        }
                    }
                }
            }
            else //default non pnu family 
            {
                mController.setUpdatedReadValueStatus(mConnectedDeviceInfo.DeviceKey, true);
            }
           
        }

    }
}
