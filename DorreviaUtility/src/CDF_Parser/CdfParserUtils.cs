using Dorrevia.Utility.cdf_models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Dorrevia.Framework;
using Constants = Dorrevia.Framework.Constants;

namespace Dorrevia.Utility.CDF_Parser
{
    [ExcludeFromCodeCoverage]
    public class CdfParserUtils : CdfModels
    {
        #region Global Variables

        private Header mHeaderInfo = new Header();
        private readonly CdfHeaderParserUtils mCdfHeaderParse = new CdfHeaderParserUtils();
        private Dictionary<int, TblParameters> mparameterCollection;
        private Dictionary<string, TblParameters> mgroupParameterCollection;
        private Dictionary<string, string> mHelpTextCollection;
        private Dictionary<string, string> mDAHelpTextCollection;
        private Dictionary<string, string> mDEHelpTextCollection;
        private Dictionary<string, string> mFRHelpTextCollection;
        private Dictionary<string, string> mPTHelpTextCollection;
        private Dictionary<string, string> mENGBHelpTextCollection;
        private Dictionary<string, string> mCHHelpTextCollection;
        private Dictionary<string, string> mRUHelpTextCollection;
        private Dictionary<string, string> mESHelpTextCollection;
        private Dictionary<string, string> mITHelpTextCollection;
        private Dictionary<string, string> mDALanguageTextCollection;
        private Dictionary<string, string> mDELanguageTextCollection;
        private Dictionary<string, string> mFRLanguageTextCollection;
        private Dictionary<string, string> mPTLanguageTextCollection;
        private Dictionary<string, string> mENLanguageTextCollection;
        private Dictionary<string, string> mENGBLanguageTextCollection;
        private Dictionary<string, string> mENUSLanguageTextCollection;
        private Dictionary<string, string> mCHLanguageTextCollection;
        private Dictionary<string, string> mRULanguageTextCollection;
        private Dictionary<string, string> mESLanguageTextCollection;
        private Dictionary<string, string> mITLanguageTextCollection;
        private string mPTLanguageText = string.Empty;
        private readonly string mAppEnumValues = string.Empty;
        private List<string> mQuickSetupParameterList;
        private Dictionary<string, int> GroupVisibilityIDwitName;
        private Dictionary<int, string> mUniqueIDCollection;
        private Dictionary<int, TblIOConfig> mIOConfigCollection;
        private Dictionary<string, TblParameters> mAlarmCollection;
        private CDFFileParser mObjCDFFileParser { get; set; }
        private string mCdfTempPath = string.Empty;
        private string mName0 = string.Empty;
        private readonly ProductEntry mProductEntry = new ProductEntry();
        private IDictionary<string, string> quickParameterDictionary;
        private readonly ILogFile mLogFile = new LogFile();
        private List<string> mManualIOOverrideList;
        private List<string> indexWithGroupName;
        private List<string> indexWithHashGroupName;
        private string mENGBLanguageText;
        private string mDALanguageText;
        private string mCHLanguageText;
        private string mESLanguageText;
        private string mRULanguageText;
        private string mITLanguageText;
        private string mDELanguageText;
        private string mFRLanguageText;
        private string mVisib;
        private string mQuickWizard;
        private string mENLanguageText;
        private string mHelpText;
        private string mENGBHelpText;
        private string mDAHelpText;
        private string mDEHelpText;
        private string mFRHelpText;
        private string mPTHelpText;
        private string mCHHelpText;
        private string mRUHelpText;
        private string mITHelpText;
        private string mESHelpText;
        #endregion Global Variables

        #region ParseCdfFile

        /// <summary>
        /// ParseCdfFile
        /// </summary>
        /// <param name="IsDbCreated"></param>
        /// <param name="FilePath"></param>
        /// <param name="Name0"></param>
        /// <returns></returns>
        public int ParseCdfFile(bool IsDbCreated, string FilePath, string Name0)
        {
            // -806 is returned when the file is missing or cannot be unpacked. On success the
            // value from the manual IO step is overwritten with 1, and any exception gives -806.
            int retValue = -806;
            mName0 = Name0;
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
            {
                mCdfTempPath = Constants.AppDataPath + "\\cdffile";
                string cdfPath = mCdfHeaderParse.CreatePathAndUnzipCdf(mCdfTempPath, FilePath);
                if (cdfPath == "") return retValue;
                CDFFileParser objCDFFileParser;
                mCdfHeaderParse.GetHeaderInfo(FilePath, out mHeaderInfo, out objCDFFileParser);
                intializeCollections();
                intializeFilesPath(cdfPath);
                try
                {
                    // A new database gets the full build. An existing one only has its help and
                    // language columns refreshed.
                    if (!IsDbCreated)
                    {
                        readHelpTextFiles();
                        parseMultiLanguageText();
                        // Parsing stops here without writing anything when the header parser
                        // yields no file object, and -806 is returned.
                        if (objCDFFileParser != null)
                        {
                            mObjCDFFileParser = objCDFFileParser;
                            // Alarms are collected first but inserted after parameters. Parameters
                            // must be in mparameterCollection before groups and IO are resolved.
                            addAlarmCollection();
                            addParameterCollection();
                            addGroupParameters();
                            addIOParameters();
                            retValue = addManualIoCollection();
                            string databaseName = getDBName();
                            // The database must exist before the language, help and wizard
                            // updates, which all open it by name.
                            saveToDatabase(databaseName);
                            WriteToxml(mHeaderInfo, databaseName, mAppEnumValues);
                            saveQuickSettingParameterFile(mQuickWizard);
                            updateLanguageToDatabase(databaseName);
                            addAndUpdateWizardColumnToDatabase(databaseName);
                            retValue = 1;
                        }
                    }
                    else
                    {
                        string databaseName = getDBName();
                        readHelpTextFiles();
                        parseMultiLanguageText();
                        updateHelpTextToDatabase(databaseName);
                        updateLanguageToDatabase(databaseName);
                        retValue = 1;
                    }
                }
                catch (Exception exception)
                {
                    retValue = -806;
                    Console.WriteLine(exception.Message.ToString());
                }
                finally
                {
                    // The unpacked folder is always removed, even after a failure. Attributes are
                    // reset first so read-only files do not block Delete.
                    DirectoryInfo dirInfo = new DirectoryInfo(mCdfTempPath);
                    if (Directory.Exists(mCdfTempPath))
                    {
                        mCdfHeaderParse.setAttributesNormal(dirInfo);
                        dirInfo.Delete(true);
                    }
                }
            }
            return retValue;
        }

        #endregion ParseCdfFile

        #region IntializeFilesPath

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
            mENLanguageText = cdfPath + "\\lang-en-US.jso";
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

        #endregion IntializeFilesPath

        #region IntializeCollections

        private void intializeCollections()
        {
            mparameterCollection = new Dictionary<int, TblParameters>();
            mgroupParameterCollection = new Dictionary<string, TblParameters>();
            mAlarmCollection = new Dictionary<string, TblParameters>();
            mIOConfigCollection = new Dictionary<int, TblIOConfig>();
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
            mENLanguageTextCollection = new Dictionary<string, string>();
            mENGBLanguageTextCollection = new Dictionary<string, string>();
            mCHLanguageTextCollection = new Dictionary<string, string>();
            mRULanguageTextCollection = new Dictionary<string, string>();
            mESLanguageTextCollection = new Dictionary<string, string>();
            mITLanguageTextCollection = new Dictionary<string, string>();
            mUniqueIDCollection = new Dictionary<int, string>();
            GroupVisibilityIDwitName = new Dictionary<string, int>();
            mManualIOOverrideList = new List<string>();
            indexWithGroupName = new List<string>();
            indexWithHashGroupName = new List<string>();
            mQuickSetupParameterList = new List<string>();
        }

        #endregion IntializeCollections

        #region ReadHelpTextFiles

