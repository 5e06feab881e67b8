// Stand-in for the Modbus.Device part of NModbus4, which is not served here. It carries only the
// members ERCLibrary calls: a Modbus RTU master over the SerialPort it is given, with function 03
// (read holding registers) and 06 (write single register). A frame is slave address, function,
// data and CRC-16 (polynomial 0xA001, low byte first). A timeout or a bad reply is retried
// Transport.Retries times and then thrown; an exception reply (function | 0x80) is thrown at once.
using System;
using System.IO;
using System.IO.Ports;

namespace Modbus.Device
{
    public interface IModbusSerialMaster : IDisposable
    {
        ModbusSerialTransport Transport { get; }

        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);
    }

    public class ModbusSerialTransport
    {
        private readonly SerialPort mPort;

        internal ModbusSerialTransport(SerialPort port)
        {
            mPort = port;
        }

        public int ReadTimeout { get => mPort.ReadTimeout; set => mPort.ReadTimeout = value; }

        public int WriteTimeout { get => mPort.WriteTimeout; set => mPort.WriteTimeout = value; }

        public int Retries { get; set; } = 3;
    }

    public class ModbusSerialMaster : IModbusSerialMaster
    {
        private readonly SerialPort mPort;

        private ModbusSerialMaster(SerialPort port)
        {
            mPort = port;
            Transport = new ModbusSerialTransport(port);
        }

        public ModbusSerialTransport Transport { get; }

        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            return new ModbusSerialMaster(serialPort ?? throw new ArgumentNullException(nameof(serialPort)));
        }

        /// <summary>
        /// There is no range check on numberOfPoints here, unlike NModbus4, which throws
        /// ArgumentException outside 1 to 125.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = execute(new byte[] { slaveAddress, 3, (byte)(startAddress >> 8), (byte)startAddress, (byte)(numberOfPoints >> 8), (byte)numberOfPoints }, 5 + 2 * numberOfPoints);
            ushort[] registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
            {
                registers[i] = (ushort)(reply[3 + 2 * i] << 8 | reply[4 + 2 * i]);
            }
            return registers;
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            execute(new byte[] { slaveAddress, 6, (byte)(registerAddress >> 8), (byte)registerAddress, (byte)(value >> 8), (byte)value }, 8);
        }

        /// <summary>
        /// This Dispose is empty in the stub, unlike NModbus4, whose Dispose disposes the transport
        /// and with it the serial port.
        /// </summary>
        public void Dispose()
        {
        }

        private byte[] execute(byte[] request, int replyLength)
        {
            byte[] frame = withCrc(request);
            // Retries here follow at once, while NModbus4 waits Transport.WaitToRetryMilliseconds
            // (250 ms by default) between attempts.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    mPort.DiscardInBuffer();
                    mPort.Write(frame, 0, frame.Length);
                    byte[] reply = new byte[replyLength];
                    read(reply, 0, 2);
                    if (reply[0] != request[0] || (reply[1] & 0x7F) != request[1])
                    {
                        throw new IOException("Modbus reply from another slave or function");
                    }
                    if ((reply[1] & 0x80) != 0)
                    {
                        read(reply, 2, 3);
                        // NModbus4 throws SlaveException for an exception reply, whereas this stub
                        // throws InvalidOperationException.
                        throw new InvalidOperationException("Modbus exception code " + reply[2]);
                    }
                    read(reply, 2, replyLength - 2);
                    if (crc16(reply, replyLength - 2) != (reply[replyLength - 2] | reply[replyLength - 1] << 8))
                    {
                        throw new IOException("Modbus reply with a wrong CRC");
                    }
                    return reply;
                }
                catch (Exception ex) when ((ex is IOException || ex is TimeoutException) && attempt < Transport.Retries)
                {
                }
            }
        }

        private void read(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = mPort.Read(buffer, offset, count);
                offset += n;
                count -= n;
            }
        }

        private static int crc16(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }

        private static byte[] withCrc(byte[] data)
        {
            int crc = crc16(data, data.Length);
            byte[] frame = new byte[data.Length + 2];
            Array.Copy(data, frame, data.Length);
            frame[data.Length] = (byte)crc;
            frame[data.Length + 1] = (byte)(crc >> 8);
            return frame;
        }
    }
}
