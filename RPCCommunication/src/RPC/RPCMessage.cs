/*
 * Frames RPC messages. GetApplicationType turns the header's category, service type and request
 * number into an ApplicationType, and NewPayload picks the payload class for that type. SetPayload
 * reads header, NBLK and that payload from the front of a buffer, and GetPayload writes them back.
 * SetPayload works on a scratch message, copies header and payload in only after every step has
 * passed, and then cuts the message from the buffer so that several messages can be read in turn.
 * A type with no payload class still parses, and its block is skipped. On writing, the header is
 * not derived from the payload, so its category and service fields must be set to match first.
 */
using System;
using System.Linq;

namespace RPC
{
    /// <summary>
    /// One RPC message: header, then the application part. Byte layout (all values big-endian):
    /// <code>
    ///   format     1 byte   bit 0 = HeaderFormatBit.DeviceIdIncluded
    ///   msdId      1 byte   message id; a reply carries the id of its request
    ///   sessionId  2 bytes
    ///   deviceId   2 bytes  only when DeviceIdIncluded is set
    ///   APP ID     4 bytes  category &lt;&lt; 16 | serviceType &lt;&lt; 8 | serviceRequest
    ///   NBLK       4 bytes  number of payload bytes that follow
    ///   payload    NBLK bytes: the fields of the payload class, in declaration order
    /// </code>
    /// Category: 0 request, 1 response, 2 error (payload RPCErrorResponse, for any service).
    /// An ApplicationType's number is its APP ID. The file-transfer blocks (service 5, requests
    /// 5 data, 6 ack, 7 error) are one type whichever way they travel, numbered as requests.
    /// Length counts APP ID, NBLK and the payload: 8 + NBLK.
    /// </summary>
    public class RPCMessage : RPCBasic
    {
        public enum ApplicationType
        {
            Unknown = 0,
            ReadInterfaceRequest = 0x0101,
            ReadStatusRequest = 0x0102,
            WinkRequest = 0x0103,
            TimeSyncRequest = 0x0105,
            GetDeviceIdRequest = 0x0106,
            SetDeviceIdRequest = 0x0107,
            ReadAlarmHistoryRequest = 0x0201,
            ReadLogItemsRequest = 0x0302,
            ReadLogDataRequest = 0x0303,
            ReadEventlogRequest = 0x0401,
            ReadFileRequest = 0x0501,
            WriteFileRequest = 0x0503,
            ReadDirectoryContentRequest = 0x0504,
            DataRWFile = 0x0505,
            AckRWFile = 0x0506,
            ErrorRWFile = 0x0507,
            ReadParameterValuesRequest = 0x0604,
            WriteParameterValuesRequest = 0x0606,
            BasicEKCAuthorizationRequest = 0x0701,
            EndBasicEKCAuthorizationRequest = 0x0702,
            TestServiceRequest = 0xFF01,

            ReadInterfaceResponse = 0x10101,
            ReadStatusResponse = 0x10102,
            WinkResponse = 0x10103,
            TimeSyncResponse = 0x10105,
            GetDeviceIdResponse = 0x10106,
            SetDeviceIdResponse = 0x10107,
            ReadAlarmHistoryResponse = 0x10201,
            ReadLogItemsResponse = 0x10302,
            ReadLogDataResponse = 0x10303,
            ReadEventlogResponse = 0x10401,
            ReadFileProperties = 0x10501,
            ReadParameterValuesResponse = 0x10604,
            WriteParameterValuesResponse = 0x10606,
            BasicEKCAuthorizationResponse = 0x10701,
            EndBasicEKCAuthorizationResponse = 0x10702,
            TestServiceResponse = 0x1FF01,

            ErrorResponse = 0x20000,
        }

        public RPCLTMessageHeader messageHeader;
        public RPCBasic applicationPayload;

        public RPCMessage()
        {
            messageHeader = new RPCLTMessageHeader();
        }

        public int Length
        {
            // The payload is serialized on every call just to measure it. For example, a payload
            // of 6 bytes gives 8 + 6 = 14, and a null payload gives 8.
            get { return 8 + (applicationPayload == null ? 0 : applicationPayload.GetPayload().Length); }
        }

        public ApplicationType GetApplicationType()
        {
            // An error-category message maps to ErrorResponse whatever its service fields hold,
            // because one error payload serves every service.
            RPCLTMessageHeader.MessageCategory category = messageHeader.GetMessageCategory();
            if (category == RPCLTMessageHeader.MessageCategory.Error)
                return ApplicationType.ErrorResponse;

            // Worked example: service type 0x05 and request 0x01 give 0x0501. With a response
            // category of 1, the next step makes this 0x10501, which is ReadFileProperties.
            int id = (messageHeader.serviceType.GetValue() << 8) | messageHeader.serviceRequest.GetValue();
            // Ids 0x0505 to 0x0507 keep no category bits, so a file-transfer block gets the same
            // type in either direction. Any other id gets the category's value shifted into bits
            // 16 and up.
            if (id < (int)ApplicationType.DataRWFile || id > (int)ApplicationType.ErrorRWFile)
                id |= (int)category << 16;
            // A combination with no enum member, such as a response to WriteFile (0x10503),
            // becomes Unknown. NewPayload then gives null for it.
            return Enum.IsDefined(typeof(ApplicationType), id) ? (ApplicationType)id : ApplicationType.Unknown;
        }

