/*
 * Writes UTF-8 log text, creating the target folder when it is absent. The log and dorreviaLog
 * helpers take one per-instance lock around each write, while the LogEngineData overloads write
 * without it. LogData puts the current date in front of the file name, so each day gets its own
 * file, and it retries failed appends.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Dorrevia.Framework;
using Newtonsoft.Json;

namespace Dorrevia.Utility
{
    [ExcludeFromCodeCoverage]
    public class LogFile : ILogFile
    {
        /// <summary>
        /// Scoped to one LogFile object, so two instances writing the same path are not serialized
        /// against each other.
        /// </summary>
        private readonly object mLogFileLock = new object();

        private void log(string logFilePath, string logMessage, bool append)
        {
            var logFolder = Path.GetDirectoryName(logFilePath);
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
            }

            lock (mLogFileLock)
            {
                // Appending keeps earlier entries; otherwise the file is replaced by logMessage
                // alone.
                if (append)
                {
                    File.AppendAllText(logFilePath, logMessage, System.Text.Encoding.UTF8);
                }
                else
                {
                    File.WriteAllText(logFilePath, logMessage, System.Text.Encoding.UTF8);
                }
            }
        }

        private void dorreviaLog(string logFilePath, string logMessage)
        {

            var logFolder = Path.GetDirectoryName(logFilePath);
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
            }

            // Makes up to three attempts 100 ms apart. The catch runs after the lock is released,
            // so waiting does not block other writers. After the third IOException the message is
            // dropped silently, and other exception types propagate.
            int maxRetries = 3;
            int retryCount = 0;

            while (retryCount < maxRetries)
            {
                try
                {
                    lock (mLogFileLock)
                    {
                        File.AppendAllText(logFilePath, logMessage, System.Text.Encoding.UTF8);
                    }
                    break; // Exit loop on success
                }
                catch (IOException)
                {
                    // Handle IOException, possibly wait before retrying
                    Thread.Sleep(100); // Wait for 100 ms before retrying
                    retryCount++;
                }
            }
        }

        public void LogData(string LogPath, string InputString)
        {
            var FileName = Path.GetFileName(LogPath);
            var FilePath = Path.GetDirectoryName(LogPath);
            DateTime dateTime = DateTime.Now;
            // Day and month are not zero-padded, so day 5 of month 3 turns "app.txt" into
            // "5_3_<year>_app.txt".
            FileName = dateTime.Day.ToString() + "_" + dateTime.Month.ToString() + "_" + dateTime.Year.ToString() + "_" + FileName;
            LogPath = Path.Combine(FilePath, FileName);
            // The timestamp comes from a second DateTime.Now call and uses the current culture's
            // format.
            dorreviaLog(LogPath, DateTime.Now.ToString() + ": " + InputString + Environment.NewLine);
        }


        public void LogEngineData(string FilePath, string Name, string Value, DateTime Now, int Status)
        {
            try
            {
                // Writes one CSV line of date and time, Name, Value and Status; failures are
                // printed to the console instead of thrown.
                File.AppendAllText(FilePath, Now.ToShortDateString() + " " + Now.ToLongTimeString()
                + "," + Name + "," + Value + "," + Status.ToString() + Environment.NewLine, System.Text.Encoding.UTF8);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught in process: {0}", e);
            }

        }

        public void LogEngineData(string FilePath, string Value)
        {
            // Appends Value exactly as given, with no newline added and no exception handling.
            File.AppendAllText(FilePath, Value, System.Text.Encoding.UTF8);
        }

        public void LogUsageData(string InputString)
        {
            var FilePath = Constants.CORE_SETTINGS_USAGEFILEPATH;

            var FileName = Path.GetFileName(FilePath);
            // Splitting and recombining yields the same path; entries are then appended under the
            // lock.
            FilePath = Path.Combine(Path.GetDirectoryName(FilePath), FileName);
            log(FilePath, DateTime.Now.ToString() + ": " + InputString + Environment.NewLine, true);
        }

        public void LogLastBaudRate(string LogPath, string InputString)
        {
            // Overwrites the file so it holds only the latest text.
            log(LogPath, InputString, false);
        }
    }
}
