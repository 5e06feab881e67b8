/*
 * A singleton WPF window lists available software and firmware updates and starts the one the user
 * picks. Each update's availability flag and texts are bindable properties raised through
 * INotifyPropertyChanged, and setting an availability flag also asks the owning HomePage to
 * refresh its badge. The firmware click handlers disable HomePage's notification button, show
 * progress text and run the blocking work on a thread-pool task. They then report success or
 * failure and restore menus through UpdateMenuStateForFirmwareUpdate. Closing only hides the
 * window, so GetInstance keeps returning the same object, and hiding resets the
 * notification-triggered flags shared with CheckForUpdates.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Resources;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Security.Cryptography;

namespace Dorrevia.T4CClient.Views
{
    /// <summary>
    /// Interaction logic for Notification.xaml
    /// </summary>
    ///
    public partial class Notification : Window, INotifyPropertyChanged
    {
        // singleton instance
        private static Notification _instance;
        // Private Variables
        private HomePage mHomePage;
        /// <summary>
        /// Shared instance from CheckForUpdates.GetInstance; its per-device NotificationTriggered
        /// flags are cleared here whenever the window is hidden or closed.
        /// </summary>
        CheckForUpdates checkForUpdates = null;

        // To avoid parallel threading issues
        public bool isNotificationActivated { get; set; } = false;
        /// <summary>
        /// Used for every user-facing message below; lookups go through mCultureKey.
        /// </summary>
        ResourceManager mResourceMgr = null;
        /// <summary>
        /// Stays null when there is no controller or either language lookup fails; GetString with a
        /// null culture then falls back to the thread's current UI culture.
        /// </summary>
        CultureInfo mCultureKey = null;
        /// <summary>
        /// Guard for the EKE100 handler: a click that arrives while it is true returns at once, and
        /// the finally block always clears it.
        /// </summary>
        public bool isPopupActive { get; set; } = false;
        /// <summary>
        /// Compared through ToUpper against "UCCOPYCONTROLLER", so any casing matches. When it
        /// matches, the EKE100 handler stops the heartbeat and shows no result dialog. The handler
        /// empties it after every run.
        /// </summary>
        public string clickFromCopytoController { get; set; } = string.Empty;

        // Having this variable here to avoid NotificationClosed event from HomePage before it is fired
        public bool IsNotificationWindowTriggered = false;

        /// <summary>
        /// One instance is used both on the UI thread and inside the KoolKey background task;
        /// KoolKeyDrivePath is read only after FindKoolKey has been called.
        /// </summary>
        GetKoolKeyInfo getKoolKeyInfo = new GetKoolKeyInfo();
        /// <summary>
        /// True from just before the device write until after the post-update wait in
        /// KoolKey_Click, and reset on failure.
        /// </summary>
        public bool IsKoolKeyAutoUpdateTriggered = false ;
        /// <summary>
        /// Set after a successful online KoolKey update; while true,
        /// UpdateMenuStateForFirmwareUpdate posts nothing for ONLINE mode.
        /// </summary>
        public bool IsKoolKeyFirmwareUpdated = false;

        /// <summary>
        /// Called only through GetInstance. It wires bindings, culture and window-state mirroring
        /// to the given HomePage, and stores the controller used by every update handler.
        /// </summary>
        public Notification(HomePage homePage, IController controller)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against the properties of this window itself.
            DataContext = this;

            this.Topmost = false;

            this.ShowActivated = true;

            mHomePage = homePage;
            // Owner is assigned only once HomePage has loaded, since WPF rejects an owner window
            // that has not been shown yet.
            homePage.Loaded += new RoutedEventHandler((s,e) => { this.Owner = homePage; } );
            mController = controller;

            // The same CheckForUpdates object the rest of the client uses, so the flag resets in
            // this class are visible to it.
            checkForUpdates = CheckForUpdates.GetInstance(mController);

            //Add resource manager based on culture specified
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            string strCulture = string.Empty;
            // Two-step lookup: default language name, then its CultureInfo. Either failing leaves
            // the thread culture unchanged.
            if (mController != null)
            {
                int result = mController.GetDefaultLanguage(out strCulture);
                if (result == (int)enErrorStatus.SUCCESSFUL)
                {
                    result = mController.GetLanguageCulture(strCulture, out mCultureKey);
                    if (result == (int)enErrorStatus.SUCCESSFUL)
                    {
                        // Changes the culture of the thread running the constructor, which affects
                        // formatting and resource lookups made later on that thread.
                        System.Threading.Thread.CurrentThread.CurrentCulture = mCultureKey;
                        System.Threading.Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
            }


            // Mirrors HomePage minimising. Any other HomePage state, Maximized included, puts this
            // window back to Normal.
            homePage.StateChanged += ( s, e) =>
            {
                if (homePage.WindowState == WindowState.Minimized)
                    this.WindowState = WindowState.Minimized;
                else
                    this.WindowState = WindowState.Normal;
            };
            IsVisibleChanged += Notification_IsVisibleChanged;
        }
        
        /// <summary>
        /// Re-evaluates the placeholder each time the window becomes visible, so flag changes made
        /// while it was hidden are reflected.
        /// </summary>
        private void Notification_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                UpdateNoUpdateMessageVisibility();
            }
        }

        /// <summary>
        /// Only the four availability flags count; ready-to-install flags are ignored. Example:
        /// KoolProg false, KoolKey true, both EKE flags false gives Collapsed. It returns early if
        /// the named XAML element does not exist yet.
        /// </summary>
        public void UpdateNoUpdateMessageVisibility()
        {
            if (NoUpdateAvailable == null) return;

            // Show "No update available" if all flags are false
            if (!IsKoolProgUpdateAvailable &&
                !IsKoolKeyUpdateAvailable  &&
                !IsEKE110UpdateAvailable  &&
                !IsEKE100UpdateAvailable)
            {
                NoUpdateAvailable.Visibility = Visibility.Visible;
            }
            else
            {
                NoUpdateAvailable.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Serialises first creation only. Later calls return the existing window and ignore their
        /// homePage and controller arguments.
        /// </summary>
        static readonly object _lock = new object();
        // Singleton Method
        public static Notification GetInstance(HomePage homePage, IController controller)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new Notification(homePage, controller);
                }
                return _instance;
            }
        }

        // Event to hide the following window
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hidden rather than closed so the singleton stays usable.
            this.Hide();
            isNotificationActivated = false;
            if (!checkForUpdates.IsEKE100NotificationTriggered) checkForUpdates.IsEKE100NotificationTriggered = false;
            if (!checkForUpdates.IsEKE110NotificationTriggered) checkForUpdates.IsEKE110NotificationTriggered = false;
            if (!checkForUpdates.IsKoolKeyNotificationTriggered) checkForUpdates.IsKoolKeyNotificationTriggered = false;
        }

        /// <summary>
        /// Resetting DataContext to null and back makes every binding re-read its property, even
        /// where no change notification was raised.
        /// </summary>
        public void RefreshContent()
        {
            this.DataContext = null;
            this.DataContext = this;
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.UpdateNoUpdateMessageVisibility();
            this.UpdateLayout();
        }


        // Swallow left mouse button clicks on the following window
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marking the routed event handled stops left clicks from bubbling to parent handlers.
            if (e.ChangedButton == MouseButton.Left)
                e.Handled = true;
        }
        // Properties
        private bool _isKoolProgUpdateAvailable;
        private bool _isEKE100UpdateAvailable;
        private bool _isEKE100UpdateReadyToInstall;
        private bool _isEKE110UpdateAvailable;
        private bool _isEKE110UpdateReadyToInstall;
        private bool _isKoolKeyUpdateAvailable;

        /// <summary>
        /// Raises the notification and refreshes the HomePage badge on every set, even when the
        /// value is unchanged. The ready-to-install setters compare first.
        /// </summary>
        public bool IsKoolProgUpdateAvailable
        {
            get => _isKoolProgUpdateAvailable;
            set
            {
                _isKoolProgUpdateAvailable = value;
                OnPropertyChanged(nameof(IsKoolProgUpdateAvailable));
                mHomePage?.UpdateNotificationBadge(); 
            }
        }
        public bool IsEKE100UpdateAvailable
        {
            get => _isEKE100UpdateAvailable;
            set
            {
                _isEKE100UpdateAvailable = value;
                OnPropertyChanged(nameof(IsEKE100UpdateAvailable));
                mHomePage?.UpdateNotificationBadge();
            }
        }

        /// <summary>
        /// Default text shown until SetButtonContentandDescription supplies the server's
        /// description.
        /// </summary>
        private string _isEKE100UpdateDescription = "EKE-100 latest version available";
        public string IsEKE100UpdateDescription
        {
            get => _isEKE100UpdateDescription;
            set
            {
                _isEKE100UpdateDescription = value;
                OnPropertyChanged(nameof(IsEKE100UpdateDescription));
            }
        }

        private string _isEKE100UpdateMessage = "EKE-100 latest version available";
        public string IsEKE100UpdateMessage
        {
            get => _isEKE100UpdateMessage;
            set
            {
                _isEKE100UpdateMessage = value;
                OnPropertyChanged(nameof(IsEKE100UpdateMessage));
            }
        }


        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsEKE100UpdateReadyToInstall
        {
            get => _isEKE100UpdateReadyToInstall;
            set
            {
                if (_isEKE100UpdateReadyToInstall != value)
                {
                    _isEKE100UpdateReadyToInstall = value;
                    OnPropertyChanged(nameof(IsEKE100UpdateReadyToInstall));
                }
            }
        }
        public bool IsEKE110UpdateAvailable
        {
            get => _isEKE110UpdateAvailable;
            set
            {
                _isEKE110UpdateAvailable = value;
                OnPropertyChanged(nameof(IsEKE110UpdateAvailable));
                mHomePage?.UpdateNotificationBadge();
            }
        }
        private string _isEKE110UpdateDescription = "EKE-110 latest version available";
        public string IsEKE110UpdateDescription
        {
            get => _isEKE110UpdateDescription;
            set
            {
                _isEKE110UpdateDescription = value;
                OnPropertyChanged(nameof(IsEKE110UpdateDescription));
            }
        }
        private string _isEKE110UpdateMessage = "EKE-110 latest version available";
        public string IsEKE110UpdateMessage
        {
            get => _isEKE110UpdateMessage;
            set
            {
                _isEKE110UpdateMessage = value;
                OnPropertyChanged(nameof(IsEKE110UpdateMessage));
            }
        }

        public bool IsEKE110UpdateReadyToInstall
        {
            get => _isEKE110UpdateReadyToInstall;
            set
            {
                if (_isEKE110UpdateReadyToInstall != value)
                {
                    _isEKE110UpdateReadyToInstall = value;
                    OnPropertyChanged(nameof(IsEKE110UpdateReadyToInstall));
                }
            }
        }

        public bool IsKoolKeyUpdateAvailable
        {
            get => _isKoolKeyUpdateAvailable;
            set
            {
                _isKoolKeyUpdateAvailable = value;
                OnPropertyChanged(nameof(IsKoolKeyUpdateAvailable));
                mHomePage?.UpdateNotificationBadge();
            }
        }
        /// <summary>
        /// Backing field for IsKoolKeyUpdateDescription; it keeps its default because
        /// SetButtonContentandDescription has no KoolKey branch.
        /// </summary>
        private string _isIsKoolKeyUpdateDescription = "KoolKey latest version available";
        public string IsKoolKeyUpdateDescription
        {
            get => _isIsKoolKeyUpdateDescription;
            set
            {
                _isIsKoolKeyUpdateDescription = value;
                OnPropertyChanged(nameof(IsKoolKeyUpdateDescription));
            }
        }
        private string _isKoolProgUpdateDescription = "KoolProg latest version available";
        public string IsKoolProgUpdateDescription
        {
            get => _isKoolProgUpdateDescription;
            set
            {
                _isKoolProgUpdateDescription = value;
                OnPropertyChanged(nameof(IsKoolProgUpdateDescription));
            }
        }
        private string _isKoolProgUpdateMessage = "KoolProg latest version available";
        public string IsKoolProgUpdateMessage
        {
            get => _isKoolProgUpdateMessage;
            set
            {
                _isKoolProgUpdateMessage = value;
                OnPropertyChanged(nameof(IsKoolProgUpdateMessage));
            }
        }

        public bool IsKoolProgUpdateReadyToInstall
        {
            get => _isKoolProgUpdateReadyToInstall;
            set
            {
                if (_isKoolProgUpdateReadyToInstall != value)
                {
                    _isKoolProgUpdateReadyToInstall = value;
                    OnPropertyChanged(nameof(IsKoolProgUpdateReadyToInstall));
                }
            }
        }

        public object NavigationService { get; private set; }
        public IController mController;
        /// <summary>
        /// Read by UpdateMenuStateForFirmwareUpdate and KoolKey_Click to choose menu states and
        /// whether a success dialog appears.
        /// </summary>
        public FunctionMode mMode;
        /// <summary>
        /// Compared with ReturnCode.INVALIDORNOTSUPPORTEDCHANNEL and reset to 0 once used, so the
        /// not-compatible menu state is applied one time only.
        /// </summary>
        public int mNotCompatible;
        private bool _isKoolProgUpdateReadyToInstall;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by every bindable property above; a null handler list is skipped.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // Update KoolProg based on button click
        private void KoolProgUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            IsKoolProgUpdateAvailable= false;
            mHomePage.NotificationButton.IsEnabled = false;
            checkForUpdates.UpdateKoolProg();
            mHomePage.NotificationButton.IsEnabled = true;
        }
        /// <summary>
        /// Passthrough so other classes can clear HomePage's progress text through this window.
        /// </summary>
        public void HideProgressText()
        {
            mHomePage.hideProgressText();
        }
        // Update Firmware based on button click 
        private async void EKE100FirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            string msg = string.Empty;
            string exception = string.Empty;
            int result = 0;
            
            //ui freeze fix
            if (isPopupActive) return;
            // Reads the connected device twice: by name to test main-switch support, and by key to
            // test its ON state.
            bool mainSwitchSupportedAndONState = MainSwitchProtected.IsMainSwitchSupported(mController.GetConnectedDeviceInfo().Name0) && MainSwitchProtected.checkMainSwitchONState(mController, mController.GetConnectedDeviceInfo().DeviceKey);
            string msgMainSwitch = MainSwitchProtected.messageBoxDisplayMessage(mainSwitchSupportedAndONState, true, mResourceMgr, mCultureKey);
            // Cancelling the confirmation exits before any flag, menu or device state is touched.
            if (!ShowConfirm(msgMainSwitch)) return;
            isPopupActive = true;//ui freeze fix
            mHomePage.NotificationButton.IsEnabled = false;
            try
            {
                // Awaiting an empty Render-priority operation lets the disabled button repaint
                // before the slower steps run.
                await Dispatcher.InvokeAsync(() => {}, DispatcherPriority.Render);
                mHomePage.NotificationButton.IsEnabled = false;
                checkForUpdates.IsEKE100NotificationTriggered = false;
                mHomePage.UpdateMenuStateFor("CopyToControllerDownloadStarted");
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Render);
                mHomePage.showProgressText(mResourceMgr.GetString("PleasewaitforFWUpdate", mCultureKey));
                //Changes to support MainSwitchProtected feature implementation
                if (mainSwitchSupportedAndONState)
                {
                    // Only when the main switch is supported and ON is parameter programming
                    // enabled before flashing.
                    mController.EnableParameterProgramming(mController.GetConnectedDeviceInfo().DeviceKey);
                }
                if (clickFromCopytoController.ToUpper() == "UCCOPYCONTROLLER")
                {
                    // The heartbeat is stopped only on the copy-to-controller path.
                    mController.StopHeartBeat(mController.GetConnectedDeviceInfo().DeviceKey);
                }
                mHomePage.isAutoFirmwareUpdateProgress = true;
                AutoFirmwareUpdate autoFirmwareUpdate = AutoFirmwareUpdate.GetInstance(mController, mHomePage, mController.GetConnectedDeviceInfo());

                // Run the firmware update in a background thread
                result = await Task.Run(() => autoFirmwareUpdate.AutoFillForFirmwareUpdate());
                // When isNotdefaultSettings is 0, no flags change and no dialog appears; only the
                // finally block runs.
                if (autoFirmwareUpdate.isNotdefaultSettings != 0)
                {
                    // A result of 1 counts as success and clears both the EKE100 and EKE110
                    // availability and trigger flags.
                    if (result == 1)
                    {
                        this.IsEKE100UpdateAvailable = false;
                        checkForUpdates.IsEKE100NotificationTriggered = false;
                        this.IsEKE110UpdateAvailable = false;
                        checkForUpdates.IsEKE110NotificationTriggered = false;
                        if (this.clickFromCopytoController.ToUpper() != "UCCOPYCONTROLLER")
                        {
                            msg = mResourceMgr.GetString("FirmwareUpgradeSuccessfully", mCultureKey);
                            Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Hide();
                        }
                    }
                    else if (result != 1)
                    {
                        if (this.clickFromCopytoController.ToUpper() != "UCCOPYCONTROLLER")
                        {
                            msg = mResourceMgr.GetString("FirmwareUpgradeFailed", mCultureKey);
                            Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Hide();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
                msg = mResourceMgr.GetString("FirmwareUpgradeFailed", mCultureKey);
                if (this.clickFromCopytoController.ToUpper() != "UCCOPYCONTROLLER")
                {
                    Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The finally block also re-enables the button, so this line only matters before
                // finally runs.
                mHomePage.NotificationButton.IsEnabled = true;
            }
            finally//ui freeze fix
            {
                this.isPopupActive = false;
                mHomePage.hideProgressText();
                // Cleared before UpdateMenuStateForFirmwareUpdate below, so that call sees an
                // empty value and does not post CopyToControllerDownloadCompleted.
                this.clickFromCopytoController = string.Empty;
                mHomePage.isAutoFirmwareUpdateProgress = false;
                UpdateMenuStateForFirmwareUpdate();
                mHomePage.NotificationButton.IsEnabled = true;
            }
        }
        /// <summary>
        /// The first matching mode branch posts one menu state; the copy-to-controller check is
        /// independent and may post a second one. Example: OFFLINE with mNotCompatible equal to the
        /// not-supported code posts "OfflineDeviceConnectedButNotCompatible" and resets the code,
        /// so the next call posts "OfflineDeviceConnected".
        /// </summary>
        public void UpdateMenuStateForFirmwareUpdate()
        {
            //Update Menu state 
            if ((this.mMode == FunctionMode.OFFLINE || this.mMode == FunctionMode.STANDALONE) && this.mNotCompatible == (int)ReturnCode.INVALIDORNOTSUPPORTEDCHANNEL)
            {
                mHomePage.UpdateMenuStateFor("OfflineDeviceConnectedButNotCompatible");
                this.mNotCompatible = 0;
            }
            else if (this.mMode == FunctionMode.OFFLINE || this.mMode == FunctionMode.STANDALONE)
            {
                mHomePage.UpdateMenuStateFor("OfflineDeviceConnected");
            }
            else if (this.mMode == FunctionMode.ONLINE && !IsKoolKeyFirmwareUpdated)
            {
                mHomePage.UpdateMenuStateFor("OnlineDeviceConnected");
            }
            if (this.clickFromCopytoController.ToUpper() == "UCCOPYCONTROLLER") 
            {
                mHomePage.UpdateMenuStateFor("CopyToControllerDownloadCompleted");
            }
        }
        /// <summary>
        /// Rewrites ModbusSettings.xml with auto-reboot forced to "1". Existing values are kept
        /// when the file exists; fixed defaults are used otherwise. It returns 1 only when an
        /// existing file was rewritten, and 0 for the defaults path or an IOException.
        /// </summary>
        public int UpdateRebootValue(string filepath)
        {
            int result = 0;
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            ModbusSettingProps xmlfile = null;
            xml.PreserveWhitespace = true;
            try
            {
                if (File.Exists(filepath))
                {
                    // Load settings as dictionary
                    XDocument doc = XDocument.Load(filepath);
                    // Collects every ModbusSettingsName element under a Group named
                    // ModbusSettings, keyed by its name attribute. A duplicate name makes
                    // ToDictionary throw ArgumentException, which the IOException handler does not
                    // catch.
                    var settings = doc.Descendants("Group")
                                            .Where(g => (string)g.Attribute("name") == "ModbusSettings")
                                            .Descendants("ModbusSettingsName")
                                            .ToDictionary(x => (string)x.Attribute("name"), x => (string)x.Attribute("value"));
                    // Extract required values safely
                    xmlfile = new ModbusSettingProps
                    {
                        ModbusAddress = GetValue(settings, "MODBUSADDRESS"),
                        ModbusBaudrate = GetValue(settings, "BAUDRATE"),
                        ModbusDatabit = GetValue(settings, "DATABIT"),
                        ModbusParitybit = GetValue(settings, "PARITYBIT"),
                        ModbusStopbit = GetValue(settings, "STOPBIT"),
                        ModbusAutoReboot = GetValue(settings, "REBOOT"),
                    };
                    // Overrides whatever REBOOT value the file held.
                    xmlfile.ModbusAutoReboot = "1";
                    // Update values
                    File.Delete(filepath);
                    getKoolKeyInfo.UpdateModbusSettingsFile(xmlfile, getKoolKeyInfo.KoolKeyDrivePath);
                    result = 1;
                }
                else
                {
                    // Used when no settings file exists on the drive; the result stays 0 even
                    // though a file is written.
                    xmlfile = new ModbusSettingProps();
                    xmlfile.ModbusAddress = "1";
                    xmlfile.ModbusBaudrate = "19200";
                    xmlfile.ModbusDatabit = "8";
                    xmlfile.ModbusParitybit = "Even";
                    xmlfile.ModbusStopbit = "1";
                    xmlfile.ModbusAutoReboot = "1";

                    getKoolKeyInfo.UpdateModbusSettingsFile(xmlfile, getKoolKeyInfo.KoolKeyDrivePath);

                }

            }
            catch (IOException ex)
            {
                // Only IOException is caught here; XML parse errors and other exceptions reach the
                // caller.
                Console.WriteLine(ex);
            }
            return result;
        }
        // Helper to safely get dictionary value
        private static string GetValue(Dictionary<string, string> dict, string key)
        {
            // A missing key yields null rather than throwing, so absent settings become null
            // properties.
            return dict.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// AES-CBC with PKCS7 padding. The key must be 16, 24 or 32 bytes and the IV 16 bytes, or
        /// the setters throw. A wrong key or damaged data usually fails with CryptographicException
        /// at FlushFinalBlock, when the padding is checked.
        /// </summary>
        static byte[] AES_CBC_Decrypt(byte[] cipherText, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                using (MemoryStream ms = new MemoryStream())
                using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
                {
                    cs.Write(cipherText, 0, cipherText.Length);
                    cs.FlushFinalBlock();
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Flow: show progress, then decrypt the firmware image and copy it to the device root on a
        /// background task, wait for the device to restart, and compare its reported version with
        /// the server's. Any exception, including a missing image or drive, ends in the failure
        /// dialog.
        /// </summary>
        private async void KoolKey_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            mHomePage.NotificationButton.IsEnabled = false;
            int firmwareresult = 0;
            string msg = string.Empty;
            mHomePage.UpdateMenuStateFor("CopyToControllerDownloadStarted");
            mHomePage.showProgressText(mResourceMgr.GetString("PleasewaitforFWUpdate", mCultureKey));
            // Yields at Render priority so the progress text is drawn before the task starts.
            await Dispatcher.Yield(DispatcherPriority.Render);
            try
            {
                var firmwareTask = Task.Run(() =>
                {
                    string folder = Path.Combine("C:\\KoolProg\\Configurations", "KOOLKEY");
                    // Takes the first .enc file in enumeration order. None found leaves null, so
                    // ReadAllBytes throws and the outer catch reports failure.
                    string firstEncFile = Directory.EnumerateFiles(folder, "*.enc").FirstOrDefault();

                    getKoolKeyInfo.FindKoolKey();
                    string finalbinpath = Path.Combine(getKoolKeyInfo.KoolKeyDrivePath, "080N0403.bin");
                    byte[] encFileBytes = File.ReadAllBytes(firstEncFile);
                    var decryptBin = AES_CBC_Decrypt(encFileBytes, Constants.CORE_KOOLKEY_FW_DECRYPTKEY, Constants.CORE_KOOLKEY_AES_IV_DECRYPTKEY);

                    string decryptedTempPath = Path.Combine(Path.GetTempPath(), "080N0403.bin");
                    // The decrypted image is staged in the temp folder and only moved onto the
                    // device after the checks below.
                    File.WriteAllBytes(decryptedTempPath, decryptBin);

                    //strange - sometimes throwing exception before updating the firmware
                    //to avoid that targetRoot should point to exact drive like d:\
                    string targetRoot = Path.GetPathRoot(getKoolKeyInfo.KoolKeyDrivePath);
                    if (!Directory.Exists(targetRoot))
                    {
                        throw new IOException("Target device was removed during update.");
                    }
                    //clean up the target before moving the file - sometimes the normal delete anyway will show some penidning and finally device unsafe error
                    string targetFile = Path.Combine(targetRoot, "080N0403.bin");
                    int ret = 0;
                    this.IsKoolKeyAutoUpdateTriggered = true;
                    mHomePage.isAutoFirmwareUpdateProgress = true;

                    ConnectedDeviceInfo deviceInfo = mController.GetConnectedDeviceInfo();
                    // The read/write engine is stopped only when device info exists, Name4 is not
                    // "0.10" and DeviceKey is non-empty; otherwise ret stays 0.
                    if (deviceInfo != null && deviceInfo.Name4 != "0.10")
                    {
                        if (!string.IsNullOrEmpty(deviceInfo.DeviceKey))
                        {
                            ret = mController.StopReadWriteEngine(deviceInfo.DeviceKey);
                        }
                    }
                    // The image is written when the engine stop returned 1, or for Name4 "0.10" or
                    // Name5 "PV--". Otherwise nothing is copied, and the version check below
                    // reports failure unless the versions already match.
                    if (ret == 1 || deviceInfo.Name4 == "0.10" || deviceInfo.Name5 == "PV--")
                    {
                        // File.Move on .NET Framework throws if the destination exists, so any old
                        // image is removed before the move, and only once the copy will follow.
                        if (File.Exists(targetFile))
                        {
                            File.Delete(targetFile);
                        }
                        File.Move(decryptedTempPath, targetFile);
                        string filepath = Path.Combine(getKoolKeyInfo.KoolKeyDrivePath, "ModbusSettings.xml");
                        // The return value is ignored; an IOException inside it is swallowed
                        // there.
                        UpdateRebootValue(filepath);
                    }
                });
                // Wait up to max
                await Task.WhenAny(firmwareTask, Task.Delay(TimeSpan.FromSeconds(10)));
                await firmwareTask;

                // Now start pulling KoolKey status info (this replaces Thread.Sleep)
                await Task.Delay(TimeSpan.FromSeconds(20));
                if (getKoolKeyInfo.FindKoolKey() != 1)
                {
                    await Task.Delay(TimeSpan.FromSeconds(5));
                }
                this.IsKoolKeyAutoUpdateTriggered = false;
                double koolKeyVersion = getKoolKeyInfo.getKoolKeyVersion();
                Version serverKoolkeyVersion = Version.Parse(checkForUpdates.KoolKey_Latest_FirmwareVersion);
                // The double is formatted with two decimals in the invariant culture before
                // parsing. Example: 1.5 becomes "1.50", i.e. Major 1, Minor 50, which equals a
                // server string "1.50" but not "1.5" (Minor 5).
                Version currentKoolkeyVersion = Version.Parse(koolKeyVersion.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));

                int comparison = serverKoolkeyVersion.CompareTo(currentKoolkeyVersion);
                // Only exact equality counts as success; a device version newer or older than the
                // server's is reported as failure.
                if (comparison == 0)
                {
                    this.IsKoolKeyUpdateAvailable = false;
                    checkForUpdates.IsKoolKeyNotificationTriggered = false;
                    // Offline and standalone modes show a success dialog; online mode only records
                    // the update so the menu refresh below skips OnlineDeviceConnected.
                    if (this.mMode != FunctionMode.ONLINE)
                    {
                        mHomePage.hideProgressText();
                        msg = mResourceMgr.GetString("FirmwareUpgradeSuccessfully", mCultureKey);
                        Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        this.IsKoolKeyFirmwareUpdated = true;
                    }
                }
                else
                {
                    mHomePage.hideProgressText();
                    Dorrevia.Utility.MessageBoxDisplay.Show(mResourceMgr.GetString("FirmwareUpgradeFailed", mCultureKey), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception)
            {
                // Resets the trigger flag that the success path clears after the version read.
                this.IsKoolKeyAutoUpdateTriggered = false;
                mHomePage.hideProgressText();
                Dorrevia.Utility.MessageBoxDisplay.Show(mResourceMgr.GetString("FirmwareUpgradeFailed", mCultureKey), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Error);
                mHomePage.NotificationButton.IsEnabled = true;
            }
            // Runs after both the success path and the catch block, so the button and menus are
            // restored either way.
            mHomePage.NotificationButton.IsEnabled = true;
            mHomePage.isAutoFirmwareUpdateProgress = false;
            UpdateMenuStateForFirmwareUpdate();
        }

        /// <summary>
        /// Any result other than Cancel is taken as confirmation.
        /// </summary>
        private static bool ShowConfirm(string msg)
        {
            var result = Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            return result != System.Windows.Forms.DialogResult.Cancel ? true : false;
        }

        /// <summary>
        /// Render the notification buttons and description based on System check for updates
        /// </summary>
        /// <param name="buttonName"></param>
        /// <param name="content"></param>
        /// <param name="description"></param>
        public void SetButtonContentandDescription(string buttonName, string content, string description)
        {
            if (buttonName == "KoolProgUpdate")
            {
                this.KoolProgUpdate.Content = content;
                this.IsKoolProgUpdateDescription = description; // This will trigger OnPropertyChanged automatically
            }
            else if (buttonName == "EKE100FirmwareUpdate")
            {
                this.EKE100FirmwareUpdate.Content = content;
                this.IsEKE100UpdateDescription = description;
            }
            else if (buttonName == "EKE110FirmwareUpdate")
            {
                this.EKE110FirmwareUpdate.Content = content;
                this.IsEKE110UpdateDescription = description;
            }
        }
        /// <summary>
        /// Hides the window and clears all three trigger flags unconditionally.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
            isNotificationActivated = false;
            checkForUpdates.IsKoolKeyNotificationTriggered = false;
            checkForUpdates.IsEKE100NotificationTriggered = false;
            checkForUpdates.IsEKE110NotificationTriggered = false;
        }
        /// <summary>
        /// Window.OnClosing raises the Closing event before the cancel below. Cancelling means the
        /// window is never destroyed, so the singleton and its bindings stay alive.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Call the base event to ensure proper closing behavior
            base.OnClosing(e);

            // Hide the window instead of closing it
            this.Hide();

            // Cancel the close operation
            e.Cancel = true;
        }
        /// <summary>
        /// Clears the activation and trigger flags whenever the window becomes hidden, by any path.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reset the flag if the window is no longer visible
            if (!this.IsVisible)
            {
                isNotificationActivated = false;
                if(checkForUpdates.IsEKE100NotificationTriggered) checkForUpdates.IsEKE100NotificationTriggered = false;
                if(checkForUpdates.IsKoolKeyNotificationTriggered) checkForUpdates.IsKoolKeyNotificationTriggered = false;
                if(checkForUpdates.IsEKE100NotificationTriggered) checkForUpdates.IsEKE100NotificationTriggered = false;
                if (checkForUpdates.IsEKE110NotificationTriggered) checkForUpdates.IsEKE110NotificationTriggered = false;
            }
        }

    }
}
