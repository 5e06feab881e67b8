/*
 * Runs request and reply exchanges with a device over one serial port. Init opens the port once
 * through an RS232Sync object and creates an ETC1HMaster, which builds each request frame and
 * parses each reply. Request40 and Request41 each send a frame under a lock shared by all
 * instances. They then let readFullResponse gather reply chunks until the reply reaches its exact
 * expected length, and they repeat the exchange when it does not; only then is the reply passed to
 * the master for parsing. Register and UnRegister keep a set of objects that use the port, and
 * UnInit closes the port and empties that set.
 */
using System;
using System.IO.Ports;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Dorrevia.IO;
using Dorrevia.Framework;
using Dorrevia.Protocol;
using System.Threading;

namespace Dorrevia.Core
{
    [ExcludeFromCodeCoverage]
    internal class RS232ETC1H: Base1, IRS232ETC1H, ICommObject
    {
        #region VARIABLES
        /// <summary>
        /// Open flag. It is set only when Init opens the port, cleared by UnInit, and can be
        /// overridden through SetStatus. It decides whether Init builds new helpers and whether
        /// UnInit does anything.
        /// </summary>
        private bool mStatus;
        private IRS232Sync mRS232Sync;
        private IETC1HMaster mETC1HMaster;
        /// <summary>
        /// Objects that use the port, each stored as its own value. Init creates this set, so
        /// Register and UnRegister need Init to run first; UnInit empties the set but keeps it.
        /// </summary>
        private Dictionary<object, object> mRegisteredObjects;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Receive callback that appends each incoming chunk to the static buffer, so callbacks
        /// from every instance of this class add to the same buffer.
        /// </summary>
        public class HandleResponse : IReceiveCallBack
        {
            public void ReadHandler(Byte[] Buffer, int Length)
            {
                // The resize target is the running length plus the new chunk, so the first call
                // drops the one-byte placeholder: after chunks of 3 and then 2 bytes the buffer
                // holds exactly 5 bytes.
                Array.Resize(ref mOutBuffer, mOutLength + Length);
                Array.Copy(Buffer, 0, mOutBuffer, mOutLength, Length);
                mOutLength += Length;
            }
        }

        #region STANDARD MODBUS CONSTANTS

        /// <summary>
        /// 0xA001 is the bit-reversed form of 0x8005, the form used by CRC-16 routines that shift
        /// right.
        /// </summary>
        public const UInt32 M16 = 0xA001; /*!< Generator polynomial as specfied in MODBUS spec */

        public const int HEADER_LENGTH = 2;  /*!< Modbus request and response have a header of 2 bytes */

        public const int FOOTER_LENGTH = 2;  /*!< Modbus request and response have a footer CRC of 2 bytes */         

        public const UInt32 REGISTER_ADDRESS_LENGTH = 2;  /*!< in the request start register address is 2 bytes */

        public const UInt32 NUMBEROFREGISTER_LENGTH = 2; /*!< assumption on number of registers in response is 1 byte */

        public const int RESPONSE_FUNCTIONCODE_INDEX = 1; /*!< index in response corresponds to function code */

        public const int RESPONSE_BYTECOUNT_INDEX = 2; /*!< index in response corresponds to bytecount */

        public const int EXCEPTION_RESPONSE_LENGTH = 5; /*!< An exception response is of fixed length of 5 bytes */

        public const int FRAME06_RESPONSE_LENGTH = 8;  /*!< An 06 Function Code response (including CRC) is of fixed length of 8 bytes */

        public const int RESPONSE_MINIMUM_LENGTH = 2;   /*!< This is an optimization to try Serial Read 2 Bytes, and then continue reading
                                                         *   in some cases a read of 2 bytes is optimized to read NumberofRegisters and than continue on current read
                                                         *   This requires us to already read 2 header bytes */

        #endregion
        #endregion

        #region VARIABLES
        private static Byte[] mOutBuffer = new Byte[1];

