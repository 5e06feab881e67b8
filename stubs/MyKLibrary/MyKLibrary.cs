// Stand-in for MyKLibrary, the driver of the "MyK" USB CAN/CANopen gateway, which can't be had here.
// It carries only the members that RPCCommunication ChannelInterface and DorreviaCore USBMyK call, and behaves as the
// driver does with no gateway plugged in: no gateway is found, nothing connects, no node answers,
// and every request is answered with the CANopen SDO abort code "general error" (0x08000000).
using System;

namespace MyKLibrary
{
    public class MyKClass_VCAN
    {
        private bool mConnected;

        public MyKClass_VCAN(bool autoConnect)
        {
            CANopenMng = new TCANopenMng();
        }

        public TCANopenMng CANopenMng { get; private set; }

        public bool AutoconnectMyK { get; set; }

        public bool GatewayMode { get; set; }

        /// <summary>Setting true asks for a connection, which stays false without a gateway.</summary>
        public bool VCanConnected
        {
            get { return mConnected; }
            set { mConnected = value && FindGateway(); }
        }

        public int SetCANSettings(int nodeId, int baudRate)
        {
            return FindGateway() ? 0 : (int)TCANopenMng.ReturnCodes.SDO_GENERIC_ERR;
        }

        public bool IsAlive(int nodeId)
        {
            return mConnected;
        }

        public void CloseConnection()
        {
            mConnected = false;
        }

        private static bool FindGateway()
        {
            return false;
        }
    }

    public class TCANopenMng
    {
        public delegate void DeviceStatusChangedEventHandler();
        public delegate void EventHandlerRequestCompleted(TCANrequest req);

        public event DeviceStatusChangedEventHandler DeviceStatusChanged;
        public event EventHandlerRequestCompleted OnRequestCompleted;
        public event EventHandlerRequestCompleted OnProcessRemoteRequest;
        public event EventHandlerRequestCompleted OnRemoteRequestCompleted;

        public enum RequestTypes { READ, WRITE }

        public enum ReturnCodes { OK = 0, SDO_GENERIC_ERR = 0x08000000 }

        public class TCANrequest
        {
            public RequestTypes RequestType;
            public ReturnCodes ReturnCodeE;
            public byte[] Data = new byte[0];

            public int ReturnCode
            {
                get { return (int)ReturnCodeE; }
            }
        }

        public int NodeID { get; set; }

        public int DelayBetweenMultipleReq { get; set; }

        public int WriteVar(int nodeId, int index, long value)
        {
            return (int)ReturnCodes.SDO_GENERIC_ERR;
        }

        public int ReadVar(int nodeId, int index, ref int value)
        {
            return (int)ReturnCodes.SDO_GENERIC_ERR;
        }

        public void ReadVarSDOReq(int nodeId, int index)
        {
            Complete(RequestTypes.READ, new byte[0]);
        }

        public void WriteDomainAsync(int nodeId, int index, byte[] data)
        {
            Complete(RequestTypes.WRITE, data);
        }

        public void Quit()
        {
        }

        private void Complete(RequestTypes type, byte[] data)
        {
            TCANrequest req = new TCANrequest { RequestType = type, ReturnCodeE = ReturnCodes.SDO_GENERIC_ERR, Data = data };
            OnRequestCompleted?.Invoke(req);
        }
    }
}
