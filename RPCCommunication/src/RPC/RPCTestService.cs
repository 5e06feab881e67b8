/*
 * Carries one RPCByteArray of the length given to the constructor, 512 by default. The payload is
 * exactly that array's bytes in both directions, and a failed read returns false.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCTestService : RPCBasic
    {
        public RPCByteArray dataArray;
        public RPCTestService(short len = 512)
        {
            dataArray = new RPCByteArray(len);
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!dataArray.SetPayload(ref in_payload))
                return false;
            return true;
        }

        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(dataArray.GetPayload());
            return result.ToArray();
        }

    }
}
