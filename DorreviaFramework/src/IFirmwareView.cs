/*
 * Display callbacks for firmware download progress: messages, timer, counter, progress bar start
 * and stop, and Progress out of TotalWork.
 */
using System;

namespace Dorrevia.Framework
{
    public interface IFirmwareView
    {
        void UpdateFWDownloadProgress(String message);
        void UpdateProgressBar(String message);
        void UpdateTimer(bool flag);
        void StartProgressBar();
        void StopProgressBar();
        void ShowCounter(int count);

        void UpdateProgress(int TotalWork, int Progress, String Message);
    }
}
