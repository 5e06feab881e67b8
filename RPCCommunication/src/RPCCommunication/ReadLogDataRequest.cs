using System;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the required fields to perform a READLOGDATA service.
    /// </summary>
    [Serializable]
    public class ReadLogDataRequest
    {
        /// <summary>
        /// Gets/sets the LOG ID.
        /// </summary>
        public ushort logId;

        /// <summary>
        /// Gets/sets the parameter ID.
        /// </summary>
        public uint parameterId;

        /// <summary>
        /// Gets/sets the starting UTC time.
        /// If the object is not to be handed in the request, it's recommended
        /// to initialize it as an empty string before serializing.
        /// Format yyyy-MM-ddTHH:mm:ssZ
        /// </summary>
        public string startUTCTime;

        /// <summary>
        /// Gets/sets the ending UTC time.
        /// If the object is not to be handed in the request, it's recommended
        /// to initialize it as an empty string before serializing.
        /// Format yyyy-MM-ddTHH:mm:ssZ
        /// </summary>
        public string endUTCTime;

        /// <summary>
        /// Gets/sets the snapshot rate.
        /// </summary>
        public uint snapShotRate;
    }
}
