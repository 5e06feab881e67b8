/*
 * Runs an updater window that either installs a setup executable already present at setup_Path, or
 * downloads a zip, extracts it there and asks the user before installing. When the window loads,
 * checkSetupAvailable starts on a pool thread. From there downloadKoolProgSetup, the WebClient
 * callbacks, retryDownload, ExtractAndInstall and checkKoolProgApplicationStatus run off the UI
 * thread and reach controls only through the dispatcher. Installing first kills running processes
 * of the target application, then runs the setup silently and waits for it. It then either
 * relaunches the application or reports failure, and ends the process in both cases.
 */
using System;
using System.IO.Compression;
using System.Windows;
using System.Threading.Tasks;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Timers;
using System.Windows.Media.Animation;
using System.Windows.Input;


namespace AutoUpdate
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Path of the downloaded zip on the desktop; set in downloadKoolProgSetup before the
        /// download starts and read by Client_DownloadFileCompleted.
        /// </summary>
        private string zipFile;
        /// <summary>
        /// Location the zip extracts the setup to; whether it exists decides between downloading
        /// and installing at once, and it is deleted before extraction and after a successful
        /// install.
        /// </summary>
        private const string setup_Path = "C:/KoolProg_Setup/KoolProg Setup.exe";

        /// <summary>
        /// Set while the retry dialog is open so that a second watchdog tick does not open another
        /// one; reset after either answer.
        /// </summary>
        private bool mIsReTryPopupOpened = false;

        private Version version;

        public MainWindow()
        {
            InitializeComponent();
            this.Loaded += MainWindow_Loaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Topmost = true;

            // Manual lets the Left and Top values set below take effect.
            WindowStartupLocation = WindowStartupLocation.Manual;

            // Places the window in the lower-right corner of the work area; for example a
            // 1920x1040 work area and a 400x200 window give Left 1520 and Top 840.
            Left = SystemParameters.WorkArea.Width - this.ActualWidth;
            Top = SystemParameters.WorkArea.Height - this.ActualHeight;

            // The check and any download or install run on a pool thread so blocking calls such as
            // WaitForExit do not freeze the UI.
            Task.Run(() =>
            {
                checkSetupAvailable();
            });
        }

        private void btnclose_Click(object sender, RoutedEventArgs e)
        {
            // This resolves to the custom MessageBox in this namespace, and only its OK result
            // closes the window.
            if (MessageBox.Show("Do you want to cancel the KoolProg update?", "KoolProg update") == MessageBoxResult.OK)
            {
                Close();
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user drag the window by pressing a mouse button anywhere on it.
            DragMove();
        }

        private void checkSetupAvailable()
        {
            // An existing setup skips the download and goes straight to closing the application
            // and installing.
            if (File.Exists(setup_Path))
            {                
                checkKoolProgApplicationStatus();
            }
            else
            {
                downloadKoolProgSetup();
            }
        }

        public void downloadKoolProgSetup()
        {
            // Each UI change is queued separately through the dispatcher because this method runs
            // off the UI thread.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Percentage_TextBlock.Visibility = Visibility.Visible;
            }));

            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                pbStatus.Visibility = Visibility.Visible;
            }));

            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Progress_label.Text = "Update is downloading...";
            }));

            string link = "https://downloads.example/software/latest/456136/ID502820473954-0601.zip";
            string downloadsPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The zip goes to the user's desktop; the completion handler reads this field to find
            // it.
            zipFile = downloadsPath + "\\KoolProg Setup.zip";

            using (WebClient client = new WebClient())
            {
                // The named handlers drive the progress bar and extraction; the lambda below only
                // feeds the stall check.
                client.DownloadFileCompleted += Client_DownloadFileCompleted;
                client.DownloadProgressChanged += Client_DownloadProgressChanged;

                bool isProgressChanged = false;
                int lastProgress = 0;

                // Records that progress arrived since the last timer tick and keeps the latest
                // percentage.
                client.DownloadProgressChanged += (sender, e) =>
                {
                    isProgressChanged = true;
                    lastProgress = e.ProgressPercentage;
                };

                // Returns at once; progress and completion events arrive later on other threads.
                client.DownloadFileAsync(new Uri(link), zipFile);

                // Stall watchdog that checks every 15 seconds whether any progress event came in.
                // If the last event reported 40% and none arrives for a whole interval, the
                // download is cancelled and the retry prompt is shown. At 99% or above the
                // download is left to finish.
                Timer timer = new Timer(15000);
                timer.Elapsed += (sender, e) =>
                {
                    if (!isProgressChanged && lastProgress < 99)
                    {
                        client.CancelAsync();
                        timer.Stop();

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Progress_label.Text = "Download failed: internet connection lost.";
                        });

                        retryDownload();
                    }

                    // Clears the flag so the next interval must see fresh progress.
                    isProgressChanged = false;
                };
                timer.Start();
            }
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Runs on the WebClient callback thread, so the bar and the label are updated through
            // the dispatcher.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                pbStatus.Value = e.ProgressPercentage;
            }));

            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Progress_label.Text = "Update is downloading...";
            }));
        }
        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A download that ends with an error only updates the label; extraction runs only when
            // no error is reported.
            if (e.Error != null)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {                    
                    Progress_label.Text = "Download failed: internet connection lost.";
                }));
            }
            else
            {   
                // Extracts into the folder setup_Path points to, so the later File.Exists check
                // finds the executable.
                ExtractAndInstall(zipFile, "C:\\KoolProg_Setup", "KoolProg Setup.exe");
            }
        }

        private void retryDownload()
        {
            // If a retry dialog is already open, this stays false and the call takes the closing
            // branch.
            bool dialogResult = false;

            if (!mIsReTryPopupOpened)
            {
                // Invoke blocks this background thread until the user answers the modal dialog on
                // the UI thread.
                dialogResult = this.Dispatcher.Invoke<bool>(() =>
                {
                    mIsReTryPopupOpened = true;
                    
                    return MessageBox.Show("Download failed, do you want to retry download?", "KoolProg update") == MessageBoxResult.OK;
                });
            }

            if (dialogResult)
            {
                mIsReTryPopupOpened = false;
                // Starts a new download with a new WebClient and a new watchdog timer.
                downloadKoolProgSetup();
            }
            else
            {
                mIsReTryPopupOpened = false;

                // Keeps the failure message visible for two seconds before the window closes.
                System.Threading.Thread.Sleep(2000);

                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    Close();
                }));
            }
        }

        /// <summary>
        /// Runs on the download completion thread. It deletes any old setup, unpacks the zip into
        /// extractionPath and, if setup_Path then exists, shows the Yes/No buttons so the user
        /// decides whether to install. setupFileName is used only in the console message.
        /// </summary>
        public void ExtractAndInstall(string zipFilePath, string extractionPath, string setupFileName)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Progress_percent.Visibility = Visibility.Hidden;
            }));

            // Folder that holds the extracted setup file
            string cPath = "C:\\KoolProg_Setup";

            // ExtractToDirectory fails when a target file already exists, so an earlier setup is
            // removed first.
            if (File.Exists(setup_Path))
            {
                File.Delete(setup_Path);
            }

            // Extract the contents of the zip file
            ZipFile.ExtractToDirectory(zipFilePath, extractionPath);

            File.SetAttributes(cPath, FileAttributes.Hidden | FileAttributes.ReadOnly);

            if (File.Exists(setup_Path))
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    Buttons.Visibility = Visibility.Visible;
                }));

                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    Progress_label.Text = "Download completed. Do you want to install the update? While installing, KoolProg will be closed";
                }));
            }
            else
            {
                Console.WriteLine("Setup file not found: " + setupFileName);
            }
        }

        /// <summary>
        /// Stops every running process with the target application's name and waits for each to
        /// exit, so the installer can replace its files; both branches then start the install.
        /// </summary>
        private void checkKoolProgApplicationStatus()
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Progress_label.Text = "KoolProg update is installing...";
            }));

            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                pbStatus.IsIndeterminate = true;
            }));

            // GetProcessesByName takes the name without the .exe extension; an empty array means
            // no instance is running.
            Process[] processes = Process.GetProcessesByName("KoolProg");

            if (processes.Length > 0)
            {
                foreach (var process in processes)
                {
                    process.Kill();
                    process.WaitForExit();
                }

                startInstallKPSetup();
            }
            else
            {
                startInstallKPSetup();
            }
        }

        /// <summary>
        /// Runs the setup, blocks until it finishes and branches on its exit code; both branches
        /// end the whole process with Environment.Exit.
        /// </summary>
        private void startInstallKPSetup()
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                Percentage_TextBlock.Visibility = Visibility.Hidden;
            }));

            string arguments = "/VERYSILENT /SUPPRESSMSGBOXES"; // Silent installation arguments
            // Read before the install runs so the success message can name the installed version.
            string latest_version = FileVersionInfo.GetVersionInfo(setup_Path).ProductVersion.Trim();

            Process process = new Process();
            process.StartInfo.FileName = "C:\\KoolProg_Setup\\KoolProg Setup.exe";
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();

            // Wait for the installation process to exit
            process.WaitForExit();

            // Check the exit code to determine if the install was successful
            int exitCode = process.ExitCode;

            // Zero counts as success; any other exit code is reported as a failure.
            if (exitCode == 0)
            {                
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    pbStatus.Visibility = Visibility.Hidden;
                }));

                string message = "Successfully installed KoolProg version " + latest_version;
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    Progress_label.Text = message;
                }));

                // Deleting the setup makes the next run download a fresh copy instead of
                // reinstalling this one.
                if (File.Exists(setup_Path))
                {
                    File.Delete(setup_Path);
                }

                // Relaunches the updated application before this updater exits.
                Process.Start("C:/Program Files (x86)/Dorrevia/KoolProg/KoolProg.exe");

                Environment.Exit(0);
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    pbStatus.Visibility = Visibility.Hidden;
                }));
             
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    Progress_label.Text = "Setup installation failed";
                }));

                // Gives the queued label update time to show before the process exits.
                System.Threading.Thread.Sleep(2000);

                Environment.Exit(0);
            }
        }

        /// <summary>
        /// The user agreed to install, so the buttons are hidden and the kill-and-install step runs
        /// off the UI thread.
        /// </summary>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.Buttons.Visibility = Visibility.Hidden;
            this.Progress_percent.Visibility = Visibility.Visible;

            Task.Run(() =>
            {
                checkKoolProgApplicationStatus();
            });
        }

        /// <summary>
        /// Declining leaves the extracted setup in place, so the next start installs it without
        /// downloading.
        /// </summary>
        private void btnNO_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
