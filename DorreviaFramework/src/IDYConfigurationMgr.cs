using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Manages the configuration of one device: project files, bulk reads and writes, firmware and
    /// alarms. Init must be called before the other methods.
    /// </summary>
    public interface IDYConfigurationMgr
    {
        /// <summary>
        /// To create a New configuration
        /// </summary>
        /// <param name="ConfigName"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="ConfigFilePath"></param>
        /// <param name="Description"></param>
        /// <param name="ProductSpecificInfo"></param>
        /// <returns></returns>
        int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath,string Description,ref Dictionary<string, string> ProductSpecificInfo);

        /// <summary>
        /// To Open a project
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="Description"></param>
        /// <param name="ProductSpecificInfo"></param>
        /// <returns></returns>
        int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description, Dictionary<string, string> ProductSpecificInfo);

        /// <summary>
        /// Reads a single parameter. PnuBucket lists the parameter numbers to read, and the value
        /// comes back as a string.
        /// </summary>
        int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, List<int> PnuBucket, out string ParameterValue);

        /// <summary>
        /// Reads every parameter in the collection. The collection is passed by ref, so the values
        /// are updated in place.
        /// </summary>
        int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// Writes every parameter in the collection to the device.
        /// </summary>
        int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection);
        /// <summary>
        /// To Save a paramete
        /// </summary>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterValue"></param>
        /// <returns></returns>
        int AutoSave(string ParameterName, string ParameterValue);

        /// <summary>
        /// To Disconnect device
        /// </summary>
        /// <returns></returns>
        int DisconnectDevice();  

        /// <summary>
        /// Loads the images. The result is typed as object, so callers must cast it.
        /// </summary>
        int LoadImage(out object ImageList);

        /// <summary>
        /// To Init
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="ObjILogFile"></param>
        /// <param name="ObjIProductConfig"></param>
        /// <param name="ObjISettings"></param>
        /// <param name="ObjIMapMgr"></param>
        /// <param name="ObjIDAMgr"></param>
        /// <param name="UserName"></param>
        /// <param name="objIProjectMgr"></param>
        /// <returns></returns>
        int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr,string  UserName, IProjectMgr objIProjectMgr);

        /// <summary>
        /// To Uninit
        /// </summary>
        /// <returns></returns>
        int UnInit();

        /// <summary>
        /// to Get ConfigNAme
        /// </summary>
        /// <returns></returns>
        string GetConfigName();

        /// <summary>
        /// TO get config file path
        /// </summary>
        /// <returns></returns>
        string GetConfigFilePath();

        /// <summary>
        /// to get paramter collection
        /// </summary>
        /// <returns></returns>
        Dictionary<string, IParameter> GetParameterCollection();

        /// <summary>
        /// To Check if device is connected
        /// </summary>
        /// <returns></returns>
        bool IsOnlineDevice();

        /// <summary>
        /// Export Extension Files
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="DestinationPath"></param>
        /// <returns></returns>
        int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath);

        /// <summary>
        /// To identify a device
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="DeviceType"></param>
        /// <returns></returns>
        int DeviceIdentification(string CommName, string ProtocolName,string CommPort,ref string DeviceType);
        /// <summary>
        /// Same as DeviceIdentification, but over the Bluetooth Low Energy path.
        /// </summary>
        int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType);
        /// <summary>
        /// To connect a device
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="Devicekey"></param>
        /// <returns></returns>
        int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey);
        /// <summary>
        /// To connect device with baud rate
        /// </summary>
        /// <param name="BaudRate"></param>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey);

        /// <summary>
        /// To Write Data
        /// </summary>
        /// <param name="IPARAMETER"></param>
        /// <returns></returns>
        int WriteInstData(IParameter IPARAMETER);

        /// <summary>
        /// To Write RPC Single Data
        /// </summary>
        /// <param name="IPARAMETER"></param>
        /// <returns></returns>
        int WriteRPCSingleData(string key, IParameter IPARAMETER);

        /// <summary>
        /// To Enable Parameter Programming
        /// </summary>
        /// <returns></returns>
        int EnableParameterProgramming();

        /// <summary>
        /// To disable Programming
        /// </summary>
        /// <returns></returns>
        int DisableParameterProgramming();

        /// <summary>
        /// Sends the 6B command with the given value. The enable and disable programming methods
        /// are built on this command.
        /// </summary>
        int Write6BCommand(uint value);
        /// <summary>
        /// To reaolve a value
        /// </summary>
        /// <param name="IPARAMETER"></param>
        /// <param name="InputValue"></param>
        /// <param name="OutputValue"></param>
        /// <returns></returns>
        int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue);



        /// <summary>
        /// To Get Depedent PArameters
        /// </summary>
        /// <param name="PARAMETER"></param>
        /// <param name="ParameterKeys"></param>
        /// <returns></returns>
        int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys);

        /// <summary>
        /// check if project and controller is the same
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Controllerinfo"></param>
        /// <param name="Devicekey"></param>
        /// <returns></returns>
        int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey);

        /// <summary>
        /// Save Collection
        /// </summary>
        /// <param name="WriteParameterCollection"></param>
        /// <param name="Operation"></param>
        /// <param name="Devicekey"></param>
        /// <returns></returns>
        int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey);

        /// <summary>
        /// Factory Reset
        /// </summary>
        /// <param name="mParameterCollection"></param>
        /// <param name="Operation"></param>
        /// <param name="Devicekey"></param>
        /// <param name="ParametersToFactoryReset"></param>
        /// <returns></returns>
        int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset);

        /// <summary>
        /// Get Folder Dialog Filter
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Devicekey"></param>
        /// <param name="Dialogfilter"></param>
        /// <returns></returns>
        int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter);

        /// <summary>
        /// To get Emergency shutdown rule
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="WriteParameterCollection"></param>
        /// <param name="Rule"></param>
        /// <returns></returns>
        int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule);

        /// <summary>
        /// To get Filewer Enum name
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="QuicksettingValueCollection"></param>
        /// <param name="Rule"></param>
        /// <returns></returns>
        int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule);

        /// <summary>
        /// TO get Product Product Specific Info from Parameter
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetProductSpecificInfoFromParameters();

        /// <summary>
        /// To set Parameter Collection
        /// </summary>
        /// <param name="ParameterCollection"></param>
        void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// To Get Connected Device Info
        /// </summary>
        /// <returns></returns>
        ConnectedDeviceInfo GetConnectedDeviceInfo();

        /// <summary>
        /// Sets the communication object for CommKey. It is passed by ref, so it can be replaced.
        /// </summary>
        void SetCommObject(string CommKey, ref ICommObject ObjICommObject);
        /// <summary>
        /// Sets the callback object, passed by ref.
        /// </summary>
        void SetCBKObject(ref IExtractCBK ObjIExtractCBK);

        /// <summary>
        /// Returns the communication key that was set with SetCommObject.
        /// </summary>
        string GetCommKey();
        /// <summary>
        /// Reads the model number from a device file. deviceFileInfo is passed by ref, so the
        /// method can fill it or change it in place.
        /// </summary>
        int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo);

        /// <summary>
        /// Reads device-specific information through the user interface.
        /// </summary>
        int GetDeviceSpecificInfoViaUI();
        /// <summary>
        /// Changes the current user for later parameter access.
        /// </summary>
        void ChangeUser(string UserName);
        /// <summary>
        /// Migrates the configuration file at the given path.
        /// </summary>
        void Migrate(string ConfigFilePath);
        /// <summary>
        /// Applies a product rule to the temporary values in place.
        /// </summary>
        int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection);
        /// <summary>
        /// Migrates the product-specific information in place for Name1.
        /// </summary>
        int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo);
        /// <summary>
        /// Reads the baud rate into the ref parameter.
        /// </summary>
        int GetControllerBaudRate(ref int BaudRate);

        /// <summary>
        /// SkipFactoryResetParameters and AddFactoryResetParameters switch whether the
        /// factory-reset parameters take part in later operations.
        /// </summary>
        int SkipFactoryResetParameters();
        /// <summary>
        /// Counterpart of SkipFactoryResetParameters.
        /// </summary>
        int AddFactoryResetParameters();
        /// <summary>
        /// Reads the device variant as an int.
        /// </summary>
        int ReadDeviceVariant(out int ParameterValue);
        /// <summary>
        /// Fills the list of parameters to skip in place.
        /// </summary>
        int GetSkipParameterlist(ref List<string> AttributeNames);
        /// <summary>
        /// Sets DeviceStatus to true when the device differs from the connected information.
        /// </summary>
        int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus);
        /// <summary>
        /// Writes a checksum into the file; ISValidCheckSum checks it later.
        /// </summary>
        int AddCheckSumValue(string ConfigFilePath);
        /// <summary>
        /// Checks the checksum written by AddCheckSumValue.
        /// </summary>
        bool ISValidCheckSum(string ConfigFilePath);
        /// <summary>
        /// Builds the primary key and value pairs for printing.
        /// </summary>
        Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo);
        /// <summary>
        /// Builds the accessory key and value pairs for printing.
        /// </summary>
        Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo);

        /// <summary>
        /// To Set Name0
        /// </summary>
        /// <param name="Name"></param>
        void SetName0(string Name);

        /// <summary>
        /// to set Name1
        /// </summary>
        /// <param name="Name"></param>
        void SetName1(string Name);

        /// <summary>
        /// To set Name2
        /// </summary>
        /// <param name="Name"></param>
        void SetName2(string Name);

        /// <summary>
        /// TO set Name3
        /// </summary>
        /// <param name="Name"></param>
        void SetName3(string Name);

        /// <summary>
        /// To set Name4
        /// </summary>
        /// <param name="Name"></param>
        void SetName4(string Name);

        /// <summary>
        /// To set Name5
        /// </summary>
        /// <param name="Name"></param>
        void SetName5(string Name);

        /// <summary>
        /// TO set device key
        /// </summary>
        /// <param name="DeviceKey"></param>
        void SetDeviceKey(string DeviceKey);

        /// <summary>
        /// Returns the parameters whose visibility depends on the parameters in the group.
        /// </summary>
        int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection);

        /// <summary>
        /// To save Configuartion as CDF type
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="FilePath"></param>
        /// <param name="mMode"></param>
        /// <returns></returns>
        int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath,string Description,string VersionNo, FunctionMode mMode);

        /// <summary>
        /// Returns the full code number of the device.
        /// </summary>
        int GetFullCodeNumber(out string FullCodeNumber);

        /// <summary>
        /// Reads the parameter values into the collection in place.
        /// </summary>
        int AutoReadParameterCollection( ref Dictionary<string, IParameter> ReadparameterCollection);

        /// <summary>
        /// To Open a CDF File
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        int OpenCDFFile(string filePath);

        /// <summary>
        /// To open CDF file
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="isDBCreated"></param>
        /// <returns></returns>
        int OpenCDFFile(string filePath, bool isDBCreated);
        /// <summary>
        /// Returns the active alarms.
        /// </summary>
        int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms);

        /// <summary>
        /// To get RPC History Alarm
        /// </summary>
        /// <param name="RPCHistoryAlarms"></param>
        /// <returns></returns>
        int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms);

        /// <summary>
        /// To get File Path in RPC
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        int ReadCDFFileinRPC(ref string FilePath);
        /// <summary>
        /// To Reset Active Alarms
        /// </summary>
        /// <returns></returns>
        int ResetActiveAlarms();
        /// <summary>
        /// Writes a single value to the given parameter number.
        /// </summary>
        int WriteAKCCSpecificValue( int PNU, int ParameterValue);

        /// <summary>
        /// Evaluates the rule for the value. The enum names that stay visible come back in
        /// enumVisibility.
        /// </summary>
        int EnumVisibilityEval(string  parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility);

        /// <summary>
        /// Converts a settings file using the new collection. The parameters that differ come back
        /// in DiffParameterKeyList.
        /// </summary>
        int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN,
            ref Dictionary<string, IParameter> NewConvSetCollection, ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList);
        /// <summary>
        /// Writes firmware to the device and reports progress through the controller.
        /// </summary>
        int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// Writes EET firmware to the device and reports progress through the controller.
        /// </summary>
        int WriteEETFirmware(FirmwareData FirmwareData, IController Controller);

        /// <summary>
        /// Writes EKE100 firmware to the device.
        /// </summary>
        int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller);

        /// <summary>
        /// Opens an EKE100 zip file and returns the firmware data.
        /// </summary>
        int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData);

        /// <summary>
        /// Checks the main switch ON status.
        /// </summary>
        int CheckMainSwitchONStatus();

        /// <summary>
        /// Returns the active alarms as one int value.
        /// </summary>
        int GetERCActiveAlarms(out int Value);

        /// <summary>
        /// To Get Visibility Parameter List
        /// </summary>
        /// <param name="VisibilityParameterList"></param>
        /// <returns></returns>
        int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList);
        /// <summary>
        /// Writes the values in order to consecutive parameter numbers, starting at FirstPNU.
        /// </summary>
        int WriteBulkValues(string FirstPNU, int[] Values);
        /// <summary>
        /// Selects a column and the target for copying on the device.
        /// </summary>
        void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey);
    }
}
