/*
 * Holds a fixed set of values in public writable fields: device name strings in matching and
 * mismatching sets, three negative integer codes, relative file paths, key/value dictionaries,
 * enum description strings and unit labels. Nothing here is computed. Every value comes from a
 * field initializer, and the empty constructor adds nothing, so each new instance starts from the
 * same values. Fields with no initializer start as null, zero or false. Anything that shares one
 * instance sees every change made to its fields, while each new instance gets its own dictionaries
 * and collections.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dorrevia.Framework;

namespace ERCLibraryTests
{
    /// <summary>
    /// Field initializers run in declaration order each time an instance is created, before the
    /// constructor body. None of them reads another field, so reordering them changes no value. No
    /// field is static, readonly or const, so any caller holding an instance can reassign any
    /// value.
    /// </summary>
    public class Mock_ERC
    {
        /// <summary>
        /// Starts at 0 and is never set here. The other int fields without an initializer, such as
        /// ERC_MOCK_Variable_Int and ERC_MOCK_Empty_Value, also start at 0.
        /// </summary>
        public int ERC_MOCK_Result;
        /// <summary>
        /// Each instance builds its own object through the parameterless constructor. This field,
        /// ERC_MOCK_ConnectedDeviceInfo and ERC_MOCK_connectedDeviceInfo further down (whose name
        /// differs only by case) therefore refer to three separate objects until a caller assigns
        /// one to another.
        /// </summary>
        public ConnectedDeviceInfo ERC_MOCK_ProjectInfo = new ConnectedDeviceInfo();
        public ConnectedDeviceInfo ERC_MOCK_ConnectedDeviceInfo = new ConnectedDeviceInfo();
        /// <summary>
        /// Keys Name0 to Name3 hold the same strings as ERC_MOCK_Name0 to ERC_MOCK_Name3 below, but
        /// independently. Reassigning one of those string fields later does not update this
        /// dictionary. The dictionary has no Name4 or Name5 key.
        /// </summary>
        public Dictionary<string, string> EKE_MOCK_ProductInfo = new Dictionary<string, string>() {
            { "Name0", "ERC11x" },
            { "Name1", "ERC111A" },
            { "Name2", "080G3237" },
            { "Name3", "080G3237-Standard(Blue LED without Buzzer)" }
        };
        /// <summary>
        /// The Name2 value is the prefix of the Name3 value up to the first hyphen: "080G3237"
        /// followed by "-Standard(...)". The _MISMATCH set and both WS sets below keep the same
        /// prefix relation between their Name2 and Name3 values.
        /// </summary>
        public string ERC_MOCK_Name0 = "ERC11x";
        public string ERC_MOCK_Name1 = "ERC111A";
        public string ERC_MOCK_Name2 = "080G3237";
        public string ERC_MOCK_Name3 = "080G3237-Standard(Blue LED without Buzzer)";
        public string ERC_MOCK_Name4 = "3.06";
        public string ERC_MOCK_Name5 = "PV01";
        /// <summary>
        /// Each _MISMATCH field holds a value unequal to the same-numbered field above, so an
        /// ordinal string comparison of any field with its _MISMATCH twin is false. Name0 and Name1
        /// share one mismatch string.
        /// </summary>
        public string ERC_MOCK_Name0_MISMATCH = "ERC112C";
        public string ERC_MOCK_Name1_MISMATCH = "ERC112C";
        public string ERC_MOCK_Name2_MISMATCH = "080G3224";
        public string ERC_MOCK_Name3_MISMATCH = "080G3224-CFF(Blue LED without Buzzer)";
        public string ERC_MOCK_Name4_MISMATCH = "3.17";
        public string ERC_MOCK_Name5_MISMATCH = "6.13";
        /// <summary>
        /// Three distinct negative integers stored as ordinary fields rather than constants, so
        /// they can be compared against but can also be overwritten at run time.
        /// </summary>
        public int NAME_SWVERSIONMISMATCH = -804;
        public int COMPATIBLE_ERROR = -800;
        public int CN_ERROR = -803;
        public string WS_MOCK_Name0 = "ERC21X";
        public string WS_MOCK_Name1 = "ERC211";
        public string WS_MOCK_Name2 = "080G3293";
        public string WS_MOCK_Name3 = "080G3293-(Red LED,230V,Single/Multi Pack)";
        /// <summary>
        /// Holds only the part of WS_MOCK_Name3 before the hyphen, so it equals WS_MOCK_Name2
        /// rather than WS_MOCK_Name3.
        /// </summary>
        public string WS_MOCK_ONLINE_Name3 = "080G3293";
        public string WS_MOCK_Name1_MISMATCH = "ERC213";
        public string WS_MOCK_Name2_MISMATCH = "080G3291";
        public string WS_MOCK_Name3_MISMATCH = "080G3291-(Red LED,115V,Single/Multi Pack)";
        public string MPK_MOCK_Name0 = "MPK";
        public string EETC_MOCK_Name0 = "EET";
        public string EETC_MOCK_Name1 = "EETc 11";
        /// <summary>
        /// In the EETC set, Name2 is the literal text "Not Used" rather than a prefix of Name3.
        /// </summary>
        public string EETC_MOCK_Name2 = "Not Used";
        public string EETC_MOCK_Name3 = "080N0012-EET Compact 1 Relay 120V";
        public string EETC_MOCK_Name4 = "1.22";
        /// <summary>
        /// The Name2 and Name4 mismatch values equal their non-mismatch counterparts, so between
        /// the two EETC sets only Name1 and Name3 differ.
        /// </summary>
        public string EETC_MOCK_Name1_MISMATCH = "EETc 12";
        public string EETC_MOCK_Name2_MISMATCH = "Not Used";
        public string EETC_MOCK_Name3_MISMATCH = "080N0010-EET Compact 1 Relay 230V";
        public string EETC_MOCK_Name4_MISMATCH = "1.22";
        /// <summary>
        /// Apart from EKE_MOCK_Name0 and ERC_MOCK_ConfigName, the fields from here to
        /// ERC_MOCK_Wrong hold null (reference types), 0 (int and float) or false (bool) until a
        /// caller assigns them. The _Null names match that starting state, but nothing keeps those
        /// fields null.
        /// </summary>
        public Dictionary<string, IParameter> ERC_MOCK_mParameterCollection_Null;
        public Dictionary<string, IParameter> ERC_MOCK_mParameterCollection_Null_Open;
        public string EKE_MOCK_Name0 = "EKE";
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Null;
        public string[] ERC_MOCK_attributeValue;
        public string ERC_MOCK_mDeviceKey;
        public string ERC_MOCK_Null_String;
        public IParameter ERC_MOCK_objIParameter;
        public IParameter ERC_MOCK_parameterSource;
        public object ERC_MOCK_ImageList;
        public float ERC_MOCK_ParameterValue;
        public string ERC_MOCK_ConfigName = "ERC111A";
        public int ERC_MOCK_Variable_Int;
        public int ERC_MOCK_Empty_Value;
        public string ERC_MOCK_OutputValue;
        public string[] ERC_MOCK_Rule;
        public string[] ERC_MOCK_NoRule_Data;
        public bool ERC_MOCK_BoolResult;
        public bool ERC_MOCK_Wrong;

        /// <summary>
        /// Four separate empty dictionaries that use the default case-sensitive ordinal string
        /// comparer. Add throws ArgumentException for a key that is already present, while the
        /// indexer replaces the value. ERC_MOCK_ParameterCollection_Empty yields nothing when
        /// enumerated, whereas enumerating the null ERC_MOCK_mParameterCollection_Null throws
        /// NullReferenceException.
        /// </summary>
        public Dictionary<string, IParameter> ERC_MOCK_ParameterCollection = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> ERC_MOCK_ParameterCollection_Open = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> ERC_MOCK_ParameterCollection_Empty = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> ERC_MOCK_mParameterCollection = new Dictionary<string, IParameter>();

        /// <summary>
        /// All paths are relative and use forward slashes, which .NET accepts as a separator on
        /// every platform. File APIs resolve them against the process's current working directory,
        /// so they reach the intended files only when the process runs from the directory that
        /// holds Mock_Data_ERC.
        /// </summary>
        public string ERC_MOCK_ConfigFilePath = "Mock_Data_ERC/ERC111A.xml";
        /// <summary>
        /// Holds the same path as ERC_MOCK_TxtFile. Likewise, ERC_MOCK_ConfigFilePath matches
        /// ERC_MOCK_mConfigFilePath, and ERC_MOCK_ConfigFilePath_2X matches
        /// ERC_MOCK_mConfigFilePath_2X. Each is a separate field, so reassigning one leaves its
        /// twin unchanged.
        /// </summary>
        public string ERC_MOCK_CreateNewConfigFile = "Mock_Data_ERC/TxtFile.txt";
        public string ERC_MOCK_ConfigFilePath_111A = "Mock_Data_ERC/ERC111A_imperial.xml";
        public string ERC_MOCK_ProductConfigFile = "Mock_Data_ERC/ProductConfig.xml";
        public string ERC_MOCK_Modified_ERC1x = "Mock_Data_ERC/Modified_ERC1x.xml";
        public string ERC_MOCK_XmlFile_ERC1x = "Mock_Data_ERC/ERC111x.xml";
        public string ERC_MOCK_ConfigFilePath_2X = "Mock_Data_ERC/ERC21X.xml";
        public string ERC_MOCK_XmlFile = "Mock_Data_ERC/ERC211.xml";
        public string ERC_MOCK_ConfigFilePath_EET = "Mock_Data_ERC/EETc11.xml";
        public string ERC_MOCK_Modified_ConfigPath = "Mock_Data_ERC/ERC111A_Modified.xml";
        public string ERC_MOCK_ERCExtensionFile = "Mock_Data_ERC/3237.erc";
        /// <summary>
        /// Unlike every other path here, its directory segment is Mock_Dat rather than
        /// Mock_Data_ERC.
        /// </summary>
        public string ERC_MOCK_WrongDirectory = "Mock_Dat/E.xml";
        public string ERC_MOCK_WrongFilePath = "Mock_Data_ERC/E.xml";
        public string ERC_MOCK_WrongFilePath_AutoSave = "Mock_Data_ERC/ABCDEFG1s3.xml";
        public string ERC_MOCK_Description = "ERC111A";
        public string ERC_MOCK_TxtFile = "Mock_Data_ERC/TxtFile.txt";
        public string ERC_MOCK_TxtFile_Open = "Mock_Data_ERC/TxtFile_Open.txt";
        public string ERC_MOCK_TxtFile_SaveAs = "Mock_Data_ERC/txtfile_saveas.txt";
        public string ERC_MOCK_EmptyXmlFile = "Mock_Data_ERC/EmptyXml.xml";
        public string ERC_MOCK_EmptyXmlFile_Open = "Mock_Data_ERC/Empty.xml";
        public string ERC_MOCK_PdfFile = "Mock_Data_ERC/Angular.pdf";
        public string ERC_MOCK_EmptyXmlFile_SaveAs = "Mock_Data_ERC/EmptyXmlFile_SaveAs.xml";

        /// <summary>
        /// These four single-entry CodeNumber maps have equal contents but are distinct objects, so
        /// adding to or removing from one leaves the others unchanged. Their CodeNumber equals
        /// ERC_MOCK_Name2, not the longer Name3 form used by ERC_MOCK_ProductSpecificInfo_Data.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfoIf = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_If = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Int = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" }
        };
        /// <summary>
        /// CodeNumber holds the Name3 form, and SWVersion and PVVersion equal ERC_MOCK_Name4 and
        /// ERC_MOCK_Name5. Lookups need the exact key spelling, because the default comparer is
        /// case-sensitive. "DatabaseVersion" here has no space, while the primary maps below use
        /// "Database Version".
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Data = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237-Standard(Blue LED without Buzzer)" },
            { "DatabaseVersion", "2.58" },
            { "SWVersion", "3.06" },
            { "PVVersion", "PV01" }
        };
        /// <summary>
        /// Empty but not null: Count is 0 and TryGetValue returns false for every key.
        /// ERC_MOCK_ProductSpecificInfo_Null, by contrast, is null itself.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Empty = new Dictionary<string, string>();
        /// <summary>
        /// Same four entries as ERC_MOCK_ProductSpecificInfo_Data, plus a Description key whose
        /// value is an empty string. ContainsKey("Description") is therefore true even though the
        /// value is empty.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Data_1X = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237-Standard(Blue LED without Buzzer)" },
            { "DatabaseVersion", "2.58" },
            { "SWVersion", "3.06" },
            { "PVVersion", "PV01" },
            { "Description", "" }
        };
        /// <summary>
        /// The 1X accessory map uses Front panel and Buzzer keys. The 2X accessory map uses Front
        /// panel and Kit, and the 21X pair adds Pack. Enumerating the maps gives a different key
        /// set for each family.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Accessary_1X = new Dictionary<string, string>()
        {
            { "Front panel", "Blue LED" },
            { "Buzzer", "without Buzze" },
        };
        /// <summary>
        /// The primary maps form a series. 1C adds Current ratings RL2 and RL3 to the 1X keys, and
        /// 1D adds RL4 as well, giving 6, 8 and 9 entries. The 2X, 2C and 2D maps repeat that
        /// layout with database version 2.02 instead of 2.58 and an empty Software value.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Primary_1X = new Dictionary<string, string>()
        {
            { "Main supply", "" },
            { "Software", "Standard" },
            { "Current ratings RL1", "" },
            { "Customer no (Label)", "" },
            { "Customer no (Box Label)", "" },
            { "Database Version", "2.58" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Primary_1C = new Dictionary<string, string>()
        {
            { "Main supply", "" },
            { "Software", "Standard" },
            { "Current ratings RL1", "" },
            { "Current ratings RL2", "" },
            { "Current ratings RL3", "" },
            { "Customer no (Label)", "" },
            { "Customer no (Box Label)", "" },
            { "Database Version", "2.58" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Primary_1D = new Dictionary<string, string>()
        {
            { "Main supply", "" },
            { "Software", "Standard" },
            { "Current ratings RL1", "" },
            { "Current ratings RL2", "" },
            { "Current ratings RL3", "" },
            { "Current ratings RL4", "" },
            { "Customer no (Label)", "" },
            { "Customer no (Box Label)", "" },
            { "Database Version", "2.58" }
        };
        /// <summary>
        /// Main supply starts with a space, so an exact comparison with "230V" fails unless the
        /// value is trimmed first.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Primary_2X = new Dictionary<string, string>()
        {
            { "Main supply", " 230V" },
            { "Software", "" },
            { "Current ratings RL1", "" },
            { "Customer no (Label)", "" },
            { "Customer no (Box Label)", "" },
            { "Database Version", "2.02" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Primary_2C = new Dictionary<string, string>()
        {
            { "Main supply", " 230V" },
            { "Software", "" },
            { "Current ratings RL1", "" },
            { "Current ratings RL2", "" },
            { "Current ratings RL3", "" },
            { "Customer no (Label)", "" },
            { "Customer no (Box Label)", "" },
            { "Database Version", "2.02" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Primary_2D = new Dictionary<string, string>()
        {
            { "Main supply", " 230V" },
            { "Software", "" },
            { "Current ratings RL1", "" },
            { "Current ratings RL2", "" },
            { "Current ratings RL3", "" },
            { "Current ratings RL4", "" },
            { "Customer no (Label)", "" },
            { "Customer no (Box Label)", "" },
            { "Database Version", "2.02" }
        };
        /// <summary>
        /// This map and ERC_MOCK_ProductSpecificInf below start empty and hold only what a caller
        /// adds.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductInfo = new Dictionary<string, string>();

        public Dictionary<string, string> ERC_MOCK_ProductSpecificInf = new Dictionary<string, string>();
        /// <summary>
        /// DatabaseVersion is present with an empty value, so a lookup succeeds and returns ""
        /// rather than failing. CodeNumber and SWVersion equal ERC_MOCK_mName3_EET and
        /// ERC_MOCK_mName4_EET.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfO_EET = new Dictionary<string, string>()
        {
            { "CodeNumber", "080N0012-EET Compact 1 Relay 120V" },
            { "DatabaseVersion", "" },
            { "SWVersion", "1.22" },
            { "PVVersion", "PV01" }
        };
        /// <summary>
        /// This map and the _checkUnsupported map below have the same keys and differ only in
        /// SWVersion: 6.21 here, 6.28 there.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInf_2X = new Dictionary<string, string>()
        {
            { "PVVersion", "PV01" },
            { "CodeNumber", "080G3454-(ERC211, 230V)" },
            { "SWVersion", "6.21" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInf_2X_checkUnsupported = new Dictionary<string, string>()
        {
            { "PVVersion", "PV01" },
            { "CodeNumber", "080G3454-(ERC211, 230V)" },
            { "SWVersion", "6.28" }
        };
        /// <summary>
        /// Adds DatabaseVersion to the 2X values. The _Applicaton variant adds an Application entry
        /// on top, while ERC_MOCK_ProductInfo_Data_2XX holds an Application key with an empty
        /// value.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_2X = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3454-(ERC211, 230V)" },
            { "DatabaseVersion", "2.02" },
            { "SWVersion", "6.21" },
            { "PVVersion", "PV01" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_2X_Applicaton = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3454-(ERC211, 230V)" },
            { "DatabaseVersion", "2.02" },
            { "SWVersion", "6.21" },
            { "PVVersion", "PV01" },
            { "Application", "App2" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Data_2X = new Dictionary<string, string>()
        {
            { "PVVersion", "PV01" },
            { "CodeNumber", "080G3454-(ERC211, 230V)" },
            { "DatabaseVersion", "2.02" },
            { "SWVersion", "6.21" },
            { "Description", "" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Data_2XX = new Dictionary<string, string>()
        {
            { "PVVersion", "PV01" },
            { "CodeNumber", "080G3454-(ERC211, 230V)" },
            { "DatabaseVersion", "2.02" },
            { "SWVersion", "6.21" },
            { "Application", "" },
            { "Description", "" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Accessary_2X = new Dictionary<string, string>()
        {
            { "Front panel", "ERC211" },
            { "Kit", "No" }
        };
        /// <summary>
        /// The 21X and 211X data maps differ only in CodeNumber, whose text includes KIT in the
        /// first and not in the second. Their accessory maps below mirror that, with Kit set to Yes
        /// and No.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Data_21X = new Dictionary<string, string>()
        {
            { "PVVersion", "PV01" },
            { "CodeNumber", "080G3265-(Red LED,230V,KIT,Single/Multi Pack)" },
            { "DatabaseVersion", "2.02" },
            { "SWVersion", "6.21" },
            { "Description", "" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Data_211X = new Dictionary<string, string>()
        {
            { "PVVersion", "PV01" },
            { "CodeNumber", "080G3265-(Red LED,230V,Single/Multi Pack)" },
            { "DatabaseVersion", "2.02" },
            { "SWVersion", "6.21" },
            { "Description", "" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Accessary_21X = new Dictionary<string, string>()
        {
            { "Front panel", "Red LED" },
            { "Kit", "Yes" },
            { "Pack", "Single/Multi Pack" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductInfo_Accessary_211X = new Dictionary<string, string>()
        {
            { "Front panel", "Red LED" },
            { "Kit", "No" },
            { "Pack", "Single/Multi Pack" }
        };

        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Info = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" }
        };
        /// <summary>
        /// Open and Open_GetVersion hold the same three key/value pairs written in a different
        /// order. A key lookup returns the same value from either map.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Open = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" },
            { "SWVersion", "3.06" },
            { "PVVersion", "PV01" }
        };
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfo_Open_GetVersion = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3237" },
            { "PVVersion", "PV01" },
            { "SWVersion", "3.06" }
        };
        /// <summary>
        /// Each instance gets its own object from the parameterless constructor.
        /// </summary>
        public FirmwareData ERC_MOCK_FirmwareData = new FirmwareData();

        /// <summary>
        /// The nine column-name fields start as empty strings, not null, so string members can be
        /// called on them without a null check.
        /// </summary>
        public string ERC_MOCK_mGroupColumnName = "";
        public string ERC_MOCK_mNameColumnName = "";
        public string ERC_MOCK_mDatatypeColumnName = "";
        public string ERC_MOCK_mEnumColumnName = "";
        public string ERC_MOCK_mUnitColumnName = "";
        public string ERC_MOCK_mMinColumnName = "";
        public string ERC_MOCK_mMaxColumnName = "";
        public string ERC_MOCK_mDefaultValueColumnName = "";
        public string ERC_MOCK_mReadOnlyColumnName = "";

        /// <summary>
        /// Holds a shorter value than ERC_MOCK_ConfigName, which equals ERC_MOCK_Name1.
        /// </summary>
        public string ERC_MOCK_mConfigName = "ERC";
        public string ERC_MOCK_mConfigFilePath = "Mock_Data_ERC/ERC111A.xml";
        public string ERC_MOCK_mConfigFilePath_2X = "Mock_Data_ERC/ERC21X.xml";
        public string ERC_MOCK_Erc_FilePath = "Mock_Data_ERC/3237_UnitTest.erc";

        public byte[] ERC_MOCK_DataBuckets;
        public string ERC_MOCK_mEnumParameterName = "";
        public string ERC_MOCK_mEnum = "";

        /// <summary>
        /// Three parallel sets, told apart by suffix (none, _2X and _EET), each running from Name0
        /// to Name5. The base and _EET sets keep Name2 as the prefix of Name3, for example
        /// "080N0012" before "-EET Compact...". Name2_2X is the literal "Not Used".
        /// </summary>
        public string ERC_MOCK_mName0 = "ERC11x";
        /// <summary>
        /// Ends in a lower-case x while WS_MOCK_Name0 ends in an upper-case X, so an ordinal
        /// comparison of the two is false.
        /// </summary>
        public string ERC_MOCK_mName0_2X = "ERC21x";
        public string ERC_MOCK_mName0_EET = "EET";
        public string ERC_MOCK_mName1 = "ERC111A";
        public string ERC_MOCK_mName1_2X = "ERC211";
        public string ERC_MOCK_mName1_EET = "EETc 11";
        public string ERC_MOCK_mName2 = "080G3237";
        public string ERC_MOCK_mName2_2X = "Not Used";
        public string ERC_MOCK_mName2_EET = "080N0012";
        public string ERC_MOCK_mName3 = "080G3237-Standard(Blue LED without Buzzer)";
        public string ERC_MOCK_mName3_2X = "080G3454-(ERC211, 230V)";
        public string ERC_MOCK_mName3_EET = "080N0012-EET Compact 1 Relay 120V";
        public string ERC_MOCK_mName4 = "3.06";
        public string ERC_MOCK_mName4_2X = "6.21";
        public string ERC_MOCK_mName4_EET = "1.22";
        public string ERC_MOCK_mName5 = "PV01";
        /// <summary>
        /// The base, _2X and _EET sets all use PV01. PV03, PV02 and PV07 sit in separate fields
        /// named by suffix.
        /// </summary>
        public string ERC_MOCK_mName5_D = "PV03";
        public string ERC_MOCK_mName5_VSC = "PV02";
        public string ERC_MOCK_mName5_214 = "PV07";
        public string ERC_MOCK_mName5_2X = "PV01";
        public string ERC_MOCK_mName5_EET = "PV01";
        public string ERC_MOCK_mDescription = "";
        public string ERC_MOCK_mDefaultLocation = "";
        public string ERC_MOCK_UserName = "User";
        /// <summary>
        /// string.Empty and "" are equal strings, so this field compares equal to
        /// ERC_MOCK_mDescription and the other empty-string fields.
        /// </summary>
        public string ERC_MOCK_Empty_String = string.Empty;


        public string ERC_MOCK_ParameterName_ERC = "OEM Code Low";
        public string ERC_MOCK_ParameterValue_ERC = "1";
        public string ERC_MOCK_ParameterName_ERC2X = "Main switch";
        public string ERC_MOCK_ParameterValue_ERC2X = "2";
        public string ERC_MOCK_ParameterName_EET = "Sensor Type";
        public string ERC_MOCK_ParameterValue_EET = "0";
        public string ERC_MOCK_ParameterName_ERC_Enum = "S1 Config";
        public string ERC_MOCK_ParameterName_Bit = "DOs Status (Relay 1)";
        public string ERC_MOCK_ParameterName_MainVoltage = "Main Voltage";
        public string ERC_MOCK_Enum = string.Empty;
        public string ERC_MOCK_Device = string.Empty;
        public string ERC_MOCK_VersionNo = "PV01";
        public int ERC_MOCK_Value = -1;
        public int ERC_MOCK_ScaleValue = 1;
        public string ERC_MOCK_InputValue = "0";
        public string ERC_MOCK_Parameter_Operatingmode = "Operating_mode";
        public string ERC_MOCK_Parameter_S2_Configuration = "S2_Configuration";
        /// <summary>
        /// Enum descriptions are comma-separated entries shaped index:label. The operating-mode and
        /// relay strings have two parts per entry. Others add a third colon-separated image file
        /// name: "2:Con:Con.png" splits on ':' into index 2, label Con and file Con.png. A parser
        /// must accept both shapes.
        /// </summary>
        public string ERC_MOCK_Parameter_Operatingmode_Enum = "0:Manual Mode,1:Normal Mode";
        public string ERC_MOCK_Parameter_LowestTemperatureLimit = "Lowest Temperature Limit";
        public string ERC_MOCK_Parameter_Relay1Switch = "Relay 1 Switch";
        public string ERC_MOCK_Parameter_Relay1Switch_Enum = "0:Off,1:On";

        public string ERC_MOCK_Parameter_AccessSetpoint = "Access Set point";
        /// <summary>
        /// Gives four entries with indices 0 to 3. The label for index 0 is two hyphens, so
        /// splitting that entry on ':' still yields two parts.
        /// </summary>
        public string ERC_MOCK_Parameter_AccessSetpoint_Enum = "0:--,1:WO,2:RO,3:RW";
        public string ERC_MOCK_Parameter_Tempsensortodisplay = "Temp sensor to display";
        public string ERC_MOCK_Parameter_Tempsensortodisplay_Enum = "0:Sco:Sco.png,1:EuA:EuA.png,2:Con:Con.png,3:AuS:Aus.png,4:SPt:SPt.png";
        public string ERC_MOCK_Parameter_Button1ShortConfig = "Button 1 Short Config";
        /// <summary>
        /// Some entries carry extra whitespace inside the literal. The labels " tP" and " tn" begin
        /// with a space, and the diP and din file names end in a no-break space, U+00A0.
        /// String.Trim removes both kinds, but exact comparisons see them.
        /// </summary>
        public string ERC_MOCK_Parameter_Button1ShortConfig_Enum = "0:noP:noP.png,1: tP:tP.png,2: tn:tn.png,3:dEF:dEF.png,4:SuP:SuP.png,5:diP:diP.png\u00A0,6:din:din.png\u00A0,7:CFA:CFA.png";
        public string ERC_MOCK_Parameter_MODBUSSafety = "MODBUS Safety";
        /// <summary>
        /// The yES label ends in a space, so splitting on ',' and then ':' returns "yES " unless
        /// the result is trimmed.
        /// </summary>
        public string ERC_MOCK_Parameter_MODBUSSafety_Enum = "0:no,1:yES ";
        /// <summary>
        /// The type names differ in case ("INT" and "ENUM" against "Double" and "Float"), so
        /// ordinal matching against them depends on exact case.
        /// </summary>
        public string ERC_MOCK_DataType_Int = "INT";
        public string ERC_MOCK_DataType_Double = "Double";
        public string ERC_MOCK_DataType_Float = "Float";
        public string ERC_MOCK_DataType_Enum = "ENUM";
        /// <summary>
        /// Two entries in code:text form, each with one letter before the colon. Splitting either
        /// on ':' gives two parts.
        /// </summary>
        public string[] ERC_MOCK_Rule_Data = new string[2] { "V:Evap Temp", "C:Condenser Temp" };
        public string ERC_MOCK_Parameter_S2Configuration = "S2 Configuration";
        public float ERC_MOCK_Parameter_Value = 2;
        /// <summary>
        /// ConcurrentDictionary allows reads and writes from several threads without outside
        /// locking, unlike the Dictionary fields. TryAdd returns false on a duplicate key instead
        /// of throwing.
        /// </summary>
        public ConcurrentDictionary<string, IParameter> ERC_MOCK_WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
        public string ERC_MOCK_FullCodeNumber = string.Empty;
        public string ERC_MOCK_FullCodeNumber_Empty = string.Empty;
        /// <summary>
        /// Each full code number is a file name. ERC1X is ERC_MOCK_mName2 plus ".xml", and ERC2X is
        /// the part of ERC_MOCK_mName3_2X before the hyphen plus ".xml".
        /// </summary>
        public string ERC_MOCK_FullCodeNumber_ERC1X = "080G3237.xml";
        public string ERC_MOCK_FullCodeNumber_ERC2X = "080G3454.xml";
        public string ERC_MOCK_FullCodeNumber_EET = "080G0012.xml";
        public IExtractCBK ERC_MOCK_ObjIExtractCBK;

        public string ERC_MOCK_Parameter_RelayStatusinServiceMode = "Relay Status in Service Mode";
        public string ERC_MOCK_Parameter_Relay2Switch = "Relay 2 Switch";
        public string ERC_MOCK_Parameter_Relay3Switch = "Relay 3 Switch";
        /// <summary>
        /// The three keys equal ERC_MOCK_Parameter_Relay1Switch, Relay2Switch and Relay3Switch in
        /// that order, so indices 0 to 2 line up with relays 1 to 3.
        /// </summary>
        public string[] ERC_MOCK_ParameterKeys = new string[3] { "Relay 1 Switch", "Relay 2 Switch", "Relay 3 Switch" };
        public string ERC_MOCK_Bulk_PNU = "3001";
        /// <summary>
        /// One value for the single PNU held in ERC_MOCK_Bulk_PNU.
        /// </summary>
        public int[] ERC_MOCK_Bulk_PNU_Values = new int[1] { 1 };
        public string ERC_MOCK_CommPort = "COM6";
        public string ERC_MOCK_CommName = "RS232ModbusRTU";
        public string ERC_MOCK_ProtocolName = "MODBUSRTUMASTER";
        public string ERC_MOCK_DeviceType = string.Empty;
        public ConnectedDeviceInfo ERC_MOCK_connectedDeviceInfo = new ConnectedDeviceInfo();
        public bool ERC_MOCK_DeviceStatus = true;
        public uint ERC_MOCK_Value_Uint = 1;
        public string ERC_MOCK_Parameter_Value_Read = string.Empty;
        public IController ERC_MOCK_Controller;
        /// <summary>
        /// Contains the degree sign U+00B0, so the source file's encoding must preserve that
        /// character for the literal to keep its value.
        /// </summary>
        public string ERC_MOCK_Celsius = "°C";
        public string ERC_MOCK_Kelvin = "K";
        public string ERC_MOCK_Second = "sec";
        public string ERC_MOCK_Hour = "hour";
        public string ERC_MOCK_Minute = "min";
        public string ERC_MOCK_Degree = "Degree";
        public string ERC_MOCK_Cycles = "Cycles";
        public string ERC_MOCK_V = "V";
        public string ERC_MOCK_ERC111 = "ERC111";
        public string ERC_MOCK_ERC112 = "ERC112";
        public string ERC_MOCK_ERC113 = "ERC113";
        public string ERC_MOCK_ERC211 = "ERC211";
        public string ERC_MOCK_ERC213 = "ERC213";
        public string ERC_MOCK_ERC214 = "ERC214";
        public string ERC_MOCK_EETc21 = "EETc 21";
        public string ERC_MOCK_EETc12 = "EETc 12";
        public string ERC_MOCK_EETc22 = "EETc 22";
        public string ERC_MOCK_EETa2W = "EETa 2W";
        public string ERC_MOCK_EETa3W = "EETa 3W";
        public string ERC_MOCK_WrongParameter_ERC111A = "Mock_Data_ERC/ERC11A_WrongParameter.xml";
        public string ERC_MOCK_ERC_Imperial = "Mock_Data_ERC/3237_Imperial.erc";
        public string ERC_MOCK_ERc = "Mock_Data_ERC/ERc.erc";
        public string ERC_MOCK_ERC_Modified = "Mock_Data_ERC/ERc_E.erc";
        public string ERC_MOCK_On = "On";
        public string ERC_MOCK_Off = "Off";
        public bool ERC_MOCK_Correct = true;
        /// <summary>
        /// Starts with no entries, as does ERC_MOCK_DeviceFileInfo below.
        /// </summary>
        public Dictionary<string, float> ERC_MOCK_TempParameterCollection = new Dictionary<string, float>();
        /// <summary>
        /// Starts null, unlike the list fields below, so calling Add on it throws
        /// NullReferenceException until a list is assigned.
        /// </summary>
        public List<string> ERC_MOCK_AttributeNames;

        // Alarms & RPC
        public string ERC_MOCK_Group_Alarms = "Alarms";
        public string ERC_MOCK_Group_Service = "Service";
        public string ERC_MOCK_Group_General = "General";

        /// <summary>
        /// A List raises no change notifications, while ERC_MOCK_RPCActiveAlarms_Observerable below
        /// raises CollectionChanged on each add, remove or clear.
        /// </summary>
        public List<RPCAlarmData> ERC_MOCK_RPCActiveAlarms = new List<RPCAlarmData>();


        // Quicksettings
        public ConcurrentDictionary<string, IParameter> ERC_MOCK_ParameterCollection_Concurrent = new ConcurrentDictionary<string, IParameter>();
        /// <summary>
        /// Maps names to int values and starts empty.
        /// </summary>
        public Dictionary<string, int> ERC_MOCK_QuicksettingValueCollection = new Dictionary<string, int>();

        public Dictionary<string, float> ERC_MOCK_DeviceFileInfo = new Dictionary<string, float>();

        public string ERC_MOCK_ERCFile_ERC112C = "Mock_Data_ERC/3239.erc";
        public string ERC_MOCK_ERCFile_ERC112D = "Mock_Data_ERC/3415.erc";
        public string ERC_MOCK_ERCFile_ERC112D_VSC = "Mock_Data_ERC/3414.erc";
        public string ERC_MOCK_ERCFile_ERC113C = "Mock_Data_ERC/3254.erc";
        public string ERC_MOCK_ERCFile_ERC113D = "Mock_Data_ERC/3423.erc";
        public string ERC_MOCK_ERCFile_ERC211 = "Mock_Data_ERC/3293.erc";
        public string ERC_MOCK_ERCFile_ERC213 = "Mock_Data_ERC/3470.erc";
        public string ERC_MOCK_ERCFile_ERC214 = "Mock_Data_ERC/3295.erc";
        public string ERC_MOCK_EET_New = "Mock_Data_ERC/EETa_3W_PV02.xml";
        /// <summary>
        /// DatabaseVersion is present but empty, as in ERC_MOCK_ProductSpecificInfO_EET. PVVersion
        /// PV02 equals ERC_MOCK_mName5_VSC.
        /// </summary>
        public Dictionary<string, string> ERC_MOCK_ProductSpecificInfO_ERC112D = new Dictionary<string, string>()
        {
            { "CodeNumber", "080G3413-CFF(Blue LED with Buzzer)" },
            { "DatabaseVersion", "" },
            { "SWVersion", "9.33" },
            { "PVVersion", "PV02" }
        };
        /// <summary>
        /// ObservableCollection raises CollectionChanged and PropertyChanged on every add, remove
        /// or clear, so any attached handlers run whenever its contents change.
        /// </summary>
        public ObservableCollection<RPCAlarmData> ERC_MOCK_RPCActiveAlarms_Observerable = new ObservableCollection<RPCAlarmData>();
        public string ERC_MOCK_ConfigFile_112D = "Mock_Data_ERC/ERC112D_3413_pv02.xml";
        /// <summary>
        /// Field initializers run before this body, so any code added here sees every initialized
        /// field already set.
        /// </summary>
        public Mock_ERC()
        {

        }
    }
}
