/*
 * Shows the controller currently connected to the program as a WPF panel: product image, name,
 * code number, software and bottom-line text, plus a status line. Init ties the panel to a
 * controller and a host view (copy-to-controller or parameter display), registers it for discovery
 * callbacks and sets the thread culture. Discovery state strings arrive through
 * UpdateConnectedControllerStatus, which picks which frames to show from a table of flags. It then
 * calls updateConnectedInfoDetails, which reads the device info, fills the panel and sets
 * firmware-update flags on the shared CheckForUpdates instance. Port changes restart discovery on
 * the dispatcher, and discovery results are passed back to the host view. Init has to run before
 * the other members, because they use the controller, view and helper objects it creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucConnectedControllerInfo.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class UCConnectedControllerInfo : UserControl, IStatusView, IDiscoveryStatus
    {
        private ILogFile mLogFile = new LogFile();
        private IController mController = null;        
        private CommonUIInfoMgr mCommonUIInfoMgr = null;
        private CommonUIInfo mCommonInfo = null;
        private Visible mVisible = null;        

        /// <summary>
        /// Static, so it is shared by every instance; updateConnectedInfoDetails replaces it on
        /// each refresh of a connected device.
        /// </summary>
        private static GetKoolKeyInfo getKoolKeyInfo;

        /// <summary>
        /// Maps a discovery state string to four visibility flags, in this order: no-device panel,
        /// connecting frame, device info frame, status text.
        /// </summary>
        private Dictionary<string, bool[]> mDeviceStatusRule = new Dictionary<string, bool[]>();
        /// <summary>
        /// Key of the last device shown; SetStatusForSerialPortNotAvailable uses it to close that
        /// device.
        /// </summary>
        private string mDeviceKey = string.Empty;

        public string EKE100_Latest_FirmwareVersion = null;
        public string EKE110_Latest_FirmwareVersion = null;

        /// <summary>
        /// Only one of these two host references is set by Init, chosen by the host's runtime type
        /// name.
        /// </summary>
        UcCopytoController uCCopytoController = null;
        ucParametersDisplay uCParametersDisplay = null;
        IView mView = null;

        /// <summary>
        /// Holds the state being applied only while UpdateConnectedControllerStatus runs, so
        /// updateConnectedInfoDetails can tell which state triggered it; a direct call sees it
        /// empty and skips the firmware notification check.
        /// </summary>
        string controllerStatus = string.Empty;
        /// <summary>
        /// Stays PLAIN unless the host is the parameter display, which supplies its own mode.
        /// </summary>
        FunctionMode mMode = FunctionMode.PLAIN;
        private CheckForUpdates objEKE100Update = null;

        public UCConnectedControllerInfo()
        {
            this.InitializeComponent();
            // For example, DISCOVERY_STARTED {false, true, false, true} shows only the connecting
            // frame and the status text, while the parameter-display not-connected state hides all
            // four.
            this.mDeviceStatusRule.Add("DEVICE_NOT_CONNECTED_PARAMETERDISPLAY", new bool[] { false, false, false, false});
            this.mDeviceStatusRule.Add("DEVICE_NOT_CONNECTED", new bool[] { true, false, false, false });            
            this.mDeviceStatusRule.Add("DISCOVERY_STARTED", new bool[] { false, true, false, true });
            this.mDeviceStatusRule.Add("DISCOVERY_STOPPED", new bool[] { false, false, true, true });
        }

        /// <summary>
        /// Returns 1 in every path that does not throw.
        /// </summary>
        public int Init(IController ICONTROLLER,IView View)
        {
            int retValue = 1;

            mController = ICONTROLLER;
            mView = View;

            // The host is recognised by its type name; the parameter display host also supplies
            // the function mode used to gate firmware notifications.
            if (View.GetType().Name == "UcCopytoController")
            {
                uCCopytoController = (UcCopytoController)View;
               
            }
            else if (View.GetType().Name == "ucParametersDisplay")
            {
                uCParametersDisplay = (ucParametersDisplay)View;
                mMode = uCParametersDisplay.mMode;
            }

            // Registers this panel to receive discovery status from the controller; UnInit undoes
            // this by passing null.
            mController.SetDiscoveryStatus(this);                      

            if (mController != null)
            {                
                mCommonUIInfoMgr = new CommonUIInfoMgr();
                mCommonInfo = mCommonUIInfoMgr.Init(ICONTROLLER);
                mVisible = new Visible();

                mCommonInfo.objICulture = new UICultureKey(mController);                

                CultureInfo culture = mCommonInfo.objICulture.GetCultureKey(mController); // 指定カルチャーを取得する
                // The culture is applied to both thread cultures and to the resource object, so
                // later GetResourceString calls return text for that culture.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                mCommonInfo.objIResource.SetCultureInfo(culture);
                // Shared update-check instance for this controller; updateConnectedInfoDetails
                // fetches it again on every refresh.
                objEKE100Update = CheckForUpdates.GetInstance(mController);
            }
            return retValue;
        }       

        public void UnInit() // controllerからのを入れない
        {
            // Passing null detaches this panel from discovery status callbacks.
            mController.SetDiscoveryStatus(null);
        }

        public void Reset()//Controllerが切断された時
        {            
            // Clears every text field and the image and hides all three frames, then tells the
            // host view to deactivate its notification. Any host that is not the
            // copy-to-controller view is treated as the parameter display.
            this.txtCodeNumber.Text = string.Empty;
            this.txtProuctName.Text = string.Empty;
            this.dockpanelNoDevice.Visibility = Visibility.Hidden;
            this.dockConnectingControllerFrame.Visibility = Visibility.Hidden;
            this.connectedDeviceInfoFrame.Visibility = Visibility.Hidden;
            this.imgProduct.Source = null;
            this.txtStatus.Foreground = System.Windows.Media.Brushes.Black;
            this.txtStatus.Text = string.Empty;
            this.txtSW.Text = string.Empty;
            this.txtPV.Text = string.Empty;
            if(this.mView.GetType().Name == "UcCopytoController")
            {
                uCCopytoController.NotificationDeactivate();
            }
            else
            {
                uCParametersDisplay.NotificationDeactivate();
            }
            
        }
        
        /// <summary>
        /// Converts a GDI+ bitmap to a WPF image by encoding it as BMP into memory. OnLoad makes
        /// EndInit read the whole stream, so the stream can be disposed when the using block ends.
        /// If any step throws, for example on a null bitmap, the message is logged and the image is
        /// returned uninitialised.
        /// </summary>
        private BitmapImage BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            try
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                    memory.Position = 0;
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = memory;
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();
                }
            }
            catch(Exception ex)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }

            return bitmapImage;
        }

        public void StartProgress(string ProgressText)
        {
            // Both actions are posted at Background priority and run in the order posted, after
            // the current UI work. UpdateStatus also posts its text change the same way.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => this.EnableConnectedController()));
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,new Action(() => this.progress.Visibility = Visibility.Visible));
            UpdateStatus(ProgressText);
        }

        public void updateConnectedInfoUIPanel(int Status)
        {
            // Runs first so that code -200 closes the device and is then treated as success (1) by
            // the rest of this method.
            this.SetStatusForSerialPortNotAvailable(ref Status);

            // 1 means success, giving black text and a gray border. Any other code turns the text
            // and border red and shows the controller's error description.
            // setGrayForControllerNotConnected can then replace this look for two specific codes.
            SolidColorBrush fontColor = Status == 1 ? Brushes.Black : Brushes.Red;
            this.progressBorder.Background = Brushes.White;            
            this.progressBorder.BorderBrush = Status == 1 ? Brushes.Gray : Brushes.Red;

            this.txtProuctName.Foreground = fontColor;
            this.txtSW.Foreground = fontColor;
            this.txtCodeNumber.Foreground = fontColor;
            this.txtPV.Foreground = fontColor;
            this.txtStatus.Foreground = fontColor;

            this.txtStatus.Text = Status == 1 ? string.Empty : this.mController.GetErrorDescription(Status);

            this.setGrayForControllerNotConnected(Status);
        }

        /// <summary>
        /// Status is passed by ref so the caller sees the replaced value of 1.
        /// </summary>
        private void SetStatusForSerialPortNotAvailable(ref int Status)
        {
            if (Status == -200) //Serial Port is not available and launched
            {
                this.mController.closeDevice(this.mDeviceKey);
                Status = 1;                
            }
        }

        private void setGrayForControllerNotConnected(int Status)
        {            
            // For these two codes the info frame stays visible but grayed. The image is removed,
            // the device text is hidden with transparent brushes, and the error description is
            // replaced with the check-controller-settings message.
            if((Status == -310) || (Status == -619))
            {
                this.connectedDeviceInfoFrame.Visibility = Visibility.Visible;
                this.txtStatus.Visibility = Visibility.Visible;
                this.progressBorder.BorderBrush = Brushes.Gray;
                this.progressBorder.Background = Brushes.LightGray;
                this.imgProduct.Source = null;
                this.txtProuctName.Foreground = Brushes.Transparent;
                this.txtCodeNumber.Foreground = Brushes.Transparent;
                this.txtSW.Foreground = Brushes.Transparent;
                this.txtPV.Foreground = Brushes.Transparent;
                this.txtStatus.Text = this.mCommonInfo.objIResource.GetResourceString("Msg_CheckControllerSetting");
            }
        }

        private void btnConnectedDeviceInfo_Click_1(object sender, RoutedEventArgs e)
        {
            ConnectedDeviceInfo connectedDeviceInfo = null;
            // The dialog opens only when device info comes back with a non-empty Name0. The usage
            // entry is logged even when no dialog is shown.
            mController.GetConnectedDeviceInfo_DeviceConnected(out connectedDeviceInfo);
            this.mLogFile.LogUsageData("Info");
            if ((null != connectedDeviceInfo) && (!string.IsNullOrEmpty(connectedDeviceInfo.Name0)))
            {             
                Productinformation frm = new Productinformation(this.mController,connectedDeviceInfo.Name0,connectedDeviceInfo.Name1,connectedDeviceInfo.Name2);
                // ShowDialog is modal, so this handler waits until the product information window
                // is closed.
                frm.ShowDialog();
            }
        }

        public void UpdatePortStatus(string Status)
        {
            // Port detection and port removal both start a new discovery, posted to the UI
            // dispatcher instead of running inline; any other status string is ignored.
            if (Status == "VCP DETECTED")
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => this.Connect()));
            }
            if (Status == "VCP REMOVED")
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => this.Connect()));                
            }
        }

        public void DisbleConnectedController()
        {
            this.connectedDeviceInfoFrame.Opacity = 0.5;
            this.imgProduct.Opacity = 0.9;
        }

        public void EnableConnectedController()
        {
            this.connectedDeviceInfoFrame.Opacity = 1.0;
            this.imgProduct.Opacity = 1.0;
        }

        public void UpdateConnectedControllerStatus(string Status)
        {
            // Unknown state strings are ignored, with no change to the panel.
            if(this.mDeviceStatusRule.ContainsKey(Status))
            {
                this.controllerStatus = Status;
                bool[] value = this.mDeviceStatusRule[Status];
                this.dockpanelNoDevice.Visibility = this.mVisible.getVisibility(value[0]);
                this.dockConnectingControllerFrame.Visibility = this.mVisible.getVisibility(value[1]);
                this.connectedDeviceInfoFrame.Visibility = this.mVisible.getVisibility(value[2]);
                this.txtStatus.Visibility = this.mVisible.getVisibility(value[3]);

                if (Status == "DISCOVERY_STARTED")
                {
                    // Only DISCOVERY_STARTED shows the progress indicator and the connecting text.
                    StartProgress(mCommonInfo.objIResource.GetResourceString("Connecting"));
                }

                // The details refresh reads controllerStatus, which is cleared right after so
                // later direct refreshes do not reuse it.
                this.updateConnectedInfoDetails();
                controllerStatus = string.Empty;
            }
        }

        /// <summary>
        /// Fills the panel from the controller's connected-device info when the call returns 1 and
        /// Name0 is non-empty; otherwise it only hides the info frame. For EKE-100/110 devices it
        /// also sets the firmware notification flags, and it checks the KoolKey version on every
        /// successful refresh.
        /// </summary>
        public void updateConnectedInfoDetails() 
        {
            ConnectedDeviceInfo connectedDeviceInfo = null;
            objEKE100Update = CheckForUpdates.GetInstance(mController);
            if ((mController.GetConnectedDeviceInfo_DeviceConnected(out connectedDeviceInfo) == 1)
                && (!string.IsNullOrEmpty(connectedDeviceInfo.Name0)))
            {
                this.mDeviceKey = connectedDeviceInfo.DeviceKey;
                System.Drawing.Image img = null;

                // The old image is cleared before the new product image is converted and set.
                this.imgProduct.Source = null;
                string bottomLeftText = this.setBottomLeftText(connectedDeviceInfo); /// converting text according to PRODUCT
                
                this.mController.GetProductHelpImage(connectedDeviceInfo.Name0, connectedDeviceInfo.Name1, connectedDeviceInfo.Name2, out img);
                this.imgProduct.Source = BitmapToImageSource((System.Drawing.Bitmap)img);
                this.txtProuctName.Text = connectedDeviceInfo.Name1;

                string rightTopText = this.setRightTopText(connectedDeviceInfo);
                this.txtSW.Text = rightTopText;
                this.txtCodeNumber.Text = string.Empty;
                // The code number shows only the first 8 characters, and only if Name3 has at
                // least 8; for example "12345678AB" shows "12345678", and a shorter value leaves
                // the field blank.
                if (connectedDeviceInfo.Name3.Length >= 8)
                {
                    this.txtCodeNumber.Text = connectedDeviceInfo.Name3.Substring(0,8);
                }
                
                // The placeholder "PV: Not Used" is shown as an empty field.
                this.txtPV.Text = bottomLeftText != ("PV: Not Used")? bottomLeftText: string.Empty;
                this.txtStatus.Text = string.Empty;

                // Notification is considered only for EKE-100/110, and only when reached through a
                // state update other than the not-connected ones. For the four modes listed, the
                // inner test comes down to the state being DISCOVERY_STOPPED.
                if (((connectedDeviceInfo.Name0 == "EKE-100") || (connectedDeviceInfo.Name0=="EKE-110")) && 
                    !string.IsNullOrEmpty(controllerStatus) && controllerStatus != "DEVICE_NOT_CONNECTED" && 
                    controllerStatus != "DEVICE_NOT_CONNECTED_PARAMETERDISPLAY")
                {
                    // The parameter view (offline, online, service test) and copy to controller (PLAIN)
                    // notify once discovery has stopped.
                    if (((mMode == FunctionMode.OFFLINE) && (controllerStatus == "DISCOVERY_STOPPED")) ||
                        ((mMode == FunctionMode.ONLINE) && (controllerStatus == "DISCOVERY_STOPPED")) ||
                        ((mMode == FunctionMode.PLAIN) && (controllerStatus == "DISCOVERY_STOPPED")) ||
                        ((mMode == FunctionMode.SERVICETEST) && (controllerStatus == "DISCOVERY_STOPPED")))
                    {
                        EnableNotificationActivateFromJSON(connectedDeviceInfo);
                    }                    
                }

                getKoolKeyInfo = new GetKoolKeyInfo();

                //koolkey version
                if (getKoolKeyInfo.FindKoolKey() == 1 && !string.IsNullOrEmpty(this.objEKE100Update.KoolKey_Latest_FirmwareVersion))
                {
                    // The version number is formatted with two decimals in the invariant culture
                    // before parsing; for example 3.27 becomes "3.27", giving major 3 and minor
                    // 27.
                    double koolKeyVerion = getKoolKeyInfo.getKoolKeyVersion();
                    Version latestVersionOfKoolKey = Version.Parse(this.objEKE100Update.KoolKey_Latest_FirmwareVersion);
                    Version connectedVersionOfKoolKey = Version.Parse(koolKeyVerion.ToString("0.00", CultureInfo.InvariantCulture));
                    var isKoolKeyMajor = (latestVersionOfKoolKey.Major == connectedVersionOfKoolKey.Major);
                    // With latest "3.30" and connected 3.27, the version is above 3.25, the majors
                    // match and 30 > 27, so the flag is set. This code only ever sets the flag to
                    // true and never clears it.
                    if (koolKeyVerion > 3.25 & isKoolKeyMajor && latestVersionOfKoolKey.Minor > connectedVersionOfKoolKey.Minor)
                    {
                        objEKE100Update.IsKoolKeyNotificationTriggered = true;
                    }
                }
            }
            else
            {
                // No usable device info: only the info frame is hidden, and the other fields keep
                // their old values.
                this.connectedDeviceInfoFrame.Visibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// Under an English current culture the input string comes back unchanged. Otherwise commas
        /// become dots and a parsed Version is returned if possible; for example "1,23" gives
        /// Version 1.23, and unparseable text comes back as the original string.
        /// </summary>
        public static object GetVersionValue(string versionString)
        {
            //Special case which used to accommodate Danish language product version
            string normalizedVersion = versionString.Replace(',', '.');

            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            if (currentCulture.TwoLetterISOLanguageName.Equals("en", StringComparison.OrdinalIgnoreCase))
            {
                return versionString;
            }
            else if (System.Version.TryParse(normalizedVersion, out Version outVersionValue))
            {
                return outVersionValue;
            }
            else
            {
                return versionString;
            }
        }

        /// <summary>
        /// Two Version values are compared with CompareTo. Any other pair is compared by its
        /// ToString text, ignoring case, so Version 1.23 and the string "1.23" count as equal.
        /// </summary>
        public static bool Compare(object left, object right)
        {
            if (left is Version leftVersion && right is Version rightVersion)
            {
                return leftVersion.CompareTo(rightVersion) == 0;
            }
            else
            {
                return string.Equals(left.ToString(), right.ToString(), StringComparison.OrdinalIgnoreCase);
            }
        }

        private void EnableNotificationActivateFromJSON(ConnectedDeviceInfo connectedDeviceInfo) 
        {
            if (connectedDeviceInfo.Name0 == "EKE-100")
            {                
                // Each model reads its own manifest from a fixed path and asks for the version
                // that follows the connected firmware (Name4). new Version throws if Name4 is not
                // in a version format.
                var parser = (JsonManifestParser.GetInstance(Path.Combine("C:\\KoolProg\\Configurations", "JSON_Extracted", "EKE100_Manifest.JSON")));

                Version connectedVersion = new Version(connectedDeviceInfo.Name4);
                string nextVersion = parser.GetNextVersion(connectedDeviceInfo.Name0, connectedVersion);

                // Both latest-version strings and the other model's flag are cleared first. This
                // model's flag is set only when a next version exists, and it is not cleared when
                // none is found.
                objEKE100Update.EKE100_Latest_FirmwareVersion = String.Empty;
                objEKE100Update.EKE110_Latest_FirmwareVersion = String.Empty;
                objEKE100Update.IsEKE110NotificationTriggered = false;
                if (!String.IsNullOrEmpty(nextVersion))
                {                                        
                    objEKE100Update.EKE100_Latest_FirmwareVersion = nextVersion.ToString();
                    objEKE100Update.IsEKE100NotificationTriggered = true;
                }                
            }
            else 
            {                
                var parser = (JsonManifestParser.GetInstance(Path.Combine("C:\\KoolProg\\Configurations", "JSON_Extracted", "EKE110_Manifest.JSON")));
                Version connectedVersion = new Version(connectedDeviceInfo.Name4);
                string nextVersion = parser.GetNextVersion(connectedDeviceInfo.Name0, connectedVersion);
                objEKE100Update.EKE100_Latest_FirmwareVersion = String.Empty;
                objEKE100Update.EKE110_Latest_FirmwareVersion = String.Empty;
                objEKE100Update.IsEKE100NotificationTriggered = false;
                if (!String.IsNullOrEmpty(nextVersion))
                {
                    objEKE100Update.EKE110_Latest_FirmwareVersion = nextVersion.ToString();
                    objEKE100Update.IsEKE110NotificationTriggered = true;
                }
            }
        }

        /// <summary>
        /// Sets the EKE-100 flag when the latest firmware is newer than the connected one and the
        /// connected version is at least 3.13. For example, connected 3.13 with latest 3.20 sets
        /// it, but connected 3.12 does not.
        /// </summary>
        private void EnableNotificationActivate(CheckForUpdates objEKE100Update, ConnectedDeviceInfo connectedDeviceInfo)
        {
            Version EKE100firmware = Version.Parse(objEKE100Update.EKE100_Latest_FirmwareVersion);
            Version connectedDeviceVersion = new Version(connectedDeviceInfo.Name4);
            Version EKE100minimumfirmware = new Version("3.13");
            int connectedVersionCompare = connectedDeviceVersion.CompareTo(EKE100minimumfirmware);
            int isEKE100firmwareGreater = EKE100firmware.CompareTo(connectedDeviceVersion);
            if (isEKE100firmwareGreater == 1 && (connectedVersionCompare == 0 || connectedVersionCompare == 1))
            {
                objEKE100Update.IsEKE100NotificationTriggered = true;
            }
        }

        public void updateAddress(string Address)
        {            
            // Sends the new address to the controller and shows it in the bottom-left field with
            // the same "N.ID: " prefix used for AK-CC and EKE1X devices.
            mController.UpdateConnectedInfoAddress(Address);
            this.txtPV.Text = ("N.ID: " + Address);
        }

        private string setBottomLeftText(ConnectedDeviceInfo connectedDeviceInfo)
        {
            // Later rules override earlier ones. AK-CC25/55 (case-sensitive) and EKE1X give "N.ID:
            // " + Name4, ETC1HX and MPK give Name2, EKE-100/110 give "ADDR: " + Address, and all
            // others give "PV: " + Name5.
            string text = (connectedDeviceInfo.Name0 == "AK-CC25" || connectedDeviceInfo.Name0 == "AK-CC55" ||
                           connectedDeviceInfo.Name0.ToUpper() == "EKE1X") ? 
                          ("N.ID: " + connectedDeviceInfo.Name4) : ("PV: " + connectedDeviceInfo.Name5);

            if (connectedDeviceInfo.Name0.ToUpper() == "ETC1HX" || connectedDeviceInfo.Name0.ToUpper() == "MPK")
            {
                text = connectedDeviceInfo.Name2;
            }

            if (connectedDeviceInfo.Name0.ToUpper() == "EKE-100".ToUpper() || connectedDeviceInfo.Name0.ToUpper() == "EKE-110".ToUpper())
            {
                text = "ADDR: " + connectedDeviceInfo.Address;
            }
            return text;
        }

        private string setRightTopText(ConnectedDeviceInfo connectedDeviceInfo)
        {
            // AK-CC55/25 take the software version from Name2 and other devices from Name4. EKE1X
            // replaces the text with "PV: " + Name2, and MPK shows nothing when Name3 is empty.
            string text = "SW:" + ((connectedDeviceInfo.Name0 == "AK-CC55" || connectedDeviceInfo.Name0 == "AK-CC25") ? 
                                    connectedDeviceInfo.Name2 : connectedDeviceInfo.Name4);

            if(connectedDeviceInfo.Name0.ToUpper() == "EKE1X")
            {
                text = "PV: " + connectedDeviceInfo.Name2;
            }

            if(connectedDeviceInfo.Name0.ToUpper() == "MPK")
            {
                if(string.IsNullOrEmpty(connectedDeviceInfo.Name3))
                {
                    text = string.Empty;
                }
            }
            return text;            
        }

        /// <summary>
        /// Starts a new discovery when a port comes or goes; its results come back to this panel.
        /// </summary>
        public void Connect()
        {
            mController.StartDiscoveryEngine(this);
        }

        /// <summary>
        /// Discovery results are handed to the view this panel belongs to, which shows them here.
        /// </summary>
        public void UpdateDiscoveryStatus(int EngineStatus, int Status, string Message, string[] Name0, string[] Name1, string[] Name2, string[] Name3, string[] Name4, string[] Name5, string[] CommName, string[] ProtocolName, string[] PortNumber, string[] DeviceKey)
        {
            mView.UpdateDiscoveryStatus(EngineStatus, Status, Message, Name0, Name1, Name2, Name3, Name4, Name5, CommName, ProtocolName, PortNumber, DeviceKey);
        }

        public void UpdateStatus(string message)
        {
            // The text change is posted at Background priority to the UI dispatcher, so it appears
            // after the UI work already queued ahead of it.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => this.txtStatus.Text = message));
        }
    }
}
