using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Dorrevia.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml;
using AKCCLibrary.cdf_models;
using System.Data.SQLite;
using System.Linq;
using System.Data;
using CdfModels = AKCCLibrary.cdf_models.CdfModels;
using TblParameters = AKCCLibrary.cdf_models.CdfModels.TblParameters;
using tblIOConfig = AKCCLibrary.cdf_models.CdfModels.tblIOConfig;
using tblVirtualIO = AKCCLibrary.cdf_models.CdfModels.tblVirtualIO;
using CDFFileParser = AKCCLibrary.cdf_models.CdfModels.CDFFileParser;
using Parameters = AKCCLibrary.cdf_models.CdfModels.Parameters;
using IOCategory = AKCCLibrary.cdf_models.CdfModels.IOCategory;
using EnumerationValues = AKCCLibrary.cdf_models.CdfModels.EnumerationValues;
using Alarms = AKCCLibrary.cdf_models.CdfModels.Alarms;
using VirtualIO = AKCCLibrary.cdf_models.CdfModels.VirtualIO;
using IOConfig = AKCCLibrary.cdf_models.CdfModels.IOConfig;

namespace AKCCLibrary
{
    public class CdfParserUtils
    {
        #region Local Properties

        CdfModels.Header mHeaderInfo;
        Dictionary<int, TblParameters> mparameterCollection;
        Dictionary<string, TblParameters> mgroupParameterCollection;
        Dictionary<string, TblParameters> mDynamicMinMaxCollection;
        Dictionary<string, string> mHelpTextCollection;
        Dictionary<string, string> mDAHelpTextCollection;
        Dictionary<string, string> mDEHelpTextCollection;
        Dictionary<string, string> mFRHelpTextCollection;
        Dictionary<string, string> mPTHelpTextCollection;
        Dictionary<string, string> mENGBHelpTextCollection;
        Dictionary<string, string> mCHHelpTextCollection;
        Dictionary<string, string> mRUHelpTextCollection;
        Dictionary<string, string> mESHelpTextCollection;
        Dictionary<string, string> mITHelpTextCollection;

        Dictionary<string, string> mDALanguageTextCollection;
        Dictionary<string, string> mDELanguageTextCollection;
        Dictionary<string, string> mFRLanguageTextCollection;
        Dictionary<string, string> mPTLanguageTextCollection;
        Dictionary<string, string> mENUSLanguageTextCollection;
        Dictionary<string, string> mENGBLanguageTextCollection;
        Dictionary<string, string> mCHLanguageTextCollection;
        Dictionary<string, string> mRULanguageTextCollection;
        Dictionary<string, string> mESLanguageTextCollection;
        Dictionary<string, string> mITLanguageTextCollection;


        Dictionary<string, int> GroupVisibilityIDwitName;
        Dictionary<int, string> mUniqueIDCollection;
        Dictionary<int, tblIOConfig> mIOConfigCollection;
        Dictionary<int, tblVirtualIO> mVirtualIOCollection;
        Dictionary<int, TblParameters> mAlarmCollection;
        List<string> mManualIOOverrideList;
        List<string> indexWithGroupName;
        List<string> indexWithHashGroupName;
        List<string> mQuickSetupParameterList;
         List<string> mCodeNumberList;
        string mAppEnumValues = string.Empty;

        string mCdfFilePath = string.Empty;
        string mApplicationUID = string.Empty;
        string mVisib;
        string mQuickWizard;
        string mENUSLanguageText;
        string mENGBLanguageText;
        string mDALanguageText;
        string mCHLanguageText;
        string mESLanguageText;
        string mRULanguageText;
        string mITLanguageText;
        string mDELanguageText;
        string mFRLanguageText;
        string mPTLanguageText = string.Empty;
        string mHelpText;
        string mENGBHelpText;
        string mDAHelpText;
        string mDEHelpText;
        string mFRHelpText;
        string mPTHelpText;
        string mCHHelpText;
        string mRUHelpText;        
        string mITHelpText;
        string mESHelpText;
        string mCdfTempPath;
        private CDFFileParser objCDFFileParser { get; set; }
        
        #endregion

        #region Published Methods

        public bool VerifyFile(string FilePath)
        {
            bool success = false;
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
            {
                success = true;
            }
            return success;
        }

        public int getHeaderInfo(string filePath)
        {
            int result = 0;
            if (VerifyFile(filePath))
            {
                mCdfTempPath = Constants.AppDataPath + "\\cdffile";

                mCdfFilePath = createPathAndUnzipCdf(mCdfTempPath, filePath);

                if (!string.IsNullOrEmpty(mCdfFilePath))
                {
                    string fileDeviceJso = mCdfFilePath + "\\device.jso";
                    mHeaderInfo = new CdfModels.Header();
                    result = parseHeaderInfo(fileDeviceJso, out mHeaderInfo);
                }
            }
            return result;
        }

        public string getName0FromDescription(string description)
        {
            if(string.IsNullOrEmpty(description))
            {
                return string.Empty;
            }
            else if (description.Contains("AK-CC25"))
            {
                return "AK-CC25";
            }
            else
            {
                return "AK-CC55";
            }
        }

        /// <summary>
        /// isDBCreated is flag to determine whether to create a new database or to open a existing db from database tab.
        /// </summary>
        /// <param name="filePath">
        /// </param>
        public async Task<int> ParseCdfFileAsync(bool isDbCreated, string filePath)
        {
            
            int result = 0;

            return await Task.Run(() =>
            {
                if (filePath == null)
                    return result;

                //Getting headerinfo and device.jso
                mCdfTempPath = Constants.AppDataPath + "\\cdffile";

                mCdfFilePath = createPathAndUnzipCdf(mCdfTempPath, filePath);

                getHeaderInfo(filePath);
                intializeCollections();
                intializeFilesPath(mCdfFilePath);
                try
                {
                    if (!isDbCreated)
                    {
                        readHelpTextFiles();
                        parseMultiLanguageText();
                        if (objCDFFileParser != null)
                        {
                            addAlarmCollection();
                            addParameterCollection();
                            addGroupParameters();
                            addIOParameters();
                            addManualIoCollection();
                            string dbName = getDBName();
                            saveToDatabase(dbName);
                            saveQuickSettingParameterFile(mQuickWizard);
                            updateLanguageToDatabase(dbName);
                            WriteToxml(mHeaderInfo, dbName, mAppEnumValues);
                            result = 1;
                        }
                    }
                    else
                    {
                        string dbName = getDBName();
                        readHelpTextFiles();
                        parseMultiLanguageText();
                        updateHelpTextToDatabase(dbName);
                        updateLanguageToDatabase(dbName);
                        result = 1;

                    }
                }
                catch (Exception)
                {
                    result = -806;
                }
                finally
                {
                    DirectoryInfo directory = new DirectoryInfo(mCdfTempPath);
                    if (Directory.Exists(mCdfTempPath))
                    {
                        setAttributesNormal(directory);
                        directory.Delete(true);
                    }
                }
                return result;
            }).ConfigureAwait(false);
        }


        public int parseCDfFile(bool isDbCreated, string filePath)
        {
            int result = 0;
            if (filePath == null)
                return result;

            //Getting headerinfo and device.jso
            mCdfTempPath = Constants.AppDataPath + "\\cdffile";

            mCdfFilePath = createPathAndUnzipCdf(mCdfTempPath, filePath);

            getHeaderInfo(filePath);
            intializeCollections();
            intializeFilesPath(mCdfFilePath);
            try
            {
                if (!isDbCreated)
                {
                    readHelpTextFiles();
                    parseMultiLanguageText();
                    if (objCDFFileParser != null)
                    {
                        addAlarmCollection();
                        addParameterCollection();
                        addGroupParameters();
                        addIOParameters();
                        result = addManualIoCollection();
                        string dbName = getDBName();
                        saveToDatabase(dbName);
                        saveQuickSettingParameterFile(mQuickWizard);
                        updateLanguageToDatabase(dbName);
                        WriteToxml(mHeaderInfo, dbName, mAppEnumValues);
                        result = 1;
                    }
                }
                else
                {
                    string dbName = getDBName();
                    readHelpTextFiles();
                    parseMultiLanguageText();
                    updateHelpTextToDatabase(dbName);
                    updateLanguageToDatabase(dbName);
                    result = 1;

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                result = 0;
            }
            finally
            {
                DirectoryInfo directory = new DirectoryInfo(mCdfTempPath);
                if (Directory.Exists(mCdfTempPath))
                {
                    setAttributesNormal(directory);
                    directory.Delete(true);
                }
            }
            return result;
        }

        #endregion

        #region Private Methods

        private void intializeFilesPath(string cdfPath)
        {
            mVisib = cdfPath + "\\visib.js";
            mQuickWizard = cdfPath + "\\quicksettings.js";
            mHelpText = cdfPath + "\\help-en-US.jso";
            mENGBHelpText = cdfPath + "\\help-en-GB.jso";
            mDAHelpText = cdfPath + "\\help-da-DK.jso";
            mDEHelpText = cdfPath + "\\help-de-DE.jso";
            mFRHelpText = cdfPath + "\\help-fr-FR.jso";
            mPTHelpText = cdfPath + "\\help-pt-BR.jso";
            mCHHelpText = cdfPath + "\\help-zh-CN.jso";
            mRUHelpText = cdfPath + "\\help-ru-RU.jso";
            mITHelpText = cdfPath + "\\help-it-IT.jso";
            mESHelpText = cdfPath + "\\help-es-ES.jso";
            mENUSLanguageText = cdfPath + "\\lang-en-US.jso";
            mENGBLanguageText = cdfPath + "\\lang-en-GB.jso";
            mDALanguageText = cdfPath + "\\lang-da-DK.jso";
            mDELanguageText = cdfPath + "\\lang-de-DE.jso";
            mFRLanguageText = cdfPath + "\\lang-fr-FR.jso";
            mPTLanguageText = cdfPath + "\\lang-pt-BR.jso";
            mCHLanguageText = cdfPath + "\\lang-zh-CN.jso";
            mESLanguageText = cdfPath + "\\lang-es-ES.jso";
            mRULanguageText = cdfPath + "\\lang-ru-RU.jso";
            mITLanguageText = cdfPath + "\\lang-it-IT.jso";
        }

        private void intializeCollections()
        {
            mparameterCollection = new Dictionary<int, TblParameters>();
            mDynamicMinMaxCollection = new Dictionary<string, TblParameters>();
            mgroupParameterCollection = new Dictionary<string, TblParameters>();
            mAlarmCollection = new Dictionary<int, TblParameters>();
            mVirtualIOCollection = new Dictionary<int, tblVirtualIO>();
            mIOConfigCollection = new Dictionary<int, tblIOConfig>();
            mHelpTextCollection = new Dictionary<string, string>();
            mDAHelpTextCollection = new Dictionary<string, string>();
            mDEHelpTextCollection = new Dictionary<string, string>();
            mFRHelpTextCollection = new Dictionary<string, string>();
            mPTHelpTextCollection = new Dictionary<string, string>();
            mENGBHelpTextCollection = new Dictionary<string, string>();
            mCHHelpTextCollection = new Dictionary<string, string>();
            mESHelpTextCollection = new Dictionary<string, string>();
            mRUHelpTextCollection = new Dictionary<string, string>();
            mITHelpTextCollection = new Dictionary<string, string>();
            mDALanguageTextCollection = new Dictionary<string, string>();
            mDELanguageTextCollection = new Dictionary<string, string>();
            mFRLanguageTextCollection = new Dictionary<string, string>();
            mPTLanguageTextCollection = new Dictionary<string, string>();
            mENUSLanguageTextCollection = new Dictionary<string, string>();
            mENGBLanguageTextCollection = new Dictionary<string, string>();
            mCHLanguageTextCollection = new Dictionary<string, string>();
            mRULanguageTextCollection = new Dictionary<string, string>();
            mESLanguageTextCollection = new Dictionary<string, string>();
            mITLanguageTextCollection = new Dictionary<string, string>();
            mUniqueIDCollection = new Dictionary<int, string>();
            GroupVisibilityIDwitName = new Dictionary<string, int>();
            mManualIOOverrideList = new List<string>();
            mQuickSetupParameterList = new List<string>();
            indexWithGroupName = new List<string>();
            indexWithHashGroupName = new List<string>();
            mCodeNumberList = new List<string> ();
        }

        private void setAttributesNormal(DirectoryInfo dir)
        {
            foreach (DirectoryInfo subDir in dir.GetDirectories())
                setAttributesNormal(subDir);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Attributes = FileAttributes.Normal;
            }
        }

