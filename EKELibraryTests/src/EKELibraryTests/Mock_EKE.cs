using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dorrevia.Framework;

namespace EKELibraryTests
{
    /// <summary>
    /// Sample values for the EKE1x library tests. Every member is a public field so a test can read,
    /// overwrite or pass it by ref; each test class instance has its own copy.
    /// Names, code numbers and product versions are those of Mock_Data_EKE and of the EKE1x entries in
    /// ProductConfig.xml (one database for the variants EKE 1A..1D); parameter keys are VariableName
    /// values of Dorrevia.EKE1X.db3.
    /// </summary>
    public class Mock_EKE
    {
        public int EKE_MOCK_Result;
        public bool EKE_MOCK_BoolResult;
        public bool EKE_MOCK_DeviceStatus;

        // ConfigFile.xml holds these names, so the open in TestInitialize keeps them.
        public string EKE_MOCK_mName0 = "EKE1x";
        public string EKE_MOCK_mName1 = "EKE 1A";
        public string EKE_MOCK_mName2 = "PV04";
        public string EKE_MOCK_mName3 = "080G0101";
        public string EKE_MOCK_mName4 = "Not Used";
        public string EKE_MOCK_mName5 = "PV04";
        public string EKE_MOCK_mName1_B = "EKE 1B";
        public string EKE_MOCK_mName3_B = "080G0102";
        public string EKE_MOCK_mName1_C = "EKE 1C";
        public string EKE_MOCK_mName3_C = "080G0103";
        public string EKE_MOCK_mName1_D = "EKE 1D";
        public string EKE_MOCK_mName2_D = "PV05";
        public string EKE_MOCK_mName3_D = "080G0104";
        public string EKE_MOCK_mName4_D = "Not Used";
        public string EKE_MOCK_mName5_D = "PV05";
        /// <summary>The family name before EKE1x (EKEConfigurationMgr.Migrate); no catalogue entry.</summary>
        public string EKE_MOCK_Wrong_mName0 = "EKE";
        public string EKE_MOCK_UserName = "User";
        public string EKE_MOCK_ConfigName = "EKE1A";
        public string EKE_MOCK_Description = "EKE";
        public string EKE_MOCK_Version_No = "1.0";
        public string EKE_MOCK_Null_String;
        public string EKE_MOCK_Empty_String = string.Empty;
        /// <summary>ResolveValue leaves its output empty for a null parameter.</summary>
        public string EKE_MOCK_mConfigName = string.Empty;
        public string EKE_MOCK_mDefaultLocation;

        public string EKE_MOCK_mGroupColumnName = "GroupName";
        public string EKE_MOCK_mNameColumnName = "Name";
        public string EKE_MOCK_mDatatypeColumnName = "Datatype";
        public string EKE_MOCK_mEnumColumnName = "Enum";
        public string EKE_MOCK_mUnitColumnName = "Unit";
        public string EKE_MOCK_mMinColumnName = "Min";
        public string EKE_MOCK_mMaxColumnName = "Max";
        public string EKE_MOCK_mDefaultValueColumnName = "DefaultValue";
        public string EKE_MOCK_mReadOnlyColumnName = "ReadOnly";
        public string EKE_MOCK_mEnumParameterName;
        public string EKE_MOCK_mEnum;

