/*
 * Holds the fixed inputs and expected values that the EKF unit tests use: relative paths under
 * Mock_Data_EKF, product names and versions, parameter and group names, expected string arrays,
 * product-info dictionaries and integer codes. The class has no methods and no constructor body.
 * Every member is a public instance field. Each field either gets its value from its initializer
 * or keeps the type default, so every new instance starts from the same values and changes made
 * through one instance never reach another. Fields with no initializer (null strings, arrays and
 * interfaces, zero numbers, false flags) can serve as null or default arguments, or as slots a
 * test fills. Several fields hold the same path or text, so changing one mock file or value may
 * mean changing every field that holds it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dorrevia.Framework;
using Dorrevia.Utility.cdf_models;


namespace EKFLibraryTests
{
    /// <summary>
    /// Summary description for MockFile.   
    /// Class contains the objects and variables for all unit testing classes.
    /// </summary>
    class Mock_File_EKF
    {
        #region "Objects"

        /// <summary>
        /// Has no initializer, so it starts at 0. It is public and writable, so a test can keep an
        /// integer return value here between steps.
        /// </summary>
        public int EKF_MOCK_Result;

        //Product ID
        public string EKF_MOCK_Name0_EKF = "EKF";
        /// <summary>
        /// Same text as EKF_MOCK_mName1 and as the Name1 text inside EKF_MOCK_DatatoCalculate, in
        /// addition to the dictionary entry noted below.
        /// </summary>
        public string EKF_MOCK_Name1_EKF1A = "EKF 1A";
        /// <summary>
        /// No other field in this class holds this text.
        /// </summary>
        public string EKF_MOCK_Name1_EKF1B = "EKF 1B";
        /// <summary>
        /// Differs from EKF_MOCK_Name0_EKF only in its last letter, so a check that compares the
        /// product name exactly will see the two as different products.
        /// </summary>
        public string EKF_MOCK_Name0_EKE = "EKE";
        /// <summary>
        /// The same version text appears in EKF_MOCK_mName4, in the SWVersion entries of
        /// EKF_MOCK_Product_Info and EKF_MOCK_Product_Info_Online, in
        /// EKF_MOCK_CorrectEkfDatabaseName as "1.22", and as "1_22" in several mock .cdf file
        /// names.
        /// </summary>
        public string EKF_MOCK_SW_VERSION_122 = "1.22";
        /// <summary>
        /// No other field or mock file name in this class uses this version.
        /// </summary>
        public string EKF_MOCK_SW_VERSION_124 = "1.24";
        /// <summary>
        /// Name1 and Name2 here hold the same text as EKF_MOCK_Name1_EKF1A and
        /// EKF_MOCK_SW_VERSION_122. Change them together.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_ProductInfo = new Dictionary<string, string>
        { 
            {"Name0","EKF"},
            {"Name1","EKF 1A"},
            {"Name2","1.22"}   
        };

        /// <summary>
        /// Created with the parameterless constructor and given no further values here, so any
        /// properties keep whatever defaults that type sets.
        /// </summary>
        public ConnectedDeviceInfo EKF_MOCK_ProjectInfo = new ConnectedDeviceInfo();
        /// <summary>
        /// A separate object from EKF_MOCK_ProjectInfo and from EKF_MOCK_connectedDeviceInfo
        /// further down. The last name differs from this one only by the case of one letter, so
        /// check the exact name before changing either.
        /// </summary>
        public ConnectedDeviceInfo EKF_MOCK_ConnectedDeviceInfo = new ConnectedDeviceInfo();

        /// <summary>
        /// These three codes are plain mutable fields rather than constants, so a test can
        /// overwrite them on its own instance. Nothing in this class reads them.
        /// </summary>
        public int EKF_MOCK_COMPATIBLE_ERROR = -800;
        /// <summary>
        /// Differs from EKF_MOCK_COMPATIBLE_ERROR by 5. An assertion must compare against the exact
        /// value, not a range.
        /// </summary>
        public int EKF_MOCK_PV_COMPATIBLE_ERROR = -805;
        /// <summary>
        /// Lies between the two codes above numerically but is a separate value. Keep each one
        /// unique if tests distinguish outcomes by it.
        /// </summary>
        public int EKF_MOCK_NAME_SWVERSIONMISMATCH = -804;
        #endregion

        #region "Variables"

        /// <summary>
        /// Has no initializer, so it starts at 0.
        /// </summary>
        public int EKF_MOCK_Parameter_Value;
        /// <summary>
        /// Left null, while EKF_MOCK_EmptyPath holds an empty string. Together they give the two
        /// separate invalid-path inputs.
        /// </summary>
        public string EKF_MOCK_NullPath;
        /// <summary>
        /// Left null, the counterpart of EKF_MOCK_Empty_String.
        /// </summary>
        public string EKF_MOCK_Null_String;
        /// <summary>
        /// Starts false by default. Its opposite is EKF_MOCK_Correct, which is set to true
        /// explicitly.
        /// </summary>
        public bool EKF_MOCK_Wrong;
        /// <summary>
        /// An empty string, not null, so string methods can be called on it without a null
        /// reference exception.
        /// </summary>
        public string EKF_MOCK_EmptyPath = "";
        public string EKF_MOCK_Empty_String = "";

        /// <summary>
        /// Starts false and EKF_MOCK_Text starts null. Both are uninitialized slots for values a
        /// test produces.
        /// </summary>
        public bool EKF_MOCK_BoolResult;
        public string EKF_MOCK_Text;
        /// <summary>
        /// These three communication settings are plain strings. The port text "COM6" does not
        /// appear in EKF_MOCK_MDeviceKey, which ends in "COM4".
        /// </summary>
        public string EKF_MOCK_CommName = "RS232ModbusRTU";
        public string EKF_MOCK_ProtocolName = "MODBUSRTUMASTER";
        public string EKF_MOCK_CommPort = "COM6";
        /// <summary>
        /// Left null. EKF_MOCK_MDeviceKey on the next line differs only by the case of its first
        /// letter after the prefix and holds real text, so the two are easy to mix up.
        /// </summary>
        public string EKF_MOCK_mDeviceKey;
        public string EKF_MOCK_MDeviceKey = "EKFCOM4";
        /// <summary>
        /// Left null; no array is allocated here.
        /// </summary>
        public string[] EKF_MOCK_attributeValue;
        /// <summary>
        /// Holds the same value as EKF_MOCK_WrongFilePath_SaveAsXml. Changing one does not change
        /// the other.
        /// </summary>
        public string EKF_MOCK_WrongFilePath = @"Mock_Data_EKF/abcde231";
        public string EKF_MOCK_WrongFilePath_SaveAsXml = @"Mock_Data_EKF/abcde231";
        /// <summary>
        /// Like the other wrong-path fields, it has no file extension. Each wrong-path field uses a
        /// different file name except the pair above.
        /// </summary>
        public string EKF_MOCK_WrongFilePath_ParseHeaderInfo = @"Mock_Data_EKF/a1b1c1";
        public string EKF_MOCK_WrongFilePath_AddCheckSumValue = @"Mock_Data_EKF/a2b2c2";
        /// <summary>
        /// Differs from EKF_MOCK_WrongFilePath only by its missing trailing digit.
        /// </summary>
        public string EKF_MOCK_WrongFilePath_SaveAs = @"Mock_Data_EKF/abcde23";
        /// <summary>
        /// All Mock_Data_EKF paths are relative, so .NET file APIs resolve them against the process
        /// working directory. The mock folder must be reachable from there when tests run.
        /// </summary>
        public string EKF_MOCK_EmptyCdfFile = @"Mock_Data_EKF/DEVICE1.CDF";
        /// <summary>
        /// Uses an upper-case extension, while EKF_MOCK_Pdf_file uses ".pdf". On a case-sensitive
        /// file system these name two different files.
        /// </summary>
        public string EKF_MOCK_NotCdfFilePath = @"Mock_Data_EKF/OT1.PDF";
        /// <summary>
        /// The file name carries version 1_22, matching EKF_MOCK_SW_VERSION_122.
        /// </summary>
        public string EKF_MOCK_CorrectCdfFilePath = @"Mock_Data_EKF/EKF_1_22.cdf";
        /// <summary>
        /// The file name is made entirely of symbol characters. Some of them are reserved in other
        /// contexts, such as URIs, so code that builds URIs from paths may treat this one
        /// differently from plain names.
        /// </summary>
        public string EKF_MOCK_SpecialCharacterFilePath = @"Mock_Data_EKF/@#$%&.txt";
        public string EKF_MOCK_NumericFilePath = @"Mock_Data_EKF/12345.txt";
        /// <summary>
        /// Mixes digits, letters, an underscore and symbols, and ends in an upper-case CDF
        /// extension.
        /// </summary>
        public string EKF_MOCK_AlphaNumericSpecialCharPath = @"Mock_Data_EKF/12345_numeric_@#$.CDF";
        /// <summary>
        /// Plain text, not a path. It has no '#', unlike the symbol-only file name above.
        /// </summary>
        public string EKF_MOCK_SpecialCharacter = "!@$%^&*()_";
        public string EKF_MOCK_Numbers = "123456789";
        /// <summary>
        /// Both floats have no initializer and start at 0.
        /// </summary>
        public float EKF_MOCK_Value;
        public float EKF_MOCK_Empty_Float;
        /// <summary>
        /// The two names suggest a .cdf with a jso entry removed and one with it changed, but only
        /// the file contents decide what a test sees.
        /// </summary>
        public string EKF_MOCK_DeletedJsoFileInCdf = @"Mock_Data_EKF/EKF_0b14_deletedJsoFile.cdf";
        public string EKF_MOCK_ModifiedJsoFileInCdf = @"Mock_Data_EKF/EKF_0b14M.cdf";

        /// <summary>
        /// Table and column names given as literals. A lookup using them must match the names
        /// stored in the database exactly.
        /// </summary>
        public string EKF_MOCK_TableName = "tblParameters";
        public string EKF_MOCK_ColumnName = "DynMin";
        /// <summary>
        /// The database file name embeds version 1.22 and ends in .db3.
        /// </summary>
        public string EKF_MOCK_CorrectEkfDatabaseName = "Dorrevia.EKF_EKF_1.22.db3";
        /// <summary>
        /// Both wrong names end in .db13 and carry versions 0.00 and 10.00, neither of which
        /// matches the 1.22 name above.
        /// </summary>
        public string EKF_MOCK_WrongEkfDatabaseName = "Dorrevia.EKF_EKF_0.00.db13";
        public string EKF_MOCK_WrongEkfDatabaseName_WriteToXml = "Dorrevia.EKF_EKF_10.00.db13";
        /// <summary>
        /// Differs from EKF_MOCK_CorrectCdfFilePath, which has a version suffix in its name.
        /// </summary>
        public string EKF_MOCK_HelpCdfFile = @"Mock_Data_EKF/EKF.cdf";

        /// <summary>
        /// Points to a .jso file; EKF_MOCK_JSOFile_WriteToXml points to another one.
        /// </summary>
        public string EKF_MOCK_DeviceJsoFilePath = @"Mock_Data_EKF/device_1.jso";

        /// <summary>
        /// These three point to separate XML files. Whether they are empty depends on the mock
        /// data, not on this class.
        /// </summary>
        public string EKF_MOCK_Empty_Xml_File = @"Mock_Data_EKF/empty_e.xml";
        public string EKF_MOCK_EmptyXmlFile_Open = @"Mock_Data_EKF/EmptyXmlFile_open.xml";
        public string EKF_MOCK_EmptyXml_CreateNew = @"Mock_Data_EKF/EmptyXmlFile_CreateNew.xml";
        /// <summary>
        /// Set to true explicitly; EKF_MOCK_Wrong is its false counterpart by default.
        /// </summary>
        public bool EKF_MOCK_Correct = true;


        /// <summary>
        /// Held as a string, not a number. The value 3001 is not among the PNU attributes (5001 to
        /// 5511) in EKF_MOCK_DatatoCalculate.
        /// </summary>
        public string EKF_MOCK_Bulk_PNU = "3001";
        /// <summary>
        /// An array with exactly one element, 1.
        /// </summary>
        public int[] EKF_MOCK_Bulk_PNU_Values = new int[] { 1 };

        /// <summary>
        /// Literal state words. Any comparison with them is case-sensitive unless the calling code
        /// chooses otherwise.
        /// </summary>
        public string EKF_MOCK_On = "On";
        public string EKF_MOCK_Off = "Off";

        /// <summary>
        /// string.Empty, while EKF_MOCK_Description holds real text. Together they give an empty
        /// and a non-empty description input.
        /// </summary>
        public string EKF_MOCK_Des = string.Empty;
        public string EKF_MOCK_Description = "Unit Testing";


        /// <summary>
        /// Most of these modified .cdf files carry 0_25 in their names rather than the 1_22 used by
        /// the correct file.
        /// </summary>
        public string EKF_MOCK_ModifiedIdx = @"Mock_Data_EKF/EKF_modified_Idx.cdf";
        public string EKF_MOCK_ModifiedSwVersion = @"Mock_Data_EKF/EKF_0_25_modified_swVersion.cdf";
        public string EKF_MOCK_ModifiedItemType = @"Mock_Data_EKF/EKF_0_25_modified_itemType.cdf";
        public string EKF_MOCK_ModifiedHelpText = @"Mock_Data_EKF/EKF_0_25_modified_help.cdf";
        public string EKF_MOCK_ModifiedLangParse = @"Mock_Data_EKF/EKF_0_25_modified_lang_parse.cdf";
        public string EKF_MOCK_EmptyLangFile = @"Mock_Data_EKF/EKF_0_25_empty_langfile.cdf";

        /// <summary>
        /// EKF.xml is also the value of the four *_SaveAsXml, *_AutoSave, *_SaveCheckSum and
        /// *_AddCheckSum fields below and of EKF_MOCK_mConfigFilePath. If any test writes through
        /// one of these, tests reading through the others see the written file.
        /// </summary>
        public string EKF_MOCK_CorrectConfigFile = @"Mock_Data_EKF/EKF.xml";
        /// <summary>
        /// EKF1.xml and EKF2A.xml are separate files from EKF.xml above.
        /// </summary>
        public string EKF_MOCK_CorrectConfigFileXml = @"Mock_Data_EKF/EKF1.xml";
        public string EKF_MOCK_ConfigFileXml = @"Mock_Data_EKF/EKF2A.xml"; 
        public string EKF_MOCK_CorrectConfigFile_SaveAsXml = @"Mock_Data_EKF/EKF.xml";
        public string EKF_MOCK_CorrectConfigFile_AutoSave = @"Mock_Data_EKF/EKF.xml";
        public string EKF_MOCK_CorrectConfigFile_SaveCheckSum = @"Mock_Data_EKF/EKF.xml";
        public string EKF_MOCK_CorrectConfigFile_AddCheckSum = @"Mock_Data_EKF/EKF.xml";
        /// <summary>
        /// ConfigFile.xml is distinct from ConfigFile_Product.xml further down.
        /// </summary>
        public string EKF_MOCK_ConfigFile_GetData = @"Mock_Data_EKF/ConfigFile.xml";

        public string EKF_MOCK_CorrectXmlFile = @"Mock_Data_EKF/CorrectXmlFile.xml";
        /// <summary>
        /// A separate target path, so a save-as test can leave CorrectXmlFile.xml unchanged.
        /// </summary>
        public string EKF_MOCK_CorrectXmlFile_SaveAs = @"Mock_Data_EKF/CorrectXmlFile_SaveAs.xml";
        /// <summary>
        /// Empty.xml is a different file from empty_e.xml, EmptyXmlFile_open.xml and xmlfile.xml.
        /// </summary>
        public string EKF_MOCK_EmptyXmlFile = @"Mock_Data_EKF/Empty.xml";
        /// <summary>
        /// Raw XML-like text, not a path. It holds Name2, Name1 and Name0 values, a CONFIGURATION
        /// element with version 4.3.9.24502, SET elements that each carry PNU, menucode and
        /// parameter attributes with a value, and a ProductSpecificInfo block with CodeNumber
        /// 080G5030 and SoftwareVersion 0.00. The \" escapes become plain quotes in the string. Any
        /// edit, even to spacing, changes the exact text. Any expected value that a test computes
        /// from this string must change with it.
        /// </summary>
        public string EKF_MOCK_DatatoCalculate = "< Name2 > 0.00 </ Name2 >< Name1 > EKF 1A</Name1><Name0>EKF</Name0><Description></Description><CONFIGURATION name =\"EKF\" version=\"4.3.9.24502\"><SET PNU=\"5001\" menucode=\"B100\" parameter=\"DRIVER_1_ENABLING\">1</SET><SET PNU=\"5002\" menucode=\"B101\" parameter=\"DRIVER_1_VALVE_SELECTION\">0</SET><SET PNU=\"5003\" menucode=\"B102\" parameter=\"DRIVER_1_VALVE_POSITIONING_MODE\">0</SET><SET PNU=\"5004\" menucode=\"B103\" parameter=\"DRIVER_1_VALVE_POSITION\">0</SET><SET PNU=\"5005\" menucode=\"B104\" parameter=\"AI_1_SELECTION\">0</SET><SET PNU=\"5006\" menucode=\"B105\" parameter=\"AI_1_CALIBRATION_OFFSET_V\">0</SET><SET PNU=\"5007\" menucode=\"B106\" parameter=\"AI_1_CALIBRATION_OFFSET_MA\">0</SET><SET PNU=\"5008\" menucode=\"B200\" parameter=\"DRIVER_2_ENABLING\">1</SET><SET PNU=\"5009\" menucode=\"B201\" parameter=\"DRIVER_2_VALVE_SELECTION\">0</SET><SET PNU=\"5010\" menucode=\"B202\" parameter=\"DRIVER_2_VALVE_POSITIONING_MODE\">0</SET><SET PNU=\"5011\" menucode=\"B203\" parameter=\"DRIVER_2_VALVE_POSITION\">0</SET><SET PNU=\"5012\" menucode=\"B204\" parameter=\"AI_2_SELECTION\">0</SET><SET PNU=\"5013\" menucode=\"B205\" parameter=\"AI_2_CALIBRATION_OFFSET_V\">0</SET><SET PNU=\"5014\" menucode=\"B206\" parameter=\"AI_2_CALIBRATION_OFFSET_MA\">0</SET><SET PNU=\"5015\" menucode=\"B000\" parameter=\"BATTERY_ALARM_ENABLE\">0</SET><SET PNU=\"5016\" menucode=\"B001\" parameter=\"FACTORY_RESET\">0</SET><SET PNU=\"5017\" menucode=\"B002\" parameter=\"RELAY_POSITION\">0</SET><SET PNU=\"5101\" menucode=\"V100\" parameter=\"VALVE_1_USER_DEFINED_MOTOR_TYPE\">0</SET><SET PNU=\"5102\" menucode=\"V101\" parameter=\"VALVE_1_USER_DEFINED_DECAY_MODE\">0</SET><SET PNU=\"5103\" menucode=\"V102\" parameter=\"VALVE_1_USER_DEFINED_STEP_MODE\">0</SET><SET PNU=\"5104\" menucode=\"V103\" parameter=\"VALVE_1_USER_DEFINED_STEP_POSITIONING\">2</SET><SET PNU=\"5105\" menucode=\"V104\" parameter=\"VALVE_1_USER_DEFINED_TOTAL_STEPS\">0</SET><SET PNU=\"5106\" menucode=\"V105\" parameter=\"VALVE_1_USER_DEFINED_SPEED\">10</SET><SET PNU=\"5107\" menucode=\"V106\" parameter=\"VALVE_1_USER_DEFINED_START_SPEED\">100</SET><SET PNU=\"5108\" menucode=\"V107\" parameter=\"VALVE_1_USER_DEFINED_EMENGENCY_SPEED\">100</SET><SET PNU=\"5109\" menucode=\"V108\" parameter=\"VALVE_1_USER_DEFINED_DRIVE_CURRENT\">10</SET><SET PNU=\"5110\" menucode=\"V109\" parameter=\"VALVE_1_USER_DEFINED_ACCELERATION_CURRENT\">100</SET><SET PNU=\"5111\" menucode=\"V110\" parameter=\"VALVE_1_USER_DEFINED_ACCELERATION_TIME\">10</SET><SET PNU=\"5112\" menucode=\"V111\" parameter=\"VALVE_1_USER_DEFINED_HOLDING_CURRENT\">0</SET><SET PNU=\"5113\" menucode=\"V112\" parameter=\"VALVE_1_USER_DEFINED_EXCITATION_TIME_AFTER_STOP\">10</SET><SET PNU=\"5114\" menucode=\"V113\" parameter=\"VALVE_1_USER_DEFINED_COMPENSATION_BACKLASH\">0</SET><SET PNU=\"5115\" menucode=\"V114\" parameter=\"VALVE_1_USER_DEFINED_DUTY_CYCLE\">100</SET><SET PNU=\"5116\" menucode=\"V115\" parameter=\"VALVE_1_USER_DEFINED_OVERDRIVE\">5</SET><SET PNU=\"5117\" menucode=\"V116\" parameter=\"VALVE_1_OVERDRIVE_ENABLE_OD\">0</SET><SET PNU=\"5118\" menucode=\"V117\" parameter=\"VALVE_1_OVERDRIVE_BLOCK_TIME\">10</SET><SET PNU=\"5119\" menucode=\"V118\" parameter=\"VALVE_1_NEUTRAL_ZONE\">0.5</SET><SET PNU=\"5120\" menucode=\"V119\" parameter=\"VALVE_1_OD_ON_POWER_FAILURE\">0</SET><SET PNU=\"5121\" menucode=\"V120\" parameter=\"VALVE_1_AI_SELECTION\">0</SET><SET PNU=\"5122\" menucode=\"V121\" parameter=\"VALVE_1_INPUT_PERCENTAGE_TO_SCALE_0_POSITION\">0</SET><SET PNU=\"5123\" menucode=\"V122\" parameter=\"VALVE_1_INPUT_PERCENTAGE_TO_SCALE_100_POSITION\">100</SET><SET PNU=\"5124\" menucode=\"V123\" parameter=\"VALVE_1_FORCED_OVERDRIVE\">0</SET><SET PNU=\"5125\" menucode=\"V124\" parameter=\"VALVE_1_FORCED_OVERDRIVE_HOURS\">0</SET><SET PNU=\"5126\" menucode=\"V125\" parameter=\"VALVE_1_SIZE_REDUCTION\">0</SET><SET PNU=\"5127\" menucode=\"V126\" parameter=\"VALVE_1_OPEN_CIRCUIT_DETECTION\">1</SET><SET PNU=\"5201\" menucode=\"V200\" parameter=\"VALVE_2_USER_DEFINED_MOTOR_TYPE\">0</SET><SET PNU=\"5202\" menucode=\"V201\" parameter=\"VALVE_2_USER_DEFINED_DECAY_MODE\">0</SET><SET PNU=\"5203\" menucode=\"V202\" parameter=\"VALVE_2_USER_DEFINED_STEP_MODE\">0</SET><SET PNU=\"5204\" menucode=\"V203\" parameter=\"VALVE_2_USER_DEFINED_STEP_POSITIONING\">2</SET><SET PNU=\"5205\" menucode=\"V204\" parameter=\"VALVE_2_USER_DEFINED_TOTAL_STEPS\">0</SET><SET PNU=\"5206\" menucode=\"V205\" parameter=\"VALVE_2_USER_DEFINED_SPEED\">10</SET><SET PNU=\"5207\" menucode=\"V206\" parameter=\"VALVE_2_USER_DEFINED_START_SPEED\">100</SET><SET PNU=\"5208\" menucode=\"V207\" parameter=\"VALVE_2_USER_DEFINED_EMENGENCY_SPEED\">100</SET><SET PNU=\"5209\" menucode=\"V208\" parameter=\"VALVE_2_USER_DEFINED_DRIVE_CURRENT\">10</SET><SET PNU=\"5210\" menucode=\"V209\" parameter=\"VALVE_2_USER_DEFINED_ACCELERATION_CURRENT\">100</SET><SET PNU=\"5211\" menucode=\"V210\" parameter=\"VALVE_2_USER_DEFINED_ACCELERATION_TIME\">10</SET><SET PNU=\"5212\" menucode=\"V211\" parameter=\"VALVE_2_USER_DEFINED_HOLDING_CURRENT\">0</SET><SET PNU=\"5213\" menucode=\"V212\" parameter=\"VALVE_2_USER_DEFINED_EXCITATION_TIME_AFTER_STOP\">10</SET><SET PNU=\"5214\" menucode=\"V213\" parameter=\"VALVE_2_USER_DEFINED_COMPENSATION_BACKLASH\">0</SET><SET PNU=\"5215\" menucode=\"V214\" parameter=\"VALVE_2_USER_DEFINED_DUTY_CYCLE\">100</SET><SET PNU=\"5216\" menucode=\"V215\" parameter=\"VALVE_2_USER_DEFINED_OVERDRIVE\">5</SET><SET PNU=\"5217\" menucode=\"V216\" parameter=\"VALVE_2_OVERDRIVE_ENABLE_OD\">0</SET><SET PNU=\"5218\" menucode=\"V217\" parameter=\"VALVE_2_OVERDRIVE_BLOCK_TIME\">10</SET><SET PNU=\"5219\" menucode=\"V218\" parameter=\"VALVE_2_NEUTRAL_ZONE\">0.5</SET><SET PNU=\"5220\" menucode=\"V219\" parameter=\"VALVE_2_OD_ON_POWER_FAILURE\">0</SET><SET PNU=\"5221\" menucode=\"V220\" parameter=\"VALVE_2_AI_SELECTION\">0</SET><SET PNU=\"5222\" menucode=\"V221\" parameter=\"VALVE_2_INPUT_PERCENTAGE_TO_SCALE_0_POSITION\">0</SET><SET PNU=\"5223\" menucode=\"V222\" parameter=\"VALVE_2_INPUT_PERCENTAGE_TO_SCALE_100_POSITION\">100</SET><SET PNU=\"5224\" menucode=\"V223\" parameter=\"VALVE_2_FORCED_OVERDRIVE\">0</SET><SET PNU=\"5225\" menucode=\"V224\" parameter=\"VALVE_2_FORCED_OVERDRIVE_HOURS\">0</SET><SET PNU=\"5226\" menucode=\"V225\" parameter=\"VALVE_2_SIZE_REDUCTION\">0</SET><SET PNU=\"5227\" menucode=\"V226\" parameter=\"VALVE_2_OPEN_CIRCUIT_DETECTION\">0</SET><SET PNU=\"5301\" menucode=\"R100\" parameter=\"VALVE_1_POSITION\">0</SET><SET PNU=\"5302\" menucode=\"R101\" parameter=\"AI_1_SIGNAL\">0</SET><SET PNU=\"5303\" menucode=\"R200\" parameter=\"VALVE_2_POSITION\">0</SET><SET PNU=\"5304\" menucode=\"R201\" parameter=\"AI_2_SIGNAL\">0</SET><SET PNU=\"5305\" menucode=\"R000\" parameter=\"BATTERY_VOLTAGE\">0</SET><SET PNU=\"5306\" menucode=\"R001\" parameter=\"SOFTWARE_VERSION_HIGH\">0</SET><SET PNU=\"5307\" menucode=\"R002\" parameter=\"SOFTWARE_VERSION_LOW\">0</SET><SET PNU=\"5401\" menucode=\"T000\" parameter=\"TEST_MODE_DIP_ENABLE\">0</SET><SET PNU=\"5402\" menucode=\"T001\" parameter=\"TEST_MODE_AI_ENABLE\">0</SET><SET PNU=\"5403\" menucode=\"T100\" parameter=\"DIP_SWITCH_1_OVERRIDE\">0</SET><SET PNU=\"5404\" menucode=\"T101\" parameter=\"AI_1_OVERRIDE\">0</SET><SET PNU=\"5405\" menucode=\"T102\" parameter=\"VALVE_1_GREEN_LED_PATTERN\">0</SET><SET PNU=\"5406\" menucode=\"T103\" parameter=\"VALVE_1_RED_LED_PATTERN\">0</SET><SET PNU=\"5407\" menucode=\"T200\" parameter=\"DIP_SWITCH_2_OVERRIDE\">0</SET><SET PNU=\"5408\" menucode=\"T201\" parameter=\"AI_2_OVERRIDE\">0</SET><SET PNU=\"5409\" menucode=\"T202\" parameter=\"VALVE_2_GREEN_LED_PATTERN\">0</SET><SET PNU=\"5410\" menucode=\"T203\" parameter=\"VALVE_2_RED_LED_PATTERN\">0</SET><SET PNU=\"5411\" menucode=\"T003\" parameter=\"GREEN_LED_PATTERN\">0</SET><SET PNU=\"5412\" menucode=\"T004\" parameter=\"RED_LED_PATTERN\">0</SET><SET PNU=\"5501\" menucode=\"I000\" parameter=\"VARIANT\">0</SET><SET PNU=\"5502\" menucode=\"I100\" parameter=\"DRIVER_1_STATE\">0</SET><SET PNU=\"5503\" menucode=\"I101\" parameter=\"DRIVER_1_ALARMS\">0</SET><SET PNU=\"5504\" menucode=\"I102\" parameter=\"DRIVER_1_STEP_POS\">0</SET><SET PNU=\"5505\" menucode=\"I103\" parameter=\"DRIVER_1_CURRENT_1\">0</SET><SET PNU=\"5506\" menucode=\"I104\" parameter=\"DRIVER_1_CURRENT_2\">0</SET><SET PNU=\"5507\" menucode=\"I200\" parameter=\"DRIVER_2_STATE\">0</SET><SET PNU=\"5508\" menucode=\"I201\" parameter=\"DRIVER_2_ALARMS\">0</SET><SET PNU=\"5509\" menucode=\"I202\" parameter=\"DRIVER_2_STEP_POS\">0</SET><SET PNU=\"5510\" menucode=\"I203\" parameter=\"DRIVER_2_CURRENT_1\">0</SET><SET PNU=\"5511\" menucode=\"I204\" parameter=\"DRIVER_2_CURRENT_2\">0</SET></CONFIGURATION><ProductSpecificInfo><CodeNumber>080G5030</CodeNumber><SoftwareVersion>0.00</SoftwareVersion></ProductSpecificInfo>";
        /// <summary>
        /// Both values are 32 upper-case hexadecimal characters. Only the field names tell them
        /// apart, so the test decides which one it expects to match.
        /// </summary>
        public string EKF_MOCK_CheckSumValueWrong = "7E0C83B2C49A6590C70735DD80797AE6";
        public string EKF_MOCK_CheckSumValueCorrect = "247444CEBEF7902152741FBBCB9581F9";
        /// <summary>
        /// modified_EKF.xml and modified_xml.xml are separate files. Their contents decide what the
        /// tests using EKF_MOCK_ModifiedEKF and EKF_MOCK_EmptySetValue see.
        /// </summary>
        public string EKF_MOCK_ModifiedEKF = @"Mock_Data_EKF/modified_EKF.xml";
        public string EKF_MOCK_EmptySetValue = @"Mock_Data_EKF/modified_xml.xml";
        /// <summary>
        /// Letters only, with no digits or symbols, alongside EKF_MOCK_Numbers and
        /// EKF_MOCK_SpecialCharacter.
        /// </summary>
        public string EKF_MOCK_Alphabetics = "Welcome";

        /// <summary>
        /// Object for Header Info.
        /// </summary>
        public Dorrevia.Utility.cdf_models.CdfModels.Header EKF_MOCK_mockHeaderInfo = new Dorrevia.Utility.cdf_models.CdfModels.Header();

        /// <summary>
        /// Three more modified .cdf files, all with 0_25 in their names.
        /// </summary>
        public string EKF_MOCK_ModifiedMinAndMax = @"Mock_Data_EKF/EKF_0_25_modified_minMax.cdf";
        public string EKF_MOCK_ModifiedParameter = @"Mock_Data_EKF/EKF_0_25_modified_parse.cdf";
        public string EKF_MOCK_ModifiedTextId = @"Mock_Data_EKF/EKF_0_25_modified_textid.cdf";


        #region getPropertyValue

        /// <summary>
        /// All nine column-name fields start as empty strings, not null. A test must assign them
        /// before they can name a real column.
        /// </summary>
        public string EKF_MOCK_mGroupColumnName = "";
        public string EKF_MOCK_mNameColumnName = "";
        public string EKF_MOCK_mDatatypeColumnName = "";
        public string EKF_MOCK_mEnumColumnName = "";
        public string EKF_MOCK_mUnitColumnName = "";
        public string EKF_MOCK_mMinColumnName = "";
        public string EKF_MOCK_mMaxColumnName = "";
        public string EKF_MOCK_mDefaultValueColumnName = "";
        /// <summary>
        /// Last of the empty column-name fields.
        /// </summary>
        public string EKF_MOCK_mReadOnlyColumnName = "";
        #endregion

        #region GetProductInfo



        /// <summary>
        /// Same text as EKF_MOCK_Name0_EKF and EKF_MOCK_mName0.
        /// </summary>
        public string EKF_MOCK_mConfigName = "EKF";

        //EKF
        public string EKF_MOCK_mConfigFilePath = @"Mock_Data_EKF/EKF.xml";

        /// <summary>
        /// Both enum fields start empty.
        /// </summary>
        public string EKF_MOCK_mEnumParameterName = "";
        public string EKF_MOCK_mEnum = "";

        /// <summary>
        /// mName0 to mName5 hold product-info texts. mName1 and mName4 repeat EKF_MOCK_Name1_EKF1A
        /// and EKF_MOCK_SW_VERSION_122.
        /// </summary>
        public string EKF_MOCK_mName0 = "EKF";
        public string EKF_MOCK_mName1 = "EKF 1A";
        /// <summary>
        /// "EKF 2A" pairs with EKF_MOCK_mName3_2A, as the 080G5035 code number also appears in the
        /// 2A dictionaries below.
        /// </summary>
        public string EKF_MOCK_mName1_2A = "EKF 2A";
        /// <summary>
        /// Same text as EKF_MOCK_mName5 and the PVVersion entry of EKF_MOCK_Product_Info.
        /// </summary>
        public string EKF_MOCK_mName2 = "Not Used";
        /// <summary>
        /// Matches the SoftwareVersion and SWVersion entries of the Version_1 dictionaries below.
        /// </summary>
        public string EKF_MOCK_mName2_Version1 = "1.00";
        /// <summary>
        /// Matches the CodeNumber in EKF_MOCK_Product_Info and in EKF_MOCK_DatatoCalculate.
        /// </summary>
        public string EKF_MOCK_mName3 = "080G5030";
        /// <summary>
        /// Matches the CodeNumber of both 2AVersion_1 dictionaries.
        /// </summary>
        public string EKF_MOCK_mName3_2A = "080G5035";
        public string EKF_MOCK_mName4 = "1.22";
        public string EKF_MOCK_mName5 = "Not Used";
        /// <summary>
        /// Both start as empty strings.
        /// </summary>
        public string EKF_MOCK_mDescription = "";
        public string EKF_MOCK_mDefaultLocation = "";

        #endregion
        /// <summary>
        /// EKF2Ad.xml differs from EKF2A.xml only by its trailing letter.
        /// </summary>
        public string EKF_MOCK_Path = @"Mock_Data_EKF/EKF2Ad.xml";

        public string EKF_MOCK_ModifiedDataXml = @"Mock_Data_EKF/modified_data.xml";
        /// <summary>
        /// The same path is held by EKF_MOCK_EKF2A_Version_1 and
        /// EKF_MOCK_EKF2A_Version_1_GetProductSpecificInfo, so all three point at one file.
        /// </summary>
        public string EKF_MOCK_ModifiedDataXml_OpenConfiguration = @"Mock_Data_EKF/EKF2A_Version1.xml";
        /// <summary>
        /// Named as a corrupted XML file; its contents, not this field, decide how parsing behaves.
        /// </summary>
        public string EKF_MOCK_Corrupted_Xml = @"Mock_Data_EKF/exception.xml";
        /// <summary>
        /// ConfigFile_Product.xml is a different file from ConfigFile.xml above.
        /// </summary>
        public string EKF_MOCK_ConfigFile_Product = @"Mock_Data_EKF/ConfigFile_Product.xml";
        /// <summary>
        /// Lower-case extension; compare EKF_MOCK_NotCdfFilePath.
        /// </summary>
        public string EKF_MOCK_Pdf_file = @"Mock_Data_EKF/OT1.pdf";

        /// <summary>
        /// Differs from the CONFIGURATION version 4.3.9.24502 inside EKF_MOCK_DatatoCalculate, so
        /// the two can't be swapped where an exact match is checked.
        /// </summary>
        public string EKF_MOCK_Version_No = "4.3.9.19629";

        /// <summary>
        /// No extension, like the other wrong-path fields.
        /// </summary>
        public string EKF_MOCK_WrongPath = @"Mock_Data_EKF/ABCDE";
        /// <summary>
        /// This parameter appears in EKF_MOCK_DatatoCalculate as PNU 5001 with value 1.
        /// EKF_MOCK_ParameterValue is "0", so writing it gives a value different from that text.
        /// </summary>
        public string EKF_MOCK_ParameterName = "DRIVER_1_ENABLING";
        /// <summary>
        /// Held as a string, so a caller converts it if a number is needed.
        /// </summary>
        public string EKF_MOCK_ParameterValue = "0";
        public string EKF_MOCK_Number = "1234";
        /// <summary>
        /// User, Admin and Automation are literal role or name texts. Comparisons with them are
        /// exact unless the caller says otherwise.
        /// </summary>
        public string EKF_MOCK_User_Id = "User";
        public string EKF_MOCK_Admin = "Admin";
        public string EKF_MOCK_Automation = "Automation";
        /// <summary>
        /// Has an extra digit compared with EKF_MOCK_ParameterName and does not appear among the
        /// SET parameters or the expected arrays.
        /// </summary>
        public string EKF_MOCK_WrongParameterName = "DRIVER_12_ENABLING";
        /// <summary>
        /// Appears in several expected arrays below but not among the SET parameters in
        /// EKF_MOCK_DatatoCalculate.
        /// </summary>
        public string EKF_MOCK_Parameter_DRIVE_BATTERY_WARNING = "DRIVE_BATTERY_WARNING";
        /// <summary>
        /// Data type names in upper case. A case-sensitive comparison with other spellings fails.
        /// </summary>
        public string EKF_MOCK_DataType_Int = "INT";
        public string EKF_MOCK_DataType_Double = "DOUBLE";
        public string EKF_MOCK_DataType_Float = "FLOAT";
        public string EKF_MOCK_DataType_Enum = "ENUM";
        /// <summary>
        /// Left null; no array is allocated.
        /// </summary>
        public string[] EKF_MOCK_Rule;
        /// <summary>
        /// Group names use a hyphen, as in "Basic Setting-Generic", while the category entries in
        /// the arrays below use pipes, as in "EKF|Basic Setting|Driver 2". The two forms are not
        /// interchangeable text.
        /// </summary>
        public string EKF_MOCK_Group_Alarms = "Alarms";
        public string EKF_MOCK_Group_BasicSettingGeneric = "Basic Setting-Generic";
        public string EKF_MOCK_Group_BasicSettingDriver1 = "Basic Setting-Driver1";
        /// <summary>
        /// Another copy of the 1_22 .cdf under a different name.
        /// </summary>
        public string EKF_MOCK_CDF_File_DuplicateFolder = @"Mock_Data_EKF/EKF_1_22_folder.cdf";

        /// <summary>
        /// Empty collections allocated per instance, so items a test adds stay on that instance.
        /// </summary>
        public List<string> EKF_MOCK_PNUList = new List<string>();
        public Dictionary<string, string> EKF_MOCK_productSpecificInfo = new Dictionary<string, string>();
        public Dictionary<string, string> EKF_MOCK_m_ParameterCollection = new Dictionary<string, string>();

        /// <summary>
        /// A separate header object from EKF_MOCK_mockHeaderInfo above.
        /// </summary>
        public Dorrevia.Utility.cdf_models.CdfModels.Header EKF_MOCK_MockHeaderInfo = new Dorrevia.Utility.cdf_models.CdfModels.Header();
        /// <summary>
        /// Each of these holds one parameter name that appears as a SET parameter in
        /// EKF_MOCK_DatatoCalculate.
        /// </summary>
        public string EKF_MOCK_Parameter_DRIVER_1_VALVE_POSITION = "DRIVER_1_VALVE_POSITION";
        public string EKF_MOCK_Parameter_AI_1_SIGNAL = "AI_1_SIGNAL";
        public string EKF_MOCK_Parameter_RELAY_POSITION = "RELAY_POSITION";
        public string EKF_MOCK_Parameter_FACTORY_RESET = "FACTORY_RESET";
        public string EKF_MOCK_Parameter_VALVE_2_OD_ON_POWER_FAILURE = "VALVE_2_OD_ON_POWER_FAILURE";
        /// <summary>
        /// Matches the name of the EKF_MOCK_VARIANT array below. Tests may pair a parameter with
        /// the array named after it.
        /// </summary>
        public string EKF_MOCK_Parameter_VARIANT = "VARIANT";
        public string EKF_MOCK_Parameter_AI_1_CALIBRATION_OFFSET_V = "AI_1_CALIBRATION_OFFSET_V";
        public string EKF_MOCK_Parameter_DRIVER_1_VALVE_POSITIONING_MODE = "DRIVER_1_VALVE_POSITIONING_MODE";

        public string EKF_MOCK_Parameter_DRIVER_2_VALVE_POSITION = "DRIVER_2_VALVE_POSITION";
        public string EKF_MOCK_Parameter_DRIVER_2_VALVE_POSITIONING_MODE = "DRIVER_2_VALVE_POSITIONING_MODE";
        /// <summary>
        /// Not present in EKF_MOCK_DatatoCalculate or in any expected array here.
        /// </summary>
        public string EKF_MOCK_Parameter_Par_main_switch = "Par_main_switch";
        /// <summary>
        /// Holds VALVE_1_USER_DEFINED_MOTOR_TYPE even though the field name ends at USER.
        /// </summary>
        public string EKF_MOCK_Parameter_VALVE_1_USER = "VALVE_1_USER_DEFINED_MOTOR_TYPE";
        /// <summary>
        /// EKF_Version1.xml, while the next two fields share EKF2A_Version1.xml.
        /// </summary>
        public string EKF_MOCK_EKF_Version_1 = @"Mock_Data_EKF/EKF_Version1.xml";
        public string EKF_MOCK_EKF2A_Version_1 = @"Mock_Data_EKF/EKF2A_Version1.xml";
        public string EKF_MOCK_EKF2A_Version_1_GetProductSpecificInfo = @"Mock_Data_EKF/EKF2A_Version1.xml";
        /// <summary>
        /// Each entry is "C:" or "V:" followed by either a parameter name or a pipe-separated path
        /// such as "EKF|Basic Setting|Driver 2". If a test compares an array element by element,
        /// order and count must match as well as content.
        /// </summary>
        public string[] EKF_MOCK_Dict = new string[] { "C:DRIVER_1_VALVE_POSITION", "C:EKF|Basic Setting|Driver 2", "V:DRIVER_2_ENABLING", "V:DRIVER_2_VALVE_POSITIONING_MODE", "C:DRIVER_2_VALVE_POSITION", "C:EKF|Basic Setting|Analog input 2", "C:VALVE_1_USER_DEFINED_MOTOR_TYPE", "C:VALVE_1_USER_DEFINED_DECAY_MODE", "C:VALVE_1_USER_DEFINED_STEP_MODE", "C:VALVE_1_USER_DEFINED_STEP_POSITIONING", "C:VALVE_1_USER_DEFINED_TOTAL_STEPS", "C:VALVE_1_USER_DEFINED_SPEED", "C:VALVE_1_USER_DEFINED_START_SPEED", "C:VALVE_1_USER_DEFINED_EMENGENCY_SPEED", "C:VALVE_1_USER_DEFINED_DRIVE_CURRENT", "C:VALVE_1_USER_DEFINED_ACCELERATION_CURRENT", "C:VALVE_1_USER_DEFINED_ACCELERATION_TIME", "C:VALVE_1_USER_DEFINED_HOLDING_CURRENT", "C:VALVE_1_USER_DEFINED_EXCITATION_TIME_AFTER_STOP", "C:VALVE_1_USER_DEFINED_COMPENSATION_BACKLASH", "C:VALVE_1_USER_DEFINED_THERMAL_PROTECTION", "C:VALVE_1_USER_DEFINED_OVERDRIVE", "C:VALVE_1_AI_SELECTION", "C:VALVE_1_MANIFOLDED_VALVE_TYPE", "C:VALVE_1_MANIFOLDED_SINGLE_VALVE_MOVE_BAND", "V:VALVE_1_CABLE_LENGTH_COMPENSATION", "C:EKF|Valve driver settings|Valve 2", "C:VALVE_2_USER_DEFINED_MOTOR_TYPE", "C:VALVE_2_USER_DEFINED_DECAY_MODE", "C:VALVE_2_USER_DEFINED_STEP_MODE", "C:VALVE_2_USER_DEFINED_STEP_POSITIONING", "C:VALVE_2_USER_DEFINED_TOTAL_STEPS", "C:VALVE_2_USER_DEFINED_SPEED", "C:VALVE_2_USER_DEFINED_START_SPEED", "C:VALVE_2_USER_DEFINED_EMENGENCY_SPEED", "C:VALVE_2_USER_DEFINED_DRIVE_CURRENT", "C:VALVE_2_USER_DEFINED_ACCELERATION_CURRENT", "C:VALVE_2_USER_DEFINED_ACCELERATION_TIME", "C:VALVE_2_USER_DEFINED_HOLDING_CURRENT", "C:VALVE_2_USER_DEFINED_EXCITATION_TIME_AFTER_STOP", "C:VALVE_2_USER_DEFINED_COMPENSATION_BACKLASH", "C:VALVE_2_USER_DEFINED_THERMAL_PROTECTION", "C:VALVE_2_USER_DEFINED_OVERDRIVE", "V:VALVE_2_OVERDRIVE_ENABLE_OD", "V:VALVE_2_OVERDRIVE_BLOCK_TIME", "V:VALVE_2_NEUTRAL_ZONE", "V:VALVE_2_OD_ON_POWER_FAILURE", "V:VALVE_2_AI_SELECTION", "V:VALVE_2_INPUT_PERCENTAGE_TO_SCALE_0_POSITION", "V:VALVE_2_INPUT_PERCENTAGE_TO_SCALE_100_POSITION", "V:VALVE_2_SIZE_REDUCTION", "V:VALVE_2_CABLE_LENGTH_COMPENSATION", "C:EKF|Readouts|Driver 2", "C:EKF|Test", "C:TEST_MODE_DIP_ENABLE", "C:TEST_MODE_AI_ENABLE", "C:DIP_SWITCH_1_OVERRIDE", "C:AI_1_OVERRIDE", "C:VALVE_1_GREEN_LED_PATTERN", "C:VALVE_1_RED_LED_PATTERN", "C:DIP_SWITCH_2_OVERRIDE", "C:AI_2_OVERRIDE", "C:VALVE_2_GREEN_LED_PATTERN", "C:VALVE_2_RED_LED_PATTERN", "C:GREEN_LED_PATTERN", "C:RED_LED_PATTERN", "C:EKF|Internal", "C:VARIANT", "C:DRIVER_1_STATE", "C:DRIVER_1_ALARMS", "C:DRIVER_1_STEP_POS", "C:DRIVER_1_CURRENT_1", "C:DRIVER_1_CURRENT_2", "C:DRIVER_1_FILTERED_CUTTENT", "C:DRIVER_2_STATE", "C:DRIVER_2_ALARMS", "C:DRIVER_2_STEP_POS", "C:DRIVER_2_CURRENT_1", "C:DRIVER_2_CURRENT_2", "C:DRIVER_2_FILTERED_CUTTENT", "C:MANIFOLDED_VALVE_CONFIGURED", "C:EKF|Alarms", "C:DRIVE_1_OVERCURRENT_ALARM", "C:DRIVE_BATTERY_ALARM", "C:DRIVE_BATTERY_WARNING", "C:DRIVE_1_STEPPER_FAULT", "C:DRIVE_1_OPEN_CIRCUIT_FAULT", "C:DRIVE_1_PERSISTENT_MEMORY_FAULT", "C:DRIVE_1_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_1_INVALID_CONGIGURATION_FAULT", "C:DRIVE_1_CURRENT_EXCEEDS_MAX_WARNING", "C:DRIVE_2_OVERCURRENT_ALARM", "C:DRIVE_2_STEPPER_FAULT", "C:DRIVE_2_OPEN_CIRCUIT_FAULT", "C:DRIVE_2_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_2_INVALID_CONGIGURATION_FAULT", "C:DRIVE_2_CURRENT_EXCEEDS_MAX_WARNING" };
        /// <summary>
        /// Starts with runs of repeated category entries. From the first "C:EKF|Test" onward,
        /// category and parameter entries alternate, for example "C:EKF|Test",
        /// "C:TEST_MODE_DIP_ENABLE". The repeats are part of the data; removing any changes the
        /// length and order.
        /// </summary>
        public string[] EKF_MOCK_Empty = new string[] { "C:EKF|Basic Setting|Driver 2", "C:EKF|Basic Setting|Driver 2", "C:EKF|Basic Setting|Driver 2", "C:EKF|Basic Setting|Driver 2", "C:EKF|Basic Setting|Analog input 2", "C:EKF|Basic Setting|Analog input 2", "C:EKF|Basic Setting|Analog input 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Readouts|Driver 2", "C:EKF|Readouts|Driver 2", "C:EKF|Test", "C:TEST_MODE_DIP_ENABLE", "C:EKF|Test", "C:TEST_MODE_AI_ENABLE", "C:EKF|Test", "C:DIP_SWITCH_1_OVERRIDE", "C:EKF|Test", "C:AI_1_OVERRIDE", "C:EKF|Test", "C:VALVE_1_GREEN_LED_PATTERN", "C:EKF|Test", "C:VALVE_1_RED_LED_PATTERN", "C:EKF|Test", "C:DIP_SWITCH_2_OVERRIDE", "C:EKF|Test", "C:AI_2_OVERRIDE", "C:EKF|Test", "C:VALVE_2_GREEN_LED_PATTERN", "C:EKF|Test", "C:VALVE_2_RED_LED_PATTERN", "C:EKF|Test", "C:GREEN_LED_PATTERN", "C:EKF|Test", "C:RED_LED_PATTERN", "C:EKF|Internal", "C:VARIANT", "C:EKF|Internal", "C:DRIVER_1_STATE", "C:EKF|Internal", "C:DRIVER_1_ALARMS", "C:EKF|Internal", "C:DRIVER_1_STEP_POS", "C:EKF|Internal", "C:DRIVER_1_CURRENT_1", "C:EKF|Internal", "C:DRIVER_1_CURRENT_2", "C:EKF|Internal", "C:DRIVER_1_FILTERED_CUTTENT", "C:EKF|Internal", "C:DRIVER_2_STATE", "C:EKF|Internal", "C:DRIVER_2_ALARMS", "C:EKF|Internal", "C:DRIVER_2_STEP_POS", "C:EKF|Internal", "C:DRIVER_2_CURRENT_1", "C:EKF|Internal", "C:DRIVER_2_CURRENT_2", "C:EKF|Internal", "C:DRIVER_2_FILTERED_CUTTENT", "C:EKF|Internal", "C:MANIFOLDED_VALVE_CONFIGURED", "C:EKF|Alarms", "C:DRIVE_1_OVERCURRENT_ALARM", "C:EKF|Alarms", "C:DRIVE_BATTERY_ALARM", "C:EKF|Alarms", "C:DRIVE_BATTERY_WARNING", "C:EKF|Alarms", "C:DRIVE_1_STEPPER_FAULT", "C:EKF|Alarms", "C:DRIVE_1_OPEN_CIRCUIT_FAULT", "C:EKF|Alarms", "C:DRIVE_1_PERSISTENT_MEMORY_FAULT", "C:EKF|Alarms", "C:DRIVE_1_DIP_SWITCH_CHANGED_WARNING", "C:EKF|Alarms", "C:DRIVE_1_INVALID_CONGIGURATION_FAULT", "C:EKF|Alarms", "C:DRIVE_1_CURRENT_EXCEEDS_MAX_WARNING", "C:EKF|Alarms", "C:DRIVE_2_OVERCURRENT_ALARM", "C:EKF|Alarms", "C:DRIVE_2_STEPPER_FAULT", "C:EKF|Alarms", "C:DRIVE_2_OPEN_CIRCUIT_FAULT", "C:EKF|Alarms", "C:DRIVE_2_DIP_SWITCH_CHANGED_WARNING", "C:EKF|Alarms", "C:DRIVE_2_INVALID_CONGIGURATION_FAULT", "C:EKF|Alarms", "C:DRIVE_2_CURRENT_EXCEEDS_MAX_WARNING" };
        /// <summary>
        /// Uses a different format from the C:/V: arrays: each entry is NAME:value with no prefix,
        /// and every value here is 0. Its contents are identical to
        /// EKF_MOCK_AI_1_CALIBRATION_OFFSET_V.
        /// </summary>
        public string[] EKF_MOCK_VALVE_2_OD_ON_POWER_FAILURE = new string[] { "VALVE_1_USER_DEFINED_START_SPEED:0", "VALVE_1_USER_DEFINED_ACCELERATION_CURRENT:0",  
        "VALVE_1_USER_DEFINED_ACCELERATION_TIME:0",  "VALVE_2_USER_DEFINED_START_SPEED:0", "VALVE_2_USER_DEFINED_ACCELERATION_CURRENT:0",  "VALVE_2_USER_DEFINED_ACCELERATION_TIME:0", 
        "TEST_MODE_DIP_ENABLE:0", "TEST_MODE_AI_ENABLE:0", "DIP_SWITCH_1_OVERRIDE:0","AI_1_OVERRIDE:0",  "VALVE_1_GREEN_LED_PATTERN:0", "VALVE_1_RED_LED_PATTERN:0","DIP_SWITCH_2_OVERRIDE:0", 
        "AI_2_OVERRIDE:0", "VALVE_2_GREEN_LED_PATTERN:0", "VALVE_2_RED_LED_PATTERN:0", "GREEN_LED_PATTERN:0", "RED_LED_PATTERN:0", "VARIANT:0", "DRIVER_1_STATE:0",
         "DRIVER_1_ALARMS:0",  "DRIVER_1_STEP_POS:0", "DRIVER_1_CURRENT_1:0", "DRIVER_1_CURRENT_2:0", "DRIVER_2_STATE:0", "DRIVER_2_ALARMS:0", "DRIVER_2_STEP_POS:0",
         "DRIVER_2_CURRENT_1:0", "DRIVER_2_CURRENT_2:0"};
        /// <summary>
        /// From "C:EKF|Test" to the end it holds the same tail of entries as the DRIVER_1 and
        /// DRIVER_2 arrays below, and it adds Driver 2, Analog input 2, Valve 2 and VALVE_1
        /// manifold entries before that.
        /// </summary>
        public string[] EKF_MOCK_VARIANT = new string[] { "C:EKF|Basic Setting|Driver 2", "C:EKF|Basic Setting|Analog input 2", "C:VALVE_1_AI_SELECTION", "C:VALVE_1_MANIFOLDED_VALVE_TYPE", "C:VALVE_1_MANIFOLDED_SINGLE_VALVE_MOVE_BAND", "C:EKF|Valve driver settings|Valve 2", "C:EKF|Readouts|Driver 2", "C:EKF|Test", "C:TEST_MODE_DIP_ENABLE", "C:TEST_MODE_AI_ENABLE", "C:DIP_SWITCH_1_OVERRIDE", "C:AI_1_OVERRIDE", "C:VALVE_1_GREEN_LED_PATTERN", "C:VALVE_1_RED_LED_PATTERN", "C:DIP_SWITCH_2_OVERRIDE", "C:AI_2_OVERRIDE", "C:VALVE_2_GREEN_LED_PATTERN", "C:VALVE_2_RED_LED_PATTERN", "C:GREEN_LED_PATTERN", "C:RED_LED_PATTERN", "C:EKF|Internal", "C:VARIANT", "C:DRIVER_1_STATE", "C:DRIVER_1_ALARMS", "C:DRIVER_1_STEP_POS", "C:DRIVER_1_CURRENT_1", "C:DRIVER_1_CURRENT_2", "C:DRIVER_1_FILTERED_CUTTENT", "C:DRIVER_2_STATE", "C:DRIVER_2_ALARMS", "C:DRIVER_2_STEP_POS", "C:DRIVER_2_CURRENT_1", "C:DRIVER_2_CURRENT_2", "C:DRIVER_2_FILTERED_CUTTENT", "C:MANIFOLDED_VALVE_CONFIGURED", "C:EKF|Alarms", "C:DRIVE_1_OVERCURRENT_ALARM", "C:DRIVE_BATTERY_ALARM", "C:DRIVE_BATTERY_WARNING", "C:DRIVE_1_STEPPER_FAULT", "C:DRIVE_1_OPEN_CIRCUIT_FAULT", "C:DRIVE_1_PERSISTENT_MEMORY_FAULT", "C:DRIVE_1_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_1_INVALID_CONGIGURATION_FAULT", "C:DRIVE_1_CURRENT_EXCEEDS_MAX_WARNING", "C:DRIVE_2_OVERCURRENT_ALARM", "C:DRIVE_2_STEPPER_FAULT", "C:DRIVE_2_OPEN_CIRCUIT_FAULT", "C:DRIVE_2_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_2_INVALID_CONGIGURATION_FAULT", "C:DRIVE_2_CURRENT_EXCEEDS_MAX_WARNING" };
        /// <summary>
        /// Same NAME:0 entries as EKF_MOCK_VALVE_2_OD_ON_POWER_FAILURE. The two arrays are separate
        /// objects.
        /// </summary>
        public string[] EKF_MOCK_AI_1_CALIBRATION_OFFSET_V = new string[] { "VALVE_1_USER_DEFINED_START_SPEED:0", "VALVE_1_USER_DEFINED_ACCELERATION_CURRENT:0",  
        "VALVE_1_USER_DEFINED_ACCELERATION_TIME:0",  "VALVE_2_USER_DEFINED_START_SPEED:0", "VALVE_2_USER_DEFINED_ACCELERATION_CURRENT:0",  "VALVE_2_USER_DEFINED_ACCELERATION_TIME:0", 
        "TEST_MODE_DIP_ENABLE:0", "TEST_MODE_AI_ENABLE:0", "DIP_SWITCH_1_OVERRIDE:0","AI_1_OVERRIDE:0",  "VALVE_1_GREEN_LED_PATTERN:0", "VALVE_1_RED_LED_PATTERN:0","DIP_SWITCH_2_OVERRIDE:0", 
        "AI_2_OVERRIDE:0", "VALVE_2_GREEN_LED_PATTERN:0", "VALVE_2_RED_LED_PATTERN:0", "GREEN_LED_PATTERN:0", "RED_LED_PATTERN:0", "VARIANT:0", "DRIVER_1_STATE:0",
         "DRIVER_1_ALARMS:0",  "DRIVER_1_STEP_POS:0", "DRIVER_1_CURRENT_1:0", "DRIVER_1_CURRENT_2:0", "DRIVER_2_STATE:0", "DRIVER_2_ALARMS:0", "DRIVER_2_STEP_POS:0",
         "DRIVER_2_CURRENT_1:0", "DRIVER_2_CURRENT_2:0"};
        /// <summary>
        /// Begins with DRIVER_1_VALVE_POSITION and then continues with the shared Test, Internal
        /// and Alarms tail.
        /// </summary>
        public string[] EKF_MOCK_DRIVER_1_VALVE_POSITIONING_MODE = new string[] { "C:DRIVER_1_VALVE_POSITION", "C:EKF|Test", "C:TEST_MODE_DIP_ENABLE", "C:TEST_MODE_AI_ENABLE", "C:DIP_SWITCH_1_OVERRIDE", "C:AI_1_OVERRIDE", "C:VALVE_1_GREEN_LED_PATTERN", "C:VALVE_1_RED_LED_PATTERN", "C:DIP_SWITCH_2_OVERRIDE", "C:AI_2_OVERRIDE", "C:VALVE_2_GREEN_LED_PATTERN", "C:VALVE_2_RED_LED_PATTERN", "C:GREEN_LED_PATTERN", "C:RED_LED_PATTERN", "C:EKF|Internal", "C:VARIANT", "C:DRIVER_1_STATE", "C:DRIVER_1_ALARMS", "C:DRIVER_1_STEP_POS", "C:DRIVER_1_CURRENT_1", "C:DRIVER_1_CURRENT_2", "C:DRIVER_1_FILTERED_CUTTENT", "C:DRIVER_2_STATE", "C:DRIVER_2_ALARMS", "C:DRIVER_2_STEP_POS", "C:DRIVER_2_CURRENT_1", "C:DRIVER_2_CURRENT_2", "C:DRIVER_2_FILTERED_CUTTENT", "C:MANIFOLDED_VALVE_CONFIGURED", "C:EKF|Alarms", "C:DRIVE_1_OVERCURRENT_ALARM", "C:DRIVE_BATTERY_ALARM", "C:DRIVE_BATTERY_WARNING", "C:DRIVE_1_STEPPER_FAULT", "C:DRIVE_1_OPEN_CIRCUIT_FAULT", "C:DRIVE_1_PERSISTENT_MEMORY_FAULT", "C:DRIVE_1_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_1_INVALID_CONGIGURATION_FAULT", "C:DRIVE_1_CURRENT_EXCEEDS_MAX_WARNING", "C:DRIVE_2_OVERCURRENT_ALARM", "C:DRIVE_2_STEPPER_FAULT", "C:DRIVE_2_OPEN_CIRCUIT_FAULT", "C:DRIVE_2_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_2_INVALID_CONGIGURATION_FAULT", "C:DRIVE_2_CURRENT_EXCEEDS_MAX_WARNING" };
        /// <summary>
        /// This array and EKF_MOCK_DRIVER_2_VALVE_POSITIONING_MODE hold identical entries. They
        /// differ from the DRIVER_1 array only in the first entry.
        /// </summary>
        public string[] EKF_MOCK_DRIVER_2_VALVE_POSITION = new string[] { "C:DRIVER_2_VALVE_POSITION", "C:EKF|Test", "C:TEST_MODE_DIP_ENABLE", "C:TEST_MODE_AI_ENABLE", "C:DIP_SWITCH_1_OVERRIDE", "C:AI_1_OVERRIDE", "C:VALVE_1_GREEN_LED_PATTERN", "C:VALVE_1_RED_LED_PATTERN", "C:DIP_SWITCH_2_OVERRIDE", "C:AI_2_OVERRIDE", "C:VALVE_2_GREEN_LED_PATTERN", "C:VALVE_2_RED_LED_PATTERN", "C:GREEN_LED_PATTERN", "C:RED_LED_PATTERN", "C:EKF|Internal", "C:VARIANT", "C:DRIVER_1_STATE", "C:DRIVER_1_ALARMS", "C:DRIVER_1_STEP_POS", "C:DRIVER_1_CURRENT_1", "C:DRIVER_1_CURRENT_2", "C:DRIVER_1_FILTERED_CUTTENT", "C:DRIVER_2_STATE", "C:DRIVER_2_ALARMS", "C:DRIVER_2_STEP_POS", "C:DRIVER_2_CURRENT_1", "C:DRIVER_2_CURRENT_2", "C:DRIVER_2_FILTERED_CUTTENT", "C:MANIFOLDED_VALVE_CONFIGURED", "C:EKF|Alarms", "C:DRIVE_1_OVERCURRENT_ALARM", "C:DRIVE_BATTERY_ALARM", "C:DRIVE_BATTERY_WARNING", "C:DRIVE_1_STEPPER_FAULT", "C:DRIVE_1_OPEN_CIRCUIT_FAULT", "C:DRIVE_1_PERSISTENT_MEMORY_FAULT", "C:DRIVE_1_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_1_INVALID_CONGIGURATION_FAULT", "C:DRIVE_1_CURRENT_EXCEEDS_MAX_WARNING", "C:DRIVE_2_OVERCURRENT_ALARM", "C:DRIVE_2_STEPPER_FAULT", "C:DRIVE_2_OPEN_CIRCUIT_FAULT", "C:DRIVE_2_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_2_INVALID_CONGIGURATION_FAULT", "C:DRIVE_2_CURRENT_EXCEEDS_MAX_WARNING" };
        /// <summary>
        /// Separate array object with the same content as EKF_MOCK_DRIVER_2_VALVE_POSITION.
        /// </summary>
        public string[] EKF_MOCK_DRIVER_2_VALVE_POSITIONING_MODE = new string[] { "C:DRIVER_2_VALVE_POSITION", "C:EKF|Test", "C:TEST_MODE_DIP_ENABLE", "C:TEST_MODE_AI_ENABLE", "C:DIP_SWITCH_1_OVERRIDE", "C:AI_1_OVERRIDE", "C:VALVE_1_GREEN_LED_PATTERN", "C:VALVE_1_RED_LED_PATTERN", "C:DIP_SWITCH_2_OVERRIDE", "C:AI_2_OVERRIDE", "C:VALVE_2_GREEN_LED_PATTERN", "C:VALVE_2_RED_LED_PATTERN", "C:GREEN_LED_PATTERN", "C:RED_LED_PATTERN", "C:EKF|Internal", "C:VARIANT", "C:DRIVER_1_STATE", "C:DRIVER_1_ALARMS", "C:DRIVER_1_STEP_POS", "C:DRIVER_1_CURRENT_1", "C:DRIVER_1_CURRENT_2", "C:DRIVER_1_FILTERED_CUTTENT", "C:DRIVER_2_STATE", "C:DRIVER_2_ALARMS", "C:DRIVER_2_STEP_POS", "C:DRIVER_2_CURRENT_1", "C:DRIVER_2_CURRENT_2", "C:DRIVER_2_FILTERED_CUTTENT", "C:MANIFOLDED_VALVE_CONFIGURED", "C:EKF|Alarms", "C:DRIVE_1_OVERCURRENT_ALARM", "C:DRIVE_BATTERY_ALARM", "C:DRIVE_BATTERY_WARNING", "C:DRIVE_1_STEPPER_FAULT", "C:DRIVE_1_OPEN_CIRCUIT_FAULT", "C:DRIVE_1_PERSISTENT_MEMORY_FAULT", "C:DRIVE_1_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_1_INVALID_CONGIGURATION_FAULT", "C:DRIVE_1_CURRENT_EXCEEDS_MAX_WARNING", "C:DRIVE_2_OVERCURRENT_ALARM", "C:DRIVE_2_STEPPER_FAULT", "C:DRIVE_2_OPEN_CIRCUIT_FAULT", "C:DRIVE_2_DIP_SWITCH_CHANGED_WARNING", "C:DRIVE_2_INVALID_CONGIGURATION_FAULT", "C:DRIVE_2_CURRENT_EXCEEDS_MAX_WARNING" };
        /// <summary>
        /// Three keys: CodeNumber, SWVersion and PVVersion. The default dictionary comparer is
        /// case-sensitive, so lookups must use these exact keys.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_Product_Info = new Dictionary<string, string> { 
            {"CodeNumber","080G5030"},
            {"SWVersion","1.22"},
            {"PVVersion","Not Used"}
        };
        /// <summary>
        /// Same CodeNumber and SWVersion as EKF_MOCK_Product_Info but without PVVersion, so a count
        /// or equality check sees two entries instead of three.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_Product_Info_Online = new Dictionary<string, string> { {"CodeNumber","080G5030"},{"SWVersion","1.22"}};
        /// <summary>
        /// An empty dictionary, not null.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_Product_Info_Empty = new Dictionary<string, string>();
        /// <summary>
        /// Uses the key SoftwareVersion rather than SWVersion. A lookup by SWVersion finds nothing
        /// here.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_Product_Info_Version_1 = new Dictionary<string, string> { 
            {"CodeNumber","080G5030"},
            {"SoftwareVersion","1.00"}
        };
        /// <summary>
        /// Same key names as EKF_MOCK_Product_Info_Version_1 but with the 080G5035 code number.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_Product_Info_2AVersion_1 = new Dictionary<string, string> { 
            {"CodeNumber","080G5035"},
            {"SoftwareVersion","1.00"}
        };
        /// <summary>
        /// Same values as EKF_MOCK_Product_Info_2AVersion_1 but keyed by SWVersion instead of
        /// SoftwareVersion.
        /// </summary>
        public Dictionary<string, string> EKF_MOCK_Product_Info_2AVersion_1_SaveAsXml = new Dictionary<string, string> { 
            {"CodeNumber","080G5035"},
            {"SWVersion","1.00"}
        };
        /// <summary>
        /// Three more 1_22 .cdf variants whose names refer to manual IO, AO and Idx.
        /// </summary>
        public string EKF_MOCK_ManualIOCDFFile = @"Mock_Data_EKF/EKF_1_22_ManualIO.cdf";
        public string EKF_MOCK_ManualIOCDFFile_AO = @"Mock_Data_EKF/EKF_1_22_AO.cdf";
        public string EKF_MOCK_ParseID = @"Mock_Data_EKF/EKF_1_22_Idx.cdf";
        /// <summary>
        /// Another .jso path, separate from EKF_MOCK_DeviceJsoFilePath.
        /// </summary>
        public string EKF_MOCK_JSOFile_WriteToXml = @"Mock_Data_EKF/device_ID.jso";

        #region DeviceProvideer

        /// <summary>
        /// An empty thread-safe dictionary keyed by string, allocated per instance.
        /// </summary>
        public ConcurrentDictionary<string, IParameter> EKF_MOCK_ParameterCollection = new ConcurrentDictionary<string, IParameter>();
        /// <summary>
        /// An ObservableCollection raises CollectionChanged when items are added or removed, so
        /// handlers a test attaches see every change made to this instance.
        /// </summary>
        public ObservableCollection<RPCAlarmData> EKF_MOCK_RPCHistoryAlarms = new ObservableCollection<RPCAlarmData>();
        /// <summary>
        /// Both dictionaries start empty and use the default case-sensitive string comparer.
        /// </summary>
        public Dictionary<string, int> EKF_MOCK_QuicksettingValueCollection = new Dictionary<string, int>();
        public Dictionary<string, float> EKF_MOCK_deviceFileInfo = new Dictionary<string, float>();
        /// <summary>
        /// A third ConnectedDeviceInfo, separate from EKF_MOCK_ProjectInfo and from
        /// EKF_MOCK_ConnectedDeviceInfo, whose name differs only by one letter's case.
        /// </summary>
        public ConnectedDeviceInfo EKF_MOCK_connectedDeviceInfo = new ConnectedDeviceInfo();
        /// <summary>
        /// Starts true, while EKF_MOCK_DeviceType starts as an empty string.
        /// </summary>
        public bool EKF_MOCK_DeviceStatus = true;
        public string EKF_MOCK_DeviceType = string.Empty;
        /// <summary>
        /// These interface, class and object fields are left null; a test must assign them before
        /// use.
        /// </summary>
        public IParameter EKF_MOCK_objIParameter;
        public FirmwareData EKF_MOCK_FirmwareData;
        public IController EKF_MOCK_Controller;
        /// <summary>
        /// An unsigned field that starts at 0.
        /// </summary>
        public uint EKF_MOCK_Value_6B;
        public IExtractCBK EKF_MOCK_ObjIExtractCBK;
        public object EKF_MOCK_ImageList;
        /// <summary>
        /// EKF1A_NEW.xml differs from the EKF.xml and EKF1.xml configuration files above.
        /// </summary>
        public string EKF_MOCK_EKF1A_ConfigFile = @"Mock_Data_EKF/EKF1A_NEW.xml";
        public string EKF_MOCK_EmptyXmlFile_SaveChecksum = @"Mock_Data_EKF/xmlfile.xml";
        /// <summary>
        /// This field and EKF_MOCK_RemovedCheckSumFile_IsValidCheckSum hold the same path, so both
        /// point at one file.
        /// </summary>
        public string EKF_MOCK_RemovedCheckSumXmlFile = @"Mock_Data_EKF/EKF1A_RemovedChecksum.xml";
        public string EKF_MOCK_RemovedCheckSumFile_IsValidCheckSum = @"Mock_Data_EKF/EKF1A_RemovedChecksum.xml";
        /// <summary>
        /// Left null; no list is allocated, unlike EKF_MOCK_PNUList.
        /// </summary>
        public List<string> EKF_MOCK_enumVisibility;
        #endregion
        #endregion
    }
}
