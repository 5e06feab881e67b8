/*
 * Refreshes the parameter grid, the input/output view and the status bar after each read cycle
 * from a connected controller. updateReadCycleUI drives the pass: it collects the parameter models
 * whose displayed text no longer matches the value just read, then sends each through updateRowUI
 * on the dispatcher. updateRowUI turns the raw float into display text according to the
 * parameter's data type and its ReadOnly code. The pass then posts status counters, refreshes the
 * input/output grid in Service mode and hides the progress text. mDiffParameterModelListToRead is
 * filled and emptied within the one pass, and several row assignments are bracketed by setting
 * TriggedByCode to true and back to false.
 */
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.ApplicationInsights;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;
using TreeView = System.Windows.Controls.TreeView;
using Application = System.Windows.Application;
using System.Windows.Threading;
using System.Windows.Forms.DataVisualization.Charting;
using System.ComponentModel;
using System.IO.Compression;
using Dorrevia.T4CClient.Views;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ParametersDisplay.xaml
    /// </summary>    
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, INotifyPropertyChanged, IPortDetectStatus
    {
        #region Fields
        #endregion

        /// <summary>
        /// Writes one parameter's read value into its grid model. ReadOnly codes choose the branch:
        /// for BIT, codes 0 and 99 assign under TriggedByCode, code 1 assigns without it, and any
        /// other code leaves the model unchanged. Any exception inside the switch or the
        /// family-specific rule step goes to the console and is swallowed, so the row keeps
        /// whatever it last held.
        /// </summary>
        private void updateRowUI(string key, float value, IParameter iParameter, ParameterModel parameterModel, string deviceKey)
        {
            string columnDataType = iParameter.DataType;
            columnDataType = columnDataType.ToUpper();

            int readOnlyValue = iParameter.ReadOnly;
            string UnitText;
            string EnumID;

            // EnumID comes from the enum column and is used only by the ENUM branch; EnumID and
            // the other out values below are whatever GetColumnValue returns when a column is
            // absent.
            iParameter.GetColumnValue(mEnumColumnName, out EnumID);

            checkAndShowEclipse(value.ToString(), iParameter, parameterModel);

            try
            {
                switch (columnDataType.ToUpper())
                {
                    case "INT":
                    case "FLOAT":
                    case "DOUBLE":
                        string unitId = getUnitUniqueId(iParameter);

                        string param_decimal;
                        iParameter.GetColumnValue(mDecimalColumnName, out param_decimal);
                        string paramPNU;
                        iParameter.GetColumnValue("PNU", out paramPNU);
                        string convertedValue;

                        // Converts the raw value into display text using the temperature unit
                        // settings, the parameter's unit id and its decimals column, so
                        // convertedValue is already formatted when it reaches the model.
                        mController.ConvertToF(
                                   mTempUnitSettings,
                                   unitId,
                                   value, param_decimal, out convertedValue);

                        // ReadOnly codes 3 and 5, and an unchanged value, take the branch that
                        // sets TriggedByCode around the assignment; every other change is assigned
                        // with the flag left as it is.
                        if (parameterModel.Value != convertedValue && iParameter.ReadOnly != 5 && iParameter.ReadOnly != 3)
                        {
                            parameterModel.Value = convertedValue;
                        }
                        else
                        { 
                            TriggedByCode = true;
                            parameterModel.Value = convertedValue;
                            TriggedByCode = false;
                        }

                        // EKE-100, EKE-110 - all values become ***
                        if ((mConnectedDeviceInfo.Name0 == "EKE-100" || mConnectedDeviceInfo.Name0 == "EKE-110") && (Regex.Replace(convertedValue, @"[.|,]", "", RegexOptions.None, System.TimeSpan.FromMilliseconds(200)) == "32767"))
                        {
                            // The regex strips every '.', ',' and '|' before comparing, so both
                            // "32767" and "327.67" match; the 200 ms timeout limits the match
                            // time, and a timeout exception would land in the outer catch.
                            TriggedByCode = true;
                            parameterModel.Value = "***";
                            TriggedByCode = false;
                        }

                        // Receives the raw float text, not the unit-converted display text.
                        checkDynMinMaxDepenedency(key, value.ToString());

                        break;

                    case "STRING":
                        parameterModel.Value = iParameter.StringValue;
                        break;
                    case "BIT":
                        if (readOnlyValue == 0 || readOnlyValue == 99)
                        {
                            string cellValue;
                            // ResolveValue turns the bit's numeric value into its display text for
                            // this device.
                            mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out cellValue);
                            TriggedByCode = true;
                            parameterModel.Value = cellValue;
                            TriggedByCode = false;
                        }
                        else if (readOnlyValue == 1)
                        {
                            string unit;
                            iParameter.GetColumnValue(mUnitColumnName, out unit);
                            string bitDescription;
                            mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out bitDescription);

                            parameterModel.Value = bitDescription;
                        }
                        break;
                    case "ENUM":
                        if (readOnlyValue != 1)
                        {
                            string cell_value;
                            // The cast truncates the float, so a read of 2.9 looks up enum entry
                            // 2.
                            mController.GetEnumName(deviceKey, EnumID, (int)value, out cell_value);
                            // Rules run on every notified change except on AK-CC25 or for keys
                            // containing Id_1048586; those, and unnotified values, are still
                            // written under TriggedByCode, but their rules run only if the key is
                            // in mQWSettingAllParamList.
                            if (isValueNotifyUI(key, cell_value, iParameter, parameterModel) && (mConnectedDeviceInfo.Name0.ToUpper() != "AK-CC25" && !key.Contains("Id_1048586")))
                            {
                                parameterModel.Value = cell_value;
                                executeRule(key, value.ToString(), iParameter);
                            }
                            else
                            {
                                TriggedByCode = true;
                                parameterModel.Value = cell_value;
                                TriggedByCode = false;

                                if (mQWSettingAllParamList.Contains(key))
                                {
                                    executeRule(key, value.ToString(), iParameter);
                                }

                            }
                        }
                        else if (readOnlyValue == 1)
                        {
                            string ParaVal;
                            mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out ParaVal);

                            if (!String.IsNullOrEmpty(ParaVal))
                            {
                                try
                                {
                                    // Int32.Parse throws on non-numeric resolved text; that
                                    // failure is logged and the row keeps its old value.
                                    mController.GetEnumName(deviceKey, EnumID, Int32.Parse(ParaVal), out UnitText);
                                    parameterModel.Value = UnitText;
                                }
                                catch (Exception ex)
                                {
                                    mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
                                }
                            }
                            else
                            {
                                // An empty resolution logs only the key and leaves the row
                                // unchanged.
                                mLogFile.LogData(Constants.LOGFILE_PATH, key);
                            }
                        }
                        break;
                    case "ALENUM":
                        string[] alResult;
                        // The result is read as three entries, one each for the SHP, SVC and OEM
                        // access levels; a shorter array throws and is caught by the outer catch.
                        mController.ResolveAccessLevelEnum(value, out alResult);
                        TriggedByCode = true;
                        parameterModel.SHPValue = alResult[0];
                        parameterModel.SVCValue = alResult[1];
                        parameterModel.OEMValue = alResult[2];
                        TriggedByCode = false;
                        break;
                }

                // On AK-CC25 and EKF, read-only parameters that carry a Visibility column re-run
                // their rule on each refresh, except bits.
                if (mConnectedDeviceInfo.Name0 == "AK-CC25" || mConnectedDeviceInfo.Name0 == "EKF")
                {
                    string visibility;
                    iParameter.GetColumnValue("Visibility", out visibility);
                    if (!string.IsNullOrEmpty(visibility) && readOnlyValue == 1 && columnDataType != "BIT")
                    {
                        executeRule(key, value.ToString(), iParameter);
                    }

                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
            }
        }

        /// <summary>
        /// Drops the text before the first '|' and joins the next parts with '-': "A|B" gives "B",
        /// "A|B|C" gives "B-C", and four or more parts give "B-C-D", ignoring anything after the
        /// fourth. A name with no '|' yields an empty string, which replaces the caller's group
        /// name.
        /// </summary>
        private string getGroupName(string parameterGroupName)
        {
            string output = string.Empty;
            if (parameterGroupName.Contains("|"))
            {
                var parts = parameterGroupName.Split('|');
                if (parts.Length == 2)
                {
                    output = parts[1];
                }
                else if (parts.Length == 3)
                {
                    output = parts[1] + "-" + parts[2];
                }
                else
                {
                    output = parts[1] + "-" + parts[2] + "-" + parts[3];
                }


            }
            return output;
        }

        /// <summary>
        /// In Online mode only, it takes a fresh value from the controller rather than the cycle's
        /// cached one, stores it on the parameter and renders it; value and updateCount are passed
        /// by ref so the caller sees the new value and the raised count.
        /// </summary>
        private void updateRowUIForOnlineMode(string key, IParameter iParameter, ParameterModel parameterModel, ref float value, ref int updateCount)
        {
            if (mMode == FunctionMode.Online)
            {
                value = mController.GetParameterValue(mConnectedDeviceInfo.DeviceKey, key);
                iParameter.Value = value;
                updateRowUI(key, iParameter.Value, iParameter, parameterModel, mConnectedDeviceInfo.DeviceKey);
                updateCount = updateCount + 1;
            }
        }

        private void checkComboBoxOpened()
        {
            // The manual IO list and main switch are reloaded only while no IO combo box is marked
            // open and no automation parse is in progress.
            if ((!mIOView.mIsComboBoxOpened) && !mIsAutomationParse)
            {
                mIOView.loadManualIO();
                readAndSetIOMainSwitch();
            }
        }

        /// <summary>
        /// Selects the first IO row and shows the info for mManualIOFirstKey, or clears the info
        /// panel when there is no current row or no first key; the first key must be present in
        /// mParameterModelListToRead.
        /// </summary>
        private void showIODescription()
        {
            InputOutputModel manualIOModel = mIOView.datagridInputOutput.CurrentItem as InputOutputModel;
            if (manualIOModel != null && !string.IsNullOrEmpty(mIOView.mManualIOFirstKey))
            {
                mIOView.datagridInputOutput.SelectedIndex = 0;
                showParameterInfo(mParameterModelListToRead[mIOView.mManualIOFirstKey], null);
            }
            else
            {
                showParameterInfo(null, null);
            }
        }

        /// <summary>
        /// A selection that was not made by a tab click is restored to its earlier index, scrolled
        /// into view and described. Otherwise the first row is selected and both flags are reset,
        /// or, with no model at all, the IO list may be reloaded.
        /// </summary>
        private void checkDataGridInputOutput(InputOutputModel manualIOModel, int selectedIndex)
        {
            if (mIOView.datagridInputOutput.SelectedItem != null && !mIsTabClicked)
            {
                if (manualIOModel != null)
                {
                    string key = manualIOModel.IOModel.Key;

                    mIOView.datagridInputOutput.SelectedIndex = selectedIndex;
                    mIOView.datagridInputOutput.ScrollIntoView(manualIOModel);

                    showIOParameterInfo(mParameterModelListToRead[key], manualIOModel.PinName);
                }
            }
            else
            {
                if (manualIOModel != null)
                {
                    mIOView.datagridInputOutput.SelectedIndex = 0;
                    mIsFirstTimeManual = false;
                    mIsTabClicked = false;
                }
                else
                {
                    checkComboBoxOpened();
                }
            }
        }

        private void executeRuleForIOGrid()
        {
            if (mConnectedDeviceInfo.Name0.ToUpper() == "ERC21X")
            {
                executeERCWSVisibility();
            }

            updateEKFVariantsVisibility();
        }

        /// <summary>
        /// headerIO is left as passed in, empty from its caller, when no tree item is selected; the
        /// selected item is cast to TreeViewItem.
        /// </summary>
        private void checkTreeViewManualIo(ref string headerIO)
        {
            if (mIOView != null && mIOView.treeViewManualIO.SelectedItem != null)
            {
                TreeViewItem treeViewItem = (TreeViewItem)mIOView.treeViewManualIO.SelectedItem;
                headerIO = treeViewItem.Header.ToString();
            }
        }

        private void updateInputOutputRowForServiceMode(string headerIO, Dictionary<string, string> groupNamesOfFoundParameters)
        {

            // Runs only while the localized "InputOutput" view is showing. With no tree selection
            // or "All" selected, every expander is shown, and the selection is captured first so
            // it can be restored after the layout pass.
            if (mHeaderTextST == mResourceMgr.GetString("InputOutput", mCultureKey)
                && (mIOView.treeViewManualIO.SelectedItem == null || headerIO == mResourceMgr.GetString("All", mCultureKey)))
            {
                InputOutputModel manualIOModel = mIOView.datagridInputOutput.SelectedItem as InputOutputModel;
                int selectedIndex = mIOView.datagridInputOutput.SelectedIndex;
                showAllManualIOExpanders();
                mIOView.datagridInputOutput.UpdateLayout();
                checkComboBoxOpened();
                checkDataGridInputOutput(manualIOModel, selectedIndex);
            }
            else if (mHeaderTextST == mResourceMgr.GetString("InputOutput", mCultureKey))
            {

                // Maps the four IO category headers to their key lists; any other header is
                // treated as a group name.
                var IOExpandersDic = new Dictionary<string, List<string>>();
                IOExpandersDic.Add("AIAnalogInput", mAnalogInputIDList);
                IOExpandersDic.Add("AOAnalogOutput", mAnalogOutputIDList);
                IOExpandersDic.Add("DIDigitalInput", mDigitalInputIDList);
                IOExpandersDic.Add("DODigitalOutput", mDigitalOutputIDList);

                if (IOExpandersDic.TryGetValue(headerIO, out List<string> IOIDList))
                {
                    groupNamesOfFoundParameters[headerIO] = headerIO;

                    if (IOIDList.Count > 0)
                    {
                        // The first ID in the category is shown, and it must exist in
                        // mParameterModelListToRead.
                        string key = IOIDList[0];
                        manualIOHideAllExpandersExcept(groupNamesOfFoundParameters);
                        expandExpandersManualIO(groupNamesOfFoundParameters);
                        showParameterInfo(mParameterModelListToRead[key], null);
                    }
                }
                else
                {
                    // Add is safe here because the caller passes a new, empty dictionary.
                    groupNamesOfFoundParameters.Add(headerIO, headerIO);
                    manualIOHideAllExpandersExcept(groupNamesOfFoundParameters);
                    expandExpandersManualIO(groupNamesOfFoundParameters);


                }
                mIOView.datagridInputOutput.UpdateLayout();
                checkComboBoxOpened();
            }
        }

        /// <summary>
        /// In Service mode it refreshes status and IO rules, then only when a device key exists and
        /// its read/write engine runs does it post "time | elapsed | special count | normal count |
        /// updates" and update the IO rows.
        /// </summary>
        private void updateIOForServiceMode(string elapsedTime, int specialListCount, int normalListCount, int updateCount)
        {
            if (mMode == FunctionMode.Service)
            {
                updateStatusInfo();
                executeRuleForIOGrid();
                if (!string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey) && mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
                {
                    mStatusView.UpdateStatus(string.Concat(DateTime.Now.ToLongTimeString(), " | ", elapsedTime, " | ", specialListCount.ToString(), " | ", normalListCount.ToString(), " | ", updateCount.ToString()));

                    string headerIO = string.Empty;
                    checkTreeViewManualIo(ref headerIO);
                    var groupNamesOfFoundParameters = new Dictionary<string, string>();
                    updateInputOutputRowForServiceMode(headerIO, groupNamesOfFoundParameters);
                }
            }
        }

        /// <summary>
        /// The progress display is shown only on the first pass through the IO view, because
        /// mIsFirstTimeManual is cleared right after; an empty tree is rebuilt on any pass.
        /// </summary>
        private void checkProgress()
        {
            if (mIsFirstTimeManual && mHeaderTextST == mResourceMgr.GetString("InputOutput", mCultureKey))
            {
                showProgress();
                mIsFirstTimeManual = false;
            }

            if (treeViewParameters.Items.Count == 0)
            {
                getTreeViewItems();
            }
        }

        /// <summary>
        /// Only for AK-CC55 and AK-CC25, and only when the parameter has an EnumVisibility
        /// expression and there are write parameters to evaluate against. A status of 1 with at
        /// least one expression applies them.
        /// </summary>
        private void getEnumVisibilityExpressionForAKCC(string key, IParameter iParameter)
        {
            if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
            {
                string enumVisibilityColumnValue;
                iParameter.GetColumnValue("EnumVisibility", out enumVisibilityColumnValue);
                if (!string.IsNullOrEmpty(enumVisibilityColumnValue) && mWriteParameterCollection.Count > 0)
                {
                    int IOValueStatus;
                    List<string> enumVisibilityExpressions;
                    IOValueStatus = mController.EnumVisibilityEval(mConnectedDeviceInfo.DeviceKey, key, iParameter.Value, enumVisibilityColumnValue, mWriteParameterCollection, out enumVisibilityExpressions);

                    if (IOValueStatus == 1 && enumVisibilityExpressions.Count > 0)
                    {
                        GetEnumVisibilityExpressions(key, enumVisibilityExpressions);
                    }
                }
            }
        }

        /// <summary>
        /// Shortens group names for the listed families so they match the form used for expander
        /// names; "EKC22x" is compared with its exact case, unlike the upper-cased names.
        /// </summary>
        private void getGroupNameForAKCCAndEKF(ref string parameterGroupName)
        {
            if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55"
                         || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25"
                         || mConnectedDeviceInfo.Name0.ToUpper() == "EKF"
                         || mConnectedDeviceInfo.Name0.ToUpper() == "EIM"
                         || mConnectedDeviceInfo.Name0.ToUpper() == "EKE-100"
                         || mConnectedDeviceInfo.Name0.ToUpper() == "EKE-110"
                         || mConnectedDeviceInfo.Name0.ToUpper() == "EKE1X" || mConnectedDeviceInfo.Name0 == "EKC22x")
            {
                parameterGroupName = getGroupName(parameterGroupName);
            }
        }

        /// <summary>
        /// Clears the last-selected marker only when it equals this key exactly.
        /// </summary>
        private void setEmptyForLastSelectedParameterKey(string key)
        {
            if (key.Equals(LastSelectedParameterKey))
            {
                LastSelectedParameterKey = string.Empty;
            }
        }

        /// <summary>
        /// Adds to the ref dictionary each model whose displayed text differs from its parameter's
        /// current value, skipping the last-selected key and keys with no parameter. Entries are
        /// reached by position through ElementAt over the model dictionary. ContainsKey guards
        /// avoid duplicate-key exceptions when an entry is already present.
        /// </summary>
        private void returnTheDifferenceCollectionInParameterCollectionAndParameterModelCollection(ref Dictionary<string, ParameterModel> mDiffParameterModelListToRead)
        {
            ParameterModel parameterModel;
            IParameter iParameter;
            for (int i = 0; i < mParameterModelListToRead.Count; i++)
            {
                string key = mParameterModelListToRead.Keys.ElementAt(i).Trim();

                mParameterCollection.TryGetValue(key, out iParameter);
                parameterModel = mParameterModelListToRead[key];

                // EKE1x variants 
                if ((getName0() == "EKE-100" || getName0() == "EKE-110") && key == "Par_SW_ver"
                    && !mDiffParameterModelListToRead.ContainsKey("Par_SW_ver"))
                {
                    mDiffParameterModelListToRead.Add(key, parameterModel);
                }

                if (key != LastSelectedParameterKey && iParameter != null && !checkIParameterValueIsEqualToParameterModelValue(iParameter, parameterModel))
                {
                    if(!mDiffParameterModelListToRead.ContainsKey(key))
                    {
                        mDiffParameterModelListToRead.Add(key, parameterModel);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a row still shows the parameter's value by comparing display strings.
        /// Both sides are normalised first, so a pure formatting difference does not trigger a
        /// refresh.
        /// </summary>
        private bool checkIParameterValueIsEqualToParameterModelValue(IParameter iParameter, ParameterModel parameterModel)
        {
            string ValueToCheck;
            bool result = false;
           
            ValueToCheck = iParameter.Value.ToString();
            var ValueToCompare = parameterModel.Value;

            // Float and double values are compared in "F" format: 3.14159 against a model "3.1"
            // compares "3.14" with "3.10" in a two-digit culture and is reported unequal.
            // Placeholder texts "***" and "-" and empty models skip this and compare raw strings.
            if ((iParameter.DataType.ToUpper() == "FLOAT" || iParameter.DataType.ToUpper() == "DOUBLE")
                    && (parameterModel.Value != "***" && parameterModel.Value != "-") && !String.IsNullOrEmpty(parameterModel.Value))
            {
                try
                {
                    ValueToCheck = ((decimal)iParameter.Value).ToString("F");
                    ValueToCompare = (Convert.ToDecimal(ValueToCompare)).ToString("F");
                }
                catch (Exception)
                {
                    // A failed decimal conversion, for example NaN or an unparsable model text, is
                    // logged and the comparison falls back to the strings captured before the try.
                    mLogFile.LogData(Constants.LOGFILE_PATH, parameterModel.ParameterName +": "+iParameter.Value.ToString());
                }
            }

            getDeviceInfoBasedOnMode(
               mMode,
               out string deviceName,
               out string deviceSWVer,
               out string deviceApp,
               out string deviceKey);

            // For ENUM and BIT the text to check is replaced by the resolved name, using the
            // model's EnumText as the enum id, so the numeric formatting above matters only for
            // other types.
            if (iParameter.DataType.ToUpper() == "Enum".ToUpper())
            {
                mController.GetEnumName(deviceKey, parameterModel.EnumText, (int)iParameter.Value, out ValueToCheck);
            }
            else if (iParameter.DataType.ToUpper() == "BIT")
            {
                mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out ValueToCheck);
            }
        
            // Rows showing or reading the EKE 32767 value count as equal, so they are never queued
            // for refresh.
            if ((deviceName == "EKE-100" || deviceName == "EKE-110") && (Regex.Replace(parameterModel.Value, @"[.|,]", "", RegexOptions.None, System.TimeSpan.FromMilliseconds(200)) == "32767" || Regex.Replace(ValueToCheck, @"[.|,]", "", RegexOptions.None, System.TimeSpan.FromMilliseconds(200)) == "32767"))
            {
                return true;
            }

            if (ValueToCompare == ValueToCheck)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Handles one completed read cycle. It flags an automation parse for listed families while
        /// no chart is open, refreshes changed rows and posts status text. It then hides the
        /// progress text and clears the flag again at the end.
        /// </summary>
        private async void updateReadCycleUI(string elapsedTime)
        {
            bool exists = Constants.CROControllerFamilies.Any(x => x.Equals(getName0(), StringComparison.OrdinalIgnoreCase));
            if (exists && !mIsChartOpen)
            {
                mIsAutomationParse = true;
                // The flag is passed by ref, so the controller can change it before
                // checkComboBoxOpened reads it.
                mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
            }

            int updateCount = 0;
            string key = "";
            ParameterModel parameterModel = null;
            IParameter iParameter = null;
            string parameterGroupName;
            // Expanded group names are held as one string in which each name is followed by '#',
            // which the IndexOf test below relies on.
            string expandedGroupNames = getAllExpandedExpanderGroupName();
            float value = 0.0f;

            checkProgress();

            returnTheDifferenceCollectionInParameterCollectionAndParameterModelCollection(ref mDiffParameterModelListToRead);

            for (int i = 0; i < mDiffParameterModelListToRead.Count; i++)
            {
                key = mDiffParameterModelListToRead.Keys.ElementAt(i).Trim();
                if (!mParameterCollection.ContainsKey(key))
                {
                    continue;
                }
                iParameter = mParameterCollection[key];

                iParameter.GetColumnValue(mGroupColumnName, out parameterGroupName);
                getGroupNameForAKCCAndEKF(ref parameterGroupName);

                // A key can be in the diff set but missing from the model list, so it is skipped
                // rather than indexed.
                if (!mParameterModelListToRead.ContainsKey(key))
                    continue;
                parameterModel = mParameterModelListToRead[key];

                // Service mode rows are refreshed when their group is expanded, the key has
                // dependants or the family is PNU-supported; every row is refreshed while compare
                // settings is not clicked.
                if (mMode == FunctionMode.Service && ((expandedGroupNames.IndexOf(parameterGroupName + "#") != -1 || mDependantParameterCollection.ContainsKey(key) || Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                    || !mISCompareSettingClicked))
                {
                    var keyList = new List<string>();
                    checkDuplicateKey(ref keyList, key);
                    // Rows are not refreshed while their key is the last-selected one or while the
                    // quick wizard, an IO combo box or the main switch popup is open.
                    if (!LastSelectedParameterKey.Contains(keyList[0]) && !mQuickWizardOpen && !IsIOComboBoxOpened() & !mIsMainSwitchPopupOpened)
                    {
                        setEmptyForLastSelectedParameterKey(key);
                        // Each dispatcher call is awaited because the lambda captures key,
                        // iParameter and parameterModel, which are declared outside the loop;
                        // awaiting keeps the next iteration from reassigning them before the row
                        // renders.
                        await Application.Current.Dispatcher
                            .BeginInvoke(
                                DispatcherPriority.Background,
                                new Action(() => updateRowUI(
                                                    key,
                                                    iParameter.Value,
                                                    iParameter,
                                                    parameterModel,
                                                    mConnectedDeviceInfo.DeviceKey))
                            );
                        updateCount++;

                        getEnumVisibilityExpressionForAKCC(key, iParameter);
                    }
                    // Codes 4 and 5 are refreshed even when the guards above skip the row, so such
                    // a row can render twice in one pass and count twice.
                    if (iParameter.ReadOnly == 4 || iParameter.ReadOnly == 5)
                    {
                        await Application.Current.Dispatcher
                           .BeginInvoke(
                               DispatcherPriority.Background,
                               new Action(
                                   () => updateRowUI(
                                           key,
                                           iParameter.Value,
                                           iParameter,
                                           parameterModel,
                                           mConnectedDeviceInfo.DeviceKey))
                            );
                        updateCount++;
                    }
                }

                updateRowUIForOnlineMode(key, iParameter, parameterModel, ref value, ref updateCount);

                parameterGroupName = null;
            }

            // Clearing the diff set and marking the read status updated completes the cycle; the
            // next pass builds the set again from scratch.
            mDiffParameterModelListToRead.Clear();
            mController.setUpdatedReadValueStatus(mConnectedDeviceInfo.DeviceKey, true);

            datagridParameters.UpdateLayout();

            int normalListCount = mController.GetNormalPolligParameterListCount(mConnectedDeviceInfo.DeviceKey);
            int specialListCount = mController.GetSpecialPollingParameterListCount(mConnectedDeviceInfo.DeviceKey);

            updateIOForServiceMode(elapsedTime, specialListCount, normalListCount, updateCount);

            // Offline and Online status lines omit the special polling count that Service mode
            // shows.
            if (mMode == FunctionMode.Offline || mMode == FunctionMode.Online)
            {
                clearReadData();
                mStatusView.UpdateStatus(string.Concat(DateTime.Now.ToLongTimeString(), " | ", elapsedTime, " | ", normalListCount.ToString(), " | ", updateCount.ToString()));
            }

            // At most one of these two hide calls runs, since they split on PNU support; the PNU
            // one waits until more than one all-rules evaluation has happened.
            if (mMode == FunctionMode.Service && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0) && mCountForEvalAllRule > 1 && !mISCompareSettingClicked)
            {
                await Application.Current.Dispatcher
                    .BeginInvoke(
                        DispatcherPriority.Background,
                        new Action(() => mHomePage.hideProgressText()));
            }
            if (!Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0) && !mISCompareSettingClicked && !mNotification.IsKoolKeyAutoUpdateTriggered)
            {
                Application.Current.Dispatcher
                     .BeginInvoke(
                         DispatcherPriority.Background,
                         new Action(() => mHomePage.hideProgressText()));
            }

            handleApplicationModeManual();

            if (exists && !mIsChartOpen)
            {
                mIsAutomationParse = false;
                mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
            }
        }

        /// <summary>
        /// When isAKCC_EKF_OnlineOROffline holds, it looks up the application mode key from Name3
        /// and shows the application value read from the controller.
        /// </summary>
        public void handleApplicationModeManual()
        {
            if (isAKCC_EKF_OnlineOROffline())
            {
                mApplicationUniqueID = string.Empty;
                GetApplicationModeKey(mConnectedDeviceInfo.Name3, out mApplicationUniqueID);
                txtApplicationManual.Visibility = System.Windows.Visibility.Visible;
                txtApplicationManual.Text = readAKCCApplicationValue();
            }
        }

        /// <summary>
        /// Turns the controller's parameters into a new project file, with the heartbeat stopped
        /// from the start until startHeartBeat near the end.
        /// </summary>
        private void showImportCompletedMessage()
        {
            mHomePage.UpdateMenuStateFor("Processing");
            stopHeartBeat();
            if (!string.IsNullOrEmpty(mConnectedDeviceInfo.Name0))
            {
                NewFileName messageBox = new NewFileName(mController, mConnectedDeviceInfo);
                // The dialog is modal, so execution waits here until the user names the project or
                // closes it.
                messageBox.ShowDialog();
                if (!string.IsNullOrEmpty(messageBox.mProjectName))
                {
                    // Both updates are queued at Background priority rather than run at once.
                    Application.Current.Dispatcher
                    .BeginInvoke(
                        DispatcherPriority.Background,
                        new Action(() => mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey))));
                    Application.Current.Dispatcher
                        .BeginInvoke(
                            DispatcherPriority.Background,
                            new Action(() => mHomePage.UpdateMenuStateFor("Processing")));
                }

                // The file is created whether or not a project name was entered; only a return of
                // 1 opens it.
                int ret = CreateNewFileFromController(mConnectedDeviceInfo, ref mParameterCollection, messageBox.mProjectName);

                if (ret == 1)
                {
                    openProject(messageBox.mProjectName);
                    Dictionary<string, IParameter> dict = new Dictionary<string, IParameter>();
                    if (!string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                    {
                        mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref dict);
                    }
                }
                mStatusView.DisbleConnectedController();
            }
            if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0 == "AK-CC25")
            {
                txtApplicationManual.Text = readAKCCApplicationValue();
            }
            // Listed families get their dynamic min/max dependencies rebuilt from the current
            // parameter collection.
            if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55"
                        || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25"
                        || Constants.CROControllerFamilies.Contains(mConnectedDeviceInfo.Name0, StringComparer.OrdinalIgnoreCase)
                        || (mConnectedDeviceInfo.Name0 == "EKC22x") || (mConnectedDeviceInfo.Name0 == "EKE-100")
                || (getName0() == "EKE1X"))
            {
                getDynamicMinMaxDependency(mParameterCollection);
            }

            startHeartBeat();
            mHomePage.hideProgressText();
        }
    }
}
