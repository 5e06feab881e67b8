using MyKLibrary;
using SerialPortBLE;
using System;
using System.Collections.Generic;

namespace RPCCommunication
{
    /// <summary>
    /// Class for the data, eventargs, used when the eventhandler is raised
    /// </summary>
    public class ChannelEventArgs : EventArgs
    {
        /// <summary>
        /// Data recived on a channel
        /// </summary>
        public byte[] ReceivedData { get; private set; }

        /// <summary>
        /// The id of the channel wich the data came in on
        /// </summary>
        public byte ChannelId { get; private set; }

        /// <summary>
        /// Create a new instance of ChannelEvent
        /// </summary>
        /// <param name="data">Data that was received</param>
        /// <param name="channelId">The channel Id of the channel</param>
        public ChannelEventArgs(byte[] data, byte channelId)
        {
            // The array is kept as given, not copied.
            ReceivedData = data;
            ChannelId = channelId;
        }
    }

    /// <summary>
    /// Class implementing the channel interface and holding the data sinks for serial port and CAN drivers
    /// </summary>
    public class ChannelInterface : IChannelInterface
    {
        #region events

        /// <summary>
        /// An event wishever us called when data is received on one of the channels
        /// </summary>
        public event dataReceived DataReceived;
        #endregion

        #region fields

        private List<SerialPortInterface> _serialPorts = new List<SerialPortInterface>();
        private List<TCANopenMng> _CANOpenMngs = new List<TCANopenMng>();
        private MyKClass_VCAN myk;
        private int sdoTransferAddress;

        /// <summary>
        /// Default Bluetooth serial channel on COM5 at 115200 baud; it is only used once added to
        /// the list.
        /// </summary>
        private SerialPortInterface defaultBLE = new SerialPortInterface();
        private byte localNodeID;
        private byte targetNodeID;
        private TCANopenMng defaultCANOpenMng;
        #endregion

        #region constructors

        /// <summary>
        /// Create a new instance of a Channel Interface with a specific Node Id
        /// </summary>
        /// <param name="localNodeID">The Id of the local node</param>
        /// <param name="targetNodeID">The target node id</param>
        public ChannelInterface(byte localNodeID, byte targetNodeID)
        {
            initChannelInterface(localNodeID, targetNodeID);
        }

        /// <summary>
        /// Create a new instance of a Channel Interface with a specific Node Id
        /// </summary>
        /// <param name="localNodeID">The Id of the local node</param>
        public ChannelInterface(byte localNodeID)
        {
            initChannelInterface(localNodeID, 1);
        }
        private void initChannelInterface(byte localNodeID, byte targetNodeID)
        {
            this.localNodeID = localNodeID;
            this.targetNodeID = targetNodeID;
            // SDO address the RPC data is written to on the target node.
            this.sdoTransferAddress = 0x005D2002; //setting address field of transfer
            defaultBLE.BaudRate = 115200;
            defaultBLE.PortName = "COM5";
            defaultBLE.ReadBufferSize = 1024;
            myk = new MyKClass_VCAN(false);
            myk.CANopenMng.NodeID = localNodeID;
            // The CAN manager is set up at construction with the local node id and gateway mode;
            // it connects only when Open sets VCanConnected.
            myk.CANopenMng.DelayBetweenMultipleReq = 0;
            myk.AutoconnectMyK = true;
            myk.GatewayMode = true;
            defaultCANOpenMng = myk.CANopenMng;
        }

        #endregion

        #region internal channel handling methods

        /// <summary>
        /// use to set the target node ID.
        /// </summary>
        /// <param name="targetNodeID">Target node Id</param>
        public void setTargetNodeID(byte targetNodeID)
        {
            this.targetNodeID = targetNodeID;
        }

        /// <summary>
        /// Returns the MyK library used for the CAN communication.
        /// </summary>
        /// <returns>Return MyK library</returns>
        public MyKClass_VCAN Getmyk()
        {
            return myk;
        }

        /// <summary>
        /// Returns the CAN controller used for communation
        /// </summary>
        /// <returns>Return the CAN controller</returns>
        public TCANopenMng GetCANOpenMng()
        {
            return defaultCANOpenMng;
        }

        /// <summary>
        /// Use to add the default channels of the interface, this method is therefore used before initzialising the channels with function.
        /// </summary>
        public void initDefaultChannels() {
            // Adds the defaults even if the list already holds them; a second call would register
            // them twice.
            AddSerialPort(defaultBLE);
            AddCANOpenMng(defaultCANOpenMng);
        }

