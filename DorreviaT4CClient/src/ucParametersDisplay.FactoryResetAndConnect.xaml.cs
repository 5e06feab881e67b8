/*
 * Restores parameters to their default values and connects to a device, then builds the parameter
 * list the view shows. changetoFactoryReset asks the controller to reset mParameterCollection and
 * applies the special parameters it returns. It then saves mWriteParameterCollection and either
 * rebuilds the project archive for a project save or reports an export result. showParametersUI
 * connects through connectAndShowDevice and fills mParameterCollection through getParameterList,
 * which works differently in each FunctionMode. For some families it can then fetch a CDF file
 * when the list could not be built. After that it loads the grids, starts the heartbeat or shows
 * the not-supported message, with every step driven by the shared mMode, mProjectInfo and
 * mConnectedDeviceInfo state.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Newtonsoft.Json;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using Exception = System.Exception;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Size = System.Windows.Size;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParameterDisplay.xaml
    /// This class represents the main presentation for Kool Prog Tool.
    /// Appropiate events are handled in this class
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView, Dorrevia.Framework.IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        #region private member variables

        #endregion
        #region factory reset
        /// <summary>
        /// For picks the target ("PROJECT" or "BOTH" take the save path) and operation is "SAVE" or
        /// "DOWNLOAD". Pending writes are held back for "DOWNLOAD" so the saved collection holds
        /// only reset values. The controller then resets the values, the special parameters are
        /// applied and the collection is saved. Only a project save rebuilds the archive. Every
        /// path ends by hiding progress, restarting the heartbeat and enabling state.
        /// </summary>
        private void changetoFactoryReset(string For, string operation)
        {
            if (operation == "DOWNLOAD")
            {
                enableProgramming(getName0());
                // The ConcurrentDictionary constructor copies the current entries, so clearing
                // mWriteParameterCollection on the next line leaves this copy intact for the
                // restore in the export branch.
                tempmWriteParameterCollection = new ConcurrentDictionary<string, IParameter>(mWriteParameterCollection);
                mWriteParameterCollection.Clear();
            }
            Dictionary<string, IParameter> mSpecialParameterCollecction;
            // The device key depends on operation, and the same key is passed to FactoryReset, to
            // SetParametersToFActoryResetToDefault and to SaveCollection, so all three act on one
            // device entry.
            string devicekey = getDeviceKeyForFactoyreset(operation);
            // FactoryReset resets mParameterCollection and hands back, as an out dictionary, the
            // parameters that need separate handling in SetParametersToFActoryResetToDefault
            // below.
            mController.FactoryReset(mParameterCollection, operation, devicekey, out mSpecialParameterCollecction);

            //update oem column when default is restored
            if (mProjectInfo.Name0.ToLower() == "AK-CC25".ToLower())
            {
                // For this one family, the selected column becomes "FactoryResetAllColumns" before
                // defaults are applied. A project save switches it back to "Value" near the end of
                // this method.
                SetSelectedColumnName("FactoryResetAllColumns", CopyToSelectedOEM, mProjectInfo.DeviceKey);
            }
            SetParametersToFActoryResetToDefault(mSpecialParameterCollecction, operation, devicekey);
            // The save result is used only in the export branch, where getexportsuccessresult
            // reports it. The project-save branch shows a fixed success message instead.
            int result = SaveCollection(mWriteParameterCollection, operation, devicekey);
            // Only a project save enters here. "DOWNLOAD", or "SAVE" with any other For value,
            // goes to the export branch.
            if ((For == "PROJECT" || For == "BOTH") && operation == "SAVE")
            {
                // The checksum is added before CreateCBKFromZip, so the rebuilt archive is built
                // after the checksum for this device key is recorded.
                mController.AddCheckSumValue(devicekey, devicekey);
                createCbk.CreateCBKFromZip(mProjectInfo);
                resetWriteData();

                // Both write lists are emptied after a save so the restored defaults are not
                // offered again as pending writes.
                mWriteParameterCollection.Clear();
                mParameterModelListToWrite.Clear();
                addVisibilityForERCWS();
                if (getName0() == "AK-CC55" || getName0() == "AK-CC25")
                {
                    executeRuleForOEMs();
                }
                // The progress text is hidden here only when the active column is "Value".
                // hideProgress at the end of the method still runs on every path.
                if (ColumnName == "Value") mHomePage.hideProgressText();
                mmHomePage.NotificationButton.IsEnabled = true;

                var successmsg = mResourceMgr.GetString("SavedSuccessfully", mCultureKey);
                Dorrevia.Utility.MessageBoxDisplay.Show(successmsg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The held writes from before the reset are put back only for "DOWNLOAD". Any
                // other export keeps the collection as SaveCollection left it.
                getexportsuccessresult(mWriteParameterCollection, result);
                // Puts back the writes held before a "DOWNLOAD" reset, so pending edits survive an
                // export of defaults.
                if (operation == "DOWNLOAD")
                {
                    mWriteParameterCollection = tempmWriteParameterCollection;
                }
                mmHomePage.NotificationButton.IsEnabled = true;
            }
            // After a project save for this family, the OEM combo box goes back to its first item
            // and the column name back to "Value". This undoes the "FactoryResetAllColumns" switch
            // made earlier, and then the quick setup view is refreshed.
            if (mProjectInfo.Name0.ToLower() == "AK-CC25".ToLower() && operation == "SAVE")
            {
                CmbOEMs.SelectedItem = "Value";
                CmbOEMs.SelectedIndex = 0;
                SetSelectedColumnName("Value", CopyToSelectedOEM, mProjectInfo.DeviceKey);
                updateQuickSetupWhileOpen();
            }
            // These three steps run on both branches, so the heartbeat paused for the reset is
            // always restarted.
            hideProgress();
            startHeartBeat();
            enableState();
        }

        /// <summary>
        /// Reads the default column as text, parses it as a float and rounds it to two decimals, so
        /// "12.347" gives 12.35 in dVal. dVal is set for every operation, but only "SAVE" writes it
        /// into the parameter and the row. float.Parse throws on text that is not a number, so a
        /// parameter needs a numeric default.
        /// </summary>
        private void setParameterValuesToDefault(string operation, string key, IParameter parameter, ParameterModel parameterModel, string devicekey, out float dVal)
        {
            string defval;
            parameter.GetColumnValue(mDefaultValueColumnName, out defval);
            dVal = float.Parse(defval);
            dVal = (float)Math.Round(dVal, 2);
            if (operation == "SAVE")
            {
                // For this family the two OEM columns get the same default as Value, so all three
                // columns match after a reset.
                parameter.Value = dVal;
                if (mProjectInfo.Name0.ToUpper() == "AK-CC25".ToUpper())
                {
                    parameter.OEMValue1 = dVal;
                    parameter.OEMValue2 = dVal;
                }
                updateRowUI(key, dVal, parameter, parameterModel, devicekey);
                // The dependency check and the graph receive the default text as read, not the
                // rounded dVal, so they can see more than two decimals.
                checkDynMinMaxDepenedency(key, defval);
                updateGraphValue(key, defval);
            }
        }
        /// <summary>
        /// Calls addToWriteCollection and writes any exception's message to the console without
        /// rethrowing. A failing parameter therefore does not stop a caller that loops over many.
        /// </summary>
        private void addParameterToWritecollection(string key, string value, IParameter iParameter, ParameterModel parameterModel)
        {
            try
            {
                addToWriteCollection(key, value, iParameter, parameterModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// When isAlreadyDeviceConnected is false, the controller connects with the six name fields
        /// and the comm port and writes the new key into mConnectedDeviceInfo.DeviceKey. The result
        /// is not returned, so callers learn of a failed connect only through later steps. On
        /// success the status panel updates at once. On failure, the cable message code is queued
        /// on the dispatcher at background priority.
        /// </summary>
        private void connectAndShowDevice(bool isAlreadyDeviceConnected)
        {
            int result = (int)FunctionReturnCode.Success;
            if (!isAlreadyDeviceConnected)
            {
                result = mController.ConnectDevice(mConnectedDeviceInfo.Name0, mConnectedDeviceInfo.Name1, mConnectedDeviceInfo.Name2, mConnectedDeviceInfo.Name3,
                    mConnectedDeviceInfo.Name4, mConnectedDeviceInfo.Name5, mConnectedDeviceInfo.CommPort, out mConnectedDeviceInfo.DeviceKey);
            }
            if (result == (int)FunctionReturnCode.Success)
            {
                mStatusView.updateConnectedInfoDetails();
                mStatusView.updateConnectedInfoUIPanel(result);
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel((int)FunctionReturnCode.PleaseCheckCableAndRestart_MPK)));
            }
        }
        /// <summary>
        /// Fills mParameterCollection according to mMode and returns the controller's result code.
        /// If no branch applies, for example offline with no connected device key, the result stays
        /// Success and the collection is untouched.
        /// </summary>
        private int getParameterList()
        {
            int result = (int)FunctionReturnCode.Success;
            // Offline work needs a connected device key. A compatible project is written to the
            // device through SetParameterList. Otherwise the device list is read into a throwaway
            // dictionary, so mParameterCollection keeps the project's parameters and only the
            // result code reflects the read.
            if (mMode == FunctionMode.OFFLINE && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
            {
                result = isProjectCompatibleWithDevice();
                if (result == (int)FunctionReturnCode.Success)
                {
                    result = mController.SetParameterList(mConnectedDeviceInfo.DeviceKey, ref mParameterCollection);
                }
                else
                {
                    Dictionary<string, IParameter> tmpCollection = new Dictionary<string, IParameter>();
                    result = mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref tmpCollection);
                }
                // Service-only parameters are stripped offline and online after either
                // branch. SERVICE mode keeps them.
                removeServiceOnlyParams();
            }
            if (mMode == FunctionMode.ONLINE)
            {
                // Online with no open project, the device's own parameter list becomes
                // mParameterCollection directly.
                if (string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                {
                    result = mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref mParameterCollection);
                }
                else
                {
                    result = isProjectCompatibleWithDevice();
                    if (result == (int)FunctionReturnCode.Success)
                    {
                        result = mController.SetParameterList(mConnectedDeviceInfo.DeviceKey, ref mParameterCollection);
                    }
                    else
                    {
                        // Name1 holds this fixed text while a CDF file is being read, and in that
                        // case the device list replaces mParameterCollection.
                        if(mConnectedDeviceInfo.Name1 == "Reading CDF File..")
                        {
                            result = mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref mParameterCollection);
                        }
                        else 
                        {
                            // Otherwise SetParameterList works on an empty temporary dictionary,
                            // so mParameterCollection is left as it was and only the result code
                            // counts.
                            Dictionary<string, IParameter> tmpCollection = new Dictionary<string, IParameter>();
                            result = mController.SetParameterList(mConnectedDeviceInfo.DeviceKey, ref tmpCollection);
                        }
                    }
                }
                removeServiceOnlyParams();
            }
            if (mMode == FunctionMode.SERVICE)
            {
                // Service mode reads the full list and does not call removeServiceOnlyParams, so
                // service and test parameters stay visible.
                result = mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref mParameterCollection);
            }
            return result;
        }

        /// <summary>
        /// Asks the controller for the service and test parameter names of the current device key
        /// and removes each name found in mParameterCollection. Nothing happens when the collection
        /// is null or empty, when the call fails, or when it returns no names. The foreach casts
        /// each ArrayList entry to string.
        /// </summary>
        public void removeServiceOnlyParams()
        {
            if (mParameterCollection != null && mParameterCollection.Count > 0)
            {
                string deviceKey = getDeviceKey();
                int result;
                ArrayList serviceParamList;
                result = mController.GetServiceAndTestOnlyParameters(deviceKey, out serviceParamList);
                if (result == (int)FunctionReturnCode.Success && serviceParamList != null && serviceParamList.Count > 0)
                {
                    foreach (string pnuName in serviceParamList)
                    {
                        if (mParameterCollection.ContainsKey(pnuName))
                        {
                            mParameterCollection.Remove(pnuName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The convert-settings button is shown only outside service mode and only for four family
        /// names compared in upper case. Every other case collapses it.
        /// </summary>
        private void showConvertSettingIcon()
        {
            string name0 = getName0();
            if (mMode != FunctionMode.SERVICE && (name0.ToUpper() == "AK-CC55" || name0.ToUpper() == "ERC11X" || name0.ToUpper() == "EKE-100" || name0.ToUpper() == "EKE-110"))
            {
                btnConvSetfile.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                btnConvSetfile.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Runs as async void, so the caller continues at the first await. The order is: connect,
        /// read column names, build the parameter list, then, when the list failed for some
        /// families, fetch a CDF file and retry. After that come grid loading, the heartbeat and
        /// chart handling according to mMode. The not-supported paths return early and skip
        /// handleApplicationModeManual.
        /// </summary>
        private async void showParametersUI(bool isAlreadyDeviceConnected)
        {
            int result = (int)FunctionReturnCode.Success;

            // With no device key there is nothing to reuse, so a fresh connection is forced
            // whatever the caller passed.
            if (string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
            {
                isAlreadyDeviceConnected = false;
            }

            connectAndShowDevice(isAlreadyDeviceConnected);
            mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));

            //For MPK - it's not possible to read online
            if (mMode == FunctionMode.SERVICE && mConnectedDeviceInfo.Name0.ToUpper() == "MPK")
            {
                // Awaiting BeginInvoke waits until the dispatcher has run the message update.
                // Setting MPKFailed then skips all loading and also the error box at the end,
                // because that family is excluded there.
                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    NotSupportedcontroller.Visibility = Visibility.Visible;
                    NotSupportedcontroller.Text = mResourceMgr.GetString("Msg_MPK_OnlineService", mCultureKey);
                    hideProgress();
                    mHomePage.hideProgressText();
                }));
                result = (int)FunctionReturnCode.MPKFailed;
            }

            if (result == (int)FunctionReturnCode.Success)
            {
                // Column names are read before the list so the column name fields are set when
                // parameters are loaded.
                getColumnNames();
                result = getParameterList();
                
                // The service parameter list is cleared when a different device is connected, or
                // when the same device is connected but the chart is closed. It survives only for
                // the same device with an open chart. If either info object is null it is left
                // alone.
                if (mConnectedDeviceInfo != null && mPreviousConnectedInfo != null)
                {
                    if (!mConnectedDeviceInfo.checkEquals(mPreviousConnectedInfo))
                    {
                        mListServiceParams.Clear();
                    }
                    else if (!mIsChartOpen)
                    {
                        mListServiceParams.Clear();
                    }
                }
                showConvertSettingIcon();
                if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" ||
                     mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25" ||
                     (mConnectedDeviceInfo.Name0 == "EKC22x"))
                {
                    // The quick-setting button is only ever made visible here and only for a
                    // compatible project. readQuickSettingFile runs either way.
                    if (isProjectCompatibleWithDevice() == (int)FunctionReturnCode.Success)
                    {
                        btnQuickSetting.Visibility = System.Windows.Visibility.Visible;
                    }
                    readQuickSettingFile();
                    // The CDF retry runs only when getParameterList failed for one of these three
                    // families.
                    if (result != (int)FunctionReturnCode.Success && mController != null)
                    {
                        NotSupportedcontroller.Visibility = System.Windows.Visibility.Collapsed;
                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mHomePage.showProgressText(mCommonInfo.objIResource.GetResourceString("ImportingCDF"))));
                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("Processing")));
                        string ConfigPath = string.Empty;
                        // The controller's save-as folder is used when it exists. Otherwise a
                        // fixed folder is used, and an online download writes into it.
                        mController.GetSaveASLocation(out ConfigPath);
                        if (!Directory.Exists(ConfigPath))
                        {
                            ConfigPath = "C:\\KoolProg\\Configurations";
                        }
                        if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
                        {
                            // The flag stays true while the CDF is fetched and is cleared again
                            // once the retry block ends, whatever its result.
                            IsUnKnownReadTrigreed = true;
                            // Step 1: Create an instance of ReadCDFOnline
                            ReadCDFOnline readCDF = new ReadCDFOnline();
                            //// Step 2: Check if the network is available
                            if (readCDF.IsNetworkAvailable())
                            {
                                // Step 3: Set the destination directory to where you want to download the CDF file
                                result = await readCDF.DownloadCDFFile(ConfigPath, mConnectedDeviceInfo);
                                // A successful download points ConfigPath at DEVICE.CDF inside the
                                // folder. A failed one falls back to reading the file from the
                                // device, which may replace ConfigPath through ref.
                                if (result == (int)FunctionReturnCode.Success)
                                {
                                    ConfigPath = ConfigPath + "\\DEVICE.CDF";

                                    mLogFile.LogData(Constants.LOGFILE_PATH, $"[Online] Success: {result}, ConfigPath: {ConfigPath}");
                                }
                                else
                                {
                                    mLogFile.LogData(Constants.LOGFILE_PATH, $"[Online] Failed, switching to offline mode...");
                                    result = mController.ReadCDFFileinRPC(mConnectedDeviceInfo.DeviceKey, ref ConfigPath);
                                }
                            }
                            else
                            {
                                // Without a network the file is read from the device through the
                                // controller, with ConfigPath passed by ref.
                                result = mController.ReadCDFFileinRPC(mConnectedDeviceInfo.DeviceKey, ref ConfigPath);
                            }
                            if (result == (int)FunctionReturnCode.Success)
                            {
                                // Waits half a second, then opens the CDF file on a thread-pool
                                // thread. The lambda writes result, which is read only after the
                                // await completes.
                                await Task.Delay(500);
                                await Task.Run(() =>
                                {
                                    result = mController.OpenCDFFile(mConnectedDeviceInfo.DeviceKey, ConfigPath);
                                    mLogFile.LogData(Constants.LOGFILE_PATH, $"OpenCDFFile result: {result}");
                                });
                            }
                        }
                        else
                        {
                            // The third family skips the CDF read and sets result to 0 before the
                            // check below.
                            IsUnKnownReadTrigreed = false;
                            result = 0;
                        }
                        if (result == (int)FunctionReturnCode.Success)
                        {
                            // Once the CDF is handled, the variant name is looked up from Name0,
                            // Name2 and Name3 and stored in Name1. It is then passed to the
                            // controller.
                            mController.closeDevice(ConfigPath);
                            string variantName = string.Empty;
                            result = mProductConfig.GetName1ByName023(mConnectedDeviceInfo.Name0, mConnectedDeviceInfo.Name2, mConnectedDeviceInfo.Name3, out variantName);
                            if (result == (int)FunctionReturnCode.Success)
                            {
                                mConnectedDeviceInfo.Name1 = variantName;
                                result = mController.SetName1(mConnectedDeviceInfo.DeviceKey, mConnectedDeviceInfo.Name1);
                                // Builds twelve '/'-separated fields in the order Name0, Name1,
                                // CommName, ProtocolName, CommPort, Name2 to Name5. CommName,
                                // ProtocolName and CommPort then appear a second time at the end.
                                string productInfo = mConnectedDeviceInfo.Name0 + "/" + mConnectedDeviceInfo.Name1 + "/" + mConnectedDeviceInfo.CommName + "/" + mConnectedDeviceInfo.ProtocolName + "/" + mConnectedDeviceInfo.CommPort + "/" + mConnectedDeviceInfo.Name2 + "/" + mConnectedDeviceInfo.Name3 + "/" + mConnectedDeviceInfo.Name4 + "/" + mConnectedDeviceInfo.Name5 + "/" + mConnectedDeviceInfo.CommName + "/" + mConnectedDeviceInfo.ProtocolName + "/" + mConnectedDeviceInfo.CommPort;
                                mController.SetConnectedDeviceInfo_DeviceConnected(productInfo);
                                mStatusView.updateConnectedInfoDetails();
                                if (result == (int)FunctionReturnCode.Success)
                                {
                                    // The list is built again only when SetName1 succeeded, so a
                                    // failed rename leaves the earlier failure result in place.
                                    result = getParameterList();
                                }
                            }
                        }
                        else
                        {
                            mHomePage.hideProgressText();
                        }
                        IsUnKnownReadTrigreed = false;
                        // The progress text is hidden once more at render priority after the
                        // retry, whether it succeeded or not.
                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mHomePage.hideProgressText()));
                    }
                }

                if (result == (int)FunctionReturnCode.Success)
                {
                    // A successful read with an empty collection falls to the else branch further
                    // down, which loads from an open project or reports the controller as not
                    // supported.
                    if (result == (int)FunctionReturnCode.Success && mParameterCollection.Count > 0)
                    {
                        NotSupportedcontroller.Visibility = System.Windows.Visibility.Collapsed;
                        mIsNotSupportedController = false;
                        // These three families, with no project open and not listed as supported
                        // by the controller, get an auto-read in service mode. In any other mode
                        // they get the unknown-controller message and the method returns.
                        if ((mConnectedDeviceInfo.Name0.ToUpper() == "ERC11X" ||
                             mConnectedDeviceInfo.Name0.ToUpper() == "EET" ||
                             mConnectedDeviceInfo.Name0.ToUpper() == "ERC21X") &&
                            string.IsNullOrEmpty(mProjectInfo.DeviceKey) && mController != null &&
                            !mController.CheckSupportedController(mConnectedDeviceInfo.Name0,
                                mConnectedDeviceInfo.Name1, mConnectedDeviceInfo.Name2, mConnectedDeviceInfo.Name3,
                                mConnectedDeviceInfo.Name4))
                        {
                            if (mMode == FunctionMode.SERVICE)
                            {
                                mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                                NotSupportedcontroller.Visibility = System.Windows.Visibility.Collapsed;
                                mHomePage.showProgressText(mResourceMgr.GetString("ImportingCDF", mCultureKey));
                                mIsUnkownController = true;
                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() =>
                                        mHomePage.UpdateMenuStateFor("Processing")));
                                // With a BleObject connection, no auto-read runs. The code -412 is
                                // substituted so the branch below handles it like that returned
                                // code.
                                if (!BleObject.mIsBleConnected)
                                {
                                    // The auto-read runs on the thread pool and writes into
                                    // mParameterCollection through ref. result is set inside the
                                    // lambda and checked after the await.
                                    await Task.Run(() =>
                                    {
                                        result = mController.AutoReadParameterCollection(mConnectedDeviceInfo.DeviceKey,
                                            ref mParameterCollection);
                                    });
                                }
                                else
                                {
                                    result = -412;
                                }

                                // For the codes -412 and -219, the code is logged, the
                                // not-supported message is shown and the heartbeat restarts. The
                                // menu then switches to "NotSupported" and the method returns. For
                                // -219 the text is replaced by the interrupted message after the
                                // menu update.
                                if (result == -412 || result == -219)
                                {
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "error code" + result.ToString());
                                    mHomePage.hideProgressText();
                                    hideProgress();
                                    mIsNotSupportedController = true;
                                    NotSupportedcontroller.Visibility = Visibility.Visible;
                                    NotSupportedcontroller.Text =
                                        mResourceMgr.GetString("Msg_NotSupported_CodeNumber", mCultureKey);
                                    if (mMode == FunctionMode.ONLINE)
                                    {
                                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                            new Action(() => startHeartBeat()));
                                    }
                                    else if (mMode == FunctionMode.SERVICE)
                                    {
                                        mController.StartHeartBeat(mConnectedDeviceInfo.DeviceKey, this);
                                    }

                                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new Action(() =>
                                            mHomePage.UpdateMenuStateFor("NotSupported")));
                                    if (result == -219)
                                    {
                                        NotSupportedcontroller.Text =
                                            mResourceMgr.GetString("AutoReadInterrupted", mCultureKey);
                                    }
                                    return;
                                }
                                else if (!(result == (int)FunctionReturnCode.Success))
                                {
                                    // Any other failure is logged and handled the same way, but
                                    // without setting a message text. The control is collapsed
                                    // again after the menu update, before returning.
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "error code" + result.ToString());
                                    mHomePage.hideProgressText();
                                    hideProgress();
                                    mIsNotSupportedController = true;
                                    NotSupportedcontroller.Visibility = Visibility.Visible;

                                    if (mMode == FunctionMode.ONLINE)
                                    {
                                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                            new Action(() => startHeartBeat()));
                                    }
                                    else if (mMode == FunctionMode.SERVICE)
                                    {
                                        mController.StartHeartBeat(mConnectedDeviceInfo.DeviceKey, this);
                                    }

                                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new Action(() =>
                                            mHomePage.UpdateMenuStateFor("NotSupported")));
                                    NotSupportedcontroller.Visibility = Visibility.Collapsed;
                                    return;
                                }
                            }
                            else
                            {
                                // Outside service mode, no read is tried. The unknown-controller
                                // text is shown, the menu switches to "NotSupported" and the
                                // heartbeat starts only online.
                                mHomePage.hideProgressText();
                                hideProgress();
                                mIsNotSupportedController = true;
                                NotSupportedcontroller.Visibility = Visibility.Visible;
                                NotSupportedcontroller.Text =
                                    mResourceMgr.GetString("UNKNOWNCONTROLLERNOTSUPPORTEDWINDOW", mCultureKey);

                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() =>
                                        mHomePage.UpdateMenuStateFor("NotSupported")));

                                if (mMode == FunctionMode.ONLINE)
                                {
                                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new Action(() => startHeartBeat()));
                                }
                                return;
                            }
                        }


                        // Offline with a project, the parameters are loaded, every row is added to
                        // the read grid and all rules run. The heartbeat starts unless Name2 holds
                        // the no-configuration text.
                        if (mMode == FunctionMode.OFFLINE && !string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                        {
                            loadParameters(mMode);
                            addAllToReadDataGridRowCollection();
                            executeRuleForAllParameters();
                            if (mConnectedDeviceInfo.Name2 != "No configuration file available in the device")
                            {
                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() => startHeartBeat()));
                            }
                        }
                        // Online without a project, the parameters are loaded here and read from
                        // the device by readRefresh further down.
                        if (mMode == FunctionMode.ONLINE && string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                        {
                            loadParameters(mMode);
                        }
                        if (mMode == FunctionMode.SERVICE)
                        {
                            // Families outside pnuSupportedFamilies load their parameters on the
                            // dispatcher. Listed families add their dependent parameters to the
                            // read list and mark that as complete, and an open chart is also
                            // reported to the controller.
                            if (!Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                            {
                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() => loadParameters(mMode)));
                            }
                            else
                            {
                                addDependentParameters_ToReadParameters(mParameterCollection);
                                mController.setAddReadParameterCompletionStatus(mConnectedDeviceInfo.DeviceKey, true);
                                if (mIsChartOpen)
                                {
                                    mController.setChartIsOpenStatus(mConnectedDeviceInfo.DeviceKey, true);
                                    mController.controllerConnectionWhenGraphOpenedStatus(mConnectedDeviceInfo.DeviceKey,
                                        true);
                                }
                            }
                            // Dynamic min/max dependencies are built only for the listed families,
                            // compared partly in upper case, partly case-insensitively and partly
                            // exactly.
                            if ((mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" ||
                                mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25" ||
                                Constants.CROControllerFamilies.Contains(mConnectedDeviceInfo.Name0, StringComparer.OrdinalIgnoreCase) ||
                                (mConnectedDeviceInfo.Name0 == "EKC22x") ||
                                (mConnectedDeviceInfo.Name0 == "EKE-100") ||
                                 (mConnectedDeviceInfo.Name0 == "EKE-110")) || getName0() == "EKE1X")
                            {
                                getDynamicMinMaxDependency(mParameterCollection);
                            }
                        }
                        if (mMode == FunctionMode.ONLINE)
                        {
                            if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                            {
                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() => startHeartBeat()));
                            }
                            else
                            {
                                // Online without a project reads the device values. With a
                                // project, only the heartbeat starts.
                                readRefresh();
                            }
                        }
                        // In service mode with the chart closed, or with a pnu-supported family, a
                        // full readRefresh is queued. Otherwise the read list is rebuilt for the
                        // first expanded group, and the chart is restored or closed.
                        if (mMode == FunctionMode.SERVICE)
                        {
                            if (!mIsChartOpen)
                            {
                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() => readRefresh()));
                            }
                            else
                            {
                                if (Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                                {
                                    await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                        new Action(() => readRefresh()));
                                }
                                else
                                {
                                    // Grid rows are added only when the read model list is empty,
                                    // so an existing list is not duplicated.
                                    if (!(mParameterModelListToRead.Count > 0))
                                    {
                                        addAllToReadDataGridRowCollection();
                                    }
                                    updateVariantParameterCollection();
                                    updateSpecialParameterList();
                                    Dictionary<string, IParameter> mGroupParameterCollection =
                                        new Dictionary<string, IParameter>();
                                    // The expanded group names come '#'-separated and only the
                                    // first is kept, so "Control#Alarms" becomes "Control". A
                                    // string without '#' is kept whole.
                                    string expandedGroupNames = getAllExpandedExpanderGroupName();
                                    string[] firstgroup = expandedGroupNames.Split('#');
                                    expandedGroupNames = firstgroup[0].ToString();
                                    foreach (KeyValuePair<string, IParameter> item in mParameterCollection)
                                    {
                                        string parameterGroupName;
                                        item.Value.GetColumnValue(mGroupColumnName, out parameterGroupName);
                                        // The test is a substring search on the trimmed group
                                        // name, so "Alarm" also matches an expanded "Alarms". An
                                        // empty group name always matches, because IndexOf of an
                                        // empty string returns 0.
                                        if (!(expandedGroupNames.IndexOf(parameterGroupName.Trim()) == -1))
                                        {
                                            mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, item.Key);                                            
                                            mGroupParameterCollection.Add(item.Key, item.Value);
                                        }
                                    }

                                    Dictionary<string, IParameter> mDependantParameterCollection;
                                    // Parameters that the visible group's parameters depend on are
                                    // also added to the read list, but only when the controller
                                    // call succeeds and returns some.
                                    result = mController.GetDependentParameterfromVisibility(mConnectedDeviceInfo.DeviceKey, expandedGroupNames, mGroupParameterCollection, out mDependantParameterCollection);
                                    if (result == (int)FunctionReturnCode.Success && mDependantParameterCollection.Count > 0)
                                    {
                                        foreach (KeyValuePair<string, IParameter> item in mDependantParameterCollection)
                                        {
                                            mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, item.Key);
                                        }
                                    }

                                    // When the chart still belongs to this device, read and write
                                    // data are cleared and each chart parameter is put back into
                                    // the service list. The chart is then reset, given the new
                                    // collection and toggled. For another device the user is told
                                    // and the chart is closed.
                                    if (IsLastConnectedDevice())
                                    {
                                        resetWriteData();
                                        clearReadData();
                                        closeServiceTestToolTip(null);
                                        clearSpecialParameterInEngine();
                                        mListServiceParams = mChartView.GetParameterList();
                                        for (int i = 0; i < mListServiceParams.Count; i++)
                                        {
                                            updateServideListAndViewModel(mListServiceParams[i], true);
                                        }
                                        mChartView.ResetView();
                                        mChartView.SetParameterCollection(mParameterCollection);
                                        mChartView.ToggleChart();
                                    }
                                    else
                                    {
                                        Dorrevia.Utility.MessageBoxDisplay.Show(
                                            mResourceMgr.GetString("GraphInterrupted", mCultureKey),
                                            "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        mChartView.UnInit();
                                        mChartView.CloseView();
                                    }
                                }
                            }
                        }
                        // The help image comes from the project info, always offline and
                        // online only when a project is open.
                        if (mMode == FunctionMode.OFFLINE)
                        {
                            System.Drawing.Image img = null;
                            mController.GetProductHelpImage(mProjectInfo.Name0, mProjectInfo.Name1, mProjectInfo.Name2,
                                out img);
                            if (img != null)
                            {
                                // The help image is cast to Bitmap before conversion, so
                                // GetProductHelpImage must return a Bitmap or this cast throws.
                                imgProductleft.Source = this.BitmapToImageSource(((System.Drawing.Bitmap)img));
                            }
                        }
                        if (mMode == FunctionMode.ONLINE && !string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                        {
                            System.Drawing.Image img = null;
                            mController.GetProductHelpImage(mProjectInfo.Name0, mProjectInfo.Name1, mProjectInfo.Name2,
                                out img);
                            if (img != null)
                            {
                                imgProductleft.Source = this.BitmapToImageSource(((System.Drawing.Bitmap)img));
                            }
                        }
                    }
                    else
                    {
                        // The list was read but is empty. An open project still loads its
                        // parameters, while with no project the controller is marked not supported
                        // and the count is logged.
                        if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE ||
                            mMode == FunctionMode.SERVICE)
                        {
                            if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                            {
                                loadParameters(mMode);
                                addAllToReadDataGridRowCollection();
                                executeRuleForAllParameters();
                            }
                            else
                            {
                                mIsNotSupportedController = true;
                                NotSupportedcontroller.Visibility = Visibility.Visible;
                                this.mLogFile.LogData(Constants.LOGFILE_PATH, this.mParameterCollection.Count.ToString());
                                await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                    new Action(() => mHomePage.UpdateMenuStateFor("NotSupported")));
                            }
                        }
                    }
                }
                else
                {
                    // The list could not be built. An open project still loads its parameters. A
                    // connected device without a project is shown as not supported, with a no-file
                    // text for one family. With neither, only the progress text is hidden.
                    if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE || mMode == FunctionMode.SERVICE)
                    {
                        if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                        {
                            loadParameters(mMode);
                            addAllToReadDataGridRowCollection();
                            executeRuleForAllParameters();
                        }
                        else if (!string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                        {
                            mHomePage.hideProgressText();
                            mIsNotSupportedController = true;
                            if (mConnectedDeviceInfo.Name0.ToUpper() == "MPK")
                                NotSupportedcontroller.Text = mResourceMgr.GetString("Msg_MPK_NoFileInDevice", mCultureKey);
                            NotSupportedcontroller.Visibility = System.Windows.Visibility.Visible;

                            await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                new Action(() => mHomePage.UpdateMenuStateFor("NotSupported")));
                        }
                        else
                        {
                            mHomePage.hideProgressText();
                        }
                    }
                }
                // Runs after both the success and the failure branch of the list read, but not
                // after the early returns above.
                handleApplicationModeManual();
            }
            else
            {
                // The error box shows the controller's description of result. That family is
                // skipped because its service message was already shown.
                if(mConnectedDeviceInfo.Name0.ToUpper() != "MPK")
                {
                    Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
               
            }
        }

        /// <summary>
        /// True when Name0 and Name1 match the chart's values and the first eight characters of
        /// Name3 match too, so "ABCDEFGH12" and "ABCDEFGH99" count as the same device. Both Name3
        /// values need at least eight characters, or Substring throws.
        /// </summary>
        private bool IsLastConnectedDevice()
        {
            bool isLastConnnetedDevice = false;
            if (mConnectedDeviceInfo.Name1 == mChartView.GetName1() &&
                mConnectedDeviceInfo.Name0 == mChartView.GetName0() &&
                mConnectedDeviceInfo.Name3.Substring(0, 8) == mChartView.GetName3().Substring(0, 8))
            {
                isLastConnnetedDevice = true;
            }
            return isLastConnnetedDevice;
        }
    }
}
