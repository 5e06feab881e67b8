/*
 * Wraps one device link behind a single object and runs parameter, alarm, file and firmware
 * requests over it. Init chooses a Modbus serial channel or a CAN channel, hands it to a shared
 * RPCManager and marks the link open in mStatus; UnInit tears it down so Init can run again. Most
 * request methods first check that a channel is open, then either authenticate for a session or
 * use session 0xFFFF, and then call the RPCManager. State shared between calls includes mStatus,
 * objRPCManager, mSession, the discovered node id, the subscribed controller and the cached alarm
 * history. The rest of the class finds USB serial adapters through the registry and WMI queries,
 * or a running simulator process.
 */
namespace Dorrevia.Core
{
    // USB Core interface.
    // This class separates GUI Interface and Core Logic. Core comprise of RPC Communication.


    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Dorrevia.Utility;
    using Dorrevia.Framework;
    using MyKLibrary;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Collections.ObjectModel;
    using RPCCommunication;
    using System.IO;
    using System.Security.Cryptography;
    using System.Management;
    using Microsoft.Win32;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Ports;
    using System.Diagnostics;
    using System.Text;
    using System.Globalization;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>  USB Core interface.
    /// This class separates GUI Interface and Core Logic. Core comprise of RPC Communication.</summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ExcludeFromCodeCoverage]
    public class USBMyK : IUSBMyK, ICommObject
    {
        #region Union operator*

        /// <summary>   Dictionary of the mRegistered objects. </summary>
        private Dictionary<Object, Object> mRegisteredObjects;

        /// <summary>   The parameter number offset. </summary>
        private const int mPNUNumberOffset = 5570560;

        /// <summary>   The node identifier. </summary>
        private const byte NodeID = 0x7F;
        #endregion Union operator*

        /// <summary>
        /// Holds -700 until eventDeviceStatus finds a live node; then it holds the first live id in
        /// 1..126. GetNodeID polls it until it falls in 0..127, and CheckTypeChanged does nothing
        /// while it is still -700.
        /// </summary>
        private int mNodeID = -700;

        /// <summary>
        /// Set to true by Init on either channel path and back to false by UnInit or
        /// SetStatus(false). IsOpen reports this flag, not the channel's own state. Init blocks
        /// while it is true.
        /// </summary>
        private bool mStatus = false;

        /// <summary>
        /// Failure messages are appended to the file at Constants.LOGFILE_PATH through this logger.
        /// </summary>
        private ILogFile mLogFile = new LogFile();

        /// <summary>
        /// Set by SubscribeForUpdate or by WriteFirmwareFile, and may be null before either runs.
        /// It receives port detection status from eventDeviceStatus and firmware progress from
        /// ShowFWProgress. CheckTypeChanged also calls it once a node id is known.
        /// </summary>
        private IController mController;

        /// <summary>
        /// Last scaled firmware percentage written by ShowFWProgress. The final success or failure
        /// report of WriteFirmwareFile sends this value again, so the last progress shown stays in
        /// place.
        /// </summary>
        private int mProgressValue;

        /// <summary>
        /// Created by the first Init and set to null by UnInit. Every RPC call in the class goes
        /// through it, and its response timeout persists between calls, so most methods set their
        /// own before sending.
        /// </summary>
        private RPCManager objRPCManager;

        /// <summary>
        /// The CAN channel; it stays null when Init takes the Modbus path. getSourceId uses its
        /// local node id when it is set and 10 otherwise.
        /// </summary>
        private ChannelInterface Communicator;

        /// <summary>   (Immutable) the factory reset lock. </summary>
        private readonly object mFactoryResetLock = new object();

        /// <summary>
        /// The Modbus serial channel, created only on the Modbus path of Init. When it is present,
        /// UnInit closes it and then pulses the port break state. WriteOEMSFile and ReadOEMSFile
        /// send only while it is open.
        /// </summary>
        private ChannelInterfaceModbus Communicator_AKCC25;

        /// <summary>   The mmyk. </summary>
        MyKClass_VCAN mMyk;

        /// <summary>   True if factory reset write. </summary>
        private Boolean mFactoryResetWrite;

        /// <summary>   The RPC session. </summary>
        private ushort mSession;

        /// <summary>   The serial port name of the Modbus connection. </summary>
        private string commPort;

        /// <summary>   The latest alarm history identifier already read. </summary>
        private int mLastTimeId;

        /// <summary>   The code number received from the device. </summary>
        private string mCodeNumber = string.Empty;

        /// <summary>
        /// History records kept across calls of RPC_ReadHistoryAlarms. The first call fills it;
        /// later calls replace it with new records in front of the old ones.
        /// </summary>
        private ObservableCollection<RPCAlarmData> RPCAlarmList_History = new ObservableCollection<RPCAlarmData>();

        /// <summary>
        /// Scratch list for records newer than mLastTimeId. It is cleared at the start of each
        /// incremental read and then merged in front of RPCAlarmList_History.
        /// </summary>
        private ObservableCollection<RPCAlarmData> RPCAlarmList_HistoryAdd = new ObservableCollection<RPCAlarmData>();

        /// <summary>
        /// Event ids seen during one history read, used to skip an index already handled. It is
        /// cleared each time the newest id comes back above zero.
        /// </summary>
        private List<string> mHistoricAlarmsIDList = new List<string>();

        /// <summary>   Gets or sets the factory reset write. </summary>
        ///
        /// <value> The factory reset write. </value>
        private Boolean IsFactoryResetWrite
        {
            // Both accessors take mFactoryResetLock. A flag set by a write on one thread is
            // therefore seen consistently by RemoveDuplicateParameters on another.
            get
            {
                Boolean isResetWrite = false;
                lock (mFactoryResetLock)
                {
                    isResetWrite = mFactoryResetWrite;
                }
                return (isResetWrite);
            }
            set
            {
                lock (mFactoryResetLock)
                {
                    mFactoryResetWrite = value;
                }
            }
        }

        /// <summary>
        /// private function to check status of Communicator
        /// </summary>
        private bool ConnectionEstablished()
        {
            // Init uses this as the SpinWait condition, so it must only be called once the Modbus
            // channel exists.
            return Communicator_AKCC25.IsConnected();
        }

        /// <summary>   Gets a modbus values. Gets the device configurations from the project settings s file.</summary>
        ///
        /// <param name="mModbusSettings">  The mod bus settings. </param>
        /// <param name="deviceAddress">    [out] The device address. </param>
        /// <param name="baudrate">         [out] The baudrate. </param>
        /// <param name="paritybit">        [out] The paritybit. </param>
        /// <param name="stopbit">          [out] The stopbit. </param>
        ///
        /// <returns>   The modbus values. </returns>
        private static void getModbusValues(
            Dictionary<string, string> mModbusSettings,
            out byte deviceAddress,
            out int baudrate,
            out System.IO.Ports.Parity paritybit,
            out System.IO.Ports.StopBits stopbit)
        {
            // These defaults apply only when the dictionary has no entries: address 0xFA, 38400
            // baud, no parity and StopBits.None.
            deviceAddress = 0xFA;
            baudrate = 38400;
            paritybit = System.IO.Ports.Parity.None;
            stopbit = System.IO.Ports.StopBits.None;

            // When the dictionary has entries, all four keys are parsed. A missing key leaves its
            // string null and the Parse call throws, so a partial dictionary fails instead of
            // falling back to the defaults. Enum.Parse is case-sensitive here. For example,
            // MODBUSADDRESS "1", BAUDRATE "19200", PARITYBIT "Even" and STOPBIT "One" give address
            // 1, 19200 baud, Parity.Even and StopBits.One, while "even" would throw.
            if (mModbusSettings.Count > 0)
            {
                string _modbusAddress; mModbusSettings.TryGetValue("MODBUSADDRESS", out _modbusAddress);
                deviceAddress = byte.Parse(_modbusAddress);

                string _baud_rate; mModbusSettings.TryGetValue("BAUDRATE", out _baud_rate);
                baudrate = int.Parse(_baud_rate);

                string _paritybit; mModbusSettings.TryGetValue("PARITYBIT", out _paritybit);
                paritybit = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), _paritybit);

