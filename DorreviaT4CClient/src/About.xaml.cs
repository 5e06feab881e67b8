using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Dorrevia.Framework;
using System.Globalization;
using System.Threading;
using Dorrevia.T4CClient.Utility;
using System.Windows.Forms;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class About : Window
    {
        /// <summary>
        /// Result code returned by the controller on success.
        /// </summary>
        private const int SuccessResult = 1;

        /// <summary>
        /// Result code returned when no updates are available.
        /// </summary>
        private const int NoUpdatesResult = 0;

        /// <summary>
        /// Result code returned when the network is unavailable.
        /// </summary>
        private const int NoNetworkResult = 3;

        /// <summary>
        /// Stores the copyright text.
        /// </summary>
        public string CopyrightText { get; }

        /// <summary>
        /// single tone instance
        /// </summary>
        private static About _instance;
        /// <summary>
        /// stores the installation date
        /// </summary>
        public string InstDate { get; set; }
        /// <summary>
        /// Lock object guarding the single instance.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Stores CultureInfo value
        /// </summary>
        private System.Globalization.CultureInfo mCultureKey = null;
        private  CheckForUpdates objUpdate = null;
        private bool autoUpdateTrigerred = false;
        private IController mController = null;

        /// <summary>
        /// Prevents a default instance of the <see cref="About"/> class from being created.
        /// preventing external caller from creating instance.
        /// </summary>
        /// <param name="controller">The controller.</param>
        private About(IController controller)
        {
            InitializeComponent();
            mController = controller;
            DataContext = this;
            int year = DateTime.Now.Year;
            // The year range ends at the current year, read once when the dialog is created.
            CopyrightText = string.Format("© 2015-{0} Dorrevia A/S. All rights reserved", year);
            objUpdate = CheckForUpdates.GetInstance(mController);
        }

        /// <summary>
        /// The dialog is reused while it is loaded. Once closed, IsLoaded is false and a new one is
        /// built, since a closed WPF window cannot be shown again. The controller argument is used
        /// only when a new instance is created.
        /// </summary>
        public static About GetInstance(IController controller)
        {
            lock (_lock)
            {
                if (_instance == null || !_instance.IsLoaded)
                {
                    _instance = new About(controller);
                }
                return _instance;
            }
        }

        private void btnSWUpdate_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Windows the loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Activated(object sender, RoutedEventArgs e)
        {
            // The version is appended after the separate "Version: " label.
            txtVersion.Text += System.Reflection.AssemblyName.GetAssemblyName(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KoolProg.exe")).Version.ToString();
            // The button is disabled while the AutoUpdate application is reported as running.
            if (objUpdate.IsAutoUpdateApplicationRunning("AutoUpdate") )
            {
                btnAutoUpdate.IsEnabled = false;
            }
            string cultureKey = string.Empty;

            if (null != mController)
            {
                // The culture changes only if both lookups return SuccessResult. With no
                // controller or a failed lookup, the thread keeps its culture.
                var result = mController.GetDefaultLanguage(out cultureKey);

                if (result == SuccessResult)
                {
                    result = mController.GetLanguageCulture(cultureKey, out mCultureKey);

                    if (result == SuccessResult)
                    {
                        // This sets the culture for everything running later on this thread, not
                        // only this dialog.
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
            }
            Activate();
        }

        /// <summary>
        /// Windows the mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, so other buttons must not call it.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
       
        private async void btnAutoUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled before the await so repeated clicks cannot start overlapping
            // checks.
            btnAutoUpdate.IsEnabled = false;
            Hide();
            try
            {
                // The check runs off the UI thread, and the code after the await resumes on the UI
                // thread.
                int result = await Task.Run(() => objUpdate.CheckUpdates());
                // Only results 0 and 3 show a message. Any other result shows nothing.
                if (result == NoUpdatesResult)
                {
                    string msg = "Latest version is installed";
                    MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (result == NoNetworkResult)
                {
                    string msg = "Please check network connection";
                    MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }              
            }
            catch (Exception ex)
            {
                // Handle any exceptions 
                string msg = "An error occurred: " + ex.Message;
                MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnAutoUpdate.IsEnabled = true;
            }

        }
       
    }
}
