/*
 * Single unsigned byte field: SetValue and GetValue write and read payload[0] directly, with no
 * conversion.
 */
using System;

namespace RPC
{
    public class RPCUInt8 : RPCField
    {
        public RPCUInt8()
        {
            payload = new byte[1];
        }

        public void SetValue(Byte value)
        {
            payload[0] = value;
        }

        public Byte GetValue()
        {
            return payload[0];
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
