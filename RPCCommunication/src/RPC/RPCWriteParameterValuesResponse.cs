/*
 * Parses and builds a write-parameter-values response: an overall status byte, a 16-bit count,
 * then that many status records. Each record is a parameter id with a four-byte payload followed
 * by a one-byte state. Fields are read in order from one array passed by ref, and parsing stops
 * with false at the first failure.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCWriteParameterValuesResponse : RPCBasic
    {
        /// <summary>
        /// Values for updateStatus; the field stays a plain RPCUInt8 and is never checked against
        /// this enum.
        /// </summary>
        public enum UpdateStatus
        {
            Ok = 0,
            SomeFailures = 1,
        }

        public RPCUInt8 updateStatus;
        public RPCUInt16 numberOfItems;
        public List<RPCParameterUpdateStatus> parameterUpdateStatusList;

        public RPCWriteParameterValuesResponse()
        {
            updateStatus = new RPCUInt8();
            numberOfItems = new RPCUInt16();
            parameterUpdateStatusList = new List<RPCParameterUpdateStatus>();
        }

        /// <summary>
        /// Records are appended to parameterUpdateStatusList without clearing it, and those read
        /// before a failure remain.
        /// </summary>
        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!updateStatus.SetPayload(ref in_payload))
                return false;
            if (!numberOfItems.SetPayload(ref in_payload))
                return false;

            for (int i = 0; i < numberOfItems.GetValue(); i++)
            {
                RPCParameterUpdateStatus rpcParameterUpdateStatus = new RPCParameterUpdateStatus();
                if (rpcParameterUpdateStatus.SetPayload(ref in_payload))
                {
                    parameterUpdateStatusList.Add(rpcParameterUpdateStatus);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// numberOfItems is written as stored, not taken from the list, so the caller must keep the
        /// two equal.
        /// </summary>
        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(updateStatus.GetPayload());
            result.AddRange(numberOfItems.GetPayload());
            for (int i = 0; i < parameterUpdateStatusList.Count; i++)
            {
                result.AddRange(parameterUpdateStatusList[i].GetPayload());
            }
            return result.ToArray();
        }

        public class RPCParameterUpdateStatus : RPCBasic
        {
            /// <summary>
            /// Values for each record's state byte, which is kept as a raw RPCUInt8.
            /// </summary>
            public enum State
            {
                Ok = 0,
                ProtectedByConfigLock = 1,
                WriteProtected = 2,
                RangeError = 3,
                InsufficientPermissions = 4,
            }

            public RPCUInt32 parameterId;
            public RPCUInt8 state;

            public RPCParameterUpdateStatus()
            {
                parameterId = new RPCUInt32();
                state = new RPCUInt8();
            }

            public override bool SetPayload(ref byte[] in_payload)
            {
                if (!parameterId.SetPayload(ref in_payload))
                    return false;
                if (!state.SetPayload(ref in_payload))
                    return false;
                return true;
            }

            public override byte[] GetPayload()
            {
                List<byte> result = new List<byte>();
                result.AddRange(parameterId.GetPayload());
                result.AddRange(state.GetPayload());
                return result.ToArray();
            }
        }
    }
}
