using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Collections.ObjectModel;


namespace Dorrevia.Framework
{
    /// <summary>
    /// The manager keeps one IDevice per DeviceKey and forwards keyed calls to it; an unknown key
    /// yields an error code.
    /// </summary>
    public interface IDeviceMgr
    {
        /// <summary>
        /// Must succeed before any other call; UnInit releases what Init set up.
        /// </summary>
        int Init();

        int UnInit();


        /// <summary>
        /// Sets the user for later access checks; AuthenticateUser does not call this.
        /// </summary>
        void SetUser(String User);

        /// <summary>
        /// Set the current UI culture 
        /// </summary>
        /// <param name="CurrentCulture">Culture to set</param>
        /// <returns>Returns 0 if success</returns>
        int SetCurrentCulture(CultureInfo CurrentCulture);

        /// <summary>
        /// This function sets either true or false for isAddReadParameterCompleted
        /// </summary>
        /// <param name="setValue">boolean</param>        
        void setAddReadParameterCompletionStatus(string DeviceKey, bool setValue);

        /// <summary>
        /// The keyed DeviceMgr setters forward the value to the IDevice registered under DeviceKey.
        /// </summary>
        void setParameterCollectionModificationStatus(string DeviceKey, bool value);

        /// <summary>
        /// Keyed form of IDevice.setChartIsOpenStatus.
        /// </summary>
        void setChartIsOpenStatus(string DeviceKey, bool value);
        /// <summary>
        /// Both bucket-emptying calls act only on the device named by DeviceKey.
        /// </summary>
        void emptySpecialPNUBuckets(string DeviceKey);//Function to empty the specialPNUBuckets dictionary
        void emptyReadPNUBuckets(string DeviceKey);//Function to empty the readPNUBuckets dictionary
        /// <summary>
        /// Keyed form of IDevice.controllerConnectionWhenGraphOpenedStatus.
        /// </summary>
        void controllerConnectionWhenGraphOpenedStatus(string DeviceKey, bool setValue);

        /// <summary>
        /// Gets the list of supported languages from the Language File
        /// </summary>
        /// <param name="SupportCulture">List of supported Languages</param>
        /// <returns>Returns 0 if success</returns>
        int GetSupportedLanguages(out  List<CultureInfo> SupportCulture);

        /// <summary>
        /// Gets the Culture information for a particular language
        /// </summary>
        /// <param name="Language"> Language eg:English</param>
        /// <param name="CurrentCulture">Culture Object</param>
        /// <returns>Returns 0 if success else Returns error code</returns>
        int GetLanguageCulture(string Language, out CultureInfo CurrentCulture);
        /// <summary>
        /// Sets either true or false for updateReadValue in Readwritewngine class
        /// </summary>
        /// <param name="setValue">bool</param>
        void setUpdatedReadValueStatus(string DeviceKey, bool value);
        /// <summary>
        /// Creates a Configuration file (*.cfg) for the device and saves the configuration file to the particular path
        /// </summary>
        /// <param name="Name0">Name0 of the Device eg: ED</param>
        /// <param name="Name1">Name1 of the Device eg: 017</param>
        /// <param name="Name2">Name2 of the Device eg :Range 21 | Variable 01</param>
        /// <param name="Name3">Name3 of the Device eg: s_1_1</param>
        /// <param name="Name4">Name4 of the Device eg: a_1_1</param>
        /// <param name="Name5">Name5 of the Device eg: Master EKE | c_SF s_SF a_SF ERC</param>
        /// <param name="ConfigName">Configuration NAme eg Dorrevia.ald</param>
        /// <param name="ParameterCollection">Output Paramter :Collection of Parameters for particular instance of the device</param>
        /// <param name="ConfigFilePath">Output parameter :Path of the configuration file eg: C:\Dorrevia.ald</param>
        /// <param name="Description">Description for each project</param>
        /// <param name="ProductSpecificInfo">ProductSpecificInfo for each project</param>
        /// <returns>Returns 0 if Success else Returns error code</returns>
        int CreateNewConfiguration(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5,
                                String ConfigName, ref Dictionary<string, IParameter> ParameterCollection, out String ConfigFilePath, String Description, Dictionary<string, string> ProductSpecificInfo);

        /// <summary>
        /// Saves the Product Specific Information in the configuration file
        /// </summary>
        /// <param name="ProductInfo">Product related information which is stored in the XML file</param>
        /// <param name="ConfigFilePath">Path of the configuration file</param>
        /// <returns>Returns 0 if Success else Returns error code</returns>
        int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath);

