using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Views;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The main window. Its menu raises the events the open view subscribes to, and the views
    /// place themselves in dckpanlMain. Init shows the home screen, whose set-parameters and
    /// service tiles open the parameter view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class HomePage : Window, IHomePage
    {
        private static readonly object _lock = new object();
        private static HomePage _instance;

        private readonly IController mController = null;
        private readonly Notification mNotification = null;
        private IPortDetectStatus mPortDetectStatus = null;

        public event EventHandler Home;
        public event EventHandler Open;
        public event EventHandler Save;
        public event EventHandler SaveAs;
        public event EventHandler Print;
        public event EventHandler Download;
        public event EventHandler Upload;
        public event EventHandler Enable;
        public event EventHandler Disable;
        public event EventHandler ToggleReadEngine;

        public string EKE100_Latest_FirmwareVersion = string.Empty;
        public string EKE110_Latest_FirmwareVersion = string.Empty;
        public string KoolKey_Latest_FirmwareVersion = string.Empty;
        /// <summary>
        /// While set, the views hand firmware progress on to mProgressBar.
        /// </summary>
        public bool isAutoFirmwareUpdateProgress = false;
        /// <summary>
        /// Set while reading is paused with toggleReadEngine.
        /// </summary>
        public bool mIsAutomationParse = false;
        /// <summary>
        /// Exists only while the progress text is shown during an automatic firmware update.
        /// </summary>
        public HomeProgressBar mProgressBar = null;

        /// <summary>
        /// Buttons and separators shown for each screen; the others are collapsed.
        /// </summary>
        private static readonly Dictionary<string, string> mMenuVisibility = new Dictionary<string, string>
        {
            { "Home", "SepMenu btnSettings sepUser btnUser" },
            { "Offline", "btnHome sepHome btnOpen btnSave btnSaveAs sepsaveas btnPrinter sepPrinter btnDownload btnUpload Seprightlast SepMenu btnSettings sepUser btnUser" },
            { "Online", "btnHome sepHome btnOpen btnSave btnSaveAs sepsaveas btnPrinter sepPrinter btnDownload btnUpload toggleReadEngine Seprightlast SepMenu btnSettings sepUser btnUser" },
            { "ServiceTest", "btnHome sepHome btnPrinter sepPrinter toggleReadEngine Seprightlast SepMenu btnSettings sepUser btnUser" },
            { "CopyToController", "btnHome sepHome" },
        };

        /// <summary>
        /// Buttons enabled after each event; the others are disabled. An event not listed
        /// (Processing, CopyToControllerDownloadStarted ...) disables them all.
        /// </summary>
        private static readonly Dictionary<string, string> mMenuState = new Dictionary<string, string>
        {
            { "Home", "btnSettings btnUser" },
            { "OfflineDeviceNotConnected", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnSettings btnUser" },
            { "OfflineDeviceConnectedButNotCompatible", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnSettings btnUser" },
            { "OfflineDeviceConnected", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnDownload btnUpload btnSettings btnUser" },
            { "OnlineDeviceNotConnected", "btnHome btnOpen btnSettings btnUser" },
            { "OnlineDeviceConnected", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnUpload toggleReadEngine btnSettings btnUser" },
            { "OnlineProjectOpenDeviceNotConnected", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnSettings btnUser" },
            { "OnlineProjectOpenDeviceConnectedButNotCompatible", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnUpload toggleReadEngine btnSettings btnUser" },
            { "OnlineProjectOpenDeviceConnected", "btnHome btnOpen btnSave btnSaveAs btnPrinter btnDownload btnUpload toggleReadEngine btnSettings btnUser" },
            { "STDeviceNotConnected", "btnHome btnSettings btnUser" },
            { "STDeviceConnected", "btnHome btnPrinter toggleReadEngine btnSettings btnUser" },
            { "NotSupported", "btnHome btnSettings btnUser" },
            { "UnknowController", "btnHome btnSettings btnUser" },
            { "CopyToControllerDeviceNotConnected", "btnHome" },
            { "CopyToControllerDeviceConnected", "btnHome" },
            { "CopyToControllerDownloadCompleted", "btnHome" },
        };

        private static readonly string[] mMenuButtons = { "btnHome", "btnOpen", "btnSave", "btnSaveAs", "btnPrinter", "btnDownload", "btnUpload", "toggleReadEngine", "btnSettings", "btnUser" };

        private HomePage(IController controller)
        {
            InitializeComponent();
            mController = controller;
            // Created here, on the window's thread, before the update check looks for it.
            mNotification = Notification.GetInstance(this, mController);
        }

        /// <summary>
        /// Only the first caller's controller is used.
        /// </summary>
        public static HomePage GetInstance(IController controller)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new HomePage(controller);
                }
                return _instance;
            }
        }

        #region IHomePage

        /// <summary>
        /// Shows the home screen: the tiles in the main panel, the home menu and the user.
        /// </summary>
        public int Init()
        {
            dckpanlMain.Children.Clear();
            UcHomePage homeTiles = new UcHomePage();
            homeTiles.SetParameters += (sender, e) => showParameterView(FunctionMode.ONLINE);
            homeTiles.ServiceandTest += (sender, e) => showParameterView(FunctionMode.SERVICETEST);
            homeTiles.CopytoController += (sender, e) => showCopyToController();
            homeTiles.FirmwareSelected += (sender, e) => showCopyToController();
            dckpanlMain.Children.Add(homeTiles);
            dockpaneltop.Visibility = Visibility.Visible;
            UpdateMenuVisibilityFor("Home");
            UpdateMenuStateFor("Home");
            DisplayUser(mController.GetUser());
            return 1;
        }

        /// <summary>
        /// The parameter view of a connected controller (set parameters, or service test); it
        /// places itself in dckpanlMain.
        /// </summary>
        private void showParameterView(FunctionMode mode)
        {
            new ucParametersDisplay().Init(this, mController, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                new Dictionary<string, IParameter>(), string.Empty, mode);
        }

        /// <summary>
        /// Copy to controller and firmware update share one screen: the file picked there decides
        /// (.xml/.cbk is copied to the controller, .bin/.zip updates its firmware). It places
        /// itself in dckpanlMain.
        /// </summary>
        private void showCopyToController()
        {
            dckpanlMain.Children.Clear();
            dockpaneltop.Visibility = Visibility.Collapsed;
            HandleFirmwareUpdateVisibilityFor("CopyToController");
            new UcCopytoController(mController, this).Init(this, mController);
        }

        public int UnInit()
        {
            dckpanlMain.Children.Clear();
            return 1;
        }

        public void DisplayUser(string User)
        {
            btnUser.Content = User;
        }

        public void UpdateMenuVisibilityFor(string ScreenName)
        {
            string shown;
            if (!mMenuVisibility.TryGetValue(ScreenName, out shown))
                return;
            // The online screen shows them all.
            foreach (string name in mMenuVisibility["Online"].Split(' '))
            {
                ((UIElement)FindName(name)).Visibility = Visibility.Collapsed;
            }
            foreach (string name in shown.Split(' '))
            {
                ((UIElement)FindName(name)).Visibility = Visibility.Visible;
            }
        }

        public void UpdateMenuStateFor(string EventName)
        {
            DisableAllMenuState();
            string enabled;
            if (mMenuState.TryGetValue(EventName, out enabled))
            {
                foreach (string name in enabled.Split(' '))
                {
                    ((UIElement)FindName(name)).IsEnabled = true;
                }
            }
        }

        public void DisableAllMenuState()
        {
            foreach (string name in mMenuButtons)
            {
                ((UIElement)FindName(name)).IsEnabled = false;
            }
        }

        public void SetPortDetectStatus(IPortDetectStatus IPortDetectStatus)
        {
            mPortDetectStatus = IPortDetectStatus;
        }

        public void showProgressText(string ProgressTxt)
        {
            txtProgress.Text = ProgressTxt;
            pbProgress.Value = 0;
            pbProgress.Visibility = isAutoFirmwareUpdateProgress ? Visibility.Visible : Visibility.Collapsed;
            mProgressBar = isAutoFirmwareUpdateProgress ? new HomeProgressBar(pbProgress) : null;
            bdrProgress.Visibility = Visibility.Visible;
        }

        public void hideProgressText()
        {
            bdrProgress.Visibility = Visibility.Collapsed;
            mProgressBar = null;
        }

        public void showCursorProgress()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void stopCursorProgress()
        {
            Mouse.OverrideCursor = null;
        }

        #endregion IHomePage

        #region Notification

        public void SetEKE100NotificationDescription()
        {
            mNotification.SetButtonContentandDescription("EKE100FirmwareUpdate", "Update EKE-100", "Version " + EKE100_Latest_FirmwareVersion + " is ready to install. Click the button below to begin the update.");
        }

        public void SetEKE110NotificationDescription()
        {
            mNotification.SetButtonContentandDescription("EKE110FirmwareUpdate", "Update EKE-110", "Version " + EKE110_Latest_FirmwareVersion + " is ready to install. Click the button below to begin the update.");
        }

        public void OpenNotificationWindow()
        {
            mNotification.UpdateNoUpdateMessageVisibility();
            mNotification.RefreshContent();
            mNotification.Show();
            mNotification.Activate();
        }

        public void NotificationButton_Click(object sender, RoutedEventArgs e)
        {
            OpenNotificationWindow();
        }

        /// <summary>
        /// Called by the update check, off the window's thread, when a program update is found:
        /// the first call opens the notification window, later ones refresh it.
        /// </summary>
        public void NotificationActivate()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (!mNotification.isNotificationActivated)
                {
                    OpenNotificationWindow();
                    mNotification.isNotificationActivated = true;
                }
                else
                {
                    mNotification.RefreshContent();
                }
            }));
        }

        /// <summary>
        /// The badge on the notification button shows while any update is available.
        /// </summary>
        public void UpdateNotificationBadge()
        {
            if (mNotification == null)
                return;
            bool isUpdateAvailable = mNotification.IsKoolProgUpdateAvailable || mNotification.IsEKE100UpdateAvailable
                || mNotification.IsEKE110UpdateAvailable || mNotification.IsKoolKeyUpdateAvailable;
            txtNotificationBadge.Visibility = isUpdateAvailable ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Firmware updates are offered from the notification button on the home screen.
        /// </summary>
        public void HandleFirmwareUpdateVisibilityFor(string ScreenName)
        {
            NotificationButton.Visibility = ScreenName == "Home" ? Visibility.Visible : Visibility.Collapsed;
            UpdateNotificationBadge();
        }

        #endregion Notification

        #region Menu

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The notification window is only hidden, never closed, so the program ends with
            // this window.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            Home?.Invoke(sender, e);
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            Open?.Invoke(sender, e);
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save?.Invoke(sender, e);
        }

        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SaveAs?.Invoke(sender, e);
        }

        private void btnPrinter_Click(object sender, RoutedEventArgs e)
        {
            Print?.Invoke(sender, e);
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            Download?.Invoke(sender, e);
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            Upload?.Invoke(sender, e);
        }

        private void toggleReadEngine_Click(object sender, RoutedEventArgs e)
        {
            mIsAutomationParse = toggleReadEngine.IsChecked == true;
            ToggleReadEngine?.Invoke(sender, e);
        }

        /// <summary>
        /// The open view stops its connection while the settings are changed and starts it again
        /// afterwards.
        /// </summary>
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            Disable?.Invoke(sender, e);
            Settings settings = new Settings(mController, string.Empty) { Owner = this };
            settings.ShowDialog();
            Enable?.Invoke(sender, e);
        }

        /// <summary>
        /// A new settings file: the window lists the products and opens the new file in the
        /// parameter view.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            new NewProject(mController, this) { Owner = this }.ShowDialog();
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            About about = About.GetInstance(mController);
            about.Owner = this;
            about.Show();
            about.Activate();
        }

        /// <summary>
        /// Signs in as Admin; a cancelled sign-in leaves the standard user.
        /// </summary>
        private void btnUser_Click(object sender, RoutedEventArgs e)
        {
            ChangeUser changeUser = new ChangeUser() { Owner = this };
            changeUser.SetController(mController);
            changeUser.ShowDialog();
            if (changeUser.DialogResult == false)
                mController.SetUser("User");
            DisplayUser(mController.GetUser());
        }

        #endregion Menu
    }

    /// <summary>
    /// The progress bar under the progress text of the main window.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HomeProgressBar
    {
        private readonly ProgressBar mProgressBar;

        public HomeProgressBar(ProgressBar progressBar)
        {
            mProgressBar = progressBar;
        }

        public void SetProgress(int Progress)
        {
            mProgressBar.Value = Progress;
        }
    }
}
