using System;
using System.Collections.Generic;
namespace Dorrevia.Framework
{
    /// <summary>
    /// One instance serves one connected or opened device; most methods return 0 on success and a
    /// nonzero error code otherwise, so callers must check the result rather than expect
    /// exceptions.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// This function initializes the
        /// </summary>
        /// <param name="Name0">Name0 of the device.
        /// eg: ED
        /// </param>
        /// <param name="Name1">Name1 of the device.
        /// eg: 017
        /// </param>
        /// <param name="Name2">Name2 of the device.
        /// EKE- Varible 01
        /// EKC - Range 21
        /// </param>
        /// <param name="Name3">Name3 of the device.
        /// s_1_1
        /// </param>
        /// <param name="Name4">Name4 of the device.
        /// a_1_1
        /// </param>
        /// <param name="Name5">Name5 of the device.
        /// EKE - Master 
        /// EKC - c_SF s_SF a_SF
        /// </param>
        /// <param name="ObjILogFile">Instance of the logging object</param>
        /// <param name="ObjIProductConfig">Instance of the ProdcutConfig object</param>
        /// <param name="ObjISettings">Instance of the Settings Object</param>
        /// <returns>0 if success else error code</returns>
        int Init(String Name0, String Name1, String Name2, String Name3, String Name4, String Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, string UserName
                , IHelpMgr objIHelpMgr, IProjectMgr objIProjectMgr);

