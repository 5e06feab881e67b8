/*
 * A signed 16-bit field stored big-endian in a two-byte payload.
 */
using System;

namespace RPC
{
    public class RPCInt16 : RPCField
    {
        public RPCInt16()
        {
            payload = new byte[2];
        }

        public void SetValue(Int16 value)
        {
            payload[0] = (byte)((value >> 8) & 0xff);
            payload[1] = (byte)(value & 0xff);
        }

        public Int16 GetValue()
        {
            // The shift works in int and the cast back wraps. For example, bytes FF FE give 65534,
            // which the cast turns into -2.
            return (Int16)((payload[0] << 8) + payload[1]);
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
