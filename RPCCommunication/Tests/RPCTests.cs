/*
 * Tests the RPC layer against in-process devices that implement IChannelInterface. Each Send
 * parses the request bytes back into an RPCMessage and raises DataReceived synchronously with a
 * built reply, so the reply arrives before Send returns. FakeDevice answers a parameter read,
 * giving each id its negation as the value, and can cut bytes off the reply. ScriptedDevice
 * returns whatever its answer function builds and counts requests. Manager sets a 100 ms response
 * timeout, so a reply that is dropped ends the wait quickly. The other tests round-trip each field
 * type and a DNIP frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RPC;
using RPCCommunication;

namespace RPCCommunicationTests
{
    [TestClass]
    public class RPCTests
    {
        /// <summary>A device on the channel: it parses each request and answers ReadParameterValues.</summary>
        private class FakeDevice : IChannelInterface
        {
            /// <summary>
            /// Raised from inside Send, on the sender's thread.
            /// </summary>
            public event dataReceived DataReceived;
            /// <summary>
            /// Holds the last parsed request so that tests can assert its header.
            /// </summary>
            public RPCMessage request;
            /// <summary>
            /// The number of trailing bytes removed from the reply before delivery; 0 delivers it
            /// whole.
            /// </summary>
            public int cutReply;

            public bool Send(byte[] data)
            {
                request = new RPCMessage();
                // SetPayload consumes what it parses from data by ref, so an empty array
                // afterwards means the request had no extra bytes.
                Assert.IsTrue(request.SetPayload(ref data));
                Assert.AreEqual(0, data.Length);

                var values = new RPCLTReadParameterValuesResponse();
                // The cast assumes every request sent to this device is a parameter read.
                foreach (RPCUInt32 id in ((RPCReadParameterValuesRequest)request.applicationPayload).parameterIdList)
                {
                    var record = new RPCReadParameterValuesResponse.RPCParameterRecord();
                    record.parameterId.SetValue(id.GetValue());
                    record.dataType.SetValue(17);
                    var value = new RPCInt32();
                    // For example, id 7 gets value -7 and id 1048578 gets -1048578, so each result
                    // can be matched to its id.
                    value.SetValue(-(int)id.GetValue());
                    record.value = value;
                    values.parameterRecordList.Add(record);
                }
                // The item count is set from the list so that it agrees with the records.
                values.numberOfItems.SetValue((ushort)values.parameterRecordList.Count);

                byte[] bytes = Reply(request, 6, 4, values).GetPayload();
                // With cutReply 1, the last byte is dropped and the reply is incomplete.
                DataReceived(new ChannelEventArgs(bytes.Take(bytes.Length - cutReply).ToArray(), 10));
                return true;
            }
        }

        /// <summary>A device that answers each request with the reply the script gives.</summary>
        private class ScriptedDevice : IChannelInterface
        {
            public event dataReceived DataReceived;
            public Func<RPCMessage, RPCMessage> answer;
            public int requests;

            public bool Send(byte[] data)
            {
                var request = new RPCMessage();
                Assert.IsTrue(request.SetPayload(ref data));
                // Counted before replying, so requests includes the one being answered.
                requests++;
                DataReceived(new ChannelEventArgs(answer(request).GetPayload(), 10));
                return true;
            }
        }

        /// <summary>
        /// The reply echoes the request's msdId and carries a device id; the caller chooses the
        /// service type, request and payload.
        /// </summary>
        private static RPCMessage Reply(RPCMessage request, byte serviceType, byte serviceRequest, RPCBasic payload)
        {
            var reply = new RPCMessage();
            reply.messageHeader.SetHeaderFormatBit(RPCLTMessageHeader.HeaderFormatBit.DeviceIdIncluded, true);
            reply.messageHeader.SetMessageCategory(RPCLTMessageHeader.MessageCategory.Response);
            reply.messageHeader.msdId.SetValue(request.messageHeader.msdId.GetValue());
            reply.messageHeader.serviceType.SetValue(serviceType);
            reply.messageHeader.serviceRequest.SetValue(serviceRequest);
            reply.applicationPayload = payload;
            return reply;
        }

        private static RPCManager Manager(IChannelInterface device)
        {
            var manager = new RPCManager();
            manager.SetRPCCommunicator(device);
            // A 100 ms wait keeps tests whose reply is dropped short.
            manager.SetWaitResponseTimeoutMs(100);
            return manager;
        }

        private static List<ReadParameterValuesResponseItem> ReadParameters(FakeDevice device)
        {
            var manager = Manager(device);
            var items = new List<ReadParameterValueRequestItem> { new ReadParameterValueRequestItem { id = 1048578u }, new ReadParameterValueRequestItem { id = 7u } };
            // The device id 3 and session 0x1234 given here are what
            // ReadParameterValuesRequestParsesBackAndReplyIsMatched reads back from the parsed
            // request header.
            return manager.ReadParameterValues(3, 0, 0x1234, items, CancellationToken.None);
        }

        private static void RoundTrip(RPCField sent, RPCField received, string expected)
        {
            // The 0xAA byte is appended so that the check can prove the field consumed exactly its
            // own bytes and left only the 0xAA.
            byte[] wire = sent.GetPayload().Concat(new byte[] { 0xAA }).ToArray();
            Assert.IsTrue(received.SetPayload(ref wire), received.GetType().Name);
            Assert.AreEqual(expected, received.GetStringValue(), received.GetType().Name);
            CollectionAssert.AreEqual(new byte[] { 0xAA }, wire, received.GetType().Name);
        }

        [TestMethod]
        public void EachFieldTypeRoundTrips()
        {
            var u8 = new RPCUInt8(); u8.SetValue(0xFE); RoundTrip(u8, new RPCUInt8(), "254");
            var s8 = new RPCInt8(); s8.SetValue(-5); RoundTrip(s8, new RPCInt8(), "-5");
            var u16 = new RPCUInt16(); u16.SetValue(0xBEEF); RoundTrip(u16, new RPCUInt16(), "48879");
            var s16 = new RPCInt16(); s16.SetValue(-300); RoundTrip(s16, new RPCInt16(), "-300");
            var u32 = new RPCUInt32(); u32.SetValue(0x80000001); RoundTrip(u32, new RPCUInt32(), "2147483649");
            var s32 = new RPCInt32(); s32.SetValue(-70000); RoundTrip(s32, new RPCInt32(), "-70000");
            // 0x0102030405060708 is 72623859790382856 in decimal.
            var u64 = new RPCUInt64(); u64.SetValue(0x0102030405060708UL); RoundTrip(u64, new RPCUInt64(), "72623859790382856");
            var real = new RPCReal32(); real.SetValue(-1.5f); RoundTrip(real, new RPCReal32(), (-1.5f).ToString());
            var text = new RPCUtf8(); text.SetValue("Käse"); RoundTrip(text, new RPCUtf8(), "Käse");
            // A fixed three-byte array renders as hex joined with dashes.
            var bytes = new RPCByteArray(3); bytes.SetValue(new byte[] { 1, 2, 3 }); RoundTrip(bytes, new RPCByteArray(3), "01-02-03");
        }

        [TestMethod]
        public void ReadParameterValuesRequestParsesBackAndReplyIsMatched()
        {
            var device = new FakeDevice();
            List<ReadParameterValuesResponseItem> result = ReadParameters(device);

            Assert.AreEqual(RPCMessage.ApplicationType.ReadParameterValuesRequest, device.request.GetApplicationType());
            Assert.AreEqual(3, device.request.messageHeader.deviceId.GetValue());
            Assert.AreEqual(0x1234, device.request.messageHeader.sessionId.GetValue());
            CollectionAssert.AreEqual(new[] { 1048578u, 7u }, result.Select(item => item.id).ToArray());
            // Values come back as strings, here the negated ids from FakeDevice.
            CollectionAssert.AreEqual(new[] { "-1048578", "-7" }, result.Select(item => item.value).ToArray());
        }

        [TestMethod]
        public void ShortReplyIsDroppedAsNoReply()
        {
            // The incomplete reply gives an empty list rather than an exception.
            Assert.AreEqual(0, ReadParameters(new FakeDevice { cutReply = 1 }).Count);
        }

        [TestMethod]
        public void DnipFrameWhoseLengthIsTheEscapeByteDecodes()
        {
            // A 16-byte payload has the length byte 0x10, which the frame escapes.
            var dnip = new DNIPonRPC.DNIPonRPC();
            // Sixteen bytes valued 3, 6, …, 48, so the frame's length byte is 0x10.
            byte[] rpc = Enumerable.Range(1, 16).Select(i => (byte)(i * 3)).ToArray();
            byte[] frame = dnip.AddDNIPtoRPC(rpc);
            // Returns the message type and, by ref, cuts the frame down to the RPC bytes.
            Assert.AreEqual(DNIPonRPC.DNIPonRPC.RPC, dnip.extractValidDNIPMessage(ref frame));
            CollectionAssert.AreEqual(rpc, frame);
        }

        [TestMethod]
        public void ReadFileRetriesAfterWrongBlock()
        {
            int answers = 0;
            var device = new ScriptedDevice
            {
                answer = request =>
                {
                    var block = new RPCDataRWFile(3);
                    // The first answer carries block number 2 and every later one 0x80000001, each
                    // with the data 7, 8, 9.
                    block.blockNumber.SetValue(answers++ == 0 ? 2u : 0x80000001u);
                    block.dataArray.SetValue(new byte[] { 7, 8, 9 });
                    return Reply(request, 5, 5, block);
                }
            };
            ReadFileResponse result = Manager(device).ReadFile(3, 0, 0x1234, "a.bin", new Progress<double>(), CancellationToken.None);
            Assert.AreEqual(0u, result.errorCode);
            // The data appears once with error code 0, so the reply with the block the reader did
            // not accept is not added to the result.
            CollectionAssert.AreEqual(new byte[] { 7, 8, 9 }, result.data);
        }

        [TestMethod]
        public void WriteFileReportsRejectedLastBlock()
        {
            var device = new ScriptedDevice
            {
                answer = request =>
                {
                    // Write requests are acknowledged; every other request, such as the final one,
                    // gets an error reply with code 4.
                    if (request.GetApplicationType() == RPCMessage.ApplicationType.WriteFileRequest)
                    {
                        return Reply(request, 5, 6, new RPCAckRWFile());
                    }
                    var error = new RPCErrorReadFile();
                    error.errorCode.SetValue(4);
                    error.errorMessage.SetValue("Disk full");
                    return Reply(request, 5, 7, error);
                }
            };
            WriteFileResponse result = Manager(device).WriteFile(3, 0, 0x1234, "a.bin", 10, new byte[32], "", new byte[10], new Progress<double>(), CancellationToken.None);
            // The error code of the rejected request is reported in the result.
            Assert.AreEqual(4u, result.errorCode);
        }

        [TestMethod]
        public void ReadLogDataStopsWhenMoreRecordsComeWithoutPoints()
        {
            var device = new ScriptedDevice
            {
                answer = request =>
                {
                    // Each reply has error number 3 and data type 17 but no data points.
                    var part = new RPCLTReadLogDataResponse.RPCDataPartMethod0();
                    part.errorNumber.SetValue(3);
                    part.dataType.SetValue(17);
                    return Reply(request, 3, 3, new RPCLTReadLogDataResponse { valueEntries = part });
                }
            };
            // The device keeps answering, so only the reader can end the exchange.
            var manager = Manager(device);
            // Runs on a task so that a reader that never stops fails the 5-second Wait instead of
            // hanging the test run.
            var reading = System.Threading.Tasks.Task.Run(() => manager.ReadLogData(3, 0, 0x1234, 1, 1048578u, 1000, 2000, 0, CancellationToken.None));
            Assert.IsTrue(reading.Wait(5000));
            // The reader stops after the first reply that has no points.
            Assert.AreEqual(1, device.requests);
        }
    }
}
