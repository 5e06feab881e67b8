using System.IO;
using System.IO.Compression;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// An AK-CC55/AK-CC25 project (.cbk) is worked on unpacked in BCKFILE\&lt;name&gt; beside it;
    /// this packs it back into the .cbk, as the quick setup wizard does.
    /// </summary>
    internal class CreateCbkFile
    {
        /// <summary>
        /// For "D:\proj\Site.cbk": packs "D:\proj\BCKFILE\Site" into "D:\proj\Site.cbk" and deletes
        /// BCKFILE. Other projects, or no unpacked folder, are left as they are.
        /// </summary>
        public void CreateCBKFromZip(ConnectedDeviceInfo ProjectInfo)
        {
            string deviceKey = ProjectInfo.DeviceKey;
            if (string.IsNullOrEmpty(deviceKey) || !deviceKey.Contains(".cbk")
                || (ProjectInfo.Name0 != "AK-CC55" && ProjectInfo.Name0 != "AK-CC25"))
            {
                return;
            }
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(deviceKey);
            string directoryName = Path.GetDirectoryName(deviceKey);
            string bckDirectoryPath = Path.Combine(directoryName, "BCKFILE");
            string fullPath = Path.Combine(bckDirectoryPath, fileNameWithoutExtension);
            if (!Directory.Exists(fullPath))
            {
                return;
            }
            string zipFilePath = fullPath + ".zip";
            if (File.Exists(zipFilePath))
            {
                File.SetAttributes(zipFilePath, FileAttributes.Normal);
                File.Delete(zipFilePath);
            }
            // SETTINGS.BCK and CHKSUMS.MD5 always, OPMODE.JSO (the OEM sets) only for AK-CC25.
            using (ZipArchive zipArchive = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
            {
                zipArchive.CreateEntryFromFile(Path.Combine(fullPath, "SETTINGS.BCK"), "SETTINGS.BCK");
                if (ProjectInfo.Name0 == "AK-CC25")
                {
                    zipArchive.CreateEntryFromFile(Path.Combine(fullPath, "OPMODE.JSO"), "OPMODE.JSO");
                }
                zipArchive.CreateEntryFromFile(Path.Combine(fullPath, "CHKSUMS.MD5"), "CHKSUMS.MD5");
            }
            string cbkFilePath = Path.Combine(directoryName, fileNameWithoutExtension + ".cbk");
            if (File.Exists(cbkFilePath))
            {
                File.SetAttributes(cbkFilePath, FileAttributes.Normal);
                File.Delete(cbkFilePath);
            }
            File.Move(zipFilePath, cbkFilePath);
            new CommonFeatures().DeleteDirectoryWithAttributesReset(bckDirectoryPath);
        }
    }
}
