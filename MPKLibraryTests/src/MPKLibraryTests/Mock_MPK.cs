/*
 * Holds fixed test data as public fields: connection settings, relative paths to XML files under
 * Mock_Data_MPK, and sets of Name0 to Name5 strings for several device families. It also holds
 * product-info dictionaries, and collections that are empty, null or prefilled. There are no
 * methods and no constructor. Every value comes from a field initializer, so each new instance
 * gets its own dictionaries and lists, and nothing is shared between instances.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MPKLibraryTests
{
    /// <summary>
    /// The class is internal, so only this test assembly can see it. All fields are public and
    /// writable, so any holder of an instance can replace or change them.
    /// </summary>
    internal class Mock_MPK
    {
        #region Variables
        /// <summary>
        /// These four strings only describe a serial connection; nothing in this class opens a
        /// port.
        /// </summary>
        public String MPK_MOCK_ConfigName = "ERC111A";
        public String MPK_MOCK_CommPort = "COM6";
        public String MPK_MOCK_CommName = "RS232ModbusRTU";
        public String MPK_MOCK_ProtocolName = "MODBUSRTUMASTER";

        /// <summary>
        /// Starts at -1, so it differs from the default 0 that MPK_MOCK_Result keeps until it is
        /// assigned.
        /// </summary>
        public int MPK_MOCK_Value = -1;
        public int MPK_MOCK_Result;
        public string MPK_MOCK_DeviceType = string.Empty;
        /// <summary>
        /// The column-name fields start as empty strings, not null.
        /// </summary>
        public string MPK_MOCK_mGroupColumnName = "";
        public string MPK_MOCK_mNameColumnName = "";
        public string MPK_MOCK_mDatatypeColumnName = "";
        public string MPK_MOCK_mEnumColumnName = "";
        public string MPK_MOCK_mUnitColumnName = "";
        public string MPK_MOCK_mMinColumnName = "";
        public string MPK_MOCK_mMaxColumnName = "";
        public string MPK_MOCK_mDefaultValueColumnName = "";
        public string MPK_MOCK_mReadOnlyColumnName = "";
        public string MPK_MOCK_mConfigName = "ERC";
        /// <summary>
        /// These are relative paths, so file APIs resolve them against the process working
        /// directory. The XML files must exist there when the tests run.
        /// </summary>
        public string MPK_MOCK_mConfigFilePath = "Mock_Data_MPK/ERC111A.xml";
        public string MPK_MOCK_mConfigFilePath_2X = "Mock_Data_MPK/ERC21X.xml";

        public string MPK_MOCK_mEnumParameterName = "";
        public string MPK_MOCK_mEnum = "";
        /// <summary>
        /// Each Name field lines up by index with its _2X twin. MPK_MOCK_mName1 matches
        /// MPK_MOCK_ConfigName, and MPK_MOCK_mName3 begins with the code in MPK_MOCK_mName2. "Not
        /// Used" in mName2_2X fills a slot that the second set leaves empty.
        /// </summary>
        public string MPK_MOCK_mName0 = "ERC11x";
        public string MPK_MOCK_mName0_2X = "ERC21x";
        public string MPK_MOCK_mName1 = "ERC111A";
        public string MPK_MOCK_mName1_2X = "ERC211";
        public string MPK_MOCK_mName2 = "080G3237";
        public string MPK_MOCK_mName2_2X = "Not Used";
        public string MPK_MOCK_mName3 = "080G3237-Standard(Blue LED without Buzzer)";
        public string MPK_MOCK_mName3_2X = "080G3454-(ERC211, 230V)";
        public string MPK_MOCK_mName4 = "3.06";
        public string MPK_MOCK_mName4_2X = "6.21";
        public string MPK_MOCK_mName5 = "PV01";
        public string MPK_MOCK_mName5_2X = "PV01";
        public string MPK_MOCK_mDescription = "";
        public string MPK_MOCK_mDefaultLocation = "";
        
        public string MPK_MOCK_UserName = "User";

        //EKC
        public string MPK_MOCK_EmptyXmlFile_SaveAs = "Mock_Data_MPK/EmptyXmlFile_SaveAs.xml";
        #endregion

        #region Variables EET
        /// <summary>
        /// The EET set follows the same Name0 to Name5 layout. mName3_EET and mName4_EET equal the
        /// CodeNumber and SWVersion entries of MPK_MOCK_ProductSpecificInfO_EET below.
        /// </summary>
        public string MPK_MOCK_mName0_EET = "EET";
        public string MPK_MOCK_mName1_EET = "EETc 11";
        public string MPK_MOCK_mName2_EET = "080N0012";
        public string MPK_MOCK_mName3_EET = "080N0012-EET Compact 1 Relay 120V";
        public string MPK_MOCK_mName4_EET = "1.22";

        public string MPK_MOCK_mName5_EET = "PV01";
        public string MPK_MOCK_ConfigFilePath_EET = "Mock_Data_MPK/EETc11.xml";
        public string MPK_MOCK_ParameterName_EET = "Sensor Type";

        public string MPK_MOCK_ParameterValue_EET = "0";
        /// <summary>
        /// Uses indexer initializer syntax, so a repeated key would overwrite silently instead of
        /// throwing. DatabaseVersion is present but blank.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfO_EET = new Dictionary<string, string>()
        {
            ["CodeNumber"] = "080N0012-EET Compact 1 Relay 120V",
            ["DatabaseVersion"] = "",
            ["SWVersion"] = "1.22",
            ["PVVersion"] = "PV01"
        };
        #endregion

        #region Variables EKC
        /// <summary>
        /// These are plain model-name strings and are not tied to any config path in this class.
        /// </summary>
        public string MPK_MOCK_ERC112C = "ERC112C";
        public string MPK_MOCK_ERC112D = "ERC112D";
        public string MPK_MOCK_ERC112DVSC = "ERC112D VSC";
        public string MPK_MOCK_ERC113C = "ERC113C";
        public string MPK_MOCK_ERC113D = "ERC113D";
        public string MPK_MOCK_ERC211 = "ERC211";
        public string MPK_MOCK_ERC213 = "ERC213";
        public string MPK_MOCK_ERC214 = "ERC214";
        public string MPK_MOCK_EETc21 = "EETc 21";
        public string MPK_MOCK_EETc12 = "EETc 12";
        public string MPK_MOCK_EETc22 = "EETc 22";
        public string MPK_MOCK_EETa2W = "EETa 2W";
        public string MPK_MOCK_EETa3W = "EETa 3W";
        /// <summary>
        /// These collections start empty. Each instance creates its own, so entries added in one
        /// test object do not appear in another.
        /// </summary>
        public Dictionary<string, float> MPK_MOCK_TempParameterCollection = new Dictionary<string, float>();
        public ConcurrentDictionary<string, IParameter> MPK_MOCK_ParameterCollection_Concurrent = new ConcurrentDictionary<string, IParameter>();
        public ObservableCollection<RPCAlarmData> MPK_MOCK_RPCHistoryAlarms = new ObservableCollection<RPCAlarmData>();
        public Dictionary<string, int> MPK_MOCK_QuicksettingValueCollection = new Dictionary<string, int>();
        public Dictionary<string, float> MPK_MOCK_deviceFileInfo = new Dictionary<string, float>();

        /// <summary>
        /// These repeat the EET values above verbatim under separate fields, so changing one set
        /// leaves the other unchanged.
        /// </summary>
        public string MPK_MOCK_mName1_EET_New = "EETc 11";
        public string MPK_MOCK_mName2_EET_New = "080N0012";
        public string MPK_MOCK_mName3_EET_New = "080N0012-EET Compact 1 Relay 120V";
        public string MPK_MOCK_mName4_EET_New = "1.22";
        public string MPK_MOCK_mName5_EET_New = "PV01";

        /// <summary>
        /// Name2 and Name5 hold the literal text "Not Used", not an empty string.
        /// </summary>
        public string MPK_MOCK_mName0_EKC_New = "EKC22x";
        public string MPK_MOCK_mName1_EKC_New = "EKC 223";
        public string MPK_MOCK_mName2_EKC_New = "Not Used";
        public string MPK_MOCK_mName3_EKC_New = "084B4053";
        public string MPK_MOCK_mName4_EKC_New = "1.06";
        public string MPK_MOCK_mName5_EKC_New = "Not Used";
        /// <summary>
        /// These are two separately constructed objects, so they are distinct references even when
        /// their contents match.
        /// </summary>
        public ConnectedDeviceInfo MPK_MOCK_ProjectInfo = new ConnectedDeviceInfo();
        public ConnectedDeviceInfo MPK_MOCK_ConnectedDeviceInfo = new ConnectedDeviceInfo();
        /// <summary>
        /// Uses Name0 to Name2 as keys, unlike the CodeNumber/DatabaseVersion/SWVersion/PVVersion
        /// keys of the other product-info dictionaries.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductInfo = new Dictionary<string, string>()
        {
            ["Name0"] = "EKE",
            ["Name1"] = "EKE 1A",
            ["Name2"] = "PV04"
        };
        public string MPK_MOCK_EET_ConfigFile = "Mock_Data_MPK/EETa_3W_PV02.xml";
        /// <summary>
        /// This info pairs with MPK_MOCK_ConfigFile_112D a few lines below.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfO_ERC112D = new Dictionary<string, string>()
            {
                ["CodeNumber"] = "080G3413-CFF(Blue LED with Buzzer)",
                ["DatabaseVersion"] = "",
                ["SWVersion"] = "9.33",
                ["PVVersion"] = "PV02"
            };
        public string MPK_MOCK_ConfigFile_112D = "Mock_Data_MPK/ERC112D_3413_pv02.xml";
        public string MPK_MOCK_EmptyXml_CreateNew = "Mock_Data_MPK/EmptyXml_createNew.xml";
        public string MPK_MOCK_User_Id = "User";
        public string MPK_MOCK_Alphabetics = "Welcome";
        public Dictionary<string, string> MPK_MOCK_m_ParameterCollection = new Dictionary<string, string>();
        #endregion

        #region IMPK
        /// <summary>
        /// Fields without an initializer keep their defaults: null for references and arrays, false
        /// for bool, and 0 for numbers. MPK_MOCK_Null_String and MPK_MOCK_mParameterCollection_Null
        /// stay null unless a caller assigns them.
        /// </summary>
        public IParameter MPK_MOCK_objIParameter;
        public IParameter MPK_MOCK_objIParameter_EET;
        public string MPK_MOCK_Parameter_S2_Configuration = "S2_Configuration";
        public string[] MPK_MOCK_Rule;
        public string MPK_MOCK_Parameter_Relay1Switch = "Relay 1 Switch";
        public string MPK_MOCK_ParameterName_EKC = "Params_o61Applmode";
        public bool MPK_MOCK_BoolResult;
        public string MPK_MOCK_Null_String;
        public Dictionary<string, IParameter> MPK_MOCK_mParameterCollection_Null;
        public Dictionary<string, IParameter> MPK_MOCK_ParameterCollection = new Dictionary<string, IParameter>();
        public List<string> MPK_MOCK_enumVisibility;
        public FirmwareData MPK_MOCK_FirmwareData;
        public IController MPK_MOCK_Controller;
        /// <summary>
        /// A uint defaults to 0.
        /// </summary>
        public uint MPK_MOCK_Value_6B;
        public IExtractCBK MPK_MOCK_ObjIExtractCBK;
        public object MPK_MOCK_ImageList;
        public List<string> MPK_MOCK_AttributeNames;
        public string MPK_MOCK_ParameterName_MainVoltage = "Main Voltage";
        public ConcurrentDictionary<string, IParameter> MPK_MOCK_WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
        /// <summary>
        /// MPK_MOCK_Empty_Float is 0f by default, while MPK_MOCK_Parameter_Value is 2f.
        /// </summary>
        public float MPK_MOCK_Empty_Float;
        public float MPK_MOCK_Parameter_Value = 2;
        /// <summary>
        /// Each entry is a single letter, a colon and a name. MPK_MOCK_NoRule_Data is left null,
        /// not an empty array.
        /// </summary>
        public string[] MPK_MOCK_Rule_Data = new string[] { "V:Evap Temp", "C:Condenser Temp" };
        public string[] MPK_MOCK_NoRule_Data;
        /// <summary>
        /// The casing differs: "INT" and "ENUM" are upper case, while "Double" and "Float" are
        /// mixed case. A case-sensitive comparison sees each exactly as written.
        /// </summary>
        public string MPK_MOCK_DataType_Int = "INT";
        public string MPK_MOCK_DataType_Double = "Double";
        public string MPK_MOCK_DataType_Float = "Float";
        public string MPK_MOCK_DataType_Enum = "ENUM";
        public string MPK_MOCK_Des = string.Empty;
        #endregion

        #region IMPKSupporter
        /// <summary>
        /// Both dictionaries are empty at construction but are separate instances, so filling one
        /// leaves the other empty.
        /// </summary>
        public Dictionary<string, IParameter> MPK_MOCK_mParameterCollection = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> MPK_MOCK_mParameterCollection_Empty = new Dictionary<string, IParameter>();
        public Dictionary<short, string> MPK_MOCK_GetUnitCollections_Result = new Dictionary<short, string>();
        /// <summary>
        /// Maps short keys 1 to 8 to unit text. MPK_MOCK_GetUnitCollections_Result starts empty,
        /// separate from this prefilled table.
        /// </summary>
        public Dictionary<short, string> MPK_MOCK_GetUnitCollections = new Dictionary<short, string>()
        {
            {1, "°C" },
            {2, "K" },
            {3, "sec" },
            {4, "min" },
            {5, "hour" },
            {6, "Degree" },
            {7, "Cycles" },
            {8, "V" }
        };
        public ConnectedDeviceInfo MPK_MOCK_connectedDeviceInfo = new ConnectedDeviceInfo();
        public bool MPK_MOCK_DeviceStatus = true;
        public string MPK_MOCK_Description = "ERC111A";
        public string MPK_MOCK_Description_EET = "EETc 11";
        /// <summary>
        /// The single CodeNumber value equals MPK_MOCK_mName2.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfo = new Dictionary<string, string>()
        {
            ["CodeNumber"] = "080G3237"
        };
        public string MPK_MOCK_ParameterValue = string.Empty;
        /// <summary>
        /// The PNU is a string, "3001", while its values form a one-element int array holding 1.
        /// </summary>
        public string MPK_MOCK_Bulk_PNU = "3001";
        public int[] MPK_MOCK_Bulk_PNU_Values = new int[] { 1 };
        public string MPK_MOCK_Empty_String = string.Empty;
        /// <summary>
        /// Has no keys at all. MPK_MOCK_ProductSpecificInfo_Data_EmptyValues has all four keys with
        /// blank values, so a lookup treats the two differently: a missing key versus an empty
        /// string.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfo_Empty = new Dictionary<string, string>()
        {

        };
        /// <summary>
        /// Only DatabaseVersion holds a value; the other three keys are blank.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfo_Data = new Dictionary<string, string>()
        {
            ["CodeNumber"] = "",
            ["DatabaseVersion"] = "2.58",
            ["SWVersion"] = "",
            ["PVVersion"] = ""
        };
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfo_Data_EmptyValues = new Dictionary<string, string>()
        {
            ["CodeNumber"] = "",
            ["DatabaseVersion"] = "",
            ["SWVersion"] = "",
            ["PVVersion"] = ""
        };
        /// <summary>
        /// The CodeNumber, SWVersion and PVVersion values match MPK_MOCK_mName3_2X,
        /// MPK_MOCK_mName4_2X and MPK_MOCK_mName5_2X.
        /// </summary>
        public Dictionary<string, string> MPK_MOCK_ProductSpecificInfo_2X = new Dictionary<string, string>()
        {
            ["CodeNumber"] = "080G3454-(ERC211, 230V)",
            ["DatabaseVersion"] = "2.02",
            ["SWVersion"] = "6.21",
            ["PVVersion"] = "PV01"
        };
        /// <summary>
        /// Equals MPK_MOCK_mName5 and MPK_MOCK_mName5_2X, both "PV01".
        /// </summary>
        public string MPK_MOCK_VersionNo = "PV01";
        #endregion
    }
}
