/*
 * Session header: sessionType, whose payload is one byte, then sessionId, whose payload is two
 * bytes with the high byte first. SetPayload reads them in that order from the shared array and
 * returns false as soon as either fails; GetPayload writes them in the same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCSessionHeader : RPCBasic
    {
        public RPCUInt8 sessionType;
        public RPCUInt16 sessionId;

        public RPCSessionHeader()
        {
            sessionType = new RPCUInt8();
            sessionId = new RPCUInt16();
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!sessionType.SetPayload(ref in_payload))
                return false;
            if (!sessionId.SetPayload(ref in_payload))
                return false;
            return true;
        }

        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(sessionType.GetPayload());
            result.AddRange(sessionId.GetPayload());

            return result.ToArray();
        }
    }
}
