/*
 * Declares a data-received callback that passes the sending object along with serial-port event
 * arguments.
 */
namespace SerialPortBLE {
	public delegate void dataReceived(object sender, SerialPortEventArgs arg);

	
}
