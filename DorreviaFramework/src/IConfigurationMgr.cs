using System.Collections.Generic;
using System.Linq;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The <see cref="IConfigurationMgr"/> interface provides functionality for configuring Dorrevia Products.
    /// In general it provides mechanisms to connect to the controller. Once a successful connection is established 
    /// (via <see cref="DeviceIdentification"/> Function), the user is provided with an the functionality to modify (write) 
    /// or read the parameters associated with the device as long as he maintains the connection with the device. 
    /// He can also load parameters from a pre-configured configuration and save the modified parameters. When the user
    /// wants to exit the configuration the Framework (in general) provides additional optional mechanisms to 
    /// disconnect from device (<see cref="DisconnectDevice"/> function) and A mechanism to close the 
    /// opened configuration (and remove any resources being occupying) through the <see cref="UnInit"/> function. 
    /// This interface also provides an option to simulate the configured parameter Simulation of configured parameters
    /// can be achieved(controlled) through the following functions. <see cref="StartReadWriteEngine"/> <see cref="StopReadWriteEngine"/>
    /// <see cref="AddReadParameter"/> <see cref="AddWriteParameter"/> <see cref="RemoveReadParameter"/> <see cref="RemoveWriteParameter"/>.
    /// </summary>
   
    public interface IConfigurationMgr
    {
        /// <summary>
        /// The six name strings follow the same Name0 to Name5 order used by OpenConfiguration and
        /// by the SetName0 to SetName5 setters.
        /// </summary>
        int Init(string Name0,string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IHelpMgr objHelpMgr, IProjectMgr objIProjectMgr);
        /// <summary>
        /// ParameterCollection is out, so the caller's variable is always reassigned on a normal
        /// return and is never filled in place.
        /// </summary>
        int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, Dictionary<string, string> ProductSpecificInfo);
        int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath);
        /// <summary>
        /// The argument order here is path first and dictionary second, the reverse of
        /// SaveProductSpecificInfo. Both take strings, so swapped arguments would still compile.
        /// </summary>
        int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo);
        void setUpdatedReadValueStatus(bool value);
        void setParameterCollectionModificationStatus(bool value);
        void setChartIsOpenStatus(bool value);
        void setAddReadParameterCompletionStatus(bool setValue);
        int DisconnectDevice();
        int AutoSave(string ParameterName, string ParameterValue);
        /// <summary>
        /// ParameterCollection is ref, so the implementation may read the caller's dictionary and
        /// may also replace it with a new one.
        /// </summary>
        int OpenConfiguration(string name0,string name1, string name2, string name3, string name4, string name5, string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description);
        int UnInit();
        bool IsOnlineDevice();
        /// <summary>
        /// DeviceType is ref, so the caller's value goes in and the identified type can come back
        /// in the same variable.
        /// </summary>
        int DeviceIdentification(string Name0, string CommName, string ProtocolName, string CommPort, ref string DeviceType);
        /// <summary>
        /// Takes exactly the same parameters, in the same order, as DeviceIdentification.
        /// </summary>
        int BleDeviceIdentification(string Name0, string CommName, string ProtocolName, string CommPort, ref string DeviceType);

        /// <summary>
        /// The <see cref="AddtoFavouritesGroup"/> API enables the Favourite group feature of the framework. The Favourite feature is based on
        /// per product basis, but for framework it is same as any other grouping of parameters. If there is a requirement to use favourite
        /// functionality, first Identify whether the controller supports the favuorite/user group functionality. This is by identifying whether 
        /// GroupNames with the name Favourites exists in the collection. 
        /// One the favourite group exists in the Product. The framework <see cref="AddtoFavouritesGroup"/> or <see cref="RemovefromFavouritesGroup"/> can be called 
        /// to manipulate the group collection. The framework will also update the <see cref="IParameter"/> collection to reflect the addition or deletion.
        /// Any changes to the parameter information is saved on a Autosave and Load on demand basis using <see cref="StopReadWriteEngine"/>. 
        /// The GUI has to call for saving or loading in case multiple parameters are manipulated and proper decision have to be 
        /// taken in case of load. If there is no custom group availble the interface returns 0 will be returned.
        /// The GUI has to land both the collections (CustomParameterCollection,ParameterCollection), remove all the parameters with group 
        /// name as CustomParameterCollection (also delete the collection for more user friendly manner), call the <see cref="AddtoFavouritesGroup"/> or <see cref="AddtoFavouritesGroup"/> 
        /// depending on the operation and rebuild the CustomParameterCollection (Optional).
        /// </summary>
        /// <param name="groupName"> API expects Favourites Group name </param>
        /// <param name="parameterName"> Provide the parameter to be added or removed from Favourites group </param>
        /// <param name="parameterCollection"> Key might be the device key and value will be the object of all the parameters. </param>
        /// <returns> Status of the operation </returns>
        int AddtoFavouritesGroup(string groupName, string parameterName, ref Dictionary<string, IParameter> parameterCollection);
        /// <summary>
        /// Takes the same arguments as AddtoFavouritesGroup. The collection is ref so that the
        /// updated dictionary reaches the caller.
        /// </summary>
        int RemovefromFavouritesGroup(string groupName, string parameterName, ref Dictionary<string, IParameter> parameterCollection);
        int StartReadWriteEngine(int ReadInterval, IController ICONTROLLER, bool Log);
        int StopReadWriteEngine();
        /// <summary>
        /// WriteInstData is overloaded on IController and IParameter. Passing a null literal is
        /// therefore ambiguous and will not compile without a cast.
        /// </summary>
        int WriteInstData(IController ICONTROLLER);
        int WriteInstData(IParameter IPARAMETER);

        /// <summary>
        /// The <see cref="AddReadParameter"/>,<see cref="AddWriteParameter"/>,<see cref="RemoveReadParameter"/>,<see cref="RemoveWriteParameter"/> 
        /// These APIs work only when the <see cref="StopReadWriteEngine"/> is running. The parameter keys of the parameters to be simulated must be 
        /// provided in the argument list. In case of write simulation the second argument must be provided with the float value to be written.
        /// The return value must be 0 in case of parameters are added properly, in case of any non zero return value the User of framework should wait 
        /// and try again. When the user wants to convey a change, the user should call it. The functions also work when a ControllerKey is provided as 
        /// well. It updates the entire collection. the return value for that is collection count.
        /// </summary>
        /// <param name="ParameterKey"> Provide the parameter to be added or removed from read or write parameter  list </param>
        /// <param name="ParameterValue"> In case of <see cref="AddWriteParameter"/> value for the parameter to be provided in float format. </param>
        /// <returns> Status of the operation </returns>
        int AddReadParameter(string ParameterKey);
        /// <summary>
        /// The value is a float, so integers above 2^24 are not all exact. For example, 16777217
        /// becomes 16777216.
        /// </summary>
        int AddWriteParameter(string ParameterKey, float ParameterValue);
        int RemoveReadParameter(string ParameterKey);
        int RemoveWriteParameter(string ParameterKey);
        int ConnectDevice(string CommName, string ProtocolName, string CommPort, string DeviceKey);
        /// <summary>
        /// The second overload adds a leading BaudRate. The other four arguments keep the same
        /// order in both overloads.
        /// </summary>
        int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey);

        /// <summary>
        /// The <see cref="GetParameterList"/> API also provides powerful parameter update functionality once the parameters are 
        /// requested <see cref="SetParameterList"/> function is expecting the same collection back to update the parameters once available.
        /// Irrespective of whether the API <see cref="StartReadWriteEngine"/> and parameter add/remove API's are used, Framework is capable 
        /// of handling single reads/writes and keeping the updated value available always. This API along with the ParameterAPI's provide the 
        /// Framework to also update the updated param value.
        /// </summary>
        /// <param name="ParameterCollection"> This collection provides the expected collection of parameters to update/provide. 
        /// Key is the unique parameter reference and Value is of the <see cref="IParameter"/> type. </param>
        
        int GetParameterList(ref Dictionary<string, IParameter> ParameterCollection);
        /// <summary>
        /// Both list methods take the dictionary by ref. Per the summary above, SetParameterList
        /// expects the same collection that GetParameterList returned.
        /// </summary>
        int SetParameterList(ref Dictionary<string, IParameter> ParameterCollection);
        int EnableParameterProgramming(string DeviceKey);
        int DisableParameterProgramming(string DeviceKey);
        bool IsReadWriteEngineRunning();
        int SearchParameters(ref Dictionary<string, IParameter> InputParameterCollection, string KeyWord);
        /// <summary>
        /// All four arrays are out, so on a normal return the caller always receives newly assigned
        /// arrays, never its own.
        /// </summary>
        int GetStatusInfoList(out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters);
        int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue);
        int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys);
        /// <summary>
        /// Takes a ConcurrentDictionary, unlike the plain Dictionary arguments elsewhere. A caller
        /// holding a Dictionary must convert it first.
        /// </summary>
        int GetParameterEDRule(string ParameterKey,float Value,IParameter PARAMETER,System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection,out string[] Rule);
        /// <summary>
        /// Project info comes first and controller info second. Both share the ConnectedDeviceInfo
        /// type, so swapped arguments still compile.
        /// </summary>
        int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey);
        int SaveCollection(System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey);
        /// <summary>
        /// The input collection is passed by value, not ref. The result comes back as a separate
        /// out dictionary.
        /// </summary>
        int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset);
        int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter);
        int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule);
        ConnectedDeviceInfo GetConnectedDeviceInfo();
        /// <summary>
        /// The comm object is passed by ref, so the implementation may replace the caller's
        /// reference. The same applies to SetCBKObject.
        /// </summary>
        void SetCommObject(string CommKey, ref ICommObject ObjICommObject);
        void SetCBKObject(ref IExtractCBK ObjIExtractCBK);
        string GetCommKey();
        void AddParameterToSpecialPollingList(string ParameterKey);
        void RemoveParameterFromSpecialPollingList(string ParameterKey);
        /// <summary>
        /// ModelNumber is out, but deviceFileInfo is ref, so the caller must pass an assigned
        /// dictionary variable for the latter.
        /// </summary>
        int GetDeviceFileModel(string DeviceFileName, out string ModelNumber,ref Dictionary<string, float> deviceFileInfo);
        int GetDeviceSpecificInfoViaUI();
        int GetNormalPolligParameterListCount();
        int GetSpecialPollingParameterListCount();
        void ChangeUser(string UserName);
        int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string VersionNo, FunctionMode mMode);
        int ExportExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath);
        /// <summary>
        /// Unlike most members here, this returns the parameter value itself rather than an int
        /// status.
        /// </summary>
        float GetParameterValue(string ParameterKey);
        int UpdateDescription(string Description);
        int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection);
        int GetControllerBaudRate(ref int BaudRate);
        int SkipFactoryResetParameters();
        int AddFactoryResetParameters();
        int GetSkipParameterlist(ref List<string> AttributeNames);
        /// <summary>
        /// Here DeviceStatus is a bool passed by ref, not the DeviceStatus class of this namespace.
        /// </summary>
        int ISDeviceChanged(ref bool DeviceStatus);
        int AddCheckSumValue(string ConfigFilePath);
        Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo);
        Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo);
        /// <summary>
        /// These setters correspond in order to the Name0 to Name5 arguments of Init.
        /// </summary>
        void SetName0(string Name);
        void SetName1(string Name);
        void SetName2(string Name);
        void SetName3(string Name);
        void SetName4(string Name);
        void SetName5(string Name);
        void SetDeviceKey(string DeviceKey);
        /// <summary>
        /// This method will execute a package <b>656</b> for every 5 seconds
        /// </summary>
        /// <param name="ICONTROLLER">Controller instance of <see cref="IController"/></param>
        /// <returns>Success if no error</returns>
        int StartHeartBeat(IController ICONTROLLER);
        /// <summary>
        /// This method will execute a package <b>656</b>
        /// </summary>
        /// <returns>Success if no error</returns>
        int StopHeartBeat();
        /// <summary>
        /// DependantParameterCollection is out, so the caller's variable is always reassigned on a
        /// normal return.
        /// </summary>
        int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection);
        
        int GetFullCodeNumber(out string FullCodeNumber);

        int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection);

        int OpenCDFFile(string filePath);

        /// <summary>
        /// Overloaded. The one-argument form takes no isDBCreated flag.
        /// </summary>
        int OpenCDFFile(string filePath, bool isDBCreated);

        /// <summary>
        /// Items are RPCAlarmData, whose setters raise PropertyChanged. A bound view therefore sees
        /// both collection changes and item edits.
        /// </summary>
        int ReadRPCActiveAlarms(out System.Collections.ObjectModel.ObservableCollection<RPCAlarmData> RPCActiveAlarms);

        int ReadRPCHistoryAlarms(out System.Collections.ObjectModel.ObservableCollection<RPCAlarmData> RPCHistoryAlarms);

        int ReadCDFFileinRPC(ref string FilePath);

        int ResetActiveAlarms();

        /// <summary>
        /// All five arrays are out and are reassigned on every normal return.
        /// </summary>
        int GetManualIOInfoList(out string[] AnalogInputList, out string[] AnalogOutputList, out string[] DigitalInputList, out string[] DigitalOutputList, out string[] VirtualList);
        /// <summary>
        /// Both the PNU and the value are int here, whereas AddWriteParameter takes a float.
        /// </summary>
        int WriteAKCCSpecificValue(int PNU, int ParameterValue);
        /// <summary>
        /// Returns a non-generic ArrayList, so elements come back as object and the caller must
        /// cast them. The same applies to getServiceAndTestOnlyParameters.
        /// </summary>
        int getParameterRelationList(out System.Collections.ArrayList relationList);
        int RemoveAllSpecialpollingParameter();
        int getServiceAndTestOnlyParameters(out System.Collections.ArrayList relationList);

        int GetQuickParameterStrings(out System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> quickSetupParameterStrings);
        /// <summary>
        /// Also takes a ConcurrentDictionary for the write collection, like GetParameterEDRule.
        /// </summary>
        int EnumVisibilityEval(string parameterKey, float value, string rule, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility);
        /// <summary>
        /// Takes only Name0 to Name4, without Name5, unlike Init and OpenConfiguration.
        /// </summary>
        int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList);
        
        /// <summary>
        /// The firmware writers share the FirmwareData plus controller signature. FirmwareData
        /// carries its own Progress and CancellationToken.
        /// </summary>
        int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller);
        int GetERCActiveAlarms(out int AlarmValue);
        int WriteEETFirmware(FirmwareData FirmwareData, IController Controller);
        int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// The out FirmwareData is the same type that WriteEKE100Firmware takes.
        /// </summary>
        int OpenEKE100ZipFile(string FilePath, out FirmwareData firmwareData);
        int CheckMainSwitchONStatus();
        int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParamterList);
        int UpdateAutomationDataParse(ref bool IsAutomationParse);
        void emptySpecialPNUBuckets();
        void emptyReadPNUBuckets();
        void controllerConnectionWhenGraphOpenedStatus(bool setValue);
        /// <summary>
        /// The dictionary is ref, so the implementation may fill the caller's instance or replace
        /// it.
        /// </summary>
        int getControllerValues(IController ICONTROLLER, ref Dictionary<string, IParameter> mDeviceParameterCollection);
        void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey);
    
   }
}
