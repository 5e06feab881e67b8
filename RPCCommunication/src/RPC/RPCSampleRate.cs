/*
 * Two one-byte fields carried on the wire with y first and then x, the reverse of their
 * declaration order; SetPayload and GetPayload both keep that order, so a round trip returns the
 * same bytes.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCSampleRate : RPCBasic
    {
        public RPCUInt8 x;
        public RPCInt8 y;

        public RPCSampleRate()
        {
            x = new RPCUInt8();
            y = new RPCInt8();
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!y.SetPayload(ref in_payload))
                return false;
            if (!x.SetPayload(ref in_payload))
                return false;

            return true;
        }

        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(y.GetPayload());
            result.AddRange(x.GetPayload());

            return result.ToArray();
        }
    }
}
