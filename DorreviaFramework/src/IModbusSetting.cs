/*
 * Modbus serial-link settings: address, port, baud rate, data bits, parity and stop bits. All are
 * strings, while IRS232ModbusRTU.Init takes int, Parity and StopBits, so they must be converted
 * before that call.
 */
namespace Dorrevia.Framework
{
    public interface IModbusSetting
    {
        string ModbusAddress
        {
            get;
            set;
        }

        string ModbusComport
        {
            get;
            set;
        }

        string ModbusBaudrate
        {
            get;
            set;
        }

        string ModbusDatabit
        {
            get;
            set;
        }

        string ModbusParitybit
        {
            get;
            set;
        }

        string ModbusStopbit
        {
            get;
            set;
        }
    }
}