        /// <summary>
        /// Reads a whole message. On a short or malformed buffer it returns false and leaves this
        /// message as it was.
        /// </summary>
        public override bool SetPayload(ref byte[] in_payload)
        {
            RPCMessage parsed = new RPCMessage();
            RPCUInt32 nblk = new RPCUInt32();
            // The buffer must still hold at least NBLK bytes after the header and NBLK. If it
            // holds fewer, the message is rejected before any payload is built.
            if (!parsed.messageHeader.SetPayload(ref in_payload) || !nblk.SetPayload(ref in_payload) || in_payload.Length < nblk.GetValue())
                return false;

            // The payload class gets a copy of exactly NBLK bytes, so it cannot read into a
            // following message. Any bytes it leaves unread are dropped along with the block.
            byte[] data = in_payload.Take((int)nblk.GetValue()).ToArray();
            parsed.applicationPayload = NewPayload(parsed.GetApplicationType());
            // A null payload counts as success: the block is skipped and the message keeps only
            // its header.
            if (parsed.applicationPayload != null && !parsed.applicationPayload.SetPayload(ref data))
                return false;

            // Fields are copied in only here, after every check has passed.
            messageHeader = parsed.messageHeader;
            applicationPayload = parsed.applicationPayload;
            // The buffer is advanced past the block, so the caller can go on parsing from what
            // remains.
            in_payload = in_payload.Skip((int)nblk.GetValue()).ToArray();
            return true;
        }

        public override byte[] GetPayload()
        {
            // NBLK is computed from the payload's own bytes rather than stored, so it always
            // matches what follows. A null payload writes an NBLK of 0 with no data.
            byte[] data = applicationPayload == null ? new byte[0] : applicationPayload.GetPayload();
            RPCUInt32 nblk = new RPCUInt32();
            nblk.SetValue((UInt32)data.Length);
            return GetPayloads(messageHeader, nblk).Concat(data).ToArray();
        }

        /// <summary>The payload object for a type; null for the requests that carry none.</summary>
        private static RPCBasic NewPayload(ApplicationType type)
        {
            switch (type)
            {
                case ApplicationType.TimeSyncRequest: return new RPCTimeSyncRequest();
                case ApplicationType.SetDeviceIdRequest: return new RPCSetDeviceIdRequest();
                case ApplicationType.ReadAlarmHistoryRequest: return new RPCLTReadAlarmHistoryRequest();
                case ApplicationType.ReadLogItemsRequest: return new RPCLTReadLogItemsRequest();
                case ApplicationType.ReadLogDataRequest: return new RPCLTReadLogDataRequest();
                case ApplicationType.ReadEventlogRequest: return new RPCLTReadEventlogRequest();
                case ApplicationType.ReadFileRequest: return new RPCReadFileRequest();
                case ApplicationType.WriteFileRequest: return new RPCLTWriteFileRequest();
                case ApplicationType.ReadDirectoryContentRequest: return new RPCReadDirectoryContentRequest();
                case ApplicationType.DataRWFile: return new RPCDataRWFile();
                case ApplicationType.AckRWFile: return new RPCAckRWFile();
                case ApplicationType.ErrorRWFile: return new RPCErrorReadFile();
                case ApplicationType.ReadParameterValuesRequest: return new RPCReadParameterValuesRequest();
                case ApplicationType.WriteParameterValuesRequest: return new RPCWriteParameterValuesRequest();
                case ApplicationType.BasicEKCAuthorizationRequest: return new RPCBasicEKCAuthorizationRequest();
                case ApplicationType.EndBasicEKCAuthorizationRequest: return new RPCEndBasicEKCAuthorizationRequest();
                case ApplicationType.TestServiceRequest: return new RPCTestService();
                case ApplicationType.ReadInterfaceResponse: return new RPCReadInterfaceResponse();
                case ApplicationType.ReadStatusResponse: return new RPCReadStatusInfoResponse();
                case ApplicationType.WinkResponse: return new RPCWinkResponse();
                case ApplicationType.TimeSyncResponse: return new RPCTimeSyncResponse();
                case ApplicationType.GetDeviceIdResponse: return new RPCGetDeviceIdResponse();
                case ApplicationType.SetDeviceIdResponse: return new RPCSetDeviceIdResponse();
                case ApplicationType.ReadAlarmHistoryResponse: return new RPCLTReadAlarmHistoryResponse();
                case ApplicationType.ReadLogItemsResponse: return new RPCLTReadLogItemsResponse();
                case ApplicationType.ReadLogDataResponse: return new RPCLTReadLogDataResponse();
                case ApplicationType.ReadEventlogResponse: return new RPCLTReadEventlogResponse();
                case ApplicationType.ReadFileProperties: return new RPCFileProperties();
                case ApplicationType.ReadParameterValuesResponse: return new RPCLTReadParameterValuesResponse();
                case ApplicationType.WriteParameterValuesResponse: return new RPCWriteParameterValuesResponse();
                case ApplicationType.BasicEKCAuthorizationResponse: return new RPCLTBasicEKCAuthorizationResponse();
                case ApplicationType.EndBasicEKCAuthorizationResponse: return new RPCEndBasicEKCAuthorizationResponse();
                case ApplicationType.TestServiceResponse: return new RPCTestService();
                case ApplicationType.ErrorResponse: return new RPCErrorResponse();
                default: return null;
            }
        }
    }
}
