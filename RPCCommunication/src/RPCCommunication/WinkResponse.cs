using System;

namespace RPCCommunication
{
    [Serializable]
    public class WinkResponse
    {
        /// <summary>
        /// 0 – Wink not supported
        /// 1 – Wink active
        /// 2 – Wink inactive
        /// </summary>
        public byte state;
        /// <summary>
        /// Stays -1 unless set.
        /// </summary>
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
