namespace ERCLibrary
{
    /// <summary>
    /// Result codes of ERCConfigurationMgr. The ERC tests pin NoError (1), Error_Generic (0),
    /// -111, -800, -803, -804 and -805; the others follow the codes the core and CommonFeatures
    /// return for the same faults (-13/-14 bad name/value, -17 unknown parameter, -100 bad
    /// assembly, -207 read/write failure, -303 "Failed to open DB").
    /// </summary>
    public enum Status
    {
        NoError = 1,
        Error_Generic = 0,
        Error_NoData = 0,
        Error_InvalidParamName = -13,
        Error_ParameterValueNotFound = -14,
        Error_ParameterNotWritable = -17,
        Error_InvalidAssembly = -100,
        Error_ControllerNotSupported = -111,
        Error_MODBUSRead = -207,
        Error_MODBUSWrite = -207,
        Error_DataAccess = -303,
        Error_UnSupportedValue = -800,
        Error_FromToMapIndicatorNotPresent = -803,
        Error_ControllerSoftwareNotCompatible = -804,
        Error_PltVersionMismatch = -805,
    }

    /// <summary>
    /// Error codes shared with CommonFeatures (-4 empty path, -5 missing folder, -11 missing file,
    /// -18 empty collection) and pinned by the ERC tests (0, -13, -14, -45, -205, -207); -619 and
    /// -610 are the core's texts "Start Comm Failed on COM Port" and "Communication Timeout".
    /// </summary>
    public enum ErrorCodes
    {
        Error_NoData = 0,
        Error_InvalidKey = -4,
        Error_InvalidPath = -5,
        Error_FileNotFound = -11,
        Error_InvalidParameter = -13,
        Error_InvalidParamValue = -14,
        Error_EmptyCollection = -18,
        Error_UnsupportedDevice = -45,
        Error_CommunicationPortFailure = -205,
        Error_ControllerCommunication = -207,
        Error_MODBUSRead = -207,
        Error_MODBUSWrite = -207,
        Error_AutoReadRequestFailed = -207,
        Error_AutoReadNoResponse = -610,
        Error_MODBUSInit = -619,
    }

    /// <summary>
    /// OperatingsettingStart is the main switch value of normal operation (2, the value
    /// CheckMainSwitchONStatus counts as ON).
    /// </summary>
    public enum ParameterStatus
    {
        NoError = 1,
        ErrorNoData = 0,
        ErrorDataOperation = -17,
        OperatingsettingStart = 2,
    }

    /// <summary>
    /// Identification results; -409 is the core's text "Unknown Controller type!".
    /// </summary>
    public enum PARAMETER_RETURN
    {
        PARAM_UNSUCCESS = 0,
        PARAM_MODBUS_READ_FAILURE = -207,
        PARAM_UNSUCCESS_MPK = -409,
    }

    public enum Values
    {
        SUCCESS = 1,
    }
}
