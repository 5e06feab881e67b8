using System;
using System.Collections.Generic;
namespace RPCCommunication
{
    /// <summary>
    /// Contains the fields received from a READALARMHISTORY service.
    /// </summary>
    [Serializable]
    public class ReadAlarmHistoryResponse
    {

        /// <summary>
        /// One property of an alarm entry, with its value carried as text.
        /// </summary>
        public class AlarmProperty
        {
            /// Gets/sets the id value for the History Point.
            public uint id;
            /// Gets/sets the value sample type.
            public short dataType;
            /// Gets/sets the value for the History Point.
            public string value;
        }

        public ReadAlarmHistoryResponse()
        {
            properties = new List<AlarmProperty>();

            // Both timestamps default to the Unix epoch in ISO 8601 UTC with milliseconds, so an
            // unfilled response shows 1970-01-01T00:00:00.000Z, not null.
            DateTime datetime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            this.timeStamp = datetime.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
            this.timeStampOff = datetime.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
        }

        public uint id;

        public uint alarmId = 0;

        /// <summary>
        /// Gets/sets the description that is stated in the EDF file for the
        /// corresponding LOG.
        /// Empty string if there is no description.
        /// </summary>
        public string text = "";

        public byte type;

        public string timeStamp;

        public string timeStampOff;

        public short priority;

        public uint group;

        /// <summary>
        /// Count as reported by the device; it is not tied to the length of properties.
        /// </summary>
        public byte nr_properties;


        public long msec_elapsed;
                
        /// <summary>
        /// Stays -1 unless set.
        /// </summary>
        public sbyte generalErrorId = -1;
        /// <summary>
        /// list of History Points.
        /// </summary>
        public List<AlarmProperty> properties;
    }
}
