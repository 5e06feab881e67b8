using System;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the fields received from a READLOGITEMS service.
    /// </summary>
    [Serializable]
    public class ReadLogItemsResponsePoint
    {
        /// <summary>
        /// Gets/sets the log id.
        /// </summary>
        public uint logId;

        /// <summary>
        /// Gets/sets the parameter id.
        /// </summary>
        public uint parameterId;

        /// <summary>
        /// Gets/sets the value type.
        ///Digital = 0,
        ///Analog = 1,
        /// </summary>
        public byte type;

        /// <summary>
        /// Gets/sets the logging rate, always in seconds.
        /// </summary>
        public uint rate;

        /// <summary>
        /// Gets/sets the time stamp for the first history point.
        /// Format yyyy-MM-ddTHH:mm:ssZ
        /// </summary>
        public string firstSample;
         
        /// <summary>
        /// Elapsed milliseconds of the call; generalErrorId stays -1 unless it is set.
        /// </summary>
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
