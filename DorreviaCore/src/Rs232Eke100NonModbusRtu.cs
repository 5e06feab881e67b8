/*
 * Sends a series of controller commands (bootloader, unlock, state check, erase, page pre-command,
 * data, start application) over a serial port object taken in Init from an IRS232ModbusRTU object.
 * An Eke100NonModbusRtuMaster builds each frame. Each command is sent either as a bare write or
 * through WriteFWData, which writes, waits, reads one reply and accepts it only at the exact
 * length expected for that step kind, resending after empty reads. The step kind is an integer
 * from the m...Sent fields; it selects the wait, the expected reply length and whether the buffer
 * is cut into 128-byte pieces. The caller chooses the order of commands.
 */
using System;
using System.IO.Ports;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dorrevia.Framework;
using Dorrevia.Protocol;
using System.Threading.Tasks;


namespace Dorrevia.Core
{
    [ExcludeFromCodeCoverage]
    public class Rs232Eke100NonModbusRtu : Base1, IRs232Eke100NonModbusRtu
    {
        /// <summary>
        /// Set by Init and cleared by UnInit; while it is false, UnInit does nothing.
        /// </summary>
        private bool mStatus;
        private IRS232Sync mRS232Sync;
        /// <summary>
        /// Builds every frame sent here; each Init replaces it and UnInit drops it.
        /// </summary>
        private IEke100NonModbusRtuMaster mEke100ModbusRTUMaster;

        public const UInt32 M16 = 0xA001; /*!< Generator polynomial as specfied in MODBUS spec */

        public const int HEADER_LENGTH = 2;  /*!< request and response have a header of 2 bytes */

        public const int FOOTER_LENGTH = 2;  /*!< request and response have a footer CRC of 2 bytes */         

        public const UInt32 REGISTER_ADDRESS_LENGTH = 2;  /*!< in the request start register address is 2 bytes */

        public const UInt32 NUMBEROFREGISTER_LENGTH = 2; /*!< assumption on number of registers in response is 1 byte */

        public const int RESPONSE_FUNCTIONCODE_INDEX = 1; /*!< index in response corresponds to function code */

        public const int RESPONSE_BYTECOUNT_INDEX = 2; /*!< index in response corresponds to bytecount */

        public const int EXCEPTION_RESPONSE_LENGTH = 5; /*!< An exception response is of fixed length of 5 bytes */

        public const int FRAME06_RESPONSE_LENGTH = 8;  /*!< An 06 Function Code response (including CRC) is of fixed length of 8 bytes */

        public const int RESPONSE_MINIMUM_LENGTH = 2;   /*!< This is an optimization to try Serial Read 2 Bytes, and then continue reading
                                                         *   in some cases a read of 2 bytes is optimized to read NumberofRegisters and than continue on current read
                                                         *   This requires us to already read 2 header bytes */

        public const int BTL_FLG_ADD_STM8S207CB = 0x4080;

        /// <summary>
        /// Step kind 0, the bootloader command. It is never assigned, so it holds 0; it means a 500
        /// ms wait and an 8-byte reply.
        /// </summary>
        private readonly int mBootLoaderSent;

        /// <summary>
        /// Step kind 1, the state check: 500 ms wait and a 16-byte reply.
        /// </summary>
        private readonly int mCheckBootLoaderSent = 1;

        /// <summary>
        /// Step kind 2, erase: 500 ms wait and a 16-byte reply.
        /// </summary>
        private readonly int mEraseSent = 2;

        /// <summary>
        /// Step kind 3, the pre-command before a data page: 500 ms wait and a 16-byte reply.
        /// </summary>
        private readonly int mPreInitSent = 3;

        /// <summary>
        /// Step kind 4, data: sent in 128-byte pieces, with a 100 ms wait and a 1-byte reply.
        /// </summary>
        private readonly int mDataSent = 4;

        /// <summary>
        /// Static, so one lock covers all instances. Only requestBootLoader and
        /// requestUnlockEraseAndStartController take it; PreCommandForDataBuckets and
        /// WriteFWDataBuckets call WriteFWData without it.
        /// </summary>
        private static readonly object mRS232PortLock = new object();
        /// <summary>
        /// Appends each received chunk to this class's static buffer, which all instances share;
        /// the first append replaces the one-byte placeholder because the resize target is 0 plus
        /// the chunk length.
        /// </summary>
        public class HandleResponse : IReceiveCallBack
        {
            public void ReadHandler(Byte[] Buffer, int Length)
            {
                Array.Resize(ref mOutBuffer, mOutLength + Length);
                Array.Copy(Buffer, 0, mOutBuffer, mOutLength, Length);
                mOutLength += Length;
            }
        }
        private static byte[] mOutBuffer = new Byte[1];

