namespace Dorrevia.Core.Tests
{
    using Dorrevia.Framework;
    using Dorrevia.Protocol;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Framing of the serial transports' protocol classes (the ports themselves need a device).
    /// </summary>
    [TestClass]
    public class ProtocolTests
    {
        private readonly ModbusRTUMaster mModbus = new ModbusRTUMaster();

        [TestMethod]
        public void Frame03RequestAndParseResponseTest()
        {
            // PNU 1 is Modbus address 0; 84 0A is the CRC-16 of 01 03 00 00 00 01.
            Assert.AreEqual(1, mModbus.Frame03Request(1, 1, 1, out byte[] request));
            CollectionAssert.AreEqual(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, request);

            byte[] response = { 0x01, 0x03, 0x02, 0x00, 0x2A, 0x39, 0x9B };
            Assert.IsTrue(mModbus.IsFull03Response(response, response.Length));
            Assert.IsFalse(mModbus.IsFull03Response(response, 4));
            Assert.AreEqual(1, mModbus.ParseResponse(response, response.Length, out ResponseInfo info));
            Assert.AreEqual(42, info.registerValue[0]);
            Assert.IsFalse(info.isError);
        }

        [TestMethod]
        public void ParseResponseRejectsCorruptCrcTest()
        {
            byte[] response = { 0x01, 0x03, 0x02, 0x00, 0x2A, 0x39, 0x9C };
            Assert.AreEqual(0, mModbus.ParseResponse(response, response.Length, out ResponseInfo info));
            Assert.IsTrue(info.isError);
        }

        [TestMethod]
        public void ParseResponseReportsModbusExceptionTest()
        {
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
            CollectionAssert.AreEqual(new byte[] { 0x0A, 0x40, 0x00, 0x08, 0x42 }, read);
            Assert.AreEqual(1, etc.ParseResponse(new byte[] { 0x0A, 0x00, 0x05, 0x0F }, 4, out ETCResponseInfo info));
            Assert.AreEqual(5, info.Value);
            Assert.AreEqual(0, etc.ParseResponse(new byte[] { 0x0A, 0x00, 0x05, 0x0E }, 4, out info));

            etc.Frame41Request(10, 7, -2, out byte[] write);
            CollectionAssert.AreEqual(new byte[] { 0x0A, 0x41, 0x00, 0x07, 0xFF, 0xFE, 0x4D }, write);
            Assert.AreEqual(1, etc.ParseWriteResponse(new byte[] { ETC1HMaster.ACK }, 1, out info));
            Assert.AreEqual(0, etc.ParseWriteResponse(new byte[] { ETC1HMaster.NAK }, 1, out info));
        }
    }
}
