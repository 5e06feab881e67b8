using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;
using Dorrevia.Framework;
using Dorrevia.IO;
using Dorrevia.Utility;
using Dorrevia.Utility.CDF_Parser;
using Dorrevia.Utility.cdf_models;
using Microsoft.Win32;
using CdfModels = Dorrevia.Utility.cdf_models.CdfModels;

namespace Dorrevia.Core
{
    /// <summary>
    /// Central back-end facade. It owns one IDevice per device key and one ICommObject per port
    /// key. It also builds and holds the shared managers (product config, settings, help, projects,
    /// favourites, users). Init must run before any other member, because the two dictionaries and
    /// the managers are created there.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DeviceMgr : Base1, IDeviceMgr
    {
        /// <summary>
        /// Declared but not read anywhere in this class.
        /// </summary>
        private Dictionary<String, String> mEnumVisibility = new Dictionary<String, String>();
        /// <summary>
        /// Guards only the assignment of mController in SetController. Other reads of mController
        /// are not taken under this lock.
        /// </summary>
        private readonly Object mControllerLock = new Object();
        /// <summary>
        /// Keys are config file paths for offline projects and name-plus-port strings for connected
        /// controllers, so one dictionary holds both kinds. Created lazily in Init.
        /// </summary>
        private ConcurrentDictionary<String, IDevice> mDeviceDictionary;
        /// <summary>
        /// Keys are port names, or Name0 plus the last path segment of a VCP port for EKE1X and
        /// AK-CC55. A comm object can be shared by several devices, so CloseDevice checks its
        /// registration count before calling UnInit.
        /// </summary>
        private ConcurrentDictionary<String, ICommObject> mCommDictionary;
        private IController mController;
        private String mUser = String.Empty;
        /// <summary>
        /// Overwritten by every successful or duplicate call to createDevice, so it holds the most
        /// recent key passed in, not necessarily an open file.
        /// </summary>
        private String mConfigFilePath = String.Empty;
        private String mLanguage = String.Empty;
        private readonly Object mAutoDetectionRunningLock = new Object();
        /// <summary>
        /// Created in Init only after every earlier manager initialises successfully. It stays null
        /// if Init fails earlier, and DeviceIdentification dereferences it without a check.
        /// </summary>
        private ConnectedControllerDetails mconnectedControllerDetails;
        private IExtractCBK mExtractCBK;
        private readonly Object mDiscoveryRunningLock = new Object();
        /// <summary>
        /// Starts unsignalled. StopAutoConnectEngine sets it to wake PortIdentification out of its
        /// one-second wait so the loop can exit promptly.
        /// </summary>
        private readonly ManualResetEvent mManualResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Recreated on every StartDiscoveryEngine call. A running instance is aborted first.
        /// </summary>
        private Thread mThreadDiscoveryEngine;
        private Thread mThreadAutoDetectEngine;
        private bool mAutoDetectionRunning = false;
        private bool mIsUSBDetected;
        /// <summary>
        /// Starts as RUNNING so the first auto-detect pass reports a connection without waiting for
        /// the UI to set the status.
        /// </summary>
        private Int32 mAutoDetectStatus = (int)PortCheckStatus.RUNNING;
        private readonly Object mAutoDetectStatusLock = new Object();
        private bool mDiscoveryRunning = false;
        /// <summary>
        /// Caps the recursive retries in GetUSBPorts at two. It is never reset here, so the retries
        /// happen only across the first failing calls in the object's lifetime.
        /// </summary>
        private int retryCountForGetUSBDevices;

        /// <summary>
        /// Read by the auto-detect thread and written from the UI through SetAutoDetectionStatus,
        /// hence the lock. RUNNING means a detected controller should be announced. Any other value
        /// silences the announcement.
        /// </summary>
        public Int32 AutoDetectStatus
        {
            get
            {
                Int32 status = 0;
                lock (mAutoDetectStatusLock)
                {
                    status = mAutoDetectStatus;
                }

                return status;
            }
            set
            {
                lock (mAutoDetectStatusLock)
                {
                    mAutoDetectStatus = value;
                }
            }
        }

        /// <summary>
        /// Loop condition of PortIdentification. Clearing it makes the thread leave after its
        /// current pass. StopAutoConnectEngine also spins on it, through IsAutoDetectEngineRunning,
        /// until the thread has cleared it.
        /// </summary>
        public bool AutoDetectionRunning
        {
            get
            {
                var status = false;
                lock (mAutoDetectionRunningLock)
                {
                    status = mAutoDetectionRunning;
                }

                return status;
            }
            set
            {
                lock (mAutoDetectionRunningLock)
                {
                    mAutoDetectionRunning = value;
                }
            }
        }

        /// <summary>
        /// Set true just before the discovery thread starts and cleared by the thread itself when
        /// DeviceIdentification returns.
        /// </summary>
        public bool DiscoveryEngineRunning
        {
            get
            {
                bool status = false;
                lock (mDiscoveryRunningLock)
                {
                    status = mDiscoveryRunning;
                }

                return status;
            }
            set
            {
                lock (mDiscoveryRunningLock)
                {
                    mDiscoveryRunning = value;
                }
            }
        }

        /// <summary>
        /// Scratch slot for statuses that callers discard: the last GetUSBPorts result,
        /// formatDecimalPlace's language lookup, and so on. It is shared across threads, so its
        /// value means little to outside readers.
        /// </summary>
        public int result { get; set; }

        public IProductConfig GetIProductConfig()
        {
            return mProductConfig;
        }

        public IMAPMgr GetIMAPMgr()
        {
            return mMapMgr;
        }

        public IUserMgr GetIUserMgr()
        {
            return mUserMgr;
        }

        /// <summary>
        /// Returns a fresh instance on every call. Nothing is cached or tracked by this manager.
        /// </summary>
        public IRS232Sync GetIRS232Sync()
        {
            return new RS232Sync();
        }

        /// <summary>
        /// Registers a new Device under deviceKey. Returns 1 only when the key was free. On a
        /// duplicate key the ref argument is left unchanged, so callers that pass null still hold
        /// null afterwards.
        /// </summary>
        private Int32 createDevice(String deviceKey, ref IDevice device)
        {
            Int32 status = 0;
            if (!String.IsNullOrEmpty(deviceKey))
            {
                // Recorded before the duplicate check, so even a rejected key becomes the current
                // config path.
                mConfigFilePath = deviceKey;
                if (!mDeviceDictionary.ContainsKey(deviceKey))
                {
                    device = new Device();
                    mDeviceDictionary.TryAdd(deviceKey, device);
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.DEVICE_ALREADY_CREATED;
                }
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Creates the transport named by commName and registers it under commKey. An unrecognised
        /// commName leaves status at 0 and registers nothing. Callers must treat 0 as failure, not
        /// as "already exists".
        /// </summary>
        private Int32 createComm(String commKey, String commName, ref ICommObject commObject)
        {
            Int32 status = 0;

            if (!String.IsNullOrEmpty(commKey))
            {
                if (!mCommDictionary.ContainsKey(commKey))
                {
                    if (commName == "RS232ModbusRTU")
                    {
                        commObject = new RS232ModbusRTU();
                        mCommDictionary.TryAdd(commKey, commObject);
                        status = (int)Error.NONE;
                    }
                    else if (commName == "RS232ETC1H")
                    {
                        commObject = new RS232ETC1H();
                        mCommDictionary.TryAdd(commKey, commObject);
                        status = (int)Error.NONE;
                    }
                    else if (commName == "USBMYK")
                    {
                        commObject = new USBMyK();
                        mCommDictionary.TryAdd(commKey, commObject);
                        status = (int)Error.NONE;
                    }
                }
                else
                {
                    status = (int)Error.DEVICE_ALREADY_CREATED;
                }
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Returns 1 and the stored device, INVALID_DEVICE_KEY for an unknown key, or
        /// DEVICE_NOT_CREATED for an empty key. The ref argument is untouched on failure, which is
        /// why some callers pre-seed it.
        /// </summary>
        private Int32 getDevice(String deviceKey, ref IDevice device)
        {
            Int32 status = 0;
            if (!String.IsNullOrEmpty(deviceKey))
            {
                if (mDeviceDictionary.ContainsKey(deviceKey))
                {
                    mDeviceDictionary.TryGetValue(deviceKey, out device);
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.INVALID_DEVICE_KEY;
                }
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Unlike getDevice, an unknown key yields DEVICE_NOT_CREATED. The out argument is always
        /// null on failure.
        /// </summary>
        private Int32 getComm(String commKey, out ICommObject commObject)
        {
            Int32 status = 0;
            commObject = null;
            if (!String.IsNullOrEmpty(commKey))
            {
                if (mCommDictionary.ContainsKey(commKey))
                {
                    mCommDictionary.TryGetValue(commKey, out commObject);
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Tears down one device. It disconnects it if online, drops it from the dictionary, then
        /// releases its comm object. UnInit is called on the comm object only when no devices
        /// remain registered on it.
        /// </summary>
        public int CloseDevice(String DeviceKey)
        {
            Int32 status = -1;
            String commKey = String.Empty;
            if (mDeviceDictionary != null && !String.IsNullOrEmpty(DeviceKey))
            {
                if (mDeviceDictionary.ContainsKey(DeviceKey))
                {
                    IDevice device = mDeviceDictionary[DeviceKey];
                    // Read before the device is removed; afterwards the comm key cannot be
                    // recovered.
                    commKey = device.GetCommKey();
                    if (device.IsOnlineDevice())
                    {
                        device.DisconnectDevice();
                    }
                    mDeviceDictionary.TryRemove(DeviceKey, out _);
                    ICommObject commObject = null;
                    Int32 deviceCount = 0;
                    getComm(commKey, out commObject);
                    if (commObject != null)
                    {
                        commObject.GetNumberOfRegisterdObjects(out deviceCount);
                        if (deviceCount == 0)
                        {
                            commObject.UnInit();
                        }

                        // The comm entry is removed even when other devices still use it, because
                        // UnInit was skipped. A later getComm for that port will build a new comm
                        // object.
                        mCommDictionary.TryRemove(commKey, out _);
                    }

                    mLogFile.LogData(Constants.LOGFILE_PATH, "Close Device is successfull from device manager");
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.INVALID_DEVICE_KEY;
                }
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            // Every close, including a failed one, blocks the caller for one second. Discovery
            // adds more sleeps around each close, so a failed probe costs about 7.5 seconds per
            // product per port.
            Thread.Sleep(1000);
            return status;
        }

        /// <summary>
        /// Creates an offline project. The file path is built from the default location and
        /// ConfigName. A device is registered under that path, initialised, and asked to build the
        /// parameter set. On success the project is recorded in the recent-projects list.
        /// </summary>
        public Int32 CreateNewConfiguration(
            String Name0,
            String Name1,
            String Name2,
            String Name3,
            String Name4,
            String Name5,
            String ConfigName,
            ref Dictionary<String, IParameter> ParameterCollection,
            out String ConfigFilePath,
            String Description,
            Dictionary<String, String> ProductSpecificInfo)
        {
            Int32 status = 0;

            ConfigFilePath = String.Empty;
            String configPath = String.Empty;
            IDevice device = null;
            if (mSettings != null)
            {
                mSettings.GetDefaultLocation(out configPath);
                if (!String.IsNullOrEmpty(configPath))
                {
                    // AK-CC55 and AK-CC25 projects use the .cbk container; all others are XML.
                    // Example: location C:\Proj and name Room1 gives C:\Proj\Room1.cbk for
                    // AK-CC25.
                    if (Name0.ToUpper() == "AK-CC55" || Name0.ToUpper() == "AK-CC25")
                    {
                        // The comparison is case-insensitive here but case-sensitive where the CBK
                        // object is attached below. A lower-case "ak-cc25" therefore gets a .cbk
                        // path without the CBK extractor.
                        ConfigFilePath = configPath + "\\" + ConfigName + ".cbk";
                    }
                    else
                    {
                        ConfigFilePath = configPath + "\\" + ConfigName + ".xml";
                    }
                }

                // An empty default location leaves ConfigFilePath empty. createDevice then refuses
                // it and no device is made.
                status = createDevice(ConfigFilePath, ref device);

                if (device != null)
                {
                    status = device.Init(Name0, Name1, Name2, Name3, Name4, Name5, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                    if (status == (int)Error.NONE)
                    {
                        if (Name0 == "AK-CC55" || Name0 == "AK-CC25")
                        {
                            device.SetCBKObject(ref mExtractCBK);
                        }

                        // An exception from the device is turned into status 0 after the
                        // half-built device is closed, so no entry remains under this path.
                        try
                        {
                            status = device.CreateNewConfiguration(ConfigName, out ParameterCollection, ConfigFilePath, Description, ProductSpecificInfo);
                        }
                        catch (Exception)
                        {
                            this.CloseDevice(ConfigFilePath);
                            status = 0;
                        }

                        if (status == (int)Error.NONE)
                        {
                            string maxRecentProjects = String.Empty;
                            int maxProjects = 0;
                            // MAXRECENTPROJECTS missing, empty, non-numeric or zero means the
                            // recent list is left alone. The status from parseXml then becomes the
                            // method's return value, even though the project was created.
                            status = mSettings.parseXml("MAXRECENTPROJECTS", "GeneralSettings", out maxRecentProjects);
                            if (status == (int)Error.NONE && !String.IsNullOrEmpty(maxRecentProjects))
                            {
                                // NumberStyles.Float with an integer target means a value such as
                                // "5.0" fails to parse and leaves maxProjects at 0.
                                Int32.TryParse(maxRecentProjects, NumberStyles.Float, CultureInfo.InvariantCulture, out maxProjects);
                                if (maxProjects > 0)
                                {
                                    status = mProjectMgr.UpdateRecentProjects(ConfigFilePath, ConfigName, maxProjects);
                                }
                            }
                        }
                        else
                        {
                            this.CloseDevice(ConfigFilePath);
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Opens an existing project file. It reuses a device already registered under the path or
        /// creates one. The six product names are read from the file itself; they are not taken
        /// from the caller.
        /// </summary>
        public Int32 OpenConfigurtion(String ConfigFilePath,
            ref String Name0,
            ref String Name1,
            ref String Name2,
            ref String Name3,
            ref String Name4,
            ref String Name5,
            ref Dictionary<String, IParameter> ParameterCollection,
            out String Description)
        {
            Int32 status = 0;
            Description = String.Empty;
            IDevice device = null;
            if (!String.IsNullOrEmpty(ConfigFilePath))
            {
                // A failed lookup is expected on first open. The status is overwritten by
                // createDevice straight after.
                status = getDevice(ConfigFilePath, ref device);
                if (status != (int)Error.NONE)
                {
                    status = createDevice(ConfigFilePath, ref device);
                }

                if (device != null)
                {
                    status = mProductConfig.GetProductInfo(ref Name0, ref Name1, ref Name2, ref Name3, ref Name4, ref Name5, ConfigFilePath);
                    if (status == (int)Error.NONE)
                    {
                        // .cbk files carry an application ID that refines Name1, so Name1 is
                        // corrected before the device is initialised with it.
                        if (Path.GetExtension(ConfigFilePath)?.ToLower() == ".cbk")
                        {
                            mProductConfig.UpdateName1usingAppID(Name0, Name2, ref Name1);
                        }

                        status = device.Init(Name0, Name1, Name2, Name3, Name4, Name5, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                        if (status == (int)Error.NONE)
                        {
                            if (Name0 == "AK-CC55" || Name0 == "AK-CC25")
                            {
                                device.SetCBKObject(ref mExtractCBK);
                            }

                            status = device.OpenConfiguration(Name0, Name1, Name2, Name3, Name4, Name5, ConfigFilePath, ref ParameterCollection, out Description);
                            if (status == (int)Error.NONE)
                            {
                                String fileName = Path.GetFileNameWithoutExtension(ConfigFilePath);
                                string maxRecentProjects = String.Empty;
                                Int32 maxProjects = 0;
                                status = mSettings.parseXml("MAXRECENTPROJECTS", "GeneralSettings", out maxRecentProjects);
                                if (status == (int)Error.NONE && !String.IsNullOrEmpty(maxRecentProjects))
                                {
                                    Int32.TryParse(maxRecentProjects, NumberStyles.Float, CultureInfo.InvariantCulture, out maxProjects);
                                    if (maxProjects > 0)
                                    {
                                        status = mProjectMgr.UpdateRecentProjects(ConfigFilePath, fileName, maxProjects);
                                    }
                                }
                            }
                            else
                            {
                                // Each failure after the device exists closes it, so a failed open
                                // never leaves a stale entry under the file path.
                                this.CloseDevice(ConfigFilePath);
                            }
                        }
                        else
                        {
                            this.CloseDevice(ConfigFilePath);
                        }
                    }
                    else
                    {
                        this.CloseDevice(ConfigFilePath);
                    }
                }
                else
                {
                    // Reached only when createDevice refused the path, i.e. the key was a
                    // duplicate and getDevice still failed.
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }
            }
            else
            {
                status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
            }

            return status;
        }

        /// <summary>
        /// Validates a single edited value and forwards it to the device that owns ConfigFilePath.
        /// The file must exist on disk and the project must already be open. Empty min or max is
        /// rejected before any range check.
        /// </summary>
        public Int32 AutoSave(String ParameterName, String ParameterValue, String MinVal, String MaxVal, String DataType, String ConfigFilePath)
        {
            int status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(ParameterName))
            {
                if (!String.IsNullOrEmpty(ParameterValue))
                {
                    if (!String.IsNullOrEmpty(ConfigFilePath) && File.Exists(ConfigFilePath))
                    {
                        if (!String.IsNullOrEmpty(MinVal) && !String.IsNullOrEmpty(MaxVal))
                        {
                            // Throws FormatException for non-numeric values on numeric types.
                            // Nothing here catches it.
                            if (validateParameterValueRange(ParameterValue, MinVal, MaxVal, DataType))
                            {
                                status = getDevice(ConfigFilePath, ref device);
                                if (status == (int)Error.NONE)
                                {
                                    if (device != null)
                                    {
                                        status = device.AutoSave(ParameterName, ParameterValue);
                                    }
                                    else
                                    {
                                        status = (int)Error.CONFIGFILE_NOT_OPEN;
                                    }
                                }
                                else
                                {
                                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                                }
                            }
                            else
                            {
                                status = (int)Error.MAX_MIN_VALUE_VALIDATION_FAILED;
                            }
                        }
                        else
                        {
                            status = (int)Error.INVALID_MIN_MAX_VALUE;
                        }
                    }
                    else
                    {
                        status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
                    }
                }
                else
                {
                    status = (int)Error.INVALID_PARAMETER_VALUE;
                }
            }
            else
            {
                status = (int)Error.INVALID_PARAMETER_NAME;
            }

            return status;
        }

        /// <summary>
        /// Enumeration-like and bit types skip the range check entirely. All other types are
        /// compared as floats parsed with the invariant culture, so "1,5" is not accepted as one
        /// and a half. Example: value "4.5", min "0", max "10" passes; "10.1" fails.
        /// </summary>
        private bool validateParameterValueRange(String parameterValue, String minValue, String maxValue, String dataType)
        {
            bool status = false;

            if (!String.IsNullOrEmpty(dataType))
            {
                // Only "ENUM" is matched case-insensitively. "ALENUM" and "BIT" must arrive in
                // upper case or they fall through to the numeric parse.
                if (dataType.ToUpper() == "ENUM" || dataType == "ALENUM" || dataType == "BIT")
                {
                    status = true;
                }
                else
                {
                    if (float.Parse(parameterValue, CultureInfo.InvariantCulture.NumberFormat) >= float.Parse(minValue, CultureInfo.InvariantCulture.NumberFormat)
                        && float.Parse(parameterValue, CultureInfo.InvariantCulture.NumberFormat) <= float.Parse(maxValue, CultureInfo.InvariantCulture.NumberFormat))
                    {
                        return true;
                    }
                }
            }

            return status;

        }

        /// <summary>
        /// Not called within this class. A comma switches parsing to German number format, so "2,5"
        /// gives 2.5. Anything else uses the current thread culture.
        /// </summary>
        private float getCulturedFloatValue(string parameterValue)
        {
            float min_value = 0;
            if (parameterValue.Contains(","))
            {
                CultureInfo theCultureInfo = CultureInfo.GetCultureInfo("de-DE");
                min_value = float.Parse(parameterValue, theCultureInfo.NumberFormat);
            }
            else
            {
                min_value = float.Parse(parameterValue);
            }

            return min_value;
        }

        /// <summary>
        /// Maps an enum's numeric value to its display name on the open device. EnumName stays
        /// empty on any failure.
        /// </summary>
        public Int32 GetEnumName(String ConfigFilePath, String Enum, Int32 Value, out String EnumName)
        {
            Int32 status = 0;
            IDevice device = null;
            EnumName = string.Empty;

            if (!String.IsNullOrEmpty(ConfigFilePath))
            {
                status = getDevice(ConfigFilePath, ref device);
                if (status == (int)Error.NONE)
                {
                    if (device != null)
                    {
                        status = device.GetEnumName(Enum, Value, out EnumName);
                    }
                    else
                    {
                        status = (int)Error.CONFIGFILE_NOT_OPEN;
                    }
                }
                else
                {
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }
            }
            else
            {
                status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
            }

            return status;
        }

        /// <summary>
        /// Reverse of GetEnumName. EnumValue is -1 when the project is not open.
        /// </summary>
        public Int32 GetEnumValue(String ConfigFilePath, String Enum, String Enumstring, out Int32 EnumValue)
        {
            Int32 status = 0;
            IDevice device = null;
            EnumValue = -1;

            if (!String.IsNullOrEmpty(ConfigFilePath))
            {
                status = getDevice(ConfigFilePath, ref device);
                if (status == (int)Error.NONE)
                {
                    if (device != null)
                    {
                        status = device.GetEnumValue(Enum, Enumstring, out EnumValue);
                    }
                    else
                    {
                        status = (int)Error.CONFIGFILE_NOT_OPEN;
                    }
                }
                else
                {
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }

            }
            else
            {
                status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
            }

            return status;
        }

        /// <summary>
        /// Returns an empty array, never null, when the project is not open.
        /// </summary>
        public Int32 GetEnumNames(String ConfigFilePath, String Enum, out String[] EnumNames)
        {
            Int32 status = 0;
            IDevice device = null;
            EnumNames = new String[0];
            if (!String.IsNullOrEmpty(ConfigFilePath))
            {
                status = getDevice(ConfigFilePath, ref device);
                if (status == (int)Error.NONE)
                {
                    if (device != null)
                    {
                        status = device.GetEnumNames(Enum, out EnumNames);
                    }
                    else
                    {
                        status = (int)Error.CONFIGFILE_NOT_OPEN;
                    }
                }
                else
                {
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }
            }
            else
            {
                status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
            }

            return status;
        }

        /// <summary>
        /// Lists only registry serial entries whose value name contains VCP or USBSER. Plain
        /// on-board ports are therefore omitted. The registry key handle is not disposed here.
        /// </summary>
        public Int32 GetAvailableVCPPorts(ref String[] CommPortList, ref Int32 NumberOfPort)
        {
            Int32 status = 0;

            List<String> ListCommPorts = new List<String>();
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");

            if (rk != null)
            {
                String[] portArray = rk.GetValueNames();
                for (int i = 0; i < portArray.Length; i++)
                {
                    // Only add the ports acting as a serial port e.g COM1,COM2...
                    if ((portArray[i].IndexOf("VCP") != -1) || (portArray[i].IndexOf("USBSER") != -1))
                    {
                        ListCommPorts.Add((String)rk.GetValue(portArray[i]));
                    }
                }

                NumberOfPort = ListCommPorts.Count;
                if (NumberOfPort > 0)
                {
                    CommPortList = ListCommPorts.ToArray();
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.COMM_PORT_NOT_FOUND;
                }
            }
            else
            {
                status = (int)Error.COMM_PORT_NOT_FOUND;
            }

            return status;
        }

        /// <summary>
        /// False for unknown keys as well as for offline devices, so callers cannot tell the two
        /// apart.
        /// </summary>
        public bool IsOnlineDevice(String DeviceKey)
        {
            bool status = false;

            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                if (getDevice(DeviceKey, ref device) == (int)Error.NONE)
                {
                    if (device != null)
                    {
                        status = device.IsOnlineDevice();
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// InstalledDate is passed through unchecked. Only the key is required to be non-empty.
        /// </summary>
        public Int32 CheckLicense(String LicenseKey, String InstalledDate)
        {
            Int32 status = 0;

            if (!String.IsNullOrEmpty(LicenseKey))
            {
                if (mLicenseMgr != null)
                {
                    status = mLicenseMgr.CheckLicense(LicenseKey, InstalledDate);
                }
                else
                {
                    status = (int)Error.LICENSE_INFO_NOT_PRESENT;
                }
            }
            else
            {
                status = (int)Error.INVALID_LICENSE_KEY;
            }

            return status;
        }

        public Int32 GetDefaultLanguage(out String Language)
        {
            Int32 status = 0;
            Language = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetDefaultLanguage(out Language);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetDefaultLocation(out String DefaultLocation)
        {
            Int32 status = 0;
            DefaultLocation = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetDefaultLocation(out DefaultLocation);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetSaveASLocation(out String SaveASLocation)
        {
            Int32 status = 0;
            SaveASLocation = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetSaveASLocation(out SaveASLocation);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 SetDefaultLanguage(String Language)
        {
            Int32 status = 0;
            if (mSettings != null)
            {
                status = mSettings.SetDefaultLanguage(Language);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetProducts(out String[] Products)
        {
            Int32 status = 0;
            Products = new String[0];
            if (mProductConfig != null)
            {
                status = mProductConfig.GetProducts(out Products);
            }
            else
            {
                status = (int)Error.PRODUCT_CONFIG_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Classifies the selected product list into a USB probing mode. 1 means every product is
        /// EIM, EKE-100, EKE-110 or AK-CC25. 3 is returned as soon as AK-CC55 is met. 2 is returned
        /// as soon as any other product is met. An empty list gives 0.
        /// </summary>
        private Int32 IsEIMorEKE100orEKE110Connected(List<String> selectedProduts)
        {
            Int32 status = 0;
            foreach (String product in selectedProduts)
            {
                // AK-CC25 matches this first branch, so it counts as mode 1 and never reaches the
                // mode 3 test below.
                if (product.ToUpper() == "EIM" || product.ToUpper() == "EKE-100" || product.ToUpper() == "EKE-110" || product.ToUpper() == "AK-CC25")
                {
                    status = 1;
                }
                else if (product.ToUpper() == "AK-CC25" || product.ToUpper() == "AK-CC55")
                {
                    status = 3;
                    // The early return makes the result depend on list order. Example:
                    // ["EIM","EKF"] gives 2, but ["EKF","EIM"] also gives 2 because EKF is first.
                    // ["EIM","AK-CC55"] gives 3.
                    return status;
                }
                else
                {
                    status = 2;
                    return status;
                }
            }

            return status;
        }


        /// <summary>
        /// Looks up a localised text for a numeric status code in this assembly's resources. Codes
        /// above Error.NONE get the generic "Invalid Error Code" text. If the default language or its
        /// culture cannot be resolved the result is empty, not English.
        /// </summary>
        public string GetStatusDescription(Int32 errorCode)
        {
            String description = String.Empty;
            ResourceManager resourceManger = new ResourceManager("Dorrevia.Core.Properties.Resources", Assembly.GetExecutingAssembly());
            resourceManger.IgnoreCase = true;
            string language = string.Empty;
            CultureInfo cultureInfo;

            if (GetDefaultLanguage(out language) == (int)Error.NONE)
            {
                if (GetLanguageCulture(language, out cultureInfo) == (int)Error.NONE)
                {
                    // Changes the culture of the calling thread as a side effect. Later number
                    // formatting on that thread follows the chosen language.
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    if (errorCode > (int)Error.NONE)
                    {
                        description = resourceManger.GetString("Invalid Error Code", cultureInfo);
                    }
                    else
                    {
                        description = resourceManger.GetString(errorCode.ToString(), cultureInfo);
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// String-keyed variant. The code text itself is the resource name, and lookups ignore
        /// case.
        /// </summary>
        public String GetStatusDescription(String errorCode)
        {
            ResourceManager resourceManger = new ResourceManager("Dorrevia.Core.Properties.Resources", Assembly.GetExecutingAssembly());
            resourceManger.IgnoreCase = true;
            String description = String.Empty;
            string language = string.Empty;
            CultureInfo cultureInfo;
            if (GetDefaultLanguage(out language) == (int)Error.NONE)
            {
                if (GetLanguageCulture(language, out cultureInfo) == (int)Error.NONE)
                {
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    if (String.IsNullOrEmpty(errorCode))
                    {
                        description = resourceManger.GetString("Invalid Error Code", cultureInfo);
                    }
                    else
                    {
                        description = resourceManger.GetString(errorCode.ToString(), cultureInfo);
                    }
                }
            }

            return description;
        }

        /// <summary>
        /// Probes every selected controller type on the ports found and fills ten parallel arrays,
        /// one entry per identified controller. Success is reported only when at least one
        /// controller answered. The last identified controller is written to the settings file as
        /// LASTCONNECTEDCONTROLLER.
        /// </summary>
        public Int32 DeviceIdentification(out string[] Name0, out string[] Name1, out string[] Name2, out string[] Name3, out string[] Name4, out string[] Name5, out string[] CommName, out string[] ProtocolName, out string[] CommPort, out string[] CommKey)
        {
            int status = 0;
            // Fixed per-machine settings file under ProgramData, independent of the user's default
            // location.
            String settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";
            String commName = String.Empty;
            string protocolName = string.Empty;
            String[] usbPorts = new String[0];
            // The one-element placeholders are replaced by list copies on every path that probes.
            // When no port is found they are returned as single null entries.
            Name0 = new string[1];
            Name1 = new string[1];
            Name2 = new string[1];
            Name3 = new string[1];
            Name4 = new string[1];
            Name5 = new string[1];
            CommName = new string[1];
            ProtocolName = new string[1];
            CommPort = new string[1];
            CommKey = new string[1];
            String[] commPorts;
            List<String> nameZero = new List<String>();
            List<String> nameOne = new List<String>();
            List<String> nameTwo = new List<String>();
            List<String> nameThree = new List<String>();
            List<String> nameFour = new List<String>();
            List<String> nameFive = new List<String>();
            List<String> communicationName = new List<String>();
            List<String> protocolType = new List<String>();
            List<String> commport = new List<String>();
            List<String> deviceKey = new List<String>();
            List<String> selectedProduts = new List<String>();
            int objectID = 0;
            DateTime startTime = System.DateTime.Now;
            Console.WriteLine("StartDiscoverytime:" + startTime.ToString());

            String lastConnectedcontroller = String.Empty;
            // Half-second pause before the first probe on every discovery run.
            Thread.Sleep(500);
            mconnectedControllerDetails.ResetConnectedDeviceInfo();
            GetLastConnectedController(ref lastConnectedcontroller);
            // The last connected controller is moved to the front of the probe order, so a known
            // controller is found without first trying every other type.
            getSelectedControllerList(lastConnectedcontroller, out selectedProduts);

            var usbMode = IsEIMorEKE100orEKE110Connected(selectedProduts);
            // USB enumeration is skipped for mode 1 (only EIM/EKE/AK-CC25 selected). Those
            // products go straight to the final branch with their configured port.
            if (usbMode == 2 || usbMode == 3)
            {
                status = GetUSBPorts(out usbPorts);
            }

            // Only the first USB match is inspected. GetUSBPorts returns at most one tag.
            if (usbPorts.Length != 0)
            {
                // Serial-over-USB path. Every VCP port is tried with each selected serial product
                // until one identifies.
                if ((usbPorts[0].IndexOf("PID_FFE4") != -1 || usbPorts[0].IndexOf("PID_6002") != -1) && IsEIMorEKE100orEKE110Connected(selectedProduts) == 2)
                {
                    status = GetVCPPorts(out commPorts);
                    if (status == (int)Error.NONE)
                    {
                        for (int j = 0; j < commPorts.Length; j++)
                        {
                            foreach (String obj in selectedProduts)
                            {
                                // "EKC22x" is compared without ToUpper because its mixed case
                                // would never equal an upper-cased string.
                                if (obj.ToUpper() == "EKF" || obj.ToUpper() == "ERC11X" || obj.ToUpper() == "ERC21X" || obj.ToUpper() == "ETC1HX" || obj.ToUpper() == "EET" || obj.ToUpper() == "MPK" || obj == "EKC22x")
                                {
                                    String outputValue = String.Empty;
                                    Thread.Sleep(2);
                                    string portName = string.Empty;
                                    IDevice device;
                                    ICommObject commObject;
                                    String deviceSpecificKey;
                                    status = ValidateDeviceIdentification(obj, out portName, out commName, out protocolName, out device, out commObject, out deviceSpecificKey, commPorts[j].ToString());
                                    if (status == (int)Error.NONE)
                                    {
                                        if (device != null)
                                        {
                                            status = device.Init(obj, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                                            if (status == (int)Error.NONE)
                                            {
                                                device.SetCommObject(commPorts[j].ToString(), ref commObject);
                                                status = device.DeviceIdentification(obj, commName, protocolName, commPorts[j].ToString(), ref outputValue);
                                                if (status == (int)Error.NONE)
                                                {
                                                    // An empty reply ends the product loop for this
                                                    // port; the remaining selected products are not
                                                    // tried on it.
                                                    if (String.IsNullOrEmpty(outputValue))
                                                    {
                                                        break;
                                                    }
                                                    // The reply is a slash-separated record. Fields 0,
                                                    // 1, 5, 6 and 7 become Name0 to Name4. Fields 2 to 4
                                                    // are not used here. A reply with fewer than eight
                                                    // fields throws IndexOutOfRangeException, which
                                                    // nothing here catches.
                                                    String[] productInfo = outputValue.Split('/');
                                                    device.SetName0(productInfo[0].ToString());
                                                    device.SetName1(productInfo[1].ToString());
                                                    device.SetName2(productInfo[5].ToString());
                                                    device.SetName3(productInfo[6].ToString());
                                                    device.SetName4(productInfo[7].ToString());
                                                    device.SetDeviceKey(deviceSpecificKey);
                                                    nameZero.Add(productInfo[0].ToString());
                                                    nameOne.Add(productInfo[1].ToString());
                                                    nameTwo.Add(productInfo[5].ToString());
                                                    nameThree.Add(productInfo[6].ToString());
                                                    nameFour.Add(productInfo[7].ToString());
                                                    if (obj.ToUpper() == "ERC11X" ||
                                                        obj.ToUpper() == "EET" ||
                                                        obj.ToUpper() == "ERC21X" || obj.ToUpper() == "EIM" ||
                                                        obj.ToUpper() == "EKE-100" ||
                                                        obj.ToUpper() == "EKE-110")
                                                    {

                                                        String name5 = String.Empty;
                                                        // Always looks up with the first identified
                                                        // controller's names, index 0, not the current
                                                        // one's.
                                                        status = mProductConfig.GetName5FromProdcutConfig(nameZero[0].ToString(),
                                                             nameOne[0].ToString(),
                                                             nameTwo[0].ToString(),
                                                             nameThree[0].ToString(),
                                                             nameFour[0].ToString(), out name5);

                                                        if (status == (int)Error.NONE)
                                                        {
                                                            device.SetName5(name5);
                                                            nameFive.Add(name5);
                                                        }
                                                        else
                                                        {
                                                            // "PV--" marks a product whose Name5 could not be
                                                            // resolved. Products outside the list get "Not Used"
                                                            // and their device keeps its previous Name5.
                                                            nameFive.Add("PV--");
                                                            device.SetName5("PV--");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nameFive.Add("Not Used");
                                                    }

                                                    communicationName.Add(commName.ToString());
                                                    protocolType.Add(protocolName.ToString());
                                                    commport.Add(commPorts[j].ToString());
                                                    if (obj.ToUpper() == "EET" || obj.ToUpper() == "EKF" || obj.ToUpper() == "EIM" || obj.ToUpper() == "EKE-100" || obj.ToUpper() == "EKE-110" || obj == "EKC22x")
                                                    {
                                                        // Uses the port that answered, index j.
                                                        deviceKey.Add(productInfo[1] + commPorts[j].ToString());
                                                    }
                                                    else
                                                    {
                                                        // Other products take the first five characters of
                                                        // Name1 plus "x" plus the port. Example: Name1
                                                        // "084B4001", port "COM5" gives "084B4x" + "COM5" =
                                                        // "084B4xCOM5". A Name1 shorter than five characters
                                                        // throws.
                                                        deviceKey.Add(productInfo[1].Substring(0, 5).ToString() + "x" + commPorts[j].ToString());
                                                    }

                                                    // Appends Name5, comm mode, protocol and port so the
                                                    // record matches the layout
                                                    // ConnectedControllerDetails expects.
                                                    outputValue = outputValue + "/" + nameFive[0].ToString() + "/" + commName + "/" + protocolName + "/" + commPorts[j].ToString();
                                                    if (mconnectedControllerDetails.SetConnectedDeviceInfo(outputValue) == (int)Error.NONE)
                                                    {
                                                        ConnectedDeviceInfo projectinfo;
                                                        mconnectedControllerDetails.GetConnectedDeviceInfo(out projectinfo);
                                                        status = this.SetXMLValue(projectinfo.DeviceKey, projectinfo.Name0, "LASTCONNECTEDCONTROLLER", settingsPath);
                                                    }
                                                    objectID++;
                                                    // Stops at the first product that identifies on this
                                                    // port.
                                                    break;
                                                }

                                                device.SetDeviceKey(deviceSpecificKey);
                                                Thread.Sleep(500);
                                                this.CloseDevice(deviceSpecificKey);
                                                // A six-second wait after a failed probe gives the
                                                // port time to settle before the next product is
                                                // tried on it.
                                                Thread.Sleep(6000);
                                            }
                                            else
                                            {
                                                device.SetDeviceKey(deviceSpecificKey);
                                                Thread.Sleep(500);
                                                this.CloseDevice(deviceSpecificKey);
                                                Thread.Sleep(6000);
                                            }
                                        }
                                        else
                                        {
                                            status = (int)Error.CONFIGFILE_NOT_OPEN;
                                        }
                                    }
                                    else
                                    {
                                        status = (int)Error.INVALID_COMM_PORT_NAME;
                                    }
                                }
                            }

                            // Leaves the port loop after the first success, so at most one
                            // controller is reported on this path.
                            if (status == (int)Error.NONE)
                            {
                                break;
                            }
                        }

                        Name0 = nameZero.ToArray();
                        Name1 = nameOne.ToArray();
                        Name2 = nameTwo.ToArray();
                        Name3 = nameThree.ToArray();
                        Name4 = nameFour.ToArray();
                        Name5 = nameFive.ToArray();
                        CommName = communicationName.ToArray();
                        ProtocolName = protocolType.ToArray();
                        CommPort = commport.ToArray();
                        CommKey = deviceKey.ToArray();

                        if (Name0.Length != 0)
                        {
                            status = (int)Error.NONE;
                        }
                        else
                        {
                            status = (int)Error.INVALID_PRODUCT_NAME;
                        }
                    }
                    else
                    {
                        status = (int)Error.INVALID_PRODUCT_NAME;
                    }
                }
                else if (usbPorts[0].IndexOf("PID_6001") != -1 || usbPorts[0].IndexOf("PID_6002") != -1)
                {
                    status = GetVCPPorts(out commPorts);
                    if (status == (int)Error.NONE)
                    {
                        for (int i = 0; i < usbPorts.Length; i++)
                        {
                            Thread.Sleep(1000);
                            foreach (String obj in selectedProduts)
                            {
                                if (obj.ToUpper() == "EKE1X" || obj.ToUpper() == "AK-CC55" || obj.ToUpper() == "AK-CC25")
                                {
                                    String outputValue = String.Empty;
                                    // Sleep(0) only yields the thread; it adds no delay.
                                    Thread.Sleep(0);
                                    string portName = string.Empty;
                                    IDevice device;
                                    ICommObject commObject;
                                    String deviceSpecificKey;
                                    status = ValidateDeviceIdentification(obj, out portName, out commName, out protocolName, out device, out commObject, out deviceSpecificKey, commPorts[i].ToString(), usbPorts[i].ToString());
                                    if (status == (int)Error.NONE)
                                    {
                                        if (device != null)
                                        {
                                            status = device.Init(obj, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                                            if (status == (int)Error.NONE)
                                            {
                                                // The comm key is Name0 plus the last backslash
                                                // segment of the port path. It must match the key
                                                // ValidateDeviceIdentification used when creating
                                                // the comm object.
                                                device.SetCommObject(obj + commPorts[i].ToString().Split('\\').Last(), ref commObject);
                                                status = device.DeviceIdentification(obj, commName, protocolName, commPorts[i].ToString(), ref outputValue);
                                                if (status == (int)Error.NONE)
                                                {
                                                    if (String.IsNullOrEmpty(outputValue))
                                                    {
                                                        break;
                                                    }
                                                    String[] productInfo = outputValue.Split('/');
                                                    device.SetName0(productInfo[0].ToString());
                                                    device.SetName1(productInfo[1].ToString());
                                                    device.SetName2(productInfo[5].ToString());
                                                    device.SetName3(productInfo[6].ToString());
                                                    device.SetName4(productInfo[7].ToString());
                                                    device.SetDeviceKey(deviceSpecificKey);
                                                    // Exact type test: only a USBMyK instance, not a
                                                    // subclass, is wired to the current controller for
                                                    // live updates.
                                                    if (commObject.GetType() == typeof(USBMyK))
                                                    {
                                                        ((IUSBMyK)commObject).SubscribeForUpdate(mController);
                                                    }

                                                    if (obj.ToUpper() == "ERC11X" || obj.ToUpper() == "EET")
                                                    {
                                                        String name5 = String.Empty;
                                                        // nameZero is still empty at this point, because
                                                        // this branch appends the names only further down,
                                                        // so index 0 would throw. Only ERC11X and EET reach
                                                        // this lookup, and they are not in this branch's
                                                        // product filter.
                                                        status = mProductConfig.GetName5FromProdcutConfig(nameZero[0].ToString(),
                                                             nameOne[0].ToString(),
                                                             nameTwo[0].ToString(),
                                                             nameThree[0].ToString(),
                                                             nameFour[0].ToString(), out name5);

                                                        if (status == (int)Error.NONE)
                                                        {
                                                            device.SetName5(name5);
                                                            nameFive.Add(name5);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nameFive.Add("Not Used");
                                                    }

                                                    // Reads nameFive[0], so the record uses the Name5 of
                                                    // the first identified controller.
                                                    outputValue = outputValue + "/" + nameFive[0].ToString() + "/" + commName + "/" + protocolName + "/" + commPorts[i].ToString();

                                                    if (mconnectedControllerDetails.SetConnectedDeviceInfo(outputValue) == (int)Error.NONE)
                                                    {
                                                        ConnectedDeviceInfo projectinfo;
                                                        mconnectedControllerDetails.GetConnectedDeviceInfo(out projectinfo);
                                                        status = this.SetXMLValue(projectinfo.DeviceKey, projectinfo.Name0, "LASTCONNECTEDCONTROLLER", settingsPath);
                                                    }

                                                    nameZero.Add(productInfo[0].ToString());
                                                    nameOne.Add(productInfo[1].ToString());
                                                    nameTwo.Add(productInfo[5].ToString());
                                                    nameThree.Add(productInfo[6].ToString());
                                                    nameFour.Add(productInfo[7].ToString());
                                                    communicationName.Add(commName.ToString());
                                                    protocolType.Add(protocolName.ToString());
                                                    commport.Add(commPorts[i].ToString());
                                                    // Uses the same five-character Name1 prefix rule as
                                                    // the serial path.
                                                    deviceKey.Add(productInfo[1].Substring(0, 5).ToString() + "x" + commPorts[objectID].ToString());
                                                    objectID++;
                                                    break;
                                                }

                                                device.SetDeviceKey(deviceSpecificKey);
                                                Thread.Sleep(500);
                                                this.CloseDevice(deviceSpecificKey);
                                                Thread.Sleep(1000);
                                            }
                                            else
                                            {
                                                device.SetDeviceKey(deviceSpecificKey);
                                                Thread.Sleep(500);
                                                this.CloseDevice(deviceSpecificKey);
                                                Thread.Sleep(1000);
                                            }
                                        }
                                        else
                                        {
                                            status = (int)Error.CONFIGFILE_NOT_OPEN;
                                        }
                                    }
                                    else
                                    {
                                        status = (int)Error.INVALID_COMM_PORT_NAME;
                                    }
                                }
                            }

                            if (status == (int)Error.NONE)
                            {
                                break;
                            }
                        }

                        Name0 = nameZero.ToArray();
                        Name1 = nameOne.ToArray();
                        Name2 = nameTwo.ToArray();
                        Name3 = nameThree.ToArray();
                        Name4 = nameFour.ToArray();
                        Name5 = nameFive.ToArray();
                        CommName = communicationName.ToArray();
                        ProtocolName = protocolType.ToArray();
                        CommPort = commport.ToArray();
                        CommKey = deviceKey.ToArray();
                        if (Name0.Length != 0)
                        {
                            status = (int)Error.NONE;
                        }
                        else
                        {
                            status = (int)Error.INVALID_PRODUCT_NAME;
                        }
                    }
                    else
                    {
                        status = (int)Error.INVALID_PRODUCT_NAME;
                    }
                }
                else
                {
                    status = (int)Error.INVALID_PRODUCT_NAME;
                }
            }
            else
            {
                // No USB tag was found. Only mode 1 product lists are probed, each on the COM port
                // configured in the Modbus settings.
                if (IsEIMorEKE100orEKE110Connected(selectedProduts) == 1)
                {
                    foreach (String obj in selectedProduts)
                    {
                        String outputValue = String.Empty;
                        string portName = string.Empty;
                        IDevice device;
                        ICommObject commObject;
                        String deviceSpecificKey;
                        // No port argument is passed; the port is resolved from USB or from the
                        // saved settings inside the validator.
                        status = ValidateDeviceIdentification(obj, out portName, out commName, out protocolName, out device, out commObject, out deviceSpecificKey);
                        if (status == (int)Error.NONE)
                        {
                            if (device != null)
                            {
                                status = device.Init(obj, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                                if (status == (int)Error.NONE)
                                {
                                    device.SetCommObject(portName, ref commObject);
                                    status = device.DeviceIdentification(obj, commName, protocolName, portName, ref outputValue);
                                    if (status == (int)Error.NONE)
                                    {
                                        // An empty reply here is skipped silently and the loop
                                        // moves on to the next product. The device is left
                                        // registered.
                                        if (!String.IsNullOrEmpty(outputValue))
                                        {
                                            String[] productInfo = outputValue.Split('/');
                                            device.SetName0(productInfo[0].ToString());
                                            device.SetName1(productInfo[1].ToString());
                                            device.SetName2(productInfo[5].ToString());
                                            device.SetName3(productInfo[6].ToString());
                                            device.SetName4(productInfo[7].ToString());
                                            device.SetDeviceKey(deviceSpecificKey);
                                            nameZero.Add(productInfo[0].ToString());
                                            nameOne.Add(productInfo[1].ToString());
                                            nameTwo.Add(productInfo[5].ToString());
                                            nameThree.Add(productInfo[6].ToString());
                                            nameFour.Add(productInfo[7].ToString());
                                            String name5 = String.Empty;
                                            // This path resolves Name5 for every product, unlike
                                            // the serial path, which does so only for a fixed
                                            // list.
                                            status = mProductConfig.GetName5FromProdcutConfig(nameZero[0].ToString(),
                                                 nameOne[0].ToString(),
                                                 nameTwo[0].ToString(),
                                                 nameThree[0].ToString(),
                                                 nameFour[0].ToString(), out name5);

                                            if (status == (int)Error.NONE)
                                            {
                                                device.SetName5(name5);
                                                nameFive.Add(name5);
                                            }
                                            else
                                            {
                                                nameFive.Add("Not Used");
                                            }

                                            communicationName.Add(commName.ToString());
                                            protocolType.Add(protocolName.ToString());
                                            commport.Add(portName);
                                            deviceKey.Add(productInfo[1] + portName);

                                            outputValue = outputValue + "/" + nameFive[0].ToString() + "/" + commName + "/" + protocolName + "/" + portName;

                                            if (mconnectedControllerDetails.SetConnectedDeviceInfo(outputValue) == (int)Error.NONE)
                                            {
                                                ConnectedDeviceInfo projectinfo;
                                                mconnectedControllerDetails.GetConnectedDeviceInfo(out projectinfo);
                                                this.SetXMLValue(projectinfo.DeviceKey, projectinfo.Name0, "LASTCONNECTEDCONTROLLER", settingsPath);
                                            }

                                            // Unlike the USB paths there is no break, so every
                                            // selected product is probed on the configured port.
                                            objectID++;
                                        }
                                    }
                                    else
                                    {
                                        device.SetDeviceKey(deviceSpecificKey);
                                        Thread.Sleep(500);
                                        this.CloseDevice(deviceSpecificKey);
                                        Thread.Sleep(6000);
                                    }
                                }
                                else
                                {
                                    device.SetDeviceKey(deviceSpecificKey);
                                    Thread.Sleep(500);
                                    this.CloseDevice(deviceSpecificKey);
                                    Thread.Sleep(6000);
                                }
                            }
                            else
                            {
                                status = (int)Error.CONFIGFILE_NOT_OPEN;
                            }
                        }
                    }

                    Name0 = nameZero.ToArray();
                    Name1 = nameOne.ToArray();
                    Name2 = nameTwo.ToArray();
                    Name3 = nameThree.ToArray();
                    Name4 = nameFour.ToArray();
                    Name5 = nameFive.ToArray();
                    CommName = communicationName.ToArray();
                    ProtocolName = protocolType.ToArray();
                    CommPort = commport.ToArray();
                    CommKey = deviceKey.ToArray();
                    if (Name0.Length != 0)
                    {
                        status = (int)Error.NONE;
                    }
                    else
                    {
                        status = (int)Error.INVALID_PRODUCT_NAME;
                    }
                }
            }

            // Timing is written to the console only, not to the log file.
            DateTime endTime = System.DateTime.Now;
            Console.WriteLine("EndDiscoverytime:" + endTime.ToString());
            TimeSpan consumedTime = endTime - startTime;
            Console.WriteLine("DiscoveryTime" + consumedTime.ToString());
            Console.WriteLine("1");
            return status;
        }

        /// <summary>
        /// Resolves the port and device key for one product and makes sure both a device and a comm
        /// object exist. Returns 1 when the device is ready. The comm object is returned only when
        /// it had to be created; an existing one is not handed back.
        /// </summary>
        private Int32 ValidateDeviceIdentification(String nameZero, out String commport, out String communicationName, out String protocolType, out IDevice objIDevice, out ICommObject objIcommObject, out String deviceKey, String VCPCommPort = null, String USBPort = null)
        {
            commport = String.Empty;
            deviceKey = String.Empty;
            communicationName = String.Empty;
            protocolType = String.Empty;
            objIDevice = null;
            objIcommObject = null;

            Int32 status;
            String[] commArray = null;
            String[] usbPorts = null;

            string commName = string.Empty;
            // Comm mode and protocol come from the product configuration; both must be present or
            // nothing else is attempted.
            status = mProductConfig.GetProductConfigInfo(nameZero, "CONNECTION", "COMMMODE", "VALUE", out commName);
            communicationName = commName;
            if (status == (int)Error.NONE)
            {
                string protocolName = string.Empty;
                status = mProductConfig.GetProductConfigInfo(nameZero, "CONNECTION", "PROTOCOL", "VALUE", out protocolName);
                protocolType = protocolName;
                if (status == (int)Error.NONE)
                {
                    IDevice device = null;
                    ICommObject commObject = null;
                    String devicekey = String.Empty;

                    if (mSettings != null)
                    {
                        if (nameZero.ToUpper() == "EKF" ||
                            nameZero.ToUpper() == "ERC11X" ||
                            nameZero.ToUpper() == "ERC21X" ||
                            nameZero.ToUpper() == "ETC1HX" ||
                            nameZero.ToUpper() == "EET" ||
                            nameZero.ToUpper() == "MPK" || nameZero == "EKC22x")
                        {
                            // Serial products are keyed as Name0 plus port. Example: "EKF" +
                            // "COM4" = "EKFCOM4". Without a port the key stays empty and
                            // createDevice refuses it.
                            if (VCPCommPort != null)
                            {
                                devicekey = nameZero + VCPCommPort;
                                commport = VCPCommPort;
                            }
                        }
                        else if (nameZero.ToUpper() == "EIM" || nameZero.ToUpper() == "EKE-100" || nameZero.ToUpper() == "EKE-110" || nameZero.ToUpper() == "AK-CC25")
                        {
                            result = GetUSBPorts(out usbPorts);
                            // The PID_6002 tag selects the adapter port. Any other result falls
                            // back to the COM port stored in the Modbus settings for this product.
                            if (usbPorts.Length != 0 && usbPorts[0].IndexOf("PID_6002") != -1)
                            {
                                if (GetVCPPorts(out commArray) == (int)Error.NONE)
                                {
                                    for (int i = 0; i < commArray.Length; i++)
                                    {
                                        // Keeps only the last VCP entry when several exist.
                                        commport = commArray[i].ToString();
                                    }

                                    devicekey = nameZero + commport;
                                }
                            }
                            else
                            {
                                Dictionary<string, string> settingValues;
                                GetSettingsValues(out settingValues, true, nameZero);
                                string temp;
                                // A missing COMPORT entry leaves the port null and the key equal
                                // to Name0 alone.
                                settingValues.TryGetValue("COMPORT", out temp);
                                commport = temp;
                                devicekey = nameZero + temp;
                            }
                        }
                        else if (nameZero.ToUpper() == "EKE1X" || nameZero.ToUpper() == "AK-CC55" || nameZero.ToUpper() == "AK-CC25")
                        {
                            if (USBPort != null)
                            {
                                // The device key uses the last segment of the USB instance path.
                                // The comm port keeps the full VCP string prefixed by Name0.
                                devicekey = nameZero + USBPort.Split('\\').Last();
                            }

                            if (VCPCommPort != null)
                            {
                                commport = nameZero + VCPCommPort;
                            }
                        }

                        // Reuses a device already registered under this key, so repeated discovery
                        // does not duplicate it.
                        status = getDevice(devicekey, ref device);
                        if (status != (int)Error.NONE)
                        {
                            status = createDevice(devicekey, ref device);
                        }

                        deviceKey = devicekey;
                        objIDevice = device;
                        if (status == (int)Error.NONE)
                        {
                            status = getComm(commport, out commObject);
                            if (status != (int)Error.NONE)
                            {
                                // For EKE1X and AK-CC55 the comm object is keyed by Name0 plus the
                                // last segment of the VCP path, matching the key later given to
                                // SetCommObject.
                                if ((nameZero.ToUpper() != "EKE1X") && (nameZero.ToUpper() != "AK-CC55"))
                                {
                                    status = createComm(commport, communicationName.ToString(), ref commObject);
                                }
                                else
                                {
                                    if (VCPCommPort != null)
                                    {
                                        status = createComm(nameZero + VCPCommPort.Split('\\').Last(), commName.ToString(), ref commObject);
                                    }
                                }

                                objIcommObject = commObject;
                            }
                        }
                        else
                        {
                            status = (int)Error.CONFIGFILE_NOT_OPEN;
                        }
                    }
                    else
                    {
                        mLogFile.LogData(Constants.LOGFILE_PATH, "This is test - DeviceMgr_A");
                        status = (int)Error.INIT_ENGINE_FAILED;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Builds the probe list. The last connected controller goes first when it is still
        /// selected, or alone when nothing is selected. Then every other selected controller
        /// follows, without duplicates. Example: last "EKF", selected [ERC11X, EKF] gives [EKF,
        /// ERC11X].
        /// </summary>
        private void getSelectedControllerList(string lastConnectedcontroller, out List<String> selectedProduts)
        {
            ObservableCollection<Controllers> controllercollection = null;
            selectedProduts = new List<String>();

            mProductConfig.GetControllerInfo(out controllercollection);
            List<Controllers> list = controllercollection.ToList().FindAll(x => x.IsSelected == true);
            if (list.AsEnumerable().Any(x => x.ControllerName == lastConnectedcontroller))
            {
                selectedProduts.Add(lastConnectedcontroller);
            }
            else
            {
                if (list.Count == 0)
                {
                    // With nothing selected and no last controller this adds an empty name, which
                    // no probe branch matches.
                    selectedProduts.Add(lastConnectedcontroller);
                }
            }

            foreach (Controllers items in list)
            {
                if (!selectedProduts.Contains(items.ControllerName))
                {
                    selectedProduts.Add(items.ControllerName);
                }
            }
        }

        /// <summary>
        /// This will Returns last connected prouduct name
        /// </summary>
        /// <param name="LastConnectedController">Last connected controller name</param>
        public void GetLastConnectedController(ref String LastConnectedController)
        {
            LastConnectedController = String.Empty;
            result = mSettings.parseXml(
                          "LASTCONNECTEDCONTROLLER",
                          "GeneralSettings",
                          out LastConnectedController);
        }

        /// <summary>
        /// Not called within this class. It behaves like GetAvailableVCPPorts but returns
        /// DEVICE_NOT_FOUND and an empty array when nothing matches. Registry errors are caught.
        /// </summary>
        public Int32 GetVCPPorts1(out String[] CommPort)
        {
            Int32 status = (int)Error.DEVICE_NOT_FOUND;

            List<String> ListCommPorts = new List<String>();

            CommPort = new String[0];

            RegistryKey rk = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
            try
            {
                if (rk != null)
                {
                    String[] portArray = rk.GetValueNames();
                    for (int i = 0; i < portArray.Length; i++)
                    {
                        // Only add the ports acting as a serial port e.g COM1,COM2...
                        if ((portArray[i].IndexOf("VCP") != -1) || (portArray[i].IndexOf("USBSER") != -1))
                        {
                            ListCommPorts.Add((String)rk.GetValue(portArray[i]));
                        }
                    }

                    if (ListCommPorts.Count > 0)
                    {
                        CommPort = ListCommPorts.ToArray();
                        status = (int)Error.NONE;
                    }
                }
            }
            catch
            {
                status = (int)Error.DEVICE_NOT_FOUND;
            }

            return status;
        }

        /// <summary>
        /// This Function Returns List of comm ports connected to PC.
        /// </summary>
        /// <param name="CommPort">List of comm ports</param>
        /// <returns>Returns the status of execution</returns>
        public Int32 GetVCPPorts(out String[] CommPort)
        {
            Int32 status = (int)Error.DEVICE_NOT_FOUND;
            List<String> ListCommPorts = new List<String>();
            CommPort = new String[0];

            RegistryKey rk = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
            try
            {
                if (rk != null)
                {
                    // Always true; the list was just created.
                    if (ListCommPorts.Count == 0)
                    {
                        ManagementObjectCollection moc = null;
                        ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'");
                        moc = mos.Get();
                        if (moc.Count > 0)
                        {
                            foreach (ManagementObject mo in moc)
                            {
                                // Matching is by USB vendor and product ID inside the PnP device
                                // ID, so the port is found whatever name the driver gives it.
                                if ((mo["PNPDeviceID"].ToString().Contains("VID_1E46&PID_000B")) ||
                                    (mo["PNPDeviceID"].ToString().Contains("VID_067B&PID_2303")) ||
                                    (mo["PNPDeviceID"].ToString().Contains("VID_10C4&PID_EA60")))
                                {
                                    string friendlyname = mo.GetPropertyValue("Name").ToString();
                                    // Takes the text after the last "(COM" in the friendly name
                                    // and strips the brackets. Example: "USB Serial Port (COM7)"
                                    // gives "COM7". A name without "(COM" throws and the catch
                                    // reports DEVICE_NOT_FOUND.
                                    string port = friendlyname.Substring(friendlyname.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                                    ListCommPorts.Add(port);
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                            }
                        }
                    }

                    if (status == (int)Error.DEVICE_NOT_FOUND)
                    {
                        String[] portArray = rk.GetValueNames();
                        if (portArray.Length != 0)
                        {
                            if (portArray.Any(x => x.Contains("VCP")))
                            {
                                String[] commport = portArray.Where(x => x.Contains("VCP")).ToArray();
                                ListCommPorts.Add((String)rk.GetValue(commport[0]));
                                CommPort = ListCommPorts.ToArray();
                                status = (int)Error.NONE;
                            }
                        }
                    }
                }

                if (status == (int)Error.DEVICE_NOT_FOUND)
                {
                    foreach (USBDeviceInfo usbDevice in GetUSBDevices())
                    {
                        // Adds the hub instance ID, not a COM name. Callers later match "PID_6001"
                        // in it and split it on backslashes. Every matching hub is added, so this
                        // source may yield several entries.
                        if (usbDevice.DeviceID.Contains("VID_0403&PID_6001"))
                        {
                            string port = usbDevice.DeviceID;
                            ListCommPorts.Add(port);
                            CommPort = ListCommPorts.ToArray();
                            status = (int)Error.NONE;
                        }
                    }
                }

                if (status == (int)Error.DEVICE_NOT_FOUND && IsProcessOpen())
                {
                    // Fixed instance path used only when a simulator process is found, so the USB
                    // paths work without hardware.
                    ListCommPorts.Add("USB\\VID_0403&PID_6001\\A7047SN0");
                    CommPort = ListCommPorts.ToArray();
                    status = (int)Error.NONE;
                }
            }
            catch
            {
                status = (int)Error.DEVICE_NOT_FOUND;
            }

            return status;
        }

        /// <summary>
        /// Cheap presence test used on every auto-detect pass. It uses the same adapter IDs, hub
        /// check and simulator fallback as GetVCPPorts but opens no port. Any WMI error counts as
        /// not connected.
        /// </summary>
        private bool IscontrollerConnected()
        {
            Boolean status = false;
            List<String> ListCommPorts = new List<String>();
            try
            {
                if (ListCommPorts.Count == 0)
                {
                    ManagementObjectCollection moc = null;
                    ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'");
                    if (mos != null)
                    {
                        moc = mos.Get();
                        if (moc.Count > 0)
                        {
                            foreach (ManagementObject mo in moc)
                            {
                                if ((mo["PNPDeviceID"].ToString().Contains("VID_1E46&PID_000B")) || ((mo["PNPDeviceID"].ToString().Contains("VID_067B&PID_2303")) || (mo["PNPDeviceID"].ToString().Contains("VID_10C4&PID_EA60"))))
                                {
                                    status = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (status == false)
                {
                    List<USBDeviceInfo> usbDevices = GetUSBDevices();

                    foreach (USBDeviceInfo usbDevice in usbDevices)
                    {
                        if (usbDevice.DeviceID.Contains("VID_0403&PID_6001"))
                        {
                            status = true;
                            break;
                        }
                    }
                }

                if (status == false && IsProcessOpen())
                {
                    status = true;
                }
            }
            catch
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// The process name searched for comes from the first line of SimulatorName.txt in the
        /// default location. The name must be 5 to 10 characters; otherwise, or when the file is
        /// missing or unreadable, "SIMULATOR" is used. The match is a substring match on process
        /// names and is case-sensitive.
        /// </summary>
        public bool IsProcessOpen()
        {
            bool processFound = false;
            string moduleName = "SIMULATOR";
            string inputText = string.Empty;
            if (mSettings.GetDefaultLocation(out inputText) == (int)Error.NONE)
            {
                if (!String.IsNullOrEmpty(inputText))
                {
                    inputText = Path.Combine(inputText, "SimulatorName.txt");
                    if (File.Exists(inputText))
                    {
                        try
                        {
                            moduleName = File.ReadLines(inputText).First();
                            if (moduleName.Length < 5 || moduleName.Length > 10)
                            {
                                moduleName = "SIMULATOR";
                            }
                        }
                        catch
                        {
                            moduleName = "SIMULATOR";
                        }
                    }
                }
            }

            // The Process objects are not disposed here.
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                if (process.ProcessName.Contains(moduleName))
                {
                    processFound = true;
                    break;
                }
            }

            return processFound;
        }

        /// <summary>
        /// Lists every USB hub entry reported by WMI. The collection is materialised before the
        /// searcher is disposed and released after copying.
        /// </summary>
        private static List<USBDeviceInfo> GetUSBDevices()
        {
            List<USBDeviceInfo> devices = new List<USBDeviceInfo>();
            ManagementObjectCollection collection;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_USBHub"))
            {
                collection = searcher.Get();
            }

            foreach (var device in collection)
            {
                devices.Add(new USBDeviceInfo(
                (string)device.GetPropertyValue("DeviceID"),
                (string)device.GetPropertyValue("PNPDeviceID"),
                (string)device.GetPropertyValue("Description")
                ));
            }

            collection.Dispose();

            return devices;
        }

        /// <summary>
        /// Immutable snapshot of the three WMI properties used for ID matching.
        /// </summary>
        private class USBDeviceInfo
        {
            public USBDeviceInfo(string DeviceId, string PNPDeviceId, string Description)
            {
                this.DeviceID = DeviceId;
                this.PnpDeviceID = PNPDeviceId;
                this.Description = Description;
            }

            public string DeviceID { get; private set; }

            public string PnpDeviceID { get; private set; }

            public string Description { get; private set; }
        }

        public void SetController(IController Controller)
        {
            lock (mControllerLock)
            {
                mController = Controller;
            }
        }
        /// <summary>
        /// Builds the managers in dependency order: product config, then settings, help, projects
        /// and favourites. Each later step runs only when the previous one returned 1. The first
        /// failing status is returned and the later managers stay null. The license manager is
        /// never created here.
        /// </summary>
        public Int32 Init()
        {
            Int32 status = (Int32)Error.INIT_ENGINE_FAILED;

            try
            {
                // new never returns null, so this check always passes.
                mMapMgr = new MAPMgr();

                if (mMapMgr != null)
                {
                    // Reusing existing dictionaries means a repeated Init keeps devices that are
                    // already open.
                    if (mDeviceDictionary == null)
                    {
                        mDeviceDictionary = new ConcurrentDictionary<String, IDevice>();
                    }

                    if (mCommDictionary == null)
                    {
                        mCommDictionary = new ConcurrentDictionary<String, ICommObject>();
                    }

                    mLogFile = new LogFile();
                    mUserMgr = new UserMgr();
                    mExtractCBK = new ExtractCBK();
                    mProductConfig = new ProductConfig();
                    if (mProductConfig != null)
                    {
                        status = mProductConfig.Init();
                        if (status == (int)Error.NONE)
                        {
                            mSettings = new Settings();

                            if (mSettings != null)
                            {
                                // The settings Init status is discarded; only the language read
                                // decides whether setup continues.
                                status = mSettings.Init();
                                status = mSettings.GetDefaultLanguage(out this.mLanguage);

                                if (status == (int)Error.NONE)
                                {
                                    mHelpMgr = new HelpMgr();
                                    if (mHelpMgr != null)
                                    {
                                        status = mHelpMgr.Init();
                                        if (status == (int)Error.NONE)
                                        {

                                            mProjectMgr = new ProjectMgr();
                                            status = mProjectMgr.Init();
                                            if (status == (int)Error.NONE)
                                            {
                                                mFavouriteFileMgr = new FavouriteFileMgr();
                                                mconnectedControllerDetails = new ConnectedControllerDetails();
                                                status = mFavouriteFileMgr.Init();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // mLogFile is assigned early in this method. An exception before that point would
                // make this line throw.
                mLogFile.LogData(Constants.LOGFILE_PATH, "This is test - DeviceMgr_D");
                status = (Int32)Error.INIT_ENGINE_FAILED;
            }

            return status;
        }

        /// <summary>
        /// Closes every device, then releases the license manager, product configuration and
        /// settings. Keys are copied first because CloseDevice removes entries while the loop runs.
        /// Each close sleeps one second, so shutdown time grows with the number of devices.
        /// </summary>
        public Int32 UnInit()
        {
            String[] deviceKeys;
            Int32 status = (Int32)Error.UNINIT_ENGINE_FAILED;
            try
            {
                if (mDeviceDictionary != null)
                {
                    deviceKeys = mDeviceDictionary.Keys.ToArray();
                    for (Int32 loop = 0; loop < deviceKeys.Length; loop++)
                    {
                        this.CloseDevice(deviceKeys[loop]);
                    }
                }

                if (mLicenseMgr != null)
                {
                    status = mLicenseMgr.UnInit();

                    if (status == (int)Error.NONE)
                    {
                        mLicenseMgr = null;
                    }
                }

                if (mProductConfig != null)
                {
                    mProductConfig.UnInit();
                    mProductConfig = null;
                }

                if (mSettings != null)
                {
                     // Settings and log file are only dropped, not uninitialised.
                     mSettings = null;
                }

                status = (int)Error.NONE;
            }
            catch
            {
                status = (int)Error.UNINIT_ENGINE_FAILED;
            }
            finally
            {
                if (mLogFile != null)
                {
                    mLogFile = null;
                }
            }

            return status;
        }

        /// <summary>
        /// Maps an English language name, as stored in settings, to a culture. Example: "German"
        /// gives "de-DE" when that culture is supported. Returns 0 and a null culture for unknown
        /// or empty names.
        /// </summary>
        public Int32 GetLanguageCulture(String Language, out CultureInfo CurrentCulture)
        {
            Int32 status = 0;
            String cultureValue = String.Empty;
            List<CultureInfo> SupportCulture = null;
            CurrentCulture = null;

            Dictionary<String, String> supportedLanguages = new Dictionary<String, String>();

            if (!String.IsNullOrEmpty(Language))
            {
                this.GetSupportedLanguages(out SupportCulture);
                if (SupportCulture.Count > 0)
                {
                    foreach (CultureInfo cultureInfo in SupportCulture)
                    {
                        // Throws ArgumentException if two supported cultures share an English
                        // name.
                        supportedLanguages.Add(cultureInfo.EnglishName, cultureInfo.Name);
                    }

                    supportedLanguages.TryGetValue(Language, out cultureValue);
                    if (!String.IsNullOrEmpty(cultureValue))
                    {
                        CurrentCulture = new CultureInfo(cultureValue);
                        status = (int)Error.NONE;
                    }
                }
            }

            return status;
        }

        public Int32 GetSupportedLanguages(out List<CultureInfo> SupportCulture)
        {
            Int32 status = (int)Error.LANGUAGE_NOT_SUPPORTED;
            SupportCulture = new List<CultureInfo>();
            if (mSettings != null)
            {
                status = mSettings.GetSupportedLanguages(out SupportCulture);
            }

            return status;
        }

        public Int32 CreateSettingsFile(String FilePath)
        {
            Int32 status = (int)Error.SETTINGS_FILE_FAILED;
            if (mSettings != null)
            {
                status = mSettings.CreateSettingsFile(FilePath);
            }

            return status;
        }

        public Int32 IsValidSettingsFile(String FilePath)
        {
            Int32 status = (int)Error.SETTINGS_FILE_IS_INVALID;
            if (mSettings != null)
            {
                status = mSettings.IsValidSettingsFile(FilePath);
            }

            return status;
        }

        /// <summary>
        /// On a first run, when EntryStatus is "TRUE", the recent-files list is reset with an empty
        /// project map.
        /// </summary>
        public Int32 IsFirstTimeEntry(String FilePath, String SettingsName, String GroupName, out String EntryStatus, out String ModbusEntryStatus)
        {
            Int32 status = (int)Error.SETTINGS_FILE_IS_INVALID;
            Dictionary<String, String> projectInfo = new Dictionary<String, String>();
            EntryStatus = String.Empty;
            ModbusEntryStatus = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.IsFirstTimeEntry(FilePath, SettingsName, GroupName, out EntryStatus, out ModbusEntryStatus);
                if (status == (int)Error.NONE)
                {
                    if (EntryStatus == "TRUE")
                    {
                        status = mProjectMgr.UpdateRecentFile(projectInfo);
                    }
                }
            }

            return status;
        }

        public String GetUser()
        {
            String user = String.Empty;
            if (mUserMgr != null)
            {
                user = mUserMgr.GetUser();
            }

            return user;
        }

        public Int32 GetSWUpdateStatus(out String SWUpdateStatus)
        {
            Int32 status = 0;
            SWUpdateStatus = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetSWUpdateStatus(out SWUpdateStatus);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetGeneralHelpFilepath(out String Filepath)
        {
            Int32 status = 0;
            Filepath = String.Empty;
            if (mHelpMgr != null)
            {
                status = mHelpMgr.GetGeneralHelpFilepath(out Filepath);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 SetCurrentCulture(CultureInfo CurrentCulture)
        {
            Int32 status = 0;
            if (mHelpMgr != null)
            {
                status = mHelpMgr.SetCurrentCulture(CurrentCulture);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Resolves a help topic. The product's HELPFILE entry gives the help data name, the map
        /// manager gives the column for DestinationIndex, and the help manager gives the file. Any
        /// failed step returns 0 with empty outputs.
        /// </summary>
        public Int32 GetDestinationIndex(String Name0, String Name1, String DestinationIndex, out String DestinationName, out String FilePath)
        {
            Int32 status = 0;
            String helpData = String.Empty;
            DestinationName = String.Empty;
            FilePath = String.Empty;
            if (!String.IsNullOrEmpty(Name0) && !String.IsNullOrEmpty(Name1) && !String.IsNullOrEmpty(DestinationIndex))
            {
                if (mProductConfig.GetProductConfigInfo(Name0, "HELPFILE", Name1, "VALUE", out helpData) == (int)Error.NONE)
                {
                    if (this.mMapMgr.GetColumnName(helpData, DestinationIndex, out DestinationName) == (int)Error.NONE)
                    {
                        status = mHelpMgr.GetDestinationIndexFilePath(Name0, Name1, out FilePath);
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Returns Error.NONE even when no products are found, and then the dictionary is empty.
        /// </summary>
        public Int32 GetProductList(out Dictionary<string, string[]> ProductList)
        {
            Int32 status = (int)Error.NONE;
            ProductList = new Dictionary<string, string[]>();
            String[] products;
            if (mProductConfig.GetProducts(out products) == (int)Error.NONE)
            {
                this.getProductsItems(products, out ProductList);
                status = (int)Error.NONE;
            }

            return status;
        }

        public Int32 UpdateRecentProjectsList(String ProjectPath, String ProjectName, out Dictionary<String, String> ProjectList)
        {
            Int32 status = 0;
            ProjectList = new Dictionary<String, String>();
            if (!String.IsNullOrEmpty(ProjectName) && !String.IsNullOrEmpty(ProjectPath))
            {
                status = mProjectMgr.UpdateRecentProjects(ProjectPath, ProjectName, out ProjectList);
            }

            return status;
        }

        /// <summary>
        /// MaxProjects is 0 when the setting is missing or not a whole number; the project list is
        /// then left empty.
        /// </summary>
        public Int32 GetRecentProjectsList(out Dictionary<String, String> ProjectList, out Int32 MaxProjects)
        {
            Int32 status = 0;
            ProjectList = new Dictionary<String, String>();

            string maxProjects = String.Empty;
            MaxProjects = 0;
            status = mSettings.parseXml("MAXRECENTPROJECTS", "GeneralSettings", out maxProjects);
            if (status == (int)Error.NONE && !String.IsNullOrEmpty(maxProjects))
            {
                Int32.TryParse(maxProjects, NumberStyles.Float, CultureInfo.InvariantCulture, out MaxProjects);
                if (MaxProjects > 0)
                {
                    status = mProjectMgr.GetRecentProjectList(out ProjectList);
                }
            }

            return status;
        }
        public Int32 GetSettingsValues(out Dictionary<String, String> settingsValue, bool IsModbusSettings, string Name0)
        {
            int status = 0;
            settingsValue = new Dictionary<String, String>();

            if (mSettings != null)
            {
                status = mSettings.GetSettingsValues(out settingsValue, IsModbusSettings,Name0);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 AddtoFavouritesGroup(String GroupName, String ParameterName, String ConfigFilePath, ref Dictionary<String, IParameter> ParameterCollection)
        {
            Int32 status = (int)Error.FAVOURITES_NOT_UPDATED;
            IDevice device = null;

            if (!String.IsNullOrEmpty(GroupName) && !String.IsNullOrEmpty(ParameterName) && !String.IsNullOrEmpty(ConfigFilePath))
            {
                status = getDevice(ConfigFilePath, ref device);
                if (status == (int)Error.NONE && device != null)
                {
                    status = device.AddtoFavouritesGroup(GroupName, ParameterName, ref ParameterCollection);
                }
            }

            return status;
        }

        public Int32 RemovefromFavouritesGroup(String GroupName, String ParameterName, String ConfigFilePath, ref Dictionary<String, IParameter> ParameterCollection)
        {
            Int32 status = (int)Error.FAVOURITES_NOT_UPDATED;
            IDevice device = null;

            if (!String.IsNullOrEmpty(GroupName) && !String.IsNullOrEmpty(ParameterName) && !String.IsNullOrEmpty(ConfigFilePath))
            {
                status = getDevice(ConfigFilePath, ref device);
                if (status == (int)Error.NONE && device != null)
                {
                    status = device.RemovefromFavouritesGroup(GroupName, ParameterName, ref ParameterCollection);
                }
            }

            return status;
        }

        public Int32 ExportExtensionFiles(String DeviceKey, Dictionary<String, IParameter> ParameterCollection, String DestinationPath)
        {
            Int32 status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DestinationPath) && !String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (status == (int)Error.NONE)
                {
                    if (device != null)
                    {
                        status = device.ExportExtensionFiles(ParameterCollection, DestinationPath);
                    }
                    else
                    {
                        status = (int)Error.CONFIGFILE_NOT_OPEN;
                    }
                }
                else
                {
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }
            }
            else
            {
                status = (int)Error.INVALID_CONFIGURATION_FILE_PATH;
            }

            return status;
        }

        /// <summary>
        /// Connects a controller chosen by the caller. The device key is Name0 plus the port, so it
        /// matches the keys made during discovery. Both comm lookups ignore their status, so an
        /// unknown product leaves the comm name empty and createComm creates nothing.
        /// </summary>
        public Int32 ConnectDevice(String Name0, String Name1, String Name2, String Name3, String Name4, String Name5, String CommPort, out String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;
            ICommObject commObject = null;
            DeviceKey = String.Empty;
            String commName = "";
            string protocolName = "";
            if (mSettings != null)
            {
                // Example: "ERC11X" on "COM3" gives key "ERC11XCOM3", which is also the value
                // returned through DeviceKey.
                DeviceKey = Name0 + CommPort;

                status = mProductConfig.GetProductConfigInfo(Name0, "CONNECTION", "COMMMODE", "VALUE", out commName);
                status = mProductConfig.GetProductConfigInfo(Name0, "CONNECTION", "PROTOCOL", "VALUE", out protocolName);

                status = getDevice(DeviceKey, ref device);
                if (status != (int)Error.NONE)
                {
                    status = createDevice(DeviceKey, ref device);
                }

                if (status == (int)Error.NONE)
                {
                    status = getComm(CommPort, out commObject);
                    if (status != (int)Error.NONE)
                    {
                        status = createComm(CommPort, commName, ref commObject);
                    }

                    if (status == (int)Error.NONE)
                    {
                        if (device != null)
                        {
                            status = device.Init(Name0, Name1, Name2, Name3, Name4, Name5, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                            if (status == (int)Error.NONE)
                            {
                                device.SetCommObject(CommPort, ref commObject);
                                // Exact type comparison: only USBMyK, not a subclass, receives the
                                // controller for live updates.
                                if (commObject.GetType() == typeof(USBMyK))
                                {
                                    ((IUSBMyK)commObject).SubscribeForUpdate(mController);
                                }

                                status = device.ConnectDevice(commName, protocolName, CommPort, DeviceKey);
                            }
                        }
                        else
                        {
                            status = (int)Error.CONFIGFILE_NOT_OPEN;
                        }
                    }
                    else
                    {
                        status = (int)Error.INVALID_COMM_PORT_NAME;
                    }
                }
                else
                {
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Same as the other overload but passes an explicit baud rate to the device.
        /// </summary>
        public Int32 ConnectDevice(String Name0, String Name1, String Name2, String Name3, String Name4, String Name5, Int32 BaudRate, String CommPort, out String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;
            ICommObject commObject = null;
            DeviceKey = String.Empty;
            String commName = "";
            string protocolName = "";

            if (mSettings != null)
            {
                DeviceKey = Name0 + CommPort;

                status = mProductConfig.GetProductConfigInfo(Name0, "CONNECTION", "COMMMODE", "VALUE", out commName);
                status = mProductConfig.GetProductConfigInfo(Name0, "CONNECTION", "PROTOCOL", "VALUE", out protocolName);

                status = getDevice(DeviceKey, ref device);
                if (status != (int)Error.NONE)
                {
                    status = createDevice(DeviceKey, ref device);
                }

                if (status == (int)Error.NONE)
                {
                    status = getComm(CommPort, out commObject);
                    if (status != (int)Error.NONE)
                    {
                        status = createComm(CommPort, commName, ref commObject);
                    }

                    if (status == (int)Error.NONE)
                    {
                        if (device != null)
                        {
                            status = device.Init(Name0, Name1, Name2, Name3, Name4, Name5, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                            if (status == (int)Error.NONE)
                            {
                                device.SetCommObject(CommPort, ref commObject);
                                if (commObject.GetType() == typeof(USBMyK))
                                {
                                    ((IUSBMyK)commObject).SubscribeForUpdate(mController);
                                }

                                status = device.ConnectDevice(BaudRate, commName, protocolName, CommPort, DeviceKey);
                            }
                        }
                        else
                        {
                            status = (int)Error.CONFIGFILE_NOT_OPEN;
                        }
                    }
                    else
                    {
                        status = (int)Error.INVALID_COMM_PORT_NAME;
                    }
                }
                else
                {
                    status = (int)Error.CONFIGFILE_NOT_OPEN;
                }
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetProductFeatures(String Name0, String TagName, String AttributeName, String Value, out String AttributeValue)
        {
            Int32 status = 0;
            AttributeValue = String.Empty;

            if (!String.IsNullOrEmpty(Name0) && !String.IsNullOrEmpty(TagName) && !String.IsNullOrEmpty(AttributeName) && !String.IsNullOrEmpty(Value))
            {
                if (mProductConfig != null)
                {
                    status = mProductConfig.GetProductConfigInfo(Name0, TagName, AttributeName, Value, out AttributeValue);
                }
            }

            return status;
        }

        /// <summary>
        /// ReadInterval and Log are passed on unchanged; their units and meaning are defined by the
        /// device.
        /// </summary>
        public Int32 StartReadWriteEngine(String DeviceKey, Int32 ReadInterval, IController Controller, Boolean Log)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.StartReadWriteEngine(ReadInterval, Controller, Log);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public void setChartIsOpenStatus(string DeviceKey, bool value)
        {
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    device.setChartIsOpenStatus(value);
                }
            }
        }

        public Int32 WriteInstData(String DeviceKey, IController Controller)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.WriteInstData(Controller);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 WriteInstData(String DeviceKey, IParameter PARAMETER)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.WriteInstData(PARAMETER);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 AutoReadParameterCollection(String DeviceKey, ref Dictionary<String, IParameter> ReadparameterCollection)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.AutoReadParameterCollection(ref ReadparameterCollection);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 StopReadWriteEngine(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.StopReadWriteEngine();
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 AddReadParameter(String DeviceKey, String ParameterKey)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.AddReadParameter(ParameterKey);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public void setAddReadParameterCompletionStatus(string DeviceKey, bool setValue)
        {
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                result = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    device.setAddReadParameterCompletionStatus(setValue);
                }
            }
        }
        public void controllerConnectionWhenGraphOpenedStatus(string DeviceKey, bool setValue)
        {
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                result = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    device.controllerConnectionWhenGraphOpenedStatus(setValue);
                }
            }
        }

        public Int32 RemoveReadParameter(String DeviceKey, String ParameterKey)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.RemoveReadParameter(ParameterKey);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 AddWriteParameter(String DeviceKey, String ParameterKey, float ParameterValue)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.AddWriteParameter(ParameterKey, ParameterValue);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 RemoveWriteParameter(String DeviceKey, String ParameterKey)
        {
            Int32 status = 0;
            // The seeded Device is replaced or kept depending on getDevice. On an unknown key it
            // survives, so the call goes to a fresh, uninitialised device and not to
            // DEVICE_NOT_CREATED.
            IDevice device = new Device();
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.RemoveWriteParameter(ParameterKey);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 GetParameterList(String DeviceKey, ref Dictionary<String, IParameter> ParameterCollection)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.GetParameterList(ref ParameterCollection);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 SetParameterList(String DeviceKey, ref Dictionary<String, IParameter> ParameterCollection)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.SetParameterList(ref ParameterCollection);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 SaveConfigurationAsXML(String DeviceKey, Dictionary<String, IParameter> ParameterCollection, String FilePath, String VersionNo, FunctionMode mMode)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.SaveConfigurationAsXML(ParameterCollection, FilePath, VersionNo, mMode);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        /// <summary>
        /// Throws if Init has not run, because the dictionary is then null.
        /// </summary>
        public Boolean IsDeviceDictionaryisNULL()
        {
            Boolean status = true;
            if (mDeviceDictionary.Count > 0)
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Drops devices without disconnecting them or releasing their comm objects. Returns true
        /// in every case.
        /// </summary>
        public Boolean ClearDeviceDictionary()
        {
            Boolean status = true;
            if (mDeviceDictionary.Count > 0)
            {
                mDeviceDictionary.Clear();
                return true;
            }

            return status;
        }

        public Int32 DisableParameterProgramming(String DeviceKey)
        {
            Int32 status = 0;
            // As in RemoveWriteParameter, an unknown key leaves the seeded fresh Device in place.
            IDevice device = new Device();
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.DisableParameterProgramming(DeviceKey);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 EnableParameterProgramming(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = new Device();
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.EnableParameterProgramming(DeviceKey);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 GetTempratureUnit(out String TemperatureUnit)
        {
            Int32 status = 0;
            TemperatureUnit = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetTempratureUnit(out TemperatureUnit);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 SetTempratureUnit(String TemparatureUnit)
        {
            Int32 status = 0;
            if (mSettings != null)
            {
                status = mSettings.SetTempratureUnit(TemparatureUnit);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetRefreshInterval(out String RefreshInterval)
        {
            Int32 status = 0;
            RefreshInterval = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetRefreshInterval(out RefreshInterval);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Boolean IsReadWriteEngineRunning(String DeviceKey)
        {
            Boolean status = false;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.IsReadWriteEngineRunning();
                }
            }

            return status;
        }

        public Boolean IsDiscoveryEngineRunning()
        {
            return DiscoveryEngineRunning;
        }

        public Boolean IsAutoDetectEngineRunning()
        {
            return AutoDetectionRunning;
        }

        /// <summary>
        /// Any earlier discovery thread is aborted, not joined. A probe cut off mid-way may leave a
        /// device or comm object registered.
        /// </summary>
        public Int32 StartDiscoveryEngine(IController Controller)
        {
            if (mThreadDiscoveryEngine != null)
            {
                mThreadDiscoveryEngine.Abort();
            }

            this.mThreadDiscoveryEngine = new Thread(() => this.DiscoveryEngine(Controller));
            DiscoveryEngineRunning = true;
            this.mThreadDiscoveryEngine.Start();
            return (int)Error.NONE;
        }

        /// <summary>
        /// Runs on the discovery thread. It reports start with empty arrays, runs the full
        /// identification, then reports the arrays and final status.
        /// </summary>
        private void DiscoveryEngine(IController Contorller)
        {
            Int32 status = 0;
            String[] name0 = new String[0];
            String[] name1 = new String[0];
            String[] name2 = new String[0];
            String[] name3 = new String[0];
            String[] name4 = new String[0];
            String[] name5 = new String[0];
            String[] Comm = new String[0];
            String[] Protocol = new String[0];
            String[] CommPort = new String[0];
            String[] CommKey = new String[0];
            Contorller.UpdateDiscoveryStatus((Int32)Error.DISCOVERY_STARTED, (Int32)Error.NONE,
                "Engine Started", name0, name1, name2, name3, name4, name5, Comm, Protocol, CommPort, CommKey);
            status = this.DeviceIdentification(out name0, out name1, out name2, out name3, out name4, out name5, out Comm, out Protocol, out CommPort, out CommKey);
            Contorller.UpdateDiscoveryStatus((Int32)Error.DISCOVERY_STOPPED, status,
                "Engine Stopped", name0, name1, name2, name3, name4, name5, Comm, Protocol, CommPort, CommKey);
            resetDiscoveryEngineStatus();
        }

        private void resetDiscoveryEngineStatus()
        {
            DiscoveryEngineRunning = false;
        }

        /// <summary>
        /// Loads the product's resource assembly by the name stored in its config and reads Name1 +
        /// "_ProductDescription". It falls back to en-US. Always returns Error.NONE, even when both
        /// lookups give null.
        /// </summary>
        public Int32 GetProductHelpDescription(String Name0, String Name1, String Name2, out String Description)
        {
            Description = "";
            string assemblyName = string.Empty;
            mProductConfig.GetProductConfigInfo(Name0, "ASSEMBLY", "RESOURCEASSEMBLY", "VALUE", out assemblyName);
            Assembly rAssembly = Assembly.Load(assemblyName);
            ResourceManager resourceManger = null;
            resourceManger = new ResourceManager(assemblyName + ".Properties.Resources", rAssembly);
            resourceManger.IgnoreCase = true;
            // Aligns the UI culture with the thread culture so satellite resources for the chosen
            // language are used.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            Description = resourceManger.GetString(Name1 + "_ProductDescription", Thread.CurrentThread.CurrentCulture);
            if (Description == null)
            {
                Description = resourceManger.GetString(Name1 + "_ProductDescription", new CultureInfo("en-US"));
            }

            return (int)Error.NONE;
        }

        /// <summary>
        /// Despite the name, only Name0 and Name1 are checked.
        /// </summary>
        private Int32 isValidName012(String name0, String name1)
        {
            Int32 status = 0;
            if (!String.IsNullOrEmpty(name0))
            {
                if (!String.IsNullOrEmpty(name1))
                {
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.INVALID_NAME1;
                }
            }
            else
            {
                status = (int)Error.INVALID_NAME0;
            }

            return status;
        }

        /// <summary>
        /// Image lookup falls back in steps: the language culture, then en-US, then the generic
        /// "NoImage_ProductImage". An exception from the first lookup restarts at the en-US step,
        /// so the result is Error.NONE whenever the assembly loads.
        /// </summary>
        public Int32 GetProductHelpImage(String Name0, String Name1, String Name2, out Image ProductImage)
        {
            Int32 status = 0;
            ProductImage = null;
            string productSuitAssembly = string.Empty;
            status = isValidName012(Name0, Name1);
            if (status == (int)Error.NONE)
            {
                status = mProductConfig.GetProductConfigInfo(Name0, "ASSEMBLY", "RESOURCEASSEMBLY", "VALUE", out productSuitAssembly);
                if (status == (int)Error.NONE)
                {
                    Assembly rAssembly = Assembly.Load(productSuitAssembly);
                    ResourceManager resourceManger = null;
                    resourceManger = new ResourceManager(productSuitAssembly + ".Properties.Resources", rAssembly);
                    resourceManger.IgnoreCase = true;
                    string language = string.Empty;
                    status = GetDefaultLanguage(out language);
                    if (status == (int)Error.NONE)
                    {
                        CultureInfo cultureInfo = null;
                        status = GetLanguageCulture(language, out cultureInfo);
                        if (status == (int)Error.NONE)
                        {
                            Thread.CurrentThread.CurrentCulture = cultureInfo;
                            try
                            {
                                ProductImage = (Image)resourceManger.GetObject(Name1 + "_ProductImage", cultureInfo);
                                if (ProductImage == null)
                                {
                                    ProductImage = (Image)resourceManger.GetObject(Name1 + "_ProductImage", new CultureInfo("en-US"));
                                    if (ProductImage == null)
                                    {
                                        ProductImage = (Image)resourceManger.GetObject("NoImage_ProductImage", new CultureInfo("en-US"));
                                    }
                                }

                                status = (int)Error.NONE;
                            }
                            catch
                            {
                                ProductImage = (Image)resourceManger.GetObject(Name1 + "_ProductImage", new CultureInfo("en-US"));
                                if (ProductImage == null)
                                {
                                    ProductImage = (Image)resourceManger.GetObject("NoImage_ProductImage", new CultureInfo("en-US"));
                                }

                                status = (int)Error.NONE;
                            }
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// A failed lookup for "Programming Key" reports IMAGE_WITH_TEXT_NOT_FOUND so the caller
        /// can show text instead. Other names retry in en-US.
        /// </summary>
        public Int32 GetProductHelpSupportImage(String Name0, String Name1, String Name2, out Image SupportImage)
        {
            Int32 status = 0;
            SupportImage = null;
            string productSuitAssembly = string.Empty;
            status = isValidName012(Name0, Name1);
            if (status == (int)Error.NONE)
            {
                status = mProductConfig.GetProductConfigInfo(Name0, "ASSEMBLY", "RESOURCEASSEMBLY", "VALUE", out productSuitAssembly);
                if (status == (int)Error.NONE)
                {
                    Assembly rAssembly = Assembly.Load(productSuitAssembly);
                    ResourceManager resourceManger = null;
                    resourceManger = new ResourceManager(productSuitAssembly + ".Properties.Resources", rAssembly);
                    resourceManger.IgnoreCase = true;

                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        SupportImage = (Image)resourceManger.GetObject(Name1 + "_SupportImage", Thread.CurrentThread.CurrentCulture);
                        if (SupportImage == null)
                        {
                            SupportImage = (Image)resourceManger.GetObject(Name1 + "_SupportImage", new CultureInfo("en-US"));
                        }

                        status = (int)Error.NONE;
                    }
                    catch
                    {
                        if (Name1 == "Programming Key")
                        {
                            status = (int)Error.IMAGE_WITH_TEXT_NOT_FOUND;
                        }
                        else
                        {
                            SupportImage = (Image)resourceManger.GetObject(Name1 + "_SupportImage", new CultureInfo("en-US"));
                            status = (int)Error.NONE;
                        }
                    }
                }
            }

            return status;
        }

        public Int32 GetProductHelpSupportSubImage(String Name0, String Name1, String Name2, out Image SupportImage)
        {
            Int32 status = 0;
            SupportImage = null;
            string productSuitAssembly = string.Empty;
            status = isValidName012(Name0, Name1);
            if (status == (int)Error.NONE)
            {
                status = mProductConfig.GetProductConfigInfo(Name0, "ASSEMBLY", "RESOURCEASSEMBLY", "VALUE", out productSuitAssembly);
                if (status == (int)Error.NONE)
                {
                    Assembly rAssembly = Assembly.Load(productSuitAssembly);
                    ResourceManager resourceManger = null;
                    resourceManger = new ResourceManager(productSuitAssembly + ".Properties.Resources", rAssembly);
                    resourceManger.IgnoreCase = true;

                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        SupportImage = (Image)resourceManger.GetObject(Name1 + "_SupportSubImage", Thread.CurrentThread.CurrentCulture);
                        if (SupportImage == null)
                        {
                            SupportImage = (Image)resourceManger.GetObject(Name1 + "_SupportSubImage", new CultureInfo("en-US"));
                        }

                        status = (int)Error.NONE;
                    }
                    catch
                    {
                        status = (int)Error.IMAGE_WITH_TEXT_NOT_FOUND;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Fills up to two images and two texts from the product's resources. Each lookup tries the
        /// current culture, then en-US. Any lookup that throws sets IMAGE_WITH_TEXT_NOT_FOUND but
        /// does not stop the others. A null result without an exception still counts as success.
        /// </summary>
        public Int32 GetWizardImageandText(String Name1, String Name, String ParameterName, String EnumValue, out Image GeneralImage, out Image ValueSpecificImage, out String GeneralText, out String ValueSpecificText, String SelectedParameter = null)
        {
            Int32 status = 0;
            string productSuitAssembly = string.Empty;
            // An empty SelectedParameter is treated like null, so the value-specific image falls
            // back to EnumValue.
            if (SelectedParameter == string.Empty)
            {
                SelectedParameter = null;
            }

            GeneralImage = null;
            ValueSpecificImage = null;
            GeneralText = null;
            ValueSpecificText = null;

            status = mProductConfig.GetProductConfigInfo(Name, "ASSEMBLY", "RESOURCEASSEMBLY", "VALUE", out productSuitAssembly);

            if (status == (int)Error.NONE)
            {
                Assembly rAssembly = Assembly.Load(productSuitAssembly);
                ResourceManager resourceManger = null;
                resourceManger = new ResourceManager(productSuitAssembly + ".Properties.Resources", rAssembly);

                resourceManger.IgnoreCase = true;

                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                // This helper's status goes to result, not to the returned status.
                GetValueSpecificImage(SelectedParameter, EnumValue, resourceManger, out ValueSpecificImage);
                try
                {
                    ValueSpecificText = resourceManger.GetString(EnumValue + "_ValueSpecificText", Thread.CurrentThread.CurrentCulture);
                    if (ValueSpecificText == null)
                    {
                        ValueSpecificText = resourceManger.GetString(EnumValue + "_ValueSpecificText", new CultureInfo("en-US"));
                    }
                }
                catch
                {
                    ValueSpecificText = null;
                    status = (int)Error.IMAGE_WITH_TEXT_NOT_FOUND;
                }

                try
                {
                    GeneralText = resourceManger.GetString(ParameterName + "_GeneralText", Thread.CurrentThread.CurrentCulture);
                    if (GeneralText == null)
                    {
                        GeneralText = resourceManger.GetString(ParameterName + "_GeneralText", new CultureInfo("en-US"));
                    }
                }
                catch
                {
                    GeneralText = null;
                    status = (int)Error.IMAGE_WITH_TEXT_NOT_FOUND;
                }

                try
                {
                    GeneralImage = (Image)resourceManger.GetObject(ParameterName + "_WizardImage", Thread.CurrentThread.CurrentCulture);
                    if (GeneralImage == null)
                    {
                        GeneralImage = (Image)resourceManger.GetObject(ParameterName + "_WizardImage", new CultureInfo("en-US"));
                    }
                }
                catch
                {
                    GeneralImage = null;
                    status = (int)Error.IMAGE_WITH_TEXT_NOT_FOUND;
                }

            }

            return status;
        }

        private void GetValueSpecificImage(String SelectedParameter, String EnumValue, ResourceManager resourceManger, out Image ValueSpecificImage)
        {
            try
            {
                if (SelectedParameter != null)
                {
                    ValueSpecificImage = (Image)resourceManger.GetObject(SelectedParameter + "_WizardImage", Thread.CurrentThread.CurrentCulture);
                    if (ValueSpecificImage == null)
                    {
                        ValueSpecificImage = (Image)resourceManger.GetObject(SelectedParameter + "_WizardImage", new CultureInfo("en-US"));
                    }
                }
                else
                {
                    ValueSpecificImage = (Image)resourceManger.GetObject(EnumValue + "_WizardImage", Thread.CurrentThread.CurrentCulture);
                    if (ValueSpecificImage == null)
                    {
                        ValueSpecificImage = (Image)resourceManger.GetObject(EnumValue + "_WizardImage", new CultureInfo("en-US"));
                    }
                }

                result = (int)Error.NONE;
            }
            catch
            {
                ValueSpecificImage = null;
                result = (int)Error.IMAGE_WITH_TEXT_NOT_FOUND;
            }
        }

        /// <summary>
        /// An empty Name returns 0 rather than an error code. Name0 and Name1 are validated against
        /// the product configuration before the list is read.
        /// </summary>
        public Int32 GetProductsNamesList(String Name0, String Name1, String Name, Boolean IsDefault, out String[] NameValue)
        {
            Int32 Status = (int)Error.NONE;
            NameValue = new String[0];

            if (!String.IsNullOrEmpty(Name0))
            {
                if (!String.IsNullOrEmpty(Name1))
                {
                    if (!String.IsNullOrEmpty(Name))
                    {
                        Status = mProductConfig.IsValidName0(Name0);
                        if (Status == (int)Error.NONE)
                        {
                            Status = mProductConfig.IsValidName1(Name1);
                            if (Status == (int)Error.NONE)
                            {
                                Status = mProductConfig.GetProductsNamesList(Name0, Name1, Name, IsDefault, out NameValue);
                            }
                        }
                    }
                    else
                    {
                        Status = 0;
                    }
                }
                else
                {
                    Status = (int)Error.INVALID_NAME1;
                }
            }
            else
            {
                Status = (int)Error.INVALID_NAME0;
            }

            return Status;
        }

        public Int32 SaveProductSpecificInfo(Dictionary<String, String> ProductInfo, String ConfigFilePath)
        {
            Int32 status = 0;

            IDevice device = null;

            status = getDevice(ConfigFilePath, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.SaveProductSpecificInfo(ProductInfo, ConfigFilePath);
            }

            return status;
        }

        /// <summary>
        /// An empty keyword returns 0 without searching.
        /// </summary>
        public Int32 SearchParameters(String DeviceKey, ref Dictionary<String, IParameter> InputParameterCollection, String KeyWord)
        {
            int status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                if (InputParameterCollection != null)
                {
                    if (InputParameterCollection.Count > 0)
                    {
                        if (!String.IsNullOrEmpty(KeyWord))
                        {
                            status = getDevice(DeviceKey, ref device);
                            if (device != null)
                            {
                                status = device.SearchParameters(ref InputParameterCollection, KeyWord);
                            }
                            else
                            {
                                status = (int)Error.DEVICE_NOT_CREATED;
                            }
                        }
                    }
                    else
                    {
                        status = (int)Error.INVALID_PARAMETERCOLLECTION;
                    }
                }
                else
                {
                    status = (int)Error.INVALID_PARAMETERCOLLECTION;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }
            return status;
        }

        public Int32 GetProductSpecificInfo(String ConfigFilePath, out Dictionary<String, String> ProductInfo)
        {
            Int32 status = 0;

            IDevice device = null;
            ProductInfo = null;
            status = getDevice(ConfigFilePath, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetProductSpecificInfo(ConfigFilePath, out ProductInfo);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetStatusInfoList(String DeviceKey, out String[] InputList, out String[] OutputList, out String[] AlarmList, out String[] SpecialParameters)
        {

            IDevice device = null;
            InputList = null;
            OutputList = null;
            AlarmList = null;
            SpecialParameters = null;
            Int32 status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetStatusInfoList(out InputList, out OutputList, out AlarmList, out SpecialParameters);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 ResolveValue(String DeviceKey, IParameter PARAMETER, String InputValue, out String OutputValue)
        {
            Int32 status = 0;

            IDevice device = null;
            OutputValue = "";

            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.ResolveValue(PARAMETER, InputValue, out OutputValue);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetDepedentBitParameterKeys(String DeviceKey, IParameter PARAMETER, out String[] ParameterKeys)
        {
            Int32 status = 0;

            IDevice device = null;
            ParameterKeys = null;

            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetDepedentBitParameterKeys(PARAMETER, out ParameterKeys);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetParameterEDRule(String DeviceKey, String ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<String, IParameter> WriteParameterCollection, out String[] Rule)
        {
            Int32 status = 0;

            IDevice device = null;
            Rule = null;

            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetParameterEDRule(ParameterKey, Value, PARAMETER, WriteParameterCollection, out Rule);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 SaveCollection(ConcurrentDictionary<String, IParameter> WriteParameterCollection, String Operation, String Devicekey)
        {
            IDevice device = null;

            int status = getDevice(Devicekey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.SaveCollection(WriteParameterCollection, Operation, Devicekey);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public void SetSelectedColumnName(String selectedColumnName, String copyToSelectedOEM, String deviceKey)
        {
            IDevice device = null;

            if (getDevice(deviceKey, ref device) == (int)Error.NONE)
            {
                if (device != null)
                {
                    device.SetSelectedColumnName(selectedColumnName, copyToSelectedOEM, deviceKey);
                }
            }
        }

        public Int32 GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, String Devicekey, out string Dialogfilter)
        {
            Dialogfilter = String.Empty;

            IDevice device = null;

            int status = getDevice(Devicekey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetFolderDlgFilter(Projectinfo, Devicekey, out Dialogfilter);
            }

            return status;
        }

        public Int32 IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, String Devicekey)
        {
            IDevice device = null;

            result = getDevice(Devicekey, ref device);
            if (result == (int)Error.NONE && device != null)
            {
                result = device.IsProjectCompatibleWithDevice(Projectinfo, Controllerinfo, Devicekey);
            }
            else
            {
                result = (int)Error.DEVICE_NOT_CREATED;
            }

            return result;
        }

        public Int32 FactoryReset(Dictionary<String, IParameter> mParameterCollection, String Operation, String Devicekey, out Dictionary<String, IParameter> ParametersToFactoryReset)
        {
            IDevice device = null;
            ParametersToFactoryReset = new Dictionary<String, IParameter>();
            int status = getDevice(Devicekey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.FactoryReset(mParameterCollection, Operation, Devicekey, out ParametersToFactoryReset);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetEnumVisibilityRule(String DeviceKey, String ParameterKey, float Value, IParameter PARAMETER, Dictionary<String, Int32> QuicksettingValueCollection, out String[] Rule)
        {
            Int32 status = 0;
            IDevice device = null;
            Rule = null;
            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetEnumVisibilityRule(ParameterKey, Value, PARAMETER, QuicksettingValueCollection, out Rule);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetQuickParameterStrings(String DeviceKey, out Dictionary<string, List<string>> quickSetupParameterStrings)
        {
            Int32 status = 0;
            IDevice device = null;

            status = getDevice(DeviceKey, ref device);
            quickSetupParameterStrings = null;
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetQuickParameterStrings(out quickSetupParameterStrings);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Formats a parameter's default, min, max and current values with the scale's decimal
        /// places. Temperatures and gauge pressures are converted when the unit setting is °F.
        /// Units are recognised by substring: anything containing "k" or "K" is treated as a
        /// temperature difference. Read-only parameters get empty default, min and max. Returns 1
        /// only when a conversion happened.
        /// </summary>
        public Int32 CheckAndConvertUnitInfo(String UnitSetting, String UnitColumnName, String DefaultValueColumnName, String MinColumnName, String MaxColumnName, String ReadOnlyColumnName, String ScaleColumnName, IParameter PARAMETER, out String Unit, out String DefaultValue, out String MinValue, out String MaxValue, out String Value, out String ScaleValue)
        {
            Int32 status = 0;
            String defaultValue = String.Empty;
            String minValue = String.Empty;
            String maxValue = String.Empty;
            Single convertedMinValue = 0;
            Single convertedMaxValue = 0;
            String unit = "";
            Int32 readOnlyStatus = 0;
            PARAMETER.GetColumnValue(ReadOnlyColumnName, out readOnlyStatus);
            PARAMETER.GetColumnValue(UnitColumnName, out unit);
            PARAMETER.GetColumnValue(MinColumnName, out minValue);
            PARAMETER.GetColumnValue(MaxColumnName, out maxValue);
            PARAMETER.GetColumnValue(DefaultValueColumnName, out defaultValue);

            PARAMETER.GetColumnValue(ScaleColumnName, out ScaleValue);

            String formattedvalue = String.Empty;

            Unit = unit;
            // Min and max are parsed with the current culture even for read-only parameters. A
            // missing column makes float.Parse throw.
            convertedMinValue = float.Parse(minValue);
            convertedMaxValue = float.Parse(maxValue);

            if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
            {
                Single originalDefaultValue = float.Parse(defaultValue);
                formattedvalue = this.getFormatingValue(ScaleValue);
                DefaultValue = originalDefaultValue.ToString(formattedvalue);
                MinValue = convertedMinValue.ToString(formattedvalue);
                MaxValue = convertedMaxValue.ToString(formattedvalue);
            }
            else
            {
                DefaultValue = string.Empty;
                MinValue = string.Empty;
                MaxValue = string.Empty;
            }
            // For read-only parameters formattedvalue is still empty here, so Value uses the
            // default float format.
            Value = PARAMETER.Value.ToString(formattedvalue);

            if (unit.Contains("°C") || unit.Contains("k") || unit.Contains("K") || unit.Contains("barg") || unit.Contains("Bar-g"))
            {
                if (UnitSetting.Contains("°F"))
                {
                    // A temperature difference scales by 1.8 with no offset. Example: 5 K gives 9
                    // °F.
                    if (unit.Contains("k") || unit.Contains("K"))
                    {
                        Unit = "°F";
                        if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                        {
                            DefaultValue = (float.Parse(defaultValue) * (float)1.8).ToString(formattedvalue);
                            MinValue = (convertedMinValue * (float)1.8).ToString(formattedvalue);
                            MaxValue = (convertedMaxValue * (float)1.8).ToString(formattedvalue);
                        }
                        Value = (PARAMETER.Value * (float)1.8).ToString(formattedvalue);
                    }
                    else if (unit.Contains("barg") || unit.Contains("Bar-g"))
                    {
                        // Bar gauge to PSI uses the factor 14.5. Example: 2 barg gives 29 PSI.
                        Unit = "PSI";
                        if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                        {
                            DefaultValue = (float.Parse(defaultValue) * (float)14.5).ToString(formattedvalue);
                            MinValue = (convertedMinValue * (float)14.5).ToString(formattedvalue);
                            MaxValue = (convertedMaxValue * (float)14.5).ToString(formattedvalue);
                        }
                        Value = (PARAMETER.Value * (float)14.5).ToString(formattedvalue);
                    }
                    else
                    {
                        // Absolute temperature: F = C × 9/5 + 32. Example: 4 °C gives 39.2 °F.
                        Unit = "°F";
                        if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                        {
                            // The raw scale text, e.g. "10", is passed here, not the "0.0"
                            // pattern, because formatDecimalPlace accepts the scale form.
                            DefaultValue = this.formatDecimalPlace(float.Parse(defaultValue) * 9.0f / 5.0f + 32, ScaleValue);
                            MinValue = this.formatDecimalPlace(convertedMinValue * 9.0f / 5.0f + 32, ScaleValue);
                            MaxValue = this.formatDecimalPlace(convertedMaxValue * 9.0f / 5.0f + 32, ScaleValue);
                        }
                        Value = this.formatDecimalPlace(PARAMETER.Value * 9.0f / 5.0f + 32, ScaleValue);
                    }

                    status = (int)Error.NONE;
                }
                else
                {
                    if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                    {
                        Single originalDefaultValue = float.Parse(defaultValue);
                        DefaultValue = originalDefaultValue.ToString(formattedvalue);
                        MinValue = convertedMinValue.ToString(formattedvalue);
                        MaxValue = convertedMaxValue.ToString(formattedvalue);
                    }
                    Value = PARAMETER.Value.ToString(formattedvalue);
                }
            }
            else
            {
                Value = PARAMETER.Value.ToString(formattedvalue);
            }

            return status;
        }

        /// <summary>
        /// Maps a scale divisor to a fixed decimal pattern: "10" gives one decimal, "100" two,
        /// "1000" three. Any other value gives an empty pattern, which means general formatting.
        /// </summary>
        private String getFormatingValue(String scaleValue)
        {
            String formatting = string.Empty;
            if (scaleValue == "1000")
            {
                formatting = "0.000";
            }
            else
                if (scaleValue == "100")
            {
                formatting = "0.00";
            }
            else
                if (scaleValue == "10")
            {
                formatting = "0.0";
            }

            return formatting;
        }

        /// <summary>
        /// Variant that picks the conversion by numeric unit ID instead of by unit text. The IDs
        /// select the same three cases as the text variant: difference × 1.8, pressure × 14.5, and
        /// absolute C to F. Default, min and max are parsed before the read-only check, so they
        /// must be numeric even for read-only parameters.
        /// </summary>
        public Int32 CheckAndConvertUnitInfo(String UnitSetting, String UnitColumnName, String UnitUniqueId, String DefaultValueColumnName, String MinColumnName, String MaxColumnName, String ReadOnlyColumnName, String ScaleColumnName, IParameter PARAMETER, out String Unit, out String DefaultValue, out String MinValue, out String MaxValue, out String Value, out String ScaleValue)
        {
            Int32 status = 0;
            Single convertedMinValue = 0f;
            Single convertedMaxValue = 0f;
            String minValue, maxValue, convertedDefaultValue;
            Single defaultValue = 0.0f;
            String unit = "";
            Int32 readOnlyStatus = 0;
            PARAMETER.GetColumnValue(ReadOnlyColumnName, out readOnlyStatus);
            PARAMETER.GetColumnValue(UnitColumnName, out unit);
            PARAMETER.GetColumnValue(MinColumnName, out minValue);
            convertedMinValue = float.Parse(minValue);
            PARAMETER.GetColumnValue(MaxColumnName, out maxValue);
            convertedMaxValue = float.Parse(maxValue);
            PARAMETER.GetColumnValue(DefaultValueColumnName, out convertedDefaultValue);
            defaultValue = float.Parse(convertedDefaultValue);
            PARAMETER.GetColumnValue(ScaleColumnName, out ScaleValue);
            string formattedvalue = string.Empty;

            Unit = unit;

            if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
            {
                formattedvalue = this.getFormatingValue(ScaleValue);

                DefaultValue = defaultValue.ToString(formattedvalue);

                MinValue = convertedMinValue.ToString(formattedvalue);
                MaxValue = convertedMaxValue.ToString(formattedvalue);
            }
            else
            {
                DefaultValue = string.Empty;
                MinValue = string.Empty;
                MaxValue = string.Empty;
            }
            Value = PARAMETER.Value.ToString(formattedvalue);

            if (UnitUniqueId.Equals("-38") || UnitUniqueId.Equals("-37") || UnitUniqueId.Equals("-32"))
            {
                if (UnitSetting.Contains("°F"))
                {
                    if (UnitUniqueId.Equals("-38"))
                    {
                        Unit = "°F";
                        if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                        {
                            DefaultValue = (defaultValue*1.8f).ToString(formattedvalue);
                            MinValue = (convertedMinValue*1.8f).ToString(formattedvalue);
                            MaxValue = (convertedMaxValue*1.8f).ToString(formattedvalue);
                        }
                        Value = (PARAMETER.Value*1.8f).ToString(formattedvalue);
                    }
                    else if (UnitUniqueId.Equals("-32"))
                    {
                        Unit = "PSI";
                        if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                        {
                            DefaultValue = (defaultValue*14.5f).ToString(formattedvalue);
                            MinValue = (convertedMinValue*14.5f).ToString(formattedvalue);
                            MaxValue = (convertedMaxValue*14.5f).ToString(formattedvalue);
                        }
                        Value = (PARAMETER.Value*14.5f).ToString(formattedvalue);
                    }
                    else
                    {
                        Unit = "°F";
                        if (readOnlyStatus != (int)Parameter.ParameterStatus.READONLY_ENABLE)
                        {
                            DefaultValue = formatDecimalPlace(
                                defaultValue * 9.0f / 5.0f + 32,
                                ScaleValue);
                            MinValue = formatDecimalPlace(
                                convertedMinValue * 9.0f / 5.0f + 32,
                                ScaleValue);
                            MaxValue = formatDecimalPlace(
                                convertedMaxValue * 9.0f / 5.0f + 32,
                                ScaleValue);
                        }
                        Value = formatDecimalPlace(
                            PARAMETER.Value * 9.0f / 5.0f + 32,
                            ScaleValue);
                    }

                    status = (int)Error.NONE;
                }
                else
                {
                    // Unlike the text variant, this tests for exactly 0, so a read-only flag other
                    // than 0 or 1 leaves the outputs from the first pass in place.
                    if (readOnlyStatus == 0)
                    {
                        DefaultValue = defaultValue.ToString(formattedvalue);
                        MinValue = convertedMinValue.ToString(formattedvalue);
                        MaxValue = convertedMaxValue.ToString(formattedvalue);
                    }
                    Value = PARAMETER.Value.ToString(formattedvalue);
                }
            }
            else
            {
                Value = PARAMETER.Value.ToString(formattedvalue);
            }
            return status;
        }

        /// <summary>
        /// Converts one displayed value into the unit chosen in settings. The unit may be either
        /// text ("°C", "K", "barg") or a numeric unit ID; text is tried first. The pattern from
        /// getFormatingValue is passed to formatDecimalPlace, which in most cases formats with it
        /// directly.
        /// </summary>
        public void ConvertToF(String UnitSetting, String Unit, Single CValue, String DecimalValue, out String FValue)
        {
            String formattedvalue = getFormatingValue(DecimalValue);
            FValue = "";

            if (Unit.Contains("°C") || Unit.Contains("k") || Unit.Contains("K") || Unit.Contains("barg") || Unit.Contains("Bar-g"))
            {
                if (UnitSetting.Contains("°F"))
                {
                    if (Unit.Contains("k") || Unit.Contains("K"))
                    {
                        FValue = this.formatDecimalPlace((CValue * 1.8f), formattedvalue);
                        return;
                    }
                    else if (Unit.Contains("PSI"))
                    {
                        FValue = this.formatDecimalPlace((CValue / 14.5f), formattedvalue);
                        return;
                    }
                    else if (Unit.Contains("barg") || Unit.Contains("Bar-g"))
                    {
                        FValue = this.formatDecimalPlace((CValue * 14.5f), formattedvalue);
                        return;
                    }

                    FValue = this.formatDecimalPlace(CValue * 9.0f / 5.0f + 32, formattedvalue);
                    return;
                }
                else
                {
                    FValue = this.formatDecimalPlace((CValue), formattedvalue);
                    return;
                }
            }

            if (Unit.Equals("-38") || Unit.Equals("-37") || Unit.Equals("-32"))
            {
                if (UnitSetting.Contains("°F"))
                {
                    if (Unit.Equals("-38"))
                    {
                        FValue = this.formatDecimalPlace((CValue * 1.8f), formattedvalue);
                        return;
                    }
                    else if (Unit.Equals("-37"))
                    {
                        FValue = this.formatDecimalPlace(CValue * 9.0f / 5.0f + 32, formattedvalue);
                        return;
                    }
                    else if (Unit.Equals("-32"))
                    {
                        // Pressure is always shown with two decimals, whatever the parameter's
                        // scale.
                        formattedvalue = "0.00";
                        FValue = this.formatDecimalPlace((CValue * 14.5f), formattedvalue);
                        return;
                    }
                    else
                    {
                        FValue = this.formatDecimalPlace((CValue), formattedvalue);
                        return;
                    }
                }
                else
                {
                    FValue = this.formatDecimalPlace((CValue), formattedvalue);
                    return;
                }
            }
            else
            {
                FValue = this.formatDecimalPlace((CValue), formattedvalue);
            }
        }

        /// <summary>
        /// Inverse of ConvertToF. Example: 39.2 °F with a "-37" unit ID gives (39.2 − 32) × 5/9 =
        /// 4.0.
        /// </summary>
        public void ConvertToC(String UnitSetting, String Unit, Single FValue, String DecimalValue, out String CValue)
        {
            String formattedvalue = getFormatingValue(DecimalValue);
            CValue = "";

            if (Unit.Contains("°C") || Unit.Contains("k") || Unit.Contains("K") || Unit.Contains("barg") || Unit.Contains("Bar-g"))
            {
                if (UnitSetting.Contains("°F"))
                {
                    if (Unit.Contains("k") || Unit.Contains("K"))
                    {
                        CValue = this.formatDecimalPlace((FValue / 1.8f), formattedvalue);
                        return;
                    }
                    else if (Unit.Contains("PSI"))
                    {
                        CValue = this.formatDecimalPlace((FValue * 14.5f), formattedvalue);
                        return;
                    }
                    else if (Unit.Contains("barg") || Unit.Contains("Bar-g"))
                    {
                        CValue = this.formatDecimalPlace((FValue / 14.5f), formattedvalue);
                        return;
                    }

                    CValue = this.formatDecimalPlace((FValue - 32) * 5.0f / 9.0f, formattedvalue);
                    return;
                }
                else
                {
                    CValue = this.formatDecimalPlace(FValue, formattedvalue);
                    return;
                }
            }

            if (Unit.Equals("-38") || Unit.Equals("-37") || Unit.Equals("-32"))
            {
                if (UnitSetting.Contains("°F"))
                {
                    if (Unit.Equals("-38"))
                    {
                        CValue = this.formatDecimalPlace((FValue / 1.8f), formattedvalue);
                        return;
                    }
                    else if (Unit.Equals("-37"))
                    {
                        CValue = this.formatDecimalPlace((FValue - 32) * 5.0f / 9.0f, formattedvalue);
                        return;
                    }
                    else if (Unit.Equals("-32"))
                    {
                        formattedvalue = "0.00";
                        CValue = this.formatDecimalPlace((FValue / 14.5f), formattedvalue);
                        return;
                    }
                }
                else
                {
                    CValue = this.formatDecimalPlace((FValue), formattedvalue);
                    return;
                }
            }
            else
            {
                CValue = this.formatDecimalPlace((FValue), formattedvalue);
            }
        }

        /// <summary>
        /// Display unit only; no value is converted. The temperature setting is read afresh on each
        /// call.
        /// </summary>
        public void CheckAndGetUnit(String UnitSetting, String UnitColumnName, IParameter PARAMETER, out String Unit)
        {
            Unit = "";
            string temp = "";
            PARAMETER.GetColumnValue(UnitColumnName, out Unit);
            GetTempratureUnit(out temp);
            if (temp.Contains("°F"))
            {
                // Upper-casing catches both "k" and "K". Any unit text that merely contains a K
                // also becomes °F.
                if (Unit.Contains("°C") || Unit.Contains("°c") || Unit.ToUpper().Contains("K"))
                {
                    Unit = "°F";
                }
                else
                {
                    if (Unit.Contains("barg") || Unit.Contains("Bar-g"))
                    {
                        Unit = "PSI";
                    }
                }
            }
        }

        /// <summary>
        /// Formats a float with 1 to 3 decimals according to the scale or pattern given. The
        /// decimal separator of the user's configured language is used to split the text. If no
        /// separator is found, a "0.0"-style pattern is applied directly; a scale value keeps the
        /// text formatted above.
        /// </summary>
        private string formatDecimalPlace(float value, string formattingValue)
        {
            String units = "";

            if (formattingValue == "10")
            {
                units = value.ToString("0.0");
            }
            else if (formattingValue == "1000")
            {
                units = value.ToString("0.000");
            }
            else if (formattingValue == "100")
            {
                units = value.ToString("0.00");
            }
            else
            {
                // General format; the split below then decides the final text.
                units = value.ToString();
            }

            string[] valueParts = null;
            string separator = string.Empty;

            CultureInfo current = null;

            string Language = string.Empty;
            // Reading the language on every call also overwrites the shared result field.
            result = GetDefaultLanguage(out Language);
            if (result == (int)Error.NONE)
            {
                result = GetLanguageCulture(Language, out current);
            }

            if (result != (int)Error.NONE)
            {
                current = System.Threading.Thread.CurrentThread.CurrentCulture;
            }

            if (current != null)
            {
                valueParts = units.Split(new char[] { current.NumberFormat.NumberDecimalSeparator[0] });
                separator = current.NumberFormat.NumberDecimalSeparator;
            }

            if (valueParts != null && valueParts.Length > 1)
            {
                try
                {
                    if (formattingValue == "10")
                    {
                        // Truncates rather than rounds: 12.36 with scale "10" is first "12.4", but
                        // if ToString("0.0") had given more digits the first is kept.
                        units = valueParts[0].ToString() + separator + valueParts[1].Substring(0, 1).ToString();
                    }
                    else if (formattingValue == "1000")
                    {
                        // For the "1000" and "100" scales the truncated text is stored in
                        // formattingValue and then matches none of the pattern tests below, so
                        // units keeps the general format from above.
                        formattingValue = valueParts[0].ToString() + separator + valueParts[1].Substring(0, 3).ToString();
                    }
                    else if (formattingValue == "100")
                    {
                        formattingValue = valueParts[0].ToString() + separator + valueParts[1].Substring(0, 2).ToString();
                    }

                    if (formattingValue == "0.0")
                    {
                        units = value.ToString(formattingValue);
                    }
                    else if (formattingValue == "0.00")
                    {
                        units = value.ToString(formattingValue);
                    }
                    else if (formattingValue == "0.000")
                    {
                        units = value.ToString(formattingValue);
                    }
                }
                catch
                {
                    // A fractional part shorter than the requested digits throws from Substring
                    // and yields "0".
                    units = "0";
                }
            }
            else if (formattingValue != null && formattingValue.StartsWith("0."))
            {
                units = value.ToString(formattingValue);
            }

            return units;
        }
        /// <summary>
        /// Reads favourite parameters for product Name1 from &lt;Name0&gt;_Favourites.xml under
        /// ProgramData. The result maps parameter name to group name. A missing file, or no
        /// entries, returns Error.NONE with an empty map.
        /// </summary>
        public Int32 GetFavouritesList(String Name0, String Name1, out Dictionary<string, string> FavouriteParameterKeys)
        {

            Int32 status = (int)Error.INVALID_NAME1;
            String ParameterName = String.Empty;
            String GroupName = String.Empty;
            String favouritesFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\" + Name0 + "_Favourites.xml";
            FavouriteParameterKeys = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(Name0) && !String.IsNullOrEmpty(Name1))
            {
                if (Directory.Exists(Path.GetDirectoryName(favouritesFile)))
                {
                    if (File.Exists(favouritesFile))
                    {
                        try {
                            // The XmlResolver is cleared so DTD and external references in the
                            // file are not fetched.
                            XmlTextReader readfile = new XmlTextReader(favouritesFile);
                            readfile.XmlResolver = null;
                            XmlDocument doc = new XmlDocument();
                            doc.Load(readfile);
                            readfile.Close();
                            XmlElement root = doc.DocumentElement;

                            XmlNodeList xmlNodes;
                            // Name1 is inserted directly into the XPath, so a name containing a
                            // single quote breaks the query and the catch returns MKDIR_FAILED.
                            String favouritesTag = "PRODUCT[@NAME='" + Name1 + "']/FAVOURITES/ParameterName";

                            xmlNodes = root.SelectNodes(favouritesTag);
                            if (xmlNodes != null)
                            {
                                if (xmlNodes.Count > 0)
                                {
                                    for (Int32 loop = 0; loop < xmlNodes.Count; loop++)
                                    {
                                        XmlNode r = xmlNodes[loop];
                                        ParameterName = r.Attributes["NAME"].Value;
                                        GroupName = r.Attributes["GROUPNAME"].Value;
                                        // A duplicate parameter name throws and also ends in
                                        // MKDIR_FAILED.
                                        FavouriteParameterKeys.Add(ParameterName,GroupName);
                                    }

                                    status = (int)Error.NONE;
                                }
                                else
                                {
                                    status = (int)Error.NONE;
                                }
                            }
                            else
                            {
                                status = (int)Error.NONE;
                            }

                        }
                        catch
                        {
                            status = (int)Error.MKDIR_FAILED;
                        }
                    }
                    else
                    {
                        status = (int)Error.NONE;
                    }
                }
                else
                {
                    status = (int)Error.APPLICATION_DIRECTORY_ERROR;
                }
            }

            return status;
        }

        /// <summary>
        /// Two permission bits map to a code: both set gives "RW", only the high bit "WO", only the
        /// low bit "RO", neither "--".
        /// </summary>
        private void resolveAccessLevelFromBit(bool higBit, bool lowBit, out string accessLevel)
        {
            accessLevel = string.Empty;
            if (!higBit && !lowBit)
            {
                accessLevel = "--";
            }

            if (higBit && !lowBit)
            {
                accessLevel = "WO";
            }

            if (!higBit && lowBit)
            {
                accessLevel = "RO";
            }

            if (higBit && lowBit)
            {
                accessLevel = "RW";
            }
        }

        /// <summary>
        /// Decodes three 2-bit access fields from the low byte, lowest pair first. Example: 0x39 =
        /// 00111001b gives pairs 01, 10, 11, i.e. ["RO","WO","RW"]. Bits 6 and 7 are ignored.
        /// Convert.ToUInt16 rounds, so 57.6 becomes 58.
        /// </summary>
        public void ResolveAccessLevelEnum(float AccessLevelValue, out string[] AccessLevelNames)
        {
            AccessLevelNames = new string[3];

            byte low = (byte)(Convert.ToUInt16(AccessLevelValue) & 0xFF);

            BitArray test = null;
            // In BitArray bit 0 is the least significant bit of the byte.
            test = new BitArray(new byte[] { low });

            string accessString = string.Empty;
            this.resolveAccessLevelFromBit(test[1], test[0], out accessString);
            AccessLevelNames[0] = accessString;
            this.resolveAccessLevelFromBit(test[3], test[2], out accessString);
            AccessLevelNames[1] = accessString;
            this.resolveAccessLevelFromBit(test[5], test[4], out accessString);
            AccessLevelNames[2] = accessString;
        }

        #region LicenseInformation

        public string GetLicenseId()
        {
            string licenseid = string.Empty;
            if (mLicenseMgr != null)
            {
                licenseid = mLicenseMgr.GetLicenseId();
            }

            return licenseid;
        }

        public bool UpdateLicense(string LicenseKey)
        {
            bool licenseUpdate = false;
            if (mLicenseMgr != null)
            {
                licenseUpdate = mLicenseMgr.UpdateLicense(LicenseKey);
            }

            return licenseUpdate;
        }

        public Int32 GetLicenseKey(out String LicenseKey)
        {
            Int32 status = 0;
            LicenseKey = String.Empty;
            if (mLicenseMgr != null)
            {
                status = mLicenseMgr.GetLicenseKey(out LicenseKey);
            }
            else
            {
                status = (int)Error.LICENSE_INFO_NOT_PRESENT;
            }

            return status;
        }

        public Int32 GetExpiryDate(String LicenseKey, String InstalledDate, out String NDays, out String ExpiryDate)
        {
            Int32 status = 0;
            NDays = String.Empty;
            ExpiryDate = String.Empty;
            if (mLicenseMgr != null)
            {
                status = mLicenseMgr.GetExpiryDate(LicenseKey, InstalledDate, out NDays, out ExpiryDate);
            }
            else
            {
                status = (int)Error.LICENSE_INFO_NOT_PRESENT;
            }

            return status;
        }

        public Int32 GetInstalledDate(String LicensePath, out String InstalledDate)
        {
            Int32 status = 0;
            InstalledDate = String.Empty;
            if (mLicenseMgr != null)
            {
                status = mLicenseMgr.GetInstalledDate(LicensePath, out InstalledDate);
            }
            else
            {
                status = (int)Error.LICENSE_INFO_NOT_PRESENT;
            }

            return status;
        }

        #endregion

        /// <summary>
        /// Returns the info of the first online device in dictionary order, or an empty info object
        /// when none is online.
        /// </summary>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            ConnectedDeviceInfo deviceInfo = new ConnectedDeviceInfo();

            for (Int32 loop = 0; loop < mDeviceDictionary.Count; loop++)
            {
                IDevice device = this.mDeviceDictionary.ElementAt(loop).Value;
                if (device.IsOnlineDevice())
                {
                    deviceInfo = device.GetConnectedDeviceInfo();
                    break;
                }
            }

            return deviceInfo;
        }

        public void AddParameterToSpecialPollingList(String DeviceKey, String ParameterKey)
        {
            IDevice device = null;

            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                device.AddParameterToSpecialPollingList(ParameterKey);
            }
        }

        public void RemoveParameterFromSpecialPollingList(String DeviceKey, String ParameterKey)
        {
            IDevice device = null;

            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                device.RemoveParameterFromSpecialPollingList(ParameterKey);
            }
        }

        public void emptySpecialPNUBuckets(String DeviceKey)
        {
            IDevice device = null;

            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                device.emptySpecialPNUBuckets();
            }
        }

        public void emptyReadPNUBuckets(String DeviceKey)
        {
            IDevice device = null;

            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                device.emptyReadPNUBuckets();
            }
        }

        public float GetParameterValue(String DeviceKey, String ParameterKey)
        {
            float parameterValue = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey) && !String.IsNullOrEmpty(ParameterKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    parameterValue = device.GetParameterValue(ParameterKey);
                }
            }

            return parameterValue;
        }

        public Int32 UpdateDescription(String DeviceKey,String Description)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status =  device.UpdateDescription(Description);
                }
            }

            return status;
        }

        public Int32 GetDeviceFileModel(String DeviceKey,String DeviceFileName,out String ModelNumber,ref Dictionary<String,Single> DeviceFileInfo)
        {
            Int32 status = 0;
            IDevice device = null;
            ModelNumber = String.Empty;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.GetDeviceFileModel(DeviceFileName, out ModelNumber, ref DeviceFileInfo);
            }

            return status;
        }

        /// <summary>
        /// The new user is pushed to every open device so access rights change without reopening
        /// projects.
        /// </summary>
        public void SetUser(String User)
        {
            mUser = User;
            mUserMgr.SetUser(mUser);
            for (Int32 loop = 0; loop < mDeviceDictionary.Count; loop++)
            {
                this.mDeviceDictionary.ElementAt(loop).Value.ChangeUser(mUser);
            }
        }

        public Int32 GetDeviceSpecificInfoViaUI(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.GetDeviceSpecificInfoViaUI();
            }

            return status;

        }

        public Int32 GetNormalPolligParameterListCount(String DeviceKey)
        {
            IDevice device = null;

            Int32 NormalPolligParameterListCount = 0;
            if (DeviceKey != String.Empty && DeviceKey != null)
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    NormalPolligParameterListCount = device.GetNormalPolligParameterListCount();
                }
            }

            return NormalPolligParameterListCount;
        }

        public Int32 GetSpecialPollingParameterListCount(String DeviceKey)
        {
            IDevice device = null;

            Int32 SpecialPollingParameterListCount = 0;
            if (DeviceKey != String.Empty && DeviceKey != null)
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    SpecialPollingParameterListCount = device.GetSpecialPollingParameterListCount();
                }
            }

            return SpecialPollingParameterListCount;
        }
        #region USERS

        public bool AuthenticateUser(String User, String Password)
        {
            Boolean status = false;
            if (mUserMgr != null)
            {
                status = mUserMgr.AuthenticateUser(User, Password);
            }

            return status;
        }

        public bool UpdatePassword(String User, String Password)
        {
            Boolean status = false;

            if (mUserMgr != null)
            {
                status = mUserMgr.UpdatePassword(User, Password);
            }

            return status;
        }

        public String GetPasswordFor(String User)
        {
            String password = String.Empty;
            if (mUserMgr != null)
            {
                password = mUserMgr.GetPasswordFor(User);
            }

            return password;
        }

        public String[] GetFeatureListFor(String User)
        {
            String[] features = null;
            if (mUserMgr != null)
            {
                features = mUserMgr.GetFeatureListFor(User);
            }

            return features;
        }
        #endregion

        /// <summary>
        /// The previous auto-detect thread is aborted, not stopped through StopAutoConnectEngine.
        /// </summary>
        public Int32 StartAutoConnectEngine(IController Controller)
        {
            if (mThreadAutoDetectEngine != null)
            {
                mThreadAutoDetectEngine.Abort();
            }

            this.mThreadAutoDetectEngine = new Thread(() => this.PortIdentification(Controller));
            this.mThreadAutoDetectEngine.Start();
            return (Int32)Error.NONE;
        }

        /// <summary>
        /// Always false. PortIdentification therefore treats every pass without a controller as a
        /// possible removal, and its COMM_PORT_NOT_FOUND branch never runs.
        /// </summary>
        private bool isVCPPortDetected()
        {
            Boolean status = false;

            return status;
        }

        /// <summary>
        /// Auto-detect loop, one pass per second until stopped. When hardware or BLE appears, no
        /// device is online and the status is RUNNING, it runs discovery and reports start and
        /// stop. When hardware disappears after having been seen, it reports "REMOVED" once.
        /// </summary>
        public void PortIdentification(IController Controller)
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            Thread.Sleep(5);
            AutoDetectStatus = (Int32)PortCheckStatus.RUNNING;
            int status = 0;
            AutoDetectionRunning = true;
            BluetoothLE ble = BluetoothLE.GetInstance();

            while (AutoDetectionRunning)
            {
                if (IscontrollerConnected() || ble.mIsBleConnected)
                {
                    // Discovery repeats every pass while the status stays RUNNING and no device is
                    // online. The UI is expected to change AutoDetectStatus to stop it.
                    if (AutoDetectStatus == (int)PortCheckStatus.RUNNING)
                    {
                        Console.WriteLine("Keep telling....");
                        mIsUSBDetected = true;

                        ConnectedDeviceInfo projectinfo = GetConnectedDeviceInfo();
                        // A non-empty key means a device is already online, so discovery is
                        // skipped.
                        if (projectinfo != null && String.IsNullOrEmpty(projectinfo.DeviceKey))
                        {
                            Controller.UpdateAutoConnectPortDetectionStatus(
                                 "DISCOVERY_STARTED", (Int32)Error.NONE);

                            String[] name0 = new String[0];
                            String[] name1 = new String[0];
                            String[] name2 = new String[0];
                            String[] name3 = new String[0];
                            String[] name4 = new String[0];
                            String[] name5 = new String[0];
                            String[] Comm = new String[0];
                            String[] Protocol = new String[0];
                            String[] CommPort = new String[0];
                            String[] CommKey = new String[0];
                            if (!ble.mIsBleConnected)
                            {
                                status = this.DeviceIdentification(out name0, out name1, out name2, out name3, out name4, out name5, out Comm, out Protocol, out CommPort, out CommKey);
                            }
                            else
                            {
                                status = this.BleDeviceIdentification(out name0, out name1, out name2, out name3, out name4, out name5, out Comm, out Protocol, out CommPort, out CommKey);
                            }

                            Controller.UpdateAutoConnectPortDetectionStatus(
                                "DISCOVERY_STOPPED", status);

                            if (status != (int)Error.NONE)
                            {
                                // Extra four-second back-off after a failed discovery, on top of
                                // the one-second wait.
                                Thread.Sleep(4000);
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("Stop telling....");
                    }
                }
                else if (!isVCPPortDetected())
                {
                    if (mIsUSBDetected)
                    {
                        mIsUSBDetected = false;
                        ConnectedDeviceInfo projectinfo = GetConnectedDeviceInfo();
                        // The second operand makes the test true for every Name0 except AK-CC25.
                        if ((projectinfo.Name0 != "EKE1X" && projectinfo.Name0 != "AK-CC55") || projectinfo.Name0 != "AK-CC25")
                        {
                            Controller.UpdateAutoConnectPortDetectionStatus(
                                 "REMOVED", (Int32)Error.NONE);
                        }
                    }
                }
                else
                {
                    Controller.UpdateAutoConnectPortDetectionStatus(
                                    ((Int32)Error.COMM_PORT_NOT_FOUND).ToString(), (Int32)Error.NONE);
                }

                // WaitOne returns true only when StopAutoConnectEngine signals the event;
                // otherwise this is a one-second pacing delay.
                if (mManualResetEvent.WaitOne(1000))
                {
                    AutoDetectionRunning = false;
                }
            }

            mLogFile.LogData(Constants.LOGFILE_PATH, "Exit PDThread Id:" + threadId);
        }

        /// <summary>
        /// Returns a single tag naming the adapter type found, e.g. "PID_6001", not a port name.
        /// Hub IDs are checked first, refined by the VCP port found. Then other adapters are looked
        /// up through WMI, then the simulator fallback. On failure it retries itself, at most twice
        /// in total.
        /// </summary>
        public Int32 GetUSBPorts(out String[] CommPort)
        {
            Int32 status = (int)Error.DEVICE_NOT_FOUND;

            List<String> ListCommPorts = new List<String>();

            CommPort = new String[0];
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM"))
            {
                try
                {
                    List<USBDeviceInfo> usbDevices = GetUSBDevices();
                    foreach (USBDeviceInfo usbDevice in usbDevices)
                    {
                        if ((usbDevice.DeviceID.Contains("VID_0403&PID_6001")) || (usbDevice.DeviceID.Contains("VID_1E46&PID_000B")))
                        {
                            Thread.Sleep(100);
                            String[] commPorts;
                            status = this.GetVCPPorts(out commPorts);

                            if (commPorts.Length != 0)
                            {
                                // The tag comes from the first VCP entry, so a hub match with an
                                // unrelated VCP port can still yield "PID_6002".
                                if (commPorts[0].ToUpper().IndexOf("PID_6001") != -1)
                                {
                                    ListCommPorts.Add("PID_6001");
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                                else if (commPorts[0].ToUpper().IndexOf("PID_2303") != -1)
                                {
                                    ListCommPorts.Add("PID_2303");
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                                else if (commPorts[0].ToUpper().IndexOf("PID_EA60") != -1)
                                {
                                    ListCommPorts.Add("PID_EA60");
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                                else
                                {
                                    ListCommPorts.Add("PID_6002");
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                            }
                        }

                        if (status == (int)Error.DEVICE_NOT_FOUND)
                        {
                            if (usbDevice.DeviceID.Contains("VID_0483&PID_FFE4"))
                            {
                                ListCommPorts.Add("PID_FFE4");
                                CommPort = ListCommPorts.ToArray();
                                status = (int)Error.NONE;
                                break;
                            }
                        }
                    }

                    if (status == (int)Error.DEVICE_NOT_FOUND)
                    {
                        ManagementObjectCollection moc = null;
                        ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'");
                        moc = mos.Get();
                        if (moc.Count > 0)
                        {
                            foreach (ManagementObject mo in moc)
                            {
                                if (mo["PNPDeviceID"].ToString().Contains("VID_067B&PID_2303"))
                                {
                                    ListCommPorts.Add("PID_2303");
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                                else if (mo["PNPDeviceID"].ToString().Contains("VID_10C4&PID_EA60"))
                                {
                                    ListCommPorts.Add("PID_EA60");
                                    CommPort = ListCommPorts.ToArray();
                                    status = (int)Error.NONE;
                                    break;
                                }
                            }
                        }
                    }

                    if (status == (int)Error.DEVICE_NOT_FOUND)
                    {
                        // Waits two seconds before the simulator check so a just-started simulator
                        // can appear.
                        Thread.Sleep(2000);
                        if (IsProcessOpen())
                        {
                            ListCommPorts.Add("USB\\VID_0403&PID_6001\\A7047SN0");
                            CommPort = ListCommPorts.ToArray();
                            status = (int)Error.NONE;
                        }
                    }

                    if (status == (int)Error.DEVICE_NOT_FOUND && this.retryCountForGetUSBDevices < 2)
                    {
                        this.retryCountForGetUSBDevices = this.retryCountForGetUSBDevices + 1;
                        // The retry's status and ports are assigned to CommPort but its status is
                        // not copied into the returned value, so the caller can see ports
                        // alongside DEVICE_NOT_FOUND.
                        GetUSBPorts(out CommPort);
                    }
                }
                catch
                {
                    status = (int)Error.DEVICE_NOT_FOUND;
                }
            }

            return status;
        }

        /// <summary>
        /// Signals the thread, then busy-waits with Sleep(0) until it has left its loop. The event
        /// is reset afterwards so the next start begins unsignalled.
        /// </summary>
        public Int32 StopAutoConnectEngine()
        {
            if (mThreadAutoDetectEngine != null)
            {
                AutoDetectionRunning = false;
                mManualResetEvent.Reset();
                mManualResetEvent.Set();
                // AutoDetectionRunning was cleared just above, so this loop normally ends at once.
                // The thread may still be finishing its current pass.
                while (IsAutoDetectEngineRunning())
                {
                    Thread.Sleep(0);
                }
            }

            AutoDetectionRunning = false;
            mManualResetEvent.Reset();
            return (Int32)Error.NONE;
        }
        public void SetAutoDetectionStatus(Int32 Status)
        {
            this.AutoDetectStatus = Status;
        }

        public Int32 ApplyEKERule(String DeviceKey, ref Dictionary<String, Single> TempParameterCollection)
        {
            Int32 status = 0;
            if (mDeviceDictionary != null && !String.IsNullOrEmpty(DeviceKey))
            {
                if (mDeviceDictionary.ContainsKey(DeviceKey))
                {
                    IDevice device = mDeviceDictionary[DeviceKey];

                    if (device != null)
                    {
                        status = device.ApplyEKERule(ref TempParameterCollection);
                    }
                }
            }

            return status;
        }

        public Int32 GetPVNumber(String Name1, String Name2, out String AttributeValue)
        {
            Int32 status = 0;
            AttributeValue = String.Empty;

            if (!String.IsNullOrEmpty(Name1) && !String.IsNullOrEmpty(Name2))
            {
                status = mProductConfig.GetPVNumber(Name1, Name2, out AttributeValue);
            }

            return status;
        }

        public Int32 GetControllerBaudRate(String DeviceKey, ref Int32 BaudRate)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.GetControllerBaudRate(ref BaudRate);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 SkipFactoryResetParameters(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.SkipFactoryResetParameters();
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 AddFactoryResetParameters(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.AddFactoryResetParameters();
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }
        #region FAVOURITENENU
        public Int32 GetFavouriteFileList(out ObservableCollection<FavouriteFileInfo> projectList)
        {
            return this.mFavouriteFileMgr.GetFavouriteFileList(out projectList);
        }

        public Int32 SetFavouriteFileList(string projectName, string projectPath, string name1, out ObservableCollection<FavouriteFileInfo> projectList)
        {
            return this.mFavouriteFileMgr.SetFavouriteFileList(projectName, projectPath, name1, out projectList);
        }

        public Int32 RemoveFavouriteFile(string projectName, string projectPath, string name1)
        {
            return this.mFavouriteFileMgr.RemoveFavouriteFile(projectName, projectPath, name1);
        }
        #endregion

        /// <summary>
        /// Always returns 0 and leaves Name1 unchanged.
        /// </summary>
        public Int32 GetDeviceType(ref Int32 Name1)
        {
            return 0;
        }

        public Int32 GetSkipParameterlist(String DeviceKey, ref List<String> AttributeNames)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.GetSkipParameterlist(ref AttributeNames);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public void setUpdatedReadValueStatus(string DeviceKey, bool value)
        {
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                result = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    device.setUpdatedReadValueStatus(value);
                }
            }
        }

        public void setParameterCollectionModificationStatus(string DeviceKey, bool value)
        {
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                result = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    device.setParameterCollectionModificationStatus(value);
                }
            }
        }
        public Int32 ISDeviceChanged(String DeviceKey, ref Boolean DeviceStatus)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.ISDeviceChanged(ref DeviceStatus);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        public Int32 GetPasswordProtectionStatus(out Boolean ISPwdProtected)
        {
            Int32 status = 0;
            ISPwdProtected = false;
            if (mSettings != null)
            {
                status = mSettings.GetPasswordProtectionStatus(out ISPwdProtected);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 AddCheckSumValue(String DeviceKey,String ConfigFilePath)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                status = getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status= device.AddCheckSumValue(ConfigFilePath);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }

        #region PrintingFeature

        public String GetName2FromProductConfigFor(String Name0, String Name1,String Name3)
        {
            String name2 = "";
            if (mProductConfig != null)
            {
                name2 = mProductConfig.GetName2FromProductConfigFor( Name0, Name1,Name3);
            }
            return name2;
        }
        public Dictionary<string,string> GetPrimaryInfoForPrint(String DeviceKey,Dictionary<String, String> ProductInfo)
        {
            IDevice device = null;
            Dictionary<string, string> primaryinfo = null;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                primaryinfo = device.GetPrimaryInfoForPrint(ProductInfo);
            }

            return primaryinfo;
        }
        public Dictionary<string,string> GetAccessoryInfoForPrint(String DeviceKey, Dictionary<String, String> ProductInfo)
        {
            IDevice device = null;
            Dictionary<string,string> accessoryinfo = null;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                accessoryinfo = device.GetAccessoryInfoForPrint(ProductInfo);
            }

            return accessoryinfo;
        }
        /// <summary>
        /// Returns null when the device is unknown or the language culture cannot be resolved. The
        /// en-US fallback runs only after a localised lookup returned null.
        /// </summary>
        public Object GetResourceObject(String DeviceKey, String Name)
        {
            Object image = null;
            String productSuitAssembly = string.Empty;
            IDevice device = null;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                mProductConfig.GetProductConfigInfo(device.GetName0(), "ASSEMBLY", "RESOURCEASSEMBLY", "VALUE", out productSuitAssembly);
                Assembly rAssembly = Assembly.Load(productSuitAssembly);
                ResourceManager resourceManger = null;
                resourceManger = new ResourceManager(productSuitAssembly + ".Properties.Resources", rAssembly);
                resourceManger.IgnoreCase = true;
                string language = string.Empty;
                if (GetDefaultLanguage(out language) == (int)Error.NONE)
                {
                    CultureInfo cultureInfo = null;
                    if (GetLanguageCulture(language, out cultureInfo) == (int)Error.NONE)
                    {
                        image = resourceManger.GetObject(Name, cultureInfo);

                        if (image == null)
                        {
                            image = resourceManger.GetObject(Name, new CultureInfo("en-US"));
                        }
                    }
                }
            }
            return image;
        }
        #endregion
        public Int32 StartHeartBeat(String DeviceKey, IController ICONTROLLER)
        {
            Int32 status = 0;
            IDevice device = null;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.StartHeartBeat(ICONTROLLER);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 StopHeartBeat(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.StopHeartBeat();
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetDependentParameterfromVisibility(string DeviceKey,String GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            int status = 0;
            DependantParameterCollection = new Dictionary<string, IParameter>();
            IDevice device = null;
            // Asserts that the key is not null or empty before the lookup; the assertion helper's
            // behaviour is defined elsewhere.
            ExceptionAndAssert.AssertEmptyOrNull(DeviceKey);
            getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.GetDependentParameterfromVisibility(GroupName, GroupParameterCollection, out DependantParameterCollection);
            }
            else
            {
                status=(int)Error.DEVICE_NOT_CREATED;
            }
            return status;
        }

        public Int32 GetFullCodeNumber(string DeviceKey, out string FullCodeNumber)
        {
            Int32 status = 0;
            IDevice device = null;
            FullCodeNumber = String.Empty;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.GetFullCodeNumber(out FullCodeNumber);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }

            return status;
        }

        /// <summary>
        /// Creates a device under DeviceKey when none exists, only to write the value. This is how
        /// discovery stores LASTCONNECTEDCONTROLLER.
        /// </summary>
        public Int32 SetXMLValue(String DeviceKey, String Value, String AttributeName, String Filepath)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(Value) && !String.IsNullOrEmpty(AttributeName) && !String.IsNullOrEmpty(Filepath))
            {
                getDevice(DeviceKey, ref device);
                if (device == null)
                {
                    createDevice(DeviceKey, ref device);
                }

                if (device != null)
                {
                    status = device.SetXMLValue(Value, AttributeName, Filepath);
                }
            }

            return status;
        }
        public Int32 GetPVVersionList(String Name0,String Name1, String CodeNumber, out String[] Name5)
        {
            int status = 0;
            Name5 = new string[0];

            if (!String.IsNullOrEmpty(Name1) && !String.IsNullOrEmpty(CodeNumber))
            {
                status = this.mProductConfig.GetPVVersionList(Name0, Name1, CodeNumber, out Name5);
            }

            return status;
        }

        public Int32 GetPVVersion(String Name0, String Name1, String CodeNumber, String SW, out String[] Name5)
        {
            int status = 0;
            Name5 = new string[0];

            if (!String.IsNullOrEmpty(Name1) && !String.IsNullOrEmpty(CodeNumber))
            {
                status = this.mProductConfig.GetPVVersion(Name0,Name1, CodeNumber, SW, out Name5);
            }

            return status;
        }

        public Int32 GetERCName2andName4(String Name0, String Name1,String Name3, String Name5,
                         out String Name2, out String Name4)
        {
            Int32 status = 0;
            Name2 = string.Empty;
            Name4 = string.Empty;
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name5))
            {
                status = mProductConfig.GetERCName2andName4(Name0, Name1, Name3, Name5, out Name2, out Name4);
            }

            return status;
        }
        public Boolean CheckSupportedController(
         String Name0, String Name1, String Name2,
         String Name3, String Name4)
        {
            Boolean status = false;
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name4))
            {
                status = mProductConfig.CheckSupportedController(Name0, Name1, Name2, Name3, Name4);
            }

            return status;
        }
        public Int32 GetName2ByName013(
         String Name0, String Name1, String Name3, out String[] Name2)
        {
            Name2 = null;
            Int32 status = 0;
            if (mProductConfig != null)
            {
                status = mProductConfig.GetName2ByName013(Name0, Name1, Name3, out Name2);
            }
            return status;
        }

        public Int32 GetName4ByName0123(
         String Name0, String Name1, String Name2,
         String Name3, out String[] Name4)
        {
            Name4 = null;
            Int32 status = 0;
            if (mProductConfig != null)
            {
                status = mProductConfig.GetName4ByName0123(
                Name0, Name1, Name2, Name3, out Name4);
            }
            return status;
        }

        /// <summary>
        /// Name1 is the first code number's text, except for EKC22x, which uses the header's
        /// application type. An empty code number list throws.
        /// </summary>
        private void getName1ForCDF(string name0, CdfModels.Header headerInfo, out string Name1)
        {
            List<CdfModels.CodeNumbers> codenum = headerInfo.CodeNumbers;
            Name1 = codenum[0].Text;

            if (name0 == "EKC22x")
            {
                Name1 = headerInfo.AppType;
            }
        }

        /// <summary>
        /// The PV version is the last comma-separated field of the description, trimmed. Example:
        /// "ABC, v1, PV03" gives "PV03".
        /// </summary>
        private String parsePVVersionFromDescription(String Description)
        {
            String[] descArray = Description.Split(new char[] { ',' });
            return descArray[descArray.Length - 1].Trim();
        }

        /// <summary>
        /// Checks a CDF file's code number and software version against the versions allowed in
        /// ProductConfig.xml, then parses it. A version mismatch does not stop parsing; it is
        /// passed to the parser as a flag.
        /// </summary>
        public Int32 OpenCDFFile(String DeviceKey, String filePath)
        {
            String codeNumWithSW = string.Empty;
            Int32 status;
            String[] code_string = null;
            String[] version_encrypt_string = null;
            String[] encrypt_string = null;
            List<String> validVersionCode = new List<String>();
            var cdfHeaderParserUtils = new CdfHeaderParserUtils();
            var cdfParser = new CdfParserUtils();
            CdfModels.Header headerInfo = null;
            CdfModels.CDFFileParser cdfFileParser = default(CdfModels.CDFFileParser);
            status = cdfHeaderParserUtils.GetHeaderInfo(filePath, out headerInfo, out cdfFileParser);
            if (status == (int)Error.NONE && headerInfo != null)
            {
                string swVersion;
                String Name1, CodeNumber, Description, Name0, configPath;

                // The header version is an integer with two implied decimals. Example: 123 gives
                // "1.23", 5 gives "0.05". Versions of 1000 and above keep an unpadded minor part:
                // 1005 gives "10.5".
                Int32 val = headerInfo.SWVersion / 100;

                swVersion = val.ToString();
                if (swVersion.Length == 1)
                {
                    val = headerInfo.SWVersion % 100;
                    swVersion = swVersion + "." + val.ToString("00");
                }
                else
                {
                    val = headerInfo.SWVersion % 100;
                    swVersion = swVersion + "." + val.ToString();
                }

                Description = headerInfo.Description.ToString();
                configPath = Constants.AppDataPath + "\\ProductConfig.xml";
                Name0 = cdfHeaderParserUtils.getName0FromDescription(Description, headerInfo.AppFamilyName);

                // CRO families are handled by their own branch below, which adds the PV suffix.
                if (Name0 == "EKF" || Name0 == "EKE-100" || Name0 == "EKE-110" || Name0 == "EKC22x")
                {
                    List<CdfModels.CodeNumbers> codenum = headerInfo.CodeNumbers;
                    CodeNumber = codenum[0].CodeNumber;
                    codeNumWithSW = CodeNumber + "-" + swVersion;
                    getName1ForCDF(Name0, headerInfo, out Name1);
                    status = this.mProductConfig.GetAKCCSWVerion(Name0, Name1, configPath, out code_string, out version_encrypt_string, out encrypt_string);
                }
                else if (Name0 == "EIM")
                {
                    // EIM files are rejected with this status, and the second stage is skipped.
                    status = (int)Error.INVALID_PARAMETERCOLLECTION;
                }
                else
                    if (Name0 == "AK-CC55" || Name0 == "AK-CC25")
                {
                    // AK-CC files are identified by name plus description plus version, e.g.
                    // "N-D-1.23".
                    codeNumWithSW = headerInfo.Name.ToString() + "-" + headerInfo.Description.ToString() + "-" + swVersion;
                    String Name = headerInfo.AppType;
                    status = this.mProductConfig.GetAKCCSWVerion(Name0, Name, configPath, out code_string, out version_encrypt_string, out encrypt_string);
                }
                else if (Constants.CROControllerFamilies.Contains(Name0))
                {
                    List<CdfModels.CodeNumbers> codenum = headerInfo.CodeNumbers;
                    getName1ForCDF(Name0, headerInfo, out Name1);
                    String pvVersion = parsePVVersionFromDescription(headerInfo.Description);

                    codeNumWithSW = codenum[0].CodeNumber + "-" + swVersion + "_" + pvVersion;

                    status = this.mProductConfig.GetAKCCSWVerion(Name0, Name1, configPath, out code_string, out version_encrypt_string, out encrypt_string);
                }
            }

            if (status == (int)Error.NONE && headerInfo != null)
            {
                bool flag;
                String Description, Name0;
                if (code_string != null && code_string.Length != 0)
                {
                    for (int i = 0; i < code_string.Length; i++)
                    {
                        // A semicolon list expands into one allowed entry per version, each paired
                        // with the same code. CRO families also append "_" plus the encryption
                        // tag.
                        if (version_encrypt_string[i].Contains(";"))
                        {
                            String[] verEncr_List = version_encrypt_string[i].Split(new char[] { ';' });
                            foreach (string verCode in verEncr_List)
                            {
                                String verWithCode = String.Empty;
                                if (Constants.CROControllerFamilies.Contains(headerInfo.AppFamilyName))
                                {
                                    verWithCode = verCode + "-" + code_string[i] + "_" + encrypt_string[i];
                                }
                                else
                                {
                                    verWithCode = verCode + "-" + code_string[i];
                                }

                                validVersionCode.Add(verWithCode);
                            }
                        }
                        else
                            if (Constants.CROControllerFamilies.Contains(headerInfo.AppFamilyName))
                        {
                            validVersionCode.Add(version_encrypt_string[i] + "-" + code_string[i] + "_" + encrypt_string[i]);
                        }
                        else
                        {
                            validVersionCode.Add(version_encrypt_string[i] + "-" + code_string[i]);
                        }
                    }
                }

                // Case-insensitive exact match of "code-version" against the allowed entries.
                flag = (validVersionCode.FindIndex(x => x.ToUpper() == codeNumWithSW.ToUpper()) != -1);

                Description = headerInfo.Description.ToString();
                Name0 = cdfHeaderParserUtils.getName0FromDescription(Description, headerInfo.AppFamilyName);

                String configAssembly;
                status = this.mProductConfig.GetProductConfigInfo(Name0, "ASSEMBLY", "CONFIGASSEMBLY", "VALUE", out configAssembly);

                if (status == (int)Error.NONE)
                {
                    if (Name0 == "AK-CC55" || Name0 == "AK-CC25")
                    {
                        // AK-CC files are parsed by a configuration manager loaded by type name
                        // from the product config. Type.GetType with true throws if the type
                        // cannot be found.
                        status = (Activator.CreateInstance(Type.GetType(configAssembly, true)) as IDYConfigurationMgr).OpenCDFFile(filePath, flag);
                    }
                    else
                    {
                        status = cdfParser.ParseCdfFile(flag, filePath, Name0);
                    }
                }
            }

            return status;
        }

        public Int32 ReadRPCActiveAlarms(String DeviceKey, out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            int status = 0;
            IDevice device = null;
            RPCActiveAlarms = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);

                if (device != null)
                {
                    status = device.ReadRPCActiveAlarms(out RPCActiveAlarms);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            return status;
        }

        public Int32 ReadRPCHistoryAlarms(String DeviceKey, out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            int status = 0;
            IDevice device = null;
            RPCHistoryAlarms = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);

                if (device != null)
                {
                    status = device.ReadRPCHistoryAlarms(out RPCHistoryAlarms);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            return status;
        }

        public Int32 ReadCDFFileinRPC(String DeviceKey, ref String FilePath)
        {
            int status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);

                if (device != null)
                {
                    status = device.ReadCDFFileinRPC(ref FilePath);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }

            return status;
        }

        public Int32 ResetActiveAlarms(String DeviceKey)
        {
            int status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);

                if (device != null)
                {
                    status = device.ResetActiveAlarms();
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }

            return status;
        }
        /// <summary>
        /// All five lists are null on failure, not empty.
        /// </summary>
        public Int32 GetManualIOInfoList(String DeviceKey, out String[] AnalogInputList, out String[] AnalogOutputList, out String[] DigitalInputList, out String[] DigitalOutputList, out String[] VirtualList)
        {

            int status = 0;
            IDevice device = null;
            AnalogInputList = null;
            AnalogOutputList = null;
            DigitalInputList = null;
            DigitalOutputList = null;
            VirtualList = null;
            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetManualIOInfoList(out AnalogInputList, out AnalogOutputList, out DigitalInputList, out DigitalOutputList, out VirtualList);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 SetName1(String DeviceKey, String Name)
        {
            Int32 status = 0;
            IDevice device = null;
            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);

                if (device != null)
                {
                    device.SetName1(Name);
                    status = (int)Error.NONE;
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }

            return status;
        }

        public Int32 WriteAKCCSpecificValue(String DeviceKey, Int32 PNU, Int32 ParameterValue)
        {
            int status = 0;
            IDevice device = null;
            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.WriteAKCCSpecificValue(PNU, ParameterValue);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetServiceAndTestOnlyParameters(String DeviceKey, out ArrayList relationList)
        {
            int status = 0;
            IDevice device = null;
            relationList = null;
            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.getServiceAndTestOnlyParameters(out relationList);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetParameterRelationList(String DeviceKey, out ArrayList relationList)
        {
            int status = 0;
            IDevice device = null;
            relationList = null;
            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.getParameterRelationList(out relationList);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 RemoveAllSpecialpollingParameter(String DeviceKey)
        {
            Int32 status = 0;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.RemoveAllSpecialpollingParameter();
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }

            return status;
        }

        public Int32 EnumVisibilityEval(String deviceKey, String parameterKey, float value, String rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<String> enumVisibility)
        {
            Int32 status = 0;
            enumVisibility = null;
            IDevice device = null;

            if (!String.IsNullOrEmpty(deviceKey))
            {
                getDevice(deviceKey, ref device);
                if (device != null)
                {
                    status = device.EnumVisibilityEval(parameterKey, value, rule, WriteParameterCollection, out enumVisibility);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }

            return status;
        }

        /// <summary>
        /// Always returns 0 and leaves all arguments unchanged.
        /// </summary>
        public Int32 GetColumnNamesOnLanguages(ref String GroupName, ref String Name, ref String Enum, ref String Help)
        {
            Int32 status = 0;

            return status;
        }

        /// <summary>
        /// The device is looked up by file path, so the project must already be open.
        /// </summary>
        public Int32 Convertsettingfile(String Name0, String Name1, String Name2, String Name3, String Name4, String SelectedSW,
            String SelectedCN, String Filepath, ref Dictionary<string, IParameter> ParameterCollection, 
            out List<String> DiffParameterKeysList)
        {
            Int32 status = 0;
            DiffParameterKeysList = null;
            IDevice device = null;

            status = getDevice(Filepath, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.Convertsettingfile(Name0, Name1, Name2, Name3, Name4, SelectedSW, SelectedCN, Filepath, ref ParameterCollection, out DiffParameterKeysList);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetAppTypeByName13(String Name0, String Name1, String Name3, out String AppType)
        {
            AppType = null;
            Int32 status = 0;
            if (mProductConfig != null)
            {
                status = mProductConfig.GetAppTypeByName13(Name0, Name1, Name3, out AppType);
            }

            return status;
        }

        public Int32 ReadCDFHeaderInfo(String DeviceKey, String FileName, out HeaderInfo HeaderInfo)
        {
            HeaderInfo = new HeaderInfo();

            var cdfHeaderParserUtils = new CdfHeaderParserUtils();
            CdfModels.Header headerInfo = null;
            Int32 status = cdfHeaderParserUtils.ReadHeaderInfo(FileName, out headerInfo);
            if (status == (int)Error.NONE && headerInfo != null)
            {
                HeaderInfo.AppType = headerInfo.AppType;
                HeaderInfo.SWVersion = headerInfo.SWVersion;
                HeaderInfo.Description = headerInfo.Description;
                HeaderInfo.Name = headerInfo.Name;
            }

            return status;
        }

        public Int32 GetOpenCDFLocation(out String OpenCDFLocation)
        {
            Int32 status = 0;
            OpenCDFLocation = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetOpenCDFLocation(out OpenCDFLocation);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetOpenFileLocation(out String OpenFileLocation)
        {
            Int32 status = 0;
            OpenFileLocation = String.Empty;
            if (mSettings != null)
            {
                status = mSettings.GetOpenFileLocation(out OpenFileLocation);
            }
            else
            {
                status = (int)Error.SETTINGS_NOT_CREATED;
            }

            return status;
        }

        public Int32 OpenBinaryFile(String FileName, out FirmwareData FirmwareData,out String CDFFilePath)
        {
            FirmwareData = null;
            CDFFilePath = string.Empty;
            BinaryParserUtils BinParser = new BinaryParserUtils();
            Int32 status = BinParser.ReadBinaryFile(FileName, out FirmwareData, out CDFFilePath);
            return status;
        }

        /// <summary>
        /// Filename is used as the device key. For an unknown key the getDevice error code is
        /// returned.
        /// </summary>
        public Int32 WriteFirmwareFile(String Filename, FirmwareData FirmwareData, IController Controller)
        {
            Int32 status = 0;
            IDevice device = null;
            status = getDevice(Filename, ref device);
            if (device != null)
            {
                status = device.WriteFirmwareFile(FirmwareData, Controller);
            }
            return status;
        }
        public Int32 GetERCActiveAlarms(String DeviceKey, out Int32 AlarmValue)
        {
            Int32 status = 0;
            IDevice device = null;
            AlarmValue = 0;
            status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.GetERCActiveAlarms(out AlarmValue);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        public Int32 GetMainSwitchONStatus(String Name0, String Name1, out Boolean IsVisible, out Boolean IsWrite)
        {
            Int32 status = 0;
            IsVisible = false;
            IsWrite = false;
            if (mProductConfig != null)
            {
                status = mProductConfig.GetMainSwitchONStatus(Name0, Name1, out IsVisible, out IsWrite);
            }

            return status;
        }

        public Int32 WriteMainSwitchONStatus(String Name0, String Name1,Boolean IsVisible, Boolean IsWrite)
        {
            Int32 status = 0;
          
            if (mProductConfig != null)
            {
                status = mProductConfig.WriteMainSwitchONStatus(Name0, Name1, IsVisible, IsWrite);
            }

            return status;
        }

        public Int32 OpenEETBinaryFile(String FileName, out FirmwareData FirmwareData, out String RealyType, out String CDFFilePath)
        {
            FirmwareData = null;
            RealyType = String.Empty;
            CDFFilePath = string.Empty;
            BinaryParserUtils BinParser = new BinaryParserUtils();
            Int32 status = BinParser.ReadEETBinaryFile(FileName, out FirmwareData, out RealyType, out CDFFilePath);
            return status;
        }
        public Int32 WriteEETFirmware(String Filename, FirmwareData FirmwareData, IController Controller)
        {

            IDevice device = null;
            Int32 status = getDevice(Filename, ref device);
            if (device != null)
            {
                status = device.WriteEETFirmware(FirmwareData, Controller);
            }
            return status;
        }

        public Int32 WriteEKE100Firmware(String Filename, FirmwareData FirmwareData, IController Controller)
        {

            IDevice device = null;
            Int32 status = getDevice(Filename, ref device);
            if (device != null)
            {
                status = device.WriteEKE100Firmware(FirmwareData, Controller);
            }
            return status;
        }

        public Int32 OpenEKE100ZipFile(String DeviceKey, String FilePath, out FirmwareData firmwareData)
        {
            IDevice device = null;
            Int32 status = getDevice(DeviceKey, ref device);
            firmwareData = null;
            if (device != null)
            {
                status = device.OpenEKE100ZipFile(FilePath, out firmwareData);
            }

            return status;
        }

        public Int32 CheckMainSwitchONStatus(String DeviceKey)
        { 
        
            IDevice device = null;
            Int32 status = getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.CheckMainSwitchONStatus();
            }

            return status;
        
        }

        public Int32 GetVisibilityParameterList(String DeviceKey, out Dictionary<String, IParameter> VisibilityParameterList)
        {
            VisibilityParameterList = new Dictionary<string, IParameter>();
            IDevice device = null;
            Int32 status = getDevice(DeviceKey, ref device);
            if (device != null)
            {
                status = device.GetVisibilityParameterList(out VisibilityParameterList);
            }

            return status;
        }

        public Int32 GetControllerInfo(out ObservableCollection<Controllers> ControllerCollection)
        {
            Int32 status = 0;
            ControllerCollection = new ObservableCollection<Controllers>();
            if (mProductConfig != null)
            {
                status = this.mProductConfig.GetControllerInfo(out ControllerCollection);
            }

            return status;
        }

        public Int32 CreateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection)
        {
            Int32 status = 0;
            if (mProductConfig != null)
            {
                status = this.mProductConfig.CreateControllerSettingFile(ControllerCollection);
            }

            return status;
        }

        public Int32 UpdateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection)
        {
            Int32 status = 0;
            if (mProductConfig != null)
            {
                status = this.mProductConfig.UpdateControllerSettingFile(ControllerCollection);
            }

            return status;
        }

        public Int32 UpdateAutomationDataParse(String DeviceKey, ref Boolean IsAutomationParse)
        {
            IDevice device = null;

            Int32 status = getDevice(DeviceKey, ref device);
            if (status == (int)Error.NONE && device != null)
            {
                status = device.UpdateAutomationDataParse(ref IsAutomationParse);
            }
            else
            {
                status = (int)Error.DEVICE_NOT_CREATED;
            }

            return status;
        }

        /// <summary>
        /// Returns 0 with a null info when Init did not reach the step that creates the details
        /// object.
        /// </summary>
        public Int32 GetConnectedDeviceInfo_DeviceConnected(out ConnectedDeviceInfo ConnectedDeviceInfo)
        {
            Int32 status = 0;
            ConnectedDeviceInfo = null;
            if (mconnectedControllerDetails != null)
            {
                status = mconnectedControllerDetails.GetConnectedDeviceInfo(out ConnectedDeviceInfo);
            }
            return status;
        }

        /// <summary>
        /// Throws if Init did not create the details object.
        /// </summary>
        public void ResetConnectedDeviceInfo()
        {
            mconnectedControllerDetails.ResetConnectedDeviceInfo();
        }
        public Int32 SetConnectedDeviceInfo_DeviceConnected(String productInfo)
        {
            Int32 status = 0;
            if (mconnectedControllerDetails != null)
            {
                status = mconnectedControllerDetails.SetConnectedDeviceInfo(productInfo);
            }

            return status;
        }

        public void UpdateConnectedInfoAddress(String address)
        {
            this.mconnectedControllerDetails.UpdateConnectedInfoAddress(address);
        }

        public Int32 AppendModbusSettingInSettingFile(String FilePath)
        {
            Int32 status = (int)Error.SETTINGS_FILE_IS_INVALID;
            if (mSettings != null)
            {
                status = mSettings.AppendModbusSettingInSettingFile(FilePath);
            }

            return status;
        }

        public Int32 AppendModbusSettingFORAKCC25InSettingFile(String FilePath)
        {
            Int32 status = (int)Error.SETTINGS_FILE_IS_INVALID;
            if (mSettings != null)
            {
                status = mSettings.AppendModbusSettingFORAKCC25InSettingFile(FilePath);
            }

            return status;
        }
        #region private

        /// <summary>
        /// For each product, lists its distinct database names with nulls removed. Products whose
        /// lookup fails are left out of the map. A product name repeated in the input throws on
        /// Add.
        /// </summary>
        private void getProductsItems(String[] products, out Dictionary<string, string[]> ProductList)
        {
            ProductList = new Dictionary<String, String[]>();
            String[] databaseItems;
            for (Int32 loop = 0; loop < products.Count(); loop++)
            {
                if (mProductConfig.GetProductConfigInfos(products[loop].ToString(), "DATABASE", "DATABASE", out databaseItems) == (int)Error.NONE)
                {
                    databaseItems = new HashSet<String>(databaseItems).ToArray();

                    databaseItems = databaseItems.Where(x => x != null).ToArray();
                    ProductList.Add(products[loop].ToString(), databaseItems);
                }
            }
        }

        public Int32 GetCreateNewProductsList(out Dictionary<String, String[]> ProductList)
        {
            Int32 Status = (int)Error.NONE;

            ProductList = new Dictionary<String, String[]>();
            String[] products;
            if (mProductConfig.GetCreateNewProducts(out products) == (int)Error.NONE)
            {
                this.getProductsItems(products, out ProductList);
                Status = (int)Error.NONE;
            }

            return Status;
        }
        #endregion
        public Int32 getControllerValues(String DeviceKey, IController ICONTROLLER, ref Dictionary<String, IParameter> mDeviceParameterCollection)
        {

            Int32 status;
            IDevice device = null;

            if (!String.IsNullOrEmpty(DeviceKey))
            {
                getDevice(DeviceKey, ref device);
                if (device != null)
                {
                    status = device.getControllerValues(ICONTROLLER, ref mDeviceParameterCollection);
                }
                else
                {
                    status = (int)Error.DEVICE_NOT_CREATED;
                }
            }
            else
            {
                status = (int)Error.INVALID_DEVICE_KEY;
            }

            return status;
        }
        /// <summary>
        /// Bluetooth counterpart of DeviceIdentification. It handles the single controller reported
        /// by the BLE singleton on socket "0". The advertised name is mapped to a Name0 through
        /// NameZeroDictForBLE. Success means at least one name was collected.
        /// </summary>
        public Int32 BleDeviceIdentification(out string[] Name0, out string[] Name1, out string[] Name2, out string[] Name3, out string[] Name4, out string[] Name5, out string[] CommName, out string[] ProtocolName, out string[] CommPort, out string[] CommId)
        {
            String settingspath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";
            String commMode = "BluetoothLE";
            String protocolType = "Bluetooth";
            String[] commid = new string[] { "0" };
            Name0 = new string[1];
            Name1 = new string[1];
            Name2 = new string[1];
            Name3 = new string[1];
            Name4 = new string[1];
            Name5 = new string[1];
            CommName = new string[1];
            ProtocolName = new string[1];
            CommPort = new string[1];
            CommId = new string[1];
            List<String> nameZero = new List<String>();
            List<String> nameOne = new List<String>();
            List<String> nameTwo = new List<String>();
            List<String> nameThree = new List<String>();
            List<String> nameFour = new List<String>();
            List<String> nameFive = new List<String>();
            List<String> communicationName = new List<String>();
            List<String> protocolName = new List<String>();
            List<String> commObj = new List<String>();
            List<String> deviceKey = new List<String>();
            string nameZero_From_BLE = BluetoothLE.GetInstance().nameZero;
            String NameZero = nameZero_From_BLE;
            if (String.IsNullOrEmpty(nameZero_From_BLE))
            {
                return (int)Error.INVALID_PRODUCT_NAME;
            }
            // Every key contained in the advertised name is applied in turn, so the last match in
            // the dictionary's order wins.
            foreach (KeyValuePair<string, string> kvp in Constants.NameZeroDictForBLE.Where(kvp => NameZero.Contains(kvp.Key)))
            {
                NameZero = kvp.Value;
            }
  
            string socketID = commid[0].ToString();
            int validateStatus = this.BleValidateDeviceIdentification(NameZero, out String commPortName, out IDevice device, out ICommObject objIcommObject, out String devicekey, socketID);
            System.Threading.Thread.Sleep(2);
            // The key is rebuilt here. Products outside the ERC/EET list get an empty key from the
            // validator, and it is overwritten here.
            devicekey = NameZero + commid[0].ToString();
            if (validateStatus == (int)Error.NONE && device != null)
            {
                // The Init status is ignored; identification proceeds even if it failed.
                device.Init(NameZero, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, mLogFile, mProductConfig, mSettings, mMapMgr, mUser, mHelpMgr, mProjectMgr);
                commid[0] = "0";
                String outputValue = String.Empty;
                device.SetCommObject(commid[0].ToString(), ref objIcommObject);
                Int32 status = device.BleDeviceIdentification(NameZero, commMode, protocolType, commid[0].ToString(), ref outputValue);

                if (status == (int)Error.NONE)
                {
                    if (!String.IsNullOrEmpty(outputValue))
                    {
                        String[] productInfo = outputValue.Split('/');
                        device.SetName0(productInfo[0].ToString());
                        device.SetName1(productInfo[1].ToString());
                        device.SetName2(productInfo[5].ToString());
                        device.SetName3(productInfo[6].ToString());
                        device.SetName4(productInfo[7].ToString());
                        device.SetDeviceKey(devicekey);
                        nameZero.Add(productInfo[0].ToString());
                        nameOne.Add(productInfo[1].ToString());
                        nameTwo.Add(productInfo[5].ToString());
                        nameThree.Add(productInfo[6].ToString());
                        nameFour.Add(productInfo[7].ToString());
                        ProjectInfo projectInfoName5 = new ProjectInfo();
                        projectInfoName5.Name0 = nameZero[0].ToString();
                        projectInfoName5.Name1 = nameOne[0].ToString();
                        projectInfoName5.Name2 = nameTwo[0].ToString();
                        projectInfoName5.Name3 = nameThree[0].ToString();
                        projectInfoName5.Name4 = nameFour[0].ToString();
                        getName5(NameZero, projectInfoName5, ref nameFive, ref device);
                        communicationName.Add(commMode.ToString());
                        protocolName.Add(protocolType.ToString());
                        commObj.Add(commid[0].ToString());

                        // The record lists comm mode, protocol and socket twice, around the
                        // product names, in the layout SetConnectedDeviceInfo parses.
                        outputValue = nameZero[0].ToString() + "/" + nameOne[0].ToString() +
                                    "/" + communicationName[0].ToString() +
                                    "/" + protocolName[0].ToString() + "/" + commObj[0].ToString() +
                                    "/" + nameTwo[0].ToString() + "/" + nameThree[0].ToString() +
                                    "/" + nameFour[0].ToString() + "/" + nameFive[0].ToString() +
                                    "/" + communicationName[0].ToString() + "/" + protocolName[0].ToString() +
                                    "/" + commObj[0].ToString();
                        if (mconnectedControllerDetails.SetConnectedDeviceInfo(outputValue) == (int)Error.NONE)
                        {
                            ConnectedDeviceInfo projectinfo;
                            mconnectedControllerDetails.GetConnectedDeviceInfo(out projectinfo);
                            this.SetXMLValue(projectinfo.DeviceKey, projectinfo.Name0, "LASTCONNECTEDCONTROLLER", settingspath);
                        }
                    }
                }
                else
                {
                    device.SetDeviceKey(devicekey);
                    System.Threading.Thread.Sleep(500);
                    this.CloseDevice(devicekey);
                    System.Threading.Thread.Sleep(6000);
                }
            }
            Name0 = nameZero.ToArray();
            Name1 = nameOne.ToArray();
            Name2 = nameTwo.ToArray();
            Name3 = nameThree.ToArray();
            Name4 = nameFour.ToArray();
            Name5 = nameFive.ToArray();
            CommName = communicationName.ToArray();
            ProtocolName = protocolName.ToArray();
            CommPort = commObj.ToArray();
            // deviceKey is never filled in this method, so CommId is always an empty array.
            CommId = deviceKey.ToArray();
            return this.getDeviceResult(Name0);
        }
        /// <summary>
        /// Resolves Name5 from the product config for ERC11X, EET and ERC21X; "PV--" marks a failed
        /// lookup. Other products get "Not Used" and their device's Name5 is not set.
        /// </summary>
        private void getName5(String NameZero, ProjectInfo projectInfo, ref List<string> lName5, ref IDevice objIdevice)
        {
            if ((NameZero.ToUpper() == "ERC11X") || (NameZero.ToUpper() == "EET") || (NameZero.ToUpper() == "ERC21X"))
            {
                String name5;
                if (this.mProductConfig.GetName5FromProdcutConfig(projectInfo.Name0, projectInfo.Name1, projectInfo.Name2, projectInfo.Name3, projectInfo.Name4, out name5) == (int)Error.NONE)
                {
                    objIdevice.SetName5(name5);
                    lName5.Add(name5);
                }
                else
                {
                    lName5.Add("PV--");
                    objIdevice.SetName5("PV--");
                }
            }
            else
            {
                lName5.Add("Not Used");
            }
        }
        private int getDeviceResult(String[] Name0)
        {
            int status;
            if (Name0.Length != 0)
            {
                status = (int)Error.NONE;
            }
            else
            {
                status = (int)Error.INVALID_PRODUCT_NAME;
            }
            return status;
        }
        /// <summary>
        /// Registers or reuses the BLE device. Only ERC11X, ERC21X and EET get a key of Name0 plus
        /// socket. Other names leave the key empty, so createDevice refuses them and the status is
        /// DEVICE_NOT_CREATED.
        /// </summary>
        private Int32 BleValidateDeviceIdentification(String nameZero, out string commport, out IDevice objIDevice, out ICommObject objIcommObject, out String deviceKey, String VCPCommPort = null)
        {
            commport = String.Empty;
            deviceKey = String.Empty;
            objIcommObject = null;
            Int32 status;
            IDevice device = null;
            string devicekey = string.Empty;
            if (this.mSettings != null)
            {
                if ((nameZero.ToUpper() == "ERC11X") || (nameZero.ToUpper() == "ERC21X") || (nameZero.ToUpper() == "EET"))
                {
                    if (VCPCommPort != null)
                    {
                        devicekey = nameZero + VCPCommPort;
                        commport = VCPCommPort;
                    }
                }
                status = getDevice(devicekey, ref device);
                if (status != (int)Error.NONE)
                {
                    status = createDevice(devicekey, ref device);
                }
                deviceKey = devicekey;
            }
            else
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, "Failed in deviceMgr-BleValidateDeviceIdentification");
                status = (Int32)Error.INIT_ENGINE_FAILED;
            }
            objIDevice = device;
            return status;
        }
    }
}
