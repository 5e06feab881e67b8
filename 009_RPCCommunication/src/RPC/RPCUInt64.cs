using System;

namespace RPC
{
    public class RPCUInt64 : RPCField
    {
        public RPCUInt64()
        {
            payload = new byte[8];
        }

        public void SetValue(Int32 value)
        {
            payload[0] = (byte)((value >> 24) & 0xff);
            payload[1] = (byte)((value >> 16) & 0xff);
            payload[2] = (byte)((value >> 8) & 0xff);
            payload[3] = (byte)(value & 0xff);
            payload[4] = (byte)((value >> 24) & 0xff);
            payload[5] = (byte)((value >> 16) & 0xff);
            payload[6] = (byte)((value >> 8) & 0xff);
            payload[7] = (byte)(value & 0xff);
        }

        public UInt64 GetValue()
        {
            return (UInt64)((payload[0] << 24) + (payload[1] << 16) + (payload[2] << 8) + payload[3] + (payload[4] << 24) + (payload[5] << 16) + (payload[6] << 8) + payload[7]);
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