        /// <summary>
        /// Creates a configuration file .cfg for a particular instance of the device
        /// </summary>
        /// <param name="ConfigName">Configuration Name eg: ABC001.cfg</param>
        /// <param name="ParameterCollection">Output Paramter:  Returns the collection of parameters</param>
        /// <param name="ConfigFilePath">Input Paramter:  Returns the configuration file path</param>  
        /// <param name="Description">Description of the project</param>  
        /// <returns>returns 0 if success else error code</returns>  
        int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, Dictionary<string, string> ProductSpecificInfo);

        /// <summary>
        /// Saves the product specific information in the configuration file
        /// </summary>
        /// <param name="ProGUID">Product specific information is stored in XML file. This is unique to the Prodcut and can be obtained using ProductConfig object when selecting the product. This is the unique key for the product
        /// eg: 0248B781-C978-4352-976D-4FB240E24B73
        /// </param>
        /// <param name="ConfigFilePath">File location of the configuration file</param>
        /// <returns>Returns 0 if success else error code</returns>
        int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath);

        /// <summary>
        /// Reads the product specific information in the configuration file
        /// </summary>
        /// <param name="ProGUID">Product specific information is stored in XML file. This is unique to the Prodcut and can be obtained using ProductConfig object when selecting the product. This is the unique key for the product
        /// eg: 0248B781-C978-4352-976D-4FB240E24B73
        /// </param>
        /// <param name="ConfigFilePath">File location of the configuration file</param>
        /// <returns>Returns 0 if success else error code</returns>
        int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo);

        /// <summary>
        /// These flags tune the read-write engine's behaviour from the UI side, for instance while
        /// a chart is open; they return nothing, so a failure cannot be reported back.
        /// </summary>
        void setChartIsOpenStatus(bool value);
        void setUpdatedReadValueStatus(bool value);
        void setParameterCollectionModificationStatus(bool value);

        /// <summary>
        /// This function sets either true or false for isAddReadParameterCompleted
        /// </summary>
        /// <param name="setValue"></param>
        void setAddReadParameterCompletionStatus(bool setValue);

        /// <summary>
        /// Opens a configuration file (saved from last session | Default configuration)
        /// Populates the parameter collection with the paramters of the configuration files
        /// </summary>
        /// <param name="Name0">Name0 read from the configuration file.
        /// eg: Dorrevia.env.ED.017.s_1_1.a_1_1</param>
        /// <param name="Name3">Name3 read from the configuration file.
        /// eg: Dorrevia.env.ED.017.s_1_1.a_1_1</param>
        /// <param name="Name2">Name2 read from the configuration file.
        /// eg: Dorrevia.env.ED.017.s_1_1.a_1_1</param>
        /// <param name="Name1">Name1 read from the configuration file.
        /// eg: Dorrevia.env.ED.017.s_1_1.a_1_1</param>
        /// <param name="Name4">Name4 read from the configuration file.
        /// eg: Dorrevia.env.ED.017.s_1_1.a_1_1</param>
        /// <param name="Name5">Name5 read from the configuration file.
        /// eg: Dorrevia.env.ED.017.s_1_1.a_1_1</param>
        /// <param name="ConfigFilePath">File Path of the configuration file 
        /// eg: c:\config.cfg
        /// </param>
        /// <param name="ParameterCollection">Output Paramter:  Returns the collection of parameters</param>
        /// <returns>returns 0 if success else error code</returns>
        int OpenConfiguration(String name0, String name1, String name2, String name3, String name4, String name5, String ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out String Description);

        /// <summary>
        /// Closes the device and disconnects the communication
        /// </summary>
        /// <returns>0 if sucess else error code</returns>
        int DisconnectDevice();

        /// <summary>
        /// Auto Saves the value of the particular parameter in the given config file
        /// </summary>
        /// <param name="ParameterName">This is the parameter PNU | Key value in the parameter collection | PNU value</param>
        /// <param name="ParameterValue">New Parameter value</param>
        /// <returns>0 if sucess else error code</returns>
        int AutoSave(String ParameterName, String ParameterValue);

        /// <summary>
        /// Gets the devcie enum name
        /// </summary>
        /// <param name="Enum">Enum eg: GEN_COMP_A</param>
        /// <param name="Value"> Value eg: 3</param>
        /// <param name="EnumName"> Value eg: Condensing | Input Signal</param>
        /// <returns>0 if sucess else error code</returns>
        int GetEnumName(String Enum, int Value, out String EnumName);

        /// <summary>
        /// Gets the Enum value | reverse mapping of Enum Name to Enum value
        /// </summary>
        /// <param name="Enum">Enum eg: GEN_COMP_A</param>
        /// <param name="Enumstring"> Value eg: 3</param>
        /// <param name="EnumValue"> Value eg: Condensing</param>
        /// <returns>0 if sucess else error code</returns>
        int GetEnumValue(String Enum, string Enumstring, out int EnumValue);

        /// <summary>
        /// Gets the device enum name
        /// </summary>
        /// <param name="Enum">Enum eg: R_GASTYPE</param>
        /// <param name="EnumNames"> Value eg: R12|R22</param>
        /// <returns>0 if sucess else error code</returns>
        /// 
        int GetEnumNames(String Enumstring, out String[] EnumNames);

        /// <summary>
        /// Rule receives the visibility rule strings for the enum values of ParameterKey, evaluated
        /// against Value and the quick-setting values passed in.
        /// </summary>
        int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<String, int> QuicksettingValueCollection, out String[] Rule);

        /// <summary>
        /// Get the Productconfig file name 0
        /// </summary>
        /// <returns>return 0</returns>
        String GetName0();

        /// <summary>
        /// Query the device if it is online
        /// </summary>
        /// <returns>Returns true | false</returns>
        bool IsOnlineDevice();


        /// <summary>
        /// Unintialize
        /// </summary>
        /// <returns></returns>
        int UnInit();

        /// <summary>
        /// DeviceType is passed by ref, so the caller's value is both input and output; initialise
        /// it before the call.
        /// </summary>
        int DeviceIdentification(String Name0, String CommName, String ProtocolName, String CommPort, ref String DeviceType);

        /// <summary>
        /// Same contract as DeviceIdentification, but used for devices reached over Bluetooth Low
        /// Energy.
        /// </summary>
        int BleDeviceIdentification(String Name0, String CommName, String ProtocolName, String CommPort, ref String DeviceType);

        /// <summary>
        /// The collection is passed by ref so the favourites membership of its parameters can be
        /// updated in place.
        /// </summary>
        int AddtoFavouritesGroup(String groupName, String parameterName, ref Dictionary<string, IParameter> parameterCollection);

        /// <summary>
        /// Mirror of AddtoFavouritesGroup; the collection passed by ref reflects the removal when
        /// the call returns.
        /// </summary>
        int RemovefromFavouritesGroup(String groupName, String parameterName, ref Dictionary<string, IParameter> parameterCollection);

        /// <summary>
        /// ReadInterval is in milliseconds; ICONTROLLER receives the asynchronous read and write
        /// callbacks, and Log turns per-cycle logging to a file on or off.
        /// </summary>
        int StartReadWriteEngine(int ReadInterval, IController ICONTROLLER, bool Log);

        /// <summary>
        /// Pending read and write operations are completed before the engine stops.
        /// </summary>
        int StopReadWriteEngine();

        /// <summary>
        /// Asks the engine for an immediate write; a read cycle in progress is interrupted and
        /// resumed after the write.
        /// </summary>
        int WriteInstData(IController ICONTROLLER);

        /// <summary>
        /// Overload that writes a single parameter instead of the controller's write set.
        /// </summary>
        int WriteInstData(IParameter IPARAMETER);

        /// <summary>
        /// The parameter is appended to the end of the read collection and is refreshed on the next
        /// read cycle.
        /// </summary>
        int AddReadParameter(string ParameterKey);

        /// <summary>
        /// The value is inserted into or replaces the entry in the write collection and is written
        /// on the next engine cycle.
        /// </summary>
        int AddWriteParameter(string ParameterKey, float ParameterValue);

        /// <summary>
        /// After removal the parameter is no longer refreshed by read cycles.
        /// </summary>
        int RemoveReadParameter(string ParameterKey);

        /// <summary>
        /// Drops a pending write for ParameterKey from the write collection.
        /// </summary>
        int RemoveWriteParameter(string ParameterKey);

        /// <summary>
        /// Opens the connection with the port's default baud rate; DeviceKey names the device for
        /// every later call.
        /// </summary>
        int ConnectDevice(string CommName, string ProtocolName, String CommPort, string DeviceKey);

        /// <summary>
        /// Overload used when the baud rate is known in advance.
        /// </summary>
        int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey);

        /// <summary>
        /// The collection is passed by ref so the implementation may replace the caller's
        /// reference.
        /// </summary>
        int GetParameterList(ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// Merges the given parameters into the device's existing collection; it should hold at
        /// least one parameter so the read-write engine can start.
        /// </summary>
        int SetParameterList(ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// Must be paired with DisableParameterProgramming for the same DeviceKey.
        /// </summary>
        int EnableParameterProgramming(string DeviceKey);

        /// <summary>
        /// Closes a programming session opened with EnableParameterProgramming.
        /// </summary>
        int DisableParameterProgramming(string DeviceKey);

        /// <summary>
        /// Check this before starting the engine a second time or before changing its parameter
        /// lists.
        /// </summary>
        bool IsReadWriteEngineRunning();

        /// <summary>
        /// Results replace the contents of InputParameterCollection; KeyWord is matched literally,
        /// with no "*" wildcards.
        /// </summary>
        int SearchParameters(ref Dictionary<string, IParameter> InputParameterCollection, String KeyWord);

        /// <summary>
        /// Each out array lists the parameter keys for its status category.
        /// </summary>
        int GetStatusInfoList(out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters);

        /// <summary>
        /// OutputValue is the display form of InputValue for this parameter, such as an enum name
        /// or a scaled value.
        /// </summary>
        int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue);

        /// <summary>
        /// Lists the parameters whose bits depend on PARAMETER, so they can be refreshed together.
        /// </summary>
        int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys);

        /// <summary>
        /// The rule is evaluated against pending writes in WriteParameterCollection, not only
        /// against values stored on the device.
        /// </summary>
        int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, out String[] Rule);

        /// <summary>
        /// Nonzero means the project file cannot be applied to the connected controller.
        /// </summary>
        int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey);
        /// <summary>
        /// Operation tells the implementation how to treat the write collection being saved.
        /// </summary>
        int SaveCollection(System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey);
        /// <summary>
        /// ParametersToFactoryReset receives the subset of mParameterCollection that the reset will
        /// restore.
        /// </summary>
        int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset);
        /// <summary>
        /// Dialogfilter is a file-dialog filter string suited to the project's device type.
        /// </summary>
        int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter);

        /// <summary>
        /// Gets the Connected Device Information
        /// </summary>        
        /// <returns>Device Information</returns>
        ConnectedDeviceInfo GetConnectedDeviceInfo();

        /// <summary>
        /// Sets the Connected Device Information and Controller Object
        /// </summary>
        /// <param name="CommKey">GUID Number.</param>
        /// <param name="ObjICommObject">Controller Object.</param>        
        void SetCommObject(string CommKey, ref ICommObject ObjICommObject);

        /// <summary>
        /// Sets the CBK Object for AKCC Controller CBK file
        /// </summary>
        /// <param name="ObjIExtractCBK">ExtractCBK Object.</param>        
        void SetCBKObject(ref IExtractCBK ObjIExtractCBK);

        /// <summary>
        /// Gets the Connected ComKey
        /// </summary>        
        /// <returns>ComKey</returns>
        string GetCommKey();

        /// <summary>
        /// Add Specific Pollinglist which is not in Configuration file
        /// </summary>  
        /// <returns>NA</returns>
        void AddParameterToSpecialPollingList(string ParameterKey);

        /// <summary>
        /// Remove Specific Pollinglist item which is not in Configuration file
        /// </summary>  
        /// <returns>NA</returns>
        void RemoveParameterFromSpecialPollingList(string ParameterKey);

        /// <summary>
        /// Gets the DeviceSpecificInfo From Device File    
        /// </summary>          
        /// <param name="DeviceFilename"> File Name</param>
        /// <param name="ModelNumber"> DeviceModelNumber</param>
        /// <param name="deviceFileInfo"> deviceFileInfo</param>
        /// <returns>0 if sucess else error code</returns>
        int GetDeviceFileModel(String DeviceFileModel, out String ModelNumber, ref Dictionary<String, float> deviceFileInfo);

        /// <summary>
        /// To readValue for ET6H Master GetPVnumber  
        /// </summary>
        /// <returns>0 if sucess else error code</returns>
        int GetDeviceSpecificInfoViaUI();

        /// <summary>
        /// Get Normal Polling ParameterList Count
        /// </summary>
        /// <returns></returns>
        int GetNormalPolligParameterListCount();

        /// <summary>
        /// Get Special Polling ParameterList count
        /// </summary>
        /// <returns></returns>
        int GetSpecialPollingParameterListCount();

        /// <summary>
        /// Changes the active user for later access checks without reconnecting the device.
        /// </summary>
        void ChangeUser(string UserName);
        /// <summary>
        /// SaveConfigurationAsXML file
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="FilePath"></param>
        /// <param name="VersionNo"></param>
        /// <param name="mMode"></param>
        /// <returns></returns>
        int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string VersionNo, FunctionMode mMode);

        /// <summary>
        /// Export Extension files 
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="DestinationPath"></param>
        /// <returns></returns>
        int ExportExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath);

        /// <summary>
        /// Returns a float directly, so a failure cannot be told apart from a real value; check the
        /// device state first.
        /// </summary>
        float GetParameterValue(string ParameterKey);


        /// <summary>
        /// Update the description in the Config file
        /// </summary>
        /// <param name="Description">Description to be udpated</param>
        /// <returns>Returns 0 for success</returns>
        int UpdateDescription(string Description);

        /// <summary>
        /// Applies EKE-specific rules to the values in the collection, which is modified in place
        /// through ref.
        /// </summary>
        int ApplyEKERule(ref Dictionary<String, float> TempParameterCollection);

        /// <summary>
        /// Get the baud rate
        /// </summary>
        /// <param name="BaudRate">to get the baudrate</param>
        /// <returns>Returns 0 for success</returns>
        int GetControllerBaudRate(ref int BaudRate);

        /// <summary>
        /// This API skip the factory reset for the parameter  which are added in the _skip.xml
        /// </summary>
        /// <returns>Returns 0 for success</returns>
        int SkipFactoryResetParameters();

        /// <summary>
        /// This API add the factory reset for the parameter which are added in the ERC_X_F_factreset_parms.xml file
        /// </summary>
        /// <returns>Returns 0 for success</returns>
        int AddFactoryResetParameters();

        /// <summary>
        /// Get the values form _skip.xml file 
        /// </summary>
        /// <param name="AttributeNames">List of PNU numbers</param>
        /// <returns>Returns 0 for success</returns>
        int GetSkipParameterlist(ref List<string> AttributeNames);

        /// <summary>
        /// DeviceStatus is set to true when the connected device differs from the one previously
        /// identified.
        /// </summary>
        int ISDeviceChanged(ref bool DeviceStatus);

        /// <summary>
        /// Call this after the configuration file's final write; later edits would leave the
        /// checksum stale.
        /// </summary>
        int AddCheckSumValue(string ConfigFilePath);

        /// <summary>
        /// Builds the primary key-value pairs for printing from ProductInfo; the input dictionary
        /// is not the result.
        /// </summary>
        Dictionary<String, String> GetPrimaryInfoForPrint(Dictionary<String, String> ProductInfo);

        /// <summary>
        /// Companion to GetPrimaryInfoForPrint that builds the accessory section.
        /// </summary>
        Dictionary<String, String> GetAccessoryInfoForPrint(Dictionary<String, String> ProductInfo);

        /// <summary>
        /// These setters overwrite the identity set by Init; change them together to keep the Name0
        /// to Name5 tuple consistent.
        /// </summary>
        void SetName0(string Name);
        void SetName1(string Name);
        void SetName2(string Name);
        void SetName3(string Name);
        void SetName4(string Name);
        void SetName5(string Name);
        /// <summary>
        /// The key must match the one used by the manager for this device.
        /// </summary>
        void SetDeviceKey(string DeviceKey);

        /// <summary>
        /// Keeps the connection alive and reports to ICONTROLLER; stop it with StopHeartBeat before
        /// disconnecting.
        /// </summary>
        int StartHeartBeat(IController ICONTROLLER);

        /// <summary>
        /// Call before DisconnectDevice so no heartbeat runs against a closed port.
        /// </summary>
        int StopHeartBeat();

        /// <summary>
        /// Returns the parameters whose visibility depends on the members of the group.
        /// </summary>
        int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection);

        /// <summary>
        /// FullCodeNumber receives the complete code number read from the device.
        /// </summary>
        int GetFullCodeNumber(out string FullCodeNumber);

        /// <summary>
        /// Writes Value into AttributeName in the XML file at Filepath.
        /// </summary>
        int SetXMLValue(string Value, string AttributeName, string Filepath);

        /// <summary>
        /// Reads the listed parameters and writes the results back into the collection passed by
        /// ref.
        /// </summary>
        int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection);

        /// <summary>
        /// Loads the file at filePath as the device's CDF description.
        /// </summary>
        int OpenCDFFile(string filePath);

        /// <summary>
        /// Both alarm reads return new ObservableCollections that the UI can bind to directly.
        /// </summary>
        int ReadRPCActiveAlarms(out System.Collections.ObjectModel.ObservableCollection<RPCAlarmData> RPCActiveAlarms);
        int ReadRPCHistoryAlarms(out System.Collections.ObjectModel.ObservableCollection<RPCAlarmData> RPCHistoryAlarms);
        /// <summary>
        /// FilePath is passed by ref and receives the uploaded CDF file path when one is available.
        /// </summary>
        int ReadCDFFileinRPC(ref String FilePath);
        /// <summary>
        /// Clears the controller's active alarms; read them first if they must be kept.
        /// </summary>
        int ResetActiveAlarms();

        /// <summary>
        /// Each out array lists the keys for one class of manual I/O.
        /// </summary>
        int GetManualIOInfoList(out String[] AnalogInputList, out String[] AnalogOutputList, out String[] DigitalInputList, out String[] DigitalOutputList, out String[] VirtualList);

        /// <summary>
        /// Writes a raw integer to the given PNU, outside the normal scaling of the write
        /// collection.
        /// </summary>
        int WriteAKCCSpecificValue(int PNU, int ParameterValue);

        /// <summary>
        /// relationList is an untyped ArrayList; callers cast its items themselves.
        /// </summary>
        int getParameterRelationList(out System.Collections.ArrayList relationList);

        /// <summary>
        /// Empties the special polling list; the normal read list is left untouched.
        /// </summary>
        int RemoveAllSpecialpollingParameter();


        /// <summary>
        /// Also an untyped ArrayList, holding the parameters shown only in service and test mode.
        /// </summary>
        int getServiceAndTestOnlyParameters(out System.Collections.ArrayList relationList);

        /// <summary>
        /// Maps each application type to its quick-setup parameter keys.
        /// </summary>
        int GetQuickParameterStrings(out Dictionary<string, List<string>> quickSetupParameterStrings);

        //BasedEnumVisibilityEvalFunction
        int EnumVisibilityEval(string parameterKey, float value, string rule, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<String> enumVisibility);

        /// <summary>
        /// DiffParameterKeyList receives the keys that differ after converting the setting file to
        /// the selected SW and CN.
        /// </summary>
        int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, string Filepath, ref Dictionary<string, IParameter> ParameterCollection, out List<String> DiffParameterKeyList);

        /// <summary>
        /// Progress is reported through Controller; the device must be connected beforehand.
        /// </summary>
        int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// AlarmValue holds the active alarms as a single 32-bit value.
        /// </summary>
        int GetERCActiveAlarms(out Int32 AlarmValue);

        /// <summary>
        /// Both firmware writes report progress through Controller.
        /// </summary>
        int WriteEETFirmware(FirmwareData FirmwareData, IController Controller);
        int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// Unpacks the zip at FilePath into firmwareData for WriteEKE100Firmware.
        /// </summary>
        int OpenEKE100ZipFile(string FilePath, out FirmwareData firmwareData);
        /// <summary>
        /// Returns an error code rather than a bool; check for 0.
        /// </summary>
        int CheckMainSwitchONStatus();
        /// <summary>
        /// Lists the parameters that drive visibility rules.
        /// </summary>
        int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList);

        /// <summary>
        /// this API is to get the datpareseStatus
        /// </summary>
        /// <param name="IsAutomationParse"></param>
        /// <returns></returns>
        int UpdateAutomationDataParse(ref Boolean IsAutomationParse);

        /// <summary>
        /// Clearing the buckets makes the engine rebuild its polling groups on the next cycle.
        /// </summary>
        void emptySpecialPNUBuckets();//Function to empty the specialPNUBuckets dictionary
        void emptyReadPNUBuckets();//Function to empty the readPNUBuckets dictionary
        /// <summary>
        /// Tells the engine whether a graph was open when the controller connected.
        /// </summary>
        void controllerConnectionWhenGraphOpenedStatus(bool setValue);
        //Function to get the ED parameters-start
        int getControllerValues(IController ICONTROLLER, ref Dictionary<String, IParameter> mDeviceParameterCollection);
        /// <summary>
        /// Selects the column used for the given device when copying to the selected OEM.
        /// </summary>
        void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey);
    }
}
