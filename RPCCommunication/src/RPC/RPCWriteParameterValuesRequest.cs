/*
 * Parses and builds a write-parameter-values request: a 16-bit count, then that many update
 * records. Each record is a parameter id with a four-byte payload, a data type, and a value whose
 * field class RPCDataTypeFactory picks from the data type. Parsing shares one array by ref across
 * all fields in order and stops with false at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCWriteParameterValuesRequest : RPCBasic
    {
        public RPCUInt16 numberOfItems;
        public List<RPCParameterUpdateRecord> parameterUpdateRecordList;

        public RPCWriteParameterValuesRequest()
        {
            numberOfItems = new RPCUInt16();
            parameterUpdateRecordList = new List<RPCParameterUpdateRecord>();
        }

        /// <summary>
        /// Parsed records are appended to parameterUpdateRecordList, which is not cleared first;
        /// records read before a failure remain.
        /// </summary>
        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!numberOfItems.SetPayload(ref in_payload))
                return false;

            for (int i = 0; i < numberOfItems.GetValue(); i++)
            {
                RPCParameterUpdateRecord rpcParameterUpdateRecord = new RPCParameterUpdateRecord();
                if (rpcParameterUpdateRecord.SetPayload(ref in_payload))
                {
                    parameterUpdateRecordList.Add(rpcParameterUpdateRecord);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes numberOfItems as stored rather than the list's Count, so a caller building a
        /// request must keep the two equal.
        /// </summary>
        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(numberOfItems.GetPayload());
            for (int i = 0; i < parameterUpdateRecordList.Count; i++)
            {
                result.AddRange(parameterUpdateRecordList[i].GetPayload());
            }
            return result.ToArray();
        }

        public class RPCParameterUpdateRecord : RPCBasic
        {
            public RPCUInt32 parameterId;
            public RPCInt16 dataType;
            /// <summary>
            /// Null until SetPayload assigns it or a caller sets it; GetPayload leaves it out while
            /// it is null.
            /// </summary>
            public RPCField value;

            public RPCParameterUpdateRecord()
            {
                parameterId = new RPCUInt32();
                dataType = new RPCInt16();
            }

            public override bool SetPayload(ref byte[] in_payload)
            {
                if (!parameterId.SetPayload(ref in_payload))
                    return false;
                if (!dataType.SetPayload(ref in_payload))
                    return false;
                // An unknown data type gives null and fails the parse, since without a field class
                // the value's length is unknown.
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
                result.AddRange(dataType.GetPayload());
                if (value != null)
                {
                    result.AddRange(value.GetPayload());
                }
                return result.ToArray();
            }
        }
    }
}
