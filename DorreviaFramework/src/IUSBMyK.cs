using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Interface for USBMyK 
	/// This interface shall enables Engine to
    /// send/receive messages from MC
    /// </summary>
    public interface IUSBMyK : ICommObject
    {
        #region Public Methods

        /// <summary>
        /// Initialize the comunication port
        /// </summary>
        /// <param name="BaudRate">The baud rate.</param>
        /// <param name="CommKey">The comm key.</param>
        int Init(Int32 BaudRate, String CommKey, string mName0, System.Collections.Generic.Dictionary<string, string> mModbusSettings);

        /// <summary>
        /// Reads Single Parameter Value
        /// </summary>
        /// <param name="PNUNumber">PNU Number Read</param>
        /// <returns>Returns the PNU Parameter Value</returns>
        int ReadSingleParameterValue(int DeviceAddress, int PNUNumber, out int ParameterValue);

        /// <summary>
        /// PNU Serivec - to be explained further after implementation
        /// </summary>
        /// <param name="PNUNumber">PNU Number</param>
        /// <param name="ParameterValue">ParameterValue</param>
        /// <returns></returns>
        int WriteSingleParameterValue(int DeviceAddress, int PNUNumber, long ParameterValue);

        /// <summary>
        /// Overload that reads by unique ID and returns the value as a string rather than an int.
        /// </summary>
        int ReadSingleParameterValue(int DeviceAddress, int UniqueID, out String ParameterValue);

        /// <summary>
        /// Reads Bulk of Parameters Value
        /// </summary>
        /// <param name="ParameterCollection">Parameter Collection by Reference</param>
        /// <returns>
        /// Sets value into ParameterCollection which shall have values 
        /// read</returns>
        int ReadBulkParameterValue(ref ConcurrentDictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// Writes Bulk of Parameters Value
        /// </summary>
        /// <param name="ParameterCollection">Parameter Collection by Reference</param>
        /// <returns>
        /// Returns 0 on success or return non-zero value if failure</returns>
        int WriteBulkParameterValue(ref ConcurrentDictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// Writes the RPC single value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="IPARAMETER">The IPARAMETER.</param>
        /// <returns></returns>
        int WriteRPCSingleValue(string key, IParameter IPARAMETER);

        /// <summary>
        /// Get the Node ID 
        /// </summary>
        /// <param name="NodeID">The node ID.</param>
        /// <returns></returns>
        int GetNodeID(ref int NodeID);

        /// <summary>
        /// Subscribes for update.
        /// </summary>
        /// <param name="ICONTROLLER">The ICONTROLLER.</param>
        void SubscribeForUpdate(IController ICONTROLLER);

        /// <summary>
        /// Sets the CAN baud rate and returns a status code.
        /// </summary>
        int SetCANBaudRate(int BaudRate);

        /// <summary>
        /// The code number is passed by ref and filled on success.
        /// </summary>
        int GetCodeNumber(int DeviceAddress, ref String CodeNumber);

        int GetApplicationType(Int32 DeviceAddress, ref String ApplicationType);

        /// <summary>
        /// Both alarm reads hand back fresh observable collections for the views to bind to.
        /// </summary>
        int RPC_ReadActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms);

        int RPC_ReadHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms);

        /// <summary>
        /// FilePath is passed by ref, so the call can change the path the caller sees.
        /// </summary>
        int ReadCDFFileinRPC(ref String FilePath);

        int ReadOEMSFile(ref String FilePath);

        int WriteOEMSFile(String filename);

        /// <summary>
        /// Returns void, so any failure has to be reported through the Controller rather than a
        /// return code.
        /// </summary>
        void WriteFirmwareFile(FirmwareData FirmwareData, IController Controller);

        /// <summary>
        /// Reports whether virtual COM ports are available.
        /// </summary>
        bool GetVCPPortsStatus();

        /// <summary>
        /// Reads the device identification for AKCC25.
        /// Special signal would be sent because of its unique identification code.
        /// </summary>
        /// <param name="codeNumber">The code number.</param>
        /// <param name="variant">The variant.</param>
        /// <param name="version">The version.</param>
        /// <param name="address">The address.</param>
        void ReadDeviceIdentificationForAKCC25(out string codeNumber, out string variant, out string version, out string address);
        #endregion
    }
}