        private string createPathAndUnzipCdf(string cdfTempPath, string browsePath)
        {
            string fileName = Path.GetFileName(browsePath);
            string pathString = string.Empty;
            string extractPath = string.Empty;

            cdfTempPath = cdfTempPath + "\\cdffile";

            DirectoryInfo directory = new DirectoryInfo(cdfTempPath);
            if (Directory.Exists(cdfTempPath))
            {
                setAttributesNormal(directory);
                directory.Delete(true);
            }
            Directory.CreateDirectory(cdfTempPath);
            File.Copy(browsePath, System.IO.Path.Combine(cdfTempPath, System.IO.Path.GetFileName(browsePath)), false);
            pathString = (cdfTempPath + "\\" + fileName);
            extractPath = (cdfTempPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileName));
            FileInfo originalFile = new FileInfo(pathString);

            originalFile.MoveTo(System.IO.Path.ChangeExtension(pathString, ".zip"));
            try
            {
                ZipFile.ExtractToDirectory(originalFile.FullName, extractPath);
            }
            catch
            {
                extractPath = string.Empty;
                return extractPath;
            }
            string cdfFileName = extractPath + "\\device.jso";

            if (!File.Exists(cdfFileName))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(extractPath);
                string first = directoryInfo.GetDirectories().Select(subDirectory => subDirectory.Name).Single();
                extractPath = extractPath + "\\" + first;
            }
            return extractPath;
        }

        private void readHelpTextFiles()
        {
            string helpFileToBeChecked = File.Exists(mHelpText) ? mHelpText : mENGBHelpText;
            if (File.Exists(helpFileToBeChecked))
            {
                mHelpTextCollection = parseHelpText(helpFileToBeChecked);
            }
            if (File.Exists(mDAHelpText))
            {
                mDAHelpTextCollection = parseHelpText(mDAHelpText);
            }
            if (File.Exists(mENGBHelpText))
            {
                mENGBHelpTextCollection = parseHelpText(mENGBHelpText);
            }
            if (File.Exists(mDEHelpText))
            {
                mDEHelpTextCollection = parseHelpText(mDEHelpText);
            }
            if (File.Exists(mFRHelpText))
            {
                mFRHelpTextCollection = parseHelpText(mFRHelpText);
            }
            if (File.Exists(mPTHelpText))
            {
                mPTHelpTextCollection = parseHelpText(mPTHelpText);
            }
            if (File.Exists(mCHHelpText))
            {
                mCHHelpTextCollection = parseHelpText(mCHHelpText);
            }
            if (File.Exists(mESHelpText))
            {
                mESHelpTextCollection = parseHelpText(mESHelpText);
            }
            if (File.Exists(mITHelpText))
            {
                mITHelpTextCollection = parseHelpText(mITHelpText);
            }
            if (File.Exists(mRUHelpText))
            {
                mRUHelpTextCollection = parseHelpText(mRUHelpText);
            }
        }

        private void addParameterCollection()
        {
            foreach (var item in objCDFFileParser.Parameters)
            {
                TblParameters tblParam = null;
                parseParameterItems(item, out tblParam);

                if ((item.DynMinIdx == -1) && (item.DynMaxIdx == -1))
                {
                    tblParam.DynMin = "";
                    tblParam.DynMax = "";
                    mparameterCollection.Add(item.Idx, tblParam);
                    mUniqueIDCollection.Add(item.Idx, item.UniqueID.ToString());
                    mDynamicMinMaxCollection.Add(item.UniqueID.ToString(), tblParam);
                }
                else
                {
                    Parameters parameter = null;
                    if (item.DynMinIdx != -1)
                    {
                        int dynMinIdx = item.DynMinIdx;
                        parameter = objCDFFileParser.Parameters[dynMinIdx];

                        string dynMin = "Id_" + parameter.UniqueID.ToString();
                        tblParam.DynMin = dynMin;
                    }
                    if (item.DynMaxIdx != -1)
                    {
                        int dynMaxIdx = item.DynMaxIdx;
                        parameter = objCDFFileParser.Parameters[dynMaxIdx];

                        string dynMax = "Id_" + parameter.UniqueID.ToString();
                        tblParam.DynMax = dynMax;
                    }
                    if (parameter != null)
                    {
                        mparameterCollection.Add(item.Idx, tblParam);
                        mUniqueIDCollection.Add(item.Idx, item.UniqueID.ToString());
                        mDynamicMinMaxCollection.Add(item.UniqueID.ToString(), tblParam);
                    }
                }
            }
        }

        private int getUnitOffsetAndFactor(int engUnitId, out float offset, out float factor, out int uniqueId)
        {
            int result = 0;
            offset = -1;
            factor = -1;
            uniqueId = -1;
            foreach (var item in objCDFFileParser.EngUnitTypes)
            {
                if (item.Idx == engUnitId)
                {
                    offset = item.Offset;
                    factor = item.Factor;
                    uniqueId = item.UniqueID;
                    result = 1;
                    return result;
                }
            }
            return result;
        }

        private void addAlarmCollection()
        {
            foreach (var item in objCDFFileParser.Alarms)
            {
                TblParameters alarm = null;
                parseAlarmItems(item, out alarm);
                mAlarmCollection.Add(item.Idx, alarm);
            }
        }

        private string getName1FromAppType(string appType)
        {
            string name1 = string.Empty;
            string fileName = Constants.AppDataPath + "\\AKCC_Variants.txt";
            if (File.Exists(fileName))
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (sr.Peek() >= 0)
                    {
                        string line = sr.ReadLine();
                        if (line.IndexOf(appType + "#") > -1)
                        {
                            name1 = line.Split('#')[1].ToString();
                            break;
                        }
                    }
                }
            }
            return name1;
        }

        private int addVariant(string appId, string description, string codeNumber, string appUID)
        {
            int result = 0;
            string fileName = Constants.AppDataPath + "\\AKCC_Variants.txt";
            if (File.Exists(fileName))
            {
                string addVar = appId + "#" +description + "#" +  codeNumber + "#" + appUID;
                string[] readVars = File.ReadAllLines(fileName);
                if(!readVars.Contains(addVar))
                {
                    using (StreamWriter w = File.AppendText(fileName))
                    {
                        w.WriteLine(Environment.NewLine);
                        w.WriteLine(appId + "#" + description + "#" + codeNumber + "#" + appUID);
                        result = 1;
                    }
                }
            }
            return result;
        }

        private string getDBName()
        {
            string dashSWVersion = (mHeaderInfo.SWVersion / 100).ToString();
            if (dashSWVersion.Length == 1)
            {
                dashSWVersion = dashSWVersion + "." + (mHeaderInfo.SWVersion % 100).ToString("00");
            }
            else
                dashSWVersion = dashSWVersion + "." + (mHeaderInfo.SWVersion % 100).ToString();

            string name = mHeaderInfo.Name.ToString();
            string DBname = "Dorrevia.AKCC_5XX_" + name + "_" + dashSWVersion + ".db3";
            string Suffix = DBname + ";Version=3; PRAGMA encoding = UTF-8";
            string[] temp = Suffix.Split(';');

            return temp[0];
        }

        private void saveQuickSettingParameterFile(string fQuickWizard)
        {
            if (File.Exists(fQuickWizard))
            {
                string dashSW = string.Empty;
                dashSW = (mHeaderInfo.SWVersion / 100).ToString();
                if (dashSW.Length == 1)
                {
                    dashSW = dashSW + "." + (mHeaderInfo.SWVersion % 100).ToString("00");
                }
                else
                {
                    dashSW = dashSW + "." + (mHeaderInfo.SWVersion % 100).ToString();
                }

                string quickWizardFileString = Constants.CDF_QUICK_WIZARD_PATH + mHeaderInfo.AppType + "_" + dashSW + ".txt";
                string quickWizardFileParamString = Constants.CDF_QUICK_WIZARD_PARAM_PATH + mHeaderInfo.AppType + "_" + dashSW + ".txt";
                List<string> list = new List<string>();
                using (StreamReader sr = new StreamReader(fQuickWizard))
                {
                    while (sr.Peek() >= 0)
                    {
                        string line = sr.ReadLine();
                        if (line.IndexOf("\t\tcase") > -1)
                        {
                            int tabCount = line.Count(x => x == '\t');
                            if (tabCount < 3)
                            {
                                char[] temp = (line.Where(t => char.IsDigit(t))).ToArray();
                                string num = string.Join("", (temp.ToArray()));
                                string uniqueID = string.Empty;
                                string laststring = string.Empty;
                                mUniqueIDCollection.TryGetValue(Convert.ToInt32(num), out uniqueID);
                                laststring = laststring + "Id_" + uniqueID;

                                string replace = line.Replace(num, laststring);
                                list.Add(replace);

                            }
                            else
                            {
                                list.Add(line);
                            }
                        }
                        else if (line.IndexOf("GetVar") > -1)
                        {
                            char[] temp = (line.Where(t => char.IsDigit(t))).ToArray();
                            string num = string.Join("", (temp.ToArray()));
                            string uniqueID = string.Empty;
                            string laststring = string.Empty;
                            mUniqueIDCollection.TryGetValue(Convert.ToInt32(num), out uniqueID);
                            laststring = laststring + "Id_" + uniqueID;

                            string replace = line.Replace(num, laststring);
                            list.Add(replace);

                        }
                        else if (line.IndexOf("SetVar") > -1)
                        {
                            string[] line1 = line.Split(',');
                            char[] temp = (line1[0].Where(t => char.IsDigit(t))).ToArray();
                            string num = string.Join("", (temp.ToArray()));
                            string uniqueID = string.Empty;
                            string laststring = string.Empty;
                            mUniqueIDCollection.TryGetValue(Convert.ToInt32(num), out uniqueID);
                            laststring = laststring + "Id_" + uniqueID;

                            string replace = line1[0].Replace(num, laststring);
                            string replaced = replace + "," + line1[1];
                            list.Add(replaced);
                        }
                        else
                        {
                            list.Add(line);
                        }
                    }
                }

                using (StreamWriter sw = new StreamWriter(quickWizardFileString, false))
                {
                    foreach (string item in list)
                    {
                        sw.WriteLine(item);
                    }
                }

                using (StreamWriter sw = new StreamWriter(quickWizardFileParamString, false))
                {
                    foreach (string item in mQuickSetupParameterList)
                    {
                        sw.WriteLine(item);
                    }
                }
            }
        }

        private void addGroupParameters()
        {
            Dictionary<int, string> localCollection = new Dictionary<int, string>();
            List<string> uniqueIdCollection = new List<string>();

            foreach (var item in objCDFFileParser.Groups)
            {
                foreach (var itemDetails in item.Items)
                {
                    if (itemDetails.ItemType == "G")
                    {
                        int gIdx = objCDFFileParser.Groups[itemDetails.Index].TextIdx;
                        string groupName = gIdx != -1 ? gIdx.ToString() : objCDFFileParser.Groups[itemDetails.Index].Text;

                        if (item.Idx != 0)
                        {
                            string parentGroup = string.Empty;
                            localCollection.TryGetValue(item.Idx, out parentGroup);
                            localCollection.Add(itemDetails.Index, parentGroup + '|' + groupName);
                        }
                        else
                        {
                            if (item.TextIdx == -1)
                                localCollection.Add(itemDetails.Index, item.Text + '|' + groupName);
                            else
                                localCollection.Add(itemDetails.Index, item.TextIdx.ToString() + '|' + groupName);
                        }
                    }
                    else if (itemDetails.ItemType == "A") // alarm collection
                    {
                        TblParameters tblParam = null;
                        mAlarmCollection.TryGetValue(itemDetails.Index, out tblParam);
                        if (tblParam != null)
                        {
                            string parentGroupId = string.Empty;
                            string setGroupName = string.Empty;
                            localCollection.TryGetValue(item.Idx, out setGroupName);
                            tblParam.GroupName = setGroupName;
                            tblParam.GroupId = setGroupName;
                            tblParam.GroupCode = !string.IsNullOrEmpty(item.Label) ? item.Label : item.Text;
                            tblParam.GroupVisibilityIdx = item.VisibilityIdx;
                            if (!string.IsNullOrEmpty(setGroupName))
                            {
                                GroupVisibilityIDwitName[setGroupName] = item.VisibilityIdx;
                            }

                            parentGroupId = tblParam.UniqueID.ToString();
                            var result = uniqueIdCollection.Count(x => x == parentGroupId);

                            if (result > 0)
                            {
                                string indxKey = parentGroupId + "#" + result.ToString();
                                mgroupParameterCollection.Add(indxKey, tblParam);
                                indexWithHashGroupName.Add(indxKey + "," + setGroupName);
                            }
                            else
                            {
                                mgroupParameterCollection.Add(parentGroupId, tblParam);
                                indexWithGroupName.Add(parentGroupId + "," + setGroupName);
                            }

                            uniqueIdCollection.Add(parentGroupId);
                        }
                    }
                    else
                    {
                        TblParameters tblParam = null;
                        mparameterCollection.TryGetValue(itemDetails.Index, out tblParam);
                        if (tblParam != null)
                        {
                            string parentGroupId = string.Empty;
                            string setGroupName = string.Empty;
                            localCollection.TryGetValue(item.Idx, out setGroupName);
                            tblParam.GroupId = setGroupName;
                            tblParam.GroupName = setGroupName;
                            tblParam.GroupCode = !string.IsNullOrEmpty(item.Label) ? item.Label : item.Text;
                            tblParam.GroupVisibilityIdx = item.VisibilityIdx;
                            if (!string.IsNullOrEmpty(setGroupName))
                            {
                                GroupVisibilityIDwitName[setGroupName] = item.VisibilityIdx;
                            }

                            parentGroupId = tblParam.UniqueID.ToString();
                            if (item.Text == "Quick settings") //special case
                            {
                                mQuickSetupParameterList.Add("Id_" + parentGroupId);
                            }
                            var result = uniqueIdCollection.Count(x => x == parentGroupId);

                            if (result > 0)
                            {
                                string indxKey = parentGroupId + "#" + result.ToString();
                                mgroupParameterCollection.Add(indxKey, tblParam);
                                indexWithHashGroupName.Add(indxKey + "," + setGroupName);
                            }
                            else
                            {
                                mgroupParameterCollection.Add(parentGroupId, tblParam);
                                indexWithGroupName.Add(parentGroupId + "," + setGroupName);
                            }

                            uniqueIdCollection.Add(parentGroupId);
                        }
                    }
                }
            }
        }
      
        private Dictionary<string, string> parseHelpText(string fHelpText)
        {
            CdfModels.Helps help = new CdfModels.Helps();
            var collection = new Dictionary<string, string>();
            using (StreamReader sr = new StreamReader(fHelpText))
            {
                string json = sr.ReadToEnd();
                try
                {
                    JObject jo = JObject.Parse(json);
                    help = JsonConvert.DeserializeObject<CdfModels.Helps>(jo.ToString());
                    var index = 0;
                    foreach (var item in help.Phrases)
                    {
                        string text = item.ToString();
                        if(text != "")
                        {
                            collection.Add(index.ToString(), item.ToString());
                        }
                        index++;
                    }
                }
                catch (Exception)
                {
                }
            }
            return collection;
        }

        private Dictionary<string, string> parseLanguageText(string fLanguageText)
        {
            CdfModels.Helps help = new CdfModels.Helps();
            var collection = new Dictionary<string, string>();
            using (StreamReader sr = new StreamReader(fLanguageText))
            {
                string json = sr.ReadToEnd();
                try
                {
                    JObject jo = JObject.Parse(json);
                    help = JsonConvert.DeserializeObject<CdfModels.Helps>(jo.ToString());
                    var index = 0;
                    foreach (var item in help.Phrases)
                    {
                        string text = item.ToString();
                        if (text != "")
                        {
                            collection.Add(index.ToString(), item.ToString());
                        }
                        index++;
                    }
                }
                catch (Exception)
                {
                }
            }
            return collection;
        }

        private void parseMultiLanguageText()
        {
            Dictionary<string, string> dalanguageCollection = null;
            Dictionary<string, string> delanguageCollection = null;
            Dictionary<string, string> frLanguageCollection = null;
            Dictionary<string, string> ptLanguageCollection = null;
            Dictionary<string, string> enUSLanguageCollection = null;
            Dictionary<string, string> chLanguageCollection = null;
            Dictionary<string, string> rulanguageCollection = null;
            Dictionary<string, string> esLanguageCollection = null;
            Dictionary<string, string> itlanguageCollection = null;

            string langFilestringtobechecked = File.Exists(mENGBLanguageText) ? mENGBLanguageText : mENUSLanguageText;
            if (File.Exists(langFilestringtobechecked))
            {
                mENGBLanguageTextCollection = parseLanguageText(langFilestringtobechecked);
            }
            if (File.Exists(mENUSLanguageText))
            {
                enUSLanguageCollection = parseLanguageText(mENUSLanguageText);
            }
            if (File.Exists(mDALanguageText))
            {
                dalanguageCollection = parseLanguageText(mDALanguageText);
            }
            if (File.Exists(mDELanguageText))
            {
                delanguageCollection = parseLanguageText(mDELanguageText);
            }
            if (File.Exists(mFRLanguageText))
            {
                frLanguageCollection = parseLanguageText(mFRLanguageText);
            }
            if (File.Exists(mPTLanguageText))
            {
                ptLanguageCollection = parseLanguageText(mPTLanguageText);
            }
            if (File.Exists(mCHLanguageText))
            {
                chLanguageCollection = parseLanguageText(mCHLanguageText);
            }
            if (File.Exists(mESLanguageText))
            {
                esLanguageCollection = parseLanguageText(mESLanguageText);
            }
            if (File.Exists(mRULanguageText))
            {
                rulanguageCollection = parseLanguageText(mRULanguageText);
            }
            if (File.Exists(mITLanguageText))
            {
                itlanguageCollection = parseLanguageText(mITLanguageText);
            }
            if (mENGBLanguageTextCollection.Count > 0)
            {
                mDALanguageTextCollection = addLanguageTextToCollection(dalanguageCollection);
                mDELanguageTextCollection = addLanguageTextToCollection(delanguageCollection);
                mFRLanguageTextCollection = addLanguageTextToCollection(frLanguageCollection);
                mPTLanguageTextCollection = addLanguageTextToCollection(ptLanguageCollection);
                mENUSLanguageTextCollection = addLanguageTextToCollection(enUSLanguageCollection);
                mCHLanguageTextCollection = addLanguageTextToCollection(chLanguageCollection);
                mESLanguageTextCollection = addLanguageTextToCollection(esLanguageCollection);
                mRULanguageTextCollection = addLanguageTextToCollection(rulanguageCollection);
                mITLanguageTextCollection = addLanguageTextToCollection(itlanguageCollection);
            }
        }

        private Dictionary<string, string> addLanguageTextToCollection(Dictionary<string, string> textCollection)
        {
            var tempCollection = new Dictionary<string, string>();
            if (textCollection != null && textCollection.Count > 0)
            {
                if (mENGBLanguageTextCollection.Count == textCollection.Count)
                {
                    foreach (string index in mENGBLanguageTextCollection.Keys)
                    {
                        string culformatString = string.Empty;
                        string culTextString = string.Empty;
                        mENGBLanguageTextCollection.TryGetValue(index, out culformatString);

                        textCollection.TryGetValue(index, out culTextString);

                        tempCollection[index] = culTextString;
                    }
                }
            }
            else
            {
                return mENGBLanguageTextCollection;
            }
            return tempCollection;
        }

        private void addIOParameters()
        {
            try
            {
                foreach (var item in objCDFFileParser.VirtualIO)
                {
                    tblVirtualIO virtualIO = null;
                    FillVirtualIOItems(item, out virtualIO);
                    mVirtualIOCollection.Add(item.Idx, virtualIO);
                }
                foreach (var item in objCDFFileParser.IOConfig)
                {
                    tblIOConfig ioConfig = null;
                    FillIOConfigItems(item, out ioConfig);
                    mIOConfigCollection.Add(item.Idx, ioConfig);
                }

                for (int index = 0; index < mVirtualIOCollection.Count; index++)
                {
                    string paramIndex = string.Empty;
                    string uniqueOverride = string.Empty;
                    string virt = "Virtual";
                    tblVirtualIO virtualOverride = null;
                    TblParameters parameter = null;
                    TblParameters parameterPIndex = null;
                    mVirtualIOCollection.TryGetValue(mVirtualIOCollection[index].Index, out virtualOverride);
                    if (virtualOverride.Index > 0)
                    {
                        mparameterCollection.TryGetValue(mVirtualIOCollection[index].ParamIndex, out parameterPIndex);

                        if (virtualOverride.OverrideVarIdx > 0)
                        {
                            mparameterCollection.TryGetValue(mVirtualIOCollection[index].OverrideVarIdx, out parameter);
                            uniqueOverride = parameter.UniqueID.ToString();
                        }
                        else
                        {
                            uniqueOverride = "";
                        }

                        paramIndex = parameterPIndex.UniqueID.ToString();
                        string virtualConstruct = virt + "#" + paramIndex + "#" + uniqueOverride;
                        mManualIOOverrideList.Add(virtualConstruct);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private int addManualIoCollection()
        {
            int result = 0;
            try
            {
                for (int index = 0; index < mIOConfigCollection.Count; index++)
                {
                    string ovrrid = string.Empty;
                    string paramName = string.Empty;
                    string ioCon = "IOConfig";

                    IOCategory cat;
                    tblIOConfig ioConfigC = null;
                    TblParameters parameter = null;
                    mIOConfigCollection.TryGetValue(mIOConfigCollection[index].Idx, out ioConfigC);
                    if (ioConfigC.Idx > -1 && ioConfigC.IOFunctionVarIdx > -1)
                    {
                        mparameterCollection.TryGetValue(mIOConfigCollection[index].IOFunctionVarIdx, out parameter);
                        ovrrid = parameter.UniqueID.ToString();
                        paramName = ioConfigC.PinName.ToString();
                        cat = (IOCategory)ioConfigC.IOCategory;
                        string ioConfs = ioCon + "#" + cat.ToString() + "#" + paramName + "#" + ovrrid;
                        mManualIOOverrideList.Add(ioConfs);
                    }
                }
                if (mManualIOOverrideList.Count > 0)
                {
                    result = writeManualOverrideToXml(mManualIOOverrideList);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        private void updateHelpTextToDatabase(string databaseName)
        {
            if (!File.Exists(mHelpText)) //this file is mandatory !
            {
            }
            else
            {
                string connectionString = "Data Source=" + Constants.AppDataPath + "\\" + databaseName;
                SQLiteConnection sqlConnection = new SQLiteConnection(connectionString);
                sqlConnection.Open();
                if (sqlConnection.State == ConnectionState.Open)
                {
                    {
                        for (int index = 0; index < mHelpTextCollection.Count; index++)
                        {
                            string helpENGBText = mHelpTextCollection.ElementAt(index).Value;
                            string helpDAtext = string.Empty;
                            if (mDAHelpTextCollection != null && mDAHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpDAtext = mDAHelpTextCollection.ElementAt(index).Value;
                                helpDAtext = handleSingleQuoteString(helpDAtext, helpENGBText);
                            }
                            else
                            {
                                helpDAtext = helpENGBText;
                            }
                            string helpDEtext = string.Empty;
                            if (mDEHelpTextCollection != null && mDEHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpDEtext = mDEHelpTextCollection.ElementAt(index).Value;
                                helpDEtext = handleSingleQuoteString(helpDEtext, helpENGBText);
                            }
                            else
                            {
                                helpDEtext = helpENGBText;
                            }
                            string helpFRtext = string.Empty;
                            if (mFRHelpTextCollection != null && mFRHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpFRtext = mFRHelpTextCollection.ElementAt(index).Value;
                                helpFRtext = handleSingleQuoteString(helpFRtext, helpENGBText);
                            }
                            else
                            {
                                helpFRtext = helpENGBText;
                            }
                            string helpPTtext = string.Empty;
                            if (mPTHelpTextCollection != null && mPTHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpPTtext = mPTHelpTextCollection.ElementAt(index).Value;
                                helpPTtext = handleSingleQuoteString(helpPTtext, helpENGBText);
                            }
                            else
                            {
                                helpPTtext = helpENGBText;
                            }
                            string helpCHtext = string.Empty;
                            if (mCHHelpTextCollection != null && mCHHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpCHtext = mCHHelpTextCollection.ElementAt(index).Value;
                                helpCHtext = handleSingleQuoteString(helpCHtext, helpENGBText);
                            }
                            else
                            {
                                helpCHtext = helpENGBText;
                            }
                            string helpEStext = string.Empty;
                            if (mESHelpTextCollection != null && mESHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpEStext = mESHelpTextCollection.ElementAt(index).Value;
                                helpEStext = handleSingleQuoteString(helpEStext, helpENGBText);
                            }
                            else
                            {
                                helpEStext = helpENGBText;
                            }
                            string helpRUtext = string.Empty;
                            if (mRUHelpTextCollection != null && mRUHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpRUtext = mRUHelpTextCollection.ElementAt(index).Value;
                                helpRUtext = handleSingleQuoteString(helpRUtext, helpENGBText);
                            }
                            else
                            {
                                helpRUtext = helpENGBText;
                            }
                            string helpITtext = string.Empty;
                            if (mITHelpTextCollection != null && mITHelpTextCollection.Count == mHelpTextCollection.Count)
                            {
                                helpITtext = mITHelpTextCollection.ElementAt(index).Value;
                                helpITtext = handleSingleQuoteString(helpITtext, helpENGBText);
                            }
                            else
                            {
                                helpITtext = helpENGBText;
                            }

                            try
                            {
                                string helpKey = mHelpTextCollection.ElementAt(index).Key;
                                string sqlcmd = "UPDATE tblParameters set Help = @p0,Help_da = @p1,Help_de = @p2,Help_fr = @p3,Help_pt = @p4,Help_en = @p5,Help_zh = @p6,Help_es = @p7,Help_ru = @p8,Help_it = @p9 WHERE HelpId = @p10";

                                SQLiteCommand sqliteCommand1 = createCommand(sqlcmd, sqlConnection, helpENGBText, helpDAtext, helpDEtext, helpFRtext, helpPTtext, helpENGBText, helpCHtext, helpEStext, helpRUtext, helpITtext, helpKey);
                                sqliteCommand1.ExecuteNonQuery();
                            }
                            catch (SQLiteException exp)
                            {
                                Console.WriteLine(exp.Message);
                            }
                        }
                    }
                }
            }
        }

        private void updateLanguageToDatabase(string databaseName)
        {
            string connectionString = "Data Source=" + Constants.AppDataPath + "\\" + databaseName;
            string readQuery = "Select * from tblParameters";
            SQLiteConnection sqlConnection = new SQLiteConnection(connectionString);
            SQLiteCommand sqliteCommand = new SQLiteCommand(readQuery, sqlConnection);
            sqlConnection.Open();

            try
            {
                SQLiteDataReader sqLiteDataReader;

                sqLiteDataReader = sqliteCommand.ExecuteReader();

                List<string> conactedList = new List<string>();
                while (sqLiteDataReader.Read())
                {
                    string englishGName = sqLiteDataReader.GetString(sqLiteDataReader.GetOrdinal("GroupId"));
                    string name = sqLiteDataReader.GetString(sqLiteDataReader.GetOrdinal("Name"));
                    string enumID = sqLiteDataReader.GetString(sqLiteDataReader.GetOrdinal("EnumId"));
                    string varName = sqLiteDataReader.GetString(sqLiteDataReader.GetOrdinal("VariableName"));

                    int result = conactedList.FindIndex(x => x == englishGName);
                    if (result == -1)
                    {
                        List<string> daGroupList = new List<string>();
                        List<string> deGroupList = new List<string>();
                        List<string> ptGroupList = new List<string>();
                        List<string> frGroupList = new List<string>();
                        List<string> enUSGroupList = new List<string>();
                        List<string> enEngGroupList = new List<string>();
                        List<string> chGroupList = new List<string>();
                        List<string> esGroupList = new List<string>();
                        List<string> ruGroupList = new List<string>();
                        List<string> itGroupList = new List<string>();

                        if (englishGName.Contains('|'))
                        {
                            string[] sarray = englishGName.Split('|');
                            if (sarray.Length > 1)
                            {
                                for (int index = 0; index < sarray.Length; index++)
                                {
                                    var key = sarray[index];
                                    int c = 0;
                                    try
                                    {
                                        c = int.Parse(key) - 1;
                                        key = c.ToString();
                                    }
                                    catch
                                    {
                                        key = sarray[index];
                                    }
                                    string text = string.Empty;
                                    if (mDALanguageTextCollection != null && mDALanguageTextCollection.Count > 0)
                                    {
                                        mDALanguageTextCollection.TryGetValue(key, out text);
                                        if(string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        daGroupList.Add(text);
                                    }
                                    if (mDELanguageTextCollection != null && mDELanguageTextCollection.Count > 0)
                                    {
                                        mDELanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        deGroupList.Add(text);
                                    }
                                    if (mPTLanguageTextCollection != null && mPTLanguageTextCollection.Count > 0)
                                    {
                                        mPTLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        ptGroupList.Add(text);
                                    }
                                    if (mFRLanguageTextCollection != null && mFRLanguageTextCollection.Count > 0)
                                    {
                                        mFRLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        frGroupList.Add(text);
                                    }
                                    if (mENGBLanguageTextCollection != null && mENGBLanguageTextCollection.Count > 0)
                                    {
                                        mENGBLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        enEngGroupList.Add(text);
                                    }
                                    if (mENUSLanguageTextCollection != null && mENUSLanguageTextCollection.Count > 0)
                                    {
                                        mENUSLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        enUSGroupList.Add(text);
                                    }
                                    if (mCHLanguageTextCollection != null && mCHLanguageTextCollection.Count > 0)
                                    {
                                        mCHLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        chGroupList.Add(text);
                                    }
                                    if (mESLanguageTextCollection != null && mESLanguageTextCollection.Count > 0)
                                    {
                                        mESLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        esGroupList.Add(text);
                                    }
                                    if (mRULanguageTextCollection != null && mRULanguageTextCollection.Count > 0)
                                    {
                                        mRULanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        ruGroupList.Add(text);
                                    }
                                    if (mITLanguageTextCollection != null && mITLanguageTextCollection.Count > 0)
                                    {
                                        mITLanguageTextCollection.TryGetValue(key, out text);
                                        if (string.IsNullOrEmpty(text))
                                        {
                                            text = key;
                                        }
                                        itGroupList.Add(text);
                                    }
                                }
                                string daGroupString = getAppendedGroupName(daGroupList, englishGName);
                                string deGroupString = getAppendedGroupName(deGroupList, englishGName);
                                string ptGroupString = getAppendedGroupName(ptGroupList, englishGName);
                                string frGroupString = getAppendedGroupName(frGroupList, englishGName);
                                string enGroupString = getAppendedGroupName(enEngGroupList, englishGName);
                                string enUSGroupString = getAppendedGroupName(enUSGroupList, englishGName);
                                string chGroupString = getAppendedGroupName(chGroupList, englishGName);
                                string esGroupString = getAppendedGroupName(esGroupList, englishGName);
                                string ruGroupString = getAppendedGroupName(ruGroupList, englishGName);
                                string itGroupString = getAppendedGroupName(itGroupList, englishGName);

                                conactedList.Add(enUSGroupString);

                                string sqlcmd = "UPDATE tblParameters set GroupName = @p0, GroupName_en = @p1, GroupName_da = @p2,GroupName_de = @p3,GroupName_fr = @p4,GroupName_pt = @p5,GroupName_zh = @p6,GroupName_es = @p7,GroupName_ru = @p8,GroupName_it = @p9 WHERE VariableName = @p10";
                                sqliteCommand = createCommand(sqlcmd, sqlConnection, enGroupString, enUSGroupString, daGroupString, deGroupString, frGroupString, ptGroupString, chGroupString, esGroupString, ruGroupString, itGroupString, varName);
                                sqliteCommand.ExecuteNonQuery();
                            }
                        }
                    }


                    List<string> enDAList = new List<string>();
                    List<string> enDEList = new List<string>();
                    List<string> enFRList = new List<string>();
                    List<string> enPTList = new List<string>();
                    List<string> enUKList = new List<string>();
                    List<string> enUSList = new List<string>();
                    List<string> enCHList = new List<string>();
                    List<string> enESList = new List<string>();
                    List<string> enRUList = new List<string>();
                    List<string> enITList = new List<string>();

                    if (!string.IsNullOrEmpty(enumID))
                    {
                        string[] values = enumID.Split(',');
                        for (int index = 0; index < values.Length; index++)
                        {
                            if (name == "AppMode")
                            {
                                string buildString = string.Empty;
                                string enumDAKey = values[index].Split(':')[0];
                                string enumDADescription = values[index].Split(':')[1];
                                int enInt = 0;
                                try
                                {
                                    enInt = int.Parse(enumDADescription) - 1;
                                    enumDADescription = enInt.ToString();
                                }
                                catch
                                {
                                    enumDADescription = values[index].Split(':')[1];
                                }
                                mDALanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enDAList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mDELanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enDEList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mFRLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enFRList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mPTLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enPTList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));

                                mENGBLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enUKList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mAppEnumValues = string.Join(",", enUKList.ToArray());
                                mENUSLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enUSList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));

                                mCHLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enCHList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mESLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enESList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mITLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enITList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mRULanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enRUList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                            }
                            else
                            {
                                string buildString = string.Empty;
                                string enumDAKey = values[index].Split(':')[0];
                                string enumDADescription = values[index].Split(':')[1];
                                int enInt = 0;
                                try
                                {
                                    enInt = int.Parse(enumDADescription) - 1;
                                    enumDADescription = enInt.ToString();
                                }
                                catch
                                {
                                    enumDADescription = values[index].Split(':')[1];
                                }
                                mDALanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enDAList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mDELanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enDEList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mFRLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enFRList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mPTLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enPTList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mENGBLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enUKList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mENUSLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enUSList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));

                                mCHLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enCHList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mESLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enESList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mITLanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enITList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                                mRULanguageTextCollection.TryGetValue(enumDADescription, out buildString);
                                if (string.IsNullOrEmpty(buildString))
                                {
                                    buildString = enumDADescription;
                                }
                                enRUList.Add(enumDAKey + ":" + buildString.Replace(':', '.'));
                            }
                        }
                        string enumDAbuilt = string.Join(",", enDAList.ToArray());
                        string enumDEbuilt = string.Join(",", enDEList.ToArray());
                        string enumFRbuilt = string.Join(",", enFRList.ToArray());
                        string enumPTbuilt = string.Join(",", enPTList.ToArray());
                        string enumUSKbuilt = string.Join(",", enUKList.ToArray());
                        string enumUSbuilt = string.Join(",", enUSList.ToArray());
                        string enumCHbuilt = string.Join(",", enCHList.ToArray());
                        string enumEsbuilt = string.Join(",", enESList.ToArray());
                        string enumRubuilt = string.Join(",", enRUList.ToArray());
                        string enumItbuilt = string.Join(",", enITList.ToArray());
                        enumDAbuilt = handleSingleQuoteString(enumDAbuilt, enumID);
                        enumDEbuilt = handleSingleQuoteString(enumDEbuilt, enumID);
                        enumFRbuilt = handleSingleQuoteString(enumFRbuilt, enumID);
                        enumPTbuilt = handleSingleQuoteString(enumPTbuilt, enumID);
                        enumCHbuilt = handleSingleQuoteString(enumCHbuilt, enumID);
                        enumEsbuilt = handleSingleQuoteString(enumEsbuilt, enumID);
                        enumRubuilt = handleSingleQuoteString(enumRubuilt, enumID);
                        enumItbuilt = handleSingleQuoteString(enumItbuilt, enumID);
                        enumUSKbuilt = handleSingleQuoteString(enumUSKbuilt, enumID);
                        enumUSbuilt = handleSingleQuoteString(enumUSbuilt, enumID);

                        string sqlString = "UPDATE tblParameters set Enum = @p0, Enum_en = @p1, Enum_da = @p2,Enum_de = @p3,Enum_fr = @p4,Enum_pt = @p5,Enum_zh = @p6,Enum_es = @p7,Enum_ru = @p8,Enum_it = @p9 WHERE VariableName = @p10";
                        sqliteCommand = createCommand(sqlString, sqlConnection, enumUSKbuilt, enumUSbuilt, enumDAbuilt, enumDEbuilt, enumFRbuilt, enumPTbuilt, enumCHbuilt, enumEsbuilt, enumRubuilt, enumItbuilt, varName);
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
                sqLiteDataReader.Close();
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        private string getAppendedGroupName(List<string> groupConcateList, string englishGBGName)
        {
            string groupName = string.Empty;
            if (groupConcateList.Count > 0)
            {
                groupName = string.Join("|", groupConcateList);
            }
            else
                groupName = englishGBGName;

            string changedValue = handleSingleQuoteString(groupName, englishGBGName);
            return changedValue.Replace('-', '_');
        }

        /// <summary>
        /// Checks whether the given column exists in the given table of the database.
        /// Only the DynMin column of tblParameters is checked.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public bool CheckIfColumnExists(string tableName, string columnName, string databaseName)
        {
            string connectionString = "Data Source=" + Constants.AppDataPath + "\\" + databaseName;
            if (tableName == "tblParameters" && columnName == "DynMin") // this is done to reduce the db query time , for execution of this method
            {
                using (SQLiteConnection c = new SQLiteConnection(connectionString))
                {
                    c.Open();
                    DataTable schema = c.GetSchema("Columns");
                    bool isAvailable = schema.Select("COLUMN_NAME='DynMin' AND TABLE_NAME='tblParameters'").Length > 0;

                    if (isAvailable) //DynMin is available means DynMax is surely available also
                    {
                        c.Close();

                        return true;
                    }
                    else
                        c.Close();
                }
            }

            return false;
        }


        private void saveToDatabase(string databaseName)
        {
            string connectionString = "Data Source=" + Constants.AppDataPath + "\\" + databaseName;
            SQLiteConnection sqlConnection = new SQLiteConnection(connectionString);
            sqlConnection.Open();

            string sourceStateInfoString = "Create Table if not exists  tblParameters(GrpCode varchar(50),\r\n                                       MenuCode varchar(50),GroupName varchar(50), GroupName_en varchar(50), GroupName_zh varchar(50),GroupName_da varchar(50), GroupName_fr varchar(50), GroupName_es varchar(50), GroupName_de varchar(50), GroupName_pt varchar(50), GroupName_ru varchar(50), GroupName_it varchar(50),\r\n                                       Name varchar(50),Name_en varchar(50),Name_zh NVarChar(50),Name_da NVarchar(50), Name_fr NVarchar(50), Name_es NVarchar(50), Name_de NVarchar(50), Name_pt NVarchar(50), Name_ru NVarchar(50) , Name_it NVarchar(50),PNU int,\r\n                                       DefaultValue double,Min double,Max float,DynMin varchar(10),DynMax varchar(10), ItemType varchar(10),CopyType varchar(10),\r\n                                       Unit varchar(50),Scale float,Datatype varchar(50),Enum varchar(50),EnumVisibility varchar(50), Enum_en varchar(50), Enum_zh varchar(50),Enum_da varchar(50), Enum_fr varchar(50), Enum_es varchar(50), Enum_de varchar(50), Enum_pt varchar(50), Enum_ru varchar(50), Enum_it varchar(50),\r\n                                       ModelCodeValue int,ReadOnly char,AccLevelR char,AccLevelW char,HelpId char,NameId char,GroupId char,EnumId char,Help Text, Help_en Text,Help_zh Text,Help_da Text, Help_fr Text, Help_es Text, Help_de Text, Help_pt Text, Help_ru Text, Help_it Text, LicenseKey varchar(50),                                       \r\n                                       User DEFAULT '1,2,3,4',BitPosition int, ExpScale Float,Decimal float, \r\n                                      Visibility varchar(50), GroupVisibility varchar(50),VariableName varchar(50),UniqueID varchar(50),StorageType int , Factor float, Offset float , UnitUniqueId int) ";

            SQLiteCommand sqliteCommand = new SQLiteCommand(sourceStateInfoString, sqlConnection);
            sqliteCommand.ExecuteNonQuery();
            int index = 0;
            List<string> parameterCollectionUniqueId = mgroupParameterCollection.Keys.ToList();

            int parameterHid = 0;
            foreach (var item in mgroupParameterCollection.Values)
            {
                string tempUniqueId = parameterCollectionUniqueId[index];
                string groupName = string.Empty;
                string uniqueIDSpecialCase = string.Empty;
                string helpEN = string.Empty;
                string helpDA = string.Empty;
                string helpDE = string.Empty;
                string helpFR = string.Empty;
                string helpPT = string.Empty;
                string helpGB = string.Empty;
                string helpCH = string.Empty;
                string helpES = string.Empty;
                string helpRU = string.Empty;
                string helpIT = string.Empty;
                string prmNameEn = string.Empty;
                string prmNameGb = string.Empty;
                string prmNameCh = string.Empty;
                string prmNameDa = string.Empty;
                string prmNameFr = string.Empty;
                string prmNameIt = string.Empty;
                string prmNameEs = string.Empty;
                string prmNameDe = string.Empty;
                string prmNamePt = string.Empty;
                string prmNameRu = string.Empty;

                if (item.HelpIdx > 0)
                {
                    if (mHelpTextCollection.Count > 0)
                    {
                        parameterHid = item.HelpIdx - 1;
                        mHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpGB);
                        item.Help = helpGB;
                        mDAHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpDA);
                        mDEHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpDE);
                        mFRHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpFR);
                        mPTHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpPT);
                        mENGBHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpEN);
                        mCHHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpCH);
                        mESHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpES);
                        mRUHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpRU);
                        mITHelpTextCollection.TryGetValue(parameterHid.ToString(), out helpIT);

                        helpDA = handleSingleQuoteString(helpDA, item.Help);
                        helpFR = handleSingleQuoteString(helpFR, item.Help);
                        helpDE = handleSingleQuoteString(helpDE, item.Help);
                        helpPT = handleSingleQuoteString(helpPT, item.Help);
                        helpEN = handleSingleQuoteString(helpEN, item.Help);
                        helpCH = handleSingleQuoteString(helpCH, item.Help);
                        helpES = handleSingleQuoteString(helpES, item.Help);
                        helpRU = handleSingleQuoteString(helpRU, item.Help);
                        helpIT = handleSingleQuoteString(helpIT, item.Help);
                    }
                    else
                    {
                        item.Help = "";
                        helpEN = string.Empty;
                        parameterHid = item.HelpIdx - 1;
                    }
                }
                else
                {
                    item.Help = "";
                    helpEN = string.Empty;
                    parameterHid = -1; //this is changed to -1 , because string.Empty/""/null needs to be updated in DB - to work with upgrade strategy.
                }

                try
                {
                    if (item.TextIdx > 0)
                    {
                        string textIdx = (item.TextIdx - 1).ToString();
                        getCultureText(textIdx, out prmNameEn, out prmNameGb, out prmNameDa, out prmNameDe, out prmNameFr, out prmNamePt,
                           out prmNameCh, out prmNameIt, out prmNameEs, out prmNameRu);
                    }
                    else
                    {
                        prmNameEn = item.ParameterName;
                        prmNameGb = item.ParameterName;
                        prmNameRu = item.ParameterName;
                        prmNameDe = item.ParameterName;
                        prmNameFr = item.ParameterName;
                        prmNameIt = item.ParameterName;
                        prmNameCh = item.ParameterName;
                        prmNameDa = item.ParameterName;
                        prmNameEs = item.ParameterName;
                        prmNamePt = item.ParameterName;
                    }
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                }

                if (!tempUniqueId.Contains("#"))
                {
                    foreach (var item1 in indexWithGroupName)
                    {
                        string[] t1 = item1.Split(',');
                        if (tempUniqueId == t1[0])
                        {

                            groupName = t1[1];
                            if (!string.IsNullOrEmpty(groupName))
                            {
                                item.GroupVisibilityIdx = GroupVisibilityIDwitName[groupName];
                            }
                            uniqueIDSpecialCase = tempUniqueId;
                            break;
                        }
                    }

                }
                else if (tempUniqueId.Contains("#"))
                {
                    foreach (var item1 in indexWithHashGroupName)
                    {
                        string[] t1 = item1.Split(',');
                        if (tempUniqueId == t1[0])
                        {

                            groupName = t1[1];
                            if (!string.IsNullOrEmpty(groupName))
                            {
                                item.GroupVisibilityIdx = GroupVisibilityIDwitName[groupName];
                            }
                            uniqueIDSpecialCase = tempUniqueId;
                            break;
                        }
                    }
                }
                else
                {
                    groupName = item.GroupName;
                    uniqueIDSpecialCase = tempUniqueId;
                }
                if (item.EnumId == null)
                {
                    item.EnumId = "";
                }


                item.GroupId = groupName;


                if (!string.IsNullOrEmpty(groupName))
                {
                    string[] insertValues = new string[]
                    {
                        item.GroupCode.ToString(), item.MenuCode.ToString(),
                        groupName, groupName, groupName, groupName, groupName,
                        groupName, groupName, groupName, groupName, groupName,
                        prmNameGb, prmNameEn, prmNameCh, prmNameDa, prmNameFr,
                        prmNameEs, prmNameDe, prmNamePt, prmNameRu, prmNameIt,
                        item.PNU.ToString(),
                        item.Default.ToString(),
                        item.Min.ToString(),
                        item.Max.ToString(),
                        item.DynMin.ToString(),
                        item.DynMax.ToString(),
                        item.ItemType.ToString(),
                        item.CopyType.ToString(),
                        item.Units.ToString(),
                        item.Scale.ToString(),
                        item.Datatype.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumVisibility.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        item.EnumValue.ToString(),
                        "0",
                        item.ReadOnly.ToString(),
                        item.AccLevelR.ToString(),
                        item.AccLevelW.ToString(),
                        parameterHid.ToString(),
                        (item.TextIdx - 1).ToString(),
                        item.GroupId.ToString(),
                        item.EnumId.ToString(),
                        item.Help.ToString(),
                        helpEN,
                        helpCH,
                        helpDA.ToString(),
                        helpFR,
                        helpES,
                        helpDE.ToString(),
                        helpPT.ToString(),
                        helpRU,
                        helpIT,
                        "LIC001",
                        item.BitPosition.ToString(),
                        item.ExpScale.ToString(),
                        item.Decimals.ToString(),
                        item.VisibilityIdx.ToString(),
                        item.GroupVisibilityIdx.ToString(),
                        "Id_" + uniqueIDSpecialCase,
                        uniqueIDSpecialCase,
                        item.StorageType.ToString(),
                        item.Factor.ToString(),
                        item.Offset.ToString(),
                        item.EngUnitUniqueId.ToString()
                    };
                    string sqlcmd = "insert into tblParameters (GrpCode, MenuCode,GroupName,GroupName_en,GroupName_zh,GroupName_da,GroupName_fr, GroupName_es,GroupName_de, GroupName_pt,GroupName_ru,GroupName_it, Name, Name_en, Name_zh,Name_da,Name_fr,Name_es,Name_de,Name_pt,Name_ru,Name_it,PNU, DefaultValue,Min,Max,DynMin,DynMax,ItemType,CopyType, Unit,Scale,\r\n                                   Datatype,Enum ,EnumVisibility,Enum_en,Enum_zh,Enum_da,Enum_fr,Enum_es,Enum_de,Enum_pt,Enum_ru,Enum_it,ModelCodeValue,ReadOnly,AccLevelR,AccLevelW,HelpId,NameId,GroupId,EnumId,Help,Help_en, Help_zh,Help_da,Help_fr,Help_es,Help_de,Help_pt,Help_ru,Help_it,LicenseKey,BitPosition, ExpScale,Decimal,Visibility,GroupVisibility,VariableName,UniqueID,StorageType,Factor,Offset , UnitUniqueId) values \r\n                                        ( " +
                                        string.Join(",", Enumerable.Range(0, insertValues.Length).Select(p => "@p" + p)) + ")";

                    SQLiteCommand sqliteCommand1 = createCommand(sqlcmd, sqlConnection, insertValues);
                    sqliteCommand1.ExecuteNonQuery();
                }
                index++;
            }
            List<string> visibilityPendingList = new List<string>();
            Dictionary<int, string> visibilityComputed = new Dictionary<int, string>();
            #region Visibility Update
            using (SQLiteCommand cmd = sqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT VariableName from tblParameters where VariableName like '%#%'";
                cmd.CommandType = CommandType.Text;
                SQLiteDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    visibilityPendingList.Add(Convert.ToString(dr["VariableName"]));
                }
            }

            using (StreamReader sr = new StreamReader(mVisib))
            {
                while (sr.Peek() >= 0)
                {
                    string line = sr.ReadLine();
                    if (line.IndexOf("if (RuleId ==") > -1)
                    {
                        string[] splitValues = line.Split(new string[] { "return" }, StringSplitOptions.None);
                        string visibleVarkey = string.Empty;
                        string visibleVarString = splitValues[0].Trim();

                        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^0-9 -]");
                        visibleVarkey = rgx.Replace(visibleVarString, "").Trim();
                        int keyIndex = Convert.ToInt16(visibleVarkey);

                        string retString = splitValues[1].Trim();
                        string[] rArray = retString.Split(' ');
                        string finalString = string.Empty;
                        for (int rIndex = 0; rIndex < rArray.Length; rIndex++)
                        {
                            if (rArray[rIndex].Contains("GetVar"))
                            {
                                string uNameString = string.Empty;
                                string trimChar = rArray[rIndex].Replace("GetVar(", "").Replace(")", "");
                                if(trimChar.Contains("("))
                                {
                                    int i = trimChar.Count(x => x == '(');
                                    trimChar = trimChar.Replace("(", "");
                                    mUniqueIDCollection.TryGetValue(Convert.ToInt32(trimChar), out uNameString);
                                    var result = visibilityPendingList.FindIndex(x => x.StartsWith(trimChar));
                                    if (i == 1)
                                    {
                                        finalString = finalString + "(" + "Id_" + uNameString + " ";
                                    }
                                    else if (i == 2)
                                    {
                                        finalString = finalString + "((" + "Id_" + uNameString + " ";
                                    }
                                    else if (i == 3)
                                    {
                                        finalString = finalString + "(((" + "Id_" + uNameString + " ";
                                    }
                                    else if (i == 4)
                                    {
                                        finalString = finalString + "((((" + "Id_" + uNameString + " ";
                                    }
                                    else
                                        finalString = finalString + "Id_" + uNameString + " ";
                                }
                                else
                                {
                                    uNameString = string.Empty;
                                    mUniqueIDCollection.TryGetValue(Convert.ToInt32(trimChar), out uNameString);
                                    finalString = finalString + "Id_" + uNameString + " ";
                                }
                            }
                            else
                            {
                                finalString = finalString + rArray[rIndex] + " ";
                            }
                        }
                        string finalValue = finalString.Trim().TrimEnd(';');
                        visibilityComputed.Add(keyIndex, finalValue);
                        Console.WriteLine(keyIndex.ToString() + "-" + finalValue);
                    }
                }
            }

            foreach (var item1 in visibilityComputed.Keys)
            {
                string computedDecode = string.Empty;
                visibilityComputed.TryGetValue(item1, out computedDecode);
                if (computedDecode == "1") // if visibility expression is 1, then can't be called as 1  in sqlite as numeric and string are mutually exclusive.
                {
                    computedDecode = "";
                }
                if (sqlConnection.State == ConnectionState.Open)
                {
                    string sqlString = "UPDATE tblParameters set Visibility = @p0 WHERE Visibility = @p1";
                    SQLiteCommand sqliteCommand1 = createCommand(sqlString, sqlConnection, computedDecode, item1.ToString());
                    sqliteCommand1.ExecuteNonQuery();


                    string sqlString1 = "UPDATE tblParameters set GroupVisibility = @p0 WHERE GroupVisibility = @p1";
                    SQLiteCommand sqliteCommand2 = createCommand(sqlString1, sqlConnection, computedDecode, item1.ToString());
                    sqliteCommand2.ExecuteNonQuery();
                }

            }
            #endregion

            foreach (var item in mgroupParameterCollection.Values)
            {
                if (item.Datatype == "Enum" && item.ItemType != "R")
                {
                    string enumVisibilityUpdated = string.Empty;
                    string[] updArray = item.EnumVisibility.Split(',');
                    List<string> resultvalue = new List<string>();
                    foreach (string accItem in updArray)
                    {
                        if (!string.IsNullOrEmpty(accItem))
                        {
                            string[] accPair = accItem.Split('$');
                            string accKey = accPair[1].ToString();
                            string visibl = string.Empty;
                            int resultAcc = 0;
                            try
                            {
                                int.TryParse(accKey, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out resultAcc);

                            }
                            catch
                            {
                                resultAcc = 0;
                            }
                            visibilityComputed.TryGetValue(resultAcc, out visibl);
                            resultvalue.Add(accPair[0].ToString() + "$" + visibl);
                        }
                    }
                    enumVisibilityUpdated = string.Join(",", resultvalue.ToArray());
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        string sqlString = "UPDATE tblParameters set EnumVisibility = @p0 WHERE PNU = @p1";
                        SQLiteCommand sqliteCommand1 = createCommand(sqlString, sqlConnection, enumVisibilityUpdated, item.PNU.ToString());
                        sqliteCommand1.ExecuteNonQuery();
                    }
                }
            }
        }

        private void getCultureText(string TextIdx, out string EnUSText, out string EnUKText, out string DAText, out string DEText,
            out string FRText, out string PTText, out string CHText, out string ITText, out string ESText, out string RUText)
        {
            mENGBLanguageTextCollection.TryGetValue(TextIdx, out EnUKText);
            EnUKText = !string.IsNullOrEmpty(EnUKText) ? EnUKText : string.Empty;
            mENUSLanguageTextCollection.TryGetValue(TextIdx, out EnUSText);
            EnUSText = !string.IsNullOrEmpty(EnUSText) ? EnUSText : EnUKText;
            mDALanguageTextCollection.TryGetValue(TextIdx, out DAText);
            DAText = !string.IsNullOrEmpty(DAText) ? DAText : EnUKText;
            mDELanguageTextCollection.TryGetValue(TextIdx, out DEText);
            DEText = !string.IsNullOrEmpty(DEText) ? DEText : EnUKText;
            mFRLanguageTextCollection.TryGetValue(TextIdx, out FRText);
            FRText = !string.IsNullOrEmpty(FRText) ? FRText : EnUKText;
            mPTLanguageTextCollection.TryGetValue(TextIdx, out PTText);
            PTText = !string.IsNullOrEmpty(PTText) ? PTText : EnUKText;
            mCHLanguageTextCollection.TryGetValue(TextIdx, out CHText);
            CHText = !string.IsNullOrEmpty(CHText) ? CHText : EnUKText;
            mITLanguageTextCollection.TryGetValue(TextIdx, out ITText);
            ITText = !string.IsNullOrEmpty(ITText) ? ITText : EnUKText;
            mESLanguageTextCollection.TryGetValue(TextIdx, out ESText);
            ESText = !string.IsNullOrEmpty(ESText) ? ESText : EnUKText;
            mRULanguageTextCollection.TryGetValue(TextIdx, out RUText);
            RUText = !string.IsNullOrEmpty(RUText) ? RUText : EnUKText;
        }

        private string handleSingleQuoteString(string text, string englishText)
        {
            if (string.IsNullOrEmpty(text))
            {
                return englishText;
            }
            return text;
        }

        private static SQLiteCommand createCommand(string sql, SQLiteConnection connection, params string[] values)
        {
            SQLiteCommand command = new SQLiteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? string.Empty);
            }
            return command;
        }

        private void parseParameterItems(Parameters parameterItems, out TblParameters objtblParameters)
        {
            objtblParameters = new TblParameters();

            if (parameterItems != null)
            {
                objtblParameters.Index = parameterItems.Idx.ToString();
                objtblParameters.MenuCode = parameterItems.Label;
                objtblParameters.ParameterName = parameterItems.Text;
                objtblParameters.Default = parameterItems.Default;
                objtblParameters.Min = parameterItems.Min;
                objtblParameters.Max = parameterItems.Max;
                objtblParameters.DynMin = "";
                objtblParameters.DynMax = "";
                objtblParameters.ItemCategory = parameterItems.ItemCategory;
                objtblParameters.ExpScale = parameterItems.Scale10E;
                objtblParameters.Scale = parameterItems.Decimals;
                objtblParameters.Decimals = parameterItems.Decimals;
                objtblParameters.AccLevelR = parameterItems.AccLevelR;
                objtblParameters.AccLevelW = parameterItems.AccLevelW;
                objtblParameters.UniqueID = parameterItems.UniqueID;
                objtblParameters.HelpIdx = parameterItems.HelpTextIdx;
                objtblParameters.TextIdx = parameterItems.TextIdx;
                objtblParameters.ItemType = parameterItems.ItemType;
                objtblParameters.CopyType = parameterItems.CopyType;
                objtblParameters.StorageType = parameterItems.StorageType;

                if (parameterItems.Decimals == 1)
                {
                    objtblParameters.Scale = 10;
                    objtblParameters.Decimals = 10;
                }
                else if (parameterItems.Decimals == 2)
                {
                    objtblParameters.Scale = 100;
                    objtblParameters.Decimals = 100;
                }
                else if (parameterItems.Decimals == 3)
                {
                    objtblParameters.Scale = 1000;
                    objtblParameters.Decimals = 1000;
                }

                if (parameterItems.ItemType.ToUpper() == "R")
                {
                    objtblParameters.ReadOnly = "1";
                }
                else if (parameterItems.ItemType.ToUpper() == "S")
                {
                    objtblParameters.ReadOnly = "0";
                }
                else if (parameterItems.ItemType.ToUpper() == "C")
                {
                    objtblParameters.ReadOnly = "3";
                }
                else if (parameterItems.ItemType.ToUpper() == "F")
                {
                    objtblParameters.ReadOnly = "4";
                }
                else if (parameterItems.ItemType.ToUpper() == "P")
                {
                    objtblParameters.ReadOnly = "5";
                }
                else
                {
                    objtblParameters.ReadOnly = "0";
                }

                if (parameterItems.EnumIdx > -1)
                {
                    objtblParameters.Datatype = "Enum";
                }
                else if ((parameterItems.StorageType > 0 && parameterItems.StorageType < 7) || (parameterItems.StorageType == 12)) // Signed 8/16/32 , Unsigned 8/16/32/
                {
                    objtblParameters.Datatype = "INT";
                }
                else if ((parameterItems.StorageType > 6 && parameterItems.StorageType < 9) || (parameterItems.StorageType == 13)) //float and unsigned float
                {
                    objtblParameters.Datatype = "FLOAT";
                }
                else if (parameterItems.StorageType > 8 && parameterItems.StorageType < 12) //string
                {
                    objtblParameters.Datatype = "STRING";
                }

                if(parameterItems.UniqueID == 1048581) //Time string - special case
                {
                    objtblParameters.Datatype = "STRING";
                }
                objtblParameters.VisibilityIdx = parameterItems.VisibilityIdx;
                objtblParameters.EnumIndex = parameterItems.EnumIdx.ToString();
                objtblParameters.GroupCode = "";
                objtblParameters.GroupName = "";

                string enumValuePairs = string.Empty;
                string enumValuePairsDa = string.Empty;
                string enumVisibility = string.Empty;

                if (parameterItems.EnumIdx == -1)
                {
                    objtblParameters.EnumValue = "";
                    objtblParameters.EnumDanishValue = "";
                    objtblParameters.EnumVisibility = "";
                }
                else if (parameterItems.Text == "" || parameterItems.Label == Constants.CORE_APPLOCATION_MENUCODE)
                {
                    var enumValues = objCDFFileParser.Enumerations[parameterItems.EnumIdx].Values;
                    List<string> enumList = new List<string>();
                    List<string> enumListDA = new List<string>();
                    List<string> enumACCList = new List<string>();
                    string len = string.Empty;
                    foreach (var itemGrp in enumValues)
                    {
                        string tempString = string.Empty;
                        string tempStringdA = string.Empty;
                        if (itemGrp.Text.Contains(":"))
                        {
                            tempString = itemGrp.Text.Replace(':', '.'); //replacing ':' with '.' 
                            if (itemGrp.VisibilityIdx > 0)
                            {
                                enumACCList.Add(itemGrp.Value.ToString() + "$" + itemGrp.VisibilityIdx.ToString());
                            }
                        }
                        else
                        {
                            tempString = itemGrp.TextIdx.ToString();
                            if (itemGrp.VisibilityIdx > 0)
                            {
                                enumACCList.Add(itemGrp.Value.ToString() + "$" + itemGrp.VisibilityIdx.ToString());
                            }
                        }
                        mDALanguageTextCollection.TryGetValue(itemGrp.Text.Trim(), out tempStringdA);
                        if (!string.IsNullOrEmpty(tempStringdA))
                        {
                            if (tempStringdA.Contains(":"))
                            {
                                tempStringdA = tempStringdA.Replace(':', '.');
                            }
                        }
                        else
                        {
                            tempStringdA = string.Empty;
                        }
                        enumListDA.Add(itemGrp.Value.ToString() + ":" + tempStringdA);
                        enumList.Add(itemGrp.Value.ToString() + ":" + tempString);
                    }
                    mAppEnumValues = string.Join(",", enumList.ToArray());
                    len = string.Join(",", enumListDA.ToArray());
                    enumVisibility = string.Join(",", enumACCList.ToArray());
                    objtblParameters.EnumVisibility = enumVisibility;
                    objtblParameters.EnumId = mAppEnumValues;
                    objtblParameters.EnumValue = mAppEnumValues;
                    objtblParameters.EnumDanishValue = len;
                    mApplicationUID = "Id_" + parameterItems.UniqueID.ToString();
                }
                else
                {
                    List<EnumerationValues> enumValues = objCDFFileParser.Enumerations[parameterItems.EnumIdx].Values;
                    List<string> enumList = new List<string>();
                    List<string> enumVisiblelist = new List<string>();

                    foreach (var itemGrp in enumValues)
                    {
                        if (itemGrp.VisibilityIdx > 0)
                        {
                            if (parameterItems.ItemType != "R")
                            {
                                enumVisiblelist.Add(itemGrp.Value.ToString() + "$" + itemGrp.VisibilityIdx.ToString());
                            }
                        }
                        if (itemGrp.TextIdx.ToString().Contains('-'))
                        {
                            enumList.Add(itemGrp.Value.ToString() + ":" + itemGrp.Text.Replace(':', '.'));
                        }
                        else
                        {
                            enumList.Add(itemGrp.Value.ToString() + ":" + itemGrp.TextIdx.ToString());
                        }
                    }
                    enumValuePairs = string.Join(",", enumList.ToArray());
                    enumVisibility = string.Join(",", enumVisiblelist.ToArray());
                    objtblParameters.EnumId = enumValuePairs is null ? "" : enumValuePairs;
                    objtblParameters.EnumVisibility = enumVisibility;
                    objtblParameters.EnumValue = enumValuePairs;
                    objtblParameters.EnumDanishValue = enumValuePairsDa;
                }

                float offset = float.MinValue;
                float factor = float.MinValue;
                int uniqueId = -1;

                if (parameterItems.EngUnitIdx >= 0)
                {
                    objtblParameters.Units = objCDFFileParser.EngUnitTypes[parameterItems.EngUnitIdx].Text;

                    int result = getUnitOffsetAndFactor(parameterItems.EngUnitIdx, out offset, out factor, out uniqueId);
                    if (result == 1)
                    {
                        objtblParameters.Factor = factor;
                        objtblParameters.Offset = offset;
                        objtblParameters.EngUnitUniqueId = uniqueId;
                    }

                }
                else
                {
                    objtblParameters.Units = "";
                }
                objtblParameters.PNU = parameterItems.Vid16 != 0 ? parameterItems.Vid16 : parameterItems.Vid;
            }
        }

        private int writeManualOverrideToXml(List<string> manualOverrideList)
        {
            int result = 0;
            string dashSW = string.Empty;

            dashSW = (mHeaderInfo.SWVersion / 100).ToString();
            if (dashSW.Length == 1)
            {
                dashSW = dashSW + "." + (mHeaderInfo.SWVersion % 100).ToString("00");
            }
            else
            {
                dashSW = dashSW + "." + (mHeaderInfo.SWVersion % 100).ToString();
            }

            string fXmlFileAppData = Constants.CDF_MANUAL_IO_PATH + "_" + mHeaderInfo.AppType + "_" + dashSW + ".xml";

            using (StreamWriter writer = new StreamWriter(fXmlFileAppData))
            {
                string xmlVersion = "<?xml version='1.0' encoding='utf-8' ?>";
                string docType = "<!DOCTYPE CNF>";
                string versionCode = "";
                string firstLine = System.IO.Path.GetFileNameWithoutExtension(fXmlFileAppData);

                writer.WriteLine(xmlVersion);
                writer.WriteLine(docType);
                writer.WriteLine("<CONFIGURATIONS>");

                for (int index = 0; index < manualOverrideList.Count; index++)
                {
                    string xmlNodeTobeAdded = string.Empty;
                    xmlNodeTobeAdded = manualOverrideList[index];
                    string[] nodeList = xmlNodeTobeAdded.Split('#');

                    if (nodeList[0] == "Virtual")
                    {
                        versionCode = "<Virtual ";
                        versionCode = versionCode + " PARAMID=" + "\"" + nodeList[1] + "\"" + " OVERRID=" + "\"" + nodeList[2] + "\"" + ">";
                        versionCode += "</Virtual>";
                        writer.WriteLine(versionCode);
                    }
                    else if (nodeList[0] == "IOConfig")
                    {
                        if (nodeList[1] == "AI")
                        {
                            versionCode = "<AnalogInput ";
                            versionCode = versionCode + " PINNAME=" + "\"" + nodeList[2] + "\"" + " CONFIGID=" + "\"" + nodeList[3] + "\"" + ">";
                            versionCode += "</AnalogInput>";
                            writer.WriteLine(versionCode);
                        }
                        else if (nodeList[1] == "AO")
                        {
                            versionCode = "<AnalogOutput ";
                            versionCode = versionCode + " PINNAME=" + "\"" + nodeList[2] + "\"" + " CONFIGID=" + "\"" + nodeList[3] + "\"" + ">";
                            versionCode += "</AnalogOutput>";
                            writer.WriteLine(versionCode);
                        }
                        else if (nodeList[1] == "DI")
                        {
                            versionCode = "<DigitalInput ";
                            versionCode = versionCode + " PINNAME=" + "\"" + nodeList[2] + "\"" + " CONFIGID=" + "\"" + nodeList[3] + "\"" + ">";
                            versionCode += "</DigitalInput>";
                            writer.WriteLine(versionCode);
                        }
                        else if (nodeList[1] == "DO")
                        {
                            versionCode = "<DigitalOutput ";
                            versionCode = versionCode + " PINNAME=" + "\"" + nodeList[2] + "\"" + " CONFIGID=" + "\"" + nodeList[3] + "\"" + ">";
                            versionCode += "</DigitalOutput>";
                            writer.WriteLine(versionCode);
                        }
                    }
                    else
                    {
                    }
                }
                writer.WriteLine("</CONFIGURATIONS>");
                writer.Close();
                result = 1;
            }
            return result;
        }

        public int ReadHeaderInfo(string cdfFile, out CdfModels.Header headerInfo)
        {
            int result = 0;
            headerInfo = null;

            string fileDeviceJso;
            string fileSearch = cdfFile;
            string AkccDatabasePath = Constants.AppDataPath;
            string fileName = System.IO.Path.GetFileName(fileSearch);

            string pathString = string.Empty;
            string extractPath = string.Empty;

            if (VerifyFile(cdfFile))
            {

                AkccDatabasePath = AkccDatabasePath + "\\cdffile";

                //copyfile - zip comporession.
                DirectoryInfo directory = new DirectoryInfo(AkccDatabasePath);
                if (Directory.Exists(AkccDatabasePath))
                {
                    setAttributesNormal(directory);
                    directory.Delete(true);
                }

                Directory.CreateDirectory(AkccDatabasePath);
                File.Copy(fileSearch, System.IO.Path.Combine(AkccDatabasePath, System.IO.Path.GetFileName(fileSearch)), false);

                pathString = (AkccDatabasePath + "\\" + fileName);

                extractPath = (AkccDatabasePath + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileName));

                FileInfo originalFile = new FileInfo(pathString);

                originalFile.MoveTo(System.IO.Path.ChangeExtension(pathString, ".zip"));
                ZipFile.ExtractToDirectory(originalFile.FullName, extractPath);

                fileDeviceJso = extractPath + "\\device.jso";

                if (!File.Exists(fileDeviceJso)) //sometimes unzipped folder contains one level of folder
                {
                    DirectoryInfo directoryInfo1 = new DirectoryInfo(extractPath);
                    string first = directoryInfo1.GetDirectories().Select(subDirectory => subDirectory.Name).Single();
                    extractPath = extractPath + "\\" + first;
                }
                string deviceJsoPath = extractPath + "\\device.jso";
                if (!string.IsNullOrEmpty(deviceJsoPath))
                {
                    using (StreamReader sr = new StreamReader(deviceJsoPath))
                    {
                        try
                        {
                            string json = sr.ReadToEnd();
                            JObject jo = JObject.Parse(json);
                            objCDFFileParser = JsonConvert.DeserializeObject<CdfModels.CDFFileParser>(jo.ToString());
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            result = -1;
                            return result;
                        }
                        headerInfo = objCDFFileParser.Header;

                        mCodeNumberList = new List<string>(); //freshing the list
                        if (headerInfo.CodeNumbers.Count > 0)
                        {
                            string codeStr = string.Empty;
                            for (int index = 0; index < headerInfo.CodeNumbers.Count; index++)
                            {
                                string itemcode = headerInfo.CodeNumbers[index].CodeNumber;
                                string itemtext = headerInfo.CodeNumbers[index].Text;
                                mCodeNumberList.Add(itemcode);
                            }
                            codeStr = string.Join(" , ", mCodeNumberList.ToArray());
                            headerInfo.Name = codeStr;
                        }
                        else
                        {
                            headerInfo.Name = headerInfo.Name.ToString();
                        }
                        string name1 = getName1FromAppType(headerInfo.AppType);
                        if (string.IsNullOrEmpty(name1)) //checking as per appType - default value CC
                        {
                            result = addVariant(headerInfo.AppType, headerInfo.Description, headerInfo.Name, mApplicationUID);
                            if (result == 1)
                            {
                                name1 = getName1FromAppType(headerInfo.AppType);
                            }
                        }
                        result = 1;
                    }
                }

            }
            return result;
        }

        public int WriteToxml(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            int result = 0;
            string fAppData = Constants.AppDataPath + "\\ProductConfig.xml";
            string versionCode = string.Empty;
            List<string> productConfigCollection = new List<string>();
            productConfigCollection.Add(fAppData);
            mCodeNumberList = new List<string>(); //freshing the list
            List<string> archiveList = new List<string>();
            string status = string.Empty;

            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null && AppEnumValues != null)
            {
                string enumVersion = AppEnumValues.Replace(',', ';');

                if (!string.IsNullOrEmpty(enumVersion))
                {
                    string[] enumArray = enumVersion.Split(';');
                    for (int index = 0; index < enumArray.Length; index++)
                    {
                        if (enumArray.Length > 0)
                        {
                            versionCode = enumArray[index].Split(':')[1];
                            archiveList.Add(versionCode);
                        }
                    }
                    status = string.Join(";", archiveList.ToArray());
                }

                for (int index = 0; index < productConfigCollection.Count; index++)
                {
                    string name0 = getName0FromDescription(mHeaderInfo.Description.ToString());
                    XmlDocument doc = new XmlDocument();
                    doc.Load(productConfigCollection[index]);
                    string xPathString = "//PRODUCT[@NAME0='" + name0 + "']//DATABASES";
                    XmlNode root = doc.DocumentElement.SelectSingleNode(xPathString);
                    XmlNode appNode = doc.SelectSingleNode("//PRODUCT[@NAME0='" + name0 + "']//DATABASES");
                    XmlElement elem = doc.CreateElement("DATABASE");
                    XmlAttribute valueNode = doc.CreateAttribute("VALUE");
                    valueNode.Value = databaseName;
                    XmlAttribute nameNode = doc.CreateAttribute("NAME");
                    nameNode.Value = objHeaderInfo.AppType.ToString();
                    string labelString = string.Empty;
                    if (string.IsNullOrEmpty(labelString))
                    {
                        string labelDescp = string.Empty;
                        List<string> labelList = new List<string>();
                        if (objHeaderInfo.CodeNumbers.Count > 0)
                        {
                            for (int j = 0; j < objHeaderInfo.CodeNumbers.Count; j++)
                            {
                                string itemcode = objHeaderInfo.CodeNumbers[j].CodeNumber;
                                labelList.Add(itemcode);
                            }
                            labelDescp = string.Join(",", labelList.ToArray());
                        }
                        else
                        {
                            labelDescp = objHeaderInfo.Name.ToString();
                        }
                        addVariant(objHeaderInfo.AppType, objHeaderInfo.Description, labelDescp, mApplicationUID);
                        labelString = objHeaderInfo.Description;
                    }
                    XmlAttribute labelNode = doc.CreateAttribute("Label");
                    labelNode.Value = labelString;

                    XmlAttribute name2Node = doc.CreateAttribute("Name2");
                    name2Node.Value = (objHeaderInfo.SWVersion / 100).ToString();
                    if (name2Node.Value.Length == 1)
                    {
                        name2Node.Value = name2Node.Value + "." + (objHeaderInfo.SWVersion % 100).ToString("00");
                    }
                    else
                        name2Node.Value = name2Node.Value + "." + (objHeaderInfo.SWVersion % 100).ToString();

                    XmlAttribute name3Node = doc.CreateAttribute("Name3");
                    if (objHeaderInfo.CodeNumbers.Count > 0)
                    {
                        string mCodeNumber = string.Empty;
                        for (int j = 0; j < objHeaderInfo.CodeNumbers.Count; j++)
                        {
                            string itemcode = objHeaderInfo.CodeNumbers[j].CodeNumber;
                            string itemtext = objHeaderInfo.CodeNumbers[j].Text;
                            mCodeNumberList.Add(itemcode + "-" + itemtext);
                        }
                        mCodeNumber = string.Join(";", mCodeNumberList.ToArray());
                        name3Node.Value = mCodeNumber;
                    }
                    else
                    {
                        name3Node.Value = objHeaderInfo.Name.ToString() + "-" + labelString;
                    }
                    XmlAttribute name4Node = doc.CreateAttribute("Name4");
                    name4Node.Value = status.Trim();
                    XmlAttribute dividendValueNode = doc.CreateAttribute("DividendValue");
                    dividendValueNode.Value = "100";
                    XmlAttribute statusinfoValueNode = doc.CreateAttribute("StatusInfo");
                    statusinfoValueNode.Value = "AKCC_5XX_3.0.xml";
                    if (name0 == "AK-CC25")
                    {
                        statusinfoValueNode = doc.CreateAttribute("StatusInfo");
                        statusinfoValueNode.Value = "AKCC_25XX_3.0.xml";
                    }
                    XmlAttribute defaultNode = doc.CreateAttribute("Default");
                    defaultNode.Value = "Yes";
                    elem.Attributes.Append(valueNode);
                    elem.Attributes.Append(nameNode);
                    elem.Attributes.Append(labelNode);
                    elem.Attributes.Append(name2Node);
                    elem.Attributes.Append(name3Node);
                    elem.Attributes.Append(name4Node);
                    elem.Attributes.Append(dividendValueNode);
                    elem.Attributes.Append(statusinfoValueNode);
                    elem.Attributes.Append(defaultNode);
                    appNode.InsertBefore(elem, appNode.FirstChild);
                    doc.Save(fAppData);
                    result = 1;
                }
            }
            return result;
        }

        #region PARSE ALARMS
        private void parseAlarmItems(Alarms alarmItems, out TblParameters objtblAlarms)
        {
            objtblAlarms = new TblParameters();
            if (alarmItems != null)
            {
                objtblAlarms.Index = alarmItems.Idx.ToString();
                objtblAlarms.UniqueID = alarmItems.UniqueID;
                objtblAlarms.MenuCode = alarmItems.Label;
                objtblAlarms.ParameterName = alarmItems.Text;
                objtblAlarms.Datatype = "BIT";
                objtblAlarms.VisibilityIdx = alarmItems.VisibilityIdx;
                objtblAlarms.PNU = alarmItems.Vid;
                objtblAlarms.GroupCode = "ALA";
                objtblAlarms.GroupName = "Alarms";
                objtblAlarms.BitPosition = alarmItems.Bit;
                objtblAlarms.ReadOnly = "1";
                objtblAlarms.AccLevelR = 0;
                objtblAlarms.AccLevelW = 0;
                objtblAlarms.Min = 0;
                objtblAlarms.Max = 1;
                objtblAlarms.DynMin = "";
                objtblAlarms.DynMax = "";
                objtblAlarms.Default = 0;
                objtblAlarms.Units = "";
                objtblAlarms.Help = "";
                objtblAlarms.ItemType = "R";
                objtblAlarms.CopyType = "N";
                objtblAlarms.HelpIdx = alarmItems.HelpTextIdx;
                objtblAlarms.EnumValue = "0:Off,1:On";
                objtblAlarms.EnumDanishValue = "0:Off,1:On";
                objtblAlarms.EnumVisibility = "";
                objtblAlarms.TextIdx = alarmItems.TextIdx;
            }
        }
        #endregion

        private void FillVirtualIOItems(VirtualIO virtualIOItems, out tblVirtualIO objtblVirtualIO)
        {
            objtblVirtualIO = new tblVirtualIO();

            if (virtualIOItems != null)
            {
                objtblVirtualIO.Index = virtualIOItems.Idx;
                objtblVirtualIO.IOCategory = virtualIOItems.IOCategory;
                objtblVirtualIO.ParamIndex = virtualIOItems.ParamIdx;
                objtblVirtualIO.OverrideVarIdx = virtualIOItems.OverrideVarIdx;
                objtblVirtualIO.PreferredPinIdx = virtualIOItems.PreferredPinIdx;
                objtblVirtualIO.FunctionID = virtualIOItems.FunctionID;
            }
        }
        private void FillIOConfigItems(IOConfig IOConfigItems, out tblIOConfig objtblIOConfig)
        {
            objtblIOConfig = new tblIOConfig();

            if (IOConfigItems != null)
            {
                objtblIOConfig.Idx = IOConfigItems.Idx;

                objtblIOConfig.IOCategory = IOConfigItems.IOCategory;

                objtblIOConfig.IOFunctionVarIdx = IOConfigItems.IOFunctionVarIdx;

                objtblIOConfig.PinName = IOConfigItems.PinName;

                objtblIOConfig.StatusVarIdx = IOConfigItems.StatusVarIdx;
            }
        }


        public int parseHeaderInfo(string FilePath, out CdfModels.Header objHeaderInfo)
        {
            int result = 0;
            objHeaderInfo = null;
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
            {
                using (StreamReader sr = new StreamReader(FilePath))
                {
                    try
                    {
                        string json = sr.ReadToEnd();
                        JObject jo = JObject.Parse(json);
                        objCDFFileParser = JsonConvert.DeserializeObject<CdfModels.CDFFileParser>(jo.ToString());
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        result = -1;
                        return result;
                    }

                    objHeaderInfo = objCDFFileParser.Header;

                    result = 1;
                }
            }


            return result;
        }

        #endregion
    }
}
