namespace Dorrevia.T4CClient
{
    using System.Windows;

    /// <summary>
    /// Application-wide shutdown handling utilities
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Requests an in-process restart of the application.
        /// The restart is performed after the current process has released the single-instance mutex.
        /// </summary>
        public static void RequestRestart()
        {
            // Follow the normal shutdown path and let Main() handle restart
            _restartRequested = true;
            // The flag is set first so it is already true once shutdown proceeds; with no current
            // Application, nothing shuts down.
            Application.Current?.Shutdown();
        }
    }
}
