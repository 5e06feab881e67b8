/*
 * Connects a serial controller to the host's configuration-manager contract. It identifies the
 * device over a Modbus RTU link, reads and writes single parameters, saves values offline, checks
 * a project against the connected device, converts settings between parameter sets and uploads
 * firmware through a second transport object. Init must run first: it stores the names, product
 * config, settings, map and log objects on the inherited base and creates the CommonFeatures and
 * VisibilityRule helpers that many methods forward to. The working parameter collection stored by
 * CreateNewConfiguration, OpenConfiguration or SetParameterCollection is shared state for the
 * write, save, visibility and reset methods. Firmware upload runs a boot-loader handshake and then
 * sends 2048-byte pages, watched by a one-second timer that marks failure after 15 seconds without
 * progress.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

using Dorrevia.Framework;
using static Dorrevia.Framework.Constants;
using Dorrevia.Core;
using Dorrevia.Utility;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Security.Cryptography;
using System.IO.Ports;
using System.Globalization;
using System.Timers;
using System.Collections;

namespace EKE100Library
{
    /// <summary>
    /// Reads and sets the inherited fields mName0 to mName5, mProductConfig, mSettings, mMapMgr and
    /// mLogFile throughout. After a successful DeviceIdentification, mName1 holds the variant name,
    /// mName2 and mName4 the software version and mName3 the product type. Several methods snapshot
    /// these names into mNameInfo just before forwarding to CommonFeatures, so the helper always
    /// sees the current values.
    /// </summary>
    public class EKE100ConfigurationMgr : Base2, IDYConfigurationMgr
    {
        /// <summary>
        /// Modbus link used for identification, single reads and writes, bulk writes and register
        /// checks. When it is null, DeviceIdentification, ConnectDevice and ReadDeviceVariant take
        /// it from mCommObject by casting, which requires that object to implement IRS232ModbusRTU.
        /// </summary>
        public IRS232ModbusRTU objIRS232ModbusRTU;
        /// <summary>
        /// Transport used only by the firmware upload steps. WriteEKE100Firmware creates an
        /// Rs232Eke100NonModbusRtu when this is null and initialises it with the Modbus link and
        /// log file before any boot-loader command is sent.
        /// </summary>
        public IRs232Eke100NonModbusRtu objIRs232Eke100NonModbusRtu;

        #region Variables

        /// <summary>
        /// mUserName is a  parameter that holds the username.
        /// </summary>
        private string mUserName = string.Empty;

        /// <summary>
        /// mCommKey is a  parameter that holds the comkey.
        /// </summary>
        private string mCommKey = string.Empty;

        /// <summary>
        /// mDeviceKey is a  parameter that holds the device key.
        /// </summary>
        private string mDeviceKey = string.Empty;

        /// <summary>
        /// mCommName is a  parameter that holds the commName.
        /// </summary>
        private string mCommName = string.Empty;

        /// <summary>
        /// mProtocolName is a  parameter that holds the ProtrocolName.
        /// </summary>
        private string mProtocolName = string.Empty;

        /// <summary>
        /// mCommPort is a  parameter that holds the CPMPort.
        /// </summary>
        private string mCommPort = string.Empty;

        /// <summary>
        /// mXmlFilename is a  parameter that holds the XmlFileName.
        /// </summary>
        private string mXmlFilename = string.Empty;

        /// <summary>
        /// mDeviceAddress is a  parameter that holds the DeviceAddress.
        /// </summary>
        private uint mDeviceAddress = 1;

        /// <summary>
        /// mtempStopbit is a  parameter that holds the stopbit.
        /// </summary>
        private string mtempStopbit = string.Empty;

        /// <summary>
        /// mDeviceVariant is a public parameter used to hold the Variant
        /// </summary>
        public Dictionary<uint, string> mDeviceVariant = new Dictionary<uint, string>();

        /// <summary>
        /// mDAMgr variable, used to hold the DyamicAttributes information.
        /// </summary>
        private IDAMgr mDAMgr;

        /// <summary>
        /// declaring parameter collections of data type Iparameter.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection;

        /// <summary>
        /// mCommObject  variable to hold ICommObject.
        /// </summary>
        private ICommObject mCommObject;

        /// <summary>
        /// mtempAddress variable used for Modbus settings values
        /// </summary>
        private string mtempAddress;

        /// <summary>
        /// mtempBaudrate variable used for Modbus settings values
        /// </summary>
        private string mtempBaudrate;

        /// <summary>
        /// mtempDatabit variable used for Modbus settings values
        /// </summary>
        private string mtempDatabit;

        /// <summary>
        /// mtempParitybit variable used for Modbus settings values
        /// </summary>
        private string mtempParitybit;

        /// <summary>
        /// mBaudrate variable used for Modbus settings values
        /// </summary>
        private int mBaudrate;

        /// <summary>
        /// mDatabit variable used for Modbus settings values
        /// </summary>
        private int mDatabit;

        /// <summary>
        /// mParitybit variable used for Modbus settings values
        /// </summary>
        private Parity mParitybit;

        /// <summary>
        /// mStopbit variable used for Modbus settings values
        /// </summary>
        private StopBits mStopbit;

        /// <summary>
        /// mAlarmList Variable is used to store the Alarm List.
        /// </summary>
        private string[] mAlarmList;

        /// <summary>
        /// mNameInfo variable is used to store the ConnectedDeviceInfo.
        /// </summary>
        private ConnectedDeviceInfo mNameInfo;

        /// <summary>
        /// mCommonFeatureEKE100 Variable is used to store the CommonFeature object.
        /// </summary>
        private CommonFeatures mCommonFeatureEKE100;

        /// <summary>
        /// mVisibilityRuleXML Variable is used to store the VisibilityRule object.
        /// </summary>
        private VisibilityRule mVisibilityRuleEKE100;

        /// <summary>
        /// mModbusSettings variable is used to get and set the Modbus Settings Value.
        /// </summary>
        private Dictionary<string, string> mModbusSettings;

        /// <summary>
        /// mController variable is used to the IController Interface.
        /// </summary>
        private IController mController;
        /// <summary>
        /// Shared firmware-upload state. It holds the device address and boot-loader register
        /// values, the seconds counter the watchdog tick advances, the last reported progress and
        /// the response code that WriteEKE100Firmware returns.
        /// </summary>
        private readonly Eke100VariableDeclaration mVariable = new Eke100VariableDeclaration();
        /// <summary>
        /// Static, so all instances share one watchdog timer. Each StartEKE100PreInitialize call
        /// replaces it with a new timer whose tick handler belongs to the calling instance.
        /// </summary>
        private static System.Timers.Timer mTimer;
        /// <summary>
        /// Created in Init and used by OpenEKE100ZipFile to unzip the package and parse the
        /// firmware data. Calling that method before Init throws NullReferenceException.
        /// </summary>
        public BinaryParserUtils binaryParserUtils;
        /// <summary>
        /// Progress offset added to each page's percentage in writeFirmware. It is set to 4 once,
        /// after the first page write, and is never reset, so later uploads on the same instance
        /// start from the same offset.
        /// </summary>
        int mProgress;

        #endregion

        #region Public Methods

        #region Constructors

        /// <summary>
        /// Leaves both transports null. DeviceIdentification, ConnectDevice and ReadDeviceVariant
        /// then fall back to the object given to SetCommObject, and WriteEKE100Firmware builds its
        /// own firmware transport.
        /// </summary>
        public EKE100ConfigurationMgr()
        {
        }

        /// <summary>
        /// Injects both transports, so no fallback to mCommObject is needed for the Modbus link.
        /// </summary>
        public EKE100ConfigurationMgr(IRS232ModbusRTU _objIRS232ModbusRTU, IRs232Eke100NonModbusRtu _objIRs232Eke100NonModbusRtu)
        {
            this.objIRS232ModbusRTU = _objIRS232ModbusRTU;
            this.objIRs232Eke100NonModbusRtu = _objIRs232Eke100NonModbusRtu;
        }
        #endregion Constructors


        /// <summary>
        /// Function to Create New configuration for respective device based on Device keys - Controller Type, Controller Variant, Controller Software Version - Default configuration through MAP files.
        /// </summary>
        /// <param name="ConfigName"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="ConfigFilePath"></param>
        /// <param name="Description"></param>
        /// <param name="ProductSpecificInfo"></param>
        /// <returns>Returns ParameterCollection by reference, returns Collection</returns>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            // Rebuilt from the current name fields on every call, so that names changed by
            // DeviceIdentification, Convertsettingfile or the Set methods reach CommonFeatures.
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            // The configuration path doubles as the device key.
            // GetProductSpecificInfoFromParameters later loads this file, and
            // GetConnectedDeviceInfo reports it.
            mDeviceKey = ConfigFilePath;

            // Needs Init to have created mCommonFeatureEKE100; without it this line throws
            // NullReferenceException.
            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            int result = mCommonFeatureEKE100.CreateNewConfiguration(mUserName, out ParameterCollection, ConfigFilePath, Description, ref ProductSpecificInfo);
            // Keeps a reference, not a copy, of the caller's collection. Later writes through
            // WriteParameterInControllerOnline or AutoSave update the same objects the caller
            // holds.
            mParameterCollection = ParameterCollection;
            return result;
        }

        /// <summary>
        /// Open the Configurion file/ project file in .XML format. Returns Name1,Name2,Name3,Name4,Name5 and ParameterCollection by reference.
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="Description"></param>
        /// <param name="ProductSpecificInfo"></param>
        /// <returns>Return Collection, Name1,Name2,Name3,Name4,Name5 and ParameterCollection by reference</returns>
        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description, Dictionary<string, string> ProductSpecificInfo)
        {
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            // As in CreateNewConfiguration, the opened file path becomes the device key used by
            // later file lookups.
            mDeviceKey = ConfigFilePath;

            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            int result = mCommonFeatureEKE100.OpenConfiguration(mUserName, ConfigFilePath, ref ParameterCollection, out Description);
            // Replaces the working collection with the one loaded from the file.
            mParameterCollection = ParameterCollection;
            return result;
        }

        /// <summary>
        /// Reads the Modbus settings (address, baudrate, databit, paritybit, stopbit) from the settings.
        /// </summary>
        private void GetModbusSettingsValues()
        {
            // A fresh empty dictionary. With no settings object, or no stored settings, the baud
            // rate, data bits, parity, stop bits and address keep their earlier values: before the
            // first read these are 0, 0, Parity.None, StopBits.None and address 1.
            mModbusSettings = new Dictionary<string, string>();
            if (this.mSettings != null)
            {
                this.mSettings.GetSettingsValues(out mModbusSettings, true, this.mName0);
                if (mModbusSettings.Count > 0)
                {
                    // All five keys must be present. A missing key leaves the temp string null,
                    // and uint.Parse, int.Parse or Enum.Parse then throws. Parity and stop bits
                    // accept enum names such as "Even" or "One" as well as their numeric strings.
                    mModbusSettings.TryGetValue("MODBUSADDRESS", out mtempAddress);
                    mDeviceAddress = uint.Parse(mtempAddress);
                    mModbusSettings.TryGetValue("BAUDRATE", out mtempBaudrate);
                    mBaudrate = int.Parse(mtempBaudrate);
                    mModbusSettings.TryGetValue("DATABIT", out mtempDatabit);
                    mDatabit = int.Parse(mtempDatabit);
                    mModbusSettings.TryGetValue("PARITYBIT", out mtempParitybit);
                    mParitybit = (Parity)Enum.Parse(typeof(Parity), mtempParitybit);
                    mModbusSettings.TryGetValue("STOPBIT", out mtempStopbit);
                    mStopbit = (StopBits)Enum.Parse(typeof(StopBits), mtempStopbit);
                }
            }
        }

        /// <summary>
        /// Function Read data from Controller
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="Parameter"></param>
        /// <param name="PnuBucket"></param>
        /// <param name="ParameterValue"></param>
        /// <returns>Return Collection, ParameterValue by reference</returns>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, List<int> PnuBucket, out string ParameterValue)
        {
            // Single-value read, forwarded with the Modbus link, the comm object, the device
            // address and the log file. The parameter collection passes by reference, so the
            // helper can update it.
            return mCommonFeatureEKE100.ReadInstData(ref ParameterCollection, Parameter, this.objIRS232ModbusRTU, mCommObject, mDeviceAddress, mLogFile, PnuBucket, out ParameterValue);
        }

        //Save Offline
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            // Re-syncs CommonFeatures with the current names before saving one value into the
            // stored project collection, which passes by reference.
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);

            return mCommonFeatureEKE100.AutoSave(ParameterName, ParameterValue, ref mParameterCollection);
        }

        //Disconnect Device
        public int DisconnectDevice()
        {
            // Closes and unregisters the comm object given to SetCommObject, not the
            // objIRS232ModbusRTU field. The cast throws InvalidCastException if that object is not
            // an IRS232ModbusRTU, and UnInit throws NullReferenceException if none was set.
            IRS232ModbusRTU objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            objIRS232ModbusRTU.UnInit();
            // Unregisters under mDeviceKey, the key that ConnectDevice registers under.
            objIRS232ModbusRTU.UnRegister(mDeviceKey);
            return SUCCESS;
        }

        //Initialiozes the function level variables
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IProjectMgr objIProjectMgr)
        {
            // Any exception in the body, for example a null product config at the map-file lookup,
            // makes the method return -111. Fields assigned before the throw keep their new
            // values.
            int successResultValue = 0;
            try
            {
                this.mName0 = Name0;
                this.mName1 = Name1;
                this.mName2 = Name2;
                this.mName3 = Name3;
                this.mName4 = Name4;
                this.mName5 = Name5;
                this.mProductConfig = ObjIProductConfig;
                this.mSettings = ObjISettings;
                this.mMapMgr = ObjIMapMgr;
                this.mLogFile = ObjILogFile;
                mUserName = UserName;
                mDAMgr = ObjIDAMgr;
                // Reads the display map file name from product config. VisibilityRule receives it
                // here, and ResolveValue looks up its Enum column in it later.
                mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mXmlFilename);
                // Both helpers are created fresh on every Init call. Any state they held from an
                // earlier Init is dropped.
                mCommonFeatureEKE100 = new CommonFeatures();
                mVisibilityRuleEKE100 = new VisibilityRule();
                mVisibilityRuleEKE100.InitVisibility(mName0, this.mName1, mName2, mXmlFilename, mMapMgr, mProductConfig);
                binaryParserUtils = new BinaryParserUtils();
                successResultValue = SUCCESS;// Success
            }
            catch
            {
                successResultValue = -111;// Failure - 111
            }
            return successResultValue;
        }

        public int UnInit()
        {
            // Clears the product config, settings and map references. The finally block always
            // drops the log file, so later calls that log or read config throw until Init runs
            // again. Names, links and collections are kept.
            int successResultValue = 0;//Failure - 112;
            try
            {
                this.mProductConfig = null;
                this.mSettings = null;
                this.mMapMgr = null;
                successResultValue = SUCCESS;//Success
            }
            catch
            {
                successResultValue = -112;//Failure - 112;
            }
            finally
            {
                mLogFile = null;
            }
            return successResultValue;
        }

        /// <summary>
        /// True as soon as SetCommObject has stored a non-null object. The port itself is not
        /// checked for being open.
        /// </summary>
        public bool IsOnlineDevice()
        {
            bool insRetVal = false;
            if (mCommObject != null)
            {
                insRetVal = true;
            }
            return insRetVal;
        }

        /// <summary>
        /// Identification is attempted only on the "RS232ModbusRTU" comm name; any other name
        /// returns 0 and only records the comm name, protocol name and port. On success the name
        /// fields are overwritten with the device's answer, and DeviceType receives a
        /// slash-separated description.
        /// </summary>
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int Result = 0;

            this.mModbusSettings = new Dictionary<string, string>();
            this.mCommName = CommName;
            this.mProtocolName = ProtocolName;
            this.mCommPort = CommPort;

            if (mCommName == "RS232ModbusRTU")
            {
                if (objIRS232ModbusRTU == null)
                {
                    if (mCommObject == null)
                    {
                        // With no link injected and no comm object set, identification cannot run,
                        // so the method returns 0.
                        return 0;
                    }
                    objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
                }
                GetModbusSettingsValues();

                ResponseInfo objResponseInfo = null;
                // When the port is already open, nothing further happens: the method returns 0 and
                // leaves DeviceType unchanged.
                if (!objIRS232ModbusRTU.IsOpen())
                {
                    Thread.Sleep(500);
                    Result = objIRS232ModbusRTU.Init(CommPort, mBaudrate, mParitybit, mStopbit, mDatabit, this.mName0, mLogFile, mProductConfig, mSettings, mMapMgr);
                    if (Result == SUCCESS)
                    {
                        // Registered under the family name joined with the port, for example
                        // "COM3" appended to mName0.
                        objIRS232ModbusRTU.Register(this.mName0 + mCommPort);
                        if (mDAMgr != null)
                        {
                            // One identification request to the device address fills
                            // objResponseInfo with the variant, product type and software version
                            // used below.
                            Result = objIRS232ModbusRTU.Request2B(mDeviceAddress, 3587, 0, out objResponseInfo);

                            // Normalises mName0 to one of two family strings before the variant
                            // check, so the Variant text must contain that normalised string.
                            getDeviceName0(this.mName0, out this.mName0);
                            if (Result == SUCCESS && objResponseInfo != null && objResponseInfo.Variant.Contains(this.mName0))
                            {
                                // Strips trailing NUL characters that may pad the fixed-length
                                // version field.
                                this.mName4 = objResponseInfo.SWVersion.TrimEnd(new[] { '\0' });
                                // Product config may map the reported product type to a display
                                // name. When that lookup returns null or empty, the raw variant
                                // string is used instead.
                                this.mName1 = !string.IsNullOrEmpty(this.mProductConfig.GetName3FromProductConfigFor(this.mName0, objResponseInfo.ProductType))
                                    ? this.mProductConfig.GetName3FromProductConfigFor(this.mName0, objResponseInfo.ProductType)
                                    : objResponseInfo.Variant;
                                this.mName3 = objResponseInfo.ProductType;
                                this.mName2 = this.mName4;
                                // The result has nine fields in this order:
                                // family/name1/comm/protocol/port/name2/product type/sw
                                // version/address. For port "COM3" and address 1, the fifth field
                                // is "COM3" and the last is "1".
                                DeviceType = this.mName0 + "/" + this.mName1 + "/" + CommName + "/" + ProtocolName + "/" + CommPort + "/" + this.mName2 + "/" + this.mName3 + "/" + this.mName4 + "/" + mDeviceAddress;
                            }
                            else
                            {
                                // A failed request, a missing response or a variant that does not
                                // contain the family name reports 0, with the names left as they
                                // were before the request.
                                Result = 0;
                            }
                        }
                        else
                        {
                            // The request is not sent when no dynamic-attributes manager was given
                            // to Init.
                            Result = -200;
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// The output defaults to the first family string, so any name containing neither string
        /// maps to it. Because the first string is tested before the second, a name containing both
        /// maps to the first.
        /// </summary>
        private void getDeviceName0(string iName0, out string oName0)
        {
            oName0 = "EKE-100";

            if (iName0.Contains("EKE-100"))
            {
                oName0 = "EKE-100";
                return;
            }
            else if (iName0.Contains("EKE-110"))
            {
                oName0 = "EKE-110";
            }
        }

        public int WriteInstData(IParameter IPARAMETER)
        {
            // Single-value write, forwarded with the same link, comm object, address and log file
            // as ReadInstData.
            return mCommonFeatureEKE100.WriteInstData(IPARAMETER, objIRS232ModbusRTU, mCommObject, mDeviceAddress, mLogFile);
        }

        /// <summary>
        /// Writes 0 to the main-switch parameter through a copy, so the stored collection keeps its
        /// value. The result is SUCCESS only when the write succeeds; a failed write or a missing
        /// "Par_Main_switch" gives 0. mParameterCollection must be set, or TryGetValue throws.
        /// </summary>
        public int EnableParameterProgramming()
        {
            int Result = 0;
            IParameter MainSwitchParameter = null;
            mParameterCollection.TryGetValue("Par_Main_switch", out MainSwitchParameter);
            if (MainSwitchParameter != null)
            {
                IParameter objParameter = new Parameter(MainSwitchParameter);
                objParameter.Value = 0;
                Result = WriteInstData(objParameter);
                if (Result != SUCCESS)
                {
                    Result = 0;
                }
            }
            return Result;
        }

        /// <summary>
        /// Writes 1 to the main switch only when product config marks it optional. In that case the
        /// stored parameter object itself is changed before the write. When the config lookup
        /// succeeds but the switch is not optional, SUCCESS is returned without any write. A failed
        /// lookup returns its own code.
        /// </summary>
        public int DisableParameterProgramming()
        {
            int Result;
            bool bChecked = false;
            bool bOptional = false;
            IParameter MainSwitchParameter = null;
            Result = mProductConfig.GetMainSwitchONStatus(mName0, mName1, out bChecked, out bOptional);
            if (Result == SUCCESS && bOptional)
            {
                mParameterCollection.TryGetValue("Par_Main_switch", out MainSwitchParameter);
                if (MainSwitchParameter != null)
                {
                    MainSwitchParameter.Value = 1;
                    Result = WriteInstData(MainSwitchParameter);
                }
            }
            return Result;
        }

        /// <summary>
        /// Maps a bit to 1 or 0 so that getEnumName can look it up as a numeric enum key.
        /// </summary>
        private int convertToOnOff(bool bitVaue)
        {
            int Result = 0;
            if (bitVaue) Result = 1;
            return Result;
        }

        /// <summary>
        /// For BIT parameters, picks one bit out of a 16-bit value and returns its enum name. For
        /// ENUM parameters, returns the input unchanged. Other types give an empty output. Example:
        /// input "5" with BitPosition "2": 5 is 00000101, bit 2 is set, val is 1, and an enum
        /// string "0:Off,1:On" yields "On".
        /// </summary>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            int nResult = 0;
            int val;
            BitArray bits = null;
            if (IPARAMETER.DataType == "BIT" && InputValue.Contains("-"))
            {
                // Only BIT inputs have their minus signs removed, so "-5" is read as 5 before bit
                // extraction.
                InputValue = InputValue.Replace("-", "");
            }
            // Input that is not a valid 16-bit unsigned number, such as "70000" or "abc", becomes
            // 0, so every bit reads as off.
            uint v = UInt16.TryParse(InputValue, out var parsedValue) ? parsedValue : 0u;

            // The value splits into bytes so BitArray can index it. The low byte comes first, so
            // index 0 is the least significant bit and index 15 the most significant.
            byte highByte = (byte)(v >> 8);
            byte lowByte = (byte)(v & 0xff);

            string ENUMMAP = string.Empty;
            string enum_name = string.Empty;

            OutputValue = "";

            Console.WriteLine("IParameter - " + IPARAMETER.Value + "InputValue - " + InputValue);

            // Unparseable input is only logged, with its type and menu code, before processing
            // continues using the 0 from the parse above.
            if (!UInt16.TryParse(InputValue, out var tempInputValue))
            {
                var log = new LogFile();
                log.LogData(Constants.LOGFILE_PATH, "Negative value in ResolveValue API...");
                log.LogData(Constants.LOGFILE_PATH, InputValue.ToString());
                log.LogData(Constants.LOGFILE_PATH, IPARAMETER.DataType);
                var MenuCode = string.Empty;
                IPARAMETER.GetColumnValue("MenuCode", out MenuCode);
                log.LogData(Constants.LOGFILE_PATH, MenuCode.ToString());
            }

            if (IPARAMETER.DataType == "BIT")
            {
                string Val ="";
                // BitPosition must parse as an integer from 0 to 15. Otherwise Int32.Parse or the
                // BitArray indexer throws.
                IPARAMETER.GetColumnValue("BitPosition", out Val);
                bits = new BitArray(new byte[] { lowByte, highByte});
                val = convertToOnOff(bits[Int32.Parse(Val)]);
                // The name of the enum column comes from the map file, and that column of the
                // parameter holds the "key:name,..." string that getEnumName searches.
                mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out ENUMMAP);
                mMapMgr.GetColumnName(ENUMMAP, "Enum", out enum_name);
                string PARAM_ENUM = "";
                IPARAMETER.GetColumnValue(enum_name, out PARAM_ENUM);
                OutputValue = getEnumName(PARAM_ENUM, val);
                nResult = SUCCESS;
            }

            // The ENUM case is matched case-insensitively. It returns the input as given and
            // leaves the result at 0, not SUCCESS.
            if (IPARAMETER.DataType.ToUpper() == "ENUM") {
                OutputValue = InputValue;
            }

            return nResult;
        }


        /// <summary>
        /// Searches a comma-separated list of "key:name" pairs for the key that equals the decimal
        /// value, and returns the first match. Pairs without a colon are skipped. Keys are not
        /// trimmed, so " 1:On" does not match 1. An empty list, a negative value or no match
        /// returns an empty string.
        /// </summary>
        private string getEnumName(string ENUM, int value)
        {
                string Name = string.Empty;
                if (!string.IsNullOrEmpty(ENUM) && value >= 0)
                {
                    string[] EnumArr = ENUM.Split(',');
                    if (EnumArr.Length > 0)
                    {
                        for (int i = 0; i < EnumArr.Length; i++)
                        {
                            string[] EnumArr2 = EnumArr[i].Split(':');

                        if (EnumArr2 != null && EnumArr2.Length >= 2 && EnumArr2[0] == value.ToString())
                            {
                                Name = EnumArr2[1];
                                break;
                            }
                        }
                    }
                }
                return Name;
        }


        /// <summary>
        /// Returns SUCCESS without comparing anything when the project family name is empty, its
        /// device key is null or empty, or the key contains ".ZIP" in any case. Otherwise family
        /// names are compared case-insensitively, where a mismatch gives -800. A missing variant on
        /// either side gives 0, and the software version check follows when the variants match.
        /// </summary>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            int Result = SUCCESS;
            if (Projectinfo.Name0 != "" && !string.IsNullOrEmpty(Projectinfo.DeviceKey) && !Projectinfo.DeviceKey.ToUpper().Contains(".ZIP"))
            {
                if (Projectinfo.Name0.ToUpper() == Controllerinfo.Name0.ToUpper())
                {
                    if (!string.IsNullOrEmpty(Projectinfo.Name1) && !string.IsNullOrEmpty(Controllerinfo.Name1))
                    {
                        Result = checkName1Name2(Projectinfo, Controllerinfo, Result);
                    }
                    else
                    {
                        Result = 0;
                    }
                }
                else
                {
                    Result = -800;
                }
            }
            return Result;
        }

        /// <summary>
        /// Variants are compared exactly and case-sensitively, and a mismatch gives -800. When
        /// either software version is null or empty the result is 0. The incoming result is only a
        /// placeholder, because every branch overwrites it.
        /// </summary>
        private int checkName1Name2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name1 == mConnectedDeviceInfo.Name1)
            {
                if (!string.IsNullOrEmpty(mProjectInfo.Name2) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name2))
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
        /// Both versions go through the same numeric conversion. Equal numbers give SUCCESS and
        /// anything else gives -804.
        /// </summary>
        public int checkName2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            int projectSWVersion = convertStringWithDecimalToInt(mProjectInfo.Name2);
            int connectedDeviceSWVersion = convertStringWithDecimalToInt(mConnectedDeviceInfo.Name2);

            if (projectSWVersion == connectedDeviceSWVersion)
            {
                result = SUCCESS;
            }
            else
            {
                result = -804;
            }
            return result;
        }
        /// <summary>
        /// Removes every dot, drops the last character and parses the rest. For example, "1.25"
        /// becomes "125" and then "12". A null value throws; so does a string that is empty or
        /// leaves no digits after the dots are removed.
        /// </summary>
        private int convertStringWithDecimalToInt(string Value)
        {
            string ConvertedValue = Value.Replace(".", string.Empty);
            ConvertedValue = ConvertedValue.Substring(0, ConvertedValue.Length - 1);
            return Int32.Parse(ConvertedValue);
        }


        /// <summary>
        /// Operation is matched case-sensitively: "OFFLINE" and "SAVE" save into the project
        /// collection, and any other non-empty value writes to the controller. An empty write
        /// collection, operation or device key returns 0 with nothing written.
        /// </summary>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {

            int result;
            if ((WriteParameterCollection.Count > 0) && (!string.IsNullOrEmpty(Operation)) && (!string.IsNullOrEmpty(Devicekey)))
            {
                if (Operation == "OFFLINE" || Operation == "SAVE")
                {
                    result = SaveParametersInFileOffline(WriteParameterCollection);
                }
                else
                {
                    result = WriteParameterInControllerOnline(WriteParameterCollection);
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Saves each pending value through AutoSave and stops at the first failure, returning 0.
        /// Values saved before that point stay saved.
        /// </summary>
        public int SaveParametersInFileOffline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int result = SUCCESS;
            IParameter objWriteParameter = null;
            foreach (string key in WriteParameterCollection.Keys)
            {
                WriteParameterCollection.TryGetValue(key, out objWriteParameter);
                // The value is formatted with the invariant culture, so 1.5 is passed as "1.5"
                // whatever the machine's locale.
                float value = objWriteParameter.Value;
                // Offline save
                if (AutoSave(key, value.ToString(CultureInfo.InvariantCulture.NumberFormat)) != SUCCESS)
                {
                    result = 0;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the keys of the stored collection, not of the pending writes. Pending entries
        /// whose keys are absent from the stored collection are never written, and writes follow
        /// the stored collection's order. The first failure stops the loop, and values already sent
        /// stay on the device.
        /// </summary>
        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int result = SUCCESS;
            foreach (string key in mParameterCollection.Keys)
            {
                IParameter objWriteParameter = null;
                WriteParameterCollection.TryGetValue(key, out objWriteParameter);
                if (objWriteParameter != null)
                {
                    // Keys containing '#' are written through their base parameter; on success the
                    // loop moves to the next key, otherwise it stops with the failure code.
                    if (key.Contains("#"))
                    {
                        result = WriteParameterWithHash(key, objWriteParameter, result);
                        if (SUCCESS == result)
                        {
                            continue;
                        }

                        break;
                    }

                    if (SUCCESS == WriteInstData(objWriteParameter))
                    {
                        // Offline save
                        mParameterCollection[key].Value = objWriteParameter.Value;
                    }
                    else
                    {
                        result = WRITE_INST_FAIL;
                        break;
                    }
                }
            }
            return result;
        }

        public int WriteBulkValues(string FirstPNU, int[] Values)
        {
            // Bulk write, forwarded with the same link, comm object, address and log file as
            // single writes.
            return mCommonFeatureEKE100.WriteBulkData(FirstPNU, Values, objIRS232ModbusRTU, mCommObject, mDeviceAddress, mLogFile);
        }

        /// <summary>
        /// Splits a key such as "Par_X#2" at '#' and writes the value through a copy of the base
        /// parameter "Par_X", so the base's addressing is used. On success the value is stored
        /// under the full key. When the base is missing, the incoming result is returned unchanged,
        /// so the caller carries on.
        /// </summary>
        public int WriteParameterWithHash(string paramkey, IParameter objWriteParameter, int result)
        {
            if (paramkey.Contains("#"))
            {
                string[] name = paramkey.Split('#');
                IParameter baseParameter = null;
                mParameterCollection.TryGetValue(name[0], out baseParameter);
                if (baseParameter != null)
                {
                    IParameter objParameter = new Parameter(baseParameter);
                    objParameter.Value = objWriteParameter.Value;
                    if (SUCCESS == WriteInstData(objParameter))
                    {
                        // Offline save
                        mParameterCollection[paramkey].Value = objWriteParameter.Value;
                    }
                    else
                    {
                        result = WRITE_INST_FAIL;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The mParameterCollection parameter hides the field of the same name, so the collection
        /// passed in is what gets reset.
        /// </summary>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            if (Operation == "DOWNLOAD")
            {
                // For "DOWNLOAD", main-switch programming is enabled first. Its result is ignored,
                // and the reset goes ahead either way.
                EnableParameterProgramming();
            }
            return mCommonFeatureEKE100.FactoryReset(mParameterCollection, Operation, Devicekey, out ParametersToFactoryReset);
        }

        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            return mCommonFeatureEKE100.GetFolderDlgFilter(Projectinfo, Devicekey, out Dialogfilter);
        }

        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            // Key and Value are not used. The rule comes from the stored collection together with
            // the pending writes.
            return mVisibilityRuleEKE100.GetParameterEDRule(ParameterKey, mParameterCollection, WriteParameterCollection, out Rule);
        }

        /// <summary>
        /// Returns an empty dictionary when no device key is set. When the key names an existing
        /// file, each child element of the root's ProductSpecificInfo node becomes an entry mapping
        /// the element name to its inner text; a repeated element name makes Add throw. When no
        /// such file exists but a collection is loaded, the entries come from mName3, mName4 and
        /// mName5.
        /// </summary>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters()
        {
            Dictionary<string, string> ProductInfo = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (File.Exists(mDeviceKey))
                {
                    xmlDoc.Load(mDeviceKey);
                    XmlNode ProductInfoNode = xmlDoc.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                    if (ProductInfoNode != null)
                    {
                        for (int i = 0; i < ProductInfoNode.ChildNodes.Count; i++)
                        {
                            ProductInfo.Add(ProductInfoNode.ChildNodes[i].Name, ProductInfoNode.ChildNodes[i].InnerText);
                        }
                    }
                }
                else if (mParameterCollection != null)
                {
                    ProductInfo.Add("CodeNumber", this.mName3);
                    ProductInfo.Add("SWVersion", this.mName4);
                    ProductInfo.Add("PVVersion", this.mName5);
                }
            }
            return ProductInfo;
        }
        /// <summary>
        /// Stores the caller's collection by reference. A non-empty collection also loads the alarm
        /// list named for the current variant and version in product config, looked up under the
        /// Configurations folder beside the application. A null collection throws at Count, and a
        /// missing file leaves the previous alarm list in place.
        /// </summary>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            var xmlfilename = "";
            mParameterCollection = ParameterCollection;
            if (mParameterCollection.Count > 0)
            {
                mProductConfig.GetProductConfigInfo(mName0, "DATABASE", this.mName1, this.mName2, "StatusInfo", out xmlfilename);
                xmlfilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configurations\\" + xmlfilename);
                if (xmlfilename != "")
                {
                    XmlDocument xmlDoc1 = new XmlDocument();
                    if (File.Exists(xmlfilename))
                    {
                        xmlDoc1.Load(xmlfilename);
                        // Selects only the direct children of the root that are named Alarm.
                        XmlNodeList xmlNode1 = xmlDoc1.DocumentElement.SelectNodes("Alarm");
                        if (xmlNode1 != null)
                        {
                            mAlarmList = new string[xmlNode1.Count];
                            for (int i = 0; i < xmlNode1.Count; i++)
                            {
                                // Each alarm keeps the value of its element's first attribute. An
                                // Alarm element without attributes throws here.
                                mAlarmList[i] = xmlNode1[i].Attributes[0].Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new snapshot on each call, including the comm and device-key fields that
        /// mNameInfo leaves out.
        /// </summary>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            return new ConnectedDeviceInfo()
            {
                Name0 = this.mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5,
                CommKey = mCommKey,
                CommName = mCommName,
                CommPort = mCommPort,
                ProtocolName = mProtocolName,
                DeviceKey = mDeviceKey
            };
        }

        /// <summary>
        /// Stores the reference only. The ref argument is never reassigned, and IsOnlineDevice
        /// reports true from now on.
        /// </summary>
        public void SetCommObject(string CommKey, ref ICommObject ObjICommObject)
        {
            this.mCommKey = CommKey;
            this.mCommObject = ObjICommObject;
        }

        public string GetCommKey()
        {
            return mCommKey;
        }

        public void ChangeUser(string UserName)
        {
            mUserName = UserName;
        }

        /// <summary>
        /// Marks every parameter listed in the skip file that exists in the stored collection as
        /// read-only. The result is 0 when the skip file is missing or empty, and SUCCESS
        /// otherwise. A null stored collection throws at Count.
        /// </summary>
        public int SkipFactoryResetParameters()
        {
            int result;
            List<string> parameterKeys = new List<string>();
            result = GetSkipParameterlist(ref parameterKeys);
            if (mParameterCollection.Count > 0)
            {
                for (int i = 0; i < parameterKeys.Count; i++)
                {
                    if (mParameterCollection.ContainsKey(parameterKeys[i]))
                    {
                        IParameter objParameter = null;
                        mParameterCollection.TryGetValue(parameterKeys[i], out objParameter);
                        objParameter.ReadOnly = 1;
                        result = SUCCESS;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one register at the device address. A value of 1 expects mName1 to contain "1V",
        /// and any other value expects "2V". On a match ParameterValue is 1 and the request's
        /// SUCCESS is returned. Otherwise ParameterValue stays -1 and the result is -206, as it is
        /// when no link is available.
        /// </summary>
        public int ReadDeviceVariant(out int ParameterValue)
        {

            ParameterValue = -1;
            int Result = -206;
            if (objIRS232ModbusRTU == null)
            {
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            }
            if (objIRS232ModbusRTU != null)
            {
                ResponseInfo objResponseInfo;
                Result = objIRS232ModbusRTU.Request03(mDeviceAddress, 5087, 1, out objResponseInfo);
                if (objResponseInfo != null && Result == SUCCESS)
                {
                    if (mName1.Contains(objResponseInfo.registerValue[0] == 1 ? "1V" : "2V"))
                    {
                        ParameterValue = 1;
                        return Result;
                    }
                }
                Result = -206;
            }
            return Result;
        }

        /// <summary>
        /// Reads EKE100SkipParameters.xml from the application folder and appends the NAME
        /// attribute of each PARAMETER element found through PRODUCT/PARAMETERS below the root. The
        /// list is appended to, not cleared. A missing or zero-length file returns 0, and a
        /// PARAMETER element without NAME throws.
        /// </summary>
        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            int Result = 0;
            var FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EKE100SkipParameters.xml");
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
            {
                XmlDocument Doc = new XmlDocument();
                Doc.Load(FilePath);
                XmlElement root = Doc.DocumentElement;
                XmlNodeList requiredNodes;
                string xpath = "PRODUCT/PARAMETERS/PARAMETER";
                requiredNodes = root.SelectNodes(xpath);
                if (requiredNodes != null)
                {
                    foreach (XmlNode ParameterNode in requiredNodes)
                    {
                        AttributeNames.Add(ParameterNode.Attributes["NAME"].Value);
                    }
                    Result = SUCCESS;
                }
            }
            return Result;
        }

        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus)
        {
            // Always reports the device as unchanged, with SUCCESS.
            int Result = SUCCESS;
            DeviceStatus = false;
            return Result;
        }

        public int AddCheckSumValue(string ConfigFilePath)
        {
            return mCommonFeatureEKE100.AddCheckSumValue(ConfigFilePath);
        }

        /// <summary>
        /// Checks the file's stored checksum against its contents through FileCheckSumMD5;
        /// CommonFeatures is not involved.
        /// </summary>
        public bool ISValidCheckSum(string ConfigFilePath)
        {
            FileCheckSumMD5 md5 = new FileCheckSumMD5();
            return md5.ISValidCheckSum(ConfigFilePath);
        }

        /// <summary>
        /// The Set methods only store the value. CommonFeatures sees the change the next time a
        /// forwarding method rebuilds mNameInfo.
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

        public void SetDeviceKey(string DeviceKey)
        {
            this.mDeviceKey = DeviceKey;
        }

        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            // Re-syncs CommonFeatures with the current names, then resolves dependants against the
            // stored collection.
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            return mCommonFeatureEKE100.GetDependentParameterfromVisibility(GroupName, mParameterCollection, GroupParameterCollection, out DependantParameterCollection);
        }

        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo, FunctionMode mMode)
        {
            // Saves the given collection, not the stored one, under the current names.
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            return mCommonFeatureEKE100.SaveConfigurationAsXML(ParameterCollection, FilePath, Description, VersionNo);
        }

        /// <summary>
        /// Carries values from the old parameter set into a new one and lists the differences as
        /// "A:key" for added keys, "U:key" for changed range or enum, and "D:name:menuCode" for
        /// removed keys. A key whose range and enum both changed is listed twice with U:. The
        /// mParameterCollection parameter hides the field, so the caller's variable is replaced and
        /// the field is untouched. Null input gives a null list but still SUCCESS.
        /// </summary>
        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> NewConvSetCollection, ref Dictionary<string, IParameter> mParameterCollection, out List<string> DiffParameterKeyList)
        {
            int result = SUCCESS;
            if (mParameterCollection != null && NewConvSetCollection != null)
            {
                DiffParameterKeyList = new List<string>();

                IParameter ParameterCollectionobjectParameter;
                IParameter ConversionParameterCollectionobjectParameter = null;

                // Added keys are computed lazily, from the key sets as they stand when the loop
                // that lists them runs. The deleted and common lists are fixed into lists right
                // away.
                var addedKeys = NewConvSetCollection.Keys.Except(mParameterCollection.Keys);
                var deletedKeys = mParameterCollection.Keys.Except(NewConvSetCollection.Keys);
                var commonKeys = NewConvSetCollection.Keys.Intersect(mParameterCollection.Keys);

                var deletedKeyList = deletedKeys.ToList();
                var commonKeyList = commonKeys.ToList();

                // Each new entry whose key also exists in the old set takes the old value before
                // any range or enum check runs.
                foreach (KeyValuePair<string, IParameter> OldKeyValuePair in mParameterCollection)
                {
                    NewConvSetCollection.TryGetValue(OldKeyValuePair.Key, out ConversionParameterCollectionobjectParameter);
                    mParameterCollection.TryGetValue(OldKeyValuePair.Key, out ParameterCollectionobjectParameter);
                    if (ConversionParameterCollectionobjectParameter != null && ParameterCollectionobjectParameter != null)
                    {
                        ConversionParameterCollectionobjectParameter.Value = ParameterCollectionobjectParameter.Value;
                    }
                }

                // Newly Added Parameter to make A:
                if (addedKeys.Count() > 0)
                {
                    // Each key that exists only in the new set is listed with the A: prefix.
                    foreach (string newAddedParameterKeys in DiffParameterKeyList.Concat(addedKeys.ToList()))
                    {
                        DiffParameterKeyList.Add("A:" + newAddedParameterKeys);
                    }
                }

                foreach (var ConversionSetParameter in commonKeyList)
                {
                    float DefaultValue = 0, ConverMin = 0, ConverMax = 0;
                    string EnumValue = string.Empty;
                    float Value = 0;
                    float ParameterMin = 0, ParameterMax = 0;
                    string ParameterEnum = string.Empty;

                    IParameter objConvParameter = null;
                    NewConvSetCollection.TryGetValue(ConversionSetParameter, out objConvParameter);
                    // Defaults, limits and the enum string come from the new set. The value is the
                    // one just copied from the old set.
                    objConvParameter.GetColumnValue("DefaultValue", out DefaultValue);
                    objConvParameter.GetColumnValue("Min", out ConverMin);
                    objConvParameter.GetColumnValue("Max", out ConverMax);
                    objConvParameter.GetColumnValue("Enum", out EnumValue);
                    Value = objConvParameter.Value;

                    IParameter objParameter = null;
                    mParameterCollection.TryGetValue(ConversionSetParameter, out objParameter);
                    objParameter.GetColumnValue("Min", out ParameterMin);
                    objParameter.GetColumnValue("Max", out ParameterMax);
                    objParameter.GetColumnValue("Enum", out ParameterEnum);

                    // Compare Min and Max value
                    if ((ConverMin != ParameterMin) || (ConverMax != ParameterMax))
                    {
                        // Any change in either limit marks the key as updated, even when the
                        // carried value still fits.
                        DiffParameterKeyList.Add("U:" + ConversionSetParameter);
                    }

                    // Compare Enum value, By default assign none change parameter
                    if (!string.IsNullOrEmpty(EnumValue) && (EnumValue.ToLower().Trim().Replace(" ", "") != ParameterEnum.ToLower().Trim().Replace(" ", "")))
                    {
                        // If value is not in enum (change default)
                        if (!EnumValue.Contains(Value.ToString() + ":"))
                        {
                            // Enums are compared ignoring case and spaces. When they differ and
                            // the text "value:" does not occur in the new enum string, the value
                            // falls back to the new default. For example, a value of 2 is looked
                            // for as "2:".
                            objConvParameter.Value = DefaultValue;
                        }
                        DiffParameterKeyList.Add("U:" + ConversionSetParameter);
                    }

                    // Out of rage ignore current value (change default)
                    if ((Value > ConverMax) || (Value < ConverMin))
                    {
                        // Applies whether or not the limits changed. For example, an old value of
                        // 50 with new limits 0 to 40 is replaced by the new default.
                        objConvParameter.Value = DefaultValue;
                    }
                }

                // Deleted Parameter listing to make D:  MenuCode:<Value>
                foreach (var deletedParameter in deletedKeyList)
                {
                    // Removed keys containing '#' are left out of the difference list.
                    if (!deletedParameter.Contains("#"))
                    {
                        string ParameterName = string.Empty;
                        string MenuCode = string.Empty;
                        IParameter objParameter = null;
                        mParameterCollection.TryGetValue(deletedParameter, out objParameter);
                        objParameter.GetColumnValue("Name", out ParameterName);
                        objParameter.GetColumnValue("MenuCode", out MenuCode);

                        DiffParameterKeyList.Add("D:" + ParameterName + ":" + MenuCode);
                    }
                }

                mParameterCollection = NewConvSetCollection;
                // The new set's software version and code number become the current names, and
                // mName2 and mName4 both take the version.
                this.mName2 = this.mName4 = SelectedSW;
                this.mName3 = SelectedCN;
            }
            else
            {
                DiffParameterKeyList = null;
            }
            return result;

        }

        /// <summary>
        /// Unzips the package, checks its hash, then parses the firmware. The result is 0 when the
        /// extracted folder is missing or either step fails, and firmwareData is then an empty
        /// object or whatever the parser left.
        /// </summary>
        public int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData)
        {
            firmwareData = new FirmwareData();
            int result;
            string zipfolderpath;
            binaryParserUtils.UnZipFileandExtract(filePath, out zipfolderpath);
            mLogFile.LogData(Constants.LOGFILE_PATH, "OpenEKE100ZipFile after unzip and extract" + zipfolderpath);
            if (Directory.Exists(zipfolderpath))
            {
                if (ComputeSha256Hash(zipfolderpath) == SUCCESS && binaryParserUtils.GetEKE100FirmwareData(zipfolderpath, out firmwareData) == SUCCESS)
                {
                    result = SUCCESS;
                }
                else
                {
                    result = 0;
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Hashes the first .7z file in the folder with SHA-256 and compares it with the text
        /// before the first space in the first .txt file, ignoring case. Any exception, including a
        /// folder with no .7z or .txt file, returns 0.
        /// </summary>
        public int ComputeSha256Hash(string directory)
        {
            try
            {
                if (Directory.Exists(directory))
                {
                    DirectoryInfo fileInfo = new DirectoryInfo(directory);
                    FileInfo[] files = fileInfo.GetFiles("*.7z");
                    FileInfo[] shafile = fileInfo.GetFiles("*.txt");

                    string hash = string.Empty;
                    string hashData = string.Empty;

                    using (SHA256 sha256Hash = SHA256.Create())
                    {
                        using (FileStream stream = files[0].Open(FileMode.Open))
                        {
                            stream.Position = 0;
                            // BitConverter gives uppercase pairs such as "AB-01", and removing the
                            // dashes yields "AB01", the form compared with the uppercased expected
                            // text.
                            hash = BitConverter.ToString(sha256Hash.ComputeHash(stream)).Replace("-", "");
                            hashData = File.ReadAllText(shafile[0].FullName).Split(' ')[0];

                            if (hash.Equals(hashData.ToUpper()))
                            {
                                return SUCCESS;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
                return SUCCESS;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs four boot-loader steps in a fixed order: enter boot loader, unlock, check
        /// boot-loader state, erase. Each later step runs only if the previous one succeeded. After
        /// each step, UpdateTimerMessages stops the watchdog, clears its seconds and reports 1 to 4
        /// percent; the timer is then restarted. The result is the erase step's result, or 0 when
        /// an earlier step failed.
        /// </summary>
        public int StartEKE100PreInitialize()
        {
            // A new static timer fires every second until stopped. Starting it here also covers
            // the first command in case that command blocks.
            mTimer = new System.Timers.Timer(1000);
            mTimer.Elapsed += new ElapsedEventHandler(firmwaretimer_Tick);
            mTimer.AutoReset = true;
            mTimer.Enabled = true;
            mTimer.Start();
            int retVal = BootLoaderCommand(mVariable.mDeviceAddress, mVariable.mRegisterNumber, mVariable.mRegisterValue);
            UpdateTimerMessages(1, 100);
            mTimer.Start();
            if (retVal == SUCCESS)
            {
                retVal = requestEKE100UnlockController();
                UpdateTimerMessages(2, 100);
                mTimer.Start();
            }
            if (retVal == SUCCESS)
            {
                retVal = CheckBootLoaderStateCommand();
                UpdateTimerMessages(3, 100);
                mTimer.Start();
            }
            if (retVal == SUCCESS)
            {
                retVal = requestEKE100EraseChipCommand();
                // The timer is not restarted after the erase step; writeFirmware starts it again
                // for each page.
                UpdateTimerMessages(4, 100);
            }
            else
            {
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Runs on a thread-pool thread every second while the timer is enabled. When the counter
        /// reaches exactly 15 without being cleared, the upload is marked -207 and a failure
        /// message is shown at the last progress value. The counter is not cleared here, so ticks
        /// past 15 raise nothing more.
        /// </summary>
        private void firmwaretimer_Tick(object sender, EventArgs e)
        {
            mVariable.mFWSeconds++;

            if (mVariable.mFWSeconds == 15)
            {
                mVariable.mEKE100FirmareResponse = -207;
                string message1 = "FirmwareFailed";
                ShowFWProgress(mVariable.mFWprogress, message1, mController);
            }
        }

        /// <summary>
        /// Returns to the caller before the update is delivered, because the controller call runs
        /// on the thread pool and async void gives nothing to wait on. A value of exactly 100
        /// replaces the message with the completion text. A null controller does nothing.
        /// </summary>
        public async void ShowFWProgress(double value, string message, IController Controller)
        {
            if (Controller != null)
            {
                if (value == 100)
                {
                    message = "CompletedSucessfully";
                }
                await Task.Run(() =>
                {
                    Controller.UpdateProgress(100, (int)value, message, "FIRMWARE");
                }
                );
            }
        }

        /// <summary>
        /// Writes two uppercase hex digits per byte with a space after every fourth byte. For
        /// example, 01 02 03 04 05 prints as "01020304 05".
        /// </summary>
        public static void PrintByteArray(byte[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                Console.Write(string.Format("{0:X2}", array[i]));
                if (i % 4 == 3) { Console.Write(" "); }
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Runs the boot-loader handshake and, if it succeeds, the page upload, on the calling
        /// thread. The result is SUCCESS only when the upload stored SUCCESS in the shared
        /// response; in every other case it is -207. The controller is kept for the progress
        /// messages.
        /// </summary>
        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            int result = -207;
            mController = Controller;

            if (this.objIRs232Eke100NonModbusRtu == null)
            {
                this.objIRs232Eke100NonModbusRtu = new Rs232Eke100NonModbusRtu();
            }
            // Gives the firmware transport the Modbus link, so both transports work on the same
            // serial connection.
            this.objIRs232Eke100NonModbusRtu.Init(this.objIRS232ModbusRTU, mLogFile);
            Thread.Sleep(1000);
            mVariable.mDeviceAddress = this.mDeviceAddress;
            // The response starts as the failure code, and only a completed upload changes it to
            // SUCCESS.
            mVariable.mEKE100FirmareResponse = result;
            if (StartEKE100PreInitialize() == SUCCESS)
            {
                writeFirmware(FirmwareData);
            }
            if (mVariable.mEKE100FirmareResponse == SUCCESS)
            {
                result = mVariable.mEKE100FirmareResponse;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Stops the watchdog, clears its seconds and reports index/loop as a percentage. With loop
        /// 100 the index is the percentage itself, so index 3 reports 3.
        /// </summary>
        private void UpdateTimerMessages(double index, double loop)
        {
            mTimer.Stop();
            mVariable.mFWSeconds = 0;
            int fwprogress = (int)(((index) / loop) * 100);
            mVariable.mFWprogress = fwprogress;
            ReportFWProgress(fwprogress);
        }

        /// <summary>
        /// Sends the image in 2048-byte pages, numbered from 0x04 upward, with each page announced
        /// by a pre-command before its data is written. A final partial page is padded with 0xFF to
        /// a full 2048 bytes. For example, 5000 bytes gives Loop 2 and Remind 904: pages 0x04 and
        /// 0x05 are full, and page 0x06 holds 904 bytes plus 1144 bytes of 0xFF.
        /// </summary>
        private void writeFirmware(FirmwareData firmwareData)
        {
            int result = -207;
            try
            {
                int retVal = 0;
                mLogFile.LogData(Constants.LOGFILE_PATH, "Inside WriteFirmware EKE-100");
                int length = 2048;
                Byte[] Data = firmwareData.Data;
                int Loop = (Data.Count()) / (length);
                int Remind = (Data.Count()) % (length);

                if (Data.Length < length)
                {
                    length = Data.Length;
                }
                Byte[] dataBuckets = null;
                int readOffset = 0;
                Byte nextPageNumber = 0x04;
                for (int i = 0; i < Loop; ++i)
                {
                    // The watchdog runs during each page and is stopped and cleared once the page
                    // has been written.
                    mTimer.Start();
                    readOffset = i * 2048;
                    dataBuckets = Data.Skip(readOffset).Take(length).ToArray();
                    retVal = PreCommandForDataBuckets(dataBuckets, nextPageNumber);
                    if (retVal == SUCCESS)
                    {
                        nextPageNumber = (Byte)(nextPageNumber + 0x01);
                        result = WriteFWDataBuckets(dataBuckets);
                        if (mProgress == 0)
                        {
                            mProgress = 4;
                        }
                        if (result == SUCCESS)
                        {
                            mTimer.Stop();
                            mVariable.mFWSeconds = 0;
                            // Percent of full pages done plus the offset of 4. With Loop 2, page 0
                            // reports 4 and page 1 reports 54. Values of 100 or more are not
                            // reported, so that 100 is kept for completion.
                            int fwprogress = (int)((((double)i) / (Loop)) * 100);
                            fwprogress = fwprogress + mProgress;
                            if (fwprogress >= 100)
                            {
                                continue;
                            }
                            mVariable.mFWprogress = fwprogress;
                            ReportFWProgress(fwprogress);
                        }
                        else
                        {
                            // A failed page write or pre-command marks the upload failed and stops
                            // the loop. The remainder and the application start are then skipped.
                            mVariable.mEKE100FirmareResponse = -207;
                            break;
                        }
                    }
                    else
                    {
                        mVariable.mEKE100FirmareResponse = -207;
                        break;
                    }
                }
                if ((Remind >= 0) && (retVal == SUCCESS))
                {
                    if (Remind > 0)
                    {
                        readOffset = Loop * 2048;
                        dataBuckets = Data.Skip(readOffset).Take(Remind).ToArray();
                        dataBuckets = dataBuckets.Concat(Enumerable.Repeat((byte)0xff, 2048 - dataBuckets.Length)).ToArray();
                        retVal = PreCommandForDataBuckets(dataBuckets, nextPageNumber);
                        if (retVal == SUCCESS)
                        {
                            result = WriteFWDataBuckets(dataBuckets);
                            if (result == SUCCESS)
                            {
                                // After the last page is written, the application is started, the
                                // upload is marked successful, the timer is disposed, and 100
                                // percent is reported before the stored progress is cleared.
                                StartApplicationCommand();
                                mVariable.mEKE100FirmareResponse = result;
                                mTimer.Dispose();
                                ReportFWProgress(100);
                                mVariable.mFWprogress = 0;
                            }
                        }
                    }
                    else if (result == SUCCESS)
                    {
                        // When the image is an exact multiple of 2048 bytes there is no padded
                        // page, so the application starts after the last full page.
                        mLogFile.LogData(Constants.LOGFILE_PATH, "Inside remaining index 0 EKE-100");
                        StartApplicationCommand();
                        mVariable.mEKE100FirmareResponse = result;
                        mTimer.Dispose();
                        ReportFWProgress(100);
                        mVariable.mFWprogress = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including a null Data array, marks the upload failed. The timer
                // is left as it was.
                mVariable.mEKE100FirmareResponse = -207;
            }
        }
        /// <summary>
        /// Every progress update goes through ShowFWProgress with the in-progress message, except
        /// that 100 is shown with the completion text.
        /// </summary>
        public void ReportFWProgress(double value)
        {
            string message = "FirmwareUpgradeInprogress";
            ShowFWProgress(value, message, mController);
        }
        private int BootLoaderCommand(uint deviceAddress, int registerAddress, int registerValue)
        {
            int retVal = SUCCESS;
            // For software version "0.10" the enter-boot-loader command is skipped and the step
            // counts as successful.
            if (mName4 != "0.10")
            {
                retVal = objIRs232Eke100NonModbusRtu.BootLoaderCommand(deviceAddress, registerAddress, registerValue);
            }
            return retVal;
        }

        private int requestEKE100UnlockController()
        {
            // These private steps pass straight to the firmware transport, which
            // WriteEKE100Firmware sets up before any of them runs.
            return objIRs232Eke100NonModbusRtu.UnlockControllerCommand();
        }

        private int requestEKE100EraseChipCommand()
        {
            return objIRs232Eke100NonModbusRtu.EraseChipCommand();
        }

        private int CheckBootLoaderStateCommand()
        {
            return objIRs232Eke100NonModbusRtu.CheckBootLoaderStateCommand();
        }

        private int PreCommandForDataBuckets(byte[] dataBuckets, Byte pageNumber)
        {
            return objIRs232Eke100NonModbusRtu.PreCommandForDataBuckets(dataBuckets, pageNumber);
        }

        private int WriteFWDataBuckets(byte[] dataBucketsFull)
        {
            return objIRs232Eke100NonModbusRtu.WriteFWDataBuckets(dataBucketsFull);
        }

        private void StartApplicationCommand()
        {
            objIRs232Eke100NonModbusRtu.StartApplicationCommand();
        }

        /// <summary>
        /// Reads one register at the device address. The result is SUCCESS only when the request
        /// succeeds and the register value is exactly 1. Otherwise the failure is logged and 0 is
        /// returned. With no Modbus link, 0 is returned without logging.
        /// </summary>
        public int CheckMainSwitchONStatus()
        {
            int retVal = 0;

            int Pnu = 3001;// Main switch PNU
            if (objIRS232ModbusRTU != null)
            {
                ResponseInfo objResponseInfo;
                retVal = objIRS232ModbusRTU.Request03(mDeviceAddress, Pnu, 1, out objResponseInfo);

                if (objResponseInfo != null && retVal == SUCCESS && objResponseInfo.registerValue[0] == 1)
                {
                    retVal = SUCCESS;//Main switch is ON
                }
                else
                {
                    mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request03 failed in EKE100Configuration.cs, CheckMainSwitchON - " + Pnu.ToString() + "-" + retVal.ToString());
                    retVal = 0;
                }
            }
            return retVal;
        }

        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            // Re-syncs CommonFeatures with the current names before building the list from the
            // stored collection.
            mNameInfo = new ConnectedDeviceInfo() { Name0 = this.mName0, Name1 = this.mName1, Name2 = this.mName2, Name3 = this.mName3, Name4 = this.mName4, Name5 = this.mName5 };
            mCommonFeatureEKE100.InitForCommonFeatures(mNameInfo, mDAMgr, mMapMgr, mProductConfig);
            return mCommonFeatureEKE100.GetVisibilityParameterList(mParameterCollection, out VisibilityParameterList);
        }

        /// <summary>
        /// Opens the Modbus link to the controller on CommPort with the Modbus settings, and
        /// registers it under the device key. A link already open (left by DeviceIdentification)
        /// is used as it is.
        /// </summary>
        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey)
        {
            int Result = SUCCESS;
            this.mCommName = CommName;
            this.mProtocolName = ProtocolName;
            this.mCommPort = CommPort;
            this.mDeviceKey = Devicekey;
            // When neither a link was injected nor a comm object set, IsOpen below throws
            // NullReferenceException.
            if (objIRS232ModbusRTU == null)
            {
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            }
            if (!objIRS232ModbusRTU.IsOpen())
            {
                // Settings are read again only when a new port has to be opened, so an open link
                // keeps its earlier serial settings.
                GetModbusSettingsValues();
                Result = objIRS232ModbusRTU.Init(CommPort, mBaudrate, mParitybit, mStopbit, mDatabit, this.mName0, mLogFile, mProductConfig, mSettings, mMapMgr);
                if (Result == SUCCESS)
                {
                    objIRS232ModbusRTU.Register(mDeviceKey);
                }
            }
            return Result;
        }

        /// <summary>
        /// The baud rate comes from the Modbus settings; a link with a given rate is not offered.
        /// </summary>
        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            return 0;
        }

        /// <summary>
        /// Counterpart of SkipFactoryResetParameters: makes the skipped parameters writable again.
        /// </summary>
        public int AddFactoryResetParameters()
        {
            int result;
            List<string> parameterKeys = new List<string>();
            // The result is 0 when the skip file is missing or empty, SUCCESS otherwise. Unlike
            // SkipFactoryResetParameters, a null stored collection is tolerated here.
            result = GetSkipParameterlist(ref parameterKeys);
            if (mParameterCollection != null && mParameterCollection.Count > 0)
            {
                for (int i = 0; i < parameterKeys.Count; i++)
                {
                    IParameter objParameter = null;
                    if (mParameterCollection.TryGetValue(parameterKeys[i], out objParameter))
                    {
                        objParameter.ReadOnly = 0;
                        result = SUCCESS;
                    }
                }
            }
            return result;
        }

        #region Not supported for EKE-100
        /// <summary>
        /// Each member in this region throws NotImplementedForEKE100Exception, so a caller working
        /// through the interface must avoid these members or catch that exception.
        /// </summary>
        public string GetConfigName() { throw new NotImplementedForEKE100Exception(); }
        public string GetConfigFilePath() { throw new NotImplementedForEKE100Exception(); }
        public Dictionary<string, IParameter> GetParameterCollection() { throw new NotImplementedForEKE100Exception(); }
        public int LoadImage(out object ImageList) { throw new NotImplementedForEKE100Exception(); }
        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection) { throw new NotImplementedForEKE100Exception(); }
        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection) { throw new NotImplementedForEKE100Exception(); }
        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath) { throw new NotImplementedForEKE100Exception(); }
        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType) { throw new NotImplementedForEKE100Exception(); }
        public int WriteRPCSingleData(string key, IParameter IPARAMETER) { throw new NotImplementedForEKE100Exception(); }
        public int Write6BCommand(uint value) { throw new NotImplementedForEKE100Exception(); }
        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys) { throw new NotImplementedForEKE100Exception(); }
        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule) { throw new NotImplementedForEKE100Exception(); }
        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK) { throw new NotImplementedForEKE100Exception(); }
        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo) { throw new NotImplementedForEKE100Exception(); }
        public int GetDeviceSpecificInfoViaUI() { throw new NotImplementedForEKE100Exception(); }
        public void Migrate(string ConfigFilePath) { throw new NotImplementedForEKE100Exception(); }
        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection) { throw new NotImplementedForEKE100Exception(); }
        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo) { throw new NotImplementedForEKE100Exception(); }
        public int GetControllerBaudRate(ref int BaudRate) { throw new NotImplementedForEKE100Exception(); }
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo) { throw new NotImplementedForEKE100Exception(); }
        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo) { throw new NotImplementedForEKE100Exception(); }
        public int GetFullCodeNumber(out string FullCodeNumber) { throw new NotImplementedForEKE100Exception(); }
        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection) { throw new NotImplementedForEKE100Exception(); }
        public int OpenCDFFile(string filePath) { throw new NotImplementedForEKE100Exception(); }
        public int OpenCDFFile(string filePath, bool isDBCreated) { throw new NotImplementedForEKE100Exception(); }
        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms) { throw new NotImplementedForEKE100Exception(); }
        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms) { throw new NotImplementedForEKE100Exception(); }
        public int ReadCDFFileinRPC(ref string FilePath) { throw new NotImplementedForEKE100Exception(); }
        public int ResetActiveAlarms() { throw new NotImplementedForEKE100Exception(); }
        public int WriteAKCCSpecificValue(int PNU, int ParameterValue) { throw new NotImplementedForEKE100Exception(); }
        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility) { throw new NotImplementedForEKE100Exception(); }
        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller) { throw new NotImplementedForEKE100Exception(); }
        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller) { throw new NotImplementedForEKE100Exception(); }
        public int GetERCActiveAlarms(out int Value) { throw new NotImplementedForEKE100Exception(); }
        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey) { throw new NotImplementedForEKE100Exception(); }

        /// <summary>
        /// Declares no constructors, so it can only be created without arguments. Its message is
        /// always the fixed text below, whatever the call site.
        /// </summary>
        [Serializable]
        public class NotImplementedForEKE100Exception : Exception
        {
            public override string Message
            {
                get { return "The interface not implemented in EKE100Library"; }
            }
        }
        #endregion Not supported for EKE-100

        #endregion Public Methods
        #region Private Methods

        #endregion Private Methods
    }
}