        /// <summary>
        /// Count of bytes HandleResponse has appended; after the first append it equals
        /// mOutBuffer's length.
        /// </summary>
        private static int mOutLength = 0;
        #endregion
        #region FUNCTIONS
        #region PUBLIC FUNCTIONS
        /// <summary>
        /// Static, so a single lock serializes the write-then-read exchanges of every instance, and
        /// no other request can read a reply in between.
        /// </summary>
        private static Object mRS232PortLock = new Object();
        /// <summary>
        /// Every call stores the name, log, configuration, settings and map manager, but new
        /// helpers are built only while the port is closed. With an empty PortNumber nothing opens
        /// and 0 is returned. If RS232Sync.Init fails, its code is returned and the flag stays
        /// false, so the next Init starts again with new helpers and an empty registration set.
        /// </summary>
        public int Init(String PortNumber, int BaudRate, Parity ParityBit, StopBits StopBit, int DataBit, String Name0,
            ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr)
        {
            int ret = 0;
            if (mStatus == false)
            {
                mRS232Sync = new RS232Sync();
                mETC1HMaster = new ETC1HMaster();
                mRegisteredObjects = new Dictionary<object, object>();
            }

            mName0 = Name0;
            mLogFile = ObjILogFile;
            mProductConfig = ObjIProductConfig;
            mSettings = ObjISettings;
            mMapMgr = ObjIMapMgr;
            // The port opens only once. A second Init while open keeps the open port, its helper
            // objects and registrations, and returns 0.
            if (!string.IsNullOrEmpty(PortNumber) && mStatus == false)
            {
                ret = mRS232Sync.Init(PortNumber, BaudRate, ParityBit, StopBit, DataBit);
                if (ret == Constants.ERR_SUCCESS)
                    mStatus = true;

            }
            return ret;
        }

        /// <summary>
        /// Acts only while open: it shuts the port down, empties the registrations and drops both
        /// helpers, so the next Init rebuilds them. When already closed it changes nothing and
        /// returns 0.
        /// </summary>
        public int UnInit()
        {
            int ret = 0;
            if (mStatus)
            {
                mRS232Sync.UnInit();
                mRegisteredObjects.Clear();
                mRS232Sync = null;
                mETC1HMaster = null;
                mStatus = false;
                ret = Constants.ERR_SUCCESS;
            }
            return ret;
        }

        public Boolean IsOpen()
        {
            return mStatus;
        }
        /// <summary>
        /// Changes only the flag and leaves the port as it is; IsOpen and the open checks in Init
        /// and UnInit then follow the given value.
        /// </summary>
        public void SetStatus(Boolean PortStatus)
        {
            mStatus = PortStatus;
        }

        /// <summary>
        /// Adds each key once; a key that is already present returns 0 and leaves the set as it
        /// was.
        /// </summary>
        public int Register(object Key)
        {
            int ret = 0;
            if (!mRegisteredObjects.ContainsKey(Key))
            {
                mRegisteredObjects.Add(Key, Key);
                ret = Constants.ERR_SUCCESS;

            }
            return ret;
        }

        /// <summary>
        /// A key that is not registered returns 0.
        /// </summary>
        public int UnRegister(object Key)
        {
            int ret = 0;
            if (mRegisteredObjects.ContainsKey(Key))
            {
                mRegisteredObjects.Remove(Key);
                ret = Constants.ERR_SUCCESS;
            }
            return ret;
        }

        /// <summary>
        /// Before the first Init no set exists, so the count is 0 and the return is 0. After UnInit
        /// the set exists but is empty, so a count of 0 comes with success.
        /// </summary>
        public int GetNumberOfRegisterdObjects(out int NoOfRegisteredObjects)
        {
            int ret = 0;

            if (mRegisteredObjects != null)
            {
                NoOfRegisteredObjects = mRegisteredObjects.Count;
                ret = Constants.ERR_SUCCESS;
            }
            else
            {
                NoOfRegisteredObjects = 0;
            }
            return ret;
        }        
        public IReceiveCallBack CreateReceiveCallBack()
        {
            return new HandleResponse();
        }
        #endregion
        #endregion

        #region PRIVATE FUNCTIONS
        #region Validation and Communication Functions

        /// <summary>
        /// A 0x40 reply is complete when exactly 4 bytes have been gathered, measured by the
        /// array's own length.
        /// </summary>
        private Boolean isFull40Response(byte[] response, int length)
        {
            Boolean validInput = false;
            if (response.Length == 4)
            {
                validInput = true;
            }
            return validInput;
        }

        /// <summary>
        /// A 0x41 reply is complete at exactly 1 byte.
        /// </summary>
        private Boolean isFull41Response(byte[] response, int length)
        {
            Boolean validInput = false;
            if (response.Length == 1)
            {
                validInput = true;
            }
            return validInput;
        }

