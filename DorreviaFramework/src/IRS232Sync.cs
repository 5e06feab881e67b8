using System;
using System.IO.Ports;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Raw, blocking serial access without Modbus framing.
    /// </summary>
    public interface IRS232Sync
    {
        /// <summary>
        /// Opens the named port with the given line settings; the read and write calls below need a
        /// successful Init.
        /// </summary>
        int Init(String PortName, int BaudRate, Parity ParityBit, StopBits StopBit, int DataBit);
        int UnInit();
        int WriteData(byte[] Buffer, int Length);
        /// <summary>
        /// Buffer and length are passed by ref, so the read can replace the buffer and report the
        /// byte count.
        /// </summary>
        int ReadData(ref byte[] Buffer, ref int length);
        /// <summary>
        /// Read Single Byte From the port
        /// </summary>
        /// <param name="Byte">Read Data</param>
        /// <returns></returns>
        int ReadByte(out int Byte);
        /// <summary>
        /// Returns the open port, or whatever is held before Init runs.
        /// </summary>
        SerialPort GetSerialPort();
    }
}
