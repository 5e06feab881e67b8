using System;
using System.Globalization;
using System.Text;
using Dorrevia.Framework;

namespace Dorrevia.Protocol
{
    /// <summary>
    /// Builds Modbus RTU request frames and checks and parses the replies for RS232ModbusRTU.
    /// Every frame is: device address, function code, data, CRC-16 (polynomial 0xA001, start value
    /// 0xFFFF, low byte first). Functions that address a parameter (03, 06, 07, 14, 16) take its
    /// PNU and send PNU - 1, as Modbus addresses are zero based (the same shift ERCLibrary makes for its
    /// NModbus path). For 2B, 6A and 6B the register number is a sub code and is sent as given.
    /// Each method returns General.CONS_RES_SUCESS or General.CONS_RES_FAILURE.
    /// </summary>
    public class ModbusRTUMaster : IModbusRTUMaster
    {
        public const int M16 = 0xA001;
        public const byte ACK = 0x79;
        public const byte SYNC = 0x7F;
        public const byte WRITE_MEMORY = 0x31;

        /// <summary>
        /// Bytes of one parameter entry in a 14 (read file record) reply; one entry is asked per
        /// "register" the caller requests (10 Modbus registers).
        /// </summary>
        public const int AUTOREAD_ENTRY_LENGTH = 20;

        private const int SUCCESS = (int)General.CONS_RES_SUCESS;
        private const int FAILURE = (int)General.CONS_RES_FAILURE;

        #region Framing
        public int Frame03Request(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, out byte[] Request)
        {
            return frameRead(0x03, DeviceAddress, RegisterNumber, NoOfRegisters, out Request);
        }

        public int Frame07Request(uint DeviceAddress, int RegisterNumber, uint NoofRegisters, out byte[] Request)
        {
            return frameRead(0x07, DeviceAddress, RegisterNumber, NoofRegisters, out Request);
        }

        public int Frame06Request(uint DeviceAddress, int RegisterNumber, int RegisterValue, out byte[] Request)
        {
            Request = null;
            if (RegisterNumber < 1 || RegisterNumber > 0x10000)
            {
                return FAILURE;
            }
            // A negative value goes out as its low 16 bits (two's complement), as the readers decode it.
            Request = frame(DeviceAddress, 0x06, word(RegisterNumber - 1), word(RegisterValue));
            return SUCCESS;
        }

        public int Frame6ARequest(uint DeviceAddress, int RegisterNumber, uint RegisterValue, out byte[] Request)
        {
            Request = frame(DeviceAddress, 0x6A, word(RegisterNumber), word((int)RegisterValue));
            return SUCCESS;
        }

        public int Frame6BRequest(uint DeviceAddress, int RegisterNumber, uint RegisterValue, out byte[] Request)
        {
            Request = frame(DeviceAddress, 0x6B, word(RegisterNumber), word((int)RegisterValue));
            return SUCCESS;
        }

        /// <summary>
        /// Read device identification (Modbus 2B/0E): the register number carries the MEI type in
        /// its high byte and the read code in its low byte (3588 = 0E 04, one object), the value is
        /// the object id (one byte).
        /// </summary>
        public int Frame2BRequest(uint DeviceAddress, int RegisterNumber, int RegisterValue, out byte[] Request)
        {
            Request = frame(DeviceAddress, 0x2B, word(RegisterNumber), new[] { (byte)RegisterValue });
            return SUCCESS;
        }

        public int Frame2BRequest(uint DeviceAddress, int RegisterNumber, out byte[] Request)
        {
            Request = frame(DeviceAddress, 0x2B, word(RegisterNumber));
            return SUCCESS;
        }

        /// <summary>
        /// Read file record (0x14) of the parameter table (file 1) from the record of the PNU,
        /// NoOfRegisters parameter entries long.
        /// </summary>
        public int Frame14Request(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, out byte[] Request)
        {
            Request = null;
            int length = (int)NoOfRegisters * AUTOREAD_ENTRY_LENGTH / 2;
            if (RegisterNumber < 1 || NoOfRegisters == 0 || length * 2 > 245)
            {
                return FAILURE;
            }
            Request = frame(DeviceAddress, 0x14, new byte[] { 7, 6, 0, 1 }, word(RegisterNumber - 1), word(length));
            return SUCCESS;
        }

