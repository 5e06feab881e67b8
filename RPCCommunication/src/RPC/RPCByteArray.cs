using System;
using System.Linq;

namespace RPC
{
    /// <summary>
    /// A block of bytes of the length given at construction. On receive it takes as many bytes as
    /// it can up to that length.
    /// </summary>
    public class RPCByteArray : RPCField
    {
        public RPCByteArray(Int16 len)
        {
            payload = new byte[len];
        }

        /// <summary>Copies the bytes into the block; the rest of the block stays 0.</summary>
        public void SetValue(byte[] value)
        {
            Array.Copy(value, payload, Math.Min(value.Length, payload.Length));
        }

        public byte[] GetValue()
        {
            return payload;
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            payload = in_payload.Take(payload.Length).ToArray();
            in_payload = in_payload.Skip(payload.Length).ToArray();
            return true;
        }

        public override string GetStringValue()
        {
            return BitConverter.ToString(payload);
        }
    }
}
