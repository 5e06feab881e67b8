using System.Collections.Generic;
using System.IO.Ports;

namespace Dorrevia.Framework
{
    /// <summary>
    /// RS232 Protocol using Modbus
    /// </summary>
    public interface IRS232ModbusRTU : ICommObject
    {
        /// <summary>
        /// Initialize communication port
        /// </summary>
        /// <param name="PortNumber">The port number.</param>
        /// <param name="BaudRate">The baud rate.</param>
        /// <param name="ParityBit">The parity bit.</param>
        /// <param name="StopBit">The stop bit.</param>
        /// <param name="DataBit">The data bit.</param>
        /// <param name="Name0">The name0.</param>
        /// <param name="ObjILogFile">The OBJ ilog file.</param>
        /// <param name="ObjIProductConfig">The OBJ iproduct config.</param>
        /// <param name="ObjISettings"></param>
        int Init(string PortNumber, int BaudRate, Parity ParityBit, StopBits StopBit, int DataBit
                    , string Name0, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr);

        /// <summary>
        /// Exposes the underlying port, so code outside the link can change its state.
        /// </summary>
        SerialPort GetSerialPort();
        /// <summary>
        /// Each RequestNN frames, sends and parses one function code and returns a status code;
        /// ResponseInfo holds the parsed reply.
        /// </summary>
        int Request03(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, out ResponseInfo ResponseInfo);
        int Request06(uint DeviceAddress, int RegisterNumber, int registerValue, out ResponseInfo ResponseInfo);
        int Request16(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, int[] RegisterValues, out ResponseInfo ResponseInfo);
        /// <summary>
        /// 6A and 6B take a register count here, but their framers take a single unsigned value in
        /// that position.
        /// </summary>
        int Request6A(uint DeviceAddress, int RegisterNumber, uint NoofRegisters, out ResponseInfo ResponseInfo);
        int Request6B(uint DeviceAddress, int RegisterNumber, uint NoofRegisters, out ResponseInfo ResponseInfo);
        int Request2B(uint DeviceAddress, int RegisterNumber, int registerValue, out ResponseInfo ResponseInfo);
        int Request14(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, out ResponseInfo ResponseInfo);
        int Request07(uint DeviceAddress, int RegisterAddress, uint NoofRegister, out ResponseInfo ResponseInfo);
        /// <summary>
        /// Index is zero-based and must be zero for the first block, as on Frame15Request.
        /// </summary>
        int Request15(uint DeviceAddress, byte[] Data, int BlockCount, int Index, out ResponseInfo ResponseInfo);
        /// <summary>
        /// Sends the sync frame and returns only a status code; no reply is handed back.
        /// </summary>
        int RequestSyncCommand();
        int FWWriteCommand();
        /// <summary>
        /// Gives out the raw sync port object used for firmware transfer.
        /// </summary>
        int GetRS232Sync(out IRS232Sync objIRS232Sync);

        /// <summary>
        /// Process Firmware File Data and Create Data List
        /// </summary>
        /// <param name="FWFilePath">Firmware File Path</param>
        /// <param name="ERCFWDataList">List of FW Data for distribution</param>
        int GetFWDataList(string FWFilePath, ref List<ERCFWData> ERCFWDataList);

        /// <summary>
        /// Write Firmware Data over the port - Blocking Call
        /// </summary>
        /// <param name="Buffer">Firmware 64 bytes</param>
        /// <param name="Length">Length to write 64</param>
        /// <returns>0 - Success
        /// Non-Zero Fail </returns>
        int WriteFWData(byte[] Buffer, int Length);

        /// <summary>
        /// Encypt the Frame - Port Specific
        /// </summary>
        /// <param name="EncryptedData">Encrypted Data</param>
        /// <returns>0 - Success, Non-Zero - Failure.</returns>
        int EncryptFrame(ref byte[] EncryptedData);

        /// <summary>
        /// Set the Name0 for Retype
        /// </summary>
        /// <param name="Name0"></param>
        /// <returns></returns>
        int SetName0(string Name0);
    }
}