        /// <summary>
        /// Write file record (0x15) of one firmware block: file 1, record number BlockCount (the
        /// block's number, 0 first), Index data bytes from Data, padded with FF to whole registers.
        /// </summary>
        public int Frame15Request(uint DeviceAddress, byte[] Data, int BlockCount, int Index, out byte[] Request)
        {
            Request = null;
            if (Data == null || Index < 1 || Index > Data.Length || Index > 244 || BlockCount < 0 || BlockCount > 0xFFFF)
            {
                return FAILURE;
            }
            int registers = (Index + 1) / 2;
            byte[] record = new byte[registers * 2];
            for (int i = 0; i < record.Length; i++)
            {
                record[i] = i < Index ? Data[i] : (byte)0xFF;
            }
            Request = frame(DeviceAddress, 0x15, new byte[] { (byte)(7 + record.Length), 6, 0, 1 }, word(BlockCount), word(registers), record);
            return SUCCESS;
        }

        public int Frame16Request(uint DeviceAddress, int RegisterNumber, uint NoOfRegister, int[] RegisterValues, out byte[] Request)
        {
            Request = null;
            if (RegisterNumber < 1 || NoOfRegister < 1 || NoOfRegister > 123 || RegisterValues == null || RegisterValues.Length < NoOfRegister)
            {
                return FAILURE;
            }
            byte[] values = new byte[1 + 2 * NoOfRegister];
            values[0] = (byte)(2 * NoOfRegister);
            for (int i = 0; i < NoOfRegister; i++)
            {
                values[1 + 2 * i] = (byte)(RegisterValues[i] >> 8);
                values[2 + 2 * i] = (byte)RegisterValues[i];
            }
            Request = frame(DeviceAddress, 0x10, word(RegisterNumber - 1), word((int)NoOfRegister), values);
            return SUCCESS;
        }

        /// <summary>
        /// The firmware path talks to the STM8 ROM boot loader, which is not Modbus: its sync byte
        /// 7F and its write-memory command 31 CE, each answered by one ACK byte 79 (NACK 1F).
        /// </summary>
        public int FrameSyncRequest(out byte[] Request)
        {
            Request = new[] { SYNC };
            return SUCCESS;
        }

        public int FrameFWWriteCommand(out byte[] Request)
        {
            Request = new[] { WRITE_MEMORY, (byte)(WRITE_MEMORY ^ 0xFF) };
            return SUCCESS;
        }
        #endregion

        #region Parser
        public bool IsFull03Response(byte[] Response, int Length) { return isFullCounted(Response, Length); }
        public bool IsFull07Response(byte[] Response, int Length) { return isFullCounted(Response, Length); }
        public bool IsFull6AResponse(byte[] Response, int Length) { return isFullCounted(Response, Length); }
        public bool IsFull14Response(byte[] Response, int Length) { return isFullCounted(Response, Length); }
        public bool IsFull15Response(byte[] Response, int Length) { return isFullCounted(Response, Length); }
        public bool IsFull06Response(byte[] Response, int Length) { return isFullFixed(Response, Length, 8); }
        public bool IsFull6BResponse(byte[] Response, int Length) { return isFullFixed(Response, Length, 8); }
        public bool IsFull16Response(byte[] Response, int Length) { return isFullFixed(Response, Length, 8); }

        /// <summary>
        /// A 2B reply has 8 header bytes (address, 2B, MEI type, read code, conformity, more
        /// follows, next object id, object count), then per object its id, length and value.
        /// </summary>
        public bool IsFull2BResponse(byte[] Response, int Length)
        {
            if (isException(Response, Length))
            {
                return Length >= 5;
            }
            return Length >= 8 && objectsEnd(Response, Length) + 2 <= Length;
        }

