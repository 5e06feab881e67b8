/*
 * A unit test calls RS232Sync.Init with serial settings taken from a Mock_IO instance and checks
 * the returned code.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.IO;
using Dorrevia.IOTests;
using System.IO.Ports;

namespace Dorrevia.IO.Tests
{
    [TestClass()]
    public class RS232SyncTests
    {
        RS232Sync objRs232Sync = new RS232Sync();
        Mock_IO mock  = new Mock_IO();
        
        [TestMethod()]
       public void InitTest()
       {
           // Baud rate 19200 and 8 data bits are passed as literals, and the result is kept in the
           // mock's result field.
           mock.IO_MOCK_Result = objRs232Sync.Init(mock.IO_MOCK_PortName, 19200, mock.IO_MOCK_ParityBit, mock.IO_MOCK_StopBit, 8);
           Assert.AreEqual(-601, mock.IO_MOCK_Result);

       }
    }
}
