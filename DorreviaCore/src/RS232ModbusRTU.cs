/*
 * Runs request and response exchanges with a device over a serial port, and turns a firmware hex
 * file into blocks ready to send. For a request, an IModbusRTUMaster object builds the frame, an
 * IRS232Sync object writes it, and readFullResponse gathers reply bytes until the master reports a
 * complete frame for that function code, after which the reply is parsed into a ResponseInfo. Most
 * public RequestXX methods go through request, which adds retries, per-code delays and logging
 * under mRS232PortLock. Init must run before any request, because it creates the master and port
 * objects and stores the settings and log file used later. The firmware path parses records into
 * blocks that do not cross 128-byte boundaries and carry XOR checksums, and the sync,
 * write-command and WriteFWData methods each read a single acknowledge byte through the static
 * mOutBuffer.
 */
using Dorrevia.Framework;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;

namespace Dorrevia.Core
{
    /// <summary>
    /// Combines a serial port object and a frame builder/parser; the port is treated as open only
    /// while mStatus is true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RS232ModbusRTU : Base1, IRS232ModbusRTU, ICommObject
    {
        #region "CONSTANTS"
        /// <summary>
        /// Key bytes that EncryptFrame cycles through by position; the array length of eight sets
        /// the length of the cycle.
        /// </summary>
        private byte[] FRAME_ENTOKEN = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public const UInt32 M16 = 40961;

        public const int HEADER_LENGTH = 2;
        public const int FOOTER_LENGTH = 2;
        public const UInt32 REGISTER_ADDRESS_LENGTH = 2;
        public const UInt32 NUMBEROFREGISTER_LENGTH = 2;
        public const int RESPONSE_FUNCTIONCODE_INDEX = 1;
        public const int RESPONSE_BYTECOUNT_INDEX = 2;
        public const int EXCEPTION_RESPONSE_LENGTH = 5;
        public const int FRAME06_RESPONSE_LENGTH = 8;
        public const int RESPONSE_MINIMUM_LENGTH = 2;
        /// <summary>
        /// GetFWDataList sets the image byte at this address to 0x01 and then appends a last
        /// one-byte block for the same address whose data byte is 0x00.
        /// </summary>
        public const int BTL_FLG_ADD_STM8S207CB = 0x4080; // ADD BTL_FLG Location on STM8S_APP
        #endregion

        #region "DATA MEMBER"
        /// <summary>
        /// Static, so every instance and every HandleResponse callback share this buffer and
        /// mOutLength. The sync, write-command and WriteFWData methods put their acknowledge byte
        /// here.
        /// </summary>
        private static byte[] mOutBuffer = new byte[1];
        private static int mOutLength = 0;
        /// <summary>
        /// Set only by a successful port open in Init or by SetStatus, and cleared by UnInit. Init
        /// and UnInit both depend on it.
        /// </summary>
        private bool mStatus;
        /// <summary>
        /// Records parsed from the firmware file. Processed == true marks a record whose bytes have
        /// not yet been placed in a block.
        /// </summary>
        private List<lineFormat> mParsedData = new List<lineFormat>();
        /// <summary>
        /// Holds the block that GetEachElement produced most recently, which GetFWDataList reads
        /// right after each call.
        /// </summary>
        private FWData mFWData = new FWData();
        private IRS232Sync mRS232Sync;
        private IModbusRTUMaster mModbusRTUMaster;
        /// <summary>
        /// Registered keys are stored as both key and value. The table is null until the first
        /// Init.
        /// </summary>
        private Dictionary<Object, Object> mRegisteredObjects;
        /// <summary>
        /// Only request and requestFirmware take this lock, once for each attempt.
        /// </summary>
        private readonly object mRS232PortLock = new object();
        #endregion

        #region "METHODS"
        /// <summary>
        /// Returns the current sync object, which is null before Init or after UnInit. The success
        /// code is returned in both cases.
        /// </summary>
        public int GetRS232Sync(out IRS232Sync objIRS232Sync)
        {
            objIRS232Sync = mRS232Sync;

            return (int)General.CONS_RES_SUCESS;
        }

        /// <summary>
        /// Throws NullReferenceException when mRS232Sync is null, which is the case before Init and
        /// after UnInit.
        /// </summary>
        public SerialPort GetSerialPort() 
        {
            return mRS232Sync.GetSerialPort();
        }

        /// <summary>
        /// Creates a fresh master object and an empty registration table on every call, and a fresh
        /// sync object unless the port is already marked open, in which case the open one is kept. The
        /// port is opened only when PortNumber is given and the port is not already marked open.
        /// Otherwise the return value is 0.
        /// </summary>
        public int Init(string PortNumber, int BaudRate, Parity ParityBit, StopBits StopBit, int DataBit, string Name0, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr)
        {
            int ReturnValue = 0;

            // An open sync object is kept across repeated Init calls so the live port is not
            // replaced. A null one is always replaced.
            if (!mStatus || mRS232Sync == null)
            {
                mRS232Sync = new Dorrevia.IO.RS232Sync();
            }
            // The master and the table are replaced even when the port stays open, so any key
            // registered before a repeated Init is dropped.
            mModbusRTUMaster = new Dorrevia.Protocol.ModbusRTUMaster();
            mRegisteredObjects = new Dictionary<Object, Object>();

            mName0 = Name0;
            mLogFile = ObjILogFile;
            mProductConfig = ObjIProductConfig;
            mSettings = ObjISettings;
            mMapMgr = ObjIMapMgr;

            if (!string.IsNullOrEmpty(PortNumber) && !mStatus)
            {
                // mStatus is set only on a success code. After a failed open, the next Init
                // creates a new sync object and tries again.
                ReturnValue = mRS232Sync.Init(PortNumber, BaudRate, ParityBit, StopBit, DataBit);
                if (ReturnValue == (int)General.CONS_RES_SUCESS)
                {
                    mStatus = true;
                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// When mStatus is false, nothing is changed and 0 is returned. Otherwise it closes the
        /// port and drops the sync and master objects, so Init must run again before any request or
        /// GetSerialPort.
        /// </summary>
        public int UnInit()
        {
            int ReturnValue = 0;

            if (mStatus)
            {
                mRS232Sync.UnInit();

                mRegisteredObjects.Clear();

                mRS232Sync = null;
                mModbusRTUMaster = null;

                mStatus = false;
                ReturnValue = (int)General.CONS_RES_SUCESS;
            }
            return ReturnValue;
        }

        public bool IsOpen()
        {
            return mStatus;
        }

        /// <summary>
        /// Changes only the flag, not the port. Setting true makes Init skip opening and keep the
        /// current sync object. Setting false makes the next Init create a new sync object and open
        /// it.
        /// </summary>
        public void SetStatus(bool PortStatus)
        {
            mStatus = PortStatus;
        }

        /// <summary>
        /// A key already present gives CONS_RES_FAILURE. Before the first Init the table is null
        /// and this throws NullReferenceException, and a null key makes the Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public int Register(Object Key)
        {
            int ReturnValue = (int)General.CONS_RES_FAILURE;

            if (!mRegisteredObjects.ContainsKey(Key))
            {
                mRegisteredObjects.Add(Key, Key);
                ReturnValue = (int)General.CONS_RES_SUCESS;
            }

            return ReturnValue;
        }

        /// <summary>
        /// A key that was never registered gives CONS_RES_FAILURE and leaves the table unchanged.
        /// </summary>
        public int UnRegister(Object Key)
        {
            int ReturnValue = (int)General.CONS_RES_FAILURE;

            if (mRegisteredObjects.ContainsKey(Key))
            {
                mRegisteredObjects.Remove(Key);
                ReturnValue = (int)General.CONS_RES_SUCESS;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Before the first Init this reports failure with a count of 0. After UnInit the table is
        /// only cleared, not nulled, so it reports success with 0.
        /// </summary>
        public int GetNumberOfRegisterdObjects(out int NoOfRegisteredObjects)
        {
            int ReturnValue = (int)General.CONS_RES_FAILURE;

            if (mRegisteredObjects != null)
            {
                NoOfRegisteredObjects = mRegisteredObjects.Count;
                ReturnValue = (int)General.CONS_RES_SUCESS;
            }
            else
            {
                NoOfRegisteredObjects = 0;
            }

            return ReturnValue;
        }

        // Use to create a CallBack  
        public IReceiveCallBack CreateReceiveCallBack()
        {
            // Each call returns a new handler, but all handlers append to the same static buffer.
            return new HandleResponse();
        }

        /// <summary>
        /// Appends each received chunk to the static mOutBuffer at offset mOutLength and advances
        /// mOutLength, so chunks from successive callbacks pile up in arrival order, whichever
        /// instance receives them.
        /// </summary>
        public class HandleResponse : IReceiveCallBack
        {
            public void ReadHandler(byte[] ResponseBuffer, int Length)
            {
                // Example: with mOutLength 4 and Length 3, the buffer grows to 7, the bytes land
                // at indexes 4 to 6, and mOutLength becomes 7.
                Array.Resize(ref mOutBuffer, mOutLength + Length);
                Array.Copy(ResponseBuffer, 0, mOutBuffer, mOutLength, Length);
                mOutLength = mOutLength + Length;
            }
        }

        /// <summary>
        /// Reads chunks into outBuffer until the master's completeness test for functionCode passes
        /// (success), a read fails (that read's code), or eleven reads in a row come back
        /// incomplete (CONS_ERROR_READTXT).
        /// </summary>
        private int readFullResponse(int functionCode, ref byte[] outBuffer, ref int outLength)
        {
            int ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_READTXT;
            byte[] DataRead = new byte[1];
            bool w_Valid = false;
            int ReadLength = 0;
            int loopCount = 0;

            // Resets the caller's buffer so that bytes from an earlier exchange are not counted in
            // this one.
            outLength = 0;
            outBuffer = new byte[1];
            while (true)
            {
                // On a failed read, ReadData's own error code is returned, and the bytes gathered
                // so far stay in outBuffer for the caller to log.
                ReturnValue = mRS232Sync.ReadData(ref DataRead, ref ReadLength);
                if (ReturnValue != (int)Dorrevia.Framework.General.CONS_RES_SUCESS)
                {
                    break;
                }

                Array.Resize(ref outBuffer, outLength + ReadLength);
                Array.Copy(DataRead, 0, outBuffer, outLength, ReadLength);
                outLength = outLength + ReadLength;

                // For codes 43, 106 and 107 there is an extra 300 ms pause after every read,
                // before the completeness check.
                if (functionCode.Equals(43) ||
                 functionCode.Equals(106) ||
                 functionCode.Equals(107))
                    System.Threading.Thread.Sleep(300);

                // Each code has its own completeness test in the master. A code with no test here
                // keeps w_Valid false, so the loop can end only by a read error or by the count
                // limit.
                if (functionCode.Equals(3))
                {
                    w_Valid = mModbusRTUMaster.IsFull03Response(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(6))
                {
                    w_Valid = mModbusRTUMaster.IsFull06Response(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(16))
                {
                    w_Valid = mModbusRTUMaster.IsFull16Response(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(43))
                {
                    w_Valid = mModbusRTUMaster.IsFull2BResponse(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(106))
                {
                    w_Valid = mModbusRTUMaster.IsFull6AResponse(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(107))
                {
                    w_Valid = mModbusRTUMaster.IsFull6BResponse(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(20))
                {
                    w_Valid = mModbusRTUMaster.IsFull14Response(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(21))
                {
                    w_Valid = mModbusRTUMaster.IsFull15Response(outBuffer, outBuffer.Length);
                }
                if (functionCode.Equals(7))
                {
                    w_Valid = mModbusRTUMaster.IsFull07Response(outBuffer, outBuffer.Length);
                }

                if (w_Valid)
                {
                    ReturnValue = (int)General.CONS_RES_SUCESS;
                    break;
                }

                // Example: loopCount reaches 11 on the eleventh incomplete read, so at most eleven
                // reads are made, with ten 10 ms pauses between them.
                loopCount++;
                if (loopCount > 10)
                {
                    loopCount = 0;
                    ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_READTXT;
                    break;
                }
                System.Threading.Thread.Sleep(10);
            }

            return ReturnValue;
        }
        /// <summary>
        /// Makes a single attempt, without retries and without mRS232PortLock. Any code other than
        /// 16 returns CONS_RES_FAILURE without writing.
        /// </summary>
        private int requestBulkWrite(int functionCode, UInt32 deviceAddress, int registerNumber, UInt32 noOfRegisters, int[] registerValues, out ResponseInfo outResponseInfo)
        {
            int ReturnValue = (int)General.CONS_RES_FAILURE;
            byte[] RequestBuffer;
            outResponseInfo = null;
            if (functionCode.Equals(16))
            {
                ReturnValue = CreateModbusRequest(deviceAddress, registerNumber, noOfRegisters, registerValues, out RequestBuffer);
                if (ReturnValue != (int)General.CONS_RES_SUCESS)
                    return ReturnValue;
                if (mRS232Sync != null)
                {
                    ReturnValue = mRS232Sync.WriteData(RequestBuffer, RequestBuffer.Length);
                    if (ReturnValue != (int)General.CONS_RES_SUCESS)
                        return ReturnValue;
                    ReturnValue = ReadAndProcessResponse(RequestBuffer, out outResponseInfo);
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Builds the function 16 frame. A non-success code from the master stops requestBulkWrite
        /// before anything is written.
        /// </summary>
        private int CreateModbusRequest(UInt32 deviceAddress, int registerNumber, UInt32 noOfRegisters, int[] registerValues, out byte[] requestBuffer)
        {
            requestBuffer = null;
            return mModbusRTUMaster.Frame16Request(deviceAddress, registerNumber, noOfRegisters, registerValues, out requestBuffer);
        }

        /// <summary>
        /// Reads with the function 16 completeness test and parses once. A read failure is logged
        /// with the request and the partial reply, and its code is returned.
        /// </summary>
        private int ReadAndProcessResponse(byte[] requestBuffer, out ResponseInfo outResponseInfo)
        {
            outResponseInfo = null;
            int ReturnValue;
            byte[] Buffer = new byte[1];
            int Length = 0;

            ReturnValue = readFullResponse(16, ref Buffer, ref Length);
            if (ReturnValue != (int)General.CONS_RES_SUCESS)
            {
                // The 300 ms pause comes before logging and before returning to the caller.
                System.Threading.Thread.Sleep(300);
                mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(requestBuffer));
                mLogFile.LogData(Constants.LOGFILE_PATH, "Read response buffer Response:" + BitConverter.ToString(Buffer));
                return ReturnValue;
            }
            ReturnValue = mModbusRTUMaster.ParseResponse(Buffer, Buffer.Length, out outResponseInfo);
            return ReturnValue;
        }

        /// <summary>
        /// Builds the frame for functionCode, then writes it and reads the reply, retrying on read
        /// or parse failures. A write failure ends the exchange at once. Success means the reply
        /// was complete and ParseResponse accepted it, with outResponseInfo filled by the parser.
        /// </summary>
        private int request(int functionCode, UInt32 deviceAddress, int registerNumber, UInt32 noOfRegisters, int registerValue, out ResponseInfo outResponseInfo)
        {
            int ReturnValue = (int)General.CONS_RES_FAILURE;
            byte[] RequestBuffer = new byte[1];
            byte[] ResponseBuffer = new byte[1];
            int FrameResponseLength = 0;
            int Attempt = 0;
            // Three attempts by default. Function 6 gets five, since 3 + 2 = 5.
            int MaxAttempts = 3;

            outResponseInfo = null;
            // A code not handled below leaves ReturnValue at CONS_RES_FAILURE, so nothing is
            // written and the failure is logged at the end.
            if (functionCode.Equals(3))
            {
                ReturnValue = mModbusRTUMaster.Frame03Request(deviceAddress, registerNumber, noOfRegisters, out RequestBuffer);
            }

            if (functionCode.Equals(6))
            {
                ReturnValue = mModbusRTUMaster.Frame06Request(deviceAddress, registerNumber, registerValue, out RequestBuffer);
                MaxAttempts = MaxAttempts + 2;
            }
            if (functionCode.Equals(43))
            {
                // A registerValue of 255 selects the framer overload that takes no value. Any
                // other value is passed through.
                if (registerValue.Equals(255))
                    ReturnValue = mModbusRTUMaster.Frame2BRequest(deviceAddress, registerNumber, out RequestBuffer);
                else
                    ReturnValue = mModbusRTUMaster.Frame2BRequest(deviceAddress, registerNumber, registerValue, out RequestBuffer);
            }

            if (functionCode.Equals(106))
            {
                // The count arrives as int from Request6A or Request6B and is cast back to UInt32
                // for the framer.
                ReturnValue = mModbusRTUMaster.Frame6ARequest(deviceAddress, registerNumber, (UInt32)registerValue, out RequestBuffer);
            }
            if (functionCode.Equals(107))
            {
                ReturnValue = mModbusRTUMaster.Frame6BRequest(deviceAddress, registerNumber, (UInt32)registerValue, out RequestBuffer);
            }
            if (functionCode.Equals(20))
            {
                ReturnValue = mModbusRTUMaster.Frame14Request(deviceAddress, registerNumber, noOfRegisters, out RequestBuffer);
            }
            if (functionCode.Equals(7))
            {
                ReturnValue = mModbusRTUMaster.Frame07Request(deviceAddress, registerNumber, noOfRegisters, out RequestBuffer);
            }
            if (ReturnValue == (int)General.CONS_RES_SUCESS)
            {
                while (Attempt < MaxAttempts)
                {
                    // The lock is taken for each attempt, so another thread's request can use the
                    // port between two attempts.
                    lock (mRS232PortLock)
                    {
                        try
                        {
                            if (mRS232Sync != null)
                            {
                                ReturnValue = mRS232Sync.WriteData(RequestBuffer, RequestBuffer.Length);
                                if (ReturnValue == (int)General.CONS_RES_SUCESS)
                                {
                                    // A fixed 5 ms pause after each successful write. Codes 6, 20,
                                    // 3 and 7 then also wait for the TIMEDELAY setting.
                                    System.Threading.Thread.Sleep(5);
                                    if (functionCode.Equals(6) ||
                                        functionCode.Equals(20) ||
                                        functionCode.Equals(3) ||
                                        functionCode.Equals(7))
                                    {
                                        int Delaytime = 0;
                                        // TIMEDELAY is read again on every attempt, and a missing
                                        // or empty value means no extra wait. A value that
                                        // Int32.Parse rejects throws, and the catch below counts
                                        // it as a failed attempt.
                                        string TimeDelay = mSettings.GetValue("TIMEDELAY");
                                        if (TimeDelay != "" && TimeDelay != null)
                                        {
                                            Delaytime = Int32.Parse(TimeDelay);
                                        }
                                        System.Threading.Thread.Sleep(Delaytime);
                                    }
                                    // When mName0 is "EET", a function 6 write to register 300 or
                                    // 340 waits 2000 ms more before the reply is read.
                                    if (((mName0 == "EET")) && (functionCode == 6))
                                    {
                                        if ((registerNumber == 340) ||
                                            (registerNumber == 300))
                                        {
                                            System.Threading.Thread.Sleep(2000);
                                        }
                                    }
                                    // When mName0 is "MPK", a function 6 write to register 10 or
                                    // 11 waits 1000 ms more.
                                    if (((mName0 == "MPK")) && (functionCode == 6))
                                    {
                                        if ((registerNumber == 10) ||
                                            (registerNumber == 11))
                                        {
                                            System.Threading.Thread.Sleep(1000);
                                        }
                                    }
                                    if (ReturnValue == (int)General.CONS_RES_SUCESS)
                                    {
                                        // An incomplete reply or a read error is logged, followed
                                        // by a 300 ms pause, and then the next attempt rewrites
                                        // the same frame.
                                        ReturnValue = readFullResponse(functionCode, ref ResponseBuffer, ref FrameResponseLength);
                                        if (ReturnValue != (int)General.CONS_RES_SUCESS)
                                        {
                                            System.Threading.Thread.Sleep(300);
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "Read response buffer Response:" + BitConverter.ToString(ResponseBuffer));
                                            Attempt++;
                                        }
                                        else
                                        {
                                            // A complete reply that the parser rejects is also
                                            // retried. The parser's code stays as the result if
                                            // every attempt ends this way.
                                            ReturnValue = mModbusRTUMaster.ParseResponse(ResponseBuffer, ResponseBuffer.Length, out outResponseInfo);
                                            if (ReturnValue == (int)General.CONS_RES_SUCESS)
                                            {
                                                // Setting Attempt to MaxAttempts ends the retry loop.
                                                // The write-failure branches use the same trick.
                                                Attempt = MaxAttempts;
                                            }
                                            else
                                            {
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "Response" + BitConverter.ToString(ResponseBuffer));
                                                System.Threading.Thread.Sleep(300);
                                                Attempt++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "WriteFailed:" + BitConverter.ToString(RequestBuffer));
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "Response:" + BitConverter.ToString(ResponseBuffer));
                                        Attempt = MaxAttempts;
                                    }
                                }
                                else
                                {
                                    // A failed write sets Attempt to MaxAttempts, so it is not
                                    // retried, and the write's error code is returned.
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "WriteFailed:" + BitConverter.ToString(RequestBuffer));
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "Response:" + BitConverter.ToString(ResponseBuffer));
                                    Attempt = MaxAttempts;
                                }
                            }
                            else
                            {
                                // Without a sync object, both buffers are logged and the retry
                                // loop is left at once.
                                mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232ModbusRTU -> request->mRs232Sync is null " + BitConverter.ToString(RequestBuffer));
                                mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232ModbusRTU -> response->mRs232Sync is null " + BitConverter.ToString(ResponseBuffer));
                                break;
                            }
                        }
                        catch
                        {
                            // Any exception during an attempt is logged, counted as one failed
                            // attempt, and turns the result into CONS_RES_FAILURE.
                            mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232ModbusRTU -> request " + BitConverter.ToString(RequestBuffer));
                            mLogFile.LogData(Constants.LOGFILE_PATH, "exception in RS232ModbusRTU -> response :" + BitConverter.ToString(ResponseBuffer));
                            ReturnValue = (int)General.CONS_RES_FAILURE;
                            Attempt++;
                        }
                    }
                }
            }

            // Every failure path logs the request and the last reply once more here, so failed
            // exchanges appear more than once in the log.
            if (ReturnValue != (int)General.CONS_RES_SUCESS)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                mLogFile.LogData(Constants.LOGFILE_PATH, "Response:" + BitConverter.ToString(ResponseBuffer));
            }
            return ReturnValue;
        }

        //Public Request for  03 FunctionCode
        public int Request03(UInt32 DeviceAddress,
                             int RegisterNumber,
                             UInt32 NoOfRegisters,
                             out ResponseInfo ResponseInfo)
        {
            // Reading uses only the register count, so 0 fills the registerValue slot.
            ResponseInfo = null;
            return request(3,
                           DeviceAddress,
                           RegisterNumber,
                           NoOfRegisters,
                           0,
                           out ResponseInfo);
        }
        /// <summary>
        /// Same path as Request03, with function code 7 and its own framer and completeness test.
        /// </summary>
        public int Request07(UInt32 DeviceAddress,
        int RegisterAddress,
        UInt32 NoofRegister,
        out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return request(7,
                           DeviceAddress,
                           RegisterAddress,
                           NoofRegister,
                           0,
                           out ResponseInfo);

        }

        /// <summary>
        /// The count slot is 0 because a single register is written. Function 6 gets five attempts
        /// and the TIMEDELAY wait in request.
        /// </summary>
        public int Request06(UInt32 DeviceAddress,
                             int RegisterNumber,
                             int registerValue,
                             out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return request(6,
                           DeviceAddress,
                           RegisterNumber,
                           0,
                           registerValue,
                           out ResponseInfo);
        }

        /// <summary>
        /// Goes through requestBulkWrite, so unlike Request06 this gets one attempt, no port lock
        /// and none of the TIMEDELAY or per-register waits.
        /// </summary>
        public int Request16(UInt32 DeviceAddress,
                             int RegisterNumber,
                             UInt32 NoOfRegisters,
                             int[] RegisterValues,
                             out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return requestBulkWrite(16,
                              DeviceAddress,
                              RegisterNumber,
                              NoOfRegisters,
                              RegisterValues,
                              out ResponseInfo);
        }

        /// <summary>
        /// Code 106 is 0x6A. The count travels in the registerValue slot as int and is cast back to
        /// UInt32 by request, and each read is followed by a 300 ms pause.
        /// </summary>
        public int Request6A(UInt32 DeviceAddress,
                            int RegisterNumber,
                            UInt32 NoofRegisters,
                            out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return request(106,
                           DeviceAddress,
                           RegisterNumber,
                           0,
                           (int)NoofRegisters,
                           out ResponseInfo);
        }

        /// <summary>
        /// Code 107 is 0x6B and follows the same path and casts as Request6A.
        /// </summary>
        public int Request6B(UInt32 DeviceAddress,
                            int RegisterNumber,
                            UInt32 NoofRegisters,
                            out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return request(107,
                           DeviceAddress,
                           RegisterNumber,
                           0,
                           (int)NoofRegisters,
                           out ResponseInfo);
        }
        /// <summary>
        /// Sends the sync frame and reads one byte, up to five times. It stops at the first try
        /// whose byte the master accepts as an acknowledge and then returns success.
        /// </summary>
        public int RequestSyncCommand()
        {
            int ReturnValue = (int)General.CONS_RES_FAILURE;
            byte[] RequestBuffer = null;
            byte[] DataRead = new byte[1];
            for (int index = 0; index < 5; index++)
            {
                ReturnValue = mModbusRTUMaster.FrameSyncRequest(out RequestBuffer);
                if (ReturnValue == (int)General.CONS_RES_SUCESS)
                {
                    ReturnValue = mRS232Sync.WriteData(RequestBuffer, RequestBuffer.Length);
                    if (ReturnValue == (int)General.CONS_RES_SUCESS)
                    {
                        // The body runs once, because after Array.Resize to mOutLength + 1 the
                        // buffer length is at least 1.
                        do
                        {
                            int Data = 0;
                            ReturnValue = mRS232Sync.ReadByte(out Data);
                            if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READTXT)
                            {
                                // On any of these read errors the buffer only grows and no byte is
                                // stored, and the error code stays in ReturnValue.
                                Array.Resize(ref mOutBuffer, mOutLength + 1);
                                break;
                            }
                            if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_START_HEADER)
                            {
                                Array.Resize(ref mOutBuffer, mOutLength + 1);
                                break;
                            }
                            if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_END_HEADER)
                            {
                                Array.Resize(ref mOutBuffer, mOutLength + 1);
                                break;
                            }
                            if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READ_NO_RESPONSE)
                            {
                                Array.Resize(ref mOutBuffer, mOutLength + 1);
                                break;
                            }
                            // The byte is stored at index mOutLength, which only HandleResponse
                            // advances. With no callback traffic, that index is 0.
                            DataRead[0] = (byte)Data;
                            Array.Resize(ref mOutBuffer, mOutLength + 1);
                            Array.Copy(DataRead, 0, mOutBuffer, mOutLength, 1);
                        }
                        while (mOutBuffer.Length == 0);
                        // On a read error the resized buffer still holds the previous content, so
                        // the acknowledge check is made only after a successful read.
                        if (ReturnValue == (int)General.CONS_RES_SUCESS && mModbusRTUMaster.CheckAcknowledge(mOutBuffer, mOutBuffer.Length) == (int)General.CONS_RES_SUCESS)
                        {
                            ReturnValue = (int)General.CONS_RES_SUCESS;
                            break;
                        }
                    }
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Makes one try: it sends the firmware write command, reads one byte and checks it as an
        /// acknowledge. A read error code is returned as is, and a byte that is not an acknowledge
        /// gives CONS_ERROR_WRITE_WRONG_RESPONSE.
        /// </summary>
        public int FWWriteCommand()
        {
            int ReturnValue;
            byte[] RequestBuffer = new byte[2];
            byte[] DataRead = new byte[1];
            ReturnValue = mModbusRTUMaster.FrameFWWriteCommand(out RequestBuffer);
            if (ReturnValue == (int)General.CONS_RES_SUCESS)
            {
                ReturnValue = mRS232Sync.WriteData(RequestBuffer, RequestBuffer.Length);
                if (ReturnValue == (int)General.CONS_RES_SUCESS)
                {
                    // Runs once, since the resize leaves at least one element. Each error branch
                    // only grows the buffer and leaves the loop.
                    do
                    {
                        int Data = 0;
                        ReturnValue = mRS232Sync.ReadByte(out Data);
                        if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READTXT)
                        {
                            ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_READTXT;
                            Array.Resize(ref mOutBuffer, mOutLength + 1);
                            break;
                        }
                        if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_START_HEADER)
                        {
                            ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_START_HEADER;
                            Array.Resize(ref mOutBuffer, mOutLength + 1);
                            break;
                        }
                        if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_END_HEADER)
                        {
                            ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_END_HEADER;
                            Array.Resize(ref mOutBuffer, mOutLength + 1);
                            break;
                        }
                        if (ReturnValue == (int)ModbusErrorCodes.CONS_ERROR_READ_NO_RESPONSE)
                        {
                            ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_READ_NO_RESPONSE;
                            Array.Resize(ref mOutBuffer, mOutLength + 1);
                            break;
                        }
                        DataRead[0] = (byte)Data;
                        Array.Resize(ref mOutBuffer, mOutLength + 1);
                        Array.Copy(DataRead, 0, mOutBuffer, mOutLength, 1);
                    }
                    while (mOutBuffer.Length == 0);
                    if (ReturnValue != (int)General.CONS_RES_SUCESS)
                        return ReturnValue;
                    if (mModbusRTUMaster.CheckAcknowledge(mOutBuffer, mOutBuffer.Length) == (int)General.CONS_RES_SUCESS)
                    {
                        // Array.Resize on a null reference allocates a new array, so the next
                        // acknowledge read starts from a fresh zero-filled buffer.
                        mOutBuffer = null;
                        ReturnValue = (int)General.CONS_RES_SUCESS;
                    }
                    else
                        ReturnValue = (int)ModbusErrorCodes.CONS_ERROR_WRITE_WRONG_RESPONSE;
                }
            }
            return ReturnValue;
        }


        /// <summary>
        /// Parses type 1 and type 2 records from the hex file, sets the flag byte to 0x01, cuts the
        /// image into blocks with GetEachElement, and adds each block with checksums to
        /// ERCFWDataList, ending with a flag block. It returns 0, and it appends to mParsedData,
        /// which this method does not clear.
        /// </summary>
        public int GetFWDataList(string FWFilePath, ref List<ERCFWData> ERCFWDataList)
        {
            lineFormat j_element;
            int ReturnValue = 0;
            string AddInString = string.Empty;
            string SubString = string.Empty;
            byte ByteCount = 0;
            // File.ReadLines throws for a missing file. A line shorter than two characters makes
            // Substring throw.
            foreach (string j_line in File.ReadLines(FWFilePath))
            {
                j_element = new lineFormat();
                // The second character selects the record type. Lines of any type other than 1 or
                // 2 are skipped.
                SubString = j_line.Substring(1, 1);
                if (SubString == "1" || SubString == "2")
                {
                    if (SubString == "1")
                    {
                        // Example: for "S1130080…" the count 0x13 = 19, minus 3 leaves 16 data
                        // bytes. The address comes from characters 4 to 7 (0x0080), and the data
                        // is 32 hex characters starting at index 8.
                        ByteCount = (byte)(Convert.ToInt32(j_line.Substring(2, 2), 16) - 3);
                        AddInString = j_line.Substring(4, 4);
                        j_element.Address = Convert.ToInt32(AddInString, 16);
                        j_element.Count = ByteCount;
                        j_element.Data = j_line.Substring(8, ByteCount * 2);
                    }
                    else
                    {
                        // Example: for "S214012340…" the count 0x14 = 20, minus 4 leaves 16 data
                        // bytes. The address comes from six hex characters (0x012340), and the
                        // data starts at index 10.
                        ByteCount = (byte)(Convert.ToInt32(j_line.Substring(2, 2), 16) - 4);
                        AddInString = j_line.Substring(4, 6);
                        j_element.Address = Convert.ToInt32(AddInString, 16);
                        j_element.Count = ByteCount;
                        j_element.Data = j_line.Substring(10, ByteCount * 2);
                    }
                    // Marks the record as pending, so GetEachElement and SeekSubIndex will pick it
                    // up.
                    j_element.Processed = true;
                    mParsedData.Add(j_element);
                }
            }

            int Index = 0, Address = 0;
            int FlgLocationAdd = BTL_FLG_ADD_STM8S207CB;
            for (Index = 0; Index < mParsedData.Count; Index++)
            {
                Address = mParsedData[Index].Address;
                // Example: a record at 0x4070 with 32 bytes has 0x4070 + 32 - 4 = 0x408C ≥ 0x4080.
                // The byte at offset 0x10 = 16 (hex characters 32 and 33) is replaced with "01",
                // and the loop continues.
                if ((Address < FlgLocationAdd) && (((Address + mParsedData[Index].Count) - 4) >= FlgLocationAdd))
                {
                    mParsedData[Index].Data = mParsedData[Index].Data.Remove((2 * (FlgLocationAdd - Address)), 2);
                    mParsedData[Index].Data = mParsedData[Index].Data.Insert((2 * (FlgLocationAdd - Address)), "01");
                }
                else if (Address == FlgLocationAdd)
                {
                    // A record that starts exactly at the flag address has its first byte
                    // replaced, and the search stops there.
                    mParsedData[Index].Data = mParsedData[Index].Data.Remove(0, 2);
                    mParsedData[Index].Data = mParsedData[Index].Data.Insert(0, "01");
                    break;
                }
            }

            Index = 0;
            // Each call that returns true has placed one block in mFWData. The loop ends when no
            // pending record is left.
            while (GetEachElement())
            {
                int i = 0; byte CheckSumValue = 0; string HexAdd = string.Empty;
                ERCFWData FWData = new ERCFWData();
                // Example: address 0x8080 gives "00008080", so bytes 00 00 80 80. Their XOR is
                // 0x00 ^ 0x00 ^ 0x80 ^ 0x80 = 0x00, which goes into Address[4].
                HexAdd = mFWData.Address.ToString("x8");
                FWData.Address[0] = Convert.ToByte(HexAdd.Substring(0, 2), 16);
                FWData.Address[1] = Convert.ToByte(HexAdd.Substring(2, 2), 16);
                FWData.Address[2] = Convert.ToByte(HexAdd.Substring(4, 2), 16);
                FWData.Address[3] = Convert.ToByte(HexAdd.Substring(6, 2), 16);
                for (; i < 4; i++)
                {
                    CheckSumValue ^= FWData.Address[i];
                }
                FWData.Address[4] = CheckSumValue;
                i = 0;
                // The layout is [Count - 1], the data bytes, then the XOR of all bytes before it.
                // Example: 128 data bytes give a first byte of 127, data at indexes 1 to 128, and
                // the checksum at index 129.
                FWData.Data = new byte[mFWData.Count + 2];
                FWData.Data[0] = (byte)(mFWData.Count - 1);
                CheckSumValue = FWData.Data[0];
                for (; i < mFWData.Count; i++)
                {
                    FWData.Data[i + 1] = Convert.ToByte(mFWData.Data.Substring(i * 2, 2), 16);
                    CheckSumValue ^= FWData.Data[i + 1];
                }
                FWData.Data[i + 1] = CheckSumValue;
                ERCFWDataList.Add(FWData);
                Index++;
            }

            // Address bytes 00 00 0x40 0x80 come from 0x4080 / 256 and 0x4080 % 256, with checksum
            // 0x40 ^ 0x80 = 0xC0. The data 00 00 00 reads as a count byte of 0 (one byte), a data
            // byte of 0x00, and a checksum of 0x00.
            ERCFWData FlgData = new ERCFWData();
            FlgData.Address[0] = 0x00;
            FlgData.Address[1] = 0x00;
            FlgData.Address[2] = (byte)(FlgLocationAdd / 256);
            FlgData.Address[3] = (byte)(FlgLocationAdd % 256);
            byte CheckSum = 0;
            for (int i = 0; i < 4; i++)
            {
                CheckSum ^= FlgData.Address[i];
            }
            FlgData.Address[4] = CheckSum;
            FlgData.Data = new byte[3];
            FlgData.Data[0] = 0x00;
            FlgData.Data[1] = 0x00;
            FlgData.Data[2] = 0x00;
            ERCFWDataList.Add(FlgData);

            return ReturnValue;
        }

        /// <summary>
        /// Takes the first pending record and appends the records that follow it directly in
        /// address order, but only up to the next 128-byte boundary. It places the result in
        /// mFWData and returns true, or returns false when no record is pending.
        /// </summary>
        public bool GetEachElement()
        {
            bool Result = false;
            int Index = 0, SubIndex = 0;
            // Finds the first pending record. If none is found, Index ends equal to
            // mParsedData.Count.
            for (; Index <= mParsedData.Count - 1; Index++)
            {
                if (mParsedData[Index].Processed == true)
                {
                    break;
                }
            }
            int NextAdd = 0;
            if (Index < mParsedData.Count)
            {
                NextAdd = mParsedData[Index].Address;
                SubIndex = SeekSubIndex(Index);
                // The aligned and unaligned branches differ only in the size limit. For an address
                // where NextAdd % 128 == 0, Diff below would also be 128.
                if (NextAdd % 128 == 0)
                {
                    while (SubIndex < mParsedData.Count)
                    {
                        // A record is merged only if it starts exactly where the current block
                        // ends. A gap leaves the current block short of the limit.
                        if (NextAdd + mParsedData[Index].Count == mParsedData[SubIndex].Address)
                        {
                            // Example: a block of 112 bytes followed by one of 32 takes 16 bytes
                            // (32 hex characters), so the block reaches 128. The later record
                            // keeps 16 bytes, its address moves up by 16, and it stays pending for
                            // a later call.
                            if ((mParsedData[Index].Count + mParsedData[SubIndex].Count) > 128)
                            {
                                mParsedData[Index].Data = mParsedData[Index].Data + mParsedData[SubIndex].Data.Substring(0, 2 * (128 - mParsedData[Index].Count));
                                mParsedData[SubIndex].Data = mParsedData[SubIndex].Data.Substring((2 * (128 - mParsedData[Index].Count)), ((2 * mParsedData[SubIndex].Count) - (2 * (128 - mParsedData[Index].Count))));
                                mParsedData[SubIndex].Address = mParsedData[SubIndex].Address + (128 - mParsedData[Index].Count);
                                mParsedData[SubIndex].Count = mParsedData[SubIndex].Count - (128 - mParsedData[Index].Count);
                                mParsedData[Index].Count = 128;
                                Result = true;
                                break;
                            }
                            else
                            {
                                // A record merged whole is marked done, and the search starts
                                // again after Index for the next pending record.
                                mParsedData[Index].Count = mParsedData[Index].Count + mParsedData[SubIndex].Count;
                                mParsedData[Index].Data = mParsedData[Index].Data + mParsedData[SubIndex].Data;
                                mParsedData[SubIndex].Processed = false;
                                SubIndex = SeekSubIndex(Index);
                            }
                        }
                        else
                        {
                            // A pending record that does not continue the block is skipped, and
                            // the search moves on to the next pending record after it.
                            SubIndex = SeekSubIndex(SubIndex);
                        }
                    }
                    // The block is published and the record marked done. Any remainder of a split
                    // record stays pending.
                    mFWData.Address = mParsedData[Index].Address;
                    mFWData.Count = mParsedData[Index].Count;
                    mFWData.Data = mParsedData[Index].Data;
                    mParsedData[Index].Processed = false;
                    Result = true;
                }
                else
                {
                    // Diff is the number of bytes left before the next 128-byte boundary. Example:
                    // NextAdd 0x8010 gives 0x8010 % 128 = 16, so Diff = 112 and the block may hold
                    // at most 112 bytes.
                    int Diff = 128 - (NextAdd % 128);
                    while (SubIndex <= mParsedData.Count - 1)
                    {
                        if (NextAdd + mParsedData[Index].Count == mParsedData[SubIndex].Address)
                        {
                            if ((mParsedData[Index].Count + mParsedData[SubIndex].Count) > Diff)
                            {
                                mParsedData[Index].Data = mParsedData[Index].Data + mParsedData[SubIndex].Data.Substring(0, 2 * (Diff - mParsedData[Index].Count));
                                mParsedData[SubIndex].Data = mParsedData[SubIndex].Data.Substring((2 * (Diff - mParsedData[Index].Count)), ((2 * mParsedData[SubIndex].Count) - (2 * (Diff - mParsedData[Index].Count))));
                                mParsedData[SubIndex].Address = mParsedData[SubIndex].Address + (Diff - mParsedData[Index].Count);
                                mParsedData[SubIndex].Count = mParsedData[SubIndex].Count - (Diff - mParsedData[Index].Count);
                                mParsedData[Index].Count = Diff;
                                Result = true;
                                break;
                            }
                            else
                            {
                                mParsedData[Index].Count = mParsedData[Index].Count + mParsedData[SubIndex].Count;
                                mParsedData[Index].Data = mParsedData[Index].Data + mParsedData[SubIndex].Data;
                                mParsedData[SubIndex].Processed = false;
                                SubIndex = SeekSubIndex(Index);
                            }
                        }
                        else
                        {
                            SubIndex = SeekSubIndex(SubIndex);
                        }
                    }
                    mFWData.Address = mParsedData[Index].Address;
                    mFWData.Count = mParsedData[Index].Count;
                    mFWData.Data = mParsedData[Index].Data;
                    mParsedData[Index].Processed = false;
                    Result = true;
                }
            }
            return Result;
        }
        /// <summary>
        /// Returns the first pending index after index, or mParsedData.Count when index is the last
        /// or past the end, or when no later record is pending.
        /// </summary>
        public int SeekSubIndex(int index)
        {
            int Token = mParsedData.Count;
            if ((index == Token) || ((index + 1) == Token))
            {
                return Token;
            }
            int subIndex = index + 1;
            for (; subIndex < mParsedData.Count; subIndex++)
            {
                if (mParsedData[subIndex].Processed == true)
                {
                    break;
                }
            }
            return subIndex;
        }

        /// <summary>
        /// Sends one prepared block and reads a single acknowledge byte. The received byte is
        /// written into Buffer[0], so the caller's array is changed. The Length argument is not
        /// used, and the whole Buffer is sent. Status stays the read status when the read fails,
        /// and a byte that is not an acknowledge gives CONS_ERROR_WRITE_WRONG_RESPONSE.
        /// </summary>
        public int WriteFWData(byte[] Buffer, int Length)
        {
            int Status = 0, Invoke = 0;
            Status = mRS232Sync.WriteData(Buffer, Buffer.Length);
            if (Status == (int)General.CONS_RES_SUCESS)
            {
                // Runs once, since the resize leaves at least one element. Invoke stays 0, so the
                // byte goes into mOutBuffer[0].
                do
                {
                    int Data = 0;
                    Status = mRS232Sync.ReadByte(out Data);
                    if (Status == (int)ModbusErrorCodes.CONS_ERROR_READTXT)
                    {
                        Status = (int)ModbusErrorCodes.CONS_ERROR_READTXT;
                        Array.Resize(ref mOutBuffer, Invoke + 1);
                        break;
                    }
                    if (Status == (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_START_HEADER)
                    {
                        Status = (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_START_HEADER;
                        Array.Resize(ref mOutBuffer, Invoke + 1);
                        break;
                    }
                    if (Status == (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_END_HEADER)
                    {
                        Status = (int)ModbusErrorCodes.CONS_ERROR_READ_WRONG_END_HEADER;
                        Array.Resize(ref mOutBuffer, Invoke + 1);
                        break;
                    }
                    if (Status == (int)ModbusErrorCodes.CONS_ERROR_READ_NO_RESPONSE)
                    {
                        Status = (int)ModbusErrorCodes.CONS_ERROR_READ_NO_RESPONSE;
                        Array.Resize(ref mOutBuffer, Invoke + 1);
                        break;
                    }
                    Buffer[0] = (byte)Data;
                    Array.Resize(ref mOutBuffer, Invoke + 1);
                    Array.Copy(Buffer, 0, mOutBuffer, Invoke, 1);
                }
                while (mOutBuffer.Length == 0);
                if (Status == (int)General.CONS_RES_SUCESS && mModbusRTUMaster.CheckAcknowledge(mOutBuffer, mOutBuffer.Length) == (int)General.CONS_RES_SUCESS)
                {
                    // Array.Resize on a null reference allocates a new array, so the next block's
                    // acknowledge starts from a fresh buffer.
                    mOutBuffer = null;
                    Status = (int)General.CONS_RES_SUCESS;
                }
                else if (Status == (int)General.CONS_RES_SUCESS)
                {
                    Status = (int)ModbusErrorCodes.CONS_ERROR_WRITE_WRONG_RESPONSE;
                }
            }
            return Status;
        }

        /// <summary>
        /// XORs every byte except the first and the last with FRAME_ENTOKEN, cycling through the
        /// key by position, and always returns success.
        /// </summary>
        public int EncryptFrame(ref byte[] EncryptedData)
        {
            short Length1 = 0;
            byte EncKeyPos = 0;
            // Example: in a 10-byte frame, Length1 runs from 0 to 7, so bytes 1 to 8 are XORed
            // with key bytes 0 to 7, and bytes 0 and 9 are left unchanged. Arrays shorter than 3
            // bytes are not changed.
            for (; Length1 < (EncryptedData.Length - 2); Length1++)
            {
                EncKeyPos = (byte)(Length1 % FRAME_ENTOKEN.Length);
                EncryptedData[Length1 + 1] = (byte)(EncryptedData[Length1 + 1] ^ FRAME_ENTOKEN[EncKeyPos]);
            }
            return (int)General.CONS_RES_SUCESS;
        }


        /// <summary>
        /// Code 43 is 0x2B. A registerValue of 255 makes request use the framer overload without a
        /// value, and each read is followed by a 300 ms pause.
        /// </summary>
        public int Request2B(UInt32 DeviceAddress, int RegisterNumber, int registerValue, out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return request(43,
                           DeviceAddress,
                           RegisterNumber,
                           0,
                           registerValue,
                           out ResponseInfo);
        }

        /// <summary>
        /// Code 20 is 0x14, built by Frame14Request, and it gets the TIMEDELAY wait in request.
        /// </summary>
        public int Request14(UInt32 DeviceAddress, int RegisterNumber, UInt32 NoOfRegisters, out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return request(20,
                           DeviceAddress,
                           RegisterNumber,
                           NoOfRegisters,
                           0,
                           out ResponseInfo);
        }

        /// <summary>
        /// A null or empty name is ignored. The stored name selects the extra per-register waits in
        /// request, and the method always returns 0.
        /// </summary>
        public int SetName0(string Name0)
        {
            int ReturnValue = 0;

            if (!string.IsNullOrEmpty(Name0))
            {
                mName0 = Name0;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Builds a code 21 frame from the data block and retries the write and completeness read
        /// up to three times, with a 300 ms pause after each failure. Any other code returns
        /// CONS_RES_FAILURE without writing.
        /// </summary>
        private int requestFirmware(int functionCode, UInt32 deviceAddress, byte[] data, int blockCount, int index, out ResponseInfo outResponseInfo)
        {
            int ReturnValue = (int)Dorrevia.Framework.General.CONS_RES_FAILURE;

            byte[] RequestBuffer = new byte[1];
            byte[] ResponseBuffer = new byte[1];
            int FrameResponseLength = 0;
            int Attempt = 0;
            int MaxAttempts = 3;

            outResponseInfo = null;

            try
            {
                if (functionCode.Equals(21))
                {
                    ReturnValue = mModbusRTUMaster.Frame15Request(deviceAddress, data, blockCount, index, out RequestBuffer);
                }
                if (ReturnValue == (int)Dorrevia.Framework.General.CONS_RES_SUCESS)
                {
                    while (Attempt < MaxAttempts)
                    {
                        lock (mRS232PortLock)
                        {
                            ReturnValue = mRS232Sync.WriteData(RequestBuffer, RequestBuffer.Length);
                            // The 500 ms pause follows every write, including a failed one.
                            if (functionCode.Equals(21))
                                System.Threading.Thread.Sleep(500);
                            if (ReturnValue == (int)Dorrevia.Framework.General.CONS_RES_SUCESS)
                            {
                                FrameResponseLength = 0;
                                ResponseBuffer = new byte[1];
                                // Success depends only on the completeness test. The reply is not
                                // parsed, so outResponseInfo stays null.
                                ReturnValue = readFullResponse(functionCode, ref ResponseBuffer, ref FrameResponseLength);
                                if (ReturnValue != (int)Dorrevia.Framework.General.CONS_RES_SUCESS)
                                {
                                    System.Threading.Thread.Sleep(300);
                                    Attempt++;
                                }
                                else
                                {
                                    Attempt = MaxAttempts;
                                }
                            }
                            else
                            {
                                // Unlike in request, a failed write here is retried after a 300 ms
                                // pause.
                                mLogFile.LogData(Constants.LOGFILE_PATH, "WriteFailed:" + BitConverter.ToString(RequestBuffer));
                                mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                                mLogFile.LogData(Constants.LOGFILE_PATH, "Response:" + BitConverter.ToString(ResponseBuffer));
                                System.Threading.Thread.Sleep(300);
                                Attempt++;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The try encloses the whole retry loop, so an exception ends all remaining
                // attempts.
                ReturnValue = (int)General.CONS_RES_FAILURE;
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }

            if (ReturnValue != (int)Dorrevia.Framework.General.CONS_RES_SUCESS)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, "Request:" + BitConverter.ToString(RequestBuffer));
                mLogFile.LogData(Constants.LOGFILE_PATH, "Response:" + BitConverter.ToString(ResponseBuffer));
            }
            return ReturnValue;
        }
        /// <summary>
        /// Code 21 is 0x15. The block, block count and index go to Frame15Request inside
        /// requestFirmware.
        /// </summary>
        public int Request15(UInt32 DeviceAddress, byte[] Data, int BlockCount, int Index, out ResponseInfo ResponseInfo)
        {
            ResponseInfo = null;
            return requestFirmware(21,
                           DeviceAddress,
                           Data,
                           BlockCount,
                           Index,
                           out ResponseInfo);
        }
        #endregion


    }
}
