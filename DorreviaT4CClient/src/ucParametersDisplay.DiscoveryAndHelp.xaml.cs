/*
 * Handles discovery and progress callbacks by copying the first discovered device's details into
 * mConnectedDeviceInfo and queuing UI updates through the dispatcher according to the current
 * FunctionMode. It also fills the help panels from the first parameter or active-alarm row,
 * registers reads and runs rules for the parameters that drive group and application visibility,
 * opens manuals or store pages by controller family, toggles the information panels, and stops the
 * read/write engine when the view is left. Most methods share the fields mMode,
 * mConnectedDeviceInfo, mProjectInfo, mParameterCollection and mParameterModelListToRead. Mode and
 * device information therefore have to be set before the help, rule and stop methods are called.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Binding = System.Windows.Data.Binding;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using DataGrid = System.Windows.Controls.DataGrid;
namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParametersDisplay.xaml
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus
    {

        /// <summary>
        /// UI changes here are queued with Application.Current.Dispatcher.BeginInvoke, while the
        /// device record is written directly, so the method does not depend on the thread it is
        /// called on. Status 1 means a device was found. Only element 0 of each array is read, so
        /// on success every array must hold at least one entry. Offline, online and service-test
        /// modes take the same steps for start and success; only the follow-up state update
        /// differs.
        /// </summary>
        public void UpdateDiscoveryStatus(int EngineStatus, int Status, string Message, string[] Name0, string[] Name1, string[] Name2, string[] Name3, string[] Name4, string[] Name5, string[] CommName, string[] ProtocolName, string[] PortNumber, string[] DeviceKey)
        {
            //need to update device info to Header display
            if (mMode == FunctionMode.OFFLINE_MODE)
            {
                Console.WriteLine(DateTime.Now.ToLongTimeString() + "-offline discovery engine started-UcParameterDisplay.xaml.cs-#perf");

                // Showing progress is queued at Normal priority and hideNoData at Background.
                // Normal runs before Background, so the connecting indicator appears before the
                // no-data panel is hidden.
                if (EngineStatus == (int)Errors.DISCOVERY_STARTED)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => mStatusView.StartProgress(mResourceMgr.GetString("Connecting", mCultureKey))));
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => hideNoData()));
                }
                else if (EngineStatus == (int)Errors.DISCOVERY_STOPPED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-offline discovery engine stopped-UcParameterDisplay.xaml.cs-#perf");

                    // In offline mode any status other than 1 does nothing, so the previous
                    // connected-device values stay in place.
                    if (Status == 1)
                    {
                        //Update connected device info
                        mConnectedDeviceInfo.CommPort = PortNumber[0].ToString();
                        mConnectedDeviceInfo.Name0 = Name0[0];
                        mConnectedDeviceInfo.Name1 = Name1[0];
                        mConnectedDeviceInfo.Name2 = Name2[0];
                        mConnectedDeviceInfo.Name3 = Name3[0];
                        mConnectedDeviceInfo.Name4 = Name4[0];
                        mConnectedDeviceInfo.Name5 = Name5[0];
                        mConnectedDeviceInfo.CommName = CommName[0];
                        mConnectedDeviceInfo.ProtocolName = ProtocolName[0].ToString();
                        mConnectedDeviceInfo.DeviceKey = DeviceKey[0].ToString();

                        // showParametersUI is queued, but updateOfflineState is called directly.
                        // That means the state update normally runs before the queued UI work, and
                        // by then all the fields above are already written.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => showParametersUI(isAlreadyDeviceConnected: false)));
                        updateOfflineState();
                    }
                }
            }
            else if (mMode == FunctionMode.ONLINE_MODE || mMode == FunctionMode.ST_MODE)
            {
                if (EngineStatus == (int)Errors.DISCOVERY_STARTED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-online/service discovery engine started-UcParameterDisplay.xaml.cs-#perf");
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => mStatusView.StartProgress(mResourceMgr.GetString("Connecting", mCultureKey))));
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => hideNoData()));
                }
                else if (EngineStatus == (int)Errors.DISCOVERY_STOPPED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-online/service discovery engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    // On success the record is filled in the same way as in offline mode; the mode
                    // then picks which state update follows.
                    if (Status == 1)
                    {
                        //Update connected device info
                        mConnectedDeviceInfo.CommPort = PortNumber[0].ToString();
                        mConnectedDeviceInfo.Name0 = Name0[0];
                        mConnectedDeviceInfo.Name1 = Name1[0];
                        mConnectedDeviceInfo.Name2 = Name2[0];
                        mConnectedDeviceInfo.Name3 = Name3[0];
                        mConnectedDeviceInfo.Name4 = Name4[0];
                        mConnectedDeviceInfo.Name5 = Name5[0];
                        mConnectedDeviceInfo.CommName = CommName[0];
                        mConnectedDeviceInfo.ProtocolName = ProtocolName[0].ToString();
                        mConnectedDeviceInfo.DeviceKey = DeviceKey[0].ToString();

                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => showParametersUI(isAlreadyDeviceConnected: false)));

                        // Only one of these two branches can match, because this block is entered
                        // only in ONLINE_MODE or ST_MODE.
                        if (mMode == FunctionMode.ONLINE_MODE)
                        {
                            updateOnlineState();
                        }
                        if (mMode == FunctionMode.ST_MODE)
                        {
                            updateSTState();
                        }
                    }
                    else
                    {
                        // When discovery stops without a device, no record fields change; only the
                        // home page menu is switched to its not-connected state for the current
                        // mode.
                        if (mMode == FunctionMode.ONLINE_MODE)
                        {
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("OnlineDeviceNotConnected")));

                        }
                        if (mMode == FunctionMode.ST_MODE)
                        {
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("STDeviceNotConnected")));

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the help panel from the first row currently shown in datagridParameters, which may
        /// differ from the first entry in mParameterCollection. The panel is also expanded. Nothing
        /// happens when the collection is empty, and when the grid has no rows only the panel and
        /// arrow are updated.
        /// </summary>
        private void showFirstParameterHelp()
        {
            if (mParameterCollection.Count > 0)
            {
                dockpanelInfo.Visibility = Visibility.Visible;
                // This arrow image is the one btnExpandParamHelp_Click uses for the expanded
                // state, so the two stay consistent.
                imgCollapseParamHelp.Source = new BitmapImage(new Uri("/Views/Images/arrow.png", UriKind.Relative));
                if (datagridParameters.Items.Count > 0)
                {
                    // The grid's ParameterModel.Key is trimmed before lookup, because the
                    // collection keys are matched exactly.
                    var key = ((ParameterModel)datagridParameters.Items.GetItemAt(0)).Key.Trim();
                    IParameter param;
                    param = mParameterCollection[key];
                    if (param != null)
                    {
                        string name;
                        param.GetColumnValue(mParameterNameColumnName, out name);

                        string help;
                        param.GetColumnValue(mHelpColumnName, out help);

                        string menucode;
                        param.GetColumnValue("MenuCode", out menucode);

                        string min;
                        param.GetColumnValue("Min", out min);

                        string max;
                        param.GetColumnValue("Max", out max);

                        string def;
                        param.GetColumnValue("DefaultValue", out def);

                        // A null model sends showParameterInfo to its info branch. The strings are
                        // positional: index 0 is name, 1 is menu code, 2 to 4 are min, max and
                        // default, and 5 is help. Only indices 0, 1 and 5 are displayed, so this
                        // order must be kept.
                        showParameterInfo(null, name, menucode, min, max, def, help);
                    }
                }
            }
        }

        private void showFirstActiveAlarmHelp()
        {
            // The whole method, including the group reads below, runs only when there is at least
            // one active alarm and the connected family is not the excluded one.
            if (mAlarmList.Count > 0 && mConnectedDeviceInfo.Name0.ToUpper() != "ERC11X")
            {
                // The key comes from the first row of the active-alarm grid. Help is shown only
                // when that key exists both in mParameterCollection and in
                // mParameterModelListToRead.
                var key = ((StatusModel)dataGridActiveAlarm.Items.GetItemAt(0)).VarName.Trim();
                if (!string.IsNullOrEmpty(key) && mParameterCollection.ContainsKey(key))
                {
                    IParameter param = mParameterCollection[key];
                    if (param != null && mParameterModelListToRead.ContainsKey(key))
                    {
                        showActiveAlarmInfo(mParameterModelListToRead[key.Trim()], null);
                    }
                }

                // The first family is compared exactly and the second after ToUpper, so the first
                // only matches in the exact case written.
                if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
                {
                    //Read the application value, adding it like propritary parameter.
                    txtApplicationManual.Text = readAKCCApplicationValue();
                    //Read the common parameters in all Dialog pages specific to controller type   
                    List<string> paramList;
                    // Every group-visibility parameter is registered for reading and its rule is
                    // evaluated with its current value. The mIsFirstTimeParameter flag limits this
                    // to the first call.
                    getGroupVisibilityParameters(out paramList);
                    if (paramList.Count > 0 && mIsFirstTimeParameter)
                    {
                        foreach (string paramKey in paramList)
                        {
                            mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, paramKey);
                            IParameter param;
                            mParameterCollection.TryGetValue(paramKey, out param);
                            if (param != null)
                            {
                                executeRule(paramKey, param.Value.ToString(), param);
                            }
                        }
                        // Clearing the flag stops later alarm refreshes from registering the same
                        // read parameters again.
                        mIsFirstTimeParameter = false;
                    }

                }
                else if (mConnectedDeviceInfo.Name0.ToUpper() == "EKE1X" && mIsFirstTimeParameter)
                {
                    // This family reads only the parameters under the expanded group rather than
                    // the full visibility list, and it is guarded by the same one-time flag.
                    readFirstExpandedGroup();
                    mIsFirstTimeParameter = false;

                }
            }

        }

        /// <summary>
        /// Registers reads and evaluates rules for the parameters of the currently expanded
        /// expander group.
        /// </summary>
        private void readFirstExpandedGroup()
        {
            string expName = getAllExpandedExpanderGroupName();
            // Only the text before the first '#' is used as the group name. For example,
            // "Alarms#2" becomes "Alarms".
            if (expName.Contains('#'))
            {
                expName = expName.Split('#')[0];
            }
            var lstKeys = getParameterKeysUnder(expName);
            for (int i = 0; i < lstKeys.Count; i++)
            {

                // A read is registered for every listed key. The rule, however, runs only for
                // non-empty keys that are found in mParameterCollection.
                mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, lstKeys[i].ToString());

                string key = lstKeys[i].ToString();

                if (!string.IsNullOrEmpty(key))
                {
                    IParameter param;
                    mParameterCollection.TryGetValue(key, out param);
                    if (param != null)
                    {
                        executeRule(key, param.Value.ToString(), param);
                    }
                }
            }



        }

        /// <summary>
        /// Values outside 0 to 100 are dropped without any UI update; for example, 120 or -1
        /// returns immediately. The bar update is queued on this control's dispatcher at Background
        /// priority and is skipped if the home page has no progress bar.
        /// </summary>
        public void UpdateProgress(int TotalWork, int Progress, string Message, string Operation)
        {
            if (Progress > 100 || Progress < 0)
                return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (mmHomePage.mProgressBar != null)
                {
                    mmHomePage.mProgressBar.SetProgress(Progress);
                }
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Runs only in offline mode. For the listed families, TriggedByCode is cleared before the
        /// auto-connect engine starts. This control is passed to the engine, and it implements the
        /// discovery and port-detect status interfaces.
        /// </summary>
        private void datagridParameters_Loaded(object sender, RoutedEventArgs e)
        {
            if (mMode == FunctionMode.OFFLINE_MODE)
            {
                if (mProjectInfo.Name0.ToUpper() == "EKE1X" ||
                    mProjectInfo.Name0.ToUpper() == "EKF" ||
                    mProjectInfo.Name0.ToUpper() == "AK-CC55" ||
                    mProjectInfo.Name0.ToUpper() == "ERC21X" ||
                     mProjectInfo.Name0.ToUpper() == "AK-CC25")
                {
                    TriggedByCode = false;
                }
                this.mController.StartAutoConnectEngine(this);
                Console.WriteLine(DateTime.Now.ToLongTimeString() + "-end of datagridParameters_Loaded-UcParameterDisplay.xaml.cs-#perf");
            }
        }

        /// <summary>
        /// Builds the application prefix used to pick a model-code column. For example, a value of
        /// 3 gives "App3", which executeERCWSVisibility turns into "App3ModelCodeValue". If the
        /// parameter is missing, the result is empty.
        /// </summary>
        private string getApplicationValue()
        {
            string application = string.Empty;
            string appkey = "Predefined applications";
            IParameter provParam;
            mParameterCollection.TryGetValue(appkey, out provParam);
            if (provParam != null)
            {
                application = "App" + provParam.Value.ToString();
            }
            return application;
        }

        /// <summary>
        /// Only the first entry's table is checked, so all parameters are treated as sharing the
        /// same DataTable columns. An empty collection returns false.
        /// </summary>
        private bool checkAppRelationColumnAvailableInDatabase()
        {

            bool status = false;
            if (mParameterCollection.Count > 0)
            {
                string strKey = mParameterCollection.Keys.ElementAt(0);
                IParameter param;
                mParameterCollection.TryGetValue(strKey, out param);
                if (param.ParameterDataRow.Table.Columns.Contains("IsAppRelation"))
                {
                    status = true;
                }
            }

            return status;
        }

        private void executeERCWSVisibility()
        {
            string paramKey = string.Empty;
            string modelValue = string.Empty;
            string application = getApplicationValue();
            ParameterModel paramModel = null;
            // Application filtering runs only when the search button is in its "search" state,
            // favourites are not selected, the tree node is not "Selected logs", the family
            // matches and the IsAppRelation column exists.
            if (btnSearchParameters.Tag.ToString() == "search" && !mIsFavouriteSelected &&
                mTreeNode != "Selected logs" &&
                getName0() == "ERC21X" &&
                checkAppRelationColumnAvailableInDatabase())
            {
                // The flag column is compared as text after ToUpper, so "True", "TRUE" and "true"
                // all count as related.
                var visibleParamList = mParameterCollection.Values.Where(x => x.ParameterDataRow["IsAppRelation"].ToString().ToUpper() == "TRUE");
                if (visibleParamList != null)
                {
                    foreach (IParameter param in visibleParamList)
                    {
                        param.GetColumnValue(mKeyColumnName, out paramKey);
                        // The column name depends on the selected application. For example, the
                        // prefix "App2" reads column "App2ModelCodeValue".
                        param.GetColumnValue(application + "ModelCodeValue", out modelValue);
                        // Parameters without a display model in mParameterModelListToRead are
                        // skipped and keep their current visibility.
                        if (mParameterModelListToRead.Keys.Contains(paramKey))
                        {
                            paramModel = mParameterModelListToRead[paramKey];
                            bool visible = isAppParametersVisible(modelValue);

                            if (visible)
                            {
                                // IsHiddenByFilter is set along with Visibility, so other
                                // filtering code can tell that this row was hidden by the
                                // application filter.
                                paramModel.IsHiddenByFilter = false;
                                paramModel.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                paramModel.IsHiddenByFilter = true;
                                paramModel.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates the rules that control parameter visibility. Family-specific variant
        /// parameters are written and evaluated first, then every parameter in the controller's
        /// visibility list is evaluated. Any exception is written to the console and stops the
        /// remaining work in the method.
        /// </summary>
        private void executeRuleForAllParameters()
        {
            try
            {
                // On the first load in service-test mode for a supported family,
                // mFirstTimeRuleReading stays true until the rule loop below finishes.
                if (mMode == FunctionMode.ST_MODE && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0) && mIsFirstTimeLoad)
                {
                    mIsFirstTimeLoad = false;
                    mFirstTimeRuleReading = true;
                }
                if (mMode == FunctionMode.ST_MODE && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                {
                    // Counts evaluations in this mode. The count decides further down whether the
                    // controller's modification status is cleared.
                    mCountForEvalAllRule++;
                }
                showProgress();
                string name0;
                string name1;
                string name2;
                string deviceKey;
                getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
                // Status 1 means the visibility dictionary was filled. Any other status skips the
                // rule loop and leaves the progress display shown.
                int status = mController.GetVisibilityParameterList(deviceKey, out Dictionary<string, IParameter> sub);

                // These family branches exclude each other. Each one sets up the variant before
                // the general loop, so rules that depend on the variant see the new value first.
                if (mProjectInfo.Name0.ToUpper() == "ERC21X" || mConnectedDeviceInfo.Name0.ToUpper() == "ERC21X")
                {
                    executeERCWSVisibility();
                }

                else if (mProjectInfo.Name0.ToUpper() == "EKE1X")
                {
                    // The variant is read as text and parsed with float.Parse under the current
                    // culture. The parsed value is stored on the parameter before its rule runs. A
                    // value that fails to parse goes to the catch block.
                    string pName = "Par_EKE_1V_Variant";
                    string value = readEKEVariantName();
                    IParameter param;
                    mParameterCollection.TryGetValue(pName, out param);
                    param.Value = float.Parse(value);
                    executeRule(pName, value, param);
                    // The main switch rule is evaluated again after the variant is set, using the
                    // switch's current value.
                    string pMainSwitch = "Par_main_switch";
                    mParameterCollection.TryGetValue(pMainSwitch, out param);
                    executeRule(pMainSwitch, param.Value.ToString(), param);

                }
                else if (mProjectInfo.Name0.ToUpper() == "EKF")
                {
                    string pName = "VARIANT";
                    string value = readEKFVariantName();
                    IParameter param;
                    mParameterCollection.TryGetValue(pName, out param);
                    param.Value = float.Parse(value);
                    executeRule(pName, value, param);

                }
                else if (mProjectInfo.Name0.ToUpper() == "EKE-100")
                {
                    string pName = "Params_Hardware_Variant";
                    string value = readEKE100VariantName();
                    IParameter param;
                    mParameterCollection.TryGetValue(pName, out param);
                    param.Value = float.Parse(value);
                    executeRule(pName, value, param);
                }
                else if (mProjectInfo.Name0.ToUpper() == "EKE-110")
                {
                    string pName = "Params_Hardware_Variant";
                    // This family uses a fixed variant of "1" instead of reading one from the
                    // device.
                    string value = "1";
                    IParameter param;
                    mParameterCollection.TryGetValue(pName, out param);
                    param.Value = float.Parse(value);
                    executeRule(pName, value, param);
                }
                if (status == 1)
                {
                    foreach (string key in sub.Keys)
                    {
                        IParameter param;
                        mParameterCollection.TryGetValue(key, out param);
                        // Thread.Sleep(0) gives up the rest of the time slice to other ready
                        // threads on each loop pass; it does not pause for any set time.
                        Thread.Sleep(0);
                        if (param != null)
                        {
                            executeRule(key, param.Value.ToString(), param);
                        }
                    }
                    hideProgress();
                    if (mMode == FunctionMode.ST_MODE && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                    {
                        mFirstTimeRuleReading = false;
                        // The controller's modification status is cleared only from the second
                        // evaluation onward. For example, after the first call the count is 1 and
                        // nothing is cleared; after the second call the count is 2 and it is
                        // cleared.
                        if (mCountForEvalAllRule > 1)
                        {
                            mController.setParameterCollectionModificationStatus(mConnectedDeviceInfo.DeviceKey, false);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Sends the trimmed description to the controller when a project path is present, then
        /// tints the text box when the text differs from mDescription.
        /// </summary>
        private void txtDescription_LostFocus(object sender, RoutedEventArgs e)
        {
            string description = txtDescription.Text.Trim();
            string Projectpath = mProjectInfo.DeviceKey;// Key stores the File path
            string get_extension = System.IO.Path.GetExtension(Projectpath);
            if (!string.IsNullOrEmpty(Projectpath))
            {
                mController.UpdateDescription(Projectpath, description);
            }

            // Files with a .CBK extension, compared without regard to case, never get the
            // changed-text tint. The colour is parsed from an ARGB hex string by BrushConverter.
            if (mDescription != description && get_extension.ToUpper() != ".CBK")
            {
                BrushConverter bc = new BrushConverter();
                txtDescription.Background = (Brush)bc.ConvertFrom("#FFFBD8CA");
            }
        }

        /// <summary>
        /// Picks a manual by the model code from getName1, where some codes share a document.
        /// Unknown codes return an empty string.
        /// </summary>
        private string GetHelpManualLinkForERC11X()
        {
            string controllerMenuCode = getName1();

            switch (controllerMenuCode)
            {
                case "ERC111A":
                    return "https://assets.vendor.example/documents/latest/459560/BC227086437558en-000902.pdf";
                case "ERC112C":
                case "ERC112D":
                    return "https://assets.vendor.example/documents/latest/459553/BC200686422115en-001202.pdf";
                case "ERC113C":
                case "ERC113D":
                    return "https://assets.vendor.example/documents/latest/55666/BC200786421426en-000501.pdf";
                case "ERC112D VSC":
                    return "https://assets.vendor.example/documents/latest/559563/BC286552322855en-000301.pdf";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Picks a manual by controller family. One family hands off to the model-level lookup
        /// above, and unknown families return an empty string.
        /// </summary>
        private string GetHelpManualBasedOnControllerFamily()
        {
            string controllerMenuCode = getName0();
            switch (controllerMenuCode)
            {
                case "EKE-110":
                    return "https://assets.vendor.example/documents/latest/527189/AN500837700728en-000201.pdf";
                case "EKE-100":
                    return "https://assets.vendor.example/documents/latest/511819/AN433741508202en-000305.pdf";
                case "EKF":
                    return "https://assets.vendor.example/documents/latest/549069/AN375548103097en-000209.pdf";
                case "ERC11X":
                    return GetHelpManualLinkForERC11X();
                case "ERC21X":
                    return "https://assets.vendor.example/documents/latest/526526/BC194286421698en-001101.pdf";
                case "EET":
                    return "https://assets.vendor.example/documents/latest/460024/BC320944106159en-000402.pdf";
                default:
                    return string.Empty;
            }

        }
        private void btnCollapseInfo_Click(object sender, RoutedEventArgs e)
        {
            // Hides the top information panel after logging the click.
            mLogFile.LogUsageData("Collapse File Info");
            dockpanelTopNew.Visibility = Visibility.Collapsed;
        }
        private void btnMoreInfo_Click(object sender, RoutedEventArgs e)
        {

            #region patch to open Store pages for CC while clicking the manual button
            // Three routes are possible: a local PDF for one family, a store page for four
            // families, or the online manual for every other family. The region markers are
            // preprocessor lines only and do not change the branching.
            string device = getName0();
            
                   if(device == "ETC1HX")
            {
                // The PDF path is built from the application base directory. If the file is
                // missing, nothing opens and no message is shown.
                string pdfFile = System.AppDomain.CurrentDomain.BaseDirectory + "ProductPDFS_en-US\\ETC1H.pdf" ;
                if (File.Exists(pdfFile))
                {
                    // UseShellExecute lets the operating system open the PDF with the viewer
                    // registered for that file type.
                    ProcessStartInfo processStartInfo = new ProcessStartInfo
                    {
                        FileName = pdfFile,
                        UseShellExecute = true,
                    };
                    Process.Start(processStartInfo);
                }
            }
            else if (device == "AK-CC25" || device == "AK-CC55" || device.ToUpper() == "EKC22x".ToUpper() || device == "EKE1X")
             {
                BtnOpenStore_Click();
            }
              else
            {

            #endregion
            GetHelpManual manual = new GetHelpManual();
            // An empty link from the family lookup is passed to GetHelpDocument unchanged.
            manual.GetHelpDocument(GetHelpManualBasedOnControllerFamily());
            }
        }

        private void BtnOpenStore_Click()
        {
            string partFull = getName3(); // e.g. "179R8004DMY"
            // Part numbers shorter than eight characters return without opening anything.
            if (string.IsNullOrEmpty(partFull) || partFull.Length < 8) return;

            string partNumber = partFull.Substring(0, 8).Trim(); // "179R8004"

            string cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // The store language comes from the current UI culture, mapped through GetLanguageId.
            string langId = GetLanguageId(cultureInfo);

            string url = "https://store.vendor.example/" + langId + "/p/" + partNumber;

            // UseShellExecute hands the address to the default browser instead of trying to run it
            // as a program.
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        /// <summary>
        /// Matching is by exact culture name. For example, "de-AT" is not listed and falls back to
        /// "en". One culture maps to a two-segment path.
        /// </summary>
        private string GetLanguageId(string culture)
        {
            switch (culture)
            {
                case "da-DK": return "dk";
                case "en-GB": return "en";
                case "en-US": return "en";
                case "de-DE": return "de";
                case "fr-FR": return "fr";
                case "it-IT": return "it";
                case "pt-BR": return "br/pt_BR";
                case "es-ES": return "es";
                case "zh-CHS": return "CN";
                default: return "en";
            }
        }

        private void btnExpandInfo_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Collapse\\Expand Readouts or File information");

            // The toggle acts only on Visible or Collapsed. A Hidden panel is left as it is.
            if (dockpanelTopNew.Visibility == Visibility.Visible)
            {
                dockpanelTopNew.Visibility = Visibility.Collapsed;
                imgCollapseinfo.Source = new BitmapImage(new Uri("/Views/Images/DownInfo.png", UriKind.Relative));
                // When the top panel collapses, the connected-controller panel stays visible with
                // its row height set to 0 if a device key is known. Product info is shown except
                // in service-test mode, and in online mode it is hidden when the project has no
                // Name1.
                if (mMode == FunctionMode.OFFLINE_MODE || mMode == FunctionMode.ONLINE_MODE || mMode == FunctionMode.ST_MODE)
                {
                    if (!string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                    {
                        dockpanelConnected.Visibility = Visibility.Visible;
                        grdRowConnectedController.Height = new GridLength(0);
                    }
                    else
                    {
                        dockpanelConnected.Visibility = Visibility.Collapsed;
                    }

                    if (mMode != FunctionMode.ST_MODE)
                    {
                        grdProductinfo.Visibility = Visibility.Visible;
                    }
                    if (mMode == FunctionMode.ONLINE_MODE && string.IsNullOrEmpty(mProjectInfo.Name1))
                    {
                        grdProductinfo.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else if (dockpanelTopNew.Visibility == Visibility.Collapsed)
            {
                dockpanelTopNew.Visibility = Visibility.Visible;
                imgCollapseinfo.Source = new BitmapImage(new Uri("/Views/Images/UpInfo.png", UriKind.Relative));
                if (mMode == FunctionMode.OFFLINE_MODE || mMode == FunctionMode.ONLINE_MODE || mMode == FunctionMode.ST_MODE)
                {

                    dockpanelConnected.Visibility = Visibility.Visible;
                    // Expanding gives the connected-controller row a fixed height of 165 and hides
                    // product info, which reverses the collapsed layout.
                    grdRowConnectedController.Height = new GridLength(165);
                    grdProductinfo.Visibility = Visibility.Collapsed;
                }
            }
        }
        private void btnExpandParamHelp_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the parameter help panel and swaps the arrow image. Only Visible and
            // Collapsed are handled.
            mLogFile.LogUsageData("Collapse\\Expand Readouts or File information");
            if (dockpanelInfo.Visibility == Visibility.Visible)
            {
                dockpanelInfo.Visibility = Visibility.Collapsed;
                imgCollapseParamHelp.Source = new BitmapImage(new Uri("/Views/Images/ArrowRedLeft.png", UriKind.Relative));
            }
            else if (dockpanelInfo.Visibility == Visibility.Collapsed)
            {
                dockpanelInfo.Visibility = Visibility.Visible;
                imgCollapseParamHelp.Source = new BitmapImage(new Uri("/Views/Images/arrow.png", UriKind.Relative));
            }
        }
        /// <summary>
        /// A non-null model takes precedence. Otherwise the info array must have at least six
        /// entries, because indices 0, 1 and 5 are read. The blanking branch runs only when info
        /// itself is null, as in showParameterInfo(null, null); calling it with no extra arguments
        /// passes an empty, non-null array.
        /// </summary>
        private void showParameterInfo(ParameterModel parameter, params string[] info)
        {
            if (parameter != null)
            {
                //info[0] = name, info[1] = menucode, info[5] = help
                lblparamnameinfo.Text = parameter.ParameterName;
                // The menu code is wrapped in two pairs of single quotes. For example, "A10" is
                // shown as ''A10''.
                lblmenucodeinfo.Content = "''" + parameter.MenuCode + "''";
                txtHelp.Text = parameter.Description;
            }
            else if (info != null)
            {
                lblparamnameinfo.Text = info[0];
                lblmenucodeinfo.Content = "''" + info[1] + "''";
                txtHelp.Text = info[5];
            }
            else //Make the text blank
            {
                lblparamnameinfo.Text = "";
                lblmenucodeinfo.Content = "";
                txtHelp.Text = "";
            }

            // For these two families, the application text is refreshed after every help update,
            // whichever branch ran above.
            if (mProjectInfo.Name0 == "AK-CC55" || mProjectInfo.Name0 == "AK-CC25")
            {
                txtApplicationManual.Text = readAKCCApplicationValue();
            }
        }

        /// <summary>
        /// Works like the model branch of showParameterInfo, but the menu code is passed in
        /// separately. A null model leaves the panel unchanged.
        /// </summary>
        private void showIOParameterInfo(ParameterModel parameter, string menuCode)
        {
            if (parameter != null)
            {
                lblparamnameinfo.Text = parameter.ParameterName;
                lblmenucodeinfo.Content = "''" + menuCode + "''";
                txtHelp.Text = parameter.Description;
            }
        }

        /// <summary>
        /// Active-alarm version of showParameterInfo with the same info indices. In its blank case
        /// it collapses the alarm help dock and clears the active-alarm count header instead of
        /// emptying the text fields.
        /// </summary>
        private void showActiveAlarmInfo(ParameterModel parameter, params string[] info)
        {
            if (parameter != null)
            {
                dockActiveAlarmHelp.Visibility = Visibility.Visible;
                //info[0] = name, info[1] = menucode, info[5] = help
                lblparamnameinfoActiveAlarm.Text = parameter.ParameterName;
                lblmenucodeinfoActiveAlarm.Text = "''" + parameter.MenuCode + "''";
                txtHelpActiveAlarm.Text = parameter.Description;
            }
            else if (info != null)
            {
                dockActiveAlarmHelp.Visibility = Visibility.Visible;
                lblparamnameinfoActiveAlarm.Text = info[0];
                lblmenucodeinfoActiveAlarm.Text = "''" + info[1] + "''";
                txtHelpActiveAlarm.Text = info[5];
            }
            else
            {
                dockActiveAlarmHelp.Visibility = Visibility.Collapsed;
                activeAlarmCountHeader.Header = string.Empty;
            }
        }
        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Info");
            string name1 = string.Empty;
            string deviceKey = string.Empty;
            string name2 = string.Empty;
            string name0 = string.Empty;
            // The third and fourth out arguments fill the same slots that
            // executeRuleForAllParameters names name2 and deviceKey.
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            // The product information dialog gets the mode-dependent device details, and
            // ShowDialog blocks until the user closes it.
            Productinformation productInformation = new Productinformation(mController, name0, name1, name2);

            productInformation.ShowDialog();

        }

        private void cmbEnums_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (mMode == FunctionMode.ST_MODE)
            {
                // In service-test mode the focused combo box's Tag holds the parameter key, so
                // every such combo box must have Tag set.
                LastSelectedParameterKey = cmb.Tag.ToString();
            }
        }

        private void cmbEnums_GotMouseCapture(object sender, MouseEventArgs e)
        {

        }

        private void txtValue_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The focus flag is set before the key is recorded. Selecting all the text lets typed
            // input replace the current value.
            mIsTxtboxFocus = true;
            TextBox txt = sender as TextBox;
            if (mMode == FunctionMode.ST_MODE)
            {
                LastSelectedParameterKey = txt.Tag.ToString();
            }
            txt.SelectAll();
        }

        private void txtValue_GotMouseCapture(object sender, MouseEventArgs e)
        {
            // Does the same as keyboard focus when the box is clicked, so the text is selected on
            // a mouse click too.
            TextBox txt = sender as TextBox;
            if (mMode == FunctionMode.ST_MODE)
            {
                LastSelectedParameterKey = txt.Tag.ToString();
            }
            txt.SelectAll();
        }

        #region Methods defined in IView
        /// <summary>
        /// Method to be called while switching off from this UC.
        /// </summary>
        /// <param name="IHOMEPAGE"></param>
        /// <returns></returns>
        public int HideControls(IHomePage IHOMEPAGE)
        {
            // Always reports success, and nothing is hidden when leaving this view.
            return 1;
        }

        /// <summary>
        /// Method to be called while switching on to this UC.
        /// </summary>
        /// <param name="IHOMEPAGE"></param>
        /// <returns></returns>
        public int ShowControls(IHomePage IHOMEPAGE)
        {
            // Returns 1 once the toolbar is shown and 0 when IHOMEPAGE is null. The parameter is
            // cast to the concrete HomePage, while menu visibility is set through the mHomePage
            // field.
            int status = 0;
            if (IHOMEPAGE != null)
            {
                ((HomePage)IHOMEPAGE).btnHome.Visibility = Visibility.Visible;
                ((HomePage)IHOMEPAGE).sepHome.Visibility = Visibility.Visible;
                ((HomePage)IHOMEPAGE).btnSaveAs.Visibility = Visibility.Visible;
                ((HomePage)IHOMEPAGE).sepsaveas.Visibility = Visibility.Visible;
                ((HomePage)IHOMEPAGE).btnPrinter.Visibility = Visibility.Visible;
                ((HomePage)IHOMEPAGE).sepPrinter.Visibility = Visibility.Visible;
                //display the Right End Separator
                ((HomePage)IHOMEPAGE).Seprightlast.Visibility = Visibility.Visible;
                if (mMode == FunctionMode.OFFLINE_MODE)
                {
                    stackNoData.Visibility = Visibility.Collapsed;
                    mHomePage.UpdateMenuVisibilityFor("Offline");
                }
                if (mMode == FunctionMode.ONLINE_MODE)
                {
                    btnexpandinfo.Visibility = Visibility.Visible;
                    mHomePage.UpdateMenuVisibilityFor("Online");
                }
                if (mMode == FunctionMode.ST_MODE)
                {
                    btnFactoryReset.Visibility = Visibility.Collapsed;
                    mHomePage.UpdateMenuVisibilityFor("ServiceTest");
                }
                status = 1;
            }
            return status;

        }
        private int stopReadWriteEngineWhileProject()
        {
            //handle engine status
            int status = 0;
            // A null device key returns 0 without closing anything. An empty key still goes on to
            // the stop and close steps.
            if (mConnectedDeviceInfo.DeviceKey != null)
            {
                if (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
                {
                    // The result comes from StopReadWriteEngine when the engine is running, and is
                    // 1 when it was already stopped.
                    status = mController.StopReadWriteEngine(mConnectedDeviceInfo.DeviceKey);
                }
                else
                {
                    status = 1;
                }
                CloseDevice();
                // The device is closed after the engine stops, followed by a fixed 500 ms wait.
                Thread.Sleep(500);
            }
            return status;
        }

        private int stopReadWriteEngineInOnline()
        {
            // The automation-parse flag is refreshed by reference before the engine is checked.
            mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
            // The engine is stopped only when a device key exists, the engine is running and the
            // family is not the excluded one. The view is closed as a user disconnect either way,
            // and its result is returned.
            if (!string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey) &&
                mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey) &&
                mConnectedDeviceInfo.Name0 != "AK-CC25")
            {
                mController.StopReadWriteEngine(mConnectedDeviceInfo.DeviceKey);
            }

            Thread.Sleep(500);
            return handleCloseView((int)Errors.USER_DISCONNECTED, "Disconnect");


        }

        /// <summary>
        /// This method will stop all active engine except port search engine
        /// </summary>
        public int StopEngine()
        {
            // Other modes return 0 without doing anything. Both handled branches set
            // auto-detection back to running, so port search continues after the stop.
            int status = 0;
            if (mMode == FunctionMode.OFFLINE_MODE)
            {
                status = stopReadWriteEngineWhileProject();//open/new
                EnableControls(mHomePage);
                hideProgress();
                enableState();
                mController.SetAutoDetectionStatus((int)ENGINE_STATUS.RUNNING);

            }
            else if (mMode == FunctionMode.ONLINE_MODE || mMode == FunctionMode.ST_MODE)
            {
                // In online or service-test mode, an open project takes the project stop path.
                // Without a project, the online disconnect path runs and also closes the view.
                if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                {
                    status = stopReadWriteEngineWhileProject();
                }
                else
                {
                    status = stopReadWriteEngineInOnline();
                }
                mController.SetAutoDetectionStatus((int)ENGINE_STATUS.RUNNING);
            }

            return status;
        }

        /// <summary>
        /// The special PNU buckets are emptied first and always. Then every key in the input,
        /// output, alarm and special-parameter dictionaries, plus each manual IO id, is removed
        /// from the special polling list, but only when a device key exists.
        /// </summary>
        private void clearSpecialParameterInEngine()
        {
            string deviceKey = getDeviceKey();
            mController.emptySpecialPNUBuckets(deviceKey);
           
            List<Dictionary<string, StatusModel>> lstStatus = new List<Dictionary<string, StatusModel>>() { mInputList, mOutputList, mAlarmList, mSpecialParameterList };
            if (!string.IsNullOrEmpty(deviceKey))
            {
                foreach (Dictionary<string, StatusModel> input in lstStatus)
                {
                    for (int j = 0; j < input.Count; j++)
                    {
                        mController.RemoveParameterFromSpecialPollingList(deviceKey, input.ElementAt(j).Key);
                    }
                }
                for (int k = 0; k < mManualIOIDList.Count; k++)
                {
                    mController.RemoveParameterFromSpecialPollingList(deviceKey, mManualIOIDList.ElementAt(k));
                }
            }
        }
        #endregion  Methods Defined in IView
    }
}
