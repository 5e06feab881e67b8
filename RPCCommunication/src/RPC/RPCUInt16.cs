/*
 * Two-byte unsigned integer kept high byte first: SetValue(0x1234) stores {0x12, 0x34}, and
 * GetValue rebuilds 0x1234 from them.
 */
using System;

namespace RPC
{
    public class RPCUInt16 : RPCField
    {
        public RPCUInt16()
        {
            payload = new byte[2];
        }

        public void SetValue(UInt16 value)
        {
            payload[0] = (byte)((value >> 8) & 0xff);
            payload[1] = (byte)(value & 0xff);
        }

        public UInt16 GetValue()
        {
            return (UInt16)((payload[0] << 8) + payload[1]);
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
