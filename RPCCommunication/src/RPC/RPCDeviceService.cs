/*
 * Message bodies for the device services: wink, time sync, and reading or setting the device id.
 * The TimeSync and SetDeviceId replies inherit the single state field of the Wink reply, so a
 * change to RPCWinkResponse changes all three wire forms. Each body reads and writes its fields in
 * the order listed.
 */
namespace RPC
{
    /// <summary>Reply to Wink: the state the device reports. The TimeSync and SetDeviceId replies have the same form.</summary>
    public class RPCWinkResponse : RPCBasic
    {
        public RPCUInt8 state = new RPCUInt8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, state);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(state);
        }
    }

    public class RPCTimeSyncRequest : RPCBasic
    {
        public RPCLTTimestamp currentTime = new RPCLTTimestamp();
        /// <summary>
        /// This is written after currentTime. Swapping the two in either the read or the write list
        /// would change the field order on the wire.
        /// </summary>
        public RPCLTTimestamp nextDsChange = new RPCLTTimestamp();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, currentTime, nextDsChange);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(currentTime, nextDsChange);
        }
    }

    public class RPCTimeSyncResponse : RPCWinkResponse
    {
    }

    public class RPCGetDeviceIdResponse : RPCBasic
    {
        public RPCUInt16 deviceId = new RPCUInt16();
        /// <summary>
        /// State follows the device id on the wire. The read and write lists must keep that order.
        /// </summary>
        public RPCUInt8 state = new RPCUInt8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, deviceId, state);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(deviceId, state);
        }
    }

    public class RPCSetDeviceIdRequest : RPCBasic
    {
        /// <summary>
        /// The reply to this request is RPCSetDeviceIdResponse, which holds only the inherited
        /// state field.
        /// </summary>
        public RPCUInt16 deviceId = new RPCUInt16();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, deviceId);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(deviceId);
        }
    }

    public class RPCSetDeviceIdResponse : RPCWinkResponse
    {
    }
}
