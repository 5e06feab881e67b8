using System;
using System.Collections.Generic;
namespace RPCCommunication
{

    /// <summary>
    /// Contains the fields received from a READLOGDATA service.
    /// </summary>
    [Serializable]
    public class ReadLogDataResponse
    {
        /// <summary>
        /// One logged sample; both time and value are carried as text.
        /// </summary>
        public class HistoryPoint
        {
            /// Gets/sets the time stamp for the History Point.
            public string time;
            /// Gets/sets the value for the History Point.
            public string value;
        }

        public ReadLogDataResponse()
        {
            points = new List<HistoryPoint>();
        }

        /// <summary>
        /// Gets/sets the error number for the READLOGDATA service.
        /// </summary>
        public byte errorNumber;

        /// <summary>
        /// Gets/sets the value sample type.
        /// 0 for a digital log & 1 for an analog log.
        /// </summary>
        public short dataType;
        public long msec_elapsed;
        /// <summary>
        /// Stays -1 unless set; errorNumber is a separate field.
        /// </summary>
        public sbyte generalErrorId = -1;
        /// <summary>
        /// list of History Points.
        /// </summary>
        public List<HistoryPoint> points;
    }
}
