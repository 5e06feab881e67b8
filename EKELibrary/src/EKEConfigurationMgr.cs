using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using Dorrevia.Framework;
using Dorrevia.Utility;
using System.Threading;
using System.Text;
using System.Security.Cryptography;

namespace EKELibrary
{
    public class EKEConfigurationMgr : Base2, IDYConfigurationMgr
    {
        private string mCommKey = string.Empty;
        private IDAMgr mDAMgr = null;
        private string mUserName = string.Empty;
        private string mDeviceKey = string.Empty;
        private string mCommName = string.Empty;
        private string mProtocolName = string.Empty;
        private string mCommPort = string.Empty;
        /// <summary>
        /// This field is static, so the identified rate is shared by every instance and survives
        /// instance recreation.
        /// </summary>
        private static int IdentifiedBaudRate;
        private Dictionary<string, IParameter> mParameterCollection = null;
        private ICommObject mCommObject = null;
        /// <summary>
        /// Alarm List required for PNU association
        /// </summary>
        private string[] mAlarmList = null;
        /// <summary>
        /// The m visibility rule EK e
        /// </summary>
        private VisibilityRule mVisibilityRuleEKE;
        /// <summary>
        /// The m common feature EK e
        /// </summary>
        private CommonFeatures mCommonFeatureEKE;

        public IUSBMyK objIUSBMyk = null;
        /// <summary>
        /// Gets or sets the m parameter rules.
        /// </summary>
        /// <value>The m parameter rules.</value>
        private readonly Dictionary<string, string[]> mParameterRules = new Dictionary<string, string[]>();
        /// <summary>
        /// Gets or sets the pn u list.
        /// </summary>
        /// <value>The pn u list.</value>
        private List<string> PNUList = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EKEConfigurationMgr" /> class.
        /// </summary>
        public EKEConfigurationMgr()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EKEConfigurationMgr" /> class.
        /// </summary>
        /// <param name="_objIUSBMyk">The object iUSB myk.</param>
        public EKEConfigurationMgr(IUSBMyK _objIUSBMyk)
        {
            objIUSBMyk = _objIUSBMyk;
        }

        /// <summary>
        /// Verifies the file.
        /// </summary>
        /// <param name="FilePath">The file path.</param>
        /// <returns>true if file exists, false otherwise</returns>
        public bool VerifyFile(string FilePath)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(FilePath))
            {
                // An existing but empty file counts as missing.
                if (File.Exists(FilePath) && (new FileInfo(FilePath).Length > 0))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Saves parameters in online/offline
        /// </summary>
        /// <param name="ParameterName">Name of the parameter</param>
        /// <param name="ParameterValue">Value of the parameter</param>
        /// <returns> Returns an integer</returns>
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            ConnectedDeviceInfo ConnectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = this.mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5
            };