        /// <summary>
        /// Checks the CRC and the function code, then fills ResponseInfo by function. An exception
        /// reply (function code + 0x80) fills exceptionCode and fails, as does a CRC error.
        /// </summary>
        public int ParseResponse(byte[] Response, int ResponseLength, out ResponseInfo ResponseInfo)
        {
            ResponseInfo = new ResponseInfo();
            if (Response == null || ResponseLength < 5 || ResponseLength > Response.Length || CRC16(Response, ResponseLength - 2) != (Response[ResponseLength - 2] | Response[ResponseLength - 1] << 8))
            {
                ResponseInfo.expectionDescription = "Invalid length or CRC";
                return FAILURE;
            }
            ResponseInfo.functionCode = Response[1];
            if (isException(Response, ResponseLength))
            {
                ResponseInfo.exceptionCode = Response[2];
                ResponseInfo.expectionDescription = "Modbus exception " + Response[2];
                return FAILURE;
            }
            int end = ResponseLength - 2;
            switch (Response[1])
            {
                case 0x03:
                case 0x07:
                    if (Response[2] + 5 != ResponseLength)
                    {
                        return FAILURE;
                    }
                    ResponseInfo.registerValue = new int[Response[2] / 2];
                    for (int i = 0; i < ResponseInfo.registerValue.Length; i++)
                    {
                        ResponseInfo.registerValue[i] = Response[3 + 2 * i] << 8 | Response[4 + 2 * i];
                    }
                    break;
                case 0x06:
                case 0x10:
                case 0x6B:
                    if (ResponseLength != 8)
                    {
                        return FAILURE;
                    }
                    ResponseInfo.registerNumber = (uint)(Response[2] << 8 | Response[3]);
                    ResponseInfo.registerValue = new[] { Response[4] << 8 | Response[5] };
                    break;
                case 0x15:
                    if (Response[2] + 5 != ResponseLength)
                    {
                        return FAILURE;
                    }
                    break;
                case 0x14:
                    if (Response[3] < AUTOREAD_ENTRY_LENGTH + 1 || Response[2] + 5 != ResponseLength)
                    {
                        return FAILURE;
                    }
                    parseAutoReadEntry(Response, 5, ResponseInfo.objAutoReadProperties);
                    ResponseInfo.registerNumber = (uint)ResponseInfo.objAutoReadProperties.PNUNumber;
                    break;
                case 0x6A:
                    if (Response[2] + 5 != ResponseLength)
                    {
                        return FAILURE;
                    }
                    parseControllerInfo(Response, 3, Response[2], ResponseInfo);
                    break;
                case 0x2B:
                    if (end < 8 || objectsEnd(Response, end) != end)
                    {
                        return FAILURE;
                    }
                    parseIdentification(Response, ResponseInfo);
                    break;
                default:
                    return FAILURE;
            }
            ResponseInfo.isError = false;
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
        #endregion

        /// <summary>
        /// Modbus CRC-16 of the first Length bytes.
        /// </summary>
        public static int CRC16(byte[] Data, int Length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < Length; i++)
            {
                crc ^= Data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ M16 : crc >> 1;
                }
            }
            return crc;
        }

        /// <summary>
        /// Joins address, function code and the given parts and appends the CRC.
        /// </summary>
        private static byte[] frame(uint deviceAddress, byte functionCode, params byte[][] parts)
        {
            int length = 2;
            foreach (byte[] part in parts)
            {
                length += part.Length;
            }
            byte[] request = new byte[length + 2];
            request[0] = (byte)deviceAddress;
            request[1] = functionCode;
            int index = 2;
            foreach (byte[] part in parts)
            {
                Array.Copy(part, 0, request, index, part.Length);
                index += part.Length;
            }
            int crc = CRC16(request, length);
            request[length] = (byte)crc;
            request[length + 1] = (byte)(crc >> 8);
            return request;
        }