        private void readHelpTextFiles()
        {
            // Same en-US first, en-GB second rule as for the language files. mHelpTextCollection
            // is the base that decides whether any help is written.
            var helpFiles = File.Exists(mHelpText) ? mHelpText : mENGBHelpText;
            if (File.Exists(helpFiles))
            {
                mHelpTextCollection = parseHelpText(helpFiles);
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

        #endregion ReadHelpTextFiles

        #region addParameterCollection

        /// <summary>
        /// addParameterCollection
        /// </summary>
        private void addParameterCollection()
        {
            foreach (Parameters parameterItems in mObjCDFFileParser.Parameters)
            {
                TblParameters objtblParameters = null;
                parseParameterItems(parameterItems, out objtblParameters);
                // Both -1 means the parameter has fixed limits only. A parameter Idx that appears
                // twice throws on Add and ends the parse through the outer catch.
                if (parameterItems.DynMinIdx == -1 && parameterItems.DynMaxIdx == -1)
                {
                    objtblParameters.DynMin = "";
                    objtblParameters.DynMax = "";
                    mparameterCollection.Add(parameterItems.Idx, objtblParameters);
                    mUniqueIDCollection.Add(parameterItems.Idx, parameterItems.Name.ToString());
                }
                else
                {
                    if (parameterItems.DynMinIdx != -1)
                    {
                        // DynMinIdx and DynMaxIdx are positions in the Parameters list. The
                        // dynamic limit is stored as that parameter's Name, not its value.
                        int idx = parameterItems.DynMinIdx;
                        string dynMinText = mObjCDFFileParser.Parameters[idx].Name;
                        objtblParameters.DynMin = dynMinText;
                    }
                    if (parameterItems.DynMaxIdx != -1)
                    {
                        int idx = parameterItems.DynMaxIdx;
                        string dynMaxText = mObjCDFFileParser.Parameters[idx].Name;
                        objtblParameters.DynMax = dynMaxText;
                    }
                    mparameterCollection.Add(parameterItems.Idx, objtblParameters);
                    mUniqueIDCollection.Add(parameterItems.Idx, parameterItems.Name.ToString());
                }
            }
        }

        #endregion addParameterCollection

        #region Get Unit, offset and factor

        /// <summary>
        /// This function return offsetn and factor value.
        /// </summary>
        /// <param name="engUnitId"></param>
        /// <param name="offset"></param>
        /// <param name="factor"></param>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private int getUnitOffsetAndFactor(int engUnitId, out float offset, out float factor, out int uniqueId)
        {
            int retValue = 0;
            offset = -1;
            factor = -1;
            uniqueId = -1;
            // Every entry is scanned and the last match wins. On no match, offset, factor and id
            // stay -1 and 0 is returned.
            foreach (EngUnitTypes EngUnitTypesTable in mObjCDFFileParser.EngUnitTypes)
            {
                if (EngUnitTypesTable.Idx == engUnitId)
                {
                    offset = EngUnitTypesTable.Offset;
                    factor = EngUnitTypesTable.Factor;
                    uniqueId = EngUnitTypesTable.UniqueID;
                    retValue = 1;
                }
            }
            return retValue;
        }

        #endregion Get Unit, offset and factor

        #region addAlarmCollection

        /// <summary>
        /// addAlarmCollection
        /// </summary>
        private void addAlarmCollection()
        {
            foreach (Alarms alarmItems in mObjCDFFileParser.Alarms)
            {
                parseAlarmItems(alarmItems, out TblParameters objtblAlarms);
                // Alarm names must be unique; a repeat throws on Add.
                mAlarmCollection.Add(alarmItems.Name, objtblAlarms);
            }
        }

        #endregion addAlarmCollection

        #region getDBName

        private string getDBName()
        {
            string dbName = string.Empty;
            // SWVersion holds major*100+minor. A one-digit major gets a zero-padded minor, e.g.
            // 105 gives "1.05". A longer major does not, e.g. 1234 gives "12.34" and 1205 gives
            // "12.5". getVersionSW and setSwVersion use the same rule, so database, quick-setup
            // and manual IO file names agree.
            string swversion = (mHeaderInfo.SWVersion / 100).ToString();
            if (swversion.Length == 1)
            {
                swversion = swversion + "." + (mHeaderInfo.SWVersion % 100).ToString("00");
            }
            else
            {
                swversion = swversion + "." + (mHeaderInfo.SWVersion % 100).ToString();
            }
            string appType = mHeaderInfo.Name.ToString();
            if (mName0 == "EKF")
            {
                dbName = "Dorrevia.EKF_" + appType + "_" + swversion + ".db3";
            }
            else if (mName0 == "EIM")
            {
                dbName = "Dorrevia.EIM_" + appType + "_" + swversion + ".db3";
            }
            else if (mName0 == "EKE-100")
            {
                dbName = "Dorrevia.EKE100_" + appType + "_" + swversion + ".db3";
            }
            else if (mName0 == "EKE-110")
            {
                dbName = "Dorrevia.EKE110_" + appType + "_" + swversion + ".db3";
            }
            else if (mName0 == "EKC22x")
            {
                dbName = "Dorrevia.EKC_" + appType + "_" + swversion + ".db3";
            }
            else if (Constants.CROControllerFamilies.Contains(mName0))
            {
                dbName = "CDF_" + mHeaderInfo.Name + ".db3";
            }
            return (dbName + ";Version=3; PRAGMA encoding = UTF-8").Split(';')[0];
        }

        #endregion getDBName

        #region Get Group Parameters

        private void addGroupParameters()
        {
            Dictionary<int, string> GroupList = new Dictionary<int, string>();
            List<string> indexList = new List<string>();
            foreach (Groups objGroups in mObjCDFFileParser.Groups)
            {
                foreach (Items objGroupItems in objGroups.Items)
                {
                    if (objGroupItems.ItemType == "G")
                    {
                        if (objGroups.Idx != 0)
                        {
                            string groupName = string.Empty;
                            GroupList.TryGetValue(objGroups.Idx, out groupName);
                            // Builds the full path "Parent|Child" from the parent's stored path.
                            // This requires a parent group to be visited before the groups it
                            // contains. Otherwise TryGetValue yields null and the path starts with
                            // "|". A group listed twice as a child throws on Add.
                            GroupList.Add(objGroupItems.Index, groupName + "|" + mObjCDFFileParser.Groups[objGroupItems.Index].Text);
                        }
                        else
                        {
                            // Group 0 is the root, so its own Text becomes the first path segment,
                            // e.g. "Main Menu|Setup".
                            GroupList.Add(objGroupItems.Index, objGroups.Text + "|" + mObjCDFFileParser.Groups[objGroupItems.Index].Text);
                        }
                    }
                    else
                    {
                        // Any item type other than "G" is treated as a parameter reference. Its
                        // Index must be a key of mparameterCollection, or the item is silently
                        // ignored.
                        addGroupParameterList(objGroupItems, GroupList, objGroups, indexList);
                    }
                }
            }
        }

        #endregion Get Group Parameters

        #region addGroupParameterList

        private void addGroupParameterList(Items objGroupItems, Dictionary<int, string> GroupList, Groups objGroups, List<string> indexList)
        {
            TblParameters parameters = null;
            // addParameterCollection must run first. Items whose index is not a known parameter
            // are dropped here and never reach the database.
            mparameterCollection.TryGetValue(objGroupItems.Index, out parameters);
            if (parameters != null)
            {
                string id = string.Empty;
                string TestGroupName = string.Empty;
                GroupList.TryGetValue(objGroups.Idx, out TestGroupName);
                parameters.GroupName = TestGroupName;
                parameters.GroupCode = !string.IsNullOrEmpty(objGroups.Label) ? objGroups.Label : objGroups.Text;
                parameters.GroupVisibilityIdx = objGroups.VisibilityIdx;
                if (!string.IsNullOrEmpty(TestGroupName))
                {
                    // The latest group seen for a given path name decides that path's visibility
                    // index. saveToDatabase later reads it back by path.
                    GroupVisibilityIDwitName[TestGroupName] = objGroups.VisibilityIdx;
                    if (TestGroupName.Contains("ACC_Param"))
                    {
                        // Groups whose path contains "ACC_Param" always get group visibility 0,
                        // whatever the file says.
                        GroupVisibilityIDwitName[TestGroupName] = 0;
                    }
                }
                id = parameters.Name.ToString();
                if (objGroups.Text == "Quick Settings")
                {
                    mQuickSetupParameterList.Add(id);
                }
                // A parameter that appears in several groups gets a key suffix "#n" for each
                // repeat, e.g. "P1", then "P1#1", "P1#2". Without the suffix the dictionary Add
                // would throw on the repeat.
                var FindDupicate = indexList.FindIndex(x => x == id);
                // The count includes every earlier id that starts with this id. It is not limited
                // to exact matches.
                var count = indexList.Count(x => x.StartsWith(id));
                if (FindDupicate != -1 && count > 0)
                {
                    string idnew = id + "#" + count.ToString();
                    mgroupParameterCollection.Add(idnew, parameters);
                    // Suffixed keys are kept in their own list, so saveToDatabase can look up
                    // their group with the same suffixed key.
                    indexWithHashGroupName.Add(idnew + "," + TestGroupName);
                }
                else
                {
                    mgroupParameterCollection.Add(id, parameters);
                    indexWithGroupName.Add(id + "," + TestGroupName);
                }
                indexList.Add(id);
            }
        }

        #endregion addGroupParameterList

        #region Parse Help Text

        /// <summary>
        /// Parse the help textes file from integriti
        /// </summary>
        /// <param name="fHelpText">help text file path</param>
        private Dictionary<string, string> parseHelpText(string fHelpText)
        {
            Helps jsonHelp = new Helps();
            Dictionary<string, string> textCollection = new Dictionary<string, string>();
            using (StreamReader sr = new StreamReader(fHelpText))

            {
                string json = sr.ReadToEnd();
                try
                {
                    Helps jsonHelpText = JsonConvert.DeserializeObject<Helps>(JObject.Parse(json).ToString());
                    int count = 0;
                    // Empty phrases get no entry but still use up their key, so each phrase is
                    // keyed by its position in the file ("0","1",...).
                    foreach (string item in jsonHelpText.Phrases)
                    {
                        if (item.ToString() != "")
                        {
                            textCollection.Add(count.ToString(), item.ToString());
                        }
                        count++;
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message.ToString());
                }
            }
            return textCollection;
        }

        #endregion Parse Help Text

        #region Parse Language Text

        /// <summary>
        /// Parse the language textes file from integriti
        /// </summary>
        /// <param name="fLanguageText">language text file path</param>
        private Dictionary<string, string> parseLanguageText(string fLanguageText)
        {
            Helps jsonHelp = new Helps();
            Dictionary<string, string> textCollection = new Dictionary<string, string>();
            using (StreamReader sr = new StreamReader(fLanguageText))
            {
                string json = sr.ReadToEnd();
                try
                {
                    Helps jsonHelpText = JsonConvert.DeserializeObject<Helps>(JObject.Parse(json).ToString());
                    int count = 0;
                    // Blank phrases take no key. English and translated files only line up when
                    // their blanks fall at the same positions.
                    foreach (string item in jsonHelpText.Phrases)
                    {
                        if (item.ToString() != "")
                        {
                            textCollection.Add(count.ToString(), item.ToString());
                            count++;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message.ToString());
                }
            }
            return textCollection;
        }

        #endregion Parse Language Text

        #region ParseMultiLanguage Text

        /// <summary>
        /// Parses multi language text.
        /// </summary>
        private void parseMultiLanguageText()
        {
            Dictionary<string, string> ENGBLanguageCollection = null;
            Dictionary<string, string> danish = null;
            Dictionary<string, string> germanLanguageItems = null;
            Dictionary<string, string> frenchLanguageItems = null;
            Dictionary<string, string> brzLanguageItems = null;
            Dictionary<string, string> brzChinaLanguageItems = null;
            Dictionary<string, string> italianLanguageItems = null;
            Dictionary<string, string> spanishLanguageItems = null;
            Dictionary<string, string> russianLanguageItems = null;
            // en-US is preferred and en-GB is used as the English base only when en-US is absent.
            // In that case en-GB is also read again below as its own language.
            var languageText = File.Exists(mENLanguageText) ? mENLanguageText : mENGBLanguageText;
            if (File.Exists(languageText))
            {
                mENLanguageTextCollection = parseLanguageText(languageText);
            }
            if (File.Exists(mDALanguageText))
            {
                danish = parseLanguageText(mDALanguageText);
            }
            if (File.Exists(mDELanguageText))
            {
                germanLanguageItems = parseLanguageText(mDELanguageText);
            }
            if (File.Exists(mFRLanguageText))
            {
                frenchLanguageItems = parseLanguageText(mFRLanguageText);
            }
            if (File.Exists(mPTLanguageText))
            {
                brzLanguageItems = parseLanguageText(mPTLanguageText);
            }
            if (File.Exists(mENGBLanguageText))
            {
                ENGBLanguageCollection = parseLanguageText(mENGBLanguageText);
            }
            if (File.Exists(mCHLanguageText))
            {
                brzChinaLanguageItems = parseLanguageText(mCHLanguageText);
            }
            if (File.Exists(mESLanguageText))
            {
                spanishLanguageItems = parseLanguageText(mESLanguageText);
            }
            if (File.Exists(mRULanguageText))
            {
                russianLanguageItems = parseLanguageText(mRULanguageText);
            }
            if (File.Exists(mITLanguageText))
            {
                italianLanguageItems = parseLanguageText(mITLanguageText);
            }
            // Every translated map is keyed by English text, so nothing is built without an
            // English table. All language maps then stay as the empty dictionaries made in
            // intializeCollections.
            if (mENLanguageTextCollection.Count > 0)
            {
                mDALanguageTextCollection = addLanguageTextToCollection(danish);
                mDELanguageTextCollection = addLanguageTextToCollection(germanLanguageItems);
                mFRLanguageTextCollection = addLanguageTextToCollection(frenchLanguageItems);
                mPTLanguageTextCollection = addLanguageTextToCollection(brzLanguageItems);
                mENGBLanguageTextCollection = addLanguageTextToCollection(ENGBLanguageCollection);
                mCHLanguageTextCollection = addLanguageTextToCollection(brzChinaLanguageItems);
                mESLanguageTextCollection = addLanguageTextToCollection(spanishLanguageItems);
                mRULanguageTextCollection = addLanguageTextToCollection(russianLanguageItems);
                mITLanguageTextCollection = addLanguageTextToCollection(italianLanguageItems);
            }
        }

        #endregion ParseMultiLanguage Text

        #region addLanguageTextToCollection

        /// <summary>
        /// Adds the language text to collection.
        /// </summary>
        /// <param name="textCollection">The text collection.</param>
        /// <returns>language collections</returns>
        private Dictionary<string, string> addLanguageTextToCollection(Dictionary<string, string> textCollection)
        {
            Dictionary<string, string> languageTextCollection = new Dictionary<string, string>();
            // Translations are paired by position, so a language is used only when its phrase
            // count equals the English one. Otherwise the result is empty and every later lookup
            // falls back to the English text.
            if (textCollection != null && textCollection.Count > 0 && mENLanguageTextCollection.Count == textCollection.Count)
            {
                for (int i = 0; i < mENLanguageTextCollection.Count; i++)
                {
                    string engText = string.Empty;
                    string languageText = string.Empty;
                    mENLanguageTextCollection.TryGetValue(i.ToString(), out engText);
                    textCollection.TryGetValue(i.ToString(), out languageText);
                    // The resulting map is keyed by the English text itself, not by index. If two
                    // English phrases are identical, the later translation overwrites the earlier
                    // one.
                    languageTextCollection[engText] = languageText;
                }
            }
            return languageTextCollection;
        }

        #endregion addLanguageTextToCollection

        #region Add IO Parameters

        private void addIOParameters()
        {
            try
            {
                foreach (IOConfig IOConfigItems in mObjCDFFileParser.IOConfig)
                {
                    TblIOConfig objtblIOConfig = null;
                    FillIOConfigItems(IOConfigItems, out objtblIOConfig);
                    mIOConfigCollection.Add(IOConfigItems.Idx, objtblIOConfig);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message.ToString());
            }
        }

        #endregion Add IO Parameters

        #region Get Manual IO Collection

        private int addManualIoCollection()
        {
            int retValue = 0;
            try
            {
                // This relies on IO entries having Idx keys 0 to Count-1. The indexer throws
                // otherwise, and the catch then leaves the rest of the list unbuilt.
                for (int i = 0; i < mIOConfigCollection.Count; i++) // / Total IO Count
                {
                    string vid = string.Empty;
                    string PinName = string.Empty;
                    string type = "IOConfig";
                    IOCategory pinType;
                    TblIOConfig objtblIOConfig = null;
                    TblParameters objtblParameters = null;
                    mIOConfigCollection.TryGetValue(mIOConfigCollection[i].Idx, out objtblIOConfig);
                    // Only pins bound to a function variable are listed. The variable index must
                    // be a known parameter, or objtblParameters is null and the catch ends the
                    // loop.
                    if (objtblIOConfig.Idx > -1 && objtblIOConfig.IOFunctionVarIdx > -1)
                    {
                        mparameterCollection.TryGetValue(mIOConfigCollection[i].IOFunctionVarIdx, out objtblParameters);
                        vid = objtblParameters.UniqueID.ToString();
                        PinName = objtblIOConfig.PinName.ToString();
                        pinType = (IOCategory)objtblIOConfig.IOCategory;
                        // Entry format "IOConfig#<category>#<pin>#<unique id>", e.g.
                        // "IOConfig#AI#S1#123". It is split again on '#' in
                        // writeManualOverrideToXml, so pin names must not contain '#'.
                        string dataWithCategory = type + "#" + pinType + "#" + PinName + "#" + vid;
                        mManualIOOverrideList.Add(dataWithCategory);
                    }
                }
                // The XML file is written only when at least one pin qualifies. Otherwise 0 is
                // returned.
                if (mManualIOOverrideList.Count > 0)
                {
                    retValue = writeManualOverrideToXml(mManualIOOverrideList);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message.ToString());
            }
            return retValue;
        }

        #endregion Get Manual IO Collection

        #region updateHelpTextToDatabase

        private void updateHelpTextToDatabase(string databaseName)
        {
            // Help is refreshed only when an en-US help file exists; en-GB alone does not trigger
            // it. Every language column receives the English help text.
            if (!File.Exists(mHelpText)) return;
            SQLiteConnection Conn = new SQLiteConnection("Data Source=" + Constants.AppDataPath + '\\' + databaseName);
            Conn.Open();
            SQLiteCommand cmd;
            cmd = Conn.CreateCommand();
            if (Conn.State == System.Data.ConnectionState.Open)
            {
                for (int i = 0; i < mHelpTextCollection.Count; i++)
                {
                    string helpText = mHelpTextCollection.ElementAt(i).Value;
                    string danish = helpText;
                    string german = helpText;
                    string french = helpText;
                    string brz = helpText;
                    string engGB = helpText;
                    string brzChina = helpText;
                    string spanish = helpText;
                    string russian = helpText;
                    string italian = helpText;
                    try
                    {
                        string helpId = mHelpTextCollection.ElementAt(i).Key;
                        // Rows are matched by HelpId, which holds the 0-based key stored by
                        // saveToDatabase.
                        cmd.CommandText = "UPDATE tblParameters set Help =@help, Help_da =@danishHelp, Help_de =@germanHelp, Help_fr =@frenchHelp, Help_pt =@brazilHelp, Help_en =@help, Help_zh =@chineseHelp, Help_es =@spanishHelp, Help_ru =@russianHelp, Help_it =@italianHelp WHERE HelpId =@helpId";
                        cmd.Parameters.AddWithValue("@helpId", helpId);
                        cmd.Parameters.AddWithValue("@help", helpText);
                        cmd.Parameters.AddWithValue("@italianHelp", italian);
                        cmd.Parameters.AddWithValue("@danishHelp", danish);
                        cmd.Parameters.AddWithValue("@germanHelp", german);
                        cmd.Parameters.AddWithValue("@frenchHelp", french);
                        cmd.Parameters.AddWithValue("@brazilHelp", brz);
                        cmd.Parameters.AddWithValue("@chineseHelp", brzChina);
                        cmd.Parameters.AddWithValue("@spanishHelp", spanish);
                        cmd.Parameters.AddWithValue("@russianHelp", russian);
                        cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            }
        }

        #endregion updateHelpTextToDatabase

        #region Update Language Text to Database

        /// <summary>
        /// update Language Text to Database
        /// </summary>
        /// <returns></returns>
        private void updateLanguageToDatabase(string databaseName)
        {
            string strCon = "Data Source=" + Constants.AppDataPath + '\\' + databaseName;
            string strSQL = "Select * from tblParameters";
            SQLiteConnection cn = new SQLiteConnection(strCon);
            SQLiteCommand cmd = new SQLiteCommand(strSQL, cn);
            cn.Open();
            SQLiteCommand sqliteCmd = cn.CreateCommand();
            try
            {
                SQLiteDataReader objParameters = cmd.ExecuteReader();
                List<string> englishGBGroupNames = new List<string>();
                string danishParamText = string.Empty;
                string frenchParamText = string.Empty;
                string germanParamText = string.Empty;
                string brazilParamText = string.Empty;
                string englishGBParamText = string.Empty;
                string chineseParamText = string.Empty;
                string spanishParamText = string.Empty;
                string russianParamText = string.Empty;
                string italianParamText = string.Empty;
                while (objParameters.Read())
                {
                    string englishGName = objParameters.GetString(objParameters.GetOrdinal("GroupName"));
                    string englishParamText = objParameters.GetString(objParameters.GetOrdinal("Name"));
                    string englishEnumValue = objParameters.GetString(objParameters.GetOrdinal("Enum"));
                    // Each distinct group path is translated once. Later rows with the same path
                    // are skipped because one UPDATE covers them all.
                    if (englishGBGroupNames.FindIndex(x => x == englishGName) == -1)
                    {
                        englishGBGroupNames.Add(englishGName);
                        List<string> danishGroupList = new List<string>();
                        List<string> germanGroupList = new List<string>();
                        List<string> brzGroupList = new List<string>();
                        List<string> frenchGroupList = new List<string>();
                        List<string> engGBGroupList = new List<string>();
                        List<string> enUSGroupList = new List<string>();
                        List<string> brzChinaGroupList = new List<string>();
                        List<string> spanishGroupList = new List<string>();
                        List<string> russianGroupList = new List<string>();
                        List<string> italianGroupList = new List<string>();
                        if (englishGName.Contains('|'))
                        {
                            string[] textSplit = englishGName.Split('|');
                            if (textSplit.Length > 1)
                            {
                                for (int s = 0; s < textSplit.Length; s++)
                                {
                                    string textvalue = textSplit[s];
                                    int number = 0;
                                    try
                                    {
                                        // Numeric segments are taken as 1-based phrase numbers and
                                        // shifted to 0-based keys, e.g. "5" becomes "4". Other
                                        // segments are used as the lookup key unchanged.
                                        number = int.Parse(textvalue);
                                        number -= 1;
                                        textvalue = number.ToString();
                                    }
                                    catch
                                    {
                                        textvalue = textSplit[s];
                                    }
                                    string languageItemsValue = string.Empty;
                                    if (mDELanguageTextCollection != null && mDELanguageTextCollection.Count > 0)
                                    {
                                        mDELanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        // An untranslated segment keeps its source text, so the
                                        // joined path always has the same number of segments as
                                        // the English one.
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        germanGroupList.Add(languageItemsValue);
                                    }
                                    if (mFRLanguageTextCollection != null && mFRLanguageTextCollection.Count > 0)
                                    {
                                        mFRLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        frenchGroupList.Add(languageItemsValue);
                                    }
                                    if (mENGBLanguageTextCollection != null && mENGBLanguageTextCollection.Count > 0)
                                    {
                                        mENGBLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        engGBGroupList.Add(languageItemsValue);
                                    }
                                    if (mENUSLanguageTextCollection != null && mENUSLanguageTextCollection.Count > 0)
                                    {
                                        mENUSLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        enUSGroupList.Add(languageItemsValue);
                                    }
                                    if (mCHLanguageTextCollection != null && mCHLanguageTextCollection.Count > 0)
                                    {
                                        mCHLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        brzChinaGroupList.Add(languageItemsValue);
                                    }
                                    if (mESLanguageTextCollection != null && mESLanguageTextCollection.Count > 0)
                                    {
                                        mESLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        spanishGroupList.Add(languageItemsValue);
                                    }
                                    if (mITLanguageTextCollection != null && mITLanguageTextCollection.Count > 0)
                                    {
                                        mITLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        italianGroupList.Add(languageItemsValue);
                                    }
                                    if (mDALanguageTextCollection != null && mDALanguageTextCollection.Count > 0)
                                    {
                                        mDALanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        danishGroupList.Add(languageItemsValue);
                                    }
                                    if (mPTLanguageTextCollection != null && mPTLanguageTextCollection.Count > 0)
                                    {
                                        mPTLanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        brzGroupList.Add(languageItemsValue);
                                    }
                                    if (mRULanguageTextCollection != null && mRULanguageTextCollection.Count > 0)
                                    {
                                        mRULanguageTextCollection.TryGetValue(textvalue, out languageItemsValue);
                                        if (string.IsNullOrEmpty(languageItemsValue))
                                        {
                                            languageItemsValue = textvalue;
                                        }
                                        russianGroupList.Add(languageItemsValue);
                                    }
                                }
                                var danishGName = getAppendedGroupName(danishGroupList, englishGName);
                                var germanGName = getAppendedGroupName(germanGroupList, englishGName);
                                var brazilGName = getAppendedGroupName(brzGroupList, englishGName);
                                var frenchGName = getAppendedGroupName(frenchGroupList, englishGName);
                                var englishGBGName = getAppendedGroupName(engGBGroupList, englishGName);
                                var chineseGName = getAppendedGroupName(brzChinaGroupList, englishGName);
                                var spanishGName = getAppendedGroupName(spanishGroupList, englishGName);
                                var russianGName = getAppendedGroupName(russianGroupList, englishGName);
                                var italianGName = getAppendedGroupName(italianGroupList, englishGName);
                                // Rows are matched on the English GroupName, so every parameter in
                                // that group gets the translated paths.
                                sqliteCmd.CommandText = "UPDATE tblParameters set GroupName_en = @englishGBGroupName, GroupName_da = @danishGroupName, GroupName_de = @germanGroupName, GroupName_fr = @frenchGroupName, GroupName_pt = @brazilGroupName, GroupName_zh = @chineseGroupName, GroupName_es = @spanishGroupName, GroupName_ru =@russianGroupName, GroupName_it =@italianGroupName WHERE GroupName = @englishGName";
                                sqliteCmd.Parameters.AddWithValue("@danishGroupName", danishGName);
                                sqliteCmd.Parameters.AddWithValue("@germanGroupName", germanGName);
                                sqliteCmd.Parameters.AddWithValue("@brazilGroupName", brazilGName);
                                sqliteCmd.Parameters.AddWithValue("@frenchGroupName", frenchGName);
                                sqliteCmd.Parameters.AddWithValue("@englishGBGroupName", englishGBGName);
                                sqliteCmd.Parameters.AddWithValue("@chineseGroupName", chineseGName);
                                sqliteCmd.Parameters.AddWithValue("@spanishGroupName", spanishGName);
                                sqliteCmd.Parameters.AddWithValue("@russianGroupName", russianGName);
                                sqliteCmd.Parameters.AddWithValue("@italianGroupName", italianGName);
                                sqliteCmd.Parameters.AddWithValue("@englishGName", englishGName);
                                sqliteCmd.ExecuteNonQuery();
                            }
                        }
                    }
                    mDALanguageTextCollection.TryGetValue(englishParamText, out danishParamText);
                    mDELanguageTextCollection.TryGetValue(englishParamText, out germanParamText);
                    mFRLanguageTextCollection.TryGetValue(englishParamText, out frenchParamText);
                    mPTLanguageTextCollection.TryGetValue(englishParamText, out brazilParamText);
                    mENGBLanguageTextCollection.TryGetValue(englishParamText, out englishGBParamText);
                    mCHLanguageTextCollection.TryGetValue(englishParamText, out chineseParamText);
                    mESLanguageTextCollection.TryGetValue(englishParamText, out spanishParamText);
                    mRULanguageTextCollection.TryGetValue(englishParamText, out russianParamText);
                    mITLanguageTextCollection.TryGetValue(englishParamText, out italianParamText);
                    // Missing translations fall back to the English name. English-GB is not passed
                    // through this fallback and may be null.
                    danishParamText = setLanguageText(danishParamText, englishParamText);
                    germanParamText = setLanguageText(germanParamText, englishParamText);
                    frenchParamText = setLanguageText(frenchParamText, englishParamText);
                    brazilParamText = setLanguageText(brazilParamText, englishParamText);
                    chineseParamText = setLanguageText(chineseParamText, englishParamText);
                    spanishParamText = setLanguageText(spanishParamText, englishParamText);
                    russianParamText = setLanguageText(russianParamText, englishParamText);
                    italianParamText = setLanguageText(italianParamText, englishParamText);
                    // Name_en is set to the English name itself and matched on Name, so duplicate
                    // rows of one parameter are updated together.
                    sqliteCmd.CommandText = "UPDATE tblParameters set Name_en = @englishName, Name_da = @danishParamText, Name_de = @germanParamText, Name_fr = @frenchParamText, Name_pt =@brazilParamText, Name_zh = @chineseParamText, Name_es = @spanishParamText, Name_ru = @russianParamText, Name_it = @italianParamText WHERE Name = @englishName";
                    sqliteCmd.Parameters.AddWithValue("@englishName", englishParamText);
                    sqliteCmd.Parameters.AddWithValue("@danishParamText", danishParamText);
                    sqliteCmd.Parameters.AddWithValue("@germanParamText", germanParamText);
                    sqliteCmd.Parameters.AddWithValue("@frenchParamText", frenchParamText);
                    sqliteCmd.Parameters.AddWithValue("@brazilParamText", brazilParamText);
                    sqliteCmd.Parameters.AddWithValue("@chineseParamText", chineseParamText);
                    sqliteCmd.Parameters.AddWithValue("@spanishParamText", spanishParamText);
                    sqliteCmd.Parameters.AddWithValue("@russianParamText", russianParamText);
                    sqliteCmd.Parameters.AddWithValue("@italianParamText", italianParamText);
                    sqliteCmd.ExecuteNonQuery();

                    List<string> danishGroup = new List<string>();
                    List<string> germanGroup = new List<string>();
                    List<string> frenchGroup = new List<string>();
                    List<string> brzGroup = new List<string>();
                    List<string> engGBGroup = new List<string>();
                    List<string> brzChinaGroup = new List<string>();
                    List<string> spanishGroup = new List<string>();
                    List<string> russianGroup = new List<string>();
                    List<string> italianGroup = new List<string>();
                    if (!string.IsNullOrEmpty(englishEnumValue))
                    {
                        // Enum text is "value:text,value:text". Each text is translated and its
                        // value kept, e.g. "0:Off,1:On" becomes "0:<Off translated>,1:<On
                        // translated>". Entries without ':' throw on index 1.
                        string[] groupedItems = englishEnumValue.Split(',');
                        for (int i = 0; i < groupedItems.Length; i++)
                        {
                            string danishConcatenatedText = string.Empty;
                            string keyValue = groupedItems[i].Split(':')[0];
                            string textValue = groupedItems[i].Split(':')[1];
                            mDALanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            danishGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mDELanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            germanGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mFRLanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            frenchGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mPTLanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            brzGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mENGBLanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            engGBGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mCHLanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            brzChinaGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mESLanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            spanishGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mITLanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            italianGroup.Add(keyValue + ":" + danishConcatenatedText);
                            mRULanguageTextCollection.TryGetValue(textValue, out danishConcatenatedText);
                            if (string.IsNullOrEmpty(danishConcatenatedText))
                            {
                                danishConcatenatedText = textValue;
                            }
                            russianGroup.Add(keyValue + ":" + danishConcatenatedText);
                        }
                        string danishText = string.Join(",", danishGroup.ToArray());
                        string germanText = string.Join(",", germanGroup.ToArray());
                        string frenchText = string.Join(",", frenchGroup.ToArray());
                        string brazilText = string.Join(",", brzGroup.ToArray());
                        string engGBText = string.Join(",", engGBGroup.ToArray());
                        string chinaText = string.Join(",", brzChinaGroup.ToArray());
                        string spanishText = string.Join(",", spanishGroup.ToArray());
                        string russianText = string.Join(",", russianGroup.ToArray());
                        string italianText = string.Join(",", italianGroup.ToArray());
                        danishText = setLanguageText(danishText, englishEnumValue);
                        germanText = setLanguageText(germanText, englishEnumValue);
                        frenchText = setLanguageText(frenchText, englishEnumValue);
                        brazilText = setLanguageText(brazilText, englishEnumValue);
                        engGBText = setLanguageText(engGBText, englishEnumValue);
                        chinaText = setLanguageText(chinaText, englishEnumValue);
                        spanishText = setLanguageText(spanishText, englishEnumValue);
                        russianText = setLanguageText(russianText, englishEnumValue);
                        italianText = setLanguageText(italianText, englishEnumValue);
                        // Matched on the English enum string, so all parameters sharing the same
                        // enum list are updated together.
                        sqliteCmd.CommandText = "UPDATE tblParameters set Enum_en = @englishGBEnumValue, Enum_da = @danishEnumValue, Enum_de = @germanEnumValue, Enum_fr = @frenchEnumValue, Enum_pt = @brazilEnumValue, Enum_zh = @chineseEnumValue, Enum_es = @spanishEnumValue, Enum_ru = @russianEnumValue, Enum_it = @italianEnumValue WHERE Enum = @englishEnum";
                        sqliteCmd.Parameters.AddWithValue("@englishGBEnumValue", engGBText);
                        sqliteCmd.Parameters.AddWithValue("@danishEnumValue", danishText);
                        sqliteCmd.Parameters.AddWithValue("@germanEnumValue", germanText);
                        sqliteCmd.Parameters.AddWithValue("@frenchEnumValue", frenchText);
                        sqliteCmd.Parameters.AddWithValue("@brazilEnumValue", brazilText);
                        sqliteCmd.Parameters.AddWithValue("@chineseEnumValue", chinaText);
                        sqliteCmd.Parameters.AddWithValue("@spanishEnumValue", spanishText);
                        sqliteCmd.Parameters.AddWithValue("@russianEnumValue", russianText);
                        sqliteCmd.Parameters.AddWithValue("@italianEnumValue", italianText);
                        sqliteCmd.Parameters.AddWithValue("@englishEnum", englishEnumValue);
                        sqliteCmd.ExecuteNonQuery();
                    }
                }
                objParameters.Close();
            }
            finally
            {
                cn.Close();
            }
        }

        #region getAppendedGroupName

        /// <summary>
        /// Gets the appended group name.
        /// </summary>
        private string getAppendedGroupName(List<string> groupConcateList, string englishGBGName)
        {
            string Text = string.Empty;
            if (groupConcateList.Count > 0)
            {
                Text = string.Join("|", groupConcateList);
            }
            else
            {
                Text = englishGBGName;
            }
            // A joined path that comes out empty falls back to the English path.
            return setLanguageText(Text, englishGBGName);
        }

        #endregion getAppendedGroupName

        #endregion Update Language Text to Database

        #region Check if Columns Exists

        /// <summary>
        /// Check is DynVis Contains DynMin
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="databaseName">DatabaseName</param>
        /// <returns></returns>
        public bool CheckIfColumnExists(string tableName, string columnName, string databaseName)
        {
            string connection = "Data Source=" + Constants.AppDataPath + '\\' + databaseName;
            // Only the DynMin column of tblParameters is checked. Any other request returns false.
            if (tableName == "tblParameters" && columnName == "DynMin")
            {
                using (SQLiteConnection sqlcon = new SQLiteConnection(connection))
                {
                    sqlcon.Open();

                    DataTable dt = sqlcon.GetSchema("Columns");
                    var columnExists = dt.Select("COLUMN_NAME='DynMin' AND TABLE_NAME='tblParameters'");
                    if (columnExists.Length > 0)
                    {
                        sqlcon.Close();
                        return true;
                    }
                    sqlcon.Close();
                }
            }
            return false;
        }

        #endregion Check if Columns Exists

        #region Visibility functions

        /// <summary>
        /// Gets the software version text
        /// </summary>
        /// <param name="VersionSW"></param>
        private void getVersionSW(out string VersionSW)
        {
            VersionSW = string.Empty;
            VersionSW = (mHeaderInfo.SWVersion / 100).ToString();
            if (VersionSW.Length == 1)
            {
                VersionSW = VersionSW + "." + (mHeaderInfo.SWVersion % 100).ToString("00");
            }
            else
            {
                VersionSW = VersionSW + "." + (mHeaderInfo.SWVersion % 100).ToString();
            }
        }

        #endregion Visibility functions

        #region getQuick Setting parameter list

        /// <summary>
        /// saveQuickSetting ParameterFile for using in initial screen
        /// </summary>
        private void saveQuickSettingParameterFile(string fQuickWizard)
        {
            // With no quicksettings.js neither quick-setup file is written or overwritten.
            if (File.Exists(fQuickWizard))
            {
                string VersionSW;
                getVersionSW(out VersionSW);
                string quickWizarFilePath = Constants.CDF_QUICK_WIZARD_PATH + mHeaderInfo.AppType + "_" + VersionSW + ".txt";
                string quickWizarParamFilePath = Constants.CDF_QUICK_WIZARD_PARAM_PATH + mHeaderInfo.AppType + "_" + VersionSW + ".txt";
                List<string> quickWizardList = new List<string>();
                using (StreamReader sr = new StreamReader(fQuickWizard))
                {
                    while (sr.Peek() >= 0)
                    {
                        string Line = sr.ReadLine();
                        // Top-level case lines (fewer than three tabs) have their number replaced
                        // by the parameter Name. For example "\t\tcase 12:" becomes "\t\tcase
                        // <name>:". Deeper case lines are copied as they are.
                        if (Line.IndexOf("\t\tcase") > -1)
                        {
                            if (Line.Count(x => x == '\t') < 3)
                            {
                                // All digits in the line are concatenated into one number, so the
                                // line must contain only the one index. An unknown index maps to
                                // an empty string, and the digits are simply removed.
                                char[] numbers = Line.Where(t => Char.IsDigit(t)).ToArray();
                                string startChar = string.Join("", numbers.ToArray());
                                string sRetValue = string.Empty;
                                string newValue = string.Empty;
                                mUniqueIDCollection.TryGetValue(Convert.ToInt32(startChar), out sRetValue);
                                newValue += sRetValue;
                                // Replace changes every occurrence of that digit string in the
                                // line, not just the first.
                                string result = Line.Replace(startChar, newValue);
                                quickWizardList.Add(result);
                            }
                            else
                            {
                                quickWizardList.Add(Line);
                            }
                        }
                        else if (Line.IndexOf("GetVar") > -1)
                        {
                            char[] numbers = Line.Where(t => Char.IsDigit(t)).ToArray();
                            string startChar = string.Join("", numbers.ToArray());
                            string sRetValue = string.Empty;
                            string newValue = string.Empty;
                            mUniqueIDCollection.TryGetValue(Convert.ToInt32(startChar), out sRetValue);
                            newValue += sRetValue;
                            string result = Line.Replace(startChar, newValue);
                            quickWizardList.Add(result);
                        }
                        else if (Line.IndexOf("SetVar") > -1)
                        {
                            // For SetVar only the part before the first comma holds the index to
                            // rewrite. The text after the next comma is not carried over.
                            string[] textSplit = Line.Split(',');
                            char[] numbers = textSplit[0].Where(t => Char.IsDigit(t)).ToArray();
                            string startChar = string.Join("", numbers.ToArray());
                            string sRetValue = string.Empty;
                            string newValue = string.Empty;
                            mUniqueIDCollection.TryGetValue(Convert.ToInt32(startChar), out sRetValue);
                            newValue += sRetValue;
                            string result = textSplit[0].Replace(startChar, newValue) + "," + textSplit[1];
                            quickWizardList.Add(result);
                        }
                        else
                        {
                            quickWizardList.Add(Line);
                        }
                    }
                }
                addQuickSetupFile(quickWizarFilePath, quickWizardList);
                // The parameter list file holds the Names of parameters found in groups titled
                // "Quick Settings", in group order.
                addQuickSetupFile(quickWizarParamFilePath, mQuickSetupParameterList);
            }
        }

        /// <summary>
        /// addQuickSetup File to text file
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="quickWizardList"></param>
        private void addQuickSetupFile(string filePath, List<string> quickWizardList)
        {
            // The file is overwritten, not appended.
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                foreach (string item in quickWizardList)
                {
                    writer.WriteLine(item);
                }
            }
        }

        #endregion getQuick Setting parameter list

        #region saveToDatabase

        /// <summary>
        /// Converted controller into Database with based on tblParameters
        /// </summary>
        private void saveToDatabase(string databaseName)
        {
            SQLiteConnection sqlite_conn;
            sqlite_conn = new SQLiteConnection("Data Source=" + Constants.AppDataPath + '\\' + databaseName);
            sqlite_conn.Open();
            SQLiteCommand sqlite_cmd;
            sqlite_cmd = sqlite_conn.CreateCommand();
            SQLiteCommand cmd = new SQLiteCommand(@"Create Table if not exists  tblParameters(GrpCode varchar(50),
                                       MenuCode varchar(50),GroupName varchar(50), GroupName_en varchar(50), GroupName_zh varchar(50),GroupName_da varchar(50), GroupName_fr varchar(50), GroupName_es varchar(50), GroupName_de varchar(50), GroupName_pt varchar(50), GroupName_ru varchar(50), GroupName_it varchar(50),
                                       Name varchar(50),Name_en varchar(50),Name_zh NVarChar(50),Name_da NVarchar(50), Name_fr NVarchar(50), Name_es NVarchar(50), Name_de NVarchar(50), Name_pt NVarchar(50), Name_ru NVarchar(50) , Name_it NVarchar(50),PNU int,
                                       DefaultValue double,Min double,Max float,DynMin varchar(10),DynMax varchar(10), ItemType varchar(10),CopyType varchar(10),
                                       Unit varchar(50),Scale float,Datatype varchar(50),Enum varchar(50),EnumVisibility varchar(50), Enum_en varchar(50), Enum_zh varchar(50),Enum_da varchar(50), Enum_fr varchar(50), Enum_es varchar(50), Enum_de varchar(50), Enum_pt varchar(50), Enum_ru varchar(50), Enum_it varchar(50),
                                       ModelCodeValue int,ReadOnly char,AccLevelR char,AccLevelW char,HelpId char,Help Text, Help_en Text,Help_zh Text,Help_da Text, Help_fr Text, Help_es Text, Help_de Text, Help_pt Text, Help_ru Text, Help_it Text, LicenseKey varchar(50),                                       
                                       User DEFAULT '1,2,3,4',BitPosition int, ExpScale Float,Decimal float, 
                                      Visibility varchar(50), GroupVisibility varchar(50),VariableName varchar(50),UniqueID varchar(50),StorageType int , Factor float, Offset float , UnitUniqueId int) ", sqlite_conn);
            cmd.ExecuteNonQuery();
            int count = 0;
            // The key list and the value enumeration of the same unchanged Dictionary come out in
            // the same order. That lets index[count] name the key of the current value.
            List<string> index = mgroupParameterCollection.Keys.ToList();
            int HelpID = 0;
            string germanText = string.Empty;
            string frenchText = string.Empty;
            string brazilText = string.Empty;
            string engGBText = string.Empty;
            string GName = string.Empty;
            string helpText = string.Empty;
            string danishHelp = string.Empty;
            string frenchHelp = string.Empty;
            string brzHelp = string.Empty;
            string engGBHelp = string.Empty;
            string brzChina = string.Empty;
            string germanHelp = string.Empty;
            string spanishHelp = string.Empty;
            string russianHelp = string.Empty;
            string italianHelp = string.Empty;
            string Visible = "0";
            string AccLevel = "1";
            string vLicenseKey = "LIC001";
            foreach (var item in mgroupParameterCollection.Values)
            {
                helpText = string.Empty;
                danishHelp = string.Empty;
                frenchHelp = string.Empty;
                brzHelp = string.Empty;
                engGBHelp = string.Empty;
                brzChina = string.Empty;
                germanHelp = string.Empty;
                spanishHelp = string.Empty;
                russianHelp = string.Empty;
                italianHelp = string.Empty;
                string VariableID = index[count];
                string parameterID = string.Empty;
                if (item.HelpIdx > 0)
                {
                    if (mHelpTextCollection.Count > 0)
                    {
                        // HelpIdx is 1-based with 0 meaning no help. The help dictionaries use
                        // 0-based string keys, so HelpIdx 7 reads key "6".
                        HelpID = item.HelpIdx - 1;
                        mHelpTextCollection.TryGetValue(HelpID.ToString(), out helpText);
                        item.Help = helpText;
                        mDAHelpTextCollection.TryGetValue(HelpID.ToString(), out danishHelp);
                        mDEHelpTextCollection.TryGetValue(HelpID.ToString(), out germanHelp);
                        mFRHelpTextCollection.TryGetValue(HelpID.ToString(), out frenchHelp);
                        mPTHelpTextCollection.TryGetValue(HelpID.ToString(), out brzHelp);
                        mENGBHelpTextCollection.TryGetValue(HelpID.ToString(), out engGBHelp);
                        mCHHelpTextCollection.TryGetValue(HelpID.ToString(), out brzChina);
                        mESHelpTextCollection.TryGetValue(HelpID.ToString(), out spanishHelp);
                        mRUHelpTextCollection.TryGetValue(HelpID.ToString(), out russianHelp);
                        mITHelpTextCollection.TryGetValue(HelpID.ToString(), out italianHelp);
                        danishHelp = setLanguageText(danishHelp, item.Help);
                        frenchHelp = setLanguageText(frenchHelp, item.Help);
                        germanHelp = setLanguageText(germanHelp, item.Help);
                        brzHelp = setLanguageText(brzHelp, item.Help);
                        engGBHelp = setLanguageText(engGBHelp, item.Help);
                        brzChina = setLanguageText(brzChina, item.Help);
                        spanishHelp = setLanguageText(spanishHelp, item.Help);
                        russianHelp = setLanguageText(russianHelp, item.Help);
                        italianHelp = setLanguageText(italianHelp, item.Help);
                    }
                    else
                    {
                        item.Help = "";
                        HelpID = item.HelpIdx - 1;
                    }
                }
                else
                {
                    item.Help = "";
                    HelpID = -1;
                }

                try
                {
                    if (item.TextIdx > 0)
                    {
                        string danishName = string.Empty;
                        mDALanguageTextCollection.TryGetValue(item.ParameterName, out danishName);
                        item.DanishName = danishName;
                        mDELanguageTextCollection.TryGetValue(item.ParameterName, out germanText);
                        mFRLanguageTextCollection.TryGetValue(item.ParameterName, out frenchText);
                        mPTLanguageTextCollection.TryGetValue(item.ParameterName, out brazilText);
                        mENGBLanguageTextCollection.TryGetValue(item.ParameterName, out engGBText);
                        frenchText = setLanguageText(frenchText, item.ParameterName);
                        germanText = setLanguageText(germanText, item.ParameterName);
                        brazilText = setLanguageText(brazilText, item.ParameterName);
                        engGBText = setLanguageText(engGBText, item.ParameterName);
                    }
                    else
                    {
                        item.DanishName = "";
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                }
                //Check the same index id from the all Dictionary
                if (!VariableID.Contains("#"))
                {
                    foreach (var itemlist in indexWithGroupName)
                    {
                        var splitText = itemlist.Split(',');
                        if (VariableID == splitText[0])
                        {
                            GName = splitText[1];
                            // Every non-empty path was stored by addGroupParameterList, so the
                            // lookup is skipped only when the name is empty.
                            if (!string.IsNullOrEmpty(GName))
                            {
                                item.GroupVisibilityIdx = GroupVisibilityIDwitName[GName];
                            }
                            parameterID = VariableID;
                            break;
                        }
                    }
                }
                //Check the same index id from the all Dictionary if string contains #
                if (VariableID.Contains("#"))
                {
                    foreach (var itemlist in indexWithHashGroupName)
                    {
                        var splitText = itemlist.Split(',');
                        if (VariableID == splitText[0])
                        {
                            GName = splitText[1];
                            // Suffixed entries may carry an empty group path. In that case the
                            // lookup is skipped instead of throwing.
                            if (!string.IsNullOrEmpty(GName))
                            {
                                item.GroupVisibilityIdx = GroupVisibilityIDwitName[GName];
                            }
                            parameterID = VariableID;
                            break;
                        }
                    }
                }

                if (string.IsNullOrEmpty(item.DanishName))
                {
                    item.DanishName = item.ParameterName;
                    item.EnumDanishValue = item.EnumValue;
                }
                // Only parameters that belong to a named group are inserted. Ungrouped parameters
                // are counted but not stored. GName is carried over from the previous iteration
                // when no match is found.
                if (!string.IsNullOrEmpty(GName))
                {
                    // Most language columns receive the English name or enum. Only en, da, fr, de
                    // and pt names are translated at this stage. Full translations are written
                    // later by updateLanguageToDatabase.
                    cmd.CommandText = "INSERT INTO tblParameters (GrpCode, MenuCode,GroupName,GroupName_en,GroupName_zh,GroupName_da,GroupName_fr, GroupName_es,GroupName_de, GroupName_pt,GroupName_ru,GroupName_it, Name, Name_en, Name_zh,Name_da,Name_fr,Name_es,Name_de,Name_pt,Name_ru,Name_it,PNU, DefaultValue,Min,Max,DynMin,DynMax,ItemType,CopyType, Unit,Scale,Datatype,Enum ,EnumVisibility,Enum_en,Enum_zh,Enum_da,Enum_fr,Enum_es,Enum_de,Enum_pt,Enum_ru,Enum_it,ModelCodeValue,ReadOnly,AccLevelR,AccLevelW,HelpId,Help,Help_en, Help_zh,Help_da,Help_fr,Help_es,Help_de,Help_pt,Help_ru,Help_it,LicenseKey,BitPosition, ExpScale,Decimal,Visibility,GroupVisibility,VariableName,UniqueID,StorageType,Factor,Offset , UnitUniqueId) VALUES ( @GroupCode ,@MenuCode ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@GroupName ,@ParameterName ,@enEBText ,@ParameterName ,@DanishName ,@frText ,@ParameterName ,@deText ,@ptText ,@ParameterName ,@ParameterName,@PNU ,@Default ,@Min ,@Max ,@DynMin ,@DynMax ,@ItemType ,@CopyType ,@Units ,@Scale ,@Datatype ,@EnumValue ,@EnumVisibility ,@EnumValue ,@EnumValue ,@EnumDanishValue ,@EnumValue ,@EnumValue ,@EnumValue ,@EnumValue ,@EnumValue ,@EnumValue ,@ModelCodeValue ,@ReadOnly ,@AccLevelR ,@AccLevelW ,@helpID ,@Help ,@enGBHelp ,@chHelp ,@daHelp ,@frHelp ,@esHelp ,@deHelp ,@ptHelp ,@ruHelp ,@itHelp ,@LicenseKey ,@ModelCodeValue ,@ExpScale ,@Decimals ,@VisibilityIdx ,@GroupVisibilityIdx ,@id ,@id ,@StorageType ,@Factor ,@Offset ,@EngUnitUniqueId )";
                    cmd.Parameters.AddWithValue("@GroupCode", item.GroupCode.ToString());
                    cmd.Parameters.AddWithValue("@MenuCode", item.MenuCode.ToString());
                    cmd.Parameters.AddWithValue("@GroupName", GName);
                    cmd.Parameters.AddWithValue("@ParameterName", item.ParameterName.ToString());
                    cmd.Parameters.AddWithValue("@enEBText", engGBText);
                    cmd.Parameters.AddWithValue("@DanishName", item.DanishName.ToString());
                    cmd.Parameters.AddWithValue("@frText", frenchText);
                    cmd.Parameters.AddWithValue("@deText", germanText);
                    cmd.Parameters.AddWithValue("@ptText", brazilText);
                    cmd.Parameters.AddWithValue("@PNU", item.PNU.ToString());
                    cmd.Parameters.AddWithValue("@Default", item.Default.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    cmd.Parameters.AddWithValue("@Min", item.Min.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    cmd.Parameters.AddWithValue("@Max", item.Max.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    cmd.Parameters.AddWithValue("@DynMin", item.DynMin.ToString());
                    cmd.Parameters.AddWithValue("@DynMax", item.DynMax.ToString());
                    cmd.Parameters.AddWithValue("@ItemType", item.ItemType.ToString());
                    cmd.Parameters.AddWithValue("@CopyType", item.CopyType.ToString());
                    cmd.Parameters.AddWithValue("@Units", item.Units.ToString());
                    cmd.Parameters.AddWithValue("@Scale", item.Scale.ToString());
                    cmd.Parameters.AddWithValue("@Datatype", item.Datatype.ToString());
                    cmd.Parameters.AddWithValue("@EnumValue", item.EnumValue.ToString());
                    cmd.Parameters.AddWithValue("@EnumVisibility", item.EnumVisibility.ToString());
                    cmd.Parameters.AddWithValue("@EnumDanishValue", item.EnumDanishValue.ToString());
                    // The ModelCodeValue and BitPosition columns both receive the constant "0" for
                    // parameter rows. BitPosition is only meaningful for alarm rows.
                    cmd.Parameters.AddWithValue("@ModelCodeValue", Visible);
                    cmd.Parameters.AddWithValue("@ReadOnly", item.ReadOnly.ToString());
                    cmd.Parameters.AddWithValue("@AccLevelR", item.AccLevelR.ToString());
                    cmd.Parameters.AddWithValue("@AccLevelW", item.AccLevelW.ToString());
                    cmd.Parameters.AddWithValue("@helpID", HelpID);
                    cmd.Parameters.AddWithValue("@Help", item.Help.ToString());
                    cmd.Parameters.AddWithValue("@enGBHelp", engGBHelp);
                    cmd.Parameters.AddWithValue("@chHelp", brzChina);
                    cmd.Parameters.AddWithValue("@daHelp", danishHelp.ToString());
                    cmd.Parameters.AddWithValue("@frHelp", frenchHelp);
                    cmd.Parameters.AddWithValue("@esHelp", spanishHelp);
                    cmd.Parameters.AddWithValue("@deHelp", germanHelp.ToString());
                    cmd.Parameters.AddWithValue("@ptHelp", brzHelp.ToString());
                    cmd.Parameters.AddWithValue("@ruHelp", russianHelp);
                    cmd.Parameters.AddWithValue("@itHelp", italianHelp);
                    cmd.Parameters.AddWithValue("@LicenseKey", vLicenseKey);
                    cmd.Parameters.AddWithValue("@ExpScale", item.ExpScale.ToString());
                    cmd.Parameters.AddWithValue("@Decimals", item.Decimals.ToString());
                    cmd.Parameters.AddWithValue("@VisibilityIdx", item.VisibilityIdx.ToString());
                    cmd.Parameters.AddWithValue("@GroupVisibilityIdx", item.GroupVisibilityIdx.ToString());
                    cmd.Parameters.AddWithValue("@id", parameterID);
                    cmd.Parameters.AddWithValue("@StorageType", item.StorageType.ToString());
                    // Factor and offset are bound as Decimal. When no engineering unit matched,
                    // they keep their default values.
                    cmd.Parameters.Add("@Factor", System.Data.DbType.Decimal).Value = item.Factor;
                    cmd.Parameters.Add("@Offset", System.Data.DbType.Decimal).Value = item.Offset;
                    cmd.Parameters.AddWithValue("@EngUnitUniqueId", item.EngUnitUniqueId);
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        mLogFile.LogData(Constants.LOGFILE_PATH, "Error in Insert Data in Database" + exception);
                    }
                }
                count++;
            }
            List<string> tbVisibility = new List<string>();
            Dictionary<int, string> strDependedtionVarList = new Dictionary<int, string>();
            using (SQLiteCommand objSqlCmd = sqlite_conn.CreateCommand())
            {
                // Reads back the VariableName of every inserted duplicate row, i.e. those carrying
                // a "#n" suffix.
                objSqlCmd.CommandText = "SELECT VariableName from tblParameters where VariableName like '%#%'";
                objSqlCmd.CommandType = CommandType.Text;
                SQLiteDataReader objSqlReader = objSqlCmd.ExecuteReader();
                while (objSqlReader.Read())
                {
                    tbVisibility.Add(Convert.ToString(objSqlReader["VariableName"]));
                }
            }
            using (StreamReader sr = new StreamReader(mVisib))
            {
                while (sr.Peek() >= 0)
                {
                    string Line = sr.ReadLine();
                    // Expected rule lines look like "if (RuleId == 12) return <expr>;". The text
                    // before "return" yields the rule number, and the text after it is the
                    // visibility expression.
                    if (Line.IndexOf("if (RuleId ==") > -1)
                    {
                        string[] numberVal;
                        numberVal = Line.Split(new string[] { "return" }, StringSplitOptions.None);
                        string key = string.Empty;
                        string s = numberVal[0].Trim();
                        // Strips everything except digits, spaces and '-'. For example "if (RuleId
                        // == 12)" becomes "12" after Trim. The 200 ms timeout bounds the regex on
                        // odd input.
                        var regex = new System.Text.RegularExpressions.Regex(@"[^0-9 -]",
                              System.Text.RegularExpressions.RegexOptions.None, TimeSpan.FromMilliseconds(200));
                        // Rule numbers must fit in Int16, and a line without digits throws here. A
                        // rule number repeated in the file throws on the Add below.
                        int newKey = Convert.ToInt16(regex.Replace(s, "").Trim());
                        string data = numberVal[1].Trim();
                        string[] splitNumber = data.Split(' ');
                        for (int i = 0; i < splitNumber.Length; i++)
                        {
                            // Each GetVar(n) token is replaced by the Name of parameter n. For
                            // example "GetVar(4)==1" becomes "<name of 4>==1". An unknown index is
                            // replaced by an empty string.
                            if (splitNumber[i].Contains("GetVar"))
                            {
                                string vID = string.Empty;
                                // Only the digits inside the parentheses after GetVar form the
                                // index.
                                foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(splitNumber[i], @"GetVar\((\d+)\)",
                                      System.Text.RegularExpressions.RegexOptions.None, TimeSpan.FromMilliseconds(200)))
                                {
                                    string numberCheck = match.Groups[1].Value;
                                    mUniqueIDCollection.TryGetValue(Convert.ToInt32(numberCheck), out vID);
                                    data = data.Replace("GetVar(" + numberCheck + ")", vID);
                                }
                            }
                        }
                        string value = data.Trim().TrimEnd(';');
                        strDependedtionVarList.Add(newKey, value);
                        Console.WriteLine(newKey + "-" + value);
                    }
                }
                foreach (var variableid in strDependedtionVarList.Keys)
                {
                    string variablevalue = string.Empty;
                    strDependedtionVarList.TryGetValue(variableid, out variablevalue);
                    // A rule that is just "1" means always visible and is stored as an empty
                    // expression.
                    if (variablevalue == "1")
                    {
                        variablevalue = "";
                    }
                    if (sqlite_conn.State == System.Data.ConnectionState.Open)
                    {
                        sqlite_cmd = sqlite_conn.CreateCommand();
                        // Visibility and GroupVisibility still hold the numeric rule index from
                        // the insert. Each one is replaced by the expression text of its rule.
                        // Indexes with no rule keep their number.
                        sqlite_cmd.CommandText = "UPDATE tblParameters set Visibility = @value WHERE Visibility = @key";
                        sqlite_cmd.Parameters.AddWithValue("@value", variablevalue);
                        sqlite_cmd.Parameters.AddWithValue("@key", variableid);
                        sqlite_cmd.ExecuteNonQuery();
                        // The command keeps the @value and @key bound above, so the same mapping
                        // is applied to GroupVisibility.
                        sqlite_cmd.CommandText = "UPDATE tblParameters set GroupVisibility = @value WHERE GroupVisibility = @key";
                        sqlite_cmd.ExecuteNonQuery();
                    }
                }
            }
            foreach (var item in mgroupParameterCollection.Values)
            {
                // Read-only enums never got visibility entries in parseParameterItems, so they are
                // skipped.
                if (item.Datatype == "Enum" && item.ItemType!="R")
                {
                    string updateText = string.Empty;
                    // EnumVisibility has the form "value$ruleIdx,..." (built in
                    // parseParameterItems). Each rule index is swapped for its expression, e.g.
                    // "2$5" becomes "2$<rule 5 text>".
                    string[] splitText = item.EnumVisibility.Split(',');
                    List<string> duplicateText = new List<string>();
                    foreach (var text in splitText)
                    {
                        if (!string.IsNullOrEmpty(text))
                        {
                            string[] getKVpair = text.Split('$');
                            string valueText = getKVpair[1].ToString();
                            string getID = string.Empty;
                            int number = 0;
                            try
                            {
                                // A non-numeric rule index leaves number at 0. A missing rule
                                // gives an empty expression after the '$'.
                                int.TryParse(valueText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
                            }
                            catch
                            {
                                number = 0;
                            }
                            strDependedtionVarList.TryGetValue(number, out getID);
                            duplicateText.Add(getKVpair[0].ToString() + "$" + getID);
                        }
                    }
                    updateText = string.Join(",", duplicateText.ToArray());

                    if (sqlite_conn.State == System.Data.ConnectionState.Open)
                    {
                        sqlite_cmd = sqlite_conn.CreateCommand();
                        // Rows are matched by PNU. Every row sharing that PNU, including group
                        // duplicates, receives the same text.
                        sqlite_cmd.CommandText = "UPDATE tblParameters set EnumVisibility = @UpdateJoin WHERE PNU = @param";
                        sqlite_cmd.Parameters.AddWithValue("@UpdateJoin", updateText);
                        sqlite_cmd.Parameters.AddWithValue("@param", item.PNU);
                        sqlite_cmd.ExecuteNonQuery();
                    }
                }
            }
            // Alarms are inserted after the visibility rewrite. Their Visibility and
            // GroupVisibility columns therefore keep the raw index numbers.
            foreach (var item in mAlarmCollection.Values)
            {
                helpText = string.Empty;
                danishHelp = string.Empty;
                frenchHelp = string.Empty;
                brzHelp = string.Empty;
                engGBHelp = string.Empty;
                brzChina = string.Empty;
                germanHelp = string.Empty;
                spanishHelp = string.Empty;
                russianHelp = string.Empty;
                italianHelp = string.Empty;
                if (item.HelpIdx > 0)
                {
                    if (mHelpTextCollection.Count > 0)
                    {
                        // Same 1-based to 0-based shift as for parameters, e.g. HelpIdx 1 reads
                        // key "0".
                        HelpID = item.HelpIdx - 1;
                        mHelpTextCollection.TryGetValue(HelpID.ToString(), out helpText);
                        item.Help = helpText;
                        mDAHelpTextCollection.TryGetValue(HelpID.ToString(), out danishHelp);
                        mDEHelpTextCollection.TryGetValue(HelpID.ToString(), out germanHelp);
                        mFRHelpTextCollection.TryGetValue(HelpID.ToString(), out frenchHelp);
                        mPTHelpTextCollection.TryGetValue(HelpID.ToString(), out brzHelp);
                        mENGBHelpTextCollection.TryGetValue(HelpID.ToString(), out engGBHelp);
                        mCHHelpTextCollection.TryGetValue(HelpID.ToString(), out brzChina);
                        mESHelpTextCollection.TryGetValue(HelpID.ToString(), out spanishHelp);
                        mRUHelpTextCollection.TryGetValue(HelpID.ToString(), out russianHelp);
                        mITHelpTextCollection.TryGetValue(HelpID.ToString(), out italianHelp);
                        danishHelp = setLanguageText(danishHelp, item.Help);
                        frenchHelp = setLanguageText(frenchHelp, item.Help);
                        germanHelp = setLanguageText(germanHelp, item.Help);
                        brzHelp = setLanguageText(brzHelp, item.Help);
                        engGBHelp = setLanguageText(engGBHelp, item.Help);
                        brzChina = setLanguageText(brzChina, item.Help);
                        spanishHelp = setLanguageText(spanishHelp, item.Help);
                        russianHelp = setLanguageText(russianHelp, item.Help);
                        italianHelp = setLanguageText(italianHelp, item.Help);
                    }
                    else
                    {
                        item.Help = "";
                        HelpID = item.HelpIdx - 1;
                    }
                }
                else
                {
                    item.Help = "";
                    HelpID = -1;
                }

                GName = item.GroupName;
                cmd.CommandText = @"insert into tblParameters (GrpCode, MenuCode,GroupName,GroupName_en,GroupName_zh,GroupName_da,GroupName_fr, GroupName_es,GroupName_de, GroupName_pt,GroupName_ru,GroupName_it, Name, Name_en, Name_zh,Name_da,Name_fr,Name_es,Name_de,Name_pt,Name_ru,Name_it,PNU, DefaultValue,Min,Max,DynMin,DynMax,ItemType,CopyType, Unit,Scale,
                                   Datatype,Enum ,EnumVisibility,Enum_en,Enum_zh,Enum_da,Enum_fr,Enum_es,Enum_de,Enum_pt,Enum_ru,Enum_it,ModelCodeValue,ReadOnly,AccLevelR,AccLevelW,HelpId,Help,Help_en, Help_zh,Help_da,Help_fr,Help_es,Help_de,Help_pt,Help_ru,Help_it,LicenseKey,BitPosition, ExpScale,Decimal,Visibility,GroupVisibility,VariableName,UniqueID,StorageType,Factor,Offset , UnitUniqueId) values 
                                        (@GroupCode,@MenuCode,@GroupName,@GroupName,@GroupName,@GroupName,@GroupName,@GroupName,@GroupName,@GroupName,@GroupName,@GroupName,@ParameterName,@enEBText,@ParameterName,@ParameterName,@frText,@ParameterName,@deText,@ptText,@ParameterName,@ParameterName,@PNU,@Default,@Min,@Max,@DynMin,@DynMax,@ItemType,@CopyType,@Units,@Scale,@Datatype,@EnumValue,@EnumVisibility,@EnumValue,@EnumValue,@EnumDanishValue,@EnumValue,@EnumValue,@EnumValue,@EnumValue,@EnumValue,@EnumValue,@ModelCodeValue,@ReadOnly,@AccLevelR,@AccLevelW,@helpID,@Help,@enGBHelp,@chHelp,@daHelp,@frHelp,@esHelp,@deHelp,@ptHelp,@ruHelp,@itHelp,@LicenseKey,@BitPosition,@ExpScale,@Decimals,@VisibilityIdx,@GroupVisibilityIdx,@Name,@Name,@StorageType,@Factor,@Offset,@EngUnitUniqueId)";
                cmd.Parameters.AddWithValue("@GroupCode", item.GroupCode.ToString());
                cmd.Parameters.AddWithValue("@MenuCode", item.MenuCode.ToString());
                cmd.Parameters.AddWithValue("@GroupName", GName);
                cmd.Parameters.AddWithValue("@ParameterName", item.ParameterName.ToString());
                // The English-GB, French, German and Brazilian name values are whatever remained
                // from the last parameter processed above. Alarm rows do not recompute them here.
                cmd.Parameters.AddWithValue("@enEBText", engGBText);
                cmd.Parameters.AddWithValue("@frText", frenchText);
                cmd.Parameters.AddWithValue("@deText", germanText);
                cmd.Parameters.AddWithValue("@ptText", brazilText);
                cmd.Parameters.AddWithValue("@PNU", item.PNU.ToString());
                cmd.Parameters.AddWithValue("@Default", item.Default.ToString());
                cmd.Parameters.AddWithValue("@Min", item.Min.ToString());
                cmd.Parameters.AddWithValue("@Max", item.Max.ToString());
                cmd.Parameters.AddWithValue("@DynMin", item.DynMin.ToString());
                cmd.Parameters.AddWithValue("@DynMax", item.DynMax.ToString());
                cmd.Parameters.AddWithValue("@ItemType", item.ItemType.ToString());
                cmd.Parameters.AddWithValue("@CopyType", item.CopyType.ToString());
                cmd.Parameters.AddWithValue("@Units", item.Units.ToString());
                cmd.Parameters.AddWithValue("@Scale", item.Scale.ToString());
                cmd.Parameters.AddWithValue("@Datatype", item.Datatype.ToString());
                cmd.Parameters.AddWithValue("@EnumValue", item.EnumValue.ToString());
                cmd.Parameters.AddWithValue("@EnumVisibility", item.EnumVisibility.ToString());
                cmd.Parameters.AddWithValue("@EnumDanishValue", item.EnumDanishValue.ToString());
                cmd.Parameters.AddWithValue("@ModelCodeValue", Visible);
                // For alarm rows the Decimal column gets the constant "1", and BitPosition gets
                // the real alarm bit.
                cmd.Parameters.AddWithValue("@Decimals", AccLevel);
                cmd.Parameters.AddWithValue("@ReadOnly", item.ReadOnly.ToString());
                cmd.Parameters.AddWithValue("@AccLevelR", item.AccLevelR.ToString());
                cmd.Parameters.AddWithValue("@AccLevelW", item.AccLevelW.ToString());
                cmd.Parameters.AddWithValue("@helpID", HelpID);
                cmd.Parameters.AddWithValue("@Help", item.Help.ToString());
                cmd.Parameters.AddWithValue("@enGBHelp", engGBHelp);
                cmd.Parameters.AddWithValue("@chHelp", brzChina);
                cmd.Parameters.AddWithValue("@daHelp", danishHelp.ToString());
                cmd.Parameters.AddWithValue("@frHelp", frenchHelp);
                cmd.Parameters.AddWithValue("@esHelp", spanishHelp);
                cmd.Parameters.AddWithValue("@deHelp", germanHelp.ToString());
                cmd.Parameters.AddWithValue("@ptHelp", brzHelp.ToString());
                cmd.Parameters.AddWithValue("@ruHelp", russianHelp);
                cmd.Parameters.AddWithValue("@itHelp", italianHelp);
                cmd.Parameters.AddWithValue("@LicenseKey", vLicenseKey);
                cmd.Parameters.AddWithValue("@ExpScale", item.ExpScale.ToString());
                cmd.Parameters.AddWithValue("@VisibilityIdx", item.VisibilityIdx.ToString());
                cmd.Parameters.AddWithValue("@GroupVisibilityIdx", item.GroupVisibilityIdx.ToString());
                cmd.Parameters.AddWithValue("@BitPosition", item.BitPosition);
                cmd.Parameters.AddWithValue("@StorageType", item.StorageType.ToString());
                cmd.Parameters.Add("@Factor", System.Data.DbType.Decimal).Value = item.Factor;
                cmd.Parameters.Add("@Offset", System.Data.DbType.Decimal).Value = item.Offset;
                cmd.Parameters.AddWithValue("@EngUnitUniqueId", item.EngUnitUniqueId);
                // Alarm rows use the alarm Name for both VariableName and UniqueID.
                cmd.Parameters.AddWithValue("@Name", item.Name.ToString());
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    mLogFile.LogData(Constants.LOGFILE_PATH, "Error in Insert Alarm Data in Database" + exception);
                }
            }
        }

        #endregion saveToDatabase

        #region setLanguageText

        /// <summary>
        /// setLanguageText used to empty the Language string to itemname
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string setLanguageText(string text, string englishText)
        {
            // A null or empty translation falls back to the given English text.
            if (!string.IsNullOrEmpty(text))
                return text;
            return englishText;
        }

        #endregion setLanguageText

        #region setDatatype

        /// <summary>
        /// setDatatype used to set the datatype
        /// </summary>
        /// <param name="parameterItems"></param>
        /// <param name="objtblParameters"></param>
        private void setDatatype(Parameters parameterItems, ref TblParameters objtblParameters)
        {
            // Scale is 10^Decimals for 1 to 3 decimals and 1 otherwise, e.g. Decimals 2 gives
            // Scale 100, so a raw 1234 reads as 12.34.
            if (parameterItems.Decimals == 1)
            {
                objtblParameters.Scale = 10;
                objtblParameters.Decimals = 10;
                objtblParameters.Datatype = "FLOAT";
            }
            else if (parameterItems.Decimals == 2)
            {
                objtblParameters.Scale = 100;
                objtblParameters.Decimals = 100;
                objtblParameters.Datatype = "FLOAT";
            }
            else if (parameterItems.Decimals == 3)
            {
                objtblParameters.Scale = 1000;
                objtblParameters.Decimals = 1000;
                objtblParameters.Datatype = "FLOAT";
            }
            else
            {
                objtblParameters.Scale = 1;
                objtblParameters.Decimals = 1;
                objtblParameters.Datatype = "FLOAT";
            }
            // The checks below run in order and each overrides the previous type. Enum beats
            // INT/FLOAT, and the single UniqueID case below beats everything.
            if (parameterItems.Decimals == 0)
            {
                objtblParameters.Datatype = "INT";
            }
            if (parameterItems.EnumIdx > -1)
            {
                objtblParameters.Datatype = "Enum";
            }
            // This one UniqueID is always stored as STRING regardless of decimals or enum.
            if (parameterItems.UniqueID == 1048581)
            {
                objtblParameters.Datatype = "STRING";
            }
        }

        #endregion setDatatype

        #region setReadonlyColumValues

        /// <summary>
        /// setReadonlyColumValues
        /// </summary>
        /// <param name="parameterItems"></param>
        /// <param name="objtblParameters"></param>
        private void setReadonlyColumValues(Parameters parameterItems, ref TblParameters objtblParameters)
        {
            if (parameterItems.ItemType.ToUpper() == "R")
            {
                objtblParameters.ReadOnly = "1";
            }
            else if (parameterItems.ItemType.ToUpper() == "C")
            {
                objtblParameters.ReadOnly = "3";
            }
            else if (parameterItems.ItemType.ToUpper() == "P")
            {
                objtblParameters.ReadOnly = "5";
            }
            else
            {
                objtblParameters.ReadOnly = "0";
            }
        }

        #endregion setReadonlyColumValues

        #region Parse Parameter Items

        /// <summary>
        /// Parses the parameter items.
        /// </summary>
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
                objtblParameters.Max = (float)parameterItems.Max;
                objtblParameters.DynMin = string.Empty;
                objtblParameters.DynMax = string.Empty;
                objtblParameters.ItemCategory = parameterItems.ItemCategory;
                objtblParameters.ExpScale = parameterItems.Scale10E;
                // Scale and Decimals start as the raw decimal count but are overwritten by
                // setDatatype just below.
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
                objtblParameters.Name = parameterItems.Name;
                setDatatype(parameterItems, ref objtblParameters);
                setReadonlyColumValues(parameterItems, ref objtblParameters);
                objtblParameters.VisibilityIdx = parameterItems.VisibilityIdx;
                objtblParameters.EnumIndex = parameterItems.EnumIdx.ToString();
                objtblParameters.GroupCode = string.Empty;
                objtblParameters.GroupName = string.Empty;
                objtblParameters.PNU = parameterItems.Vid;
                if (parameterItems.EnumIdx == -1)
                {
                    objtblParameters.EnumValue = string.Empty;
                    objtblParameters.EnumDanishValue = string.Empty;
                    objtblParameters.EnumVisibility = string.Empty;
                    // Parameters without an enum and with PNU above 32768 are typed ALENUM with a
                    // fixed four-value list. This overrides the type set by setDatatype.
                    if (objtblParameters.PNU > 32768)
                    {
                        objtblParameters.Datatype = "ALENUM";
                        objtblParameters.EnumValue = "0:--,1:WO,2:RO,3:RW";
                        objtblParameters.EnumDanishValue = "0:--,1:WO,2:RO,3:RW";
                    }
                }
                else
                {
                    // EnumIdx is a position in the Enumerations list. An out-of-range index
                    // throws, which aborts the whole parse.
                    List<EnumerationValues> enumerationValues = mObjCDFFileParser.Enumerations[parameterItems.EnumIdx].Values;
                    List<string> englishEnumTemp = new List<string>();
                    List<string> languageEnumTemp = new List<string>();
                    List<string> enumValueWithVisbility = new List<string>();
                    foreach (EnumerationValues enumerationValue in enumerationValues)
                    {
                        // Only writable enums carry visibility, as "value$ruleIdx" pairs. Values
                        // with VisibilityIdx 0 are always shown and are left out.
                        if (enumerationValue.VisibilityIdx > 0 && parameterItems.ItemType != "R")
                        {
                            enumValueWithVisbility.Add(enumerationValue.Value.ToString() + "$" + enumerationValue.VisibilityIdx.ToString());
                        }
                        englishEnumTemp.Add(enumerationValue.Value.ToString() + ":" + enumerationValue.Text);
                        string languageText;
                        // Danish enum text is looked up by trimmed English text.
                        // parseMultiLanguageText must therefore run before this, or the entries
                        // come out as "value:" with nothing after the colon.
                        mDALanguageTextCollection.TryGetValue(enumerationValue.Text.Trim(), out languageText);
                        languageEnumTemp.Add(enumerationValue.Value.ToString() + ":" + languageText);
                    }
                    var enumEnglishText = string.Join(",", englishEnumTemp.ToArray());
                    var enumLanguageText = string.Join(",", languageEnumTemp.ToArray());
                    var enumValWithVisbility = string.Join(",", enumValueWithVisbility.ToArray());
                    objtblParameters.EnumVisibility = enumValWithVisbility;
                    objtblParameters.EnumValue = enumEnglishText;
                    objtblParameters.EnumDanishValue = enumLanguageText;
                }
                setEngUnitTypes(parameterItems, ref objtblParameters);
            }
        }

        #region setEngUnitTypes

        /// <summary>
        /// setEngUnitTypes used to engine unit types like temperature,humidity,bar psi
        /// </summary>
        /// <param name="parameterItems"></param>
        /// <param name="objtblParameters"></param>
        private void setEngUnitTypes(Parameters parameterItems, ref TblParameters objtblParameters)
        {
            if (parameterItems.EngUnitIdx >= 0)
            {
                // EngUnitIdx indexes the EngUnitTypes list by position. Factor and offset are then
                // looked up by the Idx field, so both must agree for a match.
                objtblParameters.Units = mObjCDFFileParser.EngUnitTypes[parameterItems.EngUnitIdx].Text;
                // Get Unit offset and factor
                if (getUnitOffsetAndFactor(parameterItems.EngUnitIdx, out float unitOffset, out float unitFactor, out int uniqueId) == 1)
                {
                    objtblParameters.Factor = unitFactor;
                    objtblParameters.Offset = unitOffset;
                    objtblParameters.EngUnitUniqueId = uniqueId;
                }
            }
            else
            {
                objtblParameters.Units = string.Empty;
            }
        }

        #endregion setEngUnitTypes

        #endregion Parse Parameter Items

        #region setSwVersion

        /// <summary>
        /// setSwVersion
        /// </summary>
        /// <returns></returns>
        private string setSwVersion()
        {
            string swversion = (mHeaderInfo.SWVersion / 100).ToString();
            if (swversion.Length == 1)
            {
                swversion = swversion + "." + (mHeaderInfo.SWVersion % 100).ToString("00");
            }
            else
            {
                swversion = swversion + "." + (mHeaderInfo.SWVersion % 100).ToString();
            }

            return swversion;
        }

        #endregion setSwVersion

        #region writeManualOverrideToXml

        /// <summary>
        /// Writes the manual IO override list to the xml file
        /// </summary>
        /// <param name="manualOverrideList"></param>
        /// <returns></returns>
        private int writeManualOverrideToXml(List<string> manualOverrideList)
        {
            int retValue;
            string swVersion = setSwVersion();
            Dictionary<string, string> IOConfig = new Dictionary<string, string>();
            IOConfig.Add("AI", "AnalogInput");
            IOConfig.Add("AO", "AnalogOutput");
            IOConfig.Add("DI", "DigitalInput");
            IOConfig.Add("DO", "DigitalOutput");
            // One file per application type and software version, overwritten on each parse.
            using (StreamWriter writer = new StreamWriter(Constants.CDF_MANUAL_IO_PATH + "_" + mHeaderInfo.AppType + "_" + swVersion + ".xml"))
            {
                string xmlHeader = "<?xml version='1.0' encoding='utf-8' ?>";
                string docType = "<!DOCTYPE CNF>";
                StringBuilder sbSettext = new StringBuilder();
                writer.WriteLine(xmlHeader);
                writer.WriteLine(docType);
                writer.WriteLine("<CONFIGURATIONS>");
                for (int i = 0; i < manualOverrideList.Count; i++)
                {
                    string[] valwithCategory = manualOverrideList[i].Split('#');
                    if (valwithCategory[0] == "IOConfig")
                    {
                        addIOValues(valwithCategory, sbSettext, writer, IOConfig);
                    }
                }
                writer.WriteLine("</CONFIGURATIONS>");
                writer.Close();
                retValue = 1;
            }
            return retValue;
        }

        #endregion writeManualOverrideToXml

        #region addIOValues

        private void addIOValues(string[] valwithCategory, StringBuilder sbSettext, StreamWriter writer, Dictionary<string, string> IOConfig)
        {
            // Only AI, AO, DI and DO categories produce an element, e.g. <AnalogInput
            // PINNAME="S1" CONFIGID="123"></AnalogInput>. Other categories are skipped.
            if (IOConfig.ContainsKey(valwithCategory[1]))
            {
                string strPin;
                IOConfig.TryGetValue(valwithCategory[1], out strPin);
                sbSettext.Append("<" + strPin + " ");
                sbSettext.Append(" PINNAME=\"" + valwithCategory[2] + "\"" + " " + "CONFIGID=\"" + valwithCategory[3] + "\"" + ">");
                sbSettext.Append("</" + strPin + ">");
                writer.WriteLine(sbSettext);
                sbSettext.Clear();
            }
        }

        #endregion addIOValues

        #region WriteToxml

        /// <summary>
        /// Writes the product entry for the controller family
        /// </summary>
        /// <param name="objHeaderInfo"></param>
        /// <param name="databaseName"></param>
        /// <param name="AppEnumValues"></param>
        /// <returns></returns>
        public int WriteToxml(Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            int retValue = 0;
            if (mName0 == "EKF")
            {
                retValue = mProductEntry.WriteToxmlEKF(objHeaderInfo, databaseName, AppEnumValues);
            }
            else if (mName0 == "EIM")
            {
                retValue = mProductEntry.WriteToxmlEIM(objHeaderInfo, databaseName, AppEnumValues);
            }
            else if (mName0 == "EKE-100")
            {
                retValue = mProductEntry.WriteToxmlEKE100(objHeaderInfo, databaseName, AppEnumValues);
            }
            else if (mName0 == "EKE-110")
            {
                retValue = mProductEntry.WriteToxmlEKE110(objHeaderInfo, databaseName, AppEnumValues);
            }
            else if (mName0 == "EKC22x")
            {
                retValue = mProductEntry.WriteToxmlEKC(objHeaderInfo, databaseName, AppEnumValues);
            }
            else if (Constants.CROControllerFamilies.Contains(mName0))
            {
                retValue = mProductEntry.WriteToxmlCRO(objHeaderInfo, databaseName, AppEnumValues);
            }
            return retValue;
        }

        #endregion WriteToxml

        #region parseAlarmItems

        private void parseAlarmItems(Alarms alarmItems, out TblParameters objtblAlarms)
        {
            objtblAlarms = new TblParameters();
            if (alarmItems != null)
            {
                objtblAlarms.Index = alarmItems.Idx.ToString();
                objtblAlarms.UniqueID = alarmItems.UniqueID;
                objtblAlarms.MenuCode = alarmItems.Label;
                objtblAlarms.ParameterName = alarmItems.Text;
                objtblAlarms.Name = alarmItems.Name;
                objtblAlarms.Datatype = "BIT";
                objtblAlarms.VisibilityIdx = alarmItems.VisibilityIdx;
                if (mName0 == "EKE-100" || mName0 == "EKE-110")
                {
                    // On EKE-100 and EKE-110 a 32-bit alarm word is split over two registers. Bits
                    // 16 to 31 stay at Vid with the bit lowered by 16, and bits 0 to 15 move to
                    // Vid+1. For example bit 18 becomes bit 2 at Vid, and bit 3 becomes bit 3 at
                    // Vid+1.
                    if (alarmItems.Bit > 15)
                    {
                        objtblAlarms.PNU = alarmItems.Vid;
                        objtblAlarms.BitPosition = alarmItems.Bit - 16;
                    }
                    else if (alarmItems.Bit < 16)
                    {
                        objtblAlarms.PNU = alarmItems.Vid + 1;
                        objtblAlarms.BitPosition = alarmItems.Bit;
                    }
                }
                else
                {
                    objtblAlarms.PNU = alarmItems.Vid;
                    objtblAlarms.BitPosition = alarmItems.Bit;
                }
                objtblAlarms.GroupCode = "ALA";
                if (mName0 == "EKF")
                {
                    objtblAlarms.GroupName = "EKF|Alarms";
                }
                else if (mName0 == "EIM")
                {
                    objtblAlarms.GroupName = "EIM|Alarms";
                }
                else if (mName0 == "EKE-100")
                {
                    objtblAlarms.GroupName = "EKE-100|Alarms";
                }
                else if (mName0 == "EKE-110")
                {
                    objtblAlarms.GroupName = "EKE-110|Alarms";
                }
                else if (mName0 == "EKC22x" || Constants.CROControllerFamilies.Contains(mName0))
                {
                    // CRO families and EKC22x share the same alarm group path. Any other family
                    // leaves GroupName empty.
                    objtblAlarms.GroupName = "Main Menu|Alarms";
                }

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

        #endregion parseAlarmItems

        #region Fill IO Config Items

        /// <summary>
        /// Used to fill the items to the IOConfig collection class
        /// </summary>
        /// <param name="IOConfigItems"></param>
        /// <param name="objtblIOConfig"></param>
        private void FillIOConfigItems(IOConfig IOConfigItems, out TblIOConfig objtblIOConfig)
        {
            objtblIOConfig = new TblIOConfig();
            if (IOConfigItems != null)
            {
                objtblIOConfig.Idx = IOConfigItems.Idx;
                objtblIOConfig.IOCategory = IOConfigItems.IOCategory;
                objtblIOConfig.IOFunctionVarIdx = IOConfigItems.IOFunctionVarIdx;
                objtblIOConfig.PinName = IOConfigItems.PinName;
                objtblIOConfig.StatusVarIdx = IOConfigItems.StatusVarIdx;
            }
        }

        #endregion Fill IO Config Items

        private void addAndUpdateWizardColumnToDatabase(string databaseName)
        {
            // The QuickParameters column is added and filled only for EKE-100. The select succeeds
            // only once the column exists, so the mapping is applied just on the run that adds the
            // column.
            if (mName0 == "EKE-100")
            {
                bool hasColumn;
                SQLiteConnection sqlite_conn;
                sqlite_conn = new SQLiteConnection("Data Source=" + Constants.AppDataPath + '\\' + databaseName);
                sqlite_conn.Open();
                string str = "Select QuickParameters FROM tblParameters";
                try
                {
                    new SQLiteCommand(str, sqlite_conn).ExecuteNonQuery();
                    hasColumn = true;
                }
                catch
                {
                    hasColumn = false;
                }
                if (!hasColumn)
                {
                    SQLiteCommand command1 = new SQLiteCommand("ALTER TABLE tblParameters ADD QuickParameters varchar(50)", sqlite_conn);
                    command1.ExecuteNonQuery();
                    sqlite_conn.Close();
                    var retValue = GetEKE100WizardSettings();
                    if (retValue == 1)
                        UpdateWizardInDatabase(databaseName, quickParameterDictionary);
                }
            }
        }

        private int GetEKE100WizardSettings()
        {
            int retValue = 0;
            quickParameterDictionary = new Dictionary<string, string>();
            string wizardSettingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\EKE100_WizardMapFile.xml";
            if (Directory.Exists(Path.GetDirectoryName(wizardSettingFile)) && File.Exists(wizardSettingFile))
            {
                try
                {
                    var reader = new System.Xml.XmlTextReader(wizardSettingFile);
                    // A null resolver stops external entities and DTDs in the map file from being
                    // fetched.
                    reader.XmlResolver = null;
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.Load(reader);
                    reader.Close();
                    System.Xml.XmlElement root = xmldoc.DocumentElement;
                    string path = "Group/WizardSettingsName";
                    System.Xml.XmlNodeList nodeList = root.SelectNodes(path);
                    if (nodeList != null)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            System.Xml.XmlNode node = nodeList[i];
                            // Each WizardSettingsName node needs both name and value attributes. A
                            // missing attribute, or a repeated name, throws and gives -17.
                            quickParameterDictionary.Add(new KeyValuePair<string, string>(node.Attributes["name"].Value, node.Attributes["value"].Value));
                        }
                        retValue = 1;
                    }
                }
                catch { retValue = -17; }
            }
            else { retValue = -5; }
            // 1 means the map was loaded, -5 that the file is absent and -17 that reading failed.
            // Only 1 leads to database updates.
            return retValue;
        }

        private void UpdateWizardInDatabase(string databaseName, IDictionary<string, string> quickParameterDictionary)
        {
            SQLiteConnection sqlite_conn;
            sqlite_conn = new SQLiteConnection("Data Source=" + Constants.AppDataPath + '\\' + databaseName);
            sqlite_conn.Open();
            foreach (KeyValuePair<string, string> entry in quickParameterDictionary)
            {
                if (sqlite_conn.State == System.Data.ConnectionState.Open)
                {
                    SQLiteCommand sqlite_cmd;
                    sqlite_cmd = sqlite_conn.CreateCommand();
                    // Map names are matched against the UniqueID column, which holds parameter
                    // Names (with "#n" for duplicates).
                    sqlite_cmd.CommandText = "UPDATE tblParameters set QuickParameters = @value WHERE UniqueID = @key";
                    sqlite_cmd.Parameters.AddWithValue("@value", entry.Value);
                    sqlite_cmd.Parameters.AddWithValue("@key", entry.Key);
                    sqlite_cmd.ExecuteNonQuery();
                }
            }
            sqlite_conn.Close();
        }
    }
}
