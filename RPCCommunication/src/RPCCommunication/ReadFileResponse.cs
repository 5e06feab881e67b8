/*
 * Serializable reply carrying file size, hash bytes, data bytes, an error code and message.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class ReadFileResponse
    {
        public uint fileSize;
        public byte[] hashValue;
        public byte[] data;
        public uint errorCode;
        public string errorMsg;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
