using System;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the required fields to perform a READLOGITEMS service.
    /// </summary>
    [Serializable]
    public class ReadLogItemsRequest
    {
        /// <summary>
        /// Gets/sets the maximum number of logged parameters that will be
        /// sent in the service response.
        /// If MaxRecords is 0, all available logged data will be sent.
        /// </summary>
        public byte maxRecords;
    }
}
