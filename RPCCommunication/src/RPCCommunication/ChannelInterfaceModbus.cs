using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace RPCCommunication
{
    /// <summary>
    /// Serial Modbus channel: one worker thread sends queued RPC messages split into frames of
    /// function 103 and polls for replies with function 104, each frame ending in a CRC16.
    /// </summary>
    public class ChannelInterfaceModbus : IChannelInterface
    {
        /// <summary>
        /// Slave address put in the first byte of every request frame; the constructor overwrites
        /// it.
        /// </summary>
        public byte mbAddress = 250;
        /// <summary>
        /// Outgoing RPC messages waiting for the worker thread; Send keeps at most five here.
        /// </summary>
        private ConcurrentQueue<byte[]> SendData = new ConcurrentQueue<byte[]>();
        /// <summary>
        /// Sequence number sent in the low four bits of the context byte; bumped once per whole RPC
        /// message, so it wraps at 256 and only its low nibble reaches the wire.
        /// </summary>
        private byte TxSeqNumber;
        private Thread thread;
        private SerialPort SerialPort;

        /// <summary>
        /// Counts consecutive receive results that disagree with CommOkay; two in a row flip the
        /// link state.
        /// </summary>
        private byte CommCounter;
        private bool CommOkay;

        /// <summary>
        /// Milliseconds to wait for the first byte of a reply before giving up.
        /// </summary>
        private const int FirstTimeout = 500;
        /// <summary>
        /// Milliseconds of silence after the last byte that ends a reply; it also sizes the send
        /// acknowledge buffer in sendRPC.
        /// </summary>
        private const int Timeout = 20;

        #region Connection handling functions

        /// <summary>
        /// Create a new instance of the Channel Interface with the user define parameters
        /// </summary>
        /// <param name="portName">Name of the serial port to open</param>
        /// <param name="baudRate">The baut rate for the serial port</param>
        /// <param name="parity">Specifies the Parity bit for the Serial port</param>
        /// <param name="stopBits">Specifies the number of stop bits used on the Serial port</param>
        /// <param name="mbAddress">the ID of the module to connect to.</param>
        public ChannelInterfaceModbus(string portName, int baudRate = 38400, Parity parity = Parity.Even, StopBits stopBits = StopBits.One, byte mbAddress = 250)
        {
            SerialPort = new SerialPort(portName, baudRate, parity, 8, stopBits);
            // Short read timeout; ReciveData only reads bytes it has already seen in BytesToRead.
            SerialPort.ReadTimeout = 10;
            this.mbAddress = mbAddress;
        }

        /// <summary>
        /// Write an error marker to the serial port if it is open
        /// </summary>
        public void EndMessage()
        {
            if (SerialPort != null && SerialPort.IsOpen)
            {
                SerialPort.Write("Error");
            }
        }

        /// <summary>
        /// Open the port and start the handling thread.
        /// </summary>
        /// <returns>Returns if the call was successful</returns>
        public bool Open()
        {
            // Reopening closes first so an old worker thread is stopped before a new one starts.
            if (IsOpen())
            {
                Close();
            }
            try
            {
                SerialPort.Open();
                // Brief pause after opening so the port settles before the worker starts writing.
                Thread.Sleep(1);
            }
            catch (Exception)
            {
                return false;
            }

            try
            {
                thread = new Thread(WorkThread);
                thread.Start();
            }
            catch (Exception)
            {
                // Without a worker thread the port is closed so IsOpen reports failure.
                SerialPort.Close();
            }
            return IsOpen();
        }
        /// <summary>
        /// Close the serial port
        /// </summary>
        public void Close()
        {
            // The port is closed before the join so the worker's IsOpen loop ends; Interrupt
            // breaks it out of Thread.Sleep.
            SerialPort.Close();
            if (thread != null)
            {
                thread.Interrupt();
                thread.Join();
            }
        }

        /// <summary>
        /// Check if the serial port is open
        /// </summary>
        /// <returns>True if the port is open, False otherwise</returns>
        public bool IsOpen()
        {
            return SerialPort.IsOpen;
        }

        public bool IsConnected()
        {
            return CommOkay;
        }

        /// <summary>
        /// An event wishever us called when data is received on one of the channels
        /// </summary>
        public event dataReceived DataReceived;

        /// <summary>
        /// An event that is called when the status of the communication to alter.
        /// </summary>
        public event DeviceStatusChanged DeviceStatusChanged;


        /// <summary>
        /// Send data to the device that is behind this Channel Interface
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Send(byte[] data)
        {
            // Drops the oldest queued messages so that, counting this one, no more than five wait;
            // Send always returns true.
            while (SendData.Count() >= 5)
            {
                byte[] dequeueData;
                SendData.TryDequeue(out dequeueData);
            }
            SendData.Enqueue(data);
            return true;
        }
        #endregion
        #region internal handling functions

        /// <summary>
        /// Request information from device
        /// </summary>
        /// <returns>Return if the poll was successfull</returns>
        private bool PollResponse()
        {
            // Polls repeatedly until a reply frame carries the final bit (128) in its context
            // byte, joining the data of all frames into one message.
            bool finalMsg = false; //first assumtion
            byte[] RequestMessage = new byte[5];
            byte[] ReceiveMsg = new byte[256];
            // Holds the reassembled reply; a reply that would pass 560 bytes aborts the poll.
            byte[] fullMsgResponse = new byte[560];
            int fullMsgResponseSize = 0;
            byte rxSeqNumber = 0;
            byte rxContext = 0;
            do //repeat while not final, i.e. response pending
            {
                RequestMessage[0] = mbAddress;
                RequestMessage[1] = 104;
                // Poll context byte: next expected sequence in bits 4 to 6, last received context
                // in bits 0 to 3. E.g. seq 2, ctx 5 gives 0x25.
                RequestMessage[2] = (byte)(((rxSeqNumber & 7) << 4) | (rxContext & 15));
                ComputeCRC16(RequestMessage, 0, 3).CopyTo(RequestMessage, 3);
                if (!SerialPort.IsOpen)
                {
                    return false;
                }
                // Stale bytes are dropped so the reply read next belongs to this request.
                SerialPort.DiscardInBuffer();
                SerialPort.Write(RequestMessage, 0, 5);
                int receivedLength = ReciveData(ReceiveMsg);
                if (receivedLength > 0)
                {
                    byte Context = ReceiveMsg[2];
                    byte NumDataBytes = ReceiveMsg[3];
                    // Rejects a length byte larger than the frame minus its header of 4 and CRC of
                    // 2, or one that would overflow the joined buffer.
                    if (NumDataBytes > receivedLength - 6 || fullMsgResponseSize + NumDataBytes > fullMsgResponse.Length)
                    {
                        return false;
                    }
                    rxContext = (byte)(Context & 15);
                    rxSeqNumber = (byte)((Context >> 4) & 7);
                    // The next poll asks for the following frame; the sequence wraps 7 to 0.
                    rxSeqNumber++;
                    if (rxSeqNumber > 7)
                    {
                        rxSeqNumber = 0;                        //rollover when 7 is received	
                    }

                    finalMsg = ((Context & 128) == 128);
                    Array.Copy(ReceiveMsg, 4, fullMsgResponse, fullMsgResponseSize, NumDataBytes);
                    fullMsgResponseSize += NumDataBytes;
                }
                else
                {
                    // A timeout ends this poll; the worker loop polls again on its next pass.
                    // A reply cut short after earlier frames is dropped rather than raised.
                    if (fullMsgResponseSize > 0)
                    {
                        return false;
                    }
                    finalMsg = true;//we retry in case of timeout
                }

            } while (!finalMsg);
            if (fullMsgResponseSize > 0)
            {
                byte[] response = fullMsgResponse.Take(fullMsgResponseSize).ToArray();
                // Raised on the worker thread with channel id 0, and only when some data arrived.
                DataReceived?.Invoke(new ChannelEventArgs(response, 0));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the message into chunks of up to 250 bytes, each sent as a function 103 frame
        /// that must be acknowledged before the next one is sent.
        /// </summary>
        private void sendRPC(byte[] RPCMessage)
        {
            byte[] CommandMessage = new byte[256];
            // The acknowledge buffer is 20 bytes long; Timeout is reused here as a size.
            byte[] ResponseMessage = new byte[Timeout];
            byte txContext = 0;
            while (RPCMessage.Length > 0)
            {
                byte[] subMsg = RPCMessage.Take(250).ToArray();
                RPCMessage = RPCMessage.Skip(250).ToArray();

                CommandMessage[0] = mbAddress;
                CommandMessage[1] = 103;
                // Context byte: chunk index in bits 4 to 6, message sequence in bits 0 to 3, bit 7
                // set on the last chunk. E.g. a 600 byte message is sent as 250, 250 and 100
                // bytes, and only the third sets 128.
                CommandMessage[2] = (byte)(((txContext & 7) << 4) | (TxSeqNumber & 15) | ((RPCMessage.Length == 0) ? 128 : 0));
                // Fits one byte because a chunk never passes 250 bytes.
                CommandMessage[3] = (byte)(subMsg.Length);
                subMsg.CopyTo(CommandMessage, 4);
                int cnt = 4 + subMsg.Length;
                //We now compute the CRC and append at the end
                byte[] newNNcrc = ComputeCRC16(CommandMessage, 0, cnt);
                newNNcrc.CopyTo(CommandMessage, cnt);
                SerialPort.DiscardInBuffer();
                SerialPort.Write(CommandMessage, 0, cnt + 2);
                // No valid acknowledge ends the message early; the remaining chunks are dropped.
                if (ReciveData(ResponseMessage) <= 0)
                {
                    //somethig is wrong
                    break;
                }
                txContext++;
                if (txContext > 7)
                {
                    // After the first chunk the index cycles 1 to 7, so 0 only marks the first
                    // chunk of a message.
                    txContext = 1;//1 at rollover (not 0)				
                }
            }
            // Incremented even when sending stopped early.
            TxSeqNumber++;
        }

        /// <summary>
        /// True when the last two bytes equal the CRC16 of everything before them, low byte first;
        /// fewer than four bytes fail.
        /// </summary>
        private bool msgOK(ref byte[] msg, int length)
        {
            if (length >= 4)
            {
                var crc = ComputeCRC16(msg, 0, length - 2);
                if ((crc[0] == msg[length - 2]) && (crc[1] == msg[length - 1]))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Receive data from the serial port, use several timeout delay and check the RPC status to handler differnt cases.
        /// </summary>
        /// <param name="data">The array to store the received data in</param>
        /// <returns></returns>
        private int ReciveData(byte[] data)
        {
            int NumBytesRead = 0;
            int NumBytesLeft = data.Length;
            long TimeoutPoint = FirstTimeout;
            int responseSizeParent = 0;
            bool retVal = false;

            Stopwatch stopwatch = Stopwatch.StartNew();
            while (true)
            {
                Thread.Sleep(1);

                // Each new byte pushes the deadline Timeout ms past now, so a reply ends after 20
                // ms of silence.
                if (SerialPort.BytesToRead != responseSizeParent)
                {
                    responseSizeParent = SerialPort.BytesToRead;
                    TimeoutPoint = stopwatch.ElapsedMilliseconds + Timeout;
                }

                // Waits while the deadline is ahead, the buffer still has room and the one second
                // cap is not reached.
                if (TimeoutPoint > stopwatch.ElapsedMilliseconds && responseSizeParent < NumBytesLeft && stopwatch.ElapsedMilliseconds < 1000)
                {
                    continue;
                }
                responseSizeParent = Math.Min(NumBytesLeft, responseSizeParent);
                responseSizeParent = SerialPort.Read(data, NumBytesRead, responseSizeParent);
                NumBytesRead += responseSizeParent;
                NumBytesLeft -= responseSizeParent;
                retVal = msgOK(ref data, NumBytesRead);
                if (!retVal)
                {
                    // A partial or corrupt frame gets a longer 40 ms window for more bytes.
                    TimeoutPoint = stopwatch.ElapsedMilliseconds + 2 * Timeout;
                }
                // Stops when a read returns nothing, so a frame that never validates ends on the
                // next silent gap.
                if (retVal || (responseSizeParent <= 0) || (NumBytesLeft <= 0) || (stopwatch.ElapsedMilliseconds >= 1000))
                {
                    break;
                }
            }

            if (retVal)
            {
                // Link health has hysteresis: two good replies in a row mark it up, two failures
                // in a row mark it down, and each flip raises DeviceStatusChanged.
                if (!CommOkay)
                {
                    CommCounter++;
                    if (CommCounter > 1)
                    {
                        CommOkay = true;
                        CommCounter = 0;
                        DeviceStatusChanged?.Invoke(CommOkay);
                    }
                }
                return NumBytesRead;
            }
            else
            {
                if (CommOkay)
                {
                    CommCounter++;
                    if (CommCounter > 1)
                    {
                        CommOkay = false;
                        CommCounter = 0;
                        DeviceStatusChanged?.Invoke(CommOkay);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Work thread that is used to read and send data on the serial port
        /// </summary>
        private void WorkThread()
        {
            byte[] RPCMessage = null;
            try
            {
                // Each pass sends at most one queued message and then polls once; closing the port
                // ends the loop.
                while (SerialPort.IsOpen)
                {
                    if (SendData.TryDequeue(out RPCMessage))
                    {
                        sendRPC(RPCMessage);
                    }
                    PollResponse();
                }
            }
            catch
            {

            }
            finally
            {
                // On exit a link that was up is reported as down.
                if (CommOkay)
                {
                    CommOkay = false;
                    DeviceStatusChanged?.Invoke(CommOkay);
                }
            }
        }
        /// <summary>
        /// Used to compute the CRC checksum for a byte array.
        /// </summary>
        /// <param name="message">Data used for computing the CRC</param>
        /// <param name="offset">The offset where to start the CRC calculation</param>
        /// <param name="length">The length of the data for wich to calculate the CRC</param>
        /// <returns>The calculated CRC checksum</returns>
        private static byte[] ComputeCRC16(byte[] message, int offset, int length)
        {
            ushort crc = 0xFFFF;
            byte CRC16H = 0xFF;
            byte CRC16L = 0xFF;

            // The loop runs while i is below length, so a nonzero offset covers length minus
            // offset bytes; every call here passes offset 0.
            for (int i = offset; i < length; i++)
            {
                crc ^= message[i];

                for (int J = 0; J < 8; ++J)
                {
                    ushort lsb = (ushort)(crc & 0x0001);
                    crc = (ushort)((crc >> 1) & 0x7FFF);
                    if (1 == lsb)
                    {
                        crc ^= 0xA001;
                    }
                }
            }
            byte[] retValue = new byte[2];

            retValue[1] = CRC16H = (byte)((crc >> 8) & 0xFF);
            retValue[0] = CRC16L = (byte)(crc & 0xFF);
            return retValue;
        }
        #endregion
    }
}