        public string EKE_MOCK_mConfigFilePath = "Mock_Data_EKE/ConfigFile.xml";
        public string EKE_MOCK_mConfigFilePath_B = "Mock_Data_EKE/ConfigFile_B.xml";
        public string EKE_MOCK_mConfigFilePath_C = "Mock_Data_EKE/ConfigFile_C.xml";
        /// <summary>The tests only add checksums to it, so it also serves as EKE1D_CheckSum.</summary>
        public string EKE_MOCK_mConfigFilePath_D = "Mock_Data_EKE/EKE1D.xml";
        /// <summary>Files with a valid checksum and ProductSpecificInfo; no test writes them.</summary>
        public string EKE_MOCK_EKE1A_CheckSum = "Mock_Data_EKE/EKE1A.xml";
        public string EKE_MOCK_EKE1B_CheckSum = "Mock_Data_EKE/EKE1B.xml";
        public string EKE_MOCK_EKE1C_CheckSum = "Mock_Data_EKE/EKE1C.xml";
        public string EKE_MOCK_EKE1D_CheckSum = "Mock_Data_EKE/EKE1D.xml";
        public string EKE_MOCK_ModifiedConfigFile = "Mock_Data_EKE/Modified.xml";
        /// <summary>A settings file without CheckSumValue; SaveCheckSumValue only adds a wrong one.</summary>
        public string EKE_MOCK_RemovedCheckSum = "Mock_Data_EKE/RemovedCheckSum.xml";
        public string EKE_MOCK_RemovedChecksum = "Mock_Data_EKE/RemovedCheckSum.xml";
        /// <summary>A zero-length file (AOpenConfigurationTest creates it empty again).</summary>
        public string EKE_MOCK_EmptyXmlFile_Open = "Mock_Data_EKE/Empty.xml";
        public string EKE_MOCK_EmptyXmlFile_AutoSave = "Mock_Data_EKE/Empty.xml";
        public string EKE_MOCK_EmptyXmlFile_Checksum = "Mock_Data_EKE/Empty.xml";
        public string EKE_MOCK_EmptyXml_AddCheckSum = "Mock_Data_EKE/Empty.xml";
        /// <summary>Not shipped: GetVisibilityParameterListTest creates it, without a checksum.</summary>
        public string EKE_MOCK_EmptyXml = "Mock_Data_EKE/EmptyXml.xml";
        /// <summary>A file of the family's old name "EKE".</summary>
        public string EKE_MOCK_Migrate = "Mock_Data_EKE/Migrate.xml";
        // Files the tests create.
        public string EKE_MOCK_TxtFile = "Mock_Data_EKE/TxtFile.txt";
        public string EKE_MOCK_CDF_File = "Mock_Data_EKE/EKE.cdf";
        public string EKE_MOCK_ConfigFilePath = "Mock_Data_EKE/New.xml";
        public string EKE_MOCK_ConfigFile_1A = "Mock_Data_EKE/ConfigFile_1A.xml";
        public string EKE_MOCK_ConfigFile_1B = "Mock_Data_EKE/ConfigFile_1B.xml";
        public string EKE_MOCK_ConfigFile_1C = "Mock_Data_EKE/ConfigFile_1C.xml";
        public string EKE_MOCK_ConfigFile_1D = "Mock_Data_EKE/ConfigFile_1D.xml";
        public string EKE_MOCK_CreateXmlFile = "Mock_Data_EKE/Create.xml";
        // Paths that do not exist.
        public string EKE_MOCK_WrongDirectory = "Mock_Data_EKE/NoDir/EKE.xml";
        public string EKE_MOCK_InvalidDirectory_Open = "Mock_Data_EKE/NoDir/EKE.xml";
        public string EKE_MOCK_WrongFilePath = "Mock_Data_EKE/NoFile.xml";
        public string EKE_MOCK_WrongFilePath_Xml = "Mock_Data_EKE/NoFile.xml";
        public string EKE_MOCK_WrongFilePath_open = "Mock_Data_EKE/NoFile.xml";
        public string EKE_MOCK_WrongFilePath_SaveCollection = "Mock_Data_EKE/NoFile.xml";
        public string EKE_MOCK_ModifiedSetXml = "Mock_Data_EKE/NoFile.xml";
        public string EKE_MOCK_SpecialCharacterFilePath = "Mock_Data_EKE/@#$%.xml";
        public string EKE_MOCK_NumericFilePath = "12345";

        /// <summary>CheckSumValueCorrect is the MD5 of DatatoCalculate, as the library writes it.</summary>
        public string EKE_MOCK_DatatoCalculate = "EKE";
        public string EKE_MOCK_CheckSumValueCorrect = "A8BE98288FECAB9C8CCAD92C44A90470";
        public string EKE_MOCK_CheckSumValueWrong = "0";

        public Dictionary<string, IParameter> EKE_MOCK_mParameterCollection = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> EKE_MOCK_ParameterCollection = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> EKE_MOCK_ParameterCollection_Empty = new Dictionary<string, IParameter>();
        public Dictionary<string, IParameter> EKE_MOCK_mParameterCollection_Null;
        public Dictionary<string, IParameter> EKE_MOCK_ParametersToFactoryReset;
        public ConcurrentDictionary<string, IParameter> EKE_MOCK_WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
        public ConcurrentDictionary<string, IParameter> EKE_MOCK_ParameterCollection_Concurrent;
        public IParameter EKE_MOCK_objIParameter;
        /// <summary>The wizard values the EKE rules read, with application 0, reference mode 0 and a pressure sensor.</summary>
        public Dictionary<string, float> EKE_MOCK_ParameterCollection_EKERule = new Dictionary<string, float>
        {
            { "Par_ApplicationSelect", 0 }, { "Par_ShRef_Mode", 0 }, { "Par_SensorSelect", 0 },
            { "Par_Wizard_valve_dim", 10 }, { "Par_Wizard_temp_diff", 10 }, { "Par_Wizard_heat_valve_dim", 10 }
        };
        public Dictionary<string, float> EKE_MOCK_DeviceFileInfo;
        public Dictionary<string, int> EKE_MOCK_QuicksettingValueCollection;

