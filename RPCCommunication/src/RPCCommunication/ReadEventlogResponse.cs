/*
 * Serializable record of one event log entry: identifiers, a timestamp, a dst value, and a list of
 * typed property values.
 */
using System;
using System.Collections.Generic;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the fields received for an event log entry.
    /// </summary>
    [Serializable]
    public class ReadEventlogResponse
    {
        public ReadEventlogResponse()
        {
        }

        public class EventProperty
        {
            public uint PropertyId;

            public int DataType;

            public string value;
        }


        public uint EventId;

        public uint EventType;

        public String timeStamp;

        public int dst;

        public byte NumberOfProperties;

        public long msec_elapsed;


        /// <summary>
        /// Properties starts empty, and NumberOfProperties is a separate byte, so nothing here
        /// keeps the two counts in step.
        /// </summary>
        public List<EventProperty> Properties = new List<EventProperty>();

        public sbyte generalErrorId = -1;
    }
}
