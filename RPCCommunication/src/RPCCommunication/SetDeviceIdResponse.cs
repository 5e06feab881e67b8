/*
 * Serializable reply with a state byte, a timing value and an error id.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class SetDeviceIdResponse
    {
        public byte state;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
