/*
 * A signed 8-bit field kept in a single payload byte.
 */
using System;

namespace RPC
{
    public class RPCInt8 : RPCField
    {
        public RPCInt8()
        {
            payload = new byte[1];
        }

        public void SetValue(SByte value)
        {
            // The cast keeps the bit pattern: -1 is stored as 0xFF and reads back as -1.
            payload[0] = (byte)value;
        }

        public SByte GetValue()
        {
            return (SByte)payload[0];
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
