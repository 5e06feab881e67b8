namespace Dorrevia.Framework
{
    /// <summary>
    /// The "FunctionMode" enumeration lists the modes in which a configuration can be handled.
    /// </summary>
    public enum FunctionMode
    {
        /// <summary>
        /// The explicit values keep each mode's number stable wherever modes are stored or compared
        /// as integers.
        /// </summary>
        OFFLINE = 0,
        ONLINE = 1,
        SERVICETEST = 2,
        FIRMWARE = 3,
        COPYTOCONTROLLER = 4,

        /// <summary>
        /// Other spellings of the modes above.
        /// </summary>
        Offline = OFFLINE,
        OFFLINE_MODE = OFFLINE,
        Online = ONLINE,
        ONLINE_MODE = ONLINE,
        SERVICE = SERVICETEST,
        Service = SERVICETEST,
        ServiceTest = SERVICETEST,
        ST_MODE = SERVICETEST,
        COPYTO = COPYTOCONTROLLER,

        /// <summary>
        /// Modes of the views, wizards and product libraries.
        /// </summary>
        NEW = 5,
        SAVE = 6,
        Normal = 7,
        EditMode = 8,
        ALL = 9,
        WRITE_TO_PRODUCT = 10,
        SaveConfigurationAsTemplete = 11,
        ServiceTestV25 = 12,
        CHART = 13,
        Chart = CHART,
        PROGRAMMING = 14,
        Programming = PROGRAMMING,
        KOOLPROG = 15,
        KOOLTOOL = 16,
        T4C = 17,
        T4CAutomation = 18,
        AUTOMATION = 19,
        AUTOCONNECT = 20,
        ShareNeedle = 21,
        Read = 22,
        Write = 23,
        Monitor = 24,
        Compare = 25,
        Import = 26,
        Serializer = 27,
        TreoControl = 28,
        VirtualController = 29,
        OnlineService = 30,
        STANDALONE = 31,
        PLAIN = 32,
        NewProject = 33,
        Project = 34,
        EditFile = 35,
        Daily = 36,
        Extended = 37,
        SuperExtended = 38,
        SIMULATION = 39,
        REALTIME = 40,
        QuickStart = 41,
        EasyMode = 42,
        AdvanceMode = 43,
        ERCWS = 44,
        DATALOADER = 45,
        COPYFROM = 46
    }

    /// <summary>
    /// Priority of an alarm, as the controllers report it.
    /// </summary>
    public enum Priority : int
    {
        Disabled = 0,
        High = 1,
        Medium = 2,
        Low = 3
    }

    /// <summary>
    /// Result codes of the serial Modbus transport (values are a choice).
    /// </summary>
    public enum General
    {
        CONS_RES_SUCESS = 1,
        CONS_RES_FAILURE = 0
    }

    /// <summary>
    /// Read/write errors of the serial Modbus transport. READ_NO_RESPONSE is RS232Sync.ReadByte's
    /// timeout (-611); the others are a choice among the core's resource texts ("-610"
    /// Communication Timeout, "-607" SOF Unavailable, "-609" Invalid CRC, "-605" Handshake).
    /// </summary>
    public enum ModbusErrorCodes
    {
        CONS_ERROR_READTXT = -610,
        CONS_ERROR_READ_NO_RESPONSE = -611,
        CONS_ERROR_READ_WRONG_START_HEADER = -607,
        CONS_ERROR_READ_WRONG_END_HEADER = -609,
        CONS_ERROR_WRITE_WRONG_RESPONSE = -605
    }

    /// <summary>
    /// Boot-loader commands of the EKE-100 non-Modbus transport (values are a choice).
    /// </summary>
    public enum FunctionCode
    {
        E100NONMODBUSRTU_UNLOCKCONTROLLER = 1,
        E100NONMODBUSRTU_CHECKBOOTLOADERSTATE = 2,
        E100NONMODBUSRTU_ERASECHIP = 3,
        E100NONMODBUSRTU_STARTAPPLICATION = 4
    }
}
