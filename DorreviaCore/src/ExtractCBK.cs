using Dorrevia.Framework;
using Dorrevia.Utility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;

namespace Dorrevia.Core
{
    /// <summary>
    /// CBK manager
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ExtractCBK : IExtractCBK
    {
        /// <summary>
        /// Folder the backup file is extracted into
        /// </summary>
        private const string BCK_FOLDER = "BCKFILE";

        /// <summary>
        /// Maximum length of the backup file name
        /// </summary>
        private const int MAX_FILENAME_LENGTH = 200;

        /// <summary>
        /// Zip file extension
        /// </summary>
        private const string ZIP_FORMAT_EXT = ".zip";

        /// <summary>
        /// Settings file inside the backup
        /// </summary>
        private const string SETTINGS_BCK_FILE = "SETTINGS.BCK";

        /// <summary>
        /// Operating mode file inside the backup
        /// </summary>
        private const string OPMODE_JSO_FILE = "OPMODE.JSO";

        /// <summary>
        /// Checksum file inside the backup
        /// </summary>
        private const string CHKSUMS_MD5 = "CHKSUMS.MD5";

        /// <summary>
        /// The CommonFeatures
        /// </summary>
        private readonly CommonFeatures mCommonFeatures;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExtractCBK()
        {
            mCommonFeatures = new CommonFeatures();
        }

        /// <summary>
        /// To Parse the CBK File.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="BCKFilePath"></param>
        /// <param name="JSOFilePath"></param>
        /// <param name="ChksumPath"></param>
        /// <returns>&gt; 0 - success, &lt; 0 - errors</returns>
        public int ParseCBKFile(string FilePath,out string BCKFilePath,out string JSOFilePath,out string ChksumPath)
        {
            BCKFilePath = string.Empty;
            JSOFilePath = string.Empty;
            ChksumPath = string.Empty;
            int result = (int)ErrorCode.Success;

            //Validating File with .cbk extension & NULL Checking.
            if (string.IsNullOrWhiteSpace(FilePath) || !FilePath.EndsWith(".cbk", StringComparison.OrdinalIgnoreCase))
            {
                return (int)ErrorCode.InvalidFileNType;
            }
            if (!File.Exists(FilePath))
            {
                return (int)ErrorCode.FileNotFound;
            }
            try
            {
                //To Create A folder to set Read/Write Access on the File
                string directoryPath = Path.Combine(Path.GetDirectoryName(FilePath), BCK_FOLDER);
                if (Directory.Exists(directoryPath))
                {
                    // A BCKFILE folder left by an earlier extraction is deleted first, so
                    // File.Copy and ExtractToDirectory do not fail on existing files.
                    mCommonFeatures.DeleteDirectoryWithAttributesReset(directoryPath);
                }
                Directory.CreateDirectory(directoryPath);

                //Copy the Backup file to Newly Created Directoy.
                string destBckFile = Path.Combine(directoryPath, Path.GetFileName(FilePath));
                // The copy is made so that renaming and extracting never touch the user's original
                // .cbk file.
                File.Copy(FilePath, destBckFile, false);
                FileInfo info = new FileInfo(destBckFile);

                // The length check runs after the copy, so a name that is too long still leaves
                // the copy behind in BCKFILE.
                if (info.Name.Length >= MAX_FILENAME_LENGTH)
                {
                    return (int)ErrorCode.FileNameExceedsMaxCharLimit;
                }
                string destFileWithZipExtension = Path.ChangeExtension(destBckFile, ZIP_FORMAT_EXT);

                //Change the ".cbk" to ".zip" 
                info.MoveTo(destFileWithZipExtension);
                string fileNameInsideDirectory = Path.Combine(directoryPath, Path.GetFileNameWithoutExtension(info.Name));
                //Extract the compressed file using Zip file Exract function.
                ZipFile.ExtractToDirectory(destFileWithZipExtension, fileNameInsideDirectory);
                BCKFilePath = Path.Combine(fileNameInsideDirectory, SETTINGS_BCK_FILE);
                JSOFilePath = Path.Combine(fileNameInsideDirectory, OPMODE_JSO_FILE);
                ChksumPath = Path.Combine(fileNameInsideDirectory, CHKSUMS_MD5);

                //Extract is successfull
                if (File.Exists(BCKFilePath) && File.Exists(ChksumPath))
                {
                    result = (int)ErrorCode.Success;
                }
                else
                {
                    result = (int)ErrorCode.InvalidFileNType;
                }
            }

            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
                result = (int)ErrorCode.NotExecuted;
            }
            return result;
        }
    }
}