                string _stopbit; mModbusSettings.TryGetValue("STOPBIT", out _stopbit);
                stopbit = (System.IO.Ports.StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), _stopbit);
            }

        }

        /// <summary>   Initializes the communication interface.</summary>
        ///
        /// <param name="BaudRate">     The baud rate. </param>
        /// <param name="CommKey">      The communication key. </param>
        /// <param name="mName0">       The name 0 . </param>
        /// <param name="mModbusSettings">      The Modbus Setting. </param>
        ///
        /// <returns>   An int. </returns>
        public int Init(int BaudRate, string CommKey, string mName0, Dictionary<string, string> mModbusSettings)
        {
            int nRetVal = 0;

            // Starts as "MYK" and is replaced from the PROTOCOL key when settings are given. If
            // the dictionary lacks that key, TryGetValue sets protocol to null, and the Modbus
            // branch is then taken only on the device name.
            var protocol = "MYK";

            // Init waits while a connection is already marked open, checking every 10 ms. It only
            // continues after UnInit or SetStatus(false) clears mStatus.
            while (mStatus)
            {
                // Sync to avoid simultaneous calls
                Thread.Sleep(10);
            }

            // The channel is built only once for each RPCManager. UnInit sets objRPCManager to
            // null, so a later Init can choose a different transport. An Init after
            // SetStatus(false) without UnInit returns 0 without reconfiguring anything.
            if (objRPCManager == null)
            {
                objRPCManager = new RPCManager();

                if(mModbusSettings != null )
                {
                    mModbusSettings.TryGetValue("PROTOCOL", out protocol);
                }

                // Either the device name or a PROTOCOL value of exactly "Modbus" selects the
                // serial channel; anything else builds the CAN channel.
                if ( mName0 == "AK-CC25" || protocol == "Modbus" )
                {
                    byte deviceAddress;
                    int baudrate;
                    Parity paritybit;
                    StopBits stopbit;

                    // The port parameters come from the settings dictionary, or from the defaults
                    // in getModbusValues when it is empty. The CommKey string is used as the
                    // serial port name.
                    getModbusValues(mModbusSettings, out deviceAddress, out baudrate, out paritybit, out stopbit);

                    Communicator_AKCC25 = new ChannelInterfaceModbus(CommKey, baudrate, paritybit, stopbit, deviceAddress);
                    // After construction, mbAddress is set to 0xFA; the deviceAddress read from
                    // the settings is passed only to the constructor.
                    Communicator_AKCC25.mbAddress = 0xFA;
                    // The port name is kept so that UnInit can reopen the same port by name after
                    // the channel closes.
                    commPort = CommKey;
                    objRPCManager.SetRPCCommunicator(Communicator_AKCC25);
                    objRPCManager.SetDebugEnabled(true);

                    // The channel is opened only if its constructor or an earlier call has not
                    // already opened it.
                    if (!Communicator_AKCC25.IsOpen())
                    {
                        Communicator_AKCC25.Open();
                    }
                    
                    Console.WriteLine("Communicator IsOpen = {0}", Communicator_AKCC25.IsOpen());

                    // The RPC timeout is 1 s on this path. SpinUntil gives up after 5 s without
                    // throwing, so mStatus becomes true even if IsConnected never reported a
                    // connection.
                    objRPCManager.SetWaitResponseTimeoutMs(1000);
                    SpinWait.SpinUntil(() => ConnectionEstablished(), TimeSpan.FromMilliseconds(5000));

                    mStatus = true;
                    mRegisteredObjects = new Dictionary<Object, Object>();
                }
                else
                {
                    // The channel is built with the fixed NodeID 0x7F. The default CANopen manager
                    // is added before Getmyk, so the returned object already carries the
                    // CANopenMng used for subscriptions below.
                    Communicator = new ChannelInterface(NodeID);
                    Communicator.AddDefaultCANOpenMng();
                    mMyk = Communicator.Getmyk();
                    mStatus = true;
                    Communicator.Open();
                    objRPCManager.SetRPCCommunicator(Communicator);

                    // SetCANSettings runs here and again inside SetCANBaudRate with the same
                    // arguments. Its return value is overwritten by SUCCESS further down.
                    nRetVal = mMyk.SetCANSettings(NodeID, BaudRate);
                    SetCANBaudRate(BaudRate);
                    mRegisteredObjects = new Dictionary<Object, Object>();
                    // Removing before adding means a repeated Init on the same object cannot
                    // attach eventDeviceStatus twice. Removing a handler that was never attached
                    // does nothing.
                    mMyk.CANopenMng.DeviceStatusChanged -= new MyKLibrary.TCANopenMng.DeviceStatusChangedEventHandler(eventDeviceStatus);
                    mMyk.CANopenMng.DeviceStatusChanged += new TCANopenMng.DeviceStatusChangedEventHandler(eventDeviceStatus);
                }

                nRetVal = Constants.SUCCESS;
            }

            return nRetVal;
        }

        /// <summary>   Canopen mng on request completed.</summary>
        ///
        /// <param name="req">  The request. </param>
        private void CANopenMng_OnRequestCompleted(MyKLibrary.TCANopenMng.TCANrequest req)
        {
            // The reply bytes are decoded as UTF-8 only when the request finished OK.
            // GetCodeNumber polls the length of the stored string to spot this reply.
            if (req.ReturnCodeE == MyKLibrary.TCANopenMng.ReturnCodes.OK)
                mCodeNumber = System.Text.Encoding.UTF8.GetString(req.Data);
        }

        /// <summary>   Events device status. </summary>
        private void eventDeviceStatus()
        {
            // Scans node ids 1 to 126 in order and stops at the first live one, pausing 10 ms
            // after each silent id, so a bus with no live node takes about 1.26 s. For example,
            // with mNodeID at 5 and node 3 found first, the node counts as changed and mNodeID
            // becomes 3. With no live node, mNodeID keeps its previous value.
            Boolean bMultipleNodesPresent = false;
            Boolean bNoNodesPresent = true;
            Console.WriteLine("entering in interrupt from Node ID :" + DateTime.Now.ToString());
            for (int nNodeID = 1; nNodeID < 127; nNodeID++)
            {
                if (mMyk.IsAlive(nNodeID))
                {
                    if (mNodeID != -700 && mNodeID != nNodeID)
                        bMultipleNodesPresent = true;
                    Console.WriteLine("Exit from interrupt Node ID :" + DateTime.Now.ToString());
                    bNoNodesPresent = false;
                    mNodeID = nNodeID;
                    break;
                }
                Thread.Sleep(10);
            }

            // A changed node and an empty bus both send the same "REMOVED" status with 1. The
            // report is skipped entirely when no controller has subscribed.
            if (mController != null)
            {
                if (bMultipleNodesPresent)
                    mController.UpdateAutoConnectPortDetectionStatus("REMOVED", 1);
                else if (bNoNodesPresent)
                    mController.UpdateAutoConnectPortDetectionStatus("REMOVED", 1);
            }
        }

        /// <summary>   Writes a single parameter value.</summary>
        ///
        /// <param name="DeviceAddress">    The device address. </param>
        /// <param name="PNUNumber">        The unilink identifier. </param>
        /// <param name="ParameterValue">   The parameter value. </param>
        ///
        /// <returns>   An int. </returns>
        public int WriteSingleParameterValue(int DeviceAddress, int PNUNumber, long ParameterValue)
        {
            // The object address is the PNU number minus one plus mPNUNumberOffset, so PNU 10 is
            // written at 5570560 + 9 = 5570569.
            int nRetVal = Constants.WRITE_INST_FAIL;
            int nTryCount = 0;
            PNUNumber = PNUNumber - 1;
            int nResult = mMyk.CANopenMng.WriteVar(DeviceAddress, mPNUNumberOffset + PNUNumber, ParameterValue);

            if (nResult == 0)
                nRetVal = Constants.SUCCESS;

            // The retry loop runs only when the first write failed. It makes at most four more
            // writes, with a 10 ms pause after each one. The return value is SUCCESS if any of the
            // five writes reported 0, and WRITE_INST_FAIL otherwise.
            while (nResult != 0 && nTryCount < 4)
            {
                nResult = mMyk.CANopenMng.WriteVar(DeviceAddress, mPNUNumberOffset + PNUNumber, ParameterValue);
                Thread.Sleep(10);
                nTryCount++;
            }

            if (nResult == 0)
                nRetVal = Constants.SUCCESS;

            return nRetVal;
        }

        /// <summary>   Reads a single parameter value.</summary>
        ///
        /// <param name="DeviceAddress">    The device address. </param>
        /// <param name="PNUNumber">        The unilink identifier. </param>
        /// <param name="ParameterValue">   [out] The parameter value. </param>
        ///
        /// <returns>   An int. </returns>
        public int ReadSingleParameterValue(int DeviceAddress, int PNUNumber, out int ParameterValue)
        {
            // Returns 0 on failure. ParameterValue starts at -1 and is passed by ref to ReadVar,
            // so on failure it holds whatever the library left there.
            int nRetVal = 0;
            int nTryCount = 0;
            ParameterValue = -1;
            // Numbers below 0xFFFF are mapped like the write, so PNU 1 reads address 5570560.
            // Values of 0xFFFF and above are used as the address without change.
            if (PNUNumber < 0xFFFF)
            {
                PNUNumber = PNUNumber - 1;
                PNUNumber = mPNUNumberOffset + PNUNumber;

            }
            int nResult = mMyk.CANopenMng.ReadVar(DeviceAddress, PNUNumber, ref ParameterValue);

            if (nResult == 0)
                nRetVal = Constants.SUCCESS;

            // Up to four more reads follow a failed first read. Unlike the write, they run back to
            // back with no pause and stop at the first success.
            while (nResult != 0 && nTryCount < 4)
            {
                nResult = mMyk.CANopenMng.ReadVar(DeviceAddress, PNUNumber, ref ParameterValue);
                if (nResult == 0)
                {
                    nRetVal = Constants.SUCCESS;
                    break;
                }
                nTryCount++;
            }

            return nRetVal;
        }

        /// <summary>   Reads a single parameter value by UniqueId.</summary>
        ///
        /// <param name="DeviceAddress">    The device address. </param>
        /// <param name="UniqueID">         The UniqueId. </param>
        /// <param name="ParameterValue">   [out] The parameter value. </param>
        ///
        /// <returns>   An int. </returns>
        public int ReadSingleParameterValue(int DeviceAddress, int UniqueID, out string ParameterValue)
        {
            // Reads one value over RPC through the CAN channel, which this call sets again as the
            // manager's communicator. It authenticates for a session, waits 100 ms, then sends a
            // single read. SUCCESS is returned whenever the channel is open, even when the
            // response list is empty and ParameterValue stays empty.
            int result_ = 0;
            ParameterValue = string.Empty;

            mSession = 0;

            ReadParameterValueRequestItem readReq = new ReadParameterValueRequestItem();
            List<ReadParameterValueRequestItem> readItems = new List<ReadParameterValueRequestItem>();
            readReq.id = (uint)UniqueID;

            readItems.Add(readReq);

            objRPCManager.SetRPCCommunicator(Communicator);
            objRPCManager.SetDebugEnabled(true);

            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;

            if (Communicator.IsOpen())
            {
                // The session returned by authentication is truncated to ushort and kept in
                // mSession for the read that follows.
                BasicEKCAuthorizationResponse response_ = objRPCManager.BasicEKCAuthentication(0, getSourceId(), 300, "", token);
                mSession = (ushort)response_.session;

                if (readItems.Count > 0)
                {
                    Thread.Sleep(100);
                    List<ReadParameterValuesResponseItem> rsp_ = objRPCManager.ReadParameterValues(0, getSourceId(), mSession, readItems, token);

                    if (rsp_.Count > 0)
                    {
                        ParameterValue = rsp_[0].value.ToString();

                    }
                }
                else
                {
                    mLogFile.LogData(Constants.LOGFILE_PATH, "faile at ID" + UniqueID.ToString());
                    ParameterValue = "0";
                }



                result_ = Constants.SUCCESS;
            }

            // The token is never cancelled. The source exists only so that a token can be passed
            // to the manager, and it is disposed once the call returns.
            cs.Dispose();
            readItems.Clear();

            return result_;
        }

        /// <summary>   Check type changed.</summary>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        public bool CheckTypeChanged()
        {
            // Compares the type stored by the controller with the type read from the device at
            // mNodeID. It stays false when no node is known or the controller lookup fails, and it
            // needs mController to be set once a node id is known.
            Boolean bTypeChanged = false;

            if (mNodeID != -700)
            {
                int nType = -1;
                
                if (mController.GetDeviceType(ref nType) == Constants.SUCCESS)
                {
                    int nCurType = -1;
                    ReadSingleParameterValue(mNodeID, Constants.DEVICE_TYPE, out nCurType);
                    if (nCurType != nType)
                        bTypeChanged = true;
                }
            }

            return bTypeChanged;
        }

        /// <summary>   Gets the number of registerd objects.</summary>
        ///
        /// <param name="NoOfRegisteredObjects">    [out] The number of registered objects. </param>
        ///
        /// <returns>   The number of registerd objects. </returns>
        public int GetNumberOfRegisterdObjects(out int NoOfRegisteredObjects)
        {
            // Before Init creates the dictionary, the count is 0 and the return value is 0 instead
            // of SUCCESS.
            int nRetVal = 0;

            if (mRegisteredObjects != null)
            {
                NoOfRegisteredObjects = mRegisteredObjects.Count;
                nRetVal = Constants.SUCCESS;
            }
            else
            {
                NoOfRegisteredObjects = 0;
            }

            return nRetVal;
        }

        /// <summary>   Determines if we can is open.</summary>
        ///
        /// <returns>   True if open, false if not. </returns>
        public bool IsOpen()
        {
            return mStatus;
        }

        /// <summary>   Sets a status.</summary>
        ///
        /// <param name="PortStatus">   true to status. </param>
        public void SetStatus(bool PortStatus)
        {
            // Clearing the flag lets a waiting Init proceed, but it closes no channel and keeps
            // objRPCManager. A following Init therefore reuses the existing setup.
            mStatus = PortStatus;
        }

        /// <summary>   Gets a status.</summary>
        ///
        /// <param name="Status">   [out] true to status. </param>
        public void GetStatus(bool Status)
        {
            Status = mStatus;
        }

        /// <summary>   Uninitialises this object.</summary>
        ///
        /// <returns>   An int. </returns>
        public int UnInit()
        {
            // Teardown happens only when the link is marked open. UnInit always returns SUCCESS, even
            // after an exception. In that case the manager is still dropped and the link is marked
            // closed, so that Init can run again.
            if (mStatus)
            {
                try
                {
                    // mMyk is set only on the CAN path, so this block tears down only the CAN
                    // side. It clears registrations and unhooks the status handler before closing.
                    if (mMyk != null)
                    {
                        mMyk.GatewayMode = false;
                        mMyk.CANopenMng.DeviceStatusChanged -= new MyKLibrary.TCANopenMng.DeviceStatusChangedEventHandler(eventDeviceStatus);
                        mRegisteredObjects.Clear();
                        mMyk.CloseConnection();
                        Communicator.Close();
                    }

                    if(Communicator_AKCC25 != null)
                    {
                        Communicator_AKCC25.Close();
                        // After the Modbus channel closes, the same serial port is opened again,
                        // set to the break state and then closed.
                        SerialPort sp = new SerialPort();
                        sp.PortName = commPort;
                        sp.Open();
                        sp.BreakState = true;
                        sp.Close();
                    }

                    // Dropping the manager makes the next Init build a new channel and possibly
                    // choose a different transport.
                    objRPCManager  = null ;

                    mStatus = false;
                }
                catch (Exception)
                {
                    objRPCManager = null;
                    mStatus = false;
                }
            }

            return Constants.SUCCESS;
        }

        /// <summary>   Registers the given Key.</summary>
        ///
        /// <param name="Key">  The key. </param>
        ///
        /// <returns>   An int. </returns>
        public int Register(Object Key)
        {
            // Each key maps to itself. A key that is already registered returns 0 without change.
            // Init must run first, because it creates the dictionary.
            int nRetVal = 0;

            if (!mRegisteredObjects.ContainsKey(Key))
            {
                mRegisteredObjects.Add(Key, Key);
                nRetVal = Constants.SUCCESS;
            }

            return nRetVal;
        }

        /// <summary>   Unregisters the given key.</summary>
        ///
        /// <param name="Key">  The key. </param>
        ///
        /// <returns>   An int. </returns>
        public int UnRegister(Object Key)
        {
            // SUCCESS is returned both when the key was removed and when it was not registered. 0
            // comes back only for a null key or before Init.
            int nRetVal = 0;

            if (Key != null && mRegisteredObjects != null)
            {
                if (mRegisteredObjects.ContainsKey(Key))
                {
                    mRegisteredObjects.Remove(Key);
                    nRetVal = Constants.SUCCESS;
                }
                else
                {
                    nRetVal = Constants.SUCCESS;
                }
            }

            return nRetVal;
        }

        /// <summary>   Gets the node identifier.</summary>
        ///
        /// <param name="NodeID">   [out] Identifier for the node. </param>
        ///
        /// <returns>   The node identifier. </returns>
        public int GetNodeID(ref int NodeID)
        {
            // Polls up to 50 times at 100 ms, so it waits about 5 s for eventDeviceStatus to store
            // a node id. If none appears, it returns -700 and leaves NodeID unchanged.
            int nRetVal = -700;
            int nLoopCount = 0;

            Console.WriteLine("Entering into Node ID :" + DateTime.Now.ToString());
            while (nLoopCount < 50)
            {
                if (mNodeID >= 0 && mNodeID <= 127)
                {
                    NodeID = mNodeID;
                    nRetVal = Constants.SUCCESS;
                    Console.WriteLine("Exit from Node ID :" + DateTime.Now.ToString());
                    break;
                }
                Thread.Sleep(100);
                nLoopCount++;
            }

            return nRetVal;
        }
      
        /// <summary>   Subscribe for update.</summary>
        ///
        /// <param name="ICONTROLLER">  The icontroller. </param>
        public void SubscribeForUpdate(IController ICONTROLLER)
        {
            // The stored controller receives port detection updates and is used by
            // CheckTypeChanged. It is replaced again by WriteFirmwareFile.
            mController = ICONTROLLER;
        }

        /// <summary>   Sets CAN baud rate.</summary>
        ///
        /// <param name="BaudRate"> The baud rate. </param>
        ///
        /// <returns>   An int. </returns>
        public int SetCANBaudRate(int BaudRate)
        {
            // This always returns SUCCESS, whatever SetCANSettings reports.
            mMyk.SetCANSettings(NodeID, BaudRate);
            return Constants.SUCCESS;
        }

        /// <summary>   Gets a code number.</summary>
        ///
        /// <param name="DeviceAddress">    The device address. </param>
        /// <param name="CodeNumber">       [out] The code number. </param>
        ///
        /// <returns>   The code number. </returns>
        public int GetCodeNumber(int DeviceAddress, ref string CodeNumber)
        {
            // The value arrives through the OnRequestCompleted event, not as a return value. The
            // handler is attached before the first request and detached at the end, so later
            // completed requests no longer overwrite mCodeNumber.
            int nRetVal = 0;
            int num = 0;
            mCodeNumber = string.Empty;
            mMyk.CANopenMng.OnRequestCompleted += CANopenMng_OnRequestCompleted;

            // Up to 15 requests are sent 100 ms apart, so the method gives up after about 1.5 s. A
            // code number stored by an earlier call is cleared first, so only a reply to this
            // call satisfies the length check.
            while (num < 15)
            {
                Thread.Sleep(100);
                // Each request is sent after the pause and checked at once, so a reply usually
                // shows up on a later pass. For example, a reply to the first request is seen at
                // the second or third check.
                mMyk.CANopenMng.ReadVarSDOReq(DeviceAddress, 0x5C0101);

                // Only a string of exactly 8 characters counts. Longer or shorter replies are
                // ignored and the loop keeps sending requests.
                if (mCodeNumber.Length == 8)
                {
                    CodeNumber = mCodeNumber;
                    nRetVal = Constants.SUCCESS;
                    break;
                }
                num++;
            }

            mMyk.CANopenMng.OnRequestCompleted -= CANopenMng_OnRequestCompleted;
            return nRetVal;
        }

        /// <summary>   Gets the type of the application.</summary>
        ///
        /// <param name="DeviceAddress">        The device address. </param>
        /// <param name="ApplicationType">      [out] Type of the application. </param>
        ///
        /// <returns>   The application type. </returns>
        public int GetApplicationType(int DeviceAddress, ref string ApplicationType)
        {
            // Uses session 0xFFFF with no authentication and a 5 s timeout. The timeout stays on
            // the shared manager until another method sets its own.
            int result_ = 0;
            mSession = 0;

            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;

            if (Communicator.IsOpen())
            {
                objRPCManager.SetWaitResponseTimeoutMs(5000);
                mSession = 0xFFFF;
                ReadInterfaceVersionResponse pt_ = objRPCManager.ReadInterfaceVersion(0, Communicator.GetLocalNodeID(), mSession, token);

                // SUCCESS depends only on the converted id being a non-empty string.
                ApplicationType = pt_.applicationId.ToString();
                if (!string.IsNullOrEmpty(ApplicationType))
                {
                    result_ = Constants.SUCCESS;
                }
            }
            cs.Dispose();

            return result_;
        }
       

        /// <summary>   Rpc read active alarms.</summary>
        ///
        /// <param name="RPCActiveAlarms">  [out] The RPC active alarms. </param>
        ///
        /// <returns>   An int. </returns>
        public int RPC_ReadActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            // Collects active alarms by walking the device alarm log from the newest index down to
            // 1. It keeps only type 1 records and only the first occurrence of each alarm id. It
            // uses session 0xFFFF with a 5 s timeout, and either channel being open is enough.
            int result_ = 0;
            mSession = 0;

            ReadAlarmHistoryResponse task_alarm_active = null;

            RPCActiveAlarms = new ObservableCollection<RPCAlarmData>();

            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;

           
            if ((Communicator != null && Communicator.IsOpen())
                || (Communicator_AKCC25 != null && Communicator_AKCC25.IsOpen()))
            {
                objRPCManager.SetWaitResponseTimeoutMs(5000);
                mSession = 0xFFFF;
                int alarmIndex = 0;
                // Asking for index uint.MaxValue with type 2 returns the newest entry, whose id is
                // then the start index. It tries up to five times; if every reply has id 0, the
                // walk below does not run and the method returns 0 with an empty list.
                for (int i = 0; i < 5; i++)
                {
                    task_alarm_active = objRPCManager.ReadAlarmHistory(0, getSourceId(), mSession, uint.MaxValue, 2, token);
                    if (task_alarm_active.id > 0)
                    {
                        break;
                    }
                }

                // Each index is read up to twice, until the reply carries a nonzero id.
                for (UInt32 indiceEvent = task_alarm_active.id; indiceEvent > 0; indiceEvent--)
                {
                    UInt32 id_ = indiceEvent;
                    for (int i = 0; i < 2; i++)
                    {
                        task_alarm_active = objRPCManager.ReadAlarmHistory(0, getSourceId(), mSession, id_, 2, token);
                        if (task_alarm_active.id > 0)
                        {
                            break;
                        }
                    }
                    // Avoiding duplicate entries.

                    if (!RPCActiveAlarms.Any(item => item.UniqueID == task_alarm_active.alarmId.ToString()))
                    {

                        // The duplicate check uses alarmId, so an alarm logged at indexes 7 and 5
                        // appears once, taken from index 7. An alarmId of 0 ends the walk, since
                        // the entries past that point are taken as empty.
                        if (task_alarm_active.alarmId == 0)
                        {
                            break;
                        }
                        if (task_alarm_active.type == 1)
                        {
                            List<InterLockProperties> interlocks = new List<InterLockProperties>();

                            for (int j = 0; j < task_alarm_active.properties.Count; j++)
                            {
                                interlocks.Add(new InterLockProperties
                                {
                                    Id = task_alarm_active.properties[j].id,
                                    Value = task_alarm_active.properties[j].value
                                });
                            }
                            // The numeric priority is cast to the framework enum. ToString gives
                            // the member name, or the number as text when no member has that
                            // value.
                            Dorrevia.Framework.Priority priority_ = (Dorrevia.Framework.Priority)task_alarm_active.priority;

                            // RowIndex counts only the alarms added, so the rows stay numbered 0,
                            // 1, 2 and so on with no gaps.
                            RPCActiveAlarms.Add(new RPCAlarmData
                            {
                                RowIndex = alarmIndex,
                                UniqueID = task_alarm_active.alarmId.ToString(),
                                Priority = priority_.ToString(),
                                StartTime = task_alarm_active.timeStamp,
                                ID = task_alarm_active.id,
                                InterLockProperties = interlocks,
                                Values = ""
                            });

                            alarmIndex++;
                            result_ = Constants.SUCCESS;
                        }
                    }

                }
            }

            cs.Dispose();

            return result_;
        }

        /// <summary>   Rpc read history alarms.</summary>
        ///
        /// <param name="RPCHistoryAlarms"> [out] The RPC history alarms. </param>
        ///
        /// <returns>   An int. </returns>
        public int RPC_ReadHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            // At most 20 records are added per call, on both the first and the incremental path.
            uint MaxRecords = 20;
            int result_ = 0;
            ReadAlarmHistoryResponse pt_ = null;
            RPCHistoryAlarms = new ObservableCollection<RPCAlarmData>();

            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;
            if ((Communicator != null && Communicator.IsOpen())
                || (Communicator_AKCC25 != null && Communicator_AKCC25.IsOpen()))
            {
                objRPCManager.SetWaitResponseTimeoutMs(1000);
                // Unlike the active alarm read, this read authenticates first and uses the
                // returned session for every history request.
                BasicEKCAuthorizationResponse resp_ = objRPCManager.BasicEKCAuthentication(0, getSourceId(), 300, "", token);
                mSession = (ushort)resp_.session;

                int indiceHistory = 0;

                objRPCManager.SetWaitResponseTimeoutMs(1000);
                for (int i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    // Index uint.MaxValue with type 1 returns the newest history entry; up to two
                    // tries are made, 50 ms apart.
                    pt_ = objRPCManager.ReadAlarmHistory(0, getSourceId(), mSession, uint.MaxValue, 1, token);
                    if (pt_.id > 0)
                    {
                        break;
                    }
                }

                if (pt_.id > 0)
                {
                    mHistoricAlarmsIDList.Clear();
                    // mLastTimeId is 0 only before the first successful read. That read walks from
                    // the newest id down toward 1 and records the newest id as the mark for next
                    // time.
                    if (mLastTimeId == 0)
                    {

                        mLastTimeId = (int)pt_.id;

                        for (uint indiceEvent = pt_.id; indiceEvent > 0; indiceEvent--)
                        {
                            if (indiceHistory >= MaxRecords)
                            {
                                break;
                            }

                            UInt32 eventID = indiceEvent;
                            // Avoiding duplicate entries.
                            if (!mHistoricAlarmsIDList.Any(item => item == eventID.ToString()))
                            {
                                mHistoricAlarmsIDList.Add(pt_.id.ToString());
                                for (int i = 0; i < 2; i++)
                                {
                                    System.Threading.Thread.Sleep(50);
                                    pt_ = objRPCManager.ReadAlarmHistory(0, getSourceId(), mSession, eventID, 1, token);
                                    if (pt_.id > 0)
                                    {
                                        break;
                                    }
                                }
                                if (pt_.alarmId != 0)
                                {
                                    // Only type 0 records whose returned id matches the requested
                                    // index are kept, with start and end times. A reply for a
                                    // different index is skipped without ending the walk.
                                    if (pt_.type == 0 && eventID == pt_.id)
                                    {
                                        List<InterLockProperties> interlocks = new List<InterLockProperties>();

                                        for (int i = 0; i < pt_.properties.Count; i++)
                                        {
                                            interlocks.Add(new InterLockProperties { Id = pt_.properties[i].id, Value = pt_.properties[i].value });
                                        }
                                        Dorrevia.Framework.Priority priority_ = (Dorrevia.Framework.Priority)pt_.priority;

                                        RPCAlarmList_History.Add(new RPCAlarmData
                                        {
                                            RowIndex = indiceHistory,
                                            UniqueID = pt_.alarmId.ToString(),
                                            Priority = priority_.ToString(),
                                            StartTime = pt_.timeStamp,
                                            EndTime = pt_.timeStampOff,
                                            InterLockProperties = interlocks,
                                            ID = pt_.id,
                                            Values = ""
                                        });
                                        indiceHistory++;
                                    }
                                }
                                else
                                {
                                    // if Value or 0, break.
                                    mLogFile.LogData(Constants.LOGFILE_PATH, indiceEvent.ToString() + "Alarm id:0");
                                    // An alarmId of 0 ends the walk and is logged with its index,
                                    // so older indexes are not requested.
                                    break;
                                }
                            }

                        }
                    }
                    else
                    {
                        // The newest id is saved here because pt_ is overwritten by every read
                        // inside the loop below.
                        int pt2 = (int)pt_.id;
                        RPCAlarmList_HistoryAdd.Clear();

                        // Walks only the entries above the last mark. For example, with
                        // mLastTimeId at 12 and newest id 15, indexes 15, 14 and 13 are read.
                        for (uint indiceEvent = pt_.id; indiceEvent > mLastTimeId; indiceEvent--)
                        {
                            if (indiceHistory >= MaxRecords)
                            {
                                break;
                            }

                            UInt32 eventID = indiceEvent;
                            // Avoiding duplicate entries.
                            if (!mHistoricAlarmsIDList.Any(item => item == eventID.ToString()))
                            {
                                mHistoricAlarmsIDList.Add(pt_.id.ToString());
                                for (int i = 0; i < 2; i++)
                                {
                                    System.Threading.Thread.Sleep(50);
                                    pt_ = objRPCManager.ReadAlarmHistory(0, getSourceId(), mSession, eventID, 1, token);
                                    if (pt_.id > 0)
                                    {
                                        break;
                                    }
                                }
                                if (pt_.alarmId != 0)
                                {
                                    if (pt_.type == 0 && eventID == pt_.id)
                                    {
                                        List<InterLockProperties> interlocks = new List<InterLockProperties>();

                                        for (int i = 0; i < pt_.properties.Count; i++)
                                        {
                                            interlocks.Add(new InterLockProperties { Id = pt_.properties[i].id, Value = pt_.properties[i].value });
                                        }
                                        Dorrevia.Framework.Priority priority_ = (Dorrevia.Framework.Priority)pt_.priority;

                                        RPCAlarmList_HistoryAdd.Add(new RPCAlarmData
                                        {
                                            RowIndex = indiceHistory,
                                            UniqueID = pt_.alarmId.ToString(),
                                            Priority = priority_.ToString(),
                                            StartTime = pt_.timeStamp,
                                            EndTime = pt_.timeStampOff,
                                            InterLockProperties = interlocks,
                                            ID = pt_.id,
                                            Values = ""
                                        });
                                        indiceHistory++;
                                    }
                                }
                                else
                                {
                                    mLogFile.LogData(Constants.LOGFILE_PATH, indiceEvent.ToString() + "Alarm id:0");
                                    // if Value or 0, break.
                                    break;
                                }
                            }
                        }
                        // New records go first and older ones follow. The new records' RowIndex
                        // values start again at 0, while older records keep theirs.
                        var finalAlarmHistoryCollection = RPCAlarmList_HistoryAdd.Concat(RPCAlarmList_History);
                        RPCAlarmList_History = new ObservableCollection<RPCAlarmData>(finalAlarmHistoryCollection);
                        // The mark moves to the newest id seen in this call, so the next call
                        // fetches only later entries.
                        mLastTimeId = pt2;
                    }
                     // The caller receives the cached collection itself, so changes it makes to
                     // the collection show up in the cache.
                     RPCHistoryAlarms = RPCAlarmList_History;
                    result_ = Constants.SUCCESS;
                }
                else
                {
                    // A newest id of 0 leaves result 0 and hands the caller the empty collection
                    // created at the start.
                    mLogFile.LogData(Constants.LOGFILE_PATH, "DATA 0");
                }

            }
            else
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, "closed");
            }

            cs.Dispose();

            return result_;
        }

        /// <summary>   Reads the CDF file in RPC.</summary>
        ///
        /// <param name="FilePath"> [out] Full pathname of the file. </param>
        ///
        /// <returns>   An int. </returns>
        public int ReadCDFFileinRPC(ref string FilePath)
        {
            // Returns -806 unless the file is received and saved. Up to three attempts are made, 1
            // s apart, each with its own authentication and token; an exception inside an attempt
            // is printed and the next attempt follows.
            int nRetVal = -806;
            int maxAttempts = 3;
            int attempt = 0;

            while (attempt < maxAttempts)
            {
                CancellationTokenSource cs = new CancellationTokenSource();
                CancellationToken token = cs.Token;
                try
                {
                    if ((Communicator != null && Communicator.IsOpen())
                    || (Communicator_AKCC25 != null && Communicator_AKCC25.IsOpen()))
                    {
                        objRPCManager.SetWaitResponseTimeoutMs(1000);
                        BasicEKCAuthorizationResponse resp_ = objRPCManager.BasicEKCAuthentication(0, getSourceId(), 300, "", token);
                        mSession = (ushort)resp_.session;

                        Progress<double> progress = new Progress<double>(ReportProgress);
                        objRPCManager.SetWaitResponseTimeoutMs(5000);
                        // The whole file is read with a 5 s response timeout. Transfer progress
                        // only goes to the console through ReportProgress.
                        ReadFileResponse cdfRsp = objRPCManager.ReadFile(0, getSourceId(), mSession, "DEVICE.CDF", progress, token);

                        if (cdfRsp.data != null && cdfRsp.errorCode == 0 && cdfRsp.data.Any())
                        {
                            //Response Contains CDF data
                            FilePath = FilePath + @"\" + "DEVICE.CDF";
                            // FilePath is changed before the write, so the caller sees the full
                            // path even if saving fails. The loop ends either way, and a failed
                            // save leaves -806.
                            if (ByteArrayToFile(FilePath, cdfRsp.data))
                            {
                                nRetVal = Constants.SUCCESS;
                            }
                            // Data received, exit the loop
                            break;
                        }
                        
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Attempt {attempt + 1} failed: {ex.Message}");
                }
                finally
                {
                    cs.Dispose();
                }

                attempt++;
                if (attempt < maxAttempts)
                {
                    Thread.Sleep(1000); // Optional delay before retrying
                }
            }
            return nRetVal;
        }

        /// <summary>   File to byte array.</summary>
        ///
        /// <param name="fileName"> Filename of the file. </param>
        ///
        /// <returns>   A byte[]. </returns>
        private static byte[] FileToByteArray(string fileName)
        {
            try
            {
                // Any read error is printed and turns into an empty array. Callers treat an empty
                // result as nothing to send.
                return File.ReadAllBytes(fileName);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught in process: {0}", e);
                return new byte[] { };
            }
        }

        /// <summary>   Gets the checksum array buffered.</summary>
        ///
        /// <param name="stream">   The stream. </param>
        ///
        /// <returns>   The checksum array buffered. </returns>
        private static byte[] GetChecksumArrayBuffered(Stream stream)
        {
            // SHA-256 is computed over the stream through a 32 KiB buffer. Disposing the
            // BufferedStream also disposes the stream passed in, which closes the FileStream
            // opened by WriteOEMSFile.
            const int bufferLen = 32768;

            using (var bstream = new BufferedStream(stream, bufferLen))
            {
                SHA256Managed sha = new SHA256Managed();
                return sha.ComputeHash(bstream);
            }

        }

        /// <summary>   Writes an oemsFile.</summary>
        ///
        /// <param name="filename"> Filename of the file. </param>
        ///
        /// <returns>   An int. </returns>
        public int WriteOEMSFile(string filename)
        {
            // Sends a local file to the device under the name "OPMODE.JSO" with its size, SHA-256
            // hash and creation time. It runs only while the Modbus channel is open and uses
            // session 0xFFFF and source 10. It returns 0 when the file is empty or unreadable, the
            // channel is closed, or the device reports an error code.
            int Rvalue = 0;
            byte[] byteArray = FileToByteArray(filename);

            if (byteArray != null && byteArray.Any())
            {
                uint fileSize = (uint)byteArray.Length;
                // DateTime.ToString() formats with the current culture, so the creation date text
                // depends on the machine's regional settings.
                var creationDate_ = File.GetCreationTime(filename).ToString();
                var hash_arr = GetChecksumArrayBuffered(new FileStream(filename, FileMode.Open, FileAccess.Read));
                Progress<double> progress = new Progress<double>(ReportProgress);
                objRPCManager.SetWaitResponseTimeoutMs(2000);
                CancellationTokenSource cs = new CancellationTokenSource();
                CancellationToken token = cs.Token;

                if(Communicator_AKCC25?.IsOpen() ?? false )
                {
                    WriteFileResponse rep_ = objRPCManager.WriteFile(0, 10, 0xFFFF, "OPMODE.JSO", fileSize, hash_arr, creationDate_, byteArray, progress, token);

                    if (rep_.errorCode == 0)
                    {
                        Rvalue = Constants.SUCCESS;
                    }
                    else
                    {
                        Rvalue = 0;
                    }
                }

                cs.Dispose();
            }

            return Rvalue;
        }

        /// <summary>   Reads an oemsFile.</summary>
        ///
        /// <param name="FilePath"> [out] Full pathname of the file. </param>
        ///
        /// <returns>   An int. </returns>
        public int ReadOEMSFile(ref string FilePath)
        {
            // Makes up to two attempts to fetch "OPMODE.JSO" into FilePath. A file that arrives
            // but does not parse as JSON sends the loop round again. Each attempt authenticates
            // even when no Modbus channel exists, and the file is read only while that channel is
            // open.
            int nRetVal = 0;
            int attempt = 0;
            while (attempt < 2)
            {
                attempt++;
                Progress<double> progress = new Progress<double>(ReportProgress);
                using (CancellationTokenSource cs = new CancellationTokenSource())
                    {
                        CancellationToken token = cs.Token;

                        objRPCManager.SetWaitResponseTimeoutMs(1000);
                        BasicEKCAuthorizationResponse resp_ = objRPCManager.BasicEKCAuthentication(0, getSourceId(), 300, "", token);
                        mSession = (ushort)resp_.session;

                        objRPCManager.SetWaitResponseTimeoutMs(5000);
                        if (Communicator_AKCC25 != null)
                        {
                            if (Communicator_AKCC25?.IsOpen() ?? false)
                            {
                                ReadFileResponse oem_response = objRPCManager.ReadFile(0, 10, mSession, "OPMODE.JSO", progress, token);

                                if (oem_response.data != null && oem_response.errorCode == 0 && oem_response.data.Any())
                                {
                                    // The save result is ignored; validation reads whatever text
                                    // is at FilePath afterwards.
                                    ByteArrayToFile(FilePath, oem_response.data);

                                    //Validating the JSON file if have errors.
                                    if (isValidJson(File.ReadAllText(FilePath)))
                                    {
                                        nRetVal = Constants.SUCCESS;
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }

            return nRetVal;
           }

        /// <summary>
        /// Validates the json content.
        /// </summary>
        static bool isValidJson(string input)
        {
            try
            {
                // Any JSON value counts as valid, not only an object: "[1,2]" returns true, while
                // "{" raises JsonReaderException and returns false.
                JToken.Parse(input);
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
         }

        /// <summary>   Writes a firmware file.</summary>
        ///
        /// <param name="FirmwareData"> Information describing the firmware. </param>
        /// <param name="Controller">   The controller. </param>
        public async void WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            // The method is async void, so a caller cannot await it or see its exceptions. The
            // outcome is reported only through Controller.UpdateProgress. The destination id is 0.
            ushort destinationID = 0;

            mController = Controller;
            var filename = FirmwareData.FileName;
            var fileSize = FirmwareData.FileSize;
            var hash = FirmwareData.HashValue;
            var creationDate_ = FirmwareData.CreationDate;
            var byteArray = FirmwareData.Data;

            Progress<double> progress = new Progress<double>(ReportFWProgress);

            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;

            if ((Communicator?.IsOpen() ?? false) || (Communicator_AKCC25?.IsOpen() ?? false))
            {
                // A background task checks every 500 ms whether the node at mNodeID is still alive
                // on the CAN manager. When it is not, it cancels the token the upload uses, which
                // stops the transfer.
                _ = Task.Run(async () =>
                {
                    while (!token.IsCancellationRequested)
                    {
                        if (mMyk != null && !mMyk.IsAlive(mNodeID))
                        {
                            cs.Cancel();
                            break;
                        }
                        await Task.Delay(500);
                    }
                });
                try
                {
                    BasicEKCAuthorizationResponse resp_ = objRPCManager.BasicEKCAuthentication(0, getSourceId(), 300, "", token);
                    mSession = (ushort)resp_.session;

                    // Progress goes through ReportFWProgress, which relies on mController. That
                    // field was set from Controller at the top of this method.
                    Task<WriteFileResponse> task_write_FirmwareFile = objRPCManager.WriteFileAsync(destinationID, getSourceId(), mSession, filename, fileSize, hash, creationDate_, byteArray, progress, token);
                    await Task.WhenAll(task_write_FirmwareFile);
                    string status_CD_message;
                    // An error code of 0 reports "CompletedSucessfully", and anything else reports
                    // "FirmwareFailed". Both send the last scaled progress value again.
                    if (task_write_FirmwareFile.Result.errorCode == 0)
                    {
                        status_CD_message = "CompletedSucessfully";
                        Controller.UpdateProgress(100, mProgressValue, status_CD_message, "FIRMWARE");
                    }
                    else
                    {
                        status_CD_message = "FirmwareFailed";
                        task_write_FirmwareFile.Dispose();
                        Controller.UpdateProgress(100, mProgressValue, status_CD_message, "FIRMWARE");
                    }
                }
                catch (Exception)
                {
                    // Any exception, including cancellation by the watchdog, is reported to the
                    // controller as "FirmwareFailed".
                    string status_CD_message = "FirmwareFailed";
                    Controller.UpdateProgress(100, mProgressValue, status_CD_message, "FIRMWARE");
                }
            }
            cs.Dispose();
        }

        /// <summary>   Shows a fw progress.</summary>
        ///
        /// <param name="value">        The value. </param>
        /// <param name="message">      The message. </param>
        /// <param name="Controller">   The controller. </param>
        public void ShowFWProgress(double value, string message, IController Controller)
        {
            // The raw value is shifted by one, divided by 1.13 and truncated. A value of 99 gives
            // 100 / 1.13 = 88.49, so 88, and 0 gives 0. The bar reaches 100 only once the reported
            // value is about 112.
            mProgressValue = (int)((value + 1) / 1.13);
            Controller.UpdateProgress(100, mProgressValue, message, "FIRMWARE");
        }

        /// <summary>   Report firmware progress.</summary>
        ///
        /// <param name="value">    The value. </param>
        public void ReportFWProgress(double value)
        {            
            // Passes mController, so SubscribeForUpdate or WriteFirmwareFile must have set it
            // before progress arrives.
            var message = "FirmwareUpgradeInprogress";
            ShowFWProgress(value, message, mController);
        }

        /// <summary>   Report progress.</summary>
        ///
        /// <param name="value">    The value. </param>
        private static void ReportProgress(double value)
        {
            Console.WriteLine("Progress: " + ((int)(value)).ToString() + "%");
        }

        /// <summary>   Byte array to file.</summary>
        ///
        /// <param name="fileName">     Filename of the file. </param>
        /// <param name="byteArray">    Array of bytes. </param>
        ///
        /// <returns>   True if it succeeds, false if it fails. </returns>
        private static bool ByteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                // FileMode.Create replaces an existing file. Any exception is printed and returns
                // false.
                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(byteArray, 0, byteArray.Length);
                    return true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught in process: {0}", e);
                return false;
            }
        }

        /// <summary>   Reads a device identification for AKCC25.</summary>
        ///
        /// <param name="codeNumber">   [out] The code number. </param>
        /// <param name="variant">      [out] The variant. </param>
        /// <param name="version">      [out] The version. </param>
        /// <param name="address">      [out] The address. </param>
        public void ReadDeviceIdentificationForAKCC25(out string codeNumber, out string variant, out string version, out String address)
        {
            // All four outputs start empty. The four fixed ids are read in one request with
            // session 0xFFFF and source 10, using whatever timeout the manager last had. The
            // replies are taken by position, so a response with fewer than four items throws after
            // filling the first ones. The catch then leaves those set and the rest empty.
            codeNumber = string.Empty;
            variant = string.Empty;
            version = string.Empty;
            address = string.Empty;

            List<ReadParameterValueRequestItem> readItems = new List<ReadParameterValueRequestItem>
            {
                new ReadParameterValueRequestItem() { id = 1048578u },
                new ReadParameterValueRequestItem() { id = 1048577u },
                new ReadParameterValueRequestItem() { id = 1048581u },
                new ReadParameterValueRequestItem() { id = 1054564u },

            };

            using (CancellationTokenSource cs = new CancellationTokenSource())
            {
                try
                {
                    CancellationToken token = cs.Token;
                    List<ReadParameterValuesResponseItem> rsp_ = objRPCManager.ReadParameterValues(0, 10, 0xFFFF, readItems, token);
                    {
                        codeNumber = rsp_[0].value;
                        variant = rsp_[1].value;
                        version = rsp_[2].value;
                        address = rsp_[3].value;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception caught in process: {0}", ex);
                }
            }
        }

        /// <summary>   Reads a in bulk parameter value.</summary>
        ///
        /// <param name="ParameterCollection">  Collection of parameters. </param>
        ///
        /// <returns>   An int. </returns>
        public int ReadBulkParameterValue(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            // Builds the request list with RemoveDuplicateParameters and returns 0 when it is
            // empty. Otherwise it makes up to five read attempts with session 0xFFFF, pausing 500
            // ms and rebuilding the list after each empty or failed response. Values are written
            // straight into the IParameter objects of the collection.
            int result_ = 0;

            mSession = 0;
            List<ReadParameterValueRequestItem> readItems = new List<ReadParameterValueRequestItem>();
            List<String> duplicateIDs;

            // The out argument replaces the list created above, so the request items always come
            // from the current collection.
            if (RemoveDuplicateParameters(ref ParameterCollection, out duplicateIDs, out readItems) == Constants.SUCCESS)
            {
                CancellationTokenSource cs = new CancellationTokenSource();
                CancellationToken token = cs.Token;

                try
                {
                    if ((Communicator?.IsOpen() ?? false) || (Communicator_AKCC25?.IsOpen() ?? false))
                    {
                        mSession = 0xFFFF;
                        int retryCount = 0;
                        do
                        {
                            List<ReadParameterValuesResponseItem> rsp_ = null;

                            objRPCManager.SetWaitResponseTimeoutMs(1000);

                            try
                            {
                                // A failed call is printed and leaves rsp_ null, which sends this
                                // attempt into the retry branch.
                                rsp_ = objRPCManager.ReadParameterValues(0, getSourceId(), mSession, readItems, token);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.ToString());
                            }

                            // Any non-empty response ends the loop. SUCCESS is set only when at
                            // least one returned value finds a parameter in the collection.
                            if (rsp_ != null && rsp_.Count > 0)
                            {
                                try
                                {
                                    foreach (var item in rsp_)
                                    {
                                        if (!string.IsNullOrEmpty(item.id.ToString()))
                                        {
                                            ///for Duplicate parameters
                                            string key_ = string.Empty;
                                            // Keys with a '#' suffix share a device id with their
                                            // base key. Each response value is copied to the
                                            // "Id_<id>" key and to every '#' key whose parameter
                                            // UniqueID, before '#', is that id.
                                            var collection_ = ParameterCollection;
                                            string id_ = item.id.ToString();
                                            // For example, keys "Id_100" and "Id_100#2" whose
                                            // UniqueIDs are "100" and "100#2" both match response
                                            // id 100. duplicateKeys becomes ["Id_100",
                                            // "Id_100#2"], and both parameters receive the value.
                                            List<string> duplicateKeys = duplicateIDs.FindAll(x => HasUniqueId(collection_, x, id_));

                                            duplicateKeys.Insert(0, "Id_" + item.id.ToString());
                                            try
                                            {


                                                for (int i = 0; i < duplicateKeys.Count; i++)
                                                {
                                                    key_ = duplicateKeys[i];
                                                    IParameter parameterInst_ = null;
                                                    // Keys not present in the collection are skipped, so
                                                    // a response id with no "Id_" entry and no '#' match
                                                    // changes nothing.
                                                    ParameterCollection.TryGetValue(key_, out parameterInst_);

                                                    if (parameterInst_ != null)
                                                    {
                                                        try
                                                        {
                                                            // A STRING data type, in any case, stores the raw
                                                            // text. Other types go through Convert.ToSingle with
                                                            // the current culture: "12.5" becomes 12.5f, while
                                                            // "abc" throws, is printed and leaves the value
                                                            // unchanged.
                                                            if (parameterInst_.DataType.ToUpper() == "STRING")
                                                            {
                                                                /* Fix to store string value */
                                                                parameterInst_.StringValue = item.value;
                                                            }
                                                            else
                                                            {
                                                                parameterInst_.Value = Convert.ToSingle(item.value);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Console.WriteLine(ex.ToString());
                                                        }

                                                        // This runs even when the conversion above failed,
                                                        // so a found parameter counts toward SUCCESS whether
                                                        // or not its value was stored.
                                                        result_ = Constants.SUCCESS;
                                                    }

                                                }
                                                //for Duplicate parameters
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex.ToString());
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.ToString());
                                }

                                // Setting 6 makes the while test fail at once after continue, and
                                // it keeps the count-equals-5 check below from clearing a
                                // successful result.
                                retryCount = 6;
                                continue;
                            }
                            else
                            {
                                Thread.Sleep(500);
                                try
                                {
                                    result_ = RemoveDuplicateParameters(ref ParameterCollection, out duplicateIDs, out readItems);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.ToString());
                                }
                                retryCount++;
                            }
                        } while (retryCount < 5);

                        // Only five failed attempts leave the count at exactly 5, and that case
                        // always returns 0.
                        if (retryCount == 5)
                        {
                            result_ = 0;
                        }
                    }
                }
                catch (ThreadAbortException ex)
                {
                    Console.WriteLine(ex.ToString());
                    // ResetAbort cancels the pending abort, so the method disposes its token
                    // source and returns result_ normally.
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                cs.Dispose();
            }
            return result_;

        }

        /// <summary>   Removes the duplicate parameters.</summary>
        ///
        /// <param name="ParameterCollection">                  Collection of parameters. </param>
        /// <param name="DuplicateIDList">                      [out] List of duplicate identifiers. </param>
        /// <param name="readsParameterValueRequestItemList">   [out] The read parameter value request items. </param>
        ///
        /// <returns>   An int. </returns>
        public int RemoveDuplicateParameters(ref ConcurrentDictionary<string, IParameter> ParameterCollection, out List<String> DuplicateIDList, out List<ReadParameterValueRequestItem> readsParameterValueRequestItemList)
        {
            // Every parameter whose UniqueID parses to a nonzero id adds a request item. Keys
            // containing '#' are also listed separately, so that the bulk read can copy values to
            // them. The text before '#' is parsed with NumberStyles.Float: "100#2" gives 100,
            // "12.0" gives 12, and "12.5" fails and gives 0, so no item is added.
            int result_ = 0;

            DuplicateIDList = new List<string>();
            ReadParameterValueRequestItem readParameterValueRequestItem = new ReadParameterValueRequestItem();

            readsParameterValueRequestItemList = new List<ReadParameterValueRequestItem>();

            foreach (var key in ParameterCollection.Keys)
            {
                IParameter parameterInst = null;
                if (key.Contains('#'))
                {
                    DuplicateIDList.Add(key);
                }

                ParameterCollection.TryGetValue(key, out parameterInst);
                if (parameterInst != null)
                {
                    string uniqueID = string.Empty;
                    string tempUniqueId = parameterInst.ParameterDataRow["UniqueID"].ToString();

                    if (tempUniqueId.Contains('#'))
                    {
                        uniqueID = tempUniqueId.Split('#')[0];
                    }
                    else
                    {
                        uniqueID = tempUniqueId;
                    }

                    readParameterValueRequestItem = new ReadParameterValueRequestItem();
                    uint.TryParse(uniqueID, NumberStyles.Float, CultureInfo.InvariantCulture, out readParameterValueRequestItem.id);
                    // While a factory reset write is running, no items are added at all. The
                    // method then returns 0, and ReadBulkParameterValue skips the read.
                    if (readParameterValueRequestItem.id != 0 && IsFactoryResetWrite == false)
                    {
                        readsParameterValueRequestItemList.Add(readParameterValueRequestItem);
                    }
                }
            }
            if (readsParameterValueRequestItemList.Count > 0)
            {
                result_ = Constants.SUCCESS;
            }

            return result_;

        }

        /// <summary>   Gets the source identifier.</summary>
        ///
        /// <returns>   The source identifier. </returns>
        private byte getSourceId()
        {
            // On the Modbus path there is no CAN channel, so the fixed source id 10 is used.
            byte sourceID;

            if (Communicator != null)
            {
                sourceID = Communicator.GetLocalNodeID();
            }
            else
            {
                sourceID = 10;
            }

            return sourceID;
        }

        /// <summary>   Checks whether the parameter under a key requests the given id.</summary>
        private static bool HasUniqueId(ConcurrentDictionary<string, IParameter> parameters, string key, string id)
        {
            // The ids are compared as parsed numbers, so UniqueID "0100#3" matches response id
            // "100". Missing keys, null entries and ids that do not parse all return false.
            IParameter parameterInst = null;
            uint parsedId;
            if (!parameters.TryGetValue(key, out parameterInst) || parameterInst == null)
                return false;
            string uniqueID = parameterInst.ParameterDataRow["UniqueID"].ToString().Split('#')[0];
            return uint.TryParse(uniqueID, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedId) && parsedId.ToString() == id;
        }

        /// <summary>   Writes a in bulk parameter value.</summary>
        ///
        /// <param name="ParameterCollection">  Collection of parameters. </param>
        ///
        /// <returns>   An int. </returns>
        public int WriteBulkParameterValue(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            // Builds one write item for each parameter whose UniqueID parses to a nonzero id. The
            // StorageType column gives the data type and Value.ToString() gives the text in the
            // current culture. After the loop, writeReq is the last item built, and the failure
            // logging and retry pause below use it.
            int result_ = 0;
            mSession = 0;
            List<WriteParameterValueRequestItem> writeItemsList = new List<WriteParameterValueRequestItem>();
            WriteParameterValueRequestItem writeReq = new WriteParameterValueRequestItem();
            List<String> duplicateIDs = new List<string>();

            foreach (var key in ParameterCollection.Keys)
            {
                IParameter parameterInst = null;
                ParameterCollection.TryGetValue(key, out parameterInst);

                if (parameterInst != null)
                {
                    writeReq = new WriteParameterValueRequestItem();
                    string uniqueID = string.Empty;
                    string tempUniqueId = parameterInst.ParameterDataRow["UniqueID"].ToString();

                    if (tempUniqueId.Contains('#'))
                    {
                        uniqueID = tempUniqueId.Split('#')[0];
                    }
                    else
                    {
                        uniqueID = tempUniqueId;
                    }


                    uint.TryParse(uniqueID, NumberStyles.Float, CultureInfo.InvariantCulture, out writeReq.id);

                    if (writeReq.id != 0)
                    {
                        int dataType_ = 0;
                        parameterInst.GetColumnValue("StorageType", out dataType_);
                        // The StorageType value is narrowed to short, as the request item field
                        // requires.
                        writeReq.dataType = (short)dataType_;
                        writeReq.value = parameterInst.Value.ToString();
                        writeItemsList.Add(writeReq);
                    }
                }
            }

            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;
            // Up to five attempts with a 2 s timeout. Success needs a status of 0 in the first
            // response item; a nonzero status retries at once, and an exception logs the message
            // and ends the loop with 0.
            if ((Communicator?.IsOpen() ?? false) || (Communicator_AKCC25?.IsOpen() ?? false))
            {
                objRPCManager.SetWaitResponseTimeoutMs(2000);
                mSession = 0xFFFF;
                int retryCount = 0;
                do
                {
                    List<WriteParameterValuesResponseItem> rsp_ = null; ;

                    objRPCManager.SetWaitResponseTimeoutMs(2000);
                    try
                    {
                        rsp_ = objRPCManager.WriteParameterValues(0, getSourceId(), mSession, writeItemsList, token);
                    }
                    catch (Exception ex)
                    {
                        mLogFile.LogData(Constants.LOGFILE_PATH, "Write Bulk Failed" + writeReq.id.ToString() + ex.Message);
                        break;
                    }

                    if (rsp_.Count > 0)
                    {
                        if (rsp_[0].status == 0)
                        {
                            result_ = Constants.SUCCESS;
                            retryCount = 6;

                        }
                        else
                        {
                            retryCount++;
                        }
                    }
                    else
                    {
                        // An empty response pauses 2 s when the last item is a factory reset, user
                        // factory reset or profile id, and 200 ms otherwise.
                        if (writeReq.id == (int)Constants.UNIQUE_IDS.USER_FACTORY_RESET ||
                            writeReq.id == (int)Constants.UNIQUE_IDS.FACTORY_RESET ||
                             writeReq.id == (int)Constants.UNIQUE_IDS.ACTIVATE_PROFILE_ID ||
                             writeReq.id == (int)Constants.UNIQUE_IDS.LOAD_PROFILE_ID)
                        {
                            Thread.Sleep(2000);
                        }
                        else
                        {
                            Thread.Sleep(200);
                        }

                        writeItemsList.Add(writeReq);
                        mLogFile.LogData(Constants.LOGFILE_PATH, "Write Bulk Failed" + writeReq.id.ToString());

                        retryCount++;
                    }

                } while (retryCount < 5);
            }

            cs.Dispose();
            return result_;

        }

        /// <summary>
        /// Raising the flag only for the FACTORY_RESET id stops bulk reads from building requests
        /// while that write is in progress.
        /// </summary>
        private void setFactoryResetWriteTrue(WriteParameterValueRequestItem param_instance)
        {
            if (param_instance.id == (int)Constants.UNIQUE_IDS.FACTORY_RESET)
            {
                IsFactoryResetWrite = true;
            }
        }

        private void setFactoryResetWriteFalse(WriteParameterValueRequestItem param_instance)
        {
            if (param_instance.id == (int)Constants.UNIQUE_IDS.FACTORY_RESET)
            {
                IsFactoryResetWrite = false;
            }
        }

        /// <summary>   Writes a RPC single value.</summary>
        ///
        /// <param name="key">          The key. </param>
        /// <param name="IPARAMETER">   The iparameter. </param>
        ///
        /// <returns>   An int. </returns>
        public int WriteRPCSingleValue(String key, IParameter IPARAMETER)
        {
            // Writes one parameter, with its id taken from the UniqueID column and its type from
            // StorageType, using session 0xFFFF and a 1 s timeout. Up to ten attempts are made.
            // Any non-empty response counts as success whatever its status, and an exception
            // counts as an attempt without a pause.
            int result_ = 0;
            mSession = 0;
            CancellationTokenSource cs = new CancellationTokenSource();
            CancellationToken token = cs.Token;
            if ((Communicator?.IsOpen() ?? false) || (Communicator_AKCC25?.IsOpen() ?? false))
            {
                WriteParameterValueRequestItem writeReq = new WriteParameterValueRequestItem();
                List<WriteParameterValueRequestItem> writeItemsList = new List<WriteParameterValueRequestItem>();
                int retryCount;

                if (IPARAMETER != null)
                {
                    writeReq = new WriteParameterValueRequestItem();
                    int dataType_ = 0;

                    int uid = 0;


                    IPARAMETER.GetColumnValue("StorageType", out dataType_);
                    writeReq.dataType = (short)dataType_;
                    writeReq.value = IPARAMETER.Value.ToString();
                    IPARAMETER.GetColumnValue("UniqueID", out uid);
                    writeReq.id = (uint)uid;
                    writeItemsList.Add(writeReq);
                    // The factory reset flag is raised before the first send, so bulk reads stay
                    // blocked for the whole retry loop.
                    setFactoryResetWriteTrue(writeReq);
                }

                objRPCManager.SetWaitResponseTimeoutMs(1000);
                mSession = 0xFFFF;
                retryCount = 0;

                do
                {
                    try
                    {
                        objRPCManager.SetWaitResponseTimeoutMs(1000);
                        List<WriteParameterValuesResponseItem> Response_ = objRPCManager.WriteParameterValues(0, getSourceId(), mSession, writeItemsList, token);
                        if (Response_.Count > 0)
                        {
                            result_ = Constants.SUCCESS;
                            setFactoryResetWriteFalse(writeReq);
                            break;
                        }
                        else
                        {
                            // An empty response pauses 2 s for either factory reset id and 200 ms
                            // otherwise, before the next attempt.
                            if (writeReq.id == (int)Constants.UNIQUE_IDS.USER_FACTORY_RESET ||
                                writeReq.id == (int)Constants.UNIQUE_IDS.FACTORY_RESET)
                            {
                                Thread.Sleep(2000);
                            }
                            else
                            {
                                Thread.Sleep(200);
                            }
                            writeItemsList.Add(writeReq);
                            mLogFile.LogData(Constants.LOGFILE_PATH, "Write RPC Failed" + writeReq.id.ToString());
                            retryCount++;
                        }

                    }catch ( Exception pt_)
                    {
                        Console.WriteLine(pt_.Message);
                        retryCount++;
                    }

                } while (retryCount < 10);

                // The flag is cleared again after the loop, so it is false on return after
                // success, after ten failures, and after exceptions caught in the loop.
                setFactoryResetWriteFalse(writeReq);

            }
            cs.Dispose();
            return result_;

        }

        /// <summary>   Gets the Virtual Communication Protocol port</summary>
        ///
        /// <param name="CommPort">   [out] The VCP Port Detected. </param>
        ///
        /// <returns>   An int. </returns>
        public int GetVCPPorts(out string[] CommPort)
        {
            // First looks in the SERIALCOMM registry key for a value name containing "VCP" or
            // "USBSER" and returns its data, such as a COM port name. Without one, it scans USB
            // hubs through WMI and returns either a device id or the literal "PID_FFE4". Any
            // exception returns DEVICE_NOT_FOUND.
            int nRetVal = (int)Error.DEVICE_NOT_FOUND;
            List<string> portslist = new List<string>();
            CommPort = new string[] { };

            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
            try
            {
                if (key != null)
                {
                    string[] names = key.GetValueNames();

                    for (int i = 0; i < names.Length; i++)
                    {
                        if (names[i].IndexOf("VCP") != -1 || names[i].IndexOf("USBSER") != -1)
                        {
                            portslist.Add((String)key.GetValue(names[i]));

                            // The break keeps only the first matching registry name, so the array
                            // from this path holds at most one port.
                            break;
                        }
                    }

                    if (portslist.Count > 0)
                    {
                        CommPort = portslist.ToArray();
                        nRetVal = Constants.SUCCESS;
                    }
                    else
                    {
                        List<USBDeviceInfo> Devicelist = GetUSBDevices();

                        foreach (USBDeviceInfo device in Devicelist)
                        {
                            // The first pattern adds the full device id and keeps scanning, while
                            // the second ends the scan. Hubs listed as a 6001 device then an FFE4
                            // device give [deviceId, "PID_FFE4"].
                            if (device.DeviceID.Contains("VID_0403&PID_6001"))
                            {
                                portslist.Add(device.DeviceID);
                                CommPort = portslist.ToArray();
                                nRetVal = Constants.SUCCESS;

                            }
                            if (device.DeviceID.Contains("VID_0483&PID_FFE4") || 
                                device.DeviceID.Contains("VID_1E46&PID_000B"))
                            {
                                portslist.Add("PID_FFE4");
                                CommPort = portslist.ToArray();
                                nRetVal = Constants.SUCCESS;
                                break;

                            }
                        }
                    }
                }
                else
                {
                    List<USBDeviceInfo> Devicelist = GetUSBDevices();

                    foreach (USBDeviceInfo device in Devicelist)
                    {
                        if (device.DeviceID.Contains("VID_0403&PID_6001"))
                        {
                            portslist.Add(device.DeviceID);
                            CommPort = portslist.ToArray();
                            nRetVal = Constants.SUCCESS;

                        }
                        if (device.DeviceID.Contains("VID_0483&PID_FFE4") || 
                            device.DeviceID.Contains("VID_1E46&PID_000B"))
                        {
                            portslist.Add("PID_FFE4");
                            CommPort = portslist.ToArray();
                            nRetVal = Constants.SUCCESS;
                            break;
                        }
                    }
                }


            }
            catch
            {
                nRetVal = (int)Error.DEVICE_NOT_FOUND;
            }

            return nRetVal;
        }

        /// <summary>   USB device information.</summary>
        private class USBDeviceInfo
        {
            /// <summary>
            /// Holds three WMI properties of one hub. They can be set only through this
            /// constructor.
            /// </summary>
            public USBDeviceInfo(string DeviceId, string PNPDeviceId, string Description)
            {
                this.DeviceID = DeviceId;
                this.PnpDeviceID = PNPDeviceId;
                this.Description = Description;
            }
            public string DeviceID { get; private set; }
            public string PnpDeviceID { get; private set; }
            public string Description { get; private set; }
        }

        /// <summary>   Gets the USB devices.</summary>
        ///
        /// <returns>   The USB devices.</returns>
        private static List<USBDeviceInfo> GetUSBDevices()
        {
            // Returns every Win32_USBHub object with DeviceID, PNPDeviceID and Description read as
            // strings. A WMI failure throws to the caller, whose catch block handles it.
            List<USBDeviceInfo> devices = new List<USBDeviceInfo>();

            ManagementObjectCollection collection;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_USBHub"))
                collection = searcher.Get();

            foreach (var device in collection)
            {
                devices.Add(new USBDeviceInfo(
                (string)device.GetPropertyValue("DeviceID"),
                (string)device.GetPropertyValue("PNPDeviceID"),
                (string)device.GetPropertyValue("Description")
                ));
            }

            collection.Dispose();
            return devices;
        }

        /// <summary>   Gets the virtual communication protocol ports status.</summary>
        ///
        /// <returns>   The virtual communication protocol ports status.</returns>
        public bool GetVCPPortsStatus()
        {
            // Returns true when a hub matches the 6001 pattern or either FFE4 pattern, or when a
            // simulator process is running. The port names gathered inside stay local. A 6001
            // match also calls GetVCPPorts, which queries WMI again after a 100 ms pause.
            bool isDriverAvaliable = false;
            int nRetVal = (int)Error.DEVICE_NOT_FOUND;
            List<string> portslist = new List<string>();

            string[] commPort = new string[] { };
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM"))
            {
                try
                {
                    List<USBDeviceInfo> Devicelist = GetUSBDevices();

                    foreach (USBDeviceInfo device in Devicelist)
                    {
                        if (device.DeviceID.Contains("VID_0403&PID_6001"))
                        {
                            Thread.Sleep(100);
                            nRetVal = GetVCPPorts(out commPort);

                            if (commPort.Length > 0)
                            {
                                if (commPort[0].ToUpper().IndexOf("PID") != -1)
                                {
                                    portslist.Add(device.DeviceID);
                                    portslist.ToArray();
                                }
                                else
                                {
                                    portslist.Add("PID_6002");
                                    portslist.ToArray();
                                }
                            }
                            else
                            {
                                portslist.Add("PID_6001");
                                portslist.ToArray();
                            }

                            portslist.ToArray();
                            isDriverAvaliable = true;
                        }
                        if (device.DeviceID.Contains("VID_0483&PID_FFE4") || 
                            device.DeviceID.Contains("VID_1E46&PID_000B"))
                        {
                            portslist.Add("PID_FFE4");
                            portslist.ToArray();
                            nRetVal = Constants.SUCCESS;
                            isDriverAvaliable = true;
                            break;
                        }
                    }

                    // When no adapter set SUCCESS, the method waits 2 s and then treats a running
                    // simulator process as an available driver. A 0403/6001 match alone leaves
                    // nRetVal at DEVICE_NOT_FOUND, so this check still runs in that case.
                    if (nRetVal == (int)Error.DEVICE_NOT_FOUND)
                    {
                        // The 2 s wait gives a simulator that is still starting time to show up in
                        // the process list before it is checked.
                        System.Threading.Thread.Sleep(2000);
                        if (IsProcessOpen())
                        {
                            portslist.Add("USB\\VID_0403&PID_6001\\A7047SN0");
                            portslist.ToArray();
                            nRetVal = Constants.SUCCESS;
                            isDriverAvaliable = true;
                        }
                        else
                        {
                            mLogFile.LogData(Constants.LOGFILE_PATH, "Simulator closed");
                        }

                    
                    
                    }
                }
                catch
                {
                    // Any exception during detection returns false.
                    nRetVal = -619;
                    isDriverAvaliable = false;
                }
            }

            return isDriverAvaliable;
        }

        /// <summary>   Query if this object is process open.</summary>
        ///
        /// <returns>   True if process open, false if not. </returns>
        public bool IsProcessOpen()
        {
            // The match is a case-sensitive substring test, so a process named "SIMULATOR_X"
            // counts but "Simulator" does not. The first match ends the scan.
            bool isBackGroundRunning = false;

            foreach (var proc in Process.GetProcesses())
            {
                if (proc.ProcessName.Contains("SIMULATOR"))
                {
                    // PROCESS OPEN
                    isBackGroundRunning = true;
                    break;
                }
            }

            return isBackGroundRunning;
        }
    }
}
