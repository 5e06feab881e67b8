/*
 * Checks the byte frames that the serial protocol classes build and parse, and how the EKE-100
 * boot-loader, ETC1H and MyK transports behave without a real port. Modbus RTU and ETC1H frames
 * are built and parsed directly on master objects. The boot-loader and ETC1H port paths run over
 * Moq mocks of IRS232Sync that answer each read with a fixed reply. One test puts its mock into a
 * non-public field by reflection, and the MyK test measures processor time while a second thread
 * waits in Init.
 */
namespace Dorrevia.Core.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Reflection;
    using System.Threading;
    using Dorrevia.Framework;
    using Dorrevia.Protocol;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Moq;

    /// <summary>
    /// Framing of the serial transports' protocol classes (the ports themselves need a device).
    /// </summary>
    [TestClass]
    public class ProtocolTests
    {
        /// <summary>
        /// Used by the three Modbus RTU tests; each call passes all of its input and reads only the
        /// returned values.
        /// </summary>
        private readonly ModbusRTUMaster mModbus = new ModbusRTUMaster();

        /// <summary>
        /// Moq needs a delegate with the same ref parameters as ReadData so that a callback can
        /// replace the buffer and length the caller passes in.
        /// </summary>
        private delegate void ReadDataCallback(ref byte[] buffer, ref int length);

        /// <summary>
        /// The EKE-100 boot-loader transport over a port that counts the bytes written and answers
        /// every read with one acknowledge byte; writeResults gives the result of each write in turn.
        /// </summary>
        private static Rs232Eke100NonModbusRtu Eke100Over(int[] writeResults, out Mock<IRS232Sync> port)
        {
            port = new Mock<IRS232Sync>();
            // SetupSequence hands out the write results in the order given, one per WriteData
            // call, so a test can make a chosen piece fail.
            var writes = port.SetupSequence(p => p.WriteData(It.IsAny<byte[]>(), It.IsAny<int>()));
            foreach (int result in writeResults)
            {
                writes = writes.Returns(result);
            }
            // Every read, whatever buffer is passed in, yields the single byte 0x06 with length 1
            // and result 1.
            port.Setup(p => p.ReadData(ref It.Ref<byte[]>.IsAny, ref It.Ref<int>.IsAny))
                .Callback(new ReadDataCallback((ref byte[] buffer, ref int length) => { buffer = new byte[] { 0x06 }; length = 1; }))
                .Returns(1);
            // Moq returns the value an out argument held when the setup was made, so sync must be
            // assigned before the Setup call for GetRS232Sync to hand this port to the transport.
            IRS232Sync sync = port.Object;
            var modbus = new Mock<IRS232ModbusRTU>();
            modbus.Setup(m => m.GetRS232Sync(out sync)).Returns(1);
            var eke = new Rs232Eke100NonModbusRtu();
            eke.Init(modbus.Object, new Mock<ILogFile>().Object);
            return eke;
        }

        [TestMethod]
        public void Frame03RequestAndParseResponseTest()
        {
            // PNU 1 is Modbus address 0; 84 0A is the CRC-16 of 01 03 00 00 00 01.
            Assert.AreEqual(1, mModbus.Frame03Request(1, 1, 1, out byte[] request));
            // Slave 01, function 03, start register 00 00 and count 00 01, followed by the two CRC
            // bytes.
            CollectionAssert.AreEqual(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, request);

            // The reply of slave 01 to function 03 has a byte count of 02 and the register 00 2A,
            // which is 42, followed by its CRC.
            byte[] response = { 0x01, 0x03, 0x02, 0x00, 0x2A, 0x39, 0x9B };
            Assert.IsTrue(mModbus.IsFull03Response(response, response.Length));
            // When only 4 of the 7 bytes are counted, the reply is not yet complete.
            Assert.IsFalse(mModbus.IsFull03Response(response, 4));
            Assert.AreEqual(1, mModbus.ParseResponse(response, response.Length, out ResponseInfo info));
            Assert.AreEqual(42, info.registerValue[0]);
            Assert.IsFalse(info.isError);
        }

        [TestMethod]
        public void ParseResponseRejectsCorruptCrcTest()
        {
            // This is the same reply as in the previous test with the last CRC byte changed from
            // 9B to 9C, so the check fails.
            byte[] response = { 0x01, 0x03, 0x02, 0x00, 0x2A, 0x39, 0x9C };
            Assert.AreEqual(0, mModbus.ParseResponse(response, response.Length, out ResponseInfo info));
            Assert.IsTrue(info.isError);
        }

        [TestMethod]
        public void ParseResponseReportsModbusExceptionTest()
        {
            // Function 0x83 is 0x03 with its high bit set, which is the Modbus exception form, and
            // 02 is the exception code; the whole reply is 5 bytes, and IsFull03Response accepts
            // it at that length.
            byte[] response = { 0x01, 0x83, 0x02, 0xC0, 0xF1 };
            Assert.IsTrue(mModbus.IsFull03Response(response, response.Length));
            Assert.AreEqual(0, mModbus.ParseResponse(response, response.Length, out ResponseInfo info));
            Assert.AreEqual(2, info.exceptionCode);
        }

        [TestMethod]
        public void Etc1HReadAndWriteRoundTripTest()
        {
            ETC1HMaster etc = new ETC1HMaster();
            etc.Frame40Request(10, 8, out byte[] read);
            // Address 10 (0A), function 40 and value 8 as 00 08; in this and the other ETC1H
            // frames here, the last byte equals the XOR of the bytes before it: 0A^40^00^08 = 42.
            CollectionAssert.AreEqual(new byte[] { 0x0A, 0x40, 0x00, 0x08, 0x42 }, read);
            Assert.AreEqual(1, etc.ParseResponse(new byte[] { 0x0A, 0x00, 0x05, 0x0F }, 4, out ETCResponseInfo info));
            Assert.AreEqual(5, info.Value);
            // Only the last byte differs (0E instead of 0F), so the reply is rejected.
            Assert.AreEqual(0, etc.ParseResponse(new byte[] { 0x0A, 0x00, 0x05, 0x0E }, 4, out info));

            etc.Frame41Request(10, 7, -2, out byte[] write);
            // -2 goes out as the 16-bit two's-complement pair FF FE after register 7;
            // 0A^41^00^07^FF^FE = 4D.
            CollectionAssert.AreEqual(new byte[] { 0x0A, 0x41, 0x00, 0x07, 0xFF, 0xFE, 0x4D }, write);
            // A write is answered by a single ACK or NAK byte rather than a framed reply.
            Assert.AreEqual(1, etc.ParseWriteResponse(new byte[] { ETC1HMaster.ACK }, 1, out info));
            Assert.AreEqual(0, etc.ParseWriteResponse(new byte[] { ETC1HMaster.NAK }, 1, out info));
        }

        [TestMethod]
        public void Etc1HSecondInitKeepsTheOpenPortTest()
        {
            // A port answering every read with a reply stands in for the one a first Init opened.
            var etc = (IRS232ETC1H)Activator.CreateInstance(typeof(ETC1HMaster).Assembly.GetType("Dorrevia.Core.RS232ETC1H"), true);
            etc.Init(string.Empty, 9600, Parity.None, StopBits.One, 8, "ETC", null, null, null, null);
            var port = new Mock<IRS232Sync>();
            port.Setup(p => p.WriteData(It.IsAny<byte[]>(), It.IsAny<int>())).Returns(1);
            port.Setup(p => p.ReadData(ref It.Ref<byte[]>.IsAny, ref It.Ref<int>.IsAny))
                .Callback(new ReadDataCallback((ref byte[] buffer, ref int length) => { buffer = new byte[] { 0x0A, 0x00, 0x05, 0x0F }; length = 4; }))
                .Returns(1);
            // Puts the mock into the private field mRS232Sync, so the request below goes through
            // it.
            etc.GetType().GetField("mRS232Sync", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(etc, port.Object);
            // Marks the link as open and registers one user before the second Init.
            etc.SetStatus(true);
            etc.Register("ETC1");

            // The second Init, on a different port name, returns 0, yet the request still reaches
            // the mocked port and reads 5, and the registered count stays at 1.
            Assert.AreEqual(0, etc.Init("COM1", 9600, Parity.None, StopBits.One, 8, "ETC", null, null, null, null));
            Assert.AreEqual(Constants.ERR_SUCCESS, etc.Request40(10, 8, out ETCResponseInfo info));
            Assert.AreEqual(5, info.Value);
            etc.GetNumberOfRegisterdObjects(out int registered);
            Assert.AreEqual(1, registered);
        }

        [TestMethod]
        public void Eke100FirmwareBucketSendsItsTailTest()
        {
            // 300 bytes go out as pieces of 128, 128 and 44.
            Rs232Eke100NonModbusRtu eke = Eke100Over(new[] { 1, 1, 1 }, out Mock<IRS232Sync> port);
            // 300 = 128 + 128 + 44, so three writes use the three results given.
            Assert.AreEqual(Constants.ERR_SUCCESS, eke.WriteFWDataBuckets(new byte[300]));
            port.Verify(p => p.WriteData(It.IsAny<byte[]>(), 128), Times.Exactly(2));
            port.Verify(p => p.WriteData(It.IsAny<byte[]>(), 44), Times.Once());
        }

        [TestMethod]
        public void Eke100FirmwareBucketReportsFailedPieceTest()
        {
            // The first 128-byte piece of the 256 bytes gets -612 from the port, and the call must
            // not report success.
            Rs232Eke100NonModbusRtu eke = Eke100Over(new[] { -612, 1 }, out Mock<IRS232Sync> port);
            Assert.AreNotEqual(Constants.ERR_SUCCESS, eke.WriteFWDataBuckets(new byte[256]));
        }

        [TestMethod]
        public void Eke100CommandsWithoutPortFailTest()
        {
            // A Modbus transport that was never opened hands over no port.
            var eke = new Rs232Eke100NonModbusRtu();
            // This RS232ModbusRTU is created but never initialised, so GetRS232Sync has no port to
            // give.
            eke.Init(new RS232ModbusRTU(), new Mock<ILogFile>().Object);
            Assert.AreNotEqual(Constants.ERR_SUCCESS, eke.BootLoaderCommand(1, 1, 1));
            Assert.AreNotEqual(Constants.ERR_SUCCESS, eke.CheckBootLoaderStateCommand());
        }

        [TestMethod]
        public void MykInitWaitsForAnOpenLinkWithoutSpinningTest()
        {
            // Another caller holds the link open; Init waits until that caller closes it.
            USBMyK myk = new USBMyK();
            // Marks the link as held open by another caller before Init starts.
            myk.SetStatus(true);
            // Init runs on a background thread so the test can watch it; any exception Init throws
            // is swallowed, because only its waiting is checked.
            Thread init = new Thread(() => { try { myk.Init(0, "COM1", "EKE1x", null); } catch { } }) { IsBackground = true };
            // This is the processor time of the whole process over one second of wall time; a loop
            // that spins while waiting would use close to the full second, hence the 500 ms limit.
            TimeSpan used = Process.GetCurrentProcess().TotalProcessorTime;
            init.Start();
            Thread.Sleep(1000);
            used = Process.GetCurrentProcess().TotalProcessorTime - used;
            // Closing the link has to let Init finish within the 10 s Join.
            myk.SetStatus(false);
            Assert.IsTrue(init.Join(10000), "Init went on waiting after the link closed");
            myk.UnInit();
            Assert.IsTrue(used.TotalMilliseconds < 500, "the wait took " + used.TotalMilliseconds + " ms of processor time");
        }
    }
}
