/*
 * Checks for newer versions of the application and of device firmware, downloads manifests and
 * packages into a fixed configuration folder, and reports the result through the home page's
 * notification window. ReadFileAndCheckUpdates is the entry point. It refreshes the per-device
 * manifests and their firmware releases, reads the latest gateway and application versions from
 * freshly extracted downloads, and then calls CheckUpdates. CheckUpdates compares those versions
 * with the running assembly and with any setup file already downloaded. Online steps fall back to
 * folders left by earlier downloads when the network is down or a download fails. One shared
 * instance keeps the version strings and the setup file path between calls, and CheckUpdates must
 * set the static window references before compareKPVersions uses them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Xml;
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.T4CClient.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorrevia.T4CClient.Utility
{
    public class CheckForUpdates
    {
        private IController mController = null;
        // Using Lock-based Initialization
        private static readonly object _lock = new object();
        /// <summary>
        /// The shared instance; GetInstance creates it under _lock, so callers that arrive at the
        /// same time on first use all get one object.
        /// </summary>
        private static CheckForUpdates _instance;
        /// <summary>
        /// Set by CheckUpdates before it calls compareKPVersions. compareKPVersions writes to
        /// notificationWindow in its ready-to-install branch, so that branch needs CheckUpdates to
        /// have run first.
        /// </summary>
        private static Notification notificationWindow;
        private static HomePage homePage = null;
        /// <summary>
        /// An empty value or "4.0.0" both mean no known server version. In that case
        /// compareKPVersions takes KoolProg_Latest_SoftwareVersion instead.
        /// </summary>
        private string serverVersion = string.Empty;
        /// <summary>
        /// Filled by updateFilePath from SetupUrl.xml and null when that file has no SetupFilePath
        /// entry. File.Exists(null) returns false, so compareKPVersions then uses the
        /// server-version branch.
        /// </summary>
        private string setupFilePath;
        private string checkOffline;

        /// <summary>
        /// Only the controller from the first call is kept; later calls return the existing
        /// instance and ignore their argument.
        /// </summary>
        public static CheckForUpdates GetInstance(IController mController)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new CheckForUpdates(mController);
                }
                return _instance;
            }
        }
        public bool IsKoolKeyNotificationTriggered = false;
        public bool IsEKE100NotificationTriggered = false;
        public bool IsEKE110NotificationTriggered = false;
        /// <summary>
        /// Latest versions found online, filled by ReadFileAndCheckUpdates. They stay empty until
        /// it runs or when its download steps fail.
        /// </summary>
        public string EKE100_Latest_FirmwareVersion { get; set; } = string.Empty;
        public string EKE110_Latest_FirmwareVersion { get; set; } = string.Empty;
        public string KoolKey_Latest_FirmwareVersion { get; set; } = string.Empty;
        public string KoolProg_Latest_SoftwareVersion { get; set; } = string.Empty;
        /// <summary>
        /// Root of all downloads. Manifests go to JSON_Extracted, per-release firmware to
        /// Firmware_Extracted\&lt;device&gt;\&lt;version&gt;, and whole packages are extracted into
        /// a folder named after the device.
        /// </summary>
        private readonly string defaultConfigPath= @"C:\KoolProg\Configurations";

        // Constructor
        public CheckForUpdates(IController mController)
        {
            this.mController = mController;
        }

        /// <summary>
        /// Deserializes a manifest into Root and returns its LatestVersion. It returns null when
        /// the file is missing or any level of the object is absent; malformed JSON throws from
        /// JsonConvert and is not caught here.
        /// </summary>
        public string GetLatestVersion(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            string json = File.ReadAllText(filePath);
            Root manifest = JsonConvert.DeserializeObject<Root>(json);
            return manifest?.KoolProg?.LatestVersion;
        }

        private void updateFilePath()
        {
            // A relative path, so it resolves against the process's current working directory, not
            // the executable's folder.
            string mSetupUrlPath = "Utility/" + "SetupUrl.xml";
            XmlDocument doc = new XmlDocument();
            doc.Load(mSetupUrlPath);
            XmlNodeList xmlurl = doc.SelectNodes("/UrlPath/add");
            Dictionary<string, string> mapUrl = new Dictionary<string, string>();
            foreach (XmlNode node in xmlurl)
            {
                // A node without a key or value attribute throws NullReferenceException. When a
                // key repeats, the last node's value wins.
                string key = node.Attributes["key"].Value;
                string value = node.Attributes["value"].Value;
                mapUrl[key] = value;
            }
            // TryGetValue sets setupFilePath to null when the dictionary lacks the key, replacing
            // any earlier value.
            mapUrl.TryGetValue("SetupFilePath", out this.setupFilePath);
        }
        /// <summary>
        /// Reports whether the user's chosen reminder delay has passed. A missing file counts as
        /// exceeded, so the user is asked again; the option "Never" leaves the result false.
        /// </summary>
        public void readLaterOptionFile(out bool isDurationExceeded)
        {
            isDurationExceeded = false;
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // The same data folder as Constants.AppDataPath, with a file name that has no
            // extension.
            var filePath = Path.Combine($"{path}" + $"\\Appdata\\KoolProg\\") + "RemindMeOptions";

            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                //Parse the XML file
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath); // Load the XML file

                // If either node is missing, reading InnerText throws NullReferenceException,
                // which this method does not catch.
                XmlNode laterOptionNode = doc.SelectSingleNode("/Root/LaterOption");
                string laterOption = laterOptionNode.InnerText; // Get value

                // Get the Unix timestamp
                XmlNode currentTimeNode = doc.SelectSingleNode("/Root/currentTime");
                string currentTime = currentTimeNode.InnerText;
                if (laterOption != "Never")
                {

                    // A value that fails to parse leaves 0, the Unix epoch. The difference then
                    // becomes very large and the timed options count as exceeded.
                    long.TryParse(currentTime, out long unixTimestamp);
                    // Convert to readable DateTime
                    DateTime dateTimeFromFile = DateTimeOffset.FromUnixTimeSeconds(unixTimestamp).UtcDateTime;
                    DateTime now = DateTime.UtcNow;

                    //calculating machine time and laster option file time
                    TimeSpan timeDifference = now - dateTimeFromFile;
                    // Example: a stored time 5 hours ago with "fourHours" gives 5 > 4, which is
                    // true. With "oneWeek" it gives about 0.2 days > 7, which is false.
                    isDurationExceeded = CheckDurationExceeded(laterOption, timeDifference);
                }
            }
            else
            {
                isDurationExceeded = true;
            }
        }
        /// <summary>
        /// The tests are strict, so exactly 4 hours is not yet exceeded. "Later" always asks again,
        /// and any unlisted text returns false.
        /// </summary>
        private static bool CheckDurationExceeded(string laterOption, TimeSpan timeDifference)
        {
            switch (laterOption)
            {
                case "fourHours":
                    return timeDifference.TotalHours > 4;
                case "oneWeek":
                    return timeDifference.TotalDays > 7;
                case "Later":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// For the application the file is the extracted JSON manifest, and the version is its
        /// LatestVersion. For other devices the version comes from the file name:
        /// "&lt;name&gt;_3.12.5.enc" splits to "3.12.5" and becomes "3.12". A name without '_', or
        /// a second part without '.', throws IndexOutOfRangeException. An empty file name returns
        /// "".
        /// </summary>
        public string GetFWVersion(string device, string innerZipFile)
        {
            string strVersion = string.Empty;
            string fileName = Path.GetFileNameWithoutExtension(innerZipFile);
            if (!string.IsNullOrEmpty(fileName))
            {
                string[] versionParts = fileName.Split('_');
                if (device == "KoolProg")
                {
                    strVersion = GetLatestVersion(innerZipFile);
                }
                else
                {
                    strVersion = versionParts[1];
                    string[] versionNumbers = strVersion.Split('.');
                    strVersion = versionNumbers[0] + "." + versionNumbers[1];
                }
            }
            return strVersion;
        }
        #region Version 8.0 - Changes - Get KoolProg Latest Version 
        public async Task ReadFileAndCheckUpdates()
        {
            try
            {
                // JSON_Extracted is emptied and recreated only when a network is available,
                // because DownloadZipFileForEKEAsync saves manifests into it and WebClient does
                // not create missing folders. Offline, the manifests come from the local fallback
                // instead.
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    ForceDeleteDirectory(Path.Combine(defaultConfigPath, "JSON_Extracted"));
                    Directory.CreateDirectory(Path.Combine(defaultConfigPath, "JSON_Extracted"));
                }
                // Both device steps share one try. An exception from the first, such as the local
                // fallback throwing offline when nothing was downloaded earlier, skips the second,
                // but the catch lets the version step below still run.
                await DownloadEKEFirmwareFileFromDAM("EKE-100");
                await DownloadEKEFirmwareFileFromDAM("EKE-110");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            try
            {
                // The gateway version is read before the application version. If the first throws,
                // KoolProg_Latest_SoftwareVersion stays empty and compareKPVersions then finds no
                // server version.
                KoolKey_Latest_FirmwareVersion = await DownloadFirmwareFileFromDAM("KOOLKEY");
                KoolProg_Latest_SoftwareVersion = await DownloadFirmwareFileFromDAM("KoolProg");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            int result = 0;
            // CheckUpdates returns 1 for an update message, 2 while the updater runs, 3 for no
            // network and 0 otherwise. Only 3 produces a message box here.
            result = await CheckUpdates();
            if (result == 3)
            {
                string msg = "Please check network connection";
                Dorrevia.Utility.MessageBoxDisplay.Show(msg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }

        }
        public async Task<int> CheckUpdates()
        {
            // The Dispatcher used further down needs the WPF Application object, so this waits for
            // it to exist.
            await checkApplicationInitialize();
            int result = 0;
            // The thread culture is taken from the device manager's default language before any
            // message text is built.
            IDeviceMgr mDeviceMgr = new Core.DeviceMgr();
            mDeviceMgr.Init();
            string language;
            mDeviceMgr.GetDefaultLanguage(out language);
            System.Globalization.CultureInfo ci;
            mDeviceMgr.GetLanguageCulture(language, out ci);
            Thread.CurrentThread.CurrentCulture = ci;
            mDeviceMgr.SetCurrentCulture(ci);
            // Get SetupURL.XML Setup file path
            updateFilePath();
            string message = string.Empty;
            // These must be set before compareKPVersions runs in the condition below, because it
            // writes to notificationWindow.
            homePage = HomePage.GetInstance(mController);
            notificationWindow = Notification.GetInstance(homePage, mController);
            bool isInternetAvailable = NetworkInterface.GetIsNetworkAvailable();
            if (!isInternetAvailable)
            {
                result = 3;
            }
            // The && chain stops early, so compareKPVersions runs only when no updater is running.
            // Because isInternetAvailable is tested last, the comparison also runs offline and may
            // delete an outdated setup file. Offline with no updater, result stays 3; offline with
            // the updater running, the else branch replaces 3 with 2.
            if (!IsAutoUpdateApplicationRunning("AutoUpdate") && compareKPVersions(out message) && isInternetAvailable)
            {
                result = 1;
                bool isAutoUpdateRunning = IsAutoUpdateApplicationRunning("AutoUpdate");
                if (!isAutoUpdateRunning && !string.IsNullOrEmpty(message))
                {
                    bool setupExists = System.IO.File.Exists(@"C:\KoolProg_Setup\KoolProg Setup.exe");
                    // The window's properties are set on the UI thread. Awaiting the returned
                    // DispatcherOperation continues only after the delegate has run.
                    await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        notificationWindow.UpdateNoUpdateMessageVisibility();
                        notificationWindow.IsKoolProgUpdateAvailable = !isAutoUpdateRunning;
                        notificationWindow.IsKoolProgUpdateReadyToInstall = (!isAutoUpdateRunning && setupExists);
                        notificationWindow.IsKoolProgUpdateDescription = message;
                        // A message that says the setup is ready to install while the setup exe is
                        // missing from the fixed path clears both flags, so the window offers
                        // neither an update nor an install.
                        if (!setupExists && notificationWindow.IsKoolProgUpdateDescription.Contains("ready to install"))
                        {
                            notificationWindow.IsKoolProgUpdateReadyToInstall = false;
                            notificationWindow.IsKoolProgUpdateAvailable = false;
                        }
                    }));
                    // The notification is activated only when compareKPVersions produced a
                    // non-empty message.
                    homePage.NotificationActivate();
                }
            }
            else if (IsAutoUpdateApplicationRunning("AutoUpdate"))
            {
                result = 2;
            }
            //check for off-line mode.
            if (checkOffline == "4.9.0")
            {
                result = 2;
            }
            return result;
        }
        /// <summary>
        /// Writes the embedded updater into the temp folder as AutoUpdate.exe and starts it. The
        /// process name matches the one IsAutoUpdateApplicationRunning looks for.
        /// </summary>
        public void UpdateKoolProg()
        {
            // GetTempFileName creates an empty file whose folder becomes the target folder. Any
            // old AutoUpdate.exe is deleted, and that empty file is then moved onto the name.
            string tempFile = Path.GetTempFileName();
            string tempExeFile = Path.ChangeExtension(tempFile, ".exe");
            string tempExeFilePath = Path.Combine(Path.GetDirectoryName(tempExeFile), "AutoUpdate.exe");
            //Delete destination file if it exists
            if (File.Exists(tempExeFilePath))
            {
                File.Delete(tempExeFilePath);
            }
            //Rename the source file to the destination file name
            File.Move(tempFile, tempExeFilePath);         
            using (Stream resStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Dorrevia.T4CClient.AutoUpdate.exe"))
            {
                // FileMode.Create truncates the moved empty file before the resource is copied in.
                // A missing resource makes GetManifestResourceStream return null, and CopyTo then
                // throws NullReferenceException.
                using (FileStream fileStream = new FileStream(tempExeFilePath, FileMode.Create))
                {
                    resStream.CopyTo(fileStream);
                }
            }
            Process.Start(tempExeFilePath);
        }
        private async Task checkApplicationInitialize()
        {
            // The worst case is 15 × 500 ms = 7.5 s. After that the method returns without error
            // even if Application.Current is still null.
            int maxRetries = 15; // 15 retries (~7.5 seconds max)
            int delayMilliseconds = 500; // Wait 500ms between checks
            int retryCount = 0;

            while (System.Windows.Application.Current == null && retryCount < maxRetries)
            {
                retryCount++;
                await Task.Delay(delayMilliseconds);
            }
        }
        public bool IsAutoUpdateApplicationRunning(string processName)
        {
            // The name is matched without its ".exe" extension, and any running process with that
            // name counts.
            var instances = Process.GetProcessesByName(processName);
            return instances.Length > 0;
        }

        public bool compareKPVersions(out string message)
        {
            bool isNotificationTrigger = false;
            message = string.Empty;
            string searchString = "is downloaded and ready to install.";
            Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            if (File.Exists(setupFilePath))
            {
                string assemblyVersion;
                // If the version resource cannot be read, "4.0.0" is returned.
                getDownloadedSetupVersion(out assemblyVersion);
                assemblyVersion = string.Format("{0}.{1}", assemblyVersion.Trim(), 0);
                System.Version setupFileVersion = System.Version.Parse(assemblyVersion.Trim()); //using ProductVersion
                string kpVersionString = currentAssembly.GetName().Version.ToString();
                System.Version coreKPVer = new System.Version(kpVersionString);

                int result = setupFileVersion.CompareTo(coreKPVer);
                if (result > 0)
                {
                    // COMPARE-VERSION-RESULT: setupfile.exe version is greater than KoolProg.exe version
                    searchString = "is downloaded and ready to install.";
                    string kpVersion = "Version";
                    assemblyVersion = assemblyVersion.Substring(0, assemblyVersion.Length - 1) + "x";
                    message = kpVersion + " " + assemblyVersion + " " + searchString;
                    notificationWindow.IsKoolProgUpdateReadyToInstall = true;
                    isNotificationTrigger = true;
                }
                else
                {
                    // COMPARE-VERSION-RESULT: setupfile.exe version is not greater than KoolProg.exe version

                    //Delete Setup File
                    System.IO.File.Delete(setupFilePath);
                    // A non-empty message, yet the method returns false, so CheckUpdates shows no
                    // notification.
                    message = "LatestVersion";
                }
            }
            else
            {
                //Get Version from Manifest file
                if (string.IsNullOrEmpty(serverVersion) || serverVersion == "4.0.0")
                {
                    serverVersion = KoolProg_Latest_SoftwareVersion;
                }
                if (!string.IsNullOrEmpty(serverVersion) && (serverVersion != "4.0.0"))
                {
                    string newVersion = serverVersion;
                    // Text that is not a version throws FormatException. It is not caught here and
                    // leaves CheckUpdates.
                    System.Version srvVersion = System.Version.Parse(serverVersion.ToString());
                    string kpVersionString = currentAssembly.GetName().Version.ToString();
                    System.Version kpVer = new System.Version(kpVersionString);
                    // Compare versions                   

                    int result = srvVersion.CompareTo(kpVer);
                    if (result > 0)
                    {
                        // COMPARE-VERSION-RESULT: Server version is greater than KoolProg.exe version
                        searchString = "available. Do you want to update KoolProg?";
                        string kpVersion = "New version";
                        // Replace the last digit with 'x'
                        newVersion = newVersion.Substring(0, newVersion.Length - 1) + "x";
                        message = kpVersion + " " + newVersion + " " + searchString;
                        isNotificationTrigger = true;
                    }
                }
            }
            return isNotificationTrigger;
        }
        private void getDownloadedSetupVersion(out string assemblyVersion)
        {
            try
            {
                FileVersionInfo fvSetupFile = FileVersionInfo.GetVersionInfo(setupFilePath);
                assemblyVersion = fvSetupFile.ProductVersion;
            }
            catch (Exception)
            {
                // If the setup file version cannot be read, fall back to the base version
                assemblyVersion = "4.0.0";
            }
        }
        // Fetching Json file from the Azure blob storage
        public async Task<string> GetJsonPathAsync(string device)
        {
            // Returns the manifest path for the given device. Online, any other device string
            // returns "".
            string jsonFirmwarePath = string.Empty;
            string jsonEKE100FirmwarePath = string.Empty;
            string jsonEKE110FirmwarePath = string.Empty;
            try
            {
           
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        // Define the download locations
                        if (device == "EKE-100")
                        {
                            // WebClient overwrites an earlier copy of the same file under
                            // JSON_Extracted.
                            jsonEKE100FirmwarePath = await DownloadZipFileForEKEAsync("https://configfiles.example/config/eke100_manifest.json", 
                                defaultConfigPath, "EKE100_Manifest.JSON", "JSON_Extracted");
                            jsonFirmwarePath = jsonEKE100FirmwarePath;
                        }
                        if (device == "EKE-110")
                        {
                            jsonEKE110FirmwarePath = await DownloadZipFileForEKEAsync("https://configfiles.example/config/eke110_manifest.json",
                                defaultConfigPath, "EKE110_Manifest.JSON", "JSON_Extracted");
                            jsonFirmwarePath = jsonEKE110FirmwarePath;
                        }
                    }
                    else
                    {
                        Console.WriteLine("No internet connection detected. Using local fallback...");

                        // GetJsonLocalFirmwarePath throws when nothing local exists. Throws from
                        // this call and from the ones in the catch blocks below are not caught
                        // here and reach the caller.
                        jsonFirmwarePath = GetJsonLocalFirmwarePath(device);
                    }

            }
            catch (WebException)
            {
                Console.WriteLine("Download failed due to network issue. Using local fallback...");
                jsonFirmwarePath = GetJsonLocalFirmwarePath(device);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Unexpected error: {ex.Message}");
                jsonFirmwarePath = GetJsonLocalFirmwarePath(device);
            }

           return jsonFirmwarePath;

        }
        // Fetching the Model file from the DAM
        public async Task DownloadEKEFirmwareFileFromDAM(string device)
        {
            string json = string.Empty;
            // Called outside the try, so a failure to find a manifest reaches
            // ReadFileAndCheckUpdates.
            var manifestJsonPath = await GetJsonPathAsync(device);
            try
            {
                // An empty path, returned for an unknown device, makes ReadAllText throw, and the
                // catch below logs it.
                json = File.ReadAllText(manifestJsonPath);
                // Configure deserialization settings
                List<JsonParserModel> manifests = JsonConvert.DeserializeObject<List<JsonParserModel>>(json)
                                   ;
                // Find manifests for the device
                var matchingManifests = manifests.Where(m => m.ControllerFamily == device);
                
                    foreach (var manifestMatch in matchingManifests)
                    {
                        foreach (var release in manifestMatch.Releases)
                        {
                            string version = release.Key;
                            ReleaseInfo releaseInfo = release.Value;
                            // Example: release key "2.1.0" gives folder
                            // Firmware_Extracted\<device>\2.1.0 holding <device>_2_1_0.zip.
                            string baseDownloadFolder = Path.Combine(defaultConfigPath, "Firmware_Extracted", device);

                            // Create version folder
                            string versionFolder = Path.Combine(baseDownloadFolder, version);
                            string versionFolderName = version.Replace('.', '_');

                            // Construct actual file path
                            string firmwareFilePath = Path.Combine(versionFolder, device + "_" + versionFolderName + ".zip");


                            // Check and create folder
                            if (!Directory.Exists(versionFolder))
                            {
                                Directory.CreateDirectory(versionFolder);
                                try
                                {
                                    // Download the binary file
                                    using (var client = new System.Net.Http.HttpClient())
                                    {
                                        byte[] data = await client.GetByteArrayAsync(releaseInfo.PackageUrl);
                                        File.WriteAllBytes(firmwareFilePath, data);
                                    }
                                    // Extract with overwrite
                                    ExtractZipOverwrite(firmwareFilePath, Path.Combine(baseDownloadFolder, versionFolder));
                                }
                                catch
                                {
                                    // The partial folder is removed so the next run tries again.
                                    // The rethrow reaches the outer catch, which logs it and skips
                                    // the remaining releases.
                                    TryDeleteDirectory(versionFolder);
                                    throw;
                                }
                            }

                        }
                    }
            }
            catch (Exception ex)
            {

                Console.WriteLine("Error reading manifest: " + ex.Message);
            }
        }
        /// <summary>
        /// Extracts every entry into extractPath, replacing files that already exist, and deletes
        /// the zip afterwards.
        /// </summary>
        public static void ExtractZipOverwrite(string zipPath, string extractPath)
        {
            Directory.CreateDirectory(extractPath);
            string fullExtractPath = Path.GetFullPath(extractPath);
            // The trailing separator makes the prefix test below reject a sibling such as
            // "...\2.1.0x" when the base is "...\2.1.0".
            if (!fullExtractPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                fullExtractPath += Path.DirectorySeparatorChar;
            }

            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string destinationFile = Path.GetFullPath(Path.Combine(fullExtractPath, entry.FullName));
                    if (!destinationFile.StartsWith(fullExtractPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // Entries extracted before this one stay on disk, and the zip is not
                        // deleted.
                        throw new IOException("Zip entry '" + entry.FullName + "' is outside the extraction folder.");
                    }

                    // Create directories if needed
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationFile));

                    // Remove existing file if it exists
                    if (File.Exists(destinationFile))
                    {
                        // ExtractToFile without its overwrite flag throws when the target exists,
                        // so the old file is removed first.
                        File.Delete(destinationFile);
                    }

                    // Extract and overwrite
                    entry.ExtractToFile(destinationFile);
                }
            }
            //Delete the Json Firmware .zip after extracting , we don't need it
            File.Delete(zipPath);
        }
        /// <summary>
        /// Takes the first ".json" file for the application and the first ".enc" file for other
        /// devices. The order of Directory.GetFiles is not defined, and an empty match throws
        /// IndexOutOfRangeException.
        /// </summary>
        public async Task<string> DownloadFirmwareFileFromDAM(string device)
        {
            string strVersion = string.Empty;
            string innerZipFile = string.Empty;
            string extractedZipFilePath = await GetFirmwarePathAsync(device);
            if (device == "KoolProg")
            {
                innerZipFile = Directory.GetFiles(extractedZipFilePath, "*.json")[0];
                strVersion = GetFWVersion(device, innerZipFile);
            }
            else
            {
                innerZipFile = Directory.GetFiles(extractedZipFilePath, "*.enc")[0];
                strVersion = GetFWVersion(device, innerZipFile);
            }
            return strVersion;

        }
        // Method to get the next version path for current version of EKE
        public string GetNextVersion(JsonParserModel manifest, System.Version currentVersion)
        {
            // UpgradePath is keyed by System.Version. The result is null when it has no entry for
            // currentVersion.
            if (manifest.UpgradePath.TryGetValue(currentVersion, out string nextVersion))
            {
                return nextVersion; // Return the next version's path
            }
            return null; // No valid upgrade path found
        }
        // Fetching Firmware file from the Local/Azure blob storage
        public async Task<string> GetFirmwarePathAsync(string device)
        {
            // Online, the package is downloaded and extracted into defaultConfigPath\<device>.
            // Offline, the same folder from an earlier run is used. Online with an unknown device,
            // "" is returned.
            string firmwarePath = string.Empty;

            try
            {
                
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        if (device == "KoolProg")
                        {
                            firmwarePath = await DownloadZipFileAsync("https://downloads.example/software/latest/584615/ID558836007346-0101.zip", defaultConfigPath,
                                "KoolProg_AutoUpdate.zip", device);
                            Console.WriteLine($"KoolProg Firmware downloaded successfully: {firmwarePath}");
                        }
                        if (device == "KOOLKEY")
                        {
                            firmwarePath = await DownloadZipFileAsync("https://downloads.example/software/latest/563945/ID547733185360-0101.zip", defaultConfigPath,
                                "KoolKeyFW.zip", device);
                            Console.WriteLine($"KoolKey Firmware downloaded successfully: {firmwarePath}");
                        }
                    }
                    else
                    {
                        Console.WriteLine("No internet connection detected. Using local fallback...");
                        
                        firmwarePath = GetLocalFirmwarePath(device);
                    }

            }
            catch (WebException)
            {
                Console.WriteLine("Download failed due to network issue. Using local fallback...");
                // GetLocalFirmwarePath throws FileNotFoundException when no earlier extraction
                // exists, and that is not caught here.
                firmwarePath = GetLocalFirmwarePath(device);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Unexpected error: {ex.Message}");
                firmwarePath = GetLocalFirmwarePath(device);

            }
            return firmwarePath;
        }
        public async Task<string> DownloadZipFileForEKEAsync(string FirmwareFownloadpath, string configpath, string filename, string downloadPath)
        {
            // Define the download locations
            string url = FirmwareFownloadpath;
            // The folder must already exist; ReadFileAndCheckUpdates creates it.
            string jsonFilePath = System.IO.Path.Combine(configpath, downloadPath, filename);
            using (WebClient client = new WebClient())
            {
                await client.DownloadFileTaskAsync(new Uri(url), jsonFilePath);
            }
            return jsonFilePath;

        }
        private string GetJsonLocalFirmwarePath(string device)
        {
            string json_file_path = Path.Combine(defaultConfigPath, "Firmware_Extracted", device);
            string latestZipFile = string.Empty;
            // Only top-level ".zip" files count, and the newest by last write time wins.
            if (!Directory.Exists(json_file_path))
            {
                throw new DirectoryNotFoundException($"Firmware folder not found at {json_file_path}");
            }

            // Ensure the folder exists before searching
            if (Directory.Exists(json_file_path))
            {
                string[] zipFiles = Directory.GetFiles(json_file_path, "*.zip", SearchOption.TopDirectoryOnly);

                if (zipFiles.Length == 0)
                {
                    throw new FileNotFoundException($"No zip files found in {json_file_path}");
                }
                // find latest zip file
                latestZipFile = zipFiles.OrderByDescending(f => System.IO.File.GetLastWriteTime(f)).First();
                Console.WriteLine($"Local firmware found at: {latestZipFile}");
                return latestZipFile;
            }
            else
            {
                throw new FileNotFoundException($"Json file not found at {json_file_path}");
            }
        }

        public async Task<string> DownloadZipFileAsync(string FirmwareFownloadpath, string configpath, string filename, string downloadPath)
        {
            // Define the download locations
            string url = FirmwareFownloadpath;
            string zipFilePath = Path.Combine(configpath, filename);
            string extractPath = Path.Combine(configpath, downloadPath);
            using (WebClient client = new WebClient())
            {
                await client.DownloadFileTaskAsync(new Uri(url), zipFilePath);
            }
            try
            {
                // ZipFile.ExtractToDirectory throws when a target file exists, so the previous
                // extraction is removed first.
                ForceDeleteDirectory(extractPath);
                // Extract the ZIP file
                System.IO.Compression.ZipFile.ExtractToDirectory(zipFilePath, extractPath);
                // Delete the ".zip" file after extraction
                ForceDeleteDirectory(zipFilePath);

            }
            catch (Exception ex)
            {
                // Extraction errors are only shown to the user. extractPath is still returned, and
                // a caller searching it may then find it empty or missing.
                System.Windows.MessageBox.Show("Extraction failed: " + ex.Message);
            }
            return extractPath;

        }
        // Local fallback method
        private string GetLocalFirmwarePath(string device)
        {
            // The last download of this device was extracted here by DownloadZipFileAsync.
            string firmwarePath = Path.Combine(defaultConfigPath, device);
            if (Directory.Exists(firmwarePath))
            {
                Console.WriteLine($"Local firmware found at: {firmwarePath}");
                return firmwarePath;
            }
            else
            {
                throw new FileNotFoundException($"Local firmware not found at {firmwarePath}");
            }
        }
        /// <summary>
        /// Accepts a file or a folder. For a file whose parent folder name contains
        /// "Firmware_Extracted", that folder is removed too. Failures appear in a message box
        /// instead of being thrown.
        /// </summary>
        public void ForceDeleteDirectory(string path)
        {
            try
            {
                if (File.Exists(path) == true)
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    TryDeleteFile(path);
                    string folderPath = Path.GetDirectoryName(path);
                    if (Directory.Exists(folderPath) == true)
                    {
                        var folderName = new DirectoryInfo(folderPath);
                        if (folderName.Name.Contains("Firmware_Extracted") == true)
                        {
                            DeleteDirectoryContents(folderPath);
                            TryDeleteDirectory(folderPath);
                        }
                    }
                }
                else if (Directory.Exists(path) == true)
                {
                    DeleteDirectoryContents(path);
                    TryDeleteDirectory(path);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Failed to delete folder: " + ex.Message);
            }

        }

        /// <summary>
        /// Clears directory attributes so read-only flags do not block the later Directory.Delete.
        /// Files are deleted one by one, and the empty folders are left for TryDeleteDirectory.
        /// </summary>
        private void DeleteDirectoryContents(string path)
        {
            // Remove attributes from all files and directories within the folder
            foreach (var dir in Directory.GetDirectories(path, "*", SearchOption.AllDirectories))
            {
                var dirInfo = new DirectoryInfo(dir);
                dirInfo.Attributes = FileAttributes.Normal;
            }

            foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                TryDeleteFile(file);
            }
        }

        private void TryDeleteFile(string file)
        {
            try
            {
                File.SetAttributes(file, FileAttributes.Normal);
                // Collecting and waiting for finalizers lets unreachable objects release file
                // handles before the delete is tried.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Up to five attempts with 200 ms after each IOException, about 1 s at worst.
                // Other exceptions end the loop through the outer catch, and the file may remain.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        File.Delete(file);
                        if (File.Exists(file) == false)
                        {
                            break;
                        }
                    }
                    catch (IOException)
                    {
                        // Retry after a delay
                        System.Threading.Thread.Sleep(200);
                    }
                }
            }
            catch
            {
                // Swallow exceptions and continue
            }
        }

        private void TryDeleteDirectory(string path)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Five attempts with 300 ms after each IOException; the method returns silently if the
            // folder still exists. Other exceptions, such as UnauthorizedAccessException,
            // propagate to the caller.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    Directory.Delete(path, true);
                    if (!Directory.Exists(path)) return;
                }
                catch (IOException)
                {
                    Thread.Sleep(300);
                }
            }
        }
        #endregion
    }
}
