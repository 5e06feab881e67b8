/*
 * Manages EKF controller configuration, both online over an RS232 Modbus RTU link and offline
 * through configuration files. Init must run first: it stores the collaborators and creates the
 * CommonFeatures and VisibilityRule helpers that most other members delegate to.
 * DeviceIdentification opens the port and fills the mName fields from the device's reply.
 * OpenConfiguration or CreateNewConfiguration then loads the parameter dictionary that is cached
 * in mParameterCollection, and later reads, writes, visibility queries and saves all work against
 * that cache. Members the interface requires but EKF does not support throw
 * NotImplementedForEKFException.
 */
using Dorrevia.Framework;
using Dorrevia.Utility;
using Dorrevia.Utility.CDF_Parser;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

namespace EKFLibrary
{
    /// <summary>
    /// Interface members return 1 for success and 0 or a negative code for failure. Before an
    /// online read or write, the Modbus object must come from the constructor or from
    /// SetCommObject.
    /// </summary>
    public class EKFConfigurationMgr : Base2, IDYConfigurationMgr
    {
        /// <summary>
        /// Data access manager passed to Init. DeviceIdentification queries the device only when
        /// this is non-null.
        /// </summary>
        private IDAMgr mDAMgr;
        /// <summary>
        /// Cached parameter set, keyed by parameter name. It is replaced by OpenConfiguration,
        /// CreateNewConfiguration and SetParameterCollection, and the visibility,
        /// programming-switch, save and online-write members read it.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection;
        /// <summary>
        /// Generic communication object set by SetCommObject. A non-null value is what
        /// IsOnlineDevice reports as online, and it is cast to IRS232ModbusRTU when
        /// objIRS232ModbusRTU is still null.
        /// </summary>
        private ICommObject mCommObject;

        /// <summary>
        /// Modbus transport used for device requests. It is either injected through the constructor
        /// or lazily taken from mCommObject.
        /// </summary>
        public IRS232ModbusRTU objIRS232ModbusRTU;

        /// <summary>
        /// Filled by SetParameterCollection with the first attribute value of each Alarm node in
        /// the status file.
        /// </summary>
        private string[] mAlarmList;

        /// <summary>
        /// Key supplied with the comm object in SetCommObject and returned unchanged by GetCommKey.
        /// </summary>
        private string mCommKey = String.Empty;
        private string mUserName = String.Empty;
        /// <summary>
        /// Holds the path of the open or newly created configuration file (or the value from
        /// SetDeviceKey). GetProductSpecificInfoFromParameters reads it as a file path, and
        /// DisconnectDevice unregisters it.
        /// </summary>
        private string mDeviceKey = String.Empty;
        private string mCommName = String.Empty;
        private string mProtocolName = String.Empty;
        private string mCommPort = String.Empty;
        /// <summary>
        /// Map file name read from product config in Init and handed to the visibility rule helper.
        /// </summary>
        private string mXmlFilename = String.Empty;

        /// <summary>
        /// Modbus slave address passed with every request and read or write this class issues.
        /// </summary>
        readonly uint mDeviceAddress = 1;
        public Dictionary<uint, string> mDeviceVariant = new Dictionary<uint, string>();

        private CommonFeatures mCommonFeatureEKF;
        private VisibilityRule mVisibilityRuleEKF;
        private ConnectedDeviceInfo mNameInfo;

        public EKFConfigurationMgr()
        {

        }

        /// <summary>
        /// Lets the caller supply the Modbus transport up front; otherwise DeviceIdentification and
        /// ReadDeviceVariant fall back to casting mCommObject.
        /// </summary>
        public EKFConfigurationMgr(IRS232ModbusRTU _objIRS232ModbusRTU)
        {
            objIRS232ModbusRTU = _objIRS232ModbusRTU;
        }

        /// <summary>
        /// Thrown by every interface member this manager does not support. Its Message is fixed
        /// text, whatever is passed at construction.
        /// </summary>
        public class NotImplementedForEKFException : Exception
        {
            public override string Message
            {
                get
                {
                    return "The interface not implemented in EKFLibrary";
                }
            }
        }

        public int AddCheckSumValue(string ConfigFilePath)
        {
            return mCommonFeatureEKF.AddCheckSumValue(ConfigFilePath);
        }

