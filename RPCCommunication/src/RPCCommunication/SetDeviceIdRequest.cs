/*
 * Serializable request carrying one 16-bit unsigned deviceId value.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class SetDeviceIdRequest
    {
        public ushort deviceId;
    }
}
