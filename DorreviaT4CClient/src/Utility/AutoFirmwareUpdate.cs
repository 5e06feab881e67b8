/*
 * Prepares and starts a firmware update for the connected device from a firmware package already
 * extracted on disk. A caller gets the shared instance, then awaits AutoFillForFirmwareUpdate.
 * That first runs executeBinandZip, which checks the communication settings and then locates,
 * unzips, hash-checks and parses the package into firmwareData. Only when that succeeds does
 * firmwareUpdate run, passing firmwareData to the controller on a worker thread. The folder from
 * the first unzip is kept in zipDirName and deleted once the attempt returns. Methods report 1 to
 * continue and 0 to stop.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Properties;
using Dorrevia.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace Dorrevia.T4CClient.Utility
{
    public class AutoFirmwareUpdate { 
    /// <summary>
    /// Guards creation of _instance, so concurrent GetInstance calls cannot build two objects.
    /// </summary>
    private static readonly object _lock = new object();
    private static AutoFirmwareUpdate _instance;
    private HomePage mHomePage;
    /// <summary>
    /// Only the first call uses controller and homePage. Later calls keep those and replace only
    /// connectedDeviceInfo, then return the same object.
    /// </summary>
    public static AutoFirmwareUpdate GetInstance(IController controller, HomePage homePage, ConnectedDeviceInfo connectedDeviceInfo)
    {
        lock (_lock)
        {
            if (_instance == null)
            {
                _instance = new AutoFirmwareUpdate(controller, homePage, connectedDeviceInfo);
            }
            else
            {
                _instance.connectedDeviceInfo = connectedDeviceInfo;
            }
            return _instance;
        }
    }
    private IController mController = null;
    private readonly BinaryParserUtils objbinaryParserUtils = new BinaryParserUtils();
    private FirmwareData firmwareData = null;
    private ConnectedDeviceInfo connectedDeviceInfo = null;
    private readonly ResourceManager mResourceMgr = null;
    private CultureInfo mCultureKey = null;
    /// <summary>
    /// Set to 0 when the settings check fails and to 1 once that check passes, whether or not the
    /// package then parses.
    /// </summary>
    public int isNotdefaultSettings = 0;
    public CheckForUpdates objEKEData = null;
        
    /// <summary>
    /// Folder produced by the first unzip in ParseBinaryAndShowInfo; AutoFillForFirmwareUpdate
    /// deletes it at the end.
    /// </summary>
    private string zipDirName = string.Empty;
        /// <summary>
        /// Private so that instances come only from GetInstance; the resource manager reads the
        /// strings used by the settings message.
        /// </summary>
        private AutoFirmwareUpdate(IController controller, HomePage homePage, ConnectedDeviceInfo connectedDeviceInfo)
        {
            mController = controller;
            mHomePage = homePage;
            this.connectedDeviceInfo = connectedDeviceInfo;
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            var strLanguage = string.Empty;
            objEKEData = CheckForUpdates.GetInstance(mController);
            // When the controller reports a default language and its culture, that culture is
            // applied to the constructing thread. mCultureKey then also selects the language of
            // resource strings.
            if (mController != null)
                if (mController.GetDefaultLanguage(out strLanguage) == RetCode.OK)
                    if (mController.GetLanguageCulture(strLanguage, out mCultureKey) == RetCode.OK)
                    {
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
        }
        /// <summary>
        /// Returns 0 when the settings check fails, with the message already shown. Also returns 0
        /// when no firmwareData could be built, but isNotdefaultSettings is then 1, which separates
        /// the two failures. Returns 1 when the data is ready.
        /// </summary>
        public int executeBinandZip()
        {
            int retcode;
            retcode = 0;

            int settingsProperData = ValidateDefaultSettings();
            if (settingsProperData == 0)
            {
                return retcode;
            }

            ParseBinaryAndShowInfo();
            if (firmwareData == null)
            {
                isNotdefaultSettings = 1;
                return retcode;
            }
            retcode = 1;
            isNotdefaultSettings = retcode;
            return retcode;
        }
        /// <summary>
        /// Reads the stored settings for the device key, takes five serial values and accepts only
        /// one exact combination.
        /// </summary>
        public int ValidateDefaultSettings()
        {
                Dictionary<string, string> KeyValuePairs = null;
                mController.GetSettingsValues(out KeyValuePairs, true, "EKE-100");
                string MODBUSADDRESS;
                KeyValuePairs.TryGetValue("MODBUSADDRESS", out MODBUSADDRESS);
                string BAUDRATE;
                KeyValuePairs.TryGetValue("BAUDRATE", out BAUDRATE);
                string DATABIT;
                KeyValuePairs.TryGetValue("DATABIT", out DATABIT);
                string PARITYBIT;
                KeyValuePairs.TryGetValue("PARITYBIT", out PARITYBIT);
                string STOPBIT;
                KeyValuePairs.TryGetValue("STOPBIT", out STOPBIT);
            

                // A missing key leaves its variable null, which fails the comparison. Matching is
                // exact and case-sensitive, so "even" is rejected where "Even" is accepted.
                if (MODBUSADDRESS != "1"
                    || BAUDRATE != "19200"
                    || DATABIT != "8"
                    || PARITYBIT != "Even" || STOPBIT != "One")
                {
                String msg = mResourceMgr.GetString("FWSupported",mCultureKey);
                // The message box is shown on the UI dispatcher. Invoke waits for the delegate, so
                // this method returns only after the box is closed.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }));
                isNotdefaultSettings = 0;
                return isNotdefaultSettings;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// The update is awaited only when preparation returned 1. The extracted folder is removed
        /// on both paths, and the result is the controller's update result or 0.
        /// </summary>
        public async Task<int> AutoFillForFirmwareUpdate()
        {
            int result = 0;


            result = executeBinandZip();
            if (result == 1)
            {
                result = 0;
                result = await firmwareUpdate();
            }
            objEKEData.ForceDeleteDirectory(zipDirName);
            return result;
        }
        public async Task<int> firmwareUpdate()
        {
            connectedDeviceInfo = mController.GetConnectedDeviceInfo();
            // Device info is refreshed from the controller just before use. The blocking update
            // call runs on the thread pool so the awaiting caller is not held.
            int result = await Task.Run(() => mController.AutoFirmwareUpdate(connectedDeviceInfo.DeviceKey, firmwareData, mController));
            return result;
        }

        /// <summary>
        /// Unzips the package into its own folder, verifies its hash, then parses it. Returns 1
        /// only when both the folder exists and the hash matches. On 0, mfirmwareData is an empty
        /// new FirmwareData and not null.
        /// </summary>
        public int OpenEKE100ZipFile(string filePath, out FirmwareData mfirmwareData)
        {

            mfirmwareData = new FirmwareData();
            int retcode;
            string strFolderPath;
            objbinaryParserUtils.UnZipFileandExtract(filePath, out strFolderPath);
            if (Directory.Exists(strFolderPath))
            {
                if (ComputeSha256Hash(strFolderPath) == 1)
                {
                    objbinaryParserUtils.GetEKE100FirmwareData(strFolderPath, out mfirmwareData);
                    retcode = 1;
                }
                else
                {
                    retcode = 0;
                }
            }
            else
            {
                retcode = 0;
            }
            return retcode;
        }
        /// <summary>
        /// Compares the SHA-256 of the first .7z file with the first space-separated token of the
        /// first .txt file in the folder. Returns 1 on a match and 0 on a mismatch or any
        /// exception, such as a folder with no .txt or .7z file. When the folder does not exist it
        /// returns 1.
        /// </summary>
        public int ComputeSha256Hash(String directory)
        {
            try
            {
                if (Directory.Exists(directory))
                {
                    DirectoryInfo dir = new DirectoryInfo(directory);
                    FileInfo[] info_txt = dir.GetFiles("*.txt");
                    FileInfo[] info_zip = dir.GetFiles("*.7z");
                    string computedSHAString;
                    string originalSHAValFromFile = string.Empty;
                    string[] shaString;
                    using (SHA256 hash = SHA256.Create())
                    {
                        using (FileStream fs = info_zip[0].Open(FileMode.Open))
                        {
                            fs.Position = 0;
                            byte[] computedHash = hash.ComputeHash(fs);
                            // BitConverter gives dash-separated uppercase hex, for example
                            // "A1-B2-…". Removing the dashes yields "A1B2…", and the file token is
                            // uppercased before comparing.
                            computedSHAString = BitConverter.ToString(computedHash).Replace("-", "");
                            originalSHAValFromFile = File.ReadAllText(info_txt[0].FullName);
                            shaString = originalSHAValFromFile.Split(' ');
                            if (computedSHAString.Equals(shaString[0].ToUpper()))
                            {
                                return 1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
                else
                    return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds the path from a fixed root, an extraction subfolder, the device name and the
        /// latest version. One device name uses the EKE100 version property and every other name
        /// uses the EKE110 one.
        /// </summary>
        private void getFirmwareFilePath(out string firmwareFilePath)
        {
            firmwareFilePath = string.Empty;
            if (connectedDeviceInfo.Name0 == "EKE-100")
            {
                firmwareFilePath = Path.Combine("C:\\KoolProg\\Configurations", "Firmware_Extracted", connectedDeviceInfo.Name0, objEKEData.EKE100_Latest_FirmwareVersion);
            }
            else
            {
                firmwareFilePath = Path.Combine("C:\\KoolProg\\Configurations", "Firmware_Extracted", connectedDeviceInfo.Name0, objEKEData.EKE110_Latest_FirmwareVersion);
            }
        }

        private void ParseBinaryAndShowInfo()
        {
            getFirmwareFilePath(out string firmwareFilePath);
            // Takes the first .zip found. An empty folder makes files[0] throw, and this method
            // does not catch it.
            var files = Directory.GetFiles(firmwareFilePath, "*.zip");
            string filePath = files[0];
            firmwareData = null;
            // The package is unzipped here to validate its layout and keep zipDirName for cleanup,
            // then unzipped again inside OpenEKE100ZipFile for hashing and parsing. firmwareData
            // stays null unless all steps succeed.
            if (objbinaryParserUtils.UnZipFileandExtract(filePath, out zipDirName) == 1 && objbinaryParserUtils.IsValidEKE100Directory(zipDirName))
            {
                if (OpenEKE100ZipFile(filePath, out firmwareData) != 1)
                {
                    firmwareData = null;
                }
            }
        }
    }
}
