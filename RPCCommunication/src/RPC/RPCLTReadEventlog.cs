/*
 * Request and reply bodies for reading the event log. The reply holds an event id, a type, a
 * timestamp and a property count, followed by that many properties. Each property reads a data
 * type code and then a value whose form RPCDataTypeFactory picks from that code.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCLTReadEventlogRequest : RPCBasic
    {
        public RPCUInt32 EventId = new RPCUInt32();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, EventId);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(EventId);
        }
    }

    public class RPCLTReadEventlogResponse : RPCBasic
    {
        public RPCUInt32 EventId = new RPCUInt32();
        public RPCUInt8 EventType = new RPCUInt8();
        public RPCLTTimestamp TimeStamp = new RPCLTTimestamp();
        public RPCUInt8 NumberOfProperties = new RPCUInt8();
        /// <summary>
        /// Its length on the wire comes from NumberOfProperties, which GetPayload writes unchanged.
        /// Keep the two equal when building a reply.
        /// </summary>
        public List<RPCEventlogProperty> Properties = new List<RPCEventlogProperty>();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, EventId, EventType, TimeStamp, NumberOfProperties)
                && SetPayloadList(ref in_payload, NumberOfProperties.GetValue(), Properties, () => new RPCEventlogProperty());
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(EventId, EventType, TimeStamp, NumberOfProperties).Concat(GetPayloads(Properties.ToArray())).ToArray();
        }

        public class RPCEventlogProperty : RPCBasic
        {
            public RPCUInt32 PropertyId = new RPCUInt32();
            public RPCUInt8 DataType = new RPCUInt8();
            public RPCField Value;

            public override bool SetPayload(ref byte[] in_payload)
            {
                if (!SetPayloads(ref in_payload, PropertyId, DataType))
                    return false;
                // The value field can only be made once DataType is read. For example, code 15
                // yields an RPCInt16, which then reads two more bytes.
                Value = RPCDataTypeFactory.GetByDataType(DataType.GetValue());
                // An unknown code gives null and fails this read, which also stops the read of the
                // whole list.
                return Value != null && Value.SetPayload(ref in_payload);
            }

            public override byte[] GetPayload()
            {
                // Value must be set before sending, because only SetPayload creates it.
                return GetPayloads(PropertyId, DataType, Value);
            }
        }
    }
}
