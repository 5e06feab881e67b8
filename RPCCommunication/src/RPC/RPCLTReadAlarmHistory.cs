/*
 * Request and reply bodies for reading the alarm history. The reply is a fixed run of fields
 * ending in a property count, followed by that many records. Each record is read as a
 * RPCWriteParameterValuesRequest.RPCParameterUpdateRecord.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCLTReadAlarmHistoryRequest : RPCBasic
    {
        public RPCUInt32 eventId = new RPCUInt32();
        public RPCUInt8 searchType = new RPCUInt8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, eventId, searchType);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(eventId, searchType);
        }
    }

    /// <summary>One alarm record; its properties are parameter id, data type and value.</summary>
    public class RPCLTReadAlarmHistoryResponse : RPCBasic
    {
        public RPCUInt32 eventId = new RPCUInt32();
        public RPCUInt16 alarmId = new RPCUInt16();
        public RPCUInt8 eventType = new RPCUInt8();
        public RPCLTTimestamp timestamp = new RPCLTTimestamp();
        public RPCLTTimestamp timestampOff = new RPCLTTimestamp();
        public RPCUInt8 alarmPriority = new RPCUInt8();
        public RPCUInt8 alarmGroup = new RPCUInt8();
        public RPCUtf8 alarmText = new RPCUtf8();
        /// <summary>
        /// Read before the list, this sets how many records follow. On send it is written as set,
        /// not taken from properties.Count, so keep the two equal.
        /// </summary>
        public RPCUInt8 numberOfPropreties = new RPCUInt8();
        public List<RPCWriteParameterValuesRequest.RPCParameterUpdateRecord> properties = new List<RPCWriteParameterValuesRequest.RPCParameterUpdateRecord>();

        public override bool SetPayload(ref byte[] in_payload)
        {
            // A failure on any fixed field or any record makes the whole read return false.
            // Records read before the failure stay in properties, and in_payload is left past
            // them.
            return SetPayloads(ref in_payload, eventId, alarmId, eventType, timestamp, timestampOff, alarmPriority, alarmGroup, alarmText, numberOfPropreties)
                && SetPayloadList(ref in_payload, numberOfPropreties.GetValue(), properties, () => new RPCWriteParameterValuesRequest.RPCParameterUpdateRecord());
        }

        public override byte[] GetPayload()
        {
            // The fixed fields are written first, then each record in list order.
            return GetPayloads(eventId, alarmId, eventType, timestamp, timestampOff, alarmPriority, alarmGroup, alarmText, numberOfPropreties)
                .Concat(GetPayloads(properties.ToArray())).ToArray();
        }
    }
}
