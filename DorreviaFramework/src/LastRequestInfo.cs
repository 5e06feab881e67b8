namespace Dorrevia.Framework
{
    /// <summary>
    /// The "LastRequestInfo" class receives the data about the last request. It contains function code, and device address.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class LastRequestInfo
    {
        /// <summary>
        /// Both fields stay zero until a request is recorded.
        /// </summary>
        public byte functionCode;

        public byte deviceAddress;
    }
}
