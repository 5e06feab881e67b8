/*
 * Request and reply bodies for reading logged data. The reply starts with a service method, and
 * only method 0 is read. Its data part holds an error number, a data type code and an entry count,
 * followed by that many timestamped values. The data type is passed to each RPCValueEntry, which
 * asks RPCDataTypeFactory for the matching value field, so the type must be read before any entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCLTReadLogDataRequest : RPCBasic
    {
        public RPCUInt16 logId = new RPCUInt16();
        public RPCUInt32 globalParameterId = new RPCUInt32();
        /// <summary>
        /// Start and end times are RPCEpochTime, so each goes on the wire as an RPCUInt32.
        /// </summary>
        public RPCEpochTime startTime = new RPCEpochTime();
        public RPCEpochTime endTime = new RPCEpochTime();
        public RPCUInt8 serviceMethod = new RPCUInt8();
        public RPCUInt32 snapShotRate = new RPCUInt32();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, logId, globalParameterId, startTime, endTime, serviceMethod, snapShotRate);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(logId, globalParameterId, startTime, endTime, serviceMethod, snapShotRate);
        }
    }

    /// <summary>The service method of the request, then the data part of that method (only method 0 is known).</summary>
    public class RPCLTReadLogDataResponse : RPCBasic
    {
        public RPCUInt8 serviceMethod = new RPCUInt8();
        public RPCBasic valueEntries;

        public override bool SetPayload(ref byte[] in_payload)
        {
            // Any method other than 0 fails the read and leaves valueEntries unset, although
            // serviceMethod has already been taken from in_payload.
            if (!SetPayloads(ref in_payload, serviceMethod) || serviceMethod.GetValue() != 0)
                return false;
            valueEntries = new RPCDataPartMethod0();
            return valueEntries.SetPayload(ref in_payload);
        }

        public override byte[] GetPayload()
        {
            // valueEntries must hold a data part before sending, because only SetPayload builds
            // it.
            return GetPayloads(serviceMethod, valueEntries);
        }

        public class RPCDataPartMethod0 : RPCBasic
        {
            public RPCUInt8 errorNumber = new RPCUInt8();
            public RPCUInt8 dataType = new RPCUInt8();
            public RPCUInt16 numberOfEntries = new RPCUInt16();
            public List<RPCValueEntry> valueEntries = new List<RPCValueEntry>();

            public override bool SetPayload(ref byte[] in_payload)
            {
                return SetPayloads(ref in_payload, errorNumber, dataType, numberOfEntries)
                    && SetPayloadList(ref in_payload, numberOfEntries.GetValue(), valueEntries, () => new RPCValueEntry(dataType.GetValue()));
            }

            public override byte[] GetPayload()
            {
                // numberOfEntries is written as set, not derived from valueEntries.Count.
                return GetPayloads(errorNumber, dataType, numberOfEntries).Concat(GetPayloads(valueEntries.ToArray())).ToArray();
            }
        }

        /// <summary>A logged value; its field type follows the data type of the data part.</summary>
        public class RPCValueEntry : RPCBasic
        {
            public RPCLTTimestamp timestamp = new RPCLTTimestamp();
            public RPCField value;

            /// <summary>
            /// An unsupported code leaves value null, which makes SetPayload fail.
            /// </summary>
            public RPCValueEntry(short dataType)
            {
                value = RPCDataTypeFactory.GetByDataType(dataType);
            }

            public override bool SetPayload(ref byte[] in_payload)
            {
                // The null check comes first, so no bytes are consumed for an entry that cannot be
                // read.
                return value != null && SetPayloads(ref in_payload, timestamp, value);
            }

            public override byte[] GetPayload()
            {
                return GetPayloads(timestamp, value);
            }
        }
    }
}
