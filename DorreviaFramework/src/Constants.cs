using System;
using System.Collections.Generic;
using System.IO;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "Constants" class holds the names, paths and codes that every part shares.
    /// Where the code pins a value down (a literal twin written elsewhere, a fixed path) it is kept;
    /// a value that is a choice says so beside it.
    /// </summary>
    public static class Constants
    {
        #region Paths

        /// <summary>
        /// Name of the application's data folder, written literally in the parsers and the client.
        /// </summary>
        public const string KOOLPROG = "KoolProg";

        /// <summary>
        /// Folder below CommonApplicationData that holds the application's data folder.
        /// </summary>
        public const string FILEPATH_SUFFIX = "\\Appdata";

        /// <summary>
        /// CommonApplicationData\Appdata\&lt;application&gt;, the same folder the CDF parsers write literally.
        /// </summary>
        public static readonly string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FILEPATH_SUFFIX.TrimStart('\\'), KOOLPROG);

        /// <summary>
        /// Log file; LogFile.LogData prefixes its name with the date (choice of name).
        /// </summary>
        public static readonly string LOGFILE_PATH = AppDataPath + "\\Logs\\Log.txt";

        /// <summary>
        /// Usage log written by LogFile.LogUsageData (choice of name).
        /// </summary>
        public static readonly string CORE_SETTINGS_USAGEFILEPATH = AppDataPath + "\\Logs\\Usage.txt";

        /// <summary>
        /// Prefixes of the quick wizard files; the parser appends "&lt;AppType&gt;_&lt;SW&gt;.txt" and the client
        /// reads "QuickWizard_" and "QuickWizardParameters_" files from the data folder.
        /// </summary>
        public static readonly string CDF_QUICK_WIZARD_PATH = AppDataPath + "\\QuickWizard_";
        public static readonly string CDF_QUICK_WIZARD_PARAM_PATH = AppDataPath + "\\QuickWizardParameters_";

        /// <summary>
        /// Prefix of the manual IO files; the parser appends "_&lt;AppType&gt;_&lt;SW&gt;.xml" and the core reads
        /// MANUAL_IO_CONFIG_PREFIX + AppType + "_" + SW + ".xml" from the data folder.
        /// </summary>
        public const string MANUAL_IO_CONFIG_PREFIX = "ManualIO_";
        public static readonly string CDF_MANUAL_IO_PATH = AppDataPath + "\\ManualIO";

        #endregion

        #region Families

        /// <summary>
        /// Families whose CDF application type is their own Name0. The code names RCM15 as such a
        /// family (a choice; it must not hold "").
        /// </summary>
        public static readonly List<string> CROControllerFamilies = new List<string> { "RCM15" };

        /// <summary>
        /// AK-CC25 parameters kept out of a settings file's CONFIGURATION section. The code names none.
        /// </summary>
        public static readonly List<string> Skip_ParameterList_CC25 = new List<string>();

        #endregion

        #region Used by ETCLibrary

        /// <summary>
        /// The four spellings of the function flag row in ETC ".dpf" files (ETCConfigurationMgr.openDPFFile
        /// reads the same four).
        /// </summary>
        public static readonly List<string> FunctionFlagListForETC = new List<string> { "Functions flag", "Functions flags", "Function flag", "Function flags" };

        #endregion

        #region Used by MPKLibrary

        /// <summary>
        /// Serial results of the programming key. Success is 1 (the MPK tests expect it); a failed
        /// register read/write is -207, the code WriteParameterInControllerOnline returns itself;
        /// -612 and -619 are the core's resource texts "Comm Port is Already Open" and "Start Comm
        /// Failed on COM Port".
        /// </summary>
        public const int COM_OPERATION_SUCCESS = 1;
        public const int READ_INST_FAIL = -207;
        public const int WRITE_INST_FAIL = -207;
        public const int COM_ALREADY_OPEN = -612;
        public const int COM_NOTCONFIGURED = -619;

        #endregion

        #region Used by AKCCLibrary

        /// <summary>
        /// File that keeps the last CAN baud rate a controller answered on (choice of name).
        /// </summary>
        public static readonly string LASTBAUDRATE_PATH = AppDataPath + "\\LastBaudRate.txt";

        #endregion

        #region Used by EKELibrary

        /// <summary>
        /// ProductConfig tag and attribute names; the code writes the same words literally elsewhere.
        /// </summary>
        public const string MAPFILE = "MAPFILE";
        public const string PARAMETERDISPLAY = "PARAMETERDISPLAY";
        public const string VALUE = "VALUE";
        public const string DATABASE = "DATABASE";
        public const string STATUSINFO = STATUS_INFO;

        /// <summary>
        /// Data type of alarm bits (the core checks the literal "BIT") and the EKE1x CAN baud rate parameter.
        /// </summary>
        public const string BIT = "BIT";
        public const string PAR_CAN_BAUDRATE = "Par_CAN_baudrate";

        /// <summary>
        /// EKE1x results. VALIDATE is the success code of the calls it is compared with (1); the others
        /// are the core's codes for the same faults (file/XML codes of OpenConfiguration, -111 on a failed
        /// Init as the EKE tests expect, -106 on a failed UnInit as EKEDAMgr, -207 read/write failure,
        /// -800/-805 project/product version mismatch as the other families, -409 unknown controller).
        /// </summary>
        public enum EnumErrors
        {
            VALIDATE = 1,
            SAVEFAILURE = -4,
            DIRECTORY_NOTEXIST_DeviceDirectory = -5,
            FILEDOESNOTEXIST = -11,
            FILELENGTHISZERO = -12,
            XMLDOUCMENTLOADFAILED = -17,
            XMLNODELISTEMPTY = -18,
            UNINIT_FAILURE = -106,
            INIT_FAILURE = -111,
            READING_FAILED = READ_INST_FAIL,
            WRITING_FAILED = WRITE_INST_FAIL,
            INVALIDDEVICETYPE = -409,
            CR9_FILENOTMATCHED = -800,
            PRODUCT_VER_NUM_CHANGED = -805,
        }

        #endregion

        #region Used by DorreviaCore

        /// <summary>
        /// Success codes. CORE_SUCCESS, RESULT_SUCCESS and RETURN_OK are compared with the 1 that
        /// ProductConfig lookups, DAMgr.Init and the product libraries return; SUCCESS with
        /// Parameter.GetColumnValue's 1; ERR_SUCCESS with RS232Sync.WriteData's 1.
        /// </summary>
        public const int CORE_SUCCESS = 1;
        public const int RESULT_SUCCESS = 1;
        public const int RETURN_OK = 1;
        public const int SUCCESS = 1;
        public const int ERR_SUCCESS = 1;
        public const int CORE_LOG_SUCCESS = 1;

        /// <summary>
        /// Engine events given to IController.UpdateStatus; the client's views test these numbers
        /// (-212 started, -213 stopped, -214 stopped keeping its message, -215 cycle started,
        /// -216 cycle read, -218 device changed; -217 is ConfigurationMgr's stop request).
        /// </summary>
        public const int CORE_ENGINESTARTED = -212;
        public const int CORE_ENGINESTOPPED = -213;
        public const int CORE_DEVICECHANGED_KOOLUSB_VERSION_NOTSUPPORTED = -214;
        public const int CORE_CYCLESTARTED = -215;
        public const int CORE_LASTREAD_LOG_SUCCESS = -216;
        public const int CORE_DEVICECHANGED = -218;

        /// <summary>
        /// Internal stop of the read loop, never reported (choice).
        /// </summary>
        public const int EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE = -211;

        /// <summary>
        /// RemoveReadParameter/RemoveWriteParameter: the key was not in the list (choice; 0 is
        /// removed, 1 added).
        /// </summary>
        public const int PARAMETER_NEEDADD = 2;

        /// <summary>
        /// Error codes of the core managers. The numbers are a choice, distinct from DeviceMgr's
        /// Error codes; -25 ... -47 are generic keys of Dorrevia.Core.Properties.Resources, the
        /// others keys whose text fits (-303 Failed to open DB, -304 No ... Record Found, -601
        /// Invalid Function Parameter, -409 Unknown Controller type, -408 Failed to Restart).
        /// </summary>
        public const int CORE_INVALID_INTERNALCONFIG = -25;
        public const int CORE_NULL_PARAMETERCOLLECTION = -26;
        public const int CORE_INVALID_CONFIGFILEPATH = -27;
        public const int CORE_INVALID_CONFIGNAME = -28;
        public const int CORE_INVALID_FAVOURITEGROUP = -29;
        public const int CORE_FAVORITESFILECREATE_FAILURE = -30;
        public const int CORE_INVALIDXML = -32;
        public const int CORE_INVALIDXMLPATH = -33;
        public const int CORE_INVALIDXMLWHILEREAD = -34;
        public const int CORE_INVALIDXML_WHILE_SAVE = -35;
        public const int CORE_UPDATEFAVORITESFILE_FAILURE = -36;
        public const int DEVICE_NOT_INITIALIZED = -37;
        public const int DA_ERROR_INITFAILED = -46;
        public const int DA_ERROR_PARAMETER_COLLECTION = -48;
        public const int DA_ERROR_PRODUCTFAMILY_EMPTY_OR_NULL = -49;
        public const int DA_ERROR_PRODUCT_VARIANT_EMPTY_OR_NULL = -50;
        public const int DA_ERROR_PROJECT_CONFIG_OBJECT_MISSING = -47;
        public const int ERROR_DATABASE_MAPFILE_CONFIGURATION = -303;
        public const int ERROR_NODATA = -304;
        public const int ERROR_PRODUCT_ENUM_STRING_EMPTY_OR_NULL = -601;
        public const int ERROR_PRODUCT_ENUM_STRING_INVALID = -409;
        public const int NAF_ERROR_DYDAMGR_ASSEMBLY_INVALID = -100;
        public const int OBJECT_UNINIT_FAILED = -408;

        /// <summary>
        /// Bluetooth LE read/write without an answer: the resource text "-610" Communication Timeout.
        /// </summary>
        public const int READ_TIMEOUT = -610;
        public const int WRITE_TIMEOUT = -610;

        /// <summary>
        /// Read intervals of the read/write engine: -1000 dynamic and 0 read/write all, as the
        /// engine's comments say; the dynamic wait is counted in whole seconds.
        /// </summary>
        public const int READINTERVAL_DYNAMIC = -1000;
        public const int READINTERVAL_STATIC = 0;
        public const int READINTERVAL_MILLISECOND = 1000;

        /// <summary>
        /// CANopen object 0x1000 (device type), read to notice a changed node.
        /// </summary>
        public const int DEVICE_TYPE = 0x1000;

        /// <summary>
        /// Unique ids of writes after which the device restarts. The device's ids are not in the
        /// code; negative numbers match no parameter, so these writes take the normal retry wait.
        /// </summary>
        public enum UNIQUE_IDS
        {
            USER_FACTORY_RESET = -1,
            FACTORY_RESET = -2,
            ACTIVATE_PROFILE_ID = -3,
            LOAD_PROFILE_ID = -4
        }

        /// <summary>
        /// Family names (Name0) as ProductConfig.xml and the libraries write them; EKE1X is
        /// upper case because DAMgr compares it with Name0.ToUpper() (the other sites upper both sides).
        /// </summary>
        public const string AKCC25 = "AK-CC25";
        public const string AKCC55 = "AK-CC55";
        public const string EET = "EET";
        public const string EIM = "EIM";
        public const string EKC22x = "EKC22x";
        public const string EKE100 = "EKE-100";
        public const string EKE110 = "EKE-110";
        public const string EKE1X = "EKE1X";
        public const string EKF = "EKF";
        public const string ERC11X = "ERC11x";
        public const string ERC21X = "ERC21x";
        public const string MPK = "MPK";
        public const string RCM15_DEVICE_NAME0 = "RCM15";

        /// <summary>
        /// Families whose parameters are read by PNU (all but the AK-CC ones, which use unique
        /// ids), as Name0 is written: the callers match Name0 case-sensitively.
        /// </summary>
        public static readonly List<string> pnuSupportedFamilies = new List<string> { "ERC11x", "ERC21x", "EET", "ETC1Hx", "EKE1x", "EKE-100", "EKE-110", "EKF", "EIM", "EKC22x", "MPK" };

        /// <summary>
        /// Part of an advertised BLE name -> Name0 (choice; BLE is used by ERC21x only).
        /// </summary>
        public static readonly Dictionary<string, string> NameZeroDictForBLE = new Dictionary<string, string> { { "ERC21", "ERC21x" } };

        /// <summary>
        /// ProductConfig.xml tags and attributes: PRODUCT[@NAME0]/&lt;Tag&gt;S/&lt;Tag&gt;[@NAME]/@&lt;Value&gt;.
        /// KEY, STATUS_INFO ("StatusInfo") and the literal twins are pinned by the code; the access
        /// and language entries are optional and their names a choice.
        /// </summary>
        public const string PRODUCTS_TAG = "PRODUCTS";
        public const string PRODUCT_TAG = "PRODUCT";
        public const string NAME = "NAME";
        public const string KEY = "KEY";
        public const string STATUS_INFO = "StatusInfo";
        public const string ACCESS_CONTROL = "ACCESSCONTROL";
        public const string PARAMETER_ACCESS = "PARAMETERACCESS";
        public const string LANGUAGE = "LANGUAGE";
        public const string Language = LANGUAGE;
        public const string iscategorySeBytitle = "ISCATEGORYSEBY";
        public const string RESULT = "RESULT";
        public const string language_title = "LANGUAGETITLE";
        public const string LANGUAGE_TYPES = "LANGUAGETYPES";
        public const string Language_False_Value = "FALSE";

        /// <summary>
        /// Field names asked of a MAP file (&lt;ColumnName NAME="field" VALUE="db column"/&gt;);
        /// GroupName and Name are first tried with the culture suffix (choice of names, matching
        /// the tblParameters columns).
        /// </summary>
        public const string DefaultvalueColumn = "DefaultValue";
        public const string DatatypeColumn = "Datatype";
        public const string GroupnameColumn = "GroupName";
        public const string ReadOnly = "ReadOnly";
        public const string GROUP_NAME = GroupnameColumn;
        public const string NAME_TAG = "Name";
        public const string MENUCODE = "MenuCode";
        /// <summary>
        /// Label (menu code) of the AK-CC application-mode parameter.
        /// </summary>
        public const string CORE_APPLOCATION_MENUCODE = "o61";

        /// <summary>
        /// tblParameters columns read from a parameter's data row.
        /// </summary>
        public const string PNU = "PNU";
        public const string DECIMAL = "Decimal";
        public const string EXPSCALE_COLUMN = "ExpScale";
        public const string READONLY = "ReadOnly";
        public const string VARIABLENAME = "VariableName";
        public const string UNIT_UNIQUE_ID = "UnitUniqueId";
        public const string FLOAT = "FLOAT";
        public const string ONE = "1";

        /// <summary>
        /// Group names that hold service parameters (choice).
        /// </summary>
        public const string Service = "Service";
        public const string Serviceking = "Serviceking";

        /// <summary>
        /// Favourites file &lt;Name0&gt;_Favourites.xml: PRODUCTS/PRODUCT[@NAME]/FAVOURITES/ParameterName,
        /// as the code's own XPath writes it.
        /// </summary>
        public const string FAVOURITES_TAG = "FAVOURITES";
        public const string PARAMETERNAME_TAG = "ParameterName";

        /// <summary>
        /// Element names: manual IO files (as the CDF parsers write them), StatusInfo files and
        /// relation files under Configurations\ (choice for the last two).
        /// </summary>
        public const string ANALOGINPUT = "AnalogInput";
        public const string ANALOGOUTPUT = "AnalogOutput";
        public const string DIGITALINPUT = "DigitalInput";
        public const string DIGITALOUTPUT = "DigitalOutput";
        public const string VIRTUAL = "Virtual";
        public const string INPUT = "Input";
        public const string OUTPUT = "Output";
        public const string ALARM = "Alarm";
        public const string SPECIAL_PARAMETER = "SpecialParameter";
        public const string PARAMETER_TAG = "PARAMETER";
        public const string CONFIG_DATAPATH = "Configurations\\";

        /// <summary>
        /// Keys of the product-specific info the client reads.
        /// </summary>
        public const string CODENUMBER = "CodeNumber";
        public const string SOFTWAREVERSION = "SoftwareVersion";
        public const string APPLICATION = "Application";
        public const string POWERSUPPLY = "PowerSupply";
        public const string DATABASEVERSION = "DatabaseVersion";
        public const string PVVERSION = "PVVersion";

        /// <summary>
        /// Search keywords, matched after the keyword is lowered: the client sends "#DEL#" between
        /// words and "#group#" before a group; "#parameter#" is a choice. A group path's parts are
        /// joined with '-' as the client joins them.
        /// </summary>
        public const string MENUSEARCH_DELIMITERKEYWORD = "#del#";
        public const string MENUSEARCH_SECTORKEYWORD = "#group#";
        public const string MENUSEARCH_PARAMETERKEYWORD = "#parameter#";
        public const string MENUARRANGMENT_SEPARATOR = "-";
        public const string SINGLE_PIPE = "|";

        /// <summary>
        /// File names: ManualIO_&lt;app&gt;_&lt;sw&gt;.xml as the parsers write it; Monitor_/Write_ logs
        /// named &lt;key&gt;_&lt;month&gt;_&lt;day&gt;_&lt;year&gt;.csv.
        /// </summary>
        public const string PATH_SEPARATOR = "\\";
        public const string NAME0NAME1_SEPARATOR = "_";
        public const string NAME1NAME2_SEPARATOR = "_";
        public const string XMLFILETYPE = ".xml";
        public const string FILETYPE_CSV = ".csv";
        public const string WILDCARD = "*";
        public const string HASH = "#";
        public const string MONITOR = "Monitor";
        public const string WRITE = "Write";

        #endregion

        #region Used by DorreviaT4CClient

        /// <summary>
        /// The USB gateway firmware key and IV are not in the code: the empty key makes decryption
        /// fail cleanly.
        /// </summary>
        public static readonly byte[] CORE_KOOLKEY_FW_DECRYPTKEY = new byte[0];
        public static readonly byte[] CORE_KOOLKEY_AES_IV_DECRYPTKEY = new byte[0];

        #endregion

        #region Keys

        /// <summary>
        /// The EKE-100 firmware key is not in the code: the empty key makes decryption fail cleanly.
        /// </summary>
        public static readonly byte[] CORE_EKE100_FW_DECRYPTKEY = new byte[0];

        #endregion
    }
}
