/*
 * Write-file request made of a zero-terminated UTF-8 file name followed by an RPCFileProperties
 * block. The name is read up to its first zero byte and the properties from what follows;
 * GetPayload writes them in the same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCWriteFileRequest : RPCBasic
    {
        public RPCUtf8 fileName;
        public RPCFileProperties properties;

        public RPCWriteFileRequest()
        {
            fileName = new RPCUtf8();
            properties = new RPCFileProperties();
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!fileName.SetPayload(ref in_payload))
                return false;
            if (!properties.SetPayload(ref in_payload))
                return false;

            return true;
        }

        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(fileName.GetPayload());
            result.AddRange(properties.GetPayload());

            return result.ToArray();
        }
    }
}
