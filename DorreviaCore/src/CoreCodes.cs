namespace Dorrevia.Core
{
    /// <summary>
    /// Status codes of DeviceMgr. NONE is 1: DeviceMgr compares it with the 1 that ProductConfig,
    /// Settings and MAPMgr return on success. DEVICE_NOT_FOUND is -200, which the client tests
    /// after GetVCPPorts; -31 and -42 are the licence codes the client's start-up names; the
    /// discovery codes are the engine's started/stopped codes -212 and -213
    /// (Constants.CORE_ENGINESTARTED/STOPPED), which the client's discovery receivers test.
    /// The other numbers are a choice among the generic resource keys "-2" ... "-43".
    /// </summary>
    public enum Error
    {
        NONE = 1,
        APPLICATION_DIRECTORY_ERROR = -2,
        COMM_PORT_NOT_FOUND = -3,
        CONFIGFILE_NOT_OPEN = -4,
        DEVICE_ALREADY_CREATED = -5,
        DEVICE_NOT_CREATED = -6,
        FAVOURITES_NOT_UPDATED = -7,
        IMAGE_WITH_TEXT_NOT_FOUND = -8,
        INIT_ENGINE_FAILED = -9,
        INVALID_COMM_PORT_NAME = -10,
        INVALID_CONFIGURATION_FILE_PATH = -11,
        INVALID_DEVICE_KEY = -12,
        INVALID_MIN_MAX_VALUE = -13,
        INVALID_NAME0 = -14,
        INVALID_NAME1 = -15,
        INVALID_PARAMETERCOLLECTION = -16,
        INVALID_PARAMETER_NAME = -18,
        INVALID_PARAMETER_VALUE = -19,
        INVALID_PRODUCT_NAME = -20,
        LANGUAGE_NOT_SUPPORTED = -21,
        MAX_MIN_VALUE_VALIDATION_FAILED = -22,
        MKDIR_FAILED = -23,
        PRODUCT_CONFIG_NOT_CREATED = -24,
        SETTINGS_FILE_FAILED = -38,
        SETTINGS_FILE_IS_INVALID = -39,
        SETTINGS_NOT_CREATED = -40,
        UNINIT_ENGINE_FAILED = -43,
        INVALID_LICENSE_KEY = -31,
        LICENSE_INFO_NOT_PRESENT = -42,
        DEVICE_NOT_FOUND = -200,
        DISCOVERY_STARTED = -212,
        DISCOVERY_STOPPED = -213
    }

    /// <summary>
    /// Results of the file managers (MAPMgr, HelpMgr, FavouriteFileMgr, ExtractCBK): Success is 1
    /// (DeviceMgr.Init goes on only on 1), NotExecuted 0, errors below 0 (MAPMgr: "&gt; 0 success,
    /// &lt; 0 errors"). The error numbers are a choice.
    /// </summary>
    public enum ErrorCode
    {
        Success = 1,
        NotExecuted = 0,
        ApsFileNotFound = -61,
        FileNameExceedsMaxCharLimit = -62,
        FileNotFound = -63,
        HelpDocPathNotFound = -64,
        InvalidFileLength = -65,
        InvalidFileNType = -66,
        InvalidFileName = -67,
        InvalidFilePath = -68,
        MapFileNotFound = -69,
        XmlInvalidException = -70,
        XmlNodeNotFound = -71
    }

    /// <summary>
    /// Errors of Settings, whose success is true.ToInt() = 1 (numbers are a choice; FILE_NOT_FOUND
    /// is the resource text "-602" File Not Found).
    /// </summary>
    public enum enErrorCode
    {
        COPY_FILE_FAIL = -51,
        DB_FILE_COPY_ERROR = -52,
        DIRECTORY_NOT_FOUND = -53,
        EMPTY_FILE = -54,
        FILE_NOT_FOUND = -602,
        FILE_WRITE_ERROR = -55,
        INVALID_LANGUAGE = -56,
        INVALID_PARAM = -57,
        INVALID_REFRESH_INTERVAL = -58,
        INVALID_TEMPERATURE_UNIT = -59,
        INVALID_XML_FORMAT = -60
    }

    /// <summary>
    /// State of the automatic port detection loop, which runs while the state is RUNNING.
    /// </summary>
    public enum PortCheckStatus
    {
        STOPPED = 0,
        RUNNING = 1
    }

    /// <summary>
    /// ProductConfig.xml names: ASSEMBLY, CONFIGASSEMBLY, MAPFILE and VALUE are written literally
    /// elsewhere in the core; the two optional MAPFILE entries are a choice.
    /// </summary>
    public static class Tags
    {
        public const string ASSEMBLY = "ASSEMBLY";
        public const string CONFIGASSEMBLY = "CONFIGASSEMBLY";
        public const string MAPFILE = "MAPFILE";
        public const string VALUE = "VALUE";
        public const string PARAMETER_RELATION_TAG = "PARAMETERRELATION";
        public const string SERVICE_TEST_ONLY_PARAMS_TAG = "SERVICETESTONLYPARAMS";
    }

    /// <summary>
    /// Operation names handed to SaveCollection and UpdateProgress; the product libraries test
    /// "DOWNLOAD" literally.
    /// </summary>
    public static class Operations
    {
        public const string C2D = "C2D";
        public const string COPY = "COPY";
        public const string DOWNLOAD = "DOWNLOAD";
    }

    /// <summary>
    /// CDF6 is the Name0 whose DAMgr query is chosen from the variant in Name2 and whose own Name0
    /// comes from that variant: the programming key, which carries another family's settings file
    /// (its DAMgr knows only variant names). The value is a choice; nothing else names it.
    /// </summary>
    public static class CommonDefines
    {
        public const string CDF6 = "MPK";
    }

    public static class BoolExtensions
    {
        /// <summary>
        /// true is 1 and false 0, the success and failure codes of Settings.
        /// </summary>
        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }
    }
}
