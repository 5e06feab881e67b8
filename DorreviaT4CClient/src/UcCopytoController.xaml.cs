using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Application = System.Windows.Application;
using HomePage = Dorrevia.T4CClient.HomePage;
using Image = System.Drawing.Image;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucCopytoController.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class UcCopytoController : UserControl, IView, Dorrevia.Framework.IDiscoveryStatus, IMainUI, Dorrevia.Framework.IPortDetectStatus
    {

        /// <summary>
        /// Core controller object through which every device, file, engine and settings operation
        /// goes. It is set once in the constructor and never replaced.
        /// </summary>
        private Framework.IController mController = null;

        /// <summary>
        /// mHomePage and mmHomePage both hold the HomePage passed to the constructor. The
        /// interface-typed field is used for menu and progress calls, and the concrete one for
        /// members such as NotificationButton, mProgressBar and the firmware version properties.
        /// </summary>
        private IHomePage mHomePage = null;

        private Dorrevia.T4CClient.HomePage mmHomePage = null;

        /// <summary>
        /// Supplies objIResource, from which every localized message and label on this screen is
        /// fetched. It is only created when a controller is passed in, so resource lookups assume a
        /// non-null controller.
        /// </summary>
        private CommonUIInfoMgr mCommonUIInfoMgr = null;

        private CommonUIInfo mCommonInfo = null;

        /// <summary>
        /// Port name of the connected device. It starts as a placeholder text, is overwritten by
        /// the discovery callbacks and checkExistingDeviceAndConnect, and is cleared by
        /// ResetConnectedDeviceInfo.
        /// </summary>
        private String mCommPort;

        /// <summary>
        /// Culture resolved from UICultureKey in the constructor. It is applied to the thread and
        /// the resource lookup, and passed to MainSwitchProtected when building the main-switch
        /// confirmation text.
        /// </summary>
        private System.Globalization.CultureInfo mCultureKey = null;

        /// <summary>
        /// Set by the Home handler. It makes UnInit stop the engine with the "Home" message, close
        /// the selected file and re-initialise the home page instead of calling StopEngine.
        /// </summary>
        private bool mIsHomePressed = false;

        /// <summary>
        /// Resource manager over the assembly's Resources; only used to build main-switch
        /// confirmation messages in HandleZIP and HandleXML.
        /// </summary>
        private ResourceManager mResourceMgr = null;

        /// <summary>
        /// mXmlName0–mXmlName5 hold the identity read from the selected file, written by
        /// SetXMLNames and cleared by setXMLAndProjectInfoValuesToEmpty and the failed-open path.
        /// An empty mXmlName0 is how several methods tell that no file is loaded.
        /// </summary>
        private String mXmlName0 = String.Empty;

        private String mXmlName1 = String.Empty;

        private String mXmlName2 = String.Empty;

        private String mXmlName3 = String.Empty;

        private String mXmlName4 = String.Empty;

        private String mXmlName5 = String.Empty;

        /// <summary>
        /// mName0–mName5 hold the identity of the connected device; mName0 is the family string
        /// that selects almost every family-specific branch in this class. ResetConnectedDeviceInfo
        /// empties them, so after a disconnect every family check falls through to its default
        /// branch.
        /// </summary>
        private String mName0 = String.Empty;

        private String mName1 = String.Empty;

        private String mName2 = String.Empty;

        private String mName3 = String.Empty;

        private String mName4 = String.Empty;

        private String mName5 = String.Empty;

        /// <summary>
        /// Backing field for DeviceKey. Writes through the property take the lock, but several
        /// methods (heartbeat, skip list, main-switch checks, UpdateStatus) read this field
        /// directly.
        /// </summary>
        private String mDeviceKey = String.Empty;

        private object mDeviceKeyLock = new object();

        /// <summary>
        /// Lock-guarded key of the connected device, written from discovery callbacks and read from
        /// UI handlers. An empty string means no device is connected.
        /// </summary>
        private string DeviceKey
        {
            get
            {
                string deviceKey = "";
                lock (mDeviceKeyLock)
                {
                    deviceKey = mDeviceKey;
                }
                return deviceKey;
            }
            set
            {
                lock (mDeviceKeyLock)
                {
                    mDeviceKey = value;
                }
            }
        }

        /// <summary>
        /// True while this screen has a heartbeat started for the device. UpdateStatus uses it to
        /// tell a heartbeat engine start from a copy engine start, and startHeartBeat and
        /// stopHeartBeat use it so that each only acts once.
        /// </summary>
        private bool mIsHeartBeatRunning = false;

        private object mIsHeartBeatRunningLock = new object();

        /// <summary>
        /// Lock-guarded accessor for the heartbeat flag. Init and the discovery-start callback
        /// reset it to false, startHeartBeat sets it before starting, and stopHeartBeat clears it
        /// after stopping.
        /// </summary>
        private bool IsHeartBeatRunning
        {
            get
            {
                bool isRunning = false;
                lock (mIsHeartBeatRunningLock)
                {
                    isRunning = mIsHeartBeatRunning;
                }
                return isRunning;
            }
            set
            {
                lock (mIsHeartBeatRunningLock)
                {
                    mIsHeartBeatRunning = value;
                }
            }
        }

        private String mCommName = String.Empty;

        private String mProtocolName = String.Empty;

        /// <summary>
        /// Firmware auto-update helper, fetched with GetInstance each time a device is found.
        /// executeBinandZip calls ValidateDefaultSettings on it for ZIP files, so ZIP handling
        /// relies on a device having been found first.
        /// </summary>
        private AutoFirmwareUpdate autofirmwareupdate;

        /// <summary>
        /// Number of controllers the user wants to program in multiple mode, parsed from
        /// txtCounter. Together with mCntrIndex it gives the remaining count for the decrement
        /// display.
        /// </summary>
        private int mNoOfController = 1;

        /// <summary>
        /// Seconds left for the countdown thread. UpdateTimer resets it to 60 before starting
        /// timer_Tick, which counts it down to zero.
        /// </summary>
        private int mCounter = 60;

        /// <summary>
        /// Successful copies made in multiple mode. updateCounter increments it on status 1, and
        /// updateCounterStatus disables Update once it reaches mNoOfController.
        /// </summary>
        private int mCntrIndex = 0;

        private String mProjectPath = String.Empty;

        private String mProjectName = String.Empty;

        /// <summary>
        /// Created by AutoFillForFirmwareUpdate and completed by UpdateProgress (true on
        /// completion, false on failure) or by the catch block of firmwareUpdate. It may be null
        /// when no automatic update has been started, hence the null-conditional calls.
        /// </summary>
        private TaskCompletionSource<bool> _firmwareUpdateCompletionSource;

        private string mControllerType = String.Empty;

        /// <summary>
        /// CDF header read from the header configuration extracted from a binary image.
        /// </summary>
        private HeaderInfo mHeaderInfo = null;

        /// <summary>
        /// Image that firmwareUpdate writes. parseBinaryAndShowInfo replaces it with an empty
        /// object first and only assigns the parsed data when the image matches the connected
        /// device.
        /// </summary>
        private FirmwareData mFirmwareData = null;

        /// <summary>
        /// Main-switch flags as reported by GetMainSwitchONStatus: whether the checkbox should be
        /// visible, and whether the main switch is to be written ON. The checkbox handlers update
        /// both and persist them.
        /// </summary>
        private bool mIsVisibleMainswitchON = false;

        private bool mIsMainswitchToWrite = false;                   

        /// <summary>
        /// When true, the copy loop accepts parameters whose CopyType column is contained in "CS",
        /// otherwise only in "S".
        /// </summary>
        private bool mIsCloneChecked = false;

        /// <summary>
        /// Identity of the selected file, passed to IsProjectCompatibleWithDevice. Its DeviceKey
        /// holds the file path, which closeProject uses to close the opened file.
        /// </summary>
        private ConnectedDeviceInfo mProjectInfo = new ConnectedDeviceInfo();

        private String firmwareVersion = String.Empty;

        /// <summary>
        /// Scratch lists that collect the favourites matching the device's Name1. Each is bound to
        /// the grid and then replaced with a new empty collection, so the grid keeps the filled
        /// instance.
        /// </summary>
        private ObservableCollection<FavouriteFileInfo> mSetFavouritelist = null;
        private ObservableCollection<FavouriteFileInfo> mGetFavouritelist = null;
        public ObservableCollection<FavouriteFileInfo> FavoriteFileList { get; set; }

        /// <summary>
        /// Records each handler added to the host page so removeHandlers can detach them by method
        /// name.
        /// </summary>
        public List<EventHandler> mDelegateList = new List<EventHandler>();
        /// <summary>
        /// When set, resetView skips the synchronous message for the -217 status on the families
        /// listed in isFromCANMODBUSProtocolFamily.
        /// </summary>
        public bool IsWindowCloseClicked { get; set; } = false;
        /// <summary>
        /// Favourite row read by dgFavoriteFiles_SelectedCellsChanged and set by
        /// btnDeleteRow_Click. The control is its own DataContext, so the property is open to
        /// bindings.
        /// </summary>
        private FavouriteFileInfo mSelectedFavFile = null;

        public FavouriteFileInfo SelectedFavFile
        {
            get { return mSelectedFavFile; }
            set { mSelectedFavFile = value; }

        }

        /// <summary>
        /// Thread running timer_Tick. It is aborted and replaced on each UpdateTimer(true) and
        /// aborted again in UnInit.
        /// </summary>
        private System.Threading.Thread mTimer = null;

        /// <summary>
        /// Path of the file chosen for programming. An empty value makes startProgramming ask for a
        /// file, and its extension decides what btnUpdate_Click_1 does.
        /// </summary>
        private String mFilePath = string.Empty;

        /// <summary>
        /// Parameters loaded from the selected configuration file by OpenConfiguration. Their
        /// values are the ones written to the device.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection = new Dictionary<string, IParameter>();

        /// <summary>
        /// Parameter list read from the device before a copy. For most families its keys decide
        /// which file parameters are written.
        /// </summary>
        private Dictionary<string, IParameter> mDeviceParameterCollection = new Dictionary<string, IParameter>();

        private Object mDiscoveryLock = new Object();

        private ILogFile mLogFile = new LogFile();

        private Views.Notification mNotification = null;

        private IStatusView mStatusView = null;

        /// <summary>
        /// Protocol setting read in startHeartBeat for one family. Together with mName0 it gates
        /// both startHeartBeat and stopHeartBeat, so the two must see the same value.
        /// </summary>
        private String mProtocol = string.Empty;

        /// <summary>
        /// Product details from GetProductSpecificInfo. updateProductInfo reads entries by
        /// position, and hideMultipleCounterInfo reads its CodeNumber entry.
        /// </summary>
        private Dictionary<string, string> mProductSpecificInfo = new Dictionary<string, string>();

        /// <summary>
        /// Full favourites list returned by the controller. btnSetAsFavourite_Click checks it for
        /// duplicate paths.
        /// </summary>
        private ObservableCollection<FavouriteFileInfo> mProjectList = new ObservableCollection<FavouriteFileInfo>();

        /// <summary>
        /// Product configuration used to resolve a variant name (Name1) from Name0, Name2 and Name3
        /// after a CDF has been read.
        /// </summary>
        private Dorrevia.Framework.IProductConfig mProductConfig = null;

        /// <summary>
        /// Set when the host page raises Disable. CloseDevice uses it with the "Automation" user to
        /// show the no-device view.
        /// </summary>
        private bool mIsDiabledClicked = false;

        /// <summary>
        /// Shared Bluetooth LE object. Its mIsBleConnected flag changes the file filter, the binary
        /// parsing branch and whether parameter programming is enabled and disabled.
        /// </summary>
        private BluetoothLE BleObject = BluetoothLE.GetInstance();

        private GetValidFileExtension getValidFileExtension = new GetValidFileExtension();

        /// <summary>
        /// Update checker whose trigger flags NotificationWindowTrigger reads and clears.
        /// </summary>
        private CheckForUpdates objUpdate = null;

        /// <summary>
        /// Measures one read cycle of the engine, from CORE_CYCLESTARTED to
        /// CORE_LASTREAD_LOG_SUCCESS. The elapsed milliseconds appear in the status line.
        /// </summary>
        private System.Diagnostics.Stopwatch mCycleStopWatch = new System.Diagnostics.Stopwatch();


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">IController object</param>
        public UcCopytoController(Framework.IController controller, HomePage homeUI)
        {
            // Must run before any named XAML element is touched. DataContext is then set to this
            // control so bindings resolve against its public properties.
            InitializeComponent();
            mSetFavouritelist = new ObservableCollection<FavouriteFileInfo>();
            mGetFavouritelist = new ObservableCollection<FavouriteFileInfo>();
            this.DataContext = this;
            mHomePage = homeUI;
            mmHomePage = homeUI;
            mNotification = Views.Notification.GetInstance(mmHomePage, controller);
            mController = controller;
            objUpdate = CheckForUpdates.GetInstance(mController);
            mProductConfig = mController.GetproductConfig();
            // Placeholder shown until discovery reports a port.
            mCommPort = "No Devices Identified";
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            if (mController != null)
            {
                // Culture is applied to the current thread only, the thread that builds the
                // control. Worker threads keep their own culture, so localized text is fetched
                // through objIResource, which gets the culture explicitly.
                mCommonUIInfoMgr = new CommonUIInfoMgr();
                mCommonInfo = mCommonUIInfoMgr.Init(controller);
                mCommonInfo.objICulture = new UICultureKey(mController);
                mCultureKey = mCommonInfo.objICulture.GetCultureKey(mController);
                Thread.CurrentThread.CurrentCulture = mCultureKey;
                Thread.CurrentThread.CurrentUICulture = mCultureKey;
                mCommonInfo.objIResource.SetCultureInfo(mCultureKey);
            }
        }

        /// <summary>
        /// These Init overloads are interface members not supported by this screen; only the
        /// two-argument Init below prepares it.
        /// </summary>
        public int Init(IHomePage homeUI, Framework.IController controller, string name0, string name1, string name2, string name3, string name4, string name5, Dictionary<string, IParameter> parameterCollection, string configFilePath, Dorrevia.Framework.FunctionMode mode)
        {
            throw new NotSupportedException();
        }

        public int Init(IHomePage homeUI, Framework.IController controller, Dorrevia.Framework.FunctionMode Mode)
        {
            throw new NotSupportedException();
        }

        public void ShowProgress()
        {
        }

        /// <summary>
        /// Initialise screen. This function needs to be called whenever the screen gets the focus or presented after some other screens.
        /// </summary>
        /// <param name="iHomePage">IHomePage object</param>
        /// <param name="iController">IController object</param>
        /// <returns>0 - ERROR, 1 - SUCCESS</returns>
        public int Init(IHomePage IHOMEPAGE, Framework.IController ICONTROLLER)
        {
            // Must run each time the screen is shown. It attaches the control to the host page and
            // subscribes to its events, so every call has to be paired with UnInit, which removes
            // the handlers; a second Init without UnInit subscribes again.
            TelemetryClientSingleton.Instance.TrackPageView("Copy to Controller Screen");

            // Clear a Disable left over from an earlier visit so CloseDevice does not treat this
            // session as disabled.
            mIsDiabledClicked = false;
            mHomePage.showProgressText(mCommonInfo.objIResource.GetResourceString("Pleasewait"));
            addHandlers();
            hideProductInfo();
            showNoData();
            ShowControls(IHOMEPAGE);

            // Both radio buttons are unchecked only on the first visit. Default to single mode
            // with all counters at zero and the programmed-count label at "0".
            if (rdbSingle.IsChecked == false && rdbMultiple.IsChecked == false)
            {
                rdbSingle.IsChecked = true;
                txtCounter.Text = "";
                mNoOfController = 0;
                mCounter = 0;
                mCntrIndex = 0;
                lblProgCounter.Text = mCntrIndex.ToString();
            }
            // mStatusView must be set here, before the queued work below runs, because
            // checkExistingDeviceAndConnect and the discovery callbacks update it.
            mStatusView = UCconnectedcontrol;
            mStatusView.Init(ICONTROLLER, this);
            mHomePage.UpdateMenuVisibilityFor("CopyToController");
            mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");

            // Reset so the startHeartBeat queued after connection is allowed to start a new
            // heartbeat.
            IsHeartBeatRunning = false;

            // Both calls are queued at Background priority. They run after Init returns and the
            // screen has rendered, in the order queued: device check first, then favourites.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => checkExistingDeviceAndConnect()));
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => loadFavouriteFiles()));

            return 1;
        }

        /// <summary>
        /// Reuses a device that is already connected instead of waiting for a new discovery. If the
        /// controller reports the device has changed, the old one is closed and treated as absent;
        /// either way the auto-connect engine is started so later plug-ins are seen.
        /// </summary>
        private void checkExistingDeviceAndConnect()
        {
            // Keep the "please wait" text while an automatic firmware update is running, since
            // that flow still owns the progress text.
            if(!mNotification.IsKoolKeyAutoUpdateTriggered)
                mHomePage.hideProgressText();

            bool isDeviceChanged = false;
            ConnectedDeviceInfo connectedDeviceInfo = mController.GetConnectedDeviceInfo();

            // ISDeviceChanged reports through the ref flag. A changed device is closed and
            // replaced by an empty info object, whose empty DeviceKey sends control to the no-data
            // branch.
            mController.ISDeviceChanged(connectedDeviceInfo.DeviceKey, ref isDeviceChanged);
            if(isDeviceChanged)
            {
                mController.closeDevice(connectedDeviceInfo.DeviceKey);
                connectedDeviceInfo = new ConnectedDeviceInfo();
            }
            if (connectedDeviceInfo.DeviceKey != "")
            {
                mName0 = connectedDeviceInfo.Name0;
                mName1 = connectedDeviceInfo.Name1;
                mName2 = connectedDeviceInfo.Name2;
                mName3 = connectedDeviceInfo.Name3;
                mName4 = connectedDeviceInfo.Name4;
                mName5 = connectedDeviceInfo.Name5;
                mCommName = connectedDeviceInfo.CommName;
                mCommPort = connectedDeviceInfo.CommPort;
                mProtocolName = connectedDeviceInfo.ProtocolName;
                DeviceKey = connectedDeviceInfo.DeviceKey;
                // The UI half of the connection (status text, controls, main switch, heartbeat) is
                // queued so it runs after this method returns on the dispatcher.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => checkExistingDeviceAndConnectThreadfunction()));
                autofirmwareupdate = AutoFirmwareUpdate.GetInstance(mController, mmHomePage,mController.GetConnectedDeviceInfo());
            }
            else
            {
                showNoData();

            }
            // this is passed as the receiver of the auto-connect engine's status callbacks. It is
            // started whether or not a device was found.
            mController.StartAutoConnectEngine(this);
        }

        private void checkExistingDeviceAndConnectThreadfunction()
        {
            // Render priority makes the status text appear before the Background-queued work that
            // follows.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STOPPED")));
            enableDownloadControls();
            CheckMainSwitchONStatus();
            mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected");

            // The heartbeat starts last, after controls and the main-switch state are set up, so
            // its callbacks find the UI ready.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => startHeartBeat()));
        }

        /// <summary>
        /// Raises an update notification for the device string passed in. The two firmware families
        /// clear each other's flag so only one is offered, and the home page is only clicked open
        /// the first time; later calls just refresh the content. Copying mName1 into mXmlName1
        /// makes the later completion check in UpdateProgress, which waits for mXmlName1 to equal
        /// mName1, succeed.
        /// </summary>
        public void NotificationActivate(String FWVersion, String device)
        {
            if (device == "EKE-100"){
                mNotification.IsEKE100UpdateAvailable = true;
                mNotification.IsEKE110UpdateAvailable = false;
                mmHomePage.EKE100_Latest_FirmwareVersion = FWVersion;
                mNotification.IsEKE100UpdateReadyToInstall = true;
                mmHomePage.SetEKE100NotificationDescription();
                mXmlName1 = mName1;
            }
            if (device == "EKE-110") {
                mNotification.IsEKE110UpdateAvailable = true;
                mNotification.IsEKE100UpdateAvailable = false;
                mmHomePage.EKE110_Latest_FirmwareVersion = FWVersion;
                mNotification.IsEKE110UpdateReadyToInstall = true;
                mmHomePage.SetEKE110NotificationDescription();
                mXmlName1 = mName1;
            }
            if (device == "KOOLKEY")
            {
                mNotification.IsKoolKeyUpdateAvailable = true;
                mmHomePage.KoolKey_Latest_FirmwareVersion = FWVersion;
                mNotification.IsKoolKeyUpdateDescription = "Version "+FWVersion+" is ready to install. Click the button below to begin the update.";
            }
            // isNotificationActivated stays true afterwards, so NotificationButton_Click is
            // simulated once per session and later activations only refresh.
            if (!mNotification.isNotificationActivated)
            {
                mNotification.clickFromCopytoController = this.Name;
                mmHomePage.NotificationButton_Click(mmHomePage.NotificationButton, new RoutedEventArgs());
                mNotification.isNotificationActivated = true;
            }
            mNotification.UpdateNoUpdateMessageVisibility();
            mNotification.RefreshContent();
        }

        /// <summary>
        /// Clears all three update flags and refreshes the panel. It does not reset
        /// isNotificationActivated.
        /// </summary>
        public void NotificationDeactivate()
        {
            mNotification.IsEKE100UpdateAvailable= false;
            mNotification.IsEKE110UpdateAvailable= false;
            mNotification.IsKoolKeyUpdateAvailable = false;
            mNotification.RefreshContent();
        }

        /// <summary>
        /// Adds this control to the host page's dock panel and subscribes to its Home, Enable and
        /// Disable events.
        /// </summary>
        private void addHandlers()
        {
            ((HomePage)mHomePage).dckpanlMain.Children.Add(this);
            ((HomePage)mHomePage).Home += new EventHandler(UcCopytoController_Home);
            ((HomePage)mHomePage).Enable += new EventHandler(UcCopytoController_Enable);
            ((HomePage)mHomePage).Disable += new EventHandler(UcCopytoController_Disable);

            // The same handler methods are recorded so removeHandlers can find them by name. A new
            // delegate for the same method and target compares equal, so unsubscribing with these
            // instances removes the ones added above.
            mDelegateList.Add(new EventHandler(UcCopytoController_Home));
            mDelegateList.Add(new EventHandler(UcCopytoController_Enable));
            mDelegateList.Add(new EventHandler(UcCopytoController_Disable));
        }

        /// <summary>
        /// The flag is set first so CloseDevice, reached through the queued StopEngine, sees it.
        /// The auto-connect engine is stopped at once, before StopEngine runs, so no new device is
        /// picked up while the current one is being closed.
        /// </summary>
        private void UcCopytoController_Disable(object sender, EventArgs e)
        {
            mIsDiabledClicked = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => StopEngine()));
            mController.StopAutoConnectEngine();
        }

        /// <summary>
        /// Clears the disabled state and restarts automatic detection with this control as the
        /// status receiver.
        /// </summary>
        private void UcCopytoController_Enable(object sender, EventArgs e)
        {
            mIsDiabledClicked = false;
            mController.StartAutoConnectEngine(this);
        }

        /// <summary>
        /// Hides the notification and tears the screen down. The firmware update visibility is
        /// restored only when UnInit returns 1; when no device key is set, UnInit leaves its result
        /// at 0, so this step is skipped.
        /// </summary>
        private void UcCopytoController_Home(object sender, EventArgs e)
        {
            mLogFile.LogUsageData("Home");
            mIsHomePressed = true;
            mNotification.Hide();

            if (UnInit() == 1)             
            {
               mmHomePage.HandleFirmwareUpdateVisibilityFor("Home");
            }
        }

        public int UpdateCopyController(IHomePage homeUI, Framework.IController controller)
        {
            throw new NotSupportedException();
        }

        public int UpdateServicandTest(IHomePage homeUI, Framework.IController controller)
        {
            throw new NotSupportedException();
        }

        public int UpdateSetParameters(IHomePage homeUI, Framework.IController controller, ref Dictionary<string, IParameter> ParameterCollection)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF image by saving it as BMP into memory.
        /// BitmapCacheOption.OnLoad makes EndInit decode the whole stream, so the image stays
        /// usable after the using block disposes the MemoryStream.
        /// </summary>
        private BitmapImage BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Bmp);
                memory.Position = 0;

                var bitmapimage = new System.Windows.Media.Imaging.BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }

        public void Disconnect(string DeviceKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// true restarts a 60-second countdown on a new thread, aborting any previous one; false
        /// aborts the running countdown and hides the labels. The false path expects a countdown
        /// thread to exist.
        /// </summary>
        public void UpdateTimer(bool flag)
        {
            mCounter = 60;
            if (flag)
            {
                if (mTimer != null)
                {
                    mTimer.Abort();
                }
                mTimer = new System.Threading.Thread(new System.Threading.ThreadStart(timer_Tick));
                mTimer.Start();
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblCounter.Visibility = Visibility.Visible));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblTimer.Visibility = Visibility.Visible));
            }
            else
            {
                mTimer.Abort();
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblCounter.Visibility = Visibility.Collapsed));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblTimer.Visibility = Visibility.Collapsed));
            }

        }

        /// <summary>
        /// Clears the image and all four name/value rows so a family that fills fewer rows leaves
        /// no stale text.
        /// </summary>
        private void resetProductInfo()
        {
            imgProductleft.Source = null;

            tbProductInfoName0.Text = "";
            tbProductInfoValue0.Text = "";
            tbProductInfoName1.Text = "";
            tbProductInfoValue1.Text = "";
            tbProductInfoName2.Text = "";
            tbProductInfoValue2.Text = "";
            tbProductInfoName3.Text = "";
            tbProductInfoValue3.Text = "";
        }

        /// <summary>
        /// Fills the product panel for the family given in Name0. Callers pass the file's family as
        /// Name0, the description as Name1 (shown as the product name) and a version or code number
        /// as Name2, which is shown only as the fallback application. Several branches read
        /// ProductInfo entries by position with ElementAt, so the order of the dictionary decides
        /// which rows appear.
        /// </summary>
        private void updateProductInfo(string Name0, string Name1, string Name2, Dictionary<string, string> ProductInfo)
        {
            resetProductInfo();

            Image imageHelp = null;
            // The image and the product-name row appear only when the controller has a help image
            // for this Name0/Name1/Name2 combination.
            mController.GetProductHelpImage(Name0, Name1, Name2, out imageHelp);
            if (imageHelp != null)
            {
                imgProductleft.Source = BitmapToImageSource((Bitmap)imageHelp);
                tbProductInfoName0.Text = mCommonInfo.objIResource.GetResourceString("ProductName");
                tbProductInfoValue0.Text = Name1;
            }

            // Family checks upper-case Name0 before comparing, except one entry in the last group,
            // which is matched case-sensitively.
            if (Name0.ToUpper() == "ERC11X" || Name0.ToUpper() == "EET")
            {

                if (ProductInfo.ContainsKey("CodeNumber"))
                {
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString("CodeNumber");
                    tbProductInfoValue1.Text = ProductInfo["CodeNumber"].ToString();
                }
                if (ProductInfo.ContainsKey("SWVersion"))
                {
                    tbProductInfoName2.Text = mCommonInfo.objIResource.GetResourceString("SWVersion");
                    tbProductInfoValue2.Text = ProductInfo["SWVersion"].ToString();
                }
                if (ProductInfo.ContainsKey("PVVersion"))
                {
                    tbProductInfoName3.Text = mCommonInfo.objIResource.GetResourceString("PVVersion");
                    tbProductInfoValue3.Text = ProductInfo["PVVersion"].ToString();
                }
            }
            else if (Name0.ToUpper() == "ETC1HX")
            {
                // This branch reads the first two entries by position and expects at least two.
                // Description goes in the third row only when the key exists.
                if (ProductInfo != null)
                {

                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString(ProductInfo.ElementAt(0).Key) + ": ";
                    tbProductInfoValue1.Text = ProductInfo.ElementAt(0).Value;
                    tbProductInfoName2.Text = mCommonInfo.objIResource.GetResourceString(ProductInfo.ElementAt(1).Key);
                    tbProductInfoValue2.Text = ProductInfo.ElementAt(1).Value;

                    if (ProductInfo.ContainsKey("Description"))
                    {
                        tbProductInfoName3.Text = mCommonInfo.objIResource.GetResourceString("Description");
                        tbProductInfoValue3.Text = ProductInfo["Description"].ToString();
                    }
                }
            }
            else if (Name0.ToUpper() == "ERC21X" && ProductInfo != null)
            {
                // TryGetValue leaves the value null when "PVVersion" is missing, which clears the
                // third value text. The catch shows Name2 as the selected application in the first
                // row.
                try
                {
                    tbProductInfoName3.Text = mCommonInfo.objIResource.GetResourceString("PVVersion");
                    string ProductPVVersion;
                    ProductInfo.TryGetValue("PVVersion", out ProductPVVersion);
                    tbProductInfoValue3.Text = ProductPVVersion;
                }
                catch (Exception ext)
                {
                    // Message goes only to the console. The CodeNumber check below still runs and
                    // overwrites the first row when the key exists.
                    Console.WriteLine(ext.Message);
                    /// if any exception comes while getting the specific fields, then user can select any application so showing them selected application
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString("Application");
                    tbProductInfoValue1.Text = Name2;
                }
                // CodeNumber and SWVersion fill rows one and two after the PV version, so they
                // replace any fallback text set in the catch.
                if (ProductInfo.ContainsKey("CodeNumber"))
                {
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString("CodeNumber");
                    tbProductInfoValue1.Text = ProductInfo["CodeNumber"].ToString();
                }
                if (ProductInfo.ContainsKey("SWVersion"))
                {
                    tbProductInfoName2.Text = mCommonInfo.objIResource.GetResourceString("SWVersion");
                    tbProductInfoValue2.Text = ProductInfo["SWVersion"].ToString();
                }
            }
            else if (Name0.ToUpper() == "EKE1X" || Name0.ToUpper() == "AK-PC")
            {
                // First row comes from the first entry. An empty dictionary makes ElementAt throw,
                // and the catch then shows Name2 as the application instead.
                try
                {
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString(ProductInfo.ElementAt(0).Key);
                    tbProductInfoValue1.Text = ProductInfo.ElementAt(0).Value;
                }
                catch (Exception ext)
                {
                    Console.WriteLine(ext.Message);
                    /// if any exception comes while getting the specific fields, then user can select any application so showing them selected application
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString("Application");
                    tbProductInfoValue1.Text = Name2;
                }
                // Second row only when there are at least two entries, so a single-entry
                // dictionary leaves it blank.
                if (ProductInfo != null)
                {
                    if (ProductInfo.Count > 1)
                    {
                        tbProductInfoName2.Text = mCommonInfo.objIResource.GetResourceString(ProductInfo.ElementAt(1).Key);
                        tbProductInfoValue2.Text = ProductInfo.ElementAt(1).Value;
                    }

                    if (ProductInfo.ContainsKey("Description"))
                    {
                        string resDescription = mCommonInfo.objIResource.GetResourceString("Description");
                        // Skip the Description row when the first row already shows the
                        // Description label, so the same entry is not shown twice.
                        if (tbProductInfoName1.Text != resDescription)
                        {
                            tbProductInfoName3.Text = mCommonInfo.objIResource.GetResourceString("Description");
                            tbProductInfoValue3.Text = ProductInfo["Description"].ToString();
                        }
                    }
                }

            }
            else if ((Name0.ToUpper() == "AK-CC55") || (Name0.ToUpper() == "EKF")
                || (Name0.ToUpper() == "EIM") || (Name0.ToUpper() == "EKE-100") || (Name0.ToUpper() == "EKE-110") || (Name0 == "EKC22x") || (Name0.ToUpper() == "AK-CC25"))
            {
                // Same first-row rule as above, but the failure is also written to the log file.
                try
                {
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString(ProductInfo.ElementAt(0).Key);
                    tbProductInfoValue1.Text = ProductInfo.ElementAt(0).Value;
                }
                catch (Exception ext)
                {
                    Console.WriteLine(ext.Message);
                    mLogFile.LogData(Framework.Constants.LOGFILE_PATH, ext.Message);
                    /// if any exception comes while getting the specific fields, then user can select any application so showing them selected application
                    tbProductInfoName1.Text = mCommonInfo.objIResource.GetResourceString("Application");
                    tbProductInfoValue1.Text = Name2;
                }
                // Keys.Count needs ProductInfo to be non-null. Callers in this class pass a new
                // dictionary or the one from GetProductSpecificInfo.
                if (ProductInfo.Keys.Count > 1)
                {
                    tbProductInfoName2.Text = mCommonInfo.objIResource.GetResourceString(ProductInfo.ElementAt(1).Key);
                    tbProductInfoValue2.Text = ProductInfo.ElementAt(1).Value;
                }
            }
        }

        /// <summary>
        /// Visible shows the panel; hideProductInfo uses Hidden, so the panel keeps its layout
        /// space while hidden.
        /// </summary>
        private void showProductInfo()
        {
            dockPanelProductInfo.Visibility = Visibility.Visible;
        }

        private void hideProductInfo()
        {
            dockPanelProductInfo.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Reads version, code numbers and variant from the binary header of an image. All four
        /// outputs stay empty unless the 16-byte format name at offset 16, with NULs trimmed,
        /// equals the single family string checked here. ControllerFamilyName is filled only when
        /// an application element is found, so callers treat an empty name as "not a matching
        /// image".
        /// </summary>
        private static void getBinaryHeaderInfo(byte[] data,out String SWVersion, out String CodeNumbers, out String Variants, out String ControllerFamilyName)
        {
            SWVersion =  "";
            CodeNumbers = "";
            Variants = "";
            ControllerFamilyName = "";
            string headerFormatType = GetStringFromBytes(data, 16, 16).TrimEnd('\0');
            // Extracting the header length
            if (headerFormatType != "AK-CC25")
            {
                return;
            }
            else
            {
                // Header length is a 4-byte big-endian value at offset 64. Elements start at
                // offset 68 and the walk stops at offset 64 plus that length; for a length of 40
                // the loop runs while the index is below 104.
                int headerLength = ReadBigEndianInt(data, 64);
                // Iterate through the header elements

                int currentIndex = 68;
                while (currentIndex < (headerLength + 64))
                {
                    byte headerType = data[currentIndex];
                    // Each element is a type byte followed by a length read from the next four
                    // bytes. The walk advances 5 bytes plus that length, so an element at 68 with
                    // length 10 leads to the next one at 83.
                    int headerElementLength = ReadBigEndianInt(data, currentIndex + 1);

                    // Application header element (Type 1)
                    if (headerType == 1)
                    {
                        // Skip header type and length bytes,
                        int elementIndex = currentIndex + 4;

                        // Extracting SoftwareVersionStr (16 bytes - Hex 11 to 20 offset along with 2 Hex header) 
                        SWVersion = GetStringFromBytes(data, elementIndex + 5, 16);

                        // Application element (type 1): offsets are relative to elementIndex,
                        // which is the element start plus 4. Version is read at +5 (16 bytes), the
                        // application count at +25, the first code number at +20 (16 bytes), the
                        // variant at +36 (32 bytes) and, when more than one application is
                        // present, a second code number at +68. Two code numbers are joined as
                        // "first,second".
                        int appCount = data[elementIndex + 25];
                        // Extracting CodeNumber1 (16 bytes offset - Hex 21 to 36 along with 2 Hex header) 
                        String CodeNumber1 = GetStringFromBytes(data, elementIndex + 20, 16);

                        // Extracting Variants (32 bytes offset - Until Hex 2D along with 2 Hex header)
                        String variants = GetStringFromBytes(data, elementIndex + 20 + 16, 32);

                        CodeNumbers = CodeNumber1;
                        Variants = variants;

                        //if more than 1 application available, getting the next code number
                        if (appCount > 1)
                        {
                            string CodeNumber2 = GetStringFromBytes(data, (elementIndex + 20) + 48, 16);
                            CodeNumbers = CodeNumbers + "," + CodeNumber2;
                        }
                        ControllerFamilyName = headerFormatType;
                        // Exit the loop once application header element is found
                        break;
                    }

                    // Move to the next header element
                    currentIndex += 5 + headerElementLength;
                }
            }
        }


        static string GetStringFromBytes(byte[] data, int startIndex, int length)
        {
            //remove special chars when the controller fw is compiled with some special chars - only printable characters are kept
            string extractedString = Encoding.ASCII.GetString(data, startIndex, length).Trim('\0');
            // Encoding.ASCII turns bytes above 127 into '?', NULs are trimmed at both ends, and
            // the filter then keeps only characters 32 to 126. For example bytes 'V','1',0x00,0x07
            // become "V1": the inner NUL survives Trim but not the filter.
            return new string(extractedString.Where(c => c >= 32 && c <= 126).ToArray());


        }
        /// <summary>
        /// Reads four bytes most significant first. 00 00 01 2C gives 300.
        /// </summary>
        static int ReadBigEndianInt(byte[] data, int index)
        {
            uint unsignedValue = (uint)(data[index] & 0xFF) << 24 | (uint)(data[index + 1] & 0xFF) << 16 | (uint)(data[index + 2] & 0xFF) << 8 | (uint)data[index + 3] & 0xFF;

            // A set top bit makes the int negative and Math.Abs returns its magnitude: FF FF FF FE
            // gives -2, returned as 2. 80 00 00 00 gives int.MinValue, for which Math.Abs throws
            // OverflowException.
            int signedValue = (int)unsignedValue;

            return Math.Abs(signedValue);
        }
        /// <summary>
        /// Loads a BIN or ZIP firmware file and checks that it fits the connected device family in
        /// mName0. Only when it fits are mFirmwareData filled and Update enabled. The file identity
        /// is cleared first, so a rejected file leaves no stale names for later comparisons.
        /// Families without a branch here show nothing and keep Update disabled.
        /// </summary>
        private void parseBinaryAndShowInfo(string fileName)
        {
            setXMLAndProjectInfoValuesToEmpty();

            bool passwordStatus = false;
            bool isValid = true;

            btnUpdate.IsEnabled = false;

            // With password protection on, a dialog must confirm the user before any file is
            // opened. A failed check only clears the path.
            mController.GetPasswordProtectionStatus(out passwordStatus);
            string SW = string.Empty;
            string CodeNO = string.Empty;
            string variant = string.Empty;
            String firmwareHeader = string.Empty;
            if (passwordStatus)
            {
                FirmwarePassword firmwarePassword = new FirmwarePassword();
                firmwarePassword.SetController(mController);
                firmwarePassword.ShowDialog();
                isValid = firmwarePassword.IsValidUser;
            }

            if (isValid)
            {
                int result = 0;

                FirmwareData firmwareData = null;
                BinaryParserUtils objParser = new BinaryParserUtils();
                String extractedFilePath = String.Empty;
                String HeaderConFigPath = String.Empty;
                String CbkHeaderConFigPath = String.Empty;
                // Reset to an empty object so a later firmwareUpdate never writes an image from an
                // earlier selection.
                mFirmwareData = new FirmwareData();

                // Family that carries its identity inside the binary header. The header is parsed
                // only when the image is longer than 200 bytes; otherwise firmwareHeader stays
                // empty and the file is rejected.
                if(mName0 == "AK-CC25")
                {
                    Dictionary<string, string> productInfo = new Dictionary<string, string>();
                    mController.OpenBinaryFile(fileName, out firmwareData, out HeaderConFigPath);

                    if (firmwareData.Data != null && firmwareData.Data.Length>200)
                    {
                        getBinaryHeaderInfo(firmwareData.Data,out SW,out CodeNO,out variant,out firmwareHeader);
                    }
                        

                    // The header's family name must equal the device family ignoring case, for
                    // example "ak-cc25" against "AK-CC25".
                    if (!string.IsNullOrEmpty(firmwareHeader) && firmwareHeader.ToUpper() == mName0.ToUpper())
                    {
                        mFirmwareData = firmwareData;
                        btnUpdate.IsEnabled = true;
                        btnSetAsFavourite.Visibility = Visibility.Collapsed;
                        productInfo.Add("CodeNumber", CodeNO);
                        productInfo.Add("SoftwareVersion", SW);
                        // Info From Binary file
                        SetXMLNames(fileName, firmwareHeader, variant, SW, CodeNO, string.Empty, string.Empty);

                        result = 1;
                        // result is captured by the lambda and read when the dispatcher runs it.
                        // It is already 1 here and is not changed afterwards in this branch.
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                        updateProductInfo(firmwareHeader, variant, SW, productInfo);
                        // The image was opened under its file name as key, so it is closed under
                        // the same key once the details have been read.
                        mController.closeDevice(fileName.ToString());
                        mFilePath = fileName;
                        txtFilePath.Text = mFilePath;
                        showProductInfo(); // restore productInfo panel visibility
                    }
                    else
                    {
                        string errorMessage = mController.GetErrorDescription(-33);

                        MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        btnUpdate.IsEnabled = false;
                        mFilePath = string.Empty;
                    }
                }
                else if (mName0 == "AK-CC55")
                {
                    // OpenBinaryFile also extracts the header configuration to a file and returns
                    // its path. A result of 1 with an empty path shows nothing and leaves Update
                    // disabled.
                    result = mController.OpenBinaryFile(fileName, out firmwareData, out HeaderConFigPath);

                    if (result == 1)
                    {
                        if (HeaderConFigPath != "")
                        {
                            HeaderInfo headerInfo = null;
                            String AppTypeOfHeaderConfig = string.Empty;
                            Dictionary<string, string> productInfo = new Dictionary<string, string>();

                            // The same path is passed as both arguments.
                            mController.ReadCDFHeaderInfo(HeaderConFigPath, HeaderConFigPath, out headerInfo);
                            mHeaderInfo = headerInfo;

                            //Get AppType of the selected App. The selected App needs to be found in current Application CDF.
                            mController.GetAppTypeByName13(mName0, mName1, mName3, out AppTypeOfHeaderConfig);

                            // The extracted header file is temporary. Its attributes are reset to
                            // Normal first so a read-only copy can still be deleted.
                            if (System.IO.File.Exists(HeaderConFigPath))
                            {
                                System.IO.File.SetAttributes(HeaderConFigPath, FileAttributes.Normal);
                                System.IO.File.Delete(HeaderConFigPath);
                            }

                            // The image fits only when the application type in its header equals
                            // the type the device's selected application has in the CDF. A
                            // mismatch gives -800, which is shown in the status panel.
                            if (AppTypeOfHeaderConfig == headerInfo.AppType)
                            {
                                mFirmwareData = firmwareData;
                                btnUpdate.IsEnabled = true;
                                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                                result = 1;
                            }
                            else
                            {
                                result = -800;
                            }



                            String defaultController = mName0;
                            String defaultDescription = headerInfo.Description;
                            // SWVersion is an integer with two decimal places. 123 gives "1" plus
                            // "." plus "23" = "1.23". A one-digit whole part pads the remainder to
                            // two digits (105 gives "1.05"); longer whole parts append the
                            // remainder as it is (1234 gives "12.34", 1205 gives "12.5").
                            String defaultSoftwareVersion = (headerInfo.SWVersion / 100).ToString();

                            if (defaultSoftwareVersion.Length == 1)
                            {
                                defaultSoftwareVersion = defaultSoftwareVersion + "." + (headerInfo.SWVersion % 100).ToString("00");
                            }
                            else
                            {
                                defaultSoftwareVersion = defaultSoftwareVersion + "." + (headerInfo.SWVersion % 100).ToString();
                            }

                            String defaultCodeNumber = string.Empty;
                            String defaultVariant = string.Empty;
                            String defaultHardwareVersion = string.Empty;

                            productInfo.Add("CodeNumber", headerInfo.Name);
                            productInfo.Add("SoftwareVersion", defaultSoftwareVersion);

                            SetXMLNames(fileName, defaultController, defaultDescription, defaultSoftwareVersion, defaultCodeNumber, defaultVariant, defaultHardwareVersion);

                            // Update is enabled and then disabled again when result is not 1, so
                            // its final state follows the application-type check above.
                            btnUpdate.IsEnabled = true;

                            if (result != 1)
                            {
                                btnUpdate.IsEnabled = false;
                                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                            }
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                            updateProductInfo(defaultController, defaultDescription, defaultSoftwareVersion, productInfo);
                            mController.closeDevice(fileName.ToString());
                            mFilePath = fileName;
                            txtFilePath.Text = mFilePath;
                            // The file path becomes the project key so closeProject can close it
                            // later.
                            mProjectInfo.DeviceKey = mFilePath;
                            showProductInfo(); // restore productInfo panel visibility
                        }
                    }
                    else
                    {
                        string errorMessage = mController.GetErrorDescription(-33);
                        MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        btnUpdate.IsEnabled = false;
                        mFilePath = string.Empty;
                    }
                }
                else if (mName0 == "EKE-100" || mName0 == "EKE-110")
                {
                    // Archive file name without its four-character extension must pass the
                    // special-character check before the archive is unpacked.
                    String totalName = Path.GetFileName(fileName);
                    // to check special characters
                    if (!objParser.IsEKE100FolderContainsSpecialCharacters(totalName.Substring(0, totalName.Length - 4), mName0))
                    {
                        String[] fileArray = totalName.Substring(0, totalName.Length - 4).Split('_');
                        Dictionary<string, string> productInfo = new Dictionary<string, string>();

                        String defaultController = mName0;
                        String defaultDescription = mName1;
                        // Version comes from the second and third underscore-separated parts of
                        // the file name. "X_1_2.zip" becomes "X_1_2", split into X, 1 and 2,
                        // giving "1.2".
                        String defaultSoftwareVersion = fileArray[1] + "." + fileArray[2];
                        String defaultCodeNumber = String.Empty;
                        String defaultVariant = String.Empty;
                        String defaultHardwareVersion = "Not Used";

                        result = 0;
                        btnUpdate.IsEnabled = false;

                        // The archive must unpack and its folder must pass the directory check
                        // before the controller opens it for the connected device's key.
                        if (objParser.UnZipFileandExtract(fileName, out extractedFilePath) == 1 && objParser.IsValidEKE100Directory(extractedFilePath))
                        {
                            result = mController.OpenEKE100ZipFile(DeviceKey, fileName, out firmwareData);

                            if (result == 1)
                            {
                                mFirmwareData = firmwareData;
                                btnUpdate.IsEnabled = true;
                                productInfo.Add("SoftwareVersion", defaultSoftwareVersion);
                                SetXMLNames(fileName, defaultController, defaultDescription, defaultSoftwareVersion, defaultCodeNumber, defaultVariant, defaultHardwareVersion);
                                updateProductInfo(defaultController, defaultDescription, defaultSoftwareVersion, productInfo);
                                hideCopyControllerLabels();
                                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                                mController.closeDevice(fileName.ToString());
                                mFilePath = fileName;
                                txtFilePath.Text = mFilePath;
                                showProductInfo(); // restore productInfo panel visibility
                            }
                            else
                            {
                                // Each failure in this branch shows the message for -17 and clears
                                // the path, so Update cannot start with this archive.
                                mFilePath = string.Empty;
                                string errorMessage = mController.GetErrorDescription(-17);
                                Dorrevia.Utility.MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            mFilePath = string.Empty;
                            string errorMessage = mController.GetErrorDescription(-17);
                            MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            btnUpdate.IsEnabled = false;
                            hideProductInfo();
                        }
                    }
                    else
                    {
                        mFilePath = string.Empty;
                        string errorMessage = mController.GetErrorDescription(-17);
                        Dorrevia.Utility.MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        btnUpdate.IsEnabled = false;
                    }
                }
                else if ((mName0 == "EET" || mName0 == "MPK") && !BleObject.mIsBleConnected)
                {
                    Dictionary<string, string> productInfo = new Dictionary<string, string>();
                    // Only used while the Bluetooth LE link is down. OpenEETBinaryFile returns a
                    // two-character header value, and only the two values tested here are
                    // accepted.
                    result = mController.OpenEETBinaryFile(fileName, out firmwareData, out firmwareHeader, out HeaderConFigPath);

                    btnUpdate.IsEnabled = false;

                    if (result == 1 && (firmwareHeader == "03" || firmwareHeader == "02"))
                    {
                        String defaultController = "EET";
                        String defaultDescription = string.Empty;
                        String defaultCodeNumber = string.Empty;
                        String defaultVariant = string.Empty;
                        String defaultSoftwareVersion = string.Empty;
                        String defaultHardwareVersion = string.Empty;

                        // Each accepted header value sets a fixed description, code number and
                        // variant. Update is enabled only when the device's Name1 equals that
                        // description ignoring case, so an image for the other relay variant loads
                        // but cannot be written.
                        if (firmwareHeader == "03")
                        {
                            defaultDescription = "EETa 3W";
                            defaultCodeNumber = "080N0015";
                            defaultVariant = "080N0015-EET Advanced 3 Relay wide range";
                            defaultSoftwareVersion = "";
                            defaultHardwareVersion = "";

                            if (mName1.ToUpper() == defaultDescription.ToUpper())
                            {
                                btnUpdate.IsEnabled = true;
                                mFirmwareData = firmwareData;
                            }
                            result = 1;
                        }
                        else if (firmwareHeader == "02")
                        {
                            defaultDescription = "EETa 2W";
                            defaultCodeNumber = "080N0014";
                            defaultVariant = "080N0014-EET Advanced 2 Relay wide range";
                            defaultSoftwareVersion = "";
                            defaultHardwareVersion = "";

                            if (mName1.ToUpper() == defaultDescription.ToUpper())
                            {
                                btnUpdate.IsEnabled = true;
                                mFirmwareData = firmwareData;
                            }
                            result = 1;
                        }

                        // For the programming-key family the header still has to be accepted, but
                        // the names are replaced and Update is enabled without comparing Name1.
                        if (mName0 == "MPK")
                        {
                            defaultController = "MPK";
                            defaultDescription = "Programming Key";
                            defaultCodeNumber = "";
                            defaultVariant = "";
                            btnUpdate.IsEnabled = true;
                            mFirmwareData = firmwareData;
                        }

                        productInfo.Add("SoftwareVersion", defaultSoftwareVersion);
                        productInfo.Add("ProductVersion", defaultHardwareVersion);
                        // Arguments are passed in a different order than in the other branches:
                        // the code number lands in mXmlName2, the variant in mXmlName3 and the
                        // software version in mXmlName4.
                        SetXMLNames(fileName, defaultController, defaultDescription, defaultCodeNumber, defaultVariant, defaultSoftwareVersion, defaultHardwareVersion);
                        updateProductInfo(defaultController, defaultDescription, defaultCodeNumber, productInfo);
                        mController.closeDevice(fileName.ToString());
                        mFilePath = fileName;
                        txtFilePath.Text = mFilePath;
                        showProductInfo();
                    }
                    else
                    {
                        // Rejected or unknown header: clear the path and hide the favourite
                        // button. Update was already disabled above.
                        mFilePath = string.Empty;
                        btnSetAsFavourite.Visibility = Visibility.Collapsed;
                        string errorMessage = mController.GetErrorDescription(-33);
                        MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    }
                }
            }
            else
            {
                // Password check failed: nothing was opened, so only the path is cleared.
                mFilePath = string.Empty;
                btnUpdate.IsEnabled = false;
            }
        }

        /// <summary>
        /// Hides the copy options that only apply to configuration files (main switch, copy/clone
        /// choice and the multiple-counter controls) before a firmware file is shown.
        /// </summary>
        private void hideCopyControllerLabels()
        {
            col1Row3.Visibility = Visibility.Hidden;
            chkMainswitchON.Visibility = Visibility.Collapsed;
            stackCopyOption.Visibility = Visibility.Collapsed;
            hideMultipleCounterInfo();
        }

        /// <summary>
        /// Builds the open-dialog filter for the connected family. The map ignores case and holds
        /// lambdas, so the conditional entry reads mName1 and the Bluetooth LE state when the
        /// dialog opens. With no device, mName0 is empty and the XML/CBK entry is used; a family
        /// not in the map gets XML only.
        /// </summary>
        private string getDialogFilter()
        {
            Dictionary<string, Func<string>> extensionMap = new Dictionary<string, Func<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["AK-CC55"] = () => "CBK File (*.cbk)|*.cbk|XML File (*.xml)|*.xml|Bin File (*.bin)|*.bin",
                ["AK-CC25"] = () => "CBK File (*.cbk)|*.cbk|XML File (*.xml)|*.xml|Bin File (*.bin)|*.bin",
                ["EKE-100"] = () => "XML File (*.xml)|*.xml|Zip File (*.zip)|*.zip",
                ["EKE-110"] = () => "XML File (*.xml)|*.xml|Zip File (*.zip)|*.zip",
                ["EET"] = () => mName1.Contains("EETa") && BleObject.mIsBleConnected ? "XML File (*.xml)|*.xml" :
                                "XML File (*.xml)|*.xml|Bin File (*.bin)|*.bin",
                ["MPK"] = () => "XML File (*.xml)|*.xml|Bin File (*.bin)|*.bin",
                [string.Empty] = () => "XML File (*.xml)|*.xml|CBK File (*.cbk)|*.cbk"
            };

            // For example a connected family not in the map returns "XML File (*.xml)|*.xml".
            return extensionMap.TryGetValue(mName0, out var mapping) ? mapping() : "XML File (*.xml)|*.xml";
        }

        /// <summary>
        /// Releases the file currently selected, if any: it closes it under the path stored in
        /// mProjectInfo.DeviceKey and has CreateCbkFile build a CBK from mProjectInfo.
        /// </summary>
        private void closeProject()
        {
            if (!string.IsNullOrEmpty(mFilePath))
            {
                mController.closeDevice(mProjectInfo.DeviceKey);
                CreateCbkFile CBKUtil = new CreateCbkFile();
                CBKUtil.CreateCBKFromZip(mProjectInfo);
            }
        }

        /// <summary>
        /// Lets the user pick a file and loads it. BIN/ZIP go to the firmware path; XML/CBK are
        /// opened as configurations, checked against the device and shown. The chosen folder is
        /// then saved as the next start folder. The previous file is closed before the dialog
        /// opens, so it is released even when the user cancels.
        /// </summary>
        private void btnFileBrowse_Click_1(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Browse");
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();

            string pathLocation = string.Empty;
            mController.GetOpenFileLocation(out pathLocation);
            // Falls back to a fixed configuration folder when the saved location no longer exists.
            if (!Directory.Exists(pathLocation))
            {
                pathLocation = "C:\\KoolProg\\Configurations";
            }
            fileDialog.InitialDirectory = pathLocation;
            fileDialog.AddExtension = false;
            fileDialog.Filter = getDialogFilter();
            hideProductInfo();

            String defaultController = string.Empty;
            String defaultDescription = string.Empty;
            String defaultSoftware = string.Empty;
            String defaultHardware = string.Empty;
            String defaultCodeNumber = string.Empty;

            String defaultVariant = string.Empty;
            String defaultSoftwareVersion = string.Empty;
            String defaultHardwareVersion = string.Empty;
            String SetAsFavouriteStatus = string.Empty;

            // Read before ShowDialog, when FileName is still empty; SetXMLNames overwrites both
            // values once a configuration opens.
            mProjectPath = fileDialog.FileName;
            mProjectName = Path.GetFileNameWithoutExtension(fileDialog.FileName);
            mControllerType = mName1;

            String apppath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // Settings file under the common application data folder, where the OPENFILEPATH value
            // is stored below.
            String settingsPath = System.IO.Path.Combine(apppath + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";

            // Clearing the grid selection stops the favourites handler from reloading the old
            // favourite.
            closeProject();
            if (dgFavoriteFiles.SelectedItem != null)
            {
                dgFavoriteFiles.UnselectAll();
            }

            getValidFileExtension.IsValidFileExtension(fileDialog, fileDialog.Filter, mController, true);

            if (fileDialog.ShowDialog() == true)
            {
                string ext = System.IO.Path.GetExtension(fileDialog.FileName);

                // The selected path becomes the project key before any branch, so closeProject can
                // later release it.
                mProjectInfo.DeviceKey = fileDialog.FileName;
                if (ext.ToUpper() == ".BIN" || ext.ToUpper() == ".ZIP")
                {
                    btnSetAsFavourite.Visibility = System.Windows.Visibility.Collapsed;
                    executeBinandZip(ext.ToUpper(), fileDialog.FileName);
                }
                else if (ext.ToUpper() == ".XML" || ext.ToUpper() == ".CBK")
                {
                    string file = System.IO.Path.GetFileNameWithoutExtension(fileDialog.FileName.ToString());
                    // Rejects names containing any character in the class, with a 200 ms regex
                    // timeout. The controller's name rule for the family must also pass.
                    bool checkSpecialCharacter = !Regex.IsMatch(file, @"[&*|;:<>/""?,']", RegexOptions.None, TimeSpan.FromMilliseconds(200));
                    string specialCharaterList = "& * | ; : < > / \" ? \\ , ' ";
                    ProjectNameValidation objProjectname = new ProjectNameValidation();
                    if (checkSpecialCharacter && objProjectname.ValidateAKCCFileName(file, mName0))
                    {
                        col1Row3.Visibility = Visibility.Visible;
                        mParameterCollection = new Dictionary<string, IParameter>();
                        // OpenConfiguration fills the file's identity strings by ref and replaces
                        // mParameterCollection with the file's parameters.
                        int result = mController.OpenConfiguration(fileDialog.FileName, ref defaultController, ref defaultDescription, ref defaultSoftware, ref defaultCodeNumber, ref defaultHardware, ref defaultVariant, ref mParameterCollection, out SetAsFavouriteStatus);

                        if (result == 1)
                        {
                            col1Row3.Visibility = Visibility.Visible;
                            SetXMLNames(fileDialog.FileName, defaultController, defaultDescription, defaultSoftware, defaultCodeNumber, defaultHardware, defaultVariant);
                            btnUpdate.IsEnabled = true;

                            mController.GetProductSpecificInfo(fileDialog.FileName, out mProductSpecificInfo);
                            showProductInfo();

                            // checkCompatability gives 0 when no device is connected, so without a
                            // device the file is shown but Update and the favourite button stay
                            // off.
                            checkCompatability(ref result);
                            if (result != 1)
                            {
                                btnUpdate.IsEnabled = false;
                                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                                dgFavoriteFiles.SelectedIndex = -1;
                            }
                            else
                            {
                                // The favourite button only appears when the file's description
                                // matches the connected device's Name1.
                                if (defaultDescription == mName1)
                                {
                                    btnSetAsFavourite.Visibility = Visibility.Visible;
                                }
                                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                            }
                            // Empty values are removed before display because updateProductInfo
                            // takes rows by position; an empty first entry would otherwise fill a
                            // row with a blank value.
                            String[] removableKeys = (from x in mProductSpecificInfo where (x.Value == "") select x.Key).ToArray();

                            foreach (String key in removableKeys)
                                mProductSpecificInfo.Remove(key);

                            updateProductInfo(defaultController, defaultDescription, defaultSoftware, mProductSpecificInfo);

                            mController.closeDevice(fileDialog.FileName.ToString());
                            mFilePath = fileDialog.FileName;
                            txtFilePath.Text = mFilePath;

                            // Main-switch checkbox and copy options depend on the device family
                            // and are refreshed for the newly loaded configuration.
                            CheckMainSwitchONStatus();
                        }
                        else
                        {
                            // Open failed: the controller's message for the returned code is
                            // shown. The text box is cleared while mFilePath keeps the chosen
                            // path, and the file identity is reset.
                            string errorMessage = mController.GetErrorDescription(result);
                            MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            btnUpdate.IsEnabled = false;
                            btnSetAsFavourite.Visibility = Visibility.Collapsed;
                            mFilePath = fileDialog.FileName;
                            txtFilePath.Text = string.Empty;
                            mXmlName0 = string.Empty;
                            mXmlName1 = string.Empty;
                            mXmlName2 = string.Empty;
                            mXmlName3 = string.Empty;
                            mXmlName4 = string.Empty;
                            mXmlName5 = string.Empty;
                            mProjectInfo = new ConnectedDeviceInfo();
                        }
                    }
                    else
                    {
                        string resString = mCommonInfo.objIResource.GetResourceString("Msg_SpecialCharactersNotSupported");
                        Dorrevia.Utility.MessageBoxDisplay.Show(specialCharaterList + " " + resString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }

                }
                else
                {
                    // Extension outside the filter: show the message for -45 as information.
                    int result = -45;

                    Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                String configValuePath = System.IO.Path.GetDirectoryName(fileDialog.FileName);

                // Stores the folder of the chosen file as OPENFILEPATH in the settings file, which
                // GetOpenFileLocation can return next time.
                mController.SetXMLValue(fileDialog.FileName, configValuePath, "OPENFILEPATH", settingsPath);

            }
            else
            {
                // Dialog cancelled: bring back the product panel hidden earlier if a file is still
                // shown.
                if (txtFilePath.Text != "")
                {
                    showProductInfo(); // restore productInfo panel visibility
                }
            }
        }

        /// <summary>
        /// ZIP files must pass the file-name check and the default-settings check before parsing;
        /// the || stops at the first failure, so the settings check is skipped for a bad name. BIN
        /// files are parsed directly.
        /// </summary>
        private void executeBinandZip(string typeOfExtension, string fileName)
        {
            if (typeOfExtension.ToUpper() == ".ZIP")
            {
                if (validFileName(fileName) == 0 || autofirmwareupdate.ValidateDefaultSettings() == 0)
                {
                   return;
                }
            }
            hideCopyControllerLabels();
            parseBinaryAndShowInfo(fileName);
        }

        /// <summary>
        /// Returns 1 when the file name, without its last four characters, has no disallowed
        /// characters. Otherwise it shows the -17 message, disables Update and returns 0.
        /// </summary>
        private int validFileName(string fileName)
        {
            BinaryParserUtils objParser = new BinaryParserUtils();
            String totalName = Path.GetFileName(fileName);
            if (objParser.IsEKE100FolderContainsSpecialCharacters(totalName.Substring(0, totalName.Length - 4), mName0))
            {
                string errorMessage = mController.GetErrorDescription(-17);
                MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                btnUpdate.IsEnabled = false;
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Entry point for the automatic update: loads a ZIP and starts writing it. firmwareUpdate
        /// is async void and returns at its first await, so the task handed back is completed later
        /// by UpdateProgress or the catch in firmwareUpdate. Any other extension returns a task
        /// already completed with false.
        /// </summary>
        public Task AutoFillForFirmwareUpdate(string extractedFilePath)
        {
            // A new completion source per call; completions of an earlier run only reach the old
            // instance through TrySetResult.
            _firmwareUpdateCompletionSource = new TaskCompletionSource<bool>();

            string ext = System.IO.Path.GetExtension(extractedFilePath);
            mProjectInfo.DeviceKey = extractedFilePath;
            if (ext.ToUpper() == ".ZIP")
            {
                btnSetAsFavourite.Visibility = System.Windows.Visibility.Collapsed;
                executeBinandZip(ext.ToUpper(), extractedFilePath);
                firmwareUpdate();
                return _firmwareUpdateCompletionSource.Task;
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// Sets result to 0 when no device is connected, otherwise to the controller's
        /// compatibility result for the selected file.
        /// </summary>
        private void checkCompatability(ref int result)
        {
            result = 0;
            Framework.ConnectedDeviceInfo connectedDeviceInfo = null;
            connectedDeviceInfo = mController.GetConnectedDeviceInfo();

            if ((connectedDeviceInfo != null) && !String.IsNullOrEmpty(connectedDeviceInfo.DeviceKey))
            {
                result = isProjectCompatibleWithDevice();
            }
        }

        /// <summary>
        /// Returns the 32-byte SHA-256 of the stream, read through a 32 KB buffer. Disposing the
        /// BufferedStream also disposes the stream passed in.
        /// </summary>
        public static byte[] GetChecksumArrayBuffered(Stream stream)
        {
            using (var bufferedStream = new BufferedStream(stream, 1024 * 32))
            {
                var sha = new SHA256Managed();
                byte[] checksum = sha.ComputeHash(bufferedStream);
                return checksum;
            }
        }

        private bool onlyNumeric(string text)
        {
            // The pattern matches when the text ends in one or more non-digits, and the method
            // returns the opposite. For one typed character, "5" passes and "a" is rejected.
            Regex regex = new Regex("[^0-9]+$", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            return !regex.IsMatch(text);
        }


        private void txtCounter_PreviewTextInput_1(object sender, TextCompositionEventArgs e)
        {
            // Handled = true drops the typed text before it reaches the box.
            e.Handled = !onlyNumeric(e.Text);
        }

        private void rdbSingle_Click_1(object sender, RoutedEventArgs e)
        {
            hideMultipleCounterInfo();
        }

        /// <summary>
        /// Hides the multiple-counter controls and then re-decides whether Update may be enabled by
        /// comparing the device's identity with the file's, with a different rule per family. It
        /// only ever enables Update, never disables it.
        /// </summary>
        private void hideMultipleCounterInfo()
        {
            string sw_versionn = string.Empty;
            lblsetcntr.Visibility = Visibility.Collapsed;
            txtCounter.Visibility = Visibility.Collapsed;
            rdbIncCounter.Visibility = Visibility.Collapsed;
            rdbDecCounter.Visibility = Visibility.Collapsed;
            lblCCounter.Visibility = Visibility.Collapsed;
            lblProgCounter.Visibility = Visibility.Collapsed;
            btnReset.Visibility = Visibility.Collapsed;

         
            if (mName0.ToUpper() == "EKE1X")
            {
                // This family also needs mName3 to equal the file's CodeNumber entry; TryGetValue
                // leaves the variable null when the entry is missing, and the match then fails.
                mProductSpecificInfo.TryGetValue("CodeNumber" , out sw_versionn);                
                if((mName0.ToUpper() == "EKE1X") && (mName1.ToUpper() == mXmlName1.ToUpper() && 
                    mName2 == mXmlName2 && mName3 ==sw_versionn))
                    btnUpdate.IsEnabled = true;
            }
            else if (mName0.ToUpper() == "ERC21X")
            {
                if (mName1.ToUpper() == mXmlName1.ToUpper())
                {
                    if (mName2 == "GEM")
                    {
                        if (mName2 == mXmlName2)
                        {
                            btnUpdate.IsEnabled = true;
                        }
                    }
                    else
                    {
                        // Overwrites mXmlName3 with the CodeNumber entry, or null when it is
                        // missing. The first eight characters must equal mName3, so the entry is
                        // expected to be at least eight characters long.
                        mProductSpecificInfo.TryGetValue("CodeNumber", out mXmlName3);
                        if (!String.IsNullOrEmpty(mXmlName3))
                        {
                            if (mXmlName3.Substring(0, 8) == mName3)
                            {
                                btnUpdate.IsEnabled = true;
                            }

                        }

                    }

                }
            }
            else if (mName0.ToUpper() == "ERC11X" || mName0.ToUpper() == "EET")
            {
                // These families must match on Name1 ignoring case and on Name3 and Name4 exactly.
                if ((mName1.ToUpper() == mXmlName1.ToUpper()) && mName3 == mXmlName3 && mName4 == mXmlName4)
                {
                    btnUpdate.IsEnabled = true;
                }
            }
            else
            {  
                // Default rule: the file must have a Name1 that equals the device's ignoring case,
                // and the same Name2.
                if (!string.IsNullOrEmpty(mXmlName1) && mName1.ToUpper() == mXmlName1.ToUpper() && mName2 == mXmlName2)
                {
                    btnUpdate.IsEnabled = true;
                }
            }

            // With a file loaded, a compatible device and at least one parameter, Update is
            // enabled and the status panel shows the result.
            if (!string.IsNullOrEmpty(mXmlName0))
            {
                int result = isProjectCompatibleWithDevice();
                if (result == 1 && mParameterCollection.Count > 0)
                {
                    mStatusView.updateConnectedInfoUIPanel(result);
                    btnUpdate.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Switching to multiple mode restarts counting: index and counters go to zero, the
        /// increment view is chosen and the target defaults to 1.
        /// </summary>
        private void showMultipleCounterInfo()
        {
            lblsetcntr.Visibility = Visibility.Visible;
            txtCounter.Visibility = Visibility.Visible;

            rdbIncCounter.Visibility = Visibility.Visible;
            rdbDecCounter.Visibility = Visibility.Visible;
            btnReset.Visibility = Visibility.Visible;
            btnReset.IsEnabled = true;
            rdbIncCounter.IsEnabled = true;
            rdbDecCounter.IsEnabled = true;
            mCntrIndex = 0;
            rdbIncCounter.IsChecked = true;
            lblProgCounter.Text = "0";
            mNoOfController = 0;
            mCounter = 0;
            mCntrIndex = 0;
            lblCCounter.Visibility = Visibility.Visible;
            lblProgCounter.Visibility = Visibility.Visible;
            txtCounter.IsEnabled = true;
            txtCounter.Text = "1";
            // Update is enabled only when a file is loaded, the device is compatible and the file
            // has parameters.
            if (!string.IsNullOrEmpty(mXmlName0))
            {
                int result = isProjectCompatibleWithDevice();                
                if (result == 1 && mParameterCollection.Count > 0)
                    btnUpdate.IsEnabled = true;
            }
        }

        private void rdbMultiple_Click_1(object sender, RoutedEventArgs e)
        {
            showMultipleCounterInfo();
        }

        /// <summary>
        /// Shows code -33 in the status panel and as an error message, and puts the menu back to
        /// the connected state.
        /// </summary>
        private void showNotComplaintMsg()
        {

            mStatusView.updateConnectedInfoUIPanel(-33);
            mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected");
            Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(-33), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Resets the counter box to 1 and focuses it so the user can correct the value.
        /// </summary>
        private void showMsgForInvalidCounter()
        {
            string resString = mCommonInfo.objIResource.GetResourceString("InvalidCounterInput");
            Dorrevia.Utility.MessageBoxDisplay.Show(resString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected");
            txtCounter.Text = "1";
            txtCounter.Focus();
        }

        /// <summary>
        /// Copies the selected configuration's parameter values to the connected device. Every path
        /// first needs a file; multiple mode also needs a positive count. The method then checks
        /// the device against the file's identity, stops the heartbeat, queues each writable
        /// parameter with AddWriteParameter, enables parameter programming where the family needs
        /// it and starts the read/write engine, whose UpdateStatus callbacks finish the job. Any
        /// failure ends in handleCloseView or a reset of the status panel.
        /// </summary>
        private void startProgramming()
        {
            int result = 0;
            IParameter parameter = null;

            if (mFilePath != "")
            {
                if (rdbMultiple.IsChecked == true)
                {
                    // int.Parse throws for text outside the int range; the text-input filter only
                    // blocks non-digits.
                    if (!string.IsNullOrEmpty(txtCounter.Text) && int.Parse(txtCounter.Text) > 0)
                    {
                        result = 1;
                    }
                    else
                    {
                        showMsgForInvalidCounter();
                    }
                }
                else
                {
                    result = 1;
                }
            }
            else
            {
                string resString = mCommonInfo.objIResource.GetResourceString("PleaseSelectFileToProgram");
                Dorrevia.Utility.MessageBoxDisplay.Show(resString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                btnfilebrowse.Focus();
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
            }

            // Controls are locked before any device work so the user cannot start a second copy;
            // updateCounterStatus disables Update once the target count is reached.
            if (result == 1)
            {
                disableDownloadControls();
                // Recomputes the counter label and may disable Update when the count target has
                // been reached.
                updateCounterStatus();
                btnUpdate.IsEnabled = false;
                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                txtCounter.IsEnabled = false;
                // Families other than the two with their own branches below share this path.
                if (mName0.ToUpper() != "ERC21X" && mName0.ToUpper() != "EKE1X")
                {
                    // Identity checks run in order and the first mismatch shows the -33 message.
                    // Name1 must match ignoring case except for the programming-key family; two
                    // families also check Name3 against the first eight characters of mXmlName3
                    // (and Name4 or Name2); one family checks Name2; the programming-key family
                    // accepts only files from the four families listed.
                    if (result == 1)
                    {
                        /// for MPK mName1 ("Programming Key") always differs from mXmlName1
                        if (mName1.ToUpper() != mXmlName1.ToUpper() && mName0 != "MPK")
                        {
                            showNotComplaintMsg();
                        }

                        else if (mName0.ToUpper() == "ERC11X" && ((mName1.ToUpper() != mXmlName1.ToUpper()) || (mName4 != mXmlName4) || mName3 != mXmlName3.Substring(0, 8)))
                        {
                            showNotComplaintMsg();
                        }
                        else if (mName0.ToUpper() == "EET" && ((mName1.ToUpper() != mXmlName1.ToUpper()) || (mName3 != mXmlName3.Substring(0, 8)) || mName2 != mXmlName2))
                        {
                            showNotComplaintMsg();
                        }
                        else if (mName0.ToUpper() == "ETC1HX" && ((mName1.ToUpper() != mXmlName1.ToUpper()) || (mName2 != mXmlName2)))
                        {
                            showNotComplaintMsg();
                        }

                        /// For MPK, the selected controller is stored in mXmlName0, so compatibility between controllers is handled differently.
                        else if (mName0 == "MPK" && (mXmlName0 != "EKC22x" && mXmlName0.ToUpper() != "ERC11X" && mXmlName0.ToUpper() != "EET" && mXmlName0.ToUpper() != "ERC21X"))
                        {
                            showNotComplaintMsg();
                        }
                        else
                        {
                            if (result == 1)
                            {
                                // Heartbeat is stopped before the parameter list is read and
                                // written, so its traffic does not run alongside the copy.
                                stopHeartBeat();

                                mDeviceParameterCollection.Clear();

                                // For the programming-key family the file's parameters are handed
                                // over with SetParameterList. For all others the device's
                                // parameter list is read, and its keys decide what is copied
                                // below.
                                if (mName0.ToUpper() == "MPK")
                                    result = mController.SetParameterList(DeviceKey, ref mParameterCollection);
                                else
                                    result = mController.GetParameterList(DeviceKey, ref mDeviceParameterCollection);

                                Dictionary<string, IParameter> tempParameterCollection = new Dictionary<string, IParameter>();
                                String fmversion = string.Empty;
                                String Codenumber = string.Empty;
                                // For this group the device keys drive the loop and the values
                                // come from the file. Fixed main-switch keys and keys in the
                                // controller's skip list are never written.
                                if (mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "EKF" || mName0.ToUpper() == "EIM" || mName0.ToUpper() == "EKE-100"
                                    || (mName0.ToUpper() == "EKE-110") || (mName0 == "EKC22x") || (mName0.ToUpper() == "AK-CC25"))
                                {
                                    if (result == 1)
                                    {
                                        List<string> skipParameterList = new List<string>();

                                        // Only these three families ask the controller for a skip
                                        // list; for the others the list stays empty.
                                        if (mName0 == "EIM" || mName0 == "AK-CC25" || mName0 == "AK-CC55")
                                        {
                                            mController.GetSkipParameterlist(mDeviceKey, ref skipParameterList);
                                        }

                                        // A parameter is written when its CopyType column is
                                        // contained in this string. With "S", a parameter marked
                                        // "C" is skipped; with "CS" it is written. An empty
                                        // CopyType is contained in any string and is always
                                        // written.
                                        string CopyType = "S";
                                        if (mIsCloneChecked)
                                            CopyType = "CS";

                                        for (int i = 0; i < mDeviceParameterCollection.Count; i++)
                                        {
                                            string key = mDeviceParameterCollection.Keys.ElementAt(i);
                                            //MAIN_SWITCH is displayed, but ignored while writing
                                            if (key != "Id_1048586" && key != "MAIN_SWITCH" && key != "Params_MainSwitch" && key != "Par_Main_switch" && key != "Params_r12Mainswitch" && key != "Id_1056767")
                                            {

                                                if (!skipParameterList.Contains(key))
                                                {
                                                    // The value is taken from the file's parameter with
                                                    // the same key.
                                                    mParameterCollection.TryGetValue(key, out parameter);
                                                    float value = parameter.Value;
                                                    string copyType = string.Empty;
                                                    int pnu;
                                                    parameter.GetColumnValue("PNU", out pnu);
                                                    result = parameter.GetColumnValue("CopyType", out copyType);

                                                    // The PNU checked here is never written, whatever
                                                    // its copy type.
                                                    if (result == 1 && CopyType.Contains(copyType) && !(pnu == 30221))
                                                    {
                                                        result = mController.AddWriteParameter(DeviceKey, key, value);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                              
                                else if (mName0.ToUpper() == "MPK" && result == 1)
                                {
                                    // Programming-key family: the file's parameters drive the
                                    // loop. Read-only ones are skipped, and for two PNUs nothing
                                    // is written when the file belongs to the family tested below.
                                    for (int i = 0; i < mParameterCollection.Count; i++)
                                    {
                                        string key = mParameterCollection.Keys.ElementAt(i);
                                        mParameterCollection.TryGetValue(key, out parameter);

                                        if (parameter != null)
                                        {
                                            float value = parameter.Value;
                                        
                                            int readOnly = 1;
                                            int pnu = 0;
                                            
                                            // readOnly starts at 1, so a parameter whose ReadOnly
                                            // column cannot be read is treated as read-only.
                                            parameter.GetColumnValue("ReadOnly", out readOnly);
                                            result = parameter.GetColumnValue("PNU", out pnu);
                                            if (result == 1 && readOnly != 1)
                                            {
                                                if (mXmlName0 == "EET" && (pnu == 340 || pnu == 300))
                                                {
                                                    continue;
                                                }

                                                result = mController.AddWriteParameter(DeviceKey, key, value);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Remaining families: loop over the device keys, use the
                                    // file's parameter when it has one, and write only parameters
                                    // whose ReadOnly column reads as 0. result keeps the outcome
                                    // of the last column read or write in the loop, and that value
                                    // decides whether the engine is started below.
                                    for (int i = 0; i < mDeviceParameterCollection.Count; i++)
                                    {
                                        string key = mDeviceParameterCollection.Keys.ElementAt(i);                                      
                                        int pnu =  0;
                                        parameter = null;
                                        if(mParameterCollection.ContainsKey(key))
                                        {
                                            mParameterCollection.TryGetValue(key, out parameter);
                                            result = parameter.GetColumnValue("PNU", out pnu);
                                        }
                                        // Three fixed keys and two PNUs are never written for
                                        // families whose name contains the tested text.
                                        if (mName0.ToUpper() == "EET" && (key == "Id_84" || key == "Id_85" || (key == "Id_79")))
                                        {
                                            continue;
                                        }
                                        if (mName0.Contains("EET") && (pnu == 340 || pnu == 300))
                                        {
                                            continue;
                                        }
                                        if (parameter != null)
                                        {
                                            float value = parameter.Value;

                                            int readOnly = 0;
                                            result = parameter.GetColumnValue("ReadOnly", out readOnly);
                                            if (result == 1 && readOnly == 0)
                                            {
                                                result = mController.AddWriteParameter(DeviceKey, key, value);
                                            }
                                        }
                                    }
                                }

                                //progress is shown after adding the write parameters, so that the write parameter list is fixed
                                showProgressInfo();

                                // These families need parameter programming enabled before the
                                // engine runs. The fixed 5-second pause blocks the UI thread; with
                                // a Bluetooth LE link the first family skips this step.
                                if ((mName0.ToUpper() == "ERC11X" && !BleObject.mIsBleConnected) || mName0.ToUpper() == "EKF")
                                {
                                    result = mController.EnableParameterProgramming(DeviceKey);
                                    Thread.Sleep(5000);
                                }
                                else if ((mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "EIM" || mName0.ToUpper() == "EKE-100")
                                       || (mName0.ToUpper() == "EKE-110")|| mName0 == "EKC22x" || (mName0.ToUpper() == "AK-CC25"))
                                {
                                    result = mController.EnableParameterProgramming(DeviceKey);

                                    // One family also saves an empty collection under a name built
                                    // from "writeJsonFileFor" and the file path, showing progress
                                    // 1 % and 2 % around it.
                                    if (result == 1 && mName0.ToUpper() == "AK-CC25")
                                    {
                                        updateprogressBar(1);
                                        ConcurrentDictionary<String, IParameter> paramCollection = new ConcurrentDictionary<string, IParameter>();
                                        // The progress bar is forced to repaint through
                                        // updateprogressBar, since this code runs on the UI
                                        // thread.
                                        result = mController.SaveCollection(paramCollection, "writeJsonFileFor" + mFilePath, DeviceKey);
                                        updateprogressBar(2);
                                    }
                                }
                                if (result == 1)
                                {
                                    // Short pause after enabling programming. The engine then gets
                                    // this control as its callback target; the outcome arrives
                                    // through UpdateStatus and WriteParameterUpdated.
                                    Thread.Sleep(500);
                                    result = mController.StartReadWriteEngine(DeviceKey, 0, this, true);
                                }
                                else
                                {
                                    mStatusView.Reset();
                                    mStatusView.updateConnectedInfoUIPanel(result);
                                    disableDownloadControls();
                                    hideProgressInfo();
                                    // Failure before the engine started: -206 closes the device
                                    // and reloads favourites.
                                    handleCloseView(-206, "");
                                }
                            }
                            else
                            {
                                // Identity checks passed but result was not 1: only the status
                                // panel and progress are reset.
                                mStatusView.Reset();
                                mStatusView.updateConnectedInfoUIPanel(result);
                                disableDownloadControls();
                                hideProgressInfo();
                            }
                        }
                    }

                    else
                    {
                        // result was not 1 here (invalid counter or missing file); the status is
                        // passed on to handleCloseView.
                        handleCloseView(result, "");
                    }
                }
                else if (mName0.ToUpper() == "EKE1X")
                {
                    // This family compares Name1 case-sensitively, unlike the shared path.
                    if (result == 1)
                    {
                        if (mName1 != mXmlName1)
                        {
                            result = -33;
                            mStatusView.updateConnectedInfoUIPanel(result);
                            mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected");
                            Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }

                        else
                        {                          
                            if (result == 1)
                            {
                                // stopHeartBeat does nothing for this family because its gate
                                // excludes it; the call keeps the flow the same as the other
                                // families.
                                stopHeartBeat();

                                mDeviceParameterCollection.Clear();
                                result = mController.GetParameterList(DeviceKey, ref mDeviceParameterCollection);

                                Dictionary<string, IParameter> tempParameterCollection = new Dictionary<string, IParameter>();

                                // Device keys drive the loop and values come from the file, and
                                // the loop stops at the first write the controller refuses.
                                for (int i = 0; i < mDeviceParameterCollection.Count; i++)
                                {
                                    string key = mDeviceParameterCollection.Keys.ElementAt(i);
                                    mParameterCollection.TryGetValue(key, out parameter);
                                    float value = parameter.Value;
                                    int readOnly = 1;
                                    result = parameter.GetColumnValue("ReadOnly", out readOnly);
                                    if (result == 1 && readOnly == 0)
                                    {
                                        if (key == "Par_Enter_Service_State" || key == "Par_CAN_baudrate" || key == "Par_ID" || key == "Par_Modbus_baud" || key == "Par_Modbus_mapping" || key == "Par_Modbus_set" || key == "Par_Language")
                                        {
                                            // In this branch mName0 is always this family, so the
                                            // keys listed above are never written here.
                                            if (mName0.ToUpper() != "EKE1X")
                                            {
                                                result = mController.AddWriteParameter(DeviceKey, key, value);
                                            }
                                        }
                                        else
                                        {
                                            result = mController.AddWriteParameter(DeviceKey, key, value);
                                        }

                                        if (result != 1)
                                        {
                                            break;
                                        }
                                    }
                                }


                                showProgressInfo();

                                if (mName0 == "ERC11x")
                                {
                                    result = mController.EnableParameterProgramming(DeviceKey);
                                    Thread.Sleep(5000);
                                }

                                if (result == 1)
                                {
                                    result = mController.StartReadWriteEngine(DeviceKey, 0, this, true);
                                }
                                else if (result == -218)
                                {
                                    // -218 gets its own message and leaves the device open; any
                                    // other failure goes through -206, which closes it.
                                    mStatusView.Reset();
                                    mStatusView.updateConnectedInfoUIPanel(result);
                                    disableDownloadControls();
                                    hideProgressInfo();
                                    Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }
                                else
                                {
                                    mStatusView.Reset();
                                    mStatusView.updateConnectedInfoUIPanel(result);
                                    disableDownloadControls();
                                    hideProgressInfo();
                                    handleCloseView(-206, "");
                                }
                            }
                            else
                            {
                                mStatusView.Reset();
                                mStatusView.updateConnectedInfoUIPanel(result);
                                disableDownloadControls();
                                hideProgressInfo();
                            }
                        }
                    }
                    else
                    {
                        handleCloseView(result, "");
                    }
                }
                else if (mName0.ToUpper() == "ERC21X")
                {
                    /// Checking whether the controller and the chosen controller are same, if not same -> showing a message box
                    if (result == 1)
                    {
                        // This family compares Name1 case-sensitively before anything is written.
                        if (mName1 != mXmlName1)
                        {
                            result = -33;
                            mStatusView.updateConnectedInfoUIPanel(result);
                            mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected");
                            Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }

                        else
                        {

                            if (result == 1)
                            {
                                stopHeartBeat();

                                // File parameters drive the loop here, not the device list. Write
                                // results are not checked; only the ReadOnly column decides.
                                for (int i = 0; i < mParameterCollection.Count; i++)
                                {
                                    string key = mParameterCollection.Keys.ElementAt(i);
                                    // Trimmed keys are used for the lookup, so a key stored with
                                    // surrounding spaces would not be found.
                                    key = key.Trim();
                                    mParameterCollection.TryGetValue(key, out parameter);
                                    float value = parameter.Value;
                                    int readOnly = 0;
                                    result = parameter.GetColumnValue("ReadOnly", out readOnly);
                                    if (result == 1 && readOnly != 1)
                                    {
                                        mController.AddWriteParameter(DeviceKey, key, value);
                                    }
                                }

                                // Programming is enabled after the parameters are queued, then the
                                // controller gets one second before the application data is
                                // written.
                                result = mController.EnableParameterProgramming(DeviceKey);
                                Thread.Sleep(1000);

                               /// <summary>
                               /// Note: To add instdata in the transmition write table, since we are not showing AppType parameter in paramerter view-> this has been handled explicitly
                               /// </summary>
                              
                                if (result == 1)
                                {
                                    IParameter instData;
                                    // "Predefined applications" is written separately with
                                    // WriteInstData, as the existing note explains. TryGetValue
                                    // gives null when the file has no such entry.
                                    mParameterCollection.TryGetValue("Predefined applications", out instData);
                                    result = mController.WriteInstData(DeviceKey, instData);

                                }
                                /// After writing is finished, instdata or appType functionality are removed from - write parameter collection (hidden for user)
                                mController.RemoveWriteParameter(DeviceKey, "Predefined applications");
                                // Removes the main-switch entry from the write list as well, next
                                // to the application entry above.
                                mController.RemoveWriteParameter(DeviceKey, "Main switch");

                                showProgressInfo();

                                // The engine starts only when the application write succeeded;
                                // otherwise the failure path below runs.
                                if (result == 1)
                                {
                                    mController.StartReadWriteEngine(DeviceKey, 0, this, true);
                                }
                            }
                            if (result != 1)
                            {
                                mStatusView.Reset();
                                mStatusView.UpdateStatus(string.Empty);
                                // handleCloseView is queued so the status panel reset above is
                                // shown first.
                                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(()=>handleCloseView(result, string.Empty)));
                                disableDownloadControls();
                                hideProgressInfo();
                            }
                        }
                    }
                    else
                    {
                        // result was not 1 before any write: pass it to handleCloseView.
                        handleCloseView(result, "");
                    }
                }
            }

        }

      
        /// <summary>
        /// Writes mFirmwareData to the device for the connected family. The UI changes are awaited
        /// on the dispatcher so they are done before the write starts, and the write itself runs on
        /// the thread pool with this control receiving UpdateProgress. For families not listed here
        /// nothing is written and the completion source is not touched. Being async void, it
        /// returns to the caller at the first await.
        /// </summary>
        private async void firmwareUpdate()
        {
            try
            {
                await Dispatcher.BeginInvoke(DispatcherPriority.Background,new Action(() => disableDownloadControls()));
                await Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => showProgressInfo()));
                await Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => rtbProgress.Visibility=Visibility.Collapsed));

                // For these two families the configuration-only options are hidden during the
                // write.
                if (mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "AK-CC25")
                {
                    await Dispatcher.BeginInvoke(DispatcherPriority.Background,new Action(() =>
                    {
                        chkMainswitchON.Visibility = Visibility.Collapsed;
                        stackCopyOption.Visibility = Visibility.Collapsed;
                    }));

                    await Task.Run(() => {mController.WriteFirmwareFile(DeviceKey, mFirmwareData, this);});

                    Task.WaitAll();
                }
                else if (mName0.ToUpper() == "EET" || mName0 == "MPK")
                {
                    // Programming-key family: the heartbeat is stopped before the write;
                    // UpdateProgress starts it again on success.
                    if(mName0 == "MPK")
                    {
                        stopHeartBeat();
                    }
                    await Task.Run(() => { mController.WriteEETFirmware(DeviceKey, mFirmwareData, this); });
                    Task.WaitAll();
                }
                else if(mName0.ToUpper() == "EKE-100" || mName0.ToUpper() == "EKE-110")
                {                   
                    // Notification panel and button are turned off for the length of the write.
                    // UpdateProgress and handleCloseView turn the button back on.
                    mNotification.Hide();
                    mmHomePage.NotificationButton.IsEnabled = false;
                    await Task.Run(() => { mController.WriteEKE100Firmware(DeviceKey, mFirmwareData, this); });
                    Task.WaitAll();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the awaited write are caught here. The controls come back,
                // progress is hidden and an automatic update is completed with false.
                MessageBoxDisplay.Show(ex.Message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                EnableControls(mHomePage);
                enableDownloadControls();
                hideProgressInfo();
                _firmwareUpdateCompletionSource?.TrySetResult(false);
            }
        }

        /// <summary>
        /// Starts the copy or firmware write for the selected file. The heartbeat is stopped and
        /// the notification hidden first; the upper-cased extension then picks the handler. For
        /// example "C:\a\b.cbk" gives ".CBK", which is not in the map, so the parameter copy runs.
        /// </summary>
        private void btnUpdate_Click_1(object sender, RoutedEventArgs e)
        {
        
            stopHeartBeat();
            string ext = System.IO.Path.GetExtension(mFilePath).ToUpper();
            mNotification.Visibility = Visibility.Collapsed;
            mmHomePage.NotificationButton.IsEnabled = false;

            var actions = new Dictionary<string, Action>
            {
                [".BIN"] = () => HandleBIN(),
                [".ZIP"] = () => HandleZIP(),
                [".XML"] = () => HandleXML()
            };
            if (actions.TryGetValue(ext, out var action))
                action();
            else
                callStartProgramming();
        }

        /// <summary>
        /// Binary images need no confirmation, so the write starts directly.
        /// </summary>
        private void HandleBIN()
        {
            mHomePage.UpdateMenuStateFor("CopyToControllerDownloadStarted");
            firmwareUpdate();
        }

        /// <summary>
        /// Before writing an archive, checks whether the main switch is ON for families that
        /// support it, using the file's family in mProjectInfo.Name0. The user must confirm; Cancel
        /// re-enables the notification button and stops. When the switch is ON, parameter
        /// programming is enabled before the write.
        /// </summary>
        private void HandleZIP()
        {
            bool isMainswitchON = MainSwitchProtected.IsMainSwitchSupported(mProjectInfo.Name0)
                                  && MainSwitchProtected.checkMainSwitchONState(mController, mDeviceKey);
            string msg = MainSwitchProtected.messageBoxDisplayMessage(isMainswitchON, true, mResourceMgr, mCultureKey);

            if (!ShowConfirm(msg))
            {
                mmHomePage.NotificationButton.IsEnabled = true;
                return;
            }

            if (isMainswitchON)
                mController.EnableParameterProgramming(mDeviceKey);

            mHomePage.UpdateMenuStateFor("CopyToControllerDownloadStarted");
            firmwareUpdate();
        }

        /// <summary>
        /// Only the two archive-firmware families check the main switch for a configuration copy;
        /// the others go straight to the copy.
        /// </summary>
        private void HandleXML()
        {
            bool isMainswitchON = (mName0 == "EKE-100" || mName0 == "EKE-110")
                                  && MainSwitchProtected.checkMainSwitchONState(mController, mDeviceKey);
            if (isMainswitchON)
            {
                string msg = MainSwitchProtected.messageBoxDisplayMessage(true, false, mResourceMgr, mCultureKey);
                if (!ShowConfirm(msg))
                {
                   mmHomePage.NotificationButton.IsEnabled = true;
                    return;
                }
                mController.EnableParameterProgramming(mDeviceKey);
            }

            callStartProgramming();
        }

        /// <summary>
        /// Returns true for any answer except Cancel.
        /// </summary>
        private static bool ShowConfirm(string msg)
        {
            return MessageBoxDisplay.Show(msg, "KoolProg",
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Question)
                != System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Entry to the parameter copy. If the controller reports the device has changed since it
        /// was connected, nothing is written: a message is shown and -218 closes and reconnects.
        /// </summary>
        private void callStartProgramming()
        {
            mLogFile.LogUsageData("Update");
            scrollViewerRight.ScrollToBottom();
            mHomePage.UpdateMenuStateFor("CopyToControllerDownloadStarted");
            bool isDeviceChanged = false;
            mController.ISDeviceChanged(DeviceKey, ref isDeviceChanged);
            if (!isDeviceChanged)
            {
                startProgramming();
            }
            else
            {
                string resString = mCommonInfo.objIResource.GetResourceString("Msg_DeviceChangedUnableToRead");
                Dorrevia.Utility.MessageBoxDisplay.Show(resString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                handleCloseView(-218, "Disconnect");
            }
        }

        /// <summary>
        /// Runs on its own thread. It counts mCounter down once per second and queues the label
        /// text, so a start value of 60 gives about 60 seconds. The lambdas read mCounter when the
        /// dispatcher runs them, not when they were queued.
        /// </summary>
        private void timer_Tick()
        {
            while (mCounter != 0)
            {
                mCounter--;
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblCounter.Content = mCounter.ToString() + " Secs"));
                Thread.Sleep(1000);
            }
            // Countdown over: hide both timer labels.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblCounter.Visibility = Visibility.Collapsed));
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblTimer.Visibility = Visibility.Collapsed));
        }

        /// <summary>
        /// Increment view shows how many controllers are done, for example 2.
        /// </summary>
        private void rdbIncCounter_Click_1(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCounter.Text))
            {
                mNoOfController = int.Parse(txtCounter.Text);
                lblProgCounter.Text = mCntrIndex.ToString();
            }
            else
            {
                lblProgCounter.Text = "0";
            }
        }

        /// <summary>
        /// Decrement view shows how many are left: a target of 5 with 2 done shows 3.
        /// </summary>
        private void rdbDecCounter_Click_1(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCounter.Text))
            {
                mNoOfController = int.Parse(txtCounter.Text);
                lblProgCounter.Text = (mNoOfController - mCntrIndex).ToString();
            }
            else
            {
                lblProgCounter.Text = "0";
            }
        }

        /// <summary>
        /// Locks everything that could start another file selection or copy while work is running.
        /// </summary>
        private void disableDownloadControls()
        {
            dgFavoriteFiles.IsEnabled = false;
            btnfilebrowse.IsEnabled = false;
            btnUpdate.IsEnabled = false;

            rdbMultiple.IsEnabled = false;
            rdbSingle.IsEnabled = false;
            rdbIncCounter.IsEnabled = false;
            rdbDecCounter.IsEnabled = false;
            btnReset.IsEnabled = false;
        }

        /// <summary>
        /// Re-enables selection after a device connects or work ends. With password protection on,
        /// the "User" role keeps Browse disabled. The programming-key family is forced to single
        /// mode, and in multiple mode Update is enabled before updateCounterStatus decides again
        /// from the count.
        /// </summary>
        private void enableDownloadControls()
        {
            dgFavoriteFiles.IsEnabled = true;
            btnfilebrowse.IsEnabled = true;
            Dictionary<string, string> settingValues = new Dictionary<string, string>();
            mController.GetSettingsValues(out settingValues, false, string.Empty);
            if (settingValues.Count > 0)
            {

                String enablepasswordprotection;
                // When any settings exist, the protection key is expected to be present;
                // TryGetValue otherwise gives null and ToUpper would throw.
                settingValues.TryGetValue("ENABLEPASSWORDPROTECTION", out enablepasswordprotection);

                if (enablepasswordprotection.ToUpper() == "TRUE")
                {
                    string user = mController.GetUser();
                    if (user == "User")
                    {
                        btnfilebrowse.IsEnabled = false;
                    }
                }
            }
            if(mName0.ToUpper() != "MPK")
            {
                GetCol1Row3Visible();
                rdbMultiple.IsEnabled = true;
            }
            else
            {
                rdbSingle.IsChecked = true;
                hideMultipleCounterInfo();
            }
            rdbSingle.IsEnabled = true;
            // In multiple mode the increment/decrement choice stays locked while counting is in
            // progress; only Reset is available.
            if (rdbMultiple.IsChecked == true)
            {
                btnUpdate.IsEnabled = true;
                btnReset.IsEnabled = true;
                rdbIncCounter.IsEnabled = false;
                rdbDecCounter.IsEnabled = false;
            }
            updateCounterStatus();
        }

        /// <summary>
        /// Turns pending update triggers from the update checker into notifications. Each flag is
        /// cleared before its activation is queued, so each trigger fires once.
        /// </summary>
        public void NotificationWindowTrigger()
        {
            if (objUpdate.IsKoolKeyNotificationTriggered)
            {
                objUpdate.IsKoolKeyNotificationTriggered = false;                
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => NotificationActivate(objUpdate.KoolKey_Latest_FirmwareVersion, "KOOLKEY")));
            }
            if (objUpdate.IsEKE100NotificationTriggered)
            {
                objUpdate.IsEKE100NotificationTriggered = false;                
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => NotificationActivate(objUpdate.EKE100_Latest_FirmwareVersion, "EKE-100")));
            }
            if (objUpdate.IsEKE110NotificationTriggered)
            {
                objUpdate.IsEKE110NotificationTriggered = false;                
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => NotificationActivate(objUpdate.EKE110_Latest_FirmwareVersion, "EKE-110")));
            }
        }
        /// <summary>
        /// The copy-option row is shown only when the shown path does not contain ".ZIP" or ".BIN",
        /// ignoring case.
        /// </summary>
        private void GetCol1Row3Visible()
        {
            //Not for .zip/.bin files - to set col_1_row_3 visiblity 
            if (!txtFilePath.Text.ToUpper().Contains(".ZIP") && !txtFilePath.Text.ToUpper().Contains(".BIN"))
            {
                col1Row3.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Returns 1 for a non-null page and 0 otherwise; it changes no controls.
        /// </summary>
        public int EnableControls(IHomePage IHOMEPAGE)
        {
            int result = 0;
            if (IHOMEPAGE != null)
            {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Shows copy progress from the UI thread while that thread is busy. Invoke runs the
        /// update, and the empty Background Invoke lets queued higher-priority work such as
        /// rendering run before the method returns, so the bar repaints.
        /// </summary>
        private void updateprogressBar(int Progress)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                progbar.Visibility = Visibility.Visible;
                progbar.Value = Progress;
                lblStatus.Visibility = Visibility.Visible;
                lblStatus.Text = mCommonInfo.objIResource.GetResourceString("CopyingSettingsInProgress");
                lblProgress.Visibility = Visibility.Visible;
                lblProgress.Text = string.Format("{0}%", Progress);
            });
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        /// <summary>
        /// Progress callback for firmware writes and copies; values outside 0–100 are ignored.
        /// During an automatic update the home page's progress bar is driven; otherwise this
        /// screen's bar, percentage and localized status are. The completion and failure messages
        /// for firmware also end the run, show the outcome and complete the automatic-update task.
        /// </summary>
        public void UpdateProgress(int TotalWork, int Progress, string Message, string Operation)
        {
            if (Progress > 100 || Progress < 0)
            {
                return;
            }

            // Each value is queued separately at Background priority, so the screen shows them
            // together once the dispatcher is free.
            if (!mmHomePage.isAutoFirmwareUpdateProgress)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbar.Visibility = Visibility.Visible));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbarRed.Visibility = Visibility.Collapsed));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbar.Value = Progress));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbarRed.Value = Progress));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblProgress.Text = Progress.ToString() + " %"));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblStatus.Text = mCommonInfo.objIResource.GetResourceString(Message)));
            }
            else
            {
                if (Progress > 100 || Progress < 0) return;
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (mmHomePage.mProgressBar != null)
                    {
                        mmHomePage.mProgressBar.SetProgress(Progress);
                    }
                }), DispatcherPriority.Background);
            }


            // After the write completes, the bar creeps one step every two seconds to 99 while the
            // controller restarts: a report of 95 gives five steps and ten seconds. The Sleep
            // calls block whichever thread delivered this callback.
            if (Message == "CompletedSucessfully" && Operation == "FIRMWARE")
            {
                int count = 0;

                for (int iProgress = Progress; iProgress < 100; iProgress++)
                {
                    System.Threading.Thread.Sleep(2000);
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbar.Value = iProgress));
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblProgress.Text = iProgress.ToString() + " %"));
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => lblStatus.Text = "Restarting controller..."));
                }
                /// To update the controller reboot status by disconnecting and loading.
                if (mName0.ToUpper() == "AK-CC25")
                {
                    // For one family the device is closed and reconnected through -218 a second
                    // after the restart wait.
                    System.Threading.Thread.Sleep(1000); // wait 1 seconds
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        handleCloseView(-218, "Disconnect");
                    }));
                }

                // Polls up to 15 times, once per second, for the device to come back with the
                // expected Name1, the placeholder name, or as the programming-key family. The
                // success message is queued on the first match.
                while (count < 15)
                {
                    System.Threading.Thread.Sleep(1000);

                    if (((mXmlName1 == mName1) || (mName1 == "Reading CDF File..")) || mName0 == "MPK")
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                        {
                            string resMessage = mCommonInfo.objIResource.GetResourceString("FirmwareUpgradeSuccessfully");
                            string resMessageReboot = "Please reboot the controller.";
                            // For this family the success message also asks for a reboot.
                            if (mName0.ToUpper() == "EET")
                            {
                                Dorrevia.Utility.MessageBoxDisplay.Show(resMessage + Environment.NewLine + resMessageReboot, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            else
                            {
                                ///To have heartbeat started, startHeartBeat() is called. so that connection lost will not happen
                                if(mName0 == "MPK")
                                {
                                    startHeartBeat();
                                }

                                Dorrevia.Utility.MessageBoxDisplay.Show(resMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                // For these families the device is closed through -218 after
                                // success so the reboot is not reported as a lost connection; the
                                // update flags for the two archive families are cleared.
                                if ((mName0.ToUpper() == "EKE-100") || (mName0.ToUpper() == "EKE-110") || (mName0.ToUpper() == "MPK".ToUpper() ) || (mName0.ToUpper() == "AK-CC25"))                       
                                {
                                    System.Threading.Thread.Sleep(1000); // wait 1 seconds
                                    //close device when device is rebooted to avoid disconnection messgae during rebooting
                                    handleCloseView(-218, "Disconnect");
                                    mNotification.IsEKE100UpdateAvailable = false;
                                    mNotification.IsEKE110UpdateAvailable = false;
                                }
                            }            
                            mmHomePage.NotificationButton.IsEnabled = true;
                            hideProgressInfo();
                            EnableControls(mHomePage);
                            enableDownloadControls();
                            mHomePage.UpdateMenuStateFor("CopyToControllerDownloadCompleted");
                        }));
                        break;
                    }
                    count++;
                }
                // Progress is hidden and the automatic-update task completes with true whether or
                // not the poll above matched.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => hideProgressInfo()));
                _firmwareUpdateCompletionSource?.TrySetResult(true);
            }

            else if (Message == "FirmwareFailed" && Operation == "FIRMWARE")
            {
                // Failed write: the red bar replaces the normal one, the failure message is shown,
                // and for the listed families the device is closed through -218.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    progbar.Visibility = Visibility.Collapsed;
                    progbarRed.Visibility = Visibility.Visible;
                    progbarRed.Foreground = System.Windows.Media.Brushes.Red;
                    string resMessage = mCommonInfo.objIResource.GetResourceString("FirmwareUpgradeFailed");
                    string resMessageReboot = "Please disconnect Koolkey and connect again.";
                    if (mName0.ToUpper() == "EET")
                    {
                        Dorrevia.Utility.MessageBoxDisplay.Show(resMessage + Environment.NewLine + resMessageReboot, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        Dorrevia.Utility.MessageBoxDisplay.Show(resMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        //the device is disconnected when a failure occurs for these controllers
                        if ((mName0.ToUpper() == "EKE-100") || (mName0.ToUpper() == "EKE-110") || (mName0.ToUpper() == "MPK".ToUpper()) || (mName0.ToUpper() == "AK-CC25"))
                        {
                            System.Threading.Thread.Sleep(1000); // wait 1 seconds
                            handleCloseView(-218, "Disconnect");
                        }
                    }
                    hideProgressInfo();
                    EnableControls(mHomePage);
                    enableDownloadControls();
                    mHomePage.UpdateMenuStateFor("CopyToControllerDownloadCompleted");
                }));
                if (!string.IsNullOrEmpty(mDeviceKey) && Message != "FirmwareFailed")
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => btnUpdate.IsEnabled = true));
                }
                // Status panel and notification button are restored, and the automatic-update task
                // completes with false.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(1)));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mmHomePage.NotificationButton.IsEnabled = true));
                _firmwareUpdateCompletionSource?.TrySetResult(false);
            }
        }

        /// <summary>
        /// Engine status callback. Engine start locks the controls unless the heartbeat caused it;
        /// a cycle start and last-read success time one read cycle and re-check compatibility;
        /// engine stop turns parameter programming off for the families that enabled it and
        /// finishes the view; a device change closes the view.
        /// </summary>
        public void UpdateStatus(int EngineStatus, int Status, string Message, DateTime Now)
        {
            int result = 1;


            if (EngineStatus == Constants.CORE_ENGINESTARTED)
            {
                // A heartbeat also starts an engine; only a start without a running heartbeat is a
                // copy, which needs the controls locked.
                if (!IsHeartBeatRunning)
                {
                    result = isProjectCompatibleWithDevice();

                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => DisableControls(mHomePage)));
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => disableDownloadControls()));
                }
            }

            else if (EngineStatus == Constants.CORE_CYCLESTARTED)
            {
                // Start timing a read cycle; the elapsed time is shown when the last read
                // succeeds.
                mCycleStopWatch.Reset();
                mCycleStopWatch.Start();
            }

            else if (EngineStatus == Constants.CORE_LASTREAD_LOG_SUCCESS)
            {
                // Marks the read values as updated, then shows the cycle time and the count of
                // normal polling parameters, or the compatibility result when the device no longer
                // fits the file.
                mController.setUpdatedReadValueStatus(mDeviceKey, true);
                mCycleStopWatch.Stop();

                result = isProjectCompatibleWithDevice();
                if (result != 1)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        mStatusView.updateConnectedInfoUIPanel(result);
                    }));
                }
                else
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        mStatusView.UpdateStatus(Now.ToLongTimeString() + " | " + mCycleStopWatch.ElapsedMilliseconds.ToString() + " | " + mController.GetNormalPolligParameterListCount(mDeviceKey).ToString());
                    }));
                }
                // Modification flag is cleared once the fresh values have been read.
                mController.setParameterCollectionModificationStatus(mDeviceKey, false);
            }

            else if (EngineStatus == Constants.CORE_ENGINESTOPPED)
            {
                Console.WriteLine("Engine Stopped.");

                // Successful stop after a copy: programming is disabled where the copy enabled it,
                // the success view is shown, and the heartbeat is restarted.
                if (Status == 1)
                {
                    // Without a Bluetooth LE link this family gets a one-second pause after
                    // disabling programming.
                    if (mName0 == "ERC11x" && !BleObject.mIsBleConnected)
                    {
                        mController.DisableParameterProgramming(DeviceKey);
                        Thread.Sleep(1000);
                    }
                    else if ((mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "EKF" || mName0.ToUpper() == "EKE-100" || mName0.ToUpper() == "EKE-110")
                                    || (mName0.ToUpper() == "AK-CC25"))
                    {
                        mController.DisableParameterProgramming(DeviceKey);
                    }

                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => handleCloseView(Status, Message)));
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => startHeartBeat()));
                }
                else
                {
                    // Failed stop: statuses -217 and 0 are ignored here, any other is passed to
                    // handleCloseView.
                    if(Status != -217 && Status != 0)
                    {
                        if (mName0 == "ERC11x")
                        {
                            mController.DisableParameterProgramming(DeviceKey);
                            Thread.Sleep(1000);
                        }
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => handleCloseView(Status, Message)));
                    }
                }
                // On any status other than 1, a background thread asks handleRediscover to
                // re-enable auto detection after five seconds.
                if (Status != 1)
                {
                    Thread threadrediscover = new Thread(() => handleRediscover(-619));
                    threadrediscover.IsBackground = true;
                    threadrediscover.Start();
                }
            }

            else if (EngineStatus == Constants.CORE_DEVICECHANGED)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => handleCloseView(Status, Message)));
            }
        }

        /// <summary>
        /// Appends one line per written parameter to the progress box: time, parameter name, value
        /// and the controller's description of the status. Keys not present in the file's
        /// collection are ignored.
        /// </summary>
        public void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, DateTime Now)
        {
            IParameter parameter = null;
            mParameterCollection.TryGetValue(ParameterKey, out parameter);
            if (parameter != null)
            {
                string errorMessage = mController.GetErrorDescription(Status);
                string paramName = "";
                parameter.GetColumnValue("Name", out paramName);
                string message = Now.ToShortTimeString() + " " + paramName + " " + ParameterValue.ToString() + " [" + errorMessage + "]\n";
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => rtbProgress.Text = rtbProgress.Text + message));
            }
        }

        /// <summary>
        /// Tears the screen down. It refuses with a message while discovery runs and then returns
        /// 0. Otherwise it stops the engine or device, aborts the countdown, restores the home page
        /// buttons, removes the handlers, uninitialises the status view, stops auto-connect and
        /// closes the selected file. Via Home, the result is that of the engine stop or
        /// handleCloseView, and stays 0 when no device key is set.
        /// </summary>
        public int UnInit()
        {
            int result = 0;
            if (!mController.IsDiscoveryEngineRunning())
            {
                if (mIsHomePressed)
                {
                    if (DeviceKey != "")
                    {
                        // A running copy engine is stopped first; the fixed 500 ms pause gives the
                        // device time to close before the file is released.
                        if (mController.IsReadWriteEngineRunning(DeviceKey))
                        {
                            result = mController.StopReadWriteEngine(DeviceKey);
                            handleCloseView(-217, "Home");
                        }
                        else
                        {
                            result = handleCloseView(-217, "Home");
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                    // Home path: the file opened under its own path is closed here; closeProject
                    // below also closes the project key.
                    if (!string.IsNullOrEmpty(mFilePath))
                    {
                        mController.closeDevice(mFilePath);
                    }
                }
                else
                {
                    // Leaving without Home uses StopEngine, which also re-enables auto detection.
                    StopEngine();
                }
                if (mTimer != null)
                {
                    mTimer.Abort();
                }
                mTimer = null;

                ((HomePage)mHomePage).sepUser.Visibility = Visibility.Visible;
                ((HomePage)mHomePage).btnUser.Visibility = Visibility.Visible;
                ((HomePage)mHomePage).SepMenu.Visibility = Visibility.Visible;
                ((HomePage)mHomePage).btnSettings.Visibility = Visibility.Visible;

                DisableControls(mHomePage);
                // Handlers are removed before the status view is uninitialised so no host page
                // event reaches a half-torn-down screen.
                removeHandlers();
                mStatusView.UnInit();
                mController.StopAutoConnectEngine();

                closeProject();

                // The home page is re-initialised last, after all cleanup.
                if (mIsHomePressed)
                {
                    mHomePage.Init();
                }
            }
            else
            {
                string resString = mCommonInfo.objIResource.GetResourceString("DeviceDiscoveryInprogress");
                Dorrevia.Utility.MessageBoxDisplay.Show(resString, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Detaches the host page handlers recorded by addHandlers, matching each by its method
        /// name.
        /// </summary>
        private void removeHandlers()
        {
            if (mHomePage != null)
            {
                foreach (EventHandler handler in mDelegateList)
                {
                    if (handler.Method.Name == "UcCopytoController_Home")
                    {
                        ((HomePage)mHomePage).Home -= handler;
                    }
                    if (handler.Method.Name == "UcCopytoController_Enable")
                    {
                        ((HomePage)mHomePage).Enable -= handler;
                    }
                    if (handler.Method.Name == "UcCopytoController_Disable")
                    {
                        ((HomePage)mHomePage).Disable -= handler;
                    }
                }
            }
        }

        public int DisableControls(IHomePage IHOMEPAGE)
        {
            int result = 0;
            if (IHOMEPAGE != null)
            {
                result = 1;
            }
            return result;
        }

        private void txtCounter_LostFocus(object sender, RoutedEventArgs e)
        {
            /// Enabling the reset button after focus lost
            btnReset.IsEnabled = true;

            // Reset stays disabled for an empty counter, since btnReset_Click_1 parses the text.
            if (string.IsNullOrEmpty(txtCounter.Text))
            {
                // Only disable the button if txtCounter.Text is empty
                btnReset.IsEnabled = false;
            }
        }

        /// <summary>
        /// Discovery callback. Only the first entry of each array is used, so with several devices
        /// the first one reported is connected. mName5 is not updated here. When a file is shown
        /// and its Name1 differs from the device's, Update is disabled and -33 is shown.
        /// </summary>
        public void UpdateDiscoveryStatus(int EngineStatus, int Status, string Message, string[] Name0, string[] Name1, string[] name2, string[] name3, string[] name4, string[] name5, string[] CommName, string[] ProtocolName, string[] CommPort, string[] DeviceKeyLocal)
        {
            if (EngineStatus == (int)Errors.DISCOVERY_STARTED)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => disableDownloadControls()));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected")));
            }
            if (EngineStatus == (int)Errors.DISCOVERY_STOPPED)
            {
                if (Status == 1)
                {
                    mCommPort = CommPort[0].ToString();
                    mName0 = Name0[0].ToString();
                    mName1 = Name1[0].ToString();
                    mName2 = name2[0].ToString();
                    mName3 = name3[0].ToString();
                    mName4 = name4[0].ToString();
                    mCommName = CommName[0].ToString();
                    mProtocolName = ProtocolName[0].ToString();
                    DeviceKey = DeviceKeyLocal[0].ToString();
                    // Connection and menu updates are queued; the compatibility check below uses
                    // the names already stored.
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => connectDevice()));
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected")));

                    if (dockPanelProductInfo.Visibility == Visibility.Visible)
                    {
                        if (mName1 != mXmlName1)
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(-33)));
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => btnUpdate.IsEnabled = false));
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => btnSetAsFavourite.Visibility = Visibility.Collapsed));
                        }
                    }
                    // Helper fetched again so it holds the newly connected device's info.
                    autofirmwareupdate = AutoFirmwareUpdate.GetInstance(mController, mmHomePage, mController.GetConnectedDeviceInfo());
                }
                else
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected")));
                }
            }
        }

        /// <summary>
        /// Shows the copy/clone choice for the families listed and the main-switch checkbox for all
        /// that reach here. Setting IsChecked raises Checked or Unchecked when the value changes,
        /// and those handlers write the state back to the controller.
        /// </summary>
        private void setMainswitchONState()
        {
            //MainSwitchON Checkbox column
            if((mName0.ToUpper() == "AK-CC55") || (mName0.ToUpper() == "EKE-100") || (mName0.ToUpper() == "EKE-110") || mName0.ToUpper() == "AK-CC25")
                stackCopyOption.Visibility = Visibility.Visible;

            chkMainswitchON.Visibility = Visibility.Visible;
            if (mIsMainswitchToWrite) //Main switch ON
            {
                chkMainswitchON.IsChecked = true;
            }
            else                      //Main switch OFF
            {
                chkMainswitchON.IsChecked = false;
            }
        }

        /// <summary>
        /// Main-switch options only apply to configuration files, so nothing is done for BIN or ZIP
        /// paths. When the controller reports the state, the checkbox is shown or hidden from
        /// mIsVisibleMainswitchON.
        /// </summary>
        private void CheckMainSwitchONStatus()
        {
            string ext = System.IO.Path.GetExtension(mFilePath);
            if (ext.ToUpper() != ".BIN" && ext.ToUpper()!=".ZIP")
            {
                int result = mController.GetMainSwitchONStatus(mName0, mName1, out mIsVisibleMainswitchON, out mIsMainswitchToWrite);
                if (result == 1)
                {
                    if (mIsVisibleMainswitchON)
                    {
                        setMainswitchONState();
                    }
                    else
                    {
                        chkMainswitchON.Visibility = Visibility.Collapsed;
                        stackCopyOption.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
        /// <summary>
        /// Opens the device found by discovery with the stored identity and port. The key returned
        /// replaces DeviceKey even when the connect fails.
        /// </summary>
        private void connectDevice()
        {
            string deviceKey = "";
            int result = mController.ConnectDevice(mName0, mName1, mName2, mName3, mName4, mName5, mCommPort, out deviceKey);
            DeviceKey = deviceKey;
            if (result == 1)
            {
                enableDownloadControls();
            }
            else
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected")));
            }
        }

        /// <summary>
        /// Interface member; always reports success.
        /// </summary>
        public int HideControls(IHomePage IHOMEPAGE)
        {
            return 1;
        }

        public int ShowControls(IHomePage IHOMEPAGE)
        {
            int result = 0;
            if (IHOMEPAGE != null)
            {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Stops work on the connected device. A running engine is stopped and the view finished
        /// with -217 and "Disconnect"; otherwise the device is closed directly and Update is turned
        /// off. Auto detection is re-enabled at the end, and the 500 ms pauses block the calling
        /// thread.
        /// </summary>
        public int StopEngine()
        {
            int result = 0;

            Console.WriteLine("StopEngine");

            // With no device key only the view is reset; handleCloseView then shows the no-data
            // state.
            if (DeviceKey != "")
            {
                if (mController.IsReadWriteEngineRunning(DeviceKey))
                {
                    result = mController.StopReadWriteEngine(DeviceKey);
                    handleCloseView(-217, "Disconnect");
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                    CloseDevice();
                    mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                    btnUpdate.IsEnabled = false;
                    btnSetAsFavourite.Visibility = Visibility.Collapsed;
                }
                System.Threading.Thread.Sleep(500);
            }
            else
            {
                result = handleCloseView(-217, "Disconnect");
            }
            mController.SetAutoDetectionStatus(1);
            return result;
        }

        /// <summary>
        /// Turns a final status into a view reset. Success shows the copied message, updates the
        /// counter and keeps the device. -611 to -614 and -600 show a failure text and close the
        /// device. -206 and -218 close silently, and -218 also reconnects any device still present.
        /// -207 and -217 depend on the key and the message. Every status, known or not, returns 1.
        /// </summary>
        private int handleCloseView(int status, string msg)
        {
            int result = 0;
            Console.WriteLine("handleCloseView: " + msg);

            if (status == 1)
            {
                //Converting message to ResourceString
                msg = mCommonInfo.objIResource.GetResourceString("ConfigurationSuccessfullyCopiedToController");

                // resetView counts the success in multiple mode before the controls come back.
                resetView(status, msg);
                mHomePage.UpdateMenuStateFor("CopyToControllerDownloadCompleted");
                mmHomePage.NotificationButton.IsEnabled = true;
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(1)));

            }
            else if(status == -614)
            {
                // Failure statuses share one localized text; -612 and -613 also clear the progress
                // log.
                msg = mCommonInfo.objIResource.GetResourceString("CopyToControllerFailed");
                resetView(status, msg);
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                CloseDevice();
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;

            }
            else if (status == -612)
            {
                msg = mCommonInfo.objIResource.GetResourceString("CopyToControllerFailed");
                resetView(status, msg);
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                CloseDevice();
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                clearRTBProgress();
            }
            else if(status == -611)
            {
                // The text depends on the heartbeat: without it the generic failure text is used,
                // with it the controller's description of -611.
                if (!IsHeartBeatRunning)
                {
                    msg = mCommonInfo.objIResource.GetResourceString("CopyToControllerFailed");
                    resetView(status, msg);
                    mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                    CloseDevice();
                    btnUpdate.IsEnabled = false;

                    mmHomePage.NotificationButton.IsEnabled = true;

                    btnSetAsFavourite.Visibility = Visibility.Collapsed;
                }
                else
                {
                    msg = mController.GetErrorDescription(status);
                    resetView(status, msg);
                    mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                    CloseDevice();
                    btnUpdate.IsEnabled = false;

                    mmHomePage.NotificationButton.IsEnabled = true;

                    btnSetAsFavourite.Visibility = Visibility.Collapsed;
                }
            }
           
            else if (status == -613)
            {
                msg = mCommonInfo.objIResource.GetResourceString("CopyToControllerFailed");
                resetView(status, msg);
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                CloseDevice();
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                clearRTBProgress();
            }
            else if (status == -600)
            {
                // Shows the description of -204 rather than of -600.
                msg = mController.GetErrorDescription(-204);
                resetView(status, msg);
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                CloseDevice();
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;
            }
            else if (status == -206)
            {
                // No message: the device is closed and favourites reloaded for the now empty
                // identity.
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                CloseDevice();
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                clearRTBProgress();
                loadFavouriteFiles();
            }
            else if (status == -207)
            {
                // Only acts while a device key is set; the menu is left in the connected state.
                if (!string.IsNullOrEmpty(DeviceKey))
                {
                    msg = mController.GetErrorDescription(status);
                    resetView(status, msg);
                    mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected");
                    CloseDevice();
                    btnUpdate.IsEnabled = false;
                    mmHomePage.NotificationButton.IsEnabled = true;
                    btnSetAsFavourite.Visibility = Visibility.Collapsed;
                }
            }
            else if (status == -218)
            {
                mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                CloseDevice();
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                clearRTBProgress();
                // After closing, checkExistingDeviceAndConnect reconnects if the controller still
                // reports a device, then favourites are reloaded.
                checkExistingDeviceAndConnect();
                loadFavouriteFiles();
            }
            else if (status == -217)
            {
                // With a device, "Disconnect" is replaced by the description of -204, so the
                // "Home" check below does not match. Without a device the message is cleared and
                // the no-data view shown.
                if (msg == "Disconnect")
                {
                    if (!string.IsNullOrEmpty(DeviceKey))
                    {
                        
                        msg = mController.GetErrorDescription(-204);
                        resetView(status, msg);
                        mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected");
                        CloseDevice();
                    }
                    else
                    {
                        msg = "";
                        showNoData();
                    }
                }
                // Home: reset the view without a message.
                if (msg == "Home")
                {
                    msg = "";
                    resetView(status, msg);
                }
                btnUpdate.IsEnabled = false;

                mmHomePage.NotificationButton.IsEnabled = true;

                btnSetAsFavourite.Visibility = Visibility.Collapsed;
            }
            result = 1;
            return result;
        }

        /// <summary>
        /// Updates the success counter, shows the message and restores the controls. Messages for
        /// statuses other than -217 are queued so this method does not wait for the user; for -217
        /// a message is shown, and waited for, only for the families in
        /// isFromCANMODBUSProtocolFamily and only when the window is not closing.
        /// </summary>
        private void resetView(int status, string message)
        {
            updateCounter(status);
            if (message != "" && status != -217)
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                });
                lblProgress.Text = "0 %";
            }
            else if (message != "" && isFromCANMODBUSProtocolFamily() && !IsWindowCloseClicked )
            {
                MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }

            // Status panel, progress and controls are reset whether or not a message was shown.
            mStatusView.updateConnectedInfoUIPanel(status);
            hideProgressInfo();
            enableDownloadControls();
        }

        /// <summary>
        /// True for the three families compared exactly here; only resetView uses it.
        /// </summary>
        private bool isFromCANMODBUSProtocolFamily()
        {
            bool isFromCANMODBUSProtocol = false;

            if (mName0 == "AK-CC55" || mName0 == "EKE1X" || mName0 == "AK-CC25")
            {
                isFromCANMODBUSProtocol = true;
            }


            return isFromCANMODBUSProtocol;
        }

        /// <summary>
        /// Counts a success only in multiple mode. The label then shows the new count, or target
        /// minus count in decrement view: 5 and 3 give 2.
        /// </summary>
        private void updateCounter(int status)
        {
            if (status == 1)
            {
                if (rdbSingle.IsChecked == false)
                {
                    mCntrIndex++;

                    if (rdbIncCounter.IsChecked == true)
                    {
                        lblProgCounter.Text = mCntrIndex.ToString();
                    }
                    else
                    {
                        lblProgCounter.Text = (mNoOfController - mCntrIndex).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads the target from the box, disables Update once the done count reaches it (3 of 3
        /// turns it off) and refreshes the label. Single mode is left untouched.
        /// </summary>
        private void updateCounterStatus()
        {
            if (rdbSingle.IsChecked == false)
            {
                if (!string.IsNullOrEmpty(txtCounter.Text))
                {
                    mNoOfController = int.Parse(txtCounter.Text);
                    if (mCntrIndex >= mNoOfController)
                    {
                        btnUpdate.IsEnabled = false;
                    }

                    if (rdbIncCounter.IsChecked == true)
                    {
                        lblProgCounter.Text = mCntrIndex.ToString();
                    }
                    else
                    {
                        lblProgCounter.Text = (mNoOfController - mCntrIndex).ToString();
                    }
                }
            }
        }
        

        /// <summary>
        /// Also zeroes the bar and clears both labels so the next run starts blank.
        /// </summary>
        private void hideProgressInfo()
        {
            progbar.Visibility = Visibility.Collapsed;
            progbarRed.Visibility = Visibility.Collapsed;
            lblStatus.Visibility = Visibility.Collapsed;
            lblProgress.Visibility = Visibility.Collapsed;
            lblStatus.Text = "";
            progbar.Value = 0;
            lblProgress.Text = "";

        }

        private void clearRTBProgress()
        {
            rtbProgress.Visibility = Visibility.Collapsed;
            rtbProgress.Text = "";
        }

        /// <summary>
        /// Clears the parameter log shown by WriteParameterUpdated before a new run.
        /// </summary>
        private void showProgressInfo()
        {
            progbar.Value = 0;
            progbar.Visibility = Visibility.Visible;
            lblStatus.Visibility = Visibility.Visible;
            lblProgress.Visibility = Visibility.Visible;
            rtbProgress.Visibility = Visibility.Visible;
            rtbProgress.Text = "";
        }

        /// <summary>
        /// Shows the product information dialog for the selected file's first three names.
        /// </summary>
        private void btnInfo_Click_1(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Info");
            Productinformation productInformation = new Productinformation(mController, mXmlName0, mXmlName1, mXmlName2);
            productInformation.ShowDialog();
        }

        private void UCconnectedcontrol_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Marks the status view as having no device. Browse stays enabled except for the "User"
        /// role under password protection; getUser disables it for that role. The 500 ms pause
        /// blocks the calling thread.
        /// </summary>
        private void showNoData()
        {
            System.Threading.Thread.Sleep(500); // wait a little for the UI to update after a device detach.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.UpdateConnectedControllerStatus("DEVICE_NOT_CONNECTED")));
            string user = getUser();
            if (user != "User")
            {
                btnfilebrowse.IsEnabled = true;
            }
        }

        /// <summary>
        /// Closes the connected device and clears everything tied to it. Favourites are reloaded
        /// after the identity is cleared; with mName0 empty, loadFavouriteFiles adds no rows and
        /// collapses the panel.
        /// </summary>
        public void CloseDevice()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(1)));

            string[] commPorts = null;

            // A VCP count of -200 means the no-data view is shown after closing.
            int countVCPDevices = mController.GetVCPPorts(out commPorts);
            int result = mController.closeDevice(DeviceKey);
            string user = getUser();

            if (
                    (countVCPDevices == -200) ||
                    ((mIsDiabledClicked) && (user == "Automation"))   // this case would happen for automation user for which run button is visible and the ports are kept open.
               )
            {
                showNoData();
            }

            chkMainswitchON.Visibility = Visibility.Collapsed;
            stackCopyOption.Visibility = Visibility.Collapsed;

            string resultMessage=mController.GetErrorDescription(result);

            mStatusView.Reset();
            // Identity is cleared before favourites reload so the list is filtered for "no
            // device".
            ResetConnectedDeviceInfo();
            hideProgressInfo();
            loadFavouriteFiles();

            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbar.Visibility = Visibility.Collapsed));
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progbar.Value = 0));

        }

        /// <summary>
        /// Clears the device identity. The key is cleared through the locked property and through
        /// the field.
        /// </summary>
        private void ResetConnectedDeviceInfo()
        {
            DeviceKey = string.Empty;
            mName0 = string.Empty;
            mName1 = string.Empty;
            mName2 = string.Empty;
            mName3 = string.Empty;
            mName4 = string.Empty;
            mName5 = string.Empty;
            mCommName = string.Empty;
            mCommPort = string.Empty;
            mProtocolName = string.Empty;
            DeviceKey = string.Empty;
            mDeviceKey = string.Empty;
        }

        public void UpdateChartOpenState(bool IsChartOpen)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Restarts counting from zero with the current target. LostFocus keeps this button
        /// disabled when the box is empty, which int.Parse needs.
        /// </summary>
        private void btnReset_Click_1(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Reset");
            if (rdbMultiple.IsChecked == true)
            {
                mCntrIndex = 0;
                if (rdbDecCounter.IsChecked == false)
                {
                    mNoOfController = int.Parse(txtCounter.Text);
                    lblProgCounter.Text = mCntrIndex.ToString();
                }
                else
                {
                    mNoOfController = int.Parse(txtCounter.Text);
                    lblProgCounter.Text = (mNoOfController - mCntrIndex).ToString();
                }
            }
        }

        /// <summary>
        /// Runs on a background thread. Only -619 triggers the five-second wait and re-enables auto
        /// detection; any other value does nothing.
        /// </summary>
        private void handleRediscover(int result)
        {
            if (result == -619)
            {
                System.Threading.Thread.Sleep(5000);//Sleep untill host is closed to engine
                mController.SetAutoDetectionStatus(1);
            }
        }

        /// <summary>
        /// Reads the device's CDF over the controller's RPC link into ConfigPath and logs the
        /// result and path.
        /// </summary>
        private int ReadCDFOffline(ref string ConfigPath, ConnectedDeviceInfo connectedDeviceInfo)
        {
            int result = mController.ReadCDFFileinRPC(connectedDeviceInfo.DeviceKey, ref ConfigPath);
            mLogFile.LogData(Framework.Constants.LOGFILE_PATH,
                string.Format("[Offline] ReadCDFFileinRPC result: {0}, ConfigPath: {1}",result,ConfigPath));
            return result;
        }

        /// <summary>
        /// Auto-connect callback. "DISCOVERY_STARTED" locks the screen; "DISCOVERY_STOPPED" takes
        /// the connected device's identity, fetches its CDF first when Name1 is still the
        /// placeholder, then refreshes favourites, controls and Update and starts the heartbeat;
        /// "REMOVED" stops the engine.
        /// </summary>
        public async void UpdateAutoConnectPortDetectStatus(string Status, int Result)
        {
            if (Status == "DISCOVERY_STARTED")
            {               
                Console.WriteLine("Discovery Started.");
                // A new discovery means any earlier heartbeat is gone, so the flag is reset for
                // startHeartBeat.
                IsHeartBeatRunning = false;
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STARTED")));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("Processing")));
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => disableDownloadControls()));
            }

            if (Status == "DISCOVERY_STOPPED")
            {
                int result;
                // Auto detection is set to 2 while the result is processed. handleRediscover sets
                // it back to 1 only for -619, and StopEngine sets 1 as well.
                mController.SetAutoDetectionStatus(2);

                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STOPPED")));
                ConnectedDeviceInfo connectedDeviceInfo = mController.GetConnectedDeviceInfo();

                if (connectedDeviceInfo != null )
                { 
                    if (!string.IsNullOrEmpty(connectedDeviceInfo.DeviceKey))
                    {
                        mCommPort = connectedDeviceInfo.CommPort;
                        mName0 = connectedDeviceInfo.Name0;
                        mName1 = connectedDeviceInfo.Name1;
                        mName2 = connectedDeviceInfo.Name2;
                        mName3 = connectedDeviceInfo.Name3;
                        mName4 = connectedDeviceInfo.Name4;
                        mName5 = connectedDeviceInfo.Name5;
                        mCommName = connectedDeviceInfo.CommName;
                        mProtocolName = connectedDeviceInfo.ProtocolName;                        
                        DeviceKey = connectedDeviceInfo.DeviceKey;


                        autofirmwareupdate = AutoFirmwareUpdate.GetInstance(mController, mmHomePage, mController.GetConnectedDeviceInfo());

                        // For these two families the variant is not known until the CDF is read,
                        // shown by the placeholder Name1.
                        if ((connectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || connectedDeviceInfo.Name0.ToUpper() == "AK-CC25" ) && connectedDeviceInfo.Name1 == "Reading CDF File..")
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.updateConnectedInfoUIPanel(1)));
                            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mHomePage.showProgressText(mCommonInfo.objIResource.GetResourceString("ImportingCDF"))));
                            string ConfigPath = String.Empty;
                            // The save-as folder, or a fixed configuration folder when it is
                            // missing, receives the downloaded CDF.
                            mController.GetSaveASLocation(out ConfigPath);
                            if (!Directory.Exists(ConfigPath))
                            {
                                ConfigPath = "C:\\KoolProg\\Configurations";
                            }

                            ReadCDFOnline readCDFOnline = new ReadCDFOnline();
                            // Online download is tried first when the network is up; on failure,
                            // or without a network, the CDF is read from the device.
                            if (readCDFOnline.IsNetworkAvailable())
                            {
                                result = await readCDFOnline.DownloadCDFFile(ConfigPath, connectedDeviceInfo);
                                if (result == 1)
                                {
                                    // Online download saves under this fixed file name in the
                                    // chosen folder; the offline read sets the path itself.
                                    ConfigPath += "\\DEVICE.CDF";
                                    mLogFile.LogData(Framework.Constants.LOGFILE_PATH,
                                       string.Format("[Online] Success: {0}, ConfigPath: {1}",
                                       result, ConfigPath));
                                }
                                else
                                {
                                    mLogFile.LogData(Framework.Constants.LOGFILE_PATH, "[Online] Failed, switching to offline mode...");
                                    result = ReadCDFOffline(ref ConfigPath, connectedDeviceInfo);
                                }
                            }
                            else
                            {
                                result = ReadCDFOffline(ref ConfigPath, connectedDeviceInfo);
                            }
                            
                            if (result == 1)
                            {
                                // Once opened, the CDF is closed under its path, and Name1 is
                                // resolved from the product configuration using Name0, Name2 and
                                // Name3.
                                result = mController.OpenCDFFile(connectedDeviceInfo.DeviceKey, ConfigPath);

                                if (result == 1)
                                {
                                    mController.closeDevice(ConfigPath);
                                    string variantName = string.Empty;
                                    // On success the real variant replaces the placeholder in the
                                    // local copy, mName1 and the controller. The controller's
                                    // connected-device record is rebuilt from a "/"-joined string
                                    // of twelve fields in fixed order, in which the comm name,
                                    // protocol and port appear twice.
                                    result = mProductConfig.GetName1ByName023(connectedDeviceInfo.Name0, connectedDeviceInfo.Name2, connectedDeviceInfo.Name3, out variantName);
                                    if (result == 1)
                                    {
                                        connectedDeviceInfo.Name1 = variantName;
                                        mName1 = connectedDeviceInfo.Name1;
                                        result = mController.SetName1(connectedDeviceInfo.DeviceKey, connectedDeviceInfo.Name1);

                                        //updating the connected device info in the controller object
                                        string productInfo = connectedDeviceInfo.Name0 + "/" + connectedDeviceInfo.Name1 + "/" + connectedDeviceInfo.CommName + "/" + connectedDeviceInfo.ProtocolName + "/" + connectedDeviceInfo.CommPort + "/" + connectedDeviceInfo.Name2 + "/" + connectedDeviceInfo.Name3 + "/" + connectedDeviceInfo.Name4 + "/" + connectedDeviceInfo.Name5 + "/" + connectedDeviceInfo.CommName + "/" + connectedDeviceInfo.ProtocolName + "/" + connectedDeviceInfo.CommPort;
                                        mController.SetConnectedDeviceInfo_DeviceConnected(productInfo);

                                        Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                                        Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mStatusView.updateConnectedInfoDetails()));
                                        Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => mHomePage.hideProgressText()));
                                    }
                                }
                                else
                                {
                                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error)));
                                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.hideProgressText()));
                                }
                            }
                            else //Disconnect the app as cdf update or read is not succeded
                            {
                                // CDF could not be read online or offline: the -806 message is
                                // shown.
                                result = -806;
                                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() => Dorrevia.Utility.MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error)));
                                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.hideProgressText()));
                            }

                        }
                        // UI refresh is queued for after the CDF step; the compatibility check
                        // below runs on the current thread.
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => loadFavouriteFiles()));
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => enableDownloadControls()));
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => CheckMainSwitchONStatus()));
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("CopyToControllerDeviceConnected")));
                       
                        //Download
                        if (dockPanelProductInfo.Visibility == Visibility.Visible)
                        {
                            // A shown file that differs in Name1 or Name2 disables Update.
                            if (mName1 != mXmlName1 || mName2 != mXmlName2)
                            {
                                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                {
                                    btnUpdate.IsEnabled = false;
                                }));
                            }
                        }

                        result = isProjectCompatibleWithDevice();
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));

                        // Update is re-enabled only with a compatible file loaded; in multiple
                        // mode it stays off once the done count equals the target.
                        if (result == 1 && !string.IsNullOrEmpty(mXmlName0))
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                            {
                                if (rdbSingle.IsChecked == false && mCntrIndex == mNoOfController)
                                {
                                    btnUpdate.IsEnabled = false;
                                }
                                else
                                {
                                    btnUpdate.IsEnabled = true;
                                }
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                            {
                                btnUpdate.IsEnabled = false;
                            }));
                        }
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("CopyToControllerDeviceNotConnected")));
                    }
                }
                // Result is passed on; handleRediscover only acts on -619.
                Thread tempThread = new Thread(() => handleRediscover(Result));
                tempThread.IsBackground = true;
                tempThread.Start();

                // No heartbeat for an empty family or for the family that never uses one.
                if (mName0 != "" && mName0 != "EKE1X")
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => startHeartBeat()));
                }
            }

            if (Status == "REMOVED")
            {
                Console.WriteLine("Removed");
                // Device removed: StopEngine is queued to close it and re-enable auto detection.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => StopEngine()));
            }
        }

        private void btnSetAsFavourite_Click(object sender, RoutedEventArgs e)
        {
            /// If the selected file/project is already added, a message is shown saying that it is already added
            if (mProjectList.Any(p => p.ProjectPath == mProjectPath))
            {
                // A path already in the favourites list is not added twice.
                string alreadyAdded = mCommonInfo.objIResource.GetResourceString("AlreadyAddedIntoFavouriteFiles");
                Dorrevia.Utility.MessageBoxDisplay.Show(alreadyAdded, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                // The list is saved and then read back, and only entries for the device's Name1
                // are bound to the grid.
                int resultSet = mController.SetFavouriteFileList(mProjectName, mProjectPath, mName1, out mProjectList);
                dockFavoriteFile.Visibility = Visibility.Visible;
                resultSet = mController.GetFavouriteFileList(out mProjectList);
                if (mProjectList.Count > 0 && !string.IsNullOrEmpty(mName1))
                {
                    foreach (FavouriteFileInfo file in mProjectList)
                    {
                        if (file.Name1 == mName1)
                        {
                            mSetFavouritelist.Add(file);
                        }
                    }
                }

                if (resultSet == 1)
                {
                    dgFavoriteFiles.ItemsSource = mSetFavouritelist;
                    dgFavoriteFiles.UpdateLayout();
                }

                // A fresh list for the next call, so the grid keeps the instance it was bound to.
                mSetFavouritelist = new ObservableCollection<FavouriteFileInfo>();
            }
        }

        /// <summary>
        /// Returns the user only when password protection is on, otherwise an empty string. For
        /// "User" it also disables Browse and hides the favourite button.
        /// </summary>
        private string getUser()
        {
            string user = string.Empty;
            Dictionary<string, string> settingValues = new Dictionary<string, string>();
            mController.GetSettingsValues(out settingValues, false, string.Empty);
            if (settingValues.Count > 0)
            {

                String enablepasswordprotection;
                settingValues.TryGetValue("ENABLEPASSWORDPROTECTION", out enablepasswordprotection);

                if (enablepasswordprotection.ToUpper() == "TRUE")
                {
                    user = mController.GetUser();
                    if (user == "User")
                    {
                        btnfilebrowse.IsEnabled = false;
                        btnSetAsFavourite.Visibility = Visibility.Collapsed;
                    }
                }
            }

            return user;
        }

        /// <summary>
        /// Reloads favourites for the connected device: only entries whose Name1 equals mName1 are
        /// kept, and none at all when no device is connected. With matches the grid is shown and
        /// bound; without them it is collapsed.
        /// </summary>
        private void loadFavouriteFiles()
        {
            int result = mController.GetFavouriteFileList(out mProjectList);
            if (mProjectList.Count > 0 && !string.IsNullOrEmpty(mName0))
            {
                foreach (FavouriteFileInfo file in mProjectList)
                {
                    if (file.Name1 == mName1)
                    {
                        mGetFavouritelist.Add(file);
                    }
                }
            }

            // The collection is replaced after binding so the next load starts with an empty list.
            if (result == 1)
            {
                if (mGetFavouritelist.Count > 0)
                {
                    Dictionary<string, string> settingValues = new Dictionary<string, string>();
                    dockFavoriteFile.Visibility = Visibility.Visible;
                    dgFavoriteFiles.ItemsSource = mGetFavouritelist;
                    dgFavoriteFiles.UpdateLayout();
                    mController.GetSettingsValues(out settingValues, false, string.Empty);
                    if (settingValues.Count > 0)
                    {

                        String enablepasswordprotection;
                        settingValues.TryGetValue("ENABLEPASSWORDPROTECTION", out enablepasswordprotection);

                        if (enablepasswordprotection.ToUpper() == "TRUE")
                        {
                            string user = mController.GetUser();
                            if (user == "User")
                            {
                                btnfilebrowse.IsEnabled = false;
                                btnSetAsFavourite.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                }
                else
                {
                    dockFavoriteFile.Visibility = Visibility.Collapsed;
                }

                mGetFavouritelist = new ObservableCollection<FavouriteFileInfo>();
            }
        }

        /// <summary>
        /// Loads the favourite the user selected. The previous file is closed first. BIN paths
        /// switch to single mode and use the firmware parser; anything else opens as a
        /// configuration, is checked against the device and shown.
        /// </summary>
        private void dgFavoriteFiles_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            /// The code is in SelectedCellsChanged so that the user can select different rows and the data is reflected properly
            btnSetAsFavourite.Visibility = Visibility.Collapsed;
            if (SelectedFavFile != null)
            {
                closeProject();
                txtFilePath.Text = SelectedFavFile.ProjectPath.ToString();
                mFilePath = txtFilePath.Text;

                if (mFilePath.ToUpper().Contains(".BIN"))
                {
                    hideCopyControllerLabels();
                    rdbSingle.IsChecked = true;
                    parseBinaryAndShowInfo(mFilePath);
                }
                else
                {
                    String defaultController = string.Empty;
                    String defaultDescription = string.Empty;
                    String defaultSoftware = string.Empty;
                    String defaultHardware = string.Empty;
                    String defaultCodeNumber = string.Empty;
                    String defaultVariant = string.Empty;
                    String defaultSoftwareVersion = string.Empty;
                    String defaultHardwareVersion = string.Empty;
                    // Replaced before the open so no parameters from the previous file remain.
                    mParameterCollection = new Dictionary<string, IParameter>();
                    string setAsFavouriteStatus = string.Empty;

                    mProjectPath = txtFilePath.Text;
                    mProjectName = Path.GetFileNameWithoutExtension(txtFilePath.Text);
                    mControllerType = mName1;
                    col1Row3.Visibility = Visibility.Visible;

                    // Main-switch options are refreshed before the configuration is opened.
                    CheckMainSwitchONStatus();
                    int result = mController.OpenConfiguration(txtFilePath.Text, ref defaultController, ref defaultDescription, ref defaultSoftware, ref defaultCodeNumber, ref defaultHardware, ref defaultVariant, ref mParameterCollection, out setAsFavouriteStatus);

                    if (result == 1)
                    {
                        SetXMLNames(txtFilePath.Text, defaultController, defaultDescription, defaultSoftware, defaultCodeNumber, defaultHardware, defaultVariant);
                        mProjectInfo.DeviceKey = txtFilePath.Text;
                        btnUpdate.IsEnabled = true;
                        btnSetAsFavourite.Visibility = Visibility.Visible;

                        mController.GetProductSpecificInfo(txtFilePath.Text, out mProductSpecificInfo);
                        showProductInfo();

                        // Incompatible device: the file stays shown but Update and the favourite
                        // button are turned off.
                        result = isProjectCompatibleWithDevice();
                        if (result != 1)
                        {
                            btnUpdate.IsEnabled = false;
                            btnSetAsFavourite.Visibility = Visibility.Collapsed;
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(result)));
                        }

                        updateProductInfo(defaultController, defaultDescription, defaultSoftware, mProductSpecificInfo);

                        mController.closeDevice(txtFilePath.Text);
                        mFilePath = txtFilePath.Text;
                        txtFilePath.Text = mFilePath;
                    }
                    else
                    {
                        string errorMessage = mController.GetErrorDescription(result);
                        MessageBoxDisplay.Show(errorMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        btnUpdate.IsEnabled = false;
                        btnSetAsFavourite.Visibility = Visibility.Collapsed;
                        txtFilePath.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected favourite by name, path and Name1, then reloads the list.
        /// </summary>
        private void btnDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            if (dgFavoriteFiles.SelectedItem != null)
            {
                SelectedFavFile = (FavouriteFileInfo)dgFavoriteFiles.SelectedItem;
                mController.RemoveFavouriteFile(SelectedFavFile.ProjectName, SelectedFavFile.ProjectPath, SelectedFavFile.Name1);
            }
            loadFavouriteFiles();
        }

        /// <summary>
        /// Asks the controller whether the selected file fits the connected device.
        /// GetConnectedDeviceInfo is expected to return an object, since its DeviceKey is read
        /// here.
        /// </summary>
        private int isProjectCompatibleWithDevice()
        {
            ConnectedDeviceInfo connectedDeviceInfo = null;
            connectedDeviceInfo = mController.GetConnectedDeviceInfo();

            return mController.IsProjectCompatibleWithDevice(mProjectInfo, connectedDeviceInfo, connectedDeviceInfo.DeviceKey);
        }

        /// <summary>
        /// Starts the keep-alive heartbeat for the connected device when allowed: not already
        /// running, a key present, not the family excluded here, and for one family only when its
        /// protocol setting is "Modbus". Any protocol "MYK" is excluded. Pending update
        /// notifications are raised afterwards whether or not a heartbeat started.
        /// </summary>
        private void startHeartBeat()
        {
            //Added to handle the AK-CC55 modbus and MYK few parameter issue.
            mProtocol = string.Empty;
            if (mName0 == "AK-CC55")
            { 
                Dictionary<string, string> settingValues = new Dictionary<string, string>();
                // The protocol for that family is read from the settings using a different family
                // name as the key.
                mController.GetSettingsValues(out settingValues, true, "AK-CC25");
                settingValues.TryGetValue("PROTOCOL", out mProtocol);
            }
            // For example the gated family with protocol "Modbus" starts a heartbeat, and with any
            // other protocol it does not; other families start one when mProtocol is empty.
            if (!IsHeartBeatRunning && !String.IsNullOrEmpty(mDeviceKey) && mName0.ToUpper() != "EKE1X" && ((mName0.ToUpper() != "AK-CC55") || (mProtocol == "Modbus")) && (mProtocol != "MYK"))
            {
                // The flag is set before starting so a second call during start-up does nothing.
                IsHeartBeatRunning = true;
                int result = isProjectCompatibleWithDevice();

                // When the file does not fit and the controller supports the device, the device's
                // parameter list is loaded once if still empty.
                if ((result != 1) && (mController.CheckSupportedController(mName0, mName1, mName2, mName3, mName4)) && !(mDeviceParameterCollection.Count > 0))
                {
                    mController.GetParameterList(mDeviceKey, ref mDeviceParameterCollection);
                }

                result = mController.StartHeartBeat(mDeviceKey, this);
                if (result != 1 && mDeviceKey == null)
                {
                    handleCloseView(-217, "Disconnect");
                    mStatusView.updateConnectedInfoUIPanel(result);
                }
            }
            NotificationWindowTrigger();
        }



        private void stopHeartBeat()
        {
            // Uses the same gate as startHeartBeat with the mProtocol value from its last run.
            if (IsHeartBeatRunning && !String.IsNullOrEmpty(mDeviceKey) && mName0.ToUpper() != "EKE1X" && ((mName0.ToUpper() != "AK-CC55") || (mProtocol == "Modbus")) && (mProtocol != "MYK"))
            {
                mController.StopHeartBeat(mDeviceKey);
                IsHeartBeatRunning = false;
            }
        }

        /// <summary>
        /// Clears the file path box, the file identity and the project info, so no comparison
        /// matches an earlier file.
        /// </summary>
        private void setXMLAndProjectInfoValuesToEmpty()
        {

            txtFilePath.Text = string.Empty;
            mXmlName0 = string.Empty;
            mXmlName1 = string.Empty;
            mXmlName2 = string.Empty;
            mXmlName3 = string.Empty;
            mXmlName4 = string.Empty;
            mXmlName5 = string.Empty;
            mProjectInfo = new ConnectedDeviceInfo();
        }

        /// <summary>
        /// Records the file's identity in the mXmlName fields and in mProjectInfo, and its path and
        /// name for favourites. mProjectInfo.DeviceKey is not changed here; callers set it.
        /// </summary>
        private void SetXMLNames(string projectName, String name0, String name1, String name2, String name3, String name4, String name5)
        {
            mXmlName0 = name0;
            mXmlName1 = name1;
            mXmlName2 = name2;
            mXmlName3 = name3;
            mXmlName4 = name4;
            mXmlName5 = name5;
            mProjectPath = projectName;
            mProjectName = Path.GetFileNameWithoutExtension(projectName);

            mProjectInfo.Name0 = name0;
            mProjectInfo.Name1 = name1;
            mProjectInfo.Name2 = name2;
            mProjectInfo.Name3 = name3;
            mProjectInfo.Name4 = name4;
            mProjectInfo.Name5 = name5;
        }

        public void ReadParameterUpdated(int Status, string ParameterKey, string Message, DateTime Now)
        {
            throw new NotSupportedException();
        }

        public void UpdatePortStatus(string Status)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checking the box stores "visible, write ON" for this family through the controller.
        /// </summary>
        private void chkMainswitchON_Checked(object sender, RoutedEventArgs e)
        {
            mIsVisibleMainswitchON = true;		
	        mIsMainswitchToWrite = true;            //Main switch output ON
            mController.WriteMainSwitchONStatus(mName0, mName1, mIsVisibleMainswitchON, mIsMainswitchToWrite);
        }

        /// <summary>
        /// Unchecking keeps the checkbox visible and stores "write OFF".
        /// </summary>
        private void chkMainswitchON_Unchecked(object sender, RoutedEventArgs e)
        {
            mIsVisibleMainswitchON = true;
            mIsMainswitchToWrite = false;          //Main switch output OFF 
            mController.WriteMainSwitchONStatus(mName0, mName1, mIsVisibleMainswitchON, mIsMainswitchToWrite);
        }

		/// <summary>
		/// Clone mode lets the copy loop accept parameters marked for cloning.
		/// </summary>
		private void rdbClone_Click(object sender, RoutedEventArgs e)
        {
            mIsCloneChecked = true;
        }

        private void rdbCopy_Click(object sender, RoutedEventArgs e)
        {
            mIsCloneChecked = false;
        }

        /// <summary>
        /// The value passed in is not used; the read values are always marked as updated.
        /// </summary>
        public void UpdateTheEndOfReadingStatus(bool value)
        {
            mController.setUpdatedReadValueStatus(mDeviceKey, true);
        }

        /// <summary>
        /// Marking Space handled keeps it out of the counter box; other characters are filtered by
        /// txtCounter_PreviewTextInput_1.
        /// </summary>
        private void txtCounter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                txtCounter.Focus();
                e.Handled = true;
            }
        }
    }
}