        /// <summary>
        /// Gathers one reply by repeated reads. Each chunk is appended to outBuffer, and then the
        /// total length is checked for the given function code. Only 0x40 and 0x41 have checks, so
        /// any other code ends in -611. A failed read returns that read's error at once, and after
        /// 11 reads that leave the reply incomplete the method gives up with -611. Example for
        /// 0x40: chunks of 2 and 2 bytes reach length 4 on the second pass and succeed.
        /// </summary>
        private int readFullResponse(int functionCode, ref Byte[] outBuffer, ref int outLength)
        {
            int ret = -611;
            int counter = 0;
            Boolean validResponseReceived = false;
            Byte[] readData = new Byte[1];
            int dataLength = 0;
            outLength = 0;
            // outBuffer starts as a one-byte placeholder; the first resize, to the first chunk's
            // length, discards it.
            outBuffer = new Byte[1];

            while (true)
            {
                ret = mRS232Sync.ReadData(ref readData, ref dataLength);
                if (ret != Constants.ERR_SUCCESS)
                {
                    break;
                }
                
                Array.Resize(ref outBuffer, outLength + dataLength);
                Array.Copy(readData, 0, outBuffer, outLength, dataLength);
                outLength = outLength + dataLength;
                if (functionCode == 0x40)
                {
                    validResponseReceived = isFull40Response(outBuffer, outBuffer.Length);
                }
                if (functionCode == 0x41)
                {
                    validResponseReceived = isFull41Response(outBuffer, outBuffer.Length);
                }
                if (validResponseReceived)
                {
                    ret = Constants.ERR_SUCCESS;
                    break;
                }
                counter++;
                if (counter > 10)
                {
                    //Timed out
                    ret = -611;
                    break;
                }
                // Sleep(0) only gives up the rest of the time slice, so the 11 passes end quickly
                // unless ReadData itself waits.
                Thread.Sleep(0);
            }
            return ret;
        }       

        ////INTERFACE FUNCTIONS
        ////Service Functions
        public int Request40(Int32 DeviceAddress, Int32 PNUNumber,out ETCResponseInfo ResponseInfo)
        {
            // Reads one parameter in up to 3 attempts, each a write and a full-reply read inside
            // the port lock. A failed write ends the loop with its error. A failed read costs one
            // attempt, so three timeouts return the last read error. ResponseInfo stays null
            // unless a reply was gathered and given to ParseResponse.
            int ret = 0;
            int outLength = 0;
            Byte[] request = new Byte[10];
            Byte[] response = new Byte[1];
            int count = 0;
            // A 10 ms wait comes before every request, outside the lock.
            Thread.Sleep(10);

            ResponseInfo = null;
            // The master builds the request frame, which replaces the initial 10-byte array
            // through the out parameter.
            mETC1HMaster.Frame40Request(DeviceAddress, PNUNumber, out request);

            while (count < 3)
            {
                lock(mRS232PortLock)
                {
                    ret = mRS232Sync.WriteData(request, request.Length);

                if (ret == Constants.ERR_SUCCESS)
                {
                    ret = readFullResponse(0x40, ref response, ref outLength);
                    if (ret == Constants.ERR_SUCCESS)
                    {
                        break;
                    }
                    else
                    {
                        count++;
                    }
                    
                }
                else
                {
                    break;
                }
                }               
            }
            if (ret == Constants.ERR_SUCCESS)
            {
                // Parsing fills ResponseInfo from the gathered bytes; ret already holds success at
                // this point.
                if (mETC1HMaster.ParseResponse(response, response.Length, out ResponseInfo) == (int)General.CONS_RES_SUCESS)
                {
                    ret = Constants.ERR_SUCCESS;
                }
            }
            return ret;
        }
        public int Request41(Int32 DeviceAddress, Int32 PNUNumber, Int32 ParameterValue, out ETCResponseInfo ResponseInfo)
        {
            // Writes one parameter value in the same way as Request40, but with up to 20 attempts,
            // a 1-byte reply, and parsing by ParseWriteResponse.
            int ret = 0;
            int outLength = 0;
            Byte[] request = new Byte[10];
            Byte[] response = new Byte[1];
            int count = 0;
            Thread.Sleep(10);

            ResponseInfo = null;
            mETC1HMaster.Frame41Request(DeviceAddress, PNUNumber, ParameterValue, out request);

            while (count < 20)
            {
                lock(mRS232PortLock)
                {
                    ret = mRS232Sync.WriteData(request, request.Length);

                int delay = 0;
                // After each write, before its result is checked, the thread sleeps for the
                // TIMEDELAY setting in milliseconds while still holding the lock. A missing or
                // empty setting means no sleep; a non-numeric value makes Int32.Parse throw out of
                // this method.
                string time = mSettings.GetValue("TIMEDELAY");
                if (time != "" && time != null)
                {
                    delay = Int32.Parse(time);
                }
                Thread.Sleep(delay);

                if (ret == Constants.ERR_SUCCESS)
                {
                    ret = readFullResponse(0x41, ref response, ref outLength);
                    if (ret == Constants.ERR_SUCCESS)
                    {
                        break;
                    }
                    else
                    {
                        count++;
                    }
                }
                else
                {
                    break;
                }
                }                
            }
            if (ret == Constants.ERR_SUCCESS)
            {
                if (mETC1HMaster.ParseWriteResponse(response, response.Length, out ResponseInfo) == (int)General.CONS_RES_SUCESS)
                {
                    ret = Constants.ERR_SUCCESS;
                }
                               
            }
            return ret;
        }
        

        #endregion

        #endregion
    }
}
