/*
 * Plain public fields that tests fill or read: serial parity, stop bits and port name, plus
 * result, buffer and length slots.
 */
using Dorrevia.IO;
using System.IO.Ports;

namespace Dorrevia.IOTests
{
    class Mock_IO
    {
        #region Mock of IO Variables
       public int IO_MOCK_Result;
       public byte[] IO_MOCK_Buffer;
       public int IO_MOCK_Length;
     
       public Parity IO_MOCK_ParityBit = System.IO.Ports.Parity.Even;
       public StopBits IO_MOCK_StopBit = System.IO.Ports.StopBits.One;
       /// <summary>
       /// This port name is passed to Init by RS232SyncTests.
       /// </summary>
       public string IO_MOCK_PortName = "COM6";

        #endregion
    }
}