        /// <summary>
        /// Use to add the default Serial port channel for communication
        /// </summary>
        public void AddDefaultSerialPort()
        {
            // Every add and remove is skipped silently while any channel is open.
            if (!IsOpen())
            {
                _serialPorts.Add(defaultBLE);
            }
        }
        /// <summary>
        /// Use to add the default CAN controller channel for communation
        /// </summary>
        public void AddDefaultCANOpenMng()
        {
            if (!IsOpen())
            {
                _CANOpenMngs.Add(defaultCANOpenMng);
            }
        }
        /// <summary>
        /// Use to remove the default serial port from the list of channels
        /// </summary>
        public void RemoveDefaultSerialPort()
        {
            if (!IsOpen())
            {
                _serialPorts.Remove(defaultBLE);
            }
        }
        /// <summary>
        /// Use to remove the CAN controller channel from the list of channels
        /// </summary>
        public void RemoveDefaultCANOpenMng()
        {
            if (!IsOpen())
            {
                _CANOpenMngs.Remove(defaultCANOpenMng);
            }
        }

        /// <summary>
        /// Add a new serial port chennel to the list of channels.
        /// </summary>
        /// <param name="newSerialPort">The new serial port to add to the list of channels</param>
        public void AddSerialPort(SerialPortInterface newSerialPort)
        {
            if (!IsOpen())
            {
                _serialPorts.Add(newSerialPort);
            }
        }

        /// <summary>
        /// Add a new CAN controller to the list of channels.
        /// </summary>
        /// <param name="newCANOpenMng">The new CAN controller to add to the list of channels.</param>
        public void AddCANOpenMng(TCANopenMng newCANOpenMng)
        {
            if (!IsOpen())
            {
                _CANOpenMngs.Add(newCANOpenMng);
            }
        }


        /// <summary>
        /// Remove a serial port channel from the list of available channels
        /// </summary>
        /// <param name="newSerialPort">The channel to remove from the list of channels.</param>
        public void RemoveSerialPort(SerialPortInterface newSerialPort)
        {
            if (!IsOpen())
            {
                _serialPorts.Remove(newSerialPort);
            }
        }

        /// <summary>
        /// Remove a CAN controller channel from the list of available channels.
        /// </summary>
        /// <param name="newCANOpenMng">The channel to remove from the list of channels.</param>
        public void RemoveCANOpenMng(TCANopenMng newCANOpenMng)
        {
            if (!IsOpen())
            {
                _CANOpenMngs.Remove(newCANOpenMng);
            }
        }

