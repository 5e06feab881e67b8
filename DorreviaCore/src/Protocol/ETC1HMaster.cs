using Dorrevia.Framework;

namespace Dorrevia.Protocol
{
    /// <summary>
    /// Frames of the ETC1H service protocol, as RS232ETC1H sends and reads them:
    /// read  (40): address, 40, PNU (2 bytes), checksum; the reply is 4 bytes: address, value
    ///             (2 bytes, most significant first), checksum.
    /// write (41): address, 41, PNU (2 bytes), value (2 bytes), checksum; the reply is one byte,
    ///             ACK (06) or NAK (15).
    /// The checksum is the XOR of all bytes before it. Methods return 1 on success, else 0.
    /// </summary>
    public class ETC1HMaster : IETC1HMaster
    {
        public const byte ACK = 0x06;
        public const byte NAK = 0x15;

        private const int SUCCESS = (int)General.CONS_RES_SUCESS;
        private const int FAILURE = (int)General.CONS_RES_FAILURE;

        public int Frame40Request(int DeviceAddress, int PNUNumber, out byte[] Request)
        {
            Request = withChecksum((byte)DeviceAddress, 0x40, (byte)(PNUNumber >> 8), (byte)PNUNumber, 0);
            return SUCCESS;
        }

        public int Frame41Request(int DeviceAddress, int PNUNumber, int ParameterValue, out byte[] request)
        {
            // A negative value goes out as its low 16 bits; the reader takes F000-FFFF as negative.
            request = withChecksum((byte)DeviceAddress, 0x41, (byte)(PNUNumber >> 8), (byte)PNUNumber, (byte)(ParameterValue >> 8), (byte)ParameterValue, 0);
            return SUCCESS;
        }

        public int ParseResponse(byte[] Response, int ResponseLength, out ETCResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            if (Response == null || ResponseLength != 4 || Response.Length < 4 || checksum(Response, 3) != Response[3])
            {
                return FAILURE;
            }
            ResponseInfo = new ETCResponseInfo { Value = Response[1] << 8 | Response[2] };
            return SUCCESS;
        }

        public int ParseWriteResponse(byte[] Response, int ResponseLength, out ETCResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            if (ResponseLength != 1 || !IsAckReceived(Response, ResponseLength))
            {
                return FAILURE;
            }
            ResponseInfo = new ETCResponseInfo();
            return SUCCESS;
        }

        public bool IsAckReceived(byte[] Response, int Length)
        {
            return Response != null && Length > 0 && Length <= Response.Length && Response[Length - 1] == ACK;
        }

        public int CheckAcknowledge(byte[] Response, int ResponseLength)
        {
            return IsAckReceived(Response, ResponseLength) ? SUCCESS : FAILURE;
        }

        /// <summary>
        /// Fills the last byte with the XOR of the others.
        /// </summary>
        private static byte[] withChecksum(params byte[] frame)
        {
            frame[frame.Length - 1] = checksum(frame, frame.Length - 1);
            return frame;
        }

        private static byte checksum(byte[] frame, int length)
        {
            byte sum = 0;
            for (int i = 0; i < length; i++)
            {
                sum ^= frame[i];
            }
            return sum;
        }
    }
}
