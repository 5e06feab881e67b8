/*
 * Holds a timestamp as an RPCEpochTime followed by two unsigned one-byte offsets, time zone then
 * daylight saving. It reads and writes them in that order and formats the result as an ISO 8601
 * UTC string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCTimestamp : RPCBasic
    {
        public RPCEpochTime time;
        public RPCUInt8 timeZoneOffset;
        public RPCUInt8 daylightSavingOffset;
        public UInt32 epochTimeSec
        {
            get
            {
                return time.GetValue();
            }
            set { }
        }
        public Byte tzSec
        {
            get
            {
                return timeZoneOffset.GetValue();
            }
            set { }
        }
        public Byte dltSec
        {
            get
            {
                return daylightSavingOffset.GetValue();
            }
            set { }
        }

        public RPCTimestamp()
        {
            time = new RPCEpochTime();
            timeZoneOffset = new RPCUInt8();
            daylightSavingOffset = new RPCUInt8();
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!time.SetPayload(ref in_payload))
                return false;
            if (!timeZoneOffset.SetPayload(ref in_payload))
                return false;
            if (!daylightSavingOffset.SetPayload(ref in_payload))
                return false;

            return true;
        }

        public override byte[] GetPayload()
        {
            List<byte> result = new List<byte>();
            result.AddRange(time.GetPayload());
            result.AddRange(timeZoneOffset.GetPayload());
            result.AddRange(daylightSavingOffset.GetPayload());

            return result.ToArray();
        }

        /// <summary>
        /// Adds the epoch seconds, then each offset byte as plain seconds, to 1970-01-01 UTC, so
        /// each offset moves the result by 0 to 255 seconds. Example: time 86400, tzSec 60 and
        /// dltSec 0 print 1970-01-02T00:01:00.000Z. Unlike RPCLTTimestamp, 0xFFFFFFFF gets no
        /// special case.
        /// </summary>
        public string GetStringValue()
        {
            System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = dt.AddSeconds(time.GetValue());
            dt = dt.AddSeconds(timeZoneOffset.GetValue());
            dt = dt.AddSeconds(daylightSavingOffset.GetValue());
            return dt.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
        }
    }
}
