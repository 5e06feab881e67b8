/*
 * Manages one controller configuration session. It loads parameters from an .erc device file or
 * another configuration file into a shared parameter collection and saves edits back into that
 * file. It also reads and writes live parameter values over a serial Modbus RTU link, using either
 * the request object or an NModbus master, or over Bluetooth LE. Init must run first: it stores
 * the identity names, managers and lookup tables. DeviceIdentification or BleDeviceIdentification
 * then fills the names from the device and picks the transport that ReadInstData and WriteInstData
 * use for each PNU. The shared mParameterCollection ties together file I/O, auto-read of unknown
 * device parameters, export to .erc text, project compatibility checks and settings migration.
 * Most operations return integer status codes instead of throwing; interface members that do not
 * apply throw NotImplementedForERCException.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Modbus.Device;
#pragma warning disable IDE1006
namespace ERCLibrary
{
    /// <summary>
    /// Implements the configuration manager interface for the ERC11x, ERC21x and EET identity names
    /// used throughout. Behaviour often branches on mName0, sometimes through a case-insensitive
    /// ToUpper comparison and sometimes through an exact comparison, so the stored spelling (for
    /// example "ERC21x" versus "ERC21X") decides which branches run.
    /// </summary>
    public class ERCConfigurationMgr : Base2, IDYConfigurationMgr
    {
        /// <summary>
        /// Serial request object used for every custom Modbus request. Most serial methods fill it
        /// lazily from mCommObject when it is null, so either a constructor or SetCommObject must
        /// supply one before the first device call.
        /// </summary>
        public IRS232ModbusRTU objIRS232ModbusRTU { get; set; }
        /// <summary>
        /// Port taken from the serial request object during DeviceIdentification. It is used only
        /// to build the NModbus master and to set that port's read and write timeouts.
        /// </summary>
        private SerialPort objSerialPort { get; set; }
        /// <summary>
        /// Every read of this property builds a new Lazy, so each call to resolveUnitForAutoParam
        /// creates the unit table again through GetUnitCollections when it reads Value.
        /// </summary>
        public Lazy<Dictionary<short, string>> mAutoUnitCollection
        {
            get
            {
                return new Lazy<Dictionary<short, string>>(() => GetUnitCollections());
            }
        }
        /// <summary>
        /// Per-session state shared by every method: the device key (also the configuration file
        /// path), user name, communication details, Modbus slave address, special PNUs, and the
        /// firmware timeout counter and progress.
        /// </summary>
        readonly VariableDeclaration mVariable = new VariableDeclaration();
        /// <summary>
        /// Holds the [INFO] and [PNU] sections while an .erc export is being built. It is cleared
        /// at the start of each export and later receives the [GROUP] section from sbAcess.
        /// </summary>
        readonly StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Collects the [GROUP] table during export. writingParameterDetailsToFile appends it to
        /// the end of sb just before the file is written.
        /// </summary>
        readonly StringBuilder sbAcess = new StringBuilder();

        /// <summary>
        /// Fields of line index 1 of the last .erc file opened, split on ':'.
        /// getVersionNumberForERC falls back to element 1 of this array, so that fallback works
        /// only after openERCFile has run on this instance.
        /// </summary>
        private string[] mdotercSWVersion;
        /// <summary>
        /// Full code number confirmed in the UIONLInput dialog. GetFullCodeNumber returns it.
        /// </summary>
        private string mFullCodeNumber = string.Empty;
        /// <summary>
        /// Current parameter collection, shared by file operations, auto-read, export, online
        /// writes and visibility queries. Callers receive this same instance from
        /// GetParameterCollection.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection;

        /// <summary>
        /// Maps a relay count reported by the device (1–4) to a variant letter appended to the
        /// product type. Init fills it and UnInit clears it.
        /// </summary>
        private readonly Dictionary<uint, string> mDeviceVariant = new Dictionary<uint, string>();
        /// <summary>
        /// Code numbers for which the ERC21x firmware version is reported as 5.01, both during
        /// identification and when reading PNU 2003.
        /// </summary>
        private readonly List<string> mERC21xPremaintainanceCodeNumberList = new List<string>();

        /// <summary>
        /// Communication object handed over by SetCommObject. It is cast to IRS232ModbusRTU
        /// whenever objIRS232ModbusRTU is still null, and updateFirmware always uses it directly.
        /// </summary>
        ICommObject mCommObject;
        IDAMgr mDAMgr;
        /// <summary>
        /// Controller that receives firmware progress updates. writeFirmware sets it so the timer
        /// callback can report failure to it.
        /// </summary>
        IController mController;
        CommonFeatures mCommonFeatureERC;
        VisibilityRule mVisibilityRuleERC;
        /// <summary>
        /// Set only by a successful BleDeviceIdentification. It sends ReadInstData, WriteInstData
        /// and DisconnectDevice down the Bluetooth paths instead of the serial ones.
        /// </summary>
        private bool mIsBleConnected;
        /// <summary>
        /// NModbus RTU master used by readParameterUsingNModbus and writeToController.
        /// DeviceIdentification or the master constructor must supply it before those reads and
        /// writes.
        /// </summary>
        private IModbusSerialMaster master;

        /// <summary>
        /// Bluetooth LE instance, the shared GetInstance object unless the Bluetooth constructor
        /// passes another one.
        /// </summary>
        readonly BluetoothLE mBleObject = BluetoothLE.GetInstance();

        /// <summary>
        /// Variant index for each model name, used by GetParameterValue. The same numbers appear in
        /// GetDeviceChangedStatus, so both places must change together.
        /// </summary>
        readonly Dictionary<string, int> parameterMapping = new Dictionary<string, int> { { "ERC111A", 0 }, { "ERC113C", 3 }, { "ERC113D", 4 },
    { "ERC211", 5 }, {"ERC213", 6}, { "ERC214", 7 }, { "EETc 11", 8 }, { "EETc 21", 9 }, { "EETc 12",10 }, {"EETc 22", 11 },
    {"EETa 2W", 12 },{"EETa 3W", 13 },
};
        /// <summary>
        /// Variant index for models that are recognised only when the stored firmware version
        /// mName4 equals the version being checked. GetParameterValue consults this table only
        /// after parameterMapping has no entry for the name.
        /// </summary>
        readonly Dictionary<string, int> fwVersionMapping = new Dictionary<string, int> { { "ERC112C", 1 }, { "ERC112D", 2 }, { "ERC112D VSC", 2 } };

        #region Constructor
        /// <summary>
        ///  ERCConfigurationMgr class constructor
        /// </summary>
        /// <returns></returns>
        public ERCConfigurationMgr() { }

        /// <summary>
        /// Injects the serial request object, so the lazy fallback to mCommObject is not needed.
        /// </summary>
        public ERCConfigurationMgr(IRS232ModbusRTU _objIRS232ModbusRTU)
        {
            objIRS232ModbusRTU = _objIRS232ModbusRTU;
        }

        /// <summary>
        /// Replaces the default Bluetooth singleton with the supplied instance.
        /// </summary>
        public ERCConfigurationMgr(BluetoothLE _bleObject)
        {
            mBleObject = _bleObject;
        }

        /// <summary>
        /// Injects an NModbus master, so PNU reads and writes can run without DeviceIdentification
        /// creating one.
        /// </summary>
        public ERCConfigurationMgr(IModbusSerialMaster _master)
        {
            master = _master;
        }

        #endregion

        #region File Configuration

        /// <summary>
        /// Opens an existing ERC V1 configuration file in the given file path.
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <param name="Description"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="ProductSpecificInfo"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description, Dictionary<string, string> ProductSpecificInfo)
        {
            // Description is filled only on the non-.erc path, by the common features call; the
            // .erc path leaves it empty.
            Description = string.Empty;

            int iReturn;
            ConnectedDeviceInfo connectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };

            // The path becomes the session's device key before any branch runs. AutoSave,
            // GetConfigFilePath and export rely on this key even when opening fails.
            mVariable.mDeviceKey = ConfigFilePath;
            // Common features are re-initialised with the current names on every call, because
            // identification can change the names after Init.
            mCommonFeatureERC.InitForCommonFeatures(connectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);

            // The extension test is case-sensitive: a file ending in ".ERC" goes down the
            // supported-controller branch instead.
            if (Path.GetExtension(mVariable.mDeviceKey) == ".erc")
            {
                iReturn = openERCFile(ref ParameterCollection, ProductSpecificInfo);
            }
            else if (isSupportedController())
            {
                // The common features load the file into ParameterCollection. The product-specific
                // values are then applied on top, and the result becomes the shared collection.
                iReturn = mCommonFeatureERC.OpenConfiguration(mVariable.mUserName, mVariable.mDeviceKey, ref ParameterCollection, out Description);

                if (ParameterCollection != null)
                {
                    updateParametersWith(ProductSpecificInfo, ref ParameterCollection);
                    mParameterCollection = ParameterCollection;
                }
            }
            else
            {
                // Unsupported controllers clear the shared collection, so later saves and exports
                // find nothing to work on.
                mParameterCollection = null;
                iReturn = (int)ErrorCodes.Error_UnsupportedDevice;
            }

            return iReturn;
        }

        /// <summary>
        /// Checks support from the first five names only; mName5 is not passed.
        /// </summary>
        private bool isSupportedController()
        {
            if (!mProductConfig.CheckSupportedController(mName0,mName1,mName2,mName3,mName4))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the collection from the data access lists and the product information, then
        /// overlays the values stored in the .erc file. The support check runs after the lists are
        /// loaded; an unsupported controller nulls both collections, which skips the file read and
        /// returns Error_UnsupportedDevice.
        /// </summary>
        private int openERCFile(ref Dictionary<string, IParameter> ParameterCollection, Dictionary<string, string> ProductSpecificInfo)
        {
            int iReturn = (int)Status.Error_NoData;
            Dictionary<string, float> dictDeviceFileInfo = new Dictionary<string, float>();

            // Without a data access manager nothing can be listed, so Error_NoData is returned and
            // the collection is left untouched.
            if (mDAMgr == null)
                return iReturn;

            //To Get Product Specific Information
            mDAMgr.GetParameterList(ref ParameterCollection);
            // The second list call adds or overrides entries for the current user after the
            // general list has been loaded.
            mDAMgr.GetParameterList(mVariable.mUserName, ref ParameterCollection);

            updateParametersWith(ProductSpecificInfo, ref ParameterCollection);
            mParameterCollection = ParameterCollection;

            if (!mProductConfig.CheckSupportedController(mName0, mName1, mName2, mName3, mName4))
            {
                mParameterCollection = null;
                ParameterCollection = null;
                iReturn = (int)ErrorCodes.Error_UnsupportedDevice;
            }

            // FileInfo.Length needs the file to exist; a missing path throws here instead of
            // returning a code.
            FileInfo fi = new FileInfo(mVariable.mDeviceKey);
            var fileSize = fi.Length;

            if (mParameterCollection != null && fileSize > 0)
            {
                // The file is read as lines: line index 1 holds "label:version", and parameter
                // rows start at index 6 as ';'-separated fields.
                string[] dotErc = File.ReadAllLines(mVariable.mDeviceKey);

                //To Get ERC Firmware Version Information
                mdotercSWVersion = dotErc[1].Split(':');
                mCommonFeatureERC.SetDotERCSWVersion(mdotercSWVersion[1]);

                // Rows with at least eight fields are used: field 1 is the PNU, field 3 the value
                // and field 7 the type. For example, "0;100;x;250;0;500;0;F" stores 2.5 under key
                // "100", because type F values are kept in hundredths.
                for (int it = 6; it < dotErc.Length; it++)
                {
                    string[] strItem = dotErc[it].Split(';');

                    if (strItem.Length > 7)
                    {
                        // Parsing uses the current culture; a value that does not parse is stored
                        // as 0.
                        float.TryParse(strItem[3], out float fItemValue);
                        if (strItem[7] == "F")
                        {
                            fItemValue /= 100;
                        }
                        String sItemValue = strItem[1];
                        // If a PNU appears twice, the indexer keeps the later row's value.
                        dictDeviceFileInfo[sItemValue] = fItemValue;
                    }
                }

                updateParamValueInERCFile(ref ParameterCollection, ref dictDeviceFileInfo);
                return (int)Status.NoError;
            }

            return iReturn;
        }

        //update the values which are present in the device file into the parameter collection
        /// <summary>
        /// Updates the value to the parameter available in the dotERC file
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="dictDeviceFileInfo"></param>
        private void updateParamValueInERCFile(ref Dictionary<string, IParameter> ParameterCollection, ref Dictionary<string, float> dictDeviceFileInfo)
        {
            // Matches each parameter to a file row through its PNU column. Parameters with no row
            // keep the values from the data access lists.
            foreach (string key in ParameterCollection.Keys)
            {
                ParameterCollection.TryGetValue(key, out IParameter parameter);

                if (parameter != null)
                {
                    parameter.GetColumnValue("PNU", out string PNUNumber);

                    // If device file contains well known parameter, update its value
                    if (dictDeviceFileInfo.ContainsKey(PNUNumber))
                    {
                        dictDeviceFileInfo.TryGetValue(PNUNumber, out float value);
                        parameter.Value = value;
                    }
                }
            }
        }

        //erc file オプションで保存する
        /// <summary>
        /// saving the parameters into ERC File 
        /// </summary>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterValue"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        private int saveERCValue(string ParameterName, string ParameterValue)
        {
            // Rewrites the whole file, changing the value field of the first row whose PNU matches
            // the named parameter and copying every other line unchanged. The parameter must exist
            // in the shared collection, because its PNU is read without a null check.
            StringBuilder sbrUpdateDevice = new StringBuilder();

            //get all the data from dot erc file 
            string[] arrErcFile = File.ReadAllLines(mVariable.mDeviceKey);

            mParameterCollection.TryGetValue(ParameterName, out IParameter Parameter);
            Parameter.GetColumnValue("PNU", out string PNUNumber);

            foreach (string innerContent in arrErcFile)
            {
                string lineContent = innerContent;
                string ercContents = lineContent.Trim();
                // Blank lines are copied through as they are, so the file keeps its layout.
                if (ercContents != "" && ercContents != null)
                {
                    string[] arrERCContent = ercContents.Split(';');

                    if (arrERCContent.Length > 5 && arrERCContent[1] == PNUNumber)
                    {
                        // The new value is parsed with the invariant culture and stored in the
                        // collection at the same time. Text that does not parse is stored as 0.
                        float.TryParse(ParameterValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float fValue);
                        mParameterCollection[ParameterName].Value = fValue;

                        // For type F the stored field is in hundredths: "2.5" becomes 250, written
                        // as "250" by the F0 format.
                        decimal decvalue = Convert.ToDecimal(fValue);
                        if (arrERCContent[7] == "F")
                        {
                            decvalue *= 100;
                            ParameterValue = decvalue.ToString("F0");
                        }

                        // The file uses a comma as its decimal separator, so a non-F value "2.5"
                        // is written as "2,5".
                        arrERCContent[3] = ParameterValue.Replace('.', ',');

                        // Clearing the PNU stops later rows from matching, so only the first row
                        // with this PNU is rewritten.
                        ParameterName = string.Empty;
                        PNUNumber = string.Empty;

                        lineContent = string.Join(";", arrERCContent);
                    }
                }
                // Each line is written back with CRLF, whatever line ending the file had before.
                sbrUpdateDevice.Append(lineContent + "\r\n");
            }

            File.WriteAllText(mVariable.mDeviceKey, sbrUpdateDevice.ToString());
            return (int)Status.NoError;
        }

        //すぐに保存する
        /// <summary>
        /// Auto Saves the Parameter and parameter value in given file or in controller
        /// </summary>
        /// <param name="ParameterName"></param>
        /// <param name="ParameterValue"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            // The checks run in order, and the first failing one decides the code: empty name,
            // empty value, no device key, missing directory, missing file. Only then does the
            // extension choose between a direct .erc write and the common features save.
            int iReturn;

            if (string.IsNullOrEmpty(ParameterName))
            {
                iReturn = (int)ErrorCodes.Error_InvalidParameter;
            }
            else if (string.IsNullOrEmpty(ParameterValue))
            {
                iReturn = (int)ErrorCodes.Error_InvalidParamValue;
            }
            else if (string.IsNullOrEmpty(mVariable.mDeviceKey))
            {
                iReturn = (int)ErrorCodes.Error_InvalidKey;
            }
            else if (!Directory.Exists(Path.GetDirectoryName(mVariable.mDeviceKey)))
            {
                iReturn = (int)ErrorCodes.Error_InvalidPath;
            }
            else if (!File.Exists(mVariable.mDeviceKey))
            {
                iReturn = (int)ErrorCodes.Error_FileNotFound;
            }
            else if (Path.GetExtension(mVariable.mDeviceKey) == ".erc")
            {
                iReturn = saveERCValue(ParameterName, ParameterValue);
            }
            else
            {
                ConnectedDeviceInfo connectedDeviceInfo = new ConnectedDeviceInfo()
                {
                    Name0 = mName0,
                    Name1 = mName1,
                    Name2 = mName2,
                    Name3 = mName3,
                    Name4 = mName4,
                    Name5 = mName5
                };
                // The following method not only save the inputvalue into the
                // parameter but also validates for the parameter range, datatype also.
                mCommonFeatureERC.InitForCommonFeatures(connectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);
                // The common features update the shared collection by ref, so a successful save
                // changes mParameterCollection in place.
                return mCommonFeatureERC.AutoSave(ParameterName, ParameterValue, ref mParameterCollection);
            }

            return iReturn;
        }

        /// <summary>
        /// To resolve enum for the parameter
        /// </summary>
        /// <param name="IPARAMETER"></param>
        /// <param name="Enum"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a successful operation completion.
        /// </returns>
        public int ResolveEnum(IParameter IPARAMETER, out string Enum)
        {
            // The text comes from the "Enum" column; the return code is whatever GetColumnValue
            // reports.
            Enum = string.Empty;
            return IPARAMETER.GetColumnValue("Enum", out Enum);
        }

        /// <summary>
        /// To set the active communication object
        /// </summary>
        /// <param name="CommKey"></param>
        /// <param name="ObjICommObject"></param>
        public void SetCommObject(string CommKey, ref ICommObject ObjICommObject)
        {
            // Stores the key for GetCommKey and GetConnectedDeviceInfo. The object becomes the
            // fallback for objIRS232ModbusRTU in later serial calls.
            mVariable.mCommKey = CommKey;
            mCommObject = ObjICommObject;
        }

        /// <summary>
        /// To initialize the configuration object for
        /// the given controller.
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="ObjILogFile"></param>
        /// <param name="ObjIProductConfig"></param>
        /// <param name="ObjISettings"></param>
        /// <param name="ObjIMapMgr"></param>
        /// <param name="ObjIDAMgr"></param>
        /// <param name="UserName"></param>
        /// <param name="objIProjectMgr"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IProjectMgr objIProjectMgr)
        {
            // Must run before any other member: it stores the names and managers that every later
            // method reads. Any exception, including one from a manager call, is reported as
            // Error_ControllerNotSupported.
            int iReturn;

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
                mVariable.mUserName = UserName;

                mProjectMgr = objIProjectMgr;
                // DeviceVariants adds fixed keys, so a second Init without UnInit throws on a
                // duplicate key and returns Error_ControllerNotSupported.
                DeviceVariants();
                AddPremaintenanceCodeNumberList();

                // For ERC21x devices the slave address becomes 0, the firmware version is read
                // from PNU 2003 and the application from PNU 2077. Other devices keep whatever
                // mVariable already holds.
                if (mName0.ToUpper() == "ERC21X")
                {
                    mVariable.mDeviceAddress = 0;
                    mVariable.mFWPNU = 2003;
                    mVariable.mApplicationId = 2077;
                }

                mCommonFeatureERC = new CommonFeatures();

                mVisibilityRuleERC = new VisibilityRule();
                // The parameter display name from the product configuration is passed into the
                // visibility rules used by GetParameterEDRule.
                mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out string ParameterDisplayName);
                mVisibilityRuleERC.InitVisibility(mName0, mName1, mName2, ParameterDisplayName, mMapMgr, mProductConfig);


                iReturn = (int)Status.NoError;

            }
            catch
            {
                iReturn = (int)Status.Error_ControllerNotSupported;
            }
            return iReturn;
        }

        /// <summary>
        /// Relay counts 1–4 map to variant letters A–D. DeviceIdentification uses the map when it
        /// builds mName1 from the product type.
        /// </summary>
        public void DeviceVariants()
        {
            mDeviceVariant.Add(1, "A");
            mDeviceVariant.Add(2, "B");
            mDeviceVariant.Add(3, "C");
            mDeviceVariant.Add(4, "D");
        }

        /// <summary>
        /// To deinitialize the current configuration object
        /// of the current running instance of the controller.
        /// </summary>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a successful operation completion.
        /// </returns>
        public int UnInit()
        {
            // Only settings, map manager, variant map and log are released. The parameter
            // collection, communication objects and product configuration stay, and the cleared
            // variant map lets Init run again.
            mSettings = null;
            mMapMgr = null;
            mDeviceVariant.Clear();
            mLogFile = null;
            return (int)Status.NoError;
        }

        /// <summary>
        /// To create a new configuration with default list
        /// of controller specific parameter set.
        /// </summary>
        /// <param name="ConfigName"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="ConfigFilePath"></param>
        /// <param name="Description"></param>
        /// <param name="ProductSpecificInfo"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            // ParameterCollection is null unless the common features create one. An empty device
            // key returns Error_InvalidKey without calling them.
            ParameterCollection = null;

            int iReturn;
            ConnectedDeviceInfo connectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };

            mVariable.mDeviceKey = ConfigFilePath;
            mVariable.mConfigName = ConfigName;
            mCommonFeatureERC.InitForCommonFeatures(connectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);

            if (!string.IsNullOrEmpty(mVariable.mDeviceKey))
            {
                iReturn = mCommonFeatureERC.CreateNewConfiguration(mVariable.mUserName, out ParameterCollection, ConfigFilePath, Description, ref ProductSpecificInfo);

                // Only a non-empty collection created without error gets the database version,
                // refreshed names and product-specific overlay.
                if (ParameterCollection.Count > 0 && iReturn == (int)Status.NoError)
                {
                    // The database version is written into the caller's product information, so
                    // updateParametersWith can copy it into the "Database version" parameter.
                    string Version = mCommonFeatureERC.GetDBVersion();
                    ProductSpecificInfo["DatabaseVersion"] = Version;
                    // The product configuration can rewrite mName4 through the ref argument, which
                    // changes the software version reported afterwards.
                    mProductConfig.GetERCV2Name4(ref mName4);
                    updateParametersWith(ProductSpecificInfo, ref ParameterCollection);
                    mParameterCollection = ParameterCollection;
                }
            }
            else
            {
                iReturn = (int)ErrorCodes.Error_InvalidKey;
            }

            return iReturn;

        }

        //to update Database Version and Order No Low in parameter collection
        private void updateParametersWith(Dictionary<string, string> productSpecificInfo, ref Dictionary<string, IParameter> parameterCollection)
        {
            // Copies three product values into fixed parameters, skipping any parameter or value
            // that is missing.
            productSpecificInfo.TryGetValue("CodeNumber", out string codeNumber);

            productSpecificInfo.TryGetValue("DatabaseVersion", out string databaseVersion);

            productSpecificInfo.TryGetValue("Application", out string applicationName);

            parameterCollection.TryGetValue("Database version", out IParameter databaseVersionParameter);

            parameterCollection.TryGetValue("Order No Low", out IParameter codeNumberParameter);

            parameterCollection.TryGetValue("Predefined applications", out IParameter applicationParameter);

            // The code number's first '-'-separated part must be at least eight characters:
            // "XXXX1234-ABC" yields "1234", and "Order No Low" becomes 1234.
            if (codeNumberParameter != null && codeNumber != null)
            {
                codeNumber = codeNumber.Split('-')[0].Substring(4, 4);
                codeNumberParameter.Value = int.Parse(codeNumber);
            }

            // A missing or unparsable database version sets the parameter to 0 instead of
            // throwing.
            if (databaseVersionParameter != null)
            {
                try
                {
                    // Converting properly the database version
                    databaseVersionParameter.Value = float.Parse(databaseVersion, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch
                {
                    databaseVersionParameter.Value = 0;
                }
            }

            if (applicationParameter != null && !string.IsNullOrEmpty(applicationName))
            {
                setApplicationParameter(applicationParameter, applicationName);
            }
        }

        /// <summary>
        /// Finds the application name in the "enum" column entries of the form "value:name" and
        /// stores that value. For example, with "0:App1,1:App2" and "App2" the value becomes 1. If
        /// there is no match, or the enum text is empty, the value is 0.
        /// </summary>
        private void setApplicationParameter(IParameter appParameter, string application)
        {
            float value = 0.0f;
            appParameter.GetColumnValue("enum", out string enumData);
            if (!string.IsNullOrEmpty(enumData))
            {
                string[] enumArray = enumData.Split(',');

                for (int i = 0; i < enumArray.Length; i++)
                {
                    // Each entry needs a ':' separator; an entry without one throws when [1] is
                    // read.
                    if (enumArray[i].Split(':')[1] == application)
                    {
                        try
                        {
                            // If the numeric part does not parse, the search continues with later
                            // entries that have the same name.
                            value = float.Parse(enumArray[i].Split(':')[0]);
                        }
                        catch
                        {
                            value = 0;
                            continue;
                        }
                        break;
                    }
                }
            }
            appParameter.Value = value;
        }
        /// <summary>
        /// Gets the controller specific properties like attribute's name and attribute's value and returns as Dictionary.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters()
        {
            // The common features build the product information from the shared collection.
            return mCommonFeatureERC.GetProductSpecificInfoFromParametersERC(mParameterCollection);
        }

        /// <summary>
        /// To get the current config file path.
        /// </summary>
        /// <returns>
        /// Current config file path.
        /// </returns>
        public string GetConfigFilePath()
        {
            // An unset device key is returned as an empty string, never null.
            string strReturn = string.Empty;

            if (!string.IsNullOrEmpty(mVariable.mDeviceKey))
            {
                strReturn = mVariable.mDeviceKey;
            }

            return strReturn;
        }

        /// <summary>
        /// To get the current config name.
        /// </summary>
        /// <returns>
        /// Current config name.
        /// </returns>
        public string GetConfigName()
        {
            string strReturn = string.Empty;

            if (!string.IsNullOrEmpty(mVariable.mConfigName))
            {
                strReturn = mVariable.mConfigName;
            }

            return strReturn;
        }

        /// <summary>
        /// To get the current parameter collection.
        /// </summary>
        /// <returns>
        /// Parameter collection for the current config file.
        /// </returns>
        public Dictionary<string, IParameter> GetParameterCollection()
        {
            // The shared instance itself is returned, so callers that change it change the session
            // collection.
            Dictionary<string, IParameter> ParameterCollection = null;

            if (mParameterCollection != null)
            {
                ParameterCollection = mParameterCollection;
            }

            return ParameterCollection;
        }

        /// <summary>
        /// To Set the current parameter collection.
        /// </summary>
        /// <param name="ParameterCollection"></param>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            mParameterCollection = ParameterCollection;
        }

        #endregion

        #region Device Operations

        /// <summary>
        /// To disconnect the current running instance of the controller from the hardware.
        /// </summary>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int DisconnectDevice()
        {
            // Over Bluetooth nothing is released, but NoError is still returned. The serial path
            // uninitialises the link and then unregisters the device key.
            if (!mIsBleConnected)
            {
                objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

                objIRS232ModbusRTU.UnInit();
                objIRS232ModbusRTU.UnRegister(mVariable.mDeviceKey);
            }
            return (int)Status.NoError;

        }

        /// <summary>
        /// To check if device is present online or offline 
        /// </summary>
        /// <returns> return false if the device is offline otherwise return true</returns>
        /// <remarks> </remarks>
        public bool IsOnlineDevice()
        {
            // Online means a communication object was handed over or a Bluetooth identification
            // succeeded; no device traffic is involved.
            bool bReturn = false;
            if (mCommObject != null || mIsBleConnected)
            {
                bReturn = true;
            }
            return bReturn;
        }

        /// <summary>
        /// To write the  ERC Access Parameter Value
        /// </summary>
        /// <param name="ParameterName"></param>   
        /// <param name="ParameterValue"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int WriteAccessValue(string ParameterName, string ParameterValue)
        {
            // Writes to the parameter's "AccessPNU" column instead of its "PNU". The name must be
            // in the shared collection, otherwise Error_ParameterNotWritable is returned.
            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);
            int iReturn;
            if (!string.IsNullOrEmpty(ParameterName))
            {
                if (!string.IsNullOrEmpty(ParameterValue))
                {
                    ResponseInfo objResponseInfo;
                    if (mParameterCollection.TryGetValue(ParameterName, out IParameter parameter))
                    {
                        iReturn = parameter.GetColumnValue("AccessPNU", out int AccessPnu);
                        if (iReturn == (int)Status.NoError)
                        {
                            // Parsing with NumberStyles.Float into an int accepts "3" or "3.0".
                            // Text with a non-zero fraction does not parse and sends 0.
                            int.TryParse(ParameterValue, NumberStyles.Float, CultureInfo.InvariantCulture, out int parameterValue);
                            iReturn = objIRS232ModbusRTU.Request06(mVariable.mDeviceAddress, AccessPnu, parameterValue, out objResponseInfo);
                        }
                    }
                    else
                    {
                        iReturn = (int)Status.Error_ParameterNotWritable;
                    }
                }
                else
                {
                    iReturn = (int)Status.Error_ParameterValueNotFound;
                }
            }
            else
            {
                iReturn = (int)Status.Error_InvalidParamName;
            }
            return iReturn;
        }

        /// <summary>
        /// To read thenumber of ERC Active alarm the current running instance of the ERC.
        /// </summary>
        /// <param name="Value"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int GetERCActiveAlarms(out int Value)
        {
            //if Active alarms is difference to 0
            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            Value = 0;
            ResponseInfo objResponseInfo;
            // Reads two registers starting at 2602 and uses the first as a signed 16-bit count.
            // For example, 0xFFFE gives (0xFFFE ^ 0xFFFF) + 1 = 2, negated to -2.
            int iReturn = objIRS232ModbusRTU.Request07(mVariable.mDeviceAddress, 2602, 2, out objResponseInfo);

            if (iReturn == (int)Status.NoError)
            {
                if ((objResponseInfo.registerValue[0] & 0x8000) == 32768)
                {
                    Value = (objResponseInfo.registerValue[0] ^ 0xFFFF);
                    Value = Value + 1;
                    Value = -Value;
                }
                else
                {
                    Value = objResponseInfo.registerValue[0];
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Request6A with function 4 returns the device information; its model number becomes the
        /// parameter value.
        /// </summary>
        private int readERCCodeNumber(IParameter Parameter)
        {
            int iReturn;
            iReturn = objIRS232ModbusRTU.Request6A(mVariable.mDeviceAddress, 4, 0, out ResponseInfo objResponseInfo);
            if (iReturn == (int)Status.NoError)
            {
                Parameter.Value = objResponseInfo.ModelNumber;
            }
            return iReturn;
        }

        /// <summary>
        /// The parameter's "Decimal" scale divides the raw database version, so 610 with scale 100
        /// gives 6.1.
        /// </summary>
        private int readERCDatabaseNumber(IParameter Parameter)
        {
            int iReturn = Parameter.GetColumnValue("Decimal", out float scaleValue);
            if (iReturn == (int)Status.NoError)
            {
                iReturn = objIRS232ModbusRTU.Request6A(mVariable.mDeviceAddress, 4, 0, out ResponseInfo objResponseInfo);
                if (iReturn == (int)Status.NoError)
                {
                    // The raw value 502 is always shown as 5.01, whatever the scale.
                    if (objResponseInfo.DBVersionNumber == 502)
                    {
                        Parameter.Value = 5.01f;
                    }
                    else
                    {
                        Parameter.Value = objResponseInfo.DBVersionNumber / scaleValue;
                    }
                }
            }

            return iReturn;
        }

        /// <summary>
        /// Overrides the version just read with 5.01 for ERC21x devices whose code number (mName3)
        /// is in the list. The caller has already produced its text value from the raw read.
        /// </summary>
        private void readERCSWVersion(int PNUNumber, IParameter Parameter)
        {
            if (PNUNumber == 2003 && mName0.ToUpper() == "ERC21X")
            {
                //Direct users to allow update to ERC21X Software upgrade 
                //if the current sw version is 5.00 or 5.01
                if (mERC21xPremaintainanceCodeNumberList.Contains(mName3))
                {
                    Parameter.Value = 5.01f;
                }
            }

        }
        /// <summary>
        /// To read the value at a particular PNU of the ERC driver.
        /// </summary>
        /// <param name="objParameter"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a successful operation completion.
        /// </returns>
        private int readParameterUsingNModbus(IParameter objParameter)
        {
            // Reads one holding register through the NModbus master, applies the parameter's sign
            // and scale rules, and then the model-specific adjustments. Any exception, including a
            // timeout, becomes Error_MODBUSRead.
            int iReturn;
            try
            {
                objParameter.GetColumnValue("PNU", out int PNU);
                // Modbus addresses are zero-based, so PNU 2003 is read at address 2002.
                ushort startAddress = (ushort)(PNU - 1);
                byte slaveId = (byte)mVariable.mDeviceAddress;

                ushort[] holdingRegister;
                holdingRegister = master.ReadHoldingRegisters(slaveId, startAddress, 1);

                // Resolve parameter value based on data type
                objParameter.GetColumnValue("Decimal", out float DecimalValue);
                // The raw unsigned register is passed as an int so that
                // ResolveParameterValueForNModbus can apply the two's-complement rule.
                iReturn = ResolveParameterValueForNModbus(holdingRegister[0], objParameter.DataType, DecimalValue, out float parameterValue);

                if (iReturn == (int)Status.NoError)
                {
                    objParameter.Value = parameterValue;
                }
                // The model-specific adjustment runs even if resolving failed, on whatever Value
                // the parameter already holds.
                setERCSpecificValue(PNU, ref objParameter);
            }
            catch (Exception)
            {
                iReturn = (int)Status.Error_MODBUSRead;
            }
            return iReturn;
        }
        /// <summary>
        /// Non-ALENUM values are signed 16-bit: 0xFF9C (65436) with Decimal 10 gives ((0xFF9C ^
        /// 0xFFFF) + 1) / 10 = 10, negated to -10, while 250 gives 25. ALENUM values are only
        /// divided. A Decimal of 0 follows float division and gives infinity.
        /// </summary>
        public static int ResolveParameterValueForNModbus(int value, string DataType, float DecimalValue, out float ParameterValue)
        {
            if (DataType.ToUpper() != "ALENUM")
            {
                if ((value & 0x8000) == 32768)
                {
                    ParameterValue = (value ^ 0xFFFF);
                    ParameterValue = ParameterValue + 1;
                    ParameterValue = -(ParameterValue / DecimalValue);
                }
                else
                {
                    ParameterValue = (value / DecimalValue);
                }
            }
            else
            {
                ParameterValue = (value / DecimalValue);
            }
            return (int)Status.NoError;
        }

        /// <summary>
        /// Returns the first call's result directly, because readParameterUsingNModbus turns its
        /// own exceptions into a return code. The recursion, capped at three attempts, runs only if
        /// an exception escapes that call.
        /// </summary>
        private int ReadWithRetry(IParameter Parameter, int attempt = 1)
        {
            int result;
            try
            {
                result = readParameterUsingNModbus(Parameter);
                return result;
            }
            catch
            {
            }
            if (attempt >= 3)
            {
                return (int)Status.Error_MODBUSRead; // failed after 3 attempts
            }

            // Recursive retry
            result = ReadWithRetry(Parameter, attempt + 1);
            return result;
        }
        /// <summary>
        /// Routes one parameter read. On serial, ERC21x PNUs 2011 and 2611 use device-information
        /// requests, EET goes through the common features, and everything else uses NModbus. On
        /// Bluetooth, those two PNUs are answered locally and the rest go to the Bluetooth object.
        /// ParameterValue holds the value text.
        /// </summary>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, List<int> PnuBucket, out string ParameterValue)
        {
            int iReturn = (int)ErrorCodes.Error_MODBUSRead;
            if (!mIsBleConnected)
            {
                objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

                ParameterValue = string.Empty;
                if (Parameter != null)
                {
                    Parameter.GetColumnValue("PNU", out int PNUNumber);
                    // PNU 2011 is answered with the model number from the device-information
                    // request instead of a register read.
                    if (PNUNumber == 2011 && mName0.ToUpper() == "ERC21X")
                    {
                        iReturn = readERCCodeNumber(Parameter);
                    }
                    else if (PNUNumber == 2611 && mName0.ToUpper() == "ERC21X")
                    {
                        iReturn = readERCDatabaseNumber(Parameter);
                    }
                    else
                    {
                        // EET reads use the common features with the caller's PNU bucket, which
                        // receives the serial object, the communication object and the slave
                        // address directly.
                        if (mName0.ToUpper() == "EET")
                        {
                            ConnectedDeviceInfo connectedDeviceInfo = new ConnectedDeviceInfo()
                            {
                                Name0 = mName0,
                                Name1 = mName1,
                                Name2 = mName2,
                                Name3 = mName3,
                                Name4 = mName4,
                                Name5 = mName5
                            };
                            mCommonFeatureERC.InitForCommonFeatures(connectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);
                            iReturn = mCommonFeatureERC.ReadInstData(ref ParameterCollection, Parameter, objIRS232ModbusRTU, mCommObject, mVariable.mDeviceAddress, mLogFile, PnuBucket, out ParameterValue);

                        }
                        else
                        {
                            iReturn = ReadWithRetry(Parameter);
                        }
                        if (iReturn == (int)Status.NoError)
                        {
                            // The text value is taken before readERCSWVersion can replace the
                            // parameter's Value with 5.01, so the two can differ.
                            ParameterValue = Parameter.Value.ToString();
                            readERCSWVersion(PNUNumber, Parameter);
                        }
                        else
                        {
                            // Every failure code is replaced by Error_MODBUSRead and logged
                            // together with the PNU.
                            iReturn = (int)ErrorCodes.Error_MODBUSRead;
                            // log this message in the log file
                            mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request03 failed in ERCConfigurationMgr.cs, ReadInstData() Method" + Convert.ToString(PNUNumber));
                        }
                    }
                }
            }
            else
            {
                // The Bluetooth path needs a non-null Parameter; it is dereferenced without the
                // serial path's null check.
                Parameter.GetColumnValue("PNU", out int PNUNumber);
                if (PNUNumber == 2611 && mName0.ToUpper() == "ERC21X")
                {
                    // The database version is not read over Bluetooth and is reported as "0".
                    ParameterValue = "0";
                    iReturn = (int)Status.NoError;
                }
                else if (PNUNumber == 2011 && mName0.ToUpper() == "ERC21X")
                {
                    // The code number is taken from characters 4–7 of mName3, so "XXXX1234" gives
                    // 1234. mName3 must hold at least eight characters.
                    string codenumber = mName3.Substring(4, 4);
                    Parameter.Value = float.Parse(codenumber);
                    ParameterValue = codenumber;
                    iReturn = (int)Status.NoError;
                }
                else
                {
                    iReturn = mBleObject.BleReadInstData(ref ParameterCollection, ref Parameter, mLogFile, out ParameterValue);
                }
                setERCSpecificValue(PNUNumber, ref Parameter);

            }
            return iReturn;
        }

        //setting the values for the ListView
        /// <summary>
        /// updates the values for values for listview wrt to 2610,10023
        /// </summary>
        private void setERCSpecificValue(int PNUNumber, ref IParameter IPARAMETER)
        {
            // ERC11x PNU 2610 keeps only the low four bits, so a raw 0x35 (53) becomes 5.
            if (PNUNumber == 2610 && mName0.ToUpper() == "ERC11X")
            {
                //As only few bits needs to be read 
                float fValue = Convert.ToInt32(IPARAMETER.Value) & 0x000F;

                //Set SW version read by PNU 2610
                IPARAMETER.Value = fValue;
            }
            else if (PNUNumber == 10023 && mName0.ToUpper() == "EET")
            {
                // For EET PNU 10023 the raw value is capped at 3800 and turned into a percentage
                // of the remainder: 1900 gives (1 − 1900/3800) × 100 = 50, 0 gives 100, and 3800
                // or more gives 0.
                int value = Convert.ToInt32(IPARAMETER.Value);
                float Result = 0.0f;

                Result = Convert.ToSingle(value);
                int constValue = 3800;
                if (Result > constValue)
                {
                    Result = constValue;
                }

                int dvalue = Convert.ToInt32((1 - (Result / constValue)) * 100);

                IPARAMETER.Value = dvalue;
            }
        }

        /// <summary>
        /// To check the existance of ERC hardware on the currently opened port.
        /// </summary>
        /// <param name="RESPONSEINFO"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        private int GetERCInformation(string CommPort, string ProductType, out ResponseInfo RESPONSEINFO)
        {
            // Opens the port at 19200 baud, 8 data bits, even parity and one stop bit if it is not
            // already open, then reads the device information with Request6A function 4. A device
            // that reports zero relays is asked about through a modal dialog, and cancelling it
            // returns Error_Generic.
            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            RESPONSEINFO = null;
            int iReturn;

            if (!objIRS232ModbusRTU.IsOpen())
            {
                iReturn = objIRS232ModbusRTU.Init(CommPort, 19200, Parity.Even, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);

                if (iReturn == (int)Status.NoError)
                {
                    // Registers the device key only when this call initialised the port; a port
                    // that was already open stays registered as before.
                    objIRS232ModbusRTU.Register(mVariable.mDeviceKey);
                }
            }
            // Without a data access manager Error_DataAccess is returned, even if the port was
            // just opened.
            if (mDAMgr != null)
            {
                iReturn = objIRS232ModbusRTU.Request6A(mVariable.mDeviceAddress, 4, 0, out RESPONSEINFO);

                if ((iReturn == (int)Status.NoError) && (RESPONSEINFO.NumberofRelays == 0))
                {
                    var objDeviceType = new DeviceType(ProductType, CommPort);
                    // ShowDialog blocks the calling thread until the user picks the relay count.
                    objDeviceType.ShowDialog();

                    if (objDeviceType.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        RESPONSEINFO.NumberofRelays = objDeviceType.returnval;
                    }
                    else
                    {
                        iReturn = (int)Status.Error_Generic;
                    }
                }
            }
            else
            {
                iReturn = (int)Status.Error_DataAccess;
            }
            return iReturn;
        }

        /// <summary>
        /// To load the device specific images in the given instance of TabbedTreeView control.
        /// </summary>
        /// <param name="ImageList"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int LoadImage(out object ImageList)
        {
            // Loads this assembly's DLL from the executing directory by name and instantiates each
            // type assignable to ImageList. The out value stays null; the return code becomes
            // NoError once such a type has been created.
            int iReturn = (int)Status.Error_Generic;
            ImageList = null;

            string originalassemblyname = Assembly.GetExecutingAssembly().GetName().Name;

            if (!string.IsNullOrEmpty(originalassemblyname))
            {
                foreach (Type type in Assembly.LoadFrom(assemblyFile: Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), originalassemblyname + ".dll")).GetTypes())
                {
                    if (typeof(System.Windows.Forms.ImageList).IsAssignableFrom(type))
                    {
                        _ = (System.Windows.Forms.UserControl)Activator.CreateInstance(type);
                        iReturn = (int)Status.NoError;
                    }
                }
            }
            else
            {
                iReturn = (int)Status.Error_InvalidAssembly;
            }
            return iReturn;
        }

        /// <summary>
        /// To check the actual type of the controller connected
        /// to the .PC by comparing with the currently running instance of the controller.
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="DeviceType"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            // Identifies the device on a serial port and fills mName1–mName5 from it. It builds
            // the NModbus master used later for PNU reads and writes, and returns a slash-joined
            // DeviceType string. The port must be closed when this is called: an already open port
            // returns Error_MODBUSInit without reading anything.
            int iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS;
            string productType = string.Empty;
            string OrderNumber = string.Empty;
            string ApplicationType = string.Empty;
            string modelNumber = string.Empty;
            byte VSCType = 0;

            mVariable.mCommName = CommName;
            mVariable.mProtocolName = ProtocolName;
            mVariable.mCommPort = CommPort;

            // Any other communication name leaves every field untouched and returns
            // PARAM_UNSUCCESS.
            if (mVariable.mCommName == "RS232ModbusRTU")
            {
                objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

                ResponseInfo objResponseInfo = null;
                if (!objIRS232ModbusRTU.IsOpen())
                {
                    iReturn = objIRS232ModbusRTU.Init(CommPort, 19200, Parity.Even, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);
                    if (iReturn == (int)Status.NoError)
                    {
                        objIRS232ModbusRTU.Register(mName0 + mVariable.mCommPort);

                        if (mDAMgr != null)
                        {
                            // The master wraps the same serial port the request object opened,
                            // with read and write timeouts of 2000 ms and 1000 ms and five
                            // transport retries.
                            objSerialPort = objIRS232ModbusRTU.GetSerialPort();

                            master = ModbusSerialMaster.CreateRtu(objSerialPort);
                            objSerialPort.ReadTimeout = 2000;
                            objSerialPort.WriteTimeout = 1000;
                            master.Transport.ReadTimeout = 2000;
                            master.Transport.WriteTimeout = 1000;
                            master.Transport.Retries = 5;

                            // The first information request. An order number low of "0000" is
                            // treated as a failed read.
                            iReturn = objIRS232ModbusRTU.Request2B(mVariable.mDeviceAddress, 3588, 128, out objResponseInfo);

                            if (objResponseInfo != null)
                            {
                                if (objResponseInfo.OrderNumberLow == "0000")
                                {
                                    iReturn = (int)Status.Error_MODBUSRead;
                                }

                                if (iReturn == (int)Status.NoError && objResponseInfo != null)
                                {
                                    // A firmware version of exactly 0.00 in this response selects
                                    // the full register-by-register identification below. Any
                                    // other version leaves mName1 alone and relies on the fallback
                                    // block after it.
                                    if (objResponseInfo.FWVersion == 0.00)
                                    {
                                        productType = objResponseInfo.ProductType;

                                        VSCType = objResponseInfo.VSCType;

                                        //To identify the valid ERC or not, Function ReadingDeviceInformation also use
                                        iReturn = GetERCInformation(CommPort, objResponseInfo.ProductType, out objResponseInfo);

                                        if (iReturn == (int)Status.NoError)
                                        {
                                            ////Address 3588
                                            string sRelayValue = string.Empty;

                                            // ERC11x variants take their letter from the relay
                                            // count, and VSC type 55 adds " VSC", so 4 relays with
                                            // VSC give "D VSC".
                                            if (mName0.ToUpper() == "ERC11X")
                                            {
                                                if (objResponseInfo.NumberofRelays == 1)
                                                {
                                                    sRelayValue = "A";
                                                }
                                                else if (objResponseInfo.NumberofRelays == 2)
                                                {
                                                    sRelayValue = "B";
                                                }
                                                else if (objResponseInfo.NumberofRelays == 3)
                                                {
                                                    sRelayValue = "C";
                                                }
                                                else if (objResponseInfo.NumberofRelays == 4)
                                                {
                                                    sRelayValue = "D";
                                                }

                                                if (VSCType == 55)
                                                {
                                                    sRelayValue += " VSC";
                                                }
                                            }

                                            if (mName0.ToUpper() == "ERC21X")
                                            {


                                                // The model number is padded to four digits, so 42
                                                // becomes "0042".
                                                modelNumber = objResponseInfo.ModelNumber.ToString("0000");

                                                //Address 2077
                                                iReturn = objIRS232ModbusRTU.Request03(mVariable.mDeviceAddress, mVariable.mApplicationId, 1, out objResponseInfo);

                                                if (mName0.ToUpper() == "ERC21X")
                                                {

                                                    if (iReturn == (int)Status.NoError)
                                                    {
                                                        float nRegVal;
                                                        if ((objResponseInfo.registerValue[0] & 0x8000) == 32768)
                                                        {
                                                            nRegVal = (objResponseInfo.registerValue[0] ^ 0xFFFF);
                                                            nRegVal++;
                                                            nRegVal = -nRegVal;
                                                        }
                                                        else
                                                        {
                                                            nRegVal = objResponseInfo.registerValue[0];
                                                        }
                                                        // GEM mode is identified by the code number,
                                                        // other applications by the value of PNU 2077
                                                        if (modelNumber == "3267")
                                                        {
                                                            ApplicationType = "GEM";
                                                        }
                                                        else
                                                        {//for App2 and onwards
                                                            ApplicationType = "App" + nRegVal.ToString();
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //Setting up application type to 0
                                                ApplicationType = "0";
                                            }

                                            // Request2B for 3586 returns the order number prefix
                                            // in its ProductType field.
                                            iReturn = objIRS232ModbusRTU.Request2B(mVariable.mDeviceAddress, 3586, 0, out objResponseInfo);
                                            if (iReturn == (int)Status.NoError)
                                            {
                                                OrderNumber = objResponseInfo.ProductType;

                                                if (mName0.ToUpper() != "ERC21X")
                                                {
                                                    //Order Number Low Reading
                                                    System.Threading.Thread.Sleep(300);

                                                    iReturn = objIRS232ModbusRTU.Request03(mVariable.mDeviceAddress, mVariable.mONLPNU, 1, out objResponseInfo);

                                                    if (iReturn == (int)Status.NoError)
                                                    {
                                                        float nRegVal;
                                                        if ((objResponseInfo.registerValue[0] & 0x8000) == 32768)
                                                        {
                                                            nRegVal = (objResponseInfo.registerValue[0] ^ 0xFFFF);
                                                            nRegVal++;
                                                            nRegVal = -nRegVal;
                                                        }
                                                        else
                                                        {
                                                            nRegVal = objResponseInfo.registerValue[0];
                                                        }
                                                        // The signed order-number-low register is padded to
                                                        // four digits and appended, so a prefix "XXXX" and a
                                                        // register value 1234 give "XXXX1234".
                                                        OrderNumber += nRegVal.ToString("0000");

                                                        if (mName0.ToUpper() == "EET" || mName0.ToUpper() == "ERC11X")
                                                        {
                                                            ApplicationType = OrderNumber;
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    // ERC21x order numbers use the model number read
                                                    // earlier instead of a register.
                                                    OrderNumber += modelNumber;
                                                }
                                                System.Threading.Thread.Sleep(300);

                                                // EET always reads its firmware from PNU 2003; other
                                                // devices use mFWPNU, which Init sets only for
                                                // ERC21x.
                                                iReturn = objIRS232ModbusRTU.Request03(mVariable.mDeviceAddress, mName0 == "EET" ? 2003 : mVariable.mFWPNU, 1, out objResponseInfo);

                                                if (iReturn == (int)Status.NoError)
                                                {
                                                    float nRegVal;
                                                    if ((objResponseInfo.registerValue[0] & 0x8000) == 32768)
                                                    {
                                                        nRegVal = (objResponseInfo.registerValue[0] ^ 0xFFFF);
                                                        nRegVal++;
                                                        nRegVal = -nRegVal;
                                                    }
                                                    else
                                                    {
                                                        nRegVal = objResponseInfo.registerValue[0];
                                                    }
                                                    if (mName0.ToUpper() == "ERC21X")
                                                    {
                                                        // For ERC21x, listed code numbers are forced to the
                                                        // raw value 501 (5.01). After dividing by 100, a GEM
                                                        // device shows 9.13 unless it reported exactly 9.14,
                                                        // so a raw 800 becomes 9.13.
                                                        if (mERC21xPremaintainanceCodeNumberList.Contains(OrderNumber))
                                                        {
                                                            nRegVal = 501;
                                                        }
                                                        nRegVal /= 100;
                                                        if (ApplicationType == "GEM" && nRegVal != 9.14f)
                                                        {
                                                            nRegVal = 9.13f;
                                                        }
                                                    }
                                                    else
                                                    { nRegVal /= 100; }

                                                    // The version is formatted with two decimals in the
                                                    // current culture, and a comma separator is turned
                                                    // into a dot, so 1.02 always becomes "1.02".
                                                    string nverVal = nRegVal.ToString("0.00").Replace(",", ".");

                                                    // mName2 and mName3 both receive the order number,
                                                    // mName4 the version text, and mName5 the fixed
                                                    // "PV--".
                                                    mName1 = productType + sRelayValue;
                                                    mName2 = OrderNumber;
                                                    mName3 = OrderNumber;
                                                    mName4 = nverVal;
                                                    mName5 = "PV--";

                                                    // EET product types without a space get one at index
                                                    // 4, so "EETc11" becomes "EETc 11", matching the
                                                    // names in parameterMapping.
                                                    if (mName0 == "EET" && !mName1.Contains(" "))
                                                    {
                                                        // Adding empty space to EET ProductType
                                                        mName1 = mName1.Insert(4, " ");
                                                    }

                                                    string productName;

                                                    // ERC11 and ERC21 types shorten to five characters
                                                    // plus "x", so "ERC112D" gives "ERC11x"; others keep
                                                    // three, so "EETc 11" gives "EET".
                                                    if (productType.Contains("ERC11") || productType.Contains("ERC21"))
                                                    {
                                                        productName = productType.Substring(0, 5) + "x";
                                                    }
                                                    else
                                                    {
                                                        productName = productType.Substring(0, 3);
                                                    }

                                                    // The comparison with mName0 is case-sensitive. On a
                                                    // mismatch PARAM_UNSUCCESS is returned, but the
                                                    // names set above keep their new values.
                                                    if (productName == mName0)
                                                    {

                                                        // DeviceType format:
                                                        // family/model/comm/protocol/port/order/order/version.
                                                        DeviceType = productName + "/" + mName1 + "/" + CommName + "/" +
                                                                     ProtocolName + "/" + CommPort + "/" + mName2 + "/" + OrderNumber + "/" + nverVal;
                                                    }
                                                    else
                                                    {
                                                        iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (objResponseInfo != null)
                                {
                                    // Runs when the full identification left mName1 empty and the
                                    // product is not MPK or EKC. The names then come straight from
                                    // the first response.
                                    if (iReturn == (int)Status.NoError && string.IsNullOrEmpty(mName1) && !objResponseInfo.ProductType.Contains("MPK") && !objResponseInfo.ProductType.Contains("EKC"))
                                    {
                                        //in platform product name we no need to append any text. Directly we can take variant details from the controller
                                        string sDeviceVariant = string.Empty;
                                        // An unknown relay count leaves the variant null, and
                                        // concatenating null adds nothing, so mName1 is then just
                                        // the product type.
                                        mDeviceVariant.TryGetValue(objResponseInfo.NumberofRelays, out sDeviceVariant);
                                        mName1 = objResponseInfo.ProductType + sDeviceVariant;

                                        // The family name in mName0 is derived from mName1 and
                                        // passed to the serial object, so later requests use the
                                        // corrected family.
                                        if (mName1.Contains("ERC21"))
                                        {
                                            mName0 = "ERC21x";
                                        }
                                        else if (mName1.Contains("ERC11"))
                                        {
                                            mName0 = "ERC11x";
                                        }
                                        else if (mName1.Contains("EET"))
                                        {
                                            mName0 = "EET";
                                        }
                                        objIRS232ModbusRTU.SetName0(mName0);

                                        mName2 = objResponseInfo.OrderNumberHigh + objResponseInfo.OrderNumberLow;
                                        mName3 = objResponseInfo.OrderNumberHigh + objResponseInfo.OrderNumberLow;
                                        // The firmware version is formatted the same way as in the
                                        // full path: two decimals with a dot separator.
                                        string sFWVersion = objResponseInfo.FWVersion.ToString("0.00").Replace(",", ".");
                                        mName4 = sFWVersion;

                                        DeviceType = mName0 + "/" + mName1 + "/" + CommName + "/" +
                                         ProtocolName + "/" + CommPort + "/" + mName2 + "/" + mName3 + "/" + mName4;
                                    }
                                    else if (mName0.ToUpper() != "MPK" && objResponseInfo.ProductType.Contains("MPK"))
                                    {
                                        iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS_MPK; //Value for Showing MPK controller not supported message.
                                    }
                                    else if (objResponseInfo.ProductType.Contains("EKC"))
                                    {
                                        iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS_MPK; //Value for Showing EKC controller not supported message.
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No data access manager means no identification, but the port stays
                            // open and registered.
                            iReturn = (int)Status.Error_DataAccess;
                        }
                    }
                }
                else
                {
                    iReturn = (int)ErrorCodes.Error_MODBUSInit;
                }
            }
            return iReturn;

        }

        /// <summary>
        /// Sets "B;" only for a two-entry enum where an entry contains "yes" or "off"
        /// (case-insensitive), so "0:No,1:Yes" gives B and "0:A,1:B,2:C" gives I.
        /// </summary>
        private void isBool(string enums, out string dataType)
        {
            dataType = "I;";
            string[] enumParts = enums.Split(',');
            if (enumParts.Length == 2)
            {
                for (int i = 0; i < enumParts.Length; i++)
                {
                    if (enumParts[i].ToLower().IndexOf("yes") != -1 || enumParts[i].ToLower().IndexOf("off") != -1)
                    {
                        dataType = "B;";
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// To export the device and device specific configurations to the given path
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <param name="DestinationPath"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>

        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            // Exports the collection as an .erc device file: the [INFO] header, one [PNU] row per
            // writable parameter, then the [GROUP] table. The destination's directory must exist
            // and the collection must be non-empty; otherwise Error_Generic is returned and
            // nothing is written.
            int iReturn = (int)Status.Error_Generic;
            if (!string.IsNullOrEmpty(DestinationPath) && Directory.Exists(Path.GetDirectoryName(DestinationPath)) &&
                 ParameterCollection != null && ParameterCollection.Count > 0)
            {
                // The order number low parameter supplies the model number line of the header, so
                // the collection must contain PNU 2011.
                getOrderNumnberLowParameter(ParameterCollection, out IParameter onLParameter);

                float version;
                // The database version for mName1 is parsed with the invariant culture; ERC11x
                // converts it further while the header is built.
                version = float.Parse(mProductConfig.getDBVersion(mName1), CultureInfo.InvariantCulture);

                // Both buffers are fields, so clearing them here keeps earlier exports out of this
                // file.
                sb.Clear();
                sbAcess.Clear();
                //setting Header[INFO] section
                getERCHeaderInformation(ParameterCollection, version, onLParameter);
                //setting [PNU]-Data collection
                addingPrameterDetails(ParameterCollection);
                //writing all the collection to the destination file
                writingParameterDetailsToFile(DestinationPath);

                iReturn = (int)Status.NoError;
            }
            return iReturn;
        }

        /// <summary>
        /// Appends the 18-line group table ending in [EOF], then writes both buffers with
        /// Encoding.Default. GetDeviceFileModel relies on this count when it skips the last 18
        /// lines of a file.
        /// </summary>
        public void writingParameterDetailsToFile(string DestinationPath)
        {
            //setting group details
            sbAcess.AppendLine("[GROUP]")
                  .AppendLine("#Grpnr;Text")
                  .AppendLine("00;")
                  .AppendLine("01;Thermostat control")
                  .AppendLine("02;")
                  .AppendLine("03;Compressor control")
                  .AppendLine("04;Defrost control")
                  .AppendLine("05;")
                  .AppendLine("06;")
                  .AppendLine("07;")
                  .AppendLine("08;")
                  .AppendLine("09;Alarm settings")
                  .AppendLine("10;")
                  .AppendLine("11;Miscellaneous")
                  .AppendLine("12;Service")
                  .AppendLine("13;Alarm destinations")
                  .AppendLine("14;For DORREVIA only")
                  .AppendLine("[EOF]");

            // sb and sbAcess are fields that are cleared at the start of each export.
            sb.Append(sbAcess);
            //writing all the collection to the destination file
            File.WriteAllText(DestinationPath, sb.ToString(), Encoding.Default);
        }
        /// <summary>
        /// Finds the parameter whose PNU column is "2011". If its value is 0, it takes characters
        /// 4–7 of mName3, so "XXXX1234" gives 1234.
        /// </summary>
        public void getOrderNumnberLowParameter(Dictionary<string, IParameter> ParameterCollection, out IParameter onLParameter)
        {
            onLParameter = ParameterCollection.Values.FirstOrDefault(x => (x.ParameterDataRow["PNU"].ToString()) == "2011");

            if (onLParameter != null && onLParameter.Value == 0)
            {
                string codenumber = mName3.Substring(4, 4);
                onLParameter.Value = float.Parse(codenumber);
            }
        }
        /// <summary>
        /// Reads the version's hundredths as a hexadecimal number and interprets the hex digits as
        /// decimal: 0.5 → 50 → "32" → 0.32. A result such as 1.25 → 125 → "7D" does not parse and
        /// becomes 0, so the last opened .erc version is used instead.
        /// </summary>
        public float getVersionNumberForERC(float version)
        {
            string temp;
            version *= 100;

            temp = ((int)version).ToString("X");
            try
            {
                version = float.Parse(temp) / 100.0f;
            }
            catch
            {
                version = 0.0f;
            }

            if (version.ToString() == "0")
            {
                version = float.Parse(mdotercSWVersion[1]);
            }
            return version;
        }
        /// <summary>
        /// ERC11x headers use the hex-converted version, ERC21x headers re-read the database
        /// version, and other families keep the value passed in. The Time line holds fixed text
        /// followed by mName0, mName1, mName4 and mName5.
        /// </summary>
        public void getERCHeaderInformation(Dictionary<string, IParameter> ParameterCollection, float version, IParameter onLParameter)
        {


            if (mName0.ToUpper() == "ERC11X")
            {
                version = getVersionNumberForERC(version);
            }
            else if (mName0.ToUpper() == "ERC21X")
            {
                version = float.Parse(mProductConfig.getDBVersion(mName1), CultureInfo.InvariantCulture);
            }
            // onLParameter must not be null, because its Value fills the model number line.
            sb.Append("[INFO]")
                .AppendLine()
                .Append("Software version:" + version.ToString().Replace(',', '.'))
                .AppendLine()
                .Append("Model number:" + onLParameter.Value.ToString())
                .AppendLine()
                .Append($"Time:02:02 02-02-02,{mName0},{mName1},{mName4},{mName5}")
                .AppendLine()
                .Append("[PNU]");
            sb.AppendLine()
                .Append("#Grp;Pnu;Text;Value;Min;Max;Exp;Type;R/W;P/D")
                .AppendLine();
        }

        /// <summary>
        /// Writes one ';'-separated row per parameter whose ReadOnly column is not 1, 2 or 9. Float
        /// values and ranges are multiplied by the scale with exponent −1; integer and enum values
        /// are written as they are.
        /// </summary>
        public void addingPrameterDetails(Dictionary<string, IParameter> ParameterCollection)
        {
            string exponent;
            string dataType = string.Empty, val = string.Empty;
            foreach (IParameter parameter in ParameterCollection.Values)
            {
                parameter.GetColumnValue("Name", out string paramName);
                parameter.GetColumnValue("MenuCode", out string paramMenuCode);
                parameter.GetColumnValue("PNU", out string paramIndex);
                parameter.GetColumnValue("Min", out string paramMin);
                parameter.GetColumnValue("Max", out string paramMax);

                parameter.GetColumnValue("ReadOnly", out string readOnly);
                parameter.GetColumnValue("Decimal", out float scaleValue);

                parameter.GetColumnValue("VariableName", out string paramVariableName);

                // The PNU is written as the text from the column; the parse result is discarded.
                int.TryParse(paramIndex, out _);

                exponent = "0";
                if (!readOnly.Equals("1") && !readOnly.Equals("2") && !readOnly.Equals("9"))
                {
                    switch (parameter.DataType.ToUpper())
                    {
                        // Values 2.5, −5 and 50 with Decimal 10 are written as 25, −50 and 500,
                        // with exponent −1.
                        case "FLOAT":
                            {
                                //data type
                                dataType = "F;";

                                //reset value part
                                val = (parameter.Value * scaleValue).ToString();

                                //min max logic
                                float.TryParse(paramMin, NumberStyles.Float, CultureInfo.InvariantCulture, out float min);
                                paramMin = (min * scaleValue).ToString();

                                float.TryParse(paramMax, NumberStyles.Float, CultureInfo.InvariantCulture, out float max);
                                paramMax = (max * scaleValue).ToString();
                                exponent = "-1";
                            }
                            break;

                        // Non-ERC21x enums can become type B through isBool; ERC21x enums are
                        // always I.
                        case "ENUM":
                            {
                                val = parameter.Value.ToString();
                                //enum 
                                parameter.GetColumnValue("Enum", out string enumData);
                                dataType = "I;";
                                if (mName0.ToUpper() != "ERC21X")
                                {
                                    isBool(enumData, out dataType);
                                }
                                break;
                            }

                        case "INT":
                        case "ALENUM":
                            dataType = "I;";
                            val = parameter.Value.ToString();
                            break;

                        default:
                            break;
                    }
                    // The special PNU 32868 value substitution runs before the row is written.
                    setLandenixPNUValue(paramIndex, val, out val);

                    // A row reads group 0, PNU, menu code or "  A", value, min, max, exponent,
                    // type, "RW" and "P", for example "0;100;r01;25;-50;500;-1;F;RW;P".
                    sb.Append("0;").Append($"{paramIndex};");
                    addAccessParameterDetailsInFile(paramName, paramMenuCode);
                    sb.Append($"{val};").Append($"{paramMin};").Append($"{paramMax};").Append($"{exponent};").Append($"{dataType}");
                    sb.Append("RW" + ";P").AppendLine();
                }
            }
        }

        /// <summary>
        /// Writes the text column of a row: the menu code, stripped of characters outside printable
        /// ASCII and left-padded with '-' to three characters, so "d1" becomes "-d1". Access
        /// parameters of non-ERC21x devices get "  A" instead.
        /// </summary>
        public void addAccessParameterDetailsInFile(string paramName, string menucode)
        {
            //removing nonprinting data
            menucode = Regex.Replace(menucode.Trim(), @"[^\x20-\x7E]", "", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            menucode = menucode.PadLeft(3, '-');

            if (paramName.Contains("Access") || paramName.StartsWith("ACC_", StringComparison.OrdinalIgnoreCase))
            {
                if (mName0.ToUpper() != "ERC21X")
                {
                    sb.Append("  A;");
                    return;
                }
            }
            sb.Append($"{menucode};");
        }
        /// <summary>
        /// Writes value 32767 of PNU 32868 as "63", the same substitution SaveConfigurationAsXML
        /// makes.
        /// </summary>
        public void setLandenixPNUValue(string pnu, string paramValue, out string value)
        {
            value = paramValue;
            //HX value 32767 is stored as 63 in the device file
            if (pnu == "32868" && value == "32767")
            {
                value = "63";
            }
        }

        /// <summary>
        /// To connect to the device based on the given RS232ModbusRTU inputs
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="Devicekey"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a successful operation completion.
        /// </returns>

        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey)
        {
            // Opens and registers the port only if it is closed. A port that is already open
            // returns the initial PARAM_UNSUCCESS, and an Init failure returns
            // Error_CommunicationPortFailure.
            int iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS;

            mVariable.mCommName = CommName;
            mVariable.mProtocolName = ProtocolName;
            mVariable.mCommPort = CommPort;

            mVariable.mDeviceKey = Devicekey;

            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            if (!objIRS232ModbusRTU.IsOpen())
            {
                iReturn = objIRS232ModbusRTU.Init(CommPort, 19200, Parity.Even, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);

                if (iReturn == (int)Status.NoError)
                {
                    objIRS232ModbusRTU.Register(mVariable.mDeviceKey);
                }
                else
                {
                    iReturn = (int)ErrorCodes.Error_CommunicationPortFailure;
                }
            }
            return iReturn;
        }

        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            // The baud-rate overload always returns Error_Generic without touching the port.
            return (int)Status.Error_Generic;
        }

        /// <summary>
        /// Writes one holding register at PNU − 1 through the NModbus master. Negative values
        /// become their 16-bit two's complement in the default unchecked context, so −2 is sent as
        /// 65534. Any exception is logged and returned as Error_Generic.
        /// </summary>
        private int writeToController(int PNU, int parameterValue)
        {
            int iReturn;
            try
            {
                ushort startAddress = (ushort)(PNU - 1);
                ushort value = (ushort)parameterValue;

                byte slaveId = (byte)mVariable.mDeviceAddress;
                master.WriteSingleRegister(slaveId, startAddress, value);

                iReturn = (int)Status.NoError;
            }
            catch (Exception ex)
            {
                iReturn = (int)Status.Error_Generic;
                mLogFile.LogData(Constants.LOGFILE_PATH, "Exception in writeToController method of ERCConfiguration.cs: " + ex.Message);
            }
            return iReturn;
        }
        /// <summary>
        /// To write the currently loaded parameter value at a particular
        /// PNU to the ERC driver.
        /// </summary>
        /// <param name="IPARAMETER"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int WriteInstData(IParameter IPARAMETER)
        {
            // The fallback to mCommObject is skipped when the Bluetooth object reports a
            // connection; routing below uses mIsBleConnected instead.
            if (objIRS232ModbusRTU == null && !mBleObject.mIsBleConnected)
            {
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            }

            int iReturn;
            ResponseInfo objResponseInfo;
            if (IPARAMETER != null)
            {
                // The name, PNU and decimal scale must all be readable; the first column that
                // fails returns its own code and nothing is sent.
                iReturn = IPARAMETER.GetColumnValue("Name", out string name);
                if (iReturn == (int)Status.NoError)
                {
                    iReturn = IPARAMETER.GetColumnValue("PNU", out int PNUNumber);

                    if (iReturn == (int)Status.NoError)
                    {
                        iReturn = IPARAMETER.GetColumnValue("Decimal", out float scaleValue);
                        if (iReturn == (int)Status.NoError)
                        {

                            int value;
                            // Only an exact "Float" type is rounded: 2.46 with scale 10 gives 25,
                            // while other types truncate 24.6 to 24.
                            if (IPARAMETER.DataType == "Float")
                            {
                                value = (int)Math.Round((double)IPARAMETER.Value * scaleValue);
                            }
                            else
                            {
                                value = (int)((double)IPARAMETER.Value * scaleValue);
                            }

                            if (!mIsBleConnected)
                            {
                                // EET writes use Request06; every other serial write goes through
                                // the NModbus master, which must already exist.
                                if (mName0 == "EET" && objIRS232ModbusRTU != null)
                                {
                                    iReturn = objIRS232ModbusRTU.Request06(mVariable.mDeviceAddress, PNUNumber, value, out objResponseInfo);
                                }
                                else
                                {
                                    iReturn = writeToController(PNUNumber, value);
                                }
                            }
                            else
                            {
                                iReturn = mBleObject.WritePnuBle(mLogFile, PNUNumber, value);
                            }
                            // Every transport failure is logged with the name, PNU, value and
                            // code, then reported as Error_MODBUSWrite.
                            if (iReturn != (int)Status.NoError)
                            {
                                mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request06 failed in ERCConfiguration.cs, WriteInstData() Method" + name + "-" + Convert.ToString(PNUNumber) + "-" + Convert.ToString(value) + "-" + Convert.ToString(iReturn));
                                iReturn = (int)Status.Error_MODBUSWrite;
                            }
                        }
                    }
                }
            }
            else
            {
                iReturn = (int)ErrorCodes.Error_NoData;
            }

            return iReturn;
        }

        /// <summary>
        /// The ref parameter has the same name as the field and hides it, so every use of
        /// mParameterCollection here, including the final assignment, changes the caller's
        /// collection, not the shared field. Reads the device's chain of parameter descriptors and
        /// reconciles them with the collection: the rules below drop mismatched or unknown
        /// parameters, and new entries are created for descriptors the map lacks.
        /// </summary>
        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> mParameterCollection)
        {
            int iReturn;
            Dictionary<string, AutoReadProperties> dictParameterInfo = new Dictionary<string, AutoReadProperties>();

            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            // Register 6026 holds the PNU where the descriptor chain starts and ends.
            iReturn = objIRS232ModbusRTU.Request03(mVariable.mDeviceAddress, 6026, 1, out ResponseInfo objResponseInfo);

            if (iReturn == (int)Status.NoError)
            {
                int LastAccessPNUValue = 0;
                LastAccessPNUValue = objResponseInfo.registerValue[0];

                int nextPNUValue = LastAccessPNUValue;

                #region Validation and Parameter Creation Part

                // Each Request14 at next+1 returns one descriptor and the next PNU. The 10 ms
                // pause spaces the requests.
                do
                {
                    System.Threading.Thread.Sleep(10);
                    iReturn = objIRS232ModbusRTU.Request14(mVariable.mDeviceAddress, (nextPNUValue + 1), 1, out objResponseInfo);
                    if (objResponseInfo != null)
                    {
                        AutoReadProperties autoReadResponse = objResponseInfo.objAutoReadProperties;

                        // A PNU seen twice ends the walk, so a cycle that never returns to the
                        // start cannot loop forever.
                        if (dictParameterInfo.ContainsKey(autoReadResponse.PNUNumber.ToString()))
                        {
                            break;
                        }
                        else
                        {
                            dictParameterInfo.Add(autoReadResponse.PNUNumber.ToString(), autoReadResponse);

                            nextPNUValue = (int)objResponseInfo.objAutoReadProperties.NextPNUNumber;
                        }
                    }
                    else
                    {
                        // A null response ends the walk with Error_AutoReadNoResponse, and nothing
                        // is merged.
                        iReturn = (int)ErrorCodes.Error_AutoReadNoResponse;
                        break;
                    }
                }
                while (nextPNUValue != LastAccessPNUValue && objResponseInfo != null);

                if (iReturn == (int)Status.NoError)
                {
                    string keyValue = string.Empty;
                    // The map's key column name decides the key of each new parameter. If it
                    // cannot be read, nothing is merged and the walk's code is returned.
                    if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "KEY", "VALUE", out keyValue) == (int)Status.NoError)
                    {
                        AutoReadProperties tmpAutoReadProperties = null;
                        List<string> removeFromAutoParameterCollection = new List<string>();
                        foreach (string tPNUNumber in dictParameterInfo.Keys)
                        {
                            // Access descriptors with value 0 are dropped together with their base
                            // PNU (key − 32768), so 32868 with value 0 also removes "100".
                            if (Convert.ToInt64(tPNUNumber) > 32767)
                            {
                                dictParameterInfo.TryGetValue(tPNUNumber, out tmpAutoReadProperties);
                                if (tmpAutoReadProperties.Value == 0)
                                {
                                    removeFromAutoParameterCollection.Add(tPNUNumber);
                                    long tempPNUNumber = Convert.ToInt64(tPNUNumber) - 32768;
                                    removeFromAutoParameterCollection.Add(tempPNUNumber.ToString());
                                }
                            }
                        }
                        foreach (string pnuNumber in removeFromAutoParameterCollection)
                        {
                            dictParameterInfo.Remove(pnuNumber);
                        }
                        removeFromAutoParameterCollection.Clear();

                        for (int iteratorIndex = 0; iteratorIndex < mParameterCollection.Count; iteratorIndex++)
                        {
                            IParameter tmpIParameter = mParameterCollection.ElementAt(iteratorIndex).Value;
                            string paramIndex = mParameterCollection.ElementAt(iteratorIndex).Key;
                            string tmpPNUNumber = string.Empty;

                            tmpIParameter.GetColumnValue("PNU", out tmpPNUNumber);
                            List<string> availablePnuNumber = new List<string>();
                            if (dictParameterInfo.ContainsKey(tmpPNUNumber.ToString()))
                            {
                                AutoReadProperties autoReadProperties = null;
                                dictParameterInfo.TryGetValue(tmpPNUNumber, out autoReadProperties);

                                // An enum whose Max differs from the device's is removed from the
                                // collection. Its descriptor stays, marked ENUM, so it is
                                // recreated below with the device's range.
                                if (tmpIParameter.DataType.ToUpper() == "ENUM")
                                {
                                    // Data type mismatch
                                    tmpIParameter.GetColumnValue("Max", out float maxValue);

                                    if (autoReadProperties.MaxValue != maxValue)
                                    {
                                        autoReadProperties.DataType = tmpIParameter.DataType;

                                        //To update with the new PNU
                                        removeFromAutoParameterCollection.Add(paramIndex);
                                        long temp = Convert.ToInt64(tmpPNUNumber) + 32768;
                                        availablePnuNumber.Add(temp.ToString());
                                        continue;
                                    }
                                }
                                else if (availablePnuNumber.Contains(tmpPNUNumber) && tmpIParameter.DataType.ToUpper() != "BIT")
                                {
                                    // removing exiting pnu number which is already available in parameter collection for ERCs
                                    removeFromAutoParameterCollection.Add(paramIndex);
                                    continue;
                                }
                                //removing the parameters that needs to be skipped 
                                dictParameterInfo.Remove(tmpPNUNumber);
                            }
                            else
                            {
                                //if the parameter is not found within the range of auto read request.
                                //Hence we need to manually create an attribute in memory.
                                string tmpGroupName = string.Empty;
                                // ERC21x maps keep the group in "GrpCode", other maps in
                                // "GroupCode".
                                if (mName0.ToUpper() == "ERC21X"){
                                    tmpIParameter.GetColumnValue("GrpCode", out tmpGroupName);
                                }
                                else
                                {
                                    tmpIParameter.GetColumnValue("GroupCode", out tmpGroupName);
                                }
                                // Parameters the device did not report are kept only in the SER,
                                // STS and U-- groups; all others are removed.
                                if (tmpGroupName.ToUpper() != "SER" && tmpGroupName.ToUpper() != "STS" && tmpGroupName.ToUpper() != "U--")
                                {
                                    removeFromAutoParameterCollection.Add(paramIndex);
                                }
                                Console.WriteLine(tmpPNUNumber);
                            }
                        }
                        foreach (string paramInx in removeFromAutoParameterCollection)
                        {
                            mParameterCollection.Remove(paramInx);
                        }

                        #region Generate Default Parameters details for missing items in Map as per AutoRead Collection

                        int checkCount = 0;
                        int indexCount = 0;
                        Dictionary<string, IParameter> defaultParameterCollection = new Dictionary<string, IParameter>();
                        Dictionary<string, IParameter> newParameters = new Dictionary<string, IParameter>();

                        // The default list supplies template rows. It must hold at least as many
                        // entries as there are remaining descriptors, because each new parameter
                        // copies the row at the next index.
                        mDAMgr.GetParameterList(ref defaultParameterCollection);

                        Dictionary<string, AutoReadProperties>.KeyCollection dictAutoReadKeyCollection = dictParameterInfo.Keys;
                        foreach (String autoReadKeys in dictAutoReadKeyCollection)
                        {
                            IParameter iparameter = new Parameter();
                            iparameter.SetDataRow(defaultParameterCollection.ElementAt(indexCount++).Value.ParameterDataRow);

                            AutoReadProperties autoReadResponse = null;
                            dictParameterInfo.TryGetValue(autoReadKeys, out autoReadResponse);
                            checkCount++;

                            // The template's menu code and PNU are overwritten with the
                            // descriptor's values; later steps fill the other columns.
                            iparameter.ParameterDataRow["MenuCode"] = autoReadResponse.MnuCode;
                            iparameter.ParameterDataRow["PNU"] = autoReadKeys;

                            short unitKey;
                            // Scale codes 254 and 255 mean hundredths, so Decimal becomes 100; any
                            // other scale uses 1.
                            if (autoReadResponse.Scale == 255 || autoReadResponse.Scale == 254)
                            {
                                int scaleValue = 100;
                                iparameter.ParameterDataRow["Decimal"] = "100";
                                // Range and default go through the signed conversion: a min of
                                // 0xFFCE with scale 100 gives −(49 + 1)/100 = −0.5.
                                iparameter.ParameterDataRow["Min"] = ResolveParameterValue(autoReadResponse.MinValue, scaleValue);
                                iparameter.ParameterDataRow["Max"] = ResolveParameterValue(autoReadResponse.MaxValue, scaleValue);
                                iparameter.ParameterDataRow["DefaultValue"] = ResolveParameterValue(autoReadResponse.DefValue, scaleValue);
                                iparameter.Value = ResolveParameterValue(autoReadResponse.DefValue, scaleValue);
                            }
                            else
                            {
                                int scaleValue = 1;
                                iparameter.ParameterDataRow["Decimal"] = "1";
                                iparameter.ParameterDataRow["Min"] = ResolveParameterValue(autoReadResponse.MinValue, scaleValue);
                                iparameter.ParameterDataRow["Max"] = ResolveParameterValue(autoReadResponse.MaxValue, scaleValue);
                                iparameter.ParameterDataRow["DefaultValue"] = ResolveParameterValue(autoReadResponse.DefValue, scaleValue);
                                iparameter.Value = ResolveParameterValue(autoReadResponse.DefValue, scaleValue);
                            }

                            // Bit 0 of the descriptor's group byte marks a float parameter;
                            // otherwise it becomes a No/Yes enum below.
                            int isDataTypeFloat = autoReadResponse.Grp & 0x01;
                            if (isDataTypeFloat == 1)
                            {
                                iparameter.DataType = "Float";
                                iparameter.ParameterDataRow["Datatype"] = "Float";
                            }
                            // A unit code outside the table gives an empty unit.
                            unitKey = Convert.ToInt16(autoReadResponse.Unit);
                            iparameter.ParameterDataRow["Unit"] = resolveUnitForAutoParam(unitKey);
                            iparameter.ParameterDataRow["UnitConv"] = "";
                            iparameter.ParameterDataRow["Help"] = "Newly Added Parameter";

                            // DO NOT LOCALIZE
                            if (Convert.ToInt64(autoReadKeys) > 32768)
                            {
                                iparameter.ParameterDataRow["GroupCode"] = "Acc NPar";
                                if (mName0.ToUpper() == "ERC21X")
                                {
                                    iparameter.ParameterDataRow["GrpCode"] = "Acc NPar";
                                }
                                else
                                {
                                    iparameter.ParameterDataRow["GroupCode"] = "Acc NPar";
                                }
                                iparameter.ParameterDataRow["GroupName"] = "Access New Parameters";
                                iparameter.ParameterDataRow["GroupName_zh"] = "访问新的参数";
                                iparameter.DataType = "ALENUM";
                                iparameter.ParameterDataRow["Datatype"] = "ALENUM";
                                iparameter.ParameterDataRow["Enum"] = "0:--,1:WO,2:RO,3:RW";
                                iparameter.ParameterDataRow["Enum_zh"] = "0:--,1:WO,2:RO,3:RW";
                                // The base PNU is the access PNU minus 32768, so 32868 refers to
                                // 100.
                                long tmpAutoReadKey = Convert.ToInt64(autoReadKeys) - 32768;
                                AutoReadProperties autoReadResponseForTmpPnuNumber;
                                dictParameterInfo.TryGetValue(tmpAutoReadKey.ToString(), out autoReadResponseForTmpPnuNumber);

                                if (autoReadResponseForTmpPnuNumber != null)
                                {
                                    iparameter.ParameterDataRow["MenuCode"] = autoReadResponseForTmpPnuNumber.MnuCode;
                                    iparameter.ParameterDataRow["Name"] = "Access " + iparameter.ParameterDataRow["MenuCode"]?.ToString();
                                }
                                iparameter.ParameterDataRow["VariableName"] = iparameter.ParameterDataRow["Name"];
                            }
                            else
                            {
                                // DO NOT LOCALIZE
                                if (mName0.ToUpper() == "ERC21X")
                                {
                                    iparameter.ParameterDataRow["GrpCode"] = "NPar";
                                }
                                else
                                {
                                    iparameter.ParameterDataRow["GroupCode"] = "NPar";
                                }
                                iparameter.ParameterDataRow["GroupName"] = "New Parameters";
                                iparameter.ParameterDataRow["GroupName_zh"] = "新参数";
                                iparameter.ParameterDataRow["Name"] = iparameter.ParameterDataRow["MenuCode"];
                                iparameter.ParameterDataRow["VariableName"] = iparameter.ParameterDataRow["MenuCode"];
                            }
                            // Non-float parameters are given a No/Yes enum; the check below can
                            // replace it with a numeric range.
                            if (isDataTypeFloat != 1)
                            {
                                iparameter.DataType = "enum";
                                iparameter.ParameterDataRow["Datatype"] = "enum";
                                iparameter.ParameterDataRow["Enum"] = "0:No,1:Yes";
                            }

                            // Enums flagged during the Max comparison get an enum listing every
                            // value from min to max.
                            if (!string.IsNullOrEmpty(autoReadResponse.DataType) && autoReadResponse.DataType.ToUpper() == "ENUM")
                            {
                                iparameter.DataType = "enum";
                                iparameter.ParameterDataRow["Datatype"] = "enum";
                                iparameter.ParameterDataRow["Enum"] = resolveEnumValuesForAutoParam(autoReadResponse.MinValue, autoReadResponse.MaxValue);
                                iparameter.ParameterDataRow["Enum_zh"] = resolveEnumValuesForAutoParam(autoReadResponse.MinValue, autoReadResponse.MaxValue);
                            }

                            // Default values
                            iparameter.ParameterDataRow["ReadOnly"] = 0;
                            iparameter.ReadOnly = 0;

                            if (iparameter.ParameterDataRow.Table.Columns.Contains("IsAppRelation"))
                            {
                                iparameter.ParameterDataRow["IsAppRelation"] = "";
                            }
                            // Parameters whose key already exists are not added, so the merge
                            // below cannot meet duplicate keys.
                            if (!mParameterCollection.ContainsKey(iparameter.ParameterDataRow[keyValue].ToString()))
                            {
                                newParameters.Add(iparameter.ParameterDataRow[keyValue].ToString(), iparameter);
                            }
                        }
                        // Merging the non existing parameter details to ParameterCollection
                        newParameters = newParameters.Concat(mParameterCollection).ToDictionary(x => x.Key, x => x.Value);
                        mParameterCollection = newParameters;
                        #endregion

                    }
                }
                #endregion
            }
            else
            {
                iReturn = (int)ErrorCodes.Error_AutoReadRequestFailed;
            }
            return iReturn;
        }

        /// <summary>
        /// Lists each integer from min to max as "n:n", so 0 and 3 give "0:0,1:1,2:2,3:3". If min
        /// is not below max the result is empty.
        /// </summary>
        public string resolveEnumValuesForAutoParam(int minValue, int maxValue)
        {
            StringBuilder enumData = new StringBuilder();
            if (minValue < maxValue)
            {
                for (int tmpIndex = minValue; tmpIndex <= maxValue; tmpIndex++)
                {
                    string tmpComb = string.Concat(tmpIndex, ":", tmpIndex);
                    if (tmpIndex != maxValue)
                    {
                        tmpComb += ",";
                    }
                    enumData.Append(tmpComb);
                }
            }
            return enumData.ToString();
        }

        /// <summary>
        /// Looks up a positive unit code in the fixed table, so 1 gives "°C". Zero, negative and
        /// unknown codes give an empty string.
        /// </summary>
        public string resolveUnitForAutoParam(short unitKey)
        {
            string unit = "";
            if (unitKey > 0)
            {
                Dictionary<short, string> tmpAutoUnitCollection = mAutoUnitCollection.Value;

                if (tmpAutoUnitCollection.ContainsKey(unitKey))
                {
                    tmpAutoUnitCollection.TryGetValue(unitKey, out unit);
                }
            }
            return unit;
        }

        public Dictionary<short, string> GetUnitCollections()
        {
            return new Dictionary<short, string>()
            {
                {1,"°C"},
                {2,"K"},
                {3,"sec"},
                {4,"min"},
                {5,"hour"},
                {6,"Degree"},
                {7,"Cycles"},
                {8,"V"}
            };
        }

        /// <summary>
        /// Treats Value as signed 16-bit and divides it by the scale: 0xFFCE with scale 100 gives
        /// −0.5, and 250 with scale 10 gives 25. A scale of 0 returns 0.
        /// </summary>
        public float ResolveParameterValue(int Value, int ScaleValue)
        {
            float paramValue = 0.0f;
            if (ScaleValue != 0)
            {
                if ((Value & 32768) == 32768)
                {
                    paramValue = (Value ^ 0xFFFF);
                    paramValue++;
                    paramValue = -(paramValue / ScaleValue);
                }
                else
                {
                    paramValue = (float)Value / ScaleValue;
                }
            }
            return paramValue;
        }
        public bool checkPNUNumberExists()
        {
            // Always reports false.
            bool returnValue = false;
            return returnValue;
        }
        /// <summary>
        /// To write the value to the given controller to 
        /// store the current settings to the device EEprom.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int Write6BCommand(UInt32 value)
        {
            // Sends Request6B with the given value when a data access manager is present;
            // otherwise returns Error_DataAccess.
            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            int iReturn;
            if (mDAMgr != null)
            {
                iReturn = objIRS232ModbusRTU.Request6B(mVariable.mDeviceAddress, 0, value, out ResponseInfo objResponseInfo);
            }
            else
            {
                iReturn = (int)Status.Error_DataAccess;
            }
            return iReturn;
        }

        /// <summary>
        /// Get the given Controller specific extension and display names for showing in forlder selector tab
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Devicekey"></param>
        /// <param name="Dialogfilter"></param>
        /// <returns></returns>
        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            // ERC files are offered only for non-EET projects that have a device key; every branch
            // returns NoError.
            int iReturn;
            if (!string.IsNullOrEmpty(Projectinfo.DeviceKey) && Projectinfo.Name0.ToUpper() != "EET")
            {
                Dialogfilter = "XML File (*.xml)|*.xml|ERC File (*.erc)|*.erc";
                iReturn = (int)Status.NoError;
            }
            else
            {
                Dialogfilter = "XML File (*.xml)|*.xml";
                iReturn = (int)Status.NoError;
            }
            return iReturn;
        }

        /// <summary>
        /// To check if Parameter state is writable or Readony
        /// </summary>
        /// <param name="mParameterCollection"></param>
        /// <param name="Operation"></param>
        /// <param name="Devicekey"></param>
        /// <param name="ParametersToFactoryReset"></param>
        /// <returns>
        /// return 1 if successful
        /// </returns>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            // The parameter named mParameterCollection hides the field, so this works on the
            // caller's collection. Every parameter in it must be non-null.
            int iReturn = (int)Status.NoError;
            IParameter parameter = null;
            ParametersToFactoryReset = new Dictionary<string, IParameter>();
            // The exact "EET" test keeps writable parameters outside the lower-case "service"
            // group. Other families keep every parameter whose ReadOnly is neither 1 nor 9.
            if (mName0 == "EET")
            {
                foreach (string key in mParameterCollection.Keys)
                {
                    string groupname = string.Empty;
                    mParameterCollection.TryGetValue(key, out parameter);
                    parameter.GetColumnValue("GroupName", out groupname);

                    if (parameter.ReadOnly != 1 && groupname != "service")
                    {
                        ParametersToFactoryReset.Add(key, parameter);
                    }
                }

            }
            else
            {
                foreach (string key in mParameterCollection.Keys)
                {
                    string groupname = string.Empty;
                    mParameterCollection.TryGetValue(key, out parameter);
                    parameter.GetColumnValue("GroupName", out groupname);

                    if (parameter.ReadOnly != 1 && parameter.ReadOnly != 9)
                    {
                        ParametersToFactoryReset.Add(key, parameter);
                    }
                }
            }
            return iReturn;

        }

        /// <summary>
        /// To disable parameter programming mode.
        /// </summary>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int DisableParameterProgramming()
        {
            // Request6B with value 0 ends programming mode; the link must be present and a data
            // access manager set.
            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            int iReturn;
            ResponseInfo objResponseInfo = null;

            if (mDAMgr != null && objIRS232ModbusRTU != null)
            {
                iReturn = objIRS232ModbusRTU.Request6B(mVariable.mDeviceAddress, 0, 0, out objResponseInfo);
            }
            else
            {
                iReturn = (int)Status.Error_DataAccess;
            }
            return iReturn;
        }

        /// <summary>
        /// To check if the given project is compatible or not with the actual
        /// device connected to the PC.
        /// </summary>
        /// <param name="Projectinfo"></param>
        /// <param name="Controllerinfo"></param>
        /// <param name="Devicekey"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            // Only project information with both a family name and a device key is checked;
            // otherwise, and for MPK controllers, NoError is returned.
            int iReturn = (int)Status.NoError;
            if (!string.IsNullOrEmpty(Projectinfo.Name0) && !string.IsNullOrEmpty(Projectinfo.DeviceKey))
            {
                // Projects whose family name is exactly "ERC21X" use the code-number chain; every
                // other family compares order numbers.
                if (Controllerinfo.Name0 != "MPK" && Projectinfo.Name0 != "ERC21X")
                {
                    iReturn = checkIsProjectCompatibleForERC(Projectinfo, Controllerinfo, iReturn);
                }
                else if (Projectinfo.Name0 == "ERC21X" && Controllerinfo.Name0 != "MPK")
                {
                    iReturn = checkIsProjectCompatibleForERCWS(Projectinfo, Controllerinfo, iReturn);
                }

            }

            return iReturn;
        }

        /// <summary>
        /// The ERC21x chain requires non-empty Name0, Name1 and Name3 on both sides, then compares
        /// family, model, code number prefix, software version and platform version in that order.
        /// </summary>
        public int checkIsProjectCompatibleForERCWS(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (!string.IsNullOrEmpty(mProjectInfo.Name0) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name0) && !string.IsNullOrEmpty(mProjectInfo.Name1) &&
                        !string.IsNullOrEmpty(mConnectedDeviceInfo.Name1) && !string.IsNullOrEmpty(mProjectInfo.Name3) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name3))
            {
                result = checkERCWSName0Name1Name3Name4(mProjectInfo, mConnectedDeviceInfo, result);
            }
            else
            {
                result = (int)ErrorCodes.Error_NoData;
            }
            return result;
        }
        /// <summary>
        /// An empty controller family returns Error_UnSupportedValue, while an empty project family
        /// returns Error_NoData.
        /// </summary>
        public int checkIsProjectCompatibleForERC(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (!string.IsNullOrEmpty(mProjectInfo.Name0))
            {
                if (!string.IsNullOrEmpty(mConnectedDeviceInfo.Name0))
                {
                    result = checkName0Name1Name2Name4(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    result = (int)Status.Error_UnSupportedValue;
                }
            }
            else
            {
                result = (int)ErrorCodes.Error_NoData;
            }
            return result;
        }
        /// <summary>
        /// Each check method overwrites result on every path, so the value passed in never reaches
        /// the return.
        /// </summary>
        public int checkERCWSName0Name1Name3Name4(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name0.ToUpper() == mConnectedDeviceInfo.Name0.ToUpper())
            {
                result = checkERCWSName1Name3Name4(mProjectInfo, mConnectedDeviceInfo, result);
            }
            else
            {
                result = (int)Status.Error_UnSupportedValue;
            }
            return result;
        }
        public int checkERCWSName1Name3Name4(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name1.ToUpper() == mConnectedDeviceInfo.Name1.ToUpper())
            {
                result = checkERCWSName3Name4(mProjectInfo, mConnectedDeviceInfo, result);
            }
            else
            {
                result = (int)Status.Error_UnSupportedValue;
            }
            return result;
        }
        public int checkERCWSName3Name4(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            // The project's code number must have at least eight characters. Its first eight must
            // equal the controller's Name3, so "XXXX1234-ABC" matches "XXXX1234".
            if (mProjectInfo.Name3.Substring(0, 8) == mConnectedDeviceInfo.Name3)
            {

                if (!string.IsNullOrEmpty(mProjectInfo.Name4) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name4))
                {
                    result = checkName4Name5(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    result = (int)ErrorCodes.Error_NoData;
                }
            }
            else
            {
                result = (int)Status.Error_FromToMapIndicatorNotPresent;
            }
            return result;
        }
        /// <summary>
        /// The family names must match exactly and both models must be non-empty before the model
        /// comparison runs.
        /// </summary>
        public int checkName0Name1Name2Name4(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name0 == mConnectedDeviceInfo.Name0)
            {
                if (!string.IsNullOrEmpty(mProjectInfo.Name1) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name1))
                {
                    result = checkName1Name2Name4(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    result = (int)ErrorCodes.Error_NoData;
                }
            }
            else
            {
                result = (int)Status.Error_UnSupportedValue;
            }
            return result;
        }

        public int checkName1Name2Name4(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            // The model comparison ignores case; the order number comparison that follows is
            // exact.
            if (mProjectInfo.Name1.ToUpper() == mConnectedDeviceInfo.Name1.ToUpper())
            {
                if (!string.IsNullOrEmpty(mProjectInfo.Name2) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name2))
                {
                    result = checkName2Name4(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    result = (int)ErrorCodes.Error_NoData;
                }
            }
            else
            {
                result = (int)Status.Error_UnSupportedValue;
            }
            return result;
        }

        public int checkName2Name4(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            // A different order number returns Error_FromToMapIndicatorNotPresent, the same code
            // as a code-number mismatch in the ERC21x chain.
            if (mProjectInfo.Name2 == mConnectedDeviceInfo.Name2)
            {
                if (!string.IsNullOrEmpty(mProjectInfo.Name4) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name4))
                {
                    result = checkName4Name5(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    result = (int)ErrorCodes.Error_NoData;
                }
            }
            else
            {
                result = (int)Status.Error_FromToMapIndicatorNotPresent;
            }
            return result;
        }

        public int checkName4Name5(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            // A different software version returns Error_ControllerSoftwareNotCompatible, and both
            // platform versions must be non-empty to continue.
            if (mProjectInfo.Name4 == mConnectedDeviceInfo.Name4)
            {
                if (!string.IsNullOrEmpty(mProjectInfo.Name5) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name5))
                {
                    result = checkName5(mProjectInfo.Name5, mConnectedDeviceInfo.Name5, result);
                }
                else
                {
                    result = (int)ErrorCodes.Error_NoData;
                }
            }
            else
            {
                result = (int)Status.Error_ControllerSoftwareNotCompatible;
            }
            return result;
        }
        public int checkName5(string projectName5, string controllerName5, int result)
        {
            // EET accepts any platform version; other families need exact equality or get
            // Error_PltVersionMismatch.
            if (projectName5 == controllerName5 || mName0.ToUpper() == "EET")
            {
                result = (int)Status.NoError;
            }
            else
            {
                result = (int)Status.Error_PltVersionMismatch;
            }
            return result;
        }

        /// <summary>
        /// Enables parameter programming mode.
        /// </summary>
        /// <remarks></remarks>
        /// <returns></returns>
        public int EnableParameterProgramming()
        {
            // ERC21x devices enter programming by writing 1 to "Main switch", and ERC11x devices
            // by sending Request6A with function 3. Any other family returns Error_Generic.
            int iReturn = (int)Status.Error_Generic;
            IParameter parameter;
            //we have to write the same values in the controller for 21x
            if (mName0.ToUpper() == "ERC21X")
            {
                mParameterCollection.TryGetValue("Main switch", out parameter);
                if (parameter != null)
                {
                    // A copy is written, so the "Main switch" entry in the shared collection keeps
                    // its own value.
                    Parameter stopController = new Parameter(parameter);

                    stopController.Value = 1;
                    iReturn = WriteInstData(stopController);

                    if (iReturn != (int)Status.NoError)
                    {
                        iReturn = (int)Status.Error_Generic;
                    }
                }
            }
            else if (mName0.ToUpper() == "ERC11X")
            {
                // ERC11x opens and registers the port when needed, using the port stored by the
                // last identification or connect.
                objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

                ResponseInfo objResponseInfo = null;

                if (!objIRS232ModbusRTU.IsOpen())
                {
                    iReturn = objIRS232ModbusRTU.Init(mVariable.mCommPort, 19200, Parity.Even, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);

                    if (iReturn == (int)Status.NoError)
                    {
                        objIRS232ModbusRTU.Register(mVariable.mDeviceKey);
                    }
                }

                if (mDAMgr != null)
                {
                    iReturn = objIRS232ModbusRTU.Request6A(mVariable.mDeviceAddress, 3, 0, out objResponseInfo);
                }
                else
                {
                    iReturn = (int)Status.Error_DataAccess;
                }
            }
            return iReturn;
        }

        private string convertToOnOff(bool bitVaue)
        {
            string value = "Off";

            if (bitVaue == true)
            {
                value = "On";
            }
            return value;
        }

        /// <summary>
        /// BIT parameters report the bit at their BitPosition as "On" or "Off". ENUM parameters
        /// echo the input text but keep the Error_NoData code. The input must parse as an unsigned
        /// 16-bit number.
        /// </summary>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            int iReturn = (int)ErrorCodes.Error_NoData;
            OutputValue = "";
            BitArray ba = null;
            int MSB;
            int LSB;

            ushort parameterValue = Convert.ToUInt16(InputValue);


            MSB = parameterValue >> 8;
            LSB = parameterValue & 0xFF;

            if (IPARAMETER.DataType == "BIT")
            {

                string BitPos = "";
                IPARAMETER.GetColumnValue("BitPosition", out BitPos);
                // Bits 0–7 come from the low byte and bits 8–15 from the high byte. Input 258
                // (0x0102) has bits 1 and 8 set, so positions 1 and 8 give "On".
                ba = new BitArray(new byte[] { (byte)LSB, (byte)MSB });
                OutputValue = convertToOnOff(ba[int.Parse(BitPos)]);
                iReturn = (int)Status.NoError;
            }
            if (IPARAMETER.DataType.ToUpper() == "ENUM")
            {
                OutputValue = InputValue;
            }

            return iReturn;
        }

        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            int iReturn = (int)ErrorCodes.Error_NoData;
            int PNU = -1;
            ParameterKeys = null;

            // Only EET PNU 340 has dependent keys: the three relay switch parameters.
            if (mName0.ToUpper() == "EET")
            {
                PARAMETER.GetColumnValue("PNU", out PNU);
                if (PNU == 340)
                {
                    ParameterKeys = new string[] { "Relay 1 Switch", "Relay 2 Switch", "Relay 3 Switch" };
                    iReturn = (int)Status.NoError;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// To resolve the visibility rule for the giveen parameter and its value.
        /// </summary>
        /// <param name="ParameterKey"></param>
        /// <param name="Value"></param>
        /// <param name="PARAMETER"></param>
        /// <param name="WriteParameterCollection"></param>
        /// <param name="Rule"></param>
        /// <returns>
        /// This method enumerates user defined error values that indicates various failure cases,
        /// (+)ve integer to indicate a sucessful operation completion.
        /// </returns>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            Rule = null;
            // The rule is resolved from the shared collection and the pending writes; Value and
            // PARAMETER are not passed on.
            return mVisibilityRuleERC.GetParameterEDRule(ParameterKey, mParameterCollection, WriteParameterCollection, out Rule);
        }

        /// <summary>
        /// To get the parameters Connected device Info
        /// </summary>
        /// <returns>ConnectedDeviceInfo</returns>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            // Builds a new snapshot of the names and communication details, so later
            // identification does not change the returned object.
            ConnectedDeviceInfo objConnectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5,
                CommKey = mVariable.mCommKey,
                CommName = mVariable.mCommName,
                CommPort = mVariable.mCommPort,
                ProtocolName = mVariable.mProtocolName,
                DeviceKey = mVariable.mDeviceKey
            };
            return objConnectedDeviceInfo;
        }

        public string GetCommKey()
        {
            return mVariable.mCommKey;
        }

        /// <summary>
        /// Get the given dotERC Model Number.
        /// </summary>
        /// <remarks></remarks>
        /// <param name="DeviceFileName"></param>
        /// <param name="ModelNumber"></param>
        /// <param name="deviceFileInfo"></param>
        /// <returns></returns>
        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            // Reads an .erc file into deviceFileInfo (PNU to value) and names the model from its
            // software version. More than ten lines are required, and a duplicate PNU or a
            // malformed row returns ErrorDataOperation.
            int iReturn = (int)ParameterStatus.ErrorNoData;
            ModelNumber = string.Empty;

            // The caller's dictionary is always replaced, so an unreadable file returns it empty.
            deviceFileInfo = new Dictionary<string, float>();
            if (File.Exists(DeviceFileName))
            {
                FileInfo fi = new FileInfo(DeviceFileName);
                var fileSize = fi.Length;

                if (fileSize > 0)
                {
                    try
                    {
                        string[] dotErc = File.ReadAllLines(DeviceFileName);

                        if (dotErc.Count() > 10)
                        {
                            //To Check version  
                            string[] dotERCVersion = (dotErc[1].Split(':'));

                            // The last 18 lines are skipped, matching the [GROUP] table the
                            // exporter writes. Every other row from index 6 must have at least
                            // eight fields.
                            for (int it = 6; it < dotErc.Length - 18; it++)
                            {
                                string[] strItem = dotErc[it].Split(';');
                                float.TryParse(strItem[3], out float fItemValue);
                                if (strItem[7] == "F")
                                {
                                    fItemValue /= 100;
                                }
                                deviceFileInfo.Add(strItem[1], fItemValue);

                            }

                            //passing model number based on SW version
                            getModelNumber(dotERCVersion[1], out ModelNumber);

                            // Work around to distinguish the 112C or 112D by the HX parameter
                            if (ModelNumber == "ERC213" && deviceFileInfo.ContainsKey("32868"))
                            {
                                ModelNumber = "ERC112C";
                            }
                            else if (ModelNumber == "ERC214" && deviceFileInfo.ContainsKey("32868"))
                            {
                                ModelNumber = "ERC112D";
                            }

                            iReturn = (int)ParameterStatus.NoError;
                        }
                        else
                        {
                            iReturn = (int)ParameterStatus.ErrorNoData;
                        }
                    }
                    catch
                    {
                        iReturn = (int)ParameterStatus.ErrorDataOperation;
                    }
                }
            }

            return iReturn;

        }

        //Maps the software version of the device file to the model number
        private void getModelNumber(string SWVersion, out string ModelNumber)
        {
            // Skips the first character and takes up to four more, so " 5.03" gives "5.03" and
            // maps to "ERC112D VSC". Unknown versions give an empty model.
            string substringValue = SWVersion.Substring(1, Math.Min(4, SWVersion.Length - 1));
            switch (substringValue)
            {
                case "1.02":
                    ModelNumber = "ERC111A";
                    break;

                case "2.02":
                    ModelNumber = "ERC211";
                    break;

                case "4.02":
                    ModelNumber = "ERC213";
                    break;

                case "5.02":
                    ModelNumber = "ERC214";
                    break;

                case "5.03":
                    ModelNumber = "ERC112D VSC";
                    break;

                case "8.04":
                    ModelNumber = "ERC113C";
                    break;

                case "9.04":
                    ModelNumber = "ERC113D";
                    break;

                default:
                    ModelNumber = "";
                    break;
            }
        }

        /// <summary>
        /// To get the device info via UI
        /// </summary>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public int GetDeviceSpecificInfoViaUI()
        {
            int iReturn = (int)Status.Error_NoData;
            // mName3 must hold at least eight characters; the dialog opens with the fixed prefix
            // plus these four digits. The return is SUCCESS only when the user confirms.
            string codenumber = mName3.Substring(4, 4);

            if (!string.IsNullOrEmpty(codenumber))
            {
                UIONLInput objUIONLInput = new UIONLInput();
                objUIONLInput.CodeNumber = "080G" + codenumber;
                objUIONLInput.FileType = ".erc";
                objUIONLInput.ShowDialog();

                if (objUIONLInput.IsOK)
                {
                    mFullCodeNumber = objUIONLInput.FullCodeNumber;
                    iReturn = (int)Values.SUCCESS;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// To provide the user name to the underlying product configuration.
        /// </summary>
        /// <param name="UserName"></param>
        public void ChangeUser(string UserName)
        {
            // Later file opens read the user-specific parameter list for this name.
            mVariable.mUserName = UserName;
        }

        /// <summary>
        /// This function is Not Supported for ELECTRA
        /// </summary>
        /// <param name="TempParameterCollection"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedForERCException"></exception>
        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection)
        {
            // Not supported for this controller family.
            throw new NotImplementedForERCException();
        }

        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo)
        {
            int iRetValue = (int)Status.NoError;
            // SWVersion is added only when absent. PVVersion is written when it is absent, and
            // also overwritten whenever mName5 is non-empty.
            if (ProductSpecificInfo != null && !string.IsNullOrEmpty(Name1))
            {
                if (!ProductSpecificInfo.ContainsKey("SWVersion"))
                {
                    ProductSpecificInfo.Add("SWVersion", mName4);
                }

                if (!ProductSpecificInfo.ContainsKey("PVVersion") || !string.IsNullOrEmpty(mName5))
                {
                    ProductSpecificInfo["PVVersion"] = mName5;
                }
            }
            return iRetValue;
        }

        /// <summary>
        /// To get the controller baud rate.
        /// </summary>
        /// <param name="BaudRate"></param>
        /// <returns></returns>
        public int GetControllerBaudRate(ref int BaudRate)
        {
            // BaudRate is left unchanged.
            int iReturn = (int)Status.NoError;

            return iReturn;
        }

        /// <summary>
        /// This function helps to skip factory reset for some parameters
        /// </summary>
        /// <returns>0 for skip parameter, 1 for without skip parameter</returns>
        public int SkipFactoryResetParameters()
        {
            int iRval = (int)Status.Error_NoData;
            // For EET, every parameter in the "Service" group is made read-only, and NoError is
            // returned only if at least one was found. Other families return NoError without
            // changes.
            if (mName0 == "EET")
            {
                if (mParameterCollection.Count > 0)
                {
                    IParameter iParameter = null;
                    string groupName = string.Empty;

                    foreach (KeyValuePair<string, IParameter> item in mParameterCollection)
                    {
                        mParameterCollection.TryGetValue(item.Key, out iParameter);
                        if (iParameter != null)
                        {
                            iParameter.GetColumnValue("GroupName", out groupName);
                            if (groupName == "Service")
                            {
                                iParameter.ReadOnly = 1;
                                iRval = (int)Status.NoError;
                            }
                        }
                    }
                }
            }
            else
            {
                iRval = (int)Status.NoError;
            }
            return iRval;
        }

        /// <summary>
        /// This function helps to add factory reset parameters
        /// </summary>
        /// <returns>1 always</returns>
        public int AddFactoryResetParameters()
        {
            return (int)Status.NoError;
        }

        /// <summary>
        /// Unconditional names win: "ERC213" gives 6. "ERC112C" gives 1 only if mName4 equals
        /// fwVersion. Anything else gives −1.
        /// </summary>
        public void GetParameterValue(string Name1, string fwVersion, out int ParameterValue)
        {
            if (parameterMapping.ContainsKey(Name1))
            {
                ParameterValue = parameterMapping[Name1];
            }
            else if (fwVersionMapping.ContainsKey(Name1) && mName4 == fwVersion.ToString())
            {
                ParameterValue = fwVersionMapping[Name1];
            }
            else
            {
                ParameterValue = -1;
            }
        }

        private int checkDeviceVariantForBLE(ref int ParameterValue)
        {
            // Blocks until the Bluetooth information arrives, then accepts it only when its first
            // '/' field equals mName1, ignoring case.
            int iReturn = (int)Status.Error_NoData;
            string bleResult = string.Empty;
            Task.Run(async () =>
            {
                bleResult = await mBleObject.GetDeviceInformationDetails(mBleObject.selectedServiceDeviceInfo);
            }).Wait();

            if (!string.IsNullOrEmpty(bleResult) && bleResult.Split('/')[0].ToUpper() == mName1.ToUpper())
            {
                GetParameterValue(mName1, mName4, out ParameterValue);
                iReturn = (int)Status.NoError;
            }
            return iReturn;
        }

        /// <summary>
        /// Bluetooth sessions check the reported name; serial sessions repeat the identification
        /// reads to build the model name and version, then look up the variant. ParameterValue
        /// stays −1 when nothing matches.
        /// </summary>
        public int ReadDeviceVariant(out int ParameterValue)
        {
            ParameterValue = -1;
            if (mBleObject.mIsBleConnected)
            {
                return checkDeviceVariantForBLE(ref ParameterValue);
            }

            int iReturn = (int)PARAMETER_RETURN.PARAM_MODBUS_READ_FAILURE;
            objIRS232ModbusRTU = objIRS232ModbusRTU ?? ((IRS232ModbusRTU)mCommObject);

            ResponseInfo objResponseInfo = null;
            string productType = string.Empty;
            byte VSCType = 0;

            if (mDAMgr != null && objIRS232ModbusRTU != null)
            {
                // The same 3588 information request as identification, so the relay count and VSC
                // type are read the same way.
                iReturn = objIRS232ModbusRTU.Request2B(mVariable.mDeviceAddress, 3588, 128, out objResponseInfo);

                if (iReturn == (int)Status.NoError)
                {
                    productType = objResponseInfo.ProductType;
                    VSCType = objResponseInfo.VSCType;
                    iReturn = GetERCInformation(mVariable.mCommPort, objResponseInfo.ProductType, out objResponseInfo);
                    if (iReturn == (int)Status.NoError)
                    {

                        //Address 3588
                        string sRelayValue = string.Empty;

                        if (mName0.ToUpper() == "ERC11X")
                        {
                            if (objResponseInfo.NumberofRelays == 1)
                            {
                                sRelayValue = "A";
                            }
                            else if (objResponseInfo.NumberofRelays == 2)
                            {
                                sRelayValue = "B";
                            }
                            else if (objResponseInfo.NumberofRelays == 3)
                            {
                                sRelayValue = "C";
                            }
                            else if (objResponseInfo.NumberofRelays == 4)
                            {
                                sRelayValue = "D";
                            }

                            if (VSCType == 55)
                            {
                                sRelayValue += " VSC";
                            }
                        }

                        // EET reads its version from PNU 2003, and other families from mFWPNU.
                        iReturn = objIRS232ModbusRTU.Request03(mVariable.mDeviceAddress, mName0 != "EET" ? mVariable.mFWPNU : 2003, 1, out objResponseInfo);
                        if (iReturn == (int)Status.NoError)
                        {
                            float nRegVal = 0.0f;
                            if ((objResponseInfo.registerValue[0] & 0x8000) == 32768)
                            {

                                nRegVal = (objResponseInfo.registerValue[0] ^ 0xFFFF);
                                nRegVal++;
                                nRegVal = -nRegVal;
                            }
                            else
                            {
                                nRegVal = objResponseInfo.registerValue[0];
                            }

                            // ERC21x values are not divided here, so a raw 501 becomes "501.00",
                            // while an ERC11x 102 becomes "1.02". Only names in the unconditional
                            // table can match for ERC21x.
                            if (mName0.ToUpper() != "ERC21X")
                            {
                                nRegVal /= 100;
                            }
                            string nverVal = nRegVal.ToString("0.00").Replace(",", ".");

                            // Only ERC11x appends the relay letter, so a 4-relay VSC device looks
                            // up "ERC112D VSC" when its product type is "ERC112".
                            string serialNumber = productType;
                            if (mName0.ToUpper() == "ERC11X")
                            {
                                serialNumber = productType + sRelayValue;
                            }
                            GetParameterValue(serialNumber, nverVal, out ParameterValue);
                        }
                        else
                        {
                            mLogFile.LogData(Constants.LOGFILE_PATH, "PNU Failing");
                        }
                    }
                }
            }
            return iReturn;
        }

        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            // AttributeNames is left unchanged.
            return (int)Status.NoError;
        }

        /// <summary>
        /// Maps the model to the same variant numbers as parameterMapping and compares the result
        /// with DeviceType as text. A mismatch sets DeviceStatus to true; a match leaves it as it
        /// was. An unknown model gives an empty expectation.
        /// </summary>
        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus)
        {
            int iReturn = (int)Status.NoError;
            string modelName = connectedDeviceInfo.Name1;
            string expectedDeviceType = string.Empty;

            if (modelName == "ERC111A")
            {
                expectedDeviceType = "0";
            }
            else if (modelName == "ERC112C")
            {
                expectedDeviceType = "1";
            }
            else if (modelName == "ERC112D" || modelName == "ERC112D VSC")
            {
                expectedDeviceType = "2";
            }
            else if (modelName == "ERC113C")
            {
                expectedDeviceType = "3";
            }
            else if (modelName == "ERC113D")
            {
                expectedDeviceType = "4";
            }
            else if (modelName == "ERC211")
            {
                expectedDeviceType = "5";
            }
            else if (modelName == "ERC213")
            {
                expectedDeviceType = "6";
            }
            else if (modelName == "ERC214")
            {
                expectedDeviceType = "7";
            }
            else if (modelName == "EETc 11")
            {
                expectedDeviceType = "8";
            }
            else if (modelName == "EETc 21")
            {
                expectedDeviceType = "9";
            }
            else if (modelName == "EETc 12")
            {
                expectedDeviceType = "10";
            }
            else if (modelName == "EETc 22")
            {
                expectedDeviceType = "11";
            }
            else if (modelName == "EETa 2W")
            {
                expectedDeviceType = "12";
            }
            else if (modelName == "EETa 3W")
            {
                expectedDeviceType = "13";
            }

            if (expectedDeviceType != DeviceType)
            {
                DeviceStatus = true;
            }

            return iReturn;
        }

        public int AddCheckSumValue(string ConfigFilePath)
        {
            // Performs no checksum work and reports success.
            return (int)Status.NoError;
        }

        public bool ISValidCheckSum(string ConfigFilePath)
        {
            return true;
        }

        /// <summary>
        /// Builds print rows from the "CodeNumber" entry, which must exist. ERC11x takes the
        /// software from the text between the first '-' and '('. ERC21x takes the main supply from
        /// the bracketed list. Relay-rating rows follow the model.
        /// </summary>
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            Dictionary<string, string> primaryInfo = new Dictionary<string, string>();
            string codenumber = ProductInfo["CodeNumber"];
            string[] codenumberList = new string[0];
            if (codenumber.Contains("-"))
            {
                codenumberList = codenumber.Split('-');
            }
            if (mName0.ToUpper() == "ERC11X")
            {
                primaryInfo.Add("Main supply", "");
                if (codenumberList.Length > 1 && !string.IsNullOrEmpty(codenumberList[1]))
                {

                    // "XXXX1234-SW12(FP 1)" gives software "SW12".
                    codenumberList = codenumberList[1].Split('(');
                    primaryInfo.Add("Software", codenumberList[0]);
                }
            }

            if (mName0.ToUpper() == "ERC21X")
            {
                if (codenumberList.Length > 0 && !string.IsNullOrEmpty(codenumberList[1]))
                {
                    // The outer characters of the second part are stripped and the rest split on
                    // ',', so "XXXX1234-(P,230V,K)" gives main supply "230V". The list needs at
                    // least two items.
                    codenumberList[1] = codenumberList[1].Substring(1, codenumberList[1].Length - 2);
                    codenumberList = codenumberList[1].Split(',');
                    primaryInfo.Add("Main supply", codenumberList[1]);
                }
                if (ProductInfo.ContainsKey("Application"))
                {
                    primaryInfo.Add("Software", ProductInfo["Application"]);
                }
            }

            // One-relay models get one rating row, C models three and D models four.
            if (mName1.ToUpper() == "ERC211" || mName1.ToUpper() == "ERC111A")
            {
                primaryInfo.Add("Current ratings RL1", "");
            }
            else if (mName1.ToUpper() == "ERC213" || mName1.ToUpper() == "ERC112C" || mName1.ToUpper() == "ERC113C")
            {
                primaryInfo.Add("Current ratings RL1", "");
                primaryInfo.Add("Current ratings RL2", "");
                primaryInfo.Add("Current ratings RL3", "");
            }
            else if (mName1.ToUpper() == "ERC214" || mName1.ToUpper() == "ERC112D" || mName1.ToUpper() == "ERC113D"
                || mName1.ToUpper() == "ERC112D VSC")
            {
                primaryInfo.Add("Current ratings RL1", "");
                primaryInfo.Add("Current ratings RL2", "");
                primaryInfo.Add("Current ratings RL3", "");
                primaryInfo.Add("Current ratings RL4", "");
            }

            primaryInfo.Add("Customer no (Label)", "");
            primaryInfo.Add("Customer no (Box Label)", "");
            if (ProductInfo.ContainsKey("DatabaseVersion"))
            {
                primaryInfo.Add("Database Version", ProductInfo["DatabaseVersion"]);
            }


            return primaryInfo;
        }

        /// <summary>
        /// Builds accessory rows from the code number. ERC11x reads front panel and buzzer words
        /// from the bracket. ERC21x reads the bracketed list: four items mean a kit with its pack
        /// in item 3, fewer mean no kit with an optional pack in item 2.
        /// </summary>
        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            Dictionary<string, string> accessoryInfo = new Dictionary<string, string>();
            string codenumber = ProductInfo["CodeNumber"];
            string[] codenumberList = new string[0];
            if (codenumber.Contains("-"))
            {
                codenumberList = codenumber.Split('-');
            }
            if (mName0.ToUpper() == "ERC11X")
            {
                if (codenumberList.Length > 1 && !string.IsNullOrEmpty(codenumberList[1]) && codenumberList[1].Contains("("))
                {
                    codenumberList = codenumberList[1].Split('(');
                    // The last two characters are dropped and the rest split on spaces, so "FP 1
                    // BZ 22)" gives front panel "FP 1" and buzzer "BZ 2".
                    codenumberList[1] = codenumberList[1].Substring(0, codenumberList[1].Length - 2);
                    codenumberList = codenumberList[1].Split(' ');
                    accessoryInfo.Add("Front panel", codenumberList[0] + " " + codenumberList[1]);
                    if (codenumberList.Length > 3)
                    {
                        accessoryInfo.Add("Buzzer", codenumberList[2] + " " + codenumberList[3]);
                    }
                }
            }
            if (mName0.ToUpper() == "ERC21X")
            {
                if (codenumberList.Length > 0)
                {
                    if (!string.IsNullOrEmpty(codenumberList[1]))
                    {
                        // "(P,230V,Kit,PK)" becomes "P,230V,Kit,PK", giving front panel "P", kit
                        // "Yes" and pack "PK".
                        codenumberList[1] = codenumberList[1].Substring(1, codenumberList[1].Length - 2);
                        codenumberList = codenumberList[1].Split(',');
                    }
                    accessoryInfo.Add("Front panel", codenumberList[0]);
                }
                if (codenumberList.Length > 3)
                {
                    accessoryInfo.Add("Kit", "Yes");
                    accessoryInfo.Add("Pack", codenumberList[3]);
                }
                else
                {
                    accessoryInfo.Add("Kit", "No");
                    if (codenumberList.Length > 2)
                    {
                        accessoryInfo.Add("Pack", codenumberList[2]);
                    }
                }
            }

            return accessoryInfo;
        }

        /// <summary>
        /// The setters change identity names only; they do not re-initialise common features, which
        /// happens on the next call that builds a ConnectedDeviceInfo.
        /// </summary>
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

        public void SetDeviceKey(string DeviceKey)
        {
            mVariable.mDeviceKey = DeviceKey;
        }

        /// <summary>
        /// EET only: collects the parameters that any visibility rule refers to, through tokens
        /// containing '_' with a leading '(' trimmed, then adds the group's parameters not already
        /// present. Other families get an empty result and Error_NoData.
        /// </summary>
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            int iReturn = (int)ErrorCodes.Error_NoData;
            DependantParameterCollection = new Dictionary<string, IParameter>();
            if (mName0.ToUpper() == "EET" && !String.IsNullOrEmpty(GroupName))
            {
                for (int i = 0; i < mParameterCollection.Count; i++)
                {
                    mParameterCollection.ElementAt(i).Value.GetColumnValue("Visibility", out string visibility);
                    if (!string.IsNullOrEmpty(visibility))
                    {
                        string[] visiValue = visibility.Split(' ');
                        for (int j = 0; j < visiValue.Count(); j++)
                        {
                            if (visiValue[j].Contains("_"))
                            {
                                string tempRuleKey = visiValue[j].TrimStart('(');
                                mParameterCollection.TryGetValue(tempRuleKey, out IParameter tempParameter);
                                if (tempParameter != null && !DependantParameterCollection.ContainsKey(tempRuleKey))
                                {
                                    DependantParameterCollection.Add(tempRuleKey, tempParameter);
                                }
                            }
                        }
                    }

                }
                foreach (string key in GroupParameterCollection.Keys)
                {
                    if (!DependantParameterCollection.ContainsKey(key))
                    {
                        GroupParameterCollection.TryGetValue(key, out IParameter tempParameter);
                        if (tempParameter != null)
                        {
                            DependantParameterCollection.Add(key, tempParameter);
                        }
                    }
                }

                iReturn = (int)Status.NoError;
            }

            return iReturn;
        }

        /// <summary>
        /// Applies the PNU 32868 substitution to the collection itself before the common features
        /// write the XML, so the in-memory value stays 63 afterwards.
        /// </summary>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo, FunctionMode mMode)
        {
            int iReturn;
            ConnectedDeviceInfo connectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5
            };

            mCommonFeatureERC.InitForCommonFeatures(connectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);

            if (ParameterCollection != null && ParameterCollection.Count > 0)
            {
                // Requires every parameter's data row to have a PNU column.
                IParameter tempParameter = ParameterCollection.Values.FirstOrDefault(x => (x.ParameterDataRow["PNU"].ToString()) == "32868");

                if (tempParameter != null)
                {
                    if (tempParameter.Value.ToString() == "32767")
                    {
                        tempParameter.Value = float.Parse("63");
                    }
                }
                iReturn = mCommonFeatureERC.SaveConfigurationAsXML(ParameterCollection, FilePath, Description, VersionNo);
            }
            else
            {
                iReturn = (int)ErrorCodes.Error_EmptyCollection;
            }
            return iReturn;
        }

        [ExcludeFromCodeCoverage]
        public int GetFullCodeNumber(out string FullCodeNumber)
        {
            int iReturn = (int)Status.Error_NoData;
            FullCodeNumber = string.Empty;
            // mFullCodeNumber starts empty and is replaced only by a confirmed dialog, so callers
            // may receive an empty code with NoError.
            if (mFullCodeNumber != null)
            {
                FullCodeNumber = mFullCodeNumber;
                iReturn = (int)Status.NoError;
            }

            return iReturn;
        }

        public int OpenCDFFile(string filePath)
        {
            // Not supported for this controller family; the same applies to the other members that
            // throw NotImplementedForERCException.
            throw new NotImplementedForERCException();
        }

        public int ReadRPCActiveAlarms(out List<string> RPCActiveAlarms)
        {
            throw new NotImplementedForERCException();
        }

        public int ReadCDFFileinRPC(ref string FilePath)
        {
            throw new NotImplementedForERCException();
        }

        public int ReadRPCActiveAlarms(out List<RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForERCException();
        }

        public int ReadRPCHistoryAlarms(out List<RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForERCException();
        }

        public int ResetActiveAlarms()
        {
            throw new NotImplementedForERCException();
        }

        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForERCException();
        }

        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForERCException();
        }

        public int ReadAKCCMainSwitchValue(out int ParameterValue)
        {
            throw new NotImplementedForERCException();
        }

        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            throw new NotImplementedForERCException();
        }

        public int ReadBulkData(ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Bulk reads are not performed for a Dictionary; the collection is returned unchanged
            // with NoError.
            return (int)Status.NoError;
        }

        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForERCException();
        }

        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForERCException();
        }

        public int WriteRPCSingleData(string key, IParameter IPARAMETER)
        {
            throw new NotImplementedForERCException();
        }

        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule)
        {
            throw new NotImplementedForERCException();
        }

        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility)
        {
            throw new NotImplementedForERCException();
        }

        public void Migrate(string ConfigFilePath)
        {
            throw new NotImplementedForERCException();
        }

        public int OpenCDFFile(string filePath, IProductConfig productConfig)
        {
            throw new NotImplementedForERCException();
        }

        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            throw new NotImplementedForERCException();
        }

        public int WriteBulkValues(string FirstPNU, int[] Values)
        {
            throw new NotImplementedForERCException();
        }

        #endregion

        /// <summary>
        /// Class to get the exception response "This function is not supported for the controller" for the specified function call.
        /// </summary>
        public class NotImplementedForERCException : Exception
        {
            /// <summary>
            /// A fixed message, so every unsupported member reports the same text.
            /// </summary>
            public override string Message { get => "The interface not implemented in ERCLibrary"; }
        }

        #region Access Config Migration

        #region Add New PNUs

        /// <summary>
        /// Records each destination PNU missing from the source, unless it is read-only (1 or 9),
        /// as "A:key:Newly added to the target file". The key is the destination's variable name.
        /// </summary>
        private void addNewlyAddedParameters(ref Dictionary<string, IParameter> destinationCollection, ref Dictionary<string, IParameter> parameterCollection, ref List<string> unChangedParameterKeyList)
        {
            List<string> sourcePNUList = new List<string>();
            List<string> destinationPNUList = new List<string>();
            List<string> desVariablePNUList = new List<string>();
            foreach (IParameter iParameter in destinationCollection.Values)
            {
                string pnu = string.Empty;
                string variableName = string.Empty;
                iParameter.GetColumnValue("PNU", out pnu);
                iParameter.GetColumnValue("VariableName", out variableName);
                destinationPNUList.Add(pnu);
                desVariablePNUList.Add(pnu + ":" + variableName);
            }

            foreach (IParameter iParameter in parameterCollection.Values)
            {
                string pnu = string.Empty;
                iParameter.GetColumnValue("PNU", out pnu);
                sourcePNUList.Add(pnu);
            }

            // Except also removes duplicates, so a PNU listed twice in the destination is reported
            // once.
            IEnumerable<string> result = destinationPNUList.Except(sourcePNUList);

            if (result.Any())
            {
                foreach (string pnu in result)
                {
                    // The first "pnu:variable" entry containing the PNU text supplies the key, and
                    // that key must exist in the destination collection.
                    string desKey = desVariablePNUList.Find(x => x.Contains(pnu)).Split(':')[1].Trim();
                    IParameter tempParameter = null;
                    string readOnlFlag = string.Empty;
                    destinationCollection.TryGetValue(desKey, out tempParameter);
                    tempParameter.GetColumnValue("ReadOnly", out readOnlFlag);
                    if (readOnlFlag != "1" && readOnlFlag != "9")
                    {
                        unChangedParameterKeyList.Add("A" + ":" + desKey + ":" + "Newly added to the target file");
                    }
                }
            }
        }
        #endregion

        #region Convert Settings
        /// <summary>
        /// Will update the corresponding Convsettings collection for the Value and AccessValue(if available).
        /// It compares controller friendly name and the item by variablename to update the corresponding values in convset collection.
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="SelectedSW"></param>
        /// <param name="SelectedCN"></param>
        /// <param name="NewConvSetCollection"></param>
        /// <param name="ParameterCollection"></param>
        /// <param name="DiffParameterKeyList"></param>
        /// <remarks></remarks>
        /// <returns></returns>
        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> NewConvSetCollection,
            ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList)
        {
            // Copies source values into the destination collection matched by PNU and lists
            // additions and incompatible parameters. The destination then becomes the shared
            // collection, and its new identity names are taken from the selected software and code
            // number.
            int iReturn = (int)Status.NoError;
            DiffParameterKeyList = null;
            if (ParameterCollection != null && NewConvSetCollection != null)
            {
                DiffParameterKeyList = new List<string>();

                addNewlyAddedParameters(ref NewConvSetCollection, ref ParameterCollection, ref DiffParameterKeyList);
                #region Update Destination Collection
                foreach (IParameter iParameter in ParameterCollection.Values)
                {
                    string pnu = string.Empty;
                    string variableName = string.Empty;
                    string readOnlFlag = string.Empty;
                    iParameter.GetColumnValue("PNU", out pnu);
                    iParameter.GetColumnValue("ReadOnly", out readOnlFlag);

                    // Making the destination parameter.
                    IParameter destinationParameter = NewConvSetCollection.Values.FirstOrDefault(x => (x.ParameterDataRow["PNU"].ToString()) == pnu);
                    // Source parameters marked read-only 9, and PNUs with no destination match,
                    // are skipped without a report.
                    if (destinationParameter != null && readOnlFlag != "9")
                    {
                        destinationParameter.GetColumnValue("VariableName", out variableName);
                        setValueToDestination(variableName, iParameter, destinationParameter, ref DiffParameterKeyList);
                    }
                }
                #endregion

                iReturn = updateDestinationInfo(Name0, Name1, SelectedSW, SelectedCN, NewConvSetCollection);
                // updateDestinationInfo has already made the destination collection the shared
                // one, so the caller's reference now points to it.
                ParameterCollection = mParameterCollection;
            }
            return iReturn;
        }
        private void setValueToDestination(string key, IParameter parameterSource, IParameter parameterDestination, ref List<string> unChangedParamList)
        {
            // Compatible parameters take the source value; others keep the destination value and
            // are listed as "U:key:reason".
            if (isCompatibleParameter(parameterSource, parameterDestination, out string reason))
            {
                parameterDestination.Value = parameterSource.Value;
                return;
            }
            unChangedParamList.Add("U" + ":" + key + ":" + reason);
        }

        /// <summary>
        /// Sets mName4 to the software and mName3 to the code number, and mName2 to the code
        /// number's first eight characters, so "XXXX1234-ABC" gives "XXXX1234". The platform
        /// version becomes the first PV entry, if any.
        /// </summary>
        private int updateDestinationInfo(string name0, string name1, string sw, string codenumber, Dictionary<string, IParameter> destinationColection)
        {
            string[] arrPVVersion = null;
            mParameterCollection = destinationColection;
            mName4 = sw;
            mName3 = codenumber;
            mName2 = codenumber.Substring(0, 8);
            int iReturn = mProductConfig.GetPVVersion(name0, name1, mName3, mName4, out arrPVVersion);

            if (arrPVVersion.Length != 0)
            {
                mName5 = arrPVVersion[0];
            }

            return iReturn;
        }

        /// <summary>
        /// The min and max checks compare floats exactly, so any difference is reported.
        /// </summary>
        private bool checkMinValues(float sourceMin, float targetMin, out string changes)
        {
            changes = string.Empty;
            if (sourceMin != targetMin)
            {
                changes = "Min value";
                return false;
            }
            return true;
        }
        private bool checkMaxValues(float sourceMax, float targetMax, out string changes)
        {
            changes = string.Empty;
            if (sourceMax != targetMax)
            {
                changes = "Max value";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Enum and unit texts are compared after trimming and ignoring case.
        /// </summary>
        private bool checkEnumValues(string sourceEnum, string targetEnum, out string changes)
        {
            changes = string.Empty;
            if (sourceEnum.ToUpper().Trim() != targetEnum.ToUpper().Trim())
            {
                changes = "Enum";
                return false;
            }
            return true;
        }
        private bool checkUnitValues(string sourceUnit, string targetUnit, out string changes)
        {
            changes = string.Empty;
            if (sourceUnit.ToUpper().Trim() != targetUnit.ToUpper().Trim())
            {
                changes = "Unit";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Compatible means min, max, enum text and unit all match. Otherwise the differing parts
        /// are listed, so a changed min and unit give "Changes in Min value,Unit".
        /// </summary>
        private bool isCompatibleParameter(IParameter sourceParameter, IParameter destinationParameter, out string changes)
        {
            float defval = 0, minval = 0, max = 0, dedefval = 0, demin = 0, demax = 0;
            string enums = string.Empty, unit = string.Empty, deseenums = string.Empty, deunit = string.Empty;
            changes = string.Empty;
            string minchange = string.Empty, maxchange = string.Empty, enumchange = string.Empty, unitchange = string.Empty;
            sourceParameter.GetColumnValue("DefaultValue", out defval);
            sourceParameter.GetColumnValue("Min", out minval);
            sourceParameter.GetColumnValue("Max", out max);
            sourceParameter.GetColumnValue("Enum", out enums);
            sourceParameter.GetColumnValue("Unit", out unit);

            destinationParameter.GetColumnValue("DefaultValue", out dedefval);
            destinationParameter.GetColumnValue("Min", out demin);
            destinationParameter.GetColumnValue("Max", out demax);
            destinationParameter.GetColumnValue("Enum", out deseenums);
            destinationParameter.GetColumnValue("Unit", out deunit);

            bool isminvalue = false, ismaxvalue = false, isenumio = false, isunitvalue = false;
            isminvalue = checkMinValues(minval, demin, out minchange);
            ismaxvalue = checkMaxValues(max, demax, out maxchange);
            isenumio = checkEnumValues(enums, deseenums, out enumchange);
            isunitvalue = checkUnitValues(unit, deunit, out unitchange);
            // The non-short-circuit & has no side effects here; all four checks have already run.
            if (isminvalue & ismaxvalue & isenumio & isunitvalue)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(minchange) || !string.IsNullOrEmpty(maxchange) || !string.IsNullOrEmpty(enumchange) ||
                !string.IsNullOrEmpty(unitchange))
            {
                string[] arr = { minchange, maxchange, enumchange, unitchange };
                string result = String.Join(",", arr.Where(s => !string.IsNullOrEmpty(s)));
                changes = "Changes in " + result;
                return false;
            }
            return false;
        }
        #endregion
        #endregion

        public int WriteFirmwareFile(FirmwareData FirmwareData)
        {
            throw new NotImplementedForERCException();
        }

        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForERCException();
        }

        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForERCException();
        }

        public int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData)
        {
            throw new NotImplementedForERCException();
        }
        public int CheckMainSwitchONStatus()
        {
            // Reads "Main switch" through the common features using a copy, then reports NoError
            // only when the value equals OperatingsettingStart within 0.000001.
            int iRval = (int)ErrorCodes.Error_NoData;
            int MainSwitchPNU = 0;
            string outputValue = string.Empty;
            List<int> PNUBucket = new List<int>();
            IParameter iParameter = null;
            Dictionary<string, IParameter> paramCollection = new Dictionary<string, IParameter>();
            mParameterCollection.TryGetValue("Main switch", out iParameter);
            IParameter MainSwitch = new Parameter(iParameter);
            paramCollection.Add("Main switch", MainSwitch);
            MainSwitch.GetColumnValue("PNU", out MainSwitchPNU);
            PNUBucket.Add(MainSwitchPNU);

            // No fallback to mCommObject: without a serial object the result is Error_NoData.
            if (objIRS232ModbusRTU != null)
            {
                iRval = mCommonFeatureERC.ReadInstData(ref paramCollection, MainSwitch, objIRS232ModbusRTU, mCommObject, mVariable.mDeviceAddress, mLogFile, PNUBucket, out outputValue);
                if (iRval == (int)Status.NoError)
                {
                    paramCollection.TryGetValue("Main switch", out MainSwitch);
                    if (Math.Abs(MainSwitch.Value - (int)ParameterStatus.OperatingsettingStart) < 0.000001)
                    {
                        iRval = (int)Status.NoError;
                    }
                    else
                        iRval = (int)ErrorCodes.Error_NoData;
                }
            }
            return iRval;
        }

        /// <summary>
        /// Fires every second while a block is in flight. After 15 ticks without the counter being
        /// reset, it marks the upload failed and reports "FirmwareFailed" at the last progress
        /// value.
        /// </summary>
        private void firmwaretimer_Tick(object sender, EventArgs e)
        {
            mVariable.mFWSeconds++;
            if (mVariable.mFWSeconds == 15) //if no response from device within 15 s, firmware update is failing
            {
                mVariable.mEETFirmareResponse = (int)ErrorCodes.Error_ControllerCommunication;
                string status = "FirmwareFailed";
                ShowFWProgress(mVariable.mFWprogress, status, mController);
            }

        }

        /// <summary>
        /// Sends the firmware in 240-byte blocks to device address 100. The per-second timer
        /// restarts for each full block and resets its counter after each success. The outcome goes
        /// into mVariable.mEETFirmareResponse for WriteEETFirmware to read.
        /// </summary>
        private async Task writeFirmware(FirmwareData FirmwareData, IController Controller)
        {
            int iRval;
            uint deviceAddress;

            try
            {
                iRval = (int)ErrorCodes.Error_ControllerCommunication;
                mController = Controller;
                System.Timers.Timer mTimer = new System.Timers.Timer(1000);
                mTimer.Elapsed += new System.Timers.ElapsedEventHandler(firmwaretimer_Tick);
                mTimer.AutoReset = true;
                mTimer.Enabled = true;
                deviceAddress = 100;
                byte[] dataBytes = FirmwareData.Data;
                int takeIndex = 240;
                // 1000 bytes give four full blocks (offsets 0, 240, 480 and 720) and a 40-byte
                // tail at block index 4.
                int qLoop = dataBytes.Count() / 240;
                int remainingIndex = dataBytes.Count() % 240;
                int skipIndex;
                byte[] dataBuckets = null;

                for (int i = 0; i < qLoop; i++)
                {
                    mTimer.Start();
                    skipIndex = i * 240;
                    dataBuckets = dataBytes.Skip(skipIndex).Take(takeIndex).ToArray();
                    // Each full block is sent on a worker thread and awaited before the next, so
                    // blocks go out strictly in order.
                    await Task.Run(() => { iRval = updateFirmware(deviceAddress, dataBuckets, i, takeIndex); });
                    if (iRval == (int)Status.NoError)
                    {
                        mTimer.Stop();
                        mVariable.mFWSeconds = 0;
                        // Progress is reported after block i as i/qLoop × 100, so four blocks
                        // report 0, 25, 50 and 75, and 100 only after the final result.
                        int progressValue = (int)((i / (double)qLoop) * 100);
                        mVariable.mFWprogress = progressValue;
                        ReportFWProgress(progressValue);
                    }
                    else
                    {
                        // A failed block stops the upload at once; the failure code stays in the
                        // shared response.
                        mVariable.mEETFirmareResponse = (int)ErrorCodes.Error_ControllerCommunication;
                        return;
                    }
                }
                // When the data length is an exact multiple of 240, there is no tail block and the
                // last full block decides the result.
                if (remainingIndex > 0)
                {
                    skipIndex = qLoop * 240;
                    dataBuckets = dataBytes.Skip(skipIndex).Take(remainingIndex).ToArray();
                    // The tail block is sent directly, without restarting the timer.
                    iRval = updateFirmware(deviceAddress, dataBuckets, qLoop, remainingIndex);
                }
                if (iRval == (int)Status.NoError)
                {
                    // The timer is disposed only on success.
                    mTimer.Dispose();
                    ReportFWProgress(100);

                    mVariable.mEETFirmareResponse = iRval;
                }
            }
            catch
            {
                // Any exception, including one from slicing or sending, is recorded as a
                // communication failure.
                mVariable.mEETFirmareResponse = (int)ErrorCodes.Error_ControllerCommunication;
            }
        }

        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller)
        {
            int iRval = (int)ErrorCodes.Error_ControllerCommunication;
            // writeFirmware is run to completion, so the response checked next reflects this
            // upload.
            mVariable.mEETFirmareResponse = (int)ErrorCodes.Error_ControllerCommunication;
            // Blocks the caller until the whole upload, including every awaited block, has
            // finished.
            Task.Run(() => writeFirmware(FirmwareData, Controller)).Wait();
            if (mVariable.mEETFirmareResponse == (int)Status.NoError)
            {
                iRval = mVariable.mEETFirmareResponse;
            }

            return iRval;

        }

        /// <summary>
        /// Value 100 replaces the message with "CompletedSucessfully". The update runs on a worker
        /// thread and is skipped when Controller is null.
        /// </summary>
        public async void ShowFWProgress(double value, string message, IController Controller)
        {
            if (value == 100)
            {
                message = "CompletedSucessfully";
            }

            await Task.Run(() =>
            {
                Controller?.UpdateProgress(100, (int)value, message, "FIRMWARE");
            });

        }

        public void ReportFWProgress(double value)
        {
            string status = "FirmwareUpgradeInprogress";
            // Progress always goes to the controller stored by writeFirmware.
            ShowFWProgress(value, status, mController);
        }

        private int updateFirmware(uint deviceAddress, byte[] dataBuckets, int blockCount, int index)
        {
            // Uses mCommObject directly, so SetCommObject must have supplied a serial object.
            return ((IRS232ModbusRTU)mCommObject).Request15(deviceAddress, dataBuckets, blockCount, index, out _);
        }

        public int OpenCDFFile(string filePath, bool isDBCreated)
        {
            throw new NotImplementedForERCException();
        }

        /// <summary>
        /// Saves each pending value through AutoSave and stops at the first failure, returning
        /// ErrorNoData. Earlier saves stay written.
        /// </summary>
        public int SaveParametersInFileOffline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int iRval = (int)ParameterStatus.NoError;
            IParameter iParameter = null;

            foreach (string key in WriteParameterCollection.Keys)
            {
                WriteParameterCollection.TryGetValue(key, out iParameter);
                float paramValue = iParameter.Value;
                // Invariant formatting gives "2.5" for 2.5, which saveERCValue parses back with
                // the invariant culture.
                if (AutoSave(key, paramValue.ToString(CultureInfo.InvariantCulture.NumberFormat)) != (int)ParameterStatus.NoError)
                {
                    iRval = (int)ParameterStatus.ErrorNoData;
                    break;
                }
            }
            return iRval;
        }

        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            int iRval = (int)ErrorCodes.Error_NoData;

            // A non-empty collection, operation and device key are required. "OFFLINE" and "SAVE"
            // write to the file, and any other operation writes to the controller.
            if (WriteParameterCollection.Count > 0 && !string.IsNullOrEmpty(Operation) && !string.IsNullOrEmpty(Devicekey))
            {
                if (Operation == "OFFLINE" || Operation == "SAVE")
                {
                    iRval = SaveParametersInFileOffline(WriteParameterCollection);
                }
                else
                {
                    iRval = WriteParameterInControllerOnline(WriteParameterCollection, Operation);
                }
            }

            return iRval;
        }

        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation)
        {
            int iRval = (int)ParameterStatus.NoError;
            // The exact "ERC21x" spelling is required. A download then forces "Main switch", which
            // must be present in the pending writes, to OperatingsettingStart before anything is
            // written.
            if (Operation == "DOWNLOAD" && mName0 == "ERC21x")
            {
                WriteParameterCollection.TryGetValue("Main switch", out IParameter mainSwitch);
                mainSwitch.Value = (int)ParameterStatus.OperatingsettingStart;
                WriteParameterCollection["Main switch"] = mainSwitch;
            }
            // Writes follow the shared collection's order and include only keys that are also
            // pending; the first failed write stops the loop with Error_MODBUSWrite.
            foreach (string key in mParameterCollection.Keys)
            {
                IParameter iParameter = null;
                WriteParameterCollection.TryGetValue(key, out iParameter);
                if (iParameter != null)
                {
                    if ((int)ParameterStatus.NoError == WriteInstData(iParameter))
                    {
                        // Except for a download, each written value is copied into the shared
                        // collection so the display matches the device.
                        if (Operation != "DOWNLOAD")
                        {
                            mParameterCollection[key].Value = iParameter.Value;
                        }
                    }
                    else
                    {
                        iRval = (int)ErrorCodes.Error_MODBUSWrite;
                        break;
                    }
                }
            }
            return iRval;
        }
        /// <summary>
        /// Maps every rule token that starts with a letter to the parameter whose visibility rule
        /// contains it. The first parameter found for a token wins.
        /// </summary>
        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            VisibilityParameterList = new Dictionary<string, IParameter>();
            foreach (IParameter iParam in mParameterCollection.Values.ToList())
            {
                string value = "";
                if (iParam.ParameterDataRow.Table.Columns.Contains("Visibility"))
                {
                    iParam.GetColumnValue("Visibility", out value);
                }
                if (!string.IsNullOrEmpty(value))
                {
                    string[] valueRule = value.Split(' ');
                    for (int i = 0; i < valueRule.Count(); i++)
                    {
                        value = valueRule[i];
                        if (!(string.IsNullOrEmpty(value)) && Char.IsLetter(value[0]))
                        {
                            string conditionValue = valueRule[i];
                            conditionValue = conditionValue.Replace("(", "");
                            if (!VisibilityParameterList.ContainsKey(conditionValue))
                            {
                                VisibilityParameterList.Add(conditionValue, iParam);
                            }
                        }
                    }
                }
            }
            return (int)ParameterStatus.NoError;
        }

        /// <summary>
        /// Code numbers whose ERC21x firmware is reported as 5.01. Init adds them again on each
        /// call.
        /// </summary>
        private void AddPremaintenanceCodeNumberList()
        {
            mERC21xPremaintainanceCodeNumberList.Add("080G3290");
            mERC21xPremaintainanceCodeNumberList.Add("080G3293");
            mERC21xPremaintainanceCodeNumberList.Add("080G3291");
            mERC21xPremaintainanceCodeNumberList.Add("080G3294");
            mERC21xPremaintainanceCodeNumberList.Add("080G3292");
            mERC21xPremaintainanceCodeNumberList.Add("080G3295");
        }
        /// <summary>
        /// Identifies a Bluetooth device from its "product/version/order" string, for example
        /// "ERC112D/1.02/XXXX1234". It fills the names the same way as serial identification and,
        /// on a family match, marks the session as Bluetooth-connected.
        /// </summary>
        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS;

            string productType = string.Empty;
            string OrderNumber = string.Empty;
            string nverVal = string.Empty;
            string bleResult = string.Empty;

            Task.Run(async () =>
            {
                bleResult = await mBleObject.GetDeviceInformationDetails(mBleObject.selectedServiceDeviceInfo);
            }).Wait();

            // DeviceType first receives the raw string and is replaced by the full slash-joined
            // description only on success.
            DeviceType = bleResult;
            if (!String.IsNullOrEmpty(DeviceType))
            {
                string[] deviceInfo = DeviceType.Split('/');
                productType = deviceInfo[0];
                nverVal = deviceInfo[1];
                OrderNumber = deviceInfo[2];
            }
            else
            {
                return (int)PARAMETER_RETURN.PARAM_UNSUCCESS;
            }

            mVariable.mCommName = CommName;
            mVariable.mProtocolName = ProtocolName;
            mVariable.mCommPort = CommPort;

            mName1 = productType;
            mName2 = OrderNumber;
            mName3 = OrderNumber;
            mName4 = nverVal;
            mName5 = "PV--";

            string productName;

            if (productType.Contains("ERC11") || productType.Contains("ERC21"))
            {
                productName = productType.Substring(0, 5) + "x";
            }
            else
            {
                productName = productType.Substring(0, 3);
            }

            // A family mismatch returns PARAM_UNSUCCESS, but the names and communication details
            // set above keep their new values.
            if (productName == mName0)
            {
                DeviceType = productName + "/" + mName1 + "/" + CommName + "/" +
                         ProtocolName + "/" + CommPort + "/" + mName2 + "/" + OrderNumber + "/" + nverVal;
                iReturn = (int)Status.NoError;
                mIsBleConnected = true;
            }
            else
            {
                iReturn = (int)PARAMETER_RETURN.PARAM_UNSUCCESS;
            }
            return iReturn;
        }

        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            // Throws NotImplementedException instead of the controller-specific exception used by
            // the other unsupported members.
            throw new NotImplementedException();
        }
    }
    #pragma warning restore IDE1006
}