        public Dictionary<string, string> EKE_MOCK_ProductSpecificInfo = new Dictionary<string, string>();
        public Dictionary<string, string> EKE_MOCK_Product_Info_1A;
        public Dictionary<string, string> EKE_MOCK_Product_Info_1B;
        public Dictionary<string, string> EKE_MOCK_Product_Info_1C;
        public Dictionary<string, string> EKE_MOCK_Product_Info_Null;
        public Dictionary<string, string> EKE_MOCK_Product_Info_Empty = new Dictionary<string, string>();
        /// <summary>The ProductSpecificInfo sections of EKE1A..EKE1D.xml.</summary>
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_1A = new Dictionary<string, string> { { "CodeNumber", "080G0101" }, { "ProductVersion", "PV04" } };
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_1B = new Dictionary<string, string> { { "CodeNumber", "080G0102" }, { "ProductVersion", "PV04" } };
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_1C = new Dictionary<string, string> { { "CodeNumber", "080G0103" }, { "ProductVersion", "PV04" } };
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_1D = new Dictionary<string, string> { { "CodeNumber", "080G0104" }, { "ProductVersion", "PV05" } };
        /// <summary>Without a file: code number mName3 and product version mName2.</summary>
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_Online_1A = new Dictionary<string, string> { { "CodeNumber", "080G0101" }, { "ProductVersion", "PV04" } };
        /// <summary>
        /// Old entries that MigrateProductSpecificInfo maps through PVVersionMapping.xml (1.15 is PV05 for
        /// EKE 1A, 1B and 1D, unknown for EKE 1C; 1.10 is unknown); the result is that of the last lookup.
        /// </summary>
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_Migrate_1A = new Dictionary<string, string> { { "SoftwareVersion", "1.15" }, { "DatabaseVersion", "1.10" } };
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_Migrate_1B = new Dictionary<string, string> { { "DatabaseVersion", "1.15" } };
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_Migrate_1C = new Dictionary<string, string> { { "SoftwareVersion", "1.15" } };
        public Dictionary<string, string> EKE_MOCK_Product_Specific_Info_Migrate_1D = new Dictionary<string, string> { { "DatabaseVersion", "1.15" } };

        public ConnectedDeviceInfo EKE_MOCK_connectedDeviceInfo = new ConnectedDeviceInfo();
        public ConnectedDeviceInfo EKE_MOCK_connectedDeviceInfo_Empty;
        public ConnectedDeviceInfo EKE_MOCK_ProjectInfo = new ConnectedDeviceInfo();
        public string EKE_MOCK_Name0_EKE = "EKE1x";
        public string EKE_MOCK_Name0_EKF = "EKF";
        public string EKE_MOCK_Name1_EKE1A = "EKE 1A";
        public string EKE_MOCK_Name1_EKE1B = "EKE 1B";
        public string EKE_MOCK_Name2_PV04 = "PV04";
        public string EKE_MOCK_Name2_PV01 = "PV01";
        /// <summary>A different controller, and a different product version of the same controller.</summary>
        public int COMPATIBLE_ERROR = -800;
        public int PV_COMPATIBLE_ERROR = -805;

        public string EKE_MOCK_commName = "USBMYK";
        public string EKE_MOCK_ProtocolName = "MYK";
        public string EKE_MOCK_CommPort = "COM3";
        public string EKE_MOCK_DeviceType = "0";
        public string EKE_MOCK_AttributeValue;

        /// <summary>
        /// ResolveParameterValue: 1 stays 1 at scale 1 and becomes 0.5 at scale 2; 65526 is the 16-bit
        /// word of -10. GetwithscaleValue rounds 1 to 1 at any number of decimals.
        /// </summary>
        public int EKE_MOCK_Value = 1;
        public int EKE_MOCK_Negative_Value = 65526;
        public double EKE_MOCK_ParameterValue;
        public double EKE_MOCK_Output_Value = 1;
        public double EKE_MOCK_ScaleValue = -10;
        public double EKE_MOCK_convertedValue = 0.5;
        public string EKE_MOCK_DataType_Int = "INT";
        public string EKE_MOCK_DataType_Float = "Float";
        public string EKE_MOCK_DataType_Double = "Double";
        public string EKE_MOCK_DataType_Enum = "ENUM";
        public float EKE_MOCK_FormattedValue;
        public float EKE_MOCK_val;
        public float EKE_MOCK_value;
        public string EKE_MOCK_Value_String = "1";
        public string EKE_MOCK_InputValue = "2";
        public string EKE_MOCK_OutputValue;

