namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ETCResponseInfo" class details the value of data to exception handling class. This value attribute is then used by the ETC controller class.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ETCResponseInfo
    {
        /// <summary>
        /// Defaults to zero, so an unassigned value is indistinguishable from a real zero.
        /// </summary>
        public int Value;
    }
}
