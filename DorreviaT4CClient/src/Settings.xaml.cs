/*
 * Runs a WPF settings window that loads stored settings through an IController, shows them for
 * editing, and writes them back to the SettingsValue.xml file under the common application data
 * folder. On load, each key from GetSettingsValues is sent through the methods table to a reader
 * that copies the value into objSettingProperty and returns 1. The controls, password boxes and
 * controller checklist are filled only if every reader succeeds. Save checks the password fields
 * and picks a user role, then ValidateSettings checks the target folder, writes each setting by
 * position from the SettingProps fields, stores the controller selection and may ask to restart
 * when the language changed. Ticking a single controller can open a modal Modbus dialog and then
 * wait about nine seconds for a device restart, with Save and Cancel disabled until the wait ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using Dorrevia.Framework;
using Dorrevia.Utility;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Settings.xaml interaction logic
    /// </summary>    
    //TO increse the code coverage.    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class Settings : Window
    {
        /// <summary>
        /// Set on load to the password returned for the stored user name and copied into both
        /// password boxes, so the match check in btnSave_Click passes unless the user edits one of
        /// them.
        /// </summary>
        private string mUserPassword = string.Empty;
        /// <summary>
        /// Every read and write of settings, passwords, products and controller selection goes
        /// through this object. Only Window_Loaded checks it for null before use.
        /// </summary>
        private IController mController = null;
        //Logging user actions BEGIN
        private ILogFile mLogFile = new LogFile();
        //Logging user actions END
        private ResourceManager mResourceMgr = null;
        /// <summary>
        /// Culture resolved from the stored language in Language() and passed to every resource
        /// lookup. It stays null if that resolution fails, and ResourceManager.GetString then falls
        /// back to the current UI culture.
        /// </summary>
        private CultureInfo mCultureKey = null;
        /// <summary>
        /// In-memory copy of the general settings. The readers fill it on load, SetValuesinUI shows
        /// it, and UpdateSettingsFile overwrites part of it from the controls before updateXML
        /// writes every public field back by position.
        /// </summary>
        private SettingProps objSettingProperty = null;

        /// <summary>
        /// Filled by the Modbus readers and returned by reference through the out parameter of
        /// ValidateModbusSettingValue, so the caller gets this same instance, not a copy.
        /// </summary>
        private ModbusSettingProps objModbusSettingProperty = null;
        /// <summary>
        /// Store the checked or unchecked controller name
        /// </summary>
        private bool mIsChecked = true;

        /// <summary>
        /// GetModbusSettingValue only ever sets these to true, so they must be cleared before each
        /// count. chkControllerName_Checked clears all five and runs before the Click handler,
        /// because WPF raises Checked before Click for a checkbox. ShowModbusSettingWindow clears
        /// them again after the dialog closes.
        /// </summary>
        private bool mIsEKE100Checked = false, mIsEKE110Checked = false, mIsAKCC25Checked = false,mIsAKCC55Checked=false, mIsOtherControllerChecked = false;

        // Flag to track whether KoolKey restart is already in progress
        private bool mIsKoolKeyRestartInProgress = false;
        /// <summary>
        /// Built by getControllerDetails in the order of the product list and bound to
        /// lstControllers. The checkbox handlers change IsSelected on its items, and
        /// updateControllerSetting saves it. It stays null when Window_Loaded does not reach its
        /// success path.
        /// </summary>
        public ObservableCollection<Controllers> ControllerList { get; set; }
        //to  increse the code coverage.
        private Dictionary<string, string> settingsValue = null;
        /// <summary>
        /// Must point at a dictionary before any Modbus reader runs, because each reader calls
        /// TryGetValue on it directly. ValidateModbusSettingValue sets it from its argument.
        /// </summary>
        private Dictionary<string, string> modbusSettingsValue = null;
        /// <summary>
        /// Maps each settings key to its reader. ValidateSettingValue indexes this table directly,
        /// so a key from the settings file that has no entry here throws KeyNotFoundException
        /// instead of producing a 0 status.
        /// </summary>
        private Dictionary<string, callfunc> methods = new Dictionary<string, callfunc>();
        /// <summary>
        /// Same dispatch for the Modbus keys, used by ValidateModbusSettingValue.
        /// </summary>
        private Dictionary<string, callfunc> modbusMethods = new Dictionary<string, callfunc>();
        //to  increse the code coverage.
        private Dictionary<string, callfunc> modbusAKCC25Methods = new Dictionary<string, callfunc>();
        /// <summary>
        /// Only builds the three dispatch tables and keeps the controller name. No setting is read
        /// until Window_Loaded. Name is used only to choose the XML node family in SetXMLValue for
        /// Modbus writes.
        /// </summary>
        public Settings(IController Controller,string Name)
        {
            // The generated controls must exist before the tables are built, because readers such
            // as Language() write into controls.
            InitializeComponent();
            mController = Controller;
            objSettingProperty = new SettingProps();
            objModbusSettingProperty = new ModbusSettingProps();
            // Dictionary.Add throws on a duplicate key, so each define method can run only once
            // for an instance.
            defineMethods();
            defineModbusMethods();
            defineAKCC25ModbusMethods();
            // The field assigned here is declared lower in the class, next to SetValuesinUI.
            selectedControllerName = Name;
        }
        //to  increse the code coverage.
        private delegate int callfunc();
        /// <summary>
        /// Keys must match the settings dictionary exactly, including case. The mixed-case
        /// "IsFirst" works only because the file uses that same spelling.
        /// </summary>
        private void defineMethods()
        {
            // Unlike the other readers, Language has side effects: it fills the language combo box
            // and changes the culture of the controller and the current thread.
            methods.Add("LANGUAGE", Language);
            // FILEPATH is not read from settingsValue. Filepath() asks the controller for its
            // default location, so a stored FILEPATH value has no effect on load.
            methods.Add("FILEPATH", Filepath);
            methods.Add("ISSOFTWAREUPDATE", SWUpdateStatus);
            methods.Add("IsFirst", IsFirstEntry);
            methods.Add("MAXRECENTPROJECTS", MaxNoofProjectss);
            methods.Add("UNITDISPLAY", UnitDisplay);
            methods.Add("DISPLAYFORMAT", DecimalFormat);
            methods.Add("REFRESHINTERVAL", RefreshInterval);
            methods.Add("TIMEDELAY", TimeDelay);
            methods.Add("TIMEDELAYBETWEENREFRESH", TimeDelayBetweenRefresh);
            methods.Add("ENABLEPASSWORDPROTECTION", EnablePasswordProtection);
            methods.Add("CANBAUDRATE", CANBaudRate);
            methods.Add("SAVEASFILEPATH", SaveASFilePath);
            methods.Add("OPENFILEPATH", OpenFilePath);
            methods.Add("OPENCDFFILEPATH", OpenCDFFilePath);
            methods.Add("LASTCONNECTEDCONTROLLER", LastConnectedController);
            // USER is the only private reader. It supplies the user name that Window_Loaded uses
            // to look up the password.
            methods.Add("USER", user);
        }
        //to  increse the code coverage.
        private void defineModbusMethods()
        {
            // All seven keys must be present in this table, with this exact spelling, for every
            // key that ValidateModbusSettingValue receives.
            modbusMethods.Add("MODBUSADDRESS", ModbusAddress);
            modbusMethods.Add("COMPORT", ModbusComport);
            modbusMethods.Add("BAUDRATE", ModbusBaudrate);
            modbusMethods.Add("DATABIT", ModbusDatabit);
            modbusMethods.Add("PARITYBIT", ModbusParitybit);
            modbusMethods.Add("STOPBIT", ModbusStopbit);
            modbusMethods.Add("PROTOCOL", ModbusCommunicationProtocol);
        }
        //to  increse the code coverage.
        private void defineAKCC25ModbusMethods()
        {
            // Maps the same seven keys to the same readers as modbusMethods.
            modbusAKCC25Methods.Add("MODBUSADDRESS", ModbusAddress);
            modbusAKCC25Methods.Add("COMPORT", ModbusComport);
            modbusAKCC25Methods.Add("BAUDRATE", ModbusBaudrate);
            modbusAKCC25Methods.Add("DATABIT", ModbusDatabit);
            modbusAKCC25Methods.Add("PARITYBIT", ModbusParitybit);
            modbusAKCC25Methods.Add("STOPBIT", ModbusStopbit);
            modbusAKCC25Methods.Add("PROTOCOL", ModbusCommunicationProtocol);
        }
        public int Language()
        {
            // Returns the status of the last controller call made. For example, if
            // GetSupportedLanguages returns 1 with an empty list, the method returns 1 without
            // touching the combo box or the culture.
            int nRetValue;
            List<CultureInfo> lstLangauage;
            nRetValue = mController.GetSupportedLanguages(out lstLangauage);
            // Sorting runs before the count check, so the combo box lists languages alphabetically
            // by English name.
            lstLangauage.Sort((s1, s2) => s1.EnglishName.CompareTo(s2.EnglishName));
            if (lstLangauage.Count > 0 && nRetValue == 1)
            {
                //Populate the language option into the dropdown list
                foreach (CultureInfo cultureValue in lstLangauage)
                {
                    // The combo box holds English names. The stored LANGUAGE value must be one of
                    // them for SetValuesinUI to select it, and cmbLanguages_SelectionChanged and
                    // ValidateSettings compare against these strings.
                    cmbLanguages.Items.Add(cultureValue.EnglishName);
                }

                //Load the settings value according to the selected option
                objSettingProperty.Language = string.Empty;
                // TryGetValue sets its out argument to null when the key is missing, which
                // replaces the empty string assigned just above.
                settingsValue.TryGetValue("LANGUAGE", out objSettingProperty.Language);
                // The status is overwritten here, so a failed culture lookup ends the method with
                // that failure code.
                nRetValue = mController.GetLanguageCulture(objSettingProperty.Language, out mCultureKey);
                if (mCultureKey != null && nRetValue == 1)
                {
                    // The thread culture is set only on the current (UI) thread, so later
                    // formatting and resource lookups there use the stored language.
                    nRetValue = mController.SetCurrentCulture(mCultureKey);
                    Thread.CurrentThread.CurrentCulture = mCultureKey;
                    Thread.CurrentThread.CurrentUICulture = mCultureKey;
                }
            }
            return nRetValue;
        }
        public int Filepath()
        {
            int nRetValue;
            string strPath = string.Empty;
            // A status of 1 from GetDefaultLocation with an empty path still counts as success and
            // leaves FilePath unchanged. A non-empty path forces the status to 1 whatever the
            // controller returned.
            nRetValue = mController.GetDefaultLocation(out strPath);
            if (!string.IsNullOrEmpty(strPath))
            {
                objSettingProperty.FilePath = strPath;
                nRetValue = 1;
            }
            return nRetValue;
        }
        public int SWUpdateStatus()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            // Readers look up their key in the settingsValue field, not in the dictionary passed
            // to ValidateSettingValue. Window_Loaded keeps both the same.
            settingsValue.TryGetValue("ISSOFTWAREUPDATE", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // Only the exact uppercase "TRUE" gives "true". For example, "True" or "yes" both
                // become "false", and both still return 1.
                objSettingProperty.SWUpdate = (fileInfo.Equals("TRUE")) ? "true" : "false";
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for application entry
        /// </summary>
        /// <returns></returns>
        public int IsFirstEntry()
        {
            // Like the other simple readers, it returns 1 only for a present, non-empty value. An
            // empty value returns 0 and ValidateSettingValue then rejects the whole load.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("IsFirst", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // UpdateSettingsFile overwrites this with "FALSE" on every save.
                objSettingProperty.IsfirstEntry = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for Maximum number of projects
        /// </summary>
        /// <returns></returns>
        public int MaxNoofProjectss()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("MAXRECENTPROJECTS", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // Kept as text. SetValuesinUI shows it through the combo box Text, so no numeric
                // parsing happens in this class.
                objSettingProperty.MaxRecentProjects = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for display unit
        /// </summary>
        /// <returns></returns>
        public int UnitDisplay()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("UNITDISPLAY", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // The stored string is kept as is. On save it is replaced by the "°C" or "°F"
                // produced by getUnitDisplay.
                objSettingProperty.Units = fileInfo;

                // The unit is pushed to the controller right away, so other views can use it
                // before the user saves.
                mController.SetTempratureUnit(objSettingProperty.Units);
                nRetValue = 1;
            }

            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for Decimal Format
        /// </summary>
        /// <returns></returns>
        public int DecimalFormat()
        {
            // No control shows this value and UpdateSettingsFile does not change it, so updateXML
            // writes back the value read here unchanged.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("DISPLAYFORMAT", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.Decimalformat = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for Refresh Interval
        /// </summary>
        /// <returns></returns>
        public int RefreshInterval()
        {
            // Like DecimalFormat, it is written back on save exactly as loaded, because no control
            // edits it.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("REFRESHINTERVAL", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.RefreshInterval = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for Time out
        /// </summary>
        /// <returns></returns>
        public int TimeDelay()
        {
            // Written back unchanged on save, because no control in this window edits it.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("TIMEDELAY", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.TimeDelay = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// //BEGIN: TempMonitoring Time delay 
        /// This function read the Time Out Between Each Refresh value a an XML
        /// </summary>
        /// <returns></returns>
        public int TimeDelayBetweenRefresh()
        {
            // No control in this window edits it, so save writes back the loaded value.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("TIMEDELAYBETWEENREFRESH", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.TimeDelayBetweenRefresh = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        //END: TempMonitoring Time delay 
        /// <summary>
        /// Read SAVEASFILEPATH from XML
        /// </summary>
        /// <returns></returns>
        public int SaveASFilePath()
        {
            // Carried through a save unchanged, since this window has no control for it.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("SAVEASFILEPATH", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.SaveASFilePath = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// Read OPENFILEPATH from XML
        /// </summary>
        /// <returns></returns>
        public int OpenFilePath()
        {
            // Round-tripped unchanged by updateXML.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("OPENFILEPATH", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.OpenFilePath = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// Read OPENCDFFILEPATH from XML
        /// </summary>
        /// <returns></returns>
        public int OpenCDFFilePath()
        {
            // Round-tripped unchanged by updateXML.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("OPENCDFFILEPATH", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.OpenCDFFilePath = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// Read LASTCONNECTEDCONTROLLER from XML
        /// </summary>
        /// <returns></returns>
        public int LastConnectedController()
        {
            // Round-tripped unchanged by updateXML.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("LASTCONNECTEDCONTROLLER", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.LastConnectedController = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// Read ENABLEPASSWORDPROTECTION from XML
        /// </summary>
        /// <returns></returns>
        public int EnablePasswordProtection()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("ENABLEPASSWORDPROTECTION", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // SetValuesinUI passes this through Convert.ToBoolean, which accepts only "true"
                // or "false" in any case and throws FormatException on other non-empty text.
                objSettingProperty.EnablePasswordProtection = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML Value for CAN Baud Rate
        /// </summary>
        /// <returns></returns>
        public int CANBaudRate()
        {
            // Shown in cmbBaudrate as text, and replaced on save by whatever that combo box's Text
            // holds.
            int nRetValue = 0;
            string fileInfo = string.Empty;
            settingsValue.TryGetValue("CANBAUDRATE", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objSettingProperty.CANBaudRate = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for modbus Adress
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusAddress()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            // Reads the modbusSettingsValue field, which ValidateModbusSettingValue must have set
            // first.
            modbusSettingsValue.TryGetValue("MODBUSADDRESS", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // Stored as text with no range or format check. Any non-empty string counts as
                // success.
                objModbusSettingProperty.ModbusAddress = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for com port
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusComport()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            modbusSettingsValue.TryGetValue("COMPORT", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                // Any non-empty string is accepted, with no check that the port exists.
                objModbusSettingProperty.ModbusComport = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for Modbus baudrate
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusBaudrate()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            modbusSettingsValue.TryGetValue("BAUDRATE", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objModbusSettingProperty.ModbusBaudrate = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for Modbus databit
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusDatabit()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            modbusSettingsValue.TryGetValue("DATABIT", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objModbusSettingProperty.ModbusDatabit = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for ModbusParitybit
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusParitybit()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            modbusSettingsValue.TryGetValue("PARITYBIT", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objModbusSettingProperty.ModbusParitybit = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for ModbusStopbit
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusStopbit()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            modbusSettingsValue.TryGetValue("STOPBIT", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objModbusSettingProperty.ModbusStopbit = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for ModbusCommunicationProtocol
        /// </summary>
        /// <returns></returns>
        //to  increse the code coverage.
        public int ModbusCommunicationProtocol()
        {
            int nRetValue = 0;
            string fileInfo = string.Empty;
            // The PROTOCOL key fills the Protocol property of objModbusSettingProperty.
            modbusSettingsValue.TryGetValue("PROTOCOL", out fileInfo);
            if (!string.IsNullOrEmpty(fileInfo))
            {
                objModbusSettingProperty.Protocol = fileInfo;
                nRetValue = 1;
            }
            return nRetValue;
        }
        /// <summary>
        /// This function read the XML value for user
        /// </summary>
        /// <returns></returns>
        private int user()
        {
            int nRetValue = 0;
            string fileinfo = string.Empty;
            // If USER is missing from the file, this reader is never called and UserName keeps
            // whatever SettingProps gives it by default.
            settingsValue.TryGetValue("USER", out fileinfo);
            if (!string.IsNullOrEmpty(fileinfo))
            {
                objSettingProperty.UserName = fileinfo;

                nRetValue = 1;
            }
            return nRetValue;
        }

        /// <summary>
        /// This functions sets the value for a particulat attribute value in the xml file
        /// </summary>
        /// <returns></returns>

        public int SetXMLValue(string Value, string AttributeName, string Filepath,bool IsModbusSetting)
        {
            // Returns 1 only if Value is non-empty, the file exists and is non-empty, and the
            // XPath finds a node. In every other case it returns 0 and writes nothing.
            string DirPath = string.Empty;
            int nRetValue = 0;            
            if (!string.IsNullOrEmpty(Value))
            {
                XmlDocument xmlDoc = new XmlDocument();
                DirPath = Path.GetDirectoryName(Filepath);
                if (Directory.Exists(DirPath) && File.Exists(Filepath))
                {
                    FileInfo fileInfo = new FileInfo(Filepath);
                    long nLength = fileInfo.Length;
                    // An empty file is skipped, because XmlDocument.Load would throw on a document
                    // with no root element.
                    if (nLength > 0)
                    {
                        xmlDoc.Load(Filepath);
                        XmlNode selectedNode;
                      
                            XmlElement rootNode = xmlDoc.DocumentElement;
                            string nodeSelection="";
                            // For AttributeName "LANGUAGE" with IsModbusSetting false, the
                            // expression is Group/SettingsName[@name='LANGUAGE'], evaluated under
                            // the root element.
                            if (!IsModbusSetting)
                            {
                                 nodeSelection = "Group/SettingsName[@name='" + AttributeName + "']";
                            }
                            else
                            {
                                 nodeSelection = "Group/ModbusSettingsAKCC25Name[@name='" + AttributeName + "']";
                                // The ModbusSettingsAKCC25Name node family is kept only for the
                                // two controller names tested here. Any other
                                // selectedControllerName switches to ModbusSettingsName.
                                if (selectedControllerName != "AK-CC25" && selectedControllerName!= "AK-CC55")
                                {
                                    nodeSelection = "Group/ModbusSettingsName[@name='" + AttributeName + "']";
                                }
                            }
                            selectedNode = rootNode.SelectSingleNode(nodeSelection);
                            if (selectedNode != null)
                            {
                                // The whole document is saved on every call, so updateXML rewrites
                                // the file once per key. Keys written before a failure stay saved.
                                selectedNode.Attributes["value"].Value = Value;
                                xmlDoc.Save(Filepath);
                                nRetValue = 1;
                            }
                        
                    }
                }
            }
            return nRetValue;
        }
        /// <summary>
        /// This functions validates each setting value 
        /// </summary>
        /// <returns></returns>
        public int ValidateSettingValue(Dictionary<string, string> settingsValues)
        {
            // Stops at the first reader that does not return 1. An empty dictionary returns 1.
            // Keys absent from the dictionary are never checked, so only present-but-empty values
            // cause a failure.
            int status = 1;
            foreach (KeyValuePair<string, string> setting in settingsValues)
            {
                // Each reader reads the settingsValue field, not settingsValues, so callers must
                // pass the same dictionary they stored in that field.
                int result = this.methods[setting.Key]();
                if (result != 1)
                {
                    status = 0;
                    break;
                }
            }
            return status;
        }
        /// <summary>
        /// This functions validates each Modbus setting value 
        /// </summary>
        /// <returns></returns>
        public int ValidateModbusSettingValue(Dictionary<string, string> modbusSettingsValues,out ModbusSettingProps objModbusSettingProps)
        {
            int status = 1;
            modbusSettingsValue = new Dictionary<string, string>();
            // The field is pointed at the caller's dictionary so that the Modbus readers, which
            // read the field, see these values.
            modbusSettingsValue = modbusSettingsValues;
            foreach (KeyValuePair<string, string> modbusSetting in modbusSettingsValues)
            {
                int result = modbusMethods[modbusSetting.Key]();
                if (result != 1)
                {
                    status = 0;
                    break;
                }
            }
            // The out value is set even when status is 0. It may then hold only the values read
            // before the failing key.
            objModbusSettingProps = objModbusSettingProperty;
            return status;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // This empty dictionary is kept only when mController is null. Otherwise
            // GetSettingsValues replaces it through its out argument.
            settingsValue = new Dictionary<string, string>();
            this.Activate();
            // The resource manager is created only here, so message lookups in other handlers
            // assume the window has loaded.
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
            if (mController != null &&
                mController.GetSettingsValues(out settingsValue, false, string.Empty) == 1)
            {
               // Passing settingsValue keeps the parameter and the field identical, which the
               // readers rely on.
               int settingstatus= ValidateSettingValue(settingsValue);
                if (settingstatus== 1)
                {
                    // Must come after validation, because SetValuesinUI reads objSettingProperty,
                    // not the dictionary.
                    SetValuesinUI(settingsValue);
                    // The password is looked up for the user name loaded by the USER reader.
                    string password = mController.GetPasswordFor(objSettingProperty.UserName);
                    mUserPassword = password;
                    pwdPassword.Password = mUserPassword;
                    pwdConfirmPwd.Password = mUserPassword;
                    // ControllerList is built only on this success path. On either failure path it
                    // stays null.
                    getControllerDetails();
                }
                else
                {
                    // mCultureKey may still be null here if Language() could not resolve a
                    // culture. GetString then uses the current UI culture.
                    string strErrormsg = mResourceMgr.GetString("Msg_UnableToStartAppliaction", mCultureKey);
                    MessageBoxDisplay.Show(strErrormsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                
            }
            else
            {
                string strErrormsg = mResourceMgr.GetString("Msg_UnableToStartAppliaction", mCultureKey);
                MessageBoxDisplay.Show(strErrormsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // Brings the window back to the foreground after any message box shown during loading.
            this.Activate();
        }
        /// <summary>
        /// Added for get controller details.
        /// </summary>
        public void getControllerDetails()
        {
            // Moved this up so that we can use the dict to determine order of controllers in the settings window
            Dictionary<string, string[]> dictProductsList;
            // The keys of this dictionary set both which controllers are listed and their order.
            mController.GetProductsList(out dictProductsList);

            string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The file sits in an Appdata subfolder of the common application data folder, next to
            // SettingsValue.xml.
            string FilePath = Path.Combine(programDataPath + "\\Appdata", "KoolProg") + "\\ControllersValue.xml";
            ObservableCollection<Controllers> lstExistingControllerFileData = null;

            bool controllerFileExists = File.Exists(FilePath);
            if (controllerFileExists)
                mController.GetControllerInfo(out lstExistingControllerFileData);

            if (lstExistingControllerFileData == null)
                lstExistingControllerFileData = new ObservableCollection<Controllers>();

            // Dictionary to quickly match controller name to IsSeelcted to avoid a loop
            var existingControllerFileSelectedDict = lstExistingControllerFileData
                .ToDictionary(controller => controller.ControllerName, controller => controller.IsSelected);

            // With no file, every product starts selected. Otherwise only products stored as
            // selected start ticked. For example, with products A, B, C and a file holding A
            // selected and B not, the result is A true, B false and C false.
            ControllerList = new ObservableCollection<Controllers>(
                dictProductsList.Keys.Select(productKey =>
                    new Controllers
                    {
                        // This ensures we keep the order of controllers in the products dict
                        ControllerName = productKey,
                        IsSelected = !controllerFileExists ||
                                     (existingControllerFileSelectedDict.TryGetValue(productKey, out var isSelected) &&
                                      isSelected)
                    })
            );


            // The file is rewritten when it is missing or the counts differ. In the A, B, C
            // example the stored count is 2, so C is added unselected. Files with the same count
            // but different names are not rewritten.
            if (!controllerFileExists || ControllerList.Count != lstExistingControllerFileData.Count)
                mController.CreateControllerSettingFile(ControllerList);

            lstControllers.ItemsSource = ControllerList;
            // The select-all box is cleared if any controller loaded unselected.
            CheckSelectAll(ControllerList);
        }
        private void CheckSelectAll(ObservableCollection<Controllers> controllerList)
        {
            // Never sets select-all to true, so when every item is selected the checkbox and
            // mIsChecked keep their current values.
            if (controllerList != null && controllerList.Count > 0)
            {
                for (int i = 0; i < controllerList.Count; i++)
                {
                    if (!controllerList[i].IsSelected)
                    {
                        // mIsChecked is cleared before the checkbox. The resulting
                        // chkSelectAll_Unchecked call then sees false and does not deselect every
                        // controller.
                        mIsChecked = false;
                        chkSelectAll.IsChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Set once by the constructor. SetXMLValue uses it to choose which Modbus node family to
        /// write.
        /// </summary>
        private  string selectedControllerName;
        private void SetValuesinUI(Dictionary<string, string> settingsValues)
        {
            // Reads only objSettingProperty, so ValidateSettingValue must already have filled it.
            int nIndex = 0;
            //To get the Display settings
            cmbLanguages.SelectedItem = objSettingProperty.Language;
            txtFilePath.Text = objSettingProperty.FilePath;
            // SetTemperatureCmbValue and getUnitDisplay map between combo index 0 or 1 and the
            // stored unit text.
            SetTemperatureCmbValue(objSettingProperty.Units, out nIndex);
            cmbTempconverter.SelectedIndex = nIndex;
            cmbBaudrate.Text = objSettingProperty.CANBaudRate;
            cmbRecentProjects.Text = objSettingProperty.MaxRecentProjects;
            // A null value converts to false. "TRUE" and "FALSE" convert regardless of case.
            chkPasswordEnable.IsChecked = Convert.ToBoolean(objSettingProperty.EnablePasswordProtection);
            btnSave.Focus();
        }
        private void SetTemperatureCmbValue(string UnitDisplay, out int DisplayIndex)
        {
            // Index 1 is returned only for "Fahrenheit" or "°F". Empty, "°C" and any other text
            // give 0, so "°F" written by getUnitDisplay loads back as index 1.
            DisplayIndex = 0;
            if (!string.IsNullOrEmpty(UnitDisplay))
            {
                // Units of temperature.
                if (UnitDisplay == "Fahrenheit" || UnitDisplay == "°F")
                {
                    DisplayIndex = 1;
                }
                else
                {
                    DisplayIndex = 0;
                }
            }
        }
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            // The dialog opens at the current path. Any result other than OK leaves the text box
            // unchanged.
            folderBrowserDialog.SelectedPath = txtFilePath.Text;

            System.Windows.Forms.DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtFilePath.Text = folderBrowserDialog.SelectedPath;
            }
        }
        private bool DirectoryExists(string DirectoryPath)
        {
            // Returns true if the folder already exists or was just created. An empty path returns
            // false without a message. A failed creation shows a message and returns false.
            bool bRetValue = false;
            if (!string.IsNullOrEmpty(DirectoryPath))
            {
                if (!Directory.Exists(DirectoryPath))
                {
                    try
                    {
                        Directory.CreateDirectory(DirectoryPath);
                        bRetValue = true;
                    }
                    catch
                    {
                        string strError = mResourceMgr.GetString("Msg_UnableToCreateChangepath", mCultureKey);
                        MessageBoxDisplay.Show(strError, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        bRetValue = false;
                    }
                }
                else
                {
                    bRetValue = true;
                }
            }
            return bRetValue;
        }
        private bool ISValidDirectory(string DirectoryPath)
        {
            // Checks in order: path not empty, folder exists or can be created, write permission.
            // Each failure shows its own message, except a failed creation, whose message
            // DirectoryExists already showed.
            bool bRetValue = false;
            if (!string.IsNullOrEmpty(DirectoryPath))
            {
                if (DirectoryExists(DirectoryPath))
                {
                    if (CheckFolderWritePermission(DirectoryPath))
                    {
                        bRetValue = true;
                    }
                    else
                    {
                        // The folder path is put in front of the localized text, so the user sees
                        // which folder failed.
                        string strError = DirectoryPath + mResourceMgr.GetString("DoesnotHavepermissionToCreateFile", mCultureKey);
                        MessageBoxDisplay.Show(strError, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        bRetValue = false;
                    }
                }
            }
            else
            {
                string strError = mResourceMgr.GetString("FilepathShoulnotbeEmpty", mCultureKey);
                MessageBoxDisplay.Show(strError, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            return bRetValue;
        }
        private void ValidateSettings()
        {
            string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The settings file path is built the same way in updateXML and btnCancel_Click, so
            // all three must stay in step.
            string FilePath = Path.Combine(programDataPath + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";
            int nRetValue;
            string strApplicaitonStatus, strLanguageStatus;
            bool hasLanguageChanged; 
            // The two status strings are compared with "FALSE" below. The language-change test
            // applies only when both are "FALSE".
            nRetValue = mController.IsFirstTimeEntry(FilePath, "IsFirst", "GeneralSettings", out strApplicaitonStatus, out strLanguageStatus);
            // If the folder check fails, nothing is saved and the window stays open so the user
            // can correct the path.
            if (nRetValue == 1 && ISValidDirectory(txtFilePath.Text))
            {
                // Computed before SaveAllSettings, because UpdateSettingsFile overwrites
                // objSettingProperty.Language with the combo selection. After that, the comparison
                // would always find no change.
                hasLanguageChanged = cmbLanguages.SelectedItem.ToString() != objSettingProperty.Language && strApplicaitonStatus == "FALSE" && strLanguageStatus == "FALSE";

                // Apply all settings, whether success or a message ID
                SaveAllSettings();
                // Restart the application if the language was changed to reload the resources
                if (hasLanguageChanged && ConfirmRestart())
                {
                    RestartApplication();
                    // Close is skipped on restart, and the restart request handles shutdown.
                    return;
                }
                Close();
            }
        }
        /// <summary>
        /// Saves the display settings, the simulator file and the controller selection.
        /// </summary>
        private void SaveAllSettings()
        {
            // All three steps run even if Display reports that the settings were not saved.
            Display();
            Simulator();
            updateControllerSetting();
        }
        /// <summary>
        /// Need to confirm restart for language setting changes.
        /// </summary>
        /// <returns></returns>
        private bool ConfirmRestart()
        {
            // The Yes answer counts only while Application.Current exists. Without it, the method
            // returns false and ValidateSettings just closes the window.
            string message = mResourceMgr.GetString("ApplicationWillRestart", mCultureKey);

            var dialogResult = MessageBoxDisplay.Show(
                message,
                "KoolProg",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Information
            );

            return Application.Current != null && dialogResult == System.Windows.Forms.DialogResult.Yes;
        }

        private void RestartApplication()
        {
            App.RequestRestart();
        }
        private void updateControllerSetting()
        {
            // Saves the current IsSelected state of every controller in ControllerList.
            mController.UpdateControllerSettingFile(ControllerList);
        }

        private void Simulator()
        {
            // Creates the marker text file only if it does not exist yet. ISValidDirectory runs
            // again here, so a folder problem can show its message a second time.
            string FilePath = Path.Combine(txtFilePath.Text, "SimulatorName.txt");
            if (!File.Exists(FilePath) && ISValidDirectory(txtFilePath.Text))
            {
                File.WriteAllText(FilePath, "SIMULATOR", System.Text.Encoding.Default);
            }
        }
        private void Display()
        {
            // Shows success only when updateXML returned 1, which means every key was written.
            int nRetValue = UpdateSettingsFile();
            if (nRetValue == 1)
            {
                string strErrormsg = mResourceMgr.GetString("SavedSuccessfully", mCultureKey);
                MessageBoxDisplay.Show(strErrormsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                string strErrormsg = mResourceMgr.GetString("SettingsNotSaved", mCultureKey);
                MessageBoxDisplay.Show(strErrormsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Ticked protection with both fields equal to "Automation" sets the Automation user.
        /// Ticked with any other matching pair, for example "abc" and "abc", sets Admin with that
        /// password. Unticked sets User. Empty or mismatched fields show a message and save
        /// nothing.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // If KoolKey restart is in progress, ignore button click
            if (mIsKoolKeyRestartInProgress)
                return;

            //Logging user actions BEGIN
            mLogFile.LogUsageData("Save");
            //Logging user actions END
            if (chkPasswordEnable.IsChecked.GetValueOrDefault())
            {
                if (pwdConfirmPwd.Password != "" && pwdPassword.Password != "")
                {
                    if (pwdPassword.Password != pwdConfirmPwd.Password)
                    {
                        string strErrormsg = mResourceMgr.GetString("PasswordsDoesNotMatch", mCultureKey);
                        MessageBoxDisplay.Show(strErrormsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        pwdConfirmPwd.Focus();
                    }
                    else if ((pwdPassword.Password == pwdConfirmPwd.Password) && (pwdConfirmPwd.Password == "Automation"))
                    {
                        // The password and user are stored before ValidateSettings runs, so they
                        // stay changed even if the folder check then fails.
                        mController.UpdatePassword("Automation", pwdConfirmPwd.Password);
                        mController.SetUser("Automation");
                        ValidateSettings();
                    }
                    else
                    {
                        mController.UpdatePassword("Admin", pwdConfirmPwd.Password);
                        mController.SetUser("Admin");
                        ValidateSettings();
                    }


                }
                else
                {
                    string strErrormsg = mResourceMgr.GetString("PasswordIsEmpty", mCultureKey);
                    MessageBoxDisplay.Show(strErrormsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            else
            {
                // Without protection the role is set to User. The stored password is not changed.
                mController.SetUser("User");
                ValidateSettings();
            }
        }

        private void getUnitDisplay(string selectedOption, out string value)
        {
            // Selection index "0" gives "°C" and "1" gives "°F". Any other index, such as "-1"
            // when nothing is selected, leaves the value empty.
            value = "";
            if (selectedOption == "0")
            {
                value = "°C";
            }
            if (selectedOption == "1")
            {
                value = "°F";
            }
        }
        private int UpdateSettingsFile()
        {
            int nRetValue;
            string strSelectedText = string.Empty;
            // An empty unit string from getUnitDisplay makes SetXMLValue return 0 for that key,
            // which stops updateXML and shows the not-saved message.
            getUnitDisplay(cmbTempconverter.SelectedIndex.ToString(), out strSelectedText);
            objSettingProperty.Units = strSelectedText;
            objSettingProperty.Language = cmbLanguages.SelectedItem.ToString();
            objSettingProperty.FilePath = txtFilePath.Text;
            objSettingProperty.CANBaudRate = cmbBaudrate.Text;
            // Every save marks first use as finished.
            objSettingProperty.IsfirstEntry = "FALSE";
            if (chkPasswordEnable.IsChecked.GetValueOrDefault())
            {
                objSettingProperty.EnablePasswordProtection = "TRUE";
            }
            else
            {
                objSettingProperty.EnablePasswordProtection = "FALSE";
            }
            // GetUser returns the role just set by btnSave_Click, so the saved USER matches the
            // chosen protection mode.
            objSettingProperty.UserName = mController.GetUser();
            nRetValue = updateXML();
            return nRetValue;
        }
        private int updateXML()
        {
            // Returns 0 if the settings file is missing.
            int nRetValue = 0;
            int i = 0;
            string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string FilePath = Path.Combine(programDataPath + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";
            if (File.Exists(FilePath))
            {
                // The value written for the n-th key of settingsValue is the n-th public field
                // returned by GetFields. The field order of SettingProps must therefore match the
                // key order of the loaded file.
                FieldInfo[] fields = typeof(SettingProps).GetFields();
                foreach (String key in settingsValue.Keys)
                {
                    // The loop stops at the first failing write, and keys already saved stay
                    // saved, because SetXMLValue saves the file on each call.
                    nRetValue = SetXMLValue(fields[i++].GetValue(objSettingProperty).ToString(), key, FilePath, false);
                    if (nRetValue != 1)
                        break;
                }
            }
            return nRetValue;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // If KoolKey restart is in progress, ignore button click
            if (mIsKoolKeyRestartInProgress)
                return;

            //Logging user actions BEGIN
            mLogFile.LogUsageData("Cancel");
            //Logging user actions END
            string programDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string FilePath = Path.Combine(programDataPath + "\\Appdata", "KoolProg") + "\\SettingsValue.xml";
            // If no settings file exists, Cancel still runs the full save path so that a file is
            // produced. The window then closes either way.
            if (!File.Exists(FilePath))
            {
                ValidateSettings();
            }
            Close();
        }
        // to  increse the code coverge.
        private void cmbLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also fires when SetValuesinUI selects the stored language, after mResourceMgr has
            // been created. The first group of names hides the note, the second shows it with
            // three extra names, and every other language shows it with one.
            if (cmbLanguages.SelectedItem.ToString() == "English (United States)" || cmbLanguages.SelectedItem.ToString() == "Chinese (Simplified) Legacy")
            {
                txtLangAKCC.Visibility = Visibility.Collapsed;
            }
            else if (cmbLanguages.SelectedItem.ToString() == "English (United Kingdom)" || cmbLanguages.SelectedItem.ToString() == "German (Germany)" || cmbLanguages.SelectedItem.ToString() == "Italian (Italy)" || cmbLanguages.SelectedItem.ToString() == "French (France)" || cmbLanguages.SelectedItem.ToString() == "Spanish (Spain, International Sort)")
            {
                txtLangAKCC.Text = mResourceMgr.GetString("OnlyForAKCC", mCultureKey) + ", EKE-100, EKE-110, AK-CC25";
                txtLangAKCC.Visibility = Visibility.Visible;
            }
            else
            {
                txtLangAKCC.Text = mResourceMgr.GetString("OnlyForAKCC", mCultureKey) + ", AK-CC25";
                txtLangAKCC.Visibility = Visibility.Visible;
            }
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only for the left button, because it throws
            // InvalidOperationException when the left button is not down.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }

        }

        ///To get Write permission to China Windows 7

        private bool CheckFolderWritePermission(string filePath)
        {
            // Any exception, for example from reading a protected ACL, gives false.
            bool returnValue = false;
            try
            {
                FileSystemSecurity security;
                // When ISValidDirectory passes a folder, the rules read are those of the folder
                // itself. For example, "C:\Data\Projects" is checked against its own ACL.
                if (File.Exists(filePath))
                {
                    security = File.GetAccessControl(filePath);
                }
                else if (Directory.Exists(filePath))
                {
                    security = Directory.GetAccessControl(filePath);
                }
                else
                {
                    // A path that is neither a file nor a folder is checked against its parent
                    // folder.
                    security = Directory.GetAccessControl(Path.GetDirectoryName(filePath));
                }

                // Inherited and explicit rules are both read and translated to account names where
                // possible.
                var rules = security.GetAccessRules(true, true, typeof(NTAccount));

                var currentuser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                foreach (FileSystemAccessRule rule in rules)
                {
                    // FileSystemRights.Write combines several bits, so a rule granting any one of
                    // them, such as AppendData alone, passes this filter.
                    if ((rule.FileSystemRights & FileSystemRights.Write) == 0)
                    {
                        continue;
                    }

                    // Rules whose SID could not be translated to an account name keep their "S-1-"
                    // SID string, so they are matched by SID instead.
                    if (rule.IdentityReference.Value.StartsWith("S-1-"))
                    {
                        var sid = new SecurityIdentifier(rule.IdentityReference.Value);
                        if (!currentuser.IsInRole(sid))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!currentuser.IsInRole(rule.IdentityReference.Value))
                        {
                            continue;
                        }
                    }

                    // A matching Deny ends the scan with false, even after an earlier Allow. For
                    // example, Users Allow Write followed by Everyone Deny Write gives false.
                    if (rule.AccessControlType == AccessControlType.Deny)
                    {
                        returnValue = false;
                        break;
                    }
                    else if (rule.AccessControlType == AccessControlType.Allow)
                    {
                        returnValue = true;
                    }
                }
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
        private void chkControllerName_Checked(object sender, RoutedEventArgs e)
        {

            // The five flags are cleared so that the Click handler, which WPF raises after
            // Checked, recounts selections from scratch.
            mIsChecked = true;
            mIsEKE100Checked = false;
            mIsEKE110Checked = false;
            mIsAKCC25Checked = false;
            mIsAKCC55Checked = false;
            mIsOtherControllerChecked = false;
            // mIsChecked ends true only when every controller is selected. Setting select-all then
            // raises chkSelectAll_Checked.
            for (int i = 0; i < this.ControllerList.Count; i++)
            {
                if (!this.ControllerList[i].IsSelected)
                {
                    mIsChecked = false;
                }
            }
            if (mIsChecked == true)
            {
                chkSelectAll.IsChecked = true;
            }
          
        }     
        /// <summary>
        /// The Modbus dialog path runs only on ticking, not on clearing, and only when not all
        /// controllers are selected.
        /// </summary>
        private async void chkControllerName_Click(object sender, RoutedEventArgs e)
        {
            // Modbus setting screen when connecting EKE-100 and EKE-110
            var currentCheckbox = sender as CheckBox;
            if (currentCheckbox.IsChecked == true)
                await ShowModbusSettingWindow(mIsChecked, this.ControllerList);
        }
        private void chkControllerName_Unchecked(object sender, RoutedEventArgs e)
        {
            // mIsChecked is cleared before select-all is unchecked, so chkSelectAll_Unchecked
            // leaves the other selections alone.
            mIsChecked = false;
            chkSelectAll.IsChecked = false;
            mIsEKE100Checked = false;
            mIsEKE110Checked = false;
            mIsAKCC25Checked = false;
            mIsOtherControllerChecked = false;
        }
        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // Selects every controller, then rebinds ItemsSource so the list re-reads each item's
            // state.
            if (this.ControllerList != null && this.ControllerList.Count > 0)
            {
                for (int i = 0; i < this.ControllerList.Count; i++)
                {
                    this.ControllerList[i].IsSelected = true;
                }

                lstControllers.ItemsSource = null;
                lstControllers.ItemsSource = this.ControllerList;
                mIsChecked = true;
            }
        }
        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears every controller only when mIsChecked is true, which is the case when the
            // user unticks select-all directly, not when an item handler unticks it.
            if (this.ControllerList != null && mIsChecked && this.ControllerList.Count > 0)
            {
                for (int i = 0; i < this.ControllerList.Count; i++)
                {
                    this.ControllerList[i].IsSelected = false;
                }
                lstControllers.ItemsSource = null;
                lstControllers.ItemsSource = this.ControllerList;
            }
        }
        // to increse the code coverge.
        private bool IsCheckDirectory()
        {

            // The Modbus dialog is offered only when this settings file exists.
            string programDataPath = Constants.AppDataPath;
            string FilePath = programDataPath + "\\\\" + @"SettingsValue.xml";
            if (!File.Exists(FilePath))
            {
                return false;
            }
            else return true;
        }
        // Modbus setting screen when connecting EKE-100 and EKE-110
        private async Task ShowModbusSettingWindow(bool chkSelectAll, ObservableCollection<Controllers> controllersList)
        {
            // Modbus setting screen when connecting EKE-100 and EKE-110
            if (!chkSelectAll)
            {
                // The flags are recounted from the list right before the single-controller test.
                GetModbusSettingValue(controllersList);
                // The test passes when exactly one of the four named flags is set and no other
                // controller is selected. Two named controllers, or one plus any other controller,
                // skip the dialog.
                if ((((mIsEKE100Checked && !mIsEKE110Checked && !mIsAKCC25Checked && !mIsAKCC55Checked)
                    || (!mIsEKE100Checked && mIsEKE110Checked && !mIsAKCC25Checked && !mIsAKCC55Checked) || (!mIsEKE100Checked && !mIsEKE110Checked && mIsAKCC25Checked && !mIsAKCC55Checked)|| (!mIsEKE100Checked && !mIsEKE110Checked && !mIsAKCC25Checked && mIsAKCC55Checked)))
                    && mIsOtherControllerChecked == false && IsCheckDirectory())
                {
                    var selectedControllerNames = this.ControllerList.Where(controller => controller.IsSelected == true).Select(controller => controller.ControllerName).ToList();
                    // The test above guarantees exactly one selected controller, so index 0 is
                    // that one.
                    ModbusSetting objModbusSetting = new ModbusSetting(mController, selectedControllerNames[0]);
                    var result = objModbusSetting.ShowDialog();
                    // Flags are cleared after the dialog closes, whatever its result.
                    mIsEKE100Checked = false;
                    mIsEKE110Checked = false;
                    mIsAKCC25Checked = false;
                    mIsAKCC55Checked = false;
                    mIsOtherControllerChecked = false;

                    // If user connecting to AK-CC55 / AK-CC25 and there is a USB connection, 
                    // the new baud rate will not be applied and will not connect.
                    // this will consider as the COM connection disconnect and reconnect internally
                    // need to reboot AK-CC25 to apply the new baud rate

                    if (result.GetValueOrDefault())
                    {
                        await CheckKoolKeyVersionAndShowMessage(objModbusSetting, selectedControllerNames[0]);
                    }
                }
            }
        }
        // Modbus setting screen when connecting EKE-100 and EKE-110
        private async Task CheckKoolKeyVersionAndShowMessage(ModbusSetting modbusSetting, string selectedControllerName)
        {
            string drivePath = string.Empty;
            // The version, restart status and drive path are all read from the closed dialog.
            double koolKeySWVersion = modbusSetting.KoolKeySWVersion;
            int rebootStatus = modbusSetting.KoolKeyRestartStatus;
            drivePath = modbusSetting.KoolKeyDrivePath;

            // Versions above 3.25 take the timed wait and confirm path.
            if (koolKeySWVersion>3.25)
            {
                await RestartKoolKeyWaitandCheck(modbusSetting);
            }
            // Software version is less than 3.25 (old versions), means KoolKey does not support the backend rebooting. Then show the message.
            // If KoolKey is connected to COM, the SwVersion is 0. For that also need to show the message.
            else if ((!string.IsNullOrEmpty(drivePath) || !(Math.Abs(koolKeySWVersion) < 1e-10) || rebootStatus != 0)
                && selectedControllerName != "AK-CC25" && selectedControllerName.ToUpper()!= "AK-CC55".ToUpper())
            {
                //Need to avoid multiple function call for better opimization.
                if (Math.Abs(koolKeySWVersion) < 1e-10 && rebootStatus == 0)
                {
                    string msg = mResourceMgr.GetString("KoolKeyRestart", mCultureKey);
                    MessageBoxDisplay.Show(msg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
        // Modbus setting screen when connecting EKE-100 and EKE-110
        // Sometimes OK button enable immediately, so to make sure KOOLKEY rebooted, added time out 9 seconds
        // Showing "KoolKey Restart" message again if Rebooting succesfull
        private async Task RestartKoolKeyWaitandCheck(ModbusSetting objModbusSetting)
        {
            // KoolKeyPleaseWait returns true whenever its delays finish without an exception.
            bool isrebootCompleted = await KoolKeyPleaseWait();// KOOLKEY Reboot needed
            int rebootValue = objModbusSetting.getRebootValue();// KOOLKEY Reboot needed
            // The success message needs both a zero restart value from the dialog and a finished
            // wait. Any other combination shows the generic restart message.
            if (rebootValue == 0 && isrebootCompleted)
            {
                string msg = mResourceMgr.GetString("KoolKeyRestartSuccessful", mCultureKey);
                MessageBoxDisplay.Show(msg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            // Sometimes OK button enable immediately, so to make sure KOOLKEY rebooted, added time out 9 seconds
            else
            {
                string msg = mResourceMgr.GetString("KoolKeyRestart", mCultureKey);
                MessageBoxDisplay.Show(msg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
        // Dalay the time between Cancel and Ok button enable
        private async Task<bool> KoolKeyPleaseWait()
        {
            // Disable Save/Cancel during KoolKey restart
            SetKoolKeyRestartInProgress(true);

            // The buttons are disabled before the overlay text is set, so no click can land during
            // the wait.
            txtProgress.Text = mResourceMgr.GetString("KoolKey10Seconds", mCultureKey);
            bdrProgress.Visibility = Visibility.Visible;
            try
            {
                // Small initial delay
                await Task.Delay(TimeSpan.FromMilliseconds(50));

                // Yield to Render priority so layout pass completes before main delay
                await Dispatcher.Yield(DispatcherPriority.Render);

                // Main delay
                await Task.Delay(TimeSpan.FromMilliseconds(9000));

                return true;
            }
            finally
            {
                // The finally block hides the overlay and re-enables Save and Cancel even if a
                // delay throws.
                bdrProgress.Visibility = Visibility.Hidden;

                SetKoolKeyRestartInProgress(false);
            }
        }

        // When KoolKey restart is in progress, ignore Save/Cancel button clicks
        private void SetKoolKeyRestartInProgress(bool isInProgress)
        {
            // The flag lets the click handlers ignore clicks, in addition to disabling the
            // buttons.
            mIsKoolKeyRestartInProgress = isInProgress;

            btnSave.IsEnabled = !isInProgress;
            btnCancel.IsEnabled = !isInProgress;
        }
        private void GetModbusSettingValue(ObservableCollection<Controllers> controllersList)
        {
            // Loops over controllersList but indexes ControllerList. Both refer to the same
            // collection in every shown call.
            for (int i = 0; i < controllersList.Count; i++)
            {
                if (this.ControllerList[i].ControllerName == "EKE-100" && this.ControllerList[i].IsSelected == true)
                    mIsEKE100Checked = true;
                else if (this.ControllerList[i].ControllerName == "EKE-110" && this.ControllerList[i].IsSelected == true)
                    mIsEKE110Checked = true;
                else if (this.ControllerList[i].ControllerName == "AK-CC25" && this.ControllerList[i].IsSelected == true)
                    mIsAKCC25Checked = true;
                else if (this.ControllerList[i].ControllerName == "AK-CC55" && this.ControllerList[i].IsSelected == true)
                    mIsAKCC55Checked = true;
                else if ((this.ControllerList[i].ControllerName != "EKE-100" || this.ControllerList[i].ControllerName != "EKE-110" || this.ControllerList[i].ControllerName != "AK-CC25" || this.ControllerList[i].ControllerName != "AK-CC55") && this.ControllerList[i].IsSelected == true)
                    mIsOtherControllerChecked = true;
            }
        }
        private void chkShowPassword_Checked(object sender, RoutedEventArgs e)
        {
            // The visible text boxes take a copy of the passwords at the moment of ticking.
            // Nothing in this class copies edits back into the password boxes.
            txtShowPwd.Text = pwdPassword.Password;
            txtShowConfirmPwd.Text = pwdConfirmPwd.Password;
            txtShowPwd.Visibility = Visibility.Visible;
            txtShowConfirmPwd.Visibility = Visibility.Visible;
            pwdPassword.Visibility = Visibility.Hidden;
            pwdConfirmPwd.Visibility = Visibility.Hidden;
        }
        private void chkShowPassword_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unticking only swaps visibility. The password boxes keep the values they had before
            // the text boxes were shown.
            txtShowPwd.Visibility = Visibility.Hidden;
            txtShowConfirmPwd.Visibility = Visibility.Hidden;
            pwdPassword.Visibility = Visibility.Visible;
            pwdConfirmPwd.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The temperature choice is read from SelectedIndex at save time, so this handler does
        /// nothing.
        /// </summary>
        private void cmbTempconverter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
