/*
 * Reacts to status callbacks from the read engine and drives the setting-file conversion, search
 * and factory-reset actions of the parameter display. UpdateStatus picks its behaviour by the
 * current mMode and the EngineStatus code, and queues most UI work through the WPF dispatcher. It
 * shares the engine and cycle stopwatches, IsHeartBeatRunning, mCycleCount, mProtocol and
 * mParameterCollection with the rest of the partial class. A successful engine stop in offline or
 * online mode leads to startHeartBeat, and a factory reset queues stopHeartBeat ahead of the reset
 * itself. The conversion flow reopens the converted project and then builds the change report and
 * the orange markers from the key list that the conversion dialog returns.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Dorrevia.T4CClient.Views;
namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParameterDisplay.xaml
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        #region IDiscovery and IPortDetect Implementation
        /// <summary>
        /// Callback for engine progress; the order expected is engine started, then cycle started
        /// and last-read success for each cycle, then engine stopped, with device changed possible
        /// at any point. Each mode block checks EngineStatus in separate if statements rather than
        /// a switch. Because the method is async void, the caller cannot await it or observe its
        /// exceptions. Awaiting a BeginInvoke result suspends the method until the queued UI work
        /// has run; calls that are not awaited only enqueue the work and carry on.
        /// </summary>
        public async void UpdateStatus(int EngineStatus, int Status, string Message, DateTime Now)
        {
            string name0 = "";
            string name1 = "";
            string name2 = "";
            string deviceKey = "";
            // Fills the out values from the device or project that matches the current mode.
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);

            if (mMode == FunctionMode.OFFLINE)
            {
                // While the heartbeat runs, engine-start events leave the engine stopwatch and the
                // menu state alone, so the stopwatch keeps timing the first full read.
                if (EngineStatus == Constants.CORE_ENGINESTARTED && !IsHeartBeatRunning)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-offline update status engine started-UcParameterDisplay.xaml.cs-#perf");
                    // Reset followed by Start makes ElapsedMilliseconds at the stop event cover
                    // only this engine run.
                    mEngineStopWatch.Reset();
                    mEngineStopWatch.Start();
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("Processing")));
                }

                // The cycle stopwatch times a single read cycle. The last-read-success branch
                // below stops it and reports it.
                if (EngineStatus == Constants.CORE_CYCLESTARTED)
                {
                    mCycleStopWatch.Reset();
                    mCycleStopWatch.Start();
                }
                if (EngineStatus == Constants.CORE_LASTREAD_LOG_SUCCESS)
                {
                    // Flags the connected device's values as freshly read before the status line
                    // is built.
                    mController.setUpdatedReadValueStatus(mConnectedDeviceInfo.DeviceKey, true);
                    mCycleStopWatch.Stop();
                    // In offline mode the status line changes only when the open project is
                    // compatible with the connected device.
                    if (isProjectCompatibleWithDevice() == (int)ReturnCode.SUCCESS)
                    {
                        // The status text has the form time | cycle ms | polled parameter count,
                        // for example "10:15:02 | 350 | 42".
                        await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.UpdateStatus(DateTime.Now.ToLongTimeString() + " | " + mCycleStopWatch.ElapsedMilliseconds.ToString() + " | " + mController.GetNormalPolligParameterListCount(mConnectedDeviceInfo.DeviceKey).ToString())));
                    }
                }

                if (EngineStatus == Constants.CORE_ENGINESTOPPED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-offline update status engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    mEngineStopWatch.Stop();
                    // Controls are re-enabled before the result is checked, so this happens on
                    // success and on failure alike.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => EnableControls(mHomePage)));

                    // Status 1 counts as success. Operations queued at the same dispatcher
                    // priority run in the order they were posted, so the read time, tree view,
                    // progress hide and completion message all come before the heartbeat starts.
                    if (Status == 1)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => updateReadCycleUI(mEngineStopWatch.ElapsedMilliseconds.ToString())));
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => getTreeViewItems()));
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => hideProgress()));
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => showImportCompletedMessage()));
                        // One device name never gets a heartbeat after a read.
                        if (getName0() != "AK-CC25")
                        {
                            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => startHeartBeat()));
                        }
                    }
                    else
                    {
                        // Any failure code other than 0 and ReadwriteEngineError closes the view
                        // with the engine's message. The close is awaited, so it finishes before
                        // rediscovery starts. For 0 or ReadwriteEngineError the view stays open,
                        // but rediscovery still runs.
                        if (Status != (int)ErrorCodes.ReadwriteEngineError && Status != 0)
                        {
                            hideProgress();
                            await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => handleCloseView(Status, Message)));
                        }
                        // Rediscovery runs on its own thread so this callback does not block on
                        // it. IsBackground means the thread will not keep the process alive at
                        // shutdown.
                        Thread tempThread = new Thread(() => handleRediscover(-619));
                        tempThread.IsBackground = true;
                        tempThread.Start();
                    }
                }

                // A device change closes the view without waiting for the close to run.
                if (EngineStatus == Constants.CORE_DEVICECHANGED)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => handleCloseView(Status, Message)));
                }
            }

            // Online mode follows the offline flow, adds wall-clock timing logs, and updates the
            // status line without a compatibility check.
            if (mMode == FunctionMode.ONLINE)
            {
                if (EngineStatus == Constants.CORE_ENGINESTARTED && !IsHeartBeatRunning)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-online update status engine started-UcParameterDisplay.xaml.cs-#perf");
                    // Kept so the stop event can log how long the whole parameter read took on the
                    // clock, separate from the stopwatch.
                    ParameterReadStartTime = DateTime.Now;
                    Console.WriteLine("ParameterReadStartTime:"+ ParameterReadStartTime);
                    mEngineStopWatch.Reset();
                    mEngineStopWatch.Start();
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("Processing")));
                }

                if (EngineStatus == Constants.CORE_CYCLESTARTED)
                {
                    mCycleStopWatch.Reset();
                    mCycleStopWatch.Start();
                }
                // Unlike offline mode, the status line is refreshed whatever the project
                // compatibility.
                if (EngineStatus == Constants.CORE_LASTREAD_LOG_SUCCESS)
                {
                    mController.setUpdatedReadValueStatus(mConnectedDeviceInfo.DeviceKey, true);
                    mCycleStopWatch.Stop();
                    await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.UpdateStatus(DateTime.Now.ToLongTimeString() + " | " + mCycleStopWatch.ElapsedMilliseconds.ToString() + " | " + mController.GetNormalPolligParameterListCount(mConnectedDeviceInfo.DeviceKey).ToString())));
                }
                if (EngineStatus == Constants.CORE_ENGINESTOPPED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-online update status engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    ParameterReadStopTime = DateTime.Now;
                    Console.WriteLine("ParameterReadStopTime:" + ParameterReadStopTime);
                    // Wall-clock span from the matching start event, for example 10:15:00 to
                    // 10:15:12 gives 00:00:12.
                    TimeSpan ParameterReadDifferece = ParameterReadStopTime - ParameterReadStartTime;
                    Console.WriteLine("ParameterReadDifferece:"+ ParameterReadDifferece);
                    mEngineStopWatch.Stop();
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => EnableControls(mHomePage)));
                    if (Status == 1)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => updateReadCycleUI(mEngineStopWatch.ElapsedMilliseconds.ToString())));
                        // Logs how long the upload took, measured from uploadstarttime, which is
                        // set outside this method.
                        uploadEndtime = DateTime.Now;
                        Console.WriteLine("UploadEndtime:" + uploadEndtime);
                        TimeSpan uploaddifference = uploadEndtime - uploadstarttime;
                        Console.WriteLine("Uploaddifference:" + uploaddifference);
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => getTreeViewItems()));
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => hideProgress()));
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => showImportCompletedMessage()));
                        if (getName0() != "AK-CC25")
                        {
                            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => startHeartBeat()));
                        }
                    }
                    else
                    {
                        // Same failure rule as offline: view closure only for codes other than 0
                        // and ReadwriteEngineError, and rediscovery in every failure case.
                        if (Status != (int)ErrorCodes.ReadwriteEngineError && Status != 0)
                        {
                            hideProgress();
                            await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => handleCloseView(Status, Message)));
                        }
                        Thread tempThread = new Thread(() => handleRediscover(-619));
                        tempThread.IsBackground = true;
                        tempThread.Start();
                    }
                }

                // Waits until the view has closed before the callback returns.
                if (EngineStatus == Constants.CORE_DEVICECHANGED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-service update status device changed engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => handleCloseView(Status, Message)));
                }
            }

            // Service mode has no heartbeat guard. It passes every event to the chart view when a
            // chart is open, and it counts successful cycles in mCycleCount.
            if (mMode == FunctionMode.SERVICE)
            {
                if (EngineStatus == Constants.CORE_ENGINESTARTED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-service update status engine started-UcParameterDisplay.xaml.cs-#perf");
                    // With a chart open, controls are disabled and the chart is told that the
                    // engine started.
                    if (IsChartOpen)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => DisableControls(mHomePage)));
                        ((IView)mChartView).UpdateStatus(EngineStatus, Status, Message, Now);
                    }
                    // Resetting the count makes the first successful read after this start refresh
                    // the tree view.
                    mCycleCount = 0;
                }

                if (EngineStatus == Constants.CORE_CYCLESTARTED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-service update status cycle started-UcParameterDisplay.xaml.cs-#perf");
                    mCycleStopWatch.Reset();
                    mCycleStopWatch.Start();
                    // Without a chart, each new cycle disables the controls again. With a chart,
                    // the chart receives the event instead.
                    if (IsChartOpen)
                    {
                        ((IView)mChartView).UpdateStatus(EngineStatus, Status, Message, Now);
                    }
                    else
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => DisableControls(mHomePage)));
                    }
                }

                // Each successful cycle stops the cycle stopwatch, hides progress and shows that
                // cycle's time.
                if (EngineStatus == Constants.CORE_LASTREAD_LOG_SUCCESS)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-service update status engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    mCycleStopWatch.Stop();
                    if (IsChartOpen)
                    {
                        ((IView)mChartView).UpdateStatus(EngineStatus, Status, Message, Now);
                    }
                    hideProgress();
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => updateReadCycleUI(mCycleStopWatch.ElapsedMilliseconds.ToString())));
                    // Only the first cycle after an engine start rebuilds the tree. For example,
                    // cycles 1, 2 and 3 give one rebuild, because mCycleCount goes 0, then 1, then
                    // 2.
                    if (mCycleCount == 0)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => getTreeViewItems()));
                    }
                    mCycleCount++;
                }

                if (EngineStatus == Constants.CORE_DEVICECHANGED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-service update status device changed engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => handleCloseView(Status, Message)));
                }

                // When the engine stops in service mode, the view is always closed and awaited.
                // Rediscovery follows only when Status is not 1.
                if (EngineStatus == Constants.CORE_ENGINESTOPPED)
                {
                    Console.WriteLine(DateTime.Now.ToLongTimeString() + "-service update status engine stopped-UcParameterDisplay.xaml.cs-#perf");
                    if (IsChartOpen)
                    {
                        ((IView)mChartView).UpdateStatus(EngineStatus, Status, Message, Now);
                    }
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => EnableControls(mHomePage)));
                    hideProgress();
                    await Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => handleCloseView(Status, Message)));
                    if (Status != 1)
                    {
                        Thread tempThread = new Thread(() => handleRediscover(-619));
                        tempThread.IsBackground = true;
                        tempThread.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Starts the device heartbeat only for offline or online mode, for a connected device with
        /// a key, and when the device name and protocol are not excluded. mProtocol is recomputed
        /// on every call, and stopHeartBeat reuses it.
        /// </summary>
        private void startHeartBeat()
        {
            mProtocol = string.Empty;
            // For this one device name the protocol comes from the settings. If the PROTOCOL key
            // is missing, TryGetValue leaves mProtocol null, which passes the MYK check but fails
            // the Modbus check.
            if (getName0() == "AK-CC55")
            {
                mController.GetSettingsValues(out Dictionary<string,string> settingsKeyValues, true, "AK-CC25");
                settingsKeyValues.TryGetValue("PROTOCOL", out mProtocol);
            }
            // For the device name checked above, the heartbeat needs the protocol to be "Modbus".
            // The "MYK" protocol value blocks it for every device.
            if ((!IsHeartBeatRunning)
                && (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
                && (mConnectedDeviceInfo != null && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey) && mConnectedDeviceInfo.Name0.ToUpper() != "EKE1X")
                && (mConnectedDeviceInfo.Name0.ToUpper() != "AK-CC55" || mProtocol == "Modbus")
                && (mProtocol != "MYK")
                )
            {
                // The parameter list is loaded only when the project is compatible and the
                // controller is supported.
                int Res = isProjectCompatibleWithDevice();
                if (Res == (int)ReturnCode.SUCCESS)
                {
                    Dictionary<string, IParameter> lParameterList = new Dictionary<string, IParameter>();
                    if (mController.CheckSupportedController(mConnectedDeviceInfo.Name0, mConnectedDeviceInfo.Name1, mConnectedDeviceInfo.Name2, mConnectedDeviceInfo.Name3, mConnectedDeviceInfo.Name4))
                    {
                        mController.GetParameterList(mConnectedDeviceInfo.DeviceKey, ref lParameterList);
                    }
                }
                // The heartbeat can start even when the compatibility check failed, as long as the
                // controller is supported or has the name accepted here.
                if (mController.CheckSupportedController(mConnectedDeviceInfo.Name0, mConnectedDeviceInfo.Name1, mConnectedDeviceInfo.Name2, mConnectedDeviceInfo.Name3, mConnectedDeviceInfo.Name4) || mConnectedDeviceInfo.Name0.ToUpper() == "MPK")
                {

                    Res = mController.StartHeartBeat(mConnectedDeviceInfo.DeviceKey, this);
                    // StartHeartBeat returns 1 on success. Any other code closes the view with
                    // -611 "Disconnect", and when no project is open the status panel shows that
                    // code first.
                    if (Res != 1)
                    {
                        if (string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                        {
                            mStatusView.updateConnectedInfoUIPanel(Res);
                        }
                        handleCloseView(-611, "Disconnect");
                    }
                    else
                    {
                        // The flag is set only on success, so a failed start can be retried on a
                        // later engine stop.
                        IsHeartBeatRunning = true;
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the guard in startHeartBeat, using the mProtocol value that startHeartBeat last
        /// stored, so only a heartbeat that passed those checks is stopped.
        /// </summary>
        private void stopHeartBeat()
        {
            if (IsHeartBeatRunning
                && (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
                && (mConnectedDeviceInfo != null && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey) && mConnectedDeviceInfo.Name0.ToUpper() != "EKE1X")
                && (mConnectedDeviceInfo.Name0.ToUpper() != "AK-CC55" || mProtocol == "Modbus")
                && (mProtocol != "MYK")
               )
            {
                mController.StopHeartBeat(mConnectedDeviceInfo.DeviceKey);
                IsHeartBeatRunning = false;
            }
        }

        public void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, DateTime Now)
        {
        }
        /// <summary>
        /// Encodes the bitmap as BMP into a memory stream and decodes it as a WPF image.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Bmp);
                // Save leaves the stream position at the end, so it is rewound before decoding.
                memory.Position = 0;
                System.Windows.Media.Imaging.BitmapImage bitmapimage = new System.Windows.Media.Imaging.BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                // OnLoad makes EndInit decode the whole image right away, so the image stays
                // usable after the using block disposes the stream.
                bitmapimage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }
        /// <summary>
        /// Runs only when both the control and the controller exist. The status image path may be
        /// relative or absolute, and the image is shown at its natural size because Stretch is
        /// None.
        /// </summary>
        public void HandleStatus(int StatusCode, string StsImagePath, string ProductName, string ProductImagePath, string ErrorMsg)
        {
            if (ucParameterDisplay != null && mController != null)
            {
                System.Windows.Controls.Image productimage = new System.Windows.Controls.Image();
                System.Windows.Media.Imaging.BitmapImage stsload = new System.Windows.Media.Imaging.BitmapImage();
                stsload.BeginInit();
                stsload.UriSource = new System.Uri(StsImagePath, UriKind.RelativeOrAbsolute);
                stsload.EndInit();
                productimage.Source = stsload;
                productimage.Stretch = System.Windows.Media.Stretch.None;
            }
        }

        #endregion

        /// <summary>
        /// Enter starts a search chosen by the header text: the alarm search when the header equals
        /// the localized "Alarms", otherwise the manual I/O search when it equals "InputOutput",
        /// otherwise the general search. Empty text does nothing.
        /// </summary>
        private void txtSearch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (e.Key == Key.Return)
            {
                // The negated OR reads as: the text is not empty and the header is the alarms
                // header. The alarm engine flag is cleared before the search results are shown.
                if (!(txtSearch.Text == "" || mHeaderTextST != mResourceMgr.GetString("Alarms", mCultureKey)))
                {
                    IsAlarmEngineRunning = false;
                    showSearchedAlarmParameters();
                }
                else if (!(txtSearch.Text == "" || mHeaderTextST != mResourceMgr.GetString("InputOutput", mCultureKey)))
                {
                    showSearchedManualIOParameters();
                }
                else if (txtSearch.Text != "")
                {
                    showSearchedParameters();
                }
            }
        }

        /// <summary>
        /// Sorts a diff id into a report group by the tag it contains. Checks run in the order
        /// "D:", "C:", "U:", and anything else counts as added. Contains is used rather than a
        /// prefix test, so the first tag found anywhere in the id wins.
        /// </summary>
        private void fillConvertSettingReport(string id, string[] typeLength, ref string parameterCode, ref string parameterType, ref string comment)
        {
            if (id.Contains("D:"))
            {
                // Removed ids must have at least three colon-separated parts. For example
                // "D:P1:r12" sets the code to "r12".
                parameterCode = id.Split(':')[2];
                parameterType = "Removed parameters";
            }
            else if (id.Contains("C:"))
            {
                // Changed parameters keep the MenuCode that the caller read.
                parameterType = "Changed parameters";
            }
            else if (id.Contains("U:"))
            {
                parameterType = "Unchanged parameters";
                // The third part, if there is one, becomes the comment. For example "U:P1:note"
                // gives the comment "note".
                if (typeLength.Length > 2)
                    comment = id.Split(':')[2];
            }
            else
            {
                parameterType = "Added parameters";
                if (typeLength.Length > 2)
                    comment = id.Split(':')[2];
            }
        }
        /// <summary>
        /// Builds the conversion report from the diff ids. Parameters that exist and are writable
        /// go into their tag's group. Ids that no longer resolve are listed as removed for two
        /// project families. Duplicates are dropped by name or by menu code.
        /// </summary>
        private void setParameterTypeForReport(List<string> diffParamKeyList, out List<ConvertSettingReportModel> reportList)
        {
            reportList = new List<ConvertSettingReportModel>();
            foreach (string id in diffParamKeyList)
            {
                // An id without a colon is used whole as the key.
                string[] typeLength = id.Split(':');
                //Since all the details are in  id
                string paramKey = typeLength.Length > 1 ? typeLength[1] : id;
                string parameterName, parametercode = string.Empty, parametertype = string.Empty, comment = string.Empty;

                IParameter parameter;
                // A key that is not in the collection leaves parameter null, which sends the id to
                // the removed-parameter branch.
                mParameterCollection.TryGetValue(paramKey, out parameter);

                if (parameter != null && parameter.ReadOnly != 1)
                {
                    parameter.GetColumnValue(mParameterNameColumnName, out parameterName);
                    parameter.GetColumnValue("MenuCode", out parametercode);
                    fillConvertSettingReport(id, typeLength, ref parametercode, ref parametertype, ref comment);

                    // For the listed project families, entries are unique by display name. For all
                    // other projects they are unique by menu code, so two parameters that share a
                    // code appear once.
                    bool isNameAlreadyContains = isAKCCorERCProject() ? checkItemNameAlreadyList(reportList, parameterName) : checkItemNameAlreadyListWithMenuCode(reportList, parametercode);
                    if (!isNameAlreadyContains)
                    {
                        reportList.Add(new ConvertSettingReportModel()
                        {
                            GroupName = parametertype,
                            MenuCode = parametercode,
                            Name = parameterName,
                            Comments = comment
                        });
                    }
                }
                else if (isAKCCProject() && !paramKey.Contains("Id_"))
                {
                    // The raw key stands in for the name, and MenuCode stays empty because nothing
                    // was looked up. Keys containing "Id_" are never listed here.
                    parameterName = paramKey;
                    parametertype = "Removed parameters";
                    if (!checkItemNameAlreadyList(reportList, parameterName))
                    {
                        reportList.Add(new ConvertSettingReportModel()
                        {
                            GroupName = parametertype,
                            MenuCode = parametercode,
                            Name = parameterName
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Marks grid rows whose trimmed key is in the list with an orange circle. Nothing happens
        /// when the grid is empty.
        /// </summary>
        private void setOrangeDotParameters(List<string> paramKeyList)
        {
            if (datagridParameters.Items.Count > 0)
            {
                foreach (ParameterModel rightgridList in this.datagridParameters.ItemsSource)
                {
                    if (paramKeyList.Contains(rightgridList.Key.Trim()))
                    {
                        rightgridList.CircleVisible = true;
                        rightgridList.CircleColor = new SolidColorBrush(System.Windows.Media.Colors.Orange);
                    }
                }
            }
        }
        /// <summary>
        /// Collects the keys of added, changed and unchanged entries, skipping removed ones. For
        /// example "C:P5" gives "P5", "P7" stays "P7", and "D:x:y" is dropped.
        /// </summary>
        private void addChangedFieldKeyList(List<string> diffParamKeyList, out List<string> paramKeyList)
        {
            paramKeyList = new List<string>();
            foreach (string id in diffParamKeyList)
            {
                if (!id.Contains("D:"))
                {
                    string paramKey;
                    //Since all the details are in  id
                    if (id.Contains(":"))
                    {
                        paramKey = id.Split(':')[1];
                        paramKeyList.Add(paramKey);
                    }
                    else
                    {
                        paramKey = id;
                        paramKeyList.Add(paramKey);
                    }

                }
            }
        }
        /// <summary>
        /// Runs a setting-file conversion. The current project is saved or checked first, the
        /// conversion dialog runs modally, the converted file is reopened, and the report and
        /// markers follow.
        /// </summary>
        private void btnConvSetfile_Click(object sender, RoutedEventArgs e)
        {

            mIsFav_Search_Logs_Clicked = false;
            resetSearchState();
            mLogFile.LogUsageData("Info");
            string name0 = "", name1 = "", name2 = "", name3 = "", name4 = "", name5 = "", deviceKey = "", protocol = "";

            string fileName;
            List<string> diffParamKeyList;

            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out name3, out name4, out name5, out deviceKey);

            // A result of 0 from checkAndSave aborts before any dialog is shown.
            if (checkAndSave(mMode) == 0) return;

            ConvertSettingReport reportWindow;
            ConvertSettingFile convSettingFile = new ConvertSettingFile(mController, mMode, name0, name1, name2, name3, name4, name5, deviceKey, ref mParameterCollection, protocol, out diffParamKeyList);
            convSettingFile.ShowDialog();
            // The flow continues only when the dialog reports IsClosed as false.
            bool isDialogClosed = convSettingFile.IsClosed;
            if (isDialogClosed == false)
            {
                mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));

                // The file name, diff list and parameter collection are read back from the dialog
                // after it closes, replacing the values passed in.
                fileName = convSettingFile.mFileName;
                diffParamKeyList = convSettingFile.mdiffParamKeyList;
                mParameterCollection = convSettingFile.mParameterCollection;

                // An empty file name and a missing directory both lead to the error message with
                // code -5.
                string directory = string.IsNullOrEmpty(fileName) ? null : Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(fileName) && Directory.Exists(directory))
                {
                    // The old project is closed before the converted file is opened, and the
                    // report is built only after that.
                    closeProject();
                    openProject(fileName);
                    List<string> paramKeyList;
                    addChangedFieldKeyList(diffParamKeyList, out paramKeyList);
                    List<ConvertSettingReportModel> reportList;
                    setParameterTypeForReport(diffParamKeyList, out reportList);
                    // Dynamic min/max dependencies are rebuilt only for the listed device names.
                    if (name0 == "AK-CC55" || name0 == "AK-CC25" || name0 == "ERC11x" || name0 == "EKE-100" || name0 == "EKE-110")
                    {
                        getDynamicMinMaxDependency(mParameterCollection);
                    }
                    if (reportList.Count > 0)
                    {
                        mHomePage.hideProgressText();
                        Dorrevia.Utility.MessageBoxDisplay.Show("Setting file converted successfully. Check out new parameters", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        reportWindow = new ConvertSettingReport(mController, mProjectInfo, reportList);
                        // ShowDialog blocks, so the orange markers are set only after the user
                        // closes the report.
                        reportWindow.ShowDialog();
                        setOrangeDotParameters(paramKeyList);
                        reportWindow.Topmost = true;
                        reportWindow.Focus();
                    }
                    else
                    {
                        mHomePage.hideProgressText();
                        Dorrevia.Utility.MessageBoxDisplay.Show("Setting file converted successfully", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    mHomePage.hideProgressText();
                    int Res = -5;
                    string strMsg = mController.GetErrorDescription(Res);
                    Dorrevia.Utility.MessageBoxDisplay.Show(strMsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

        }
        /// <summary>
        /// Linear, case-sensitive search for an entry with the same name.
        /// </summary>
        private bool checkItemNameAlreadyList(List<ConvertSettingReportModel> reportList, string parameterName)
        {
            if (reportList.Count > 0)
            {
                foreach (ConvertSettingReportModel reportItem in reportList)
                {
                    if (reportItem.Name.Equals(parameterName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// True when any entry already has this menu code, compared with ordinal string equality.
        /// </summary>
        private static bool checkItemNameAlreadyListWithMenuCode(List<ConvertSettingReportModel> reportList, string parameterCode)
        {
            return reportList.Any(item => item.MenuCode == parameterCode);
        }
        /// <summary>
        /// Tests the open project's name, not the connected device's.
        /// </summary>
        private bool isAKCCorERCProject()
        {
            string name0 = mProjectInfo.Name0;
            return name0 == "AK-CC55" || name0 == "AK-CC25" || name0 == "ERC11x";
        }
        private bool isAKCCProject()
        {
            string name0 = mProjectInfo.Name0;
            return name0 == "AK-CC55" || name0 == "AK-CC25";
        }
        /// <summary>
        /// Asks what to factory-reset and runs it. Target "PROJECT" means only a project is open.
        /// "BOTH" means a compatible, non-excluded device is also connected. With no project open
        /// the target stays empty.
        /// </summary>
        private void btnFactoryReset_Click(object sender, RoutedEventArgs e)
        {

            mLogFile.LogUsageData("Factory reset");
            mHomePage.DisableAllMenuState();
            string For = "";
            mIsFav_Search_Logs_Clicked = false;
            resetSearchUI();
            if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey) && string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
            {
                For = "PROJECT";
            }
            if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey) && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
            {
                //Is Project compatible
                int Res = isProjectCompatibleWithDevice();
                // An incompatible project, or the excluded device name, limits the reset to the
                // project.
                For = (Res == (int)ReturnCode.SUCCESS && mConnectedDeviceInfo.Name0.ToUpper() != "MPK") ? "BOTH" : "PROJECT";
            }

            //For Connected device with project 

            FactoryReset factoryresetwindow = new FactoryReset(For);
            factoryresetwindow.ShowDialog();
            string deviceKey;
            mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
            // An empty operation means the dialog was dismissed. The progress text shown just
            // above is then hidden and the UI state is restored.
            operation = factoryresetwindow.Operation;
            deviceKey = mConnectedDeviceInfo.DeviceKey;
            if (!string.IsNullOrEmpty(operation))
            {
                // DOWNLOAD needs a connected device. Without one, it falls through to the error
                // with code -204.
                if ((operation == "DOWNLOAD") && (deviceKey != ""))
                {
                    mNotification.Visibility = Visibility.Collapsed;
                    mmHomePage.NotificationButton.IsEnabled = false;
                    setTimeDelayETC();
                    mStatusView.EnableConnectedController();
                    FactoryResetMode(For, operation);
                }
                else if (operation == "SAVE")
                {
                    mNotification.Visibility = Visibility.Collapsed;
                    mmHomePage.NotificationButton.IsEnabled = false;
                    // Choosing either OEM set column flags the OEM selection before a save reset.
                    if ((ColumnName == "OEM Set1") || (ColumnName == "OEM Set2"))
                        IsOEMSelectionTrigreed = true;
                    FactoryResetMode(For, operation);
                }
                else
                {
                    mHomePage.hideProgressText();
                    string strMsg = mController.GetErrorDescription(-204);
                    Dorrevia.Utility.MessageBoxDisplay.Show(strMsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                mHomePage.hideProgressText();
                hideProgress();
                enableState();
            }



        }

        #region Factory  Reset
        /// <summary>
        /// showProgress runs at once. stopHeartBeat is queued ahead of changetoFactoryReset at the
        /// same priority, so the heartbeat has stopped before the reset runs.
        /// </summary>
        private void FactoryResetMode(string For, string operation)
        {
            showProgress();
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => stopHeartBeat()));
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => changetoFactoryReset(For, operation)));
        }
        /// <summary>
        /// Adds every parameter to the write collection, after ordering them with
        /// FactoryResetByOrder. For the listed devices a DOWNLOAD writes the parameter's current
        /// value. Otherwise setParameterValuesToDefault computes the value, which is written as a
        /// float string.
        /// </summary>
        private void SetParametersToFActoryResetToDefault(Dictionary<string, IParameter> parametersToFactoryReset, string operation, string deviceKey)
        {
            string name0 = getName0();
            IParameter parameter;
            ParameterModel parameterModel;
            List<string> parameterKeys = new List<string>();
            FactoryResetByOrder(ref parametersToFactoryReset);
            foreach (string id in parametersToFactoryReset.Keys)
            {
                // One id can expand into several key addresses, and each of them is written.
                checkDuplicateKey(ref parameterKeys, id);

                foreach (string keyAddress in parameterKeys)
                {
                    mParameterCollection.TryGetValue(keyAddress, out parameter);
                    mParameterModelListToRead.TryGetValue(keyAddress, out parameterModel);
                    if (((name0 == "EKF") || (name0 == "EIM") || (name0 == "EKE-100") || (name0 == "EKE-110") || (name0 == "AK-CC55") || (name0 == "AK-CC25") || (name0 == "EKE1X")) && (operation == "DOWNLOAD"))
                    {
                        addParameterToWritecollection(keyAddress, parameter.Value.ToString(), parameter, parameterModel);
                    }
                    else
                    {
                        float parameterValueFloat;
                        setParameterValuesToDefault(operation, keyAddress, parameter, parameterModel, deviceKey, out parameterValueFloat);
                        addParameterToWritecollection(keyAddress, parameterValueFloat.ToString(), parameter, parameterModel);
                    }
                }
                // Clearing the list keeps addresses from one id out of the next id's pass.
                parameterKeys.Clear();
            }

        }

        /// <summary>
        /// For the two device families, and only when dynamic min/max dependencies exist, replaces
        /// the dictionary with one sorted by the "Order" column in descending order. A null or
        /// DBNull order counts as 1, so orders 3, null and 5 come out as 5, 3 and then the null
        /// entry. OrderByDescending is stable, so equal orders keep their original sequence.
        /// </summary>
        private void FactoryResetByOrder(ref Dictionary<string, IParameter> parametersToFactoryReset)
        {
            if (mDynMinMaxDependencyList != null && mDynMinMaxDependencyList.Count > 0 && (getName0().ToUpper() == "ERC21X" || getName0().ToUpper() == "ERC11x".ToUpper()))
            {
                parametersToFactoryReset = parametersToFactoryReset.OrderByDescending(kvp =>
                {
                    var orderValue = kvp.Value.ParameterDataRow["Order"];
                    return orderValue == DBNull.Value || orderValue == null ? 1 : Convert.ToInt32(orderValue);
                }).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            }
        }
        #endregion
    }
}
