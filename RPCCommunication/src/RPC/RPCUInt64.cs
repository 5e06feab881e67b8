/*
 * Eight-byte unsigned integer kept high byte first: SetValue writes bits 56 to 63 into byte 0, and
 * so on down to bits 0 to 7 in byte 7.
 */
using System;

namespace RPC
{
    public class RPCUInt64 : RPCField
    {
        public RPCUInt64()
        {
            payload = new byte[8];
        }

        public void SetValue(UInt64 value)
        {
            payload[0] = (byte)((value >> 56) & 0xff);
            payload[1] = (byte)((value >> 48) & 0xff);
            payload[2] = (byte)((value >> 40) & 0xff);
            payload[3] = (byte)((value >> 32) & 0xff);
            payload[4] = (byte)((value >> 24) & 0xff);
            payload[5] = (byte)((value >> 16) & 0xff);
            payload[6] = (byte)((value >> 8) & 0xff);
            payload[7] = (byte)(value & 0xff);
        }

        public UInt64 GetValue()
        {
            UInt64 value = 0;
            // Shifts the running value left by a byte and ORs in the next payload byte, so {0, 0,
            // 0, 0, 0, 0, 0x01, 0x02} gives 0x0102; all the work is in UInt64, so no sign handling
            // arises.
            for (int i = 0; i < 8; i++)
                value = (value << 8) | payload[i];
            return value;
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
