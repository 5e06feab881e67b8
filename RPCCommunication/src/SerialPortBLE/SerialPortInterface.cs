using System;
using System.IO.Ports;
using System.Linq;

namespace SerialPortBLE
{
    /// <summary>Data of one RPC message received on a serial port.</summary>
    public class SerialPortEventArgs : EventArgs
    {
        public byte[] ReceivedData { get; private set; }

        public SerialPortEventArgs(byte[] data)
        {
            ReceivedData = data;
        }
    }

    /// <summary>
    /// Serial channel to a Bluetooth serial adapter. RPC messages travel in DNIP frames
    /// (DNIPonRPC): Send wraps them, and each whole frame received with a good CRC is passed on
    /// unwrapped through DataReceived.
    /// </summary>
    public class SerialPortInterface
    {
        public event dataReceived DataReceived;

        private readonly SerialPort port = new SerialPort();
        private readonly DNIPonRPC.DNIPonRPC dnip = new DNIPonRPC.DNIPonRPC();
        private byte[] received = new byte[0];

        public SerialPortInterface()
        {
            port.DataReceived += OnPortDataReceived;
        }

        public int BaudRate
        {
            get { return port.BaudRate; }
            set { port.BaudRate = value; }
        }

        public string PortName
        {
            get { return port.PortName; }
            set { port.PortName = value; }
        }

        public int ReadBufferSize
        {
            get { return port.ReadBufferSize; }
            set { port.ReadBufferSize = value; }
        }

        public bool IsOpen()
        {
            return port.IsOpen;
        }

        public void Open()
        {
            port.Open();
        }

        public void Close()
        {
            port.Close();
        }

        public void Send(byte[] data)
        {
            byte[] frame = dnip.AddDNIPtoRPC(data);
            port.Write(frame, 0, frame.Length);
        }

        private void OnPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] chunk = new byte[port.BytesToRead];
            int count = port.Read(chunk, 0, chunk.Length);
            received = received.Concat(chunk.Take(count)).ToArray();

            byte[] message = received;
            if (dnip.extractValidDNIPMessage(ref message) == DNIPonRPC.DNIPonRPC.RPC)
            {
                received = new byte[0];
                DataReceived?.Invoke(this, new SerialPortEventArgs(message));
            }
            else if (received.Length >= 2 && received[received.Length - 2] == DNIPonRPC.DNIPonRPC.DLE && received[received.Length - 1] == DNIPonRPC.DNIPonRPC.EOF)
            {
                // A whole frame that did not check out is dropped.
                received = new byte[0];
            }
        }
    }
}
