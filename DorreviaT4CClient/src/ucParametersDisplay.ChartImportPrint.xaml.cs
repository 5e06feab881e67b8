/*
 * Handles chart launch, file import, printing, update notifications and home-page event wiring for
 * the parameter display control, as members of one partial class that share its fields. Starting a
 * chart stops the device's read/write engine, clears pending read and write data, builds a
 * ChartView and locks most of the page. UpdateChartOpenState(false) later unlocks the page and
 * refreshes the read list. Import and print first go through checkAndSave, then reopen a project,
 * apply a device file's values as one write batch, or queue a print on the WPF dispatcher.
 * addHandlers subscribes to HomePage events and records each delegate in mDelegateList, so
 * removeHandlers can unsubscribe them by method name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Text;
using System.Threading;
using System.Windows.Input;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Net.Http;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.Win32;
using System.Globalization;

namespace Dorrevia.T4CClient
{
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        #region Private Members

        /// <summary>
        /// To launch the chart engine
        /// </summary>
        private void btnServiceTest_Click(object sender, RoutedEventArgs e)
        {
            // Entry point of the chart. After logging usage and hiding the notification panel, it
            // makes three checks: IsChartOpen must be clear, at least one service parameter must
            // be selected, and the selection must not exceed 10, or 20 for EKE-100 and EKE-110.
            // Engines are stopped and the chart is built only when all three checks pass.
            mLogFile.LogUsageData("Chart");
            mNotification.Hide();
            if (!IsChartOpen)
            {
                string name0, name1, name2, name4, name5, deviceKey;
                string name3 = null;
                // name0 is the family name that the parameter limits and the AK-CC55 case below
                // test against.
                getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out name3, out name4,
                     out name5, out deviceKey);
                if (mListServiceParams.Count > 0)
                {
                    // Example: 15 parameters on an EKE-100 skip this branch and the next one,
                    // since 15 is not above 20, and the chart launches. 15 parameters on any other
                    // family show the ten-parameter message and return.
                    if (mListServiceParams.Count > 10 && name0 != "EKE-100" && name0 != "EKE-110")
                    {
                        string message = mResourceMgr.GetString("PleaseSelectOnly_Ten_Parameters", mCultureKey);
                        MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    else if (mListServiceParams.Count > 20 && (name0 == "EKE-100" || name0 == "EKE-110"))
                    {

                        string message = mResourceMgr.GetString("PleaseSelectOnly_Twenty_Parameters", mCultureKey);
                        MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        #region read engine stop
                        // The read/write engine is stopped and then polled with Thread.Sleep(0)
                        // until it no longer reports running, so the chart is built only after
                        // that engine has stopped for this deviceKey. The click handler waits in
                        // this loop for as long as the stop takes.
                        if (mController.IsReadWriteEngineRunning(deviceKey))
                        {
                            mController.StopReadWriteEngine(deviceKey);
                            while (mController.IsReadWriteEngineRunning(deviceKey))
                            {
                                Thread.Sleep(0);
                            }
                            handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Chart");
                            
                        }
                        #endregion
                        // Pending writes, read data, the service-test tooltip and special engine
                        // parameters are cleared before the chart takes over the device.
                        resetWriteData();
                        clearReadData();
                        closeServiceTestToolTip(null);
                        clearSpecialParameterInEngine();

                        #region launch chart engine
                        // Every dependency and name is set before Init. The chart is always
                        // created in its live CHART mode, whatever the current mode.
                        mChartView = new ChartView();
                        mChartView.SetHomePage(mHomePage);
                        mChartView.SetIPRODUCTCONFIG(mProductConfig);
                        mChartView.SetIMAPMGR(mMapMgr);
                        mChartView.SetName0(name0);
                        mChartView.SetName1(name1);
                        mChartView.SetName2(name2);
                        // For AK-CC55 (tested in any case), only the first eight characters of
                        // name3 reach the chart, so name3 must hold at least eight characters for
                        // that family. Every other family passes name3 unchanged.
                        name3 = (name0.ToUpper() == "AK-CC55") ? name3.Substring(0, 8).ToString() : name3.ToString();

                        mChartView.SetName3(name3);
                        mChartView.SetName4(name4);
                        mChartView.SetName5(name5);

                        mChartView.SetParentView(this);
                        mChartView.SetParameterCollection(mParameterCollection);
                        mChartView.SetICONROLLER(mController);
                        mChartView.SetDeviceKey(deviceKey);
                        mChartView.SetMode(FunctionMode.CHART);
                        mChartView.Init();
                        #endregion
                        mPreviousConnectedInfo = mConnectedDeviceInfo;
                     
                            #region update the alarm list collection to be used in chart engine for graph plotting

                            // For AK-CC55 (exact match) and AK-CC25 (any case), the chart also
                            // receives one flat list of keys: inputs first, then outputs, then
                            // alarms, each in its collection's enumeration order. Example: 2
                            // inputs, 1 output and 3 alarms give a six-entry list with the output
                            // key at index 2. Other families receive no alarm list.
                            if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
                            {
                               List<string> _alarmList = new List<string>();
                                for (int i = 0; i < mInputList.Count; i++)
                                {
                                    _alarmList.Add(mInputList.ElementAt(i).Key);
                                }
                                for (int i = 0; i < mOutputList.Count; i++)
                                {
                                    _alarmList.Add(mOutputList.ElementAt(i).Key);
                                }
                                for (int i = 0; i < mAlarmList.Count; i++)
                                {
                                    _alarmList.Add(mAlarmList.ElementAt(i).Key);
                                }

                                mChartView.SetAlarmList(_alarmList);
                            }




                            #endregion
                            mChartView.SetParameterList(mListServiceParams);
                        mChartView.DisplayDialog();
                        // IsChartOpen is set once the dialog is shown. Until
                        // UpdateChartOpenState(false), every further click of this button only
                        // shows the close-chart warning, and NotificationActivate returns at once.
                        IsChartOpen = true;
                        // These buttons, the home-page buttons, the service-test grids and the two
                        // tabs stay disabled or hidden while the chart is open.
                        // UpdateChartOpenState(false) reverses most of this, but it leaves
                        // btnCompareSetfile and the notification button untouched and sets
                        // btnConvSetfile to disabled, not enabled.
                        btnCompareSetfile.IsEnabled = false;
                        btnServiceTestMain.IsEnabled = false;
                        btnQuickSetting.IsEnabled = false;
                        btnConvSetfile.IsEnabled = false;
                        ((HomePage)mHomePage).NotificationButton.IsEnabled = false;
                        ((HomePage)mHomePage).btnHome.IsEnabled = false;
                        ((HomePage)mHomePage).btnOpen.IsEnabled = false;
                        dgcolServicetest.Visibility = System.Windows.Visibility.Collapsed;
                        dataGridInputServicetest.Visibility = System.Windows.Visibility.Collapsed;
                        dataGridOutputServicetest.Visibility = System.Windows.Visibility.Collapsed;
                        dataGridAlarmServicetest.Visibility = System.Windows.Visibility.Collapsed;
                        tabAlarms.IsEnabled = false;
                        tabAlarms.Opacity = 0.5;
                        tabInputOutput.IsEnabled = false;
                        tabInputOutput.Opacity = 0.5;

                    }
                }
                else
                {
                    // Reached when no service parameter is selected at all.
                    string message = mResourceMgr.GetString("PleaseSelectParametersPlot", mCultureKey);
                    MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                // Only one chart may be open at a time, so a second launch is refused with a
                // warning.
                string message = mResourceMgr.GetString("Msg_UnableToCompleteYourRequestCloseChart", mCultureKey);
                MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Stores the flag, and with true nothing else happens. With false, the page is unlocked
        /// and each selected service parameter is passed back through updateServideListAndViewModel
        /// with true. Families in pnuSupportedFamilies then get their dependent parameters added,
        /// and readRefresh runs last.
        /// </summary>
        public void UpdateChartOpenState(bool IsChartOpen)
        {
            this.IsChartOpen = IsChartOpen;
            if (!this.IsChartOpen)
            {
                btnServiceTestMain.IsEnabled = true;
                btnQuickSetting.IsEnabled = true;
                btnConvSetfile.IsEnabled = false;
                dgcolServicetest.Visibility = System.Windows.Visibility.Visible;
                dataGridInputServicetest.Visibility = System.Windows.Visibility.Visible;
                dataGridOutputServicetest.Visibility = System.Windows.Visibility.Visible;
                dataGridAlarmServicetest.Visibility = System.Windows.Visibility.Visible;
                ((HomePage)mHomePage).btnOpen.IsEnabled = true;
                ((HomePage)mHomePage).btnHome.IsEnabled = true;
                tabAlarms.IsEnabled = true;
                tabAlarms.Opacity = 1;
                tabInputOutput.IsEnabled = true;
                tabInputOutput.Opacity = 1;

                for (int i = 0; i < mListServiceParams.Count; i++)
                {
                    updateServideListAndViewModel(mListServiceParams[i], true);
                }


                if (Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                {
                    addDependentParameters_ToReadParameters(mParameterCollection);
                }

                // readRefresh comes after the dependent parameters are added, so they are part of
                // the refreshed read set.
                readRefresh();
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested against T before the search
        /// descends into it, and a child's whole subtree is searched before its next sibling.
        /// Returns the first match, or null when there is none. Example: for parent &gt; Border
        /// &gt; (Grid &gt; TextBox, TextBox), asking for TextBox returns the one inside the Grid.
        /// </summary>
        private T FindVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = FindVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Undoes addHandlers by removing each delegate in mDelegateList from the HomePage event
        /// whose handler method has the same name. Nothing happens when mHomePage is null, and
        /// mDelegateList keeps its entries afterwards.
        /// </summary>
        public void removeHandlers()
        {
            if (mHomePage != null)
            {
                foreach (Delegate _del in mDelegateList)
                {
                    // Matching is by handler method name, so each string must equal the method
                    // name exactly, including the capital U in UcParametersDisplay_Open. A
                    // delegate whose name matches none of them is skipped. Removal works with the
                    // recorded instances because a delegate for the same method on the same object
                    // compares equal to the subscribed one.
                    if (_del.Method.Name == "ucParametersDisplay_Home")
                    {
                        ((HomePage)mHomePage).Home -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "UcParametersDisplay_Open")
                    {
                        ((HomePage)mHomePage).Open -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_Save")
                    {
                        ((HomePage)mHomePage).Save -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_SaveAs")
                    {
                        ((HomePage)mHomePage).SaveAs -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_Print")
                    {
                        ((HomePage)mHomePage).Print -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_Download")
                    {
                        ((HomePage)mHomePage).Download -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_Upload")
                    {
                        ((HomePage)mHomePage).Upload -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_Enable")
                    {
                        ((HomePage)mHomePage).Enable -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_Disable")
                    {
                        ((HomePage)mHomePage).Disable -= (EventHandler)_del;
                    }
                    else if (_del.Method.Name == "ucParametersDisplay_ToggleReadEngine")
                    {
                        ((HomePage)mHomePage).ToggleReadEngine -= (EventHandler)_del;
                    }
                }
            }
        }

        /// <summary>
        /// Disable controls offline and online based on the condition
        /// </summary>
        /// <param name="IHOMEPAGE"></param>
        /// <returns></returns>
        public int DisableControls(IHomePage IHOMEPAGE)
        {
            // Returns 1 whenever IHOMEPAGE is non-null, even if no mode branch applies; otherwise
            // it returns 0 without touching any control. sepHome is enabled before the
            // mode-specific disabling.
            int returnValue = 0;
            if (IHOMEPAGE != null)
            {
                ((HomePage)IHOMEPAGE).sepHome.IsEnabled = true;

                // Only offline also disables Copy to OEM. In service test controls are disabled
                // only while a chart is open.
                if (mMode == FunctionMode.OFFLINE)
                {
                    btnSearchParameters.IsEnabled = false;
                    txtSearch.IsEnabled = false;
                    btnFactoryReset.IsEnabled = false;
                    btnQuickSetting.IsEnabled = false;
                    btnConvSetfile.IsEnabled = false;
                    btnCopyToOEM.IsEnabled = false;
                }
                if (mMode == FunctionMode.ONLINE)
                {
                    btnSearchParameters.IsEnabled = false;
                    txtSearch.IsEnabled = false;
                    btnFactoryReset.IsEnabled = false;
                    btnQuickSetting.IsEnabled = false;
                    btnConvSetfile.IsEnabled = false;
                }
                // In service test with no chart open, no control is disabled here; only sepHome
                // changes.
                if (mMode == FunctionMode.SERVICETEST && mIsChartOpen)
                {
                    btnSearchParameters.IsEnabled = false;
                    txtSearch.IsEnabled = false;
                    btnServiceTestMain.IsEnabled = false;
                    btnQuickSetting.IsEnabled = false;
                    btnConvSetfile.IsEnabled = false;
                    btnCompareSetfile.IsEnabled = false;
                }
                returnValue = 1;
            }
            return returnValue;

        }

        /// <summary>
        /// Enbale controls offline and online based on the current conditions
        /// </summary>
        /// <param name="IHOMEPAGE"></param>
        /// <returns></returns>
        public int EnableControls(IHomePage IHOMEPAGE)
        {
            // Uses the same return rule as DisableControls: 1 for a non-null IHOMEPAGE, 0
            // otherwise. Offline and online restore search, factory reset and quick setting.
            // btnCopyToOEM, which DisableControls turns off offline, is not re-enabled here.
            int returnValue = 0;
            if (IHOMEPAGE != null)
            {
                if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
                {
                    btnSearchParameters.IsEnabled = true;
                    txtSearch.IsEnabled = true;
                    btnFactoryReset.IsEnabled = true;
                    btnQuickSetting.IsEnabled = true;
                    // A null or empty project DeviceKey leaves btnConvSetfile in whatever state it
                    // already had.
                    if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                    {
                        btnConvSetfile.IsEnabled = true;
                    }

                }
                if (mMode == FunctionMode.SERVICETEST)
                {
                    btnSearchParameters.IsEnabled = true;
                    txtSearch.IsEnabled = true;
                    btnServiceTestMain.IsEnabled = true;
                    // In service test these two buttons are hidden rather than disabled. Quick
                    // setting returns only when no chart is open.
                    btnConvSetfile.Visibility = System.Windows.Visibility.Collapsed;
                    btnCopyToOEM.Visibility = System.Windows.Visibility.Collapsed;
                    if (!mIsChartOpen)
                    {
                        btnQuickSetting.IsEnabled = true;
                    }
                }

                returnValue = 1;
            }
            return returnValue;
        }

        public void NotificationActivate(string FWVersion, string device)
        {
            // Ignored while a chart is open. EKE-100 and EKE-110 each set their own availability
            // flag and firmware version, and make their own ready-to-install flag the only one of
            // the pair that is true. KOOLKEY sets its flag, its version and a description. Any
            // other device string changes no flag but still reaches the window logic below.
            if (IsChartOpen) return;
            if (device == "EKE-100")
            {
                mNotification.IsEKE100UpdateAvailable = true;
                mmHomePage.EKE100_Latest_FirmwareVersion = FWVersion;
                mNotification.IsEKE100UpdateReadyToInstall = true;
                mNotification.IsEKE110UpdateReadyToInstall = false;
                mmHomePage.SetEKE100NotificationDescription();
            }

            if (device == "EKE-110")
            {
                mNotification.IsEKE110UpdateAvailable = true;
                mmHomePage.EKE110_Latest_FirmwareVersion = FWVersion;
                mNotification.IsEKE100UpdateReadyToInstall = false;
                mNotification.IsEKE110UpdateReadyToInstall = true;
                mmHomePage.SetEKE110NotificationDescription();
            }

            if (device == "KOOLKEY")
            {
                mNotification.IsKoolKeyUpdateAvailable = true;
                mmHomePage.KoolKey_Latest_FirmwareVersion = FWVersion;
                // Unlike the other messages in this file, this text is built inline rather than
                // read from mResourceMgr.
                mNotification.IsKoolKeyUpdateDescription = "Version " + FWVersion + " is ready to install. Click the button below to begin the update.";
            }

            // The first activation empties clickFromCopytoController, opens the notification
            // window and latches isNotificationActivated. Later activations only update the
            // no-update message visibility and refresh the content.
            if (!mNotification.isNotificationActivated)
            {
                mNotification.clickFromCopytoController = string.Empty;
                mmHomePage.OpenNotificationWindow();
                mNotification.isNotificationActivated = true;
            }
            else
            {
                mNotification.UpdateNoUpdateMessageVisibility();
                mNotification.RefreshContent();
            }
        }

        public void NotificationDeactivate()
        {
            // Clears the three availability flags and the matching checkForUpdate triggered flags,
            // then refreshes the panel. isNotificationActivated and the ready-to-install flags are
            // left as they are, so a later NotificationActivate takes the refresh path rather than
            // opening the window again.
            mNotification.IsEKE100UpdateAvailable = false;
            checkForUpdate.IsEKE100NotificationTriggered = false;
            mNotification.IsEKE110UpdateAvailable = false;
            checkForUpdate.IsEKE110NotificationTriggered = false;
            mNotification.IsKoolKeyUpdateAvailable = false;
            checkForUpdate.IsKoolKeyNotificationTriggered = false;
            mNotification.UpdateNoUpdateMessageVisibility();
            mNotification.RefreshContent();
        }
        #endregion

        #region Private methods

        private void addHandlers()
        {
            ((HomePage)mHomePage).Home += new EventHandler(ucParametersDisplay_Home);
            ((HomePage)mHomePage).Open += new EventHandler(UcParametersDisplay_Open);
            ((HomePage)mHomePage).SaveAs += new EventHandler(ucParametersDisplay_SaveAs);
            ((HomePage)mHomePage).Print += new EventHandler(ucParametersDisplay_Print);
            ((HomePage)mHomePage).Enable += new EventHandler(ucParametersDisplay_Enable);
            ((HomePage)mHomePage).Disable += new EventHandler(ucParametersDisplay_Disable);
            ((HomePage)mHomePage).ToggleReadEngine += new EventHandler(ucParametersDisplay_ToggleReadEngine);

            // These are new delegate instances. removeHandlers relies on delegate equality, not
            // reference identity, to unsubscribe with them.
            mDelegateList.Add(new EventHandler(ucParametersDisplay_Home));
            mDelegateList.Add(new EventHandler(UcParametersDisplay_Open));
            mDelegateList.Add(new EventHandler(ucParametersDisplay_SaveAs));
            mDelegateList.Add(new EventHandler(ucParametersDisplay_Print));
            mDelegateList.Add(new EventHandler(ucParametersDisplay_Enable));
            mDelegateList.Add(new EventHandler(ucParametersDisplay_Disable));
            mDelegateList.Add(new EventHandler(ucParametersDisplay_ToggleReadEngine));

            // Save, Download and Upload are wired only offline and online.
            if (mMode == FunctionMode.OFFLINE)
            {
                ((HomePage)mHomePage).Save += new EventHandler(ucParametersDisplay_Save);
                ((HomePage)mHomePage).Download += new EventHandler(ucParametersDisplay_Download);
                ((HomePage)mHomePage).Upload += new EventHandler(ucParametersDisplay_Upload);


                mDelegateList.Add(new EventHandler(ucParametersDisplay_Save));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Download));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Upload));

                // Enable, Disable and ToggleReadEngine are recorded a second time here. In offline
                // and online modes mDelegateList holds them twice, and removeHandlers issues two
                // removals for each of them.
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Enable));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Disable));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_ToggleReadEngine));
            }
            if (mMode == FunctionMode.ONLINE)
            {
                ((HomePage)mHomePage).Download += new EventHandler(ucParametersDisplay_Download);
                ((HomePage)mHomePage).Upload += new EventHandler(ucParametersDisplay_Upload);
                ((HomePage)mHomePage).Save += new EventHandler(ucParametersDisplay_Save);

                mDelegateList.Add(new EventHandler(ucParametersDisplay_Save));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Download));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Upload));

                mDelegateList.Add(new EventHandler(ucParametersDisplay_Enable));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_Disable));
                mDelegateList.Add(new EventHandler(ucParametersDisplay_ToggleReadEngine));
            }
        }

        private void ucParametersDisplay_ToggleReadEngine(object sender, EventArgs e)
        {
            // Copies the home page's automation-parse flag into mIsAutomationParse and passes it
            // by ref, so whatever value the controller leaves stays in this control's field. The
            // home page's own field is not updated here.
            mIsAutomationParse = ((HomePage)mHomePage).mIsAutomationParse;
            mController.UpdateAutomationDataParse(mConnectedDeviceInfo.DeviceKey, ref mIsAutomationParse);
        }

        private void ucParametersDisplay_Disable(object sender, EventArgs e)
        {
            // Order matters here. The connected-device panel hides and auto-connect stops within
            // this handler, while StopEngine is queued at Background priority and runs only after
            // the handler returns. In service test over BLE, the view is closed with the
            // "Disconnect" source before auto-connect stops.
            UCconnectedcontrol.Visibility = System.Windows.Visibility.Collapsed;
            Application.Current.Dispatcher.BeginInvoke(
                DispatcherPriority.Background,
                    new Action(() => StopEngine()));
            // Over BLE in service test the chart view is also closed.
            if (BleObject.mIsBleConnected && mMode == FunctionMode.SERVICETEST)
            {
                handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Disconnect");
            }
            mController.StopAutoConnectEngine();
        }

        private void ucParametersDisplay_Enable(object sender, EventArgs e)
        {
            // Shows the connected-device panel again and restarts auto-connect, passing this
            // control to the engine.
            UCconnectedcontrol.Visibility = System.Windows.Visibility.Visible;
            mController.StartAutoConnectEngine(this);
          
        }

        private void import()
        {
            // Imports into the open parameter set or opens a project. checkAndSave must return 1
            // before any dialog is shown. After a file is picked, .xml, .cbk, .dpf and .erc files
            // are opened as projects. Any other extension is read as a device file, whose values
            // are written into mParameterCollection and saved as one batch.
            int result;
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = "Open window";
            Dictionary<string, float> fileDictionary = new Dictionary<string, float>();

            // Example: with CommonApplicationData at C:\ProgramData, this yields
            // C:\ProgramData\Appdata\KoolProg\SettingsValue.xml. That settings file receives the
            // last open folder once the user confirms a file.
            string zipFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Get the path of the folder where the file is extracted
            string extractedFolderPath = System.IO.Path.Combine(zipFilePath + @"\Appdata", "KoolProg") + "\\SettingsValue.xml";



            string filePath;
            mController.GetOpenFileLocation(out filePath);
            // Falls back to a fixed configurations folder when the stored location is missing or
            // does not exist.
            if (!Directory.Exists(filePath))
            {
                filePath = "C:\\KoolProg\\Configurations";

            }
            openFileDialog.InitialDirectory = filePath;
            string name0 = null;
            string name1 = null;
            string name2 = null;
            string deviceKey;
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            result = checkAndSave(mMode);
            string fileKey = getDeviceKey();
            if (result == 1)
            {
                try
                {
                    string filterName = string.Empty;
                    // With a project open, the controller builds the filter from the project and
                    // fileKey. With none open, the four project file types are offered.
                    if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                    {
                        #region Get filter
                        mController.GetFolderDlgFilter(mProjectInfo, fileKey, out filterName);
                        openFileDialog.Filter = filterName;
                        #endregion
                    }
                    else
                    {
                        openFileDialog.AddExtension = false;
                        openFileDialog.Filter = "XML File (*.xml)|*.xml" + "|" + "CBK File (*.cbk)|*.cbk" + "|" + "ETC File (*.dpf)|*.dpf" + "|" + "ERC File (*.erc)|*.erc";
                    }

                    getValidFileExtension.IsValidFileExtension(openFileDialog, filterName, mController, false);
                    System.Windows.Forms.DialogResult dialogResult = openFileDialog.ShowDialog();
                    if (dialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        stopHeartBeat();
                        // The extension test is case-sensitive, so a file named X.XML does not
                        // match and takes the device-file import path below.
                        string fileExt = Path.GetExtension(openFileDialog.FileName.ToString());
                        string lastAccessOpenFolderDir;
                        if (fileExt == ".xml" || fileExt == ".cbk" || fileExt == ".dpf" || fileExt == ".erc")
                        {
                            // The chosen path is compared with mProjectInfo.DeviceKey. When they
                            // are equal, the project counts as already open and only a message is
                            // shown.
                            if (openFileDialog.FileName.ToString() != mProjectInfo.DeviceKey)
                            {
                                mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                                openProject(openFileDialog.FileName.ToString());
                            }
                            else
                            {
                                string _message = mResourceMgr.GetString("ProjectAlreadyOpen", mCultureKey);
                                MessageBoxDisplay.Show(_message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                hideProgress();
                            }
                        }
                        else
                        {
                            mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                          

                            #region import logic
                            string deviceFileSWType;
                            // A result of 1 means success; any other code is turned into an error
                            // text below. The lookups further down use PNU text, or the trimmed
                            // parameter name for ETC1HX, as keys into fileDictionary.
                            result = mController.GetDeviceFileModel(deviceKey, openFileDialog.FileName.ToString(),
                                out deviceFileSWType, ref fileDictionary);
                            if (result == 1)
                            {
                                // The file must report the same software type as name1. ETC1HX
                                // files are accepted whatever type they report.
                                if (deviceFileSWType == name1 || name0.ToUpper() == "ETC1HX")
                                {
                                    IParameter iParameter = null;
                                    float iValue =0;
                                    int pnu = 0;
                                    ParameterModel parameterModel = null;
                                    string paramName = string.Empty;
                                    string resolvedValue = string.Empty;
                                    string dataType = string.Empty;
                                    string productConfigMap;
                                    // Column names are resolved through the family's
                                    // PARAMETERDISPLAY map, so the read-only flag, PNU, data type
                                    // and name can be read from each parameter row.
                                    mProductConfig.GetProductConfigInfo(name0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out productConfigMap);
                                    string readOnlyColName;
                                    mMapMgr.GetColumnName(productConfigMap, "ReadOnly", out readOnlyColName);
                                    string pnuColName;
                                    mMapMgr.GetColumnName(productConfigMap, "PNU", out pnuColName);
                                    string dataTypeColName;
                                    mMapMgr.GetColumnName(productConfigMap, "Datatype", out dataTypeColName);
                                    mMapMgr.GetColumnName(productConfigMap, "Name", out mParameterNameColumnName);
                                    foreach (KeyValuePair<string, IParameter> kvp in mParameterCollection)
                                    {
                                        // These two keys are never overwritten from a file.
                                        if (kvp.Key != "Order No Low" && kvp.Key != "Database version")
                                        {
                                            this.mParameterCollection.TryGetValue(kvp.Key, out iParameter);
                                            if (iParameter != null)
                                            {
                                                if (name0.ToUpper() == "ETC1HX")
                                                {
                                                    iParameter.GetColumnValue(mParameterNameColumnName, out paramName);
                                                    fileDictionary.TryGetValue(paramName.ToString().Trim(), out iValue);
                                                }
                                                else
                                                {
                                                    iParameter.GetColumnValue(pnuColName, out pnu);
                                                    fileDictionary.TryGetValue(pnu.ToString(), out iValue);
                                                }

                                                // iValue comes from TryGetValue, which yields 0 when
                                                // the key is absent. Example: a parameter whose PNU
                                                // is not in the file gets Value 0. This assignment
                                                // happens whatever the read-only test below decides.
                                                iParameter.Value = iValue;

                                                this.mParameterModelListToRead.TryGetValue(kvp.Key, out parameterModel);

                                                string readOnlyValue;
                                                iParameter.GetColumnValue(readOnlyColName, out readOnlyValue);
                                                // A value is queued only in two cases: the parameter
                                                // is not in mParameterModelListToRead and its
                                                // ReadOnly column is "0", or it is in that list and
                                                // the column is "2". Example: ReadOnly "0" with a
                                                // model present fails both clauses and is skipped,
                                                // as is any "1".
                                                if ((parameterModel == null && readOnlyValue.Trim().Equals("0")) || (parameterModel != null && readOnlyValue.Trim().Equals("2")))
                                                {
                                                    iParameter.GetColumnValue(dataTypeColName, out dataType);
                                                    if (dataType.ToUpper() == "BIT")
                                                    {
                                                        mController.ResolveValue(deviceKey, iParameter, iParameter.Value.ToString(), out resolvedValue);
                                                        Single.TryParse(resolvedValue, NumberStyles.Float, CultureInfo.InvariantCulture, out iValue);
                                                    }
                                                    // The write collection receives iParameter.Value as
                                                    // text, the same value shown in the row.
                                                    updateRowUI(kvp.Key, iParameter.Value, iParameter, parameterModel, mProjectInfo.DeviceKey); //updates UI only
                                                    addToWriteCollection(kvp.Key, iParameter.Value.ToString(), iParameter, parameterModel);
                                                }
                                            }
                                        }

                                    }
                                    // All queued values are saved in a single SaveCollection call.
                                    // The progress display is hidden and the tree is rebuilt
                                    // whatever the outcome, and a result other than 1 goes to the
                                    // status panel instead of a message box.
                                    result = this.SaveCollection(mWriteParameterCollection, this.operation, fileKey);
                                    hideProgress();
                                    enableState();
                                    getTreeViewItems();
                                    if (result == 1)
                                    {
                                        string message = mResourceMgr.GetString("ImportSuccessfullyCompleted", mCultureKey);
                                        MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        mStatusView.updateConnectedInfoUIPanel(result);
                                    }

                                }
                                else
                                {
                                    // Software type mismatch: the loop above did not run, so
                                    // mParameterCollection is unchanged.
                                    hideProgress();
                                    enableState();
                                    string message = mResourceMgr.GetString("SelectedFileIsNotCompatible", mCultureKey);
                                    MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                            }
                            else
                            {
                                hideProgress();
                                enableState();
                                // The message text comes from the controller's result code. In
                                // offline mode the menu also returns to its not-connected
                                // state.
                                string error = mController.GetErrorDescription(result);
                                MessageBoxDisplay.Show(error, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                if (mMode == FunctionMode.OFFLINE)
                                {
                                    mHomePage.UpdateMenuStateFor("OnlineDeviceNotConnected");
                                }
                            }
                            #endregion                    
                        }
                        // Reached for both project and device files once the dialog is confirmed,
                        // including the already-open case. An exception thrown before this point
                        // skips it.
                        lastAccessOpenFolderDir = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                        mController.SetXMLValue(openFileDialog.FileName, lastAccessOpenFolderDir, "OPENFILEPATH", extractedFolderPath);
                    }
                    else
                    {
                        // Dialog cancelled: the page is re-enabled, along with what
                        // enableSearchandFactory restores.
                        enableState();
                        enableSearchandFactory();
                    }

                }
                catch (Exception ex)
                {
                    // The exception message is prefixed to the corrupted-file text with no
                    // separator. The menu is reset to not connected in every mode, not only
                    // offline.
                    string exMsg = ex.Message;
                    string message = mResourceMgr.GetString("FileMaybeCorrupted", mCultureKey);
                    MessageBoxDisplay.Show((exMsg + message), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    mHomePage.UpdateMenuStateFor("OnlineDeviceNotConnected");
                }
            }
            else
            {
                // checkAndSave returned something other than 1, so no dialog is shown.
                hideProgress();
                enableState();
            }
        }

        private void ucParametersDisplay_Print(object sender, EventArgs e)
        {
            // Handles the home page's Print event. The printing itself is queued at Background
            // priority, below rendering, so the progress text set just before it can be drawn
            // first.
            mLogFile.LogUsageData("Print");

            string PrintOn;

            // Pending writes offline must be saved or dismissed first. A result of 0
            // aborts printing.
            if (mWriteParameterCollection.Count > 0 && mMode == FunctionMode.OFFLINE)
            {
                int result;
                result = checkAndSave(mMode);
                if (result == 0)
                    return;
            }

            PrintOn = string.Empty;
            // Offline, these three families choose between an engineering sheet and a
            // parameter sheet. Any other choice hides the progress display and prints nothing.
            if (mMode == FunctionMode.OFFLINE
                &&
                (mProjectInfo.Name0.ToUpper() == "ERC11X"
                || mProjectInfo.Name0.ToUpper() == "ERC21X" || mProjectInfo.Name0.ToUpper() == "ETC1HX"))
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.ShowDialog();
                PrintOn = printDialog.PrintOn;
                if (PrintOn == "ENGINEER SHEET")
                {
                    // The engineering-sheet branch reads its wait text from
                    // mCommonInfo.objIResource rather than mResourceMgr.
                    mHomePage.showProgressText(mCommonInfo.objIResource.GetResourceString("Pleasewait"));
                    showProgress();
                    Application.Current.Dispatcher.BeginInvoke(
                                  DispatcherPriority.Background,
                                  new Action(() => engineeringSheetPrint()));
                }
                else if (PrintOn == "PARAMETER SHEET")
                {
                    mHomePage.showProgressText(mCommonInfo.objIResource.GetResourceString("Pleasewait"));
                    showProgress();
                    Application.Current.Dispatcher.BeginInvoke(
                                 DispatcherPriority.Background,
                                 new Action(() => print()));
                }
                else
                {
                    mHomePage.hideProgressText();
                    hideProgress();
                }
            }
            else
            {
                // All other modes and families print the parameter sheet directly.
                mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                showProgress();
                Application.Current.Dispatcher.BeginInvoke(
                             DispatcherPriority.Background,
                             new Action(() => print()));
            }
        }

        private void engineeringSheetPrint()
        {
            // Switches the view to the All group at index 0, so every parameter is visible before
            // PrintUtils receives the collections. Errors are only logged, and the finally block
            // hides the progress display and re-enables the page.
            try
            {
                string name0 = getName0();
                showParametersForSelectedGroup(mResourceMgr.GetString("All", mCultureKey), 0);
                Utils.PrintUtils printUtils = Utils.PrintUtils.getInstance(mController, mProjectInfo, mCultureKey, mParameterCollection, mParameterModelListToRead, mGroupVisibilityCollection, name0);
                printUtils.printEngineeringSheet();
                mHomePage.hideProgressText();
            }
            catch (Exception ex)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
               
            }
            finally
            {
                mHomePage.hideProgressText();
                hideProgress();
                enableState();
            }
        }

        private void print()
        {
            // Records whether printing was handed to the queued action, which then hides the
            // progress display itself. The finally block hides it only when that hand-off did not
            // happen.
            bool enableStateOnSheetPrint = false;
            try
            {
                string name0;
                string name1;
                string name2;
                string deviceKey;

                getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
                // A missing family or device key ends printing without a message. The finally
                // block still hides the progress display and re-enables the page.
                if (string.IsNullOrEmpty(name0) || string.IsNullOrEmpty(deviceKey))
                {
                    return;
                }
                // The All group is selected on the dispatcher thread before PrintUtils is built,
                // so the report covers every parameter.
                Application.Current.Dispatcher.Invoke((Action)delegate
                {
                    showParametersForSelectedGroup(mResourceMgr.GetString("All", mCultureKey), 0);
                    mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                });
                if (mMode == FunctionMode.SERVICETEST)
                {
                    // Blocks the calling thread for 10 seconds in service test.
                    Thread.Sleep(10000); //wait for chart comparing parameters refresh to complete
                }
                
                // Invoking an empty action at Background priority makes the dispatcher first
                // process pending work of higher priority, such as layout and binding updates from
                // the group switch. Only then does PrintUtils read the collections.
                this.Dispatcher.Invoke(DispatcherPriority.Background,
                                      new Action(() =>
                                      {
                                      }));

                Utils.PrintUtils printUtils = Utils.PrintUtils.getInstance(mController,
                    mProjectInfo,
                    mCultureKey,
                    mParameterCollection,
                    mParameterModelListToRead,
                    mGroupVisibilityCollection,
                    name0);

                // For AK-CC25, ColumnName is also passed to PrintUtils before printing.
                if (name0.ToUpper() == "AK-CC25")
                {
                    printUtils.setColumnNameForAKCC25(ColumnName);
                }
                // Set before queuing, so from here the queued action hides the progress display.
                // enableState in finally still runs at once, before the print itself, which waits
                // for ApplicationIdle.
                enableStateOnSheetPrint = true;
                Application.Current.Dispatcher.BeginInvoke(
                                      System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                      new Action(() =>
                                      {
                                          printUtils.printReportViewerSheet(mMode, name0, name1, name2, deviceKey);
                                          mHomePage.hideProgressText();
                                          hideProgress();
                                      }));
            }
            catch (Exception ex)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }
            finally
            {
                if (!enableStateOnSheetPrint)
                {
                    mHomePage.hideProgressText();
                    hideProgress();
                }
                enableState();
            }
        }

        private bool isValueNotifyUI(string key, string enumName, IParameter iParameter, ParameterModel parameterModel)
        {
            // Returns true only when all of these hold: the connected family is not in
            // CROControllerFamilies, the model's value differs from enumName, the key is neither
            // "Predefined applications" nor "FACTORY_RESET", and the ReadOnly test below passes.
            // parameterModel must be non-null for the comparison.
            bool returnValue = false;
            if (!Constants.CROControllerFamilies.Contains(mConnectedDeviceInfo.Name0))
            {
                if (parameterModel.Value != enumName)
                {
                    if (key != "Predefined applications" && key != "FACTORY_RESET")
                    {
                        // Since && binds tighter than ||, any ReadOnly other than 5 passes through
                        // the first operand. Example: ReadOnly 3 passes; ReadOnly 5 makes both
                        // operands false and leaves the result false.
                        if (iParameter.ReadOnly != 5 || (iParameter.ReadOnly == 3) && (mConnectedDeviceInfo.Name0 != "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() != "AK-CC25"))
                        {
                            returnValue = true;
                        }

                    }
                }
            }
            return returnValue;
        }

        private bool IsIOComboBoxOpened()
        {
            // Returns the IO view's combo-box flag, or false when mIOView is null.
            if (mIOView != null)
            {
                return mIOView.mIsComboBoxOpened;
            }
            return false;
        }

        #endregion

    }
}
