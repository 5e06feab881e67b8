/*
 * Holds a local-time stamp as an RPCEpochTime followed by a signed one-byte offset, reads and
 * writes them in that order, and formats the result as an ISO 8601 UTC string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCLTTimestamp : RPCBasic
    {
        public RPCEpochTime time;
        public RPCInt8 daylightSavingOffset;
        public UInt32 epochTimeSec
        {
            get
            {
                return time.GetValue();
            }
            set { }
        }
        public SByte dltSec
        {
            get
            {
                return daylightSavingOffset.GetValue();
            }
            set { }
        }
        public RPCLTTimestamp()
        {
            time = new RPCEpochTime();
            daylightSavingOffset = new RPCInt8();
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!time.SetPayload(ref in_payload))
                return false;
            if (!daylightSavingOffset.SetPayload(ref in_payload))
                return false;

            return true;
        }

        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(time.GetPayload());
            result.AddRange(daylightSavingOffset.GetPayload());

            return result.ToArray();
        }

        /// <summary>
        /// Adds the epoch seconds to 1970-01-01 UTC, then the offset in steps of 900 seconds:
        /// offset 4 adds 3600 seconds and offset -2 subtracts 1800. The offset is left out when the
        /// raw time is 0xFFFFFFFF. Milliseconds always print as .000 because only whole seconds are
        /// added.
        /// </summary>
        public string GetStringValue()
        {
            System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = dt.AddSeconds(time.GetValue());
            if (time.GetValue() != 0xFFFFFFFF)
                dt = dt.AddSeconds(900 * daylightSavingOffset.GetValue());

            return dt.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
        }
    }
}
