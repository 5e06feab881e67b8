using System;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the required fields to request an event log entry.
    /// </summary>
    [Serializable]
    public class ReadEventlogRequest
    {
        /// <summary>
        /// Identifier of the event entry that is asked for.
        /// </summary>
        public uint EventId;
    }
}
