using System.IO.Ports;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Serial link for the ETC1H protocol; Init takes the same arguments as the Modbus RTU link.
    /// </summary>
    public interface IRS232ETC1H : ICommObject
    {
        /// <summary>
        /// Initialize communication port
        /// </summary>
        /// <param name="GetPortNumber">The get port number.</param>
        /// <param name="GetBaudRate">The get baud rate.</param>
        /// <param name="GetParityBit">The get parity bit.</param>
        /// <param name="GetStopBit">The get stop bit.</param>
        /// <param name="GetDataBit">The get data bit.</param>
        /// <param name="Name0">The name0.</param>
        /// <param name="ObjILogFile">The OBJ ilog file.</param>
        /// <param name="ObjIProductConfig">The OBJ iproduct config.</param>
        int Init(string PortNumber, int BaudRate, Parity ParityBit, StopBits StopBit, int DataBit
                    , string Name0, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr);

        /// <summary>
        /// Reads one PNU from the device at DeviceAddress and returns the reply as ETCResponseInfo.
        /// </summary>
        int Request40(int DeviceAddress, int PNUNumber, out ETCResponseInfo ResponseInfo);
        /// <summary>
        /// Writes ParameterValue to one PNU; the reply comes back in the out parameter, which is
        /// named ResponseIndo.
        /// </summary>
        int Request41(int DeviceAddress, int PNUNumber, int ParameterValue, out ETCResponseInfo ResponseIndo);
    }
}
