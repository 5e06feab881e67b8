/*
 * Opens the given help address through the Windows shell, so the system's registered handler shows
 * it. If starting the process throws for any reason, the user sees an information box instead of
 * an exception.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Dorrevia.Utility;
using Dorrevia.Framework;

namespace Dorrevia.T4CClient.Utility
{
    public class GetHelpManual
    {
        public void GetHelpDocument(string helpUrl)
        {
            
            try
            {
                // UseShellExecute must be true so that a URL or document path is passed to its
                // registered handler rather than started as an executable.
                ProcessStartInfo procInfo = new ProcessStartInfo()
                {
                    FileName = helpUrl,
                    UseShellExecute = true
                };

                Process proc = new Process
                {
                    StartInfo = procInfo
                };

                proc.Start();
            }
            catch (Exception)
            {
                MessageBoxDisplay.Show("Unable to open Help Manual. Please check your internet connection.", "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
