/*
 * Tears down and resets the parameter display when a device or project closes. It also handles the
 * checkbox, search and expander events that choose which parameters are read, favourited or
 * selected for plotting. Read registrations live in mController under a device key: clearReadData
 * removes them, while addReadParameterCollection and the expander handlers add or remove them one
 * group at a time. handleCloseView picks a teardown path from the mode and status code and
 * combines CloseDevice, resetView and closeProject, which clear the collections and panels shared
 * with the rest of the class. Favourite and plotting handlers expand a key to its '#'-suffixed
 * variants so that all of them are updated together.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Dorrevia.T4CClient
{
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus
    {
        #region [Pnu Clearing Functions]
        /// <summary>
        /// Empties the five dictionaries behind the input, output, alarm, manual IO and special
        /// parameter lists; resetView calls it as part of a full teardown.
        /// </summary>
        private void clearStatusListUI()
        {
            mInputList.Clear();
            mOutputList.Clear();
            mAlarmList.Clear();
            mManualIOIDList.Clear();
            mSpecialParameterList.Clear();
        }
        /// <summary>
        /// Unregisters every key of mParameterCollection from the controller's read list, once
        /// under the project device key and once under the connected device key, each only when
        /// that key is non-empty. mParameterCollection itself is left intact, which is why callers
        /// run this before clearing that collection; reversing the order would leave nothing to
        /// unregister.
        /// </summary>
        private void clearReadData()
        {
            string param_key;
            if (!string.IsNullOrEmpty(this.mProjectInfo.DeviceKey))
            {
                // The device's read buckets are emptied first, then each parameter key is removed
                // individually.
                this.mController.emptyReadPNUBuckets(this.mProjectInfo.DeviceKey);
                for (int i = 0; i < this.mParameterCollection.Count; i++)
                {
                    // Keys.ElementAt(i) enumerates the keys again for each index, so the
                    // collection must not change while this loop runs.
                    param_key = this.mParameterCollection.Keys.ElementAt(i);

                    this.mController.RemoveReadParameter(this.mProjectInfo.DeviceKey, param_key);
                }
            }

            if (!string.IsNullOrEmpty(this.mConnectedDeviceInfo.DeviceKey))
            {
                this.mController.emptyReadPNUBuckets(this.mConnectedDeviceInfo.DeviceKey);
                for (int i = 0; i < this.mParameterCollection.Count; i++)
                {
                    param_key = this.mParameterCollection.Keys.ElementAt(i);

                    this.mController.RemoveReadParameter(this.mConnectedDeviceInfo.DeviceKey, param_key);
                }
            }
        }

        /// <summary>
        /// Repaints the value cell of each pending write white, then drops every pending write and
        /// the last-edited text box reference. Keys are matched between mWriteParameterCollection
        /// and mParameterModelListToWrite by name. A pending key with no model in the second
        /// dictionary is skipped without error, and its cell keeps whatever colour it had.
        /// </summary>
        private void resetWriteData()
        {
            if (this.mWriteParameterCollection.Count > 0)
            {
                for (int cnt = 0; cnt < this.mWriteParameterCollection.Count; cnt++)
                {
                    string param_key = this.mWriteParameterCollection.Keys.ElementAt(cnt);
                    IParameter param = this.mWriteParameterCollection.Values.ElementAt(cnt);
                    this.mParameterModelListToWrite.TryGetValue(param_key, out ParameterModel pmodel);
                    if (pmodel != null)
                    {
                        setValueUIColor(param.DataType, pmodel, "#FFFFFF");
                    }
                }
            }
            this.mWriteParameterCollection.Clear();
            this.mParameterModelListToWrite.Clear();
            this.mTxtLastEdited = null;
        }

        /// <summary>
        /// Registers each key of the given collection for reading under the connected device key
        /// only; unlike clearReadData, the project key is not used. Nothing happens while no device
        /// is connected (empty key).
        /// </summary>
        private void addReadParameterCollection(Dictionary<string, IParameter> filteredDeviceParameterCollection)
        {
            if (!string.IsNullOrEmpty(this.mConnectedDeviceInfo.DeviceKey))
            {
                for (int cnt = 0; cnt < filteredDeviceParameterCollection.Count; cnt++)
                {
                    string param_key = filteredDeviceParameterCollection.Keys.ElementAt(cnt);
                    this.mController.AddReadParameter(this.mConnectedDeviceInfo.DeviceKey, param_key);
                }
            }           
        }        
        #endregion [Pnu Clearing Functions]

        private void hideNoData()
        {
            stackNoData.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The status text update is queued on the application dispatcher at Render priority, so it
        /// lands after this method returns, while hideStatusInfo runs immediately.
        /// </summary>
        private void showNoData()
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                this.mStatusView.UpdateConnectedControllerStatus("DEVICE_NOT_CONNECTED_PARAMETERDISPLAY");
            }));
            this.hideStatusInfo();
        }

        /// <summary>
        /// Closes every open window whose exact type is MessageBoxDisplay (a derived type would not
        /// match). It clears mIsMainSwitchPopupOpened whenever one is closed, so that flag does not
        /// stay set for a popup that is gone.
        /// </summary>
        private void CloseMessageBoxes()
        {
            System.Windows.WindowCollection windowCollection = Application.Current.Windows;

            foreach (Window window in windowCollection)
            {
                if (window.GetType() == typeof(MessageBoxDisplay))
                {
                    this.mIsMainSwitchPopupOpened = false;
                    window.Close();
                }
            }
        }

        #region [ViewClose]
        /// <summary>
        /// Tears down the connection and view depending on mode and status, and always returns 0.
        /// Offline, port and controller errors close only the device, and any other status
        /// except PROJECT_UNDER_COMPARE clears the whole view and closes the project. In ONLINE and
        /// SERVICETEST, SUCCESS and unlisted codes change nothing.
        /// </summary>
        private int handleCloseView(int status, string msg)
        {
            int retVal = 0;
            // PROJECT_FAMILY_MISMATCH is left out here because the last branch of this method
            // handles it offline.
            if (mMode == FunctionMode.OFFLINE && status != (int)ErrorCodes.PROJECT_FAMILY_MISMATCH)
            {
                // In offline mode these connection failures close only the connected device; the
                // loaded project, its parameter collections and the grid stay as they are.
                if (status == (int)ErrorCodes.PORT_OPEN_ERROR
                    || status == (int)ErrorCodes.CANT_SET_BAUD_RATE
                    || status == (int)ErrorCodes.MISMATCH_NICS_ERROR
                    || status == (int)ErrorCodes.EDF_READ_PROJECT_READ_FAILED
                    || status == (int)ErrorCodes.NOTSUPPORTEDCONTROLLER_AUTOCONNECT
                    || status == (int)ErrorCodes.NOTSUPPLIEDCONTROLLER_AUTOCONNECT_NICS)
                {
                    this.CloseDevice();
                    this.mHomePage.UpdateMenuStateFor("OfflineDeviceNotConnected");
                }
                else if (status != (int)ErrorCodes.PROJECT_UNDER_COMPARE)
                {
                    // With msg "Home" the search and favourite filters are kept; any other message
                    // resets them.
                    if (msg != "Home")
                    {
                        resetSearchState();
                        resetFavouriteState(); 
                    }
                    // Read registrations are dropped before mParameterCollection is cleared below,
                    // because clearReadData walks that collection to know which keys to
                    // unregister.
                    clearReadData();
                    resetWriteData();

                    // Detaching DataContext unbinds the view from the models before their
                    // collections are emptied.
                    this.DataContext = null;
                    datagridParameters.Visibility = Visibility.Collapsed;
                    ucIOView.Visibility = Visibility.Collapsed;
                    dockpanelInfo.Visibility = Visibility.Hidden;
                    dpInnerBar.Visibility = Visibility.Collapsed;
                    this.btnexpandParamHelp.Visibility = Visibility.Collapsed;

                    this.mParameterCollection.Clear();
                    this.mParameterModelListToRead.Clear();
                    this.mWriteParameterCollection.Clear();
                    this.mParameterModelListToWrite.Clear();
                    this.mDependantParameterCollection.Clear();
                    this.hideProductInfo();
                    DisableControls(mHomePage);
                    // closeProject runs after the collections are empty; it closes the project
                    // device and writes the archive from mProjectInfo before clearing the project
                    // key in offline mode.
                    this.closeProject();
                    mHomePage.UpdateMenuStateFor("OfflineDeviceNotConnected");
                }
            }
            // This is a separate if, not an else-if. In offline mode the block above handles every
            // status except PROJECT_FAMILY_MISMATCH, which falls through to the final else-if
            // below.
            if (mMode == FunctionMode.ONLINE || mMode == FunctionMode.SERVICETEST)
            {
                if (status != (int)ErrorCodes.SUCCESS)
                {
                    switch (status)
                    {
                        case (int)ErrorCodes.EDF_READ_PROJECT_READ_FAILED:
                        case (int)ErrorCodes.NOTSUPPORTEDCONTROLLER_AUTOCONNECT:
                        case (int)ErrorCodes.MISMATCH_NICS_ERROR:
                        case (int)ErrorCodes.NOTSUPPLIEDCONTROLLER_AUTOCONNECT_NICS:
                            {
                                // resetView runs only when no project is open (empty project key),
                                // so a loaded project's parameters stay on screen when only the
                                // device fails.
                                if (String.IsNullOrEmpty(this.mProjectInfo.DeviceKey))
                                {
                                    this.resetView();
                                }
                                this.CloseDevice();
                                if (mMode == FunctionMode.ONLINE)
                                {
                                    this.updateOnlineState();
                                }
                                if (mMode == FunctionMode.SERVICETEST)
                                {
                                    this.updateSTState();
                                }
                                break;
                            }
                        case (int)ErrorCodes.PORT_OPEN_ERROR:
                        case (int)ErrorCodes.CANT_SET_BAUD_RATE:
                            {
                                // For port errors, ONLINE mode keeps the view while a project is
                                // open, whereas SERVICETEST always resets the view before closing
                                // the device.
                                if (mMode == FunctionMode.ONLINE)
                                {
                                    if (string.IsNullOrEmpty(this.mProjectInfo.DeviceKey))
                                    {
                                        this.resetView();
                                    }
                                    this.CloseDevice();
                                    this.updateOnlineState();                                    
                                }
                                if (mMode == FunctionMode.SERVICETEST)
                                {
                                    this.resetView();
                                    this.CloseDevice();
                                    this.updateSTState();
                                }
                                break;
                            }
                        case (int)ErrorCodes.PROJECT_FAMILY_MISMATCH:
                            {
                                if (string.IsNullOrEmpty(this.mProjectInfo.DeviceKey))
                                {
                                    this.resetView();
                                }
                                this.CloseDevice();
                                // After a family mismatch in online or service test mode, the
                                // device is closed and checkExistingDeviceAndConnect is called to
                                // try to connect again before the mode state is refreshed.
                                this.checkExistingDeviceAndConnect();
                                if (mMode == FunctionMode.ONLINE)
                                {
                                    this.updateOnlineState();
                                }
                                if (mMode == FunctionMode.SERVICETEST)
                                {
                                    this.updateSTState();
                                }
                                break;
                            }
                        case (int)ErrorCodes.READ_PARAM_READ_FAILED:
                            {
                                // This status acts only for msg "Disconnect" or "Home". Disconnect
                                // closes the device before resetting the view and refreshing the
                                // mode state. Home only resets the view and leaves the device
                                // connection open. Any other msg changes nothing.
                                if (msg == "Disconnect")
                                {
                                    this.CloseDevice();
                                    this.resetView();
                                    if (mMode == FunctionMode.ONLINE)
                                    {
                                        this.updateOnlineState();
                                    }
                                    else if (mMode == FunctionMode.SERVICETEST)
                                    {
                                        this.updateSTState();
                                    }
                                }
                                if (msg == "Home")
                                {
                                    this.resetView();
                                }
                                break;
                            }
                        case (int)ErrorCodes.ERROR_NO_FILE_EXISTS:
                            {
                                // The description returned by GetErrorDescription is not used
                                // here.
                                mController.GetErrorDescription(status);
                                this.resetParameterState();
                                this.clearReadData();
                                this.resetWriteData();

                                // This follows the offline teardown but hides treeViewContainer
                                // instead of ucIOView, calls resetParameterState instead of the
                                // search and favourite resets, and leaves the home page menu state
                                // unchanged.
                                this.DataContext = null;
                                datagridParameters.Visibility = Visibility.Collapsed;
                                treeViewContainer.Visibility = Visibility.Collapsed;
                                dockpanelInfo.Visibility = Visibility.Hidden;
                                dpInnerBar.Visibility = Visibility.Collapsed;
                                this.btnexpandParamHelp.Visibility = Visibility.Collapsed;

                                this.mParameterCollection.Clear();
                                this.mParameterModelListToRead.Clear();
                                this.mWriteParameterCollection.Clear();
                                this.mParameterModelListToWrite.Clear();
                                this.mDependantParameterCollection.Clear();

                                this.hideProductInfo();
                                DisableControls(mHomePage);
                                this.closeProject();
                            }
                            break;
                    }
                }
            }
            else if (mMode == FunctionMode.OFFLINE && status == (int)ErrorCodes.PROJECT_FAMILY_MISMATCH)
            {
                // In offline mode a family mismatch closes the device and restarts the
                // controller's auto-connect engine with this control passed in. Sleep then blocks
                // the calling thread for one second before returning.
                this.CloseDevice();
                this.mController.StartAutoConnectEngine(this);
                System.Threading.Thread.Sleep(1000);
            }

            return retVal;
        }

        /// <summary>
        /// Full teardown of the displayed data: it unregisters reads, clears special parameters in
        /// the engine, empties the status lists, closes message boxes, drops pending writes and
        /// hides the data panels. Unlike closeProject it neither closes a device nor changes
        /// mProjectInfo. mTempQWCollection is cleared here and nowhere else in this file.
        /// </summary>
        private void resetView()
        {
            // resetParameterState and clearReadData run before mParameterCollection is cleared
            // further down, so the keys they walk still exist.
            this.resetParameterState();
            this.clearReadData();
            this.clearSpecialParameterInEngine();
            this.clearStatusListUI();
            this.CloseMessageBoxes();
            this.resetWriteData();

            this.DataContext = null;
            this.datagridParameters.Visibility = Visibility.Collapsed;
            this.treeViewContainer.Visibility = Visibility.Collapsed;
            this.dockpanelInfo.Visibility = Visibility.Hidden;
            this.resetStatusInfo();
            this.hideStatusInfo();
            this.dpInnerBar.Visibility = Visibility.Collapsed;
            this.btnexpandParamHelp.Visibility = Visibility.Collapsed;

            // The connected-info panel is updated only when a status view exists and a project key
            // is set; the code -204 is passed through unchanged.
            if ((this.mStatusView != null) && (!string.IsNullOrEmpty(this.mProjectInfo.DeviceKey)))
            {
                this.mStatusView.updateConnectedInfoUIPanel(-204);
            }

            this.mParameterCollection.Clear();
            this.mParameterModelListToRead.Clear();
            this.mWriteParameterCollection.Clear();
            this.mTempQWCollection.Clear();
            this.mParameterModelListToWrite.Clear();
            this.mDependantParameterCollection.Clear();
            this.hideProductInfo();
            DisableControls(mHomePage);
        }

        /// <summary>
        /// The device is closed and the archive is written while mProjectInfo.DeviceKey still holds
        /// its value. The key is cleared afterwards only in OFFLINE and ONLINE mode, so in
        /// SERVICETEST the project key survives.
        /// </summary>
        private void closeProject()
        {
            // The project device is closed with the project key, whereas CloseDevice below closes
            // the connected device key.
            mController.closeDevice(this.mProjectInfo.DeviceKey);
            this.createCbk.CreateCBKFromZip(this.mProjectInfo);

            if (mMode == FunctionMode.OFFLINE)
            {
                this.mProjectInfo.DeviceKey = string.Empty;
            }
	        if (mMode == FunctionMode.ONLINE)
            {
                this.mProjectInfo.DeviceKey = string.Empty;
            }
        }

        /// <summary>
        /// Closes the connected device, resets the controller's connection info and the status
        /// view, and sets mIsFirstTimeLoad so that the next group expansion looks up dependent
        /// parameters again. Each mode branch then adjusts its panels and replaces
        /// mConnectedDeviceInfo with a fresh instance, so the old device key and name are gone once
        /// this returns. Last, popup windows are closed by their Tag.
        /// </summary>
        public void CloseDevice()
        {
            mISCompareSettingClicked = false;
            // The compare button is disabled through a Background-priority dispatcher call, so
            // this runs after the rest of this method.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                this.btnCompareSetfile.IsEnabled = false;
            }));
            string[] vcpPorts = null;
            // GetVCPPorts is called for its return code; the port list itself is not used. A
            // PORT_DETECTING result decides below whether the no-data panel is shown and the
            // progress indicator is hidden.
            int ret = mController.GetVCPPorts(out vcpPorts);
            // The device is closed with the connected key before mConnectedDeviceInfo is replaced
            // in the mode branches; replacing it first would lose the key.
            mController.closeDevice(this.mConnectedDeviceInfo.DeviceKey);
            mController.ResetConnectedDeviceInfo();
            mStatusView.Reset();
            // Setting this to true makes addReadParameter_AfterDataGridExpansion fetch dependent
            // parameters again on the next expansion after a reconnect.
            mIsFirstTimeLoad = true;
            mIsFav_Search_Logs_Clicked = false;

            if (mMode == FunctionMode.ONLINE)
            {
                // In online mode the no-data panel is shown here only while port detection is
                // running and no project is loaded.
                if (ret == (int)ErrorCodes.PORT_DETECTING && mProjectInfo.DeviceKey == string.Empty)
                {
                    stackNoData.Visibility = Visibility.Visible;
                    hideProgress();
                }
                 this.mConnectedDeviceInfo = new ConnectedDeviceInfo();
                this.tabctrlST.Visibility = Visibility.Collapsed;
                if (mProjectInfo.DeviceKey == string.Empty)
                {
                    this.showNoData();
                }
                this.mHomePage.UpdateMenuStateFor("OfflineDeviceNotConnected");
                this.mHomePage.hideProgressText();
            }

            if (mMode == FunctionMode.OFFLINE)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.mStatusView.updateConnectedInfoUIPanel((int)ErrorCodes.SUCCESS);
                }));
                this.mConnectedDeviceInfo = new ConnectedDeviceInfo();
                this.updateOfflineState();                
            }

            if (mMode == FunctionMode.SERVICETEST)
            {
                stackNoData.Visibility = Visibility.Visible;
                datagridParameters.Visibility = Visibility.Collapsed;
                alarmDetailsContainer.Visibility = Visibility.Collapsed;
                this.clearSelectedTreeNode();
                this.mHomePage.hideProgressText();
                if (ret == (int)ErrorCodes.PORT_DETECTING)
                {
                    stackNoData.Visibility = Visibility.Visible;
                    hideProgress();
                }
                // Name0 is read before mConnectedDeviceInfo is replaced at the end of this branch.
                // AK-CC55 is compared case-sensitively, while AK-CC25 is compared after
                // upper-casing.
                if (this.mConnectedDeviceInfo.Name0 == "AK-CC55" || this.mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
                {
                    hideSTControls();
                }
                else
                {
                    dockPanelStatusInfo.Visibility = Visibility.Collapsed;
                }
                this.mConnectedDeviceInfo = new ConnectedDeviceInfo();
                this.updateSTState();
            }

            // These two panels are collapsed in every mode.
            this.tabctrlST.Visibility = Visibility.Collapsed;
            this.NotSupportedcontroller.Visibility = Visibility.Collapsed;
            // Windows are matched by Tag. In service test mode the quick wizard, message box and
            // compare report windows are closed, and a NewFileWindow is closed in any mode.
            // Closing any of them clears the three popup-open flags.
            foreach (System.Windows.Window win in Application.Current.Windows)
            {
                if (win.Tag != null)
                {
                    if ((mMode == FunctionMode.SERVICETEST && (win.Tag.ToString() == "QuickWizardWindow" || win.Tag.ToString() == "MessageBox" || win.Tag.ToString() == "CompareReport")) || (win.Tag.ToString() == "NewFileWindow"))
                    {
                        win.Close();
                        mQuickWizardOpen = false;
                        mCompareSettingsOpen = false;
                        mIsMainSwitchPopupOpened = false;
                    }
                }
            }
        }

        /// <summary>
        /// Collapses the service test tree, grid, alarm, IO, manual and quick setting controls and
        /// moves the tab control back to its first tab; CloseDevice uses it only for the AK-CC55
        /// and AK-CC25 names.
        /// </summary>
        private void hideSTControls()
        {
            treeViewContainer.Visibility = Visibility.Collapsed;
            dockPanelStatusInfo.Visibility = Visibility.Collapsed;
            datagridParameters.Visibility = Visibility.Collapsed;
            this.bdrActiveAlarm.Visibility = Visibility.Collapsed;
            txtApplicationManual.Visibility = Visibility.Collapsed;
            btnQuickSetting.Visibility = Visibility.Collapsed;
            ucAlarmView.Visibility = Visibility.Collapsed;
            ucIOView.Visibility = Visibility.Collapsed;
            tabctrlST.SelectedIndex = 0;
        }

        #endregion [ViewClose]

        #region[Button Click Events]

        /// <summary>
        /// Logs the usage entry and disables the no-data button only when a status view exists;
        /// this handler does not start a connection itself.
        /// </summary>
        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Connect");
            if (this.mStatusView != null)
            {
                this.btnNoData.IsEnabled = false;
            }
        }

        /// <summary>
        /// For each key, sets IsFavourite on the parameter and FavouritesValue on its read model,
        /// then adds the key to or removes it from the favourites group through the controller,
        /// which receives mParameterCollection by ref. Every key must exist in both
        /// mParameterCollection and mParameterModelListToRead, or the indexers throw.
        /// </summary>
        private void favourite(List<string> keyList, string name0, bool isChecked, string groupName, string deviceKey)
        {
            foreach (var key in keyList)
            {
                var param = mParameterCollection[key];

                // For AK-CC55 and AK-CC25 the group comes from each parameter's group column
                // instead of the grid row's group name.
                if (name0.ToUpper() == "AK-CC55" || name0.ToUpper() == "AK-CC25")
                {
                    param.GetColumnValue(mGroupColumnName, out groupName);
                }

                // groupNameCheck drops the segment before the first '|' and joins the rest with
                // '-': "X|Tmp|Ctl" becomes "Tmp-Ctl". A name without '|' passes through unchanged,
                // so reusing groupName on later keys gives the same result.
                groupName = groupNameCheck(groupName);

                if (isChecked)
                {
                    param.IsFavourite = true;
                    var paramModel = mParameterModelListToRead[key];
                    paramModel.FavouritesValue = true;
                    mController.AddtoFavouritesGroup(groupName, key, deviceKey, ref mParameterCollection);
                }
                else
                {
                    param.IsFavourite = false;
                    var paramModel = mParameterModelListToRead[key];
                    paramModel.FavouritesValue = false;
                    mController.RemovefromFavouritesGroup(groupName, key, deviceKey, ref mParameterCollection);
                }
            }
        }

        /// <summary>
        /// Returns each mMultipleKeyList entry whose part before the first '#' equals the base key,
        /// followed by the base key itself. Example: key "r12#2" with list ["r12#1", "r12#2",
        /// "r120#1"] gives base "r12". The Contains filter matches all three entries, the split
        /// comparison keeps "r12#1" and "r12#2", and the result is ["r12#1", "r12#2", "r12"]. With
        /// no match, only the base key is returned.
        /// </summary>
        private List<string> setKeyList(string key)
        {
            List<string> keyToBeChecked = new List<string>();
            key = key.Trim();
            int index = mMultipleKeyList.FindIndex(x => x.StartsWith(key));
            List<string> keyList;
            string[] key_temp;
            if (key.Contains('#'))
            {
                key_temp = key.Split('#');
                key = key_temp[0];
            }
            // Contains is only a loose substring filter; the exact comparison happens on the split
            // below.
            keyList = mMultipleKeyList.FindAll(x => x.Contains(key));
            if (keyList.Count > 0)
            {
                foreach (var item in keyList)
                {
                    string[] item_split = item.Split('#');
                    if (key == item_split[0])
                    {
                        keyToBeChecked.Add(item);
                    }
                }
                keyToBeChecked.Add(key);
            }
            else
            {
                keyToBeChecked.Add(key);
            }

            return keyToBeChecked;
        }

        /// <summary>
        /// Takes the device name and key for the current mode, reads the group and key of the
        /// grid's current row, and applies the checkbox state to that key and all its '#' variants.
        /// Nothing happens while the grid has no current cell.
        /// </summary>
        private void chkFavourites_Click(object sender, RoutedEventArgs e)
        {
            string groupName = string.Empty;
            string key = string.Empty;
            string name0;
            string name1;
            string name2;
            string deviceKey;
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            bool isChecked = (bool)(sender as CheckBox).IsChecked;
            if (datagridParameters.CurrentCell.Item != DependencyProperty.UnsetValue)
            {
                if (datagridParameters.CurrentCell.Item != DependencyProperty.UnsetValue)
                {
                    groupName = (datagridParameters.CurrentCell.Item as ParameterModel).GroupName.ToString();
                    key = (datagridParameters.CurrentCell.Item as ParameterModel).Key.ToString();
                }

                List<string> keyToBeChecked = setKeyList(key);

                favourite(keyToBeChecked, name0, isChecked, groupName, deviceKey);
            }
        }

        /// <summary>
        /// Toggles service test selection for the current row's trimmed key. Nothing happens when
        /// there is no current cell or the row is not a ParameterModel.
        /// </summary>
        private void chkService_Click(object sender, RoutedEventArgs e)
        {
            if (datagridParameters.CurrentCell.Item != DependencyProperty.UnsetValue)
            {
                bool isChecked = (bool)(sender as CheckBox).IsChecked;

                var param = datagridParameters.CurrentCell.Item as ParameterModel;
                if (param != null)
                {
                    string key = param.Key.Trim();
                    updateServideListAndViewModel(key, isChecked);
                }
            }
        }

        /// <summary>
        /// Change(5000, Timeout.Infinite) fires the timer once after five seconds with no repeat,
        /// and calling this again restarts that countdown.
        /// </summary>
        private void showServiceTestToolTip()
        {
            btnServiceTestToolTip.PlacementTarget = this.btnServiceTestMain;
            btnServiceTestToolTip.IsOpen = true;
            mServiceTestButtonHelpClosingTimer.Change(5000, Timeout.Infinite);
        }

        /// <summary>
        /// In service test mode, records the combo box's Tag as the last selected parameter key;
        /// the Tag must be set there, since ToString is called on it.
        /// </summary>
        private void cmbAccessLevel_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (mMode == FunctionMode.SERVICETEST)
            {
                LastSelectedParameterKey = comboBox.Tag.ToString();
            }
        }

        /// <summary>
        /// Same as the keyboard-focus handler but triggered by mouse capture, so the key is
        /// recorded however the box is entered.
        /// </summary>
        private void cmbAccessLevel_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (mMode == FunctionMode.SERVICETEST)
            {
                LastSelectedParameterKey = comboBox.Tag.ToString(); 
            }
        }

        /// <summary>
        /// Port status updates are accepted and ignored.
        /// </summary>
        public void UpdatePortStatus(string Status)
        {
            return;
        }

        /// <summary>
        /// Shows parameter info for the current row when it is a ParameterModel, passing null as
        /// the second argument.
        /// </summary>
        private void datagridParameters_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!(this.datagridParameters == null))
                if (!(this.datagridParameters.CurrentCell.Item == null))
                {
                    ParameterModel param_m = this.datagridParameters.CurrentCell.Item as ParameterModel;
                    if (param_m != null)
                        this.showParameterInfo(param_m, null);
                }
        }

        /// <summary>
        /// Backspace or Delete switches the search button back to its search look. Once the box is
        /// empty, the alarm or IO search is cleared, chosen by comparing the header with the
        /// localized resource strings for the current culture. In the parameter view only Backspace
        /// resets the search and tree selection; Delete does not.
        /// </summary>
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                this.setSearchBtnToSearchUI();
            }

            if (this.txtSearch.Text == "")
            {
                if (this.mHeaderTextST == this.mResourceMgr.GetString("Alarms", this.mCultureKey))
                {
                    this.resetAlarmSearchState();
                }
                else if (this.mHeaderTextST == this.mResourceMgr.GetString("InputOutput", this.mCultureKey))
                {
                    this.resetIOSearchState();
                }
                else if (e.Key == Key.Back)
                {
                    this.resetSearchState();
                    this.clearSelectedTreeNode();
                }
            }
        }

        private void ucParameterDisplay_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The single object argument fits a TimerCallback. The tooltip is closed through
        /// Dispatcher.Invoke, so the change runs on the UI thread and the caller waits until it is
        /// done.
        /// </summary>
        private void closeServiceTestToolTip(Object p_useless)
        {
            this.Dispatcher.Invoke(new Action(() => { btnServiceTestToolTip.IsOpen = false; }));
        }

        /// <summary>
        /// The three plotting checkbox handlers differ only in which grid they read: input, output
        /// or alarm.
        /// </summary>
        private void ChkSelectParametersForPlotting_Click_Input(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isChecked = (bool)(sender as CheckBox).IsChecked;
            parameterPlottingInput(isChecked);
        }

        private void ChkSelectParametersForPlotting_Click_Output(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isChecked = (bool)(sender as CheckBox).IsChecked;
            parameterPlottingOutput(isChecked);
        }

        private void ChkSelectParametersForPlotting_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isChecked = (bool)(sender as CheckBox).IsChecked;
            parameterPlotting(isChecked);
        }

        /// <summary>
        /// The current cell only gates the action; the key is taken from mAlarmList at the grid's
        /// SelectedIndex, so the grid's row order must match the enumeration order of mAlarmList.
        /// </summary>
        private void parameterPlotting(bool isChecked)
        {
            if (dataGridAlarm.CurrentCell.Item is StatusModel status)
            {
                int selectedIndex = dataGridAlarm.SelectedIndex;
                var key = mAlarmList.ElementAt(selectedIndex).Key.Trim();
                updateServideListAndViewModel(key, isChecked);
            }
        }    

        /// <summary>
        /// VarName must be a key of mInputList as it stands; the lookup uses the untrimmed name,
        /// but the trimmed name is passed on.
        /// </summary>
        private void parameterPlottingInput(bool isChecked)
        {
            if (dataGridInput.CurrentCell.Item is StatusModel status)
            {
                if (this.mInputList.ContainsKey(status.VarName))
                {
                    var key = status.VarName.Trim();
                    updateServideListAndViewModel(key, isChecked);
                }
            }
        }

        private void parameterPlottingOutput(bool isChecked)
        {
            if (dataGridOutput.CurrentCell.Item is StatusModel status)
            {
                if (this.mOutputList.ContainsKey(status.VarName))
                {
                    var key = status.VarName.Trim();
                    updateServideListAndViewModel(key, isChecked);
                }
            }
        }

        /// <summary>
        /// Adds or removes the base key (text before '#') in mListServiceParams, then sets
        /// IsSelectedForPlotting on the read models of the key variants gathered by
        /// checkDuplicateKey. The same flag is mirrored onto the matching status model. The tooltip
        /// is shown only when the first key goes into an empty list.
        /// </summary>
        private void updateServideListAndViewModel(string key, bool isChecked)
        {
            var keyToBeChecked = new List<string>();
            key = key.Trim();
            checkDuplicateKey(ref keyToBeChecked, key);
            string key_temp = getInputKey(key);
            // Removal happens only when the box is unchecked and the base key is present; in every
            // other case the base key is added if it is absent.
            if (!isChecked && mListServiceParams.Contains(key_temp))
            {
                mListServiceParams.Remove(key_temp);
            }
            else
            {
                if (!mListServiceParams.Contains(key_temp))
                {
                    if (mListServiceParams.Count == 0)
                    {
                        showServiceTestToolTip();
                    }
                    mListServiceParams.Add(key_temp.Trim());
                }
            }

            // Variant keys without a read model are skipped without error.
            keyToBeChecked.Where(paramKey => mParameterModelListToRead.ContainsKey(paramKey)).ToList().ForEach(paramKey =>
            {
                var param_m = mParameterModelListToRead[paramKey];

                param_m.IsSelectedForPlotting = isChecked;
            });

            StatusModel statusModel = null;

            // Lists are searched in the order input, output, alarm, and the first match wins.
            if (mInputList.ContainsKey(key_temp))
            {
                 statusModel = mInputList[key_temp];
            }
            else if (mOutputList.ContainsKey(key_temp))
            {
                 statusModel = mOutputList[key_temp];
            }
            else if (mAlarmList.ContainsKey(key_temp))
            {
                 statusModel = mAlarmList[key_temp];
            }
            if (statusModel != null)
            {
                statusModel.IsSelectedForPlotting = isChecked;
            }
        }

        /// <summary>
        /// Returns the text before the first '#', so "r12#2" gives "r12"; a key without '#' is
        /// returned unchanged.
        /// </summary>
        private string getInputKey(string key)
        {
            var retKey = key;
            if (key.Contains('#'))
            {
                var key_temp = key.Split('#');
                retKey = key_temp[0];
            }

            return retKey;
        }
        #endregion[Button Click Events]

        #region[Expander Expanded/Collapsed]
        /// <summary>
        /// Only in service test mode, for families outside pnuSupportedFamilies and while no chart
        /// is open, does expanding a group register reads for its parameters. Expanders with any
        /// name other than "datagridExpander" are ignored.
        /// </summary>
        private void datagridExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (mMode == FunctionMode.SERVICETEST && !Dorrevia.Framework.Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
            {
                Expander expander = (Expander)e.Source;

                if (!IsChartOpen)
                {
                    if (expander.Name == "datagridExpander")
                    {
                        // The group name is the text of the first TextBlock inside the expander's
                        // first StackPanel.
                        var sp = FindVisualChild<StackPanel>(expander);
                        if (sp != null)
                        {
                            this.addReadParameter_AfterDataGridExpansion(sp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers each key of the named group for reading under getDeviceKey() and collects the
        /// found parameters. It then runs executeRule on each of them with its current value as a
        /// string. Keys missing from mParameterCollection are collected as null entries.
        /// Dictionary.Add throws if getParameterKeysUnder returns the same key twice.
        /// </summary>
        public void addReadParameter_AfterDataGridExpansion(StackPanel sp)
        {
            string deviceKey = getDeviceKey();
            IParameter param;
            Dictionary<string, IParameter> filteredDeviceParameterCollection = new Dictionary<string, IParameter>();
            var tb = FindVisualChild<TextBlock>(sp);
            var groupName = tb.Text;
            var keyList = getParameterKeysUnder(groupName);

            int cnt = 0;
            for (; cnt < keyList.Count; cnt++)
            {
                this.mController.AddReadParameter(deviceKey, keyList[cnt].ToString());
                string param_key = keyList[cnt].ToString();
                this.mParameterCollection.TryGetValue(param_key, out param);
                filteredDeviceParameterCollection.Add(param_key, param);
                // param.Value must be non-null here, since ToString is called on it.
                if (param != null)
                    this.executeRule(param_key, param.Value.ToString(), param);
            }

            // mIsFirstTimeLoad is set true by CloseDevice and false here, so dependent parameters
            // are computed once per connection, from the first group expanded. The out argument
            // replaces mDependantParameterCollection before those parameters are registered.
            if (mIsFirstTimeLoad && !string.IsNullOrEmpty(deviceKey))
            {
                this.mController.GetDependentParameterfromVisibility(deviceKey, groupName, filteredDeviceParameterCollection, out this.mDependantParameterCollection);
                mIsFirstTimeLoad = false;
                this.addDependentParameters_ToReadParameters(this.mDependantParameterCollection);
            }

        }
        /// <summary>
        /// The parameter shadows the field of the same name, so the passed dictionary is used. Its
        /// keys are registered under the connected device key, not under getDeviceKey().
        /// </summary>
        private void addDependentParameters_ToReadParameters(Dictionary<string, IParameter> mDependantParameterCollection)
        {
            if (mDependantParameterCollection.Count > 0)
            {
                foreach (KeyValuePair<string, IParameter> entry in mDependantParameterCollection)
                {
                    mController.AddReadParameter(this.mConnectedDeviceInfo.DeviceKey, entry.Key);
                }
            }
        }

        /// <summary>
        /// Mirrors the Expanded handler under the same conditions by unregistering the group's
        /// keys; dependent parameters registered at the first expansion are not removed here.
        /// </summary>
        private void datagridExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            if (mMode == FunctionMode.SERVICETEST && !Dorrevia.Framework.Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
            {
                Expander ex = (Expander)e.Source;
                string deviceKey = getDeviceKey();
                if (!IsChartOpen)
                {
                    if (ex.Name == "datagridExpander")
                    {
                        var sp = FindVisualChild<StackPanel>(ex);
                        if (sp != null)
                        {
                            var tb = FindVisualChild<TextBlock>(sp);
                            var groupName = tb.Text;
                            var keyList = getParameterKeysUnder(groupName);
                            for (int cnt = 0; cnt < keyList.Count; cnt++)
                            {
                                this.mController.RemoveReadParameter(deviceKey, keyList[cnt].ToString());
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Drops the segment before the first '|' and joins the rest with '-'. "A|B|C" gives "B-C",
        /// "A|" gives an empty string, and a name without '|' is returned as is.
        /// </summary>
        private string groupNameCheck(string groupNameToBeChecked)
        {
            string groupName = groupNameToBeChecked;
            if (groupNameToBeChecked.Contains("|"))
            {
                string[] temp = groupNameToBeChecked.Split('|');
                string[] temp2 = temp.Where((source, index1) => index1 != 0).ToArray();
                groupName = string.Join("-", temp2);
            }
            return groupName;
        }

        /// <summary>
        /// Scans a snapshot of all parameters, reading the key and group columns by the configured
        /// column names. Each group is normalised through groupNameCheck before comparison, so
        /// callers must pass the normalised form. Keys are trimmed, empty keys are skipped, and the
        /// order follows the enumeration of mParameterCollection.
        /// </summary>
        private ArrayList getParameterKeysUnder(string groupName)
        {
            ArrayList keyList = new ArrayList();
            foreach (IParameter param in mParameterCollection.Values.ToList())
            {
                param.GetColumnValue(mKeyColumnName, out string key);
                param.GetColumnValue(mGroupColumnName, out string pgroupName);
                if (groupName == groupNameCheck(pgroupName))
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        keyList.Add(key.Trim());
                    }
                }
            }
            return keyList;
        }

        #endregion[Expander Expanded/Collapsed]
    }
}