        private static byte[] word(int value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        private int frameRead(byte functionCode, uint deviceAddress, int registerNumber, uint noOfRegisters, out byte[] request)
        {
            request = null;
            if (registerNumber < 1 || registerNumber > 0x10000 || noOfRegisters < 1 || noOfRegisters > 125)
            {
                return FAILURE;
            }
            request = frame(deviceAddress, functionCode, word(registerNumber - 1), word((int)noOfRegisters));
            return SUCCESS;
        }

        private static bool isException(byte[] response, int length)
        {
            return response != null && length >= 2 && (response[1] & 0x80) != 0;
        }

        /// <summary>
        /// Replies whose third byte counts the data bytes that follow (then 2 CRC bytes).
        /// </summary>
        private static bool isFullCounted(byte[] response, int length)
        {
            return response != null && length >= 5 && (isException(response, length) || length >= response[2] + 5);
        }

        private static bool isFullFixed(byte[] response, int length, int fullLength)
        {
            return response != null && length >= 5 && (isException(response, length) || length >= fullLength);
        }

        /// <summary>
        /// Index after the last object of a 2B reply, or past Length when the objects are not all in.
        /// </summary>
        private static int objectsEnd(byte[] response, int length)
        {
            int index = 8;
            for (int i = 0; i < response[7] && index <= length; i++)
            {
                index = index + 2 > length ? length + 1 : index + 2 + response[index + 1];
            }
            return index;
        }

        /// <summary>
        /// Objects of a 2B reply: 01 product code gives ProductType, 02 revision gives SWVersion
        /// (and FWVersion when it reads as a number), 04 product name gives Variant, and the
        /// private object 80 holds the controller's platform data: product type (8 ASCII bytes),
        /// order number high and low (4 ASCII bytes each), firmware version in hundredths (2 bytes),
        /// relay count and VSC type (1 byte each). ASCII values keep any NUL padding.
        /// </summary>
        private static void parseIdentification(byte[] response, ResponseInfo info)
        {
            int index = 8;
            for (int i = 0; i < response[7]; i++)
            {
                byte id = response[index];
                int length = response[index + 1];
                int value = index + 2;
                string text = Encoding.ASCII.GetString(response, value, length);
                switch (id)
                {
                    case 0x01:
                        info.ProductType = text;
                        break;
                    case 0x02:
                        info.SWVersion = text;
                        float.TryParse(text.TrimEnd('\0'), NumberStyles.Float, CultureInfo.InvariantCulture, out info.FWVersion);
                        break;
                    case 0x04:
                        info.Variant = text;
                        break;
                    case 0x80:
                        if (length >= 20)
                        {
                            info.ProductType = Encoding.ASCII.GetString(response, value, 8).TrimEnd('\0');
                            info.OrderNumberHigh = Encoding.ASCII.GetString(response, value + 8, 4);
                            info.OrderNumberLow = Encoding.ASCII.GetString(response, value + 12, 4);
                            info.FWVersion = (response[value + 16] << 8 | response[value + 17]) / 100f;
                            info.NumberofRelays = response[value + 18];
                            info.VSCType = response[value + 19];
                        }
                        break;
                }
                index = value + length;
            }
        }

        /// <summary>
        /// 6A info reply data: model (code) number and database version (2 bytes each), then one
        /// byte each for platform id, platform major and minor version, relays, sensors, display,
        /// buzzer, I2C and firmware type. Shorter replies (other sub codes) fill nothing.
        /// </summary>
        private static void parseControllerInfo(byte[] response, int start, int count, ResponseInfo info)
        {
            if (count < 13)
            {
                return;
            }
            info.ModelNumber = (uint)(response[start] << 8 | response[start + 1]);
            info.DBVersionNumber = (uint)(response[start + 2] << 8 | response[start + 3]);
            info.HWPlatformID = response[start + 4];
            info.HWPlatformMajorVersion = response[start + 5];
            info.HWPlatformMinorVersion = response[start + 6];
            info.NumberofRelays = response[start + 7];
            info.NumberofSensor = response[start + 8];
            info.DisplayType = response[start + 9];
            info.BuzzerType = response[start + 10];
            info.I2CType = response[start + 11];
            info.FWType = response[start + 12];
        }

        /// <summary>
        /// One parameter entry of a 14 reply, in the order of AutoReadProperties: PNU, value, min,
        /// max (2 bytes each, value/min/max signed), scale, group, next PNU (2 bytes), reserved,
        /// menu code (3 ASCII bytes), reserved, default (2 bytes, signed), unit.
        /// </summary>
        private static void parseAutoReadEntry(byte[] response, int start, AutoReadProperties entry)
        {
            entry.PNUNumber = response[start] << 8 | response[start + 1];
            entry.Value = (short)(response[start + 2] << 8 | response[start + 3]);
            entry.MinValue = (short)(response[start + 4] << 8 | response[start + 5]);
            entry.MaxValue = (short)(response[start + 6] << 8 | response[start + 7]);
            entry.Scale = response[start + 8];
            entry.Grp = response[start + 9];
            entry.NextPNUNumber = (uint)(response[start + 10] << 8 | response[start + 11]);
            entry.Reserved = response[start + 12];
            entry.MnuCode = Encoding.ASCII.GetString(response, start + 13, 3);
            entry.Reserved1 = response[start + 16];
            entry.DefValue = (short)(response[start + 17] << 8 | response[start + 18]);
            entry.Unit = response[start + 19];
        }
    }
}
