/*
 * Id and text Value pair, held in lists by RPCAlarmData.
 */
namespace Dorrevia.Framework
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class InterLockProperties
    {
        public uint Id { get; set; }
        public string Value { get; set; }
    }
}
