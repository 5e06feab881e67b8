using System.Linq;

namespace RPC
{
    /// <summary>A single value of fixed size: the size of payload as the subclass sets it up.</summary>
    public abstract class RPCField : RPCBasic
    {
        protected byte[] payload;

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (in_payload.Length < payload.Length)
                return false;
            payload = in_payload.Take(payload.Length).ToArray();
            in_payload = in_payload.Skip(payload.Length).ToArray();
            return true;
        }

        public override byte[] GetPayload()
        {
            return payload;
        }

        public abstract string GetStringValue();
    }
}
