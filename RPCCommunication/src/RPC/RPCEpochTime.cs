namespace RPC
{
    /// <summary>Seconds since 1970-01-01 UTC; 0xFFFFFFFF means no valid time.</summary>
    public class RPCEpochTime : RPCUInt32
    {
    }
}
