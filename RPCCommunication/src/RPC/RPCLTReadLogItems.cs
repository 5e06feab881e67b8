/*
 * Encodes and decodes the ReadLogItems exchange: a request giving a record count and a start
 * index, and a reply whose count is followed by that many log-point records. Each class reads its
 * fields from the front of the buffer passed by ref, in the order listed, and writes them back in
 * that same order. The SetPayloads and GetPayloads argument lists of a class must therefore stay
 * alike.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCLTReadLogItemsRequest : RPCBasic
    {
        public RPCUInt8 maxRecords = new RPCUInt8();
        public RPCUInt16 startIndex = new RPCUInt16();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, maxRecords, startIndex);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(maxRecords, startIndex);
        }
    }

    public class RPCLTReadLogItemsResponse : RPCBasic
    {
        public RPCUInt8 numberOfPoints = new RPCUInt8();
        public List<RPCLogPoint> points = new List<RPCLogPoint>();

        public override bool SetPayload(ref byte[] in_payload)
        {
            // The count is read before the list because SetPayloadList takes it as the number of
            // RPCLogPoint records to build.
            return SetPayloads(ref in_payload, numberOfPoints)
                && SetPayloadList(ref in_payload, numberOfPoints.GetValue(), points, () => new RPCLogPoint());
        }

        public override byte[] GetPayload()
        {
            // numberOfPoints is written as stored and not taken from points.Count, so whoever
            // fills points must set the count to match, or the bytes will not parse back into the
            // same records.
            return GetPayloads(numberOfPoints).Concat(GetPayloads(points.ToArray())).ToArray();
        }

        public class RPCLogPoint : RPCBasic
        {
            public RPCUInt16 logId = new RPCUInt16();
            public RPCUInt32 parameterId = new RPCUInt32();
            public RPCUInt8 logType = new RPCUInt8();
            public RPCUInt16 sampleRate = new RPCUInt16();
            public RPCLTTimestamp firstSample = new RPCLTTimestamp();

            public override bool SetPayload(ref byte[] in_payload)
            {
                return SetPayloads(ref in_payload, logId, parameterId, logType, sampleRate, firstSample);
            }

            public override byte[] GetPayload()
            {
                return GetPayloads(logId, parameterId, logType, sampleRate, firstSample);
            }
        }
    }
}