        /// <summary>
        /// Gets the Product Specific Information in the configuration file
        /// </summary>
        /// <param name="ConfigFilePath">Path of the configuration file</param>
        /// <returns>Returns 0 if Success else Returns error code</returns>
        int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo);

        /// <summary>
        /// Opens a saved configuration file (*.cfg) and populates the parameter collection
        /// </summary>
        /// <param name="ConfigFilePath">File Path of the Configuration file eg: C:\ Dansfoss.ald</param>
        /// <param name="Name0">Name0 of the device is populated</param>
        /// <param name="Name1">Name0 of the device is populated</param>
        /// <param name="Name2">Name0 of the device is populated</param>
        /// <param name="Name3">Name0 of the device is populated</param>
        /// <param name="Name4">Name0 of the device is populated</param>
        /// <param name="Name5">Name0 of the device is populated</param>
        /// <param name="ParameterCollection">Populates Parameter collection | eg :EKC- 202</param>
        /// <returns>Returns 0 if Success else Returns error code</returns>
        int OpenConfigurtion(string ConfigFilePath, ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5,
                             ref Dictionary<string, IParameter> ParameterCollection, out string Description);

        /// <summary>
        /// Saves the modified parameter value in the config file
        /// </summary>
        /// <param name="ParameterName">Input paramter  parameter Name eg:001 or c003 or s_101_162 or a_ss22 or 20103 etc </param>
        /// <param name="ParameterValue">Input paramter  Parameter value (String)due to choosen after multiplying the *scale factor</param>
        /// <param name="MinVal">Input paramter  Parameter value (String)due to choosen after multiplying the *scale factormincal after multiplying with scale factor</param>
        /// <param name="MaxVal">Input paramter  Parameter value (String)due to choosen after multiplying the *scale factormincal after multiplying with scale factormax value</param>
        /// <param name="DataType">Input paramter  Parameter Datatypei.e tpye of data i eg :int,txt,bit</param>
        /// <param name="ConfigFilePath">Input paramter  FilePath eg :C:\Configuration\ED179.cfg</param>
        /// <returns>Returns 0 if Success else Returns error code</returns>
        int AutoSave(string ParameterName, string ParameterValue, string MinVal, string MaxVal, string DataType, string ConfigFilePath);

        /// <summary>
        /// Gets the License key from the file if already present in then settings file
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <returns></returns>
        int GetLicenseKey(out string LicenseKey);

        /// <summary>
        /// Gets the Installed license id from the license file  
        /// </summary>
        /// <returns></returns>
        string GetLicenseId();


        /// <summary>
        /// Updates the license file with the new License key which is entered
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <returns></returns>
        Boolean UpdateLicense(string LicenseKey);

        /// <summary>
        /// Returns the Expiry date for the License key that is being installed based on the installed date
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <returns></returns>
        int GetExpiryDate(string LicenseKey, string InstalledDate, out string NDays, out string ExpiryDate);

        /// <summary>
        /// Compares the InstallData with the Actual date to determine if the license has expired or notS
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <param name="InstalledData"></param>
        /// <returns></returns>
        int CheckLicense(string LicenseKey, string InstalledData);

        /// <summary>
        /// Gets exact Installed date from the data which is saved as object in setting file
        /// </summary>
        /// <param name="InstalledData"></param>
        /// <param name="installedDate"></param>
        /// <returns></returns>
        int GetInstalledDate(string InstalledData, out string installedDate);

        /// <summary>
        /// Gets the Product Configuration object
        /// </summary>
        /// <returns>Product Configuration object</returns>
        IProductConfig GetIProductConfig();

        /// <summary>
        /// Returns the shared map manager that is handed to each device during Init.
        /// </summary>
        IMAPMgr GetIMAPMgr();

        /// <summary>
        /// Get device enum list
        /// </summary>
        /// <param name="ConfigFilePath">Path of the configuration file</param>
        /// <param name="Enum"> Enum requested list eg :R_GASTYPE</param>
        /// <param name="Value">eg:R_GASTYPE | Value -01</param>
        /// <param name="EnumName">Enum name list  eg: R_GASTYPE |Value -01 | Name |R12</param>
        /// <returns>Returns 0 if success else error code</returns>
        int GetEnumName(String ConfigFilePath, String Enum, int Value, out String EnumName);

        /// <summary>
        /// Gets corresponding enum value for a particular string
        /// </summary>
        /// <param name="ConfigFilePath">Path of the configuration file</param>
        /// <param name="Enum">Return Enum value of Enum string</param>
        /// <param name="Enumstring">eg: R12 returns 02</param>
        /// <param name="EnumValue">eg: 02</param>
        /// <returns>Returns 0 if success else error code</returns>
        int GetEnumValue(String ConfigFilePath, String Enum, string Enumstring, out int EnumValue);

        /// <summary>
        /// Gets Enum names
        /// </summary>
        /// <param name="ConfigFilePath">Path of the configuration file</param>
        /// <param name="Enum"> Enum requested list eg :R_GASTYPE</param>
        /// <param name="EnumNames"> Enum requested list eg : R12 | R22</param>
        /// <returns>Return 0 if sucess else error code</returns>
        int GetEnumNames(String ConfigFilePath, String Enum, out String[] EnumNames);


        /// <summary>
        /// Closed the particular instance of the device
        /// </summary>
        /// <param name="DeviceKey">COMPort number eg: COM-4 ETC, COM-10 </param>
        /// <returns>Returns 0 if success else error code</returns>
        int CloseDevice(String DeviceKey);

        /// <summary>
        /// Gets the default language from the settings file
        /// </summary>
        /// <param name="Language">default language</param>
        /// <returns>Returns 0 if success else error code</returns>
        int GetDefaultLanguage(out string Language);


        /// <summary>
        /// Saves Language to the settings file as the default for later sessions.
        /// </summary>
        int SetDefaultLanguage(String Language);

        /// <summary>
        /// Reads the default folder from the settings.
        /// </summary>
        int GetDefaultLocation(out String DefaultLocation);

        /// <summary>
        /// ISPwdProtected tells whether user logins require a password.
        /// </summary>
        int GetPasswordProtectionStatus(out Boolean ISPwdProtected);

        /// <summary>
        /// To get the user of the device config
        /// </summary>
        /// <returns></returns>
        string GetUser();

        /// <summary>
        /// The unit chosen here governs the conversions done by CheckAndConvertUnitInfo.
        /// </summary>
        int SetTempratureUnit(String TemparatureUnit);

        /// <summary>
        /// Returns the unit set by SetTempratureUnit.
        /// </summary>
        int GetTempratureUnit(out string TempratureUnit);

        /// <summary>
        /// RefreshInterval is a string; parse it before use as a read interval in milliseconds.
        /// </summary>
        int GetRefreshInterval(out string RefreshInterval);

        /// <summary>
        /// Returns false on a wrong password; it does not change the current user.
        /// </summary>
        Boolean AuthenticateUser(string User, string Password);

        /// <summary>
        /// Products receives the names of the supported products.
        /// </summary>
        int GetProducts(out string[] Products);

        /// <summary>
        /// Both arguments are by ref; NumberOfPort should match the length of ComPortList when the
        /// call returns.
        /// </summary>
        int GetAvailableVCPPorts(ref string[] ComPortList, ref int NumberOfPort);

        /// <summary>
        /// Returns false when no device is registered under DeviceKey.
        /// </summary>
        bool IsOnlineDevice(String DeviceKey);

        /// <summary>
        /// Both overloads turn an error code from these interfaces into text for the user.
        /// </summary>
        string GetStatusDescription(int errorCode);

        string GetStatusDescription(string errorCode);

        /// <summary>
        /// The out arrays are parallel: index i of each array describes the same discovered device.
        /// </summary>
        int DeviceIdentification(out String[] Name0, out String[] Name1, out String[] Name2, out String[] Name3, out String[] Name4, out String[] Name5, out String[] CommName, out String[] ProtocolName, out String[] CommPort, out String[] CommId);

        /// <summary>
        /// Same parallel-array contract as DeviceIdentification, for Bluetooth Low Energy devices.
        /// </summary>
        int BleDeviceIdentification(out String[] Name0, out String[] Name1, out String[] Name2, out String[] Name3, out String[] Name4, out String[] Name5, out String[] CommName, out String[] ProtocolName, out String[] CommPort, out String[] CommId);

        /// <summary>
        /// Creates the XML file for setting.Values are read from user class variables and saved in the XML file
        /// </summary>
        /// <param name="FilePath">Location of the setting file</param>
        /// <returns>Returns 0 if success, else error code</returns>
        int CreateSettingsFile(String FilePath);

        /// <summary>
        /// Checks if the XML file loaded is valid or not
        /// Checks whether all required tags are thre or not
        /// </summary>
        /// <param name="FilePath">Location of the setting file</param> 
        /// <returns>Returns 0 if success else error code</returns>
        int IsValidSettingsFile(String FilePath);

        /// <summary>
        /// Loads the XML file
        /// Checks if the given entry is present in the file, if not puts the entry in the file
        /// </summary>
        /// <param name="FilePath">Location of the setting file</param> 
        /// <param name="Settingsname">String to add</param>
        /// <param name="GroupName">Group name "Settings" or "Modbus"</param>
        /// <param name="EntryStatus">Out parameter - first time- True| false</param>
        /// <returns>Returns 0 if success else error code</returns>
        int IsFirstTimeEntry(String FilePath, String Settingsname, String GroupName, out String EntryStatus, out String ModbusEntryStatus);

        /// <summary>
        /// Gets the software update status
        /// </summary>
        /// <param name="SWUpdateStatus"></param>
        /// <returns></returns>
        int GetSWUpdateStatus(out string SWUpdateStatus);

        /// <summary>
        /// Returns the path of the general help file.
        /// </summary>
        int GetGeneralHelpFilepath(out string Filepath);

        /// <summary>
        /// destinationName and filePath belong to the help topic for destinationIndex.
        /// </summary>
        int GetDestinationIndex(String name0, String name1, String destinationIndex, out String destinationName, out String filePath);

        /// <summary>
        /// Gets the Product List avaliable in the Product Config
        /// </summary>
        /// <param name="ProductList"></param>
        /// <returns></returns>
        int GetProductList(out Dictionary<string, string[]> ProductList);


        /// <summary>
        /// Lists the products offered when creating a new project, mapped by group.
        /// </summary>
        int GetCreateNewProductsList(out Dictionary<string, string[]> ProductList);


        /// <summary>
        /// IsDefault chooses whether the default names or the full list is returned.
        /// </summary>
        int GetProductsNamesList(string Name0, string Name1, string Name, bool IsDefault, out string[] NameValue);

        /// <summary>
        /// Updates the recent neo - xml file(list of projects recently opened in the neo software)
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="projectName"></param>
        /// <returns></returns>
        int UpdateRecentProjectsList(String projectPath, String projectName, out Dictionary<string, string> projectList);

        /// <summary>
        /// Gets the Recent Projects List - used to update the recentness projects list
        /// </summary>
        /// <param name="projectList"></param>
        /// <param name="maxProject"></param>
        /// <returns></returns>
        int GetRecentProjectsList(out Dictionary<string, string> projectList, out int maxProject);

        /// <summary>
        /// Gets the Settings and Modbus Values - Used to get Port values if default is set to auto
        /// </summary>
        /// <param name="settingsValue"></param>
        /// <param name="IsModbusSettings"></param>
        /// <param name="Name0"></param>
        /// <returns></returns>
        int GetSettingsValues(out Dictionary<string, string> settingsValue, bool IsModbusSettings, string Name0);

        /// <summary>
        /// Add a parameter to a favourites group.This function inturns calls
        /// AddtoFavouritesgroup function in the IProduct Object
        /// </summary>
        /// <param name="groupname">The group or set to which the parameter needs to be added.</param>
        /// <param name="parametername">the unique ID of the parameter to be added</param>
        /// <param name="configFilePath">Path of the configuration file, where the favourites groups
        /// are created and appended to.</param>
        /// <returns>Returns 0 if success else error code</returns>
        int AddtoFavouritesGroup(String groupName, String parameterName, String configFilePath, ref Dictionary<string, IParameter> parameterCollection);

        /// <summary>
        /// Remove a parameter from a particular favourite group. This function inturn calls
        /// RemoveFromfavouritesgroup function in the IProduct Object.
        /// </summary>
        /// <param name="groupname">The group or set to which the parameter needs to be added.</param>
        /// <param name="parametername">the unique ID of the parameter to be added</param>
        /// <param name="configFilePath">Path of the configuration file, where the favourites groups
        /// are created and appended to.</param>
        /// <returns>Returns 0 if success else error code</returns>
        int RemovefromFavouritesGroup(String groupName, String parameterName, String configFilePath, ref Dictionary<string, IParameter> parameterCollection);

        /// <summary>
        /// AttributeValue is the attribute found in the tag whose value matches Value for product
        /// Name0.
        /// </summary>
        int GetProductFeatures(String Name0, String TagName, String AttributeName, String Value, out String AttributeValue);


        /// <summary>
        /// Connects the device based on the Prodcon selectd in the Name0 (refere IECHP Framework)
        /// </summary>
        /// <param name="Name0">Name 0 of the Device eg: EKC</param>
        /// <param name="Name1">Name1 of the Device eg: 202</param>
        /// <param name="Name2">Name2 of the Device eg| EKE- Varible 01 | EKC - Range 21</param>
        /// <param name="Name3">Name3 of the Device eg: s_1_1</param>
        /// <param name="Name4">Name4 of the Device eg: a_1_1</param>
        /// <param name="Name5">Name5 of the Device eg: EKE - Master  | EKC - c_SF s_SF a_SF</param>
        /// <param name="CommPort">Communication Port number Characteristic of the Port eg: COM-2 on windows</param>
        /// <param name="DeviceKey">Output Parameter : DeviceKey which is required for all further operations with the device  reference of IECHP Framework</param>
        /// <returns>Returns 0 if Success else returns an error code</returns>
        int ConnectDevice(String Name0, String Name1, String Name2, String Name3, String Name4, String Name5, String CommPort, out String DeviceKey);

        /// <summary>
        /// Overload that also takes the baud rate.
        /// </summary>
        int ConnectDevice(String Name0, String Name1, String Name2, String Name3, String Name4, String Name5, int BaudRate, String CommPort, out String DeviceKey);

        /// <summary>
        /// Starts the Read-Write engine for a particular device. Reference IECHP Framework
        /// </summary>
        /// <param name="DeviceKey">Communication PortNumber Device key. Communication port number should be connected before invoking this function</param>
        /// <param name="ReadInterval">Read Interval in MilliSeconds,
        /// This specifies the amount of interval the ReadWrite Engine should wait for 
        /// after one cycle read cycle is completed or one read operation is completed
        /// Optimal value is 400 milliSeconds
        /// </param>
        /// <param name="ICONTROLLER">Contoller interface, this is a callback to UI, when the read-write happens asynchronously.</param>
        /// <param name="Log">enable or disable logging to a file. Each read cycle the features like read cycle count, time taken for the cycle, and the parameters read and thier values.</param>
        /// <returns></returns>
        int StartReadWriteEngine(string DeviceKey, int ReadInterval, IController ICONTROLLER, bool Log);

        /// <summary>
        /// Stops the Read Write Engine. The read write engine gets shuted down after finishing all the read and write operations if any pending. No abrupt termination of the Read-Write Engine
        /// </summary>
        /// <param name="DeviceKey">Communication port number.Also it is used as Device Key. Device key is unique number on a Communication port.</param>
        /// <returns></returns>
        int StopReadWriteEngine(string DeviceKey);

        /// <summary>
        /// This an asynchronous Write function.This function is to instruct the Read-Write Engine to write the instantenously when the ReadWrite Engine is ready.No need to wait for the Read cycle to complete before performing the write. if the Read Cycle is in progress the read gets aborted by the ReadWrite Engine and the Instantenous write begins.After the Completion of write, it resumes back the Read Cycle. At anytime its always on Driving seat. Time bend occurs at the OS level for this race.
        /// </summary>
        /// <param name="DeviceKey">Communication port number.Also it is used as Device Key. Device key is unique number on a Communication port.</param>
        /// <param name="ICONTROLLER">Contoller interface, this is a callback to UI, when the read-write happens asynchronously.</param>
        /// <returns>Return 0 if sucess else error code</returns>
        int WriteInstData(string DeviceKey, IController ICONTROLLER);

        /// <summary>
        /// This an asynchronous Write function.This function is to instruct the Read-Write Engine to write the instantenously when the ReadWrite Engine is ready.No need to wait for the Read cycle to complete before performing the write. if the Read Cycle is in progress the read gets aborted by the ReadWrite Engine and the Instantenous write begins.After the Completion of write, it resumes back the Read Cycle. At anytime its always on Driving seat. Time bend occurs at the OS level for this race.
        /// </summary>
        /// <param name="DeviceKey">Communication port number.Also it is used as Device Key. Device key is unique number on a Communication port.</param>
        /// <param name="IPARAMETER">Parameter Interface, this is a callback to UI, when the read-write happens asynchronously.</param>
        /// <returns>Return 0 if sucess else error code</returns>
        int WriteInstData(string DeviceKey, IParameter IPARAMETER);

        /// <summary>
        /// Adds parameter at the tail end of the Read Collection for ReadWrite Engine to perform the operation.When a specific parameter is Present in the Read Collection, the parameter value displayed on the UI gets updated with the controller value when the next read is performed by Read-Write Engine. For Read Functionality the Parameter should be added to the Read Collection
        /// </summary>
        /// <param name="DeviceKey">The port number to which the parameter is specific to.</param>
        /// <param name="ParameterKey">Unique Key of the parameter</param>
        /// <returns></returns>
        int AddReadParameter(string DeviceKey, string ParameterKey);

        /// <summary>
        /// Adds parameter in the Write Collection for ReadWrite Engine to perform the operation.
        /// When a specific parameter is Present in the Write Collection, it gets Inserted/updated in the WriteCollection
        /// The parameter New Value modifications entered on the UI is updated as a part of Write Operation when the next read or write is performed by Read-Write Engine. 
        /// </summary>
        /// <param name="DeviceKey">The port number to which the parameter is specific to.</param>
        /// <param name="ParameterKey">Unique Key of the parameter</param>
        /// <param name="ParameterValue">New Value of the parameter</param>
        /// <returns>returns 0,if sucess</returns>
        int AddWriteParameter(string DeviceKey, string ParameterKey, float ParameterValue);

        /// <summary>
        /// Removes the parameter from the Read Collection.
        /// The Read Collection is used by the Read-Write Engine to Perform Read cycle.
        /// During each read cycle the parameters specific in the Read Collection are read and thier values get updated accordingly on the UI.
        /// </summary>
        /// <param name="DeviceKey">The port number to which the parameter is specific to.</param>
        /// <param name="ParameterKey">Unique Key of the parameter</param>
        /// <returns>returns 0 if success</returns>
        int RemoveReadParameter(string DeviceKey, string ParameterKey);

        /// <summary>
        /// Removes the parameter from the write list.
        /// This list is used be the Read-Write Engine to Perform the Write operations
        /// </summary>
        /// <param name="DeviceKey">The port number to which the parameter is specific to. </param>
        /// <param name="ParameterKey">Unique Key of the parameter</param>
        /// <returns>returns 0 if success</returns>
        int RemoveWriteParameter(string DeviceKey, string ParameterKey);

        /// <summary>
        /// Provides the Parameter Collection Reference for a commPort 
        /// </summary>
        /// <param name="DeviceKey">Unique Identifier for a Communication Port - COM2, COM3 is a stadard representation of a Com port. TCP-IP-100 can be a representation for a Ethernet Port There is no restriction for the Device Key. DeviceKey is often a commPort</param>
        /// <returns>ParameterCollection Refernce or NULL is none exists</returns>
        int GetParameterList(string DeviceKey, ref Dictionary<String, IParameter> ParameterCollection);

        /// <summary>
        /// Sets/Updates list of parameter injected into ParameterCollection of a commPort with the existing collection
        /// </summary>
        /// <param name="DeviceKey">Unique Identifier for a Communication Port - COM2, COM3 is a stadard representation of a Com port. TCP-IP-100 can be a representation for a Ethernet Port There is no restriction for the Device Key. DeviceKey is often a commPort</param>
        /// <param name="ParameterCollection">ParameterCollection.ParameterCollection should hold atleast 1 parameters required for establishment of ReadWrite Engine</param>
        /// <returns>0/Failure Code</returns>
        int SetParameterList(string DeviceKey, ref Dictionary<String, IParameter> ParameterCollection);

        /// <summary>
        /// Detects the state of ReadWrite Engine
        /// </summary>
        /// <returns>true if running else false</returns>
        bool IsReadWriteEngineRunning(string DeviceKey);

        /// <summary>
        /// Searches the Parameter in the input PAramter collection. Parameters matching the KeyWord are populated 
        /// </summary>
        /// <param name="InputParameterCollection">Input Parameter Collection to be Search.The the Search result is loaded in the same containerT</param>
        /// <param name="KeyWord">Key Word to Search. No "*" wildcards are supported</param>
        /// <returns>0 on success or error code on failure</returns>
        int SearchParameters(string DeviceKey, ref Dictionary<String, IParameter> InputParameterCollection, String KeyWord);

        /// <summary>
        /// Every out value is given in the unit chosen by UnitSetting, read from the named columns
        /// of IPARAMETER.
        /// </summary>
        int CheckAndConvertUnitInfo(String UnitSetting, String UnitColumnName, String DefaultValueColumnName, String MinColumnName, String MaxColumnName, String ReadOnlyColumnName, String ScaleColumnName, IParameter IPARAMETER, out String Unit, out String DefaultValue, out String MinValue, out String MaxValue,out String Value, out String ScaleValue);

        /// <summary>
        /// Overload that also selects the unit by UnitUniqueId.
        /// </summary>
        int CheckAndConvertUnitInfo(String UnitSetting, String UnitColumnName, String UnitUniqueId, String DefaultValueColumnName, String MinColumnName, String MaxColumnName, String ReadOnlyColumnName, String ScaleColumnName, IParameter IPARAMETER, out String Unit, out String DefaultValue, out String MinValue, out String MaxValue,out String Value, out String ScaleValue);

        /// <summary>
        /// DecimalValue sets the decimal places of the result, so 4 C with one decimal gives
        /// "39.2".
        /// </summary>
        void ConvertToF(String UnitSetting,String Unit, float CValue, String DecimalValue,out String FValue);

        /// <summary>
        /// Inverse of ConvertToF, so 39.2 F with one decimal gives "4.0".
        /// </summary>
        void ConvertToC(String UnitSetting, String Unit, float FValue, String DecimalValue, out String CValue);

        /// <summary>
        /// Returns only the unit, without converting any values.
        /// </summary>
        void CheckAndGetUnit(String UnitSetting,String UnitColumnName, IParameter IPARAMETER, out String Unit);
        /// <summary>
        /// Check this before ClearDeviceDictionary or any keyed call.
        /// </summary>
        bool IsDeviceDictionaryisNULL();
        /// <summary>
        /// Forgets every registered device; existing DeviceKeys stop resolving.
        /// </summary>
        bool ClearDeviceDictionary();

        int EnableParameterProgramming(string DeviceKey);

        int DisableParameterProgramming(string DeviceKey);

        /// <summary>
        /// CommPort receives the names of the virtual COM ports.
        /// </summary>
        int GetVCPPorts(out String[] CommPort);

        /// <summary>
        /// PortNumber receives the USB port identifiers.
        /// </summary>
        int GetUSBPorts(out String[] PortNumber);

        /// <summary>
        /// The help text and images are selected by the Name0 to Name2 product identity.
        /// </summary>
        int GetProductHelpDescription(string Name0, string Name1, string Name2, out string Description);

        int GetProductHelpImage(string Name0, string Name1, string Name2, out Image ProductImage);

        int GetProductHelpSupportImage(string Name0, string Name1, string Name2, out Image SupportImage);

        int GetProductHelpSupportSubImage(string Name0, string Name1, string Name2, out Image SupportImage);

        /// <summary>
        /// SelectedParameter is optional; when null, the wizard content is chosen by ParameterName
        /// alone.
        /// </summary>
        int GetWizardImageandText(string Name1, string Name, string ParameterName, string EnumValue, out Image GeneralImage, out Image ValueSpecificImage, out String GeneralText, out String ValueSpecificText, string SelectedParameter = null);

        /// <summary>
        /// Discovery results reach the UI asynchronously through ICONTROLLER.
        /// </summary>
        int StartDiscoveryEngine(IController ICONTROLLER);

        /// <summary>
        /// Check before starting a new discovery to avoid running two at once.
        /// </summary>
        bool IsDiscoveryEngineRunning();

        /// <summary>
        /// Covers the engine started by StartAutoConnectEngine.
        /// </summary>
        bool IsAutoDetectEngineRunning();

        /// <summary>
        /// Keyed form of IDevice.GetStatusInfoList.
        /// </summary>
        int GetStatusInfoList(string DeviceKey, out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters);

        /// <summary>
        /// Keyed form of IDevice.ResolveValue.
        /// </summary>
        int ResolveValue(String DeviceKey, IParameter IPARAMETER, string InputValue, out string OutputValue);


        /// <summary>
        /// Maps parameter keys to their favourite groups for the product Name0 and Name1.
        /// </summary>
        int GetFavouritesList(string Name0, String Name1, out Dictionary<String, String> FavouriteParameterKeys);

        /// <summary>
        /// Turns an access-level value into the names of the levels it grants.
        /// </summary>
        void ResolveAccessLevelEnum(float AccessLevelValue, out String[] AccessLevelNames);

        /// <summary>
        /// Sets the UI callback used by later asynchronous operations.
        /// </summary>
        void SetController(IController ICONTROLLER);

        /// <summary>
        /// Keyed forms of the IDevice rule and dependency calls follow.
        /// </summary>
        int GetDepedentBitParameterKeys(string DeviceKey, IParameter PARAMETER, out string[] ParameterKeys);

        /// <summary>
        /// Keyed form of IDevice.GetParameterEDRule.
        /// </summary>
        int GetParameterEDRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, out String[] Rule);

        /// <summary>
        /// Keyed form of IDevice.GetFolderDlgFilter.
        /// </summary>
        int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter);

        /// <summary>
        /// Keyed form of IDevice.FactoryReset.
        /// </summary>
        int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset);

        /// <summary>
        /// Keyed form of IDevice.IsProjectCompatibleWithDevice.
        /// </summary>
        int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey);
        /// <summary>
        /// Keyed form of IDevice.SaveCollection.
        /// </summary>
        int SaveCollection(System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey);

        /// <summary>
        /// Keyed form of IDevice.GetEnumVisibilityRule.
        /// </summary>
        int GetEnumVisibilityRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, Dictionary<String, int> QuicksettingValueCollection, out String[] Rule);

        /// <summary>
        /// Gets the Connected Device Information
        /// </summary>        
        /// <returns>Device Information</returns>
        ConnectedDeviceInfo GetConnectedDeviceInfo();

        /// <summary>
        /// Add Specific Pollinglist which is not in Configuration file
        /// </summary>        
        /// <returns>NA</returns>
        void AddParameterToSpecialPollingList(string DeviceKey, string ParameterKey);

        /// <summary>
        /// Remove Specific Pollinglist item which is not in Configuration file
        /// </summary>        
        /// <returns>NA</returns>
        void RemoveParameterFromSpecialPollingList(string DeviceKey, string ParameterKey);

        /// <summary>
        /// Gets the DeviceSpecificInfo From Device File    
        /// </summary>          
        /// <param name="Devicekey">Product Devicekey</param>
        /// <param name="DeviceFilename"> File Name</param>
        /// <param name="ModelNumber"> DeviceModelNumber</param>
        /// <param name="deviceFileInfo"> deviceFileInfo</param>
        /// <returns>0 if sucess else error code</returns>
        int GetDeviceFileModel(String DeviceKey, String DeviceFileName, out String ModelNumber, ref Dictionary<String, Single> deviceFileInfo);

        /// <summary>
        /// To readValue for ET6H Master GetPVnumber  
        /// </summary>
        /// <param name="Devicekey">DeviceKey</param>
        /// <returns>0 if sucess else error code</returns>
        int GetDeviceSpecificInfoViaUI(String DeviceKey);

        /// <summary>
        /// Get Normal Polling ParameterList Count
        /// </summary>
        /// <param name="Devicekey">DeviceKey</param>
        /// <returns></returns>
        int GetNormalPolligParameterListCount(String DeviceKey);

        /// <summary>
        /// Get Special Polling ParameterList count
        /// </summary>
        /// <param name="Devicekey">DeviceKey</param>
        /// <returns></returns>
        int GetSpecialPollingParameterListCount(String DeviceKey);

        /// <summary>
        /// SaveConfigurationAsXML file
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="FilePath"></param>
        /// <param name="VersionNo"></param>
        /// <param name="mMode"></param>
        /// <returns></returns>
        int SaveConfigurationAsXML(string DeviceKey, Dictionary<string, IParameter> ParameterCollection, string FilePath, string VersionNo, FunctionMode mMode);

        /// <summary>
        /// Export Extension files 
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="DestinationPath"></param>
        /// <returns></returns>
        int ExportExtensionFiles(string DeviceKey, Dictionary<string, IParameter> ParameterCollection, string DestinationPath);

        /// <summary>
        /// Connects automatically to detected devices and reports through Icontroller; stop it with
        /// StopAutoConnectEngine.
        /// </summary>
        int StartAutoConnectEngine(IController Icontroller);

        /// <summary>
        /// Stops the engine started by StartAutoConnectEngine.
        /// </summary>
        int StopAutoConnectEngine();

        /// <summary>
        /// As with the IDevice version, a float is returned directly with no error code.
        /// </summary>
        float GetParameterValue(string DeviceKey, string ParameterKey);


        /// <summary>
        /// Status is an integer state code for auto detection.
        /// </summary>
        void SetAutoDetectionStatus(int Status);


        /// <summary>
        /// Update the description in the Config file ie the ED code 123-A-A-A
        /// </summary>
        /// <param name="Description">Description in the Config file ie the ED code 123-A-A-A</param>
        /// <returns>Returns 0 for success</returns>
        int UpdateDescription(string DeviceKey, string Description);

        /// <summary>
        /// This function is to Update and Get current Password attached to a specific User Name
        /// </summary>
        /// <param name="User">Input Parameter</param> 
        /// <param name="Password">Output Parameter</param>
        /// <returns>Returns True if success</returns>
        bool UpdatePassword(string User, string Password);

        /// <summary>
        /// Keyed form of IDevice.ApplyEKERule.
        /// </summary>
        int ApplyEKERule(string DeviceKey, ref Dictionary<String, float> TempParameterCollection);

        /// <summary>
        /// Returns the stored password for User.
        /// </summary>
        String GetPasswordFor(string User);

        /// <summary>
        /// Lists the features that User may use.
        /// </summary>
        String[] GetFeatureListFor(string User);

        /// <summary>
        /// AttributeValue receives the PV number for the product.
        /// </summary>
        int GetPVNumber(string Name1, string Name2, out string AttributeValue);

        /// <summary>
        /// Keyed form of IDevice.GetControllerBaudRate.
        /// </summary>
        int GetControllerBaudRate(String DeviceKey, ref int BaudRate);

        /// <summary>
        /// This function is to skip the factory reset for the parameters which are add in the _skip.xml file
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <returns>Returns 0 if success</returns>
        int SkipFactoryResetParameters(string DeviceKey);

        /// <summary>
        /// This function is to reset the parameters which are add in the ERC_X_F_factreset_parms.xml file
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <returns>Returns 0 if success</returns>
        int AddFactoryResetParameters(string DeviceKey);

        /// <summary>
        /// The favourite-file calls forward to IFavouriteFileMgr.
        /// </summary>
        int GetFavouriteFileList(out ObservableCollection<FavouriteFileInfo> projectList);

        /// <summary>
        /// projectList receives the updated list after the addition.
        /// </summary>
        int SetFavouriteFileList(String projectName, String projectPath, string name1, out ObservableCollection<FavouriteFileInfo> projectList);

        /// <summary>
        /// A file is identified by the name, path and name1 together.
        /// </summary>
        int RemoveFavouriteFile(String projectName, String projectPath, string name1);

        /// <summary>
        /// Gets the Differenciation between MBAE and EKE from Device
        /// </summary>
        /// <param name="Name1"></param>        
        /// <returns></returns>
        int GetDeviceType(ref int Name1);

        /// <summary>
        /// This function is get the values which are add in the attribute names from the _skip.xml file
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <param name="AttributeNames">Output Paramter</param> 
        /// <returns>Returns 0 if success</returns>
        int GetSkipParameterlist(string DeviceKey, ref List<string> AttributeNames);

        /// <summary>
        /// Keyed form of IDevice.ISDeviceChanged.
        /// </summary>
        int ISDeviceChanged(string DeviceKey, ref bool DeviceStatus);

        /// <summary>
        /// Keyed form of IDevice.AddCheckSumValue.
        /// </summary>
        int AddCheckSumValue(string DeviceKey, string ConfigFilePath);

        /// <summary>
        /// Looks up Name2 in the product config from the other name parts.
        /// </summary>
        string GetName2FromProductConfigFor(String Name0, String Name1, String Name3);

        /// <summary>
        /// Keyed forms of the print helpers.
        /// </summary>
        Dictionary<String, String> GetPrimaryInfoForPrint(String Devicekey, Dictionary<String, String> ProductInfo);

        Dictionary<String, String> GetAccessoryInfoForPrint(String Devicekey, Dictionary<String, String> ProductInfo);

        /// <summary>
        /// Get the Resource value of a parameter
        /// </summary>
        /// <param name="Name">String of the resource property</param>
        /// <returns>Returns the Resource object</returns>
        object GetResourceObject(string DeviceKey, string Name);

        /// <summary>
        /// Keyed heartbeat calls; stop the heartbeat before CloseDevice.
        /// </summary>
        int StartHeartBeat(string DeviceKey, IController ICONTROLLER);

        /// <summary>
        /// Stops the heartbeat for DeviceKey.
        /// </summary>
        int StopHeartBeat(string DeviceKey);

        /// <summary>
        /// Keyed form of IDevice.GetDependentParameterfromVisibility.
        /// </summary>
        int GetDependentParameterfromVisibility(String DeviceKey, string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection);

        /// <summary>
        /// Keyed form of IDevice.GetFullCodeNumber.
        /// </summary>
        int GetFullCodeNumber(string DeviceKey, out string FullCodeNumber);

        /// <summary>
        /// Keyed form of IDevice.SetXMLValue.
        /// </summary>
        int SetXMLValue(string DeviceKey, string Value, string AttributeName, string Filepath);

        /// <summary>
        /// The three location getters return folders kept in the settings.
        /// </summary>
        int GetSaveASLocation(out string SaveASLocation);

        /// <summary>
        /// Returns the folder used to open project files.
        /// </summary>
        int GetOpenFileLocation(out string OpenFileLocation);

        /// <summary>
        /// Returns the folder used to open CDF files.
        /// </summary>
        int GetOpenCDFLocation(out string OpenCDFLocation);

        /// <summary>
        /// Name5 receives the PV versions available for the code number.
        /// </summary>
        int GetPVVersionList(string Name0, string Name1, string CodeNumber, out string[] Name5);

        /// <summary>
        /// Narrows the result of GetPVVersionList to the software version SW.
        /// </summary>
        int GetPVVersion(string Name0, string Name1, string CodeNumber, string SW, out string[] Name5);

        /// <summary>
        /// Derives Name2 and Name4 from the other ERC name parts.
        /// </summary>
        int GetERCName2andName4(string Name0, string Name1, string Name3, string Name5, out string Name2, out string Name4);

        /// <summary>
        /// Returns true only when the product config has an entry for the full name tuple.
        /// </summary>
        Boolean CheckSupportedController(string Name0, string Name1, string Name2, string Name3, string Name4);

        /// <summary>
        /// this API is used to read the original cdf values of the parameter collection
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ReadparameterCollection"></param>
        /// <returns></returns>
        int AutoReadParameterCollection(string DeviceKey, ref Dictionary<string, IParameter> ReadparameterCollection);


        /// <summary>
        /// The number suffixes give the name parts used as lookup keys: 013 means Name0, Name1 and
        /// Name3.
        /// </summary>
        int GetName2ByName013(string Name0, string Name1, string Name3, out string[] Name2);

        /// <summary>
        /// Same naming rule, keyed by Name0 to Name3.
        /// </summary>
        int GetName4ByName0123(string Name0, string Name1, string Name2, string Name3, out string[] Name4);

        /// <summary>
        /// Keyed by Name1 and Name3, with Name0 also passed.
        /// </summary>
        int GetAppTypeByName13(string Name0, string Name1, string Name3, out string AppType);

        /// <summary>
        /// This function is to open a CDF file for the device
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <returns>Returns 0 if success</returns>
        int OpenCDFFile(string DeviceKey, string filePath);

        /// <summary>
        /// This function is to get the active alarms like alarm id and status 
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <returns>Returns 0 if success</returns>
        int ReadRPCActiveAlarms(string DeviceKey, out ObservableCollection<RPCAlarmData> RPCActiveAlarms);

        /// <summary>
        /// This function is to get the Historical alarms like alarm id and status 
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <returns>Returns 0 if success</returns>
        int ReadRPCHistoryAlarms(string DeviceKey, out ObservableCollection<RPCAlarmData> RPCHistoryAlarms);
        /// <summary>
        /// This function is to get thr filepath of UploadedCDF file if cdfload is true
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int ReadCDFFileinRPC(string DeviceKey, ref String FilePath);

        /// <summary>
        /// Keyed form of IDevice.ResetActiveAlarms.
        /// </summary>
        int ResetActiveAlarms(string DeviceKey);

        /// <summary>
        /// Keyed form of IDevice.GetManualIOInfoList.
        /// </summary>
        int GetManualIOInfoList(string DeviceKey, out String[] AnalogInputList, out String[] AnalogOutputList, out String[] DigitalInputList, out String[] DigitalOutputList, out String[] VirtualList);

        /// <summary>
        /// Sets only Name1 of the device under DeviceKey.
        /// </summary>
        int SetName1(String DeviceKey, string Name);

        /// <summary>
        /// This function is to write AKCC specificValues 
        /// </summary>
        /// <param name="DeviceKey">Input parameters</param>
        /// <returns>Returns 0 if success</returns>
        int WriteAKCCSpecificValue(string DeviceKey, int PNU, int ParameterValue);

        /// <summary>
        /// create relation list 
        /// </summary>
        /// <param name="relationList"></param>
        /// <returns></returns>
        int GetParameterRelationList(string DeviceKey, out System.Collections.ArrayList relationList);

        /// <summary>
        /// remove all special polling parameters from specialpolling not
        /// </summary>
        /// <returns></returns>
        int RemoveAllSpecialpollingParameter(string DeviceKey);


        /// <summary>
        ///  Get Service And test only parameters
        /// </summary>
        /// <param name="relationList"></param>
        /// <returns></returns>
        int GetServiceAndTestOnlyParameters(string DeviceKey, out System.Collections.ArrayList relationList);

        /// <summary>
        /// Get constant "+" seperated string of all quicksetup parameters FOR EACH APP TYPE
        /// </summary>
        /// <param name="quickSetupParameterStrings"></param>
        /// <returns></returns>
        int GetQuickParameterStrings(string DeviceKey, out Dictionary<string, List<String>> quickSetupParameterStrings);

        /// <summary>
        /// Keyed form of IDevice.EnumVisibilityEval.
        /// </summary>
        int EnumVisibilityEval(string deviceKey, string parameterKey, float value, string rule, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> writeParameterCollection, out List<String> enumVisibility);

        /// <summary>
        /// Keyed form of IDevice.Convertsettingfile.
        /// </summary>
        int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, string Filepath, ref Dictionary<string, IParameter> ParameterCollection, out List<String> DiffParameterKeyList);

        /// <summary>
        /// HeaderInfo receives the header of the CDF file named FileName.
        /// </summary>
        int ReadCDFHeaderInfo(String DeviceKey, String FileName, out HeaderInfo HeaderInfo);


        /// <summary>
        /// Also returns the CDF path that goes with the binary.
        /// </summary>
        int OpenBinaryFile(string FileName, out FirmwareData FirmwareData, out String CDFFilePath);

        /// <summary>
        /// Writes firmware prepared by OpenBinaryFile; progress goes through Controller.
        /// </summary>
        int WriteFirmwareFile(string Filename, FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// Keyed form of IDevice.GetERCActiveAlarms.
        /// </summary>
        int GetERCActiveAlarms(string DeviceKey, out Int32 AlarmValue);

        /// <summary>
        /// Reads the main-switch flags for the product Name0 and Name1.
        /// </summary>
        int GetMainSwitchONStatus(string Name0, string Name1, out Boolean IsVisible, out Boolean IsWrite);

        /// <summary>
        /// Stores the flags read by GetMainSwitchONStatus.
        /// </summary>
        int WriteMainSwitchONStatus(string Name0, string Name1, Boolean IsVisible, Boolean IsWrite);


        /// <summary>
        /// RealyType receives the relay type found in the file.
        /// </summary>
        int OpenEETBinaryFile(string FileName, out FirmwareData FirmwareData, out String RealyType, out String CDFFilePath);
        /// <summary>
        /// Writes firmware prepared by OpenEETBinaryFile.
        /// </summary>
        int WriteEETFirmware(string Filename, FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// Writes firmware prepared by OpenEKE100ZipFile.
        /// </summary>
        int WriteEKE100Firmware(string Filename, FirmwareData FirmwareData, IController Controller);
        /// <summary>
        /// Keyed form of IDevice.OpenEKE100ZipFile.
        /// </summary>
        int OpenEKE100ZipFile(string DeviceKey, string FilePath, out FirmwareData firmwareData);

        /// <summary>
        /// Keyed form of IDevice.CheckMainSwitchONStatus.
        /// </summary>
        int CheckMainSwitchONStatus(string DeviceKey);

        /// <summary>
        /// Keyed form of IDevice.GetVisibilityParameterList.
        /// </summary>
        int GetVisibilityParameterList(string DeviceKey, out Dictionary<string, IParameter> VisibilityParameterList);

        /// <summary>
        /// Reads the list of controllers from the controller settings.
        /// </summary>
        int GetControllerInfo(out ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Creates the settings file from the collection; UpdateControllerSettingFile rewrites an
        /// existing one.
        /// </summary>
        int CreateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Rewrites the controller settings from the collection.
        /// </summary>
        int UpdateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Keyed form of IDevice.UpdateAutomationDataParse.
        /// </summary>
        int UpdateAutomationDataParse(string DeviceKey, ref Boolean IsAutomationParse);

        /// <summary>
        /// Returns the information for the device that is currently connected.
        /// </summary>
        int GetConnectedDeviceInfo_DeviceConnected(out ConnectedDeviceInfo ConnectedDeviceInfo);

        /// <summary>
        /// productInfo is stored as the current device information until ResetConnectedDeviceInfo.
        /// </summary>
        int SetConnectedDeviceInfo_DeviceConnected(String productInfo);

        /// <summary>
        /// Updates only the address field of the current device information.
        /// </summary>
        void UpdateConnectedInfoAddress(String address);

        /// <summary>
        /// Adds the Modbus section to the settings file at FilePath.
        /// </summary>
        int AppendModbusSettingInSettingFile(String FilePath);

        /// <summary>
        /// Variant that adds the Modbus settings for AKCC25.
        /// </summary>
        int AppendModbusSettingFORAKCC25InSettingFile(String FilePath);

        /// <summary>
        /// Clears what SetConnectedDeviceInfo_DeviceConnected stored.
        /// </summary>
        void ResetConnectedDeviceInfo();
        //Function to get the ED parameters-start
        int getControllerValues(string DeviceKey, IController ICONTROLLER, ref Dictionary<String, IParameter> mDeviceParameterCollection);
        /// <summary>
        /// Keyed form of IDevice.SetSelectedColumnName.
        /// </summary>
        void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey);
    }
}
