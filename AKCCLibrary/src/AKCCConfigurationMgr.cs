/*
 * Reads, edits and writes controller configurations, and talks to the connected controller through
 * the comm object held in objIUSBMyk. A .cbk configuration is a zip holding SETTINGS.BCK
 * (parameter values as JSON) and CHKSUMS.MD5. For one mName0 model, called the OPMODE model below,
 * it also holds OPMODE.JSO with two OEM value sets. The .cbk is unpacked under BCKFILE\<name>\
 * beside the file by the extractor from SetCBKObject, edited there and rebuilt by
 * createAKCCBackupFile, while .xml files go to a CommonFeatures helper. Init must run first,
 * because it creates that helper and the visibility evaluator; SetCommObject, SetCBKObject and
 * SetParameterCollection then supply the comm object, the extractor and the alarm list.
 * mParameterCollection, the extracted file paths and the selected column are the state most
 * methods share, and device identification fills mName1 to mName4, which later reads and writes
 * use to address the controller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AKCCLibrary {
    /// <summary>
    /// Public methods mostly return int status codes: 1 for success, and 0 or a negative code
    /// otherwise. Interface members this class does not support throw the nested exception type
    /// declared below.
    /// </summary>
    public class AKCCConfigurationMgr : Base2, IDYConfigurationMgr {
        /// <summary>
        /// Set by SetCommObject, handed to the comm object's Init during connection and
        /// identification, and returned unchanged by GetCommKey.
        /// </summary>
        private string mCommKey = string.Empty;
        private int mBaudrate = 0;
        private IDAMgr mDAMgr = null;
        private IExtractCBK mExtractCBK = null;
        public IUSBMyK objIUSBMyk { get; set; } = null;
        private string mUserName = string.Empty;
        private string mDeviceKey = string.Empty;
        /// <summary>
        /// Starts at 1 and is replaced by the MODBUSADDRESS setting in GetModbusSettingsValues;
        /// DeviceIdentification copies it into mName4 before reading the identification block.
        /// </summary>
        private uint mDeviceAddress = 1;
        /// <summary>
        /// Filled from the PROTOCOL setting. DeviceIdentification and ResetActiveAlarms compare it
        /// with "MYK" to choose between the node-ID path and the other path.
        /// </summary>
        private string Protocol = string.Empty;
        private string mCommName = string.Empty;
        private string mProtocolName = string.Empty;
        private string mCommPort = string.Empty;
        /// <summary>
        /// Rebuilt on every GetModbusSettingsValues call and passed whole to the comm object's
        /// Init, so changed settings take effect on the next connect or identification.
        /// </summary>
        private Dictionary<string, string> mModbusSettings = null;
        /// <summary>
        /// The DataTable serves only as an expression evaluator through Compute in setEnumRule; it
        /// never holds rows.
        /// </summary>
        private readonly DataTable mExpressionEval = new();
        /// <summary>
        /// Caches the rule list built by getRuleFromCollection per parameter key, so the whole
        /// collection is scanned only on the first request for a key.
        /// </summary>
        private readonly Dictionary<string, string[]> mEnumVisibilityRules = new();
        private string mBCKFileName = string.Empty;
        private string mJSOFileName = string.Empty;
        private string mChksumFileName = string.Empty;
        private string mXmlFilename = string.Empty;
        /// <summary>
        /// Code number confirmed in the input dialog. It starts empty rather than null, which
        /// matters for GetFullCodeNumber.
        /// </summary>
        private string mFullCodeNumber = string.Empty;
        /// <summary>
        /// The selected column ("OEM Set1", "OEM Set2", "FactoryResetAllColumns" or anything else
        /// for the plain value) and an optional copy target. They steer AutoSave, OpenConfiguration
        /// and updateValuesInCollection.
        /// </summary>
        private string mColumnName = string.Empty;
        private string mCopyToOEM = string.Empty;
        /// <summary>
        /// PNUs, as strings, whose alarm value has already been lent to other parameters by
        /// GetReadStatusByPNU. It is emptied only in Init.
        /// </summary>
        private List<string> PNUList = new();
        /// <summary>
        /// The current parameter set. It is assigned by OpenConfiguration, CreateNewConfiguration
        /// or SetParameterCollection, and most read, write and rule methods use it without a null
        /// check.
        /// </summary>
        Dictionary<string, IParameter> mParameterCollection = null;
        /// <summary>
        /// Stored by SetCommObject. Several methods cast it to IUSBMyK when objIUSBMyk is still
        /// null, and IsOnlineDevice tests it.
        /// </summary>
        private ICommObject mCommObject = null;
        /// <summary>
        /// Alarm keys read from the status-info XML in SetParameterCollection. It stays null until
        /// then, and GetReadStatusByPNU iterates it for BIT parameters.
        /// </summary>
        private string[] mAlarmList = null;

        private string mCBKFilePath = string.Empty;

        public IRS232ModbusRTU objIRS232ModbusRTU { get; set; } = null;

        /// <summary>
        /// Scratch map of parameter key to value text built by readQuickSetupFile. Each quick-setup
        /// pass applies it and clears it before moving to the next parameter.
        /// </summary>
        private Dictionary<string, string> mTempQWCollection = new Dictionary<string, string>();
        private List<string> QWSettingParamList = new List<string>();
        /// <summary>
        /// Last SETTINGS.BCK and OPMODE.JSO contents loaded by AutoSave, OpenConfiguration,
        /// SaveParametersInFileOffline or updateCollectionForOEMs; they are serialised back by
        /// AutoSave.
        /// </summary>
        private AKCCBackup.BackupData objBCKFileParser { get; set; }
        private AKCCBackup.Root jsoFileParser { get; set; }

        private CommonFeatures mCommonFeatureAKCC;
        /// <summary>
        /// Static, so the bit rate found by one instance's DeviceIdentification is the one every
        /// instance's ConnectDevice(string, …) overload opens with.
        /// </summary>
        private static int IdentifiedBaudRate;
        private VisibilityRule mVisibilityRuleAKCC;
        /// <summary>
        /// Its Message is fixed text, so callers get the same message from every unsupported
        /// member.
        /// </summary>
        public class NotImplementedForAKCCException : Exception {
            public override string Message {
                get { return "The interface not implemented in AKCCLibrary"; }
            }
        }

        public AKCCConfigurationMgr() {

        }

        public AKCCConfigurationMgr(IUSBMyK _objUSBMyk) {
            objIUSBMyk = _objUSBMyk;
        }
        /// <summary>
        /// Returns true only for a non-empty path naming an existing file with at least one byte. A
        /// zero-length file therefore counts as missing, and callers treat an empty .cbk the same
        /// as an absent one.
        /// </summary>
        public static bool VerifyFile(string FilePath) {
            bool Outcome = false;
            if (!(string.IsNullOrEmpty(FilePath))) {
                if (File.Exists(FilePath)) {
                    FileInfo objFileInfo = new FileInfo(FilePath);
                    if ((objFileInfo.Length > 0)) {
                        Outcome = true;
                    }
                }
            }
            return Outcome;
        }

        /// <summary>
        /// The first branch is taken only for an existing, non-empty path whose extension is
        /// exactly ".cbk"; the comparison is case-sensitive, so ".CBK" goes to the common-features
        /// helper. In that branch, checksums are computed from the SETTINGS.BCK and OPMODE.JSO
        /// already extracted beside the file, and written into the CHKSUMS.MD5 of the same folder.
        /// </summary>
        public int AddCheckSumValue(string ConfigFilePath) {
            int outcome = 0;
            string configExt = Path.GetExtension(ConfigFilePath);
            if (VerifyFile(ConfigFilePath) && configExt == ".cbk") {
                string CheckSumValue = string.Empty;
                string jsoCheckSum = string.Empty;
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ConfigFilePath);
                string directoryPath = Path.GetDirectoryName(ConfigFilePath);
                // For C:\p\cfg.cbk these become C:\p\BCKFILE\cfg\SETTINGS.BCK and
                // C:\p\BCKFILE\cfg\OPMODE.JSO. The fields keep the paths for later calls on the
                // same configuration.
                mBCKFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "SETTINGS.BCK");
                mJSOFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "OPMODE.JSO");
                AddCheckSumValue_Backup(mBCKFileName, mJSOFileName, out CheckSumValue, out jsoCheckSum);
                // An empty checksum means nothing was hashed. In that case no CHKSUMS.MD5 is
                // written and 0 is returned.
                if (!string.IsNullOrEmpty(CheckSumValue)) {
                    outcome = SaveCheckSumValue(CheckSumValue, jsoCheckSum, ConfigFilePath);
                }
            } else {
                outcome = mCommonFeatureAKCC.AddCheckSumValue(ConfigFilePath);
            }

            return outcome;
        }


        /// <summary>
        /// Both outputs start empty and stay empty when ConfigFilePath is null or empty; callers
        /// use an empty CheckSumValue as the signal that nothing was hashed.
        /// </summary>
        private void AddCheckSumValue_Backup(string ConfigFilePath, string JsoFilePath, out string CheckSumValue, out string JsoChecksumvalue) {
            CheckSumValue = string.Empty;
            JsoChecksumvalue = string.Empty;
            if (!(string.IsNullOrEmpty(ConfigFilePath))) {
                CalculateCheckSumValue(ConfigFilePath, JsoFilePath, out CheckSumValue, out JsoChecksumvalue);
            }
        }

        /// <summary>
        /// Returns 1 without any comparison when the project has no Name0 or no DeviceKey.
        /// Otherwise the Name0 → Name1 → Name2 chain decides: 1 for compatible, 0 when Name1 or
        /// Name2 is missing on either side, -800 for a Name0 or Name1 mismatch and -804 for a Name2
        /// mismatch.
        /// </summary>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey) {
            int Result = 1;
            if (!string.IsNullOrEmpty(Projectinfo.Name0) && !string.IsNullOrEmpty(Projectinfo.DeviceKey)) {
                Result = checkName0Name1Name2(Projectinfo, Controllerinfo, Result);
            }
            return Result;
        }

        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter) {
            // The dialog filter format is label|pattern pairs, so two choices are offered, XML
            // first and then CBK.
            Dialogfilter = "XML File (*.xml)|*.xml|CBK File (*.cbk)|*.cbk";
            return 1;
        }

        /// <summary>
        /// SAVE returns every parameter whose ReadOnly is not 1. DOWNLOAD enables programming and
        /// then requests Id_1056805 = 1. Id_1056805 must be in the collection, because parameter is
        /// used without a null check. Any other Operation returns 0 with an empty result.
        /// </summary>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset) {
            int result = 0;
            IParameter parameter = null;
            ParametersToFactoryReset = new Dictionary<string, IParameter>();
            if (Operation == "SAVE") {
                foreach (string key in mParameterCollection.Keys) {
                    mParameterCollection.TryGetValue(key, out parameter);
                    if (parameter.ReadOnly != 1) {
                        ParametersToFactoryReset.Add(key, parameter);
                    }
                }

                result = 1;
            }
            else if (Operation == "DOWNLOAD") {
                EnableParameterProgramming();
                mParameterCollection.TryGetValue("Id_1056805", out parameter);
                parameter.Value = 1;
                ParametersToFactoryReset.Add("Id_1056805", parameter);
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Name0 is compared case-insensitively by upper-casing both sides, so Controllerinfo.Name0
        /// must not be null. Name1 in the next step is compared exactly.
        /// </summary>
        public int checkName0Name1Name2(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, int result) {
            if (Projectinfo.Name0.ToUpper() == Controllerinfo.Name0.ToUpper()) {
                if (!string.IsNullOrEmpty(Projectinfo.Name1) && !string.IsNullOrEmpty(Controllerinfo.Name1)) {
                    result = checkName1Name2(Projectinfo, Controllerinfo, result);
                }
                else {
                    result = 0;
                }
            }
            else {
                result = -800;
            }
            return result;
        }

        /// <summary>
        /// Name1 must match including case. Only then, and only when both sides carry a Name2, does
        /// the numeric Name2 check run.
        /// </summary>
        public int checkName1Name2(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, int result) {
            if (Projectinfo.Name1 == Controllerinfo.Name1) {
                if (!string.IsNullOrEmpty(Projectinfo.Name2) && !string.IsNullOrEmpty(Controllerinfo.Name2)) {
                    result = checkName2(Projectinfo, Controllerinfo, result);
                }
                else {
                    result = 0;
                }

            }
            else {
                result = -800;
            }
            return result;
        }

        /// <summary>
        /// Both Name2 values are converted before the extension is looked at, so a malformed Name2
        /// throws even for a .BIN key. When the project's DeviceKey ends in .BIN in any case, the
        /// result is 1 without comparing the numbers.
        /// </summary>
        public int checkName2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result) {
            int projectInfoNum = convertStringWithDecimalToInt(mProjectInfo.Name2);
            int controllerInfoNum = convertStringWithDecimalToInt(mConnectedDeviceInfo.Name2);
            string cbkExtension = Path.GetExtension(mProjectInfo.DeviceKey);
            if (!(cbkExtension.ToUpper().Equals(".BIN"))) {
                if (projectInfoNum == controllerInfoNum) {
                    result = 1;
                }
                else {
                    result = -804;
                }
            }
            else {
                result = 1;
            }
            return result;
        }
        /// <summary>
        /// All dots are removed and then the last character is dropped before parsing. For example
        /// "1.23" → "123" → "12" → 12, so "1.23" and "1.24" both give 12 and compare equal in
        /// checkName2. A one-character value leaves an empty string, and Int32.Parse throws.
        /// </summary>
        private int convertStringWithDecimalToInt(string Value) {
            int result = -1;
            string s = Value.Replace(".", string.Empty);
            s = s.Substring(0, s.Length - 1);
            result = Int32.Parse(s);
            return result;
        }
        /// <summary>
        /// Writes CHKSUMS.MD5 as compact JSON, a list of file-name and checksum objects, replacing
        /// any existing file. When the extracted folder is missing, the extractor unpacks
        /// mDeviceKey and sets all three path fields; otherwise only the checksum path is rebuilt.
        /// Returns 0 when the checksum or the path is empty, or the path does not contain ".cbk".
        /// </summary>
        private int SaveCheckSumValue(string CheckSumValue, string JsoCheckSumValue, string ConfigFilePath) {
            int Outcome = 0;
            if (!string.IsNullOrEmpty(CheckSumValue) && !string.IsNullOrEmpty(ConfigFilePath) && ConfigFilePath.Contains(".cbk")) {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ConfigFilePath);
                string directoryPath = Path.GetDirectoryName(ConfigFilePath);
                string combinePath = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension);
                if (!(Directory.Exists(combinePath))) {
                    mExtractCBK.ParseCBKFile(mDeviceKey, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                }
                else {
                    mChksumFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "CHKSUMS.MD5");
                }

                List<AKCCBackup.ChecksumData> checkSum = new List<AKCCBackup.ChecksumData>();
                // The OPMODE model's list has two entries, SETTINGS.BCK then OPMODE.JSO; other
                // models get only the SETTINGS.BCK entry.
                if((mName0.ToUpper() == ("AK-CC25".ToUpper()))) {
                    checkSum = new List<AKCCBackup.ChecksumData>() {
                    new AKCCBackup.ChecksumData() {FileName = "SETTINGS.BCK", MD5Checksum = CheckSumValue },
                    new AKCCBackup.ChecksumData() {FileName = "OPMODE.JSO", MD5Checksum=JsoCheckSumValue}
                };
                }
                else {
                    checkSum.Add(new AKCCBackup.ChecksumData() { FileName = "SETTINGS.BCK", MD5Checksum = CheckSumValue });
                }
                var checkSumdata = JsonConvert.SerializeObject(checkSum, Newtonsoft.Json.Formatting.None);
                File.WriteAllText(mChksumFileName, checkSumdata);
                Outcome = 1;
            }
            return Outcome;
        }

        /// <summary>
        /// Returns 1 whenever filePath is non-empty, even if neither extension branch matches; in
        /// that case both checksums stay empty. A .cbk is hashed from its SETTINGS.BCK zip entry
        /// without extracting anything. A .bck is hashed from the file on disk, and for the OPMODE
        /// model the JSO file at jsoFilePath is hashed as well.
        /// </summary>
        private int CalculateCheckSumValue(string filePath, string jsoFilePath, out string CheckSumValue, out string JsoCheckSumValue) {
            int Outcome = 0;
            CheckSumValue = string.Empty;
            JsoCheckSumValue = string.Empty;
            if (!string.IsNullOrEmpty(filePath)) {
                string SystemFileExtension = Path.GetExtension(filePath);
                string JsonFileExtension = Path.GetExtension(jsoFilePath);
                string CaculatedCheckSumValue = string.Empty;
                if (SystemFileExtension.ToLower() == ".cbk") {
                    Path.ChangeExtension(filePath, ".zip");
                    ZipArchive contents = ZipFile.OpenRead(filePath);
                    // GetEntry returns null when the archive has no SETTINGS.BCK, and entry.Open
                    // then throws out of this method.
                    ZipArchiveEntry entry = contents.GetEntry(@"SETTINGS.BCK");
                    MD5 md5 = MD5.Create();
                    var filestream = entry.Open();
                    var hash = md5.ComputeHash(filestream);
                    filestream.Close();
                    md5.Dispose();
                    contents.Dispose();
                    // BitConverter.ToString gives uppercase hex separated by dashes, such as
                    // "AB-01-FF". Removing the dashes and lowering gives "ab01ff", the same format
                    // GenerateMD5Hash produces, so the two can be compared as plain strings.
                    CaculatedCheckSumValue = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
                }
                else if (SystemFileExtension.ToLower() == ".bck" || JsonFileExtension.ToLower() == "jso") {
                    if (mName0 == "AK-CC25") {
                        JsoCheckSumValue = GenerateMD5Hash(jsoFilePath);
                    }
                    CaculatedCheckSumValue = GenerateMD5Hash(filePath);
                }
                CheckSumValue = CaculatedCheckSumValue;
                Outcome = 1;
            }
            return Outcome;
        }

        /// <summary>
        /// Streams the file through MD5 and returns 32 lowercase hex characters; the using blocks
        /// dispose both the hasher and the stream. A missing file makes File.OpenRead throw to the
        /// caller.
        /// </summary>
        public string GenerateMD5Hash(string filePath) {
            string hashValue = string.Empty;
            using (MD5 md5 = MD5.Create()) {
                using (var stream = File.OpenRead(filePath)) {
                    byte[] hash = md5.ComputeHash(stream);
                    hashValue = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
                }
            }
            return hashValue;
        }

        public int AddFactoryResetParameters() {
            return 1;
        }

        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// Saves one edited value into the open configuration file and into mParameterCollection.
        /// The guards return -13 for an empty name, -14 for an empty value, -4 when mDeviceKey is
        /// unset, -5 when its folder is missing and -11 when the file is missing or empty. A .cbk
        /// is edited through its extracted JSON files; any other extension is handed to the
        /// common-features helper.
        /// </summary>
        public int AutoSave(string ParameterName, string ParameterValue) {
            int result = 0;
            if (!string.IsNullOrEmpty(ParameterName)) {
                if (!string.IsNullOrEmpty(ParameterValue)) {
                    if (!string.IsNullOrEmpty(mDeviceKey)) {
                        string directory = Path.GetDirectoryName(mDeviceKey);
                        if (Directory.Exists(directory)) {
                            if (File.Exists(mDeviceKey) && new FileInfo(mDeviceKey).Length > 0) {
                                string extention = System.IO.Path.GetExtension(mDeviceKey)?.ToLower();
                                if (extention == ".cbk") {
                                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(mDeviceKey);
                                    string directoryPath = Path.GetDirectoryName(mDeviceKey);
                                    string combinePath = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension);
                                    // Without the extracted BCKFILE\<name> folder, the .cbk is
                                    // unpacked first, which also sets mBCKFileName, mJSOFileName
                                    // and mChksumFileName.
                                    if (!(Directory.Exists(combinePath))) {
                                        mExtractCBK.ParseCBKFile(mDeviceKey, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                                    }
                                    else if (mColumnName == "OEM Set1" || mColumnName == "OEM Set2" || mCopyToOEM == "OEM Set1" || mCopyToOEM == "OEM Set2") {
                                        mJSOFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "OPMODE.JSO");
                                    }
                                    else {
                                        mBCKFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "SETTINGS.BCK");
                                        // BCKFILE already exists, but SETTINGS.BCK is missing (possibly deleted / corrupt)
                                        // Delete the folder and re-extract so we have a valid SETTINGS.BCK to write to
                                        if (!File.Exists(mBCKFileName)) {
                                            // A folder left without SETTINGS.BCK cannot be edited,
                                            // so it is removed, with attributes reset so that
                                            // read-only files can be deleted, and then extracted
                                            // again.
                                            mCommonFeatureAKCC.DeleteDirectoryWithAttributesReset(combinePath);
                                            mExtractCBK.ParseCBKFile(mDeviceKey, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                                        }
                                    }
                                    mBCKFileName = mName0 == "AK-CC25" && mColumnName == "OEM Set1" || mColumnName == "OEM Set2" || mCopyToOEM == "OEM Set1" || mCopyToOEM == "OEM Set2" ? mJSOFileName : mBCKFileName;
                                    // FileShare.ReadWrite lets the file be opened while another
                                    // handle has it open for writing. The using blocks close this
                                    // handle before File.WriteAllText rewrites the same file
                                    // below.
                                    using (FileStream fileStream = new FileStream(mBCKFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                                        using (StreamReader sr = new StreamReader(fileStream)) {
                                            try {
                                                var rawData = sr.ReadToEnd();
                                                var jObj = JObject.Parse(rawData);
                                                // For the OPMODE model the same text is deserialised
                                                // into both the operation-mode model and the backup
                                                // model. Which of the two is serialised back is
                                                // decided later by whether OperationMode is
                                                // non-null.
                                                if(mName0 == "AK-CC25") {
                                                    jsoFileParser = JsonConvert.DeserializeObject<AKCCBackup.Root>(jObj.ToString());
                                                }
                                                objBCKFileParser = JsonConvert.DeserializeObject<AKCCBackup.BackupData>(jObj.ToString());
                                            }
                                            catch (Exception ex) {
                                                Console.WriteLine(ex.Message);
                                                result = -1;
                                                return result;
                                            }

                                        }
                                    }
                                    // Keys containing '#' skip the file write but still reach
                                    // updateValuesInCollection below. Other keys must look like
                                    // Id_<number>: "Id_1234" splits on '_' to "1234" → 1234. A key
                                    // without '_', or with a non-number after it, throws.
                                    if (!ParameterName.Contains("#")) {
                                        int uniqueID = int.Parse(ParameterName.Split('_')[1]);
                                        AKCCBackup.ParameterData parameterData = null;
                                        AKCCBackup.OperationModeEntry operationModeEntry = null;
                                        // For OEM columns the entry is looked up in OPMODE.JSO by
                                        // UniqueID, but only if that file had an OperationMode
                                        // section. Otherwise both lookups stay null and nothing is
                                        // written to the file.
                                        if ((mColumnName == "OEM Set1" || mColumnName == "OEM Set2" || mCopyToOEM == "OEM Set1" || mCopyToOEM == "OEM Set2") && jsoFileParser.OperationMode!=null) {
                                            // Write to Operation Mode (OEM Set1/Set2)
                                            operationModeEntry = jsoFileParser.OperationMode.OperationModeEntries
                                            .FirstOrDefault(x => x.UniqueID == uniqueID);
                                        }else if (mColumnName == "FactoryResetAllColumns") {
                                            // Write to Parameters
                                            parameterData = objBCKFileParser.Parameters.FirstOrDefault(x => x.UniqueID == uniqueID);
                                            // For FactoryResetAllColumns the matching SETTINGS.BCK
                                            // value is set and the file is written right away. The
                                            // OEM columns for this case are changed only in
                                            // mParameterCollection, by updateValuesInCollection.
                                            if (parameterData != null) {
                                                parameterData.Value = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                                            }
                                            string serializeBackUp = string.Empty;
                                            if (mName0 == "AK-CC25" && jsoFileParser.OperationMode != null) {
                                                serializeBackUp = JsonConvert.SerializeObject(jsoFileParser, Newtonsoft.Json.Formatting.None);
                                            }
                                            else {
                                                serializeBackUp = JsonConvert.SerializeObject(objBCKFileParser, Newtonsoft.Json.Formatting.None);
                                            }
                                            File.WriteAllText(mBCKFileName, serializeBackUp);
                                        }
                                        else {
                                            // Write to Parameters
                                            parameterData = objBCKFileParser.Parameters.Where(x => x.UniqueID == uniqueID).FirstOrDefault();
                                        }

                                        // A write happens when a SETTINGS.BCK parameter matched,
                                        // or when an OPMODE.JSO entry matched for an OEM column.
                                        // Slot 0 of the entry holds OEM Set1 and slot 1 holds OEM
                                        // Set2, so one entry carries both sets. If nothing
                                        // matched, the file stays as it was and only the in-memory
                                        // collection changes.
                                        if (parameterData != null || (operationModeEntry != null && mColumnName != "FactoryResetAllColumns")) {
                                            if ((operationModeEntry != null && mColumnName == "OEM Set1") || mCopyToOEM == "OEM Set1") {
                                                operationModeEntry.Value[0] = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                                            } else if ((operationModeEntry != null && mColumnName == "OEM Set2") || mCopyToOEM == "OEM Set2") {
                                                operationModeEntry.Value[1] = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                                            } else {
                                                parameterData.Value = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                                            }
                                            string serializeBackUp = string.Empty;
                                            // The object serialised here decides what mBCKFileName
                                            // receives: the operation-mode model when it was
                                            // loaded with an OperationMode section, the backup
                                            // model otherwise.
                                            if (mName0 == "AK-CC25" && jsoFileParser.OperationMode!=null) {
                                                serializeBackUp = JsonConvert.SerializeObject(jsoFileParser, Newtonsoft.Json.Formatting.None);
                                            }
                                            else {
                                                serializeBackUp = JsonConvert.SerializeObject(objBCKFileParser, Newtonsoft.Json.Formatting.None);
                                            }
                                            File.WriteAllText(mBCKFileName, serializeBackUp);
                                        }
                                    }
                                    // This runs for every accepted .cbk save, including '#' keys
                                    // and values that matched no entry in the file.
                                    updateValuesInCollection(ParameterName, ParameterValue);
                                    result = 1;
                                }
                                else {
                                    // The helper is re-initialised with the current names before
                                    // each delegated save. Name5 tells it which column to write:
                                    // mCopyToOEM, unless that is the literal "Value", in which
                                    // case mColumnName is used.
                                    ConnectedDeviceInfo mFeaturesInfo = new ConnectedDeviceInfo() {
                                        Name0 = mName0,
                                        Name1 = mName1,
                                        Name2 = mName2,
                                        Name3 = mName3,
                                        Name4 = mName4,
                                        Name5 = mCopyToOEM != "Value" ? mCopyToOEM : mColumnName
                                    };
                                    mCommonFeatureAKCC.InitForCommonFeatures(mFeaturesInfo, mDAMgr, mMapMgr, mProductConfig);
                                    result = mCommonFeatureAKCC.AutoSave(ParameterName, ParameterValue, ref mParameterCollection);
                                    updateValuesInCollection(ParameterName, ParameterValue);
                                }
                            }
                            else {
                                result = -11;
                            }
                        }
                        else {
                            result = -5;
                        }
                    }
                    else {
                        result = -4;
                    }
                }
                else {
                    result = -14;
                }
            }
            else {
                result = -13;
            }
            return result;
        }

        /// <summary>
        /// Mirrors a saved value into mParameterCollection; names not in the collection are
        /// ignored. OEM Set1 or OEM Set2, from either the selected column or the copy target,
        /// updates OEMValue1 or OEMValue2. FactoryResetAllColumns updates both OEM values and
        /// TempDefaultvalue, and any other column updates TempDefaultvalue. Value is set in every
        /// case, parsed with the invariant culture, so "2.5" gives 2.5.
        /// </summary>
        private void updateValuesInCollection(string ParameterName, string ParameterValue) {
            if (mParameterCollection.ContainsKey(ParameterName)) {
                IParameter mIParameter = null;
                mParameterCollection.TryGetValue(ParameterName, out mIParameter);
                if (mColumnName == "OEM Set1" || mCopyToOEM == "OEM Set1") {
                    mIParameter.OEMValue1 = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (mColumnName == "OEM Set2" || mCopyToOEM == "OEM Set2") {
                    mIParameter.OEMValue2 = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (mColumnName == "FactoryResetAllColumns") {
                    mIParameter.OEMValue1 = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                    mIParameter.OEMValue2 = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                    mIParameter.TempDefaultvalue = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                }
                else {
                    mIParameter.TempDefaultvalue = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                }
                mIParameter.Value = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                // Any key containing Id_1056893 also gets both OEM values and TempDefaultvalue,
                // whatever column is selected. This matches updateApplicationInOpenForOEMS, which
                // gives that key the same value in all columns when a file is opened.
                if (ParameterName.Contains("Id_1056893")) {
                    mIParameter.OEMValue1 = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                    mIParameter.OEMValue2 = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                    mIParameter.TempDefaultvalue = float.Parse(ParameterValue, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
        }
        public void ChangeUser(string UserName) {
            mUserName = UserName;
        }

        /// <summary>
        /// Stores the connection details. Only when the port is not already open, it opens the port
        /// with the static IdentifiedBaudRate found by DeviceIdentification and registers
        /// mDeviceKey for received-data events. The results of Init and of the product-config
        /// lookup are not passed on, so this overload returns 1 in every path.
        /// </summary>
        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey) {
            int result;
            var dividendValue = string.Empty;
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;
            mDeviceKey = Devicekey;
            if (!(objIUSBMyk.IsOpen())) {
                Thread.Sleep(10);
                result = objIUSBMyk.Init(IdentifiedBaudRate, mCommKey, mName0, mModbusSettings);
                if (result == 1) {
                    // Register for DataReceivedEvents
                    objIUSBMyk.Register(mDeviceKey);
                    result = mProductConfig.GetProductConfigInfo(mName0, "DATABASE", mName1, "DividendValue", out dividendValue);
                    if (result == 1) {
                        float.TryParse(dividendValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float dividendValueFloat);
                    }
                }
            }
            return 1; // Dorrevia_UI_SucessCode
        }

        /// <summary>
        /// Same flow as the other overload, but BaudRate is an index into GetBaudEnumValue's table
        /// and the result of each step is returned. The mapped rate also overwrites the static
        /// IdentifiedBaudRate shared by all instances. If the port is already open, nothing runs
        /// and 0 is returned.
        /// </summary>
        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey) {
            int result = 0;
            var dividendValue = string.Empty;
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;
            mDeviceKey = DeviceKey;
            if (!(objIUSBMyk.IsOpen())) {
                Thread.Sleep(10);
                result = GetBaudEnumValue(BaudRate, ref IdentifiedBaudRate);
                if (result == 1) {
                    result = objIUSBMyk.Init(IdentifiedBaudRate, mCommKey, mName0, mModbusSettings);
                    if (result == 1) {
                        // Register for DataReceivedEvents
                        objIUSBMyk.Register(mDeviceKey);
                        result = mProductConfig.GetProductConfigInfo(mName0, "DATABASE", mName1, "DividendValue", out dividendValue);
                        if (result == 1) {
                            float.TryParse(dividendValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float dividendValueFloat);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps an index to a bit rate: 0→20000, 1→50000, 2→125000, 3→250000, 4→500000 and
        /// 5→1000000. An index of 6 or more returns 0 and leaves value unchanged.
        /// </summary>
        public int GetBaudEnumValue(int BuadRate, ref int value) {
            int result = 0;
            int[] Values = { 20000, 50000, 125000, 250000, 500000, 1000000 };
            if (BuadRate < 6) {
                value = Values[BuadRate];
                result = 1; //Dorrevia_UI_SucessCode
            }
            return result;
        }

        /// <summary>
        /// Returns true only when SETTINGS.BCK in the archive loads and its MD5 equals the
        /// SETTINGS.BCK entry recorded in CHKSUMS.MD5. If the checksum list has no such entry, the
        /// earlier load result stands. The archive is opened once for the settings and once for the
        /// checksum list, and CalculateMd5OnZipEntry opens it a third time.
        /// </summary>
        public bool LoadZippedBCK(string file) {
            bool Outcome = false;
            if (VerifyFile(file)) {
                ZipArchive contents = ZipFile.OpenRead(file);
                ZipArchiveEntry entry = contents.GetEntry(@"SETTINGS.BCK");
                StreamReader entrySR = new StreamReader(entry.Open());
                Outcome = LoadBCK(entrySR.ReadToEnd());
                entrySR.Close();
                entry.Archive.Dispose();
                contents.Dispose();
                if (Outcome) {
                    contents = ZipFile.OpenRead(file);
                    ZipArchiveEntry entryMD5 = contents.GetEntry(@"CHKSUMS.MD5");
                    entrySR = new StreamReader(entryMD5.Open());
                    var jsondata = JsonConvert.DeserializeObject<List<AKCCBackup.ChecksumData>>(entrySR.ReadToEnd());
                    entrySR.Close();
                    var backupMD5 = CalculateMd5OnZipEntry(file,"SETTINGS.BCK");

                    // If the list names SETTINGS.BCK more than once, the last matching entry
                    // decides the outcome.
                    foreach (var data in jsondata) {
                        if (data.FileName.Equals("SETTINGS.BCK")) {
                            Outcome = data.MD5Checksum.Equals(backupMD5);
                        }
                    }
                    contents.Dispose();
                }
            }
            return Outcome;
        }

        public bool LoadBCK(string file) {
            JsonConvert.DeserializeObject<AKCCBackup.ParameterData>(file);
            return true;
        }

        /// <summary>
        /// The hash is returned as lowercase hex without dashes, the format stored in CHKSUMS.MD5,
        /// so it can be compared with that text directly.
        /// </summary>
        public string CalculateMd5OnZipEntry(string file, string entry) {
            ZipArchive archive = ZipFile.OpenRead(file);
            ZipArchiveEntry entryToRead = archive.GetEntry("SETTINGS.BCK");
            MD5 md5 = MD5.Create();
            var stream = entryToRead.Open();
            byte[] hash = md5.ComputeHash(stream);
            stream.Close();
            md5.Dispose();
            archive.Dispose();
            var MD5Hash = BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
            return MD5Hash;
        }


        /// <summary>
        /// Builds a .cbk next to ConfigFilePath. It writes SETTINGS.BCK, and OPMODE.JSO where that
        /// applies, hashes them, writes CHKSUMS.MD5, zips the files into &lt;name&gt;.zip, renames
        /// that to &lt;name&gt;.cbk and deletes the loose files. Returns 1 on success, -5 when the
        /// folder does not exist, -3 on any exception, and 0 if either file is missing after
        /// writing.
        /// </summary>
        private int createAKCCBackupFile(AKCCBackup.Header headerInfo, List<AKCCBackup.ParameterData> backupDataList, string ConfigFilePath, string oemsDirectory, string oemsEntryData, FunctionMode mode) {
            int result = 0;
            string md5Checksum = string.Empty;
            string jsoMd5Checksum = string.Empty;
            AKCCBackup.BackupData backupData = new AKCCBackup.BackupData() {
                Header = headerInfo,
                Parameters = backupDataList
            };
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ConfigFilePath);
            string directoryPath = Path.GetDirectoryName(ConfigFilePath);
            string serializeBackUp = JsonConvert.SerializeObject(backupData);
            // The loose files go straight into the configuration folder, joined with '\', so
            // C:\p\cfg.cbk gives C:\p\SETTINGS.BCK and C:\p\CHKSUMS.MD5.
            var outputSACFile = directoryPath + @"\SETTINGS.BCK";
            try {
                if (Directory.Exists(directoryPath)) {
                    using (StreamWriter sw = new StreamWriter(outputSACFile, false)) {
                        sw.Write(serializeBackUp);
                        sw.Close();
                        sw.Dispose();
                    }
                    // OPMODE.JSO is written from oemsEntryData only in NEW mode. In other modes it
                    // is still archived for the OPMODE model below, so a file must already exist
                    // at oemsDirectory; otherwise CreateEntryFromFile throws and -3 is returned.
                    if (mName0.ToUpper()== "AK-CC25" && mode == FunctionMode.NEW) {
                        using (StreamWriter oemsData = new StreamWriter(oemsDirectory, false)) {
                            oemsData.Write(oemsEntryData);
                            oemsData.Close();
                            oemsData.Dispose();
                        }
                    }
                    // The checksums are taken from the loose files just written, so they describe
                    // exactly the bytes that go into the archive.
                    AddCheckSumValue_Backup(outputSACFile, oemsDirectory, out md5Checksum, out jsoMd5Checksum);
                    List<AKCCBackup.ChecksumData> checkSum = new List<AKCCBackup.ChecksumData>();
                    if ((mName0.ToUpper() == ("AK-CC25".ToUpper()))) {
                        checkSum = new List<AKCCBackup.ChecksumData>() {
                        new AKCCBackup.ChecksumData() {FileName = "SETTINGS.BCK", MD5Checksum = md5Checksum },
                        new AKCCBackup.ChecksumData() {FileName = "OPMODE.JSO", MD5Checksum=jsoMd5Checksum}
                    };
                    } else {
                        checkSum.Add(new AKCCBackup.ChecksumData() { FileName = "SETTINGS.BCK", MD5Checksum = md5Checksum });
                    }
                    var md5Data = JsonConvert.SerializeObject(checkSum);
                    var outputCHKSUMFile = directoryPath + @"\CHKSUMS.MD5";
                    using (StreamWriter sw = new StreamWriter(outputCHKSUMFile, false)) {
                        sw.Write(md5Data);
                        sw.Close();
                        sw.Dispose();
                    }
                    if (File.Exists(outputSACFile) && File.Exists(outputCHKSUMFile)) {
                        string zipPath = Path.Combine(directoryPath, fileNameWithoutExtension + ".zip");
                        string zipPathCBK = Path.Combine(directoryPath, fileNameWithoutExtension + ".cbk");
                        // ZipFile.Open in Create mode fails when the zip already exists, and
                        // File.Move fails when the target .cbk exists, so both leftovers are
                        // removed first. Resetting the attributes to Normal lets File.Delete
                        // remove read-only files.
                        if (File.Exists(zipPath)) {
                            File.SetAttributes(zipPath, FileAttributes.Normal);
                            File.Delete(zipPath);
                        }
                        if (File.Exists(zipPathCBK)) {
                            File.SetAttributes(zipPathCBK, FileAttributes.Normal);
                            File.Delete(zipPathCBK);
                        }
                        // The using block closes the archive before the rename below. The .cbk
                        // name therefore appears only after every entry has been written.
                        using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create)) {
                            archive.CreateEntryFromFile(outputSACFile, Path.GetFileName(outputSACFile));
                            if (mName0.ToUpper() == "AK-CC25") {
                                archive.CreateEntryFromFile(oemsDirectory, Path.GetFileName(oemsDirectory));
                            }
                            archive.CreateEntryFromFile(outputCHKSUMFile, Path.GetFileName(outputCHKSUMFile));

                        }
                        File.Move(zipPath, Path.ChangeExtension(zipPath, ".cbk"));
                        // Cleanup of files
                        if (File.Exists(outputSACFile)) {
                            File.SetAttributes(outputSACFile, FileAttributes.Normal);
                            File.Delete(outputSACFile);
                        }
                        if (File.Exists(outputCHKSUMFile)) {
                            File.SetAttributes(outputCHKSUMFile, FileAttributes.Normal);
                            File.Delete(outputCHKSUMFile);
                        }
                        if (File.Exists(oemsDirectory)) {
                            File.SetAttributes(oemsDirectory, FileAttributes.Normal);
                            File.Delete(oemsDirectory);
                        }
                        result = 1;
                    }
                } else {
                    result = -5;
                }
            } catch {
                result = -3;
            }
            return result;
        }

        public int GetDeviceBackupFileModel(string DeviceFileName, out string ModelName, ref Dictionary<string, float> DeviceFileInfo) {
            throw new NotImplementedForAKCCException();
        }
        /// <summary>
        /// Creates a new .cbk from the parameter list supplied by the data-access manager. mName0,
        /// mName1, mName2 and ConfigFilePath are checked in that order and give -1, -2, -3 and -4
        /// when empty. A missing folder gives -5, an empty list -18, missing map settings -310, and
        /// an exception inside the build -305. ConfigFilePath also becomes mDeviceKey, so later
        /// AutoSave calls edit this file.
        /// </summary>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo) {
            mCBKFilePath = ConfigFilePath; // Store the path for later use
            int result = 0;
            mDeviceKey = ConfigFilePath;
            ParameterCollection = new Dictionary<string, IParameter>();
            ConnectedDeviceInfo mFeaturesInfo = new ConnectedDeviceInfo() {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };
            mCommonFeatureAKCC.InitForCommonFeatures(mFeaturesInfo, mDAMgr, mMapMgr, mProductConfig);
            if (!string.IsNullOrEmpty(mName0)) {
                if (!string.IsNullOrEmpty(mName1)) {
                    if (!string.IsNullOrEmpty(mName2)) {
                        if (!string.IsNullOrEmpty(ConfigFilePath)) {
                            string directory = Path.GetDirectoryName(ConfigFilePath);
                            if (Directory.Exists(directory)) {
                                if (mDAMgr != null) {
                                    // The list is filled twice, the second time with the user
                                    // name. mParameterCollection then refers to the same
                                    // dictionary the caller receives, so later edits made through
                                    // this class show up in the caller's collection.
                                    mDAMgr.GetParameterList(ref ParameterCollection);
                                    mDAMgr.GetParameterList(mUserName, ref ParameterCollection);
                                    mParameterCollection = ParameterCollection;
                                    // Quick-setup rules run before the backup list is built, so
                                    // the new file stores the values as the quick-wizard script
                                    // left them.
                                    updateQuickSetup(ref ParameterCollection);
                                }

                                List<AKCCBackup.ParameterData> backupDataList = new List<AKCCBackup.ParameterData>();
                                int appId = 0;
                                // The application id comes from the variants file, matched on the
                                // first 8 characters of mName3. It stays 0 when no line matches.
                                string AKCCappId = getAKCCAppId(mName3);
                                if (!string.IsNullOrEmpty(AKCCappId)) {
                                    appId = Int32.Parse(AKCCappId);
                                }
                                // CodeNumber is the first 8 characters of mName3, and SWVersion is
                                // mName2 without dots, e.g. "1.05" → 105. This runs outside the
                                // try below, so an mName3 shorter than 8 characters or a
                                // non-numeric mName2 throws out of the method instead of returning
                                // -305.
                                AKCCBackup.Header backupHeader = new AKCCBackup.Header() {
                                    ApplicationID = appId,
                                    BCKFormat = 1,
                                    CodeNumber = mName3.Substring(0, 8),
                                    Description = mName1,
                                    SWVersion = Int32.Parse(mName2.Replace(".", "")),
                                    TimeStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture)
                                };
                                if (ParameterCollection != null) {
                                    if (ParameterCollection.Count != 0) {
                                        try {
                                            string mMapKey = string.Empty;
                                            string defaultValueCOL = string.Empty;
                                            string columnName = "Name";
                                            string menucode = "";
                                            // Both map entries, the parameter display key and the
                                            // key map, must be configured; otherwise -310 is
                                            // returned before any file is written.
                                            if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mMapKey) == 1) {
                                                mMapMgr.GetColumnName(mMapKey, "DefaultValue", out defaultValueCOL);
                                                mMapMgr.GetColumnName(mMapKey, "MenuCode", out menucode);
                                                if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "KEY", "VALUE", out string mKeyMapKey) == 1) {
                                                        int UniqueID = 0;
                                                        // A row is included when ReadOnly is not "1",
                                                        // CopyType is not "N" and its UniqueID has no '#'.
                                                        // CdfIndex keeps the row's position in the whole
                                                        // collection, while Idx counts only included rows:
                                                        // if rows 0 and 1 are skipped and row 2 is kept,
                                                        // that row gets CdfIndex 2 and Idx 0.
                                                        for (int i = 0; i < ParameterCollection.Count; i++) {
                                                            string ReadOnly = string.Empty;
                                                            string CopyType = string.Empty;
                                                            IParameter FeaturesObject = ParameterCollection.ElementAt(i).Value;
                                                            FeaturesObject.GetColumnValue("ReadOnly", out ReadOnly);
                                                            FeaturesObject.GetColumnValue("CopyType", out CopyType);
                                                            if (!(ReadOnly.Equals("1"))) {
                                                                if (CopyType != "N") {
                                                                        DataRow mFeatureRow = FeaturesObject.ParameterDataRow;
                                                                        string parameternameINDB = mFeatureRow[columnName].ToString().Trim();
                                                                        string variableName = mFeatureRow["UniqueID"].ToString().Trim();
                                                                        string defaultValue = mFeatureRow[defaultValueCOL].ToString().Trim();
                                                                        if (!variableName.Contains("#")) {
                                                                            // UniqueID must parse as an int, and the text of the
                                                                            // current Value must parse as a float in the current
                                                                            // culture; otherwise the catch returns -305.
                                                                            backupDataList.Add(new AKCCBackup.ParameterData() {
                                                                                CdfIndex = i,
                                                                                Idx = UniqueID,
                                                                                Text = parameternameINDB,
                                                                                UniqueID = int.Parse(variableName),
                                                                                Value = float.Parse(FeaturesObject.Value.ToString().Trim())
                                                                            });
                                                                            UniqueID++;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            //Create .JSO File for AK-CC25
                                                            int RangeId = 0;
                                                            string json = string.Empty;
                                                            string jsonPath = string.Empty;
                                                            List<AKCCBackup.OperationModeEntry> operationModeEntries = new List<AKCCBackup.OperationModeEntry>();
                                                            // For the OPMODE model a second pass builds one
                                                            // operation-mode entry per included row, seeding
                                                            // both OEM sets with the current value. This pass
                                                            // checks the VariableName column for '#' instead of
                                                            // UniqueID.
                                                            if (mName0.ToUpper() == "AK-CC25".ToUpper()) {
                                                                int UID = 0;
                                                                for (int i = 0; i < ParameterCollection.Count; i++) {
                                                                    string ReadOnly = string.Empty;
                                                                    string CopyType = string.Empty;
                                                                    int PID = 0;
                                                                    IParameter FeaturesObject = ParameterCollection.ElementAt(i).Value;
                                                                    FeaturesObject.GetColumnValue("ReadOnly", out ReadOnly);
                                                                    FeaturesObject.GetColumnValue("CopyType", out CopyType);
                                                                    if (!(ReadOnly.Equals("1"))) {
                                                                        if (CopyType != "N") {
                                                                            DataRow mFeatureRow = FeaturesObject.ParameterDataRow;
                                                                            string parameternameINDB = mFeatureRow["Name"].ToString().Trim();
                                                                            string variableName = mFeatureRow["VariableName"].ToString().Trim();
                                                                            FeaturesObject.GetColumnValue("UniqueID", out PID);
                                                                            float Value = FeaturesObject.Value;
                                                                            if (!variableName.Contains("#")) {
                                                                                operationModeEntries.Add(new AKCCBackup.OperationModeEntry() {
                                                                                    UniqueID = PID,
                                                                                    Value = new List<double?>() { Value, Value }
                                                                                });
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                AKCCBackup.Root akccBackup = new AKCCBackup.Root() {
                                                                    OperationMode = new AKCCBackup.OperationMode() {
                                                                        OperationModeEntries = operationModeEntries
                                                                    }
                                                                };
                                                                string directoryPath = Path.GetDirectoryName(ConfigFilePath);
                                                                json = JsonConvert.SerializeObject(akccBackup);
                                                                jsonPath = directoryPath + @"\OPMODE.JSO";
                                                                // GetJSOFilePath builds json and jsonPath again from
                                                                // the same entries, replacing the values set just
                                                                // above. In NEW mode it does not read anything from
                                                                // the controller.
                                                                RangeId = GetJSOFilePath(operationModeEntries, ConfigFilePath, FunctionMode.NEW, out json, out jsonPath);
                                                            }
                                                            // For other models, json and jsonPath stay empty, so
                                                            // createAKCCBackupFile neither writes nor archives
                                                            // OPMODE.JSO.
                                                            result = createAKCCBackupFile(backupHeader, backupDataList, ConfigFilePath, jsonPath, json, FunctionMode.NEW);
                                                        } else {
                                                            result = -310;
                                                        }

                                                } else {
                                                    result = -310;
                                                }
                                            } catch {
                                                result = -305;
                                            }
                                        } else {
                                            result = -18;
                                        }
                                    } else {
                                        result = -6;
                                    }

                                }
                                else {
                                    result = -5;
                                }
                            }
                            else {
                                result = -4;
                            }

                           

                        }
                        else {
                            result = -3;
                        }

                    }
                    else {
                        result = -2;
                    }

                }
                else {
                    result = -1;
                }

            return result;
        }

        /// <summary>
        /// Serialises the operation-mode entries and returns the OPMODE.JSO path beside
        /// ConfigFilePath. Outside NEW mode it then asks the comm object to read the controller's
        /// OEM-settings file into that path, and returns that call's result. When the entries are
        /// null or the model is the second model, both outputs stay empty and 1 is returned.
        /// </summary>
        private int GetJSOFilePath(List<AKCCBackup.OperationModeEntry> operationModeEntries, string ConfigFilePath, FunctionMode mode, out string json, out string jsonPath) {
            int opmodeResult = 1;
            json = string.Empty;
            jsonPath = string.Empty;
            if (operationModeEntries != null && mName0 != "AK-CC55") {
                AKCCBackup.Root akccBackup = new AKCCBackup.Root() {
                    OperationMode = new AKCCBackup.OperationMode() {
                        OperationModeEntries = operationModeEntries
                    }
                };
                string directoryPath = Path.GetDirectoryName(ConfigFilePath);
                json = JsonConvert.SerializeObject(akccBackup);
                jsonPath = directoryPath + @"\OPMODE.JSO";
                if (mode != FunctionMode.NEW) {
                    opmodeResult = objIUSBMyk.ReadOEMSFile(ref jsonPath);
                }
            }
            return opmodeResult;
        }

        /// <summary>
        /// Reads the CANBAUDRATE setting from SettingsValue.xml under the common application-data
        /// folder and turns it into the rates to try. Returns -5 when the folder is missing, -11
        /// when the file is missing, -12 when it is empty, and -17 when it cannot be loaded or a
        /// node lacks its name or value attribute. It returns 0 when no Group/SettingsName node
        /// exists. The list is filled only when the result is 1.
        /// </summary>
        private int GetConfiguredCANBAUDRATE(ref List<int> CANBaudrate) {
            int Result = 0;
            string applicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string filePath = Path.Combine(applicationData + @"\Appdata", "KoolProg");
            string settingsFile = filePath + "\\SettingsValue.xml";
            string Directory = Path.GetDirectoryName(settingsFile);
            string CanBaudrate = string.Empty;
            if (System.IO.Directory.Exists(Directory)) {
                if (File.Exists(settingsFile)) {
                    FileInfo settingInfo = new FileInfo(settingsFile);
                    long size = settingInfo.Length;
                    if (size > 0) {
                        try {
                            // Setting XmlResolver to null stops the reader from fetching external
                            // DTDs or entities while the document loads.
                            XmlTextReader xmlReader = new XmlTextReader(settingsFile);
                            xmlReader.XmlResolver = null;
                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.Load(xmlReader);
                            xmlReader.Close();
                            XmlNodeList canNodeList;
                            XmlElement root = xmlDocument.DocumentElement;
                            String SelectPath = "Group/SettingsName";
                            canNodeList = root.SelectNodes(SelectPath);
                            if (canNodeList != null) {
                                if (canNodeList.Count > 0) {
                                    for (int i = 0; i < canNodeList.Count; i++) {
                                        XmlNode SettingsName = canNodeList[i];
                                        var Attribute = SettingsName.Attributes["name"].Value;
                                        var AttributeValue = SettingsName.Attributes["value"].Value;
                                        if (Attribute == "CANBAUDRATE") {
                                            CanBaudrate = AttributeValue;
                                            break;
                                        }
                                    }
                                    Result = 1;
                                }
                            }
                            else {
                                Result = -15;
                            }
                        }
                        catch {
                            Result = -17;
                        }
                    }
                    else {
                        Result = -12;
                    }
                }
                else {
                    Result = -11;
                }
            }
            else {
                Result = -5;
            }
            // "Auto" yields all six rates with 50000 first. A fixed setting such as "250K" yields
            // only 250000. Any other text, or no CANBAUDRATE node at all, falls back to 50000.
            if (Result == 1) {
                if (CanBaudrate == "Auto") {
                    CANBaudrate.Add(50000);
                    CANBaudrate.Add(1000000);
                    CANBaudrate.Add(20000);
                    CANBaudrate.Add(125000);
                    CANBaudrate.Add(250000);
                    CANBaudrate.Add(500000);
                }

                else if (CanBaudrate == "50K") {
                    CANBaudrate.Add(50000);
                }
                else if (CanBaudrate == "20K") {
                    CANBaudrate.Add(20000);
                }
                else if (CanBaudrate == "125K") {
                    CANBaudrate.Add(125000);
                }
                else if (CanBaudrate == "250K") {
                    CANBaudrate.Add(250000);
                }
                else if (CanBaudrate == "500K") {
                    CANBaudrate.Add(500000);
                }
                else if (CanBaudrate == "1M") {
                    CANBaudrate.Add(1000000);
                }
                else {
                    CANBaudrate.Add(50000);
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns the second '#'-separated field of the first line in the variants file that
        /// contains appType followed by '#'. With appType "7", the line "7#XY" gives "XY". A
        /// missing file or no match returns an empty string.
        /// </summary>
        private string getName1FromAppType(string appType) {
            string name1 = string.Empty;
            string filePath = Constants.AppDataPath + @"\AKCC_Variants.txt";
            if (File.Exists(filePath)) {
                using (var reader = new StreamReader(filePath)) {
                    while (reader.Peek() >= 0) {
                        string line = reader.ReadLine();
                        if (line.IndexOf(appType + "#") > -1) {
                            name1 = line.Split('#')[1].ToString();
                            break;
                        }
                    }
                }
            }
            return name1;
        }

        /// <summary>
        /// Replaces mModbusSettings with the values from the settings object. When any values come
        /// back, MODBUSADDRESS and BAUDRATE must be present and numeric, because uint.Parse and
        /// int.Parse throw on a missing or bad value. Without a settings object the dictionary
        /// stays empty, and the previous address, rate and protocol remain.
        /// </summary>
        private void GetModbusSettingsValues() {
            mModbusSettings = new Dictionary<string, string>();
            if (mSettings != null) {
                mSettings.GetSettingsValues(out mModbusSettings, true, "AK-CC25");
                if (mModbusSettings.Count > 0) {
                    mModbusSettings.TryGetValue("MODBUSADDRESS", out string deviceAddress);
                    mDeviceAddress = uint.Parse(deviceAddress);
                    mModbusSettings.TryGetValue("BAUDRATE", out string baudRate);
                    mBaudrate = (int.Parse(baudRate));
                    mModbusSettings.TryGetValue("PROTOCOL", out Protocol);
                }
            }
        }
        /// <summary>
        /// Finds the connected controller and fills mName1 to mName4 and DeviceType. When the comm
        /// name and Protocol select the node-ID path and mName0 is not the OPMODE model, it scans
        /// the configured bit rates with node-ID queries. Otherwise it opens the comm object with
        /// the stored settings and reads the identification block once. Returns 1 only when
        /// identification completes.
        /// </summary>
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType) {
            int result = 0;
            int node = -1;
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;
            // Settings are read before the branch, because Protocol, which the condition tests, is
            // filled from them.
            GetModbusSettingsValues();
            if (mCommName == "USBMYK" && mName0 != "AK-CC25" && Protocol == "MYK") {
                if (objIUSBMyk == null) {
                    // With no comm object from the constructor, the one from SetCommObject is
                    // used. It must implement IUSBMyK, or the cast throws InvalidCastException.
                    objIUSBMyk = (IUSBMyK)mCommObject;
                }
                List<int> BaudRates = new List<int>();
                result = GetConfiguredCANBAUDRATE(ref BaudRates);
                if (result == 1) {
                    // With more than one candidate, the rate that worked last time is moved toward
                    // the front so it is tried early.
                    if (BaudRates.Count > 1) {
                        result = ReorderBaudRateIndex(ref BaudRates);
                    }
                    objIUSBMyk.UnInit();
                    // The rates are tried in order on a closed port. A failed Init or node-ID
                    // query closes the port before the next rate, and the scan stops when
                    // GetVCPPortsStatus reports false. On success the node id becomes mName4, and
                    // the rate is kept in IdentifiedBaudRate for ConnectDevice and written to the
                    // last-rate file.
                    for (int i = 0; i < BaudRates.Count; i++) {
                        if (!(objIUSBMyk.IsOpen())) {
                            if (!(objIUSBMyk.GetVCPPortsStatus())) {
                                objIUSBMyk.UnInit();
                                break;
                            }
                            try {
                                result = objIUSBMyk.Init(BaudRates[i], mCommKey, mName0, mModbusSettings);
                            }
                            catch {
                                objIUSBMyk.SetStatus(false);
                            }
                            if (result == 1) {
                                Console.WriteLine(DateTime.Now);
                                result = objIUSBMyk.GetNodeID(ref node);
                                Console.WriteLine(DateTime.Now);
                                if (result == 1) {
                                    mName4 = node.ToString();
                                    IdentifiedBaudRate = BaudRates[i];
                                    mLogFile.LogLastBaudRate(Constants.LASTBAUDRATE_PATH, BaudRates[i].ToString());
                                    break;
                                }
                                else {
                                    objIUSBMyk.UnInit();
                                }
                            }
                            else {
                                objIUSBMyk.UnInit();
                            }
                        }
                    }
                    // Connection is established to all devices
                    if (result == 1) {
                        if (!string.IsNullOrEmpty(mName4)) {
                            var applicationVersion = 0;
                            // The value read at PNU 2003 is split with / 256 and % 256. For 259
                            // that gives 1 and 3, written "1.03", because a one-digit first part
                            // pads the second to two digits. For 2563 it gives 10 and 3, written
                            // "10.3" without padding.
                            result = objIUSBMyk.ReadSingleParameterValue(int.Parse(mName4), 2003, out applicationVersion);
                            if (result == 1) {
                                mName2 = (applicationVersion / 256).ToString();
                                if (mName2.Length == 1) {
                                    mName2 = mName2 + "." + ((applicationVersion % 256).ToString("00"));
                                }
                                else {
                                    mName2 = mName2 + "." + ((applicationVersion % 256).ToString());
                                }
                                result = objIUSBMyk.GetCodeNumber(int.Parse(mName4), ref mName3);
                                if (result == 1) {
                                    result = objIUSBMyk.GetApplicationType(int.Parse(mName4), ref mName1);
                                    // The application type is looked up in the variants file; if
                                    // that field does not contain mName0, the port is closed and
                                    // the result becomes 0. The field is appended to the code
                                    // number with '-', so "12345678" and "XY" give "12345678-XY".
                                    string appendId = getName1FromAppType(mName1);
                                    if (!appendId.Contains(mName0)) {
                                        objIUSBMyk.UnInit();
                                        result = 0;
                                    }
                                    mName3 = mName3 + "-" + appendId;
                                    if (result == 1) {
                                        // When no product entry matches, identification still
                                        // succeeds: mName1 gets the placeholder "Reading CDF
                                        // File.." and the code number is cut back to its part
                                        // before '-'.
                                        result = mProductConfig.GetName1ByName023(mName0, mName2, mName3, out mName1);
                                        if (result != 1) {
                                            mName1 = "Reading CDF File..";
                                            mName3 = mName3.Split('-')[0];
                                            result = 1;
                                        }
                                        string databaseName = null;
                                        mProductConfig.GetProductDatabase(mName0, mName1, mName2, mName3, mName4, mName5, "DATABASE", out databaseName);
                                        // A product database whose tblParameters lacks a DynMin
                                        // column also falls back to the placeholder name, while
                                        // the result stays 1.
                                        if (!(CheckIfColumnExists("tblParameters", "DynMin", databaseName))) {
                                            mName1 = "Reading CDF File..";
                                            result = 1;
                                        }
                                        if (result == 1) {
                                            // The registration key is mName0 plus the last '\'
                                            // segment of the port, so a port "\\.\COM3" gives
                                            // mName0 + "COM3"; DisconnectDevice builds the same
                                            // key to unregister. DeviceType joins model, name,
                                            // comm label, protocol, port, version, code number and
                                            // node with '/'.
                                            objIUSBMyk.Register(mName0 + mCommPort.Split('\\').Last());
                                            DeviceType = mName0 + "/" + mName1 + "/USB Myk/" + ProtocolName + "/" + CommPort + "/" + mName2 + "/" + mName3 + "/" + mName4;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else {
                mCommName = CommName;
                mProtocolName = ProtocolName;
                mCommPort = CommPort;
                if (objIUSBMyk == null) {
                    objIUSBMyk = (IUSBMyK)mCommObject;
                }
                // Without any comm object there is nothing to identify, so the method returns 0
                // before touching the port.
                if (objIUSBMyk == null) {
                    return 0;
                }
                // Init failures are caught and only set the comm object's status to false; the
                // identification read below is still attempted.
                try {
                    objIUSBMyk.UnInit();
                    GetModbusSettingsValues();
                    objIUSBMyk.Init(mBaudrate, CommPort, mName0, mModbusSettings);
                }
                catch {
                    objIUSBMyk.SetStatus(false);
                }
                // mName4 first takes the stored device address, but it is replaced by MinorVersion
                // when identification succeeds below.
                mName4 = mDeviceAddress.ToString();
                objIUSBMyk.ReadDeviceIdentificationForAKCC25(out mName3, out mName1, out string MajorVersion, out string MinorVersion);
                // mName1 must contain mName0, so a reply from a different model returns 0 before
                // the version or DeviceType is set.
                if (!mName1.Contains(mName0)) {
                    return 0;
                }
                // Continues when either identification string is non-empty, or when a version came
                // back.
                if (!(string.IsNullOrEmpty(mName3) && string.IsNullOrEmpty(mName1)) || !string.IsNullOrEmpty(MajorVersion)) {
                    // The number is split into its high byte and low byte and printed with two
                    // digits after the dot: 261 (0x0105) gives "1.05". Text that does not parse
                    // gives 0 and therefore "0.00".
                    int.TryParse(MajorVersion, out int versionData);
                    int major = (versionData >> 8) & 0xFF;
                    int minor = versionData & 0xFF;
                    MajorVersion = $"{major}.{minor:D2}";

                    mName2 = MajorVersion;
                    mName4 = MinorVersion;

                    string databaseName = null;
                    mProductConfig.GetProductDatabase(mName0, mName1, mName2, mName3, mName4, mName5, "DATABASE", out databaseName);
                    if (!(CheckIfColumnExists("tblParameters", "DynMin", databaseName))) {
                        mName1 = "Reading CDF File..";
                    }
                    objIUSBMyk.Register(mName0 + mCommPort.Split('\\').Last());
                    DeviceType = mName0 + "/" + mName1 + "/USB Myk/" + ProtocolName + "/" + CommPort + "/" + mName2 + "/" + mName3 + "/" + mName4;
                    result = 1;
                }

            }

            return result;
        }

        #region 
        /// <summary>
        /// Answers only for the pair tblParameters/DynMin. Any other table or column, or an empty
        /// database name, returns false without opening a connection. The connection points at the
        /// database file under AppDataPath, and the schema's Columns table is filtered for that
        /// pair.
        /// </summary>
        public bool CheckIfColumnExists(string tableName, string columnName, string databaseName) {
            string connection = $"Data Source={Constants.AppDataPath}\\{databaseName}";
            if (tableName == "tblParameters" && columnName == "DynMin" && !string.IsNullOrEmpty(databaseName)) {
                using (var con = new SQLiteConnection(connection)) {
                    con.Open();
                    var schema = con.GetSchema("Columns");
                    bool exists = schema.Select($"COLUMN_NAME='DynMin' AND TABLE_NAME='tblParameters'").Length > 0;
                    if (exists) {
                        con.Close();
                        return true;
                    }

                    con.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the last successful rate from the last-rate file and swaps it into position 0 when
        /// it is not already first, so the scan in DeviceIdentification tries it first. When that
        /// file does not exist, 250000 is written into it, the list is left as it was and 0 is
        /// returned.
        /// </summary>
        private int ReorderBaudRateIndex(ref List<int> baudRates) {
            int result = 0;
            if (baudRates.Count() > 0) {
                if (System.IO.File.Exists(Constants.LASTBAUDRATE_PATH)) {
                    string lastBaudRate = System.IO.File.ReadAllText(Constants.LASTBAUDRATE_PATH);
                    int bRate = 0;
                    int.TryParse(lastBaudRate, out bRate);
                    if (baudRates[0] != bRate) {
                        int index = baudRates.IndexOf(bRate);
                        int temp = baudRates[0];
                        baudRates[0] = bRate;
                        baudRates[index] = temp;
                    }

                    int lastIndex = baudRates[1];
                    baudRates[1] = bRate;
                    baudRates.Add(lastIndex);

                    result = 1;
                }
                else {
                    mLogFile.LogLastBaudRate(Constants.LASTBAUDRATE_PATH, "250000");
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Sets Id_1056767 to 0. Then, when the product config reports the main switch as visible,
        /// it sets Id_1048586 to 1; both are RPC writes through the comm object. Keys missing from
        /// the collection are skipped. EnableParameterProgramming sets the same two keys the other
        /// way round.
        /// </summary>
        public int DisableParameterProgramming() {
            int Result;
            bool GenericValue = false;
            bool MainSwitchVisibilty = false;
            IParameter IParameter = null;

            mParameterCollection.TryGetValue("Id_1056767", out IParameter);
            if (IParameter != null) {
                IParameter.Value = 0;
                objIUSBMyk.WriteRPCSingleValue("Id_1056767", IParameter);
            }

            Result = mProductConfig.GetMainSwitchONStatus(mName0, mName1, out GenericValue, out MainSwitchVisibilty);

            // & on two bools evaluates both sides without short-circuit; since neither side has
            // side effects, the outcome is the same as &&.
            if ((Result == 1) & MainSwitchVisibilty) {
                mParameterCollection.TryGetValue("Id_1048586", out IParameter);
                if (IParameter != null) {
                    IParameter.Value = 1;
                    Result = objIUSBMyk.WriteRPCSingleValue("Id_1048586", IParameter);
                }
            }

            return Result;
        }

        /// <summary>
        /// Unregisters with the same mName0 plus port-segment key that DeviceIdentification
        /// registered. Returns 1 even when there is no comm object.
        /// </summary>
        public int DisconnectDevice() {
            if (objIUSBMyk != null) {
                objIUSBMyk.UnRegister(mName0 + mCommPort.Split('\\').Last());
            }
            int result = 1;
            return result;
        }

        /// <summary>
        /// Sets Id_1048586 to 0, then Id_1056767 to 1. For Id_1048586 a new Parameter built from
        /// the stored one is written, and this code sets Value only on that new object. For
        /// Id_1056767, updateRestoreMode sets Value on the stored object itself. Returns 0 if
        /// either write fails, otherwise 1, including when neither key exists.
        /// </summary>
        public int EnableParameterProgramming() {
            int result = 1;
            IParameter tempParameter = null;
            

            mParameterCollection.TryGetValue("Id_1048586", out tempParameter);
            if (tempParameter != null) {
                IParameter mCopyParameter = new Parameter(tempParameter);
                mCopyParameter.Value = 0;
                if (objIUSBMyk.WriteRPCSingleValue("Id_1048586", mCopyParameter) != 1) {
                    result = 0;
                }
            }

            updateRestoreMode(ref result);

            return result;
        }

        private void updateRestoreMode(ref int result) {
            mParameterCollection.TryGetValue("Id_1056767", out IParameter tempParameter);
            if (tempParameter != null) {
                tempParameter.Value = 1;
                if (objIUSBMyk.WriteRPCSingleValue("Id_1056767", tempParameter) != 1) {
                    result = 0;
                }
            }
        }

        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath) {
            throw new NotImplementedForAKCCException();
        }

        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo) {
            throw new NotImplementedForAKCCException();
        }

        public string GetCommKey() {
            return mCommKey;
        }

        public string GetConfigFilePath() {
            throw new NotImplementedForAKCCException();
        }

        public string GetConfigName() {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// A snapshot of the identification and connection fields; Name5 is not filled in.
        /// </summary>
        public ConnectedDeviceInfo GetConnectedDeviceInfo() {
            ConnectedDeviceInfo connectedDevice = new ConnectedDeviceInfo();
            connectedDevice.Name0 = mName0;
            connectedDevice.Name1 = mName1;
            connectedDevice.Name2 = mName2;
            connectedDevice.Name3 = mName3;
            connectedDevice.Name4 = mName4;
            connectedDevice.CommKey = mCommKey;
            connectedDevice.CommName = mCommName;
            connectedDevice.CommPort = mCommPort;
            connectedDevice.ProtocolName = mProtocolName;
            connectedDevice.DeviceKey = mDeviceKey;
            return connectedDevice;
        }

        public int GetControllerBaudRate(ref int BaudRate) {
            throw new NotImplementedForAKCCException();
        }
        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys) {
            int Outcome = 0;
            ParameterKeys = null;
            return Outcome;
        }
        /// <summary>
        /// Maps every id referenced in a Visibility expression to the parameter that owns the
        /// expression, then adds the group's own parameters that are not present yet. Tokens are
        /// split on spaces and kept if they contain "Id", with a leading '(' trimmed, so "(Id_7 ==
        /// 1)" maps Id_7. The first owner found for a key wins. An empty GroupName returns 0 with
        /// an empty result.
        /// </summary>
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection) {
            int Outcome = 0;
            DependantParameterCollection = new Dictionary<string, IParameter>();

            if (!string.IsNullOrEmpty(GroupName)) {
                // ToList takes a snapshot of the values before iterating.
                foreach (IParameter mParam in mParameterCollection.Values.ToList()) {
                    string visibility = "";
                    mParam.GetColumnValue("Visibility", out visibility);
                    if (!string.IsNullOrEmpty(visibility)) {
                        string[] lstDepKey = visibility.Split(' ');
                        for (int i = 0; i < lstDepKey.Count(); i++) {
                            if (lstDepKey[i].ToString().Contains("Id")) {
                                string keyToClean = lstDepKey[i].ToString().TrimStart('(');
                                if (!DependantParameterCollection.ContainsKey(keyToClean)) {
                                    DependantParameterCollection.Add(keyToClean, mParam);
                                }
                            }
                        }
                    }
                }

                foreach (string keys in GroupParameterCollection.Keys) {
                    if (!DependantParameterCollection.ContainsKey(keys)) {
                        IParameter mParam = null;
                        GroupParameterCollection.TryGetValue(keys, out mParam);
                        if (mParam != null) {
                            DependantParameterCollection.Add(keys, mParam);
                        }
                    }
                }
                Outcome = 1;

            }
            return Outcome;
        }
        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus) {
            int result = 1;
            DeviceStatus = false;
            return result;
        }

        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// Shows the input dialog modally, pre-filled with the code number before its '-' suffix.
        /// The full code number is stored for GetFullCodeNumber only when the user confirms; a
        /// cancel returns 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public int GetDeviceSpecificInfoViaUI() {
            int result = 0;
            UIONLInput inputUI = new UIONLInput();
            inputUI.CodeNumber = mName3.Split('-')[0];
            inputUI.FileType = ".cbk";
            inputUI.ShowDialog();
            if (inputUI.IsOK) {
                mFullCodeNumber = inputUI.FullCodeNumber;
                result = 1;
            }
            return result;
        }
        /// <summary>
        /// Returns 1 whenever the field is non-null. Since it starts as an empty string, this
        /// returns 1 with an empty code number before any confirmed dialog.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public int GetFullCodeNumber(out string FullCodeNumber) {
            int result = 0;
            FullCodeNumber = string.Empty;
            if (mFullCodeNumber != null) {
                FullCodeNumber = mFullCodeNumber;
                result = 1;
            }
            return result;
        }
        public Dictionary<string, IParameter> GetParameterCollection() {
            throw new NotImplementedForAKCCException();
        }
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule) {
            // The evaluator works on mParameterCollection, not on PARAMETER or Value, so the
            // collection has to be current.
            int Outcome = mVisibilityRuleAKCC.GetParameterEDRule(ParameterKey, mParameterCollection, WriteParameterCollection, out Rule);
            return Outcome;
        }
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo) {
            throw new NotImplementedForAKCCException();
        }

        public Dictionary<string, string> GetProductSpecificInfoFromParameters() {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// For the two named models an .xml path is checked by FileCheckSumMD5. Otherwise only an
        /// existing, non-empty path containing ".cbk" can pass. The stored checksum is taken from
        /// the first entry of the extracted CHKSUMS.MD5 and must equal the MD5 of the SETTINGS.BCK
        /// entry read directly from the .cbk.
        /// </summary>
        public bool ISValidCheckSum(string ConfigFilePath) {
            bool Outcome = false;
            if ((mName0.ToLower() == "AK-CC25".ToLower() || mName0.ToLower() == "AK-CC55".ToLower()) && ConfigFilePath.Contains(".xml")) {
                FileCheckSumMD5 chksumSum = new FileCheckSumMD5();
                return chksumSum.ISValidCheckSum(ConfigFilePath);
            }
            else {
                if (VerifyFile(ConfigFilePath)) {
                    if (ConfigFilePath.Contains(".cbk")) {
                        int result = 0;
                        string CaculatedCheckSumValue = string.Empty;
                        string jsoCheckSum = string.Empty;
                        string md5Checksum = string.Empty;
                        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ConfigFilePath);
                        string directoryPath = Path.GetDirectoryName(ConfigFilePath);

                        // A missing extracted folder, or one without CHKSUMS.MD5, is rebuilt by
                        // extraction so that the read below finds the file.
                        if (!(Directory.Exists(directoryPath + @"\BCKFILE\" + fileNameWithoutExtension))) {
                            mExtractCBK.ParseCBKFile(ConfigFilePath, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                        }
                        else {
                            mChksumFileName = directoryPath + @"\BCKFILE\" + fileNameWithoutExtension + @"\CHKSUMS.MD5";
                            if (File.Exists(mChksumFileName) == false) {
                                mCommonFeatureAKCC.DeleteDirectoryWithAttributesReset(directoryPath + @"\BCKFILE\" + fileNameWithoutExtension);
                                mExtractCBK.ParseCBKFile(ConfigFilePath, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                            }
                        }

                        // If the checksum file cannot be parsed, md5Checksum stays empty. A
                        // computed hash always has 32 characters, so the comparison then fails and
                        // false is returned.
                        using (StreamReader sr = new StreamReader(mChksumFileName)) {
                            try {
                                var rawData = sr.ReadToEnd();
                                var jsondata = JsonConvert.DeserializeObject<List<AKCCBackup.ChecksumData>>(rawData);
                                md5Checksum = jsondata[0].MD5Checksum.ToString();
                            }
                            catch (Exception ex) {
                                Console.WriteLine(ex.Message);
                                result = -1;
                            }
                        }
                        result = CalculateCheckSumValue(ConfigFilePath, "", out CaculatedCheckSumValue, out jsoCheckSum);
                        if (result == 1) {
                            if (md5Checksum.ToLower() == CaculatedCheckSumValue) {
                                Outcome = true;
                            }
                        }
                    }
                }
                return Outcome;
            }
        }

        /// <summary>
        /// Drops the product config, settings and map-manager references. The log file is cleared
        /// in finally, so that happens even if the try fails; the comm object and the parameter
        /// collection are kept.
        /// </summary>
        public int UnInit() {
            int Outcome = 0;
            try {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                Outcome = 1;
            }
            catch {
                Outcome = -112;
            }
            finally {
                mLogFile = null;
            }
            return Outcome;
        }
        public bool IsOnlineDevice() {
            bool is_Online = false;
            // Online here means SetCommObject has stored a comm object; a port that is configured
            // but closed still counts.
            if (mCommObject != null) {
                is_Online = true;
            }
            return (is_Online);
        }

        public int LoadImage(out object ImageList) {
            throw new NotImplementedForAKCCException();
        }
        public void Migrate(string ConfigFilePath) {
            throw new NotImplementedForAKCCException();
        }
        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo) {
            return 1;
        }
        /// <summary>
        /// Loads ConfigFilePath into ParameterCollection and makes it the current file. Returns -4,
        /// -5 or -11 for an empty path, a missing folder or a missing or empty file. It returns 0
        /// without a data-access manager, and for any extension other than .cbk or .xml. For .cbk,
        /// the values in SETTINGS.BCK replace the defaults; .xml goes through the common-features
        /// helper.
        /// </summary>
        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description, Dictionary<string, string> ProductSpecificInfo) {
            int result = 0;
            Description = string.Empty;
            mCBKFilePath = ConfigFilePath; // Store the path for later use
            mDeviceKey = ConfigFilePath;
            if (!string.IsNullOrEmpty(mDeviceKey)) {
                string directory = Path.GetDirectoryName(mDeviceKey);
                if (Directory.Exists(directory)) {
                    if (File.Exists(mDeviceKey) && new FileInfo(mDeviceKey).Length > 0) {
                        if (mDAMgr != null) {
                            // As in CreateNewConfiguration, the list is filled twice, and
                            // mParameterCollection shares the caller's dictionary.
                            mDAMgr.GetParameterList(ref ParameterCollection);
                            mDAMgr.GetParameterList(mUserName, ref ParameterCollection);
                            mParameterCollection = ParameterCollection;
                        }
                        else {
                            return result;
                        }
                        string extentions = System.IO.Path.GetExtension(ConfigFilePath)?.ToLower();
                        if (extentions == ".cbk") {
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(mDeviceKey);
                            string directoryPath = Path.GetDirectoryName(mDeviceKey);
                            string combinePath = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension);
                            if (!(Directory.Exists(combinePath))) {
                                mExtractCBK.ParseCBKFile(mDeviceKey, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                            }
                            else {
                                mBCKFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "SETTINGS.BCK");
                                if (mName0 == "AK-CC25") {
                                    mJSOFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "OPMODE.JSO");
                                }
                                // A folder without SETTINGS.BCK is deleted and extracted again
                                // from the .cbk, so that the read below has a file.
                                if (!(File.Exists(mBCKFileName))) {
                                    mCommonFeatureAKCC.DeleteDirectoryWithAttributesReset(combinePath);
                                    mExtractCBK.ParseCBKFile(ConfigFilePath, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                                }
                            }
                            mBCKFileName = mName0 == "AK-CC25" && (mColumnName == "OEM Set1" || mColumnName == "OEM Set2") ? mJSOFileName : mBCKFileName;
                            // With an empty collection nothing is read, and 0 is returned.
                            if (mParameterCollection.Count > 0) {
                                using (StreamReader sr = new StreamReader(mBCKFileName)) {
                                    try {
                                        var rawData = sr.ReadToEnd();
                                        var jObj = JObject.Parse(rawData);
                                        objBCKFileParser = JsonConvert.DeserializeObject<AKCCBackup.BackupData>(jObj.ToString());
                                    }
                                    catch (Exception ex) {
                                        Console.WriteLine(ex.Message);
                                        result = -1;
                                        return result;
                                    }

                                }

                                // The keys are snapshotted once. A SETTINGS.BCK entry is used only
                                // when the exact key Id_<UniqueID> exists. For UniqueID 12, every
                                // key containing "Id_12" then receives the value, which covers
                                // "Id_12" and '#' variants such as "Id_12#1".
                                var keys = mParameterCollection.Keys.ToList();
                                foreach (var keyData in objBCKFileParser.Parameters) {
                                    string uID = "Id_" + keyData.UniqueID;
                                    // The value is written out and read back with the invariant
                                    // culture, so the decimal point survives on machines whose
                                    // culture uses a comma.
                                    string str = keyData.Value.ToString(CultureInfo.InvariantCulture.NumberFormat);
                                    if (ParameterCollection.ContainsKey(uID.Trim())) {
                                        // Find the key that should be updated
                                        // 1) either by variable name with the given uID or
                                        // 2) variable name by the given uID + #
                                        var listOfKeys = keys.FindAll(x => x.Contains(uID));
                                        foreach (var listOfKey in listOfKeys) {
                                            IParameter mIParameter = null;
                                            ParameterCollection.TryGetValue(listOfKey, out mIParameter);
                                            mIParameter.Value = float.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat);
                                            mIParameter.TempDefaultvalue = float.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat);
                                        }
                                    }
                                }
                                // Order matters: quick-setup rules run on the loaded values first,
                                // and OPMODE.JSO then overwrites the OEM values the quick-setup
                                // pass set. Last, the Id_1056893 parameter's OEM and default
                                // columns are copied from its value.
                                updateQuickSetup(ref ParameterCollection);
                                updateCollectionForOEMs(mJSOFileName, ref ParameterCollection);
                                updateApplicationInOpenForOEMS();
                                result = 1;
                            }
                        }
                        else if (extentions == ".xml") {
                            ConnectedDeviceInfo mFeaturesInfo = new ConnectedDeviceInfo() {
                                Name0 = mName0,
                                Name1 = mName1,
                                Name2 = mName2,
                                Name3 = mName3,
                                Name4 = mName4,
                                Name5 = mName5
                            };
                            mCommonFeatureAKCC.InitForCommonFeatures(mFeaturesInfo, mDAMgr, mMapMgr, mProductConfig);
                            result = mCommonFeatureAKCC.OpenConfiguration(mUserName, ConfigFilePath, ref mParameterCollection, out Description);
                            ParameterCollection = mParameterCollection;
                            updateApplicationInOpenForOEMS();
                            updateQuickSetup(ref ParameterCollection);
                        }
                    } else {
                        result = -11;
                    }
                }
                else {
                    result = -5;
                }
            }
            else {
                result = -4;
            }
            return result;
        }
        /// <summary>
        /// Sets Value and TempDefaultvalue on every parameter the helper returns for key. For FLOAT
        /// parameters a comma is first turned into a dot, because the invariant culture reads ','
        /// as a thousands separator: "2,5" would otherwise parse as 25 instead of 2.5.
        /// </summary>
        private void updateCollection(string key, string value, ref Dictionary<string, IParameter> mParameterCollection) {
            var lstParam = mCommonFeatureAKCC.GetParametersByKey(key, ref mParameterCollection);
            foreach (IParameter param in lstParam) {
                if (param.DataType == "FLOAT") {
                    value = value.Trim().Replace(',', '.');
                }
                param.Value = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                param.TempDefaultvalue = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
            }
        }

        /// <summary>
        /// Same as updateCollection, including the comma handling for FLOAT, but only OEMValue1 is
        /// set.
        /// </summary>
        private void updateCollectionForOEM1(string key, string value, ref Dictionary<string, IParameter> mParameterCollection) {
            var lstParam = mCommonFeatureAKCC.GetParametersByKey(key, ref mParameterCollection);
            foreach (IParameter param in lstParam) {
                if (param.DataType == "FLOAT") {
                    value = value.Trim().Replace(',', '.');
                }
                param.OEMValue1 = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
            }
        }

        /// <summary>
        /// Same as updateCollection, including the comma handling for FLOAT, but only OEMValue2 is
        /// set.
        /// </summary>
        private void updateCollectionForOEM2(string key, string value, ref Dictionary<string, IParameter> mParameterCollection) {
            var lstParam = mCommonFeatureAKCC.GetParametersByKey(key, ref mParameterCollection);
            foreach (IParameter param in lstParam) {
                if (param.DataType == "FLOAT") {
                    value = value.Trim().Replace(',', '.');
                }
                param.OEMValue2 = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
            }
        }

        /// <summary>
        /// Runs only for the OPMODE model. For each quick-wizard parameter in the collection, its
        /// current value selects a case in the quick-wizard script. That parameter and every SetVar
        /// target of the case are gathered in mTempQWCollection, written back through
        /// updateCollection, and the scratch map is cleared before the next parameter. The same
        /// pass then repeats over OEMValue1 and OEMValue2.
        /// </summary>
        private void updateQuickSetup(ref Dictionary<string, IParameter> mParameterCollection) {
            if (mName0 == "AK-CC25") {
                getQuickSettingParamList(out List<string> QWSettingData);
                foreach (var Id in QWSettingData) {
                    mParameterCollection.TryGetValue(Id, out IParameter ValueParameter);
                    if (ValueParameter != null) {
                        string value = ValueParameter.Value.ToString();
                        // The float is printed and read back as an int to get the case number: 2 →
                        // "2" → 2, while a fractional value such as 2.5 fails TryParse and selects
                        // case 0.
                        int.TryParse(value, out int valueIndex);
                        readQuickSetupFile(Id, ValueParameter.DataType, valueIndex, value);
                        foreach (KeyValuePair<string, string> kvp in mTempQWCollection.ToList()) {
                            mParameterCollection.TryGetValue(kvp.Key, out ValueParameter);
                            updateCollection(kvp.Key, kvp.Value, ref mParameterCollection);
                        }
                        mTempQWCollection.Clear();
                    }
                }
                updateQuickSetupForOEM1(QWSettingData);
                updateQuickSetupForOEM2(QWSettingData);
            }
        }

        /// <summary>
        /// Same walk as the plain-value pass, but the case is chosen by OEMValue1 and the results
        /// go only into OEMValue1.
        /// </summary>
        private void updateQuickSetupForOEM1(List<string> QWSettingParamList) {
            foreach (var Id in QWSettingParamList) {
                mParameterCollection.TryGetValue(Id, out IParameter ValueParameter);
                if (ValueParameter != null) {
                    string value = ValueParameter.OEMValue1.ToString();
                    int.TryParse(value, out int valueIndex);
                    readQuickSetupFile(Id, ValueParameter.DataType, valueIndex, value);
                    foreach (KeyValuePair<string, string> kvp in mTempQWCollection.ToList()) {
                        mParameterCollection.TryGetValue(kvp.Key, out ValueParameter);
                        updateCollectionForOEM1(kvp.Key, kvp.Value, ref mParameterCollection);
                    }
                    mTempQWCollection.Clear();

                }
            }
        }

        /// <summary>
        /// Same walk as the plain-value pass, but the case is chosen by OEMValue2 and the results
        /// go only into OEMValue2.
        /// </summary>
        private void updateQuickSetupForOEM2(List<string> QWSettingParamList) {
            foreach (var Id in QWSettingParamList) {
                mParameterCollection.TryGetValue(Id, out IParameter ValueParameter);
                if (ValueParameter != null) {
                    string value = ValueParameter.OEMValue2.ToString();
                    int.TryParse(value, out int valueIndex);
                    readQuickSetupFile(Id, ValueParameter.DataType, valueIndex, value);
                    foreach (KeyValuePair<string, string> kvp in mTempQWCollection.ToList()) {
                        mParameterCollection.TryGetValue(kvp.Key, out ValueParameter);
                        updateCollectionForOEM2(kvp.Key, kvp.Value, ref mParameterCollection);
                    }
                    mTempQWCollection.Clear();

                }
            }
        }

        /// <summary>
        /// Uses the script QuickWizard_&lt;AppID&gt;_&lt;mName2&gt;.txt in the application-data
        /// folder when it exists. Otherwise it uses the first file matching
        /// QuickWizard_&lt;AppID&gt;_&lt;major&gt;.&lt;first minor digit&gt;*.txt; for AppID 7 and
        /// mName2 "1.05" that pattern is QuickWizard_7_1.0*.txt. mName2 needs a '.' followed by at
        /// least one character, and some script must match; otherwise the lookup or ReadAllLines
        /// throws.
        /// </summary>
        private void readQuickSetupFile(string uniqueID, string datatype, int index, string value) {
            string AppID = string.Empty;
            mProductConfig.GetAppTypeByName13(mName0, mName1, mName3, out AppID);
            string ApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // TrimStart removes the leading backslash. Path.Combine discards everything before a
            // rooted segment, so "\Appdata" would otherwise replace the application-data path.
            string directory = Path.Combine(ApplicationData, @"\Appdata".TrimStart('\\', '/'), "KoolProg");
            string mVariantCode = (mName2.Split('.')[1][0]).ToString();
            string quickWizardFilePath = Path.Combine(directory, "QuickWizard_" + AppID + "_" + mName2 + ".txt");
            string SWpath = File.Exists(quickWizardFilePath) ? quickWizardFilePath : Directory.GetFiles(directory, "QuickWizard_" + AppID + "_" + mName2.Split('.')[0] + "." + mVariantCode + "*.txt").FirstOrDefault();
            var lines = File.ReadAllLines(SWpath);
            bool isCaseToBeFound = false;
            IParameter ValueParameter = null;
            // The parameter's own entry goes in first: Enum types by case index, others by their
            // raw text. Existing keys are never overwritten, so this first value wins over a later
            // SetVar for the same key.
            if (datatype.ToUpper() == "Enum".ToUpper()) {
                mParameterCollection.TryGetValue(uniqueID, out ValueParameter);
                if (!mTempQWCollection.ContainsKey(uniqueID)) {
                    mTempQWCollection.Add(uniqueID, index.ToString());
                }
            }
            else {
                mParameterCollection.TryGetValue(uniqueID, out ValueParameter);
                if (!mTempQWCollection.ContainsKey(uniqueID)) {
                    mTempQWCollection.Add(uniqueID, value);
                }
            }
            List<string> newList = new List<string>();
            // The outer block runs from the line that is exactly two tabs, "case ", the id and ':'
            // to the first line that is exactly three tabs and "break;", both included. Lines are
            // compared whole, so other indentation or trailing spaces are not found.
            foreach (var currentLine in lines) {
                if (currentLine == "\t\tcase " + uniqueID + ":") {
                    int TabCount = currentLine.Count(c => c == '\t');
                    if (TabCount < 3) {
                        isCaseToBeFound = true;
                    }
                }
                if (isCaseToBeFound) {
                    newList.Add(currentLine);
                }
                if (currentLine == "\t\t\tbreak;" && isCaseToBeFound) {
                    int TabCount = currentLine.Count(c => c == '\t');
                    if (TabCount == 3) {
                        isCaseToBeFound = false;
                        break;
                    }
                }
            }
            // Inside that block, the inner case is the line of four tabs, "case " and the index,
            // and it ends at the five-tab "break;". Every SetVar line in between adds one key and
            // value.
            foreach (var currentLineData in newList) {
                if (currentLineData == "\t\t\t\tcase " + index + ":") {
                    int TabCount = currentLineData.Count(c => c == '\t');
                    if (TabCount == 4) {
                        isCaseToBeFound = true;
                    }
                }
                if (isCaseToBeFound && currentLineData.Contains("SetVar")) {
                    string[] splitedString = currentLineData.Split(',');
                    // For example "SetVar(Id_12, 4.5);" gives the key "Id_12" and the value 4.5.
                    // The script's decimals are read with the invariant culture. The key must
                    // exist in the collection.
                    string unID = splitedString[0].Split('(')[1];
                    float newValue = float.Parse(splitedString[1].Split(')')[0], CultureInfo.InvariantCulture);
                    mParameterCollection.TryGetValue(unID, out ValueParameter);
                    ValueParameter.GetColumnValue("Datatype", out datatype);
                    if (!mTempQWCollection.ContainsKey(unID)) {
                        mTempQWCollection.Add(unID, newValue.ToString());
                    }
                }
                if (currentLineData == "\t\t\t\t\tbreak;" && isCaseToBeFound) {
                    int TabCount = currentLineData.Count(c => c == '\t');
                    if (TabCount == 5) {
                        isCaseToBeFound = false;
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Lists the quick-wizard parameters: first the ids of the script's outer cases, then the
        /// trimmed lines of QuickWizardParameters_&lt;AppID&gt;_&lt;version&gt;.txt, skipping blank
        /// lines and ids already listed. Both files are chosen with the same exact-or-pattern rule
        /// as readQuickSetupFile. A missing file adds nothing, because File.Exists returns false
        /// for a null path.
        /// </summary>
        private void getQuickSettingParamList(out List<string> QWSettingParamList) {
            QWSettingParamList = new List<string>();
            string AppID = string.Empty;
            mProductConfig.GetAppTypeByName13(mName0, mName1, mName3, out AppID);
            string ApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string directory = Path.Combine(ApplicationData, @"\Appdata".TrimStart('\\', '/'), "KoolProg");
            string mVariantCode = (mName2.Split('.')[1][0]).ToString();
            string SWfileName = "QuickWizard_" + AppID + "_" + mName2 + ".txt";
            string quickWizardFilePath = Path.Combine(directory, SWfileName);
            string SWpath = File.Exists(quickWizardFilePath) ? quickWizardFilePath : Directory.GetFiles(directory, "QuickWizard_" + AppID + "_" + mName2.Split('.')[0] + "." + mVariantCode + "*.txt").FirstOrDefault();

            string CNfileName = "QuickWizardParameters_" + AppID + "_" + mName2 + ".txt";
            string paramFilePath = Path.Combine(directory, CNfileName);
            string CNpath = File.Exists(paramFilePath) ? paramFilePath : Directory.GetFiles(directory, "QuickWizardParameters_" + AppID + "_" + mName2.Split('.')[0] + "." + mVariantCode + "*.txt").FirstOrDefault();

            if (File.Exists(SWpath)) {
                foreach (string line in File.ReadLines(SWpath)) {
                    // Inner cases have four tabs and fail the tab test. "\t\tcase Id_20:" splits
                    // on spaces into "\t\tcase" and "Id_20:", and removing ':' gives Id_20.
                    if (line.Contains("\t\tcase")) {
                        int tabCount = line.Count(c => c == '\t');
                        if (tabCount < 3) {
                            string[] parts = line.Split(' ');
                            if (parts.Length > 1) {
                                string valueAfterCase = parts[1].Replace(":", "").Trim();
                                if (!string.IsNullOrWhiteSpace(valueAfterCase)) {
                                    QWSettingParamList.Add(valueAfterCase);
                                }
                            }
                        }
                    }
                }
            }
            if (File.Exists(CNpath)) {
                foreach (string line in File.ReadLines(CNpath)) {
                    var trimmedLine = line.Trim();
                    if (!QWSettingParamList.Contains(trimmedLine) && !string.IsNullOrWhiteSpace(trimmedLine)) {
                        QWSettingParamList.Add(trimmedLine);
                    }
                }
            }
        }

        /// <summary>
        /// Copies Value into both OEM values and TempDefaultvalue for the parameters stored under
        /// Id_1056893, so after opening a file that key shows one value in every column.
        /// </summary>
        private void updateApplicationInOpenForOEMS() {
            List<IParameter> lstParam = mCommonFeatureAKCC.GetParametersByKey("Id_1056893", ref mParameterCollection);
            foreach (IParameter param in lstParam) {

                param.OEMValue1 = param.Value;
                param.OEMValue2 = param.Value;
                param.TempDefaultvalue = param.Value;
            }
        }

        /// <summary>
        /// Only JsonReaderException counts as invalid; any other exception from JToken.Parse
        /// propagates to the caller.
        /// </summary>
        private static bool isValidJson(string input) {
            try {
                JToken.Parse(input);
                return true;
            }
            catch (JsonReaderException) {
                return false;
            }
        }

        /// <summary>
        /// Loads OPMODE.JSO for the OPMODE model and copies its two value slots into OEMValue1 and
        /// OEMValue2. For an entry whose Id_&lt;UniqueID&gt; key exists, that parameter's OEM
        /// values are first reset to its DefaultValue column. Then every key containing the id
        /// takes each non-null slot. An entry for 12 with [null, 3] leaves OEM Set1 at the default
        /// and sets OEM Set2 to 3. Each entry needs at least two slots.
        /// </summary>
        private void updateCollectionForOEMs(string jsonPath, ref Dictionary<string, IParameter> ParameterCollection) {
            if (!string.IsNullOrEmpty(jsonPath) && File.Exists(jsonPath) && mName0.ToUpper() == "AK-CC25".ToUpper()) {
                string jsonData = File.ReadAllText(jsonPath);
                if (!isValidJson(jsonData)) {
                    return;
                }
                jsoFileParser = JsonConvert.DeserializeObject<AKCCBackup.Root>(jsonData);
                var keys = ParameterCollection.Keys.ToList();
                foreach (var keyData in jsoFileParser.OperationMode.OperationModeEntries) {
                    string uID = "Id_" + keyData.UniqueID;
                    if (ParameterCollection.ContainsKey(uID.Trim())) {
                        // Find the key that should be updated
                        // 1) either by variable name with the given uID or
                        // 2) variable name by the given uID + #
                        if (ParameterCollection.TryGetValue(uID, out IParameter param)) {
                            param.GetColumnValue("DefaultValue", out float DefaultValue);
                            param.OEMValue1 = DefaultValue;
                            param.OEMValue2 = DefaultValue;
                            var listOfKeys = keys.FindAll(x => x.Contains(uID));
                            foreach (var listOfKey in listOfKeys) {
                                IParameter mIParameter = null;
                                ParameterCollection.TryGetValue(listOfKey, out mIParameter);
                                if (keyData.Value[0] != null) {
                                    mIParameter.OEMValue1 = (float)keyData.Value[0];
                                }
                                if (keyData.Value[1] != null) {
                                    mIParameter.OEMValue2 = (float)keyData.Value[1];
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Other models return 1 with ParameterValue 1 without reading anything. For the OPMODE
        /// model, the variant string read from the controller must be non-empty and equal to
        /// mName1; otherwise the method returns 0 with ParameterValue -1.
        /// </summary>
        public int ReadDeviceVariant(out int ParameterValue) {
            int Result = 1;
            ParameterValue = 1;
            if (mName0 == "AK-CC25") {
                ParameterValue = -1;
                Result = 0;

                objIUSBMyk.ReadDeviceIdentificationForAKCC25(out string DeviceName, out string DeviceVariant, out string MajorVersion, out string MinorVersion);
                if (!string.IsNullOrEmpty(DeviceVariant) && mName1 == DeviceVariant) {
                    ParameterValue = 1;
                    Result = 1;
                }
            }
            return Result;
        }

        /// <summary>
        /// Reads one parameter from node mName4 at its PNU and stores the scaled value on the
        /// parameter. The Name and PNU columns must both be readable before anything is sent. A BIT
        /// parameter whose value GetReadStatusByPNU has just taken from an alarm sharing its PNU is
        /// not read from the controller.
        /// </summary>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, List<int> PnuBucket, out string ParameterValue) {
            int Result = -206;
            string ParameterName = string.Empty;
            int PNU = 0;
            ParameterValue = string.Empty;
            Result = Parameter.GetColumnValue("Name", out ParameterName);
            if (Result == 1) {
                Result = Parameter.GetColumnValue("PNU", out PNU);
                if (Result == 1) {
                    if (!(GetReadStatusByPNU(Parameter))) {
                        int UnResolvedValue = 0;
                        double ResolvedValue = 0;
                        // PNU 124 starts at 1 and other PNUs at 0. That starting value is what
                        // gets scaled if the controller call throws before setting it.
                        if (PNU == 124) {
                            UnResolvedValue = 1;
                        }

                        try {
                            objIUSBMyk.ReadSingleParameterValue(Int32.Parse(mName4), PNU, out UnResolvedValue);
                            string DataType = string.Empty;
                            Result = Parameter.GetColumnValue("Datatype", out DataType);
                            // For FLOAT the 32 raw bits are reinterpreted as a float, so
                            // 0x40490FDB reads as about 3.14159. The value passed on to scaling is
                            // that float rounded up, here 4.
                            if (DataType == "FLOAT") {
                                var bytes = BitConverter.GetBytes(UnResolvedValue);
                                float floatValue = BitConverter.ToSingle(bytes, 0);
                                ParameterValue = floatValue.ToString();
                                UnResolvedValue = (int)Math.Ceiling(floatValue);
                            } else {
                                // Other types are treated as 16-bit signed. With bit 15 set,
                                // 0xFFFE (65534) is XORed to 1, incremented to 2 and negated to
                                // -2.
                                if ((UnResolvedValue & (1 << 15)) == (1 << 15)) {
                                    // 2's complement adjustment
                                    UnResolvedValue = UnResolvedValue ^ 0xFFFF;
                                    UnResolvedValue = UnResolvedValue + 1;
                                    UnResolvedValue = -UnResolvedValue;
                                }
                                ParameterValue = UnResolvedValue.ToString();
                            }
                        } catch (Exception) {
                        }

                        string mDecimal = string.Empty;
                        // The Decimal column is the divisor: "10" turns a raw 235 into 23.5. Text
                        // that does not parse, or a value of 0 or 1, leaves the raw number.
                        Result = Parameter.GetColumnValue("Decimal", out mDecimal);
                        float mMultiplier = 0;
                        float.TryParse(mDecimal, NumberStyles.Float, CultureInfo.InvariantCulture, out mMultiplier);
                        ResolveParameterValue(UnResolvedValue, Parameter.DataType, mMultiplier, out ResolvedValue);
                        // A resolved 65535 is not stored, and the parameter keeps its previous
                        // Value.
                        if (ResolvedValue != ushort.MaxValue) {

                            Parameter.Value = (float)ResolvedValue;
                            Parameter.DoubleValue = ResolvedValue;

                            ParameterValue = Parameter.Value.ToString();
                        }
                        else {
                            ParameterValue = Parameter.Value.ToString();
                        }
                        // The parameter is marked as read even when the controller call threw, and
                        // there is a 10 ms pause after each read.
                        Parameter.IsPNURead = true;
                        Thread.Sleep(10);
                    }
                }
            }
            return Result;
        }

        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection) {
            int result = objIUSBMyk.ReadBulkParameterValue(ref ParameterCollection);
            // Any result from the bulk read other than 1 is reported as -206.
            if (result != 1) {
                result = -206;
            }
            return result;
        }

        public int WriteRPCSingleData(string key, IParameter IPARAMETER) {
            int result = objIUSBMyk.WriteRPCSingleValue(key, IPARAMETER);
            // Any result other than 1 is reported as Constants.WRITE_INST_FAIL.
            if (result != 1) {
                result = Constants.WRITE_INST_FAIL;
            }
            return result;
        }

        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection) {
            return objIUSBMyk.WriteBulkParameterValue(ref ParameterCollection);
        }

        /// <summary>
        /// Lets BIT parameters that share a PNU with an alarm reuse a value that was already read.
        /// The first alarm parameter in mAlarmList that has been read and whose PNU is not yet in
        /// PNUList lends its value, and that PNU is recorded. If the parameter's own PNU is in
        /// PNUList, every alarm parameter with the lent PNU takes that value, is marked read, and
        /// true is returned. mAlarmList is set only by SetParameterCollection, which must run
        /// before a BIT parameter is read.
        /// </summary>
        private bool GetReadStatusByPNU(IParameter parameter) {
            bool result = false;
            if (parameter != null && parameter.DataType == "BIT") {
                int returnType = parameter.GetColumnValue("PNU", out int PNU);
                int alarmValue = 0;
                float paramVal = 0;
                if (returnType == 1 && !parameter.IsPNURead) {
                    foreach (var code in mAlarmList) {
                        if (mParameterCollection.ContainsKey(code)) {
                            IParameter alarmMasterParam = null;
                            mParameterCollection.TryGetValue(code, out alarmMasterParam);
                            if (alarmMasterParam.IsPNURead) {
                                alarmMasterParam.GetColumnValue("PNU", out int alarmPNUValue);
                                if (!PNUList.Contains(alarmPNUValue.ToString())) {
                                    paramVal = alarmMasterParam.Value;
                                    alarmValue = alarmPNUValue;
                                    PNUList.Add(alarmPNUValue.ToString());
                                    break;
                                }
                            }
                        }
                    }
                    if (!parameter.IsPNURead && PNUList.Contains(PNU.ToString())) {
                        foreach (var code in mAlarmList) {
                            if (mParameterCollection.ContainsKey(code)) {
                                IParameter parameterValue = null;
                                mParameterCollection.TryGetValue(code, out parameterValue);
                                parameterValue.GetColumnValue("PNU", out int readPNU);
                                if (readPNU == alarmValue) {
                                    parameterValue.Value = paramVal;
                                    parameterValue.IsPNURead = true;
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For "Float", "INT" and "ENUM" (the last compared case-insensitively), bit 15 marks a
        /// negative 16-bit value: 65534 becomes -2. The result is divided by ScaleValue only when
        /// ScaleValue is above 1, e.g. 235 with 10 gives 23.5. The return value is 1 in every case.
        /// </summary>
        public int ResolveParameterValue(int value, string DataType, float ScaleValue, out double convertedValue) {
            convertedValue = 0;
            if (DataType == "Float") {
                if ((value & (1 << 15)) == (1 << 15)) {
                    // 2's complement adjustment
                    value = value ^ 0xFFFF;
                    value = value + 1;
                    value = -value;
                }
            }
            else if (DataType == "INT") {
                if ((value & (1 << 15)) == (1 << 15)) {
                    // 2's complement adjustment
                    value = value ^ 0xFFFF;
                    value = value + 1;
                    value = -value;
                }
            } else if (DataType.ToUpper() == "ENUM") {
                if ((value & (1 << 15)) == (1 << 15)) {
                    // 2's complement adjustment
                    value = value ^ 0xFFFF;
                    value = value + 1;
                    value = -value;
                }
            }

            if (ScaleValue > 1) {
                convertedValue = value / ScaleValue;
            }
            else {
                convertedValue = value;
            }
            return 1;//For Dorrevia_UI_SuccessCode
        }
        /// <summary>
        /// Parses value as a long, so a non-integer string throws FormatException, and applies the
        /// same 16-bit sign step for Float, INT and ENUM. The number is returned without dividing
        /// by ScaleValue, and the return value is 1 in every case.
        /// </summary>
        public int ResolveParameterValue(string value, string DataType, float ScaleValue, out double convertedValue) {
            var intVal = long.Parse(value);
            convertedValue = 0;
            if (DataType == "Float") {
                if ((intVal & (1 << 15)) == (1 << 15)) {
                    // 2's complement adjustment
                    intVal = intVal ^ 0xFFFF;
                    intVal = intVal + 1;
                    intVal = -intVal;
                }
            } else if (DataType == "INT") {
                if ((intVal & (1 << 15)) == (1 << 15)) {
                    // 2's complement adjustment
                    intVal = intVal ^ 0xFFFF;
                    intVal = intVal + 1;
                    intVal = -intVal;
                }
            } else if (DataType.ToUpper() == "ENUM") {
                if ((intVal & (1 << 15)) == (1 << 15)) {
                    // 2's complement adjustment
                    intVal = intVal ^ 0xFFFF;
                    intVal = intVal + 1;
                    intVal = -intVal;
                }
            } else if (DataType.ToUpper() == "STRING") {
                convertedValue = intVal;
            }               
            convertedValue = intVal;
            return 1 ;//For Dorrevia_UI_SuccessCode
        }

        /// <summary>
        /// BIT values become the matching enum name, so "0:Off,1:On" with input "1" gives "On", and
        /// 1 is returned. NumberStyles.Float lets "1.0" read as 1, while "1.5" fails and looks up
        /// 0. ENUM input is passed through unchanged with 0 returned; any other type gives an empty
        /// string and 0.
        /// </summary>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue) {
            int result = 0;
            OutputValue = "";
            if (IPARAMETER.DataType == "BIT") {
                int InputValueTemp = 0;
                int.TryParse(InputValue, NumberStyles.Float, CultureInfo.InvariantCulture, out InputValueTemp);
                string ENUM = "";
                IPARAMETER.GetColumnValue("Enum", out ENUM);
                OutputValue = getEnumName(ENUM, InputValueTemp);
                result = 1;
            }
            if (IPARAMETER.DataType.ToUpper() == "ENUM") {
                OutputValue = InputValue;
            }
            return result;
        }

        /// <summary>
        /// Scans comma-separated "value:name" pairs for the first one whose value text equals
        /// value. A negative value, an empty list or no match gives an empty string. Spaces are not
        /// trimmed, so in "0:Off, 1:On" the pair " 1:On" does not match 1.
        /// </summary>
        private string getEnumName(string ENUM, int value) {
            string name = string.Empty;
            if (!string.IsNullOrEmpty(ENUM) && value >= 0) {
                string[] list = ENUM.Split(',');
                if (list.Length > 0) {
                    for (int i = 0; i < list.Length; i++) {
                        string[] split = list[i].Split(':');
                        if (split != null && split.Length >= 2 && split[0] == value.ToString()) {
                            name = split[1];
                            break;
                        }
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Returns the field before the first '#' on the first line of the variants file that
        /// contains the first 8 characters of name3; a name3 shorter than 8 characters throws. A
        /// missing file or no match gives an empty string, which callers turn into application id
        /// 0.
        /// </summary>
        private string getAKCCAppId(string name3) {
            string name = string.Empty;
            name3 = name3.Substring(0, 8);
            string filePath = Constants.AppDataPath + @"\AKCC_Variants.txt";
            if (File.Exists(filePath)) {
                using (var reader = new StreamReader(filePath)) {
                    while (reader.Peek() >= 0) {
                        string line = reader.ReadLine();
                        if (line.Contains(name3)) {
                            name = line.Split('#')[0].ToString();
                            break;
                        }
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// The file type is chosen by extension. A null collection returns 0, an empty one -18, and
        /// an extension other than .cbk or .xml 0. For .cbk, the kept rows go into SETTINGS.BCK,
        /// and for the OPMODE model their OEMValue1 and OEMValue2 go into operation-mode entries.
        /// Outside NEW mode, the controller's OEM file is fetched by GetJSOFilePath before the
        /// archive is built.
        /// </summary>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo, FunctionMode mMode) {
            int result = 0;
            if (ParameterCollection != null) {
                if (ParameterCollection.Count != 0) {
                    string extentions = System.IO.Path.GetExtension(FilePath)?.ToLower();
                    if (!string.IsNullOrEmpty(FilePath) && extentions == ".cbk") {
                        List<AKCCBackup.ParameterData> backupDataList = new List<AKCCBackup.ParameterData>();
                        int appId = 0;
                        string AKCCappId = getAKCCAppId(mName3);
                        if (!string.IsNullOrEmpty(AKCCappId)) {
                            appId = Int32.Parse(AKCCappId);
                        }
                        AKCCBackup.Header backupHeader = new AKCCBackup.Header() {
                            ApplicationID = appId,
                            BCKFormat = 1,
                            CodeNumber = mName3.Substring(0, 8),
                            Description = mName1,
                            SWVersion = Int32.Parse(mName2.Replace(".", "")),
                            TimeStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture)
                        };
                        int IndexCount = 0;
                        string outputJSOFile = string.Empty;
                        string jsonPath = string.Empty;
                        List<AKCCBackup.OperationModeEntry> operationModeEntries = new List<AKCCBackup.OperationModeEntry>();
                        for (int i = 0; i < ParameterCollection.Count; i++) {
                            IParameter FeaturesObject = ParameterCollection.ElementAt(i).Value;
                            string CopyType = string.Empty;
                            int ReadOnly = 1;
                            int UniqueID = 0;
                            FeaturesObject.GetColumnValue("ReadOnly", out ReadOnly);
                            FeaturesObject.GetColumnValue("CopyType", out CopyType);
                            // This row filter keeps ReadOnly 0 or 3 only, while
                            // CreateNewConfiguration keeps any ReadOnly other than "1". '#' is
                            // checked in VariableName, and Idx counts only kept rows.
                            if ((ReadOnly == 0 || ReadOnly == 3) && CopyType != "N") {
                                DataRow mFeatureRow = FeaturesObject.ParameterDataRow;
                                string parameternameINDB = mFeatureRow["Name"].ToString().Trim();
                                string variableName = mFeatureRow["VariableName"].ToString().Trim();
                                FeaturesObject.GetColumnValue("UniqueId", out UniqueID);
                                float defaultValue = FeaturesObject.Value;
                                if (!variableName.Contains("#")) {
                                    backupDataList.Add(new AKCCBackup.ParameterData() {
                                        CdfIndex = i,
                                        Idx = IndexCount,
                                        Text = parameternameINDB,
                                        UniqueID = UniqueID,
                                        Value = defaultValue
                                    });
                                    if (mName0 == "AK-CC25") {
                                        operationModeEntries.Add(new AKCCBackup.OperationModeEntry() {
                                            UniqueID = UniqueID,
                                            Value = new List<double?>() { FeaturesObject.OEMValue1, FeaturesObject.OEMValue2 }
                                        });
                                    }
                                    IndexCount++;
                                }
                            }
                        }
                        result = GetJSOFilePath(operationModeEntries, FilePath, mMode, out outputJSOFile, out jsonPath);
                        if (result == 1) {
                            result = createAKCCBackupFile(backupHeader, backupDataList, FilePath, jsonPath, outputJSOFile, mMode);
                        }
                    }
                    else if (!string.IsNullOrEmpty(FilePath) && extentions == ".xml") {
                        // For .xml in SAVE mode, the OEM values are first refreshed from the
                        // controller, and the helper writes the file only when that step returned
                        // 1.
                        ConnectedDeviceInfo mFeaturesInfo = new ConnectedDeviceInfo() {
                            Name0 = mName0,
                            Name1 = mName1,
                            Name2 = mName2,
                            Name3 = mName3,
                            Name4 = mName4,
                            Name5 = mName5
                        };
                        mCommonFeatureAKCC.InitForCommonFeatures(mFeaturesInfo, mDAMgr, mMapMgr, mProductConfig);
                        result = updateOEMsData(FilePath, mMode, ref ParameterCollection);
                        if (result == 1) {
                            result = mCommonFeatureAKCC.SaveConfigurationAsXML(ParameterCollection, FilePath, Description, VersionNo);
                        }
                    }
                }
                else {
                    result = -18;
                }
            }
            return result; // Dorrevia_UI_SuccessCode
        }

        /// <summary>
        /// Works only in SAVE mode and for models other than the second model. It deletes
        /// OPMODE.JSO beside filePath, asks the comm object to read the controller's OEM file to
        /// that path, and loads it into the OEM values. Because of the deletion,
        /// updateCollectionForOEMs finds a file only if the read produced one. Other cases return 1
        /// without doing anything.
        /// </summary>
        private int updateOEMsData(string filePath, FunctionMode mMode, ref Dictionary<string, IParameter> ParameterCollection) {
            int result = 1;
            if (mMode == FunctionMode.SAVE && mName0 != "AK-CC55") {
                string directoryPath = Path.GetDirectoryName(filePath);
                string jsonPath = directoryPath + @"\OPMODE.JSO";
                if (File.Exists(jsonPath)) {
                    File.Delete(jsonPath);
                }
                result = objIUSBMyk.ReadOEMSFile(ref jsonPath);
                updateCollectionForOEMs(jsonPath, ref ParameterCollection);
            }
            return result;
        }

        /// <summary>
        /// Stores the comm key and object. Methods that fall back to mCommObject need this call
        /// first, and IsOnlineDevice reports true from then on.
        /// </summary>
        public void SetCommObject(string CommKey, ref ICommObject ObjICommObject) {
            mCommKey = CommKey;
            mCommObject = ObjICommObject;
        }

        /// <summary>
        /// Selects the column that AutoSave, OpenConfiguration and updateValuesInCollection write.
        /// copyToSelectedOEM can send writes to an OEM set even while another column is selected.
        /// The deviceKey argument is not stored.
        /// </summary>
        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey) {
            mColumnName = selectedColumnName;
            mCopyToOEM = copyToSelectedOEM;
        }

        /// <summary>
        /// The extractor sets mBCKFileName, mJSOFileName and mChksumFileName whenever a .cbk is
        /// unpacked, so it must be set before a .cbk is opened, saved or checked.
        /// </summary>
        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK) {
            mExtractCBK = ObjIExtractCBK;
        }

        /// <summary>
        /// Makes ParameterCollection current and loads the alarm list from the status-info XML
        /// named in the product config, under Configurations in the application folder. Each Alarm
        /// element under the root contributes the value of its first attribute. If the file is
        /// missing, mAlarmList keeps its earlier value.
        /// </summary>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection) {
            string fileName = "";
            mParameterCollection = ParameterCollection;
            mProductConfig.GetProductConfigInfo(mName0, "DATABASE", mName1, mName2, mName3, mName4, "StatusInfo", out fileName);
            fileName = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Configurations\\" + fileName);
            if (fileName != "") {
                XmlDocument xmldoc = new XmlDocument();
                if (File.Exists(fileName)) {
                    xmldoc.Load(fileName);
                    XmlNodeList alarmList = xmldoc.DocumentElement.SelectNodes("Alarm");
                    if (alarmList != null) {
                        mAlarmList = new string[alarmList.Count];
                        for (int i = 0; i < alarmList.Count; i++) {
                            mAlarmList[i] = alarmList[i].Attributes[0].Value;
                        }
                    }
                }
            }
        }
        public int SkipFactoryResetParameters() {
            int result = 1;
            return result;
        }
        public int Write6BCommand(uint value) {
            throw new NotImplementedForAKCCException();
        }

        //write data
        public int WriteInstData(IParameter IPARAMETER) {
            int result;
            // Writes one parameter to node mName4 at its PNU. A null parameter returns 0;
            // otherwise the result is the first failing column lookup or the result of the write.
            // Non-FLOAT values are cast to int, which truncates toward zero: 12.7 is written as 12
            // and -3.9 as -3.
            if (IPARAMETER != null) {
                string ParameterVariableName = String.Empty;
                int PNU = 0;
                // Name is read only to check that the lookup succeeds; ParameterVariableName is
                // then replaced by VariableName, which is used in the failure log.
                result = IPARAMETER.GetColumnValue("Name", out ParameterVariableName);
                if (result == 1) {
                    result = IPARAMETER.GetColumnValue("VariableName", out ParameterVariableName);
                    if (result == 1) {
                        result = IPARAMETER.GetColumnValue("PNU", out PNU);
                        if (result == 1) {
                            int ParameterValue = 0;
                            string Multiplier;
                            IPARAMETER.GetColumnValue("Decimal", out Multiplier);
                            string Datatype = string.Empty;
                            result = IPARAMETER.GetColumnValue("Datatype", out Datatype);
                            if (result == 1) {
                                if (Datatype == "FLOAT") {
                                    // For FLOAT, the float's bit pattern is reinterpreted as an
                                    // Int32 and written. IPARAMETER.Value keeps the engineering
                                    // value.
                                    byte[] bytes = BitConverter.GetBytes(IPARAMETER.Value);
                                    ParameterValue = BitConverter.ToInt32(bytes, 0);
                                }
                                else {
                                    ParameterValue = (int)IPARAMETER.Value;
                                }
                            }

                            result = objIUSBMyk.WriteSingleParameterValue(Int32.Parse(mName4), PNU, ParameterValue);

                            // For the log line, "Id_5#2" is cut to "Id_5".
                            if (ParameterVariableName.Contains("#")) {
                                string[] variableNames = ParameterVariableName.Split('#');
                                ParameterVariableName = variableNames[0].ToString();
                            }
                            Thread.Sleep(10);
                            if (result != 1) {
                                mLogFile.LogData(Constants.LOGFILE_PATH, "objIUSBMyk.WriteSingleParameterValue failed in AKCCConfiguration.cs, WriteInstData() Method" + ParameterVariableName + "-" + PNU + "-" + ParameterValue + "-" + result);
                            }
                        }
                    }
                }
            } else
                result = 0;
            return result;
        }

        public void SetName0(string Name) {
            mName0 = Name;
        }

        public void SetName1(string Name) {
            mName1 = Name;
        }

        public void SetName2(string Name) {
            mName2 = Name;
        }

        public void SetName3(string Name) {
            mName3 = Name;
        }

        public void SetName4(string Name) {
            mName4 = Name;
        }

        public void SetDeviceKey(string DeviceKey) {
            mDeviceKey = DeviceKey;
        }

        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// Must run before most other members. It stores the names and service objects and creates
        /// the common-features helper and the visibility evaluator that many methods use without a
        /// null check. PNUList is reset here, so PNUs recorded by GetReadStatusByPNU do not carry
        /// over. Any exception, for example from a null product config, returns -111.
        /// </summary>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IProjectMgr objIProjectMgr) {
            int Outcome;
            try {
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;
                mLogFile = ObjILogFile;
                mProductConfig = ObjIProductConfig;
                mSettings = ObjISettings;
                mMapMgr = ObjIMapMgr;
                mDAMgr = ObjIDAMgr;
                mUserName = UserName;
                mProjectMgr = objIProjectMgr;
                PNUList = new List<string>();
                string defaultLanguage = string.Empty;
                if (mSettings != null) {
                    mSettings.GetDefaultLanguage(out defaultLanguage);
                }
                mCommonFeatureAKCC = new CommonFeatures();
                mVisibilityRuleAKCC = new VisibilityRule();
                string mMapKey = string.Empty;
                mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mMapKey);
                mVisibilityRuleAKCC.InitVisibility(mName0, mName1, mName2, mMapKey, mMapMgr, mProductConfig);
                Outcome = 1;
            }
            catch {
                Outcome = -111;
            }
            return Outcome;
        }

        public void SetName5(string Name) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// For the second model on protocol "MYK", 1 is written to PNU 2046 of node mName4.
        /// Otherwise Id_1054844 is set to 1 in the collection and sent as an RPC write, so that key
        /// must exist. Without a comm object, 0 is returned.
        /// </summary>
        public int ResetActiveAlarms() {
            int result = 0;
            if (objIUSBMyk != null) {
                if (mName0 == "AK-CC55" && Protocol == "MYK") {
                    result = objIUSBMyk.WriteSingleParameterValue(Int32.Parse(mName4), 2046, 1);
                }
                else {
                    mParameterCollection.TryGetValue("Id_1054844", out IParameter alarmReset);
                    alarmReset.Value = 1;
                    result = objIUSBMyk.WriteRPCSingleValue("Id_1054844", alarmReset);
                }
            }
            return result;
        }

        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms) {
            // Each call re-assigns objIUSBMyk from mCommObject, replacing an object given to the
            // constructor. mCommObject must be set, or the read below throws.
            objIUSBMyk = (IUSBMyK)mCommObject;
            RPCActiveAlarms = new ObservableCollection<RPCAlarmData>();
            int outcome = objIUSBMyk.RPC_ReadActiveAlarms(out RPCActiveAlarms);
            return outcome;
        }

        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms) {
            objIUSBMyk = (IUSBMyK)mCommObject;
            RPCHistoryAlarms = new ObservableCollection<RPCAlarmData>();
            int outcome = objIUSBMyk.RPC_ReadHistoryAlarms(out RPCHistoryAlarms);
            return outcome;
        }

        public int ReadCDFFileinRPC(ref string FilePath) {
            if (objIUSBMyk == null) {
                // Falls back to mCommObject only when no comm object has been set yet.
                objIUSBMyk = (IUSBMyK)mCommObject;
            }
            int outcome = objIUSBMyk.ReadCDFFileinRPC(ref FilePath);
            return outcome;
        }

        public int WriteAKCCSpecificValue(int PNU, int ParameterValue) {
            // Raw write to node mName4, with no scaling or type conversion of ParameterValue.
            int result = objIUSBMyk.WriteSingleParameterValue(Int32.Parse(mName4), PNU, ParameterValue);
            return result;
        }

        /// <summary>
        /// Adds the entry "VariableName:rule" only when the rule text is non-empty.
        /// </summary>
        private void addToRuleList(string visibilityType, string name_Type, string ParameterKey, ref List<string> lstRule) {
            if (!string.IsNullOrEmpty(visibilityType)) {
                lstRule.Add(name_Type + ":" + visibilityType);
            }
        }

        /// <summary>
        /// Collects the Visibility and EnumVisibility rules of every parameter as "name:rule"
        /// strings. The list starts with a NORULE marker that is removed once a real rule has been
        /// added, so a result of just ["NORULE"] means no parameter had any rule.
        /// </summary>
        private void getRuleFromCollection(string ParameterKey, out string[] rule) {
            List<string> lstRule = new List<string>();
            lstRule.Add("NORULE");
            for (int i = 0; i < mParameterCollection.Count; i++) {
                string visibility;
                mParameterCollection.ElementAt(i).Value.GetColumnValue("Visibility", out visibility);
                string varName;
                mParameterCollection.ElementAt(i).Value.GetColumnValue("VariableName", out varName);
                string EnumVisibility;
                mParameterCollection.ElementAt(i).Value.GetColumnValue("EnumVisibility", out EnumVisibility);
                addToRuleList(visibility, varName, ParameterKey, ref lstRule);
                addToRuleList(EnumVisibility, varName, ParameterKey, ref lstRule);
            }

            if (lstRule.Count > 1) {
                lstRule.RemoveAt(0);
            }
            rule = lstRule.ToArray();
        }

        /// <summary>
        /// A cached list is used when present; otherwise one is built and cached under parameterKey
        /// for later calls. Returns 1 only when evaluation produced at least one rule.
        /// </summary>
        private int getFinalVisibilityRule(string parameterKey, string[] ruleActual, Dictionary<string, int> QuicksettingValueCollection, out string[] rule) {
            int Outcome = 0;
            rule = null;
            if (ruleActual == null) {
                getRuleFromCollection(parameterKey, out ruleActual);
                mEnumVisibilityRules.Add(parameterKey, ruleActual);
            }

            if (ruleActual != null && ruleActual[0] != "NORULE") {
                rule = eval(ruleActual, QuicksettingValueCollection);
                if (rule.Length != 0) {
                    Outcome = 1;
                }
            }

            return Outcome;
        }

        /// <summary>
        /// Splits each "name:rule" entry at ':'. A rule containing '$' is an enum rule and goes to
        /// setEnumRule; any other rule has its variables replaced by current values and is passed
        /// to the visibility evaluator.
        /// </summary>
        private string[] eval(string[] rule, Dictionary<string, int> QuicksettingValueCollection) {
            List<string> lstRule = new List<string>();
            if (rule != null) {
                for (int i = 0; i < rule.Length; i++) {
                    string[] paramKeyRule = rule[i].Split(':');

                    string paramKey = paramKeyRule[0];
                    string quickWizardVisibilityRule = paramKeyRule[1];
                    if (!quickWizardVisibilityRule.Contains("$")) {
                        // Parentheses are removed only to split out the variable tokens. The
                        // values are substituted into the original rule text, so its grouping is
                        // kept.
                        string rulecleaned = quickWizardVisibilityRule.Replace("(", "").Replace(")", "");

                        string[] tempRuleList = rulecleaned.Split(' ');

                        updateValueInVisibilityRule(tempRuleList, QuicksettingValueCollection, ref quickWizardVisibilityRule);

                        mVisibilityRuleAKCC.computeVisibilityRule(paramKey, quickWizardVisibilityRule, ref lstRule);

                    } else {
                        setEnumRule(QuicksettingValueCollection, paramKey, quickWizardVisibilityRule, ref lstRule);
                    }
                }
            }
            return lstRule.ToArray();
        }

        /// <summary>
        /// Each comma-separated part has the form "enumValue$expression". The expression gets
        /// current values, is translated to DataTable syntax and evaluated; true adds
        /// "EV:key:enumValue" and false adds "EC:key:enumValue". "1$(Id_5 == 2)" with Id_5 at 2
        /// becomes "(2 = 2)" and gives "EV:key:1". Only InvalidExpressionException is caught here;
        /// other errors reach GetEnumVisibilityRule, which returns 0.
        /// </summary>
        public void setEnumRule(Dictionary<string, int> QuicksettingValueCollection, string key, string quickWizardVisibilityRule, ref List<string> lstComputeRules) {
            string[] lstVisibilityRules = null;
            List<string> lst = new List<string>();
            if (quickWizardVisibilityRule.Contains(',')) {
                lstVisibilityRules = quickWizardVisibilityRule.Split(',');
            } else {
                lst.Add(quickWizardVisibilityRule);
                lstVisibilityRules = lst.ToArray();
            }

            for (int i = 0; i < lstVisibilityRules.Length; i++) {
                string[] enumValRule = lstVisibilityRules[i].Split('$');
                quickWizardVisibilityRule = enumValRule[1];
                try {
                    string rulecleaned = quickWizardVisibilityRule.Replace("(", "").Replace(")", "");

                    string[] tempRuleList = rulecleaned.Split(' ');

                    updateValueInVisibilityRule(tempRuleList, QuicksettingValueCollection, ref quickWizardVisibilityRule);
                    quickWizardVisibilityRule = replaceOperators(quickWizardVisibilityRule);
                    // 'quickWizardVisibilityRule' is the visibility rule from table that should be computed.
                    string responseRule = mExpressionEval.Compute(quickWizardVisibilityRule, "").ToString();
                    if (responseRule == "True") {
                        lstComputeRules.Add("EV:" + key + ":" + enumValRule[0]);
                    } else {
                        lstComputeRules.Add("EC:" + key + ":" + enumValRule[0]);
                    }
                }
                catch (InvalidExpressionException ex) {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Translates C-style operators into DataTable.Compute syntax, so "3 == 1 &amp;&amp; 4 !=
        /// 2" becomes "3 = 1 and 4 &lt;&gt; 2". "==" is replaced before "!=", and neither
        /// replacement creates the other's pattern.
        /// </summary>
        private string replaceOperators(string rule) {
            StringBuilder sb = new StringBuilder(rule);
            sb.Replace("==", "=");
            sb.Replace("!=", "<>");
            sb.Replace("&&", "and");
            sb.Replace("||", "or");
            return sb.ToString();
        }

        /// <summary>
        /// Replaces each token containing a letter with a value, taken from
        /// QuicksettingValueCollection when present and otherwise from the int part of the
        /// parameter's Value. "Id_5 == 2" with Id_5 at 3 becomes "3 == 2". A token found in neither
        /// collection leaves param null, and the Value access throws.
        /// </summary>
        private void updateValueInVisibilityRule(string[] tempRuleList, Dictionary<string, int> QuicksettingValueCollection, ref string visibilityRule) {
            IParameter param = null;
            int value = -1;
            for (int i = 0; i < tempRuleList.Length; i++) {
                string variableName = tempRuleList[i];
                int count = Regex.Matches(variableName, "[a-zA-Z]").Count;
                if (count != 0) {
                    if (QuicksettingValueCollection.ContainsKey(variableName)) {
                        QuicksettingValueCollection.TryGetValue(variableName, out value);
                    } else {
                        mParameterCollection.TryGetValue(variableName, out param);
                        value = (int)param.Value;
                    }
                    if (value != -1) {
                        string strValue = value.ToString();
                        visibilityRule = visibilityRule.Replace(variableName, strValue);
                    }
                }
            }
        }

        /// <summary>
        /// A key not in mParameterCollection returns 0 with a null rule. Any exception during
        /// evaluation also gives 0.
        /// </summary>
        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule) {
            int Outcome = 0;
            Rule = null;
            try {
                if (mParameterCollection.ContainsKey(ParameterKey)) {
                    string[] ruleActual = null;
                    mEnumVisibilityRules.TryGetValue(ParameterKey, out ruleActual);
                    Outcome = getFinalVisibilityRule(ParameterKey, ruleActual, QuicksettingValueCollection, out Rule);
                }
            }
            catch {
                Outcome = 0;
            }
            return Outcome;
        }

        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility) {
            // The evaluator must return a non-null rule array, because ToList is called on it.
            int result = mVisibilityRuleAKCC.GetParameterEDRule(parameterKey, mParameterCollection, WriteParameterCollection, out string[] rules);
            enumVisibility = rules.ToList<string>();
            return result;
        }

        public int OpenCDFFile(string filePath) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// Task.Run starts the async parse on a thread-pool thread, so its awaits do not try to
        /// resume on the calling thread's synchronization context while GetResult blocks that
        /// thread.
        /// </summary>
        public int OpenCDFFile(string filePath, bool isDBCreated) {
            CdfParserUtils parser = new CdfParserUtils();
            return Task.Run(() => parser.ParseCdfFileAsync(isDBCreated, filePath)).GetAwaiter().GetResult();
        }


        #region Convert settings file
        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> NewConvSetCollection, ref Dictionary<string, IParameter> mParameterCollection, out List<string> DiffParameterKeyList) {
            // Moves the current values onto a new parameter set and reports the differences as
            // prefixed keys: "A:" added, "C:" changed range or enum, "D:name:menucode" removed.
            // Returns 1 in every case; when either collection is null, DiffParameterKeyList is
            // null.
            int Result = 1;

            if (mParameterCollection != null && NewConvSetCollection != null) {
                DiffParameterKeyList = new List<string>();
                IParameter mOldParameterParam;
                IParameter mNewParameterParam = null;
                ////Get added,removed & intersected parameters list
                IEnumerable<string> LstAddedParameters = NewConvSetCollection.Keys.Except(mParameterCollection.Keys);
                IEnumerable<string> LstRemovedParameters = mParameterCollection.Keys.Except(NewConvSetCollection.Keys);
                IEnumerable<string> LstIntersectParameters = NewConvSetCollection.Keys.Intersect(mParameterCollection.Keys);

                List<string> LstRemovedParameters1 = LstRemovedParameters.ToList<string>();
                List<string> LstIntersectParameters1 = LstIntersectParameters.ToList<string>();

                //Update the old values to added collection based on the intersect collection.values
                foreach (KeyValuePair<string, IParameter> mKeyValuePair in mParameterCollection) {
                    NewConvSetCollection.TryGetValue(mKeyValuePair.Key, out mNewParameterParam);
                    mParameterCollection.TryGetValue(mKeyValuePair.Key, out mOldParameterParam);
                    if (mNewParameterParam != null && mOldParameterParam != null) {
                        mNewParameterParam.Value = mOldParameterParam.Value;
                    }
                }

                //added parameters add to the differential parameter list
                if (LstAddedParameters.Count() > 0) {
                    IEnumerable<string> LstParameterList = DiffParameterKeyList.Concat(LstAddedParameters.ToList<string>());
                    foreach (String StrAdded in LstParameterList) {
                        DiffParameterKeyList.Add("A:" + StrAdded);
                    }
                }

                //Evaluate the intersect parameters to check diff in minmax/enum and default value for the parameters and then add to differential parameter list
                foreach (string mKey in LstIntersectParameters1) {
                    float min = 0.0f;
                    float max = 0.0f;
                    float mValue = 0.0f;
                    string enummin = string.Empty;
                    float minvalue = 0.0f;
                    float maxvalue = 0.0f;
                    float defaultValue = 0.0f;
                    string enumValues = string.Empty;
                    IParameter mNewParameter = null;
                    NewConvSetCollection.TryGetValue(mKey, out mNewParameter);
                    mNewParameter.GetColumnValue("DefaultValue", out defaultValue);
                    mNewParameter.GetColumnValue("Min", out min);
                    mNewParameter.GetColumnValue("Max", out max);
                    mNewParameter.GetColumnValue("Enum", out enummin);
                    mValue = mNewParameter.Value;
                    IParameter mOldParameter = null;
                    mParameterCollection.TryGetValue(mKey, out mOldParameter);
                    mOldParameter.GetColumnValue("Min", out minvalue);
                    mOldParameter.GetColumnValue("Max", out maxvalue);
                    mOldParameter.GetColumnValue("Enum", out enumValues);
                    if (min != minvalue || max != maxvalue) {
                        DiffParameterKeyList.Add("C:" + mKey);
                    }

                    if (!String.IsNullOrEmpty(enummin) && enummin.ToLower().Trim().Replace(" ", "") != enumValues.ToLower().Trim().Replace(" ", "")) {
                        if (!(enummin.Contains(mValue + ":"))) {
                            mNewParameter.Value = defaultValue;
                        }
                        DiffParameterKeyList.Add("C:" + mKey);
                    }
                    if (mValue > max || mValue < min) {
                        mNewParameter.Value = defaultValue;
                    }
                }

                //Exculding the #parameters from the differential parameters list
                foreach (String StrRemovedkey in LstRemovedParameters1) {
                    if (!StrRemovedkey.Contains("#")) {
                        string mParameter = string.Empty;
                        string menucode = string.Empty;
                        IParameter mOldParameter = null;
                        mParameterCollection.TryGetValue(StrRemovedkey, out mOldParameter);
                        mOldParameter.GetColumnValue("Name", out mParameter);
                        mOldParameter.GetColumnValue("MenuCode", out menucode);
                        DiffParameterKeyList.Add("D:" + mParameter + ":" + menucode);
                    }
                }

                // Only the ref parameter, which shares its name with the field and hides it, is
                // replaced; the field mParameterCollection is unchanged. mName2 and mName3 take
                // the selected version and code number.
                mParameterCollection = NewConvSetCollection;
                mName2 = SelectedSW;
                mName3 = SelectedCN;
            } else {
                DiffParameterKeyList = null; // If parameter collection is null then set this also to null              
            }
            return Result;
        }
        #endregion

        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller) {
            int result = 0;
            if (objIUSBMyk == null) {
                objIUSBMyk = (IUSBMyK)mCommObject;
            }

            objIUSBMyk.WriteFirmwareFile(FirmwareData, Controller);
            return result;
        }

        public int GetERCActiveAlarms(out int Value) {
            throw new NotImplementedForAKCCException();
        }

        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller) {
            throw new NotImplementedForAKCCException();
        }

        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller) {
            throw new NotImplementedForAKCCException();
        }

        public int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// Reads Id_1048586 into a new Parameter built from the stored one and kept in a temporary
        /// dictionary. Returns 1 when the value read is within 1e-6 of 1, otherwise 0. The key must
        /// exist in the collection.
        /// </summary>
        public int CheckMainSwitchONStatus() {
            int result = 0;
            IParameter MainSwitch = null;
            ConcurrentDictionary<string, IParameter> TempDictionary = new ConcurrentDictionary<string, IParameter>();
            mParameterCollection.TryGetValue("Id_1048586", out MainSwitch);
            IParameter TempParam = new Parameter(MainSwitch);
            TempDictionary.GetOrAdd("Id_1048586", TempParam);
            objIUSBMyk.ReadBulkParameterValue(ref TempDictionary);

            if (Math.Abs(TempDictionary["Id_1048586"].Value - (double)1) < 0.000001f) {
                result = 1;
            }
            return result;
        }

        public int WriteBulkValues(string FirstPNU, int[] Values) {
            throw new NotImplementedForAKCCException();
        }

        /// <summary>
        /// With FactoryResetAllColumns and a .cbk device key, every value is written into
        /// SETTINGS.BCK, and for the OPMODE model into both OEM slots of OPMODE.JSO, with each file
        /// saved once at the end. Otherwise each value goes through AutoSave, and the first failure
        /// stops the loop and returns 0. An empty collection returns 1.
        /// </summary>
        public int SaveParametersInFileOffline(ConcurrentDictionary<string, IParameter> WriteParameterCollection) {
            int Outcome = 1;
            string extentions = System.IO.Path.GetExtension(mDeviceKey)?.ToLower();
            if (mColumnName == "FactoryResetAllColumns" && !string.IsNullOrEmpty(extentions) && extentions == ".cbk") {
                // Handle FactoryReset - write only to BCK file
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(mDeviceKey);
                string directoryPath = Path.GetDirectoryName(mDeviceKey);
                string combinePath = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension);
                if (!(Directory.Exists(combinePath))) {
                    mExtractCBK.ParseCBKFile(mDeviceKey, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                }
                else {
                    mBCKFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "SETTINGS.BCK");
                    mJSOFileName = Path.Combine(directoryPath, "BCKFILE", fileNameWithoutExtension, "OPMODE.JSO");
                    if (!(File.Exists(mBCKFileName))) {
                        mCommonFeatureAKCC.DeleteDirectoryWithAttributesReset(combinePath);
                        mExtractCBK.ParseCBKFile(mDeviceKey, out mBCKFileName, out mJSOFileName, out mChksumFileName);
                    }
                }
                
                // A read or parse error returns -1 before any file or collection value changes.
                using (FileStream fileStream = new FileStream(mBCKFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    using (StreamReader sr = new StreamReader(fileStream)) {
                        try {
                            var rawData = sr.ReadToEnd();
                            var jObj = JObject.Parse(rawData);
                            objBCKFileParser = JsonConvert.DeserializeObject<AKCCBackup.BackupData>(jObj.ToString());
                        }
                        catch (Exception ex) {
                            Console.WriteLine(ex.Message);
                            Outcome = -1;
                            return Outcome;
                        }
                    }
                }
                
                // Also load JSO file if AK-CC25
                AKCCBackup.Root jsoData = null;
                // OPMODE.JSO is loaded only if it exists; without it, only SETTINGS.BCK and the
                // collection are updated.
                bool isAKCC25 = mName0 == "AK-CC25";
                if (isAKCC25 && File.Exists(mJSOFileName)) {
                    string jsoRawData = File.ReadAllText(mJSOFileName);
                    jsoData = JsonConvert.DeserializeObject<AKCCBackup.Root>(jsoRawData);
                }
                
                // Keys must look like Id_<number>. '#' keys and keys whose suffix does not parse
                // skip the files but still update the collection below.
                foreach (string key in WriteParameterCollection.Keys) {
                    WriteParameterCollection.TryGetValue(key, out IParameter paramToWrite);
                    if (paramToWrite != null && !key.Contains("#")) {
                        int uniqueID;
                        if (int.TryParse(key.Split('_')[1], out uniqueID)) {
                            // Write to Parameters
                            var parameterData = objBCKFileParser.Parameters.FirstOrDefault(x => x.UniqueID == uniqueID);
                            if (parameterData != null) {
                                parameterData.Value = paramToWrite.Value;
                            }
                            
                            // Also write to OperationMode if AK-CC25
                            if (isAKCC25 && jsoData != null && jsoData.OperationMode != null) {
                                var operationModeEntry = jsoData.OperationMode.OperationModeEntries
                                    .FirstOrDefault(x => x.UniqueID == uniqueID);
                                if (operationModeEntry != null && operationModeEntry.Value != null && operationModeEntry.Value.Count >= 2) {
                                    operationModeEntry.Value[0] = paramToWrite.Value;
                                    operationModeEntry.Value[1] = paramToWrite.Value;
                                }
                            }
                        }
                    }
                    // updateValuesInCollection with FactoryResetAllColumns sets Value, both OEM
                    // values and TempDefaultvalue to the written value.
                    updateValuesInCollection(key, paramToWrite.Value.ToString(CultureInfo.InvariantCulture.NumberFormat));
                }

                // Save BCK file
                string serializeBackUp = JsonConvert.SerializeObject(objBCKFileParser, Newtonsoft.Json.Formatting.None);
                File.WriteAllText(mBCKFileName, serializeBackUp);

                // Save JSO file if AK-CC25
                if (isAKCC25 && jsoData != null) {
                    string jsoSerialized = JsonConvert.SerializeObject(jsoData, Newtonsoft.Json.Formatting.None);
                    File.WriteAllText(mJSOFileName, jsoSerialized);
                }
                
                Outcome = 1;
            }
            else {
                foreach (string key in WriteParameterCollection.Keys) {
                    WriteParameterCollection.TryGetValue(key, out IParameter paramToWrite);
                    float Value = paramToWrite.Value;
                    Outcome = AutoSave(key, Value.ToString(CultureInfo.InvariantCulture.NumberFormat));
                    if (Outcome != 1) {
                        Outcome = 0;
                        break;
                    }
                }
            }
            return Outcome;
        }

        /// <summary>
        /// OFFLINE and SAVE write to the file, and any other non-empty operation writes to the
        /// controller, provided the collection, Operation and Devicekey are all non-empty. An
        /// operation containing "writeJsonFileFor" also sends an OEM-settings file to the
        /// controller, and that result replaces the earlier one.
        /// </summary>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey) {
            int result = 0;
            if (WriteParameterCollection.Count > 0 && !string.IsNullOrEmpty(Operation) && !string.IsNullOrEmpty(Devicekey)) {
                if (Operation == "OFFLINE" || Operation == "SAVE") {
                    result = SaveParametersInFileOffline(WriteParameterCollection);
                }
                else {
                    result = WriteParameterInControllerOnline(WriteParameterCollection);
                }
            }
           
            // For "writeJsonFileForC:\x\cfg.xml" the prefix is cut off, and the OEMSettings
            // element of C:\x\cfg.xml is written to C:\x\OPMODE.JSO. If the element is empty, the
            // old file is deleted and jsonFilePath still points at the deleted location. Any other
            // path is treated as a .cbk and unpacked by extractFile.
            if (!string.IsNullOrEmpty(Operation) && Operation.Contains("writeJsonFileFor")) {
                string jsonFilePath;
                if (Operation.Contains(".xml")) {
                    string prefix = "writeJsonFileFor";
                    string xmlPath = Operation.Substring(prefix.Length);
                    string directoryPath = Path.GetDirectoryName(xmlPath);
                    string outputJSOFile = Path.Combine(directoryPath, "OPMODE.JSO");
                    jsonFilePath = outputJSOFile;
                    if (File.Exists(outputJSOFile)) {
                        File.Delete(outputJSOFile);
                    }
                    XDocument xDoc = XDocument.Load(xmlPath);
                    // Extract the OEMSettings value from the xml file
                    string oemsValue = xDoc.Root.Element("OEMSettings")?.Value.Trim();
                    // create a new file for updating the OEMSettings value
                    if (!string.IsNullOrEmpty(oemsValue)) {
                        File.WriteAllText(outputJSOFile, oemsValue);
                    }
                }
                else {
                    extractFile(Operation, out jsonFilePath);
                }
                result = objIUSBMyk.WriteOEMSFile(jsonFilePath);
            }
            return result;
        }

        /// <summary>
        /// Recreates an empty BCKFILE folder beside the .cbk, copies the .cbk in, renames the copy
        /// to .zip and extracts it. C:\x\cfg.cbk gives C:\x\BCKFILE\cfg.zip and then
        /// C:\x\BCKFILE\cfg\OPMODE.JSO. FileInfo.MoveTo updates the object's name, so fileInfo.Name
        /// is already cfg.zip. Any exception returns an empty path.
        /// </summary>
        private void extractFile(string Devicekey, out string JsonfilePath) {
            string prefix = "writeJsonFileFor";
            string mFilePath = Devicekey.Substring(prefix.Length);
            string sourceFilePath = Path.Combine(Path.GetDirectoryName(mFilePath), "BCKFILE");
            try {
                if (Directory.Exists(sourceFilePath)) {
                    mCommonFeatureAKCC.DeleteDirectoryWithAttributesReset(sourceFilePath);
                }
                Directory.CreateDirectory(sourceFilePath);
                string destinationFilePath = Path.Combine(sourceFilePath, Path.GetFileName(mFilePath));
                File.Copy(mFilePath, destinationFilePath, false);
                var fileInfo = new FileInfo(destinationFilePath);
                string zipFilePath = Path.ChangeExtension(destinationFilePath, ".zip");
                fileInfo.MoveTo(zipFilePath);
                string extractFilePath = Path.Combine(sourceFilePath, Path.GetFileNameWithoutExtension(fileInfo.Name));
                ZipFile.ExtractToDirectory(zipFilePath, extractFilePath);
                JsonfilePath = Path.Combine(extractFilePath, "OPMODE.JSO");
            }
            catch (Exception) {
                JsonfilePath = string.Empty;
            }
        }

        public void setCBKFilePath(string filePath) {
            mCBKFilePath = filePath;
        }

        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection) {

            // After a successful bulk write, the written values are copied into
            // mParameterCollection. Every written key must exist there, because the indexer throws
            // KeyNotFoundException for a missing key.
            int result = objIUSBMyk.WriteBulkParameterValue(ref WriteParameterCollection);
            if (result != 1) {
                result = Constants.WRITE_INST_FAIL;
            }
            else {
                foreach (string paraKey in WriteParameterCollection.Keys) {
                    WriteParameterCollection.TryGetValue(paraKey, out IParameter param);
                    mParameterCollection[paraKey].Value = param.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// For "Id_5#2", the stored "Id_5" parameter is written by RPC and its value copied into
        /// the "Id_5#2" entry, which must exist. Keys without '#' return result unchanged, and a
        /// failed write returns Constants.WRITE_INST_FAIL.
        /// </summary>
        public int WriteParameterWithHash(string paramkey, IParameter objWriteParameter, int result) {
            if (paramkey.Contains('#')) {
                string[] keySplit = paramkey.Split('#');
                mParameterCollection.TryGetValue(keySplit[0].ToString(), out objWriteParameter);
                if (objWriteParameter != null) {
                    if (1 == WriteRPCSingleData(keySplit[0].ToString(), objWriteParameter)) {
                        mParameterCollection[paramkey].Value = objWriteParameter.Value;
                    }
                    else {
                        result = Constants.WRITE_INST_FAIL;
                    }
                }
            }
            return result;
        }


        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList) {
            VisibilityParameterList = new Dictionary<string, IParameter>();
            // Lists each token of a Visibility expression that starts with a letter, mapped to the
            // first parameter using it. Parameters whose data row has no Visibility column are
            // skipped. Returns 1 in every case.
            foreach (IParameter mparam in mParameterCollection.Values.ToList()) {
                string visibility = "";
                if (mparam.ParameterDataRow.Table.Columns.Contains("Visibility")) {
                    mparam.GetColumnValue("Visibility", out visibility);
                }
                if (!string.IsNullOrEmpty(visibility)) {
                    string[] parts = visibility.Split(' ');
                    for (int i = 0; i < parts.Count(); i++) {
                        visibility = parts[i];
                        bool isAlpha = !string.IsNullOrEmpty(visibility) && char.IsLetter(visibility[0]);
                        if (isAlpha) {
                            string variableName = parts[i].ToString();
                            if (!VisibilityParameterList.ContainsKey(variableName)) {
                                VisibilityParameterList.Add(variableName, mparam);
                            }
                        }
                    }
                }
            }
            return (1);
        }

        /// <summary>
        /// This method is used to get the Skipped Parameter List
        /// </summary>
        /// <param name="AttributeNames"></param>
        /// <returns></returns>
        public int GetSkipParameterlist(ref List<string> AttributeNames) {
            // Appends, without clearing the list, the NAME attribute of every
            // PRODUCT/PARAMETERS/PARAMETER node under the root of the skip-parameter XML in the
            // application folder. Returns 0 when the file is missing or empty; a node without a
            // NAME attribute throws.
            int Outcome = 0;
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AKCC25SkipParameters.xml");
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName)) {
                FileInfo fileInfo = new FileInfo(fileName);
                long size = fileInfo.Length;
                if (size > 0) {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(fileName);
                    XmlNodeList attributeNodes;
                    XmlElement root = xmlDocument.DocumentElement;
                    String SelectPath = "PRODUCT/PARAMETERS/PARAMETER";
                    attributeNodes = root.SelectNodes(SelectPath);
                    if (attributeNodes != null) {
                       foreach (XmlNode SettingsName in attributeNodes) {
                            AttributeNames.Add(SettingsName.Attributes["NAME"].Value);
                        }
                        Outcome = 1;
                    }
                }
            }
            return Outcome;
        }

        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType) {
            throw new NotImplementedForAKCCException();
        }

        public enum Priority : int {
            Disabled = 0,
            High = 1,
            Medium = 2,
            Low = 3,
        }
    }
}
