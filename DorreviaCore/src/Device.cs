using System.Collections.Generic;
using System;
using Dorrevia.Framework;
namespace Dorrevia.Core
{
    /// <summary>
    /// Device is the customized class for all products. All devices like FC-300, HMRD, GO HMI, FCD002, FCD100, FCD120... are inherited from the Core class.
    /// The Device class has all methods which are common to all products.
    /// Every product class is inherited from Device class. This class has common function like,
    /// Initialization, Terminate(Unint), Read(Used in offline mode only), Write(available for offline mode, it returns error in online mode)
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Device : Base2, IDevice
    {
        /// <summary>
        /// Owns the data-access manager created in Init; the configuration manager created later
        /// receives this same instance, so both work on one data-access state.
        /// </summary>
        private IDAMgr mDAMgr;
        private IConfigurationMgr mConfigMgr;
        /// <summary>
        /// Created only after both managers initialise with RETURN_OK. UnInit clears it without a
        /// null check, so a failed Init leaves it null and UnInit then ends in the catch branch.
        /// </summary>
        private Dictionary<String, IParameter> mParameterDictionary;        
        /// <summary>
        /// Initialization of IDevice Object.
        /// </summary>
        /// <param name="Name0">Name for Descriptor</param>
        /// <param name="Name1">Name for Configuration File Descriptor</param>
        /// <param name="Name2">Name for Product Configuration .information File</param>
        /// <param name="Name3">Name for Product Configuration Parameters File</param>
        /// <param name="Name4">Name for Product Configuration EnumLanguage File</param>
        /// <param name="Name5">Name for Product Configuration EnumCode File</param>
        /// <param name="ObjILogFile">Object of ILogFile</param>
        /// <param name="ObjIProductConfig">Object of IProductConfig</param>
        /// <param name="ObjISettings">Object of ISettings</param>
        /// <param name="ObjIMapMgr">Object of imapping file</param>
        /// <returns>int; OK::1/ERROR_INVALpId_INPUT::-1</returns>
        public int Init(String Name0, String Name1, String Name2, String Name3, String Name4, String Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, String UserName, IHelpMgr objIHelpMgr, IProjectMgr objIProjectMgr)
        {
            // Result carries the first failing status. The configuration manager is only built
            // when the data-access manager returned RETURN_OK.
            int Result;
            try
            {
                // The six names are stored before either manager is created, so they hold the
                // caller's values even when Init later fails.
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;
                mProductConfig = ObjIProductConfig;
                mLogFile = ObjILogFile;
                mSettings = ObjISettings;
                mMapMgr = ObjIMapMgr;
                mProjectMgr = objIProjectMgr;
                // A new data-access manager is created on every call, so calling Init twice
                // replaces the earlier instance without uninitialising it.
                mDAMgr = new DAMgr();
                Result = mDAMgr.Init(Name0, Name1, Name2, Name3, Name4, Name5, ObjILogFile, ObjIProductConfig, ObjISettings, ObjIMapMgr, UserName, objIHelpMgr, objIProjectMgr);

                // Create and initialize the ConfigurationMgr.
                if (Result == Constants.RETURN_OK)
                {
                    // mConfigMgr stays null unless the data-access manager succeeded. Most methods
                    // below test mConfigMgr to decide whether the device is initialised, and
                    // return DEVICE_NOT_INITIALIZED or a default value when it is null.
                    mConfigMgr = new ConfigurationMgr();
                    // The already initialised mDAMgr is handed over here. Creating a second
                    // data-access manager would leave the two managers out of step.
                    Result = mConfigMgr.Init(Name0, Name1, Name2, Name3, Name4, Name5, ObjILogFile, ObjIProductConfig, ObjISettings, ObjIMapMgr, mDAMgr, UserName, objIHelpMgr, objIProjectMgr);

                    if (Result == Constants.RETURN_OK)
                    {
                        // Reached only when both managers succeed. If the configuration manager
                        // fails, its status is returned unchanged and this dictionary is not
                        // created.
                        mParameterDictionary = new Dictionary<string, IParameter>();
                    }
                }
                else if (Result != -18)
                {
                    // Any data-access failure other than -18 is mapped to -115. A -18 status
                    // passes through as it is, so callers can tell that case apart.
                    Result = -115;
                }
            }
            catch
            {
                // Any exception during creation or initialisation becomes -107. Fields assigned
                // before the throw keep their new values.
                Result = -107;
            }

            return Result;

        }

        /// <summary>
        /// Retrieves the name 0 of the device.
        /// </summary>
        /// <returns>The name 0 of the device.</returns>
        public string GetName0()
        {
            return mName0;
        }


        /// <summary>
        /// Checks if the current instance represents an online device.
        /// </summary>
        /// <returns>True if the device is online; otherwise, false.</returns>
        public bool IsOnlineDevice()
        {
            // Defaults to false, so an uninitialised device reports offline instead of throwing.
            bool IsOnline = false;
            if (mConfigMgr != null)
            {
                IsOnline = mConfigMgr.IsOnlineDevice();
            }
            return IsOnline;
        }

        /// <summary>
        /// Uninitializes the device object.
        /// </summary>
        /// <returns>int; OK::1/ERROR_INVALID_INPUT::-1</returns>
        public int UnInit()
        {
            // UnInit assumes Init got far enough to create both managers. A null manager or
            // dictionary throws here and turns the result into -108.
            int result = 0;
            try
            {
                // The data-access manager is shut down before the configuration manager, even
                // though the configuration manager was given it during Init.
                mDAMgr.UnInit();
                mConfigMgr.UnInit();
                // The manager references themselves are not cleared here, so checks on mConfigMgr
                // != null still pass after UnInit.
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                mParameterDictionary.Clear();
                result = Constants.RETURN_OK;
            }
            catch
            {
                result = -108;
            }
            finally
            {
                // The log file reference is dropped in finally, so it is released whether teardown
                // succeeded or threw.
                mLogFile = null;
            }
            return result;
        }

        /// <summary>
        /// Method is for creating new configuration in memory and return the created configuration through output parameter.
        /// </summary>
        /// <param name="ConfigName">User must provide the name for configuration.</param>
        /// <param name="ParameterCollection">Dictionary<string, IParameter></string> output parameter, the method will return the configuration in this dictionary only when the dictionary is null/empty.
        /// Else it won't touch the dictionary.</param>
        /// <param name="ConfigFilePath">name of the file where the wizard file would be</param>
        /// <param name="Description">Description of the wizard file</param>
        /// <param name="ProductSpecificInfo">the description of software and hardware information</param>
        /// <returns>int Containing values {OK = 1, ERROR_EMPTY_CONFIG_NAME = -1, ERROR_FILE_ALREADY_EXIST = -2 }</returns>
        public int CreateNewConfiguration(String ConfigName, out Dictionary<string, IParameter> ParameterCollection, String ConfigFilePath, String Description, Dictionary<string, String> ProductSpecificInfo)
        {
            // The out dictionary is assigned first because C# requires it on every path. When the
            // device is not initialised, the caller receives this empty dictionary.
            ParameterCollection = new Dictionary<string, IParameter>();
            int result;

            if (mConfigMgr != null)
            {
                result = mConfigMgr.CreateNewConfiguration(ConfigName, out ParameterCollection, ConfigFilePath, Description, ProductSpecificInfo);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Method to Open the configuration file
        /// </summary>
        /// <param name="name0">name for descriptor file</param>
        /// <param name="name1">name for configuration file descriptor ( ConfigFiles_*.dat )</param>
        /// <param name="name2">name for Product Configuration .information file</param>
        /// <param name="name3">Name for Product Configuration Parameters File</param>
        /// <param name="name4">Name for Product Configuration EnumLanguage File</param>
        /// <param name="name5">Name for Product Configuration EnumCode File</param>
        /// <param name="ConfigFilePath">path where the configuration file has been saved(Absolute path till the file name)</param>
        /// <param name="ParameterCollection">stores the output of the function, opened configuration parameters will be stored in this dictionary.</param>
        /// <returns>int Containing values {OK = 1, ERROR_EMPTY_CONFIG_NAME = -1, ERROR_FILE_ALREADY_EXIST = -2 }</returns>
        public int OpenConfiguration(String name0, string name1, String name2, String name3, string name4, String name5, string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description)
        {
            // Description starts empty, so an uninitialised device or a failed open returns
            // string.Empty.
            Description = string.Empty;
            int Result;

            if (mConfigMgr != null)
            {
                // The manager fills Description in.
                Result = mConfigMgr.OpenConfiguration(name0, name1, name2, name3, name4, name5, ConfigFilePath, ref ParameterCollection, out Description);
                if (Result == Constants.RETURN_OK)
                {
                    // Updates the file names fetched from the configuration name parameters
                    mName0 = name0;
                    // The stored names change only after a successful open. A failed open keeps
                    // the names of the previously loaded configuration.
                    mName1 = name1;
                    mName2 = name2;
                    mName3 = name3;
                    mName4 = name4;
                    mName5 = name5;
                }
            }
            else
            {
                Result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return Result;
        }

        /// <summary>
        /// Method automatically save the parameter value into temporary file whenever it modified in order to became data safe.
        /// </summary>
        /// <param name="ParameterName">Name of the modified parameter</param>
        /// <param name="ParameterValue">Changed value of the parameter</param>
        /// <returns>int Containing values {RETURN_OK = 1, DEVICE_NOT_INITIALIZED = -113, DEVICE_AUTOSAVE_FAILED = -329 }</returns>
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            int result;
            // Argument checks run before the initialisation check. An empty name gives -13 and an
            // empty value gives -14, even on an uninitialised device.
            if (!string.IsNullOrEmpty(ParameterName))
            {
                if (!string.IsNullOrEmpty(ParameterValue))
                {
                    if (mConfigMgr != null)
                    {
                        result = mConfigMgr.AutoSave(ParameterName, ParameterValue);
                    }
                    else
                    {
                        result = Constants.DEVICE_NOT_INITIALIZED;
                    }
                }
                else
                {
                    // An empty string is rejected like null, so a parameter cannot be auto-saved
                    // with a blank value.
                    result = -14;
                }
            }
            else
            {
                result = -13;
            }
            return result;
        }

        /// <summary>
        /// method use to get the enum name from the enum class
        /// </summary>
        /// <param name="Enum">enum class name</param>   
        /// <param name="Value">enum value</param>   
        /// <param name="EnumName">output argument enum name corresponding to the enum value</param>
        /// <returns>int RETURN_OK = 1, DEVICE_NOT_INITIALIZED = -113</returns>
        public int GetEnumName(String Enum, Int32 Value, out String EnumName)
        {
            // Set before the lookup so the out value is defined when the device is not
            // initialised.
            EnumName = String.Empty;
            int result;

            // Initialisation is judged by mConfigMgr, but the lookup goes to mDAMgr. Init only
            // creates mConfigMgr after mDAMgr succeeded, so a non-null mConfigMgr implies mDAMgr
            // exists.
            if (mConfigMgr != null)
            {
                result = mDAMgr.GetEnumName(Enum, Value, out EnumName);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Method is to Find the Enum Value for the provided Enum Name
        /// </summary>
        /// <param name="Enum">Name of the Enum</param>
        /// <param name="Enumstring">Enum string that has to be searched</param>
        /// <param name="EnumValue">Enum number retrieved</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int GetEnumValue(String Enum, String Enumstring, out int EnumValue)
        {
            // -1 is what the caller sees when the device is not initialised.
            EnumValue = -1;
            int result;
            if (mConfigMgr != null)
            {
                // The data-access call takes the enum string first and the enum name second, the
                // reverse of this method's parameter order.
                result = mDAMgr.GetEnumValue(Enumstring, Enum, out EnumValue);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Gets the enum names for the given enum string.
        /// </summary>
        /// <param name="Enumstring">The enum string.</param>
        /// <param name="EnumNames">When this method returns, contains the enum names.</param>
        /// <returns>An integer representing the result of the operation.</returns>
        /// <remarks>
        /// This method retrieves the enum names for the given enum string and assigns them to the output parameter <paramref name="EnumNames"/>.
        /// If the device is not initialized, it returns <see cref="Constants.DEVICE_NOT_INITIALIZED"/>.
        /// </remarks>
        public int GetEnumNames(string Enumstring, out string[] EnumNames)
        {
            // An empty array rather than null, so callers can iterate without a null check when
            // the device is not initialised.
            EnumNames = new string[0];
            int result;
            if (mConfigMgr != null)
            {
                result = mDAMgr.GetEnumNames(Enumstring, out EnumNames);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }


        /// <summary>
        /// Sets the CommObject in the ConfigMgr.
        /// </summary>
        /// <param name="CommKey">The comm key.</param>
        /// <param name="ObjICommObject">The ICommObject object.</param>
        public void SetCommObject(String CommKey, ref ICommObject ObjICommObject)
        {
            // This has no null guard. Calling it before a successful Init throws
            // NullReferenceException instead of returning a status.
            mConfigMgr.SetCommObject(CommKey, ref ObjICommObject);

        }
        /// <summary>
        /// Sets the CBK object in the ConfigMgr.
        /// </summary>
        /// <param name="ObjIExtractCBK">The IExtractCBK object.</param>
        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            // This has no null guard and throws before a successful Init.
            mConfigMgr.SetCBKObject(ref ObjIExtractCBK);
        }
        /// <summary>
        /// Sets up a Connection between the Device and the Computer.
        /// </summary>
        /// <param name="CommName">The NAme of the communication to use for the Connection.(E.g. RS232, RS485....)</param>
        /// <param name="ProtocolName">The Protocol to use.(E.g. Modbus, Profibus....)</param>
        /// <param name="CommPort">The Name of the Port to use for Communication.(E.g. COM1, COM2....)</param>
        /// <param name="DeviceKey">The Device identification to use on the connection. (1-99 for RS485) .</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int ConnectDevice(String CommName, String ProtocolName, String CommPort, string DeviceKey)
        {
            int result;
            if (mConfigMgr != null)
            {
                // This overload leaves the baud rate choice to the configuration manager. The next
                // overload passes one explicitly.
                result = mConfigMgr.ConnectDevice(CommName, ProtocolName, CommPort, DeviceKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Connects to a device with the specified parameters.
        /// </summary>
        /// <param name="BaudRate">The baud rate for the connection.</param>
        /// <param name="CommName">The name of the communication port.</param>
        /// <param name="ProtocolName">The name of the communication protocol.</param>
        /// <param name="CommPort">The specific communication port.</param>
        /// <param name="DeviceKey">The unique key for the device.</param>
        /// <returns>An integer representing the result of the connection attempt.</returns>
        public int ConnectDevice(int BaudRate, String CommName, String ProtocolName, String CommPort, string DeviceKey)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.ConnectDevice(BaudRate, CommName, ProtocolName, CommPort, DeviceKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Method to Break the Connection between the Device and the Computer.
        /// </summary>
        /// <returns>int; OK::1/DEVICE_IS_ALREADY_OFFLINE_MODE::-395</returns>
        public int DisconnectDevice()
        {
            int result;
            if (mConfigMgr != null)
            {
                // The result comes straight from the configuration manager. Disconnecting when
                // already offline yields that manager's status, such as -395.
                result = mConfigMgr.DisconnectDevice();
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Identification of device from the connected device.
        /// </summary>
        /// <param name="Name0">The product string.</param>
        /// <param name="CommName">Name of the communication interface(like USB,RS232, BLE , RS485....).</param>
        /// <param name="ProtocolName">Communication ProtocolName(like Modbus, DDLink, Profibus....).</param>
        /// <param name="CommPort">Communication port name(like COM1, COM2...).</param>
        /// <param name="DeviceType">this parameter will have the name of the product, in case of success.</param>
        /// <returns>Value of ReturnValue_DeviceIdentification(OK = 1,ERROR)</returns>
        public int DeviceIdentification(String Name0, String CommName, String ProtocolName, String CommPort, ref string DeviceType)
        {
            int result;
            if (mConfigMgr != null)
            {
                // DeviceType is passed by ref, so the caller's value reaches the manager and is
                // overwritten there on success.
                result = mConfigMgr.DeviceIdentification(Name0, CommName, ProtocolName, CommPort, ref DeviceType);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        
        /// <summary>
        /// method is to Add parameter on demand to favourites group .It will add the parameter in From favourites collection and favourites group.
        /// It will return if the parameter is already been added.
        /// </summary>
        /// <param name="groupName">Group name where the parameter need to be addedd (Favourites) </param>
        /// <param name="parameterName">Name of the parameter</param>
        /// <param name="parameterCollection">Parameter Collection containing write Parameters to be written in the 
        /// device on Write operation</param>
        /// <returns>int OK::1/ERROR_INVALID_INPUT::-317</returns>
        public int AddtoFavouritesGroup(string groupName, string parameterName, ref Dictionary<string, IParameter> parameterCollection)
        {
            // -317 is returned for an empty group or parameter name. The initialisation check is
            // missing here, so valid names on an uninitialised device throw.
            int result = -317;
            if (!string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(parameterName))
            {
                // parameterCollection is passed by ref, so the manager may replace the caller's
                // dictionary.
                result = mConfigMgr.AddtoFavouritesGroup(groupName, parameterName, ref parameterCollection);
            }
            return result;
        }
        /// <summary>
        /// method is to Remove parameter on demand from favourites group .The parameter will be removed from From favourites collection and favourites group
        /// </summary>
        /// <param name="groupName">Group name where the parameter need to be addedd (Favourites) </param>
        /// <param name="parameterName">Name of the parameter</param>
        /// <param name="parameterCollection">Parameter Collection containing write Parameters to be written in the 
        /// device on Write operation</param>
        /// <returns>int OK::1/ERROR_INVALID_INPUT::-317</returns>
        public int RemovefromFavouritesGroup(string groupName, string parameterName, ref Dictionary<string, IParameter> parameterCollection)
        {
            // The same -317 default and missing initialisation check as AddtoFavouritesGroup.
            int result = -317;
            if (!string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(parameterName))
            {
                result = mConfigMgr.RemovefromFavouritesGroup(groupName, parameterName, ref parameterCollection);
            }
            return result;
        }

        /// <summary>
        /// Method is to Export the copy file into folder
        /// </summary>
        /// <param name="ParameterCollection">Dictionary<string, IParameter> parameter will contain the all the parameter in the system and their field containing values</param>
        /// <param name="DestinationPath">the path of folder where files will be stored</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1, DEVICE_FILE_NOT_FOUND = -991, DEVICE_FILE_CORRUPTED = -992, DEVICE_COPY_FAILED = -993}</returns>
        public int ExportExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.ExportExtensionFiles(ParameterCollection, DestinationPath);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Method to start the Read Write Engine (alive connection)
        /// </summary>
        /// <param name="ReadInterval">Read interval for refresh the parameter value continuously</param>
        /// <param name="ICONTROLLER">IController interface has the information about the controller</param>
        /// <param name="Log">Boolean value to create a Log file</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, ACTIVE_DEVICE = -393, RETURN_ERROR = -1, SUCCESSFUL_OPERATION = 1, DEVICE_ACTIVATION_FAILED = -392, FAIL = -427}</returns>
        public int StartReadWriteEngine(int ReadInterval, IController ICONTROLLER, bool Log)
        {
            int result;
            if (mConfigMgr != null)
            {
                // ReadInterval and the logging flag go through unchecked. Any range rules are
                // enforced by the configuration manager.
                result = mConfigMgr.StartReadWriteEngine(ReadInterval, ICONTROLLER, Log);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// This method is to set the chart isOpen status in configuration manager, if the parameter graph line chart is open, the heartbeat parameter is continuously read for updating the graph
        /// </summary>
        /// <param name="value">Boolean value with true or false</param>
        public void setChartIsOpenStatus(bool value)
        {
            // This setter does nothing silently on an uninitialised device, like the other void
            // setters in this class.
            if (mConfigMgr != null)
            {
                mConfigMgr.setChartIsOpenStatus(value);
            }
        }
        /// <summary>
        /// This method is called before starting the Read write operation for reading an additional parameter. This method allows the read operation by disabling the AddWriteParameter method from processing the write queue
        /// </summary>
        /// <param name="setValue">Boolean containing value true, allows the read operation</param>
        public void setAddReadParameterCompletionStatus(bool setValue)
        {
            // A true value lets an extra read proceed while write queue processing is held off.
            // Call it before starting the read-write operation.
            if (mConfigMgr != null)
            {
                mConfigMgr.setAddReadParameterCompletionStatus(setValue);
            }
        }

        /// <summary>
        /// This method is called before starting the Read write operation for reading, writing .
        /// </summary>
        /// <param name="setValue">boolean, set true if controller is online and signal icon is online else false.</param>
        public void controllerConnectionWhenGraphOpenedStatus(bool setValue)
        {
            if (mConfigMgr != null)
            {
                mConfigMgr.controllerConnectionWhenGraphOpenedStatus(setValue);
            }
        }

        /// <summary>
        /// Method to write Instant Data to the Device(ReadWrite Engine is required)
        /// </summary>
        /// <param name="ICONTROLLER">IController interface has the information about the controller</param>
        /// <returns>int Containing values {RETURN_OK = 1, DEVICE_NOT_INITIALIZED = -113, DEVICE_NOT_ACTIVE = -427, PARAMETER_ALREADY_WRITTEN = int OutValue}</returns>
        public int WriteInstData(IController ICONTROLLER)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.WriteInstData(ICONTROLLER);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Method to write Instant parameter to the Device(ReadWrite Engine is required)
        /// </summary>
        /// <param name="IPARAMETER">IParameter interface has the information about the parameter.</param>
        /// <returns>int Containing values {RETURN_OK = 1, DEVICE_NOT_INITIALIZED = -113, DEVICE_NOT_ACTIVE = -427, INVALID_INPUT = -1, PARAMETER_ALREADY_WRITTEN = int OutValue}</returns>
        public int WriteInstData(IParameter IPARAMETER)
        {
            int result;

            if (mConfigMgr != null)
            {
                // The IParameter overload writes a single parameter, while the IController
                // overload above writes controller data.
                result = mConfigMgr.WriteInstData(IPARAMETER);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }

            return result;
        }


        /// <summary>
        /// method to read a parameter value from the device to the system (ReadWrite Engine is required)
        /// </summary>
        ///  <param name="ReadparameterCollection">parameter collection for reading</param>
        /// <returns>int Containing values DEVICE_NOT_ACTIVE = -427, READING_PERFORMED = 1, DEVICE_NOT_INITIALIZED = -113, INVALID_INPUT = -1, PARAMETER_ALREADY_WRITTEN = int OutValue </returns>
        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            int result;
            if (mConfigMgr != null)
            {
                // ReadparameterCollection is passed by ref, so the manager may fill or replace the
                // caller's dictionary.
                result = mConfigMgr.AutoReadParameterCollection(ref ReadparameterCollection);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// Method to Stop the ReadWrite Engine and break the alive connection
        /// </summary>
        /// <returns>int Containing values {RETURN_OK = 1, DEVICE_NOT_INITIALIZED = -113, DEVICE_ALREADY_INACTIVE = -426}</returns>
        public int StopReadWriteEngine()
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.StopReadWriteEngine();
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// To add a parameter into read queue(ReadWrite Engine is required)
        /// </summary>
        /// <param name="ParameterKey">Parameter key of the parameter in which need to be added</param>
        /// <returns>int containing values {DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1, PARAMETER_ALREADY_READ = -257, ADD_READ_PARAM_INVALID_INPUT = int}</returns>
        public int AddReadParameter(string ParameterKey)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.AddReadParameter(ParameterKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// To write a parameter into write queue (Data Read engine is required)
        /// </summary>
        /// <param name="ParameterKey">The key for the parameter to be written</param>
        /// <param name="ParameterValue">The value for the parameter to be witten</param>
        /// <returns> RETURN_OK = 1, DEVICE_NOT_INITIALIZED = -113, PARAMETER_ALREADY_WRITTEN = -250, ADD_WRITE_PARAM_INVALID_INPUT = int OutputValue</returns>
        public int AddWriteParameter(string ParameterKey, float ParameterValue)
        {
            int result;
            if (mConfigMgr != null)
            {
                // The value is a float whatever the parameter's type. Enum and integer values are
                // expected to fit a float.
                result = mConfigMgr.AddWriteParameter(ParameterKey, ParameterValue);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// To remove a parameter from Read Queue
        /// </summary>
        /// <param name="ParameterKey">Parameter key of the parameter to be removed (Parameter key may contain the real error code)</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1, PARAMETER_NOT_FOUND_IN_READ_QUEUE = -259, REMOVE_READ_PARAM_INVALID_INPUT = -1}</returns>
        public int RemoveReadParameter(string ParameterKey)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.RemoveReadParameter(ParameterKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        ///To remove a parameter from Write Queue
        /// </summary>
        /// <param name="ParameterKey">Parameter key of the parameter to be removed</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1, PARAMETER_NOT_FOUND_IN_WRITE_QUEUE = -260, REMOVE_WRITE_PARAM_INVALID_INPUT = -1}</returns>
        public int RemoveWriteParameter(string ParameterKey)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.RemoveWriteParameter(ParameterKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// This Method returns all the parameters which contains the Parameter PropertiesDictionary<string, IParameter> ParameterCollection
        /// </summary>
        /// <param name="ParameterCollection">Dictionary<string, IParameter> parameter will contain the all the parameter in the system and their field containing values</param>
        /// <returns>int cotaining values { DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1 }</returns>
        public int GetParameterList(ref Dictionary<string, IParameter> ParameterCollection)
        {
            int result;
            if (mConfigMgr != null)
            {
                // Passed by ref, so the returned dictionary may be a different instance from the
                // one passed in.
                result = mConfigMgr.GetParameterList(ref ParameterCollection);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// This method sets and restores the all parameters for which ParameterCollection which has their all the specifier configured
        /// </summary>
        /// <param name="ParameterCollection">Dictionary<string, IParameter> parameter will contain the all the parameter in the system and their field containing values</param>
        /// <returns>int cotaining values { DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1 }</returns>
        public int SetParameterList(ref Dictionary<string, IParameter> ParameterCollection)
        {
            int result;
            if (mConfigMgr != null)
            {
                // Passed by ref for the same reason as GetParameterList.
                result = mConfigMgr.SetParameterList(ref ParameterCollection);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// method is used to save the parameter collecion in a xml file for the wizard configuration 
        /// </summary>
        /// <param name="ParameterCollection"> Dictionary<string, IParameter> parameter will contain the all the parameter in the system and their field containing values</param>
        /// <param name="FilePath">Path where the configuration file has been saved</param>
        /// <param name="VersionNo">version number for the xml file</param>
        /// <param name="mMode"> user mode or oem mode for the xml file </param>
        /// <returns>int, containing values {OK = 1, ERROR_EMPTY_CONFIG_NAME = -1, ERROR_FILE_ALREADY_EXIST = -2 }</returns>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string VersionNo, FunctionMode mMode)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.SaveConfigurationAsXML(ParameterCollection, FilePath, VersionNo, mMode);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// To disable the parameter programming privilege(Data Read Engine is required)
        /// </summary>
        /// <param name="DeviceKey">The device key set for the device</param>
        /// <returns>int Containing Values{ DEVICE_NOT_INITIALIZED = -113, RETURN_OK = 1 }</returns>
        public int DisableParameterProgramming(string DeviceKey)
        {
            int result;

            if (mConfigMgr != null)
            {
                result = mConfigMgr.DisableParameterProgramming(DeviceKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// To enable the parameter programming privilege(Data Read Engine is required)
        /// </summary>
        /// <param name="DeviceKey">The device key set for the device</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, NOT_ONLINE_ERROR = -356, NOT_ACTIVE = -427, INIT_FAILED = -1, RETURN_OK = 1}</returns>
        public int EnableParameterProgramming(string DeviceKey)
        {
            int result;

            if (mConfigMgr != null)
            {
                result = mConfigMgr.EnableParameterProgramming(DeviceKey);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// Method for checking whether the ReadWrite Engine is running
        /// </summary>
        /// <returns>bool whether the ReadWrite Engine is running</returns>
        public bool IsReadWriteEngineRunning()
        {
            // Defaults to false, so an uninitialised device reports the engine as stopped.
            bool result = false;

            if (mConfigMgr != null)
            {
                result = mConfigMgr.IsReadWriteEngineRunning();
            }

            return result;

        }

        /// <summary>
        /// Method to save the product information into cofiguration file
        /// </summary>
        /// <param name="ProductInfo">the key value pair of Product info to be saved</param>
        /// <param name="ConfigFilePath">the path of cfg file to be required</param>
        /// <returns>int value to determine the operation status</returns>
        public int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath)
        {
            // Starts at 0, not DEVICE_NOT_INITIALIZED. An uninitialised device returns 0 here,
            // unlike the methods that report -113.
            int result = 0;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.SaveProductSpecificInfo(ProductInfo, ConfigFilePath);
            }
            return result;
        }

        /// <summary>
        /// Find the parameter object with the specified keyword.
        /// </summary>
        /// <param name="InputParameterCollection">The input parameter collection.</param>
        /// <param name="KeyWord">The keyword to search for.</param>
        /// <returns>An integer indicating the result of the search.</returns>
        public int SearchParameters(ref Dictionary<string, IParameter> InputParameterCollection, string KeyWord)
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.SearchParameters(ref InputParameterCollection, KeyWord);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// Method to get the Product Specific information, from the configuration file
        /// </summary>
        /// <param name="ConfigFilePath">the file name with the path to retrieve the information</param>
        /// <param name="ProductInfo">output, the key value pair of infomation from the configuration file</param>
        /// <returns> the integer value to determine the operation status.</returns>
        public int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo)
        {
            int result = 0;
            // Null rather than empty, so callers must check ProductInfo after a 0 result.
            ProductInfo = null;

            // An empty path skips the manager and returns 0 with a null ProductInfo, the same as
            // an uninitialised device.
            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                if (mConfigMgr != null)
                {
                    result = mConfigMgr.GetProductSpecificInfo(ConfigFilePath, out ProductInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the status information list.
        /// </summary>
        /// <param name="InputList">The input list.</param>
        /// <param name="OutputList">The output list.</param>
        /// <param name="AlarmList">The alarm list.</param>
        /// <param name="SpecialParameters">The info list.</param>
        /// <returns>The status code indicating the success or failure of the operation.</returns>
        public int GetStatusInfoList(out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters)
        {
            // All four lists are null when the device is not initialised, and the result is 0.
            int result = 0;
            InputList = null;
            OutputList = null;
            AlarmList = null;
            SpecialParameters = null;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetStatusInfoList(out InputList, out OutputList, out AlarmList, out SpecialParameters);
            }
            return result;
        }
        /// <summary>
        /// Resolves the value of the specified parameter based on the input value.
        /// </summary>
        /// <param name="IPARAMETER">The parameter to resolve the value for.</param>
        /// <param name="InputValue">The input value to be resolved.</param>
        /// <param name="OutputValue">The resolved output value.</param>
        /// <returns>The result of the resolution process.</returns>
        public int ResolveValue(IParameter IPARAMETER, String InputValue, out string OutputValue)
        {
            // result is never updated from the manager call. This method always returns 0, and the
            // only outcome is OutputValue.
            int result = 0;
            // An empty string when the device is not initialised.
            OutputValue = "";
            if (mConfigMgr != null)
            {
                mConfigMgr.ResolveValue(IPARAMETER, InputValue, out OutputValue);
            }
            return result;
        }

        /// <summary>
        /// Gets the dependent bit parameter keys for the specified parameter.
        /// </summary>
        /// <param name="PARAMETER">The parameter to get the dependent bit parameter keys for.</param>
        /// <param name="ParameterKeys">The dependent bit parameter keys.</param>
        /// <returns>An integer indicating the result of the operation.</returns>
        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            int result = 0;
            // Null, not an empty array, when the device is not initialised.
            ParameterKeys = null;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetDepedentBitParameterKeys(PARAMETER, out ParameterKeys);
            }
            return result;
        }

        /// <summary>
        /// Gets the edit rule for a parameter.
        /// </summary>
        /// <param name="ParameterKey">The parameter key.</param>
        /// <param name="Value">The parameter value.</param>
        /// <param name="PARAMETER">The parameter object.</param>
        /// <param name="WriteParameterCollection">The collection of write parameters.</param>
        /// <param name="Rule">The output array of editing rules.</param>
        /// <returns>The result of the operation.</returns>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            // Returns 0 with a null Rule when the device is not initialised.
            int result = 0;
            Rule = null;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetParameterEDRule(ParameterKey, Value, PARAMETER, WriteParameterCollection, out Rule);
            }
            return result;
        }
        /// <summary>
        /// Saves the collection of write parameters with the specified operation and device key.
        /// </summary>
        /// <param name="WriteParameterCollection">The collection of write parameters to be saved.</param>
        /// <param name="Operation">The operation to be performed.</param>
        /// <param name="Devicekey">The device key associated with the write parameters.</param>
        /// <returns>An integer indicating the result of the save operation.</returns>
        public int SaveCollection(System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            // Returns 0 when the device is not initialised, so 0 is not a sign of success here.
            int result = 0;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.SaveCollection(WriteParameterCollection, Operation, Devicekey);
            }
            return result;
        }
        /// <summary>
        /// Sets the selected column name and performs necessary operations.
        /// </summary>
        /// <param name="selectedColumnName">The name of the selected column.</param>
        /// <param name="copyToSelectedOEM">The name of the copy to OEM.</param>
        /// <param name="deviceKey">The device key.</param>
        public void SetSelectedColumnName(String selectedColumnName, String copyToSelectedOEM, string deviceKey)
        {
            if (mConfigMgr != null)
            {
                mConfigMgr.SetSelectedColumnName(selectedColumnName, copyToSelectedOEM, deviceKey);
            }
        }

        /// <summary>
        /// Determines whether a project is compatible with a device.
        /// </summary>
        /// <param name="Projectinfo">The information about the project.</param>
        /// <param name="Controllerinfo">The information about the controller.</param>
        /// <param name="Devicekey">The device key.</param>
        /// <returns>1 if the project is compatible with the device, otherwise 0.</returns>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, String Devicekey)
        {
            // 0 is also returned when the device is not initialised, so "not compatible" and "not
            // initialised" look the same to the caller.
            int result = 0;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.IsProjectCompatibleWithDevice(Projectinfo, Controllerinfo, Devicekey);
            }
            return result;
        }

        /// <summary>
        /// Method to get the Folder DlgFilter
        /// </summary>
        /// <param name="Projectinfo">Project Info details</param>
        /// <param name="Devicekey">DeviceKey</param>
        /// <param name="Dialogfilter">Dialogfilter values</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113/INVALID_INPUT::-1</returns>
        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, String Devicekey, out string Dialogfilter)
        {
            // Returns 0 with an empty filter when the device is not initialised, not the -113
            // listed in the summary.
            int result = 0;
            Dialogfilter = string.Empty;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetFolderDlgFilter(Projectinfo, Devicekey, out Dialogfilter);
            }
            return result;
        }

        /// <summary>
        /// Resets the parameters to their factory values.
        /// </summary>
        /// <param name="mParameterCollection">The m parameter collection.</param>
        /// <param name="Operation">The operation.</param>
        /// <param name="Devicekey">The devicekey.</param>
        /// <param name="ParametersToFactoryReset">The parameters to factory reset.</param>
        /// <returns></returns>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, String Operation, String Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            int result = 0;
            // Starts as an empty dictionary, so the caller gets a usable collection when the
            // device is not initialised.
            ParametersToFactoryReset = new Dictionary<string, IParameter>();
            if (mConfigMgr != null)
            {
                result = mConfigMgr.FactoryReset(mParameterCollection, Operation, Devicekey, out ParametersToFactoryReset);
            }
            return result;
        }

        /// <summary>
        /// method to get the information about the connected device
        /// </summary>
        /// <returns> object containing the product connected information </returns>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            // This has no null guard and throws before a successful Init.
            return mConfigMgr.GetConnectedDeviceInfo();
        }

        /// <summary>
        /// method to get the communication key connected with the device
        /// </summary>
        /// <returns>communication key of the device</returns>
        public string GetCommKey()
        {
            // An empty string when the device is not initialised.
            string result = "";
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetCommKey();
            }
            return result;
        }

        /// <summary>
        /// method to add a parameter in special polling parameter list
        /// </summary>
        /// <param name="ParameterKey">the parameter key to be included for special polling </param>
        public void AddParameterToSpecialPollingList(string ParameterKey)
        {
            // The key is asserted before the manager is used. The manager call itself has no
            // initialisation guard.
            ExceptionAndAssert.AssertEmptyOrNull(ParameterKey);
            mConfigMgr.AddParameterToSpecialPollingList(ParameterKey);
        }
        /// <summary>
        /// method to remove a parameter from the special polling parameter list
        /// </summary>
        /// <param name="ParameterKey">the parameter key to be excluded for special polling</param>
        public void RemoveParameterFromSpecialPollingList(string ParameterKey)
        {
            // Asserted the same way as in AddParameterToSpecialPollingList.
            ExceptionAndAssert.AssertEmptyOrNull(ParameterKey);
            mConfigMgr.RemoveParameterFromSpecialPollingList(ParameterKey);
        }

        /// <summary>
        /// method to remove all the parameter from the special polling list
        /// </summary>
        public void emptySpecialPNUBuckets()
        {
            mConfigMgr.emptySpecialPNUBuckets();
        }

        /// <summary>
        /// method to emptty the normal polling PNU list
        /// </summary>
        public void emptyReadPNUBuckets()
        {
            mConfigMgr.emptyReadPNUBuckets();
        }

        /// <summary>
        /// Get the model number of the device from the device file
        /// </summary>
        /// <param name="DeviceFileModel"></param>
        /// <param name="ModelNumber"></param>
        /// <param name="deviceFileInfo"></param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113/INVALID_INPUT::-1</returns>
        public int GetDeviceFileModel(string DeviceFileModel, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            ModelNumber = string.Empty;
            // This has no initialisation guard and throws before a successful Init.
            return mConfigMgr.GetDeviceFileModel(DeviceFileModel, out ModelNumber, ref deviceFileInfo);
        }

        /// <summary>
        /// Device specific method to get the firmware revision,language, controller type and model type from the device via UI
        /// </summary>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113/INVALID_INPUT::-1</returns>
        public int GetDeviceSpecificInfoViaUI()
        {
            return mConfigMgr.GetDeviceSpecificInfoViaUI();
        }
        /// <summary>
        /// Method to get the normal polling parameter collection count
        /// </summary>
        /// <returns>int normal polling parameter collection count</returns>
        public int GetNormalPolligParameterListCount()
        {
            return mConfigMgr.GetNormalPolligParameterListCount();
        }
        /// <summary>
        /// Method to get the special polling parameter collection count
        /// </summary>
        /// <returns>int special polling parameter collection count</returns>
        public int GetSpecialPollingParameterListCount()
        {
            return mConfigMgr.GetSpecialPollingParameterListCount();
        }

        /// <summary>
        /// method to change the user of the device
        /// </summary>
        /// <param name="UserName">Name of the user</param>
        public void ChangeUser(string UserName)
        {
            if (mConfigMgr != null)
            {
                mConfigMgr.ChangeUser(UserName);
            }
        }
        /// <summary>
        /// This method is useful to get the value of the parameter
        /// </summary>
        /// <param name="ParameterKey">the key of the parameter</param>
        /// <returns>the value of the parameter </returns>
        public float GetParameterValue(string ParameterKey)
        {
            // 0.0 is returned for an empty key or an uninitialised device, so it cannot be told
            // apart from a real zero reading.
            float Result = 0.0F;
            if (!string.IsNullOrEmpty(ParameterKey))
            {
                if (mConfigMgr != null)
                {
                    Result = mConfigMgr.GetParameterValue(ParameterKey);
                }
            }
            return Result;
        }

        /// <summary>
        /// To update the Description in configuration File
        /// </summary>
        /// <param name="Description">Description for update</param>
        /// <returns>Returns integer values OK=1, ERROR=-1,ERROR_NO_FILE_OPEN=-52,ERROR FILE_NOT_FOUND=-58,ERROR_INVALID_INPUT=-1</returns>
        public int UpdateDescription(String Description)
        {
            // Returns 0 when the device is not initialised.
            int result = 0;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.UpdateDescription(Description);
            }
            return result;
        }
        /// <summary>
        /// Calling function for applying Eke rule
        /// </summary>
        /// <param name="TempParameterCollection">Parameters Dictionary</param>
        /// <returns>Returns Applied values</returns>
        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection)
        {
            int result = 0;

            // A null collection returns 0 without calling the manager.
            if (TempParameterCollection != null)
            {
                if (mConfigMgr != null)
                {
                    result = mConfigMgr.ApplyEKERule(ref TempParameterCollection);
                }
            }
            return result;
        }    

        /// <summary>
        /// method to get the baud rate of the connected device 
        /// </summary>
        /// <param name="BaudRate">The consting value of the baud rate of the connected device</param>
        /// <returns>int- whether the operation is success</returns>
        public int GetControllerBaudRate(ref int BaudRate)
        {
            // This has no initialisation guard. BaudRate is by ref, so the caller's value remains
            // when the manager leaves it unset.
            return mConfigMgr.GetControllerBaudRate(ref BaudRate);
        }

        /// <summary>
        /// method to remove all the parameters from factory reset which are present in excelsheet fro particular product
        /// </summary>
        /// <returns>int- whether the operation is success</returns>
        public int SkipFactoryResetParameters()
        {
            return mConfigMgr.SkipFactoryResetParameters();
        }
        /// <summary>
        /// method to add all the parameters in factory reset which are present in excelsheet fro particular product
        /// </summary>
        /// <returns>int- whether the operation is success</returns>
        public int AddFactoryResetParameters()
        {
            return mConfigMgr.AddFactoryResetParameters();
        }
        /// <summary>
        /// Method to get the list of skip parameters
        /// </summary>
        /// <param name="AttributeNames"> List of parameter name strings</param>
        /// <returns> whether the operation is successful </returns>
        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            return mConfigMgr.GetSkipParameterlist(ref AttributeNames);
        }
        /// <summary>
        /// This method is calld to set the boolean values to test whether the updated value is decoded
        /// </summary>
        /// <param name="value">if true, it will not read the parameter again, else read process continues .</param>
        public void setUpdatedReadValueStatus(bool value)
        {
            if (mConfigMgr != null)
            {
                mConfigMgr.setUpdatedReadValueStatus(value);
            }
        }

        /// <summary>
        /// This method calls to set the ParameterCollectionModificationStatus
        /// </summary>
        /// <param name="value">boolean value, set to true when modified value is to be written</param>
        public void setParameterCollectionModificationStatus(bool value)
        {
            if (mConfigMgr != null)
            {
                mConfigMgr.setParameterCollectionModificationStatus(value);
            }
        }
        /// <summary>
        /// To check if new device is connected
        /// </summary>
        /// <param name="DeviceStatus">Out variable to get the status of device</param>
        /// <returns>Integer value indicating success or failure</returns>
        public int ISDeviceChanged(ref bool DeviceStatus)
        {
            // This has no initialisation guard and throws before a successful Init.
            return mConfigMgr.ISDeviceChanged(ref DeviceStatus);
        }


        /// <summary>
        /// Method to add check sum value to the cpd xml file "Checksum node"
        /// </summary>
        /// <param name="ConfigFilePath">The file name with the path to retrieve the information</param>
        /// <returns> the integer value to determine the operation status.</returns>
        public int AddCheckSumValue(string ConfigFilePath)
        {
            return mConfigMgr.AddCheckSumValue(ConfigFilePath);
        }

        /// <summary>
        /// Method to fetch the primary information to send to printer
        /// </summary>
        /// <returns>Dictionary(KeyValue pair of Device Type and Device Specific Information)</returns>
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            return mConfigMgr.GetPrimaryInfoForPrint(ProductInfo);
        }

        /// <summary>
        /// Method to fetch the Accessory information to send to printer
        /// </summary>
        /// <returns>Dictionary(KeyValue pair of Device Type and Device Specific Information)</returns>
        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            return mConfigMgr.GetAccessoryInfoForPrint(ProductInfo);
        }

        /// <summary>
        /// Method to reset the name 0
        /// </summary>
        /// <param name="Name">name to be set to</param>
        public void SetName0(string Name)
        {
            // The local copy is updated first and then pushed to each manager that exists, so all
            // three hold the same name.
            mName0 = Name;

            if (mDAMgr != null)
            {
                mDAMgr.SetName0(Name);
            }

            if (mConfigMgr != null)
            {
                mConfigMgr.SetName0(Name);
            }
        }

        /// <summary>
        /// Method sets name1
        /// </summary>
        /// <param name="Name">name to be set to</param>
        public void SetName1(string Name)
        {
            // Stored locally and in both managers, like SetName0.
            mName1 = Name;

            if (mDAMgr != null)
            {
                mDAMgr.SetName1(Name);
            }

            if (mConfigMgr != null)
            {
                mConfigMgr.SetName1(Name);
            }
        }

        /// <summary>
        /// method sets name2
        /// </summary>
        /// <param name="Name">name to be set to</param>
        public void SetName2(String Name)
        {
            // Stored locally and in both managers, like SetName0.
            mName2 = Name;

            if (mDAMgr != null)
            {
                mDAMgr.SetName2(Name);
            }

            if (mConfigMgr != null)
            {
                mConfigMgr.SetName2(Name);
            }
        }

        /// <summary>
        /// Method set Name3
        /// </summary>
        /// <param name="Name">name to be set to</param>
        public void SetName3(string Name)
        {
            // Unlike names 0 to 2, names 3 to 5 go only to the configuration manager and are not
            // passed to the data-access manager.
            mName3 = Name;

            if (mConfigMgr != null)
            {
                mConfigMgr.SetName3(Name);
            }
        }

        /// <summary>
        /// method sets Name4
        /// </summary>
        /// <param name="Name">name to be set to</param>
        public void SetName4(string Name)
        {
            // Not passed to the data-access manager, like SetName3.
            mName4 = Name;

            if (mConfigMgr != null)
            {
                mConfigMgr.SetName4(Name);
            }
        }

        /// <summary>
        /// method sets name5
        /// </summary>
        /// <param name="Name">name to be set to</param>
        public void SetName5(string Name)
        {
            // Not passed to the data-access manager, like SetName3.
            mName5 = Name;

            if (mConfigMgr != null)
            {
                mConfigMgr.SetName5(Name);
            }
        }
     
        /// <summary>
        /// method is to set the device key
        /// </summary>
        /// <param name="DeviceKey">key of the device</param>
        public void SetDeviceKey(string DeviceKey)
        {
            if (mConfigMgr != null)
            {
                mConfigMgr.SetDeviceKey(DeviceKey);
            }
        }

        /// <summary>
        /// Method to start the heartbeat continuous read
        /// </summary>
        /// <param name="ICONTROLLER">IController interface has the information about the controller</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, ACTIVE_DEVICE = -393, RETURN_ERROR = -1, SUCCESSFUL_OPERATION = 1, DEVICE_ACTIVATION_FAILED = -392, FAIL = -427}</returns>        
        public int StartHeartBeat(IController ICONTROLLER)
        {
            int result;
            if (mConfigMgr != null)
            {
                // The result comes straight from the configuration manager, with the same codes as
                // StartReadWriteEngine.
                result = mConfigMgr.StartHeartBeat(ICONTROLLER);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// method to stop the heartbeat continuous read
        /// </summary>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, ACTIVE_DEVICE = -393, RETURN_ERROR = -1, SUCCESSFUL_OPERATION = 1, DEVICE_ACTIVATION_FAILED = -392, FAIL = -427}</returns>        
        public int StopHeartBeat()
        {
            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.StopHeartBeat();
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Method to get Dependent Parameter From Visibility Rule
        /// </summary>
        /// <param name="GroupName">Group Name</param>
        /// <param name="GroupParameterCollection">Group parameter Parameter collection</param>
        /// <param name="DependantParameterCollection">Dependant parameter Parameter collection</param>
        /// <returns>int Containing values {DEVICE_NOT_INITIALIZED = -113, ACTIVE_DEVICE = -393, RETURN_ERROR = -1, SUCCESSFUL_OPERATION = 1, DEVICE_ACTIVATION_FAILED = -392, FAIL = -427}</returns>        
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            // Starts as an empty dictionary, so an uninitialised device still returns a usable
            // collection alongside -113.
            DependantParameterCollection = new Dictionary<string, IParameter>();

            int result;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetDependentParameterfromVisibility(GroupName, GroupParameterCollection, out DependantParameterCollection);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// To Get Full ModelCodeNumber of all Device model string
        /// </summary>
        /// <param name="FullCodeNumber">CodeNumber of the Device</param>
        /// <returns>int Containing values {NONE = 0, GET_CODENUMBER_SUCCESSFULLY = 1, EDDL_NOT_FOUND = -169}</returns>
        public int GetFullCodeNumber(out string FullCodeNumber)
        {
            // Set first because C# requires out parameters to be assigned, even though the manager
            // assigns it again.
            FullCodeNumber = string.Empty;
            return mConfigMgr.GetFullCodeNumber(out FullCodeNumber);
        }

        /// <summary>
        /// method to set the update value in the xml file
        /// </summary>
        /// <param name="Value">update value</param>
        /// <param name="AttributeName">Xml attribute name </param>
        /// <param name="Filepath">file path of xml</param>
        /// <returns>Integer status to indicate success or failure of the operation</returns>
        public int SetXMLValue(string Value, String AttributeName, string Filepath)
        {
            int result;

            // A missing settings object is not treated as an error here.
            if (mSettings != null)
            {
                result = mSettings.SetXMLValue(Value, AttributeName, Filepath);
            }
            else
            {

                // A new Settings instance is created when none was set, or after UnInit cleared
                // it. This instance is kept for later calls.
                mSettings = new Settings();
                result = mSettings.SetXMLValue(Value, AttributeName, Filepath);
            }
            return result;
        }

        /// <summary>
        /// method to open a CDF file in RPC device - this method is called to trigger the code download
        /// </summary>
        /// <param name="filePath">filepath of the CDF</param>
        /// <returns>Integer status to indicate success or failure of the operation</returns>
        public int OpenCDFFile(string filePath)
        {
            int result;

            if (mConfigMgr != null)
            {
                result = mConfigMgr.OpenCDFFile(filePath);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
        /// <summary>
        /// Method to get the Active alarm from the RPC device
        /// </summary>
        /// <param name="RPCActiveAlarms">the datacollection of the RPC Alarm</param>
        /// <returns cref="Constants.RETURN_OK">Integer OK status of the operation</returns>
        public int ReadRPCActiveAlarms(out System.Collections.ObjectModel.ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            // Set before the forwarding call. The manager call itself has no initialisation guard.
            RPCActiveAlarms = null;
            return mConfigMgr.ReadRPCActiveAlarms(out RPCActiveAlarms);
        }
        /// <summary>
        /// Method to get the history alarm from the RPC Device
        /// </summary>
        /// <param name="RPCHistoryAlarms">the datacollection of the RPC Alarm</param>
        /// <returns cref="Constants.RETURN_OK"> Returns Integer OK status of the operation</returns>
        public int ReadRPCHistoryAlarms(out System.Collections.ObjectModel.ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            // Set before the forwarding call, with no initialisation guard, like
            // ReadRPCActiveAlarms.
            RPCHistoryAlarms = null;
            return mConfigMgr.ReadRPCHistoryAlarms(out RPCHistoryAlarms);
        }
        /// <summary>
        /// method to identify the connected device
        /// </summary>
        /// <param name="FilePath">filepath for the connected device</param>
        /// <returns cref="Constants.RETURN_OK">Return Integer OK Value status of the operations</returns>
        public int ReadCDFFileinRPC(ref string FilePath)
        {
            return mConfigMgr.ReadCDFFileinRPC(ref FilePath);
        }
        /// <summary>
        /// Method to do Reset Active Alarm
        /// </summary>
        /// <returns cref="Constants.RETURN_OK" >Integer OK Value status of the operations</returns>
        public int ResetActiveAlarms()
        {
            return mConfigMgr.ResetActiveAlarms();
        }
        /// <summary>
        /// To get Function Bloc Information Of Devices
        /// </summary>
        /// <param name="AnalogInputList">List of AnalogInput</param>
        /// <param name="AnalogOutputList">List of AnalogOutput</param>
        /// <param name="DigitalInputList">List of DigitalInput</param>
        /// <param name="DigitalOutputList">List of DigitalOutput</param>
        /// <param name="VirtualList">List of VirtualList</param>
        /// <returns>int Containing values {NONE = 0, GET_CODENUMBER_SUCCESSFULLY = 1, EDDL_NOT_FOUND = -169}</returns>
        public int GetManualIOInfoList(out string[] AnalogInputList, out string[] AnalogOutputList, out string[] DigitalInputList, out string[] DigitalOutputList, out string[] VirtualList)
        {
            // VirtualList is not set here. C# allows that only because the forwarded call must
            // assign every out parameter.
            AnalogInputList = null;
            AnalogOutputList = null;
            DigitalInputList = null;
            DigitalOutputList = null;
            return mConfigMgr.GetManualIOInfoList(out AnalogInputList, out AnalogOutputList, out DigitalInputList, out DigitalOutputList, out VirtualList);

        }

        /// <summary>
        /// method to write a specific value in c1,c2  (oxygen sensor parameters) in AKCC 570 device
        /// </summary>
        /// <param name="PNU">PNU of the parameter to be written</param>
        /// <param name="ParameterValue">value to be written</param>
        /// <returns>integer value to show th status of the operation</returns>
        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            // This has no initialisation guard and throws before a successful Init.
            return mConfigMgr.WriteAKCCSpecificValue(PNU, ParameterValue);
        }

        /// <summary>
        /// method to get the service relation list(SRL) and test relation list (TRL) from the XML file present in EDDL folder of loaded product
        /// </summary>
        /// <param name="relationList">Parameter read from CDP file and the data key of the parameters</param>
        /// <returns>status of the operation</returns>
        public int getServiceAndTestOnlyParameters(out System.Collections.ArrayList relationList)
        {
            int Result = 0;
            // Null when the device is not initialised, and the result is 0.
            relationList = null;
            if (mConfigMgr != null)
            {
                Result = mConfigMgr.getServiceAndTestOnlyParameters(out relationList);
            }
            return Result;
        }

        /// <summary>
        /// To get the ServiceRelationList value
        /// </summary>
        /// <param name="relationList">The list which contains the service code numbers as key</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int getParameterRelationList(out System.Collections.ArrayList relationList)
        {
            int Result = 0;
            // Null when the device is not initialised, and the result is 0, not -113.
            relationList = null;
            if (mConfigMgr != null)
            {
                Result = mConfigMgr.getParameterRelationList(out relationList);
            }
            return Result;
        }

        /// <summary>
        /// To remove the parameters from the SpecialPolling parameter list
        /// </summary>
        /// <returns>int; OK::1</returns>        
        public int RemoveAllSpecialpollingParameter()
        {
            return mConfigMgr.RemoveAllSpecialpollingParameter();
        }

        /// <summary>
        /// Method is to get the parameter visibility rule of the Enum based on the value, Enum visibility Rule related with Parameter only enum.
        /// </summary>
        /// <param name="ParameterKey">parameterkey</param>
        /// <param name="Value">value of the parameter</param>
        /// <param name="PARAMETER">Parameter object</param>
        /// <param name="QuicksettingValueCollection">The quicksetting value collection</param>
        /// <param name="Rule">out string containing Parameters to be hided on the UI</param>
        /// <returns>DEVICE_NOT_INITIALIZED 1, ERROR -1</returns>
        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, System.Collections.Generic.Dictionary<string, int> QuicksettingValueCollection, out String[] Rule)
        {
            int result = 0;
            // Null when the device is not initialised, and the result is 0.
            Rule = null;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetEnumVisibilityRule(ParameterKey, Value, PARAMETER, QuicksettingValueCollection, out Rule);
            }
            return result;
        }

        /// <summary>
        /// To Get the Quick SettingParameterList 
        /// </summary>
        /// <param name="quickSetupParameterStrings">Quick setting parameter string collection as output</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int GetQuickParameterStrings(out Dictionary<string, List<String>> quickSetupParameterStrings)
        {
            // This has no initialisation guard and throws before a successful Init.
            return mConfigMgr.GetQuickParameterStrings(out quickSetupParameterStrings);
        }

        /// <summary>
        /// EnumVisibility Eval
        /// </summary>
        /// <param name="parameterKey">parameterKey of the parameter</param>
        /// <param name="value">Parameter value</param>
        /// <param name="rule">rule containing the enum visibility</param>
        /// <param name="WriteParameterCollection">parameter collection</param>
        /// <param name="enumVisibility">output enum visibility</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int EnumVisibilityEval(string parameterKey, float value, string rule, System.Collections.Concurrent.ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<String> enumVisibility)
        {
            int result = 0;
            // Null when the device is not initialised, and the result is 0.
            enumVisibility = null;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.EnumVisibilityEval(parameterKey, value, rule, WriteParameterCollection, out enumVisibility);
            }
            return result;
        }
        /// <summary>
        /// ConvertSettingfile
        /// </summary>
        /// <param name="Name0">Name0 of the device</param>
        /// <param name="Name1">Name1 of the device</param>
        /// <param name="Name2">Name2 of the device</param>
        /// <param name="Name3">Name3 of the device</param>
        /// <param name="Name4">Name4 of the device</param>
        /// <param name="SelectedSW">Software version</param>
        /// <param name="SelectedCN">Code Number</param>
        /// <param name="Filepath">path of the import file</param>
        /// <param name="ParameterCollection">DeviceParameters As in Connected Device</param>
        /// <param name="DiffParameterKeyList">DiffParameterKeyList as output</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, string Filepath, ref Dictionary<string, IParameter> ParameterCollection, out List<String> DiffParameterKeyList)
        {
            // Filepath is accepted here but not passed on to the manager.
            DiffParameterKeyList = null;         
            return mConfigMgr.Convertsettingfile(Name0, Name1, Name2, Name3, Name4, SelectedSW, SelectedCN, ref ParameterCollection, out DiffParameterKeyList);
        }

        /// <summary>
        /// To Write Firmware
        /// </summary>
        /// <param name="FirmwareData">Binary value of Firmware</param>
        /// <param name="Controller">Connected Controller</param>
        /// <returns>int; OK::1/DEVICE_NOT_INITIALIZED::-113</returns>
        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            // This has no initialisation guard. The firmware data goes to the manager as it is.
            return mConfigMgr.WriteFirmwareFile(FirmwareData, Controller);
        }
        /// <summary>
        /// Method to get the actie alarms from the conneted device
        /// </summary>
        /// <param name="AlarmValue">output information about the alarms</param>
        /// <returns>Integer value to show the operation is successful or not</returns>
        public int GetERCActiveAlarms(out int AlarmValue)
        {
            int result = 0;
            // AlarmValue is 0 when the device is not initialised, which reads the same as having
            // no alarms.
            AlarmValue = 0;
            if (mConfigMgr != null)
            {
                result = mConfigMgr.GetERCActiveAlarms(out AlarmValue);
            }
            return result;

        }

        /// <summary>
        /// To Write EETFirmware
        /// </summary>
        /// <param name="FirmwareData">Binary data of Firmware</param>
        /// <param name="Controller">Controller Details</param>
        /// <returns>Returns Integer values indeicating whether the Operation is Success or not</returns>
        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller)
        {
            return mConfigMgr.WriteEETFirmware(FirmwareData, Controller);
        }

        /// <summary>
        /// This Method is called to update Firmware of EKE100 PC Tool Software
        /// </summary>
        /// <param name="FirmwareData">This object Contains all the data which is used for firmware Update like BinArray,BlockSize,FileSize,FileName and FileDateTime</param>
        /// <param name="Controller">This Object Contains Information related to Connected Controller like EKE100</param>
        /// <returns>Returns Integer values indeicating whether the Operation is Success or not</returns>
        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            return mConfigMgr.WriteEKE100Firmware(FirmwareData, Controller);
        }

        /// <summary>
        /// To Open EKE The Selected Firmware file
        /// </summary>
        /// <param name="FilePath">Selected File Path</param>
        /// <param name="firmwareData">out parameter of type FirmwareData</param>
        /// <returns> (OK = 1, ERROR = -1,ERROR_INVALID_INPUT = -1, DEVICE_NOT_INITIALIZED = -113)</returns>
        public int OpenEKE100ZipFile(string FilePath, out FirmwareData firmwareData)
        {
            return mConfigMgr.OpenEKE100ZipFile(FilePath, out firmwareData);
        }

        /// <summary>
        /// Check MainSwitch ON status
        /// </summary>
        /// <returns>MainSwitch status</returns>
        public int CheckMainSwitchONStatus()
        {
            return mConfigMgr.CheckMainSwitchONStatus();
        }

        /// <summary>
        /// Method to get VisibilityParameterList From Device
        /// </summary>
        /// <param name="VisibilityParameterList">Device VisibilityParameterList</param>
        /// <returns>Integer values indeicating whether the Operation is Success or not</returns>
        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            // This empty dictionary is replaced by the manager's out value. The call has no
            // initialisation guard.
            VisibilityParameterList = new Dictionary<string, IParameter>();
            return mConfigMgr.GetVisibilityParameterList(out VisibilityParameterList);
        }
        /// <summary>
        /// To Disable and enable parsing of Automation simulation bypass parameters
        /// </summary>
        /// <param name="IsAutomationParse">Variable to disable or enable parsing</param>
        /// <returns>Integer value indicating success or failure</returns>
        public int UpdateAutomationDataParse(ref bool IsAutomationParse)
        {
            // Passed by ref, so the manager can change the caller's flag.
            return mConfigMgr.UpdateAutomationDataParse(ref IsAutomationParse);
        }
        /// <summary>
        /// Method to write Instant Data to the Device(ReadWrite Engine is required)
        /// </summary>
        /// <param name="ICONTROLLER">IController interface has the information about the controller</param>
        /// <param name="mDeviceParameterCollection">Dictionary containing Device Parameters</param>
        /// <returns></returns>
        public int getControllerValues(IController ICONTROLLER, ref Dictionary<string, IParameter> mDeviceParameterCollection)
        {
            int result;
            if (mConfigMgr != null)
            {
                // The caller's dictionary is passed by ref and may be replaced by the manager.
                result = mConfigMgr.getControllerValues(ICONTROLLER, ref mDeviceParameterCollection);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }

        /// <summary>
        /// Identification of BLE device from the connected device.
        /// </summary>
        /// <param name="Name0">The product string.</param>
        /// <param name="CommName">Name of the communication interface(like USB,RS232, BLE , RS485....).</param>
        /// <param name="ProtocolName">Communication ProtocolName(like Modbus, DDLink, Profibus....).</param>
        /// <param name="CommPort">Communication port name(like COM1, COM2...).</param>
        /// <param name="DeviceType">this parameter will have the name of the product, in case of success.</param>
        /// <returns>Value of ReturnValue_DeviceIdentification(OK = 1,ERROR)</returns>
        public int BleDeviceIdentification(String Name0, String CommName, String ProtocolName, String CommPort, ref string DeviceType)
        {
            int result;
            if (mConfigMgr != null)
            {
                // Same flow as DeviceIdentification. DeviceType is passed by ref and overwritten
                // on success.
                result = mConfigMgr.BleDeviceIdentification(Name0, CommName, ProtocolName, CommPort, ref DeviceType);
            }
            else
            {
                result = Constants.DEVICE_NOT_INITIALIZED;
            }
            return result;
        }
    }
}