        private static int mOutLength = 0;

        /// <summary>
        /// Takes the port object from the given Modbus RTU object rather than opening one, creates
        /// a new frame builder, and returns success without checking what GetRS232Sync produced; a
        /// second call replaces both.
        /// </summary>
        public int Init(IRS232ModbusRTU objrs232modbusRTU, ILogFile objILogFile)
        {
            objrs232modbusRTU.GetRS232Sync(out mRS232Sync);      
            mEke100ModbusRTUMaster = new Eke100NonModbusRtuMaster();
            mLogFile = objILogFile;
            mStatus = true;
            return Constants.ERR_SUCCESS;
        }

        /// <summary>
        /// Calls UnInit on the port object taken in Init, then drops that object and the builder;
        /// returns 0 when already uninitialized.
        /// </summary>
        public int UnInit()
        {
            int ret = 0;
            if (mStatus)
            {
                mRS232Sync.UnInit();
                mRS232Sync = null;
                mEke100ModbusRTUMaster = null;
                mStatus = false;
                ret = Constants.ERR_SUCCESS;
            }
            return ret;
        }

        public IReceiveCallBack CreateReceiveCallBack()
        {
            return new HandleResponse();
        }

        /// <summary>
        /// Builds the bootloader frame; if building fails, the builder's code is returned and
        /// nothing is sent. Otherwise the frame goes through WriteFWData as step kind 0 under the
        /// port lock. Success returns at once, while a failed WriteFWData sets count to 3, so only
        /// an exception leads to another try, up to 3 in all. Returning from inside the lock still
        /// releases it.
        /// </summary>
        private int requestBootLoader(UInt32 deviceAddress, int registerNumber, int registerValue)
        {
            int ret = Constants.ERR_SUCCESS;
            Byte[] rampBufferProgram = new byte[1];
            Byte[] response = new byte[1];
            int count = 0;
            ret = mEke100ModbusRTUMaster.BootLoaderCommand(deviceAddress, registerNumber, registerValue, out rampBufferProgram);
            if (ret == Constants.ERR_SUCCESS)
            {
                while (count < 3)
                {
                    lock (mRS232PortLock)
                    {
                        try
                        {
                            if (mRS232Sync != null)
                            {
                                ret = WriteFWData(rampBufferProgram, rampBufferProgram.Length, mBootLoaderSent);
                                if (ret == Constants.ERR_SUCCESS)
                                {
                                    ret = Constants.ERR_SUCCESS;
                                    return ret;
                                }
                                else
                                {
                                    count = 3;
                                }
                            }
                            else
                            {
                                mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232EKE100NonModbusRTU -> request->mRs232Sync is null "
                                                                         + BitConverter.ToString(rampBufferProgram));
                                mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232EKE100NonModbusRTU -> response->mRs232Sync is null "
                                                                          + BitConverter.ToString(response));
                                // Without a port there is nothing to retry, and nothing was
                                // sent.
                                ret = 0;
                                break;
                            }
                        }
                        catch
                        {
                            // At this point the logged response is still its initial one-byte
                            // array; the exception is swallowed and counts as one try.
                            mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232EKE100NonModbusRTU -> request "
                                                                     + BitConverter.ToString(rampBufferProgram));
                            mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232EKE100NonModbusRTU -> response :"
                                                                     + BitConverter.ToString(response));
                            ret = 0;
                            count++;
                            continue;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the frame for the given command, then sends it under the port lock. Unlock waits
        /// 3 s, writes without reading a reply and waits 3 s more, so the lock is held about 6 s.
        /// The state check goes through WriteFWData as kind 1, and erase waits 500 ms and then uses
        /// kind 2. Start application, or any empty frame, waits 500 ms and writes without reading.
        /// The send result replaces the builder's return code.
        /// </summary>
        private int requestUnlockEraseAndStartController(int functionCode)
        {
            int ret = 0;
            int count = 0;
            Byte[] rampBufferProgram = new byte[1];
            switch (functionCode)
            {
                case (int)FunctionCode.E100NONMODBUSRTU_UNLOCKCONTROLLER:
                    ret = mEke100ModbusRTUMaster.UnlockControllerCommand(out rampBufferProgram);
                    break;
                case (int)FunctionCode.E100NONMODBUSRTU_CHECKBOOTLOADERSTATE:
                    ret = mEke100ModbusRTUMaster.CheckBootLoaderStateCommand(out rampBufferProgram);
                    break;
                case (int)FunctionCode.E100NONMODBUSRTU_ERASECHIP:
                    ret = mEke100ModbusRTUMaster.EraseChipCommand(out rampBufferProgram);
                    break;
                case (int)FunctionCode.E100NONMODBUSRTU_STARTAPPLICATION:
                    ret = mEke100ModbusRTUMaster.StartApplicationCommand(out rampBufferProgram);
                    break;
            }
            while (count < 3)
            {
                lock (mRS232PortLock)
                {
                    try
                    {
                        if (mRS232Sync != null)
                        {
                            if (functionCode == (int)FunctionCode.E100NONMODBUSRTU_UNLOCKCONTROLLER && rampBufferProgram.Length != 0)
                            {
                                Task.Delay(3000).Wait();
                                ret = mRS232Sync.WriteData(rampBufferProgram, rampBufferProgram.Length);
                                Task.Delay(3000).Wait();
                                return ret;
                            }
                            else if (functionCode == (int)FunctionCode.E100NONMODBUSRTU_CHECKBOOTLOADERSTATE && rampBufferProgram.Length != 0)
                            {
                                ret = WriteFWData(rampBufferProgram, rampBufferProgram.Length, mCheckBootLoaderSent);
                            }
                            else if (functionCode == (int)FunctionCode.E100NONMODBUSRTU_ERASECHIP && rampBufferProgram.Length != 0)
                            {
                                Task.Delay(500).Wait();
                                ret = WriteFWData(rampBufferProgram, rampBufferProgram.Length, mEraseSent);
                            }
                            else
                            {
                                Task.Delay(500).Wait();
                                ret = mRS232Sync.WriteData(rampBufferProgram, rampBufferProgram.Length);
                            }
                            return ret;
                        }
                        // With no port object each pass counts as a try, and after 3 passes the
                        // method returns 0.
                        ret = 0;
                        count++;
                    }
                    catch
                    {
                        mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232EKE100NonModbusRTU -> request "
                                                                 + BitConverter.ToString(rampBufferProgram));
                        ret = 0;
                        count++;
                        continue;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes a buffer as the given step kind and waits for its reply. With no port it returns
        /// 0 at once; if the first write fails, that write's code is returned. Then up to 5 passes:
        /// wait for the step's delay, read once and test the reply length. A correct reply returns
        /// success, and a non-empty reply of the wrong length returns 0. An empty reply leads to a
        /// 500 ms pause and a resend of the whole buffer in one write, even for data.
        /// </summary>
        public int WriteFWData(byte[] writeBuffer, int Length, int dataTypeSent)
        {
            int ret = 0;
            Byte[] readData = new Byte[1];
            int outLength = 0;
            int outBufferLength = 0;
            int counter = 0;
            if (mRS232Sync == null)
            {
                return ret;
            }

            ret = writeData(writeBuffer, dataTypeSent);
            if (ret == Constants.ERR_SUCCESS)
            {
                while (counter < 5)
                {
                    getDelay(dataTypeSent);

                    // Only the length of the array this read leaves in readData decides the
                    // outcome; each read replaces the previous array, so chunks are not joined.
                    mRS232Sync.ReadData(ref readData, ref outLength);
                    ret = isValidResponse(dataTypeSent, readData, outBufferLength);
                    if (ret == Constants.ERR_SUCCESS)
                    {
                        break;
                    }
                    else
                    {
                        //Read empty data for bootloader command
                        if (readData.Length == 0)
                        {
                            Task.Delay(500).Wait();
                            ret = mRS232Sync.WriteData(writeBuffer, writeBuffer.Length);
                            counter++;
                        }
                        else
                        {
                            ret = 0;
                            break;
                        }
                    }
                }
            }
            // counter reaches 5 only after five empty reads in a row; the result of the last
            // resend is then replaced by 0.
            if (counter == 5)
            {
                ret = 0;
            }
            return ret;
        }

        private int writeData(byte[] writeBuffer, int dataTypeSent)
        {
            int ret = 0;
            if (dataTypeSent == mDataSent)
            {
                // Data is sent in 128-byte pieces with 100 ms gaps. A shorter tail is sent as
                // the last piece.
                int i = 128;
                Byte[] dataBuckets = writeBuffer;
                // Ceiling division: a 300-byte buffer gives (300 + 127) / 128 = 3 pieces of 128,
                // 128 and 44 bytes. An empty buffer gives 0 pieces, so nothing is sent and 0 is
                // returned.
                int partsToSend = (writeBuffer.Count() + i - 1) / i;
                int startingIndex = 0;
                Byte[] partBuffer = null;
                for (int partCounter = 0; partCounter < partsToSend; partCounter++)
                {
                    startingIndex = partCounter * i;
                    partBuffer = dataBuckets.Skip(startingIndex).Take(i).ToArray();
                    // Sending stops at the first piece that fails, and its result is returned.
                    ret = mRS232Sync.WriteData(partBuffer, partBuffer.Length);
                    if (ret != Constants.ERR_SUCCESS)
                    {
                        break;
                    }
                    // The 100 ms gap also follows the last piece, before WriteFWData's own wait.
                    Task.Delay(100).Wait();
                }
            }
            else
            {
                ret = mRS232Sync.WriteData(writeBuffer, writeBuffer.Length);
            }
            return ret;
        }

        /// <summary>
        /// Wait before reading a reply: 500 ms for step kinds 0 to 3, 100 ms for kinds 4 and 5, and
        /// none for any other value.
        /// </summary>
        private void getDelay(int dataTypeSent)
        {
            switch (dataTypeSent)
            {
                case 0:
                    Task.Delay(500).Wait();
                    break;
                case 1:
                    Task.Delay(500).Wait();
                    break;
                case 2:
                case 3:
                    Task.Delay(500).Wait();
                    break;
                case 4:
                case 5:
                    Task.Delay(100).Wait();
                    break;
            }
        }

        /// <summary>
        /// A reply passes only at the exact length for its step kind: 8 bytes for kind 0, 16 for
        /// kinds 1 to 3 and 1 for kind 4, while kind 5 and other values never pass. A failing reply
        /// is logged with its length and its bytes in hex, and 0 is returned.
        /// </summary>
        private int isValidResponse(int dataTypeSent, byte[] readBuffer, int outLength)
        {
            int ret = 0;
            if ((((dataTypeSent == mBootLoaderSent) && (readBuffer.Length == 8)) ||
                        (((dataTypeSent == mCheckBootLoaderSent) || (dataTypeSent == mEraseSent) || (dataTypeSent == mPreInitSent)) && (readBuffer.Length == 16)) ||
                        (dataTypeSent == mDataSent) && (readBuffer.Length == 1)))
            {
                ret = Constants.ERR_SUCCESS;
            }
            else
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, "isValidResponse Firmware Data :  " + readBuffer.Length +
                                                          " ReadBuffer " + BitConverter.ToString(readBuffer));
            }
            return ret;
        }
        ////Command functions
        public int BootLoaderCommand(UInt32 deviceAddress, int registerNumber, int registerValue)
        {
            return requestBootLoader(deviceAddress, registerNumber, registerValue);
        }

        public int UnlockControllerCommand()
        {
            // Returns the raw write result; no reply is read for unlock.
            return requestUnlockEraseAndStartController((int)FunctionCode.E100NONMODBUSRTU_UNLOCKCONTROLLER);
        }
        public int CheckBootLoaderStateCommand()
        {
            return requestUnlockEraseAndStartController((int)FunctionCode.E100NONMODBUSRTU_CHECKBOOTLOADERSTATE);
        }
        public int EraseChipCommand()
        {
            return requestUnlockEraseAndStartController((int)FunctionCode.E100NONMODBUSRTU_ERASECHIP);
        }

        /// <summary>
        /// The master wraps the page data and page number into one frame, which is sent as step
        /// kind 3 with a 16-byte reply expected and without taking the port lock. Success passes
        /// through; a build failure, an empty frame or a failed exchange all return 0.
        /// </summary>
        public int PreCommandForDataBuckets(Byte[] dataBuckets, Byte pageNumber)
        {
            int ret = Constants.ERR_SUCCESS;
            Byte[] dataBucketsFull;
            ret = mEke100ModbusRTUMaster.PreCommandForDataBuckets(dataBuckets, pageNumber, out dataBucketsFull);

            if (ret == Constants.ERR_SUCCESS && dataBucketsFull.Length != 0)
            {
                ret = WriteFWData(dataBucketsFull, dataBucketsFull.Length, mPreInitSent);
                if (ret == Constants.ERR_SUCCESS)
                {
                    return ret;
                }
                else
                {
                    ret = 0;
                    return ret;
                }
            }
            ret = 0;
            return ret;
        }
        public int WriteFWDataBuckets(Byte[] dataBucketsFull)
        {
            // Sends an already built data frame as step kind 4: in 128-byte pieces, with a 1-byte
            // reply expected and no port lock taken.
            return WriteFWData(dataBucketsFull, dataBucketsFull.Length, mDataSent);
        }

        public int StartApplicationCommand()
        {
            // Sent as a bare write after a 500 ms wait under the port lock, without reading any
            // reply.
            return requestUnlockEraseAndStartController((int)FunctionCode.E100NONMODBUSRTU_STARTAPPLICATION);
        }

    }
}
