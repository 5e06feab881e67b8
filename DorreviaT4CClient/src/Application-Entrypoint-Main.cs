/*
 * Runs the desktop application's startup and shutdown. Main takes a named system-wide mutex so
 * that only one instance runs, then shows a splash dialog that builds the controller. On success
 * it prepares the settings file and data folder, picks the user role, and runs the WPF application
 * with the home page as its main window. Global handlers for AppDomain, unobserved-task, Windows
 * Forms thread and WPF dispatcher exceptions write each fault to the log file and send it to
 * telemetry. Main's finally block releases the mutex and shuts the application down. If
 * RequestRestart set the shared static flag, it also starts a new copy of the executable with the
 * restart argument before ending the process.
 */
namespace Dorrevia.T4CClient
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using Dorrevia.Framework;
    using Dorrevia.Utility;
    using Microsoft.ApplicationInsights.Extensibility;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class App : Application
    {
        /// <summary>
        /// Kept in a static field so that its Result and controller can be read after ShowDialog
        /// returns.
        /// </summary>
        private static Splash mSplashScreen = null;

        /// <summary>
        /// Named mutex held for the life of the process. TryAcquireAppMutex creates it, and the
        /// finally block of Main releases and disposes it.
        /// </summary>
        private static Mutex _appMutex;
        /// <summary>
        /// True only when this process holds the mutex, so ReleaseMutex is never called on a mutex
        /// that another process owns, which would throw.
        /// </summary>
        private static bool _ownsAppMutex;
        /// <summary>
        /// Set by RequestRestart. Main's finally block reads it after the WPF run ends to decide
        /// whether to launch a new process.
        /// </summary>
        private static bool _restartRequested;
        /// <summary>
        /// Guards RegisterGlobalExceptionHandlers so that calls from Main, the constructor and
        /// Application_Startup attach each static handler only once.
        /// </summary>
        private static bool _exceptionHandlersRegistered;
        /// <summary>
        /// First command-line argument of a process started by StartRestartProcess. Such a process
        /// waits for the old one to release the mutex instead of quitting at once.
        /// </summary>
        private const string RestartArgument = "restart";
        private const string AppMutexName = "KoolProgAppMutex";

        /// <summary>
        /// Attaching the dispatcher handler here covers the App instance created in Main before Run
        /// starts dispatching.
        /// </summary>
        public App()
        {
            RegisterGlobalExceptionHandlers();
            DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        /// <summary>
        /// STAThread is needed because WPF windows and Windows Forms message boxes require a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {

            try
            {
                // Example: launched with the single argument restart gives true; no arguments, or
                // any other first argument, gives false.
                bool isRestart = args != null && args.Length > 0 && args[0] == RestartArgument;
                // When another process holds the mutex and this is not a restart, the message is
                // shown and Main returns. The finally block still runs and disposes the handle
                // without releasing it.
                if (!TryAcquireAppMutex(isRestart))
                {
                    MessageBoxDisplay.Show("Application already running...", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                RegisterGlobalExceptionHandlers();

                Thread.Sleep(3000);     // Give 3sec to application detect other process and exit.

                TelemetryConfiguration.Active.InstrumentationKey = "YOUR_INSTRUMENTATION_KEY";
                TelemetryConfiguration.Active.DisableTelemetry = false;
                
                IController ICONTROLLER = new Controller();
                // The splash dialog receives this controller and may hand back another one through
                // mController, which is read again once the dialog closes.
                mSplashScreen = new Splash() { mController = ICONTROLLER };
                System.Console.WriteLine(DateTime.Now.ToLongTimeString() + "-before splash-App.xaml.cs-#perf");
                
                mSplashScreen.ShowDialog();              
                System.Console.WriteLine(DateTime.Now.ToLongTimeString() + "-after splash-App.xaml.cs-#perf");

                // A result of 1 means the splash finished successfully. Any other value goes to
                // HandleStartupError, which shows a message and ends the process.
                int nResult = mSplashScreen.Result;

                if (nResult == 1)
                {
                    ICONTROLLER = mSplashScreen.mController;

                    string settingsPageEnable = string.Empty;
                    string fileName = string.Empty;

                    string tempDocumentPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    // The settings file sits in a fixed subfolder of the common application data
                    // folder, the same folder whose access rules are changed below.
                    string settingsValuesFilepath = System.IO.Path.Combine(tempDocumentPath + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";

                    Dorrevia.T4CClient.Utility.InitProject initProject = new Dorrevia.T4CClient.Utility.InitProject(ICONTROLLER);
                    initProject.Init();
                    // nResult is overwritten here and now decides whether the home page opens. The
                    // out value fileName set to TRUE means the Modbus section must be appended to
                    // the settings file. The next lookup checks a second section the same way.
                    nResult = ICONTROLLER.IsFirstTimeEntry(settingsValuesFilepath, "IsFirst", "GeneralSettings", out settingsPageEnable, out fileName);
                    if (fileName == "TRUE") ICONTROLLER.AppendModbusSettingInSettingFile(settingsValuesFilepath);
                          ICONTROLLER.IsFirstTimeEntry(settingsValuesFilepath, "IsFirst", "AKCC25ModbusSettings", out settingsPageEnable, out fileName);
                    if (fileName == "TRUE") ICONTROLLER.AppendModbusSettingFORAKCC25InSettingFile(settingsValuesFilepath);

                    try
                    {
                        // Grants the built-in Everyone group full control of the data folder,
                        // inherited by files and subfolders. NoPropagateInherit limits that
                        // inheritance to the folder's direct children.
                        System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg"));

                        DirectorySecurity dSecurity = dInfo.GetAccessControl();
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));

                        dInfo.SetAccessControl(dSecurity);
                    }
                    catch(Exception ex)
                    {
                        // Any failure while reading or writing the folder's access rules ends the
                        // process after this message.
                        MessageBoxDisplay.Show("Access to the path 'C:\\ProgramData\\Appdata\\KoolProg' is denied.", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        System.Environment.Exit(0);
                    }

                    // The main window is shown only when the first-time lookup returned 1.
                    // Otherwise control falls through to the finally block and the process exits.
                    if (nResult == 1)
                    {
                        bool isShow = false;
                        // With the flag TRUE the settings dialog is shown modally. With FALSE the
                        // stored settings decide the user role. Any other value skips both.
                        if (settingsPageEnable == "TRUE")
                        {
                            Settings sttngs = new Settings(ICONTROLLER, string.Empty);
                            sttngs.ShowDialog();
                            isShow = true;
                        }

                        if (settingsPageEnable == "FALSE" && !isShow)
                        {
                            Dictionary<string, string> dict_settingsCollection = null;
                            ICONTROLLER.GetSettingsValues(out dict_settingsCollection, false, string.Empty);

                            if (dict_settingsCollection != null)
                            {
                                string userType = string.Empty;
                                string IsHideConnect = string.Empty;
                                dict_settingsCollection.TryGetValue("ENABLEPASSWORDPROTECTION", out IsHideConnect);
                                dict_settingsCollection.TryGetValue("USER", out userType);

                                // Password protection on with stored user Admin opens the
                                // change-user dialog, falling back to User when it closes with a
                                // false result. A stored Automation role is kept. Every other
                                // case, including a missing key, becomes User.
                                if (IsHideConnect?.ToUpper() == "TRUE" && userType == "Admin")
                                {
                                    ChangeUser objChangeType = new ChangeUser();
                                    objChangeType.SetController(ICONTROLLER);
                                    objChangeType.ShowDialog();
                                    if (objChangeType.DialogResult == false)
                                        ICONTROLLER.SetUser("User");
                                }
                                else if (userType == "Automation")
                                {
                                    ICONTROLLER.SetUser(userType);
                                }
                                else
                                {
                                    ICONTROLLER.SetUser("User");
                                }

                                // A Settings instance is created only to call
                                // getControllerDetails; the dialog itself is not shown.
                                Settings settingController = new Settings(ICONTROLLER, string.Empty);
                                settingController.getControllerDetails();
                            }
                        }

                        HomePage objHome = HomePage.GetInstance(ICONTROLLER);
                        objHome.Init();
                        objHome.Tag = ICONTROLLER;
                        Dorrevia.T4CClient.Utility.CheckForUpdates objUpdate = Dorrevia.T4CClient.Utility.CheckForUpdates.GetInstance(ICONTROLLER);
                        // The update check runs on a thread-pool task that is not awaited, so the
                        // home page opens without waiting for it.
                        _ = System.Threading.Tasks.Task.Run(() => objUpdate.ReadFileAndCheckUpdates());

                        App mApplication = new App();
                        // Run blocks until the application shuts down, for example through
                        // RequestRestart. UnInit then runs on the controller before the finally
                        // block.
                        mApplication.Run(objHome);
                        ICONTROLLER.UnInit();
                    }
                }
                else
                {
                    HandleStartupError(nResult);
                }
            }
            catch (Exception ex)
            {
                // The reporting is wrapped so that a failing message box or log write is still
                // tracked instead of escaping Main.
                try
                {
                    MessageBoxDisplay.Show("Oops! KoolProg is exiting. Unable to process your request.\n" + ex.Message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    ILogFile logFileMgr = new LogFile();
                    logFileMgr.LogData(Constants.LOGFILE_PATH, FormatException("Main exception", ex, false));

                    TelemetryClientSingleton.Instance.TrackException(ex);
                }
                catch (Exception eX)
                {
                    TelemetryClientSingleton.Instance.TrackException(eX);
                }
            }
            finally
            {
                // The mutex is released before any new process starts, so the restarted copy can
                // acquire it. A copy that still finds it held waits up to 15 seconds in
                // TryAcquireAppMutex.
                bool shouldRestart = _restartRequested;
                try
                {
                    if (_ownsAppMutex)
                    {
                        _appMutex?.ReleaseMutex();
                    }

                    _appMutex?.Dispose();
                }
                catch (Exception ex)
                {
                    TelemetryClientSingleton.Instance.TrackException(ex);
                }

                Application.Current?.Shutdown();

                if (shouldRestart)
                {
                    StartRestartProcess();
                }

                // Short pause before Environment.Exit, which ends the process even if foreground
                // threads such as the update task are still running.
                Thread.Sleep(200);
                Environment.Exit(0);
            }
        }

        private static void RegisterGlobalExceptionHandlers()
        {
            if (_exceptionHandlersRegistered)
            {
                return;
            }

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
#pragma warning disable WPF0001 // This app is a hybrid WPF/Windows Forms application.
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
#pragma warning restore WPF0001
            _exceptionHandlersRegistered = true;
        }

        /// <summary>
        /// Returns true when this process holds the named mutex. A newly created mutex is owned at
        /// once. An existing one fails immediately on a normal start, while a restart waits up to
        /// 15 seconds for the previous process to release it. AbandonedMutexException means the
        /// earlier owner ended without releasing; ownership still passes to this thread, so it
        /// counts as acquired.
        /// </summary>
        private static bool TryAcquireAppMutex(bool isRestart)
        {
            bool createdNew;
            _appMutex = new Mutex(true, AppMutexName, out createdNew);
            if (createdNew)
            {
                _ownsAppMutex = true;
                return true;
            }

            if (!isRestart)
            {
                return false;
            }

            try
            {
                _ownsAppMutex = _appMutex.WaitOne(TimeSpan.FromSeconds(15), false);
                return _ownsAppMutex;
            }
            catch (AbandonedMutexException)
            {
                _ownsAppMutex = true;
                return true;
            }
        }

        /// <summary>
        /// Starts a second copy of the current executable with the restart argument. A failure is
        /// only tracked, and Main exits either way.
        /// </summary>
        private static void StartRestartProcess()
        {
            try
            {
                string exePath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                System.Diagnostics.Process.Start(exePath, RestartArgument);
            }
            catch (Exception ex)
            {
                TelemetryClientSingleton.Instance.TrackException(ex);
            }
        }

        /// <summary>
        /// Maps the splash result to a message, shows it and ends the process with exit code 0.
        /// Example: -41 gives the expired-license text, while 7 gives the text starting with "7 -
        /// Unable to start the application!".
        /// </summary>
        private static void HandleStartupError(int result)
        {
            string strMessage;

            switch (result)
            {
                case -42:
                    strMessage = "License file corrupted. Unable to start the KoolProg.";
                    break;

                case -41:
                    strMessage = "License expired for KoolProg.";
                    break;

                case -31:
                    strMessage = "Invalid License Key.";
                    break;

                default:
                    strMessage = $"{result} - Unable to start the application! Please check the settings.";
                    break;
            }

            MessageBoxDisplay.Show(strMessage, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            System.Environment.Exit(0);
        }

        /// <summary>
        /// ExceptionObject may not be an Exception. In that case only its text is logged and
        /// nothing goes to telemetry.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            LogUnhandledException("AppDomain unhandled exception", ex, e.IsTerminating, e.ExceptionObject?.ToString());

            if (ex != null)
            {
                TelemetryClientSingleton.Instance.TrackException(ex);
            }
        }

        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogUnhandledException("Unobserved task exception", e.Exception, false);
            TelemetryClientSingleton.Instance.TrackException(e.Exception);
            // SetObserved marks the task exception as handled so the runtime's escalation policy
            // does not end the process.
            e.SetObserved();
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            LogUnhandledException("WinForms thread exception", e.Exception, false);
            TelemetryClientSingleton.Instance.TrackException(e.Exception);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            RegisterGlobalExceptionHandlers();
            Application.Current.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        /// <summary>
        /// Handled is set even when logging throws, so dispatcher exceptions do not end the
        /// application and the UI keeps running.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                LogUnhandledException("Dispatcher unhandled exception", e.Exception, false);
                TelemetryClientSingleton.Instance.TrackException(e.Exception);
                e.Handled = true;
            }
            catch
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Logging failures are swallowed so that a broken log file cannot raise a new exception
        /// from inside an exception handler.
        /// </summary>
        private static void LogUnhandledException(string source, Exception exception, bool isTerminating, string exceptionText = null)
        {
            try
            {
                ILogFile logFileMgr = new LogFile();
                logFileMgr.LogData(Constants.LOGFILE_PATH, FormatException(source, exception, isTerminating, exceptionText));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a framed text block with the time, source, terminating flag and thread id. It
        /// then adds the type, message, stack trace and inner exception when an Exception is given,
        /// or the raw object text when only that is given.
        /// </summary>
        private static string FormatException(string source, Exception exception, bool isTerminating, string exceptionText = null)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("========== Unhandled Exception ==========");
            builder.AppendLine("Time: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            builder.AppendLine("Source: " + source);
            builder.AppendLine("IsTerminating: " + isTerminating);
            builder.AppendLine("ThreadId: " + Thread.CurrentThread.ManagedThreadId);

            if (exception != null)
            {
                builder.AppendLine("ExceptionType: " + exception.GetType().FullName);
                builder.AppendLine("Message: " + exception.Message);
                builder.AppendLine("StackTrace: " + exception.StackTrace);
                if (exception.InnerException != null)
                {
                    builder.AppendLine("InnerException: " + exception.InnerException);
                }
            }
            else if (!string.IsNullOrEmpty(exceptionText))
            {
                builder.AppendLine("ExceptionObject: " + exceptionText);
            }

            builder.AppendLine("=========================================");
            return builder.ToString();
        }
    }
}
