/*
 * Zero-terminated UTF-8 string field. SetValue stores the text plus one terminator, and GetValue
 * decodes the whole payload and trims trailing NULs. SetPayload takes the bytes up to and
 * including the first zero from the shared input.
 */
using System;
using System.Linq;
using System.Text;

namespace RPC
{
    public class RPCUtf8 : RPCField
    {
        public RPCUtf8()
        {
            payload = new byte[1];
            payload[0] = 0;
        }
        public RPCUtf8(Byte stringLength)
        {
            payload = new byte[stringLength];
            payload[0] = 0;
        }

        public void SetValue(string value)
        {
            // Adds a terminator unless one is already there: "ab" becomes {0x61, 0x62, 0x00} and
            // "" becomes {0x00}.
            if (value.Length == 0 || value[value.Length - 1] != '\0')
                value = value + "\0";

            payload = System.Text.Encoding.UTF8.GetBytes(value);
        }

        public string GetValue()
        {
            return System.Text.Encoding.UTF8.GetString(payload).TrimEnd('\0');
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            short i;
            bool result = true;
            for (i = 0; i < in_payload.Count(); i++)
            {
                if (in_payload[i] == 0)
                    break;
            }
            // If the input has no zero byte, payload and in_payload stay as they were and true is
            // still returned.
            if (i < in_payload.Count())
            {
                payload = new Byte[i + 1];
                for (i = 0; i < payload.Count(); i++)
                {
                    payload[i] = in_payload[i];
                }
                // Drops the consumed bytes, terminator included, so the next field reads from what
                // follows.
                in_payload = in_payload.Skip(payload.Count()).ToArray();
            }
            else //length is not full
            {
                result = true;
            }
            return result;
        }

        public override string GetStringValue()
        {
            return GetValue();
        }
    }
}
