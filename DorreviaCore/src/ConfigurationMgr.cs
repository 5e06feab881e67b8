/*
 * Coordinates one controller's parameter set for the rest of the program. It opens or creates
 * configuration files, keeps a master dictionary of parameters, and stores favourites in a
 * per-family XML file under the common application data folder. Most device work is forwarded to a
 * device-specific manager that Init creates by reflection. Callers queue parameters into read,
 * special-polling and write collections; StartReadWriteEngine then runs ReadWriteEngine on its own
 * thread, which polls the device in cycles chosen by product family, copies the values into the
 * master dictionary, sends pending writes and reports through IController callbacks.
 * StopReadWriteEngine and the engine thread share the lock-guarded EngineRunning and StopEngine
 * flags and a ManualResetEvent that cuts the wait between cycles short. Init must run first,
 * because it creates the collections and the device manager that the other methods rely on.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Dorrevia.Framework;
using static Dorrevia.Framework.AKCCBackup;
using static Dorrevia.Framework.Constants;
using Dorrevia.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorrevia.Core
{
    /// <summary>
    /// Many members only forward to the device-specific manager in mDYConfigMgr. The ones with
    /// logic of their own are the favourites XML handling, the file metadata parsing, the parameter
    /// search and the threaded read/write engine with its write helpers.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public class ConfigurationMgr : Base2, IConfigurationMgr
    {
        /// <summary>
        /// Status set when the engine is stopped on request
        /// </summary>
        private const int ENGINESTOP_REQUESTED = -217;

        /// <summary>
        /// Status returned when the collection to read is empty
        /// </summary>
        private const int READCOLLECTION_EMPTY = 2;

        // added a private object for locking
        private readonly object mEngineRunningLock = new object();

        // added a private object for locking
        private readonly object mStopEngineLock = new object();

        // Declare a BLE object
        private readonly BluetoothLE BleObj = BluetoothLE.GetInstance();

        /// <summary>
        /// Data-access manager passed to Init. It supplies parameter lists (plain, per user, quick
        /// setup strings and convert-setting lists) and receives the SetNameN updates once the
        /// device manager exists.
        /// </summary>
        private IDAMgr mDAMgr;      // DA Mgr
        /// <summary>
        /// Created by Init through reflection from the class name in the product configuration and
        /// null until then. Some forwarders check it and return CORE_INVALID_INTERNALCONFIG or
        /// -100; others call it directly and need Init to have succeeded first.
        /// </summary>
        private IDYConfigurationMgr mDYConfigMgr;       // Device spcific configuration manager
        /// <summary>
        /// Master dictionary keyed by parameter name; the engine and the write paths copy device
        /// values into it. OpenConfiguration, CreateNewConfiguration, GetParameterList,
        /// SetParameterList, AutoReadParameterCollection and the favourites list methods replace
        /// the reference instead of merging. It is a plain Dictionary, and the engine's catch
        /// blocks restart a cycle when an enumeration fails with the 'Collection was modified'
        /// message.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection; // parameter collection
        /// <summary>
        /// Set only by CreateNewConfiguration. GetConfigName reports CORE_INVALID_CONFIGNAME while
        /// it is still empty, for example after a configuration was opened rather than created.
        /// </summary>
        private string mConfigName = string.Empty;      //configuration name
        /// <summary>
        /// Besides GetConfigFilePath, this value goes into SaveCollection for AKCC writes, is
        /// pushed to the device manager by SetDeviceKey, and is treated as a file path by
        /// UpdateDescription.
        /// </summary>
        private string mDeviceKey = string.Empty;       // Device key - path for file and com port for online controller
        /// <summary>
        /// Passed to the data-access manager when parameter lists are loaded, so the list reflects
        /// the current user; ChangeUser updates it together with the device manager.
        /// </summary>
        private string mUserName = string.Empty;        // Name of the parameter user
        /// <summary>
        /// Description of the open or newly created configuration. SaveConfigurationAsXML writes it
        /// into saved files and UpdateDescription changes it after editing the file.
        /// </summary>
        private string mDescription = string.Empty;
        /// <summary>
        /// Set through setChartIsOpenStatus. While true, the engine keeps reading on every pass
        /// even after the first full read, and it posts a 'Last read' status on each pass
        /// regardless of updatedReadValue.
        /// </summary>
        private bool mIsChartOpen;
        /// <summary>
        /// Set by controllerConnectionWhenGraphOpenedStatus. When true, the engine ends itself
        /// after the first completed read pass with EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE and
        /// clears this flag again.
        /// </summary>
        private bool mControllerConnectionWhileGraphOpened;
        /// <summary>
        /// Distinct group-column values of the master collection. createGroupList fills it lazily
        /// on the first isValidGroupName call and only when it is empty, so later changes to the
        /// master collection are not reflected.
        /// </summary>
        private List<string> mGroupList = new List<string>();
        /// <summary>
        /// Starts true. The engine posts a 'Last read' status only while this is true and the chart
        /// is closed, then clears it. setChartIsOpenStatus(false) sets it back; a failed slice read
        /// or the end of the first full read clears it.
        /// </summary>
        private bool updatedReadValue = true;
        /// <summary>
        /// Created afresh for each .cbk file in GetProductSpecificInfo to unpack the file when no
        /// SETTINGS.BCK extraction exists beside it yet.
        /// </summary>
        private ExtractCBK mExtractBCK;
        /// <summary>
        /// Filled by the engine for ERC11X devices whose Name4 is above 6 while Bluetooth LE is not
        /// connected; GetERCActiveAlarms returns the last value stored here.
        /// </summary>
        private int mERCAlarmValue;
        /// <summary>
        /// Re-armed at each engine start and cleared after the first 'Last read' post. Both
        /// branches that test it post the same status, so it only records whether that first post
        /// has happened in this run.
        /// </summary>
        private bool raiseFlag = true;
        /// <summary>
        /// Separate parameter set for the MPK family, loaded by StartHeartBeat. When non-empty,
        /// StartReadWriteEngine starts even with empty read and write lists, and the engine reads
        /// one non-read-only entry from it per pass.
        /// </summary>
        private Dictionary<string, IParameter> mMPK_ParameterCollection;

        /// <summary>
        /// Fetched on the first engine start and reused by later starts. Its Name0 decides whether
        /// the first-read tracking applies, and its Name4 is parsed for the ERC11X alarm check.
        /// </summary>
        private ConnectedDeviceInfo mConnectedDeviceInfo;

        /// <summary>
        /// Deserialised backup content of the last .cbk file handled by GetProductSpecificInfo;
        /// only its Header is read in this class.
        /// </summary>
        private BackupData objBCKFileParser
        {
            get;
            set;
        }
        /// <summary>
        /// Path of the SETTINGS.BCK file used for the last .cbk file, either produced by
        /// ParseCBKFile or found in the BCKFILE folder next to the .cbk file.
        /// </summary>
        private string mBCKFileName = string.Empty;


        /// <summary>
        /// Read Collection
        /// </summary>
        private ConcurrentDictionary<string, IParameter> mReadParameterCollection;

        /// <summary>
        /// write collection
        /// </summary>
        private ConcurrentDictionary<string, IParameter> mWriteParameterCollection;

        /// <summary>
        /// Special Polling List
        /// </summary>
        private ConcurrentDictionary<string, IParameter> mSpecialPollingParameterList;

        /// <summary>
        /// Thread For Read Write Engine
        /// </summary>
        private Thread mThreadReadWriteEngine;

        /// <summary>
        /// Read Write Engine is Running
        /// </summary>
        private bool mEngieRunning;

        /// <summary>
        /// Set by UpdateAutomationDataParse. While true, the engine loop skips its whole cycle
        /// body, including the device-change check, reads, writes and the timed wait, so it only
        /// rebuilds PNU buckets and watches StopEngine; slice loops already running also stop
        /// early.
        /// </summary>
        private bool mIsAutomationParse;

        /// <summary>
        /// True only while WriteEKE100Firmware runs. During that time the engine skips its cycle
        /// body just as it does for automation parsing, and the special-bucket read skips its
        /// ReadInstData call.
        /// </summary>
        private bool mIsEKE100FirmwareUpdate;

        /// <summary>
        /// Set by setAddReadParameterCompletionStatus and cleared by setChartIsOpenStatus(false) or
        /// after a graph-triggered first cycle. Together with mEnteredTheReadLoop it marks that a
        /// complete read of the requested parameters is under way.
        /// </summary>
        private bool mCompletionStatusOfAddReadParameter;

        /// <summary>
        /// Set at the top of a pass once the request is complete and either the chart is open, or
        /// the chart is closed and the connected family is in pnuSupportedFamilies before the first
        /// full read. It is cleared once the end of reading has been reported.
        /// </summary>
        private bool mEnteredTheReadLoop;

        /// <summary>
        /// Raise Event For Read Write Engine
        /// </summary>
        private readonly ManualResetEvent mManualResetEvent = new ManualResetEvent(initialState: false);

        /// <summary>
        /// Should Nstop Read Write Engine
        /// </summary>
        private bool mStopEngine;

        /// <summary>
        /// Cleared at each engine start. After the first full read with the chart closed the engine
        /// sets it; from then on the AKCC, bucket and generic read blocks skip reading unless the
        /// chart is open, and only writes continue.
        /// </summary>
        private bool mParameterCollectionModification;

        /// <summary>
        /// PNUs of the pending writes, filled by getPNUListForBulkWrite in master-collection order
        /// and split into consecutive runs by writeModbusBulkValues.
        /// </summary>
        private List<int> mReadPNUList = new List<int>();
        /// <summary>
        /// Scaled integer value to send for each PNU, keyed by the PNU as text; built together with
        /// mReadPNUList.
        /// </summary>
        private Dictionary<string, int> mDictValues = new Dictionary<string, int>();
        /// <summary>
        /// Maps each PNU string back to its parameter key, so writeModbusBulkValues can update the
        /// master and write collections after a bulk transfer.
        /// </summary>
        private Dictionary<string, string> mDictPNUKeys = new Dictionary<string, string>();

        /// <summary>
        /// Runs of consecutive read PNUs for EKE100, EKE110, EKF and EKC22x. updateReadPNUBuckets
        /// rebuilds it at the start of each pass and the bucket read consumes it once per pass.
        /// </summary>
        private List<List<int>> mReadPNUBuckets = new List<List<int>>();
        /// <summary>
        /// Runs of consecutive special-polling PNUs. It is not emptied after use, and
        /// updateSpecialPNUBuckets only replaces it when the special list has entries, so old runs
        /// remain until emptySpecialPNUBuckets clears them.
        /// </summary>
        private List<List<int>> mSpecialPNUBuckets = new List<List<int>>();

        /// <summary>
        /// Assigned only in Init from ISettings.GetDefaultLanguage; it stays empty when Init
        /// receives no settings object.
        /// </summary>
        private string mLanguage = string.Empty;
        


        /// <summary>
        /// Read by callers through IsReadWriteEngineRunning and written both by the engine thread
        /// and by StopReadWriteEngine, so every access goes through mEngineRunningLock.
        /// </summary>
        private bool EngineRunning
        {
            get
            {
                bool isRunning = false;
                lock (mEngineRunningLock)
                {
                    isRunning = mEngieRunning;
                }
                return isRunning;
            }
            set
            {
                lock (mEngineRunningLock)
                {
                    mEngieRunning = value;
                }
            }
        }

        /// <summary>
        /// Raised by StopReadWriteEngine and by failing slice reads. The engine checks it at the
        /// start of each pass and before each read block, then clears EngineRunning and exits with
        /// ENGINESTOP_REQUESTED.
        /// </summary>
        private bool StopEngine
        {
            get
            {
                bool isStop = false;
                lock (mStopEngineLock)
                {
                    isStop = mStopEngine;
                }
                return isStop;
            }
            set
            {
                lock (mStopEngineLock)
                {
                    mStopEngine = value;
                }
            }
        }
        /// <summary>
        /// Configuration manager constructor
        /// </summary>
        public ConfigurationMgr()
        {

        }

        /// <summary>
        /// Returns a new RS232Sync on each call; nothing is kept by this class.
        /// </summary>
        public IRS232Sync GetIRS232Sync()
        {
            return new RS232Sync();
        }

        /// <summary>
        /// Signals that the caller has finished adding the parameters of a full read; the engine
        /// uses it to detect the end of that read and call UpdateTheEndOfReadingStatus.
        /// </summary>
        public void setAddReadParameterCompletionStatus(bool setValue)
        {
            this.mCompletionStatusOfAddReadParameter = setValue;
        }

        public void controllerConnectionWhenGraphOpenedStatus(bool setValue)
        {
            this.mControllerConnectionWhileGraphOpened = setValue;
        }

        /// <summary>
        /// SP is writing the values to device immediately
        /// </summary>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterValue"></param>
        /// <returns></returns>
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            // Forwards the write to the device manager at once; before Init nothing is written and
            // CORE_INVALID_INTERNALCONFIG is returned.
            if (mDYConfigMgr != null)
            {
                return mDYConfigMgr.AutoSave(ParameterName, ParameterValue);
            }
            else
            {
                return Constants.CORE_INVALID_INTERNALCONFIG;
            }
        }

        /// <summary>
        /// Add product specific info
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="ConfigFilePath"></param>
        /// <param name="productSpecificInfo"></param>
        /// <returns></returns>
        private int addProductSpecificInfo(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5,
            string ConfigFilePath, out Dictionary<string, string> productSpecificInfo)
        {
            // Picks the metadata source by exact, case-sensitive file extension: .xml is read from
            // the file, while .dpf, .erc and .cbk are built from the Name arguments. Any other
            // extension, including '.XML', leaves status at 0 and productSpecificInfo null.
            int status = 0;

            productSpecificInfo = null;

            string fileExtension = Path.GetExtension(ConfigFilePath);

            if (fileExtension == ".xml")
            {
                status = GetProductSpecificInfo(ConfigFilePath, out productSpecificInfo);
            }
            else if (fileExtension == ".dpf")
            {
                // .dpf metadata is only the code number from Name3 and the application from Name2.
                productSpecificInfo = new Dictionary<string, string>();
                productSpecificInfo.Add("CodeNumber", Name3);
                productSpecificInfo.Add("Application", Name2);
                status = Constants.CORE_SUCCESS;
            }
            else if (fileExtension == ".erc")
            {
                productSpecificInfo = new Dictionary<string, string>();

                // ERC21X takes the PV version from Name2, other .erc families from Name5; the code
                // number (Name3) and software version (Name4) come from the same arguments for
                // both.
                if (Name0.ToUpper() == "ERC21X")
                {
                    productSpecificInfo.Add("CodeNumber", Name3);
                    productSpecificInfo.Add("PVVersion", Name2);
                    productSpecificInfo.Add("SoftwareVersion", Name4);
                }
                else
                {
                    productSpecificInfo.Add("CodeNumber", Name3);
                    productSpecificInfo.Add("PVVersion", Name5);
                    productSpecificInfo.Add("SoftwareVersion", Name4);
                }
                status = Constants.CORE_SUCCESS;
            }
            else if (fileExtension == ".cbk")
            {
                // .cbk files take the software version from Name2, whereas .erc files take it from
                // Name4.
                productSpecificInfo = new Dictionary<string, string>();
                productSpecificInfo.Add("CodeNumber", Name3);
                productSpecificInfo.Add("SoftwareVersion", Name2);
                status = Constants.CORE_SUCCESS;
            }
            return status;
        }

        /// <summary>
        /// Opens/loads an existing file
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="Description"></param>
        /// <returns></returns>
        public int OpenConfiguration(string name0, string name1, string name2, string name3, string name4, string name5,
            string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description)
        {
            // Steps run in order: build the product info, verify the file checksum, let the device
            // manager parse the file, then merge saved favourites. mDeviceKey switches to the file
            // path as soon as parsing succeeds, even if the favourites merge later fails.
            Description = string.Empty;
            int status;

            if (mDYConfigMgr != null)
            {
                Dictionary<string, string> productSpecificInfo = null;
                status = addProductSpecificInfo(name0, name1, name2, name3, name4, name5, ConfigFilePath, out productSpecificInfo);

                if (status == Constants.CORE_SUCCESS)
                {
                    // A file whose checksum does not validate is not parsed at all, and the method
                    // returns -44.
                    if (mDYConfigMgr.ISValidCheckSum(ConfigFilePath))
                    {
                        status = mDYConfigMgr.OpenConfiguration(ConfigFilePath, ref ParameterCollection, out Description, productSpecificInfo);
                        if (status == Constants.CORE_SUCCESS)
                        {
                            mDeviceKey = ConfigFilePath;
                            if (ParameterCollection != null)
                            {
                                // The returned status is the favourites merge result, so an
                                // unreadable favourites file is reported as a failure although the
                                // parsed collection and description are still stored below.
                                status = UpdateFavouritesFromSavedList(ref ParameterCollection, name0, name1);
                                mParameterCollection = ParameterCollection;
                                mDescription = Description;
                            }
                            else
                            {
                                status = Constants.CORE_NULL_PARAMETERCOLLECTION;
                            }
                        }
                    }
                    else
                    {
                        status = -44;
                    }
                }
            }
            else
            {
                status = Constants.CORE_INVALID_INTERNALCONFIG;
            }
            return status;
        }

        /// <summary>
        /// Disconnect the device
        /// </summary>
        /// <returns></returns>
        public int DisconnectDevice()
        {
            // Forwards to the device manager only; the engine thread and the queued read, write
            // and special-polling collections are left as they are.
            if (mDYConfigMgr != null)
            {
                return mDYConfigMgr.DisconnectDevice();
            }
            else
            {
                return Constants.CORE_INVALID_INTERNALCONFIG;
            }
        }

        /// <summary>
        /// Initialize Method
        /// </summary>
        /// <param name="ObjILogFile"></param>
        /// <param name="ObjIProductConfig"></param>
        /// <param name="ObjISettings"></param>
        /// <param name="ObjIMapMgr"></param>
        /// <param name="ObjIDAMgr"></param>
        /// <returns></returns>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr,
            string UserName, IHelpMgr objHelpMgr, IProjectMgr objIProjectMgr)
        {
            // Stores the shared services and the first three names; the device manager receives
            // all six names further down.
            mName0 = Name0;
            mName1 = Name1;
            mName2 = Name2;
            mLogFile = ObjILogFile;
            mProductConfig = ObjIProductConfig;
            mSettings = ObjISettings;
            mMapMgr = ObjIMapMgr;
            mDAMgr = ObjIDAMgr;
            mProjectMgr = objIProjectMgr;
            mUserName = UserName;
            // Fresh, empty collections replace any existing ones, so calling Init again drops
            // every queued read, write, special-polling and MPK entry.
            mReadParameterCollection = new ConcurrentDictionary<string, IParameter>();
            mWriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
            mSpecialPollingParameterList = new ConcurrentDictionary<string, IParameter>();
            mMPK_ParameterCollection = new Dictionary<string, IParameter>();
            int status;
            string Language = string.Empty;

            if (mSettings != null)
            {
                // The language lookup status is overwritten by the product configuration lookup
                // below, so a missing language does not fail Init.
                status = mSettings.GetDefaultLanguage(out Language);

                mLanguage = Language;
            }

            string className = string.Empty;
            // Looks up the device-specific manager class name configured for this family.
            status = mProductConfig.GetProductConfigInfo(Name0, Tags.ASSEMBLY, Tags.CONFIGASSEMBLY, Tags.VALUE, out className);

            if(status == Constants.CORE_SUCCESS)
            {
                // Type.GetType with throwOnError true throws when the class cannot be resolved,
                // and Init does not catch that. A resolved type that does not implement
                // IDYConfigurationMgr yields -100 instead.
                object controlerinstance = Activator.CreateInstance(Type.GetType(className, true));

                mDYConfigMgr = controlerinstance as IDYConfigurationMgr;

                if (mDYConfigMgr != null)
                {
                    // The device manager receives the same services and names plus mDAMgr and
                    // mProjectMgr; the help manager is not passed on.
                    status = mDYConfigMgr.Init(Name0, Name1, Name2, Name3, Name4, Name5, ObjILogFile, ObjIProductConfig, ObjISettings, ObjIMapMgr, mDAMgr, UserName, mProjectMgr);
                }
                else
                {
                    status = -100;
                }
            }
            return status;
        }

        /// <summary>
        /// UnInit =Uninitialize 
        /// </summary>
        /// <returns></returns>
        public int UnInit()
        {

            // Releases the references and clears the three engine collections; the MPK and master
            // collections are left in place. If Init never created the device manager, the call on
            // the null reference throws and the method returns -114.
            int status = Constants.CORE_SUCCESS;
            try
            {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                mDYConfigMgr.UnInit();
                mDYConfigMgr = null;
                mReadParameterCollection.Clear();
                mWriteParameterCollection.Clear();
                mSpecialPollingParameterList.Clear();
                status = Constants.CORE_SUCCESS;
            }
            catch
            {
                status = -114;
            }

            return status;
        }

        /// <summary>
        /// Create a new device specific config
        /// </summary>
        /// <param name="ConfigName"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description,
            Dictionary<string, string> ProductSpecificInfo)
        {

            // ParameterCollection starts as an empty dictionary so the out argument is set even
            // when the family check fails.
            ParameterCollection = new Dictionary<string, IParameter>();
            // The family check uses the stored mName0; on failure its status is returned and
            // nothing else is changed.
            var retValue = mProductConfig.IsValidName0(mName0);
            if (retValue == Constants.CORE_SUCCESS)
            {
                mConfigName = ConfigName;
                // mConfigName and mDeviceKey change before the device manager creates the file, so
                // they stay changed even if creation fails.
                mDeviceKey = ConfigFilePath;
                retValue = mDYConfigMgr.CreateNewConfiguration(ConfigName, out ParameterCollection, ConfigFilePath, Description, ref ProductSpecificInfo);
                if (retValue == Constants.CORE_SUCCESS)
                {
                    if (ParameterCollection != null)
                    {
                        // The test is a substring match, so any path containing '.cbk' skips both
                        // the product-info block and the checksum. For other files the block is
                        // appended first and the checksum added afterwards, so it is computed on a
                        // file that already holds that block.
                        if (!ConfigFilePath.Contains(".cbk"))
                        {
                            retValue = SaveProductSpecificInfo(ProductSpecificInfo, ConfigFilePath);
                            if (retValue == Constants.CORE_SUCCESS)
                            {
                                retValue = mDYConfigMgr.AddCheckSumValue(ConfigFilePath);
                            }
                        }
                        if (retValue == Constants.CORE_SUCCESS)
                        {
                            // Favourites are merged only when the file steps succeeded; the merge
                            // status becomes the return value.
                            retValue = UpdateFavouritesFromSavedList(ref ParameterCollection, mName0, mName1);
                            mParameterCollection = ParameterCollection;
                            mDescription = Description;
                        }
                    }
                    else
                    {
                        retValue = Constants.CORE_NULL_PARAMETERCOLLECTION;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Get Configuration File Path 
        /// </summary>
        /// <param name="ConfigName"></param>
        /// <returns></returns>
        public int GetConfigFilePath(out string ConfigFilePath)
        {
            // After ConnectDevice, mDeviceKey holds the CommId or DeviceKey argument, so the value
            // returned here is not always a file path.
            ConfigFilePath = string.Empty;
            int status;
            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                ConfigFilePath = mDeviceKey;
                status = Constants.CORE_SUCCESS;
            }
            else
            {
                status = Constants.CORE_INVALID_CONFIGFILEPATH;
            }
            return status;
        }

        /// <summary>
        /// Get Configuration Name of the  file
        /// </summary>
        /// <param name="ConfigName"></param>
        /// <returns></returns>
        public int GetConfigName(out string ConfigName)
        {
            ConfigName = string.Empty;
            if (!string.IsNullOrEmpty(mConfigName))
            {
                ConfigName = mConfigName;
                return Constants.CORE_SUCCESS;
            }
            else
            {
                return Constants.CORE_INVALID_CONFIGNAME;
            }
        }

        /// <summary>
        /// Get Parameters from the config file to UI
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int GetParameterCollection(ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Hands out the same dictionary instance rather than a copy, so changes the caller
            // makes are seen by the engine and the write paths.
            int status;
            if (mParameterCollection != null)
            {
                ParameterCollection = mParameterCollection;
                status = Constants.CORE_SUCCESS;
            }
            else
            {
                status = Constants.CORE_NULL_PARAMETERCOLLECTION;
            }
            return status;
        }

        /// <summary>
        /// Set communication Object to use
        /// </summary>
        /// <param name="CommKey"></param>
        /// <param name="ICOMMOBJECT"></param>
        /// <returns></returns>
        public void SetCommObject(string CommKey, ref ICommObject ICOMMOBJECT)
        {
            // Ignored silently before Init.
            if (mDYConfigMgr != null)
            {
                mDYConfigMgr.SetCommObject(CommKey, ref ICOMMOBJECT);
            }
        }

        /// <summary>
        /// Setting CBK Logs
        /// </summary>
        /// <param name="ObjIExtractCBK"></param>
        /// <returns></returns>
        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            if (mDYConfigMgr != null)
            {
                mDYConfigMgr.SetCBKObject(ref ObjIExtractCBK);
            }
        }

        /// <summary>
        /// Is Online Device
        /// </summary>
        /// <returns></returns>
        public bool IsOnlineDevice()
        {
            // Returns false when Init has not created a device manager.
            bool retValue = false;

            if (mDYConfigMgr != null)
            {
                retValue = mDYConfigMgr.IsOnlineDevice();
            }

            return retValue;
        }

        /// <summary>
        /// Load Image
        /// </summary>
        /// <param name="ImageList"></param>
        /// <returns></returns>
        public int LoadImage(out object ImageList)
        {
            // retValue stays 0 and ImageList null when there is no device manager.
            int retValue = 0;
            ImageList = null;

            if (mDYConfigMgr != null)
            {
                retValue = mDYConfigMgr.LoadImage(out ImageList);
            }

            return retValue;
        }

        /// <summary>
        /// device identification
        /// </summary>
        /// <returns></returns>
        public int DeviceIdentification(string Name0, string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            // Runs only when the stored family in mName0 is valid; otherwise 0 is returned.
            // Exceptions from the device manager are logged and turned into
            // CORE_INVALID_INTERNALCONFIG instead of being thrown.
            int retValue = 0;

            if (mProductConfig.IsValidName0(mName0) == Constants.CORE_SUCCESS)
            {
                if (mDYConfigMgr != null)
                {
                    try
                    {
                        retValue = mDYConfigMgr.DeviceIdentification(CommName, ProtocolName, CommPort, ref DeviceType);
                    }
                    catch (Exception exc)
                    {
                        retValue = Constants.CORE_INVALID_INTERNALCONFIG;
                        this.mLogFile.LogData(Constants.LOGFILE_PATH, exc.Message.ToString());
                    }
                }
                else
                {
                    retValue = Constants.CORE_INVALID_INTERNALCONFIG;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Create Grouplist 
        /// </summary>
        private void createGroupList()
        {
            // Finds the map file and the name of its group column through the product
            // configuration and the map manager, then collects each distinct value of that column
            // over the master collection, which has to be loaded at this point.
            string mapFileName = "";
            mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out mapFileName);
            string ColumnName = "";
            mMapMgr.GetColumnName(mapFileName, Constants.GROUP_NAME, out ColumnName);
            for (int KeyIndex = 0; KeyIndex < mParameterCollection.Count; KeyIndex++)
            {
                string ComOption = "";
                mParameterCollection.ElementAt(KeyIndex).Value.GetColumnValue(ColumnName, out ComOption);

                if (!mGroupList.Contains(ComOption))
                {
                    mGroupList.Add(ComOption);
                }
            }
        }

        /// <summary>
        /// Check is valid group name
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        private bool isValidGroupName(string groupName)
        {
            // Dashes become pipes before matching, so 'A-B' is looked up as 'A|B'. An empty name
            // is rejected without building the group list.
            bool isContaining = false;
            if (!string.IsNullOrEmpty(groupName))
            {
                if (groupName.Contains('-'))
                {
                    groupName = groupName.Replace('-', '|');
                }

                if (mGroupList.Count <= 0)
                {
                    createGroupList();
                }
                // For the families listed in nonCROController a suffix match is enough: with
                // 'Main|Alarms' in the list, 'Alarms' is accepted.
                if (mGroupList.FindIndex(x => x.EndsWith(groupName)) != -1)
                {
                    isContaining = true;
                }

                // For every family not in that list, the suffix result is replaced by an exact
                // match, so 'Alarms' is accepted only if the list holds 'Alarms' itself.
                if (this.nonCROController())
                {
                    isContaining = mGroupList.Contains(groupName);
                }
            }
            return isContaining;
        }

        /// <summary>
        /// is cro controller
        /// </summary>
        /// <returns></returns>
        private bool nonCROController()
        {
            // Returns true when mName0 is none of the nine listed families. The comparisons ignore
            // case, except the EKC22x one, which is exact.
            bool retVal = false;
            if (this.mName0.ToUpper() != Constants.AKCC55.ToUpper() 
                && this.mName0.ToUpper() != Constants.AKCC25.ToUpper() 
                && this.mName0.ToUpper() != Constants.EKF.ToUpper()
                && this.mName0.ToUpper() != Constants.EIM.ToUpper()
                && this.mName0.ToUpper() != Constants.EKE100.ToUpper()
                && this.mName0.ToUpper() != Constants.EKE110.ToUpper()
                && this.mName0 != Constants.EKC22x
                && this.mName0.ToUpper() != Constants.EKE1X.ToUpper()
                && this.mName0.ToUpper() != Constants.ERC11X.ToUpper())
            {
                retVal = true;
            }
            return retVal;

        }

        /// <summary>
        /// Adding to Favourite group with the saved list
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="parameterName"></param>
        /// <param name="parameterCollection"></param>
        /// <returns></returns>
        public int AddtoFavouritesGroup(string groupName, string parameterName, ref Dictionary<string, IParameter> parameterCollection)
        {
            // Validates the group, checks that the parameter exists in the master collection,
            // flags it in the caller's dictionary, then stores it in the favourites XML.
            // parameterCollection is replaced by the master collection only after both steps
            // succeed. An unknown group returns 0 rather than CORE_INVALID_FAVOURITEGROUP.
            int status = Constants.CORE_INVALID_FAVOURITEGROUP;
            IParameter parameter = null;
            if (!string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(parameterName))
            {
                if (isValidGroupName(groupName))
                {
                    if (mParameterCollection != null)
                    {
                        mParameterCollection.TryGetValue(parameterName, out parameter);
                        if (parameter != null)
                        {
                            // The flag is set before the file is written, so if the file update
                            // fails the parameter stays marked in memory.
                            status = AddtoFavouritesList(groupName, parameterName, ref parameterCollection);

                            if (status == Constants.CORE_SUCCESS)
                            {
                                status = AddtoFavoritesFiles(mName0, mName1, parameterName, groupName);

                                if (status == Constants.CORE_SUCCESS)
                                {
                                    parameterCollection = mParameterCollection;
                                    status = Constants.CORE_SUCCESS;
                                }
                            }
                        }
                    }
                }
                else
                {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Adding to Favourite List with the saved list
        /// </summary>
        /// <param name="GroupName"></param>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int AddtoFavouritesList(string GroupName, string ParameterName, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Sets IsFavourite on the entry of the given dictionary and then makes that dictionary
            // the master collection, so passing a different dictionary here also changes what the
            // engine reads into.
            int status = Constants.CORE_INVALID_FAVOURITEGROUP;
            IParameter parameter = null;
            if (!string.IsNullOrEmpty(GroupName) && !string.IsNullOrEmpty(ParameterName) && ParameterCollection != null)
            {
                ParameterCollection.TryGetValue(ParameterName, out parameter);
                if (parameter != null)
                {
                    parameter.IsFavourite = true;
                    mParameterCollection = ParameterCollection;
                    status = Constants.CORE_SUCCESS;
                }
            }
            return status;
        }

        /// <summary>
        /// Add Favourites to the xml 
        /// </summary>
        /// <returns></returns>
        private int AddtoFavoritesFiles(string name0, string name1, string parameterName, string groupName)
        {
            // Path is the common application data folder plus FILEPATH_SUFFIX and KOOLPROG, then
            // '<name0>_Favourites.xml': one file per family, with one PRODUCT element per name1.
            // Any empty argument returns 0 without touching the file.
            int status = 0;

            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Constants.FILEPATH_SUFFIX, Constants.KOOLPROG) + Constants.PATH_SEPARATOR +
                name0 + "_Favourites.xml";
            Dictionary<string, string> FavouritesList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(name0) && !string.IsNullOrEmpty(name1) && !string.IsNullOrEmpty(parameterName) && !string.IsNullOrEmpty(groupName))
            {
                // A missing file is created holding this first favourite; an existing file is
                // extended in place.
                if (!File.Exists(fileName))
                {
                    status = CreateFavouritesFiles(fileName, name1, parameterName, groupName);
                }
                else
                {
                    status = AddFavouritelisttoFiles(fileName, name0, name1, parameterName, groupName, out FavouritesList);
                }
            }
            return status;
        }

        /// <summary>
        /// Create Favourites Xml file if not exists
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="Name1"></param>
        /// <param name="ParameterName"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public int CreateFavouritesFiles(string FilePath, string Name1, string ParameterName, string GroupName)
        {
            // Creates the folder, then writes the document as raw text lines. An empty path
            // returns 0, and any exception during creation or writing returns
            // CORE_FAVORITESFILECREATE_FAILURE.
            int status = 0;
            try
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    using (StreamWriter streamWriter = new StreamWriter(FilePath))
                    {
                        string xmlFileTag = "<?xml version='1.0' encoding='utf-8' ?>";
                        string emptyDTD = "<!DOCTYPE PRODUCTS[]>";
                        streamWriter.WriteLine(xmlFileTag);
                        streamWriter.WriteLine(emptyDTD);
                        streamWriter.WriteLine("<PRODUCTS>");
                        streamWriter.WriteLine("<PRODUCT NAME='" + Name1 + "'>");
                        streamWriter.WriteLine("<FAVOURITES>");
                        streamWriter.WriteLine("<ParameterName NAME='" + ParameterName + "' GROUPNAME = '" + GroupName + "'/>");
                        streamWriter.WriteLine("</FAVOURITES>");
                        streamWriter.WriteLine("</PRODUCT>");
                        streamWriter.WriteLine("</PRODUCTS>");
                        streamWriter.Close();
                        status = Constants.CORE_SUCCESS;
                    }
                }
            }
            catch
            {
                status = Constants.CORE_FAVORITESFILECREATE_FAILURE;
            }
            return status;
        }

        /// <summary>
        /// Add the selected notifiaction into the list
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="FavouritesList"></param>
        /// <returns></returns>
        public int AddFavouritelisttoFiles(string FilePath, string Name0, string Name1, string ParameterName, string GroupName, out Dictionary<string, string> FavouritesList)
        {
            // Loads the file and collects the favourites already stored for product Name1. A new
            // ParameterName element is appended only when ParameterName is not listed yet, so
            // adding the same favourite twice leaves the file unchanged.
            int status = Constants.CORE_SUCCESS;
            FavouritesList = new Dictionary<string, string>();
            string paraname = string.Empty;
            string groupname = string.Empty;
            if (File.Exists(FilePath))
            {
                FileInfo fileInfo = new FileInfo(FilePath);
                if (fileInfo.Length > 0)
                {
                    try
                    {
                        XmlTextReader reader = new XmlTextReader(FilePath);
                        // With no resolver, the DOCTYPE in the file is not resolved against any
                        // external source while loading.
                        reader.XmlResolver = null;
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);
                        reader.Close();

                        XmlElement root = doc.DocumentElement;
                        XmlNodeList XmlNodelist;

                        // The XPath is relative to the PRODUCTS root element, so it selects
                        // PRODUCT elements directly below it.
                        string Xpath = "PRODUCT[@NAME='" + Name1 + "']" + "/FAVOURITES/ParameterName";

                        XmlNodelist = root.SelectNodes(Xpath);

                        // This is the check for the attribute "Name"
                        if (XmlNodelist != null)
                        {
                            if (XmlNodelist.Count > 0)
                            {
                                for (int i = 0; i < XmlNodelist.Count; i++)
                                {
                                    XmlNode node = XmlNodelist[i];
                                    paraname = node.Attributes[Constants.NAME].Value;
                                    groupname = node.Attributes["GROUPNAME"].Value;
                                    // Dictionary.Add throws when a parameter is listed twice for
                                    // the same product; the catch below turns that into
                                    // CORE_UPDATEFAVORITESFILE_FAILURE.
                                    FavouritesList.Add(paraname, groupname);
                                }
                                var IsAlreadyPresent = FavouritesList.ContainsKey(ParameterName);
                                if (!IsAlreadyPresent)
                                {
                                    status = AddAttribute(FilePath, doc, Name1, ParameterName, GroupName);
                                }
                            }
                            else                                                                                    //add node if there is no records in list
                            {
                                // No entries for Name1 leads to AddNode, which appends a new
                                // PRODUCT block holding this favourite.
                                status = AddNode(FilePath, doc, Name1, ParameterName, GroupName);
                            }
                            // The status returned by AddAttribute or AddNode is replaced here, so
                            // the caller gets CORE_SUCCESS whenever the file could be read;
                            // failures inside them surface only as exceptions caught below.
                            status = Constants.CORE_SUCCESS;
                        }
                        else
                        {
                            status = Constants.CORE_INVALIDXML;
                        }
                    }
                    catch
                    {
                        status = Constants.CORE_UPDATEFAVORITESFILE_FAILURE;
                    }
                }
                else
                {
                    // Zero-length files are rejected before any parsing.
                    status = Constants.CORE_INVALIDXMLWHILEREAD;
                }
            }
            else
            {
                status = Constants.CORE_INVALIDXMLPATH;
            }
            return status;
        }

        private int AddAttribute(string fileName, XmlDocument xmlDoc, string name1, string parameterName, string groupName)
        {
            int status = Constants.CORE_INVALIDXML_WHILE_SAVE;
            if (!string.IsNullOrEmpty(fileName) && xmlDoc != null)
            {
                xmlDoc.Load(fileName);
                string nodePath = "PRODUCTS/PRODUCT [@NAME='" + name1 + "']";
                XmlNode product = xmlDoc.SelectSingleNode(nodePath).SelectSingleNode(Constants.FAVOURITES_TAG);

                XmlNode child = xmlDoc.CreateNode(XmlNodeType.Element, Constants.PARAMETERNAME_TAG, null);

                XmlAttribute paramAttr = xmlDoc.CreateAttribute(Constants.NAME);

                paramAttr.Value = parameterName;

                XmlAttribute groupAttr = xmlDoc.CreateAttribute("GROUPNAME");

                groupAttr.Value = groupName;

                child.Attributes.Append(paramAttr);
                child.Attributes.Append(groupAttr);

                product.AppendChild(child);

                xmlDoc.Save(fileName);
            }
            return status;

        }

        /// <summary>
        /// Reloads the file, finds the ParameterName element by NAME under the product's FAVOURITES
        /// element, removes it and saves; CORE_SUCCESS is returned after the save.
        /// </summary>
        private int RemoveAttribute(string fileName, XmlDocument xmlDoc, string name1, string parameterName)
        {
            int status = Constants.CORE_INVALIDXML_WHILE_SAVE;
            if (!string.IsNullOrEmpty(fileName) && xmlDoc != null)
            {
                xmlDoc.Load(fileName);
                string nodePath = "PRODUCTS/PRODUCT [@NAME='" + name1 + "']";
                XmlNode product = xmlDoc.SelectSingleNode(nodePath).SelectSingleNode(Constants.FAVOURITES_TAG);
                XmlNode findNameNode = product.SelectSingleNode("ParameterName [@NAME = '" + parameterName + "']");
                product.RemoveChild(findNameNode);

                xmlDoc.Save(fileName);
                status = Constants.CORE_SUCCESS;
            }
            return status;

        }

        /// <summary>
        /// Adding New Node in Favourites if it does not exist
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="XmlDoc"></param>
        /// <param name="Name1"></param>
        /// <param name="ParameterName"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public int AddNode(string FileName, XmlDocument XmlDoc, string Name1, string ParameterName, string GroupName)
        {
            // Works on the document already loaded by the caller, without reloading it.
            // AppendChild moves a node that already has a parent, so after this sequence of
            // appends the result is PRODUCT > FAVOURITES > ParameterName, with only the PRODUCT
            // element directly under the root.
            int retValue = Constants.CORE_INVALIDXML_WHILE_SAVE;
            if (!string.IsNullOrEmpty(FileName) && XmlDoc != null)
            {
                XmlElement ProductName = XmlDoc.CreateElement(Constants.PRODUCT_TAG);
                ProductName.SetAttribute(Constants.NAME, Name1);
                XmlElement Favourites = XmlDoc.CreateElement(Constants.FAVOURITES_TAG);
                ProductName.AppendChild(Favourites);
                XmlElement FavouriteName = XmlDoc.CreateElement(Constants.PARAMETERNAME_TAG);
                FavouriteName.SetAttribute(Constants.NAME, ParameterName);
                FavouriteName.SetAttribute("GROUPNAME", GroupName);
                XmlDoc.DocumentElement.AppendChild(FavouriteName);
                Favourites.AppendChild(FavouriteName);
                XmlDoc.DocumentElement.AppendChild(Favourites);
                XmlDoc.DocumentElement.AppendChild(ProductName);
                ProductName.AppendChild(Favourites);
                XmlDoc.Save(FileName);
            }
            return retValue;
        }

        /// <summary>
        /// Update Favourites from the saved List
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int UpdateFavouritesFromSavedList(ref Dictionary<string, IParameter> ParameterCollection, string Name0, string Name1)
        {
            // Marks each saved favourite of product Name1 that exists in ParameterCollection;
            // entries missing from the collection are skipped by AddtoFavouritesList. Null or
            // empty inputs return 0, otherwise the status of GetFavouritesList is returned.
            int status = 0;
            Dictionary<string, string> FavouritesList = new Dictionary<string, string>();
            if (ParameterCollection != null && !string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1))
            {
                status = GetFavouritesList(Name0, Name1, out FavouritesList);
                if (status == Constants.CORE_SUCCESS && FavouritesList.Count > 0)
                {
                    for (int i = 0; i < FavouritesList.Count; i++)
                    {
                        // When a favourite is found, AddtoFavouritesList also makes
                        // ParameterCollection the master collection, so after this loop
                        // mParameterCollection points at the caller's dictionary.
                        AddtoFavouritesList(FavouritesList.ElementAt(i).Value.ToString(), FavouritesList.ElementAt(i).Key.ToString(), ref ParameterCollection);
                        status = Constants.CORE_SUCCESS;
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Get Favourites List
        /// </summary>
        /// <param name="favouritesList"></param>
        /// <returns></returns>
        private int GetFavouritesList(string name0, string name1, out Dictionary<string, string> favouritesList)
        {
            // Status outcomes: -2 when a name is empty, -5 when the favourites folder does not
            // exist, CORE_SUCCESS with an empty list when the file is missing or holds nothing for
            // name1, and CORE_UPDATEFAVORITESFILE_FAILURE for unreadable XML or a parameter listed
            // twice.
            int status = -2;


            string paraname = string.Empty;
            string groupname = string.Empty;
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Constants.FILEPATH_SUFFIX, Constants.KOOLPROG) + Constants.PATH_SEPARATOR +
               name0 + "_Favourites.xml";
            favouritesList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(name0) && !string.IsNullOrEmpty(name1))
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (Directory.Exists(Path.GetDirectoryName(fileName)))
                {
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            XmlTextReader reader = new XmlTextReader(fileName);
                            reader.XmlResolver = null;
                            XmlDocument doc = new XmlDocument();
                            doc.Load(reader);
                            reader.Close();

                            XmlElement root = doc.DocumentElement;
                            XmlNodeList XmlNodelist;

                            string Xpath = "PRODUCT[@NAME='" + name1 + "']" + "/FAVOURITES/ParameterName";

                            XmlNodelist = root.SelectNodes(Xpath);

                            // This is the check for the attribute "Name"
                            if (XmlNodelist != null)
                            {
                                if (XmlNodelist.Count > 0)
                                {
                                    for (int i = 0; i < XmlNodelist.Count; i++)
                                    {
                                        XmlNode node = XmlNodelist[i];
                                        paraname = node.Attributes[Constants.NAME].Value;
                                        groupname = node.Attributes["GROUPNAME"].Value;
                                        favouritesList.Add(paraname, groupname);
                                    }
                                    status = Constants.CORE_SUCCESS;
                                }
                                else
                                {
                                    status = Constants.CORE_SUCCESS;
                                }
                            }
                            else
                            {
                                status = Constants.CORE_SUCCESS;
                            }
                        }
                        catch
                        {
                            status = Constants.CORE_UPDATEFAVORITESFILE_FAILURE;
                        }
                    }
                    else
                    {
                        status = Constants.CORE_SUCCESS;
                    }
                }
                else
                {
                    status = -5;
                }
            }
            return status;
        }

        /// <summary>
        /// Remove from Favourites group
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="parameterName"></param>
        /// <param name="parameterCollection"></param>
        /// <returns></returns>
        public int RemovefromFavouritesGroup(string groupName, string parameterName, ref Dictionary<string, IParameter> parameterCollection)
        {
            // Unlike adding, removal does not validate the group; the parameter only has to exist
            // in the master collection. The in-memory flag is cleared first and the file updated
            // second, and parameterCollection receives the master collection only if both steps
            // succeed.
            int status = Constants.CORE_INVALID_FAVOURITEGROUP;
            IParameter parameter = null;
            if (!string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(parameterName) && mParameterCollection != null)
            {
                mParameterCollection.TryGetValue(parameterName, out parameter);
                if (parameter != null)
                {

                    status = RemoveFromFavouritesList(groupName, parameterName, ref parameterCollection);

                    if (status == Constants.CORE_SUCCESS)
                    {
                        status = RemoveFromFavoritesFiles(mName0, mName1, parameterName, groupName);

                        if (status == Constants.CORE_SUCCESS)
                        {
                            parameterCollection = mParameterCollection;
                            status = Constants.CORE_SUCCESS;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Remove from Favourites list
        /// </summary>
        /// <param name="GroupName"></param>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int RemoveFromFavouritesList(string GroupName, string ParameterName, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // GroupName is only checked for being non-empty. The flag is cleared whatever group
            // the parameter was saved under, and the given dictionary becomes the master
            // collection.
            int status = Constants.CORE_INVALID_FAVOURITEGROUP;
            IParameter parameter = null;
            if (!string.IsNullOrEmpty(GroupName) && !string.IsNullOrEmpty(ParameterName) && ParameterCollection != null)
            {
                ParameterCollection.TryGetValue(ParameterName, out parameter);
                if (parameter != null)
                {
                    parameter.IsFavourite = false;
                    mParameterCollection = ParameterCollection;
                    status = Constants.CORE_SUCCESS;
                }
            }
            return status;
        }

        /// <summary>
        /// Remove Favourites from the xml 
        /// </summary>
        /// <returns></returns>
        private int RemoveFromFavoritesFiles(string name0, string name1, string parameterName, string groupName)
        {
            // A missing favourites file returns CORE_INVALIDXMLPATH; any empty argument returns 0.
            int status = 0;

            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Constants.FILEPATH_SUFFIX, Constants.KOOLPROG) + Constants.PATH_SEPARATOR +
                name0 + "_Favourites.xml";
            Dictionary<string, string> FavouritesList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(name0) && !string.IsNullOrEmpty(name1) && !string.IsNullOrEmpty(parameterName) && !string.IsNullOrEmpty(groupName))
            {
                if (File.Exists(fileName))
                {
                    status = RemoveFavouritelistfromFiles(fileName, name0, name1, parameterName, groupName, out FavouritesList);
                }
                else
                {
                    status = Constants.CORE_INVALIDXMLPATH;
                }
            }
            return status;
        }

        /// <summary>
        /// remove the selected notifiaction into the list
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="FavouritesList"></param>
        /// <returns></returns>
        public int RemoveFavouritelistfromFiles(string FilePath, string Name0, string Name1, string ParameterName, string GroupName, out Dictionary<string, string> FavouritesList)
        {
            // Reads product Name1's favourites and removes the entry only if ParameterName is
            // listed; removing a favourite that is not in the file still ends with CORE_SUCCESS.
            int status = Constants.CORE_SUCCESS;
            FavouritesList = new Dictionary<string, string>();
            string paraname = string.Empty;
            string groupname = string.Empty;
            if (File.Exists(FilePath))
            {
                FileInfo fileInfo = new FileInfo(FilePath);
                if (fileInfo.Length > 0)
                {
                    try
                    {
                        XmlTextReader reader = new XmlTextReader(FilePath);
                        reader.XmlResolver = null;
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);
                        reader.Close();

                        XmlElement root = doc.DocumentElement;
                        XmlNodeList XmlNodelist;

                        string Xpath = "PRODUCT[@NAME='" + Name1 + "']" + "/FAVOURITES/ParameterName";

                        XmlNodelist = root.SelectNodes(Xpath);

                        // This is the check for the attribute "Name"
                        if (XmlNodelist != null)
                        {
                            if (XmlNodelist.Count > 0)
                            {
                                for (int i = 0; i < XmlNodelist.Count; i++)
                                {
                                    XmlNode node = XmlNodelist[i];
                                    paraname = node.Attributes[Constants.NAME].Value;
                                    groupname = node.Attributes["GROUPNAME"].Value;
                                    FavouritesList.Add(paraname, groupname);
                                }
                                var IsAlreadyPresent = FavouritesList.ContainsKey(ParameterName);
                                if (IsAlreadyPresent)
                                {
                                    status = RemoveAttribute(FilePath, doc, Name1, ParameterName);
                                    // FavouritesList was built before the removal, so a count of 1
                                    // means the entry just removed was the last one, and the now
                                    // empty PRODUCT element is removed as well.
                                    if (FavouritesList.Count == 1)
                                    {
                                        status = RemoveNode(FilePath, doc, Name1, ParameterName, GroupName);
                                    }
                                }
                            }
                            // Replaces whatever RemoveAttribute or RemoveNode returned.
                            status = Constants.CORE_SUCCESS;
                        }
                        else
                        {
                            status = Constants.CORE_INVALIDXML;
                        }
                    }
                    catch
                    {
                        status = Constants.CORE_UPDATEFAVORITESFILE_FAILURE;
                    }
                }
                else
                {
                    status = Constants.CORE_INVALIDXMLWHILEREAD;
                }
            }
            else
            {
                status = Constants.CORE_INVALIDXMLPATH;
            }
            return status;
        }


        /// <summary>
        /// Removing the product node from Favourites
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="XmlDoc"></param>
        /// <param name="Name1"></param>
        /// <param name="ParameterName"></param>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public int RemoveNode(string FileName, XmlDocument XmlDoc, string Name1, string ParameterName, string GroupName)
        {
            // Reloads the file, removes the PRODUCT element named Name1 from the PRODUCTS root
            // together with everything below it, and saves.
            int retValue = Constants.CORE_INVALIDXML_WHILE_SAVE;
            if (!string.IsNullOrEmpty(FileName) && XmlDoc != null)
            {

                XmlDoc.Load(FileName);                                                                                                  // load the xml file
                XmlNode root = XmlDoc.SelectSingleNode(Constants.PRODUCTS_TAG);                                                         // select the parent node 'products'
                string nodePath = "PRODUCT [@NAME='" + Name1 + "']";
                XmlNode product = root.SelectSingleNode(nodePath);                  // remove the 'product' node for the parameter name
                root.RemoveChild(product);

                XmlDoc.Save(FileName);
            }
            return retValue;
        }

        /// <summary>
        /// Export the extension files
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="DestinationPath"></param>
        /// <returns></returns>
        public int ExportExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            // Before Init, nothing is exported and CORE_INVALID_INTERNALCONFIG is returned.
            if (mDYConfigMgr != null)
            {
                return mDYConfigMgr.ExportDeviceSpecificExtensionFiles(ParameterCollection, DestinationPath);
            }
            else
            {
                return Constants.CORE_INVALID_INTERNALCONFIG;
            }
        }

        /// <summary>
        /// Connect the device
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="CommId"></param>
        /// <returns></returns>
        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string CommId)
        {
            // Once the family check passes, mDeviceKey becomes CommId after the attempt, whether
            // or not the connection succeeded.
            int retVal = mProductConfig.IsValidName0(mName0);
            if (retVal == Constants.CORE_SUCCESS)
            {
                retVal = mDYConfigMgr.ConnectDevice(CommName, ProtocolName, CommPort, CommId);
                mDeviceKey = CommId;
            }
            return retVal;
        }


        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            // Same as the other overload but with a baud rate; here mDeviceKey takes the DeviceKey
            // argument.
            int retVal = mProductConfig.IsValidName0(mName0);
            if (retVal == Constants.CORE_SUCCESS)
            {
                retVal = mDYConfigMgr.ConnectDevice(BaudRate, CommName, ProtocolName, CommPort, DeviceKey);
                mDeviceKey = DeviceKey;
            }
            return retVal;
        }

        /// <summary>
        /// Start Read Write Engine
        /// </summary>
        /// <param name="ReadInterval"></param>
        /// <returns></returns>
        public int StartReadWriteEngine(int ReadInterval, IController ICONTROLLER, bool Log)
        {
            // Starts only when at least one of the read, write, special-polling or MPK collections
            // has entries; otherwise no thread starts and 0 is returned. A previous engine thread
            // has to be stopped first; StartHeartBeat waits for that through
            // IsReadWriteEngineRunning.
            int status = 0;

            if (mWriteParameterCollection.Count > 0 || mReadParameterCollection.Count > 0 || mSpecialPollingParameterList.Count > 0 || mMPK_ParameterCollection.Count > 0)
            {
                // The lambda captures the arguments, so each start runs with its own interval,
                // controller and log flag.
                mThreadReadWriteEngine = new Thread(() => this.ReadWriteEngine(ReadInterval, ICONTROLLER, Log));

                // EngineRunning is set before the thread starts, so the engine's loop is entered
                // and a StopReadWriteEngine issued right after the start still finds it running.
                EngineRunning = true;
                mThreadReadWriteEngine.Start();
                status = Constants.CORE_SUCCESS;

            }
            return status;
        }

        /// <summary>
        /// Stop Read Write Engine
        /// </summary>
        /// <returns></returns>
        public int StopReadWriteEngine()
        {
            // Keeps raising StopEngine and signalling the event until the engine thread clears
            // EngineRunning, spinning on the calling thread meanwhile. Then it lowers StopEngine
            // and resets the event, so a later start neither stops at once nor skips its first
            // wait.
            int status = 0;
            if (mThreadReadWriteEngine != null)
            {
                if (EngineRunning == true)
                {
                    while (EngineRunning==true)
                    {
                        StopEngine = true;

                        // Reset followed by Set leaves the event signalled, so an engine waiting
                        // in WaitOne wakes at once and treats the wake-up as a stop request.
                        mManualResetEvent.Reset();

                        mManualResetEvent.Set();

                        // Yields the rest of the time slice so the engine thread can reach its
                        // next check.
                        Thread.Sleep(0);
                    }
                    
                }
                // CORE_SUCCESS is returned whenever an engine thread was ever created, even one
                // that had already ended; 0 when none was created.
                status = Constants.CORE_SUCCESS;
            }
            StopEngine = false;            
            mManualResetEvent.Reset();
            return status;
        }

        /// <summary>
        /// Is device changed
        /// </summary>
        /// <param name="DeviceStatus"></param>
        /// <returns></returns>
        public int ISDeviceChanged(ref bool DeviceStatus)
        {
            // Reads the device variant first. On success the device manager compares the connected
            // device info with that variant and sets DeviceStatus. On failure, a variant still at
            // -1 counts as a changed device, the version-not-supported status is passed through, a
            // device info without CommName counts as unchanged with CORE_SUCCESS, and any other
            // failure is returned as is.
            DeviceStatus = false;
            int status;
            int variant = -1;
            status = mDYConfigMgr.ReadDeviceVariant(out variant);
            if (status == Constants.CORE_SUCCESS)
            {
                ConnectedDeviceInfo currentDeviceInfo = mDYConfigMgr.GetConnectedDeviceInfo();
                // A null device info leaves DeviceStatus false and returns the successful read
                // status.
                if (currentDeviceInfo != null)
                {
                    status = mDYConfigMgr.GetDeviceChangedStatus(currentDeviceInfo, variant.ToString(), ref DeviceStatus);
                }
            }
            else if (variant == -1)
            {
                DeviceStatus = true;
                status = Constants.CORE_DEVICECHANGED;
            }
            else if (status == Constants.CORE_DEVICECHANGED_KOOLUSB_VERSION_NOTSUPPORTED)
            {
                status = Constants.CORE_DEVICECHANGED_KOOLUSB_VERSION_NOTSUPPORTED;

            }
            else if (string.IsNullOrEmpty(mDYConfigMgr.GetConnectedDeviceInfo().CommName))
            {
                DeviceStatus = false;
                status = Constants.CORE_SUCCESS;
            }
            return status;
        }

        /// <summary>
        /// Split the PNUs for Modbus 
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static List<List<int>> SplitArray(int[] source)
        {
            // Splits a PNU array into runs of consecutive values, each at most 70 long. Example:
            // [10, 11, 12, 20, 21] gives [[10, 11, 12], [20, 21]], and 75 consecutive PNUs give a
            // run of 70 followed by a run of 5. Unsorted or repeated values start new runs, e.g.
            // [5, 4] gives [[5], [4]]. The seed list is added to results first, so an empty source
            // returns one empty list.
            var results = new List<List<int>> { new List<int>() };

            source.Aggregate(results[0], (b, c) =>
            {
                // A value that does not follow the previous one by exactly 1 closes the current
                // run.
                if (b.Count > 0 && b.Last() != c - 1)
                {
                    b = new List<int>();
                    results.Add(b);
                }
                // A run that already holds 70 values is closed even when the next value is
                // consecutive.
                if (b.Count < 70)
                {
                    b.Add(c);
                }
                else
                {
                    b = new List<int>();
                    results.Add(b);
                    b.Add(c);
                }


                return b;
            });
            return results;
        }

        /// <summary>
        /// Only for EKE100, EKE110, EKF and EKC22x: looks up each queued read key in the master
        /// collection, parses its PNU column, sorts and de-duplicates the values and splits them
        /// into runs. An empty read list leaves the buckets as they were; int.Parse throws on a PNU
        /// that is not an integer.
        /// </summary>
        private void updateReadPNUBuckets()
        {
            if (mName0.ToUpper() == Constants.EKE100.ToUpper() || mName0.ToUpper() == Constants.EKE110.ToUpper() || mName0.ToUpper() == Constants.EKF.ToUpper() || mName0.ToUpper() == Constants.EKC22x.ToUpper())
            {
                List<int> PnuList = new List<int>();
                for (int KeyIndex = 0; KeyIndex < mReadParameterCollection.Count; KeyIndex++)
                {
                    string PnuValue = string.Empty;
                    string mKey = mReadParameterCollection.Keys.ElementAt(KeyIndex);
                    IParameter ObjIParameter = null;
                    mParameterCollection.TryGetValue(mKey, out ObjIParameter);
                    ObjIParameter.GetColumnValue(global::Dorrevia.Framework.Constants.PNU, out PnuValue);
                    PnuList.Add(int.Parse(PnuValue));
                }
                // Example: PNUs 3, 1, 2, 2, 9 become 1, 2, 3, 9 and then the buckets [1, 2, 3] and
                // [9].
                var sortedPnus = PnuList.OrderBy(x => x).Distinct();
                if (sortedPnus.Any())
                {
                    mReadPNUBuckets = SplitArray(sortedPnus.ToArray());
                }
            }
        }
        /// <summary>
        /// Same as updateReadPNUBuckets for the special-polling list. With no special parameters
        /// the previous buckets remain until emptySpecialPNUBuckets clears them.
        /// </summary>
        private void updateSpecialPNUBuckets()
        {
            if (mName0.ToUpper() == Constants.EKE100.ToUpper() || mName0.ToUpper() == Constants.EKE110.ToUpper() || mName0.ToUpper() == Constants.EKF.ToUpper() || mName0.ToUpper() == Constants.EKC22x.ToUpper())
            {
                List<int> PnuList = new List<int>();
                for (int KeyIndex = 0; KeyIndex < mSpecialPollingParameterList.Count; KeyIndex++)
                {
                    string PnuValue = string.Empty;
                    string mKey = mSpecialPollingParameterList.Keys.ElementAt(KeyIndex);
                    IParameter ObjIParameter = null;
                    mParameterCollection.TryGetValue(mKey, out ObjIParameter);
                    ObjIParameter.GetColumnValue(global::Dorrevia.Framework.Constants.PNU, out PnuValue);
                    PnuList.Add(int.Parse(PnuValue));
                }
                var sortedPnus = PnuList.OrderBy(x => x).Distinct();
                if (sortedPnus.Any())
                {
                    mSpecialPNUBuckets = SplitArray(sortedPnus.ToArray());
                }
            }
        }

        /// <summary>
        /// Read Write Engine
        /// </summary>
        private void ReadWriteEngine(int ReadInterval, IController ICONTROLLER, bool log)
        {
            // Runs on the engine thread until EngineRunning is cleared. Each pass checks for a
            // stop, refreshes the PNU buckets, verifies that the same device is connected and
            // drops duplicates from the read list. It then reads by family: AKCC25/AKCC55 in
            // slices of 24, EKE100/EKE110/EKF/EKC22x by PNU bucket, MPK through one parameter,
            // others one parameter at a time. Pending writes follow, and the thread waits on
            // mManualResetEvent before the next pass. The final status decides what is reported to
            // ICONTROLLER.
            mParameterCollectionModification = false;

            // raiseFlag is re-armed for each start so the first 'Last read' of this run is posted
            // through its own branch.
            raiseFlag = true;
            // With the static interval IsReadIntervalStopped becomes false, and the end of the
            // pass clears EngineRunning instead of waiting, so exactly one pass runs.
            bool IsReadIntervalDynamic = false;
            bool IsReadIntervalStopped = true;
            string ThreadId = Thread.CurrentThread.ManagedThreadId.ToString();

            mLogFile.LogData(Constants.LOGFILE_PATH, "Enter Thread Id:" + ThreadId);
            int status = 0;
            string description = "";
            Stopwatch stopWatch = null;

            DateTime currentDateTime = System.DateTime.Now;

            string filePath = Path.Combine((Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + Constants.FILEPATH_SUFFIX, Constants.KOOLPROG);

            string Filename = filePath + Constants.PATH_SEPARATOR + Constants.MONITOR + "_" + mDeviceKey + "_" + currentDateTime.Month.ToString() + Constants.NAME1NAME2_SEPARATOR + currentDateTime.Day.ToString() + Constants.NAME1NAME2_SEPARATOR + currentDateTime.Year.ToString() + Constants.FILETYPE_CSV;

            try
            {
                if (ReadInterval == Constants.READINTERVAL_DYNAMIC)                         // -1000 is dynamic, 0 is readall write all
                {
                    IsReadIntervalDynamic = true;
                }
                if (ReadInterval == Constants.READINTERVAL_STATIC)                          // Read Write All Mode
                {
                    IsReadIntervalStopped = false;
                }

                description = "Engine Started";

                // The start is reported to the controller before any device access.
                ICONTROLLER.UpdateStatus(Constants.CORE_ENGINESTARTED, Constants.CORE_LOG_SUCCESS, description, DateTime.Now);
                mLogFile.LogData(Constants.LOGFILE_PATH, "Engine Started: " + Constants.CORE_SUCCESS.ToString());

                // Device info is fetched only once per instance and is not refreshed by later
                // engine starts.
                if (mConnectedDeviceInfo == null)
                {
                    mConnectedDeviceInfo = mDYConfigMgr.GetConnectedDeviceInfo();
                }


                // Limits the end-of-first-read notification to once per engine run.
                bool FiredEventOnce = true;

                // Built once before the loop and rebuilt again at the top of every pass.
                updateSpecialPNUBuckets();

                while (EngineRunning)
                {
                    // Stop check before any device work in the pass.
                    if (StopEngine)
                    {
                        EngineRunning = false;
                        status = ENGINESTOP_REQUESTED;
                        mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine is true before reading loop");
                        break;
                    }

                    // With the chart open, a completed parameter request marks the read loop as
                    // entered on every pass.
                    if ((this.mCompletionStatusOfAddReadParameter == true) && (this.mIsChartOpen == true))
                    {
                        mEnteredTheReadLoop = true;
                    }

                    // With the chart closed, the read loop is marked only until the first full
                    // read finishes, and only for families in pnuSupportedFamilies, matched on the
                    // cached device info's Name0.
                    if ((this.mCompletionStatusOfAddReadParameter == true) && (FiredEventOnce == true) && (this.mIsChartOpen == false) && (Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0)))
                    {
                        this.mEnteredTheReadLoop = true;
                        Console.WriteLine("Started...!!!!!!!");
                        Console.WriteLine(DateTime.Now);
                    }

                    // Rebuilding each pass picks up parameters added or removed since the previous
                    // pass.
                    updateReadPNUBuckets();
                    updateSpecialPNUBuckets();


                    // While automation parsing or an EKE-100 firmware update is active, the whole
                    // body below is skipped, including the wait, so the loop only repeats the
                    // checks above until stopped.
                    if ((mIsAutomationParse == false) && (mIsEKE100FirmwareUpdate == false))           // This is for Automation check
                    {
                        bool IsVarChanged = false;
                        // A swapped device ends the engine with CORE_DEVICECHANGED, which is
                        // reported to the controller after the loop.
                        status = ISDeviceChanged(ref IsVarChanged);

                        if (IsVarChanged)
                        {
                            EngineRunning = false;

                            status = Constants.CORE_DEVICECHANGED;
                            mLogFile.LogData(Constants.LOGFILE_PATH, "Device changed status is true @ configurationMgr-ReadwriteEngine ");
                            break;
                        }
                        if (StopEngine)
                        {
                            EngineRunning = false;
                            status = ENGINESTOP_REQUESTED;
                            mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine is true @ configurationMgr-ReadwriteEngine ");
                            break;
                        }
                        // The stopwatch measures the whole pass, reads and writes included, for
                        // the wait computed at the end.
                        if (IsReadIntervalStopped)
                        {
                            stopWatch = new Stopwatch();
                            stopWatch.Start();
                        }

                        currentDateTime = System.DateTime.Now;
                        int Index = 0;

                        // Marks the master entry of each special-polling parameter as not yet read
                        // in this pass.
                        for (Index = 0; Index < mSpecialPollingParameterList.Count; Index++)
                        {
                            string PnuValue = string.Empty;
                            string mKey = mSpecialPollingParameterList.Keys.ElementAt(Index);
                            IParameter ObjIParameter = null;
                            mParameterCollection.TryGetValue(mKey, out ObjIParameter);
                            ObjIParameter.GetColumnValue(global::Dorrevia.Framework.Constants.PNU, out PnuValue);
                            if (ObjIParameter != null)
                            {
                                ObjIParameter.IsPNURead = false;
                            }
                        }


                        // A parameter in both lists is polled only as special-polling: it is
                        // removed from the read list here.
                        foreach (string speN in mSpecialPollingParameterList.Keys)
                        {
                            if (mReadParameterCollection.ContainsKey(speN))
                            {
                                IParameter speP = null;
                                mSpecialPollingParameterList.TryGetValue(speN, out speP);
                                if (speP != null)
                                {
                                    mReadParameterCollection.TryRemove(speN, out speP);
                                }
                            }
                        }

                        bool isCycleCompleted = false;

                        // The family blocks below run only when there is something to read or
                        // write.
                        if (mReadParameterCollection.Count > 0 || mSpecialPollingParameterList.Count > 0 || mWriteParameterCollection.Count > 0)
                        {
                            // AKCC55 and AKCC25 read through ReadBulkData in slices.
                            if (mName0.ToUpper() == Constants.AKCC55.ToUpper() || mName0.ToUpper() == Constants.AKCC25.ToUpper())
                            {
                                try
                                {
                                    // Reads happen until the first full read has completed, and on
                                    // every pass while the chart is open.
                                    if ((mParameterCollectionModification == false) || (mIsChartOpen == true))
                                    {
                                        ICONTROLLER.UpdateStatus(Constants.CORE_CYCLESTARTED, Constants.CORE_LOG_SUCCESS, "Cycle Started", currentDateTime);
                                        if (mSpecialPollingParameterList.Count > 0)
                                        {
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "mSpecialPollingParameterList Started: ");

                                            if (StopEngine)
                                            {
                                                EngineRunning = false;
                                                status = ENGINESTOP_REQUESTED;
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                break;
                                            }
                                            #region Modified Code

                                            // Slice loop: quo full slices of 24, then one slice of
                                            // the remainder. With 50 parameters, quo is 2 and rem
                                            // 2, so slices start at 0 and 24 with 24 entries each,
                                            // then at 48 with 2. With 48 parameters the last slice
                                            // has 0 entries, UpdatemParameterCollection returns
                                            // READCOLLECTION_EMPTY, and the loop ends with
                                            // CORE_SUCCESS.
                                            int SplitIndex = 0;
                                            int TakeIndex = 24;
                                            int quo = mSpecialPollingParameterList.Count() / 24;
                                            int rem = mSpecialPollingParameterList.Count() % 24;
                                            int takelast = 1;

                                            while (quo > 0 || takelast > 0)
                                            {
                                                if ((takelast > 0) && quo == 0)
                                                {
                                                    TakeIndex = rem;
                                                    takelast = 0;
                                                }
                                                // Automation parsing may start while slices are
                                                // being read; it ends the slicing without failing
                                                // the pass.
                                                if (mIsAutomationParse == true)
                                                {
                                                    break;
                                                }
                                                status = UpdatemParameterCollection(SplitIndex, TakeIndex, mSpecialPollingParameterList, ref mParameterCollection);
                                                if (status == Constants.CORE_SUCCESS)
                                                {
                                                    SplitIndex += TakeIndex;
                                                    quo--;
                                                }
                                                else if (status == READCOLLECTION_EMPTY)
                                                {
                                                    status = Constants.CORE_SUCCESS;
                                                    break;
                                                }
                                                else
                                                {
                                                    // A failed slice outside automation raises
                                                    // StopEngine and suppresses the next 'Last read'
                                                    // post; the check below then ends the engine.
                                                    if (mIsAutomationParse == true)
                                                    {
                                                        break;
                                                    }
                                                    StopEngine = true;
                                                    setUpdatedReadValueStatus(false);
                                                    break;
                                                }
                                            }


                                            // Any status other than CORE_SUCCESS here clears
                                            // EngineRunning and breaks out of the engine loop, so
                                            // the write step of this pass is skipped.
                                            if (mIsAutomationParse == false)
                                            {
                                                if (status != Constants.CORE_SUCCESS)
                                                {
                                                    EngineRunning = false;
                                                    mLogFile.LogData(Constants.LOGFILE_PATH, "Special polling parameter failed @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                    break;
                                                }
                                            }


                                            #endregion
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "mSpecialPollingParameterList Stopped: ");
                                        }

                                        // Same slicing over the normal read list, after the
                                        // special-polling list.
                                        if (mReadParameterCollection.Count > 0)
                                        {
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection Started: ");

                                            if (StopEngine)
                                            {
                                                EngineRunning = false;
                                                status = ENGINESTOP_REQUESTED;
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                                break;
                                            }
                                            #region Modified Code

                                            int SplitIndex = 0;
                                            int TakeIndex = 24;
                                            int quo = mReadParameterCollection.Count() / 24;
                                            int rem = mReadParameterCollection.Count() % 24;
                                            int takelast = 1;

                                            while (quo > 0 || takelast > 0)
                                            {
                                                if ((takelast > 0) && quo == 0)
                                                {
                                                    TakeIndex = rem;
                                                    takelast = 0;
                                                }
                                                if (mIsAutomationParse == true)
                                                {
                                                    break;
                                                }
                                                status = UpdatemParameterCollection(SplitIndex, TakeIndex, mReadParameterCollection, ref mParameterCollection);
                                                if (status == Constants.CORE_SUCCESS)
                                                {
                                                    SplitIndex += TakeIndex;
                                                    quo--;
                                                }
                                                else if (status == READCOLLECTION_EMPTY)
                                                {
                                                    status = Constants.CORE_SUCCESS;
                                                    break;
                                                }
                                                else
                                                {
                                                    if (mIsAutomationParse == true)
                                                    {
                                                        break;
                                                    }
                                                    StopEngine = true;
                                                    setUpdatedReadValueStatus(false);
                                                    break;
                                                }
                                            }


                                            if (mIsAutomationParse == false)
                                            {
                                                if (status != Constants.CORE_SUCCESS)
                                                {
                                                    EngineRunning = false;
                                                    mLogFile.LogData(Constants.LOGFILE_PATH, "Special polling parameter failed @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                    break;
                                                }
                                            }

                                            #endregion


                                            mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection Stopped: ");
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // A 'Collection was modified' exception restarts the pass at
                                    // the loop head and skips the writes; any other exception is
                                    // dropped and the pass continues with the writes.
                                    if (exc.Message == "Collection was modified; enumeration operation may not execute.")
                                    {
                                        continue;
                                    }
                                }
                                // Writes follow the reads in the same pass; a failed write, or an
                                // engine already cleared, ends the loop.
                                status = writeAllParameters(out bool isBreakTheLoopInner, ReadInterval, ICONTROLLER, currentDateTime, log, ref status);
                                if (isBreakTheLoopInner == true)
                                {
                                    break;
                                }
                                // End of the first full read with the chart closed: later passes
                                // stop reading because mParameterCollectionModification is set,
                                // the end-of-reading notification is sent once, and this pass's
                                // 'Last read' post is suppressed.
                                if ((this.mCompletionStatusOfAddReadParameter == true) && (this.mEnteredTheReadLoop == true) && (FiredEventOnce == true) && (this.mIsChartOpen == false))
                                {
                                    mParameterCollectionModification = true;

                                    mEnteredTheReadLoop = false;
                                    FiredEventOnce = false;
                                    Console.WriteLine("Ended the entire read from the controller...!!!!!!!");
                                    Console.WriteLine(DateTime.Now);
                                    setUpdatedReadValueStatus(false);
                                    ICONTROLLER.UpdateTheEndOfReadingStatus(true);
                                }

                                // When a controller was connected with the graph open, the engine
                                // ends after this pass with
                                // EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE, and the code after
                                // the loop returns without posting an engine-stopped status.
                                if ((this.mCompletionStatusOfAddReadParameter == true) && (mEnteredTheReadLoop == true) && (this.mControllerConnectionWhileGraphOpened == true))
                                {
                                    ICONTROLLER.UpdateTheEndOfReadingStatus(true);
                                    this.mCompletionStatusOfAddReadParameter = false;
                                    this.mControllerConnectionWhileGraphOpened = false;
                                    mEnteredTheReadLoop = false;

                                    EngineRunning = false;
                                    status = Constants.EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE;
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "Terminate the complete read Cycle @ configurationMgr-ReadwriteEngine ");
                                    break;
                                }

                                /***To solve the issue on AKCC-Monitor Device to show more than a cycle(cycles is completed in 10.36 AK-CC25-85 to take its values) ***/
                                if ((raiseFlag == true) && (getUpdatedReadValueStatus() == true) && (!mIsChartOpen))
                                {
                                    // Both branches post the same 'Last read' status; only this
                                    // first one also clears raiseFlag. Once updatedReadValue is
                                    // false, nothing is posted here until it is set again.
                                    setUpdatedReadValueStatus(false);
                                    ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                    raiseFlag = false;
                                }
                                else if (getUpdatedReadValueStatus() == true && !mIsChartOpen)
                                {
                                    setUpdatedReadValueStatus(false);
                                    ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);

                                }

                                // With the chart open, a 'Last read' status is posted on every
                                // pass.
                                if (mIsChartOpen)
                                {
                                    ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                }
                                // Tells the generic fallback below that this pass already read and
                                // wrote.
                                isCycleCompleted = true;
                            }
                        }

                        // Read Write Engine Triggered
                        if (mReadParameterCollection.Count > 0 || mSpecialPollingParameterList.Count > 0 || mWriteParameterCollection.Count > 0)
                        {
                            // These families read by PNU bucket: each ReadInstData call gets a
                            // whole run of consecutive PNUs together with one parameter found from
                            // the run's first PNU.
                            if (mName0.ToUpper() == Constants.EKE100.ToUpper() || mName0.ToUpper() == Constants.EKE110.ToUpper() || mName0.ToUpper() == Constants.EKF.ToUpper() || mName0.ToUpper() == Constants.EKC22x.ToUpper())
                            {
                                if (mReadParameterCollection.Count > 0 || mSpecialPollingParameterList.Count > 0)
                                {
                                    ICONTROLLER.UpdateStatus(Constants.CORE_CYCLESTARTED, Constants.CORE_LOG_SUCCESS, "Cycle Started", currentDateTime);
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "mSpecialPollingParameterList Started: ");
                                    #region Use Buckets to read from device
                                    try
                                    {
                                        if (((mParameterCollectionModification == false) || (mIsChartOpen == true)))
                                        {
                                            // ToList iterates a copy of the outer list, so the
                                            // bucket field can be replaced meanwhile without
                                            // breaking this loop.
                                            foreach (List<int> pnus in mSpecialPNUBuckets.ToList())
                                            {
                                                if (StopEngine)
                                                {
                                                    EngineRunning = false;
                                                    status = ENGINESTOP_REQUESTED;
                                                    mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                    break;
                                                }
                                                string variableName = string.Empty;
                                                // The bucket's first PNU, compared as text with each
                                                // parameter's PNU column, finds the parameter whose
                                                // VARIABLENAME is the key into the master
                                                // collection.
                                                var iParameter = mSpecialPollingParameterList.Values.FirstOrDefault(x => x.ParameterDataRow[Constants.PNU].ToString() == pnus[0].ToString());
                                                if (iParameter != null)
                                                {
                                                    iParameter.GetColumnValue(Constants.VARIABLENAME, out variableName);
                                                }
                                                IParameter ObjIParameter = null;
                                                mParameterCollection.TryGetValue(variableName, out ObjIParameter);
                                                string strRegex = "";
                                                if (mIsEKE100FirmwareUpdate == false)           // This is for EKE-100/EKE-110 online FW update
                                                {
                                                    status = mDYConfigMgr.ReadInstData(ref mParameterCollection, ObjIParameter, pnus, out strRegex);
                                                }
                                                if (status != Constants.CORE_SUCCESS)
                                                {
                                                    EngineRunning = false;
                                                    mLogFile.LogData(Constants.LOGFILE_PATH, "Special polling parameter failed @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                    break;
                                                }
                                                // Progress is reported only in the read-all mode
                                                // with interval 0.
                                                if (ReadInterval == 0)
                                                {
                                                    computeAndUpdateProgress(Index, mSpecialPollingParameterList.Count, "Read: Parameter: " + variableName + " Value: " + ObjIParameter.Value.ToString(), ICONTROLLER);
                                                }
                                            }
                                        }
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mSpecialPollingParameterList Ended: ");
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection Started: ");
                                        var buckets = mReadPNUBuckets.ToList();
                                        // The buckets are taken as a copy and the field is emptied.
                                        // updateReadPNUBuckets rebuilds the field at the start of
                                        // the next cycle, and only when the read list is not
                                        // empty.
                                        mReadPNUBuckets = new List<List<int>>();


                                        if (((mParameterCollectionModification == false) || (mIsChartOpen == true)))
                                        {
                                            foreach (var pnus in buckets)
                                            {
                                                // Stops the remaining buckets as soon as the engine
                                                // has been cleared.
                                                if (!EngineRunning)
                                                {
                                                    break;
                                                }
                                                if (StopEngine)
                                                {
                                                    EngineRunning = false;
                                                    status = ENGINESTOP_REQUESTED;
                                                    mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                                    break;
                                                }
                                                string variableName = string.Empty;
                                                if (pnus.Count > 0)
                                                {
                                                    var iParameter = mReadParameterCollection.Values.FirstOrDefault(x => x.ParameterDataRow[Constants.PNU].ToString() == pnus[0].ToString());
                                                    if (iParameter != null)
                                                    {
                                                        iParameter.GetColumnValue(Constants.VARIABLENAME, out variableName);
                                                    }
                                                }
                                                IParameter ObjIParameter = null;
                                                mParameterCollection.TryGetValue(variableName, out ObjIParameter);
                                                string strRegex = "";
                                                // Buckets whose first PNU matches no queued
                                                // parameter are skipped instead of read.
                                                if (ObjIParameter != null)
                                                {
                                                    status = mDYConfigMgr.ReadInstData(ref mParameterCollection, ObjIParameter, pnus, out strRegex);
                                                    if (status != Constants.CORE_SUCCESS)
                                                    {
                                                        EngineRunning = false;
                                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection failed @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                                        break;
                                                    }

                                                    if (ReadInterval == 0)
                                                    {
                                                        computeAndUpdateProgress(Index, mReadParameterCollection.Count, "Read: Parameter: " + variableName + " Value: " + ObjIParameter.Value.ToString(), ICONTROLLER);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        // Same exception handling as in the AKCC block: only the
                                        // collection-modified case restarts the pass.
                                        if (exc.Message == "Collection was modified; enumeration operation may not execute.")
                                        {
                                            continue;
                                        }
                                    }
                                    // Same first-read bookkeeping as in the AKCC block, applied
                                    // after the bucket reads.
                                    if ((this.mCompletionStatusOfAddReadParameter == true) && (this.mEnteredTheReadLoop == true) && (FiredEventOnce == true) && (this.mIsChartOpen == false))
                                    {
                                        mParameterCollectionModification = true;

                                        mEnteredTheReadLoop = false;
                                        FiredEventOnce = false;
                                        Console.WriteLine("Ended the entire read from the controller...!!!!!!!");
                                        Console.WriteLine(DateTime.Now);
                                        setUpdatedReadValueStatus(false);
                                        ICONTROLLER.UpdateTheEndOfReadingStatus(true);
                                    }

                                    if ((this.mCompletionStatusOfAddReadParameter == true) && (mEnteredTheReadLoop == true) && (this.mControllerConnectionWhileGraphOpened == true))
                                    {
                                        ICONTROLLER.UpdateTheEndOfReadingStatus(true);
                                        this.mCompletionStatusOfAddReadParameter = false;
                                        this.mControllerConnectionWhileGraphOpened = false;
                                        mEnteredTheReadLoop = false;

                                        EngineRunning = false;
                                        status = Constants.EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE;
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "Terminate the complete read Cycle @ configurationMgr-ReadwriteEngine ");
                                        break;
                                    }

                                    // Done to solve the issue on AKCC-Monitor Device to show more than a cycle(cycles is completed in 10.36 AK-CC25-85 to take its values)
                                    if ((raiseFlag == true) && (getUpdatedReadValueStatus() == true) && (!mIsChartOpen))
                                    {
                                        setUpdatedReadValueStatus(false);
                                        ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                        raiseFlag = false;
                                    }
                                    else if (getUpdatedReadValueStatus() == true && !mIsChartOpen)
                                    {
                                        setUpdatedReadValueStatus(false);
                                        ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                    }
                                    if (mIsChartOpen)
                                    {
                                        ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                    }
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection Ended: ");
                                    #endregion Buckets
                                }

                                // This write step also runs when both read lists are empty,
                                // because the block is entered for a non-empty write list alone.
                                status = writeAllParameters(out bool isBreakTheLoop, ReadInterval, ICONTROLLER, currentDateTime, log, ref status);
                                if (isBreakTheLoop == true)
                                {
                                    break;
                                }
                                isCycleCompleted = true;
                            }
                        }

                        // MPK path: used when the MPK set is loaded and at most one ordinary read
                        // parameter is queued, as StartHeartBeat sets up.
                        if (mName0.ToUpper() == Constants.MPK.ToUpper() && mMPK_ParameterCollection.Count > 0 && mReadParameterCollection.Count <= 1)
                        {
                            ICONTROLLER.UpdateStatus(Constants.CORE_CYCLESTARTED, Constants.CORE_LOG_SUCCESS, "Cycle Started", currentDateTime);
                            if (!EngineRunning)
                            {
                                break;
                            }

                            if (StopEngine)
                            {
                                EngineRunning = false;
                                status = ENGINESTOP_REQUESTED;
                                mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                break;
                            }
                            IParameter f015_Param = null;
                            string variableName = string.Empty;
                            // Stops at the first entry whose READONLY column is not ONE; if every
                            // entry is read-only, the variable keeps the last entry visited.
                            foreach (string key in mMPK_ParameterCollection.Keys)
                            {
                                mMPK_ParameterCollection.TryGetValue(key, out f015_Param);

                                string ReadOnly;

                                f015_Param.GetColumnValue(Constants.READONLY, out ReadOnly);
                                if (ReadOnly != Constants.ONE)
                                {
                                    break; // Once we found the parameter F01.5, hence break the loop
                                }

                            }
                            if (f015_Param != null)
                            {
                                List<int> pnus = new List<int>();
                                // An empty PNU list is passed, as in the generic per-parameter
                                // path.
                                status = mDYConfigMgr.ReadInstData(ref mMPK_ParameterCollection, f015_Param, pnus, out variableName);
                                if (status != Constants.CORE_SUCCESS)
                                {
                                    EngineRunning = false;
                                    mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection failed @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                    break;
                                }
                                ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                            }
                            status = writeAllParameters(out bool isBreakTheLoop, ReadInterval, ICONTROLLER, currentDateTime, log, ref status);
                            if (isBreakTheLoop == true)
                            {
                                break;
                            }
                            isCycleCompleted = true;
                        }

                        else if (mName0.ToUpper() == Constants.ERC11X.ToUpper() && Convert.ToDouble(mConnectedDeviceInfo.Name4, CultureInfo.InvariantCulture.NumberFormat) > 6 && !BleObj.mIsBleConnected)
                        {

                            status = mDYConfigMgr.GetERCActiveAlarms(out mERCAlarmValue);
                        }

                        // Generic fallback, used when no family-specific block completed a pass.
                        if (isCycleCompleted == false)
                        {
                            if (mParameterCollectionModification == false)
                            {
                                if (mReadParameterCollection.Count > 0 || mSpecialPollingParameterList.Count > 0)
                                {
                                    // Read Write Engine Triggered
                                    if ((mWriteParameterCollection.Count == 0))            // This is only for read only engine like chart
                                    {
                                        // Reads happen here only when nothing is waiting to be
                                        // written; with pending writes this pass only writes.
                                        ICONTROLLER.UpdateStatus(Constants.CORE_CYCLESTARTED, Constants.CORE_LOG_SUCCESS, "Cycle Started", currentDateTime);

                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mSpecialPollingParameterList Started: ");

                                        // Each special-polling parameter is read on its own with
                                        // an empty PNU list.
                                        for (Index = 0; Index < mSpecialPollingParameterList.Count; Index++)
                                        {
                                            if (StopEngine)
                                            {
                                                EngineRunning = false;
                                                status = ENGINESTOP_REQUESTED;
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                break;
                                            }
                                            string variableName = mSpecialPollingParameterList.Keys.ElementAt(Index);
                                            IParameter ObjIParameter = null;
                                            mParameterCollection.TryGetValue(variableName, out ObjIParameter);
                                            string strRegex = "";
                                            List<int> pnus = new List<int>();
                                            status = mDYConfigMgr.ReadInstData(ref mParameterCollection, ObjIParameter, pnus, out strRegex);
                                            if (status != Constants.CORE_SUCCESS)
                                            {
                                                EngineRunning = false;
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "Special polling parameter failed @specialpollingparameterlist configurationMgr-ReadwriteEngine");
                                                break;
                                            }
                                            if (ReadInterval == 0)
                                            {
                                                computeAndUpdateProgress(Index, mSpecialPollingParameterList.Count, "Read: Parameter: " + variableName + " Value: " + ObjIParameter.Value.ToString(), ICONTROLLER);
                                            }
                                        }


                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mSpecialPollingParameterList Ended: ");
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection Started: ");

                                        for (Index = 0; Index < mReadParameterCollection.Count; Index++)     // Normal polling parameter collection
                                        {
                                            if (!EngineRunning)
                                            {
                                                break;
                                            }
                                            if (StopEngine)
                                            {
                                                EngineRunning = false;
                                                status = ENGINESTOP_REQUESTED;
                                                mLogFile.LogData(Constants.LOGFILE_PATH, "StopEngine  is true @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                                break;
                                            }
                                            string variableName = mReadParameterCollection.Keys.ElementAt(Index);
                                            IParameter ObjIParameter = null;
                                            mParameterCollection.TryGetValue(variableName, out ObjIParameter);
                                            string strRegex = "";
                                            // Read keys missing from the master collection are
                                            // skipped.
                                            if (ObjIParameter != null)
                                            {
                                                List<int> pnus = new List<int>();
                                                status = mDYConfigMgr.ReadInstData(ref mParameterCollection, ObjIParameter, pnus, out strRegex);
                                                if (status != Constants.CORE_SUCCESS)
                                                {
                                                    EngineRunning = false;
                                                    mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection failed @mReadParameterCollection configurationMgr-ReadwriteEngine");
                                                    break;
                                                }
                                                if (ReadInterval == 0)
                                                {
                                                    computeAndUpdateProgress(Index, mReadParameterCollection.Count, "Read: Parameter: " + variableName + " Value: " + ObjIParameter.Value.ToString(), ICONTROLLER);
                                                }
                                            }
                                        }
                                        // Same first-read bookkeeping as in the family blocks.
                                        if ((this.mCompletionStatusOfAddReadParameter == true) && (this.mEnteredTheReadLoop == true) && (FiredEventOnce == true) && (this.mIsChartOpen == false))
                                        {
                                            mParameterCollectionModification = true;

                                            mEnteredTheReadLoop = false;
                                            FiredEventOnce = false;
                                            Console.WriteLine("Ended the entire read from the controller...!!!!!!!");
                                            Console.WriteLine(DateTime.Now);
                                            setUpdatedReadValueStatus(false);
                                            ICONTROLLER.UpdateTheEndOfReadingStatus(true);
                                        }

                                        if ((this.mCompletionStatusOfAddReadParameter == true) && (mEnteredTheReadLoop == true) && (this.mControllerConnectionWhileGraphOpened == true))
                                        {
                                            ICONTROLLER.UpdateTheEndOfReadingStatus(true);
                                            this.mCompletionStatusOfAddReadParameter = false;
                                            this.mControllerConnectionWhileGraphOpened = false;
                                            mEnteredTheReadLoop = false;

                                            EngineRunning = false;
                                            status = Constants.EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE;
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "Terminate the complete read Cycle @ configurationMgr-ReadwriteEngine ");
                                            break;
                                        }

                                        //Done to solve the issue on AKCC-Monitor Device to show more than a cycle(cycles is completed in 10.36 AK-CC25-85 to take its values)
                                        if ((raiseFlag == true) && (getUpdatedReadValueStatus() == true) && (!mIsChartOpen))
                                        {
                                            setUpdatedReadValueStatus(false);
                                            ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                            raiseFlag = false;
                                        }
                                        else if (getUpdatedReadValueStatus() == true && !mIsChartOpen)
                                        {
                                            setUpdatedReadValueStatus(false);
                                            ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                        }
                                        if (mIsChartOpen)
                                        {
                                            ICONTROLLER.UpdateStatus(Constants.CORE_LASTREAD_LOG_SUCCESS, Constants.CORE_LOG_SUCCESS, "Last read:" + currentDateTime.ToShortTimeString(), currentDateTime);
                                        }
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mReadParameterCollection Ended: ");

                                    }
                                }
                            }

                            // Writes run even when the reads above were skipped because the first
                            // full read had already finished.
                            status = writeAllParameters(out bool isBreakTheLoop2, ReadInterval, ICONTROLLER, currentDateTime, log, ref status);
                            if (isBreakTheLoop2 == true)
                            {
                                break;
                            }
                        }

                        // The engine waits only after a successful pass; after a failed status the
                        // next pass starts without waiting.
                        if (IsReadIntervalStopped == true)
                        {
                            if (status == Constants.CORE_SUCCESS)
                            {
                                stopWatch.Stop();
                                var ts = stopWatch.Elapsed;

                                if (IsReadIntervalDynamic)
                                {
                                    // Dynamic mode aligns the wait to whole seconds of pass time:
                                    // with 2.4 s elapsed, floor(2.4) + 1 = 3, so it waits 3 ×
                                    // READINTERVAL_MILLISECOND minus 2400 ms.
                                    int waitTimeinMilliseconds = (((int)Math.Floor(ts.TotalMilliseconds / 1000) + 1) * (Constants.READINTERVAL_MILLISECOND - 0)) - (int)stopWatch.ElapsedMilliseconds;


                                    // In this class only StopReadWriteEngine sets the event, so a
                                    // signal is treated as a stop request.
                                    bool isEventRaised = mManualResetEvent.WaitOne(waitTimeinMilliseconds);

                                    if (isEventRaised)
                                    {
                                        status = ENGINESTOP_REQUESTED;
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "mManualResetEvent.WaitOne(waitTimeinMilliseconds) is true when isReadIntervalDynamic = true @1695");
                                        EngineRunning = false;
                                    }

                                }
                                if (!IsReadIntervalDynamic)
                                {
                                    // Fixed mode waits out the rest of ReadInterval: with 5000 and
                                    // a 1200 ms pass it waits up to 3801 ms. A pass longer than
                                    // the interval is logged as an overrun and the next pass
                                    // starts at once.
                                    int timeDiff = (int)(ReadInterval - ts.TotalMilliseconds);
                                    if (timeDiff < 0)
                                    {
                                        Console.WriteLine("Cycle OverRun");
                                        mLogFile.LogData(Constants.LOGFILE_PATH, "Constants.CORE_CYCLEOVERRUN @ 1708");
                                    }
                                    else
                                    {
                                        bool isEventRaised = mManualResetEvent.WaitOne((timeDiff + 1));
                                        if (isEventRaised)
                                        {
                                            mLogFile.LogData(Constants.LOGFILE_PATH, "bool isEventRaised = mManualResetEvent.WaitOne(timeDiff + 1) is true isReadIntervalDynamic = false @ 1719");
                                            status = ENGINESTOP_REQUESTED;
                                            EngineRunning = false;

                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            // With the static interval the engine ends after this single pass.
                            EngineRunning = false;
                        }
                    }
                }
                mLogFile.LogData(Constants.LOGFILE_PATH, "Engine stopped: " + status.ToString() + "-" + description);
            }
            catch (Exception exc)
            {
                // An unexpected exception ends the engine; it is logged with the thread id and
                // reported like a requested stop.
                status = ENGINESTOP_REQUESTED;
                mLogFile.LogData(Constants.LOGFILE_PATH, "Thread Id:" + ThreadId + "-" + exc.Message);
            }
            // After a first-cycle exit EngineRunning is already false, and no status is posted.
            if (status == Constants.EXIT_FROM_LOOP_AFTER_COMPLETING_FIRST_CYCLE)
            {
                return;
            }
            else if (status == Constants.CORE_DEVICECHANGED)
            {
                // A device change is reported with its own code; the description still holds
                // 'Engine Started'.
                ICONTROLLER.UpdateStatus(Constants.CORE_DEVICECHANGED, status, description, DateTime.Now);
            }
            else if (status != ENGINESTOP_REQUESTED)
            {
                // Other statuses are reported as CORE_ENGINESTOPPED with the failing code; for the
                // version-not-supported status the description keeps its earlier text.
                if (status != Constants.CORE_DEVICECHANGED_KOOLUSB_VERSION_NOTSUPPORTED && status !=  Constants.CORE_DEVICECHANGED)
                {
                    description = "Engine Stopped";
                }
                ICONTROLLER.UpdateStatus(Constants.CORE_ENGINESTOPPED, status, description, DateTime.Now);
            }
            else
            {
                description = "Engine Stopped";
                ICONTROLLER.UpdateStatus(Constants.CORE_ENGINESTOPPED, status, description, DateTime.Now);
            }
            // Clears EngineRunning so StopReadWriteEngine and IsReadWriteEngineRunning see the
            // thread as finished.
            resetEngineStatus();
        }

        /// <summary>
        /// Write step of a pass: AKCC25/AKCC55 (exact name match) send the whole write list through
        /// SaveCollection, other families go through writeAll. isBreakTheLoop is raised when
        /// writing fails, and also when the engine was already cleared before the call; in that
        /// case the writes are still sent first.
        /// </summary>
        private int writeAllParameters(out bool isBreakTheLoop, int ReadInterval, IController ICONTROLLER, DateTime currentDateTime, bool log, ref int status)
        {
            isBreakTheLoop = false;
            if (mWriteParameterCollection.Count > 0)
            {
                if (!EngineRunning)
                {
                    isBreakTheLoop = true;
                }

                if (mName0 == Constants.AKCC25 || mName0 == Constants.AKCC55)
                {
                    status = writeParameterValueForAKCCXX(ICONTROLLER, currentDateTime);
                }
                else
                {
                    status = this.writeAll(ReadInterval, ICONTROLLER, currentDateTime, log);
                }

                if (status != Constants.CORE_SUCCESS)
                {
                    EngineRunning = false;
                    this.mLogFile.LogData(Constants.LOGFILE_PATH, "Writefailed failed @mWriteParameterCollection configurationMgr-ReadwriteEngine");
                    isBreakTheLoop = true;
                }
            }
            return status;
        }

        /// <summary>
        /// return updated variable
        /// </summary>
        /// <returns></returns>
        public bool getUpdatedReadValueStatus()
        {
            return this.updatedReadValue;
        }

        /// <summary>
        /// sets updated variable as true or false without check
        /// </summary>
        /// <param name="value"></param>
        public void setUpdatedReadValueStatus(bool value)
        {
            this.updatedReadValue = value;
        }

        /// <summary>
        /// Closing the chart resets the request-complete flag and re-arms the 'Last read' post, so
        /// the next pass reports again.
        /// </summary>
        public void setChartIsOpenStatus(bool value)
        {
            mIsChartOpen = value;
            if (value == false)
            {
                mCompletionStatusOfAddReadParameter = false;
                this.setUpdatedReadValueStatus(true);
            }
        }



        public void setParameterCollectionModificationStatus(bool value)
        {
            mParameterCollectionModification = value;
        }

        /// <summary>
        /// Update un updated parametercollection with updatedparametercollection if the paarmeter is updated 
        /// </summary>
        /// <param name="SplitIndex"></param>
        /// <param name="TakeIndex"></param>
        /// <param name="CollectionList"></param>
        /// <param name="updatedCollection"></param>
        /// <returns></returns>
        public int UpdatemParameterCollection(int SplitIndex, int TakeIndex, ConcurrentDictionary<string, IParameter> CollectionList, ref Dictionary<string, IParameter> updatedCollection)
        {
            // Reads one slice of CollectionList, from SplitIndex for TakeIndex entries, through
            // ReadBulkData and copies each returned parameter into updatedCollection, replacing
            // the stored object. Returns READCOLLECTION_EMPTY when the start lies past the end or
            // the slice is empty; a ReadBulkData failure is returned unchanged.
            int status = 0;
            if (CollectionList.Select(x => x).Count() >= SplitIndex)
            {
                var collectionTaken = CollectionList.Select(x => x).Skip(SplitIndex).Take(TakeIndex).ToDictionary(x => x.Key, x => x.Value);
                if (collectionTaken.Count > 0)
                {
                    // ReadBulkData works on a separate dictionary passed by ref; the results are
                    // read back from that copy.
                    ConcurrentDictionary<string, IParameter> csc = new ConcurrentDictionary<string, IParameter>(collectionTaken);
                    status = mDYConfigMgr.ReadBulkData(ref csc);
                    if (status == Constants.CORE_SUCCESS)
                    {
                        foreach (string key in csc.Keys)
                        {
                            IParameter obj = null;

                            csc.TryGetValue(key, out obj);
                            // Keys not in updatedCollection are ignored, so a slice only updates
                            // parameters that already exist there.
                            if (updatedCollection.ContainsKey(key))
                            {
                                if (obj != null)
                                {
                                    float ExpVal = 0;

                                    obj.GetColumnValue(Constants.EXPSCALE_COLUMN, out ExpVal);

                                    // A non-zero exponent scales the raw value by 10^ExpVal, e.g.
                                    // 235 with ExpVal -1 becomes 23.5.
                                    if (ExpVal < 0 || ExpVal > 0)
                                    {
                                        var iResultx10Pow = Math.Pow(10, ExpVal);
                                        obj.Value = (float)(obj.Value * iResultx10Pow);
                                    }
                                    if (key == "Id_1048581") // Quick setup firmware version
                                    {
                                        int pnuValue = 0;
                                        int.TryParse(obj.StringValue, out pnuValue);
                                        // Splits the number into high and low byte: 770 gives
                                        // '3.2' (770 / 256 = 3, 770 % 256 = 2). A string that does
                                        // not parse becomes 0 and gives '0.0'.
                                        obj.StringValue = (pnuValue / 256).ToString() + "." + (pnuValue % 256).ToString();
                                    }
                                    updatedCollection[key] = obj;
                                }
                            }
                        }
                    }
                }
                else
                {
                    status = READCOLLECTION_EMPTY;
                }
            }
            else
            {
                status = READCOLLECTION_EMPTY;
            }
            return status;
        }

        /// <summary>
        /// Write Instantaneous Data
        /// </summary>
        /// <param name="ICONTROLLER"></param>
        /// <returns></returns>
        public int WriteInstData(IController ICONTROLLER)
        {
            // Sends every queued write outside the engine, but only when the device-change check
            // succeeds and reports the same device; otherwise that check's status is returned and
            // nothing is written. Families outside the isWriteInstData list write from the head of
            // the queue one at a time; listed families write in master-collection order in the
            // second loop.
            int status;
            IParameter parameter = null;
            string parameterKey = "";

            bool IsVarChanged = false;
            status = ISDeviceChanged(ref IsVarChanged);
            if (status == Constants.CORE_SUCCESS && IsVarChanged == false)
            {
                while (!isWriteInstData(ref mWriteParameterCollection))
                {
                    // ElementAt(0) takes whichever entry the dictionary enumerates first; each
                    // success removes it, so the next iteration picks another entry.
                    KeyValuePair<string, IParameter> kvp = mWriteParameterCollection.ElementAt(0);
                    parameterKey = kvp.Key;
                    parameter = kvp.Value;
                    var parameterValue = parameter.Value;

                    if (mName0.ToUpper() == Constants.AKCC55.ToUpper() || mName0.ToUpper() == Constants.AKCC25.ToUpper())
                    {
                        // AKCC keys of the form 'name#suffix' are written using the master
                        // parameter stored under 'name'.
                        if (parameterKey.Contains('#'))
                        {
                            string[] keyParts = parameterKey.Split('#');
                            mParameterCollection.TryGetValue(keyParts[0].ToString(), out parameter);
                            if (parameter != null)
                            {
                                status = mDYConfigMgr.WriteRPCSingleData(keyParts[0].ToString(), parameter);
                            }
                        }
                        else
                        {
                            status = mDYConfigMgr.WriteRPCSingleData(parameterKey, parameter);
                        }

                        // A failed write, or a base name not found in the master collection, ends
                        // the loop with that entry still queued.
                        if (status != Constants.CORE_SUCCESS || parameter == null)
                        {
                            break;
                        }

                        // Copies the written value back so the master collection matches what was
                        // sent.
                        mParameterCollection[parameterKey].Value = parameter.Value;

                        mWriteParameterCollection.TryRemove(parameterKey, out parameter);
                        Thread.Sleep(0);
                    }
                    else
                    {
                        status = mDYConfigMgr.WriteInstData(parameter);

                        if (status != Constants.CORE_SUCCESS)
                        {
                            break;
                        }

                        mParameterCollection[parameterKey].Value = parameter.Value;

                        mWriteParameterCollection.TryRemove(parameterKey, out parameter);
                        Thread.Sleep(0);
                    }
                }
                // Listed families are written in master-collection order, skipping keys without a
                // pending write.
                if (isWriteInstData(ref mWriteParameterCollection))
                {
                    foreach (string key in this.mParameterCollection.Keys)
                    {
                        IParameter Writeparameter = null;
                        mWriteParameterCollection.TryGetValue(key, out Writeparameter);

                        if (Writeparameter != null)
                        {
                            status = mDYConfigMgr.WriteInstData(Writeparameter);

                            if (status != Constants.CORE_SUCCESS)
                            {
                                break;
                            }

                            mParameterCollection[key].Value = Writeparameter.Value;

                            mWriteParameterCollection.TryRemove(key, out Writeparameter);
                            Thread.Sleep(0);
                        }

                    }

                }
            }
            return status;
        }

        /// <summary>
        /// is write inst data
        /// </summary>
        /// <param name="mWriteParameterCollection"></param>
        /// <returns></returns>
        public bool isWriteInstData(ref ConcurrentDictionary<string, IParameter> mWriteParameterCollection)
        {

            // Returns false only when writes are pending and mName0 is none of EKF, EKE1X, ERC21X,
            // MPK, EKE100, EKE110 or EKC22x, compared ignoring case. So 'while
            // (!isWriteInstData(...))' loops while entries remain for a one-by-one family, and an
            // empty queue always yields true.
            if (mWriteParameterCollection.Count > 0 && (mName0.ToUpper() != Constants.EKF.ToUpper() && mName0.ToUpper() != Constants.EKE1X.ToUpper() && mName0.ToUpper() != Constants.ERC21X.ToUpper() && mName0.ToUpper() != Constants.MPK.ToUpper() && mName0.ToUpper() != Constants.EKE100.ToUpper() && mName0.ToUpper() != Constants.EKE110.ToUpper() && mName0.ToUpper() != Constants.EKC22x.ToUpper()))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Parses the file and gives the PNU values;
        /// </summary>
        /// <param name="ReadparameterCollection"></param>
        /// <returns></returns>
        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            // On success the device manager's result becomes the master collection, without the
            // favourites merge the other loaders do.
            int status;
            if (mDYConfigMgr != null)
            {
                status = mDYConfigMgr.AutoReadParameterCollection(ref ReadparameterCollection);
                if (status == Constants.CORE_SUCCESS)
                {
                    mParameterCollection = ReadparameterCollection;
                }
            }
            else
            {
                status = Constants.CORE_INVALID_INTERNALCONFIG;
            }

            return status;
        }

        /// <summary>
        /// Get the keys from the collection
        /// </summary>
        /// <returns></returns>
        private List<string> getKeysFromCollection()
        {
            // Returns a new list of the master keys rather than the live key collection.
            return mParameterCollection.Keys.ToList<string>();
        }


        /// <summary>
        /// Write Parameters Into Device
        /// </summary>
        /// <returns></returns>
        private int writeParameterValueForAKCCXX(IController ICONTROLLER, DateTime currentDateTime)
        {
            // Sends the whole write list in one SaveCollection call with Operations.C2D, then
            // reports each key through progress and WriteParameterUpdated and clears the list. A
            // stop during reporting clears the rest of the list unreported and sets status to 0.
            int status;

            if (StopEngine)
            {
                EngineRunning = false;
            }

            int cnt = mWriteParameterCollection.Count;
            int cnt1 = 3;

            status = mDYConfigMgr.SaveCollection(mWriteParameterCollection, Operations.C2D, mDeviceKey);

            if (status == Constants.CORE_SUCCESS)
            {
                foreach (string key in mWriteParameterCollection.Keys)
                {

                    if (StopEngine || EngineRunning == false)
                    {
                        status = 0;
                        mWriteParameterCollection.Clear();
                        break;
                    }

                    IParameter p;
                    mWriteParameterCollection.TryGetValue(key, out p);

                    computeAndUpdateProgress(cnt, cnt1, "Write: Parameter: " + key + " Value: " + p.Value.ToString(), ICONTROLLER);

                    cnt1++;

                    //Write Success Callback  (0=OK)
                    ICONTROLLER.WriteParameterUpdated(status, key, p.Value, "", currentDateTime);
                }

                mWriteParameterCollection.Clear();
            }

            // A failed or interrupted save clears EngineRunning.
            if (status != Constants.CORE_SUCCESS)
            {
                EngineRunning = false;
            }

            return status;
        }

        /// <summary>
        /// Write All the Parameters
        /// </summary>
        /// <param name="readInterval">read interval of the engine</param>
        /// <param name="ICONTROLLER">Controller Callbackder IController</param>
        /// <param name="currentDateTime">currentdatetime</param>
        private int writeAll(int readInterval, IController ICONTROLLER, DateTime currentDateTime, bool log)
        {
            // Writes from inside the engine. For one-by-one families it honours StopEngine,
            // removes each entry after the attempt even when it failed, and reports every attempt
            // through WriteParameterUpdated. EKE100 and EKE110 then send the pending values as
            // bulk writes; the other listed families write in master-collection order.
            int status = Constants.CORE_SUCCESS;
            IParameter parameter = null;
            string parameterKey = "";
            int totalParameters = 0;
            int cnt = 0;

            string filePath = Path.Combine((Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + Constants.FILEPATH_SUFFIX, Constants.KOOLPROG);
            string Filename = filePath + Constants.PATH_SEPARATOR + Constants.WRITE + "_" + mDeviceKey + "_" + currentDateTime.Month.ToString()
                + Constants.NAME1NAME2_SEPARATOR + currentDateTime.Day.ToString() + Constants.NAME1NAME2_SEPARATOR + currentDateTime.Year.ToString() + Constants.FILETYPE_CSV;

            parameter = null;
            parameterKey = "";
            totalParameters = mWriteParameterCollection.Count;
            while (!isWriteInstData(ref mWriteParameterCollection))
            {
                // To Stop the current write operation.
                if (StopEngine)
                {
                    // A stop request only clears EngineRunning here, so the engine loop ends after
                    // this pass while the remaining queued entries are still sent by this loop.
                    EngineRunning = false;
                }

                KeyValuePair<string, IParameter> kvp = mWriteParameterCollection.ElementAt(0);
                parameterKey = kvp.Key;
                parameter = kvp.Value;
                var parameterValue = parameter.Value;

                if (mName0.ToUpper() == Constants.AKCC55.ToUpper() || mName0.ToUpper() == Constants.AKCC25.ToUpper())
                {
                    if (parameterKey.Contains('#'))
                    {
                        string[] keyParts = parameterKey.Split('#');
                        mParameterCollection.TryGetValue(keyParts[0].ToString(), out parameter);
                        if (parameter != null)
                        {
                            status = mDYConfigMgr.WriteRPCSingleData(keyParts[0].ToString(), parameter);
                        }
                    }
                    else
                    {
                        status = mDYConfigMgr.WriteRPCSingleData(parameterKey, parameter);
                    }
                }
                else
                {
                    status = mDYConfigMgr.WriteInstData(parameter);
                }

                // The master value is updated only on success, but the entry leaves the queue
                // either way.
                if (status == Constants.CORE_SUCCESS && parameter != null)
                {
                    mParameterCollection[parameterKey].Value = parameter.Value;
                }

                // TryRemove puts the removed entry into parameter, which the callback below
                // reports.
                mWriteParameterCollection.TryRemove(parameterKey, out parameter);


                //Write Success Callback  (0=OK)
                ICONTROLLER.WriteParameterUpdated(status, parameterKey, parameter.Value, "", currentDateTime);

                // The first failed write stops the engine; the rest of the queue stays pending.
                if (status != Constants.CORE_SUCCESS)
                {
                    EngineRunning = false;

                    break;
                }
                // Progress is reported only in read-all mode with interval 0; e.g. the third of
                // four writes reports 75.
                if (readInterval == 0)
                {
                    cnt++;
                    computeAndUpdateProgress(totalParameters, cnt, "Write: Parameter: " + parameterKey + " Value: " + parameter.Value.ToString(), ICONTROLLER);
                }

            }

            // EKE100 and EKE110 skip the loop above and write all pending values as bulk
            // transfers, one per run of consecutive PNUs.
            if (mName0.ToUpper() == Constants.EKE100.ToUpper() || mName0.ToUpper() == Constants.EKE110.ToUpper())
            {
                getPNUListForBulkWrite(mWriteParameterCollection);
                status = writeModbusBulkValues(readInterval, ICONTROLLER, mWriteParameterCollection, currentDateTime, Operations.COPY);
            }
            else if (isWriteInstData(ref mWriteParameterCollection))
            {
                // Listed families other than EKE100/EKE110 write one parameter at a time in
                // master-collection order.
                foreach (string key in this.getKeysFromCollection())
                {
                    IParameter Writeparameter = null;
                    mWriteParameterCollection.TryGetValue(key, out Writeparameter);

                    if (Writeparameter != null)
                    {
                        status = mDYConfigMgr.WriteInstData(Writeparameter);

                        if (status != Constants.CORE_SUCCESS)
                        {
                            break;
                        }

                        mParameterCollection[key].Value = Writeparameter.Value;

                        mWriteParameterCollection.TryRemove(key, out Writeparameter);
                        Thread.Sleep(0);

                        //Write Success Callback  (0=OK)
                        ICONTROLLER.WriteParameterUpdated(status, key, Writeparameter.Value, "", currentDateTime);

                        if (status != Constants.CORE_SUCCESS)
                        {
                            EngineRunning = false;

                            break;
                        }
                        if (readInterval == 0)
                        {
                            cnt++;
                            computeAndUpdateProgress(totalParameters, cnt, "Write: Parameter: " + parameterKey + " Value: " + Writeparameter.Value.ToString(), ICONTROLLER);
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Write Bulk Values
        /// </summary>
        /// <param name="firstPNU"></param>
        /// <param name="Values"></param>
        /// <returns></returns>
        public int WriteBulkValues(string firstPNU, int[] values)
        {
            // writeModbusBulkValues calls this with the first PNU of a consecutive run and the
            // values of that run in PNU order.
            return mDYConfigMgr.WriteBulkValues(firstPNU, values);
        }

        /// <summary>
        /// Get PNU-VariableName Dictionary for Bulk Write
        /// </summary>
        /// <param name="WriteParCollection"></param>
        private void getPNUListForBulkWrite(ConcurrentDictionary<string, IParameter> WriteParCollection)
        {
            // Rebuilds the three bulk-write tables from scratch, visiting keys in
            // master-collection order and leaving out keys containing '#'. Each value is
            // multiplied by the DECIMAL column; FLOAT parameters are rounded (1.26 × 10 gives 13),
            // others truncated (1.26 × 10 gives 12). An entry with an empty PNU is skipped but
            // stays in the write collection.
            mReadPNUList = new List<int>();
            mDictPNUKeys = new Dictionary<string, string>();
            mDictValues = new Dictionary<string, int>();

            foreach (string key in mParameterCollection.Keys)
            {
                string PNUValue = string.Empty;

                if (WriteParCollection.ContainsKey(key) && !key.Contains("#"))     // #  this is marked for AK-CC55 VariableName
                {
                    IParameter P = null;
                    WriteParCollection.TryGetValue(key, out P);
                    P.GetColumnValue(Constants.PNU, out PNUValue);

                    float expScale;
                    P.GetColumnValue(Constants.DECIMAL, out expScale);

                    if (!string.IsNullOrEmpty(PNUValue))
                    {
                        mReadPNUList.Add(int.Parse(PNUValue));

                        int Val;

                        if (P.DataType.ToUpper() == Constants.FLOAT)
                        {
                            Val = (int)Math.Round((double)P.Value * expScale);
                        }
                        else
                        {
                            Val = (int)((double)P.Value * expScale);
                        }

                        // If two keys share a PNU, the later key wins in both tables, while the
                        // PNU appears twice in mReadPNUList.
                        mDictValues[PNUValue] = Val;
                        mDictPNUKeys[PNUValue] = key;
                    }
                }
            }
        }

        /// <summary>
        /// Write Bulk Values
        /// </summary>
        /// <param name="readInterval"></param>
        /// <param name="ICONTROLLER"></param>
        /// <param name="WriteParCollection"></param>
        /// <param name="currentDateTime"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
        private int writeModbusBulkValues(int readInterval, IController ICONTROLLER, ConcurrentDictionary<string, IParameter> WriteParCollection, DateTime currentDateTime, string operation)
        {
            // Splits the PNU list into runs with SplitArray and writes each run with one
            // WriteBulkValues call. For each PNU of a run, the master collection takes the queued
            // value and the entry leaves the write collection, whether or not that transfer
            // succeeded; status is that of the last run. Success callbacks are gathered and sent
            // at the end only for an interactive COPY with interval 0 and a final success.
            int status = 0;
            int cnt = 0;
            int totalReadout = WriteParCollection.Count;

            Dictionary<string, float> SuccessWriteParameterList = new Dictionary<string, float>();

            foreach (List<int> pnus in SplitArray(mReadPNUList.ToArray()))
            {
                List<int> Values;
                getValuesFromPNUs(mDictValues, pnus, out Values);

                status = WriteBulkValues(pnus[0].ToString(), Values.ToArray());

                IParameter P = null;
                string key = string.Empty;

                // cnt counts PNUs handled so far, so every PNU of a run reports the run's end
                // count: with runs of 3 and 2 out of 5, the first three report 60 and the last two
                // 100.
                cnt += pnus.Count;
                foreach (int pnu in pnus)
                {
                    mDictPNUKeys.TryGetValue(pnu.ToString(), out key);
                    WriteParCollection.TryGetValue(key, out P);
                    mParameterCollection[key].Value = P.Value;
                    WriteParCollection.TryRemove(key, out P);

                    if (ICONTROLLER != null && readInterval == 0 && status == Constants.CORE_SUCCESS && operation.ToUpper() == Operations.COPY.ToUpper())
                    {
                        SuccessWriteParameterList.Add(key, P.Value);

                        computeAndUpdateProgress(totalReadout, cnt, "Write: Parameter: " + key + " Value: " + P.Value.ToString(), ICONTROLLER);
                        mWriteParameterCollection.TryRemove(key, out P);
                    }
                }
            }

            if (ICONTROLLER != null && readInterval == 0 && status == Constants.CORE_SUCCESS && operation.ToUpper() == Operations.COPY.ToUpper())
            {
                foreach (var MapDetails in SuccessWriteParameterList)
                {
                    //Write Success Callback  (0=OK)
                    ICONTROLLER.WriteParameterUpdated(status, MapDetails.Key, MapDetails.Value, "", currentDateTime);
                }
            }
            return status;
        }

        /// <summary>
        /// Get Values from PNUS
        /// </summary>
        /// <param name="DictValues"></param>
        /// <param name="PNUList"></param>
        /// <param name="Values"></param>
        private void getValuesFromPNUs(Dictionary<string, int> DictValues, List<int> PNUList, out List<int> Values)
        {
            // A PNU without an entry in DictValues yields 0, because TryGetValue sets its out
            // value to the default.
            Values = new List<int>();
            int Val;

            foreach (int PNU in PNUList)
            {
                DictValues.TryGetValue(PNU.ToString(), out Val);
                Values.Add(Val);
            }
        }

        /// <summary>
        /// compute and update progress
        /// </summary>
        /// <param name="total"></param>
        /// <param name="completed"></param>
        /// <param name="message"></param>
        /// <param name="ICONTROLLER"></param>
        private void computeAndUpdateProgress(float total, float completed, string message, IController ICONTROLLER)
        {
            // The percentage is completed / total × 100, truncated to int; e.g. 3 of 8 gives 37.
            // The text sent is 'CopyingSettingsInProgress', or 'CompletedSucessfully' when the
            // result is exactly 100.
            float progress = 0;
            progress = completed / total * 100;
            message = "CopyingSettingsInProgress";
            if (progress == 100)
            {
                message = "CompletedSucessfully";
            }
            ICONTROLLER.UpdateProgress(100, (int)progress, message, Operations.COPY);
        }

        /// <summary>
        /// resets the engine properties
        /// </summary>
        private void resetEngineStatus()
        {
            EngineRunning = false;
        }

        /// <summary>
        /// Check Parameter  IsContain in the special polling List
        /// </summary>
        /// <param name="parameterKey"></param>
        /// <returns></returns>
        private Boolean isSpecialListContains(string parameterKey)
        {
            bool blnRetValue = false;
            if (mSpecialPollingParameterList.Count > 0)
            {
                IParameter TempParameter = null;
                if (mSpecialPollingParameterList.TryGetValue(parameterKey, out TempParameter))
                {
                    blnRetValue = true;
                }
            }
            return blnRetValue;
        }

        /// <summary>
        /// Check of the parameter is in read list
        /// </summary>
        /// <param name="parameterKey"></param>
        /// <returns></returns>
        private Boolean isNormalListContains(string parameterKey)
        {
            bool blnRetValue = false;
            if (mReadParameterCollection.Count > 0)
            {
                IParameter TempParameter = null;
                if (mReadParameterCollection.TryGetValue(parameterKey, out TempParameter))
                {
                    blnRetValue = true;
                }
            }
            return blnRetValue;
        }

        /// <summary>
        /// Adds parameter to read collection
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        public int AddReadParameter(string ParameterKey)
        {
            // Queues a key for polling only if it exists in the master collection and is not
            // already special-polled; otherwise 0 is returned. GetOrAdd keeps an existing entry,
            // so adding a key twice returns CORE_SUCCESS without replacing it. The queued entry is
            // a new Parameter built from the master object.
            int retValue = 0;

            if (mParameterCollection != null && mParameterCollection.ContainsKey(ParameterKey))
            {
                var param = this.mParameterCollection[ParameterKey];

                if (this.isSpecialListContains(ParameterKey) == false)
                {
                    var readParameter = this.mReadParameterCollection.GetOrAdd(ParameterKey, new Parameter(param));
                    if (readParameter != null)
                    {
                        retValue = Constants.CORE_SUCCESS;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Remove Read write List
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        public int RemoveReadParameter(string ParameterKey)
        {
            // Returns 0 when the key was removed and PARAMETER_NEEDADD when it was not queued.
            int retValue = 0;

            IParameter TempParameter = null;
            try
            {
                if (!mReadParameterCollection.TryRemove(ParameterKey, out TempParameter))
                {
                    retValue = Constants.PARAMETER_NEEDADD;
                }
            }
            catch
            {
                retValue = Constants.PARAMETER_NEEDADD;
            }
            return retValue;
        }

        /// <summary>
        /// Adds parameter to write list
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <param name="ParameterValue"></param>
        /// <returns></returns>
        public int AddWriteParameter(string ParameterKey, float ParameterValue)
        {
            // Queues a new Parameter built from the master entry, carrying the new value. GetOrAdd
            // keeps an entry already queued for the key, so a second value for the same key is
            // dropped until the first one is written. Keys containing '#' report CORE_SUCCESS
            // without being queued; unknown keys return 0.
            int retValue;
            IParameter TempParameter = null;
            if (mParameterCollection.ContainsKey(ParameterKey))
            {
                if (!ParameterKey.Contains('#'))
                {
                    TempParameter = new Parameter(mParameterCollection[ParameterKey]);
                    TempParameter.Value = ParameterValue;
                    this.mWriteParameterCollection.GetOrAdd(ParameterKey, TempParameter);
                }
                retValue = Constants.CORE_SUCCESS;
            }
            else
            {
                retValue = 0;
            }
            return retValue;
        }

        /// <summary>
        /// Remove Writw Parameters
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        public int RemoveWriteParameter(string ParameterKey)
        {
            int retValue = 0;
            IParameter TempParameter = null;
            if (!mWriteParameterCollection.TryRemove(ParameterKey, out TempParameter))
            {
                retValue = Constants.PARAMETER_NEEDADD;
            }
            return retValue;
        }

        /// <summary>
        /// Write Instantaneous Data
        /// </summary>
        /// <param name="IPARAMETER"></param>
        /// <returns></returns>
        public int WriteInstData(IParameter IPARAMETER)
        {
            // Writes one parameter directly. The master key is read from the parameter's column
            // named by the map file's KEY entry and trimmed; on success the master value is
            // updated. Returns 0 for a null parameter or before Init.
            int status = 0;
            if (mDYConfigMgr != null)
            {
                if (IPARAMETER != null)
                {
                    string key_Parameter = "";
                    this.mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.KEY, Constants.VALUE, out key_Parameter);

                    status = mDYConfigMgr.WriteInstData(IPARAMETER);

                    string parameterKey = "";

                    IPARAMETER.GetColumnValue(key_Parameter, out parameterKey);

                    if (status == Constants.CORE_SUCCESS)
                    {
                        mParameterCollection[parameterKey.Trim()].Value = IPARAMETER.Value;
                    }
                }
                else
                {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Get Parameter List from XML and Update Favourites
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int GetParameterList(ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Loads the list twice through the data-access manager, the second time with the user
            // name; clears the special-polling list; merges favourites; then stores the result as
            // master collection and hands it to the device manager. The returned status is the
            // favourites merge result; before Init nothing happens and 0 is returned.
            int status = 0;
            if (mDYConfigMgr != null)
            {
                status = mDAMgr.GetParameterList(ref ParameterCollection);
                if (status == Constants.CORE_SUCCESS)
                {
                    mSpecialPollingParameterList.Clear();
                    this.mDAMgr.GetParameterList(this.mUserName, ref ParameterCollection);
                    status = UpdateFavouritesFromSavedList(ref ParameterCollection, mName0, mName1);
                    mParameterCollection = ParameterCollection;
                    mDYConfigMgr.SetParameterCollection(mParameterCollection);
                }
            }
            return status;
        }

        /// <summary>
        /// Set Parameter List
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int SetParameterList(ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Same as GetParameterList without the first load and without clearing the
            // special-polling list.
            int status = 0;
            if (mDYConfigMgr != null)
            {
                this.mDAMgr.GetParameterList(this.mUserName, ref ParameterCollection);
                status = UpdateFavouritesFromSavedList(ref ParameterCollection, mName0, mName1);
                mParameterCollection = ParameterCollection;
                mDYConfigMgr.SetParameterCollection(mParameterCollection);
            }
            return status;
        }

        /// <summary>
        /// Save the configuration
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string VersionNo, FunctionMode mMode)
        {
            // Returns 0 without saving when the collection is null or empty or Init has not run;
            // mDescription supplies the description that is written.
            int status = 0;
            if (mDYConfigMgr != null && ParameterCollection != null && ParameterCollection.Count != 0)
            {
                status = mDYConfigMgr.SaveConfigurationAsXML(ParameterCollection, FilePath, this.mDescription, VersionNo, mMode);
            }

            return status;
        }

        /// <summary>
        /// Disbales Parameter Programming in controller
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        public int DisableParameterProgramming(string DeviceKey)
        {
            // Returns -100 before Init.
            if (mDYConfigMgr != null)
            {
                return mDYConfigMgr.DisableParameterProgramming();
            }
            else
            {
                return -100;
            }
        }

        /// <summary>
        /// Enable Parameter Programming in controller
        /// </summary>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        public int EnableParameterProgramming(string DeviceKey)
        {
            // Returns -100 before Init.
            if (mDYConfigMgr != null)
            {
                return mDYConfigMgr.EnableParameterProgramming();
            }
            else
            {
                return -100;
            }
        }

        /// <summary>
        /// is read write engine running
        /// </summary>
        /// <returns>if the write engine is running or not</returns>
        public bool IsReadWriteEngineRunning()
        {
            return this.EngineRunning;
        }

        /// <summary>
        /// Save Product Specific Info
        /// </summary>
        /// <param name="ProductInfo"></param>
        /// <param name="ConfigFilePath"></param>
        /// <returns></returns>
        public int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath)
        {
            // Appends a ProductSpecificInfo element, with one child named after each key, to the
            // root of an existing XML file and saves it. Each call appends another block; an
            // existing one is not replaced. An empty path or missing file returns 0.
            int status = 0;

            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                XmlDocument Doc = new XmlDocument();
                if (File.Exists(ConfigFilePath))
                {
                    Doc.Load(ConfigFilePath);
                    XmlNode ConfigurationNode = Doc.DocumentElement;
                    XmlElement ProductSpecificInfo = Doc.CreateElement("ProductSpecificInfo");
                    foreach (KeyValuePair<string, string> var in ProductInfo)
                    {
                        XmlElement varText = Doc.CreateElement(var.Key);
                        varText.InnerText = var.Value;
                        ProductSpecificInfo.AppendChild(varText);
                    }
                    ConfigurationNode.AppendChild(ProductSpecificInfo);
                    Doc.Save(ConfigFilePath);
                    status = Constants.CORE_SUCCESS;
                }
            }
            return status;
        }

        /// <summary>
        /// Get service-test-only parameters from mapped file
        /// </summary>
        /// <param name="relationList"></param>
        /// <returns></returns>
        public int getServiceAndTestOnlyParameters(out ArrayList relationList)
        {
            // Reads the file named in the product configuration, below CONFIG_DATAPATH beside the
            // application, and returns the first attribute of each PARAMETER_TAG element.
            // CORE_SUCCESS only when at least one element exists; parse errors are logged and
            // return 0.
            int status = 0;
            string relationFileName = "";
            mProductConfig.GetProductConfigInfo(this.mName0, Tags.MAPFILE, Tags.SERVICE_TEST_ONLY_PARAMS_TAG, Constants.VALUE, out relationFileName);
            relationList = new ArrayList();
            if (relationFileName != null && relationFileName.Length > 0)
            {
                try
                {
                    relationFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.CONFIG_DATAPATH + relationFileName);
                    if (relationFileName != "")
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        if (File.Exists(relationFileName))
                        {
                            xmlDoc.Load(relationFileName);
                            XmlNodeList xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.PARAMETER_TAG);
                            if (xmlNodeList != null && xmlNodeList.Count > 0)
                            {
                                for (int i = 0; i < xmlNodeList.Count; i++)
                                {
                                    relationList.Add(xmlNodeList[i].Attributes[0].Value);
                                }

                                status = Constants.CORE_SUCCESS;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    status = 0;
                    this.mLogFile.LogData(Constants.LOGFILE_PATH, "Exception in parsing parameter relation xml:" + e.ToString());
                }
            }
            return status;
        }

        /// <summary>
        /// Get Parameter Relation List
        /// </summary>
        /// <param name="relationList"></param>
        /// <returns></returns>
        public int getParameterRelationList(out ArrayList relationList)
        {
            // The first three attributes of each element, taken by position, become ParameterName,
            // Condition and ComparingParameterName. relationList stays null unless at least one
            // element is found.
            int status = 0;
            string relationFileName = "";
            mProductConfig.GetProductConfigInfo(this.mName0, Tags.MAPFILE, Tags.PARAMETER_RELATION_TAG, Constants.VALUE, out relationFileName);
            relationList = null;
            if (relationFileName != null && relationFileName.Length > 0)
            {
                try
                {
                    relationFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.CONFIG_DATAPATH + relationFileName);
                    if (relationFileName != "")
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        if (File.Exists(relationFileName))
                        {
                            xmlDoc.Load(relationFileName);
                            XmlNodeList xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.PARAMETER_TAG);
                            if (xmlNodeList != null && xmlNodeList.Count > 0)
                            {
                                ArrayList parameterRelations = new ArrayList();
                                for (int i = 0; i < xmlNodeList.Count; i++)
                                {
                                    ParameterRelation objParameterRelation = new ParameterRelation();
                                    objParameterRelation.ParameterName = xmlNodeList[i].Attributes[0].Value;
                                    objParameterRelation.Condition = xmlNodeList[i].Attributes[1].Value;
                                    objParameterRelation.ComparingParameterName = xmlNodeList[i].Attributes[2].Value;
                                    parameterRelations.Add(objParameterRelation);
                                }
                                relationList = parameterRelations;
                                status = Constants.CORE_SUCCESS;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    status = 0;
                    this.mLogFile.LogData(Constants.LOGFILE_PATH, "Exception in parsing parameter relation xml:" + e.ToString());
                }
            }
            return status;
        }

        /// <summary>
        /// Search Parameters
        /// </summary>
        /// <param name="InputParameterCollection"></param>
        /// <param name="KeyWord"></param>
        /// <returns></returns>
        public int SearchParameters(ref Dictionary<string, IParameter> InputParameterCollection, string KeyWord)
        {
            // Sets ContainsSearchKeywords on parameters of InputParameterCollection. A keyword
            // containing the sector or parameter marker is matched exactly against the group or
            // name; any other keyword is split on MENUSEARCH_DELIMITERKEYWORD and each fragment is
            // searched as a substring of the name, group and menu code of visible parameters. The
            // keyword is trimmed and lower-cased first.
            int status = 0;
            KeyWord = KeyWord.Trim();
            KeyWord = KeyWord.ToLower();
            if (KeyWord.Contains(Constants.MENUSEARCH_SECTORKEYWORD) || KeyWord.Contains(Constants.MENUSEARCH_PARAMETERKEYWORD))
            {
                string mapFileName = "";
                mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out mapFileName);
                string ColumnName = "";
                string ComOption = "";
                string Name = "";
                mMapMgr.GetColumnName(mapFileName, Constants.GROUP_NAME, out ColumnName);
                mMapMgr.GetColumnName(mapFileName, Constants.NAME_TAG, out Name);
                foreach (IParameter ObjIParameter in InputParameterCollection.Values.ToList())
                {
                    string ColumnValue = "";
                    string ParaName = "";


                    ColumnValue = (string)ObjIParameter.ParameterDataRow[ColumnName];
                    ColumnValue = ColumnValue.Trim();
                    List<string> columnValueNameList = new List<string>();

                    #region menuarrangement has dash
                    // For 'A|B|C' the first segment is dropped and the rest joined with
                    // MENUARRANGMENT_SEPARATOR, so a sector search compares against the tail 'B'
                    // and 'C' joined by that separator.
                    if (ColumnValue.Contains(Constants.SINGLE_PIPE))
                    {
                        string[] split = ColumnValue.Split(new Char[] { '|' });
                        // different linq implementation for leaving the first group name
                        split = split.Where((source, index) => index > 0).ToArray<string>();

                        ColumnValue = string.Join(Constants.MENUARRANGMENT_SEPARATOR, split);
                        columnValueNameList.Add(ColumnValue);
                    }
                    else
                    {
                        columnValueNameList.Add(ColumnValue);
                    }
                    #endregion



                    ParaName = (string)ObjIParameter.ParameterDataRow[Name];
                    ParaName = ParaName.Trim();
                    // Parameter mode: the text after the marker must equal the lower-cased name.
                    // The first match ends the whole scan, so at most one parameter is flagged.
                    if (KeyWord.Contains(Constants.MENUSEARCH_PARAMETERKEYWORD) &&
                        (ParaName.ToLower() == KeyWord.Split(new string[] { Constants.MENUSEARCH_PARAMETERKEYWORD }, StringSplitOptions.None)[1]))
                    {
                        ObjIParameter.ContainsSearchKeywords = true;
                        break;
                    }


                    if (KeyWord.Contains(Constants.MENUSEARCH_SECTORKEYWORD))
                    {
                        foreach (var columnValueName in columnValueNameList)
                        {
                            #region universal
                            // Sector mode: exact comparison of the lower-cased group with the text
                            // after the sector marker.
                            if (columnValueName.ToLower() == KeyWord.Split(new string[] { Constants.MENUSEARCH_SECTORKEYWORD }, StringSplitOptions.None)[1])
                            {
                                ObjIParameter.ContainsSearchKeywords = true;
                            }
                            else
                            {
                                ObjIParameter.ContainsSearchKeywords = false;
                            }
                            // For these families the result is recomputed by
                            // isGroupContainsKeyword, which also handles group names containing
                            // '-'.
                            if (this.mName0.ToUpper() == Constants.AKCC55.ToUpper() || this.mName0.ToUpper() == Constants.AKCC25.ToUpper()
                                || this.mName0.ToUpper() == Constants.EKF.ToUpper() || this.mName0.ToUpper() == Constants.EIM.ToUpper()
                                || this.mName0.ToUpper() == Constants.EKE100.ToUpper() ||
                                this.mName0.ToUpper() == Constants.EKE110.ToUpper() || this.mName0 == Constants.EKC22x || this.mName0.ToUpper() == Constants.ERC11X.ToUpper())
                            {

                                ObjIParameter.ContainsSearchKeywords = this.isGroupContainsKeyword(ObjIParameter, KeyWord, columnValueName);
                            }
                            #endregion
                        }
                    }
                    // Status becomes CORE_SUCCESS once any parameter has been visited; an empty
                    // collection returns 0.
                    status = Constants.CORE_SUCCESS;
                }
            }
            else
            {
                // Free-text mode: a keyword holding two fragments separated by the delimiter flags
                // a visible parameter when either fragment occurs in its name, group or menu code.
                string[] SplitWord = KeyWord.Split(new string[] { Constants.MENUSEARCH_DELIMITERKEYWORD }, StringSplitOptions.None);

                string mapFileName = "";
                mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out mapFileName);
                string ColumnName = "";
                string MenuCode = "";
                string Name = "";
                mMapMgr.GetColumnName(mapFileName, Constants.GROUP_NAME, out ColumnName);
                mMapMgr.GetColumnName(mapFileName, Constants.MENUCODE, out MenuCode);
                mMapMgr.GetColumnName(mapFileName, Constants.NAME_TAG, out Name);
                foreach (IParameter ObjIParameter in InputParameterCollection.Values.ToList())
                {
                    string ColumnValue = "";
                    string ParaName = "";
                    string ParaMenuCode = "";
                    ColumnValue = (string)ObjIParameter.ParameterDataRow[ColumnName];

                    // The menu code may be DBNull; it then stays empty and never matches.
                    if (ObjIParameter.ParameterDataRow[MenuCode] != DBNull.Value)
                    {
                        ParaMenuCode = (string)ObjIParameter.ParameterDataRow[MenuCode];
                    }

                    ParaName = (string)ObjIParameter.ParameterDataRow[Name];
                    if (ObjIParameter.IsVisible)
                    {
                        for (int i = 0; i < SplitWord.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(SplitWord[i]))
                            {
                                if (ParaName.ToLower().IndexOf(SplitWord[i]) != -1)
                                {
                                    ObjIParameter.ContainsSearchKeywords = true;
                                    break;
                                }
                                else if (ColumnValue.ToLower().IndexOf(SplitWord[i]) != -1)
                                {
                                    ObjIParameter.ContainsSearchKeywords = true;
                                    break;
                                }
                                else if (ParaMenuCode.ToLower().IndexOf(SplitWord[i]) != -1 && !string.IsNullOrEmpty(ParaMenuCode))
                                {
                                    ObjIParameter.ContainsSearchKeywords = true;
                                    break;
                                }
                            }
                        }
                        // Only visible parameters make the search report success.
                        status = Constants.CORE_SUCCESS;
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Three cases on the group name. If both group and keyword contain '-', the text after the
        /// sector marker must occur in the lower-cased group. If only the group has '-', its part
        /// before the first '-' must equal that text, e.g. 'Alarm-Limits' matches 'alarm'.
        /// Otherwise the whole lower-cased group must equal it.
        /// </summary>
        private bool isGroupContainsKeyword(IParameter iParameter, string KeyWord, string groupname)
        {
            iParameter.ContainsSearchKeywords = false;
            if (groupname.Contains('-') && KeyWord.Contains('-'))
            {
                if (groupname.ToLower().Contains(KeyWord.Split(new string[] { Constants.MENUSEARCH_SECTORKEYWORD }, StringSplitOptions.None)[1]))
                {
                    iParameter.ContainsSearchKeywords = true;
                }
            }
            else if (groupname.Contains('-'))
            {
                if (groupname.Split(new Char[] { '-' })[0].ToLower() == KeyWord.Split(new string[] { Constants.MENUSEARCH_SECTORKEYWORD }, StringSplitOptions.None)[1])
                {
                    iParameter.ContainsSearchKeywords = true;
                }
            }
            else
            if (groupname.ToLower() == KeyWord.Split(new string[] { Constants.MENUSEARCH_SECTORKEYWORD }, StringSplitOptions.None)[1])
            {
                iParameter.ContainsSearchKeywords = true;
            }
            return iParameter.ContainsSearchKeywords;
        }

        /// <summary>
        /// To get the product specific info
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="ProductInfo"></param>
        /// <returns></returns>
        public int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo)
        {
            // Returns the metadata of a configuration file by type: .cbk from the JSON header of
            // its backup, .dpf and .erc from fixed text lines, anything else from the
            // ProductSpecificInfo and Description elements of an XML file. An empty path or
            // missing file returns 0 and a null dictionary.
            int status = 0;
            ProductInfo = null;

            if (!string.IsNullOrEmpty(ConfigFilePath) && File.Exists(ConfigFilePath))
            {
                ProductInfo = new Dictionary<string, string>();

                string fileExtension = Path.GetExtension(ConfigFilePath);

                if (fileExtension == ".cbk")
                {
                    mExtractBCK = new ExtractCBK();
                    string fileName = Path.GetFileNameWithoutExtension(ConfigFilePath);
                    string directoryPath = Path.GetDirectoryName(ConfigFilePath);

                    // The .cbk is unpacked only when BCKFILE\<name>\SETTINGS.BCK does not exist
                    // beside it yet; otherwise that earlier extraction is reused.
                    if (!File.Exists(directoryPath + "\\BCKFILE\\" + fileName + "\\SETTINGS.BCK"))
                    {
                        mExtractBCK.ParseCBKFile(ConfigFilePath, out mBCKFileName, out string cbkFileReadings, out string cbkLogs);
                    }
                    else
                    {
                        mBCKFileName = directoryPath + "\\BCKFILE\\" + fileName + "\\SETTINGS.BCK";
                    }

                    using (StreamReader file = new StreamReader(mBCKFileName))
                    {
                        try
                        {
                            // JSON that cannot be parsed returns -1 and leaves ProductInfo as an
                            // empty dictionary.
                            JObject jsonObject = JObject.Parse(file.ReadToEnd());
                            objBCKFileParser = JsonConvert.DeserializeObject<BackupData>(jsonObject.ToString());
                        }
                        catch (Exception exc)
                        {
                            Console.WriteLine(exc.Message);
                            status = -1;
                            return status;
                        }
                    }
                    Header header = objBCKFileParser.Header;
                    ProductInfo = new Dictionary<string, string>();

                    // The version number becomes major.minor: 123 gives '1.23'; a single digit
                    // such as 5 is first scaled to 500 and gives '5.00'; 42 stays 42 and gives
                    // '0.42'; 1205 gives '12.5', since the minor part is padded to two digits only
                    // when the major part has one digit.
                    int value = header.SWVersion;
                    if (value.ToString().Length < 3)
                    {
                        if (value.ToString().Length == 1)
                        {
                            value = value * 100;
                        }
                        else if (value.ToString().Length == 0)
                        {
                            value = 0;
                        }
                    }
                    string swVersion = (value / 100).ToString();

                    if (swVersion.Length == 1)
                    {
                        swVersion = swVersion + "." + (value % 100).ToString("00");
                    }
                    else
                    {
                        swVersion = swVersion + "." + (value % 100).ToString();
                    }
                    ProductInfo = new Dictionary<string, string>();
                    ProductInfo.Add(Constants.CODENUMBER, header.CodeNumber);
                    ProductInfo.Add(Constants.SOFTWAREVERSION, swVersion);
                    status = Constants.CORE_SUCCESS;
                }
                else if (fileExtension == ".dpf")
                {
                    FileInfo OtherFileInfo = new FileInfo(ConfigFilePath);
                    if (OtherFileInfo.Length > 0)
                    {
                        string[] fileLines = File.ReadAllLines(ConfigFilePath);

                        if (fileLines.Length > 0)
                        {
                            ProductInfo = new Dictionary<string, string>();
                            ProductInfo.Add(Constants.APPLICATION, fileLines[4].Split(';')[1].ToString());
                            ProductInfo.Add(Constants.POWERSUPPLY, "");
                            ProductInfo.Add(Constants.CODENUMBER, fileLines[2].Split(';')[1].ToString());
                            status = Constants.CORE_SUCCESS;
                        }
                    }
                }
                else if (fileExtension == ".erc")
                {
                    FileInfo OtherFileInfo = new FileInfo(ConfigFilePath);
                    if (OtherFileInfo.Length > 0)
                    {
                        string[] fileLines = File.ReadAllLines(ConfigFilePath);
                        string[] fileLinesLength = fileLines[3].Split(',');

                        if (fileLines.Length > 0)
                        {
                            ProductInfo = new Dictionary<string, string>();
                            // The code number, and for non-EKC22x families the database version,
                            // come from GetProductSpecificInfoForERC.
                            GetProductSpecificInfoForERC(ConfigFilePath, ref ProductInfo);
                            if (fileLinesLength.Length > 4)
                            {
                                ProductInfo.Add("SWVersion", fileLinesLength[3]);
                                ProductInfo.Add(Constants.PVVERSION, fileLinesLength[4].ToString());
                            }
                            else
                            {
                                ProductInfo.Add("SWVersion", fileLinesLength[2]);
                                mProductConfig.GetName5FromProdcutConfig(mName0, mName1, mName2, mName2, fileLinesLength[2], out mName5);
                                ProductInfo.Add(Constants.PVVERSION, mName5);
                            }
                            status = Constants.CORE_SUCCESS;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(ConfigFilePath))
                {
                    XmlDocument Doc = new XmlDocument();
                    try
                    {
                        if (File.Exists(ConfigFilePath))
                        {
                            Doc.Load(ConfigFilePath);
                            XmlNode ProductSpecificInfo = Doc.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                            if (ProductSpecificInfo != null)
                            {
                                for (int i = 0; i < ProductSpecificInfo.ChildNodes.Count; i++)
                                {
                                    ProductInfo.Add(ProductSpecificInfo.ChildNodes[i].Name, ProductSpecificInfo.ChildNodes[i].InnerText);
                                    status = Constants.CORE_SUCCESS;
                                }
                                // For these families the device manager migrates the collected
                                // info, and its status replaces the one set in the loop.
                                if (this.mName0.ToUpper() == Constants.EKE1X.ToUpper() || this.mName0.ToUpper() == Constants.AKCC55.ToUpper() || this.mName0.ToUpper() == Constants.AKCC25.ToUpper())
                                {
                                    status = mDYConfigMgr.MigrateProductSpecificInfo(this.mName1, ref ProductInfo);
                                }
                                else if (this.mName0.ToUpper() == Constants.ERC11X.ToUpper() || this.mName0.ToUpper() == Constants.EET.ToUpper() || this.mName0.ToUpper() == Constants.ERC21X.ToUpper())
                                {
                                    status = mDYConfigMgr.MigrateProductSpecificInfo(this.mName1, ref ProductInfo);
                                }
                            }
                            // The Description is added after the product info and also sets
                            // CORE_SUCCESS, so a file with only a Description still succeeds.
                            XmlNode Description = Doc.DocumentElement.SelectSingleNode("Description");
                            if (Description != null)
                            {
                                ProductInfo.Add(Description.Name, Description.InnerText);
                                status = Constants.CORE_SUCCESS;
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        // Load errors are logged, and the status keeps the value it had reached
                        // before the error.
                        this.mLogFile.LogData(Constants.LOGFILE_PATH, e.Message.ToString());
                    }

                }
            }
            return status;
        }

        /// <summary>
        /// GetProductSpecificInfo For ERC
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="ProductInfo"></param>
        private void GetProductSpecificInfoForERC(string ConfigFilePath, ref Dictionary<string, string> ProductInfo)
        {
            string[] fileLines = File.ReadAllLines(ConfigFilePath);
            if (mName0.ToUpper() == Constants.EKC22x.ToUpper())
            {
                ProductInfo.Add(Constants.CODENUMBER, "084B" + fileLines[2].Split(':')[1].ToString());
            }
            else
            {
                ProductInfo.Add(Constants.CODENUMBER, "080G" + fileLines[2].Split(':')[1].ToString());
                ProductInfo.Add(Constants.DATABASEVERSION, fileLines[1].Split(':')[1].ToString());
            }

        }

        /// <summary>
        /// Get Status Info List
        /// </summary>
        /// <param name="InputList"></param>
        /// <param name="OutputList"></param>
        /// <param name="AlarmList"></param>
        /// <returns></returns>
        public int GetStatusInfoList(out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters)
        {
            // Reads the status-info file that the product configuration names for the current
            // Name0 to Name4 and returns the first attribute of each INPUT, OUTPUT, ALARM and
            // SPECIAL_PARAMETER element. Each list is an empty array when no such elements exist;
            // all stay null and 0 is returned when the file is missing.
            int status = 0;
            InputList = null;
            OutputList = null;
            AlarmList = null;
            SpecialParameters = null;
            string configFileName = "";
            mProductConfig.GetProductConfigInfo(mName0, Constants.DATABASE, mName1, mName2, mName3, mName4, Constants.STATUS_INFO, out configFileName);
            configFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.CONFIG_DATAPATH + configFileName);
            if (configFileName != "")
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (File.Exists(configFileName))
                {
                    xmlDoc.Load(configFileName);
                    XmlNodeList xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.INPUT);
                    if (xmlNodeList != null)
                    {
                        InputList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            InputList[i] = xmlNodeList[i].Attributes[0].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.OUTPUT);
                    if (xmlNodeList != null)
                    {
                        OutputList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            OutputList[i] = xmlNodeList[i].Attributes[0].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.ALARM);
                    if (xmlNodeList != null)
                    {
                        AlarmList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            AlarmList[i] = xmlNodeList[i].Attributes[0].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.SPECIAL_PARAMETER);
                    if (xmlNodeList != null)
                    {
                        SpecialParameters = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            SpecialParameters[i] = xmlNodeList[i].Attributes[0].Value;
                        }
                    }
                    status = Constants.CORE_SUCCESS;
                }
            }
            return status;
        }

        /// <summary>
        /// Check the alarm status
        /// </summary>
        /// <param name="AlarmValue"></param>
        /// <param name="nPos"></param>
        /// <returns></returns>
        public bool IsBitSet(int AlarmValue, int nPos)
        {
            // Bit 0 is the least significant: AlarmValue 5 (binary 101) gives true for positions 0
            // and 2 and false for 1. Positions outside 0 to 31 make the BitArray indexer throw
            // ArgumentOutOfRangeException.
            BitArray objBitArray = new BitArray(new int[] { AlarmValue });
            return objBitArray[nPos];
        }

        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            OutputValue = "";
            return mDYConfigMgr.ResolveValue(IPARAMETER, InputValue, out OutputValue);
        }

        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            ParameterKeys = null;
            return mDYConfigMgr.GetDepedentBitParameterKeys(PARAMETER, out ParameterKeys);
        }

        /// <summary>
        /// Gets the EDRule for parameter and Value
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="WriteParameterCollection"></param>
        /// <param name="Rule"></param>
        /// <returns></returns>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            Rule = null;
            var retVal = mDYConfigMgr.GetParameterEDRule(ParameterKey, Value, PARAMETER, WriteParameterCollection, out Rule);
            return retVal;
        }

        /// <summary>
        /// Save the configuration
        /// </summary>
        /// <param name="WriteParameterCollection"></param>
        /// <returns></returns>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            // Pushes the current master collection to the device manager first. For EKE100/EKE110
            // downloads the values go out as bulk writes with no controller, so no progress or
            // callbacks are sent and the written entries leave WriteParameterCollection;
            // everything else is delegated.
            mDYConfigMgr.SetParameterCollection(mParameterCollection);

            int status;
            if (mName0 == Constants.EKE100 || mName0 == Constants.EKE110)
            {
                if (Operation == Operations.DOWNLOAD)
                {
                    getPNUListForBulkWrite(WriteParameterCollection);
                    status = writeModbusBulkValues(0, null, WriteParameterCollection, DateTime.Now, Operation);
                }
                else
                {
                    status = mDYConfigMgr.SaveCollection(WriteParameterCollection, Operation, Devicekey);
                }
            }
            else
            {
                status = mDYConfigMgr.SaveCollection(WriteParameterCollection, Operation, Devicekey);
            }
            return status;
        }

        /// <summary>
        /// Setting the current column name
        /// </summary>
        /// <param name="selectedColumnName"></param>
        /// <param name="copyToSelectedOEM"></param>
        /// <param name="deviceKey"></param>
        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            if (mDYConfigMgr != null)
            {
                mDYConfigMgr.SetSelectedColumnName(selectedColumnName, copyToSelectedOEM, deviceKey);
            }
        }

        /// <summary>
        /// Check whether the file is compatible with the connected device 
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Controllerinfo"></param>
        /// <param name="Devicekey"></param>
        /// <returns></returns>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            return mDYConfigMgr.IsProjectCompatibleWithDevice(Projectinfo, Controllerinfo, Devicekey);
        }

        /// <summary>
        /// return folder dialog filter
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Devicekey"></param>
        /// <param name="Dialogfilter"></param>
        /// <returns></returns>
        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            Dialogfilter = string.Empty;
            return mDYConfigMgr.GetFolderDlgFilter(Projectinfo, Devicekey, out Dialogfilter);
        }

        /// <summary>
        /// Reset to factory settings
        /// </summary>
        /// <param name="mParameterCollection"></param>
        /// <param name="Operation"></param>
        /// <param name="Devicekey"></param>
        /// <param name="ParametersToFactoryReset"></param>
        /// <returns></returns>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            return mDYConfigMgr.FactoryReset(mParameterCollection, Operation, Devicekey, out ParametersToFactoryReset);
        }

        /// <summary>
        /// Get the connected device info
        /// </summary>
        /// <returns></returns>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            ConnectedDeviceInfo info = new ConnectedDeviceInfo();
            info = mDYConfigMgr.GetConnectedDeviceInfo();
            return info;
        }

        /// <summary>
        /// Get the comm key
        /// </summary>
        /// <returns></returns>
        public string GetCommKey()
        {
            return mDYConfigMgr.GetCommKey();
        }

        /// <summary>
        ///  Add parameter to special polling parameter List
        /// </summary>
        /// <param name="ParameterKey"></param>
        public void AddParameterToSpecialPollingList(string ParameterKey)
        {
            // A key in the normal read list is removed before it is added here, so it is not
            // polled through both lists. An unknown key is still removed from the read list but
            // not added.
            if (isNormalListContains(ParameterKey) == true)
            {
                RemoveReadParameter(ParameterKey);
            }
            if (mParameterCollection.ContainsKey(ParameterKey))
            {
                var param = this.mParameterCollection[ParameterKey];
                this.mSpecialPollingParameterList.GetOrAdd(ParameterKey, new Parameter(param));
            }
        }

        /// <summary>
        /// Remove Parameter From Special Polling Parameter List
        /// </summary>
        /// <param name="ParameterKey"></param>
        public void RemoveParameterFromSpecialPollingList(string ParameterKey)
        {
            IParameter TempParameter = null;
            this.mSpecialPollingParameterList.TryRemove(ParameterKey, out TempParameter);
        }

        /// <summary>
        /// Emptying the spcial PNU buckets
        /// </summary>
        public void emptySpecialPNUBuckets()
        {
            // The engine copies the outer bucket list before reading, so a clear during a pass
            // takes effect from the next one.
            mSpecialPNUBuckets.Clear();
        }

        /// <summary>
        /// Emptying the Read PNU buckets
        /// </summary>
        public void emptyReadPNUBuckets()
        {
            mReadPNUBuckets.Clear();
        }

        /// <summary>
        /// Get the device file model
        /// </summary>
        /// <param name="DeviceFileName"></param>
        /// <returns></returns>
        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            ModelNumber = string.Empty;
            return mDYConfigMgr.GetDeviceFileModel(DeviceFileName, out ModelNumber, ref deviceFileInfo);
        }

        /// <summary>
        /// Get Device Specific Info Via UI
        /// </summary>
        /// <returns></returns>
        public int GetDeviceSpecificInfoViaUI()
        {
            return mDYConfigMgr.GetDeviceSpecificInfoViaUI();
        }

        /// <summary>
        /// Returns the Normal polling parameter list count
        /// </summary>
        /// <returns></returns>
        public int GetNormalPolligParameterListCount()
        {
            int count = 0;
            if (mReadParameterCollection != null)
            {
                count = mReadParameterCollection.Count;
            }

            return count;
        }

        /// <summary>
        /// Returns the special polling parameter list count
        /// </summary>
        /// <returns></returns>
        public int GetSpecialPollingParameterListCount()
        {
            int count = 0;
            if (mSpecialPollingParameterList != null)
            {
                count = mSpecialPollingParameterList.Count;
            }
            return count;
        }

        /// <summary>
        /// Change user
        /// </summary>
        /// <param name="UserName"></param>
        public void ChangeUser(string UserName)
        {
            // Affects later parameter-list loads, which pass mUserName to the data-access manager.
            mUserName = UserName;
            mDYConfigMgr.ChangeUser(UserName);
        }

        /// <summary>
        /// Get parameter value
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <returns></returns>
        public float GetParameterValue(string ParameterKey)
        {
            // Returns 0 for an empty key or an empty or missing collection; an unknown key makes
            // the indexer throw KeyNotFoundException.
            float value = 0.0f;
            if (!string.IsNullOrEmpty(ParameterKey) && mParameterCollection != null && mParameterCollection.Count > 0)
            {
                value = mParameterCollection[ParameterKey].Value;
            }

            return value;
        }

        /// <summary>
        /// Update the description in the config file
        /// </summary>
        /// <param name="Description"></param>
        /// <returns></returns>
        public int UpdateDescription(string Description)
        {

            // Rewrites only XML configuration files: CBK, DPF and ERC files are skipped, with the
            // extension compared ignoring case. The checksum is recomputed after the save, since
            // OpenConfiguration rejects files whose checksum does not validate. Returns 0 when the
            // file is skipped or has no Description element, otherwise the checksum status.
            int Status = 0;

            // Check file exists, file is not 0 byte, file has right extension and file belongs to a valid family or not
            if (Directory.Exists(Path.GetDirectoryName(mDeviceKey))
                && File.Exists(mDeviceKey) && (new FileInfo(mDeviceKey).Length > 0)
                && (Path.GetExtension(mDeviceKey).ToUpper() != ".CBK") && (Path.GetExtension(mDeviceKey).ToUpper() != ".DPF") && (Path.GetExtension(mDeviceKey).ToUpper() != ".ERC"))
            {
                XmlTextReader reader = new XmlTextReader(mDeviceKey);
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                reader.Close();

                XmlNode Node = doc.DocumentElement.SelectSingleNode("Description");

                if (Node != null)
                {
                    Node.InnerText = Description;
                    doc.Save(mDeviceKey);
                    Status = mDYConfigMgr.AddCheckSumValue(mDeviceKey);
                    mDescription = Description;
                }
            }
            return Status;
        }

        /// <summary>
        /// Apply EKE rule
        /// </summary>
        /// <param name="TempParameterCollection"></param>
        /// <returns></returns>
        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection)
        {
            // A null dictionary returns 0 without calling the device manager.
            int status = 0;
            if (TempParameterCollection != null)
            {
                status = mDYConfigMgr.ApplyEKERule(ref TempParameterCollection);
            }
            return status;
        }

        /// <summary>
        /// Get Controller Baud Rate
        /// </summary>
        /// <param name="BaudRate"></param>
        /// <returns></returns>
        public int GetControllerBaudRate(ref int BaudRate)
        {
            int status;
            status = mDYConfigMgr.GetControllerBaudRate(ref BaudRate);
            return status;
        }

        /// <summary>
        /// mDYConfigMgr.SkipFactoryResetParameters()
        /// </summary>
        /// <returns></returns>
        public int SkipFactoryResetParameters()
        {
            return mDYConfigMgr.SkipFactoryResetParameters();
        }

        /// <summary>
        /// Add factory reset parameter
        /// </summary>
        /// <returns></returns>
        public int AddFactoryResetParameters()
        {
            // Checks first that the same device is still connected; a swapped device returns
            // CORE_DEVICECHANGED without adding anything.
            int status;
            bool DeviceStatus = false;
            status = ISDeviceChanged(ref DeviceStatus);
            if (status == Constants.CORE_SUCCESS)
            {
                if (DeviceStatus == false)
                {
                    status = mDYConfigMgr.AddFactoryResetParameters();
                }
                else
                {
                    status = Constants.CORE_DEVICECHANGED;
                }
            }
            return status;
        }

        /// <summary>
        /// Configuration manager interface  - GetSkipParameterlist
        /// </summary>
        /// <param name="AttributeNames"></param>
        /// <returns></returns>
        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            return mDYConfigMgr.GetSkipParameterlist(ref AttributeNames);
        }

        /// <summary>
        /// Add Check Sum Value
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <returns></returns>
        public int AddCheckSumValue(string ConfigFilePath)
        {
            return mDYConfigMgr.AddCheckSumValue(ConfigFilePath);
        }

        /// <summary>
        /// Get Primary Info To Print
        /// </summary>
        /// <param name="ProductInfo"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            return mDYConfigMgr.GetPrimaryInfoForPrint(ProductInfo);
        }

        /// <summary>
        /// Get Accessory Info To Print
        /// </summary>
        /// <param name="ProductInfo"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            return mDYConfigMgr.GetAccessoryInfoForPrint(ProductInfo);
        }

        /// <summary>
        /// Setting the Name0
        /// </summary>
        /// <param name="Name"></param>

        public void SetName0(string Name)
        {
            // mName0 is always updated; the data-access and device managers follow only once Init
            // has created the device manager. Many branches in this class compare mName0 with
            // family constants, so this switches the family behaviour of the engine, search and
            // write paths.
            this.mName0 = Name;

            if (mDYConfigMgr != null)
            {
                mDAMgr.SetName0(Name);
                mDYConfigMgr.SetName0(Name);
            }
        }
        /// <summary>
        /// Setting the Name1
        /// </summary>
        /// <param name="Name"></param>
        public void SetName1(string Name)
        {
            this.mName1 = Name;

            if (mDYConfigMgr != null)
            {
                mDAMgr.SetName1(Name);
                mDYConfigMgr.SetName1(Name);
            }

        }

        /// <summary>
        /// Setting the Name2
        /// </summary>
        /// <param name="Name"></param>
        public void SetName2(string Name)
        {
            this.mName2 = Name;

            if (mDYConfigMgr != null)
            {
                mDAMgr.SetName2(Name);
                mDYConfigMgr.SetName2(Name);
            }
        }

        /// <summary>
        /// Setting the Name3
        /// </summary>
        /// <param name="Name"></param>
        public void SetName3(string Name)
        {
            this.mName3 = Name;

            if (mDYConfigMgr != null)
            {
                mDAMgr.SetName3(Name);
                mDYConfigMgr.SetName3(Name);
            }
        }

        /// <summary>
        /// Setting the Name4
        /// </summary>
        /// <param name="Name"></param>
        public void SetName4(string Name)
        {
            this.mName4 = Name;
            if (mDYConfigMgr != null)
            {
                mDAMgr.SetName4(Name);
                mDYConfigMgr.SetName4(Name);
            }
        }
        /// <summary>
        /// Setting the Name5
        /// </summary>
        /// <param name="Name"></param>
        public void SetName5(string Name)
        {
            this.mName5 = Name;
            if (mDYConfigMgr != null)
            {
                mDAMgr.SetName5(Name);
                mDYConfigMgr.SetName5(Name);
            }
        }

        /// <summary>
        /// Setting the Device Key
        /// </summary>
        /// <param name="DeviceKey"></param>
        public void SetDeviceKey(string DeviceKey)
        {
            // UpdateDescription edits the file at this path, and the device manager receives it
            // once Init has run.
            mDeviceKey = DeviceKey;
            if (mDYConfigMgr != null)
            {
                mDYConfigMgr.SetDeviceKey(DeviceKey);
            }
        }

        /// <summary>
        /// Read MPK Collection
        /// </summary>
        /// <param name="mpkCollection"></param>
        /// <returns></returns>
        private int readMPKCollection(ref Dictionary<string, IParameter> mpkCollection)
        {
            // Like GetParameterList, but fills the given dictionary without making it the master
            // collection or handing it to the device manager; it also clears the special-polling
            // list.
            int status = 0;
            if (mDYConfigMgr != null)
            {
                status = mDAMgr.GetParameterList(ref mpkCollection);
                if (status == Constants.CORE_SUCCESS)
                {
                    mSpecialPollingParameterList.Clear();
                    this.mDAMgr.GetParameterList(this.mUserName, ref mpkCollection);
                    status = UpdateFavouritesFromSavedList(ref mpkCollection, mName0, mName1);
                }
            }

            return status;
        }

        /// <summary>
        /// Start Heart Beat for MPK
        /// </summary>
        /// <returns></returns>
        public int StartHeartBeat(IController ICONTROLLER)
        {
            // Waits for any running engine to finish, then starts one in dynamic mode with
            // interval -1 × 1000 = -1000 and logging off. A non-MPK family with no master
            // collection loads it first; otherwise the MPK collection is reloaded. The first
            // parameter with ReadOnly above 0 is queued for reading so the engine has something to
            // poll.
            int status = 0;
            int mReadInterval = 0;

            // Busy-waits with Sleep(0) and no timeout, for as long as the running engine takes to
            // stop.
            while (IsReadWriteEngineRunning())
            {
                Thread.Sleep(0);
            }
            mReadInterval = -1;
            mReadInterval = mReadInterval * 1000;

            // Whether in MPK or AK-CC55, parameterCollection should have at least one parameter to read
            if ((mParameterCollection == null || mParameterCollection.Count == 0) && mName0.ToUpper() != Constants.MPK.ToUpper())
            {
                mParameterCollection = new Dictionary<string, IParameter>();
                GetParameterList(ref mParameterCollection);
            }
            else
            {
                // This branch also runs for non-MPK families whose master collection is already
                // loaded.
                mMPK_ParameterCollection = new Dictionary<string, IParameter>();
                status = readMPKCollection(ref mMPK_ParameterCollection);
            }

            if (mParameterCollection != null)               // For add read parameter
            {
                foreach (KeyValuePair<string, IParameter> pair in mParameterCollection)
                {
                    if (pair.Value.ReadOnly > 0)
                    {
                        status = AddReadParameter(pair.Key);
                        break;
                    }
                }
            }

            // The engine starts only when status is CORE_SUCCESS: the AddReadParameter result when
            // a read-only parameter was found, otherwise the loading status, which stays 0 on the
            // path that loads the master list.
            if (status == Constants.CORE_SUCCESS)
            {
                status = StartReadWriteEngine(mReadInterval, ICONTROLLER, false);
            }

            return status;
        }

        /// <summary>
        /// Stop Heart Beat for MPK
        /// </summary>
        /// <returns></returns>
        public int StopHeartBeat()
        {
            // Returns the StopReadWriteEngine status once IsReadWriteEngineRunning reports false.
            int status = StopReadWriteEngine();
            while (IsReadWriteEngineRunning())
            {
                // Wait till the read and write engine stops. 
                Thread.Sleep(0);
            }
            return status;
        }

        /// <summary>
        ///  Returns the parameters depends on the particular group
        /// </summary>
        /// <param name="GroupName"></param>
        /// <param name="GroupParameterCollection"></param>
        /// <param name="DependantParameterCollection"></param>
        /// <returns></returns>
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            // Returns an empty dictionary and 0 before Init.
            int status = 0;
            DependantParameterCollection = new Dictionary<string, IParameter>();
            if (mDYConfigMgr != null)
            {
                status = mDYConfigMgr.GetDependentParameterfromVisibility(GroupName, GroupParameterCollection, out DependantParameterCollection);
            }
            return status;
        }

        /// <summary>
        /// Return the code number 
        /// </summary>
        /// <param name="FullCodeNumber"></param>
        /// <returns></returns>
        public int GetFullCodeNumber(out string FullCodeNumber)
        {
            FullCodeNumber = string.Empty;
            int status = mDYConfigMgr.GetFullCodeNumber(out FullCodeNumber);
            return status;
        }

        /// <summary>
        /// Opens CDF FILE FOR COPY TO AND COMPARE OPERATIONS
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public int OpenCDFFile(string filePath)
        {
            return mDYConfigMgr.OpenCDFFile(filePath);
        }

        /// <summary>
        /// Read Active Alarms In Rpc Format
        /// </summary>
        /// <param name="RPCActiveAlarms"></param>
        /// <returns></returns>
        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            RPCActiveAlarms = null;
            return mDYConfigMgr.ReadRPCActiveAlarms(out RPCActiveAlarms);
        }

        /// <summary>
        /// Read History The Alarms in rpc format
        /// </summary>
        /// <param name="RPCHistoryAlarms"></param>
        /// <returns></returns>
        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            RPCHistoryAlarms = null;
            return mDYConfigMgr.ReadRPCHistoryAlarms(out RPCHistoryAlarms);
        }

        /// <summary>
        /// Read cdf file from rpc device
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public int ReadCDFFileinRPC(ref string FilePath)
        {
            return mDYConfigMgr.ReadCDFFileinRPC(ref FilePath);
        }

        /// <summary>
        /// Reset the active alarms
        /// </summary>
        /// <returns></returns>
        public int ResetActiveAlarms()
        {
            return mDYConfigMgr.ResetActiveAlarms();
        }

        /// <summary>
        /// Return all the IO details
        /// </summary>
        /// <param name="AnalogInputList"></param>
        /// <param name="AnalogOutputList"></param>
        /// <param name="DigitalInputList"></param>
        /// <param name="DigitalOutputList"></param>
        /// <param name="VirtualList"></param>
        /// <returns></returns>
        public int GetManualIOInfoList(out string[] AnalogInputList, out string[] AnalogOutputList, out string[] DigitalInputList, out string[] DigitalOutputList, out string[] VirtualList)
        {
            // Finds the manual IO file: first the exact name built from the application type and
            // mName2, otherwise the first file matching the same prefix with a version wildcard.
            // Example: mName2 '2.31' gives SubVersion '3' and the pattern '2.3' followed by
            // WILDCARD and XMLFILETYPE. Each entry joins the element's first two attributes with
            // HASH.
            int status;
            AnalogInputList = null;
            AnalogOutputList = null;
            DigitalInputList = null;
            DigitalOutputList = null;
            VirtualList = null;

            string filePath = "";
            string VersionNumber = mName3;
            string SectorType = mName2;
            string Family = mName1;
            string EKCIR = mName0;
            string ApplicationTypes = string.Empty;

            // status holds this lookup result and is returned unchanged when no file is found.
            status = mProductConfig.GetAppTypeByName13(EKCIR, Family, VersionNumber, out ApplicationTypes);

            string AbsoluteFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Constants.FILEPATH_SUFFIX.TrimStart(new char[] { '\\', '/' }), Constants.KOOLPROG);
            string SubVersion = mName2.Split('.')[1][0].ToString();

            string AbsoluteFileName = Path.Combine(AbsoluteFilePath, Constants.MANUAL_IO_CONFIG_PREFIX + ApplicationTypes + Constants.NAME0NAME1_SEPARATOR + mName2 + Constants.XMLFILETYPE);
            string RegexFileName = SectorType.Split('.')[0] + "." + SubVersion + Constants.WILDCARD + Constants.XMLFILETYPE;

            filePath = File.Exists(AbsoluteFileName) ? AbsoluteFileName : Directory.GetFiles(AbsoluteFilePath, Constants.MANUAL_IO_CONFIG_PREFIX + ApplicationTypes + Constants.NAME0NAME1_SEPARATOR + RegexFileName).FirstOrDefault();

            // FirstOrDefault returns null when nothing matches; the File.Exists check below then
            // skips the parsing.
            if (filePath != "")
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (File.Exists(filePath))
                {
                    xmlDoc.Load(filePath);
                    XmlNodeList xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.ANALOGINPUT);
                    if (xmlNodeList != null)
                    {
                        AnalogInputList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            AnalogInputList[i] = xmlNodeList[i].Attributes[0].Value + Constants.HASH + xmlNodeList[i].Attributes[1].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.ANALOGOUTPUT);
                    if (xmlNodeList != null)
                    {
                        AnalogOutputList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            AnalogOutputList[i] = xmlNodeList[i].Attributes[0].Value + Constants.HASH + xmlNodeList[i].Attributes[1].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.DIGITALINPUT);
                    if (xmlNodeList != null)
                    {
                        DigitalInputList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            DigitalInputList[i] = xmlNodeList[i].Attributes[0].Value + Constants.HASH + xmlNodeList[i].Attributes[1].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.DIGITALOUTPUT);
                    if (xmlNodeList != null)
                    {
                        DigitalOutputList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            DigitalOutputList[i] = xmlNodeList[i].Attributes[0].Value + Constants.HASH + xmlNodeList[i].Attributes[1].Value;
                        }
                    }
                    xmlNodeList = xmlDoc.DocumentElement.SelectNodes(Constants.VIRTUAL);
                    if (xmlNodeList != null)
                    {
                        VirtualList = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            VirtualList[i] = xmlNodeList[i].Attributes[0].Value + Constants.HASH + xmlNodeList[i].Attributes[1].Value;
                        }
                    }

                    status = Constants.CORE_SUCCESS;
                }
            }
            return status;
        }

        /// <summary>
        /// Operation Directly,for AKCC
        /// </summary>
        /// <param name="PNU"></param>
        /// <param name="ParameterValue"></param>
        /// <returns></returns>
        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            return mDYConfigMgr.WriteAKCCSpecificValue(PNU, ParameterValue);
        }

        /// <summary>
        /// Remove Special polling paramter
        /// </summary>
        /// <returns></returns>
        public int RemoveAllSpecialpollingParameter()
        {
            int retVal = 0;
            if (mSpecialPollingParameterList.Count > 0)
            {
                mSpecialPollingParameterList.Clear();
            }
            return retVal;
        }

        /// <summary>
        /// Calculate the value with EnumVisibilityRule
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="Rule"></param>
        /// <returns></returns>
        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule)
        {
            Rule = null;
            return mDYConfigMgr.GetEnumVisibilityRule(ParameterKey, Value, PARAMETER, QuicksettingValueCollection, out Rule);
        }

        public int GetQuickParameterStrings(out Dictionary<string, List<string>> quickSetupParameterStrings)
        {
            var retVal = this.mDAMgr.GetQuickParameterStrings(out quickSetupParameterStrings);
            return retVal;
        }

        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility)
        {
            enumVisibility = null;
            return mDYConfigMgr.EnumVisibilityEval(parameterKey, value, rule, WriteParameterCollection, out enumVisibility);
        }

        /// <summary>
        /// Convert setting file
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="SelectedSW"></param>
        /// <param name="SelectedCN"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList)
        {
            // AKCC55, AKCC25, EKE100 and EKE110 fetch the target parameter list by selected
            // software version and code number together with Name4; other families pass Name2, the
            // code number and the software version in a different order. The device manager then
            // receives both that list and ParameterCollection.
            DiffParameterKeyList = null;

            Dictionary<string, IParameter> ParameterCollectionToApplyRule = new Dictionary<string, IParameter>();
            if (Name0.ToUpper() == Constants.AKCC55.ToUpper() || Name0.ToUpper() == Constants.AKCC25.ToUpper() || Name0.ToUpper() == Constants.EKE100.ToUpper() || Name0.ToUpper() == Constants.EKE110.ToUpper())
            {
                mDAMgr.GetParameterListForConvertSetting(Name0, Name1, SelectedSW, SelectedCN, Name4, ref ParameterCollectionToApplyRule);
            }
            else
            {
                mDAMgr.GetParameterListForConvertSetting(Name0, Name1, Name2, SelectedCN, SelectedSW, ref ParameterCollectionToApplyRule);
            }
            return mDYConfigMgr.Convertsettingfile(Name0, Name1, Name2, Name3, Name4, SelectedSW, SelectedCN, ref ParameterCollectionToApplyRule, ref ParameterCollection, out DiffParameterKeyList);
        }

        /// <summary>
        /// Write firmware file
        /// </summary>
        /// <param name="FirmwareData"></param>
        /// <returns></returns>
        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            int status = mDYConfigMgr.WriteFirmwareFile(FirmwareData, Controller);
            return status;
        }

        /// <summary>
        /// Get ERC active alarms.
        /// </summary>
        /// <param name="AlarmValue"></param>
        /// <returns></returns>
        public int GetERCActiveAlarms(out int AlarmValue)
        {
            // Returns the value the engine last stored, without reading the device; it is 0 until
            // the engine has fetched one.
            int status = 0;
            AlarmValue = 0;
            AlarmValue = mERCAlarmValue;
            return status;
        }

        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller)
        {
            int status = mDYConfigMgr.WriteEETFirmware(FirmwareData, Controller);
            return status;
        }

        /// <summary>
        /// Write firmware zip file
        /// </summary>
        /// <param name="FirmwareData"></param>
        /// <returns></returns>
        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            // While the flag is set, the engine skips its cycle body and bucket reads, so it
            // issues no device reads during the transfer; the flag is cleared after the device
            // manager returns.
            int status;

            mIsEKE100FirmwareUpdate = true;

            // After engine stop and before sending any write command delay added.
            Thread.Sleep(4000);

            status = mDYConfigMgr.WriteEKE100Firmware(FirmwareData, Controller);

            //After write operation - set false
            mIsEKE100FirmwareUpdate = false;
            return status;
        }

        /// <summary>
        /// Open firmware zip file
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="firmwareData"></param>
        /// <returns></returns>
        public int OpenEKE100ZipFile(string FilePath, out FirmwareData firmwareData)
        {
            var status = mDYConfigMgr.OpenEKE100ZipFile(FilePath, out firmwareData);
            return status;
        }

        /// <summary>
        /// Check whether Main switch in ON or OFF in EKE-100/EKE-110/EKE-1x
        /// </summary>
        /// <returns></returns>
        public int CheckMainSwitchONStatus()
        {
            var status = mDYConfigMgr.CheckMainSwitchONStatus();
            return status;
        }
        public int OpenCDFFile(string filePath, bool isDBCreated)
        {
            return mDYConfigMgr.OpenCDFFile(filePath, isDBCreated);
        }

        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParamterList)
        {
            VisibilityParamterList = new Dictionary<string, IParameter>();
            int status = mDYConfigMgr.GetVisibilityParameterList(out VisibilityParamterList);
            return status;
        }

        public int UpdateAutomationDataParse(ref bool IsAutomationParse)
        {
            mIsAutomationParse = IsAutomationParse;
            return Constants.CORE_SUCCESS;
        }

        /// <summary>
        /// For Opening Controller when chart opened.
        /// </summary>
        /// <returns></returns>
        public int getControllerValues(IController ICONTROLLER, ref Dictionary<string, IParameter> mDeviceParameterCollection)
        {
            // Reads values for a controller opened while the chart is shown, into
            // mDeviceParameterCollection in one go, by family: AKCC in slices of 24 through
            // UpdatemParameterCollection, EKE100/EKE110/EKF/EKC22x by PNU buckets built from the
            // given collection, others one parameter at a time. A failure posts CORE_ENGINESTOPPED
            // and stops the read.
            int status = 0;

            if (mName0.ToUpper() == Constants.AKCC55.ToUpper() || mName0.ToUpper() == Constants.AKCC25.ToUpper())
            {
                int Index = 0;
                int TakeIndex = 24;
                int quo = mDeviceParameterCollection.Count / 24;
                int rem = mDeviceParameterCollection.Count % 24;
                int takelast = 1;

                while (quo > 0 || takelast > 0)
                {
                    if ((takelast > 0) && quo == 0)
                    {
                        TakeIndex = rem;
                        takelast = 0;
                    }
                    int sliceStatus = UpdatemParameterCollection(Index, TakeIndex, mReadParameterCollection, ref mDeviceParameterCollection);

                    status = sliceStatus;

                    if (sliceStatus == Constants.CORE_SUCCESS)
                    {
                        Index += TakeIndex;
                        quo--;
                    }
                    else if (sliceStatus == READCOLLECTION_EMPTY)
                    {
                        sliceStatus = Constants.CORE_SUCCESS;
                        status = sliceStatus;
                        break;
                    }
                    else
                    {
                        string description = "Engine Stopped";
                        ICONTROLLER.UpdateStatus(Constants.CORE_ENGINESTOPPED, sliceStatus, description, DateTime.Now);
                        break;
                    }
                }
            }
            else if (mName0.ToUpper() == Constants.EKE100.ToUpper() || mName0.ToUpper() == Constants.EKE110.ToUpper() || mName0.ToUpper() == Constants.EKF.ToUpper() || mName0.ToUpper() == Constants.EKC22x.ToUpper())
            {
                List<int> PnuList = new List<int>();
                for (int KeyIndex = 0; KeyIndex < mDeviceParameterCollection.Count; KeyIndex++)
                {
                    string PnuValue = string.Empty;
                    string mKey = mDeviceParameterCollection.Keys.ElementAt(KeyIndex);
                    IParameter ObjIParameter = null;
                    mDeviceParameterCollection.TryGetValue(mKey, out ObjIParameter);
                    ObjIParameter.GetColumnValue(global::Dorrevia.Framework.Constants.PNU, out PnuValue);
                    PnuList.Add(int.Parse(PnuValue));
                }
                var sortedPnus = PnuList.OrderBy(x => x).Distinct();
                if (sortedPnus.Any())
                {
                    mReadPNUBuckets = SplitArray(sortedPnus.ToArray());
                }

                var pnuBuckets = mReadPNUBuckets.ToList();
                // The shared bucket field is emptied after copying, as in the engine, so the next
                // engine pass rebuilds it.
                mReadPNUBuckets = new List<List<int>>();
                foreach (var pnus in pnuBuckets)
                {
                    string variableName = string.Empty;
                    if (pnus.Count > 0)
                    {
                        var iParameter = mDeviceParameterCollection.Values.FirstOrDefault(x => x.ParameterDataRow[Constants.PNU].ToString() == pnus[0].ToString());
                        if (iParameter != null)
                        {
                            iParameter.GetColumnValue(Constants.VARIABLENAME, out variableName);
                        }
                    }
                    IParameter ObjIParameter = null;
                    mDeviceParameterCollection.TryGetValue(variableName, out ObjIParameter);
                    string strRegex = "";
                    if (ObjIParameter != null)
                    {
                        status = mDYConfigMgr.ReadInstData(ref mDeviceParameterCollection, ObjIParameter, pnus, out strRegex);
                        if (status != Constants.CORE_SUCCESS)
                        {
                            string description = "Engine Stopped";
                            ICONTROLLER.UpdateStatus(Constants.CORE_ENGINESTOPPED, status, description, DateTime.Now);
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (IParameter Iparameter in mDeviceParameterCollection.Values)
                {
                    string strRegex = "";
                    if (Iparameter != null)
                    {
                        List<int> pnus = new List<int>();
                        status = mDYConfigMgr.ReadInstData(ref mDeviceParameterCollection, Iparameter, pnus, out strRegex);
                        if (status != Constants.CORE_SUCCESS)
                        {
                            string description = "Engine Stopped";
                            ICONTROLLER.UpdateStatus(Constants.CORE_ENGINESTOPPED, status, description, DateTime.Now);
                            break;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Used to perform the AHRSI in BLE
        /// </summary>
        /// <returns></returns>
        public int BleDeviceIdentification(string Name0, string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int retValue = 0;

            // Same family check and error mapping as DeviceIdentification, using the device
            // manager's Bluetooth LE identification.
            if (mProductConfig.IsValidName0(mName0) == Constants.CORE_SUCCESS)
            {
                if (mDYConfigMgr != null)
                {
                    try
                    {
                        retValue = mDYConfigMgr.BleDeviceIdentification(CommName, ProtocolName, CommPort, ref DeviceType);
                    }
                    catch (Exception exc)
                    {
                        retValue = Constants.CORE_INVALID_INTERNALCONFIG;
                        this.mLogFile.LogData(Constants.LOGFILE_PATH, exc.Message.ToString());
                    }
                }
                else
                {
                    retValue = Constants.CORE_INVALID_INTERNALCONFIG;
                }
            }
            return retValue;
        }
    }
}
