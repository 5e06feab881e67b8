using System;
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    /// <summary>
    /// Anything that goes on the wire. Values are big-endian; SetPayload reads from the front of
    /// the buffer, leaves the rest in it and returns false when the buffer is too short.
    /// </summary>
    public abstract class RPCBasic
    {
        public abstract bool SetPayload(ref byte[] in_payload);

        public abstract byte[] GetPayload();

        /// <summary>Reads the fields in the order given.</summary>
        protected static bool SetPayloads(ref byte[] in_payload, params RPCBasic[] fields)
        {
            foreach (RPCBasic field in fields)
            {
                if (!field.SetPayload(ref in_payload))
                    return false;
            }
            return true;
        }

        /// <summary>Writes the fields in the order given.</summary>
        protected static byte[] GetPayloads(params RPCBasic[] fields)
        {
            return fields.SelectMany(field => field.GetPayload()).ToArray();
        }

        /// <summary>Reads count records, each made by create, into list.</summary>
        protected static bool SetPayloadList<T>(ref byte[] in_payload, int count, List<T> list, Func<T> create) where T : RPCBasic
        {
            for (int i = 0; i < count; i++)
            {
                T item = create();
                if (!item.SetPayload(ref in_payload))
                    return false;
                list.Add(item);
            }
            return true;
        }
    }
}
