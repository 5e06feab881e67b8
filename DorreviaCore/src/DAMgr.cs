/*
 * Data access manager: Init records six name strings and the collaborating services, asks the
 * product configuration for a type name, creates that type by reflection as an IDYDAMgr and
 * forwards Init to it. Parameter lists are built either by forwarding to that object or locally,
 * by asking the product configuration for a SQLite database and map-file column names, reading
 * rows through getData and turning each row into an IParameter keyed by the map-file key column.
 * Several methods use mDYDAMgr, mProductConfig and mMAPMgr without null checks, so Init must
 * succeed before they are called; UnInit clears them. The enum helpers stand apart and parse
 * comma-separated "number:name" lists.
 */
using Dorrevia.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Dorrevia.Core
{
    [ExcludeFromCodeCoverage]
    // Class Name: Data Access Manager
    public class DAMgr : IDAMgr
    {
        /// <summary>
        /// Six name strings set by Init and the SetName methods; the local parameter-list methods
        /// pass them to the product configuration to choose a database, and the CDF6 branch of
        /// GetParameterList rewrites mName0, mName1 and mName2.
        /// </summary>
        private string mName0 = string.Empty;
        private string mName1 = string.Empty;
        private string mName2 = string.Empty;
        private string mName3 = string.Empty;
        private string mName4 = string.Empty;
        private string mName5 = string.Empty;

        private ILogFile mLogFile;
        private IProductConfig mProductConfig;
        /// <summary>
        /// Created by reflection in Init; GetQuery, the name setters, UnInit and the user-name
        /// overload of GetParameterList all go through it.
        /// </summary>
        private IDYDAMgr mDYDAMgr;
        private ISettings mSettings; 
        private IMAPMgr mMAPMgr;
        private string mUserName = string.Empty;

        private IProjectMgr mProjectMgr;

        /// <summary>
        /// Returns the value attribute of the SettingsName element whose name attribute equals
        /// SettingsName, or an empty string when none matches. Attributes are visited in document
        /// order, so name must come before value in an element. settingsCode carries over between
        /// elements, so an element without a name attribute is judged by the previous element's
        /// name, and a later match overwrites an earlier one.
        /// </summary>
        private string parseXml(string SettingsName)
        {  
            string settingsCode = string.Empty;
            string settingsValue = string.Empty;
            using (System.IO.FileStream fsMetadata = System.IO.File.OpenRead("\\SettingsValue.xml"))
            {
                var settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Document;
                // DTDs are skipped rather than processed; text that is not well-formed XML makes
                // Read throw XmlException, which is not caught here.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create(fsMetadata, settings))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "SettingsName")
                            {
                                while (reader.MoveToNextAttribute())
                                {
                                    if (reader.Name == "name")
                                    {
                                        settingsCode = reader.Value;
                                    }
                                    if (reader.Name == "value")
                                    {
                                        if (settingsCode == SettingsName)
                                        {
                                            settingsValue = reader.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return settingsValue;
        }

        // <summary>
        // Gets the Enum Names
        // </summary>
        // <param name="Enum"></param>
        // <param name="Value"></param>
        // <param name="EnumName"></param>
        // <returns></returns>
        public int GetEnumName(string Enum, int Value, out string EnumName)
        {
            int ret = 0;
            EnumName = string.Empty;

            if (!string.IsNullOrEmpty(Enum))
            {
                string[] enumValues = Enum.Split(',');
                if (enumValues.Length > 0)
                {
                    for (int i = 0; i < enumValues.Length; i++)
                    {
                        string[] enums = enumValues[i].Split(':');
                        // An entry without ':' can never match, and fields after the name are
                        // ignored, so "0:Off:off.png" still yields "Off" for 0.
                        if (enums != null && enums.Length >= 2 && enums[0] == Value.ToString())
                        {
                            EnumName = enums[1];
                            ret = Constants.RESULT_SUCCESS;
                            break;
                        }
                        ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                    }
                }
                else
                {
                    ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                }
            }
            else
            {
                ret = Constants.ERROR_PRODUCT_ENUM_STRING_EMPTY_OR_NULL;
            }

            return ret;
        }

        // <summary>
        // Gets the Enum Value
        // </summary>
        // <param name="Enumstring"></param>
        // <param name="Enum"></param>
        // <param name="Value"></param>
        // <returns></returns>
        public int GetEnumValue(string Enumstring, string Enum, out int Value)
        {
            int ret = 0;
            Value = -1;

            if (!(string.IsNullOrEmpty(Enum)) && !(string.IsNullOrEmpty(Enumstring)))
            {
                string[] enumValues = Enum.Split(',');
                if (enumValues.Length > 0)
                {
                    for (int i = 0; i < enumValues.Length; i++)
                    {
                        string enumVal = enumValues[i];

                        string[] enums = enumValues[i].Split(':');
                        if (enums != null)
                        {
                            if (enums.Length > 1)
                            {
                                if (enums[1].ToString() == Enumstring)
                                {
                                    // Convert.ToInt32 throws FormatException when the number part
                                    // is not an integer, as in "x:On", and this is not caught.
                                    Value = System.Convert.ToInt32(enums[0]);
                                    ret = Constants.RESULT_SUCCESS;
                                    break;
                                }
                                ret = -308;
                            }
                            else
                            {
                                ret = -308;
                            }
                        }
                        else
                        {
                            ret = -308;
                            break;
                        }
                    }
                }
                else
                {
                    ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                }
            }
            else
            {
                ret = Constants.ERROR_PRODUCT_ENUM_STRING_EMPTY_OR_NULL;
            }
            return ret;
        }

        // <summary>
        // Gets the Enum Name Strings
        // </summary>
        // <param name="Enumstring"></param>
        // <param name="EnumNames"></param>
        // <returns></returns>
        public int GetEnumNames(string Enumstring, out string[] EnumNames)
        {
            int ret = 0;
            EnumNames = new string[0];
            if (!string.IsNullOrEmpty(Enumstring))
            {
                string[] enumValues = Enumstring.Split(',');
                if (enumValues.Length > 0)
                {
                    EnumNames = new string[enumValues.Length];
                    for (int i = 0; i < enumValues.Length; i++)
                    {
                        string[] sEnumValues = enumValues[i].Split(':');
                        if (sEnumValues.Length > 1)
                        {
                            EnumNames[i] = sEnumValues[1];
                            ret = Constants.RESULT_SUCCESS;
                        }
                        else
                        {
                            ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                            break;
                        }
                    }
                }
                else
                {
                    ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                }
            }
            else
            {
                ret = Constants.ERROR_PRODUCT_ENUM_STRING_EMPTY_OR_NULL;
            }
            return ret;
        }

        // <summary>
        // Gets the Image Name
        // </summary>
        // <param name="Enumstring"></param>
        // <param name="Enum"></param>
        // <param name="ImageName"></param>
        // <returns></returns>
        public int GetImageName(string Enumstring, string Enum, out string ImageName)
        {
            int ret = -1;
            ImageName = string.Empty;
            if (!string.IsNullOrEmpty(Enum) && !string.IsNullOrEmpty(Enumstring))
            {
                string[] enumValues = Enumstring.Split(',');
                if (enumValues.Length >= 2)
                {
                    for (int i = 0; i < enumValues.Length; i++)
                    {
                        string enumVal = enumValues[i];

                        string[] enums = enumValues[i].Split(':');
                        if (enums != null)
                        {
                            if (enums.Length > 1)
                            {
                                // A matching name without an image field does not end the loop; if
                                // no later entry matches, the result is the code set for the last
                                // entry, -308 or ERROR_PRODUCT_ENUM_STRING_INVALID.
                                if (enums[1] == Enum && enums.Length > 2)
                                {
                                    ImageName = enums[2];
                                    ret = Constants.RESULT_SUCCESS;
                                    break;
                                }
                                ret = -308;
                            }
                            else
                            {
                                ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                            }
                        }
                        else
                        {
                            ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                        }
                    }
                }
                else
                {
                    ret = Constants.ERROR_PRODUCT_ENUM_STRING_INVALID;
                }
            }
            else
            {
                ret = Constants.ERROR_PRODUCT_ENUM_STRING_EMPTY_OR_NULL;
            }
            return ret;
        }

        /// <summary>
        /// Initializes the DAMgr with "Name0", "Name1", "Name2", ILogFile object and 
        /// ObjIProductConfig object
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="ObjILogFile"></param>
        /// <param name="ObjIProductConfig"></param>
        /// <param name="ObjISettings"></param>
        /// <param name="ObjIMapMgr"></param>
        /// <returns></returns>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, string UserName,IHelpMgr objIHelpMgr,IProjectMgr objIProjectMgr)
        {
            int ret = 0;
            try
            {
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;

                mLogFile = ObjILogFile;
                mProductConfig = ObjIProductConfig;
                mSettings = ObjISettings;
                mMAPMgr = ObjIMapMgr;
                mUserName = UserName;
                mProjectMgr = objIProjectMgr;
                string strDYDAMgrName = string.Empty;

                if (!string.IsNullOrEmpty(Name0))
                {
                    if (mProductConfig != null)
                    {
                        ret = mProductConfig.GetProductConfigInfo(Name0, "ASSEMBLY", "DAASSEMBLY", "VALUE", out strDYDAMgrName);
                        if (ret == Constants.RESULT_SUCCESS)
                        {
                            // Type.GetType is called with throwOnError true, so an unresolvable
                            // name throws instead of returning null, and Activator.CreateInstance
                            // needs a public parameterless constructor; both failures end in the
                            // catch below with DA_ERROR_INITFAILED.
                            object dyObject = Activator.CreateInstance(Type.GetType(strDYDAMgrName, true));
                            // An instance that does not implement IDYDAMgr leaves mDYDAMgr null
                            // and gives NAF_ERROR_DYDAMGR_ASSEMBLY_INVALID.
                            mDYDAMgr = dyObject as IDYDAMgr;
                            if (mDYDAMgr != null)
                            {
                                ret = mDYDAMgr.Init(Name0, Name1, Name2, Name3, Name4, Name5, ObjILogFile, ObjIProductConfig, ObjISettings, ObjIMapMgr, mUserName,objIHelpMgr,objIProjectMgr);
                            }
                            else
                            {
                                ret = Constants.NAF_ERROR_DYDAMGR_ASSEMBLY_INVALID;
                            }
                        }
                        else
                        {
                            ret = -18;
                        }
                    }
                    else
                    {
                        ret = Constants.DA_ERROR_PROJECT_CONFIG_OBJECT_MISSING;
                    }
                }
                else
                {
                    ret = Constants.DA_ERROR_PRODUCTFAMILY_EMPTY_OR_NULL;
                }
            }
            catch
            {
                // Every exception in the block above is logged with a fixed message to
                // Constants.LOGFILE_PATH through mLogFile and mapped to DA_ERROR_INITFAILED.
                mLogFile.LogData(Constants.LOGFILE_PATH, "This is test - DAmgr_Init");
                ret = Constants.DA_ERROR_INITFAILED;
            }
            return ret;
        }

        /// <summary>
        /// If Init never created mDYDAMgr, the call on it throws and the catch returns
        /// OBJECT_UNINIT_FAILED. The finally block clears mLogFile in every case. The name fields,
        /// mUserName and mProjectMgr keep their values.
        /// </summary>
        public int UnInit()
        {
            int ret = 0;
            try
            {
                mProductConfig = null;
                mSettings = null;
                mMAPMgr = null;
                mDYDAMgr.UnInit();
                mDYDAMgr = null;
                ret = Constants.RESULT_SUCCESS;
            }
            catch
            {
                ret = Constants.OBJECT_UNINIT_FAILED;
            }
            finally
            {
                mLogFile = null;
            }
            return ret;
        }

        // <summary>
        /// Gets the Parameter List from the specified data file into "sParameterCollection"
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int GetParameterList(ref Dictionary<string, IParameter> ParameterCollection)
        {
            int ret = 0;
            Dictionary<string, IParameter> parameterCollection = new Dictionary<string, IParameter>();
            Dictionary<string, IParameter> parameterCollectionService = new Dictionary<string, IParameter>();
            if (!string.IsNullOrEmpty(mName0))
            {
                if (!string.IsNullOrEmpty(mName2))
                {
                    if (ParameterCollection != null)
                    {
                        string queryName = "";

                        // For the CDF6 family the query is requested by mName2, and the product
                        // configuration then rewrites mName2 and mName0 through ref and out, with
                        // mName1 set to the new mName2. These changes stay in the fields for later
                        // calls and are not passed to mDYDAMgr through the SetName methods.
                        if (mName0 == CommonDefines.CDF6)
                        {
                            ResponseInfo responseInfo = new ResponseInfo();
                            mDYDAMgr.GetQuery(mName2, out queryName);

                            string propertyName = null;
                            mProductConfig.GetHigherOrderNumberAndName0ByVariant(ref mName2, responseInfo, out propertyName, out mName0);
                            mName1 = mName2;
                        }
                        else
                        {
                            mDYDAMgr.GetQuery(mName1, out queryName);
                        }

                        string databaseKey = string.Empty;
                        string mapFileKey = string.Empty;
                        string mapFileName = string.Empty;
                        string defaultValueColumn = string.Empty;
                        string dataTypeColumn = string.Empty;
                        string groupTypeColumn = string.Empty;
                        string readOnlyColumn = string.Empty;
                        string accessControlFileName = string.Empty;
                        string iscategorySeBy = ""; string iscategorySeByLangauge = "";

                       
                       
                        // The database name comes from all six names; the map-file key value names
                        // the column used as the dictionary key and, by default, as the grouping
                        // column.
                        if (mProductConfig.GetProductDatabase(mName0, mName1, mName2, mName3, mName4, mName5, Constants.DATABASE, out databaseKey) == Constants.RESULT_SUCCESS)
                        {
                            if (mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.KEY, Constants.VALUE, out mapFileKey) == Constants.RESULT_SUCCESS)
                            {
                                if (mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out mapFileName) == Constants.RESULT_SUCCESS)
                                {
                                    mProductConfig.GetProductConfigInfo(mName0, Constants.ACCESS_CONTROL, Constants.PARAMETER_ACCESS, Constants.VALUE, out accessControlFileName);
                                    // Empty string is valid for Accesscontrol file name as Accesscontrol is optional (Used for Protocols). Check made below

                                    mMAPMgr.GetColumnName(mapFileName, Constants.DefaultvalueColumn, out defaultValueColumn);
                                    mMAPMgr.GetColumnName(mapFileName, Constants.DatatypeColumn, out dataTypeColumn);
                                    mMAPMgr.GetColumnName(mapFileName, Constants.GroupnameColumn, out groupTypeColumn);
                                    mMAPMgr.GetColumnName(mapFileName, Constants.ReadOnly, out readOnlyColumn);
                                    // The single & evaluates both lookups even when the first
                                    // fails. Only when both succeed does the first result choose:
                                    // Language_False_Value selects the key column, anything else
                                    // selects the column named by the second lookup; if either
                                    // lookup fails, the key column is used.
                                    if (mProductConfig.GetProductConfigInfo(mName0, Constants.LANGUAGE, Constants.iscategorySeBytitle, Constants.RESULT, out iscategorySeBy) == Constants.RESULT_SUCCESS
                                             & mProductConfig.GetProductConfigInfo(mName0, Constants.Language, Constants.language_title, Constants.LANGUAGE_TYPES, out iscategorySeByLangauge) == Constants.RESULT_SUCCESS)
                                        iscategorySeBy = iscategorySeBy == Constants.Language_False_Value ? mapFileKey : iscategorySeByLangauge;
                                    else
                                        iscategorySeBy = mapFileKey;

                                    // Get the data rows from the Database and add to Global Parameter Collection
                                    DataTable dataTable = getData(queryName, databaseKey);
                                    // getData returns null only for an empty database name; both
                                    // that and a query with zero rows give ERROR_NODATA.
                                    if (dataTable != null)
                                    {
                                        if (dataTable.Rows.Count > 0)
                                        {
                                            for (int counter = 0; counter < dataTable.Rows.Count; counter++)
                                            {
                                                IParameter tmpParameter = new Parameter();
                                                //V3.0.19: This will help to decide whether the prameter is visible in UI or not, this is kept true for all parameter and ideally should be configured in XMl
                                                tmpParameter.IsVisible = true;
                                                // Keys are trimmed, so rows whose keys differ only
                                                // by surrounding spaces count as the same key.
                                                string parameterKey = dataTable.Rows[counter][mapFileKey].ToString().Trim();
                                                float defaultValue = 0;
                                                string strDefaultValue = dataTable.Rows[counter][defaultValueColumn].ToString();
                                                // A comma is read as a German decimal separator, so
                                                // "2,5" becomes 2.5. Any other text is parsed with
                                                // the invariant culture, and text that cannot be
                                                // parsed throws a FormatException, which is not
                                                // caught here.
                                                if (strDefaultValue.Contains(","))
                                                {
                                                    defaultValue = float.Parse(strDefaultValue, CultureInfo.GetCultureInfo("de-DE").NumberFormat);
                                                }
                                                else
                                                {
                                                    defaultValue = float.Parse(strDefaultValue, CultureInfo.InvariantCulture);
                                                }
                                                // The group is read from the column chosen above,
                                                // not from groupTypeColumn.
                                                string parameterGroup = dataTable.Rows[counter][iscategorySeBy].ToString().Trim();
                                                tmpParameter.Value = defaultValue;
                                                // The parsed default also seeds TempDefaultvalue and
                                                // both OEM values, so all four start equal.
                                                tmpParameter.TempDefaultvalue = defaultValue;
                                                tmpParameter.OEMValue1 = defaultValue;
                                                tmpParameter.OEMValue2 = defaultValue;
                                                tmpParameter.DataType = dataTable.Rows[counter][dataTypeColumn].ToString();
                                                // ReadOnly must be integer text; int.Parse throws
                                                // FormatException otherwise.
                                                tmpParameter.ReadOnly = int.Parse((dataTable.Rows[counter][readOnlyColumn].ToString()));
                                                tmpParameter.IsFavourite = false;
                                                tmpParameter.IsPNURead = false;
                                                tmpParameter.SetDataRow(dataTable.Rows[counter]);
                                                // The unit id column is read only for the RCM15
                                                // family, compared after upper-casing mName0, and it
                                                // too must be integer text.
                                                if (mName0.ToUpper().Equals(Constants.RCM15_DEVICE_NAME0))
                                                {
                                                    tmpParameter.EngUnitUnigueId = int.Parse(dataTable.Rows[counter][Constants.UNIT_UNIQUE_ID].ToString());
                                                }
                                                // Outside the EKE1X family, rows whose group is
                                                // Service or Serviceking go to a separate dictionary
                                                // through Add, so a repeated service key throws
                                                // ArgumentException, while a repeated non-service
                                                // key keeps the first row. For EKE1X every row goes
                                                // through Add and any repeated key throws.
                                                if (mName0.ToUpper() != Constants.EKE1X)
                                                {
                                                    if ((parameterGroup != Constants.Service) && (parameterGroup != Constants.Serviceking))
                                                    {
                                                        if (!parameterCollection.ContainsKey(parameterKey))
                                                        {
                                                            parameterCollection.Add(parameterKey, tmpParameter);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        parameterCollectionService.Add(parameterKey, tmpParameter);
                                                    }
                                                }
                                                else
                                                {
                                                    parameterCollection.Add(parameterKey, tmpParameter);
                                                }
                                            }
                                           // Service entries are enumerated first, then the
                                           // others; ToDictionary throws ArgumentException if one
                                           // key appears in both dictionaries.
                                           var concatCollection = parameterCollectionService.Concat(parameterCollection);
                                           ParameterCollection = concatCollection.ToDictionary(r => r.Key, r => r.Value);
                                            ret = Constants.RESULT_SUCCESS;
                                        }
                                        else
                                        {
                                            ret = Constants.ERROR_NODATA;
                                        }
                                    }
                                    else
                                    {
                                        ret = Constants.ERROR_NODATA;
                                    }
                                }
                                else
                                {
                                    ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                                }
                            }
                            else
                            {
                                ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                            }

                        }
                        else
                        {
                            ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                        }
                    }
                    else
                    {
                        ret = Constants.DA_ERROR_PARAMETER_COLLECTION;
                    }
                }
                else
                {
                    ret = Constants.DA_ERROR_PRODUCT_VARIANT_EMPTY_OR_NULL;
                }
            }
            else
            {
                ret = Constants.DA_ERROR_PRODUCTFAMILY_EMPTY_OR_NULL;
            }
            return ret;
        }
        /// <summary>
        /// Returns an unopened connection to the named file under Constants.AppDataPath; getData
        /// opens and closes it.
        /// </summary>
        private SQLiteConnection createDatabaseConn(string databaseName)
        {
            SQLiteConnection Conn = null;
            Conn = new SQLiteConnection("Data Source=" + System.IO.Path.Combine(Constants.AppDataPath, databaseName));
            return Conn;
        }
        /// <summary>
        /// Runs the query against the named SQLite file and returns the first result table. Any
        /// database name containing "CDF" replaces the given query with a read of the whole
        /// tblParameters table, so a caller's filter is ignored for such databases.
        /// </summary>
        private DataTable getData(string query, string databasename)
        {
            if (string.IsNullOrEmpty(databasename))
            {
                return null;
            }
            if (databasename.Contains("CDF"))
            {
                query = "select * from tblParameters";
            }
            DataSet oDataSet = new DataSet();
            SQLiteConnection connection = createDatabaseConn(databasename);
            connection.Open();
            if (connection.State == ConnectionState.Open)
            {
                // A query error throws from Fill and is not caught here.
                new SQLiteDataAdapter(query, connection).Fill(oDataSet);
            }
            connection.Close();
            return oDataSet.Tables[0];
        }

        /// <summary>
        /// Delegates entirely to the created object, passing the dictionary by ref so it can
        /// replace it.
        /// </summary>
        public int GetParameterList(string UserName, ref Dictionary<string, IParameter> ParameterCollection)
        {
            int ret = Constants.RESULT_SUCCESS;
            if (mDYDAMgr != null)
            {
                ret = mDYDAMgr.GetParameterList(UserName, ref ParameterCollection);
            }
            else
            {
                ret = Constants.NAF_ERROR_DYDAMGR_ASSEMBLY_INVALID;
            }
            return ret;
        }

        /// <summary>
        /// Each setter updates its field and, once Init has created mDYDAMgr, the same name there;
        /// before that only the field changes.
        /// </summary>
        public void SetName0(string Name)
        {
            mName0 = Name;
            if (mDYDAMgr != null)
            {
                mDYDAMgr.SetName0(Name);
            }
        }

        public void SetName1(string Name)
        {
            mName1 = Name;
            if (mDYDAMgr != null)
            {
                mDYDAMgr.SetName1(Name);
            }
        }

        public void SetName2(string Name)
        {
            mName2 = Name;
            if (mDYDAMgr != null)
            {
                mDYDAMgr.SetName2(Name);
            }
        }

        public void SetName3(string Name)
        {
            mName3 = Name;
            if (mDYDAMgr != null)
            {
                mDYDAMgr.SetName3(Name);
            }
        }

        public void SetName4(string Name)
        {
            mName4 = Name;
            if (mDYDAMgr != null)
            {
                mDYDAMgr.SetName4(Name);
            }
        }

        public void SetName5(string Name)
        {
            mName5 = Name;
            if (mDYDAMgr != null)
            {
                mDYDAMgr.SetName5(Name);
            }
        }

        /// <summary>
        /// Groups quick-setup parameter keys into four lists keyed QuickScreen1Parameter to
        /// QuickScreen4Parameter. On success all four keys are present even when a list is empty;
        /// on any error the dictionary stays empty.
        /// </summary>
        public int GetQuickParameterStrings(out Dictionary<string,List<string>> quickSetupParameterStrings)
        {
            int ret = 0;
            quickSetupParameterStrings = new Dictionary<string, List<string>>();

            if (!string.IsNullOrEmpty(mName0))
            {
                if (!string.IsNullOrEmpty(mName2))
                {
                    // For a database whose name contains "CDF", getData discards this filter and
                    // reads every row, so rows with an empty QuickParameters also reach the loop
                    // below.
                    string queryName = "select * from tblParameters where QuickParameters != ''";

                    string databaseKey = string.Empty;
                    string mapFileKey = string.Empty;

                    // The database and key column come from the product configuration as in
                    // GetParameterList; each list holds values of the key column.
                    if (mProductConfig.GetProductDatabase(mName0, mName1, mName2, mName3, mName4, mName5, Constants.DATABASE, out databaseKey) == Constants.RESULT_SUCCESS)
                    {
                        if (mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.KEY, Constants.VALUE, out mapFileKey) == Constants.RESULT_SUCCESS)
                        {
                            // Get the data rows from the Database and add to Global Parameter Collection
                            DataTable dataTable = getData(queryName, databaseKey);

                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > 0)
                                {
                                    Dictionary<string, string> quickSetupStrings = new Dictionary<string, string>();

                                    for (int counter = 0; counter < dataTable.Rows.Count; counter++)
                                    {
                                        string parameterKey = dataTable.Rows[counter][mapFileKey].ToString().Trim();
                                        string quickParam = dataTable.Rows[counter]["QuickParameters"].ToString().Trim();

                                        // The QuickParameters text is the key here, so each row
                                        // must carry a distinct tag; a repeated tag makes Add
                                        // throw ArgumentException.
                                        quickSetupStrings.Add(quickParam, parameterKey);
                                    }

                                    // Sorting through SortBySequence orders the digits
                                    // numerically: "QuickScreen1Parameter10" sorts after
                                    // "QuickScreen1Parameter2" because 2 and 10 become 0000000002
                                    // and 0000000010.
                                    var s = quickSetupStrings.Keys.ToList().OrderBy(x => SortBySequence(x));

                                    List<string> stepListOne = new List<string>();
                                    List<string> stepListTwo = new List<string>();
                                    List<string> stepListThree = new List<string>();
                                    List<string> stepListFour = new List<string>();

                                    // Tags are tested for the screens in order 1 to 4 with
                                    // Contains, and a tag containing none of the four names is
                                    // dropped.
                                    foreach (var item in s)
                                    {
                                        if (item.Contains("QuickScreen1Parameter"))
                                        {
                                            stepListOne.Add(quickSetupStrings[item]);
                                        }
                                        else if(item.Contains("QuickScreen2Parameter"))
                                        {
                                            stepListTwo.Add(quickSetupStrings[item]);
                                        }
                                        else if (item.Contains("QuickScreen3Parameter"))
                                        {
                                            stepListThree.Add(quickSetupStrings[item]);
                                        }
                                        else if (item.Contains("QuickScreen4Parameter"))
                                        {
                                            stepListFour.Add(quickSetupStrings[item]);
                                        }
                                    }
                                    quickSetupParameterStrings.Add("QuickScreen1Parameter", stepListOne);
                                    quickSetupParameterStrings.Add("QuickScreen2Parameter", stepListTwo);
                                    quickSetupParameterStrings.Add("QuickScreen3Parameter", stepListThree);
                                    quickSetupParameterStrings.Add("QuickScreen4Parameter", stepListFour);

                                    ret = Constants.RESULT_SUCCESS;
                                }
                                else
                                {
                                    ret = Constants.ERROR_NODATA;
                                }
                            }
                            else
                            {
                                ret = Constants.ERROR_NODATA;
                            }
                        }
                        else
                        {
                            ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                        }
                    }
                    else
                    {
                        ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                    }
                }
                else
                {
                    ret = Constants.DA_ERROR_PRODUCT_VARIANT_EMPTY_OR_NULL;
                }
            }
            else
            {
                ret = Constants.DA_ERROR_PRODUCTFAMILY_EMPTY_OR_NULL;
            }
            return ret;
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so that sorting the text follows numeric
        /// order: "Step2" becomes "Step0000000002". Runs of more than ten digits are left as they
        /// are, and a match taking over 200 milliseconds throws RegexMatchTimeoutException.
        /// </summary>
        public static string SortBySequence(string input) => Regex.Replace(input, @"[0-9]+", match =>
                                                                                              match.Value.PadLeft(10, '0'),
                                                                                              RegexOptions.None, TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// Builds a list like GetParameterList, but the database and map-file lookups use the Name0
        /// to Name4 arguments with an empty Name5, while the guards, the query and the family
        /// checks still use mName0, mName1 and mName2. Defaults go through float.TryParse with the
        /// current culture, so unparsable text yields 0 instead of throwing; the group comes from
        /// groupTypeColumn, and TempDefaultvalue, the OEM values and IsVisible are not set.
        /// </summary>
        public int GetParameterListForConvertSetting(string Name0, string Name1, string Name2, string Name3, string Name4, ref Dictionary<string, IParameter> NewConvSetCollection)
        {
            int ret = 0;
            string Name5 = string.Empty;
            Dictionary<string, IParameter> parameterCollection = new Dictionary<string, IParameter>();
            Dictionary<string, IParameter> parameterCollectionService = new Dictionary<string, IParameter>();

            if (!string.IsNullOrEmpty(mName0))
            {
                if (!string.IsNullOrEmpty(mName2))
                {
                    if (NewConvSetCollection != null)
                    {
                        string queryName = "";
                        mDYDAMgr.GetQuery(mName1, out queryName);

                        string databaseKey = string.Empty;
                        string mapFileKey = string.Empty;
                        string mapFileName = string.Empty;
                        string defaultValueColumn = string.Empty;
                        string dataTypeColumn = string.Empty;
                        string groupTypeColumn = string.Empty;
                        string readOnlyColumn = string.Empty;


                        if (mProductConfig.GetProductDatabase(Name0, Name1, Name2, Name3, Name4, Name5, Constants.DATABASE, out databaseKey) == Constants.RESULT_SUCCESS)
                        {
                            if (mProductConfig.GetProductConfigInfo(Name0, Constants.MAPFILE, Constants.KEY, Constants.VALUE, out mapFileKey) == Constants.RESULT_SUCCESS)
                            {
                                if (mProductConfig.GetProductConfigInfo(Name0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out mapFileName) == Constants.RESULT_SUCCESS)
                                {

                                    mMAPMgr.GetColumnName(mapFileName, Constants.DefaultvalueColumn, out defaultValueColumn);
                                    mMAPMgr.GetColumnName(mapFileName, Constants.DatatypeColumn, out dataTypeColumn);
                                    mMAPMgr.GetColumnName(mapFileName, Constants.GroupnameColumn, out groupTypeColumn);
                                    mMAPMgr.GetColumnName(mapFileName, Constants.ReadOnly, out readOnlyColumn);

                                    // Get the data rows from the Database and add to Global Parameter Collection
                                    DataTable dataTable = getData(queryName, databaseKey);

                                    if (dataTable != null)
                                    {
                                        if (dataTable.Rows.Count > 0)
                                        {
                                            for (int counter = 0; counter < dataTable.Rows.Count; counter++)
                                            {
                                                IParameter tmpParameter = new Parameter();
                                                string parameterKey = dataTable.Rows[counter][mapFileKey].ToString().Trim();
                                                float defaultValue = 0;
                                                float.TryParse(dataTable.Rows[counter][defaultValueColumn].ToString(), out defaultValue);
                                                string parameterGroup = dataTable.Rows[counter][groupTypeColumn].ToString().Trim();

                                                tmpParameter.Value = defaultValue;
                                                tmpParameter.DataType = dataTable.Rows[counter][dataTypeColumn].ToString();
                                                tmpParameter.ReadOnly = int.Parse((dataTable.Rows[counter][readOnlyColumn].ToString()));
                                                tmpParameter.IsFavourite = false;
                                                tmpParameter.IsPNURead = false;
                                                tmpParameter.SetDataRow(dataTable.Rows[counter]);
                                                if (mName0.ToUpper().Equals(Constants.RCM15_DEVICE_NAME0))
                                                {
                                                    tmpParameter.EngUnitUnigueId = int.Parse(dataTable.Rows[counter][Constants.UNIT_UNIQUE_ID].ToString());
                                                }
                                                // Repeated keys and the service-first merge behave
                                                // as in GetParameterList.
                                                if (mName0.ToUpper() != Constants.EKE1X)
                                                {
                                                    if ((parameterGroup != Constants.Service) && (parameterGroup != Constants.Serviceking))
                                                    {
                                                        if (!parameterCollection.ContainsKey(parameterKey))
                                                        {
                                                            parameterCollection.Add(parameterKey, tmpParameter);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        parameterCollectionService.Add(parameterKey, tmpParameter);
                                                    }
                                                }
                                                else
                                                {
                                                    parameterCollection.Add(parameterKey, tmpParameter);
                                                }
                                            }
                                            var concatCollection = parameterCollectionService.Concat(parameterCollection);

                                            NewConvSetCollection = concatCollection.ToDictionary(r => r.Key, r => r.Value);
                                            ret = Constants.RESULT_SUCCESS;
                                        }
                                        else
                                        {
                                            ret = Constants.ERROR_NODATA;
                                        }
                                    }
                                    else
                                    {
                                        ret = Constants.ERROR_NODATA;
                                    }
                                }
                                else
                                {
                                    ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                                }
                            }
                            else
                            {
                                ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                            }

                        }
                        else
                        {
                            ret = Constants.ERROR_DATABASE_MAPFILE_CONFIGURATION;
                        }
                    }
                    else
                    {
                        ret = Constants.DA_ERROR_PARAMETER_COLLECTION;
                    }
                }
                else
                {
                    ret = Constants.DA_ERROR_PRODUCT_VARIANT_EMPTY_OR_NULL;
                }
            }
            else
            {
                ret = Constants.DA_ERROR_PRODUCTFAMILY_EMPTY_OR_NULL;
            }
            return ret;
        }
    }
}
