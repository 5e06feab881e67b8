using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Dorrevia.T4CClient;
using System.Collections.Concurrent;
using System.Drawing;
using System.Collections.ObjectModel;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Contract between the desktop tool and a controller back end: discovery, connection,
    /// parameter read/write, project and settings files, units, licences, users and firmware. Most
    /// methods return an int status and hand results back through out or ref parameters, so callers
    /// must check the return value before using those outputs.
    /// </summary>
    public interface IController : IDiscoveryStatus
    {
        /// <summary>
        /// To get Error Description from Controller
        /// </summary>
        /// <param name="ErrorNumber"></param>
        /// <returns></returns>
        string GetErrorDescription(int ErrorNumber);

        /// <summary>
        /// Sets up the controller back end; it is meant to be called before the other methods, and
        /// UnInit should be called when the tool shuts down.
        /// </summary>
        int Init();

        /// <summary>
        /// Releases what Init set up; UnInit is the counterpart of Init.
        /// </summary>
        int UnInit();

        /// <summary>
        /// To set default language for Controller
        /// </summary>
        /// <param name="Language"></param>
        /// <returns></returns>
        int SetDefaultLanguage(string Language);

        /// <summary>
        /// To Get default language for Controller
        /// </summary>
        /// <param name="Language"></param>
        /// <returns></returns>
        int GetDefaultLanguage(out string Language);

        /// <summary>
        /// To get List of supported language by Framework
        /// </summary>
        /// <param name="SupportedLanguages"></param>
        /// <returns></returns>
        int GetSupportedLanguages(out List<CultureInfo> SupportedLanguages);

        /// <summary>
        /// To get the Default Location for Controller
        /// </summary>
        /// <param name="DefaultLocation"></param>
        /// <returns></returns>
        int GetDefaultLocation(out string DefaultLocation);

        /// <summary>
        /// To get Current Logged In User
        /// </summary>
        /// <returns></returns>
        string GetUser();

       /// <summary>
       /// To Create Settings file for Controller
       /// </summary>
       /// <param name="FilePath"></param>
       /// <returns></returns>
        int CreateSettingsFile(string FilePath);
        /// <summary>
        /// To check if a settings file is valid Settings or not
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        int IsValidSettingsFile(string FilePath);

        /// <summary>
        /// To Check if it is the first time Entry for FC or OED
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="SettingsName"></param>
        /// <param name="GroupName"></param>
        /// <param name="EntryStatus"></param>
        /// <param name="ModbusEntryStatus"></param>
        /// <returns></returns>
        int IsFirstTimeEntry(string FilePath,string SettingsName,string GroupName,out string EntryStatus,out string ModbusEntryStatus);

        /// <summary>
        /// To get the Status of the SW Update (Download or Not)
        /// </summary>
        /// <param name="UpdateStatus"></param>
        /// <returns></returns>
        int GetSWUpdateStatus(out string UpdateStatus);
        /// <summary>
        /// To get GEneral Help File Path for Controller (NOt Product Specific)
        /// </summary>
        /// <param name="Filepath"></param>
        /// <returns></returns>
        int GetGeneralHelpFilepath(out string Filepath);

        /// <summary>
        /// To Set Current Culture for Controller
        /// </summary>
        /// <param name="CurrentCulture"></param>
        /// <returns></returns>
        int SetCurrentCulture(CultureInfo CurrentCulture);

        /// <summary>
        /// To CUlture for a LAnaguage
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="CurrentCulture"></param>
        /// <returns></returns>
        int GetLanguageCulture(string Language, out CultureInfo CurrentCulture);

        /// <summary>
        /// To get Password Protection for software or not
        /// </summary>
        /// <param name="ISPwdProtected"></param>
        /// <returns></returns>
        int GetPasswordProtectionStatus(out bool ISPwdProtected);

        /// <summary>
        /// To get Created VedioData Products list
        /// </summary>
        /// <param name="Products"></param>
        /// <returns></returns>
        int GetProductsList(out Dictionary<string, string[]> Products);

        /// <summary>
        /// To get Cretaed CreateNewData Product List
        /// </summary>
        /// <param name="Products"></param>
        /// <returns></returns>
        int GetCreateNewProductsList(out Dictionary<string, string[]> Products);

        /// <summary>
        /// To Get Path fo the file based in Schema selected
        /// </summary>
        /// <param name="name0"></param>
        /// <param name="name1"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="destinationName"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        int GetDestinationIndex(string name0, string name1, string destinationIndex, out string destinationName, out string filePath);

        /// <summary>
        /// To Get the List of recent opened project
        /// </summary>
        /// <param name="projectList"></param>
        /// <param name="maxProjectList"></param>
        /// <returns></returns>
        int GetRecentProjectList(out Dictionary<string, string> projectList, out int maxProjectList);
        /// <summary>
        /// To get EnumNames in the enum parameter
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="enumValue"></param>
        /// <param name="enums"></param>
        /// <returns></returns>
        int GetEnumNames(string deviceKey, string enumValue, out string[] enums);

        /// <summary>
        /// To get EnumName of the corresponding Enum Value
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="enumValue"></param>
        /// <param name="Value"></param>
        /// <param name="enumName"></param>
        /// <returns></returns>
        int GetEnumName(string deviceKey, string enumValue, int Value, out string enumName);

        /// <summary>
        /// To get EnumValue of corresponding Enum name
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="EnumNames"></param>
        /// <param name="EnumName"></param>
        /// <param name="EnumValue"></param>
        /// <returns></returns>
        int GetEnumValue(string DeviceKey, string EnumNames, string EnumName, out int EnumValue);

        /// <summary>
        /// To update Recnet Project list
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="projectName"></param>
        /// <param name="projectList"></param>
        /// <returns></returns>
        int UpdateRecentProjectList(string projectPath, string projectName, out Dictionary<string, string> projectList);

      /// <summary>
      /// To Create a New COnfiguration
      /// </summary>
      /// <param name="Name0"></param>
      /// <param name="Name1"></param>
      /// <param name="Name2"></param>
      /// <param name="Name3"></param>
      /// <param name="Name4"></param>
      /// <param name="Name5"></param>
      /// <param name="ConfigName"></param>
      /// <param name="ParameterCollection"></param>
      /// <param name="ConfigFilePath"></param>
      /// <param name="Description"></param>
      /// <param name="ProductSpecificInfo"></param>
      /// <returns></returns>
        int CreateNewConfiguration(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string ConfigName, ref Dictionary<string, IParameter> ParameterCollection, out string ConfigFilePath, string Description, Dictionary<string, string> ProductSpecificInfo);

        /// <summary>
        /// Stores product-specific key and value pairs against the configuration file given by
        /// ConfigFilePath. GetProductSpecificInfo reads them back for the same path.
        /// </summary>
        int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath);

        /// <summary>
        /// To get Product Specific Info for a config file path
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="ProductInfo"></param>
        /// <returns></returns>
        int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo);

        /// <summary>
        /// To Open a Config File
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="name0"></param>
        /// <param name="name1"></param>
        /// <param name="name2"></param>
        /// <param name="name3"></param>
        /// <param name="name4"></param>
        /// <param name="name5"></param>
        /// <param name="parameterCollection"></param>
        /// <param name="Description"></param>
        /// <returns></returns>
        int OpenConfiguration(string projectName, ref string name0, ref string name1, ref string name2, ref string name3, ref string name4, ref string name5, ref Dictionary<string, IParameter> parameterCollection,out string Description);

        /// <summary>
        /// To save a paramater to Controller memory
        /// </summary>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterValue"></param>
        /// <param name="MinVal"></param>
        /// <param name="MaxVal"></param>
        /// <param name="DataType"></param>
        /// <param name="ConfigFilePath"></param>
        /// <returns></returns>
        int Save(string ParameterName, string ParameterValue, string MinVal, string MaxVal, string DataType,string ConfigFilePath);
        /// <summary>
        /// To Get a copy on Product Config
        /// </summary>
        /// <returns></returns>
        IProductConfig GetproductConfig();

        /// <summary>
        /// To Get a Copy of Map Manager in Framework
        /// </summary>
        /// <returns></returns>
        IMAPMgr GetMapMgr();

        /// <summary>
        /// To get the Serial and USB setting values
        /// </summary>
        /// <param name="settingsValue"></param>
        /// <returns></returns>
        int GetSettingsValues(out Dictionary<string, string> settingsValue, bool IsModbusSetting, string Name0);

        /// <summary>
        /// To Add an enum to Favourite
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="parameterName"></param>
        /// <param name="configFilePath"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        int AddtoFavouritesGroup(string groupName, string parameterName, string configFilePath, ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// To remove an enum from Favourite Group
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="parameterName"></param>
        /// <param name="configFilePath"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        int RemovefromFavouritesGroup(string groupName, string parameterName, string configFilePath, ref Dictionary<string, IParameter> ParameterCollection);

        #region Device Discovery
        /// <summary>
        /// To get list of available VCP ports in a system
        /// </summary>
        /// <param name="ComPortList"></param>
        /// <param name="NumberofPort"></param>
        /// <returns></returns>
        int GetAvailableVCPPorts(ref string[] ComPortList, ref int NumberofPort);


        /// <summary>
        /// Queries a device on the given communication channel, protocol and port. The device
        /// answer comes back in objResponse, and the channel identifier comes back in CommId.
        /// </summary>
        int GetERCInformation(string CommName, string ProtocolName, string PortNumber, out ResponseInfo objResponse,out string CommId);
        /// <summary>
        /// Callback that passes a firmware download status message on to the user interface.
        /// </summary>
        void UpdateFWDownloadStatus(string msg);

        /// <summary>
        /// Callback that passes a progress message on to the user interface.
        /// </summary>
        void UpdateProgressBar(string msg);
        /// <summary>
        /// Closes the device with the given id. The id is expected to be one that came from a
        /// connect or discovery call.
        /// </summary>
        int closeDevice(string DeviceID);
        #endregion

        #region Heart Beat interface methodss
        /// <summary>
        /// Reports progress as a fraction of the total work. For example, TotalWork 200 and
        /// Progress 50 means a quarter of the work is done.
        /// </summary>
        void UpdateProgress(int TotalWork, int Progress, string Message, string Operation);
        /// <summary>
        /// Callback raised by the read/write engine after it reads a parameter; Status carries the
        /// outcome of the read.
        /// </summary>
        void ReadParameterUpdated(int Status, string ParameterKey, string Message, DateTime Now);
        /// <summary>
        /// Callback raised after a parameter write, carrying the value that was written.
        /// </summary>
        void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, DateTime Now);
        /// <summary>
        /// Reports the state of the engine itself, separately from the status of the current
        /// operation.
        /// </summary>
        void UpdateStatus(int EngineStatus, int Status, string Message, DateTime Now);
        /// <summary>
        /// Starts the periodic polling for one device. ReadInterval sets the polling period,
        /// UserControl receives the updates, and Log turns logging on or off. StopReadWriteEngine
        /// with the same DeviceKey ends the polling.
        /// </summary>
        int StartReadWriteEngine(string DeviceKey, int ReadInterval, IView UserControl, bool Log);
        /// <summary>
        /// Stops the polling that StartReadWriteEngine started for the same DeviceKey.
        /// </summary>
        int StopReadWriteEngine(string DeviceKey);
        /// <summary>
        /// Writes the values held by a view to the device at once, without waiting for the polling
        /// cycle.
        /// </summary>
        int WriteInstData(string DeviceKey, IView UserControl);
        /// <summary>
        /// Writes a single parameter to the device at once.
        /// </summary>
        int WriteInstData(string DeviceKey,IParameter IPARAMETER);
        /// <summary>
        /// Looks up one attribute in the product features for the tag TagName. Only entries whose
        /// AttributeName matches Value are used, and the result comes back in AttributeValue.
        /// </summary>
        int GetProductFeatures(string Name0, string TagName, string AttributeName, string Value, out string AttributeValue);
        /// <summary>
        /// Shows or hides the timer in the user interface.
        /// </summary>
        int ShowTimer(bool flag);

        /// <summary>
        /// To Show Progressbar in counter
        /// </summary>
        /// <param name="count"></param>
        void ShowCounter(int count);
        /// <summary>
        /// StartProgressBar and StopProgressBar are meant to be called as a pair around a long
        /// operation.
        /// </summary>
        void StartProgressBar();
        /// <summary>
        /// Stops the progress bar that StartProgressBar began.
        /// </summary>
        void StopProgressBar();
 

        #endregion

        /// <summary>
        /// To Add Parameter to Read Bucket
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        int AddReadParameter(string DeviceKey, string ParameterKey);

        /// <summary>
        /// TO remove paramter from Read Bucket
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        int RemoveReadParameter(string DeviceKey, string ParameterKey);

        /// <summary>
        /// To Add paramter to write Bucket
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <param name="ParameterValue"></param>
        /// <returns></returns>
        int AddWriteParameter(string DeviceKey, string ParameterKey, float ParameterValue);
        /// <summary>
        /// TO remove paramter from Write Bucket
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        int RemoveWriteParameter(string DeviceKey, string ParameterKey);

        /// <summary>
        /// Converts the unit, default, minimum, maximum, current and scale values of a parameter
        /// for the given unit setting. The column-name arguments choose which parameter fields are
        /// read.
        /// </summary>
        int CheckAndConvertUnitInfo(string UnitSetting, string UnitColumnName, string DefaultValueColumnName, string MinColumnName, string MaxColumnName, string ReadOnlyColumnName, string ScaleColumnName, IParameter IPARAMETER, out string Unit, out string DefaultValue, out string MinValue, out string MaxValue, out string Value, out string ScaleValue);
        /// <summary>
        /// Same conversion as the overload above, but the unit is also matched by UnitUniqueId.
        /// </summary>
        int CheckAndConvertUnitInfo(string UnitSetting, string UnitColumnName, string UnitUniqueId, string DefaultValueColumnName,
            string MinColumnName, string MaxColumnName, string ReadOnlyColumnName, string ScaleColumnName, IParameter IPARAMETER,
            out string Unit, out string DefaultValue, out string MinValue, out string MaxValue, out string Value, out string ScaleValue);

        /// <summary>
        /// Converts a Celsius value to Fahrenheit, formatted with the number of decimals given in
        /// DecimalValue. For example, 4.0 °C becomes 39.2 °F.
        /// </summary>
        void ConvertToF(string UnitSetting, string Unit, float CValue, string DecimalValue, out string FValue);
        /// <summary>
        /// Reverse of ConvertToF. For example, 39.2 °F becomes 4.0 °C.
        /// </summary>
        void ConvertToC(string UnitSetting, string Unit, float FValue, string DecimalValue, out string CValue);
        /// <summary>
        /// Resolves only the unit text of the parameter, without converting any values.
        /// </summary>
        void CheckAndGetUnit(string UnitSetting, string UnitColumnName, IParameter IPARAMETER, out string Unit);

        /// <summary>
        /// Checks the licence key against the installation data; the outcome is given by the return
        /// code.
        /// </summary>
        int CheckLicense(string LicenseKey, string InstalledData);

        /// <summary>
        /// Returns the stored licence key.
        /// </summary>
        int GetLicenseKey(out string LicenseKey);
        /// <summary>
        /// To get License ID
        /// </summary>
        /// <returns></returns>
        string GetLicenseId();

        /// <summary>
        /// Stores a new licence key. The bool result tells whether the update succeeded.
        /// </summary>
        Boolean UpdateLicense(string LicenseKey);
        /// <summary>
        /// To connect a device
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="PortNumber"></param>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int ConnectDevice(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string PortNumber, out string DeviceKey);

        /// <summary>
        /// To connect a device
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="BaudRate"></param>
        /// <param name="PortNumber"></param>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int ConnectDevice(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, int BaudRate, string PortNumber, out string DeviceKey);

        /// <summary>
        /// To get Parameter List
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        int GetParameterList(string DeviceKey, ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// To set paramterlist
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        int SetParameterList(string DeviceKey, ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// To Check if Device dictionary is NUll or not
        /// </summary>
        /// <returns></returns>
        bool IsDeviceDictionaryisNULL();

        /// <summary>
        /// To Check if read write engine is running
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        bool IsReadWriteEngineRunning(string DeviceKey);

        /// <summary>
        /// To search a parameter
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="InputParameterCollection"></param>
        /// <param name="KeyWord"></param>
        /// <returns></returns>
        int SearchParameters(string DeviceKey, ref Dictionary<string, IParameter> InputParameterCollection, string KeyWord);

        /// <summary>
        /// To Enable Parameter programming by sending 6B autentication command
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int EnableParameterProgramming(string DeviceKey);

        /// <summary>
        /// To Disable paramter programming sending 6B autentication command
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int DisableParameterProgramming(string DeviceKey);
        
        /// <summary>
        /// To get VCP ports
        /// </summary>
        /// <param name="PortNumber"></param>
        /// <returns></returns>
        int GetVCPPorts(out string[] PortNumber);
        /// <summary>
        /// To get USB ports
        /// </summary>
        /// <param name="PortNumber"></param>
        /// <returns></returns>
        int GetUSBPorts( out string[] PortNumber);

        /// <summary>
        /// To SEt Temperature unit as C or F
        /// </summary>
        /// <param name="TemparatureUnit"></param>
        /// <returns></returns>
        int SetTempratureUnit(string TemparatureUnit);

        /// <summary>
        /// To get Temparature unit
        /// </summary>
        /// <param name="TempratureUnit"></param>
        /// <returns></returns>
        int GetTempratureUnit(out string TempratureUnit);

        /// <summary>
        /// To get refresh rate
        /// </summary>
        /// <param name="RefreshInterval"></param>
        /// <returns></returns>
        int GetRefreshInterval(out string RefreshInterval);

        /// <summary>
        /// To clear dynamic device dictionary
        /// </summary>
        /// <returns></returns>
        bool ClearDeviceDictionary();

        /// <summary>
        /// To start discovery process for Controller
        /// </summary>
        /// <param name="IDISCOVERYSTATUS"></param>
        /// <returns></returns>
        int StartDiscoveryEngine(IDiscoveryStatus IDISCOVERYSTATUS);


        /// <summary>
        /// To get Product name list from DB based on input provided
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name"></param>
        /// <param name="IsDefault"></param>
        /// <param name="NameValue"></param>
        /// <returns></returns>
        int GetProductsNamesList(string Name0, string Name1, string Name,bool IsDefault, out string[] NameValue);

        /// <summary>
        /// To Get Produt Description
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Description"></param>
        /// <returns></returns>
        int GetProductHelpDescription(string Name0, string Name1, string Name2, out string Description);

        /// <summary>
        /// To get Product ImageStream
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="ProductImage"></param>
        /// <returns></returns>
        int GetProductHelpImage(string Name0, string Name1, string Name2, out Image ProductImage);

        /// <summary>
        /// To get Support Image Stream
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="SupportImage"></param>
        /// <returns></returns>
        int GetProductHelpSupportImage(string Name0, string Name1, string Name2, out Image SupportImage);

        /// <summary>
        /// To get Wizard Image stream and Text
        /// </summary>
        /// <param name="Name1"></param>
        /// <param name="Name"></param>
        /// <param name="ParameterName"></param>
        /// <param name="EnumValue"></param>
        /// <param name="GeneralImage"></param>
        /// <param name="ValueSpecificImage"></param>
        /// <param name="GeneralText"></param>
        /// <param name="ValueSpecificText"></param>
        /// <param name="SelectedParameter"></param>
        /// <returns></returns>
        int GetWizardImageandText(string Name1, string Name, string ParameterName, string EnumValue, out Image GeneralImage , out Image ValueSpecificImage, out string GeneralText,out string ValueSpecificText , string SelectedParameter = null);

        /// <summary>
        /// To Check if Discovery engine is running
        /// </summary>
        /// <returns></returns>
        bool IsDiscoveryEngineRunning();
        /// <summary>
        /// To check if autodetect engine is running
        /// </summary>
        /// <returns></returns>
        bool IsAutoDetectEngineRunning();
        /// <summary>
        /// To get Input list
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="InputList"></param>
        /// <param name="OutputList"></param>
        /// <param name="AlarmList"></param>
        /// <param name="SpecialParameters"></param>
        /// <returns></returns>
        int GetStatusInfoList(string DeviceKey,out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters);

        /// <summary>
        /// To Resolve a value based on Enum, Format etc
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="IPARAMETER"></param>
        /// <param name="InputValue"></param>
        /// <param name="OutputValue"></param>
        /// <returns></returns>
        int ResolveValue(string DeviceKey, IParameter IPARAMETER,string InputValue, out string OutputValue);
        /// <summary>
        /// To get Favourites List
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="FavouriteParameterKeys"></param>
        /// <returns></returns>
        int GetFavouritesList(string Name0, string Name1, out Dictionary<string, string> FavouriteParameterKeys);

        /// <summary>
        /// To resolve access level enum based on float value
        /// </summary>
        /// <param name="AccessLevelValue"></param>
        /// <param name="AccessLevelNames"></param>
        void ResolveAccessLevelEnum(float AccessLevelValue, out string[] AccessLevelNames);

        /// <summary>
        /// To get Expiry Date for Library
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <param name="InstalledDate"></param>
        /// <param name="NDays"></param>
        /// <param name="ExpiryDate"></param>
        /// <returns></returns>
        int GetExpiryDate(string LicenseKey, string InstalledDate, out string NDays, out string ExpiryDate);

        /// <summary>
        /// To get Installed Date
        /// </summary>
        /// <param name="InstalledData"></param>
        /// <param name="installedDate"></param>
        /// <returns></returns>
        int GetInstalledDate(string InstalledData, out string installedDate);

        /// <summary>
        /// To set a discover status
        /// </summary>
        /// <param name="IDISCOVERYSTATUS"></param>
        void SetDiscoveryStatus(IDiscoveryStatus IDISCOVERYSTATUS);

        /// <summary>
        /// TO Get Depedent bit Paramaeter keys
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="ParameterKeys"></param>
        /// <returns></returns>
        int GetDepedentBitParameterKeys(string DeviceKey, IParameter PARAMETER, out string[] ParameterKeys);

        /// <summary>
        /// To get Emergency Shutdown rule 
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="WriteParameterCollection"></param>
        /// <param name="Rule"></param>
        /// <returns></returns>
        int GetParameterEDRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule);

        /// <summary>
        /// TO check if the connected device and the open project device are the same
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Controllerinfo"></param>
        /// <param name="Devicekey"></param>
        /// <returns></returns>
        int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey);
  
        /// <summary>
        /// To save collection of parameters in a device
        /// </summary>
        /// <param name="WriteParameterCollection"></param>
        /// <param name="Operation"></param>
        /// <param name="Devicekey"></param>
        /// <returns></returns>
        int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey);

        /// <summary>
        /// To Factory Reset a product (RC & Valves)
        /// </summary>
        /// <param name="mParameterCollection"></param>
        /// <param name="Operation"></param>
        /// <param name="Devicekey"></param>
        /// <param name="ParametersToFactoryReset"></param>
        /// <returns></returns>
        int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset);

        /// <summary>
        /// To get the Folder browser dialog filter name
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Devicekey"></param>
        /// <param name="Dialogfilter"></param>
        /// <returns></returns>
        int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter);

        /// <summary>
        /// To Get Filtered Enum Names based on Enum vsibility Rule
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="QuicksettingValueCollection"></param>
        /// <param name="Rule"></param>
        /// <returns></returns>
        int GetEnumVisibilityRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule);

        /// <summary>
        /// Returns information about the device that is currently connected;
        /// ResetConnectedDeviceInfo clears it.
        /// </summary>
        ConnectedDeviceInfo GetConnectedDeviceInfo();

        /// <summary>
        /// Clears the connected-device information, for example after a disconnect.
        /// </summary>
        void ResetConnectedDeviceInfo();


        /// <summary>
        /// To add paramter to Special Polling List
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        void AddParameterToSpecialPollingList(string DeviceKey, string ParameterKey);
        /// <summary>
        /// Counterpart of AddParameterToSpecialPollingList for the same device and parameter key.
        /// </summary>
        void RemoveParameterFromSpecialPollingList(string DeviceKey, string ParameterKey);
        /// <summary>
        /// Reads the model number from a device file. deviceFileInfo is passed by ref, so the
        /// method can fill it or change it in place.
        /// </summary>
        int GetDeviceFileModel(string DeviceKey, string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo);

        /// <summary>
        /// Reads device-specific information for the device through the user interface.
        /// </summary>
        int GetDeviceSpecificInfoViaUI(string DeviceKey);
        /// <summary>
        /// Returns how many parameters are in the normal polling list of the device.
        /// </summary>
        int GetNormalPolligParameterListCount(string DeviceKey);
       
        /// <summary>
        /// Returns how many parameters are in the special polling list of the device.
        /// </summary>
        int GetSpecialPollingParameterListCount(string DeviceKey);

        /// <summary>
        /// Checks the user name and password. SetUser records the current user, and GetUser returns
        /// it.
        /// </summary>
        bool AuthenticateUser(string UserName, string Password);

        /// <summary>
        /// Sets the current user, the same value that GetUser later returns.
        /// </summary>
        void SetUser(string User);

        /// <summary>
        /// To Save configuration as CDF
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="FilePath"></param>
        /// <param name="mMode"></param>
        /// <returns></returns>
        int SaveConfigurationAsXML(string DeviceKey, Dictionary<string, IParameter> ParameterCollection, string FilePath, FunctionMode mMode);

        /// <summary>
        /// To Export Extenion Files
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="DestinationPath"></param>
        /// <returns></returns>
        int ExportExtensionFiles(string DeviceKey, Dictionary<string, IParameter> ParameterCollection,string DestinationPath);

        /// <summary>
        /// To start Auto connect Engine
        /// </summary>
        /// <param name="IPortDetectStatus"></param>
        /// <returns></returns>
        int StartAutoConnectEngine(IPortDetectStatus IPortDetectStatus);

        /// <summary>
        /// To stop auto Connect Engine
        /// </summary>
        /// <returns></returns>
        int StopAutoConnectEngine();

        /// <summary>
        /// To update Auto Connect Detection Status
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="Result"></param>
        void UpdateAutoConnectPortDetectionStatus(string Status, int Result);

        /// <summary>
        /// To get Paramater Value
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        float GetParameterValue(string DeviceKey, string ParameterKey);

        /// <summary>
        /// To set Auto Detection Status
        /// </summary>
        /// <param name="Status"></param>
        void SetAutoDetectionStatus(int Status);

        /// <summary>
        /// To Update Description
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="Description"></param>
        /// <returns></returns>
        int UpdateDescription(string DeviceKey, string Description);
        
        /// <summary>
        /// Changes the stored password of the user; the bool result tells whether the change was
        /// made.
        /// </summary>
        bool UpdatePassword(string User, string Password);
        /// <summary>
        /// Returns the stored password for the user.
        /// </summary>
        string GetPasswordFor(string User);
        /// <summary>
        /// Returns the features the user is allowed to use.
        /// </summary>
        string[] GetFeatureListFor(string User);

        /// <summary>
        /// Applies a product rule to the temporary values. The collection is passed by ref, so its
        /// entries can be changed in place.
        /// </summary>
        int ApplyEKERule(string DeviceKey, ref Dictionary<string, float> TempParameterCollection);

        /// <summary>
        /// Looks up the attribute for the Name1 and Name2 pair.
        /// </summary>
        int GetPVNumber(string Name1, string Name2, out string AttributeValue);

        /// <summary>
        /// Reads the baud rate of the device into the ref parameter.
        /// </summary>
        int GetControllerBaudRate(string DeviceKey,ref int BaudRate);
        /// <summary>
        /// SkipFactoryResetParameters and AddFactoryResetParameters switch whether the
        /// factory-reset parameters take part in device operations.
        /// </summary>
        int SkipFactoryResetParameters(string DeviceKey);
        /// <summary>
        /// Counterpart of SkipFactoryResetParameters.
        /// </summary>
        int AddFactoryResetParameters(string DeviceKey);
        /// <summary>
        /// Adds a project to the favourites and returns the updated list.
        /// </summary>
        int SetFavouriteFileList(string projectName, string projectPath, string controllerType, out ObservableCollection<FavouriteFileInfo> projectList);
       
        /// <summary>
        /// Returns the list of favourite projects.
        /// </summary>
        int GetFavouriteFileList(out ObservableCollection<FavouriteFileInfo> projectList);
        /// <summary>
        /// Removes the favourite that matches the project name, path and Name1.
        /// </summary>
        int RemoveFavouriteFile(string projectName, string projectPath, string name1);
        /// <summary>
        /// Returns the device type through the ref parameter.
        /// </summary>
        int GetDeviceType(ref int Name1);

    /// <summary>
    /// To get Skip Parameter List
    /// </summary>
    /// <param name="DeviceKey"></param>
    /// <param name="AttributeNames"></param>
    /// <returns></returns>
        int GetSkipParameterlist(string DeviceKey, ref List<string> AttributeNames);
        /// <summary>
        /// Sets DeviceStatus to true when the connected device differs from the one expected for
        /// DeviceKey.
        /// </summary>
        int ISDeviceChanged(string DeviceKey, ref bool DeviceStatus);
        /// <summary>
        /// Writes a checksum into the configuration file. It is checked later, for example through
        /// ISValidCheckSum on the configuration manager.
        /// </summary>
        int AddCheckSumValue(string DeviceKey, string ConfigFilePath);
        /// <summary>
        /// Looks up Name2 from Name0, Name1 and Name3.
        /// </summary>
        string GetName2FromProductConfigFor(string Name0, string Name1, string Name3);
        /// <summary>
        /// Builds the primary key and value pairs used for printing, based on ProductInfo.
        /// </summary>
        Dictionary<string, string> GetPrimaryInfoForPrint(string Devicekey, Dictionary<string, string> ProductInfo);
        /// <summary>
        /// Builds the accessory key and value pairs used for printing.
        /// </summary>
        Dictionary<string, string> GetAccessoryInfoForPrint(string Devicekey, Dictionary<string, string> ProductInfo);

        /// <summary>
        /// Returns the resource with the given name for the device. The result is typed as Object,
        /// so callers must cast it.
        /// </summary>
        Object GetResourceObject(string DeviceKey, string Name);
        /// <summary>
        /// Starts the periodic device check; StopHeartBeat ends it.
        /// </summary>
        int StartHeartBeat(string DeviceKey, IView UserControl);
        /// <summary>
        /// Stops the heart beat started by StartHeartBeat for the same device.
        /// </summary>
        int StopHeartBeat(string DeviceKey);

        /// <summary>
        /// To Get Dependent Parameter List
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="GroupName"></param>
        /// <param name="GroupParameterCollection"></param>
        /// <param name="DependantParameterCollection"></param>
        /// <returns></returns>
        int GetDependentParameterfromVisibility(string DeviceKey, string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection);
        /// <summary>
        /// To get full code number
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="FullCodeNumber"></param>
        /// <returns></returns>
        int GetFullCodeNumber(string DeviceKey, out string FullCodeNumber);

        /// <summary>
        /// Writes Value into the attribute AttributeName of the XML file at Filepath.
        /// </summary>
        int SetXMLValue(string DeviceKey, string Value, string AttributeName, string Filepath);

        /// <summary>
        /// To Get CDF Save as location
        /// </summary>
        /// <param name="SaveASLocation"></param>
        /// <returns></returns>
        int GetSaveASLocation(out string SaveASLocation);

        /// <summary>
        /// To get CDF open file Location
        /// </summary>
        /// <param name="OpenFileLocation"></param>
        /// <returns></returns>
        int GetOpenFileLocation(out string OpenFileLocation);

        /// <summary>
        /// Returns the folder used when opening CDF files.
        /// </summary>
        int GetOpenCDFLocation(out string OpenCDFLocation);

        /// <summary>
        /// Returns the version list for the given code number.
        /// </summary>
        int GetPVVersionList(string Name0, string Name1, string CodeNumber, out string[] Name5);

        /// <summary>
        /// Looks up Name2 and Name4 from the other names.
        /// </summary>
        int GetERCName2andName4(string Name0, string Name1, string Name3, string Name5, out string Name2, out string Name4);

   
         /// <summary>
         /// True when the given combination of names is supported.
         /// </summary>
         bool CheckSupportedController(string Name0, string Name1, string Name2, string Name3, string Name4);

        /// <summary>
        /// Reads the parameter values of the device into the collection. The collection is passed
        /// by ref, so its entries are updated in place.
        /// </summary>
        int AutoReadParameterCollection(string DeviceKey, ref Dictionary<string, IParameter> ReadparameterCollection);


        /// <summary>
        /// To get Names2 by Name0,1,3
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name3"></param>
        /// <param name="Name2"></param>
        /// <returns></returns>
        int GetName2ByName013(string Name0, string Name1, string Name3, out string[] Name2);
        /// <summary>
        /// To get Names4 by name0,1,2,3
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <returns></returns>
        int GetName4ByName0123(string Name0, string Name1, string Name2, string Name3, out string[] Name4);

        /// <summary>
        /// To get AppType by name0,1,3
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name3"></param>
        /// <param name="AppType"></param>
        /// <returns></returns>
        int GetAppTypeByName13(string Name0, string Name1, string Name3, out string AppType);

        /// <summary>
        /// To Open CDF File
        /// </summary>
        /// <param name="Devicekey"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        int OpenCDFFile(string Devicekey, string filePath);

        /// <summary>
        /// To Read RPC Active Alarm
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="RPCActiveAlarms"></param>
        /// <returns></returns>
        int ReadRPCActiveAlarms(string DeviceKey, out ObservableCollection<RPCAlarmData> RPCActiveAlarms);
        /// <summary>
        /// To Read RPC History Alarm
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="RPCHistoryAlarms"></param>
        /// <returns></returns>
        int ReadRPCHistoryAlarms(string DeviceKey, out ObservableCollection<RPCAlarmData> RPCHistoryAlarms);

        /// <summary>
        /// Reads the CDF file from the device. FilePath is passed by ref, so the method can give
        /// back a different path.
        /// </summary>
        int ReadCDFFileinRPC(string DeviceKey,ref string FilePath);

        /// <summary>
        /// To Reset Active Alarm
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        int ResetActiveAlarms(string DeviceKey);

        /// <summary>
        /// To get Manual IO Info
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="AnalogInputList"></param>
        /// <param name="AnalogOutputList"></param>
        /// <param name="DigitalInputList"></param>
        /// <param name="DigitalOutputList"></param>
        /// <param name="VirtualList"></param>
        /// <returns></returns>
        int GetManualIOInfoList(string DeviceKey, out string[] AnalogInputList, out string[] AnalogOutputList, out string[] DigitalInputList, out string[] DigitalOutputList, out string[] VirtualList);

        /// <summary>
        /// To Set Name1
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        int SetName1(string DeviceKey, string Name);

        /// <summary>
        /// To get Support IMage based on CPS flag
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="SupportImage"></param>
        /// <returns></returns>
        int GetProductHelpSupportSubImage(string Name0, string Name1, string Name2, out Image SupportImage);

        /// <summary>
        /// To Write AKCC Specific error
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="PNU"></param>
        /// <param name="ParameterValue"></param>
        /// <returns></returns>
        int WriteAKCCSpecificValue(string DeviceKey, int PNU, int ParameterValue);
        /// <summary>
        /// To Get Parameter Relation List
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="relationList"></param>
        /// <returns></returns>
        int GetParameterRelationList(string deviceKey, out ArrayList relationList);

        /// <summary>
        /// Empties the special polling list of the device.
        /// </summary>
        int RemoveAllSpecialpollingParameter(string DeviceKey);

        /// <summary>
        /// To Get Service and testOnly Parameter List
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="relationList"></param>
        /// <returns></returns>
        int GetServiceAndTestOnlyParameters(string deviceKey, out ArrayList relationList);

        /// <summary>
        /// To Get Quick PArameters
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="quickSetupParameterStrings"></param>
        /// <returns></returns>
        int GetQuickParameterStrings(string DeviceKey, out Dictionary<string, List<string>> quickSetupParameterStrings);

        /// <summary>
        /// Evaluates the rule for the given value. The enum names that stay visible come back in
        /// enumVisibility.
        /// </summary>
        int EnumVisibilityEval(string deviceKey, string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> writeParameterCollection, out List<string> enumVisibility);

        /// <summary>
        /// Converts a settings file to the selected software and code number. The collection is
        /// updated in place, and DiffParameterKeyList lists the parameters that differ.
        /// </summary>
        int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN,string Filepath, 
            ref Dictionary<string, IParameter> ParameterCollection , out List<string> DiffParameterKeyList);
        /// <summary>
        /// Reads only the header of the CDF file.
        /// </summary>
        int ReadCDFHeaderInfo(string DeviceKey, string FileName, out HeaderInfo HeaderInfo);

        /// <summary>
        /// Opens a firmware binary and returns the firmware data together with the matching CDF
        /// path.
        /// </summary>
        int OpenBinaryFile(string FileName, out FirmwareData FirmwareData, out string CDFFilePath);

        /// <summary>
        /// Writes the firmware to the device and reports progress through UserControl.
        /// </summary>
        int WriteFirmwareFile(string Filename, FirmwareData FirmwareData, IView UserControl);

        /// <summary>
        /// Returns the active alarms of the device as one int value.
        /// </summary>
        int GetERCActiveAlarms(string DeviceKey, out int AlarmValue);

        /// <summary>
        /// To Get Main Switch ON status
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="IsVisible"></param>
        /// <param name="IsWrite"></param>
        /// <returns></returns>
        int GetMainSwitchONStatus(string Name0, string Name1, out bool IsVisible, out bool IsWrite);

        /// <summary>
        /// To Write Main Switch ON Status
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="IsVisible"></param>
        /// <param name="IsWrite"></param>
        /// <returns></returns>
        int WriteMainSwitchONStatus(string Name0, string Name1, bool IsVisible, bool IsWrite);

        /// <summary>
        /// Opens an EET binary file. The relay type comes back in RealyType.
        /// </summary>
        int OpenEETBinaryFile(string FileName, out FirmwareData FirmwareData, out string RealyType,out string CDFFilePath);

        /// <summary>
        /// Writes EET firmware to the device and reports progress through UserControl.
        /// </summary>
        int WriteEETFirmware(string Filename, FirmwareData FirmwareData, IView UserControl);

        /// <summary>
        /// To Auto Upgrade AKCC
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="firmwareData"></param>
        /// <param name="controller"></param>
        /// <returns></returns>
        int AutoFirmwareUpdate(string fileName, FirmwareData firmwareData, IController controller);

        /// <summary>
        /// Writes EKE100 firmware to the device and reports progress through UserControl.
        /// </summary>
        int WriteEKE100Firmware(string Filename, FirmwareData FirmwareData, IView UserControl);

        /// <summary>
        /// Opens an EKE100 zip file and returns the firmware data.
        /// </summary>
        int OpenEKE100ZipFile(string DeviceKey, string FilePath, out FirmwareData firmwareData);

        /// <summary>
        /// Checks the main switch ON status on the device.
        /// </summary>
        int CheckMainSwitchONStatus(string DeviceKey);

        /// <summary>
        /// To get Visibility Parameter List
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <param name="VisibilityParamterList"></param>
        /// <returns></returns>
        int GetVisibilityParameterList(string DeviceKey, out Dictionary<string, IParameter> VisibilityParamterList);



        /// <summary>
        /// To get List of Controllers
        /// </summary>
        /// <param name="ControllerCollection"></param>
        /// <returns></returns>
        int GetControllerInfo(out ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// To Create Controller Setting file
        /// </summary>
        /// <param name="ControllerCollection"></param>
        /// <returns></returns>
        int CreateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// To Update Controller Setting File
        /// </summary>
        /// <param name="ControllerCollection"></param>
        /// <returns></returns>
        int UpdateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection);

        /// <summary>
        /// Sets the automation parse flag through the ref parameter.
        /// </summary>
        int UpdateAutomationDataParse(string DeviceKey, ref bool IsAutomationParse);

        /// <summary>
        /// Returns the information about the device that is currently connected.
        /// </summary>
        int GetConnectedDeviceInfo_DeviceConnected(out ConnectedDeviceInfo ConnectedDeviceInfo);

        /// <summary>
        /// Stores the connected-device information from the productInfo string.
        /// </summary>
        int SetConnectedDeviceInfo_DeviceConnected(string productInfo);

        /// <summary>
        /// Updates the address held in the connected-device information.
        /// </summary>
        void UpdateConnectedInfoAddress(string address);

        /// <summary>
        /// The set... methods below change state flags per device; they are what the polling and
        /// chart code coordinate on.
        /// </summary>
        void setUpdatedReadValueStatus(string DeviceKey, bool value);

        /// <summary>
        /// Marks whether adding read parameters for the device has finished.
        /// </summary>
        void setAddReadParameterCompletionStatus(string DeviceKey, bool setValue);

        /// <summary>
        /// Sets the flag that marks the end of reading.
        /// </summary>
        void UpdateTheEndOfReadingStatus(bool value);

        /// <summary>
        /// Marks whether the parameter collection of the device has been changed.
        /// </summary>
        void setParameterCollectionModificationStatus(string DeviceKey, bool value);

        /// <summary>
        /// Marks whether a chart is open for the device.
        /// </summary>
        void setChartIsOpenStatus(string DeviceKey, bool value);

        /// <summary>
        /// Empties the special polling queues of the device.
        /// </summary>
        void emptySpecialPNUBuckets(string DeviceKey);

        /// <summary>
        /// Empties the normal read queues of the device.
        /// </summary>
        void emptyReadPNUBuckets(string DeviceKey);

        /// <summary>
        /// Marks whether the controller is connected while a graph is open for the device.
        /// </summary>
        void controllerConnectionWhenGraphOpenedStatus(string DeviceKey, bool setValue);

        /// <summary>
        /// Adds the Modbus settings to the settings file at FilePath.
        /// </summary>
        int AppendModbusSettingInSettingFile(string FilePath);

        /// <summary>
        /// Adds the AKCC25 Modbus settings to the settings file at FilePath.
        /// </summary>
        int AppendModbusSettingFORAKCC25InSettingFile(string FilePath);

        /// <summary>
        /// Reads the controller values into the device collection. The collection is passed by ref,
        /// so its entries are updated in place.
        /// </summary>
        int getControllerValues(string DeviceKey, IController ICONTROLLER, ref Dictionary<string, IParameter> mDeviceParameterCollection);

        /// <summary>
        /// Selects a column and the target for copying on the given device.
        /// </summary>
        void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey);
    }
}
