using System;
namespace RPCCommunication
{
    /// <summary>
    /// Contains the required fields to perform a READALARMHISTORY service.
    /// </summary>
    [Serializable]
    public class ReadAlarmHistoryRequest
    {
        /// <summary>
        /// Gets/sets the LOG ID. Only used when searching type is 1.
        /// </summary>
        public uint eventId;

        /// <summary>
        /// Gets/sets the searching type.
        /// 0 - Current values (default)
        /// 1 - IdValue
        /// 2 - FirstValue
        /// 3 - LastValue
        /// 4 - eventsDuration
        /// </summary>
        public byte searchType;
        
    }
}