        // Alarm bits of PNU 1500 (ResolveValue shows "Off" for a clear bit) and enumerations.
        public string EKE_MOCK_Parameter_Configurationerror = "Alm_Config";
        public string EKE_MOCK_Parameter_Valveconfigurationerror = "Alm_ValveConfig";
        public string EKE_MOCK_Parameter_Alm_low_superheat = "Alm_LowSH";
        public string EKE_MOCK_Parameter_SHcontrolsignalmissing = "Alm_SHCtrlSignal";
        public string EKE_MOCK_Parameter_Lowsupplyvoltage = "Alm_LowSupply";
        public string EKE_MOCK_Parameter_DI1unstableinput = "Alm_DI1Unstable";
        public string EKE_MOCK_Parameter_Valveemergencyspeedtoofast = "Alm_ValveEmSpeed";
        public string EKE_MOCK_Parameter_Sensorsupplyoverload = "Alm_SensorSupply";
        public string EKE_MOCK_Parameter_Extrefconfiguration = "Par_ExtRef_Config";
        public string EKE_MOCK_Parameter_DI3configuration = "Par_DI3_Config";
        public string EKE_MOCK_Parameter_Driverreferenceconfiguration = "Par_DriverRef_Config";
        public string EKE_MOCK_Parameter_Par_ShRef_Mode = "Par_ShRef_Mode";
        public string EKE_MOCK_Parameter_Par_Mapping_AI4_AB = "Par_Mapping_AI4_AB";
        public string EKE_MOCK_Parameter_Par_EKE_1V_Variant = "Par_EKE_1V_Variant";
        public string EKE_MOCK_Parameter_Par_Startup_Mode = "Par_Startup_Mode";
        public string EKE_MOCK_Parameter_Par_Mapping_AI4_C = "Par_Mapping_AI4_C";
        public string EKE_MOCK_Parameter_Par_main_switch = "Par_main_switch";
        public string EKE_MOCK_WrongParameterName = "Par_Unknown";
        public string EKE_MOCK_ParameterName;

        /// <summary>
        /// Visibility rules of an EKE 1A collection with default values. The first query evaluates every
        /// rule of the database, later ones those naming the key; the rule "0" of Par_Apply_defaults
        /// hides it always. Par_ShRef_Mode 1, Par_Startup_Mode 0, Par_Mapping_AI4_AB 0,
        /// Par_Mapping_AI4_C 0, Par_EKE_1V_Variant 0 (EKE 1A).
        /// </summary>
        public string[] EKE_MOCK_Par_ShRef_Mode = { "C:Par_Apply_defaults", "V:Par_ShMin", "V:Par_StartUpTime", "EC:Par_Mapping_AI4_AB:2", "C:Par_Mapping_AI4_C", "V:Par_DI3_Config" };
        public string[] EKE_MOCK_Par_Mapping_AI4_AB = { "C:Par_Apply_defaults", "C:Par_Mapping_AI4_C" };
        public string[] EKE_MOCK_Par_EKE_1V_Variant = { "C:Par_Apply_defaults", "EC:Par_Mapping_AI4_AB:2" };
        public string[] EKE_MOCK_Par_Startup_Mode = { "C:Par_Apply_defaults", "V:Par_StartUpTime" };
        public string[] EKE_MOCK_Par_Mapping_AI4_C = { "C:Par_Apply_defaults", "V:Par_DI3_Config" };
        public string[] EKE_MOCK_Rule;
        public List<string> EKE_MOCK_enumVisibility;

        public string EKE_MOCK_Group_Reference = "Reference";
        public string EKE_MOCK_Group_Controlbasic = "Control basic";
        public string EKE_MOCK_Group_Controladvanced = "Control advanced";
        public string EKE_MOCK_Group_Controlheatpump = "Control heat pump";
        public string EKE_MOCK_Group_Defrostsequence = "Defrost sequence";
        public string EKE_MOCK_Group_Alarmconfig = "Alarm config";
        public string EKE_MOCK_Group_IOconfiguration = "IO configuration";
        public string EKE_MOCK_Group_Sensorconfig = "Sensor config";
        public string EKE_MOCK_Group_Valveconfig = "Valve config";
        public string EKE_MOCK_Group_Service = "Service";
        public string EKE_MOCK_Group_BUSsettings = "BUS settings";
        public string EKE_MOCK_Group_Alarms = "Alarms";

        // Arguments of the members EKE1x does not support.
        public ObservableCollection<RPCAlarmData> EKE_MOCK_RPCHistoryAlarms;
        public IExtractCBK EKE_MOCK_ObjIExtractCBK;
        public FirmwareData EKE_MOCK_FirmwareData;
        public IController EKE_MOCK_Controller;
        public object EKE_MOCK_ImageList;
        public string EKE_MOCK_Bulk_PNU = "3001";
        public int[] EKE_MOCK_Bulk_PNU_Values = { 0 };
    }
}
