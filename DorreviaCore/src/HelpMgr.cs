using Dorrevia.Framework;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Dorrevia.Core
{
    /// <summary>
    /// Help Manager
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HelpMgr : IHelpMgr
    {
        #region Private/Protected members

        /// <summary>
        /// The current culture
        /// </summary>
        private CultureInfo mCurrentCulture;
        
        /// <summary>
        /// Gets the general help file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int GetGeneralHelpFilepath(out string filePath)
        {
            int result = (int)ErrorCode.NotExecuted;
            filePath = string.Empty;

            if (mCurrentCulture != null)
            {
               // Only en-US and zh-CHS have their own general help folder; every other culture
               // falls back to the en-US PDF.
               if (mCurrentCulture.ToString() == "en-US")
               {
                    filePath = AppDomain.CurrentDomain.BaseDirectory + "Help_en-US\\Help.pdf";
                }
                else if(mCurrentCulture.ToString() == "zh-CHS")
                {
                    filePath = AppDomain.CurrentDomain.BaseDirectory + "Help_zh-CHS\\Help.pdf";
                }
                else
                {
                    filePath = AppDomain.CurrentDomain.BaseDirectory + "Help_en-US\\Help.pdf";
                }
                result = (int)ErrorCode.Success;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Inits this instance.
        /// </summary>
        /// <returns></returns>
        public int Init()
        {
            return (int)ErrorCode.Success;
        }

        /// <summary>
        /// Sets the current culture.
        /// </summary>
        /// <param name="CultureInfo">The culture information.</param>
        /// <returns>
        ///   &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int SetCurrentCulture(CultureInfo CultureInfo)
        {
            int result = (int)ErrorCode.NotExecuted;

            if (CultureInfo != null)
            {
                mCurrentCulture = CultureInfo;
                // Only the calling thread's culture changes; MAPMgr reads
                // Thread.CurrentThread.CurrentCulture, so its column lookups follow this setting
                // only on the same thread.
                Thread.CurrentThread.CurrentCulture = mCurrentCulture;
                result = (int)ErrorCode.Success;
            }

            return result;
        }

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        /// <param name="CurrentCulture">The current culture.</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int GetCurrentCulture(out CultureInfo CurrentCulture)
        {
            int result = (int)ErrorCode.NotExecuted;
            CurrentCulture = null;

            if (mCurrentCulture != null)
            {
                CurrentCulture = mCurrentCulture;

                result = (int)ErrorCode.Success;
            }
            return result;
        }

        /// <summary>
        /// Gets the destination index file path
        /// </summary>
        /// <param name="name0">Application name</param>
        /// <param name="name1">help file index</param>
        /// <param name="filePath">help document file path</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int GetDestinationIndexFilePath(string name0,string name1, out string filePath)
        {
            int result = (int)ErrorCode.NotExecuted;
            filePath = string.Empty;

            if (mCurrentCulture != null && !string.IsNullOrEmpty(name0) && !string.IsNullOrEmpty(name1))
            {
                //To Aquire Path of the destination index file
                string helpFolderpath = AppDomain.CurrentDomain.BaseDirectory + @"Help\" + name0 + '\\' + mCurrentCulture.IetfLanguageTag + '\\';
                if (Directory.Exists(helpFolderpath))
                {
                    // Only the folder is checked; the PDF itself may still be missing when Success
                    // is returned.
                    filePath = helpFolderpath + name1 + ".pdf";
                    result = (int)ErrorCode.Success;
                }
                else
                {
                    result = (int)ErrorCode.HelpDocPathNotFound;
                }
            }
            return result;
        }
    }
}
