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
        COPYTOCONTROLLER = 4
    }
}
