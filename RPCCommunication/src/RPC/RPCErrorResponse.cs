namespace RPC
{
    /// <summary>Payload of a message of category Error: the service's error id.</summary>
    public class RPCErrorResponse : RPCBasic
    {
        public RPCUInt8 errorId = new RPCUInt8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, errorId);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(errorId);
        }
    }
}
