namespace Dorrevia.Framework
{
    /// <summary>
    /// Interface for Log File
    /// This Module Logs the debug messages to log file
    /// </summary>
    public interface ILogFile
    {
        /// <summary>
        /// This funciton shall log the messages
        /// </summary>
        /// <param name="InputString">Message in string to be logged</param>
        void LogData(string LogPath, string InputString);

        /// <summary>
        /// Logs Data into the Engine Log File
        /// </summary>
        /// <param name="FilePath">Engine Log File Path</param>
        /// <param name="Name">Parameter Name</param>
        /// <param name="Value">Parameter Value</param>
        void LogEngineData(string FilePath, string Name, string Value, System.DateTime Now, int Status);

        /// <summary>
        /// Logs Engine Data(Exceptions) into the Engine Log File
        /// </summary>
        /// <param name="FilePath">Engine Log File Path</param>
        /// <param name="Value">Exception message</param>
        void LogEngineData(string FilePath, string Value);

        /// <summary>
        /// Logs the controller information
        /// </summary>
        /// <param name="InputString">Controller information to log</param>
        void LogUsageData(string InputString);

        /// <summary>
        /// Logs the last connected baud rate
        /// </summary>
        /// <param name="LogPath">The log path.</param>
        /// <param name="InputString">The input string.</param>
        void LogLastBaudRate(string LogPath, string InputString);
    }
}
