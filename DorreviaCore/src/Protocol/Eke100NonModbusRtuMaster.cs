using Dorrevia.Framework;

namespace Dorrevia.Protocol
{
    /// <summary>
    /// Command frames of the EKE-100 boot loader, as Rs232Eke100NonModbusRtu sends them.
    /// The request that switches the controller to its boot loader is a Modbus 06 register write.
    /// The boot loader's own commands have a 2-byte header (55, command), an optional payload and
    /// the Modbus CRC-16 (low byte first) over header and payload. The replies are only counted by
    /// the caller (8 bytes for the 06 echo, 16 for check, erase and page lead-in, 1 per data bucket).
    /// </summary>
    public class Eke100NonModbusRtuMaster : IEke100NonModbusRtuMaster
    {
        public const byte HEADER = 0x55;
        public const byte UNLOCK_CONTROLLER = 0x01;
        public const byte CHECK_BOOTLOADER_STATE = 0x02;
        public const byte ERASE_CHIP = 0x03;
        public const byte PAGE_LEAD_IN = 0x04;
        public const byte START_APPLICATION = 0x05;

        private const int SUCCESS = (int)General.CONS_RES_SUCESS;
        private const int FAILURE = (int)General.CONS_RES_FAILURE;

        public int BootLoaderCommand(uint deviceAddress, int registerNumber, int registerValue, out byte[] request)
        {
            return new ModbusRTUMaster().Frame06Request(deviceAddress, registerNumber, registerValue, out request);
        }

        public int UnlockControllerCommand(out byte[] request)
        {
            request = command(UNLOCK_CONTROLLER);
            return SUCCESS;
        }

        public int CheckBootLoaderStateCommand(out byte[] request)
        {
            request = command(CHECK_BOOTLOADER_STATE);
            return SUCCESS;
        }

        public int EraseChipCommand(out byte[] request)
        {
            request = command(ERASE_CHIP);
            return SUCCESS;
        }

        /// <summary>
        /// Lead-in of one page: page number, the page's length (2 bytes) and the CRC-16 of its data
        /// (low byte first), so the boot loader can check the bucket that follows.
        /// </summary>
        public int PreCommandForDataBuckets(byte[] dataBuckets, byte pageNumber, out byte[] request)
        {
            request = new byte[0];
            if (dataBuckets == null || dataBuckets.Length == 0 || dataBuckets.Length > 0xFFFF)
            {
                return FAILURE;
            }
            int crc = ModbusRTUMaster.CRC16(dataBuckets, dataBuckets.Length);
            request = command(PAGE_LEAD_IN, pageNumber, (byte)(dataBuckets.Length >> 8), (byte)dataBuckets.Length, (byte)crc, (byte)(crc >> 8));
            return SUCCESS;
        }

        public int StartApplicationCommand(out byte[] request)
        {
            request = command(START_APPLICATION);
            return SUCCESS;
        }

        private static byte[] command(byte code, params byte[] payload)
        {
            byte[] request = new byte[payload.Length + 4];
            request[0] = HEADER;
            request[1] = code;
            payload.CopyTo(request, 2);
            int crc = ModbusRTUMaster.CRC16(request, request.Length - 2);
            request[request.Length - 2] = (byte)crc;
            request[request.Length - 1] = (byte)(crc >> 8);
            return request;
        }
    }
}
