using System;
using System.Collections.Generic;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the list of event log entries received.
    /// </summary>
    [Serializable]
    public class ReadEventlogResponseList
    {
        /// <summary>
        /// Starts empty, never null; the time and error fields apply to the whole list.
        /// </summary>
        public List<ReadEventlogResponse> Response = new List<ReadEventlogResponse>();

        public long msec_elapsed;

        public sbyte generalErrorId = -1;
    }
}
