/*
 * A signed 32-bit field stored big-endian in a four-byte payload.
 */
using System;

namespace RPC
{
    public class RPCInt32 : RPCField
    {
        public RPCInt32()
        {
            payload = new byte[4];
        }

        public void SetValue(Int32 value)
        {
            payload[0] = (byte)((value >> 24) & 0xff);
            payload[1] = (byte)((value >> 16) & 0xff);
            payload[2] = (byte)((value >> 8) & 0xff);
            payload[3] = (byte)(value & 0xff);
        }

        public Int32 GetValue()
        {
            // The first byte shifted by 24 already carries the sign. Bytes FF FF FF FE give
            // 0xFF000000 + 0xFF0000 + 0xFF00 + 0xFE, which in int arithmetic is -2.
            return (payload[0] << 24) + (payload[1] << 16) + (payload[2] << 8) + payload[3];
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