        /// <summary>
        /// Opens all down or up channels.
        /// </summary>
        /// <returns>Returns a flag indicating whether the operation was successful</returns>
        public bool Open()
        {
            try
            {
                // Stops at the first port that cannot open, leaving earlier ports open and
                // subscribed.
                foreach (SerialPortInterface serial in _serialPorts)
                {
                    if (!serial.IsOpen())
                        serial.Open();
                    if (!serial.IsOpen())
                        return false;

                    // Subscribed on every Open; Close removes the handler again.
                    serial.DataReceived += this._dataReceivedSerial;
                }

                foreach (TCANopenMng CANopen in _CANOpenMngs)
                {
                    // All CAN managers share the one MyK connection; this is checked once per
                    // manager.
                    if (!myk.VCanConnected)
                        myk.VCanConnected = true;
                    if (!myk.VCanConnected)
                        return false;

                    CANopen.OnProcessRemoteRequest += new TCANopenMng.EventHandlerRequestCompleted(this.OnProcessRemoteRequest);
                    CANopen.OnRemoteRequestCompleted += new TCANopenMng.EventHandlerRequestCompleted(this.OnRemoteRequestCompleted);

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes all down or up channels.
        /// </summary>
        public void Close()
        {
            try
            {
                foreach (SerialPortInterface serial in _serialPorts)
                {
                    serial.DataReceived -= this._dataReceivedSerial;
                    serial.Close();

                }

                foreach (TCANopenMng CANopen in _CANOpenMngs)
                {
                    myk.VCanConnected = false;
                    // Removing a new delegate of the same method takes off the handler Open added.
                    CANopen.OnProcessRemoteRequest -= new TCANopenMng.EventHandlerRequestCompleted(this.OnProcessRemoteRequest);
                    CANopen.OnRemoteRequestCompleted -= new TCANopenMng.EventHandlerRequestCompleted(this.OnRemoteRequestCompleted);
                    CANopen.Quit();
                    myk.CloseConnection();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Method to determine whether any of the down or up channels are open
        /// </summary>
        /// <returns>Returns true if any of the channels are open</returns>
        public bool IsOpen()
        {
            bool retVal = false;
            try
            {
                foreach (SerialPortInterface serial in _serialPorts)
                {
                    if (serial.IsOpen())
                    {
                        retVal = true;
                        break;
                    }
                }
                foreach (TCANopenMng CANOpen in _CANOpenMngs)
                {
                    // Only the shared connection is checked; any manager listed counts as open if
                    // it is connected.
                    if (myk.VCanConnected)
                    {
                        retVal = true;
                        break;
                    }
                }


            }
            catch
            {
                return false;
            }
            return retVal;
        }

        #endregion

        #region channel transmit functions

        /// <summary>
        /// Sends data out through all the down or up channels.
        /// </summary>
        /// <param name="data">The data to send out</param>
        /// <returns>Returns true if the data is sent successfully</returns>
        public bool Send(byte[] data)
        {
            try
            {
                // Closed ports are opened on demand; one that cannot open aborts the send and
                // later channels are skipped.
                foreach (SerialPortInterface serial in _serialPorts)
                {
                    if (!serial.IsOpen())
                        serial.Open();
                    if (!serial.IsOpen())
                        return false;
                    serial.Send(data);
                }

                foreach (TCANopenMng CANOpen in _CANOpenMngs)
                {

                    // Asynchronous; the reply comes through OnRemoteRequestCompleted, so true only
                    // means the write was issued.
                    CANOpen.WriteDomainAsync(targetNodeID, sdoTransferAddress, data);

                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Sends data out through the CAN channel.
        /// </summary>
        /// <param name="targetNodeID">The target NodeID to send the data to</param>
        /// <param name="data">The data to send out</param>
        /// <returns>Returns true if the data is sent successfully</returns>
        public bool SendCAN(byte targetNodeID, byte[] data)
        {
            try
            {
                foreach (TCANopenMng CANOpen in _CANOpenMngs)
                {
                    CANOpen.WriteDomainAsync(targetNodeID, sdoTransferAddress, data);

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends data out through the up or down channels which uses a Serial Port.
        /// </summary>
        /// <param name="data">The data to send out</param>
        /// <returns>Returns true if the data is sent successfully</returns>
        public bool SendBLE(byte[] data)
        {
            try
            {
                foreach (SerialPortInterface serial in _serialPorts)
                {
                    if (!serial.IsOpen())
                        serial.Open();
                    if (!serial.IsOpen())
                        return false;
                    serial.Send(data);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        private void _dataReceivedSerial(object sender, SerialPortEventArgs e)
        {
            if (DataReceived != null)
            {
                // Serial data is passed up as channel 0.
                ChannelEventArgs rEvent = new ChannelEventArgs(e.ReceivedData, 0);
                DataReceived(rEvent);
            }
        }

        /// <summary>
        /// event stub for incoming not solicited request (e.g. incoming write with Obj dictionary index < 3000)
        /// </summary>
        /// <param name="req">request</param>
        public void OnProcessRemoteRequest(TCANopenMng.TCANrequest req)
        {
            // Incoming remote reads are refused; writes are accepted.
            switch (req.RequestType)
            {
                case TCANopenMng.RequestTypes.READ:
                    req.ReturnCodeE = TCANopenMng.ReturnCodes.SDO_GENERIC_ERR;//read access not supported
                    break;
                case TCANopenMng.RequestTypes.WRITE:
                    req.ReturnCodeE = default(TCANopenMng.ReturnCodes);	//means incoming message valid
                    break;
            }
        }
        /// <summary>
        /// event for completed asynchronous request, in this case we do nothing wioth request, just respond on completion
        /// </summary>
        /// <param name="req">The request completed</param>
        public void OnRemoteRequestCompleted(TCANopenMng.TCANrequest req)
        {

            switch (req.RequestType)
            {
                case TCANopenMng.RequestTypes.READ:
                    break;
                case TCANopenMng.RequestTypes.WRITE:
                    // Only a write that completed with return code 0 is passed up, as channel 10.
                    if ((req.ReturnCode == 0)) //also means signal okay and we send up reply
                    {
                        if (DataReceived != null)
                        {
                            ChannelEventArgs rEvent = new ChannelEventArgs(req.Data, 10);
                            DataReceived(rEvent);
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Return a node id that is reseved for RPC comminiation
        /// </summary>
        /// <returns>Returns node id reserved for RPC</returns>
        public byte GetRPCLocaleID()
        {
            // Node id for RPC: with any serial port listed it is the local id with bit 7 set, e.g.
            // 5 gives 0x85; a listed CAN manager overrides it with its own id.
            byte nodeID = (byte)defaultCANOpenMng.NodeID;
            try
            {
                foreach (SerialPortInterface serial in _serialPorts)
                {
                    nodeID = (byte)((defaultCANOpenMng.NodeID) | 0x80);
                }

                foreach (TCANopenMng CANOpen in _CANOpenMngs)
                {
                    nodeID = (byte)CANOpen.NodeID;

                }
            }
            catch
            {

            }
            return nodeID;
        }
        public byte GetLocalNodeID()
        {
            return (byte)defaultCANOpenMng.NodeID;

        }
        #endregion
    }
}
