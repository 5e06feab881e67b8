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
        Daily = OFFLINE,
        Extended = ONLINE,
        SuperExtended = SERVICETEST,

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
        CHART = 12,
        STANDALONE = 13,
        PLAIN = 14,
        SIMULATION = 18,
        DATALOADER = 19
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
