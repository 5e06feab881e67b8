using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Static Class for Splash Window
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Splasher
    {
        /// <summary>
        /// Splash window object
        /// </summary>
        private static System.Windows.Window mSplash;

        /// <summary>
        /// Gets the splash object.
        /// </summary>
        /// <value>
        /// The splash object.
        /// </value>
        public static System.Windows.Window Splashh
        {
            get { return mSplash; }
            set { mSplash = value; }
        }
        /// <summary>
        /// Shows the splash.
        /// </summary>
        public static void ShowSplash()
        {
            // With no splash window assigned, both showing and closing do nothing.
            if (mSplash != null)
            {
                mSplash.Show();
            }
        }
        /// <summary>
        /// Closes the splash.
        /// </summary>
        public static void CloseSplash()
        {
            if (mSplash != null)
            {
                // The window is closed first and then disposed only if its type implements
                // IDisposable.
                mSplash.Close();
                if (mSplash is IDisposable)
                    (mSplash as IDisposable).Dispose();
            }
        }
    }
}
