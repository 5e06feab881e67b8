/*
 * Stores a 32-bit float as four payload bytes in the reverse of BitConverter's order, which on a
 * little-endian machine puts the most significant byte first.
 */
using System;
using System.Linq;
using System.Text;

namespace RPC
{
    public class RPCReal32 : RPCField
    {
        public RPCReal32()
        {
            payload = new byte[4];
        }

        public void SetValue(float value)
        {
            byte[] tempaddr = BitConverter.GetBytes(value);
            Array.Reverse(tempaddr);

            payload = tempaddr;
        }

        public float GetValue()
        {
            // Reverses a copy so that payload keeps its wire order.
            byte[] tmp = (byte[])payload.Clone();
            Array.Reverse(tmp);
            return BitConverter.ToSingle(tmp, 0);
        }

        public override string GetStringValue()
        {
            return GetValue().ToString();
        }
    }
}
