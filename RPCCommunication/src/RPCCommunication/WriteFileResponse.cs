/*
 * Serializable reply with an error code, error text, timing and error id.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class WriteFileResponse
    {
        public uint errorCode;
        public string errorMsg;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