            // Device info is rebuilt from the current names on every call, so the shared helper
            // always sees the latest identification.
            mCommonFeatureEKE.InitForCommonFeatures(ConnectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);
            int result = mCommonFeatureEKE.AutoSave(ParameterName, ParameterValue, ref mParameterCollection, true);
            return result;
        }

        /// <summary>
        /// Changes the user
        /// </summary>
        /// <param name="UserName">Name of the user</param>
        public void ChangeUser(string UserName)
        {
            mUserName = UserName;
        }

        /// <summary>
        /// Connects to a device
        /// </summary>
        /// <param name="CommName">Communication name</param>
        /// <param name="ProtocolName">Protocol name</param>
        /// <param name="CommPort">Communication port</param>
        /// <param name="Devicekey">Device key</param>
        /// <returns>
        /// Returns an integer
        /// </returns>
        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string Devicekey)
        {
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;
            mDeviceKey = Devicekey;

            // With the link already open, nothing is re-initialised or registered, and 1 is
            // returned regardless.
            if (!objIUSBMyk.IsOpen())
            {
                Thread.Sleep(10);
                // This overload reuses the rate found by DeviceIdentification or the last
                // ConnectDevice. It always returns 1 even if Init fails.
                int result = objIUSBMyk.Init(IdentifiedBaudRate, mCommKey, this.mName0, null);
                if (result == 1)
                {
                    objIUSBMyk.Register(mDeviceKey);
                }
            }
            return 1;

        }


        /// <summary>
        /// Connect to the Controller with the info provided
        /// </summary>
        /// <param name="BaudRate"></param>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="DeviceKey"></param>
        /// <returns></returns>
        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            int iReturn = 0;


            this.mCommName = CommName;
            this.mProtocolName = ProtocolName;
            this.mCommPort = CommPort;
            this.mDeviceKey = DeviceKey;

            if (!objIUSBMyk.IsOpen())
            {

                Thread.Sleep(10);
                // The BaudRate argument is a table index, not a rate in bits per second. It is
                // turned into the actual rate and stored in the shared static field before Init
                // uses it.
                iReturn = GetBaudEnumValue(BaudRate, ref IdentifiedBaudRate);



                if (iReturn == 1)
                {
                    iReturn = objIUSBMyk.Init(IdentifiedBaudRate, this.mCommKey, this.mName0, null);
                    if (iReturn == 1)
                    {
                        objIUSBMyk.Register(this.mDeviceKey);
                    }
                }
            }

            return iReturn;
        }

        /// <summary>
        /// Creates a new configuration in DyConfig
        /// </summary>
        /// <param name="ConfigName">Name of the configuration file</param>
        /// <param name="ParameterCollection">Collection of parameters which would be a base collection for creating new configuration</param>
        /// <param name="ConfigFilePath">Path where the newly created configuration is to be saved</param>
        /// <param name="Description">Description of the configuration</param>
        /// <param name="ProductSpecificInfo">Dictionary of product specific info</param>
        /// <returns>
        /// Returns an integer
        /// </returns>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection, string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            ParameterCollection = null;
            int iReturn;


            ConnectedDeviceInfo ConnectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = this.mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5
            };
            // The configuration path doubles as the device key. An empty path is rejected with
            // SAVEFAILURE and leaves ParameterCollection null.
            mDeviceKey = ConfigFilePath;

            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                mCommonFeatureEKE.InitForCommonFeatures(ConnectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);

                iReturn = mCommonFeatureEKE.CreateNewConfiguration(mUserName, out ParameterCollection, ConfigFilePath, Description, ref ProductSpecificInfo);
                mParameterCollection = ParameterCollection;
            }
            else
            {
                iReturn = (int)Constants.EnumErrors.SAVEFAILURE;
            }
            return iReturn;
        }

        /// <summary>
        /// To Calculate the CheckSumvalue in the XML FILE.
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <returns></returns>
        public int AddCheckSumValue(string ConfigFilePath)
        {
            int result = 0;
            string filetype = System.IO.Path.GetExtension(ConfigFilePath);
            // Only paths with a lowercase ".xml" extension that point to a non-empty existing file
            // are processed. Anything else returns 0.
            if (VerifyFile(ConfigFilePath) && filetype == ".xml")
            {
                string Data;
                result = getDataTocalulate(ConfigFilePath, out Data);

                if (result == 1)
                {
                    string CheckSumValue;
                    result = CalculateCheckSumValue(Data, out CheckSumValue);

                    if (result == 1)
                    {
                        result = SaveCheckSumValue(CheckSumValue, ConfigFilePath);

                    }
                }
            }
            return result;

        }

        /// <summary>
        /// To write the Check sum value in the Xml file.
        /// </summary>
        /// <param name="CheckSumValue"></param>
        /// <param name="ConfigFilePath"></param>
        /// <returns></returns>
        private int SaveCheckSumValue(string CheckSumValue, string ConfigFilePath)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(CheckSumValue) && !string.IsNullOrEmpty(ConfigFilePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                try
                {
                    if (File.Exists(ConfigFilePath))
                    {
                        xmlDoc.Load(ConfigFilePath);
                        XmlNode xmlNode = xmlDoc.DocumentElement;
                        // An existing checksum element is overwritten. Otherwise a new one is
                        // appended as the last child of the root.
                        XmlNode attribute = xmlNode.SelectSingleNode("/CNF/CheckSumValue");

                        if (attribute != null)
                        {
                            attribute.InnerText = CheckSumValue;
                        }
                        else
                        {
                            XmlElement elem = xmlDoc.CreateElement("CheckSumValue");
                            elem.InnerText = CheckSumValue;
                            xmlNode.AppendChild(elem);
                        }

                        xmlDoc.Save(ConfigFilePath);
                        result = 1;
                    }
                }
                catch
                {
                    mLogFile.LogData(Constants.LOGFILE_PATH, "unable to save file");
                }
            }

            return result;
        }

        /// <summary>
        /// To generate the Hashkey value through MD5.
        /// </summary>
        /// <param name="DatatoCalculate"></param>
        /// <returns></returns>
        private int CalculateCheckSumValue(string DatatoCalculate, out string CheckSumValue)
        {
            int result = 0;
            CheckSumValue = string.Empty;

            if (!string.IsNullOrEmpty(DatatoCalculate))
            {
                MD5 md5Hash = MD5.Create();
                // Encoding.ASCII maps each non-ASCII character to '?', so such characters are
                // hashed as question marks.
                byte[] inputBytes = Encoding.ASCII.GetBytes(DatatoCalculate);
                byte[] hash = md5Hash.ComputeHash(inputBytes);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // The 16-byte MD5 hash is written as 32 uppercase hex characters.
                    // ISValidCheckSum compares against this exact casing.
                    sb.Append(hash[i].ToString("X2"));
                }

                CheckSumValue = sb.ToString();
                result = 1;

            }

            return result;
        }

        /// <summary>
        /// To get the data which needs to calulate the CheckSumValue.
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        /// <returns></returns>
        private int getDataTocalulate(string ConfigFilePath, out string DatatoCalculate)
        {

            int result = 0;
            DatatoCalculate = string.Empty;

            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                string DataString = File.ReadAllText(ConfigFilePath);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(DataString);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("/CNF");
                // The CheckSumValue element is removed before hashing, so the stored checksum
                // never feeds into its own calculation. That lets the same routine both create and
                // verify it.
                XmlNode attribute = xmlDoc.SelectSingleNode("/CNF/CheckSumValue");

                if (attribute != null)
                {
                    xmlNode.RemoveChild(attribute);
                }
                // Only the inner XML of the CNF root is hashed. Changes to the declaration or the
                // root element's attributes do not affect the checksum.
                DatatoCalculate = xmlNode.InnerXml;
                result = 1;
            }

            return result;


        }

        /// <summary>
        /// To Calculated the value of the configured CAN BAUDRATE for identifying the Controller
        /// </summary>
        /// <param name="CANBaudrate"></param>
        /// <returns></returns>
        private int GetConfiguredCANBAUDRATE(ref List<int> CANBaudrate)
        {
            int result = 0;
            string commonpath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string path = Path.Combine(commonpath + @"\Appdata", @"KoolProg");
            string file = path + (@"\" + "SettingsValue.xml");
            string directory = System.IO.Path.GetDirectoryName(file);
            string CANBaudSetting = string.Empty;

            if (Directory.Exists(directory))
            {
                if (File.Exists(file))
                {
                    FileInfo info = new FileInfo(file);
                    long length = info.Length;

                    if (length > 0)
                    {
                        try
                        {
                            XmlTextReader xmlreader = new XmlTextReader(file);
                            // Clearing XmlResolver stops the reader from fetching external DTDs or
                            // entities while loading the settings file.
                            xmlreader.XmlResolver = null;
                            XmlDocument xmlFile = new XmlDocument();
                            xmlFile.Load(xmlreader);
                            xmlreader.Close();
                            XmlNodeList xmlNodeL;
                            XmlElement root = xmlFile.DocumentElement;
                            string XmLPathName = "Group/SettingsName";
                            xmlNodeL = (root.SelectNodes(XmLPathName));
                            if (xmlNodeL != null)
                            {
                                if (xmlNodeL.Count > 0)
                                {
                                    for (int i = 0; i < xmlNodeL.Count; i++)
                                    {
                                        XmlNode subNode = xmlNodeL[i];
                                        // Every SettingsName node is expected to carry both name
                                        // and value attributes. A node without one throws, and the
                                        // catch reports the load as failed.
                                        string name = subNode.Attributes["name"].Value;
                                        string Value = subNode.Attributes["value"].Value;

                                        if (name == "CANBAUDRATE")
                                        {
                                            CANBaudSetting = Value;
                                            break;
                                        }
                                    }
                                    // Success needs only a non-empty Group/SettingsName list, not
                                    // a CANBAUDRATE entry. The fallback to 50000 below therefore
                                    // also covers settings files without that name.
                                    result = 1;
                                }
                            }
                            else
                            {
                                result = (int)Constants.EnumErrors.XMLNODELISTEMPTY;
                            }
                        }
                        catch
                        {
                            result = (int)Constants.EnumErrors.XMLDOUCMENTLOADFAILED;
                        }
                    }
                    else
                    {
                        result = (int)Constants.EnumErrors.FILELENGTHISZERO;
                    }
                }
                else
                {
                    result = (int)Constants.EnumErrors.FILEDOESNOTEXIST;
                }
            }
            else
            {
                result = (int)Constants.EnumErrors.DIRECTORY_NOTEXIST_DeviceDirectory;
            }

            if (result == 1)
            {
                // "Auto" tries six rates in this order. Any other configured text, or a missing
                // CANBAUDRATE entry (CANBaudSetting stays empty), yields the single rate 50000.
                if (CANBaudSetting == "Auto")
                {
                    CANBaudrate.Add(50000);
                    CANBaudrate.Add(1000000);
                    CANBaudrate.Add(20000);
                    CANBaudrate.Add(125000);
                    CANBaudrate.Add(250000);
                    CANBaudrate.Add(500000);
                }
                else if (CANBaudSetting == "50K")
                {
                    CANBaudrate.Add(50000);
                }
                else if (CANBaudSetting == "20K")
                {
                    CANBaudrate.Add(20000);
                }
                else if (CANBaudSetting == "125K")
                {
                    CANBaudrate.Add(125000);
                }
                else if (CANBaudSetting == "250K")
                {
                    CANBaudrate.Add(250000);
                }
                else if (CANBaudSetting == "500K")
                {
                    CANBaudrate.Add(500000);
                }
                else if (CANBaudSetting == "1M")
                {
                    CANBaudrate.Add(1000000);
                }
                else
                {
                    CANBaudrate.Add(50000);
                }
            }



            return result;
        }

        /// <summary>
        /// To get the identid from the controller.
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="DeviceType"></param>
        /// <returns></returns>
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int retVal = (int)Constants.EnumErrors.INVALIDDEVICETYPE;
            int Variant = -1;
            int controllerVar = -1;
            List<int> CANBaudrate;


            this.mCommName = CommName;
            this.mProtocolName = ProtocolName;
            this.mCommPort = CommPort;

            int temppvp12 = -1;
            int temppvp3 = -1;
            int temppvp4 = -1;
            if (mCommName == "USBMYK")
            {
                if (objIUSBMyk == null)
                {
                    objIUSBMyk = (IUSBMyK)mCommObject;
                }

                CANBaudrate = new List<int>();
                retVal = GetConfiguredCANBAUDRATE(ref CANBaudrate);

                if (retVal == (int)Constants.EnumErrors.VALIDATE)
                {
                    if (CANBaudrate.Count > 1)
                    {
                        retVal = ReorderBaudRateIndex(ref CANBaudrate);
                    }

                    // The adapter is uninitialised once before probing, so the first Init below
                    // starts from a closed link at the candidate rate.
                    objIUSBMyk.UnInit();
                    // Iterate through all the baudrate stored in the serialized file
                    for (int i = 0; i < CANBaudrate.Count; i++)
                    {

                        // A rate is probed only while the link is closed. After a successful
                        // identification the loop breaks, and after a failed Init or GetNodeID the
                        // link is uninitialised, so the next rate can open it again.
                        if (!objIUSBMyk.IsOpen())
                        {
                            // When no virtual COM port is available, probing stops at once instead
                            // of trying the remaining rates. retVal then keeps the result of the
                            // previous attempt.
                            if (!objIUSBMyk.GetVCPPortsStatus())
                            {
                                objIUSBMyk.UnInit();
                                break;
                            }
                            Thread.Sleep(15);
                            System.Console.WriteLine("Before Initiallise :" + DateTime.Now.ToString());
                            retVal = objIUSBMyk.Init(CANBaudrate[i], mCommKey, mName0, null);
                            System.Console.WriteLine("After Initiallise :" + DateTime.Now.ToString());

                            if (retVal == (int)Constants.EnumErrors.VALIDATE)
                            {
                                System.Console.WriteLine(DateTime.Now);

                                retVal = objIUSBMyk.GetNodeID(ref controllerVar);
                                System.Console.WriteLine(DateTime.Now);
                                // Once the device is identified, the iterrative loop will break
                                if (retVal == (int)Constants.EnumErrors.VALIDATE)
                                {
                                    // The node ID answered by the controller becomes mName4. Every
                                    // later single-parameter read and write addresses the device
                                    // by Convert.ToInt32(mName4).
                                    this.mName4 = controllerVar.ToString();
                                    // The matching rate is stored in a static field, so every
                                    // instance of this class shares it. It is also written to the
                                    // last-rate file, so ReorderBaudRateIndex tries it first next
                                    // time.
                                    IdentifiedBaudRate = CANBaudrate[i];
                                    mLogFile.LogLastBaudRate(Constants.LASTBAUDRATE_PATH, CANBaudrate[i].ToString());
                                    break;
                                }
                                else
                                {
                                    objIUSBMyk.UnInit();
                                }
                            }
                            else
                            {
                                objIUSBMyk.UnInit();
                            }

                        }

                    }
                    // The follow-up reads run only if the last loop iteration succeeded and a node
                    // ID is set. Each read below gates the next, and the first failing code is
                    // returned.
                    if (retVal == (int)Constants.EnumErrors.VALIDATE && !string.IsNullOrEmpty(this.mName4))
                    {


                        retVal = this.objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), 5003, out temppvp12);
                        if (retVal == (int)Constants.EnumErrors.VALIDATE)
                        {
                            retVal = this.objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), 5004, out temppvp3);

                            if (retVal == (int)Constants.EnumErrors.VALIDATE)
                            {
                                retVal = this.objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), 5005, out temppvp4);

                                if (retVal == (int)Constants.EnumErrors.VALIDATE)
                                {
                                    // The software version is built as major "." two-digit minor
                                    // from PNUs 5003 and 5004. For example, 1 and 5 give "1.05".
                                    // PNU 5005 must read successfully but its value is not used in
                                    // the string.
                                    this.mName2 = temppvp12.ToString("0") + "." + temppvp3.ToString("00");

                                    // Read the EKE variant Param.
                                    int eke_Variant_PNU = 4073;
                                    retVal = this.objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), eke_Variant_PNU, out Variant);
                                    if (retVal == (int)Constants.EnumErrors.VALIDATE)
                                    {
                                        // A variant outside 0 to 3 leaves mName1 as it was.
                                        // GetPVNumber then looks up whatever name was already set.
                                        if (Variant == 0)
                                        {
                                            this.mName1 = "EKE 1A";
                                        }
                                        else if (Variant == 1)
                                        {
                                            this.mName1 = "EKE 1B";
                                        }
                                        else if (Variant == 2)
                                        {
                                            this.mName1 = "EKE 1C";
                                        }
                                        else if (Variant == 3)
                                        {
                                            this.mName1 = "EKE 1D";
                                        }

                                        string newProductVersion;
                                        // The "major.minor" software version is replaced by the
                                        // mapped product version. Identification fails here if
                                        // PVVersionMapping.xml has no entry for this variant and
                                        // version.
                                        retVal = GetPVNumber(this.mName1, this.mName2, out newProductVersion);                                        
                                        if (retVal == (int)Constants.EnumErrors.VALIDATE)
                                        {
                                            this.mName2 = newProductVersion;

                                            retVal = this.objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), 1054722, out controllerVar);
                                            if (retVal == (int)Constants.EnumErrors.VALIDATE)
                                            {
                                                // The registration key is mName0 followed by the
                                                // last backslash-separated segment of the port.
                                                // DisconnectDevice builds the same key to
                                                // unregister, so both must stay in step.
                                                this.objIUSBMyk.Register(this.mName0 + Enumerable.Last(this.mCommPort.Split('\\')));
                                                // mName3 is the code number formed as "080G"
                                                // followed by the value read from this parameter.
                                                mName3 = "080G" + controllerVar.ToString();
                                                // DeviceType is a slash-separated record: series,
                                                // variant, link, protocol, port, product version,
                                                // code number and node ID. Callers split it by
                                                // position, so the order matters.
                                                DeviceType = "EKE1x" + "/" + this.mName1 + "/USB Myk" + "/" + this.mProtocolName + "/" + this.mCommPort + "/" + this.mName2 + "/" + this.mName3 + "/" + this.mName4;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// To reorder the Baud Rate so, that it match faster and get the device's last connnected baudrate. If not it will set the Baudrate to "50000".
        /// </summary>
        /// <param name="baudRates"></param>
        /// <returns></returns>
        private int ReorderBaudRateIndex(ref List<int> baudRates)
        {
            int result = 0;
            if (baudRates.Count > 0)
            {
                if (File.Exists(Constants.LASTBAUDRATE_PATH))
                {
                    string Stringbaudrate = File.ReadAllText(Constants.LASTBAUDRATE_PATH);
                    int LastBaudrate;

                    // If the file text does not parse, TryParse leaves LastBaudrate at 0.
                    int.TryParse(Stringbaudrate, out LastBaudrate);

                    if (baudRates[0] != LastBaudrate)
                    {
                        int index = baudRates.IndexOf(LastBaudrate);
                        int actualvalue = baudRates[0];
                        baudRates[0] = LastBaudrate;
                        baudRates[index] = actualvalue;
                    }

                    // Slot 1 is read unconditionally. This step depends on the caller invoking it
                    // only when the list holds more than one rate.
                    int SecondIndex = baudRates[1];
                    baudRates[1] = LastBaudrate;
                    baudRates.Add(SecondIndex);
                    result = 1;
                }
                else
                {
                    // With no last-rate file, 50000 is recorded for next time and 0 is returned.
                    // The list order stays as configured.
                    mLogFile.LogLastBaudRate(Constants.LASTBAUDRATE_PATH, "50000");
                }
            }

            return result;


        }

        /// <summary>
        /// Gets the PV number.
        /// </summary>
        /// <param name="Name1">The name1.</param>
        /// <param name="SWVersion">Version of the sw.</param>
        /// <param name="AttributeValue">The attribute value.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public int GetPVNumber(string Name1, string SWVersion, out string AttributeValue)
        {
            int result = 0;
            AttributeValue = string.Empty;
            if (!string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(SWVersion))
            {
                XmlDocument doc = new XmlDocument();
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PVVersionMapping.xml");
                string directory = System.IO.Path.GetDirectoryName(file);

                if (Directory.Exists(directory) && File.Exists(file))
                {
                    FileInfo info = new FileInfo(file);
                    long length = info.Length;

                    if (length > 0)
                    {
                        doc.Load(file);
                        XmlNodeList xmlnode;
                        XmlElement root = doc.DocumentElement;
                        // Name1 is placed inside a single-quoted XPath literal.
                        string XmLPathName = "PRODUCT[@Label='" + Name1 + @"']/VersionNo";
                        xmlnode = (root.SelectNodes(XmLPathName));
                        if (xmlnode != null)
                        {
                            foreach (XmlNode subNode in xmlnode)
                            {
                                // A node matches when either its software version or its product
                                // version equals the given version. The opposite attribute is
                                // returned, so the lookup translates in both directions. If
                                // several nodes match, the last one wins.
                                if (subNode.Attributes["SWVersion"].Value == SWVersion)
                                {
                                    AttributeValue = subNode.Attributes["PVVersion"].Value;
                                    result = 1;
                                }
                                else if (subNode.Attributes["PVVersion"].Value == SWVersion)
                                {
                                    AttributeValue = subNode.Attributes["SWVersion"].Value;
                                    result = 1;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Disables the parameter programming in writable parameters on the current configuration
        /// </summary>
        /// <returns>Returns an integer</returns>
        public int DisableParameterProgramming()
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Disconnects the device.
        /// </summary>
        /// <returns>Returns an integer</returns>
        public int DisconnectDevice()
        {
            // The unregister key must match the one built in DeviceIdentification.
            if (this.objIUSBMyk != null)
            {
                this.objIUSBMyk.UnRegister(this.mName0 + Enumerable.Last(this.mCommPort.Split('\\')));
            }

            return 1;
        }

        /// <summary>
        /// Enables the parameter programming in writable parameters on the current configuration
        /// </summary>
        /// <returns>Returns an integer</returns>
        public int EnableParameterProgramming()
        {
            int result = 0;
            IParameter parameter = null;
            mParameterCollection.TryGetValue("Par_main_switch", out parameter);
            // Programming is enabled only when the main switch is 1. It is set to 0 and written.
            // If the switch is absent or already 0, 0 is returned without writing.
            if (parameter != null && parameter.Value == 1)
            {
                parameter.Value = 0;
                result = WriteInstData(parameter);
            }
            return result;
        }

        /// <summary>
        /// Factories the reset.
        /// </summary>
        /// <param name="mParameterCollection">The m parameter collection.</param>
        /// <param name="Operation">The operation.</param>
        /// <param name="Devicekey">The devicekey.</param>
        /// <param name="ParametersToFactoryReset">The parameters to factory reset.</param>
        /// <returns>Returns an integer</returns>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            int iReturn = 0;
            IParameter parameter = null;
            ParametersToFactoryReset = new Dictionary<string, IParameter>();
            // For "SAVE", every writable parameter is returned for reset. For "DOWNLOAD", only
            // Par_Apply_defaults is set to 1, leaving the controller to apply its own defaults.
            // Any other operation returns 0 with an empty dictionary.
            if (Operation == "SAVE")
            {
                foreach (var key in mParameterCollection.Keys)
                {
                    mParameterCollection.TryGetValue(key, out parameter);
                    if (parameter.ReadOnly != 1)
                    {
                        ParametersToFactoryReset.Add(key, parameter);
                    }
                }
                iReturn = 1;
            }
            else if (Operation == "DOWNLOAD")
            {
                mParameterCollection.TryGetValue("Par_Apply_defaults", out parameter);
                parameter.Value = 1;
                ParametersToFactoryReset.Add("Par_Apply_defaults", parameter);
                iReturn = 1;
            }

            return iReturn;
        }

        /// <summary>
        /// Determines the compatibility of project with device
        /// </summary>
        /// <param name="Projectinfo">Connected device info</param>
        /// <param name="Controllerinfo">Connected controller info</param>
        /// <param name="Devicekey">Device key</param>
        /// <returns>
        /// Returns an integer depending on the match of connected devince info and project info
        /// </returns>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            int iReturn = 1;
            // An empty project Name0 counts as compatible (1) without further checks.
            if (!string.IsNullOrEmpty(Projectinfo.Name0))
            {
                // The series is compared case-insensitively, while variant and version must match
                // exactly. A missing variant is reported as a mismatch.
                if (Projectinfo.Name0.ToUpper() == Controllerinfo.Name0.ToUpper())
                {
                    if (!string.IsNullOrEmpty(Projectinfo.Name1) && !string.IsNullOrEmpty(Controllerinfo.Name1))
                    {
                        iReturn = //This method is to check for the name0 and name1 and name2
                            checkName1Name2(Projectinfo, Controllerinfo, iReturn);
                    }
                    else
                    {
                        iReturn = (int)Constants.EnumErrors.CR9_FILENOTMATCHED;
                    }
                }
                else
                {
                    iReturn = (int)Constants.EnumErrors.CR9_FILENOTMATCHED;
                }
            }

            return iReturn;
        }

        /// <summary>
        /// Checks for the Name0, Name1 and Name2
        /// </summary>
        /// <param name="mProjectInfo">The mProject info.</param>
        /// <param name="mConnectedDeviceInfo">The mConnected device info.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        /// Integer
        /// </returns>
        public int checkName1Name2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name1 == mConnectedDeviceInfo.Name1)
            {
                if (!string.IsNullOrEmpty(mProjectInfo.Name2) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name2))
                {
                    result = //This method is to check for the name0 and name1 and name2
                          checkName2(mProjectInfo, mConnectedDeviceInfo, result);
                }
                else
                {
                    // A missing version on either side returns 0 instead of a match or mismatch
                    // code.
                    result = 0;
                }
            }
            else
            {
                result = (int)Constants.EnumErrors.CR9_FILENOTMATCHED;
            }

            return result;
        }

        /// <summary>
        /// Checks for the Name0, Name1 and Name2
        /// </summary>
        /// <param name="mProjectInfo">The mProject info.</param>
        /// <param name="mConnectedDeviceInfo">The mConnected device info.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        /// Integer
        /// </returns>
        public int checkName2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name2 == mConnectedDeviceInfo.Name2)
            {
                result = 1;
            }
            else
            {
                // A version difference has its own code, so callers can tell it apart from a
                // different controller.
                result = (int)Constants.EnumErrors.PRODUCT_VER_NUM_CHANGED;
            }

            return result;
        }

        /// <summary>
        /// Exports the device specific extension files based on the parameter group type
        /// </summary>
        /// <param name="ParameterCollection">Collection of the parameter for the selected parameter group</param>
        /// <param name="DestinationPath">Path where the extension files are to be saved</param>
        /// <returns>
        /// Returns an integer
        /// </returns>
        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the communication key for the current connection
        /// </summary>
        /// <returns>Returns the commonication key in string</returns>
        public string GetCommKey()
        {
            return mCommKey;
        }

        /// <summary>
        /// Gets the configuration file path
        /// </summary>
        /// <returns>Returns the configuration file path in string</returns>
        public string GetConfigFilePath()
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the configuration name
        /// </summary>
        /// <returns>Returns the configuration name in string</returns>
        public string GetConfigName()
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the connected device info.
        /// </summary>
        /// <returns>Returns a struct containing the connected device info.</returns>
        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            ConnectedDeviceInfo ConnectedDevice = new ConnectedDeviceInfo();
            ConnectedDevice.Name0 = this.mName0;
            ConnectedDevice.Name1 = this.mName1;
            ConnectedDevice.Name2 = this.mName2;
            ConnectedDevice.Name3 = this.mName3;
            ConnectedDevice.Name4 = this.mName4;
            ConnectedDevice.CommKey = this.mCommKey;
            ConnectedDevice.CommName = this.mCommName;
            ConnectedDevice.CommPort = this.mCommPort;
            ConnectedDevice.ProtocolName = this.mProtocolName;
            ConnectedDevice.DeviceKey = this.mDeviceKey;
            return ConnectedDevice;
        }

        /// <summary>
        /// Gets all parameters which should be set to read only if passed parameter has bit value as 0 in the current configuration
        /// </summary>
        /// <param name="PARAMETER">Ipararameter interface</param>
        /// <param name="ParameterKeys">Array of parameter keys that needs to be set to read only if passed parameter has bit value as 0</param>
        /// <returns>
        /// Returns an integer
        /// </returns>
        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the device file model
        /// </summary>
        /// <param name="DeviceFileName">Name of the device file</param>
        /// <param name="ModelNumber">Model number of the device file</param>
        /// <param name="deviceFileInfo">The device file information.</param>
        /// <returns>
        /// Returns an integer
        /// </returns>
        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            ModelNumber = string.Empty;
            return 1;
        }

        /// <summary>
        /// if controller does not give some specific info for current device, this function should retrieve that information from user 
        /// </summary>
        /// <returns>Returns an integer</returns>
        public int GetDeviceSpecificInfoViaUI()
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the parameter collection.
        /// </summary>
        /// <returns>Collection of the parameter</returns>
        public Dictionary<string, IParameter> GetParameterCollection()
        {
            Dictionary<string, IParameter> Collection = null;
            if (mParameterCollection != null)
            {
                Collection = mParameterCollection;
            }
            return Collection;
        }

        /// <summary>
        /// Gets the parameter ED rule.
        /// </summary>
        /// <param name="ParameterKey">The parameter key.</param>
        /// <param name="Value">The value.</param>
        /// <param name="PARAMETER">return by Reference: Ipararameter interface</param>
        /// <param name="WriteParameterCollection">The write parameter collection.</param>
        /// <returns>
        /// array of visibility rules in return by reference
        /// </returns>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            int iReturn = 0;
            Rule = null;
            // get the current product configuration
            string productConfiguration = "";
            try
            {
                // The product configuration is fetched before branching. An exception from it, or
                // from any later step, returns 0.
                mProductConfig.GetProductConfigInfo(mName0, "DATABASE", mName1, mName2, "VALUE", out productConfiguration);

                if (ParameterKey.Trim() == "Par_main_switch")
                {
                    List<string> oKvisibilityRuleList = new List<string>();
                    // The cached rule is looked up under the key plus the integer value, for
                    // example "Par_main_switch1". The rule is stored under the bare key.
                    mParameterRules.TryGetValue(ParameterKey + int.Parse(Value.ToString()).ToString(CultureInfo.InvariantCulture), out Rule);
                    if (Rule == null)
                    {

                        // Every parameter whose LockedByMainSwitch column is "1" gets a rule. With
                        // the switch at 1 the rule is "D:" plus the variable name, and at 0 it is
                        // "E:" plus the variable name. Any other value yields an empty rule array.
                        for (int dependentParameterCounter = 0; dependentParameterCounter < mParameterCollection.Count; dependentParameterCounter++)
                        {
                            string lockedByMainSwitchStatus = "";
                            string tempParameterVariableName = "";
                            // Getting Attribute - LockedByMainSwitch in configuration
                            mParameterCollection.ElementAt(dependentParameterCounter).Value.GetColumnValue("LockedByMainSwitch", out lockedByMainSwitchStatus);
                            mParameterCollection.ElementAt(dependentParameterCounter).Value.GetColumnValue("VariableName", out tempParameterVariableName);
                            // The below codes genearate visibility rules based on the passed parameter instance and its attributes in the parameter collection 
                            if (lockedByMainSwitchStatus == "1")
                            {
                                if (Value == 1)
                                {
                                    oKvisibilityRuleList.Add("D:" + tempParameterVariableName);
                                }
                                if (Value == 0)
                                {
                                    oKvisibilityRuleList.Add("E:" + tempParameterVariableName);
                                }
                            }
                        }

                        Rule = oKvisibilityRuleList.ToArray();
                        // Storing array of visibility for future usage
                        mParameterRules[ParameterKey] = Rule;
                    }
                }
                else
                {
                    // Every parameter other than the main switch is resolved by the visibility
                    // rule object set up in Init.
                    iReturn = mVisibilityRuleEKE.GetParameterEDRule(ParameterKey, mParameterCollection, WriteParameterCollection, out Rule);
                }
            }
            catch
            {
                iReturn = 0;
            }

            return iReturn;

        }

        /// <summary>
        /// Gets the parameter ED rule.
        /// </summary>
        /// <param name="DeviceKey">The device key.</param>
        /// <param name="ParameterKey">The parameter key.</param>
        /// <param name="Value">The value.</param>
        /// <param name="PARAMETER">The PARAMETE r.</param>
        /// <param name="WriteParameterCollection">The write parameter collection.</param>
        /// <returns>
        /// Integer
        /// </returns>
        public int GetParameterEDRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets all the product specific info associated with the current parameter collection
        /// </summary>
        /// <returns>Returns a collection of the product specific information</returns>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters()
        {
            Dictionary<string, string> ProductSpecificInfo = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // If the device key names an existing file, product info comes from its
                // ProductSpecificInfo children. Otherwise, for online devices, it comes from the
                // code number and product version read during identification.
                if (File.Exists(mDeviceKey))
                {
                    xmlDoc.Load(mDeviceKey);
                    XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                    if (xmlNode != null)
                    {
                        for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
                        {
                            ProductSpecificInfo.Add(xmlNode.ChildNodes[i].Name, xmlNode.ChildNodes[i].InnerText);
                        }
                    }
                }
                else
                {
                    if (mParameterCollection != null)
                    {
                        ProductSpecificInfo.Add("CodeNumber", mName3);
                        ProductSpecificInfo.Add("ProductVersion", mName2);

                    }
                }
            }
            return ProductSpecificInfo;
        }

        /// <summary>
        /// Determines whether [is online device].
        /// </summary>
        /// <returns>
        ///   <br />
        /// </returns>
        public bool IsOnlineDevice()
        {
            bool IfOnline = false;
            // "Online" means only that a communication object has been set through SetCommObject.
            if (mCommObject != null)
            {
                IfOnline = true;
            }
            return IfOnline;
        }

        /// <summary>
        /// Loads the image.
        /// </summary>
        /// <param name="ImageList">The image list.</param>
        /// <returns>
        /// returns an integer
        /// </returns>
        public int LoadImage(out object ImageList)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Opens the configuration.
        /// </summary>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="Description">The configuration description.</param>
        /// <returns></returns>
        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description, Dictionary<string, string> ProductSpecificInfo)
        {
            ConnectedDeviceInfo ConnectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = this.mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5
            };

            mDeviceKey = ConfigFilePath;
            mCommonFeatureEKE.InitForCommonFeatures(ConnectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);
            int result = mCommonFeatureEKE.OpenConfiguration(mUserName, ConfigFilePath, ref ParameterCollection, out Description);

            // The stored collection is replaced only when the opened file produced at least one
            // parameter, so a failed open keeps the previous collection.
            if (ParameterCollection != null && ParameterCollection.Count > 0)
            {
                mCommonFeatureEKE.GetEKEVariantName(ref ParameterCollection);
                mParameterCollection = ParameterCollection;
            }
            return result;
        }

        /// <summary>
        /// Reads the parameter value from online device.
        /// </summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="Parameter">The parameter.</param>
        /// <param name="PnuBucket">The PNU bucket.</param>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <returns>Returns an integer</returns>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, List<int> PnuBucket, out string ParameterValue)
        {
            int iReturn = (int)Constants.EnumErrors.READING_FAILED;
            ParameterValue = string.Empty;
            if (Parameter != null)
            {
                string VariableName = string.Empty;
                int PNU = 0;
                iReturn = Parameter.GetColumnValue("Name", out VariableName);
                if (iReturn == (int)Constants.EnumErrors.VALIDATE)
                {
                    iReturn = Parameter.GetColumnValue("PNU", out PNU);
                    // The device is read only when GetReadStatusByPNU reports false. A true result
                    // means the value was already copied from an alarm bit that shares the same
                    // PNU, so no second read of that PNU is made.
                    if (iReturn == (int)Constants.EnumErrors.VALIDATE && !GetReadStatusByPNU(Parameter))
                    {
                        int TempParameterValue = 0;
                        double scaledValue = 0;
                        iReturn = objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), PNU, out TempParameterValue);
                        if (iReturn == (int)Constants.EnumErrors.VALIDATE)
                        {
                            ParameterValue = TempParameterValue.ToString();
                            string DecimalValue;
                            iReturn = Parameter.GetColumnValue("Decimal", out DecimalValue);
                            float tempDecimalValue = 0;
                            float.TryParse(DecimalValue, out tempDecimalValue);
                            ResolveParameterValue(TempParameterValue, Parameter.DataType, tempDecimalValue, out scaledValue);
                            // A raw 65535 with a Decimal of 10 scales to exactly 6553.5. That
                            // reading leaves Parameter.Value and DoubleValue as they were, and
                            // only reports the old value back as text.
                            if (scaledValue != 6553.5)
                            {
                                Parameter.Value = (float)scaledValue;
                                Parameter.DoubleValue = scaledValue;
                                ParameterValue = Parameter.Value.ToString();
                            }
                            else
                                ParameterValue = Parameter.Value.ToString();
                            // IsPNURead is set even when the 6553.5 reading was ignored. Alarm
                            // bits sharing this PNU then count it as read.
                            Parameter.IsPNURead = true;
                            // This short pause between single-parameter reads is kept after every
                            // successful read.
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the read status by PNU.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        private bool GetReadStatusByPNU(IParameter parameter)
        {
            bool result = false;
            int pnu;
            float val = 0;
            double doubleVal = 0;
            int initialPNU = 0;
            // The sharing logic applies only to BIT parameters, because several alarm bits live in
            // one PNU. Every other data type always returns false here, so it is always read from
            // the device.
            if (parameter != null && parameter.DataType == "BIT")
            {
                int iReturn = parameter.GetColumnValue("PNU", out pnu);

                if (iReturn == (int)Constants.EnumErrors.VALIDATE && !parameter.IsPNURead)
                {
                    // This loop finds the first alarm in mAlarmList that has been read and whose
                    // PNU is not yet in PNUList. Its value and PNU are kept, and the PNU is
                    // recorded, so each shared PNU is used as a source only once.
                    foreach (string tempAlarmkey in mAlarmList)
                    {
                        if (mParameterCollection.ContainsKey(tempAlarmkey))
                        {
                            IParameter tempParameter = null;
                            mParameterCollection.TryGetValue(tempAlarmkey, out tempParameter);
                            if (tempParameter.IsPNURead)
                            {
                                int tempPnu;
                                tempParameter.GetColumnValue("PNU", out tempPnu);
                                if (!PNUList.Contains(tempPnu.ToString()))
                                {
                                    val = tempParameter.Value;
                                    doubleVal = tempParameter.DoubleValue;
                                    initialPNU = tempPnu;
                                    PNUList.Add(tempPnu.ToString());
                                    break;
                                }
                            }
                        }
                    }

                    // Every alarm whose PNU equals the recorded source PNU gets the whole source
                    // value and is marked read. Returning true tells ReadInstData to skip the
                    // device read for this parameter.
                    if (!parameter.IsPNURead && pnu == initialPNU && PNUList.Contains(pnu.ToString()))
                    {
                        foreach (string tempAlarmkey in mAlarmList)
                        {
                            if (mParameterCollection.ContainsKey(tempAlarmkey))
                            {
                                IParameter tempParameter = null;
                                mParameterCollection.TryGetValue(tempAlarmkey, out tempParameter);
                                int tempPnu;
                                tempParameter.GetColumnValue("PNU", out tempPnu);

                                if (tempPnu == initialPNU)
                                {
                                    tempParameter.Value = val;
                                    tempParameter.DoubleValue = doubleVal;
                                    tempParameter.IsPNURead = true;
                                    result = true;
                                }
                            }
                        }
                    }
                }

            }

            return result;

        }

        /// <summary>
        /// Resolves the parameter value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="DataType">Type of the data.</param>
        /// <param name="ScaleValue">The scale value.</param>
        /// <param name="convertedValue">The converted value.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public int ResolveParameterValue(int value, string DataType, float ScaleValue, out double convertedValue)
        {
            if (DataType == "Float")
            {
                // The raw reading is treated as a 16-bit two's-complement word. When bit 15 is
                // set, the value is sign-extended by inverting the low 16 bits, adding one and
                // negating. For example, 0xFFF6 (65526) becomes 9, then 10, then -10.
                if ((value & 0x8000) == 0x8000)
                {
                    value = value ^ 0xFFFF;
                    value = value + 1;
                    value = -value;
                }
            }
            else if (DataType == "INT")
            {
                if ((value & 0x8000) == 0x8000)
                {
                    value = value ^ 0xFFFF;
                    value = value + 1;
                    value = -value;
                }
            }

            // The Decimal column is a divisor, not a count of places. With a raw value of -10 and
            // a scale of 10 the result is -1.0. A scale of 1, 0 or an unparsable value leaves the
            // number unscaled.
            if (ScaleValue > 1)
            {
                convertedValue = value / ScaleValue;

            }
            else
            {
                convertedValue = value;

            }
            return 1;

        }

        /// <summary>
        /// Resolves the value.
        /// </summary>
        /// <param name="IPARAMETER">The i parameter.</param>
        /// <param name="InputValue">The input value.</param>
        /// <param name="OutputValue">The output value.</param>
        /// <returns></returns>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            int retVal = 0;
            OutputValue = "";
            if (IPARAMETER != null)
            {
                // DoubleValue is truncated to an unsigned integer, so only whole-number bits are
                // inspected and positions must lie within 0 to 31.
                uint InputVal = (uint)IPARAMETER.DoubleValue;

                // This part of code calculates the bit positions and displays the values on the screen accordingly..
                if (IPARAMETER.DataType == Constants.BIT)
                {
                    string BitPosition;


                    IPARAMETER.GetColumnValue("BitPosition", out BitPosition);

                    int actualbitposition = int.Parse(BitPosition);
                    // The value is split into bytes in machine order, which is little-endian on
                    // this platform. Byte index = position / 8 and the bit within it = position %
                    // 8. For example, position 10 with value 0x0400 selects byte 1 (0x04) and bit
                    // 2, which is set.
                    byte[] array = BitConverter.GetBytes(InputVal);

                    int data = actualbitposition / 8;
                    int actualvalue = array[data];
                    actualbitposition -= data * 8;

                    string strvalue = GetBinaryString(actualvalue);
                    string BitValue = strvalue.Substring(actualbitposition, 1);

                    int TheValue = 0;
                    if (BitValue == "1")
                    {
                        TheValue = 1;
                    }

                    string displaycolumnname;



                    // The enum text is taken from the column configured for parameter display.
                    // When that column is empty for this parameter, the plain "Enum" column is
                    // used instead.
                    mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out displaycolumnname);

                    string selectedBitColumnName;
                    mMapMgr.GetColumnName(displaycolumnname, "Enum", out selectedBitColumnName);

                    string Enumerationvalue = "";
                    IPARAMETER.GetColumnValue(selectedBitColumnName, out Enumerationvalue);

                    if (string.IsNullOrEmpty(Enumerationvalue))
                    {
                        IPARAMETER.GetColumnValue("Enum", out Enumerationvalue);
                    }

                    OutputValue = getEnumName(Enumerationvalue, TheValue);
                    retVal = 1;



                    return retVal;
                }

                // ENUM values are passed through unchanged but still return 0. Only the BIT path
                // returns 1.
                if (IPARAMETER.DataType.ToUpper() == "ENUM")
                {
                    OutputValue = InputValue;

                    return retVal;
                }
            }
            return retVal;
        }

        /// <summary>
        /// To get the binary value of the Integer Value.
        /// </summary>
        /// <param name="inputValue"></param>
        /// <returns></returns>
        private static string GetBinaryString(int inputValue)
        {
            char[] Bytevalue = new char[8];

            int j = 0;
            for (int i = 0; i < 8; i++)
            {
                // Characters are emitted least significant bit first, so index n in the string is
                // bit n. For example, 4 gives "00100000".
                if ((inputValue & (1 << i)) != 0)
                {
                    Bytevalue[j] = '1';
                }
                else
                {
                    Bytevalue[j] = '0';

                }
                j++;
            }
            return new string(Bytevalue);

        }

        /// <summary>
        /// Gets the enum name.
        /// </summary>
        /// <param name="ENUM">The ENUM.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        private string getEnumName(string ENUM, int value)
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(ENUM) && !(value < 0))
            {
                // The enum text is a comma-separated list of value:label pairs, such as
                // "0:Off,1:On". Value 1 returns "On". Pairs without a colon, a negative value or
                // no match give an empty string.
                string[] TempEnum = ENUM.Split(',');
                if (TempEnum.Length != 0)
                {
                    for (int i = 0; i < TempEnum.Length; i++)
                    {
                        string[] ParameterValue = TempEnum[i].Split(':');

                        if (ParameterValue != null && ParameterValue.Length >= 2)
                        {
                            if (ParameterValue[0] == value.ToString())
                            {
                                result = ParameterValue[1];
                                break;
                            }
                        }

                    }

                }
            }

            return result;
        }

        /// <summary>
        /// To save the Comm key and comm object.
        /// </summary>
        /// <param name="CommKey"></param>
        /// <param name="ObjICommObject"></param>
        public void SetCommObject(string CommKey, ref ICommObject ObjICommObject)
        {

            mCommKey = CommKey;
            mCommObject = ObjICommObject;

        }

        /// <summary>
        /// To the set parameter value from the controller to the UI.
        /// </summary>
        /// <param name="ParameterCollection"></param>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            string ProductTag = "";
            mParameterCollection = ParameterCollection;
            mProductConfig.GetProductConfigInfo(mName0, Constants.DATABASE, mName1, mName2, mName3, mName4, Constants.STATUSINFO, out ProductTag);
            // The status file name comes from product configuration and is resolved under the
            // Configurations folder next to the executable.
            ProductTag = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Configurations\" + ProductTag);
            if (ProductTag != "")
            {
                XmlDocument Doc = new XmlDocument();
                if (System.IO.File.Exists(ProductTag))
                {
                    Doc.Load(ProductTag);
                    XmlNodeList AlarmList = Doc.DocumentElement.SelectNodes("Alarm");
                    if (AlarmList != null)
                    {
                        mAlarmList = new string[AlarmList.Count];
                        for (int i = 0; i < AlarmList.Count; i++)
                        {
                            // The first attribute of each Alarm element is taken as the parameter
                            // key, whatever its name.
                            mAlarmList[i] = AlarmList[i].Attributes[0].Value;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// To writing 6B whenever it required like after the EKE 1C write.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Write6BCommand(uint value)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the parameter value to online device.
        /// </summary>
        /// <param name="IPARAMETER">The i parameter.</param>
        /// <returns>
        /// An integer
        /// </returns>
        public int WriteInstData(IParameter IPARAMETER)
        {
            int response;
            if (IPARAMETER != null)
            {
                string VariableName;
                int PNU = 0;
                // Both "Name" and "VariableName" must resolve. VariableName ends up holding the
                // value used for the baud-rate check and the failure log.
                response = IPARAMETER.GetColumnValue("Name", out VariableName);
                if (response == 1)
                {
                    response = IPARAMETER.GetColumnValue("VariableName", out VariableName);
                    if (response == 1)
                    {
                        response = IPARAMETER.GetColumnValue("PNU", out PNU);
                        if (response == 1)
                        {
                            string decimalValue;
                            IPARAMETER.GetColumnValue("Decimal", out decimalValue);
                            float tempdecimalValue = 0;
                            float.TryParse(decimalValue, out tempdecimalValue);
                            if (tempdecimalValue <= 0)
                            {
                                tempdecimalValue = 1;
                            }

                            // The engineering value is multiplied by the Decimal divisor to get
                            // the raw integer, and the cast truncates it. For example, 2.5 with
                            // Decimal 10 sends 25, and 2.56 sends 25 as well. When Decimal is
                            // missing or unparsable the factor is 1, so the value is sent unscaled.
                            int InitialValue = (int)(IPARAMETER.Value * tempdecimalValue);
                            response = objIUSBMyk.WriteSingleParameterValue(Convert.ToInt32(mName4), PNU, InitialValue);
                            // For the CAN baud-rate parameter the written raw value is the table
                            // index. The matching rate is recorded, so the next identification
                            // tries it first. For example, writing 3 records 250000.
                            if (response == 1 && VariableName == Constants.PAR_CAN_BAUDRATE)
                            {

                                int[] CANBaud = { 20000, 50000, 125000, 250000, 500000, 1000000 };

                                mLogFile.LogLastBaudRate(Constants.LASTBAUDRATE_PATH, CANBaud[InitialValue].ToString());

                            }

                            Thread.Sleep(10);
                            // A failed write is only logged here. The non-1 response is still
                            // returned, so callers can stop.
                            if (response != 1)
                            {
                                mLogFile.LogData(Constants.LOGFILE_PATH, "objIUSBMyk.WriteSingleParameterValue failed in EKEConfiguration.cs, WriteInstData() Method" + VariableName + "-" + PNU + "-" + InitialValue + "-" + response);
                            }
                        }
                    }
                }
            }
            else
            {
                response = 0;
            }

            return response;
        }

        /// <summary>
        /// Initla constructor for the Classs with the Parameters given.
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
        /// <returns></returns>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IProjectMgr objIProjectMgr)
        {
            int iReturn;
            try
            {
                this.mName0 = Name0;
                this.mName1 = Name1;
                this.mName2 = Name2;
                this.mName3 = Name3;
                this.mName4 = Name4;
                this.mName5 = Name5;
                this.mLogFile = ObjILogFile;
                this.mProductConfig = ObjIProductConfig;
                this.mSettings = ObjISettings;
                this.mMapMgr = ObjIMapMgr;
                this.mDAMgr = ObjIDAMgr;
                mUserName = UserName;
                this.mProjectMgr = objIProjectMgr;
                // PNUList is reset on every Init, so shared-PNU bookkeeping starts empty for each
                // newly initialised device.
                PNUList = new List<string>();


                mVisibilityRuleEKE = new VisibilityRule();
                String productconfigurationfile;
                this.mProductConfig.GetProductConfigInfo(mName0, Constants.MAPFILE, Constants.PARAMETERDISPLAY, Constants.VALUE, out productconfigurationfile);
                mCommonFeatureEKE = new CommonFeatures();
                mVisibilityRuleEKE.InitVisibility(mName0, mName1, mName2, productconfigurationfile, this.mMapMgr, this.mProductConfig);
                iReturn = 1;
            }
            catch
            {
                // Any failure while setting up the visibility rules or common features is reported
                // as INIT_FAILURE. Fields assigned before the failure keep their new values.
                iReturn = (int)Constants.EnumErrors.INIT_FAILURE;
            }
            return iReturn;
        }

        /// <summary>
        /// Uns the initialize.
        /// </summary>
        /// <returns></returns>
        public int UnInit()
        {
            int iReturn = 0;

            try
            {
                this.mProductConfig = null;
                this.mSettings = null;
                this.mMapMgr = null;


                iReturn = 1;
            }
            catch
            {
                iReturn = (int)Constants.EnumErrors.UNINIT_FAILURE;
            }
            finally
            {
                // The log object is cleared even if clearing the other references failed.
                this.mLogFile = null;
            }
            return iReturn;
        }

        /// <summary>
        /// To do the migration of the controller name from EKE to EKE1x.
        /// </summary>
        /// <param name="ConfigFilePath"></param>
        public void Migrate(string ConfigFilePath)
        {
            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                string directory = System.IO.Path.GetDirectoryName(ConfigFilePath);
                if (Directory.Exists(directory) && File.Exists(ConfigFilePath))
                {
                    FileInfo info = new FileInfo(ConfigFilePath);
                    long length = info.Length;

                    if (length > 0)
                    {


                        XmlTextReader xmlreader = new XmlTextReader(ConfigFilePath);
                        xmlreader.XmlResolver = null;
                        XmlDocument xmlFile = new XmlDocument();
                        xmlFile.Load(xmlreader);
                        xmlreader.Close();
                        XmlElement root = xmlFile.DocumentElement;
                        XmlNode name0Node = root.SelectSingleNode("Name0");
                        XmlNode name1Node = root.SelectSingleNode("Name1");
                        if (name0Node != null)
                        {
                            // Only files whose series is "EKE" are renamed to "EKE1x" with variant
                            // "EKE1C". The document is saved whenever a Name0 element exists.
                            if (name0Node.InnerText == "EKE")
                            {
                                name0Node.InnerText = "EKE1x";
                                name1Node.InnerText = "EKE1C";
                            }
                            xmlFile.Save(ConfigFilePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To apply the EKE Rule which needs to be implemented in the UI code.
        /// </summary>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        public int ApplyEKERule(ref Dictionary<string, float> ParameterCollection)
        {
            int iReturn = 0;
            if (ParameterCollection != null)
            {
                // Each application selection fixes the superheat reference mode, Tn and the KpT0
                // divisor: 0 and 4 use 1.5, 1 uses 2.5, and 2, 3 and 5 use 2. Selections 3 and 4
                // also derive heating gains with a divisor of 1.5.
                if (ParameterCollection["Par_ApplicationSelect"] == 0)
                {
                    ParameterCollection["Par_ShRef_Mode"] = 1;
                    ParameterCollection["Par_ShCtrl_Tn"] = 90;
                    CalculateValue(ref ParameterCollection, 0.75f, 1.5f);
                }
                else if (ParameterCollection["Par_ApplicationSelect"] == 1)
                {
                    ParameterCollection["Par_ShRef_Mode"] = 2;
                    ParameterCollection["Par_ShCtrl_Tn"] = 120;
                    CalculateValue(ref ParameterCollection, 0.75f, 2.5f);
                }
                else if (ParameterCollection["Par_ApplicationSelect"] == 2 || ParameterCollection["Par_ApplicationSelect"] == 5)
                {
                    ParameterCollection["Par_ShRef_Mode"] = 2;
                    ParameterCollection["Par_ShCtrl_Tn"] = 90;
                    CalculateValue(ref ParameterCollection, 0.75f, 2);
                }
                else if (ParameterCollection["Par_ApplicationSelect"] == 3)
                {
                    ParameterCollection["Par_ShRef_Mode"] = 1;
                    ParameterCollection["Par_ShCtrl_Tn"] = 90;
                    CalculateValue(ref ParameterCollection, 0.75f, 2);
                    mParameterCollection["Par_Heat_ShCtrl_Tn"].Value = 90;
                    CalculateHeatValue(ref ParameterCollection, 0.75f, 1.5f);
                }
                else if (ParameterCollection["Par_ApplicationSelect"] == 4)
                {
                    ParameterCollection["Par_ShRef_Mode"] = 1;
                    ParameterCollection["Par_ShCtrl_Tn"] = 90;
                    CalculateValue(ref ParameterCollection, 0.75f, 1.5f);
                    mParameterCollection["Par_Heat_ShCtrl_Tn"].Value = 90;
                    CalculateHeatValue(ref ParameterCollection, 0.75f, 1.5f);
                }
                // Cooling start-up and superheat limits are recalculated only while the start-up
                // parameters still hold these values: mode 0, time 90, minimum 15 and SH close
                // used.
                if (mParameterCollection["Par_Startup_Mode"].Value == 0 && mParameterCollection["Par_StartUpTime"].Value == 90 &&
                    mParameterCollection["Par_Minimum_Startup_Time"].Value == 15 &&
                    mParameterCollection["Par_SH_Close_Used"].Value == 1)
                {
                    CalculateCoolingValuesforAllApp(ref ParameterCollection);
                }
                // Heating limits are recalculated only while heating start-up time is 90 and
                // minimum is 15.
                if (mParameterCollection["Par_Heat_StartUpTime"].Value == 90 && mParameterCollection["Par_Heat_Minimum_Startup_Time"].Value == 15)
                {
                    CalculateHeatingValuesforAllApp(ref ParameterCollection);
                }
            }
            // 0 is returned in every case, including when all calculations ran.
            return iReturn;
        }

        /// <summary>
        /// Calculates the value.
        /// </summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="N020NumeratorVal">The n020 numerator value.</param>
        /// <param name="N004DenominatorVal">The n004 denominator value.</param>
        /// <returns>An integer</returns>
        public int CalculateValue(ref Dictionary<string, float> ParameterCollection, float N020NumeratorVal, float N004DenominatorVal)
        {
            int response;
            float Par_ShCtrl_KpT0 = 0;
            float Par_ShCtrl_Kp = 0;
            // KpT0 = valve size x numerator / temperature difference, and Kp = KpT0 / denominator.
            // For example, a size of 10, a difference of 5, 0.75 and 1.5 give a KpT0 of 1.5 and a
            // Kp of 1.0. A difference of 0 gives an infinite float result, not an exception.
            Par_ShCtrl_KpT0 = ParameterCollection["Par_Wizard_valve_dim"] * N020NumeratorVal / ParameterCollection["Par_Wizard_temp_diff"];
            Par_ShCtrl_Kp = Par_ShCtrl_KpT0 / N004DenominatorVal;

            float scaledValue = 0;
            // Both gains are rounded to the Decimal places of their parameter. Kp is only rounded
            // and stored if KpT0 succeeded.
            response = GetwithscaleValue("Par_ShCtrl_KpT0", Par_ShCtrl_KpT0, out scaledValue);
            if (response == 1)
            {
                ParameterCollection["Par_ShCtrl_KpT0"] = scaledValue;

                response = GetwithscaleValue("Par_ShCtrl_Kp", Par_ShCtrl_Kp, out scaledValue);
                if (response == 1)
                {
                    ParameterCollection["Par_ShCtrl_Kp"] = scaledValue;
                    response = 1;
                }
            }
            return response;
        }

        /// <summary>
        /// Calculates the heat value.
        /// </summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="N020NumeratorVal">The n020 numerator value.</param>
        /// <param name="N004DenominatorVal">The n004 denominator value.</param>
        /// <returns>An integer</returns>
        public int CalculateHeatValue(ref Dictionary<string, float> ParameterCollection, float N020NumeratorVal, float N004DenominatorVal)
        {
            int iReturn;

            float HeatShCtrl_KpT0 = 0;
            float HeatShCtrl_Kp = 0;
            float scaledValue = 0;
            // The heating gains use the cooling wizard valve size and temperature difference. They
            // are written both to the stored parameters and to the wizard dictionary, and the
            // method always returns 1.
            HeatShCtrl_KpT0 = ParameterCollection["Par_Wizard_valve_dim"] * N020NumeratorVal / ParameterCollection["Par_Wizard_temp_diff"];
            mParameterCollection["Par_Heat_ShCtrl_KpT0"].Value = HeatShCtrl_KpT0;
            iReturn = GetwithscaleValue("Par_Heat_ShCtrl_KpT0", mParameterCollection["Par_Heat_ShCtrl_KpT0"].Value, out scaledValue);

            if (iReturn == 1)
            {
                mParameterCollection["Par_Heat_ShCtrl_KpT0"].Value = scaledValue;
                ParameterCollection["Par_Heat_ShCtrl_KpT0"] = scaledValue;
            }
            HeatShCtrl_Kp = HeatShCtrl_KpT0 / N004DenominatorVal;
            mParameterCollection["Par_Heat_ShCtrl_Kp"].Value = HeatShCtrl_Kp;

            iReturn = GetwithscaleValue("Par_Heat_ShCtrl_Kp", mParameterCollection["Par_Heat_ShCtrl_Kp"].Value, out scaledValue);
            if (iReturn == 1)
            {
                mParameterCollection["Par_Heat_ShCtrl_Kp"].Value = scaledValue;
                ParameterCollection["Par_Heat_ShCtrl_Kp"] = scaledValue;
            }
            iReturn = 1;
            return iReturn;
        }

        /// <summary>
        /// Normalises to minimum and maximum.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="val">The value.</param>
        public void NormalisetoMinMax(float min, float max, ref float val)
        {
            if (val > max)
            {
                val = max;
            }
            else if (val < min)
            {
                val = min;
            }
        }

        /// <summary>
        /// Normalises to minimum.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="val">The value.</param>
        public void NormalisetoMin(float min, ref float val)
        {
            if (val < min)
            {
                val = min;
            }
        }

        /// <summary>
        /// Normalises to maximum.
        /// </summary>
        /// <param name="max">The maximum.</param>
        /// <param name="val">The value.</param>
        public void NormalisetoMax(float max, ref float val)
        {
            if (val > max)
            {
                val = max;
            }
        }


        /// <summary>
        /// Calculates the cooling values forall applications.
        /// </summary>
        /// <param name="TempParameterCollection">The parameter collection.</param>
        /// <returns>An integer</returns>
        public int CalculateCoolingValuesforAllApp(ref Dictionary<string, float> TempParameterCollection)
        {
            int response;
            try
            {
                // Start-up opening = valve size x 0.8, clamped to 10 to 40. For example, a size of
                // 60 gives 48, which is clamped to 40, and a size of 5 gives 4, which is raised to
                // 10.
                mParameterCollection["Par_StartUpOd"].Value = (float)(TempParameterCollection["Par_Wizard_valve_dim"] * 0.8);
                float scaledvalue = 0;
                float temp = mParameterCollection["Par_StartUpOd"].Value;
                NormalisetoMinMax(10, 40, ref temp);
                mParameterCollection["Par_StartUpOd"].Value = temp;

                response = GetwithscaleValue("Par_StartUpOd", mParameterCollection["Par_StartUpOd"].Value, out scaledvalue);
                if (response == 1)
                {
                    mParameterCollection["Par_StartUpOd"].Value = scaledvalue;
                    TempParameterCollection["Par_StartUpOd"] = scaledvalue;
                }

                // Limits derived from the wizard temperature difference: reference = diff x 0.65
                // (at least 4), minimum = diff x 0.5 (at least 4 in reference modes 1 and 3,
                // otherwise at least 6), maximum = diff x 0.9 (at most 20). For example, a diff of
                // 10 gives 6.5, 5 and 9.
                mParameterCollection["Par_SH_Reference"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.65);
                temp = mParameterCollection["Par_SH_Reference"].Value;
                NormalisetoMin(4, ref temp);
                mParameterCollection["Par_SH_Reference"].Value = temp;

                response = GetwithscaleValue("Par_SH_Reference", mParameterCollection["Par_SH_Reference"].Value, out scaledvalue);
                if (response == 1)
                {
                    mParameterCollection["Par_SH_Reference"].Value = scaledvalue;
                    TempParameterCollection["Par_SH_Reference"] = scaledvalue;
                }

                if (TempParameterCollection["Par_ShRef_Mode"] == 1 || TempParameterCollection["Par_ShRef_Mode"] == 3)
                {
                    mParameterCollection["Par_ShMin"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.5);
                    temp = mParameterCollection["Par_ShMin"].Value;
                    NormalisetoMin(4, ref temp);
                    mParameterCollection["Par_ShMin"].Value = temp;
                    response = GetwithscaleValue("Par_ShMin", mParameterCollection["Par_ShMin"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_ShMin"].Value = scaledvalue;
                        TempParameterCollection["Par_ShMin"] = scaledvalue;
                    }
                }
                else
                {
                    mParameterCollection["Par_ShMin"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.5);
                    temp = mParameterCollection["Par_ShMin"].Value;
                    NormalisetoMin(6, ref temp);
                    mParameterCollection["Par_ShMin"].Value = temp;
                    response = GetwithscaleValue("Par_ShMin", mParameterCollection["Par_ShMin"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_ShMin"].Value = scaledvalue;
                        TempParameterCollection["Par_ShMin"] = scaledvalue;
                    }
                }
                mParameterCollection["Par_ShMax"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.9);
                temp = mParameterCollection["Par_ShMax"].Value;
                NormalisetoMax(20, ref temp);
                mParameterCollection["Par_ShMax"].Value = temp;

                response = GetwithscaleValue("Par_ShMax", mParameterCollection["Par_ShMax"].Value, out scaledvalue);
                if (response == 1)
                {
                    mParameterCollection["Par_ShMax"].Value = scaledvalue;
                    TempParameterCollection["Par_ShMax"] = scaledvalue;
                }

                // The close set point is derived from the minimum (or from the reference in mode
                // 0) minus 2, clamped to 2 to 6. It must be computed after those values are final.
                // For example, a minimum of 5 gives 3, and a minimum of 10 gives 8, which is
                // clamped to 6.
                if (TempParameterCollection["Par_ShRef_Mode"] != 0)
                {
                    mParameterCollection["Par_ShClose_SetPoint"].Value = mParameterCollection["Par_ShMin"].Value - 2;
                    temp = mParameterCollection["Par_ShClose_SetPoint"].Value;
                    NormalisetoMinMax(2, 6, ref temp);
                    mParameterCollection["Par_ShClose_SetPoint"].Value = temp;
                    response = GetwithscaleValue("Par_ShClose_SetPoint", mParameterCollection["Par_ShClose_SetPoint"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_ShClose_SetPoint"].Value = scaledvalue;
                        TempParameterCollection["Par_ShClose_SetPoint"] = scaledvalue;
                    }
                }
                else
                {
                    mParameterCollection["Par_ShClose_SetPoint"].Value = mParameterCollection["Par_SH_Reference"].Value - 2;
                    temp = mParameterCollection["Par_ShClose_SetPoint"].Value;
                    NormalisetoMinMax(2, 6, ref temp);
                    mParameterCollection["Par_ShClose_SetPoint"].Value = temp;
                    response = GetwithscaleValue("Par_ShClose_SetPoint", mParameterCollection["Par_ShClose_SetPoint"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_ShClose_SetPoint"].Value = scaledvalue;
                        TempParameterCollection["Par_ShClose_SetPoint"] = scaledvalue;
                    }
                }
                // Sensor selection 0 uses a motor Tn of 1800. Any other selection uses 240. Kp is
                // 3 in both cases.
                if (TempParameterCollection["Par_SensorSelect"] == 0)
                {
                    mParameterCollection["Par_MtrCtrl_Tn"].Value = 1800;
                    mParameterCollection["Par_MtrCtrl_Kp"].Value = 3;
                    response = GetwithscaleValue("Par_MtrCtrl_Tn", mParameterCollection["Par_MtrCtrl_Tn"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_MtrCtrl_Tn"].Value = scaledvalue;
                        TempParameterCollection["Par_MtrCtrl_Tn"] = scaledvalue;
                    }
                    response = GetwithscaleValue("Par_MtrCtrl_Kp", mParameterCollection["Par_MtrCtrl_Kp"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_MtrCtrl_Kp"].Value = scaledvalue;
                        TempParameterCollection["Par_MtrCtrl_Kp"] = scaledvalue;
                    }
                }
                else
                {
                    mParameterCollection["Par_MtrCtrl_Tn"].Value = 240;
                    mParameterCollection["Par_MtrCtrl_Kp"].Value = 3;
                    response = GetwithscaleValue("Par_MtrCtrl_Tn", mParameterCollection["Par_MtrCtrl_Tn"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_MtrCtrl_Tn"].Value = scaledvalue;
                        TempParameterCollection["Par_MtrCtrl_Tn"] = scaledvalue;
                    }
                    response = GetwithscaleValue("Par_MtrCtrl_Kp", mParameterCollection["Par_MtrCtrl_Kp"].Value, out scaledvalue);
                    if (response == 1)
                    {
                        mParameterCollection["Par_MtrCtrl_Kp"].Value = scaledvalue;
                        TempParameterCollection["Par_MtrCtrl_Kp"] = scaledvalue;
                    }
                }
                response = 1;
            }
            catch
            {
                response = 0;
            }
            return response;
        }

        /// <summary>
        /// Calculates the heating values forall applications.
        /// </summary>
        /// <param name="TempParameterCollection">The parameter collection.</param>
        /// <returns>An integer</returns>
        public int CalculateHeatingValuesforAllApp(ref Dictionary<string, float> TempParameterCollection)
        {
            int iReturn;
            float scaledValue = 0;
            // The heating start-up opening uses the heating valve size. The superheat limits reuse
            // the cooling temperature difference and Par_ShRef_Mode, with the same factors and
            // clamps as cooling.
            mParameterCollection["Par_Heat_StartUpOd"].Value = (float)(TempParameterCollection["Par_Wizard_heat_valve_dim"] * 0.8);
            float TempValue = mParameterCollection["Par_Heat_StartUpOd"].Value;
            NormalisetoMinMax(10, 40, ref TempValue);
            mParameterCollection["Par_Heat_StartUpOd"].Value = TempValue;
            iReturn = GetwithscaleValue("Par_Heat_StartUpOd", mParameterCollection["Par_Heat_StartUpOd"].Value, out scaledValue);
            if (iReturn == 1)
            {
                mParameterCollection["Par_Heat_StartUpOd"].Value = scaledValue;
                TempParameterCollection["Par_Heat_StartUpOd"] = scaledValue;
            }
            mParameterCollection["Par_Heat_SH_Reference"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.65);
            TempValue = mParameterCollection["Par_Heat_SH_Reference"].Value;
            NormalisetoMin(4, ref TempValue);
            mParameterCollection["Par_Heat_SH_Reference"].Value = TempValue;

            iReturn = GetwithscaleValue("Par_Heat_SH_Reference", mParameterCollection["Par_Heat_SH_Reference"].Value, out scaledValue);
            if (iReturn == 1)
            {
                mParameterCollection["Par_Heat_SH_Reference"].Value = scaledValue;
                TempParameterCollection["Par_Heat_SH_Reference"] = scaledValue;
            }
            if (TempParameterCollection["Par_ShRef_Mode"] == 1 || TempParameterCollection["Par_ShRef_Mode"] == 3)
            {
                mParameterCollection["Par_Heat_ShMin"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.5);
                TempValue = mParameterCollection["Par_Heat_ShMin"].Value;
                NormalisetoMin(4, ref TempValue);
                mParameterCollection["Par_Heat_ShMin"].Value = TempValue;

                iReturn = GetwithscaleValue("Par_Heat_ShMin", mParameterCollection["Par_Heat_ShMin"].Value, out scaledValue);
                if (iReturn == 1)
                {
                    mParameterCollection["Par_Heat_ShMin"].Value = scaledValue;
                    TempParameterCollection["Par_Heat_ShMin"] = scaledValue;
                }
            }
            else
            {
                mParameterCollection["Par_Heat_ShMin"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.5);
                TempValue = mParameterCollection["Par_Heat_ShMin"].Value;
                NormalisetoMin(6, ref TempValue);
                mParameterCollection["Par_Heat_ShMin"].Value = TempValue;

                iReturn = GetwithscaleValue("Par_Heat_ShMin", mParameterCollection["Par_Heat_ShMin"].Value, out scaledValue);
                if (iReturn == 1)
                {
                    mParameterCollection["Par_Heat_ShMin"].Value = scaledValue;
                    TempParameterCollection["Par_Heat_ShMin"] = scaledValue;
                }
            }
            mParameterCollection["Par_Heat_ShMax"].Value = (float)(TempParameterCollection["Par_Wizard_temp_diff"] * 0.9);
            TempValue = mParameterCollection["Par_Heat_ShMax"].Value;
            NormalisetoMax(20, ref TempValue);
            mParameterCollection["Par_Heat_ShMax"].Value = TempValue;

            iReturn = GetwithscaleValue("Par_Heat_ShMax", mParameterCollection["Par_Heat_ShMax"].Value, out scaledValue);
            if (iReturn == 1)
            {
                mParameterCollection["Par_Heat_ShMax"].Value = scaledValue;
                TempParameterCollection["Par_Heat_ShMax"] = scaledValue;
            }

            if (TempParameterCollection["Par_ShRef_Mode"] != 0)
            {
                mParameterCollection["Par_Heat_ShClose_SetPoint"].Value = mParameterCollection["Par_Heat_ShMin"].Value - 2;
                TempValue = mParameterCollection["Par_Heat_ShClose_SetPoint"].Value;
                NormalisetoMinMax(2, 6, ref TempValue);
                mParameterCollection["Par_Heat_ShClose_SetPoint"].Value = TempValue;

                iReturn = GetwithscaleValue("Par_Heat_ShClose_SetPoint", mParameterCollection["Par_Heat_ShClose_SetPoint"].Value, out scaledValue);
                if (iReturn == 1)
                {
                    mParameterCollection["Par_Heat_ShClose_SetPoint"].Value = scaledValue;
                    TempParameterCollection["Par_Heat_ShClose_SetPoint"] = scaledValue;
                }
            }
            else
            {
                mParameterCollection["Par_Heat_ShClose_SetPoint"].Value = mParameterCollection["Par_Heat_SH_Reference"].Value - 2;
                TempValue = mParameterCollection["Par_Heat_ShClose_SetPoint"].Value;
                NormalisetoMinMax(2, 6, ref TempValue);
                mParameterCollection["Par_Heat_ShClose_SetPoint"].Value = TempValue;

                iReturn = GetwithscaleValue("Par_Heat_ShClose_SetPoint", mParameterCollection["Par_Heat_ShClose_SetPoint"].Value, out scaledValue);
                if (iReturn == 1)
                {
                    mParameterCollection["Par_Heat_ShClose_SetPoint"].Value = scaledValue;
                    TempParameterCollection["Par_Heat_ShClose_SetPoint"] = scaledValue;
                }
            }
            iReturn = 1;
            return iReturn;
        }

        /// <summary>
        /// This function applies the formatting rule for Parameters UI. 
        /// The formatting rule is applied on EKE Rule parameters
        /// to display rounded values as per the Decimal place of the parameter.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="Value">The value.</param>
        /// <param name="formattedValue">The formatted value.</param>
        /// <returns></returns>
        public int GetwithscaleValue(string parameterName, float Value, out float formattedValue)
        {
            int result = 0;
            formattedValue = 0;
            IParameter tmpVal;
            mParameterCollection.TryGetValue(parameterName, out tmpVal);
            if (tmpVal != null)
            {
                string DecimalValue;
                result = tmpVal.GetColumnValue("Decimal", out DecimalValue);
                // Rounding follows the parameter's Decimal divisor: 10 rounds to 1 place, 100 to 2
                // and 1000 to 3. For example, 1.2345 with 100 gives 1.23. Other divisors pass the
                // value through unchanged.
                if (DecimalValue == "10")
                {
                    formattedValue = (float)Math.Round(Value, 1);
                }
                else if (DecimalValue == "100")
                {
                    formattedValue = (float)Math.Round(Value, 2);
                }
                else if (DecimalValue == "1000")
                {
                    formattedValue = (float)Math.Round(Value, 3);
                }
                else
                {
                    formattedValue = Value;
                }
            }
            // The result is the outcome of reading the Decimal column. An unknown parameter
            // returns 0 with formattedValue set to 0, and callers then skip the update.
            return result;
        }

        /// <summary>
        /// Replaces the old software and database version entries by the mapped product version.
        /// </summary>
        /// <param name="Name1">The controller name.</param>
        /// <param name="ProductSpecificInfo">The product specific information.</param>
        /// <returns></returns>
        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo)
        {
            int result = (int)Constants.EnumErrors.VALIDATE;


            if (ProductSpecificInfo != null && !string.IsNullOrEmpty(Name1))
            {

                string oldSWVersion = string.Empty;
                string newProductVersion = string.Empty;
                // The software version is mapped first, then the database version. The result
                // reflects only the last lookup, and VALIDATE is returned when neither key is
                // present.
                if (ProductSpecificInfo.ContainsKey("DatabaseVersion") || ProductSpecificInfo.ContainsKey("SoftwareVersion"))
                {

                    ProductSpecificInfo.TryGetValue("SoftwareVersion", out oldSWVersion);

                    result = GetPVNumber(Name1, oldSWVersion, out newProductVersion);
                    if (result == (int)Constants.EnumErrors.VALIDATE)
                    {
                        ProductSpecificInfo.Remove("SoftwareVersion");
                        ProductSpecificInfo.Add("ProductVersion", newProductVersion);

                    }
                    ProductSpecificInfo.TryGetValue("DatabaseVersion", out oldSWVersion);
                    result = GetPVNumber(Name1, oldSWVersion, out newProductVersion);
                    if (result == (int)Constants.EnumErrors.VALIDATE)
                    {
                        ProductSpecificInfo.Remove("DatabaseVersion");
                        ProductSpecificInfo["ProductVersion"] = newProductVersion;

                    }


                }
            }


            return result;
        }

        /// <summary>
        /// To get the Baudrate defined in the Enum and assign it to the Baudrate used.
        /// </summary>
        /// <param name="BaudRate"></param>
        /// <returns></returns>
        public int GetControllerBaudRate(ref int BaudRate)
        {
            //EKE serial communication with the correct Baud rate

            int[] CANBaud = { 20000, 50000, 125000, 250000, 500000, 1000000 };

            // This is the reverse of GetBaudEnumValue: it turns the identified rate back into its
            // table index. For example, 250000 gives 3. If no rate has been identified, BaudRate
            // is left as passed in.
            for (int i = 0; i < 6; i++)
            {
                if (IdentifiedBaudRate == CANBaud[i])
                {
                    BaudRate = i;
                    break;
                }
            }

            return 1;
        }
        /// <summary>
        /// To get the Baudrate defined in the Enum and assign it to the Baudrate value to be used in the UCAN Init.
        /// </summary>
        /// <param name="BuadRate"></param>
        /// <returns></returns>
        public int GetBaudEnumValue(int BuadRate, ref int value)
        {
            int result = 0;
            // The index order 20000, 50000, 125000, 250000, 500000, 1000000 must match
            // GetControllerBaudRate and WriteInstData, which use the same table.
            int[] CANBaud = { 20000, 50000, 125000, 250000, 500000, 1000000 };

            // Only indexes 0 to 5 are accepted. For example, 2 maps to 125000. Anything else
            // returns 0 and leaves value untouched.
            if (BuadRate < 6 && BuadRate > -1)
            {
                value = CANBaud[BuadRate];
                result = 1;
            }

            return result;

        }

        /// <summary>
        /// To Skip the Parameters while Factory reset
        /// </summary>
        /// <returns></returns>
        public int SkipFactoryResetParameters()
        {
            int result;
            List<string> AttributeNameList = new List<string>();
            result = GetSkipParameterlist(ref AttributeNameList);
            if (mParameterCollection != null && mParameterCollection.Count > 0)
            {
                for (int i = 0; i < AttributeNameList.Count; i++)
                {

                    if (mParameterCollection.ContainsKey(AttributeNameList[i]))
                    {
                        IParameter tempParameter;
                        mParameterCollection.TryGetValue(AttributeNameList[i], out tempParameter);
                        // The listed parameters are marked read-only, so a download skips them.
                        // AddFactoryResetParameters undoes this with the same list.
                        tempParameter.ReadOnly = 1;
                        result = 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// To get the Skip Parameter list from the XML file.
        /// </summary>
        /// <param name="AttributeNames"></param>
        /// <returns></returns>
        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            int result = 0;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EKESkipParameters.xml");
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                FileInfo info = new FileInfo(file);
                long length = info.Length;

                if (length > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    XmlNodeList xmlnode;
                    XmlElement root = doc.DocumentElement;
                    string XmLPathName = "PRODUCT/PARAMETERS/PARAMETER";
                    xmlnode = (root.SelectNodes(XmLPathName));
                    if (xmlnode != null)
                    {
                        foreach (XmlNode subNode in xmlnode)
                        {
                            // Every PARAMETER node must carry a NAME attribute. The list is
                            // appended to, not replaced.
                            AttributeNames.Add(subNode.Attributes["NAME"].Value);
                        }
                        result = 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// To Add the Parameters While the Factory reset is done.
        /// </summary>
        /// <returns>
        /// An integer
        /// </returns>
        public int AddFactoryResetParameters()
        {
            int result;
            List<string> AttributeNameList = new List<string>();
            result = GetSkipParameterlist(ref AttributeNameList);
            if (mParameterCollection != null && mParameterCollection.Count > 0)
            {
                for (int i = 0; i < AttributeNameList.Count; i++)
                {

                    if (mParameterCollection.ContainsKey(AttributeNameList[i]))
                    {
                        IParameter tempParameter = null;
                        mParameterCollection.TryGetValue(AttributeNameList[i], out tempParameter);
                        tempParameter.ReadOnly = 0;
                        result = 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the device variant.
        /// </summary>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public int ReadDeviceVariant(out int ParameterValue)
        {
            int iReturn = (int)Constants.EnumErrors.READING_FAILED;
            ParameterValue = -1;
            if (this.objIUSBMyk != null)
            {
                iReturn = this.objIUSBMyk.ReadSingleParameterValue(Convert.ToInt32(mName4), 4073, out ParameterValue);
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the device changed status.
        /// </summary>
        /// <param name="connectedDeviceInfo">The connected device information.</param>
        /// <param name="DeviceType">Type of the device.</param>
        /// <param name="DeviceStatus">if set to <c>true</c> [device status].</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, string DeviceType, ref bool DeviceStatus)
        {
            int iReturn = 1;

            string controllername = connectedDeviceInfo.Name1;
            string controllerVal = string.Empty;
            // Variant names map back to the numbers used by PNU 4073. An unknown name maps to an
            // empty string and therefore always differs.
            if (controllername == "EKE 1A")
            {
                controllerVal = "0";
            }
            else if (controllername == "EKE 1B")
            {
                controllerVal = "1";
            }
            else if (controllername == "EKE 1C")
            {
                controllerVal = "2";
            }
            else if (controllername == "EKE 1D")
            {
                controllerVal = "3";
            }

            // DeviceStatus is only ever set to true here, so the caller must reset it before
            // calling.
            if (controllerVal != DeviceType)
            {
                DeviceStatus = true;
            }
            return iReturn;
        }

        /// <summary>
        /// Determines whether [is valid check sum] [the specified configuration file path].
        /// </summary>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <returns>
        ///   <c>true</c> if [is valid check sum] [the specified configuration file path]; otherwise, <c>false</c>.
        /// </returns>
        public bool ISValidCheckSum(string ConfigFilePath)
        {
            bool result = false;
            if (VerifyFile(ConfigFilePath))
            {
                XmlTextReader xmlreader = new XmlTextReader(ConfigFilePath);
                xmlreader.XmlResolver = null;
                XmlDocument xmlFile = new XmlDocument();
                xmlFile.Load(xmlreader);
                xmlreader.Close();
                XmlNode checksumnode;

                XmlElement root = xmlFile.DocumentElement;
                string checksumValue = string.Empty;
                checksumnode = root.SelectSingleNode("CheckSumValue");

                // A file without a CheckSumValue element fails validation through the null access
                // caught here.
                try
                {
                    checksumValue = checksumnode.InnerText;
                }
                catch
                {
                    return result;
                }

                string datatocalulate = string.Empty;
                int calculationResult = getDataTocalulate(ConfigFilePath, out datatocalulate);
                if (calculationResult == 1)
                {
                    string calculatedCheckSumvalue;
                    calculationResult = CalculateCheckSumValue(datatocalulate, out calculatedCheckSumvalue);

                    // Validation passes only if the stored text equals the freshly computed hash
                    // exactly.
                    if (calculationResult == 1 && checksumValue == calculatedCheckSumvalue)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the accessory information for print.
        /// </summary>
        /// <param name="ProductInfo">The product information.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the primary information for print.
        /// </summary>
        /// <param name="ProductInfo">The product information.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Sets the name0.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetName0(string Name)
        {
            this.mName0 = Name;
        }

        /// <summary>
        /// Sets the name1.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetName1(string Name)
        {
            this.mName1 = Name;
        }

        /// <summary>
        /// Sets the name2.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetName2(string Name)
        {
            this.mName2 = Name;
        }

        /// <summary>
        /// Sets the name3.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetName3(string Name)
        {
            this.mName3 = Name;
        }

        /// <summary>
        /// Sets the name4.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetName4(string Name)
        {
            this.mName4 = Name;
        }

        /// <summary>
        /// Sets the name5.
        /// </summary>
        /// <param name="Name">The name.</param>
        public void SetName5(string Name)
        {
            this.mName5 = Name;
        }

        /// <summary>
        /// Sets the device key.
        /// </summary>
        /// <param name="DeviceKey">The device key.</param>
        public void SetDeviceKey(string DeviceKey)
        {
            this.mDeviceKey = DeviceKey;
        }

        /// <summary>
        /// Gets the dependent parameterfrom visibility.
        /// </summary>
        /// <param name="GroupName">Name of the group.</param>
        /// <param name="GroupParameterCollection">The group parameter collection.</param>
        /// <param name="DependantParameterCollection">The dependant parameter collection.</param>
        /// <returns></returns>
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            int iReturn = 0;
            DependantParameterCollection = new Dictionary<string, IParameter>();
            if (!string.IsNullOrEmpty(GroupName))
            {
                for (int i = 0; i < mParameterCollection.Count; i++)
                {
                    string Visibility = "";
                    mParameterCollection.ElementAt(i).Value.GetColumnValue("Visibility", out Visibility);
                    if (!string.IsNullOrEmpty(Visibility))
                    {
                        string[] TempVisibility = Visibility.Split(' ');
                        for (int j = 0; j < TempVisibility.Count(); j++)
                        {
                            // Tokens containing "Par" are taken as parameter names after leading
                            // '(' characters are trimmed. Afterwards the group's own parameters
                            // are added, and duplicates keep the first entry.
                            if (TempVisibility[j].Contains("Par"))
                            {
                                string name = TempVisibility[j].TrimStart('(');
                                IParameter TempParameter = null;
                                mParameterCollection.TryGetValue(name, out TempParameter);
                                if (TempParameter != null)
                                {
                                    if (!DependantParameterCollection.ContainsKey(name))
                                    {
                                        DependantParameterCollection.Add(name, TempParameter);
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (string key in GroupParameterCollection.Keys)
                {
                    if (!DependantParameterCollection.ContainsKey(key))
                    {
                        IParameter TempParameter = null;
                        GroupParameterCollection.TryGetValue(key, out TempParameter);
                        if (TempParameter != null)
                            DependantParameterCollection.Add(key, TempParameter);
                    }
                }
                iReturn = 1;
            }

            return iReturn;
        }

        /// <summary>
        /// Saves the configuration in XML Format
        /// </summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="FilePath">The file path.</param>
        /// <param name="Description">The description.</param>
        /// <param name="VersionNo"></param>
        /// <param name="mMode">Mode (Online or Offline)</param>
        /// <returns>
        /// An integer
        /// </returns>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description,string VersionNo, FunctionMode mMode)
        {
            ConnectedDeviceInfo ConnectedDeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = this.mName0,
                Name1 = this.mName1,
                Name2 = this.mName2,
                Name3 = this.mName3,
                Name4 = this.mName4,
                Name5 = this.mName5
            };
            mCommonFeatureEKE.InitForCommonFeatures(ConnectedDeviceInfo, mDAMgr, mMapMgr, mProductConfig);
            int result = mCommonFeatureEKE.SaveConfigurationAsXML(ParameterCollection, FilePath, Description,VersionNo);
            return result;
        }

        /// <summary>
        /// Gets the full code number.
        /// </summary>
        /// <param name="FullCodeNumber">The full code number.</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int GetFullCodeNumber(out string FullCodeNumber)
        {
            throw new NotImplementedForEKEException();
        }


        /// <summary>
        /// Auto Read the Full Parameter collection .
        /// </summary>
        /// <param name="ReadparameterCollection">The full collection to be Updated .</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Reads the RPC active alarms.
        /// </summary>
        /// <param name="RPCActiveAlarms">The m RPC active alarms.</param>
        /// <returns>
        /// integer value
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Reads the RPC history alarms.
        /// </summary>
        /// <param name="RPCHistoryAlarms">The m RPC history alarms.</param>
        /// <returns>
        /// integer value
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Reads the CDF fileinRPC.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns>
        ///   <br />
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int ReadCDFFileinRPC(ref string FilePath)
        {
            throw new NotImplementedForEKEException();
        }


        /// <summary>
        /// Resets the active alarms.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int ResetActiveAlarms()
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Checks the main switch value in controller
        /// </summary>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <returns>
        /// An integer
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int ReadAKCCMainSwitchValue(out int ParameterValue)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the AKCC Specific Parameter
        /// </summary>
        /// <param name="PNU">The PNU.</param>
        /// <param name="ParameterValue">The value.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Reads the bulk data.
        /// </summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the bulk data.
        /// </summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the RPC single data.
        /// </summary>
        /// <param name="IPARAMETER">The i parameter.</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int WriteRPCSingleData(string key, IParameter IPARAMETER)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the enum visibility rule.
        /// </summary>
        /// <param name="ParameterKey">The parameter key.</param>
        /// <param name="Value">The value.</param>
        /// <param name="PARAMETER">The PARAMETE r.</param>
        /// <param name="QuicksettingValueCollection">The quicksetting value collection.</param>
        /// <param name="Rule">The rule.</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Enums the visibility eval.
        /// </summary>
        /// <param name="parameterKey">The parameter key.</param>
        /// <param name="value">The value.</param>
        /// <param name="rule">The rule.</param>
        /// <param name="WriteParameterCollection">The write parameter collection.</param>
        /// <param name="enumVisibility">if set to <c>true</c> [enum visibility].</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility)
        {
            throw new NotImplementedForEKEException();
        }


        /// <summary>
        /// Sets the CBK object.
        /// </summary>
        /// <param name="ObjIExtractCBK">The object extract cbk.</param>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Converts the setting file.
        /// </summary>
        /// <param name="Name0">Name0 - EKE series</param>
        /// <param name="Name1">Name1 - Controller type</param>
        /// <param name="Name2">Name2 - software Version</param>
        /// <param name="Name3">Name3 - Accessory type</param>
        /// <param name="Name4">Name4 - Country code</param>
        /// <param name="SelectedSW">User selected software version</param>
        /// <param name="SelectedCN">The selected cn - User selected Country code</param>
        /// <param name="NewConvSetCollection">The new conv set collection.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="DiffParameterKeyList">The difference parameter key list.</param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, ref Dictionary<string, IParameter> NewConvSetCollection, ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the firmware file.
        /// </summary>
        /// <param name="FirmwareData">The firmware data.</param>
        /// <returns></returns>
        public int WriteFirmwareFile(FirmwareData FirmwareData)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the firmware file.
        /// </summary>
        /// <param name="FirmwareData">The firmware data.</param>
        /// <param name="Controller">The controller.</param>
        /// <returns="">Returns the status from IController</returns>

        public int WriteFirmwareFile(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Gets the active alarms.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns></returns>
        public int GetERCActiveAlarms(out int Value)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the EET firmware.
        /// </summary>
        /// <param name="FirmwareData">The firmware data.</param>
        /// <param name="Controller">The controller.</param>
        /// <returns></returns>
        public int WriteEETFirmware(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the EKE100 firmware.
        /// </summary>
        /// <param name="FirmwareData">The firmware data.</param>
        /// <param name="Controller">The controller.</param>
        /// <returns></returns>
        public int WriteEKE100Firmware(FirmwareData FirmwareData, IController Controller)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Opens the EKE100 zip file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="firmwareData">The firmware data.</param>
        /// <returns></returns>
        public int OpenEKE100ZipFile(string filePath, out FirmwareData firmwareData)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Determines the controlled by AKCC and Adlink ON status, applicable only for ADAP-KOOL
        /// </summary>
        /// <returns>
        /// An integer
        /// </returns>
        public int CheckMainSwitchONStatus()
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Writes the bulk values.
        /// </summary>
        /// <param name="FirstPNU">The first PNU.</param>
        /// <param name="Values">The values.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int WriteBulkValues(string FirstPNU, int[] Values)
        {
            throw new NotImplementedForEKEException();
        }

        /// <summary>
        /// Open the CDF File
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int OpenCDFFile(string filePath)
        {
            throw new NotImplementedForEKEException();
        }
        /// <summary>
        /// Open the CDF File
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="isDBCreated"></param>
        /// <returns>
        /// integer value
        /// </returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int OpenCDFFile(string filePath, bool isDBCreated) { throw new NotImplementedForEKEException(); }
        /// <summary>
        /// Open the CDF File
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="productConfig"></param>
        /// <returns></returns>
        /// <exception cref="EKELibrary.EKEConfigurationMgr.NotImplementedForEKEException"></exception>
        public int OpenCDFFile(string filePath, IProductConfig productConfig) { throw new NotImplementedForEKEException(); }


        /// <summary>
        /// To Save the offline parameters
        /// </summary>
        /// <param name="WriteParameterCollection"></param>
        /// <returns></returns>
        public int SaveParametersInFileOffline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int Result = 1;

            IParameter tempiparameter = null;
            foreach (string key in WriteParameterCollection.Keys)
            {
                WriteParameterCollection.TryGetValue(key, out tempiparameter);
                float TempValue = tempiparameter.Value;
                // Values are written with the invariant culture, so the saved text always uses a
                // dot as the decimal separator. The first failed save stops the loop and returns
                // 0.
                if (1 != AutoSave(key, TempValue.ToString(CultureInfo.InvariantCulture.NumberFormat)))
                {
                    Result = 0;
                    break;
                }
            }

            return Result;
        }

        /// <summary>
        /// Saves the collection.
        /// </summary>
        /// <param name="WriteParameterCollection">The m write parameter collection.</param>
        /// <param name="Operation">The operation.</param>
        /// <param name="Devicekey">The devicekey.</param>
        /// <returns>
        ///   <br />
        /// </returns>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection,
             string Operation, string Devicekey)
        {
            int Result = 0;

            if (WriteParameterCollection.Count > 0 && !string.IsNullOrEmpty(Operation) && !string.IsNullOrEmpty(Devicekey))
            {
                // Any operation other than OFFLINE or SAVE is treated as a download to the
                // controller. An empty collection, operation or device key returns 0 without doing
                // anything.
                if (Operation == "OFFLINE" || Operation == "SAVE")//Offline or save
                {
                    Result = SaveParametersInFileOffline(WriteParameterCollection);
                }
                else //Download
                {
                    Result = WriteParameterInControllerOnline(WriteParameterCollection);
                }
            }
            return Result;
        }

        /// <summary>
        /// To write the Parameter in the Controller when user click the download button.
        /// </summary>
        /// <param name="WriteParameterCollection"></param>
        /// <returns></returns>
        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int Result = 1;

            // Parameters listed in EKESkipParameters.xml are made read-only for the duration of
            // the download. They are made writable again afterwards, even when a write fails,
            // because the loop only breaks.
            this.SkipFactoryResetParameters();

            // Parameters are written in the order of the stored collection, and only those also
            // present in WriteParameterCollection and not marked read-only in the stored
            // collection, so the skipped parameters are not sent. The first failed write stops
            // the download with WRITING_FAILED, so later parameters are not sent.
            foreach (string key in mParameterCollection.Keys)
            {
                IParameter tempiparameter = null;
                WriteParameterCollection.TryGetValue(key, out tempiparameter);
                if (tempiparameter != null && mParameterCollection[key].ReadOnly != 1)
                {
                    if (1 == WriteInstData(tempiparameter))
                    {
                        // The stored value is updated only after the controller accepted the
                        // write, so the stored collection reflects what was actually written.
                        mParameterCollection[key].Value = tempiparameter.Value;
                    }
                    else
                    {
                        Result = (int)Constants.EnumErrors.WRITING_FAILED;
                        break;
                    }
                }
            }
            this.AddFactoryResetParameters();
            return Result;
        }
        /// <summary>
        /// Gets the dialog filter.
        /// </summary>
        /// <param name="Projectinfo">The P roject info.</param>
        /// <param name="Devicekey">The Devicekey.</param>
        /// <param name="Dialogfilter">returns the filter as string to bind in the OpenFolder dialog</param>
        /// <returns></returns>
        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            int iReturn = 0;

            if (!string.IsNullOrEmpty(Projectinfo.DeviceKey))
            {
                // A filter is offered only when the project has a device key. Otherwise an empty
                // filter and 0 are returned.
                Dialogfilter = "XML File (*.xml)|*.xml";
                iReturn = 1;
            }
            else
            {
                Dialogfilter = string.Empty;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the visibility parameter list.
        /// </summary>
        /// <param name="VisibilityParameterList">The visibility parameter list.</param>
        /// <returns></returns>
        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            VisibilityParameterList = new Dictionary<string, IParameter>();

            foreach (IParameter currentParameter in mParameterCollection.Values.ToList())
            {
                string Visibility = "";
                if (currentParameter.ParameterDataRow.Table.Columns.Contains("Visibility"))
                {
                    currentParameter.GetColumnValue("Visibility", out Visibility);
                }
                if (!string.IsNullOrEmpty(Visibility))
                {
                    string[] strArray = Visibility.Split(' ');
                    for (int i = 0; i < strArray.Count(); i++)
                    {

                        Visibility = strArray[i];
                        // Tokens starting with a letter are treated as names, with every '('
                        // removed. Each name maps to the first parameter whose visibility mentions
                        // it.
                        bool ValidVisibility = !string.IsNullOrEmpty(Visibility) ? char.IsLetter(Visibility[0]) : false;
                        if (ValidVisibility)
                        {
                            string Val = strArray[i];
                            Val = Val.Replace("(", "");
                            if (!VisibilityParameterList.ContainsKey(Val))
                            {
                                VisibilityParameterList.Add(Val, currentParameter);
                            }
                        }
                    }
                }
            }
            return (int)Constants.EnumErrors.VALIDATE;
        }

        /// <summary>
        /// Identifies a device over BLE; not supported for this controller.
        /// </summary>
        /// <param name="CommName"></param>
        /// <param name="ProtocolName"></param>
        /// <param name="CommPort"></param>
        /// <param name="DeviceType"></param>
        /// <returns></returns>
        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            throw new NotImplementedForEKEException();
        }

        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            throw new NotImplementedException();
        }
        [Serializable]
        public class NotImplementedForEKEException : Exception
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="NotImplementedForEKEException"/> class.
            /// </summary>
            public NotImplementedForEKEException() { }

            /// <summary>
            /// Gets a message that describes the current exception.
            /// </summary>
            /// <value></value>
            /// <returns>The error message that explains the reason for the exception, or an empty string("").</returns>
            public override string Message
            {
                // Every unsupported operation throws this exception with the same fixed message,
                // so callers can catch it as one case.
                get { return "The interface not implemented in EKELibrary"; }
            }
        }
    }


}
