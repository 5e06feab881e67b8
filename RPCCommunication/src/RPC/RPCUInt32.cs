/*
 * Four-byte unsigned integer kept high byte first, so 0x12345678 is stored as {0x12, 0x34, 0x56,
 * 0x78}.
 */
using System;

namespace RPC
{
    public class RPCUInt32 : RPCField
    {
        public RPCUInt32()
        {
            payload = new byte[4];
        }

        public void SetValue(UInt32 value)
        {
            payload[0] = (byte)((value >> 24) & 0xff);
            payload[1] = (byte)((value >> 16) & 0xff);
            payload[2] = (byte)((value >> 8) & 0xff);
            payload[3] = (byte)(value & 0xff);
        }

        public UInt32 GetValue()
        {
            // The shifts run in int, so a top byte of 0x80 or more makes the sum negative; in the
            // default unchecked context the cast still gives the right value, e.g. {0xFF, 0, 0, 1}
            // gives 0xFF000001.
            return (UInt32)((payload[0] << 24) + (payload[1] << 16) + (payload[2] << 8) + payload[3]);
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
