using System;
namespace RPCCommunication
{
    [Serializable]
    public class GetDeviceIdResponse
    {
        /// <summary>
        /// Identifier as reported; state tells whether it is valid.
        /// </summary>
        public ushort deviceId;
        /// <summary>
        /// 0x00 – Device Identifier cannot be changed
        /// 0x01 – Device Identifier can be changed
        /// 0x02 – Device Identifier not set
        /// 0x03 – Device Identifier not supported
        /// </summary>
        public byte state;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
