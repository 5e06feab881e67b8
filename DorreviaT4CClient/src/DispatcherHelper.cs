/*
 * Runs the calling thread's dispatcher queue until pending work above Background priority has been
 * handled, by pushing a nested dispatcher frame that a queued Background callback ends.
 */
using System;
using System.Security.Permissions;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Dispatcher helper class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DispatcherHelper
    {
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Background ranks below input and render priorities, so the nested frame stops only
            // after those earlier items have run.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);
            try
            {
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException)
            {
            }
        }

        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
