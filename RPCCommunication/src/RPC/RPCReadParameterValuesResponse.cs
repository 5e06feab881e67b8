/*
 * Parses and builds a read-parameter-values response: a 16-bit item count followed by that many
 * parameter records. Each record holds an id, a parameter type, a data type and a state, followed
 * by a value field whose class RPCDataTypeFactory picks from the data type. Parsing passes one
 * array by ref through every field in order. It stops with false at the first field that fails, or
 * at a data type for which the factory returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCReadParameterValuesResponse : RPCBasic
    {
        public RPCUInt16 numberOfItems;
        public List<RPCParameterRecord> parameterRecordList;

        public RPCReadParameterValuesResponse()
        {
            numberOfItems = new RPCUInt16();
            parameterRecordList = new List<RPCParameterRecord>();
        }

        /// <summary>
        /// Records are appended to parameterRecordList without clearing it first, and records
        /// parsed before a failure stay in the list.
        /// </summary>
        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!numberOfItems.SetPayload(ref in_payload))
                return false;

            // numberOfItems is read before the loop, so a count of 0 leaves the list empty and
            // returns true.
            for (int i = 0; i < numberOfItems.GetValue(); i++)
            {
                RPCParameterRecord rpcParameterRecord = new RPCParameterRecord();
                if (rpcParameterRecord.SetPayload(ref in_payload))
                {
                    parameterRecordList.Add(rpcParameterRecord);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes numberOfItems as stored, not the list's Count, so a caller who adds records must
        /// also set the count to match.
        /// </summary>
        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(numberOfItems.GetPayload());
            for (int i = 0; i < parameterRecordList.Count; i++)
            {
                result.AddRange(parameterRecordList[i].GetPayload());
            }
            return result.ToArray();
        }

        public class RPCParameterRecord : RPCBasic
        {
            /// <summary>
            /// Values for the record's state byte; state stays a plain RPCUInt8 and is never
            /// converted to this enum here.
            /// </summary>
            public enum State
            {
                OutOfRange = 0,
                NAN = 1,
                NotVisible = 2,
                FreshnessNotGood = 3,
                ParameterWriteNotAllowed = 4,
                ParameterIdNotSupported = 5,
            }

            public RPCUInt32 parameterId;
            public RPCUInt16 parameterType;
            public RPCInt16 dataType;
            public RPCUInt8 state;
            /// <summary>
            /// Left null by the constructor; SetPayload fills it, and GetPayload writes nothing for
            /// it while it is null.
            /// </summary>
            public RPCField value;

            public RPCParameterRecord()
            {
                parameterId = new RPCUInt32();
                parameterType = new RPCUInt16();
                dataType = new RPCInt16();
                state = new RPCUInt8();
            }

            public override bool SetPayload(ref byte[] in_payload)
            {
                if (!parameterId.SetPayload(ref in_payload))
                    return false;
                if (!parameterType.SetPayload(ref in_payload))
                    return false;
                if (!dataType.SetPayload(ref in_payload))
                    return false;
                if (!state.SetPayload(ref in_payload))
                    return false;
                // The value's wire length depends on the field class chosen here, so a null result
                // for an unknown data type fails the parse, because the next record's start cannot
                // be found.
                value = RPCDataTypeFactory.GetByDataType(dataType.GetValue());
                if (value != null)
                {
                    if (!value.SetPayload(ref in_payload))
                        return false;
                }
                else
                {
                    return false;
                }
                return true;
            }

            public override byte[] GetPayload()
            {
                List<byte> result = new List<byte>();
                result.AddRange(parameterId.GetPayload());
                result.AddRange(parameterType.GetPayload());
                result.AddRange(dataType.GetPayload());
                result.AddRange(state.GetPayload());
                if (value != null)
                {
                    result.AddRange(value.GetPayload());
                }
                return result.ToArray();
            }
        }
    }
}