        public int AddFactoryResetParameters()
        {
            return 1;
        }

        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection)
        {
            throw new NotImplementedForEKFException();
        }

        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Re-snapshots the current mName0 to mName5 into mNameInfo and re-initialises
        /// CommonFeatures before each save, so a save made after DeviceIdentification or a SetNameN
        /// call uses the updated identity. The cached collection is passed by ref, so
        /// CommonFeatures may update or replace it.
        /// </summary>
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            mNameInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };
            mCommonFeatureEKF.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            return mCommonFeatureEKF.AutoSave(ParameterName, ParameterValue, ref mParameterCollection);
        }

        public void ChangeUser(string UserName)
        {
            mUserName = UserName;
        }

        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey)
        {
            throw new NotImplementedForEKFException();
        }

        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            throw new NotImplementedForEKFException();
        }

        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> NewConvSetCollection, ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Sets RetValue to 1 only when the port was closed, Init succeeds and the device answers.
        /// RetValue stays 0 if CommName is not "RS232ModbusRTU" or the port is already open, so an
        /// open port does not refresh the names. A failing Init returns its own code, and a null
        /// mDAMgr returns -200. On success DeviceType joins eight fields with '/', for example
        /// "EKF/&lt;variant&gt;/RS232ModbusRTU/RTU/COM3/&lt;sw&gt;/&lt;type&gt;/&lt;sw&gt;".
        /// </summary>
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int RetValue = 0;

            // Stored before any check, so GetConnectedDeviceInfo reports these values even when
            // identification fails.
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;

            if (mCommName == "RS232ModbusRTU")
            {
                if (objIRS232ModbusRTU == null)
                {
                    objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
                }

                ResponseInfo RESPONSEINFO = null;

                if (!objIRS232ModbusRTU.IsOpen())
                {
                    // Opens at 19200 baud, even parity, one stop bit and 8 data bits. mName0 is
                    // passed here and used in the Register key before the reply overwrites it with
                    // "EKF".
                    RetValue = objIRS232ModbusRTU.Init(CommPort, 19200, Parity.Even, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);

                    if (RetValue == 1)
                    {
                        objIRS232ModbusRTU.Register(mName0 + mCommPort);

                        if (mDAMgr != null)
                        {
                            RetValue = objIRS232ModbusRTU.Request2B(mDeviceAddress, 0xE03, 0xFF, out RESPONSEINFO);
                            if (RetValue == 1 && RESPONSEINFO != null)
                            {
                                mName4 = RESPONSEINFO.SWVersion;
                                // The reply's software version may be padded with NUL characters.
                                // Trimming them keeps DeviceType and the saved SWVersion free of
                                // trailing '\0'.
                                mName4 = mName4.TrimEnd('\0');
                                mName1 = RESPONSEINFO.Variant;
                                mName0 = "EKF";
                                mName3 = RESPONSEINFO.ProductType;

                                // Name2 is filled with the same software version string.
                                // IsProjectCompatibleWithDevice later compares Name2 numerically.
                                mName2 = mName4;

                                DeviceType = mName0 + "/" + mName1 + "/" + CommName + "/" + ProtocolName + "/" + CommPort + "/" + mName2 + "/" + mName3 + "/" + mName4;
                            }
                        }
                        else
                        {
                            RetValue = -200;
                        }
                    }
                }
            }
            return RetValue;
        }

        /// <summary>
        /// If product config reports that the main switch should be on, this sets the cached
        /// MAIN_SWITCH parameter itself to 1 (mutating mParameterCollection) and writes it to the
        /// device. Otherwise it returns the product-config result unchanged. Contrast
        /// EnableParameterProgramming, which writes a copy.
        /// </summary>
        public int DisableParameterProgramming()
        {
            int RetValue;
            bool isStatusRestorable = false;
            bool parameterStatus = false;
            IParameter iparameter = null;
            RetValue = mProductConfig.GetMainSwitchONStatus(mName0, mName1, out isStatusRestorable, out parameterStatus);
            if (RetValue == 1 & parameterStatus)
            {
                mParameterCollection.TryGetValue("MAIN_SWITCH", out iparameter);
                if (iparameter != null)
                {
                    iparameter.Value = 1;
                    RetValue = WriteInstData(iparameter);
                }
            }
            return RetValue;
        }

        /// <summary>
        /// Works on mCommObject rather than the objIRS232ModbusRTU field, which this local shadows.
        /// It returns 1 whatever UnInit and UnRegister do.
        /// </summary>
        public int DisconnectDevice()
        {
            IRS232ModbusRTU objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            objIRS232ModbusRTU.UnInit();
            objIRS232ModbusRTU.UnRegister(mDeviceKey);

            return 1;
        }

        /// <summary>
        /// Writes a copy of MAIN_SWITCH with value 0, leaving the cached parameter's value
        /// untouched. It returns 1 only when the write returns 1, and 0 when the write fails or
        /// MAIN_SWITCH is not in the collection.
        /// </summary>
        public int EnableParameterProgramming()
        {
            int RetValue = 0;
            IParameter iparameter = null;
            mParameterCollection.TryGetValue("MAIN_SWITCH", out iparameter);
            if (iparameter != null)
            {
                IParameter para = new Parameter(iparameter);
                para.Value = 0;
                RetValue = WriteInstData(para);
                if (RetValue != 1)
                {
                    RetValue = 0;
                }
            }
            return RetValue;
        }

        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility)
        {
            throw new NotImplementedForEKFException();
        }

        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            throw new NotImplementedForEKFException();
        }

        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            throw new NotImplementedForEKFException();
        }

        public string GetCommKey()
        {
            return mCommKey;
        }

        public string GetConfigFilePath()
        {
            throw new NotImplementedForEKFException();
        }

        public string GetConfigName()
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Returns a fresh object on every call, so changing it does not alter this manager's
        /// fields.
        /// </summary>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            return new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                CommKey = mCommKey,
                CommName = mCommName,
                CommPort = mCommPort,
                ProtocolName = mProtocolName,
                DeviceKey = mDeviceKey,
            };
        }

        public int GetControllerBaudRate(ref int BaudRate)
        {
            throw new NotImplementedForEKFException();
        }

        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Uses the cached mParameterCollection as the full set, so a configuration must be open or
        /// set first.
        /// </summary>
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            return mCommonFeatureEKF.GetDependentParameterfromVisibility(GroupName, mParameterCollection, GroupParameterCollection, out DependantParameterCollection);
        }

        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            return mCommonFeatureEKF.GetVisibilityParameterList(mParameterCollection, out VisibilityParameterList);
        }
        /// <summary>
        /// Maps the variant name to the same "0", "1", "2" codes that ReadDeviceVariant produces
        /// and compares it with DeviceType. DeviceStatus is only ever set to true, never cleared.
        /// An unrecognised Name1 leaves value empty, so any non-empty DeviceType marks it changed.
        /// The method always returns 1.
        /// </summary>
        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus)
        {
            int returnvalue = 1;
            string name = connectedDeviceInfo.Name1;
            string value = string.Empty;
            if (name == "EKF 1A")
            {
                value = "0";
            }
            else if (name == "EKF 2A")
            {
                value = "1";
            }
            else if (name == "EKF 2A Coated")
            {
                value = "2";
            }
            if (value != DeviceType)
            {
                DeviceStatus = true;
            }
            return returnvalue;
        }

        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            throw new NotImplementedForEKFException();
        }

        public int GetDeviceSpecificInfoViaUI()
        {
            throw new NotImplementedForEKFException();
        }

        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule)
        {
            throw new NotImplementedForEKFException();
        }

        public int GetERCActiveAlarms(out int Value)
        {
            throw new NotImplementedForEKFException();
        }

        public int GetFullCodeNumber(out string FullCodeNumber)
        {
            throw new NotImplementedForEKFException();
        }

        public Dictionary<string, IParameter> GetParameterCollection()
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Follows the same snapshot-then-init sequence as AutoSave. The new file path becomes
        /// mDeviceKey, and the resulting collection becomes the cached one.
        /// </summary>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            mNameInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };

            mDeviceKey = ConfigFilePath;
            mCommonFeatureEKF.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            int RetVal = mCommonFeatureEKF.CreateNewConfiguration(mUserName, out ParameterCollection, ConfigFilePath, Description, ref ProductSpecificInfo);
            mParameterCollection = ParameterCollection;
            return RetVal;
        }

        /// <summary>
        /// Value and PARAMETER are not passed on; the rule is evaluated against the cached
        /// collection plus the pending writes.
        /// </summary>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            return mVisibilityRuleEKF.GetParameterEDRule(ParameterKey, mParameterCollection, WriteParameterCollection, out Rule);
        }

        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// With a configuration file on disk, copies each child of its ProductSpecificInfo node as
        /// a name and text pair; duplicate child names make Add throw. Without the file but with a
        /// loaded collection, it falls back to CodeNumber from mName3 and SWVersion from mName4. An
        /// empty mDeviceKey gives an empty dictionary.
        /// </summary>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters()
        {
            Dictionary<string, string> productsInfo = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(mDeviceKey))
            {
                XmlDocument xDoc = new XmlDocument();
                if (File.Exists(mDeviceKey))
                {
                    xDoc.Load(mDeviceKey);
                    XmlNode xNode = xDoc.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                    if (xNode != null)
                    {
                        for (int i = 0; i < xNode.ChildNodes.Count; i++)
                        {
                            productsInfo.Add(xNode.ChildNodes[i].Name, xNode.ChildNodes[i].InnerText);
                        }
                    }
                }
                else if (mParameterCollection != null)
                {
                    productsInfo.Add("CodeNumber", mName3);
                    productsInfo.Add("SWVersion", mName4);
                }
            }
            return productsInfo;
        }

        /// <summary>
        /// Appends names to the caller's list without clearing it first. It returns 1 when the skip
        /// file in the application folder exists, is non-empty and its query yields a node list,
        /// even one with no matches. It returns 0 when the file is absent or empty.
        /// </summary>
        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {

            int RetValue = 0;
            string mconfigColumnsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EKFSkipParameters.xml");

            if (!String.IsNullOrEmpty(mconfigColumnsPath) && File.Exists(mconfigColumnsPath) && new FileInfo(mconfigColumnsPath).Length > 0)
            {
                XmlDocument config = new XmlDocument();
                config.Load(mconfigColumnsPath);
                XmlElement root = config.DocumentElement;
                // The path is relative to the document element, so the root must contain PRODUCT,
                // then PARAMETERS, then PARAMETER elements, each with a NAME attribute.
                string Node = "PRODUCT/PARAMETERS/PARAMETER";
                XmlNodeList ParamNodes = root.SelectNodes(Node);
                if (ParamNodes != null)
                {
                    foreach (XmlNode paramNode in ParamNodes)
                    {
                        AttributeNames.Add(paramNode.Attributes["NAME"].Value);

                    }
                    RetValue = 1;
                }
            }

            return RetValue;
        }
        /// <summary>
        /// Must precede every delegating member, because this is where mCommonFeatureEKF and
        /// mVisibilityRuleEKF are created. Any exception, including one from the product-config
        /// lookup or the visibility init, is reported as -111 after the fields already assigned
        /// keep their new values.
        /// </summary>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IProjectMgr objIProjectMgr) 
        {
            int RetValue = 0;

            try
            {
                mName0 = Name0;
                mName1 = Name1;
                mName2 = Name2;
                mName3 = Name3;
                mName4 = Name4;
                mName5 = Name5;
                mLogFile = ObjILogFile;
                mProductConfig = ObjIProductConfig;
                mSettings = ObjISettings;
                mMapMgr = ObjIMapMgr;
                mDAMgr = ObjIDAMgr;
                mUserName = UserName;
                mProjectMgr = objIProjectMgr;
                mCommonFeatureEKF = new CommonFeatures();
                mVisibilityRuleEKF = new VisibilityRule();

                mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mXmlFilename);
                mVisibilityRuleEKF.InitVisibility(mName0, mName1, mName2, mXmlFilename, mMapMgr, mProductConfig);
                RetValue = 1;
            }
            catch
            {
                RetValue = -111;
            }

            return RetValue;
        }
        
        /// <summary>
        /// True once SetCommObject has supplied a non-null object; no device communication is
        /// attempted.
        /// </summary>
        public bool IsOnlineDevice()
        {
            bool bStatus = false;

            if (mCommObject != null)
                bStatus = true;

            return bStatus;
        }

        /// <summary>
        /// Checks the checksum through FileCheckSumMD5 directly, while AddCheckSumValue adds it
        /// through CommonFeatures.
        /// </summary>
        public bool ISValidCheckSum(string ConfigFilePath)
        {
            FileCheckSumMD5 ofileCheckSumMD5 = new FileCheckSumMD5();
            return ofileCheckSumMD5.ISValidCheckSum(ConfigFilePath);
        }

        public int LoadImage(out object ImageList)
        {
            throw new NotImplementedForEKFException();
        }

        public void Migrate(string ConfigFilePath)
        {
            throw new NotImplementedForEKFException();
        }

        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo)
        {
            throw new NotImplementedForEKFException();
        }

        public int OpenCDFFile(string filePath)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Parses the file as an EKF CDF. The flag is passed straight to the parser.
        /// </summary>
        public int OpenCDFFile(string filePath, bool isDBCreated)
        {
            CdfParserUtils oCdfParserUtils = new CdfParserUtils();
            return oCdfParserUtils.ParseCdfFile(isDBCreated, filePath, "EKF");
        }

        /// <summary>
        /// Same order as CreateNewConfiguration: snapshot names, record the path as mDeviceKey,
        /// init CommonFeatures, load, then cache the loaded collection.
        /// </summary>
        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description, Dictionary<string, string> ProductSpecificInfo)
        {
            mNameInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };

            mDeviceKey = ConfigFilePath;
            mCommonFeatureEKF.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            int RetVal = mCommonFeatureEKF.OpenConfiguration(mUserName, ConfigFilePath, ref ParameterCollection, out Description);
            mParameterCollection = ParameterCollection;
            return RetVal;
        }

        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForEKFException();
        }

        public int ReadCDFFileinRPC(ref string FilePath)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Reads one holding register and condenses it to a variant code: raw 0 gives 0, raw 4
        /// gives 2, and any other raw value gives 1. ParameterValue stays -1 when the read fails.
        /// The method returns -206 when no Modbus object is available.
        /// </summary>
        public int ReadDeviceVariant(out int ParameterValue)
        {
            ParameterValue = -1;
            int PNUDeviceVariant = 0x157D;
            int RetValue = -206;
            ResponseInfo RESPONSEINFO;
            if (objIRS232ModbusRTU == null)
            {
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            }
            if (objIRS232ModbusRTU != null)
            {
                RetValue = objIRS232ModbusRTU.Request03(mDeviceAddress, PNUDeviceVariant, 1, out RESPONSEINFO);

                if (RetValue == 1)
                {
                    if (RESPONSEINFO.registerValue[0] == 0)
                        ParameterValue = 0;
                    else if (RESPONSEINFO.registerValue[0] == 4)
                        ParameterValue = 2;
                    else
                        ParameterValue = 1;
                }
            }
            else
                return RetValue;

            return RetValue;
        }

        public int ResolveParameterValue(ResponseInfo RESPONSEINFO, string DataType, float DecimalValue, out float ParameterValue)
        {
            return mCommonFeatureEKF.ResolveParameterValue(RESPONSEINFO, DataType, DecimalValue, out ParameterValue);
        }

        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForEKFException();
        }

        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForEKFException();
        }

        public int ResetActiveAlarms()
        {
            throw new NotImplementedForEKFException();
        }

        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            return mCommonFeatureEKF.ResolveValue(IPARAMETER, InputValue, out OutputValue);
        }

        /// <summary>
        /// Writes a CNF XML file and then adds its checksum. It returns 0 for a null collection,
        /// -18 for an empty one, -310 when either product-config lookup fails, -305 on any
        /// exception, and otherwise the AddCheckSumValue result.
        /// </summary>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo, FunctionMode mMode)
        {
            int RetValue = 0;

            if (ParameterCollection != null)
            {
                if (ParameterCollection.Count != 0)
                {
                    string strButtonDisplayType = string.Empty;
                    string strDefValue = string.Empty;
                    string strPNUColumn = "PNU";
                    string strMenuCodeColumn = "";
                    string strDecimalColumn = "";

                    try
                    {
                        // Read before the StreamWriter opens FilePath, which overwrites any
                        // existing file. Because of this, saving over the configuration currently
                        // open (mDeviceKey) still carries over its ProductSpecificInfo.
                        Dictionary<string, string> ProductSpecificInfo = GetProductSpecificInfoFromParameters();
                        using (StreamWriter sw = new StreamWriter(FilePath))
                        {
                            string xmlHeader = "<?xml version='1.0' encoding='utf-8' ?>";
                            string xmlDTDSchema = "<!DOCTYPE CNF>";

                            string strElement = "";
                            string strStartTag = "";
                            string strConfigName = string.Empty;
                            if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE",
                                                                            out strButtonDisplayType) == 1)
                            {
                                mMapMgr.GetColumnName(strButtonDisplayType, "DefaultValue", out strDefValue);
                                mMapMgr.GetColumnName(strButtonDisplayType, "MenuCode", out strMenuCodeColumn);
                                mMapMgr.GetColumnName(strButtonDisplayType, "Decimal", out strDecimalColumn);
                                // The KEY entry names the data-row column whose text becomes the
                                // parameter attribute of each SET element.
                                if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "KEY", "VALUE", out strConfigName) == 1)
                                {
                                    string strFileNameNoExtension = "";
                                    strFileNameNoExtension = Path.GetFileNameWithoutExtension(FilePath);

                                    sw.WriteLine(xmlHeader);
                                    sw.WriteLine(xmlDTDSchema);
                                    sw.WriteLine("<CNF>");
                                    sw.WriteLine("<Name2>" + mName2 + "</Name2>");
                                    sw.WriteLine("<Name1>" + mName1 + "</Name1>");
                                    sw.WriteLine("<Name0>" + mName0 + "</Name0>");
                                    // SecurityElement.Escape turns characters such as & and < into
                                    // entities, so a free-text description cannot break the XML.
                                    sw.WriteLine("<Description>" + SecurityElement.Escape(Description) + "</Description>");
                                    sw.WriteLine("<CONFIGURATION name=" + '"' + strFileNameNoExtension + '"' + " version=" + '"' + VersionNo + '"' + ">");
                                    for (int index = 0; index < ParameterCollection.Count; index++)
                                    {
                                        IParameter iparameter = ParameterCollection.ElementAt(index).Value;

                                        //Skip the read only parameters
                                        string readOnlyColumnName = "";
                                        mMapMgr.GetColumnName(strButtonDisplayType, "ReadOnly", out readOnlyColumnName);
                                        int isReadOnly = 1;
                                        iparameter.GetColumnValue(readOnlyColumnName, out isReadOnly);

                                        string copyType = string.Empty;
                                        iparameter.GetColumnValue("CopyType", out copyType);

                                        // A parameter is written only when its read-only column is
                                        // not READONLY_ENABLE and its CopyType is not "N".
                                        // isReadOnly starts at 1, so if GetColumnValue leaves it
                                        // unset, the result depends on how 1 compares with
                                        // READONLY_ENABLE.
                                        if (isReadOnly != (int)Parameter.ParameterStatus.READONLY_ENABLE && copyType != "N")
                                        {
                                            DataRow currentRow = iparameter.ParameterDataRow;
                                            string strDecimalValue = currentRow[strDecimalColumn].ToString().Trim();
                                            string strPNU = currentRow[strPNUColumn].ToString().Trim();
                                            string strMenuCode = currentRow[strMenuCodeColumn].ToString().Trim();

                                            strElement = "<SET ";
                                            strElement += " expo=" + '"' + strDecimalValue + '"' + " ";
                                            strElement += " PNU=" + '"' + strPNU + '"' + " ";
                                            strElement += " menucode=" + '"' + strMenuCode + '"' + " ";
                                            strElement += " parameter=";
                                            string strParameter = currentRow[strConfigName].ToString().Trim();
                                            // Under a culture with a decimal comma, 2.5 formats as
                                            // "2,5"; the replacement stores "2.5" so the file
                                            // reads the same everywhere. An element comes out like
                                            // <SET  expo="1"  PNU="100"  menucode="x"
                                            // parameter="Name">2.5</SET>.
                                            string strValue = iparameter.Value.ToString().Replace(",", ".");
                                            strElement += '"' + strParameter + '"' + ">";
                                            strElement += strValue + "</SET>";
                                            sw.WriteLine(strElement);
                                        }
                                    }
                                    sw.WriteLine("</CONFIGURATION>");
                                    if (ProductSpecificInfo.Count > 0)
                                    {
                                        sw.WriteLine("<ProductSpecificInfo>");
                                        for (int index = 0; index < ProductSpecificInfo.Count; index++)
                                        {
                                            sw.WriteLine("<" + ProductSpecificInfo.ElementAt(index).Key + ">" + ProductSpecificInfo.ElementAt(index).Value.ToString() + "</" + ProductSpecificInfo.ElementAt(index).Key + ">");
                                        }
                                        sw.WriteLine("</ProductSpecificInfo>");
                                    }
                                    sw.WriteLine("</CNF>");
                                    // The file is closed before the checksum is added, so the
                                    // checksum covers the complete content rather than a partly
                                    // flushed stream.
                                    sw.Close();
                                    RetValue = this.AddCheckSumValue(FilePath);
                                }
                                else
                                {
                                    RetValue = -310;
                                }
                            }
                            else
                            {
                                RetValue = -310;
                            }
                        }
                    }
                    catch
                    {
                        RetValue = -305;
                    }
                }
                else
                {
                    RetValue = -18;
                }
            }
            return RetValue;
        }

        /// <summary>
        /// Passes both the typed Modbus object and the generic comm object, with slave address 1,
        /// to CommonFeatures, which performs the actual read.
        /// </summary>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, List<int> PnuBucket, out string ParameterValue)
        {
            return mCommonFeatureEKF.ReadInstData(ref ParameterCollection, Parameter, objIRS232ModbusRTU, mCommObject, mDeviceAddress, mLogFile, PnuBucket, out ParameterValue);
        }

        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Stores the key and the transport. It does not reset objIRS232ModbusRTU, which keeps any
        /// object it already holds.
        /// </summary>
        public void SetCommObject(string CommKey, ref ICommObject ObjICommObject)
        {
            mCommKey = CommKey;
            mCommObject = ObjICommObject;
        }

        public void SetDeviceKey(string DeviceKey)
        {
            mDeviceKey = DeviceKey;
        }

        public void SetName0(string Name)
        {
            mName0 = Name;
        }

        public void SetName1(string Name)
        {
            mName1 = Name;
        }

        public void SetName2(string Name)
        {
            mName2 = Name;
        }

        public void SetName3(string Name)
        {
            mName3 = Name;
        }

        public void SetName4(string Name)
        {
            mName4 = Name;
        }

        public void SetName5(string Name)
        {
            mName5 = Name;
        }

        /// <summary>
        /// Replaces the cached collection. For a non-empty collection it also loads the alarm list
        /// from the StatusInfo file under Configurations in the application folder. For an empty
        /// collection, mAlarmList keeps its previous contents.
        /// </summary>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            string strStatusPath = "";
            mParameterCollection = ParameterCollection;
            if (mParameterCollection.Count > 0)
            {
                mProductConfig.GetProductConfigInfo(mName0, "DATABASE", mName1, mName2, "StatusInfo", out strStatusPath);
                strStatusPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configurations\\" + strStatusPath);
                if (strStatusPath != "")
                {
                    XmlDocument myXmlDocument = new XmlDocument();
                    if (File.Exists(strStatusPath))
                    {
                        myXmlDocument.Load(strStatusPath);
                        XmlNodeList AlarmNodes = myXmlDocument.DocumentElement.SelectNodes("Alarm");
                        if (AlarmNodes != null)
                        {
                            mAlarmList = new string[AlarmNodes.Count];

                            for (int i = 0; i < AlarmNodes.Count; i++)
                            {
                                mAlarmList[i] = AlarmNodes[i].Attributes[0].Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks each parameter named in the skip file as read-only within the cached collection.
        /// It returns 1 if at least one was found; otherwise it returns GetSkipParameterlist's
        /// result (1 or 0).
        /// </summary>
        public int SkipFactoryResetParameters()
        {
            int RetValue;
            List<string> AttributeNames = new List<string>();
            RetValue = GetSkipParameterlist(ref AttributeNames);
            if (mParameterCollection.Count > 0)
            {
                for (int i = 0; i < AttributeNames.Count; i++)
                {
                    if (mParameterCollection.ContainsKey(AttributeNames[i]))
                    {
                        IParameter iparameter = null;
                        mParameterCollection.TryGetValue(AttributeNames[i], out iparameter);
                        iparameter.ReadOnly = (int)Parameter.ParameterStatus.READONLY_ENABLE;
                        RetValue = 1;
                    }
                }
            }
            return RetValue;
        }

        /// <summary>
        /// Drops the product config, settings and map manager references; the log file is cleared
        /// in finally even if that fails. The comm objects and the parameter cache are left as they
        /// are.
        /// </summary>
        public int UnInit()
        {
            int RetValue = 0;
            try
            {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                RetValue = 1;
            }
            catch
            {
                RetValue = -112;
            }
            finally
            {
                mLogFile = null;
            }

            return RetValue;
        }

        public int Write6BCommand(uint value)
        {
            throw new NotImplementedForEKFException();
        }

        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            throw new NotImplementedForEKFException();
        }

        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForEKFException();
        }

        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForEKFException();
        }

        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForEKFException();
        }

        public int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData)
        {
            throw new NotImplementedForEKFException();
        }

        /// <summary>
        /// Reads MAIN_SWITCH from the device into a one-entry copy, so the cached parameter is not
        /// changed. It returns 1 when the read value is 1 within 1e-6, 0 for any other value, the
        /// read's code if the read fails, and 0 when no Modbus object is set.
        /// </summary>
        public int CheckMainSwitchONStatus()
        {
            int RetValue = 0;
            int mainSwitchPNUValue = 0;
            string strParameterValue = string.Empty;
            List<int> PnuBucket = new List<int>();
            IParameter iparameter = null;
            Dictionary<string, IParameter> ParameterCollection1 = new Dictionary<string, IParameter>();
            mParameterCollection.TryGetValue("MAIN_SWITCH", out iparameter);
            IParameter iparameter1 = new Parameter(iparameter);
            iparameter1.GetColumnValue("PNU", out mainSwitchPNUValue);
            ParameterCollection1.Add("MAIN_SWITCH", iparameter1);
            // CommonFeatures.ReadInstData receives the PNU to read through this bucket, taken from
            // the parameter's PNU column.
            PnuBucket.Add(mainSwitchPNUValue);
            if (objIRS232ModbusRTU != null)
            {
                RetValue = mCommonFeatureEKF.ReadInstData(ref ParameterCollection1, iparameter1, objIRS232ModbusRTU, mCommObject, mDeviceAddress, mLogFile, PnuBucket, out strParameterValue);
                if (RetValue == 1)
                {
                    ParameterCollection1.TryGetValue("MAIN_SWITCH", out iparameter1);
                    if (Math.Abs(iparameter1.Value - 1d) < 0.000001)
                    {
                        RetValue = 1;
                    }
                    else
                    {
                        RetValue = 0;
                    }
                }
            }
            return RetValue;
        }

        public int WriteBulkValues(string FirstPNU, int[] Values)
        {
            throw new NotImplementedForEKFException();
        }

        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForEKFException();
        }

        public int WriteInstData(IParameter IPARAMETER)
        {
            return mCommonFeatureEKF.WriteInstData(IPARAMETER, objIRS232ModbusRTU, mCommObject, mDeviceAddress, mLogFile);
        }

        /// <summary>
        /// Formats each value with the invariant culture, so 2.5f becomes "2.5", and saves it
        /// through AutoSave. It stops at the first failure and returns 0; parameters saved before
        /// that point stay saved.
        /// </summary>
        public int SaveParametersInFileOffline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int RetVal = 1;
            IParameter iparameter = null;
            foreach (string strParameterKey in WriteParameterCollection.Keys)
            {
                WriteParameterCollection.TryGetValue(strParameterKey, out iparameter);
                float fvalue = iparameter.Value;
                if (AutoSave(strParameterKey, fvalue.ToString(CultureInfo.InvariantCulture.NumberFormat)) != 1)
                {
                    RetVal = 0;
                    break;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Routes "OFFLINE" and "SAVE" to the file and every other non-empty operation to the
        /// controller. It returns 0 without doing anything when the collection is empty or
        /// Operation or Devicekey is empty; Devicekey plays no other part.
        /// </summary>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            int RetVal;
            if (WriteParameterCollection.Count > 0 && !String.IsNullOrEmpty(Operation) && !String.IsNullOrEmpty(Devicekey))
            {
                if (Operation == "OFFLINE" || Operation == "SAVE")
                {
                    RetVal = SaveParametersInFileOffline(WriteParameterCollection);
                }
                else
                {
                    RetVal = WriteParameterInControllerOnline(WriteParameterCollection);
                }
            }
            else
            {
                RetVal = 0;
            }
            return RetVal;
        }

        /// <summary>
        /// Walks the cached collection's keys, so only parameters present in both dictionaries are
        /// written, in the cache's order, and pending entries the cache lacks are ignored. Each
        /// successful write is mirrored into the cache. The first failure stops the loop with
        /// WRITE_INST_FAIL, and writes already sent are not rolled back.
        /// </summary>
        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int RetVal = 1;
            foreach (string strParameterKey in mParameterCollection.Keys)
            {
                IParameter iparameter = null;
                WriteParameterCollection.TryGetValue(strParameterKey, out iparameter);
                if (iparameter != null)
                {
                    if (1 == WriteInstData(iparameter))
                    {
                        mParameterCollection[strParameterKey].Value = iparameter.Value;
                    }
                    else
                    {
                        RetVal = Constants.WRITE_INST_FAIL;
                        break;
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// The mParameterCollection parameter hides the field of the same name, so the caller's
        /// dictionary is what gets reset. For "DOWNLOAD", MAIN_SWITCH is first written as 0 through
        /// EnableParameterProgramming; its result is ignored.
        /// </summary>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            mNameInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };
            mCommonFeatureEKF.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);

            if (Operation == "DOWNLOAD")
            {
                EnableParameterProgramming();
            }
            return mCommonFeatureEKF.FactoryReset(mParameterCollection, Operation, Devicekey, out ParametersToFactoryReset);
        }

        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            return mCommonFeatureEKF.GetFolderDlgFilter(Projectinfo, Devicekey, out Dialogfilter);
        }

        /// <summary>
        /// Returns 1 when the project has an empty Name0. A case-insensitive Name0 mismatch returns
        /// -800, and an empty Name1 on either side returns 0. Otherwise checkName1Name2 compares
        /// Name1 exactly, returns 0 when either Name2 is empty, and checkName2 compares the
        /// versions numerically.
        /// </summary>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            int retVal = 1;

            if (Projectinfo.Name0 != "")
            {
                if (Projectinfo.Name0.ToUpper() == Controllerinfo.Name0.ToUpper())
                {
                    if (!String.IsNullOrEmpty(Projectinfo.Name1) && !String.IsNullOrEmpty(Controllerinfo.Name1.ToUpper()))
                    {
                        retVal = checkName1Name2(Projectinfo, Controllerinfo, retVal);
                    }
                    else
                    {
                        retVal = 0;
                    }
                }
                else
                {
                    retVal = -800;
                }
            }
            return retVal;
        }

        public int checkName1Name2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name1 == mConnectedDeviceInfo.Name1)
            {
                if (!String.IsNullOrEmpty(mProjectInfo.Name2) && !String.IsNullOrEmpty(mConnectedDeviceInfo.Name2))
                {
                    result = checkName2(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    result = 0;
                }
            }
            else
            {
                result = -800;
            }
            return result;
        }

        /// <summary>
        /// Compares Name2 values after removing the dots. For example, "1.2" and "01.2" both become
        /// 12 and match (1), while "1.20" becomes 120, does not equal 12, and gives -804.
        /// </summary>
        public int checkName2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            int projectInfoNum = convertStringWithDecimalToInt(mProjectInfo.Name2);
            int controllerInfoNum = convertStringWithDecimalToInt(mConnectedDeviceInfo.Name2);
            if ((projectInfoNum * 1000) == (controllerInfoNum * 1000))
            {
                result = 1;
            }
            else
            {
                result = -804;
            }
            return result;
        }

        /// <summary>
        /// Strips every '.' and parses what remains, so "2.10" gives 210. Any other non-digit
        /// character makes int.Parse throw to the caller.
        /// </summary>
        int convertStringWithDecimalToInt(string Value)
        {
            return int.Parse(Value.Replace(".", String.Empty));

        }

        public int WriteRPCSingleData(string key, IParameter IPARAMETER)
        {
            throw new NotImplementedForEKFException();
        }

        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            throw new NotImplementedForEKFException();
        }
        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            throw new NotImplementedException();
        }
    }
}
