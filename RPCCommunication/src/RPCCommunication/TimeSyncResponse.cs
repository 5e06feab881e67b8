using System;
namespace RPCCommunication
{
    [Serializable]
    public class TimeSyncResponse
    {
        /// <summary>
        /// 0x00 – Time synchonization not supported by this protocol
        /// 0x01 – Time synchronization supported, timestamps in HF responses are synchronized.
        /// 0x02 – Time synchronization supported, timestamps in HF responses are not synchronized
        /// </summary>
        public byte state;
        /// <summary>
        /// Stays -1 unless set.
        /// </summary>
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
