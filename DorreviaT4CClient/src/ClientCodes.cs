namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Status codes the parameter view compares with what the controller calls and the engine
    /// return. Where the core or the product libraries name a number it is used: 1 success,
    /// -200 no VCP port (GetVCPPorts), -207 failed read, -217 engine stopped, -409 unknown
    /// controller, -602 file not found, -619/-620 COM port / baud rate failure, -800/-804 the
    /// libraries' "not compatible" answers. The numbers nothing in the tree returns are a choice.
    /// </summary>
    public enum ErrorCodes
    {
        SUCCESS = 1,
        Success = 1,
        PORT_DETECTING = -200,
        READ_PARAM_READ_FAILED = -207,
        ReadwriteEngineError = -217,
        NOTSUPPORTEDCONTROLLER_AUTOCONNECT = -409,
        ERROR_NO_FILE_EXISTS = -602,
        PORT_OPEN_ERROR = -619,
        CANT_SET_BAUD_RATE = -620,
        PROJECT_FAMILY_MISMATCH = -800,
        MISMATCH_NICS_ERROR = -711,
        EDF_READ_PROJECT_READ_FAILED = -712,
        NOTSUPPLIEDCONTROLLER_AUTOCONNECT_NICS = -713,
        PROJECT_UNDER_COMPARE = -714
    }

    /// <summary>
    /// Results of the view's connect and load steps. A failed connect shows the panel's
    /// "check the controller" text, which it gives for -619.
    /// </summary>
    public enum FunctionReturnCode
    {
        Success = 1,
        MPKFailed = 0,
        PleaseCheckCableAndRestart_MPK = -619
    }

    /// <summary>
    /// Compatibility of the open project with the connected controller: 1, or -804 for a
    /// software version the notification window treats as not compatible.
    /// </summary>
    public enum ReturnCode
    {
        SUCCESS = 1,
        NORMAL_WITHOUT_PROJECTFILE = 1,
        INVALIDORNOTSUPPORTEDCHANNEL = -804
    }

    /// <summary>
    /// The discovery engine's start and stop (the core's -212 and -213). A user disconnect
    /// closes the device and the view like a failed read.
    /// </summary>
    public enum Errors
    {
        DISCOVERY_STARTED = -212,
        DISCOVERY_STOPPED = -213,
        USER_DISCONNECTED = -207
    }

    /// <summary>
    /// Auto detection announces controllers only while its status is RUNNING (1).
    /// </summary>
    public enum ENGINE_STATUS
    {
        RUNNING = 1
    }

    public enum AutoDDEnableStatus
    {
        AutoDetectionStopped = 0,
        AutoDetectionNotStarted = 2
    }

    /// <summary>
    /// The result the auto-connect engine reports with DISCOVERY_STARTED.
    /// </summary>
    public enum PortDetectStatus
    {
        AutoDetectionStarted = 1
    }

    public enum T4CStatusCodes
    {
        Success = 1,
        CommnuicationErr = -207
    }

    /// <summary>
    /// "Busy", the core's text -302.
    /// </summary>
    public enum LogConstants
    {
        DeviceBusy = -302
    }

    public enum enControllerTypeMode
    {
        Other = 0,
        AKCC = 1
    }

    /// <summary>
    /// Node index of the whole parameter list, shown in menu order.
    /// </summary>
    public enum enSortingColumn
    {
        SortByMenuOrder = 0
    }

    /// <summary>
    /// The controller's language calls answer 1 on success.
    /// </summary>
    public enum enErrorStatus
    {
        SUCCESSFUL = 1
    }

    /// <summary>
    /// A parameter row is shown when its Visibility is eShow.
    /// </summary>
    public static class ParameterVisibility
    {
        public const System.Windows.Visibility eShow = System.Windows.Visibility.Visible;
    }

    /// <summary>
    /// Results of the new-file wizard's info manager: 1 as the UI managers return on success.
    /// </summary>
    public enum ClientErrors
    {
        Success = 1,
        UserDefineError = 0
    }
}
