using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Globalization;
using System.Text.RegularExpressions;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace MPKLibrary
{
    /// <summary>
    /// Uses the name fields mName0 to mName5 and the log, product-config, settings, map and project
    /// members it shares with its base class. Members that do not apply to this device throw
    /// NotImplementedForMPKException, so callers may only use the connect, identify, download,
    /// firmware, save and lookup members.
    /// </summary>
    public class MPKConfigurationMgr : Base2, IDYConfigurationMgr
    {
        /// <summary>
        /// Counts WriteInstData calls in the current download, including calls whose write failed.
        /// It goes back to 0 only in the call where it equals mWriteParamCount, right after the
        /// trailer is sent.
        /// </summary>
        private int iParamCount;
        /// <summary>
        /// Number of writes expected in one download, computed by preWriteInstDataMPK from
        /// mParameterCollection. WriteInstData compares iParamCount with it to decide when to send
        /// the trailer, and postWriteInstDataMPK writes it to PNU 9.
        /// </summary>
        private int mWriteParamCount;
        /// <summary>
        /// Reference given to SetParameterCollection. GetProductSpecificInfoFromParameters,
        /// preWriteInstDataMPK, WriteParameterInControllerOnline and GetVisibilityParameterList
        /// read it directly, so it must be set before any of them run.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection;
        /// <summary>
        /// Set by SetCommObject and cast to IRS232ModbusRTU whenever objIRS232ModbusRTU is still
        /// null. updateMPKFirmware casts this field on every block instead of using
        /// objIRS232ModbusRTU, and IsOnlineDevice only checks whether it is non-null.
        /// </summary>
        private ICommObject mCommObject;
        /// <summary>
        /// Only DeviceIdentification and ReadDeviceVariant test this for null. When it is null they
        /// skip the request and return -115 or -206.
        /// </summary>
        private IDAMgr mDAMgr;
        /// <summary>
        /// Created in Init. ReadInstData and SaveConfigurationAsXML delegate to it, so both need
        /// Init to have run.
        /// </summary>
        private CommonFeatures mCommonFeatureMPK;
        /// <summary>
        /// Captured by writeMPKFirmware so that the timer tick and ReportMPKFWProgress, which run
        /// outside that call, can report to the same controller.
        /// </summary>
        private IController mController;
        /// <summary>
        /// Per-connection state shared by every method: comm and device keys, the address, firmware
        /// PNU and application id used for requests, and the firmware counters (seconds, progress,
        /// response) shared by the upload loop and the timer tick.
        /// </summary>
        private readonly VariableDeclaration mVariable = new VariableDeclaration();
        /// <summary>
        /// True means the next WriteInstData call starts a new download with the erase and the
        /// header. The erase, header and trailer writes set it to false after each request.
        /// WriteInstData sets it back to true after the trailer or when the erase or header fails.
        /// </summary>
        private bool isFirstTimeWriting = true;
        public IRS232ModbusRTU objIRS232ModbusRTU { get; set; }
        /// <summary>
        /// This is an expression-bodied property, so every read builds a new Lazy. The unit table
        /// is built again on the first Value of each returned instance, not once for the object.
        /// </summary>
        public Lazy<Dictionary<short, string>> mAutoUnitCollection => new Lazy<Dictionary<short, string>>(() =>
        {
            return GetUnitCollections();
        });

        /// <summary>
        /// Set in Init only when the settings object exists and GetDefaultLanguage returns 1.
        /// Otherwise it stays empty.
        /// </summary>
        private string mLanguage = string.Empty;
        public Dictionary<uint, string> mDeviceVariant { get; set; } = new Dictionary<uint, string>();

        /// <summary>
        /// Leaves objIRS232ModbusRTU null, so the first communicating call takes the port from the
        /// object given to SetCommObject.
        /// </summary>
        public MPKConfigurationMgr()
        {}

        /// <summary>
        /// An injected port object takes precedence over mCommObject, because the fallback cast
        /// only happens while objIRS232ModbusRTU is null.
        /// </summary>
        public MPKConfigurationMgr(IRS232ModbusRTU _objIRS232ModbusRTU)
        {
            this.objIRS232ModbusRTU = _objIRS232ModbusRTU;
        }

        /// <summary>
        /// Returns success without reading or changing the file.
        /// </summary>
        public int AddCheckSumValue(string ConfigFilePath)
        {
            return Constants.COM_OPERATION_SUCCESS;
        }

        /// <summary>
        /// Like every member that throws NotImplementedForMPKException, this must not be called for
        /// this device. The exception always carries the same fixed message.
        /// </summary>
        public int AddFactoryResetParameters()
        {
            throw new NotImplementedForMPKException();
        }

        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection)
        {
            throw new NotImplementedForMPKException();
        }

        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            throw new NotImplementedForMPKException();
        }

        public int AutoSave(string ParameterName, string ParameterValue)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Stores the name in mUserName. Init stores its UserName argument in mConfigName instead,
        /// so the two are kept separately.
        /// </summary>
        public void ChangeUser(string UserName)
        {
            this.mVariable.mUserName = UserName;
        }

        /// <summary>
        /// Records the connection names and then opens the port only if it is closed. When it is
        /// already open, the method returns 0 without sending anything. After a successful open, it
        /// registers the device key and sends Request2B with the address, firmware PNU and
        /// application id from Init (100, 2003 and 2077). The result of that request is returned,
        /// and its response is not examined.
        /// </summary>
        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey)
        {
            int retVal = 0;
            ResponseInfo objResponseInfo = null;
            this.mVariable.mCommName = CommName;
            this.mVariable.mProtocolName = ProtocolName;
            this.mVariable.mCommPort = CommPort;
            this.mVariable.mDeviceKey = Devicekey;
            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }
            if (!this.objIRS232ModbusRTU.IsOpen())
            {
                // Opens at 19200 with even parity, one stop bit and 8 data bits. Any result other
                // than success is reported as -205.
                retVal = this.objIRS232ModbusRTU.Init(CommPort, 19200, Parity.Even, StopBits.One, 8, this.mName0, this.mLogFile, this.mProductConfig, this.mSettings, this.mMapMgr);
                if (retVal == Constants.COM_OPERATION_SUCCESS)
                {
                    this.objIRS232ModbusRTU.Register(this.mVariable.mDeviceKey);

                    retVal = this.objIRS232ModbusRTU.Request2B(this.mVariable.mDeviceAddress, this.mVariable.mFWPNU, (ushort)this.mVariable.mApplicationId, out objResponseInfo);
                }
                else
                {
                    retVal = -205;
                }
            }
            return retVal;
        }

        /// <summary>
        /// This overload ignores all of its arguments and reports 0 without opening anything.
        /// </summary>
        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            return 0;
        }

        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4,
            string SelectedSW, string SelectedCN,
            ref Dictionary<string, IParameter> NewConvSetCollection,
            ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList)
        {

            throw new NotImplementedForMPKException();
        }

        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection,
            string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Waits 3 seconds first, then works only when CommName is exactly "RS232ModbusRTU". Any
        /// other name returns 0 and leaves DeviceType unchanged. Unlike ConnectDevice, it registers
        /// under mName0 plus the port rather than the device key. An already-open port returns
        /// COM_ALREADY_OPEN instead of 0.
        /// </summary>
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int retVal = 0;
            this.mVariable.mCommName = CommName;
            this.mVariable.mProtocolName = ProtocolName;
            this.mVariable.mCommPort = CommPort;
            // Blocks the calling thread for the full 3 seconds, even when the comm name does not
            // match and nothing is sent.
            System.Threading.Thread.Sleep(3000);
            if (this.mVariable.mCommName == "RS232ModbusRTU")
            {
                // Same fallback as the other communicating methods: the injected port wins,
                // otherwise the comm object is cast.
                this.objIRS232ModbusRTU = this.objIRS232ModbusRTU ?? (IRS232ModbusRTU)this.mCommObject;

                if (!this.objIRS232ModbusRTU.IsOpen())
                {
                    retVal = this.objIRS232ModbusRTU.Init(CommPort, 19200, Parity.Even, StopBits.One, 8, this.mName0, this.mLogFile, this.mProductConfig, this.mSettings, this.mMapMgr);
                    if (retVal == Constants.COM_OPERATION_SUCCESS)
                    {
                        this.objIRS232ModbusRTU.Register(this.mName0 + this.mVariable.mCommPort);
                        // Without a data-access manager the port stays open and registered, but no
                        // identification is sent and -115 is returned.
                        if (this.mDAMgr != null)
                        {
                            ResponseInfo objResponseInfo;
                            retVal = this.objIRS232ModbusRTU.Request2B(this.mVariable.mDeviceAddress, this.mVariable.mFWPNU, (ushort)this.mVariable.mApplicationId, out objResponseInfo);
                            ConnectedDeviceInfo objConnectedDeviceInfo;
                            // Gets the Request2B result by reference together with mName2 and the
                            // raw response, and may replace that result. Whatever it leaves in
                            // retVal is what the method returns. The device info it produces
                            // replaces all six names.
                            this.mProductConfig.GetControllerDetailsForMPK(this.mName2, objResponseInfo, ref retVal, out objConnectedDeviceInfo);
                            mName0 = objConnectedDeviceInfo.Name0;
                            mName1 = objConnectedDeviceInfo.Name1;
                            mName2 = objConnectedDeviceInfo.Name2;
                            mName3 = objConnectedDeviceInfo.Name3;
                            mName4 = objConnectedDeviceInfo.Name4;
                            mName5 = objConnectedDeviceInfo.Name5;
                            // For example, Name1 "ERC112C", protocol "Modbus" and port "COM3" give
                            // "MPK/ERC112C/RS232ModbusRTU/Modbus/COM3/" followed by the new
                            // mName2, mName3 and mName4, each separated by slashes.
                            DeviceType = string.Concat("MPK/", mName1, "/", CommName, "/", ProtocolName, "/", CommPort, "/", mName2, "/", mName3, "/", mName4);
                        }
                        else
                        {
                            retVal = -115;
                        }
                    }
                    else
                    {
                        retVal = Constants.COM_NOTCONFIGURED;
                    }
                }
                else
                {
                    retVal = Constants.COM_ALREADY_OPEN;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Maps each units value to its display text. A new dictionary is built on every call, so a
        /// caller can change its copy without affecting other callers.
        /// </summary>
        public Dictionary<short, string> GetUnitCollections() => new Dictionary<short, string>
        {
            { (short)units.Degreecelsius,"°C"},
            { (short)units.Kelvin,"K"},
            { (short)units.Second,"sec"},
            { (short)units.Minute,"min"},
            { (short)units.Hour,"hour"},
            { (short)units.Degree,"Degree"},
            { (short)units.Cycles,"Cycles"},
            { (short)units.Volt,"V"}
        };

        public int DisableParameterProgramming()
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Always reports success and ignores what UnInit and UnRegister return. It unregisters
        /// under the device key set by ConnectDevice or SetDeviceKey.
        /// </summary>
        public int DisconnectDevice()
        {
            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }
            this.objIRS232ModbusRTU.UnInit();
            this.objIRS232ModbusRTU.UnRegister(this.mVariable.mDeviceKey);
            return Constants.COM_OPERATION_SUCCESS;
        }

        /// <summary>
        /// Does nothing and reports 0, so enabling programming always appears to succeed.
        /// </summary>
        public int EnableParameterProgramming()
        {
            return 0;
        }

        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection,
            out List<string> enumVisibility)
        {
            throw new NotImplementedForMPKException();
        }

        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            throw new NotImplementedForMPKException();
        }

        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            throw new NotImplementedForMPKException();
        }

        public string GetCommKey()
        {
            return this.mVariable.mCommKey;
        }

        public string GetConfigFilePath()
        {
            throw new NotImplementedForMPKException();
        }

        public string GetConfigName()
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Builds a snapshot of the current names and connection keys. Later changes to the names,
        /// for example by SaveConfigurationAsXML or WriteInstData, do not reach an earlier
        /// snapshot.
        /// </summary>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            return new ConnectedDeviceInfo
            {
                Name0 = this.mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5,
                CommKey = this.mVariable.mCommKey,
                CommName = this.mVariable.mCommName,
                CommPort = this.mVariable.mCommPort,
                ProtocolName = this.mVariable.mProtocolName,
                DeviceKey = this.mVariable.mDeviceKey
            };
        }

        public int GetControllerBaudRate(ref int BaudRate)
        {
            throw new NotImplementedForMPKException();
        }

        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            throw new NotImplementedForMPKException();
        }

        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection,
            out Dictionary<string, IParameter> DependantParameterCollection)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// dtype is "14" only when Name1 is exactly "Programming Key", and empty otherwise. A
        /// change is reported whenever DeviceType differs from dtype. For example, Name1
        /// "Programming Key" with DeviceType "14" gives false, and the same name with DeviceType ""
        /// gives true. "14" matches the value ReadDeviceVariant reports for a matching device.
        /// </summary>
        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus)
        {
            int retVal = Constants.COM_OPERATION_SUCCESS;
            DeviceStatus = false;
            string dtype = string.Empty;
            if (connectedDeviceInfo.Name1 == "Programming Key")
            {
                dtype = "14";
            }
            if (dtype != DeviceType)
            {
                DeviceStatus = true;
            }
            return retVal;
        }

        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            throw new NotImplementedForMPKException();
        }

        public int GetDeviceSpecificInfoViaUI()
        {
            throw new NotImplementedForMPKException();
        }

        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection,
            out string[] Rule)
        {
            throw new NotImplementedForMPKException();
        }

        public int GetERCActiveAlarms(out int Value)
        {
            throw new NotImplementedForMPKException();
        }

        public int GetFullCodeNumber(out string FullCodeNumber)
        {
            throw new NotImplementedForMPKException();
        }

        public Dictionary<string, IParameter> GetParameterCollection()
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Has no enable or disable rules for this device: Rule is always null and the result is
        /// always success.
        /// </summary>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection,
            out string[] Rule)
        {
            Rule = null;
            return Constants.COM_OPERATION_SUCCESS;
        }

        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Matches the name upper-cased, so "erc112c" gives "10.26". A name not in the list gives
        /// an empty string. A null name throws, because ToUpper is called on it.
        /// </summary>
        string getDBVersion(string name1)
        {
            String dbVersion = string.Empty;
            switch (name1.ToUpper())
            {
                case "ERC111A":
                    dbVersion = "2.58";
                    break;
                case "ERC112C":
                    dbVersion = "10.26";
                    break;
                case "ERC112D":
                    dbVersion = "12.82";
                    break;
                case "ERC112D VSC":
                    dbVersion = "12.83";
                    break;
                case "ERC113C":
                    dbVersion = "20.52";
                    break;
                case "ERC113D":
                    dbVersion = "23.08";
                    break;
                case "ERC211":
                    dbVersion = "2.02";
                    break;
                case "ERC213":
                    dbVersion = "4.02";
                    break;
                case "ERC214":
                    dbVersion = "5.02";
                    break;
            }
            return dbVersion;
        }

        /// <summary>
        /// Requires mParameterCollection, mName0 and mName1 to be set. The result holds PVVersion,
        /// CodeNumber, DatabaseVersion and SWVersion.
        /// </summary>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters()
        {
            Dictionary<string, string> pInfoDict = new Dictionary<string, string>();
            string oredrNo = "";
            string dbVersion = "";

            IParameter dbvpar = null;
            mParameterCollection.TryGetValue("Database version", out dbvpar);

            IParameter IPAR_ORD_NO_LOW = null;
            mParameterCollection.TryGetValue("Order No Low", out IPAR_ORD_NO_LOW);

            // When "Order No Low" is missing, the order number stays empty and the interim code is
            // just "080G".
            if (IPAR_ORD_NO_LOW != null)
            {
                oredrNo = IPAR_ORD_NO_LOW.Value.ToString();
            }

            dbVersion = getDBVersion(mName1);

            // Only names that read "ERC21X" upper-cased add PVVersion here. The indexer at the end
            // sets it in every case, and using the indexer there instead of Add keeps ERC21X names
            // from failing on a duplicate key.
            if (mName0.ToUpper() == "ERC21X") { pInfoDict.Add("PVVersion", this.mName5); }
            pInfoDict.Add("CodeNumber", "080G" + oredrNo);
            pInfoDict.Add("DatabaseVersion", dbVersion);

            // The interim CodeNumber is removed before being added again, because Add would throw
            // on the existing key. The final value is mName3.
            pInfoDict.Remove("CodeNumber");
            pInfoDict.Add("CodeNumber", mName3);
            pInfoDict.Add("SWVersion", mName4);
            pInfoDict["PVVersion"] = mName5;

            return pInfoDict;
        }

        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Stores the names and services and sets the request constants. Any exception while doing
        /// so is reported as -111 and leaves the object partly set up. ConnectDevice,
        /// DeviceIdentification, ReadInstData and SaveConfigurationAsXML depend on what this sets.
        /// </summary>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5,
            ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr,
            IDAMgr ObjIDAMgr, string UserName, IProjectMgr objIProjectMgr)
        {
            int retVal = 0;
            try
            {
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;
                this.mLogFile = ObjILogFile;
                mProductConfig = ObjIProductConfig;
                mSettings = ObjISettings;
                mMapMgr = ObjIMapMgr;
                mDAMgr = ObjIDAMgr;
                this.mVariable.mConfigName = UserName;
                this.mProjectMgr = objIProjectMgr;

                string defaultLanguage = string.Empty;
                if (mSettings != null && mSettings.GetDefaultLanguage(out defaultLanguage) == 1)
                {
                    mLanguage = defaultLanguage;
                }

                // The address 100 is used by every parameter, header and trailer write. The
                // firmware PNU 2003 and application id 2077 are only used by Request2B in
                // ConnectDevice and DeviceIdentification.
                mVariable.mDeviceAddress = 100;
                mVariable.mFWPNU = 2003;
                mVariable.mApplicationId = 2077;
                mCommonFeatureMPK = new CommonFeatures();
                retVal = Constants.COM_OPERATION_SUCCESS;
            }
            catch
            {
                retVal = -111;
            }
            return retVal;
        }

        /// <summary>
        /// Reports online as soon as a comm object has been given, whether or not the port has been
        /// opened.
        /// </summary>
        public bool IsOnlineDevice()
        {
            bool isOnline = false;
            if (mCommObject != null)
            {
                isOnline = true;
            }
            return isOnline;
        }

        public bool ISValidCheckSum(string ConfigFilePath)
        {
            throw new NotImplementedForMPKException();
        }

        public int LoadImage(out object ImageList)
        {
            throw new NotImplementedForMPKException();
        }

        public void Migrate(string ConfigFilePath)
        {
            throw new NotImplementedForMPKException();
        }

        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo)
        {
            throw new NotImplementedForMPKException();
        }

        public int OpenCDFFile(string filePath)
        {
            throw new NotImplementedForMPKException();
        }

        public int OpenCDFFile(string filePath, bool isDBCreated)
        {
            throw new NotImplementedForMPKException();
        }

        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection,
            out string Description, Dictionary<string, string> ProductSpecificInfo)
        {
            throw new NotImplementedForMPKException();
        }

        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForMPKException();
        }

        public int ReadCDFFileinRPC(ref string FilePath)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Reports 14 only when Request2B to PNU 3588 with 128 succeeds and the response's
        /// ProductType contains "MPK". A successful request with any other product type returns
        /// success with -1. No port or data-access manager, a failed request, or an exception all
        /// leave -206.
        /// </summary>
        public int ReadDeviceVariant(out int ParameterValue)
        {
            ParameterValue = -1;
            int retVal = -206;
            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }
            ResponseInfo objResponseInfo = null;
            try
            {
                if (this.mDAMgr != null && this.objIRS232ModbusRTU != null)
                {
                    retVal = objIRS232ModbusRTU.Request2B(this.mVariable.mDeviceAddress, 3588, 128, out objResponseInfo);
                    if (retVal == Constants.COM_OPERATION_SUCCESS && objResponseInfo.ProductType.Contains("MPK"))
                    {
                        ParameterValue = 14;
                    }
                }
            }
            catch
            {
                retVal = -206;
            }
            return retVal;
        }

        /// <summary>
        /// Skips parameters whose ReadOnly column reads "1" and the PNUs 300 and 340. For those, it
        /// returns the result of the Name lookup with an empty value and sends nothing. Only the
        /// Name lookup decides whether anything is attempted; the results of the PNU and ReadOnly
        /// lookups are not checked.
        /// </summary>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter IPARAMETER, List<int> PnuBucket, out string ParameterValue)
        {
            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }

            string paramName = string.Empty;
            int paramPNU = 0;
            string paramReadOnly = string.Empty;
            ParameterValue = string.Empty;

            int retVal = IPARAMETER.GetColumnValue("Name", out paramName);
            if (retVal == Constants.COM_OPERATION_SUCCESS)
            {
                IPARAMETER.GetColumnValue("PNU", out paramPNU);
                IPARAMETER.GetColumnValue("ReadOnly", out paramReadOnly);
                if (paramReadOnly != "1" && paramPNU != 300 && paramPNU != 340)
                {
                    retVal = this.mCommonFeatureMPK.ReadInstData(ref ParameterCollection, IPARAMETER, this.objIRS232ModbusRTU, this.mCommObject, this.mVariable.mDeviceAddress, this.mLogFile, PnuBucket, out ParameterValue);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Float and INT read register 0 as a signed 16-bit value before scaling. For example,
        /// 0xFFF6 with DecimalValue 10 gives 0xFFF6 ^ 0xFFFF = 9, plus 1 = 10, so the result is
        /// -(10 / 10) = -1. The register 25 gives 2.5. Double and any other type divide the raw
        /// unsigned value, so 0xFFF6 gives 6552.6. The division is in float, so a DecimalValue of 0
        /// yields an infinity or NaN instead of throwing. The method always returns success.
        /// </summary>
        public int ResolveParameterValue(ResponseInfo RESPONSEINFO, string DataType, float DecimalValue, out float ParameterValue)
        {
            if (DataType == "Float")
            {
                if ((RESPONSEINFO.registerValue[0] & 0x8000) == 0x8000)
                {
                    ParameterValue = (RESPONSEINFO.registerValue[0] ^ 0xFFFF);
                    ParameterValue = (ParameterValue + 1);
                    ParameterValue = (-(ParameterValue / DecimalValue));
                }
                else
                {
                    ParameterValue = (RESPONSEINFO.registerValue[0] / DecimalValue);
                }
            }
            else if (DataType == "INT")
            {
                if ((RESPONSEINFO.registerValue[0] & 0x8000) == 0x8000)
                {
                    ParameterValue = (RESPONSEINFO.registerValue[0] ^ 0xFFFF);
                    ParameterValue = (ParameterValue + 1);
                    ParameterValue = (-(ParameterValue / DecimalValue));
                }
                else
                {
                    ParameterValue = RESPONSEINFO.registerValue[0] / DecimalValue;
                }
            }
            else if (DataType == "Double")
            {
                ParameterValue = RESPONSEINFO.registerValue[0] / DecimalValue;
            }
            else
            {
                ParameterValue = RESPONSEINFO.registerValue[0] / DecimalValue;
            }
            return Constants.COM_OPERATION_SUCCESS;
        }

        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForMPKException();
        }

        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForMPKException();
        }

        public int ResetActiveAlarms()
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// InputValue must parse as an unsigned 16-bit number; text that is not a number, or a
        /// value above 65535, makes Convert.ToUInt16 throw. The BIT check compares DataType
        /// exactly, while the ENUM check ignores case. Other types leave OutputValue empty and
        /// return 0.
        /// </summary>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            int retVal = 0;

            OutputValue = "";
            BitArray bitArray = null;
            ushort readValue = Convert.ToUInt16(InputValue);
            byte msb = (byte)(readValue >> 8);
            byte lsb = (byte)(readValue & 0xFF);
            if (IPARAMETER.DataType == "BIT")
            {
                string bitPosition = "";
                IPARAMETER.GetColumnValue("BitPosition", out bitPosition);
                // The low byte comes first, so bits 0 to 7 come from lsb and bits 8 to 15 from
                // msb. For example, "5" (0x0005) with BitPosition "2" gives bit 2 set, so "On",
                // while BitPosition "1" gives "Off". A BitPosition above 15 makes the indexer
                // throw.
                bitArray = new BitArray(new[] { lsb, msb });
                OutputValue = convertToOnOff(bitArray[int.Parse(bitPosition)]);
                retVal = Constants.COM_OPERATION_SUCCESS;
            }
            if (IPARAMETER.DataType.ToUpper() == "ENUM")
            {
                OutputValue = InputValue;
            }
            return retVal;
        }

        string convertToOnOff(bool bitValue)
        {
            if (!bitValue)
                return "Off";
            return "On";
        }

        /// <summary>
        /// Changes the object's names as a side effect. mName2 is passed by reference to the
        /// variant lookup and may be replaced, mName0 comes from that lookup, mName1 takes mName2,
        /// and mName2 then becomes mName4 for an exact "EKC22x" or mName3 otherwise. The returned
        /// name4 is not used. A null or empty collection returns -18 without saving.
        /// </summary>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo, FunctionMode mMode)
        {
            int retVal = 0;

            ResponseInfo pResponseInfo = new ResponseInfo();

            this.mProductConfig.GetHigherOrderNumberAndName0ByVariant(ref mName2, pResponseInfo, out string name4, out string name0);

            this.mName0 = name0;

            this.mName1 = this.mName2;
            this.mName2 = mName0 == "EKC22x" ? mName4 : mName3;
            ConnectedDeviceInfo objConnectedDeviceInfo = new ConnectedDeviceInfo
            {
                Name0 = mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5
            };

            // The common-feature helper must be given the newly derived names before it saves, so
            // this runs before the collection check.
            this.mCommonFeatureMPK.InitForCommonFeatures(objConnectedDeviceInfo, this.mDAMgr, this.mMapMgr, this.mProductConfig);
            if (ParameterCollection != null && ParameterCollection.Count > 0)
            {
                // Finds the first parameter whose PNU column reads "32868". When its value prints
                // as "32767" it is set to 63 before saving. The check compares printed strings,
                // and 32767f prints as "32767".
                var UTOL = ParameterCollection.Values.FirstOrDefault(x => x.ParameterDataRow["PNU"].ToString() == "32868");
                if (UTOL != null)
                {
                    if (UTOL.Value.ToString() == "32767")
                    {
                        UTOL.Value = float.Parse("63");
                    }
                }
                retVal = this.mCommonFeatureMPK.SaveConfigurationAsXML(ParameterCollection, FilePath, Description, VersionNo);
            }
            else
            {
                retVal = -18;
            }
            return retVal;
        }

        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Replaces only mCommObject and the key. A port already held in objIRS232ModbusRTU keeps
        /// being used by most methods, while updateMPKFirmware and the object passed to
        /// ReadInstData's helper use the new comm object.
        /// </summary>
        public void SetCommObject(string CommKey, ref ICommObject ObjICommObject)
        {
            this.mVariable.mCommKey = CommKey;
            this.mCommObject = ObjICommObject;
        }

        public void SetDeviceKey(string DeviceKey)
        {
            this.mVariable.mDeviceKey = DeviceKey;
        }

        /// <summary>
        /// The name setters overwrite values that Init, DeviceIdentification,
        /// SaveConfigurationAsXML and the first WriteInstData call also replace, so the last writer
        /// wins.
        /// </summary>
        public void SetName0(string Name)
        {
            this.mName0 = Name;
        }

        public void SetName1(string Name)
        {
            this.mName1 = Name;
        }

        public void SetName2(string Name)
        {
            this.mName2 = Name;
        }

        public void SetName3(string Name)
        {
            this.mName3 = Name;
        }

        public void SetName4(string Name)
        {
            this.mName4 = Name;
        }

        public void SetName5(string Name)
        {
            this.mName5 = Name;
        }

        /// <summary>
        /// Keeps the caller's dictionary, not a copy. WriteParameterInControllerOnline writes
        /// accepted values back into it.
        /// </summary>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            this.mParameterCollection = ParameterCollection;
        }

        public int SkipFactoryResetParameters()
        {
            throw new NotImplementedForMPKException();
        }

        public int UnInit()
        {
            throw new NotImplementedForMPKException();
        }

        public int Write6BCommand(uint value)
        {
            throw new NotImplementedForMPKException();
        }

        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            throw new NotImplementedForMPKException();
        }

        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Erases the key and then runs the upload to completion, so the response flag read next
        /// holds the result of this upload.
        /// </summary>
        public int WriteEETFirmware(FirmwareData MPKFirmwareData, IController ControllerData)
        {
            // The result stays -207 unless the upload sets the response flag to success.
            // eraseMPKData reports nothing, so a failed erase does not stop the upload.
            int retVal = -207;
            this.eraseMPKData();
            // Reset before starting, so a success left over from an earlier upload cannot be read
            // back.
            this.mVariable.mEETFirmareResponse = -207;
            // Task.Run with an async delegate returns a task that completes only when the whole
            // upload, including its awaited block writes, has finished. Wait therefore blocks the
            // caller until then. writeMPKFirmware catches its own exceptions, so this Wait does
            // not throw for them.
            Task.Run(() => this.writeMPKFirmware(MPKFirmwareData, ControllerData)).Wait();
            if (this.mVariable.mEETFirmareResponse == Constants.COM_OPERATION_SUCCESS)
            {
                retVal = this.mVariable.mEETFirmareResponse;
            }
            return retVal;
        }

        /// <summary>
        /// Runs on a thread-pool thread every second while the timer is enabled. The count is reset
        /// to 0 after each successful block, so reaching exactly 15 means 15 ticks without a block
        /// succeeding. The check uses equality, so the failure is flagged and reported only once,
        /// with the last recorded progress.
        /// </summary>
        private void mpkFirmwaretimer_Tick(object sender, EventArgs e)
        {
            mVariable.mFWSeconds++;
            if (mVariable.mFWSeconds == 15)
            {
                mVariable.mEETFirmareResponse = -207;
                string firmwareFailedStatus = "FirmwareFailed";
                ShowMPKFWProgress(mVariable.mFWprogress, firmwareFailedStatus, mController);
            }
        }

        /// <summary>
        /// Any value of exactly 100 replaces the given status with "CompletedSucessfully". The
        /// controller update runs on a pool task with 100 as the total and the value cast to int.
        /// Because this is async void, callers return before the update runs and cannot observe its
        /// errors.
        /// </summary>
        public async void ShowMPKFWProgress(double value, string firmwareCompletedStatus, IController Controller)
        {
            if (value == 100)
            {
                firmwareCompletedStatus = "CompletedSucessfully";
            }
            await Task.Run(() =>
            {
                Controller.UpdateProgress(100, (int)value, firmwareCompletedStatus, "FIRMWARE");
            });
        }

        /// <summary>
        /// Reports progress with the in-progress status. A value of 100 still becomes the completed
        /// status inside ShowMPKFWProgress.
        /// </summary>
        public void ReportMPKFWProgress(double value)
        {
            string firmwareCompletedStatus = "FirmwareUpgradeInprogress";
            this.ShowMPKFWProgress(value, firmwareCompletedStatus, this.mController);
        }

        /// <summary>
        /// Sends the image in 240-byte blocks numbered from 0, then sends any remainder as one
        /// final block. For example, 1000 bytes gives 4 full blocks (0 to 3) and a 40-byte block
        /// numbered 4. Progress after block i is i / qLoop * 100, so a full block never reports
        /// 100. Only success of the last block reports 100, sets the response to success and sends
        /// the restart command.
        /// </summary>
        private async Task writeMPKFirmware(FirmwareData FirmwareData, IController Controller)
        {
            try
            {
                int firmwareResult = -207;
                mController = Controller;
                // A one-second repeating timer drives the tick that flags failure after 15 seconds
                // without a successful block.
                System.Timers.Timer mTimer_MPK = new System.Timers.Timer(1000);
                mTimer_MPK.Elapsed += mpkFirmwaretimer_Tick;
                mTimer_MPK.AutoReset = true;
                mTimer_MPK.Enabled = true;

                // Blocks go to address 100, the same address Init sets for parameter writes.
                uint deviceAddressForMPK = 100u;

                byte[] mpkDataBytes = FirmwareData.Data;
                int takeIndex = 240;

                // For example, 480 bytes gives qLoop 2 and no remainder, so progress reports 0
                // after block 0 and 50 after block 1. The final 100 comes only after the last
                // block.
                int qLoop = mpkDataBytes.Count() / takeIndex;
                int remainingDataIndex = mpkDataBytes.Count() % takeIndex;
                int dataChunk = 0;
                byte[] mpkDataBuckets = null;

                for (int iIndex = 0; iIndex < qLoop; iIndex++)
                {
                    // Start has no effect while the timer is already running; it matters only
                    // after the previous block's Stop.
                    mTimer_MPK.Start();
                    dataChunk = iIndex * takeIndex;
                    mpkDataBuckets = mpkDataBytes.Skip(dataChunk).Take(takeIndex).ToArray();

                    // The lambda captures iIndex and mpkDataBuckets. Each is awaited before the
                    // loop advances, so the write sees the current block's values.
                    // updateMPKFirmware gets the block number as blockCount and the byte count as
                    // index.
                    await Task.Run(() =>
                    {
                        firmwareResult = this.updateMPKFirmware(deviceAddressForMPK, mpkDataBuckets, iIndex, takeIndex);
                    });

                    if (firmwareResult == Constants.COM_OPERATION_SUCCESS)
                    {
                        mTimer_MPK.Stop();
                        mVariable.mFWSeconds = 0;

                        int progress = (int)((double)iIndex / qLoop * 100);
                        mVariable.mFWprogress = progress;
                        ReportMPKFWProgress(progress);
                    }
                    else
                    {
                        // A failed block ends the upload at once. Later blocks and the restart
                        // command are not sent, and the caller sees -207.
                        mVariable.mEETFirmareResponse = -207;
                        return;
                    }
                }

                // The remainder is sent only after all full blocks succeeded. If the image length
                // is an exact multiple of 240, there is no final block and the last full block
                // decides the result.
                if (remainingDataIndex > 0)
                {
                    dataChunk = qLoop * takeIndex;
                    mpkDataBuckets = mpkDataBytes.Skip(dataChunk).Take(remainingDataIndex).ToArray();
                    // The last partial block is written on the current thread, without restarting
                    // the timer. Its result alone decides success when there is a remainder.
                    firmwareResult = this.updateMPKFirmware(deviceAddressForMPK, mpkDataBuckets, qLoop, remainingDataIndex);
                }
                // An empty image gives qLoop 0 and no remainder, so firmwareResult stays -207.
                // Nothing is reported and the caller gets -207.
                if (firmwareResult == Constants.COM_OPERATION_SUCCESS)
                {
                    mTimer_MPK.Dispose();
                    ReportMPKFWProgress(100);
                    mVariable.mEETFirmareResponse = firmwareResult;
                    // The result of the restart request is ignored; the upload has already been
                    // marked successful.
                    this.restartCommand();
                }
            }
            catch
            {
                // Any exception, for example from null firmware data, is reported as the same -207
                // as a failed block.
                mVariable.mEETFirmareResponse = -207;
            }
        }

        /// <summary>
        /// Tries the erase write to address 102 up to 3 times and stops at the first success that
        /// also returns a response. The outcome is not returned, so callers cannot tell whether the
        /// erase took effect.
        /// </summary>
        private void eraseMPKData()
        {
            int retryCount = 0;
            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }
            int retVal;
            do
            {
                ResponseInfo objResponseInfo;
                retVal = this.objIRS232ModbusRTU.Request06(102, 31, 0, out objResponseInfo);
                retryCount++;
                if (retVal != Constants.COM_OPERATION_SUCCESS || objResponseInfo == null)
                {
                    continue;
                }
                break;
            } while (retryCount < 3);
        }

        /// <summary>
        /// Uses objIRS232ModbusRTU, which eraseMPKData has filled in earlier on the firmware path.
        /// The response is ignored.
        /// </summary>
        private void restartCommand()
        {
            ResponseInfo RESPONSEINFO;
            this.objIRS232ModbusRTU.Request06(100, 11, 1, out RESPONSEINFO);
        }

        /// <summary>
        /// Casts mCommObject on every call, so a comm object that is not an IRS232ModbusRTU throws
        /// here, and writeMPKFirmware turns that into -207.
        /// </summary>
        private int updateMPKFirmware(uint deviceAddress, byte[] dataBuckets, int blockCount, int index)
        {
            ResponseInfo RESPONSEINFO;
            return ((IRS232ModbusRTU)this.mCommObject).Request15(deviceAddress, dataBuckets, blockCount, index, out RESPONSEINFO);
        }

        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForMPKException();
        }

        public int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData)
        {
            throw new NotImplementedForMPKException();
        }
        /// <summary>
        /// Always reports 0 without querying the device.
        /// </summary>
        public int CheckMainSwitchONStatus()
        {
            return 0;
        }

        public int WriteBulkValues(string FirstPNU, int[] Values)
        {
            throw new NotImplementedForMPKException();
        }

        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Only names containing "ERC11" get a count, taken from the character at index 6:
        /// "ERC111A" gives 1, "ERC112C" gives 3, "ERC113D" gives 4, and any other letter gives 0.
        /// Such a name must be at least 7 characters long, or the index throws.
        /// </summary>
        private void getRelayNumber(out int relayNumber)
        {
            relayNumber = 0;
            if (this.mName1.Contains("ERC11"))
            {
                relayNumber = this.mName1[6] == 'A' ? 1 : this.mName1[6] == 'C' ? 3 : this.mName1[6] == 'D' ? 4 : 0;
            }
        }

        /// <summary>
        /// Writes the header registers to the key before any parameter is written. PNU 1 is written
        /// three times (255, 65535, then the model code). After that come the app id, relay count,
        /// day, month, year, firmware number and a 0 flag in PNUs 2 to 8. A failed write is logged
        /// and stops the sequence, and its failure is returned.
        /// </summary>
        int preWriteInstDataMPK()
        {
            int retVal = 0;

            if (this.objIRS232ModbusRTU == null)
            { this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject; }

            string controllerType = string.Empty;
            ResponseInfo objResponseInfo;
            byte[] messageBuf = null;
            int modelAppId = 0;
            string firstTwoChars = string.Empty;
            StringBuilder hex = new StringBuilder();
            List<MPKDATA> objMpkList = new List<MPKDATA>();

            // The application id written to PNU 2 is 55 for names containing "VSC" and 0 for all
            // others.
            if (this.mName1.Contains("VSC"))
            {
                modelAppId = 55;
            }

            // The count is the number of parameters whose ReadOnly is not 1. For EET names it is
            // instead those with ReadOnly exactly 0, minus one. For example, ReadOnly values of
            // six 0s, three 1s and one 2 give 7 normally, but 5 for EET.
            mWriteParamCount = mParameterCollection.Where(x => x.Value.ReadOnly != 1).Count();
            if (this.mName1.Contains("EET"))
            {
                mWriteParamCount = mParameterCollection.Where(x => x.Value.ReadOnly == 0).Count();
                mWriteParamCount--;
            }

            getWriteParamCountForEKC(ref mWriteParamCount);
            // Spaces are removed and the first 6 characters are parsed as a ControllerType name
            // after upper-casing. For example, "ERC 112C" becomes "ERC112", which is 2. A name
            // shorter than 6 characters throws in Substring, and a prefix that is not in the enum
            // throws in Enum.Parse.
            controllerType = this.mName1.Replace(" ", "").Substring(0, 6);

            int modelValue = (int)(ControllerType)Enum.Parse(typeof(ControllerType), controllerType.ToUpper());
            objMpkList.Add(new MPKDATA { PNU = 1, Value = 255 });
            objMpkList.Add(new MPKDATA { PNU = 1, Value = 65535 });
            objMpkList.Add(new MPKDATA { PNU = 1, Value = modelValue });
            objMpkList.Add(new MPKDATA { PNU = 2, Value = modelAppId });
            int relayNumber;
            this.getRelayNumber(out relayNumber);
            objMpkList.Add(new MPKDATA { PNU = 3, Value = relayNumber });

            // mName3 must have at least 8 characters. Characters 0 to 1 and 2 to 3 are sent as
            // their ASCII codes in hex, and characters 4 to 7 as a decimal number. For example,
            // "12345678" gives 0x31 0x32, which is "3132", so 12594 for PNU 4; "34" gives 0x3334,
            // which is 13108, for PNU 5; and 5678 for PNU 6.
            string dateFirmware = mName3;
            firstTwoChars = dateFirmware.Substring(0, 2);
            messageBuf = Encoding.ASCII.GetBytes(firstTwoChars);

            int dayValue;
            for (int i = 0; i <= messageBuf.Length - 1; i++)
            { hex.Append(String.Format("{0:x}", (messageBuf[i]))); }
            dayValue = int.Parse(hex.ToString(), System.Globalization.NumberStyles.HexNumber);
            hex = new StringBuilder();
            objMpkList.Add(new MPKDATA { PNU = 4, Value = dayValue });
            messageBuf = null;
            string monthFirmware = dateFirmware.Substring(2, 2);
            messageBuf = Encoding.ASCII.GetBytes(monthFirmware);

            for (int i = 0; i <= messageBuf.Length - 1; i++)
            { hex.Append(String.Format("{0:x}", (messageBuf[i]))); }
            int monthValue = int.Parse(hex.ToString(), System.Globalization.NumberStyles.HexNumber);
            hex = new StringBuilder();
            objMpkList.Add(new MPKDATA { PNU = 5, Value = monthValue });

            int yearValue = int.Parse(dateFirmware.Substring(4, 4));
            objMpkList.Add(new MPKDATA { PNU = 6, Value = yearValue });

            double firmwareValue = Convert.ToDouble(Regex.Replace(mName4, "[.,]", "", RegexOptions.None, TimeSpan.FromMilliseconds(200)));
            objMpkList.Add(new MPKDATA { PNU = 7, Value = (int)firmwareValue });

            int closeFlag = 0;
            objMpkList.Add(new MPKDATA { PNU = 8, Value = closeFlag });

            foreach (MPKDATA entry in objMpkList)
            {
                int value = 0;
                value = (int)Math.Round(entry.Value * 1.0);
                retVal = objIRS232ModbusRTU.Request06(this.mVariable.mDeviceAddress, entry.PNU, value, out objResponseInfo);

                this.isFirstTimeWriting = false;
                // Unlike the trailer, header writes are not retried. The first failure is logged,
                // and the sequence ends with READ_INST_FAIL.
                if (retVal != Constants.COM_OPERATION_SUCCESS)
                {
                    this.mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request06 failed in ERCConfiguration.cs, preMPKWriteInstData() Method-" + entry.PNU + "-" + value + "-" + retVal);
                    retVal = Constants.READ_INST_FAIL;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Changes the count only for names containing "EKC". The value is looked up with the
        /// dictionary's own keys, so it is always found.
        /// </summary>
        private void getWriteParamCountForEKC(ref int mWriteParamCount)
        {
            if (this.mName1.Contains("EKC"))
            {
                //get the parameters with hash in EKC parameter collection and skip it from calculate the write count. This parameters are calculating seperately.
                foreach (var PNUKey in mParameterCollection.Keys)
                {
                    IParameter iParam = null;
                    mParameterCollection.TryGetValue(PNUKey, out iParam);
                    if (PNUKey.Contains("#") && iParam.ReadOnly != 1)
                    {
                        mWriteParamCount = mWriteParamCount - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the trailer: PNU 9 gets mWriteParamCount as it was computed at the start of the
        /// download, and PNUs 10 and 11 get 1.
        /// </summary>
        int postWriteInstDataMPK()
        {
            int retVal = 0;

            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }

            List<MPKDATA> objMpkList = new List<MPKDATA>();

            ResponseInfo objReceivedResponseInfo;

            int numOfParam = this.mWriteParamCount;
            int writeFlag = 1;
            objMpkList.Add(new MPKDATA { PNU = 9, Value = numOfParam });
            objMpkList.Add(new MPKDATA { PNU = 10, Value = writeFlag });
            objMpkList.Add(new MPKDATA { PNU = 11, Value = writeFlag });

            foreach (MPKDATA entry in objMpkList)
            {
                int value = 0;
                value = (int)Math.Round(entry.Value * 1.0);
                int retryCount = 0;

                // Each trailer write gets up to 3 attempts, with a 500 ms pause after each
                // failure. A success sets retryCount to 3 and leaves the loop with the success
                // code. Three failures leave READ_INST_FAIL.
                while (retryCount < 3)
                {
                    retVal = objIRS232ModbusRTU.Request06(this.mVariable.mDeviceAddress, entry.PNU, value, out objReceivedResponseInfo);
                    this.isFirstTimeWriting = false;

                    if (retVal != Constants.COM_OPERATION_SUCCESS)
                    {
                        retryCount++;
                        System.Threading.Thread.Sleep(500);
                        this.mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request06 failed in MPKConfigurationMgr.cs, preMPKWriteInstData() Method-" + entry.PNU + "-" + value + "-" + retVal);
                        retVal = Constants.READ_INST_FAIL;
                    }
                    else
                    {
                        retryCount = 3;
                    }
                }

                // The first PNU that fails all attempts ends the trailer, so later PNUs are not
                // written.
                if (retVal == Constants.READ_INST_FAIL)
                {
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Clears the header area before a download: PNU 1 gets 255 and then 0xFFFF, PNUs 2 to 8
        /// get 0xFFFF, PNU 9 gets 0, and PNU 10 gets 1. The same registers are later filled by
        /// preWriteInstDataMPK and postWriteInstDataMPK. The first failed write is logged and ends
        /// the erase with READ_INST_FAIL.
        /// </summary>
        int eraceMPKDevice()
        {
            int retVal = 0;
            if (this.objIRS232ModbusRTU == null)
            {
                this.objIRS232ModbusRTU = (IRS232ModbusRTU)this.mCommObject;
            }

            ResponseInfo objReceivedResponseInfo;
            List<MPKDATA> objMpkList = new List<MPKDATA>
            {{new MPKDATA { PNU = 1, Value = 255 }},
            {new MPKDATA { PNU = 1, Value = 0xffff }},
            {new MPKDATA { PNU = 2, Value = 0xffff }},
            {new MPKDATA { PNU = 3, Value = 0xffff }},
            {new MPKDATA { PNU = 4, Value = 0xffff }},
            {new MPKDATA { PNU = 5, Value = 0xffff }},
            {new MPKDATA { PNU = 6, Value = 0xffff }},
            {new MPKDATA { PNU = 7, Value = 0xffff }},
            {new MPKDATA { PNU = 8, Value = 0xffff }},
            {new MPKDATA { PNU = 9, Value = 0 }},
            {new MPKDATA { PNU = 10, Value = 1 }}
            };

            foreach (MPKDATA entry in objMpkList)
            {
                int value = 0;
                value = (int)Math.Round(entry.Value * 1.0);
                retVal = objIRS232ModbusRTU.Request06(this.mVariable.mDeviceAddress, entry.PNU, value, out objReceivedResponseInfo);
                this.isFirstTimeWriting = false;
                if (retVal != Constants.COM_OPERATION_SUCCESS)
                {
                    this.mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request06 failed in ERCConfiguration.cs, preMPKWriteInstData() Method-" + entry.PNU + "-" + value + "-" + retVal);
                    retVal = Constants.READ_INST_FAIL;
                    break;
                }

            }
            return retVal;
        }

        /// <summary>
        /// On the first call of each download, it erases the key and writes the header. Each
        /// call then writes one parameter, scaled by its Decimal column. FLOAT values are rounded
        /// and other types are truncated, so 2.57 x 10 is sent as 26 for FLOAT and as 25 otherwise.
        /// When the running count reaches mWriteParamCount, the trailer is sent. The counter is
        /// then reset, so a later download on the same object starts again with the erase.
        /// </summary>
        public int WriteInstData(IParameter IPARAMETER)
        {
            int retVal;
            string selectedLanguage = string.Empty;
            string devicePartNumber = string.Empty;
            string projectKey = string.Empty;
            Dictionary<string, string> sharedFolderReProjects = null;
            if (objIRS232ModbusRTU == null)
            {
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            }
            // The project key is the first entry of the recent-project list. This runs on every
            // call, even for a null parameter, so an empty list makes ElementAt throw before
            // anything is written.
            mProjectMgr.GetRecentProjectList(out sharedFolderReProjects);
            projectKey = sharedFolderReProjects.ElementAt(0).Key;
            ResponseInfo objResponseInfo;
            // A null parameter writes nothing, does not count, and reports success.
            if (IPARAMETER != null)
            {

                // A failed erase or header write stops the parameter write, and the next call
                // erases again.
                if (this.isFirstTimeWriting)
                {
                    retVal = this.eraceMPKDevice();
                    if (retVal == Constants.COM_OPERATION_SUCCESS)
                    {
                        // Refreshes the names from the product info before the header is built.
                        // Language and part number replace mName4 and mName5 only when the
                        // language is non-empty, and these feed the model, date and firmware
                        // values of the header.
                        mProductConfig.GetProductInfo(ref mName0, ref mName1, ref mName2, ref mName3, ref selectedLanguage, ref devicePartNumber, projectKey);
                        if (!String.IsNullOrEmpty(selectedLanguage))
                        {
                            this.mName4 = selectedLanguage;
                            this.mName5 = devicePartNumber;
                        }
                        retVal = this.preWriteInstDataMPK();
                    }
                    if (retVal != Constants.COM_OPERATION_SUCCESS)
                    {
                        this.isFirstTimeWriting = true;
                        return Constants.WRITE_INST_FAIL;
                    }
                }

                string paramName = string.Empty;
                int paramPNU = 0;

                // Name, PNU and Decimal are looked up in order. The first lookup that fails is
                // returned as it is, with nothing written and nothing counted.
                retVal = IPARAMETER.GetColumnValue("Name", out paramName);
                if (retVal == Constants.COM_OPERATION_SUCCESS)
                {
                    retVal = IPARAMETER.GetColumnValue("PNU", out paramPNU);
                }
                if (retVal == Constants.COM_OPERATION_SUCCESS)
                {
                    float decimalValue = 0;
                    retVal = IPARAMETER.GetColumnValue("Decimal", out decimalValue);
                    if (retVal == Constants.COM_OPERATION_SUCCESS)
                    {
                        // Write on Device to Write
                        int sendValue = 0;
                        if (IPARAMETER.DataType.ToUpper() == "FLOAT")
                        {

                            sendValue = (int)Math.Round((IPARAMETER.Value) * (decimalValue));
                        }
                        else
                        {
                            sendValue = (int)((IPARAMETER.Value) * (decimalValue));


                        }
                        // The write result is kept, but the count below increases either way, so
                        // the trailer is still sent after mWriteParamCount calls even when one of
                        // them failed.
                        retVal = objIRS232ModbusRTU.Request06(this.mVariable.mDeviceAddress, paramPNU, sendValue, out objResponseInfo);
                        iParamCount++;
                        // On the counting call, the trailer's result replaces this parameter's own
                        // write result.
                        if (iParamCount == mWriteParamCount)
                        {
                            retVal = this.postWriteInstDataMPK();
                            iParamCount = 0;
                            this.isFirstTimeWriting = true;
                        }
                        // Both a failed parameter write and a failed trailer are logged and
                        // reported as WRITE_INST_FAIL.
                        if (retVal != Constants.COM_OPERATION_SUCCESS)
                        {
                            this.mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request06 failed in ERCConfiguration.cs, WriteInstData() Method" + paramName + "-" + paramPNU + "-" + sendValue + "-" + retVal);
                            retVal = Constants.WRITE_INST_FAIL;
                        }
                    }
                }
            }
            else
            {
                retVal = Constants.COM_OPERATION_SUCCESS;
            }
            return retVal;
        }

        public int WriteRPCSingleData(string key, IParameter IPARAMETER)
        {
            throw new NotImplementedForMPKException();
        }

        /// <summary>
        /// Writes only when Operation is exactly "DOWNLOAD", the collection is non-empty and a
        /// device key is given. Any other case returns 0 and writes nothing.
        /// </summary>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            int retVal = 0;
            if (WriteParameterCollection.Count > 0 && !string.IsNullOrEmpty(Operation) && !string.IsNullOrEmpty(Devicekey) && Operation == "DOWNLOAD")
            {
                retVal = WriteParameterInControllerOnline(WriteParameterCollection);
            }
            return retVal;
        }

        /// <summary>
        /// Walks mParameterCollection in its own key order and writes only the keys that are also
        /// in WriteParameterCollection. Keys found only in the write collection are ignored. The
        /// first failed write stops the walk and returns WRITE_INST_FAIL, leaving the values
        /// already written in place.
        /// </summary>
        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int retVal = Constants.COM_OPERATION_SUCCESS;
            
            foreach (string PNUKey in mParameterCollection.Keys)
            {
                IParameter writeParam = null;
                WriteParameterCollection.TryGetValue(PNUKey, out writeParam); 
                if (writeParam != null)
                {
                    int result = WriteInstData(writeParam);
                    if (result == Constants.COM_OPERATION_SUCCESS)
                    {
                        // Only the stored parameter object's Value changes, not the dictionary
                        // itself, so this does not disturb the enumeration of its keys.
                        mParameterCollection[PNUKey].Value = writeParam.Value;
                    }
                    else
                    {
                        retVal = Constants.WRITE_INST_FAIL;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// An empty project Name0 is accepted without a check. Any other name is upper-cased and
        /// must be one of the names in isCROControllers, otherwise -800 is returned.
        /// </summary>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            int result = Constants.COM_OPERATION_SUCCESS;
            if (Projectinfo.Name0 != "")
            {
                if (isCROControllers(Projectinfo.Name0.ToUpper()))
                {
                    result = Constants.COM_OPERATION_SUCCESS;
                }
                else
                {
                    result = -800;
                }
            }
            return result;
        }

        /// <summary>
        /// No dialog filter is used for this device: an empty filter and success are always
        /// returned.
        /// </summary>
        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            Dialogfilter = string.Empty;
            return Constants.COM_OPERATION_SUCCESS;
        }

        /// <summary>
        /// The parameter named mParameterCollection hides the field of the same name, so only the
        /// passed collection is read. Every entry whose ReadOnly is not 1 is returned under its own
        /// key, and the result is always success.
        /// </summary>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey,
            out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            int result = Constants.COM_OPERATION_SUCCESS;
            IParameter objParameter = null;
            ParametersToFactoryReset = new Dictionary<string, IParameter>();
            foreach (string Key in mParameterCollection.Keys)
            {
                string GroupName = string.Empty;
                mParameterCollection.TryGetValue(Key, out objParameter);
                objParameter.GetColumnValue("GroupName", out GroupName);
                if (objParameter.ReadOnly != 1)
                {
                    ParametersToFactoryReset.Add(Key, objParameter);
                }
            }
            return result;
        }

        /// <summary>
        /// The caller passes Name0 already upper-cased. With that, "ERC11X", "ERC21X", "EET",
        /// "EKC22X" and "MPK" are accepted. For example, "ekc22x" becomes "EKC22X" and matches.
        /// </summary>
        private bool isCROControllers(string name0)
        {
            bool result = false;
            if (name0 == "ERC11X" || name0 == "ERC21X" || name0 == "EET" || name0.ToUpper() == "EKC22x".ToUpper())
            {
                result = true;
            }
            if (name0 == "MPK")
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Each Visibility rule is split on spaces, and every token that starts with a letter
        /// becomes a key mapped to the parameter holding the rule. For example, "A1 = 1 or B2"
        /// gives "A1", "or" and "B2". A token such as "(A1" starts with '(' and is skipped. The
        /// first parameter to add a key keeps it. A table without a Visibility column adds nothing.
        /// </summary>
        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            VisibilityParameterList = new Dictionary<string, IParameter>();
            foreach (IParameter ParameterRow in this.mParameterCollection.Values.ToList())
            {
                string visibility = "";
                if (ParameterRow.ParameterDataRow.Table.Columns.Contains("Visibility"))
                    ParameterRow.GetColumnValue("Visibility", out visibility);
                if (!string.IsNullOrEmpty(visibility))
                {
                    string[] splitData = visibility.Split(' ');
                    for (int i = 0; i < splitData.Count(); i++)
                    {
                        visibility = splitData[i];
                        if (!string.IsNullOrEmpty(visibility) && Char.IsLetter(visibility[0]))
                        {
                            string vis = splitData[i];
                            vis = vis.Replace("(", "");
                            if (!VisibilityParameterList.ContainsKey(vis))
                                VisibilityParameterList.Add(vis, ParameterRow);

                        }
                    }

                }

            }
            return Constants.COM_OPERATION_SUCCESS;
        }

        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            throw new NotImplementedForMPKException();
        }
        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            // Throws the standard NotImplementedException, not NotImplementedForMPKException, so
            // callers that catch only the latter will not catch this.
            throw new NotImplementedException();
        }

        /// <summary>
        /// The Message is fixed for every instance; no constructor argument can change it.
        /// </summary>
        public class NotImplementedForMPKException : Exception
        {
            public override string Message => "The interface not implemented in MpkLibrary";
        }

        /// <summary>
        /// One register write: the PNU and the value sent in the header, erase and trailer
        /// sequences.
        /// </summary>
        public class MPKDATA
        {
            public int PNU { get; set; }
            public int Value { get; set; }
        }

        /// <summary>
        /// Looked up by the first six characters of mName1 after spaces are removed and the text is
        /// upper-cased. The numeric value is the model code written to PNU 1 in the header; for
        /// example, "EKC224" gives 15.
        /// </summary>
        public enum ControllerType 
        {
            No_Device = 0,
            ERC111 = 1,
            ERC112 = 2,
            ERC113 = 3,
            ERC211 = 4,
            ERC212 = 5,
            ERC213 = 6,
            ERC214 = 7,
            EETC11 = 8,
            EETC21 = 9,
            EETC12 = 10,
            EETC22 = 11,
            EETA2W = 12,
            EETA3W = 13,
            EKC223 = 14,
            EKC224 = 15

        };
    }
}
