/*
 * Declares a channel contract that sends byte arrays and raises an event for received data, plus
 * the callback delegate types it uses.
 */
namespace RPCCommunication {
    public delegate void  dataReceived(ChannelEventArgs arg);
    public delegate void DeviceStatusChanged(bool connected);

    public interface IChannelInterface {
		event dataReceived DataReceived;
		bool Send(byte[] data);
	}
}
