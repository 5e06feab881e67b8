/*
 * Reads and writes the header before each RPC body. The header holds a format field, msdId, a
 * session id, an optional device id and an application id. The application id is not public state:
 * on read it is split into the category, service type and service request, and on write it is
 * rebuilt from those three. Whether deviceId is on the wire depends on the DeviceIdIncluded bit of
 * the format, which SetHeaderFormatBit must set before GetPayload.
 */
namespace RPC
{
    /// <summary>Header of an RPC message; the byte layout is described at the top of RPCMessage.</summary>
    public class RPCLTMessageHeader : RPCBasic
    {
        public enum HeaderFormatBit
        {
            DeviceIdIncluded = 0x01,
        }

        public enum MessageCategory
        {
            Request = 0,
            Response = 1,
            Error = 2,
        }

        public RPCUInt8 msdId = new RPCUInt8();
        public RPCUInt16 sessionId = new RPCUInt16();
        public RPCUInt8 serviceType = new RPCUInt8();
        public RPCUInt8 serviceRequest = new RPCUInt8();
        public RPCUInt16 deviceId = new RPCUInt16();

        private RPCUInt8 format = new RPCUInt8();
        private RPCUInt32 applicationId = new RPCUInt32();
        private MessageCategory category = MessageCategory.Request;

        public void SetHeaderFormatBit(HeaderFormatBit bit, bool set)
        {
            // Sets or clears only the given bit and keeps the others. For example, format 0x00
            // with DeviceIdIncluded set becomes 0x01.
            format.SetValue((byte)(set ? format.GetValue() | (byte)bit : format.GetValue() & ~(byte)bit));
        }

        public void SetMessageCategory(MessageCategory messageCategory)
        {
            category = messageCategory;
        }

        public MessageCategory GetMessageCategory()
        {
            return category;
        }

        private bool DeviceIdIncluded
        {
            get { return (format.GetValue() & (byte)HeaderFormatBit.DeviceIdIncluded) != 0; }
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            // The format is read first because it decides whether a device id follows the session
            // id.
            if (!SetPayloads(ref in_payload, format, msdId, sessionId))
                return false;
            if (DeviceIdIncluded && !deviceId.SetPayload(ref in_payload))
                return false;
            if (!applicationId.SetPayload(ref in_payload))
                return false;

            uint id = applicationId.GetValue();
            // Bits 16-23 give the category, bits 8-15 the service type and bits 0-7 the service
            // request, and bits 24-31 are dropped. For example, 0x00010203 gives Response, type 2,
            // request 3. A value outside the enum becomes an unnamed MessageCategory.
            category = (MessageCategory)((id >> 16) & 0xff);
            serviceType.SetValue((byte)(id >> 8));
            serviceRequest.SetValue((byte)id);
            return true;
        }

        public override byte[] GetPayload()
        {
            // This is the inverse of the split in SetPayload: Response, type 2, request 3 gives
            // 0x00010203.
            applicationId.SetValue(((uint)category << 16) | ((uint)serviceType.GetValue() << 8) | serviceRequest.GetValue());
            if (DeviceIdIncluded)
                return GetPayloads(format, msdId, sessionId, deviceId, applicationId);
            return GetPayloads(format, msdId, sessionId, applicationId);
        }
    }
}
