using Dorrevia.Framework;
using Dorrevia.T4CClient.Properties;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Windows;
using System.Windows.Threading;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Summary description for splash.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class Splash : Window
    {
        public string CopyrightText { get; set; }
        public int Result = 0;
        public IController mController = null;
        public Timer mTimer = null;

        public Splash()
        {
            InitializeComponent();
            this.DataContext = this;

            int year = DateTime.Now.Year;
            // The end year comes from the local clock when the window is constructed.
            CopyrightText = string.Format("© 2015-{0} Dorrevia A/S. All rights reserved", year);
        }

        public Splash(IController objIController) : this()
        {
            mController = objIController;
        }

        private void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Close must run on the thread that owns the window, so the callback invokes it
            // through the Dispatcher.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Close()));
        }

        private void closewindow()
        {
            // AutoReset is left at its default, so the timer keeps firing until Window_Closed_1
            // stops it.
            mTimer = new System.Timers.Timer(500);
            mTimer.Elapsed += new System.Timers.ElapsedEventHandler(t_Elapsed);
            mTimer.Enabled = true;
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Appends the version to any text the markup already gave txtVersion.
            txtVersion.Text += System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            Properties.Settings.Default.FirstTime = false;
            // Save persists the cleared flag to user settings so it outlasts this session.
            Properties.Settings.Default.Save();
            Result = 1;
            closewindow();
        }

        private void Window_Closed_1(object sender, EventArgs e)
        {
            if (mTimer != null)
            {
                mTimer.Stop();
            }
        }
    }
}
