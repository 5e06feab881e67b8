/*
 * Manages the configuration of ETC controllers: offline parameter files, single reads and writes
 * over a serial link, device identification, and export to a semicolon-separated .dpf text format.
 * Init must run first, because it stores the names and service objects, builds the application
 * table and creates the CommonFeatures helper. OpenConfiguration, CreateNewConfiguration, AutoSave
 * and SaveConfigurationAsXML re-initialise that helper before delegating to it. Paths ending in
 * .dpf are parsed and rewritten here line by line, and other configuration files go through
 * CommonFeatures. The shared mParameterCollection holds the live parameters, and setpoints move
 * between a percentage in memory and an inverted 10-bit count in files and on the device.
 */
#region

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Dorrevia.Framework;
using Dorrevia.Utility;


#endregion

namespace ETCLibrary
{
    /// <summary>
    /// Excluded from code-coverage measurement. The mName0–mName5, log file, settings, map,
    /// product-config and project fields that Init assigns are inherited from Base2. mName2 holds
    /// the application name, and most conversions branch on it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ETCConfigurationMgr : Base2, IDYConfigurationMgr
    {
        #region Variables

        /// <summary>
        /// Maps application IDs to application names. Init fills it, UnInit clears it, and
        /// getApplicationIdFrom searches it by value. The keys are the codes DeviceIdentification
        /// accepts from PNU 8. Init uses Add, so a second Init without an UnInit in between throws
        /// a duplicate-key exception, which Init turns into -109.
        /// </summary>
        private readonly Dictionary<int, string> mApplicationTable = new Dictionary<int, string>();
        private string mConfigName = string.Empty;
        /// <summary>
        /// Holds the path of the open configuration file, or the key passed to ConnectDevice. Its
        /// extension decides between .dpf handling and CommonFeatures. AutoSave checks and rewrites
        /// the file it names, and DisconnectDevice unregisters under it.
        /// </summary>
        private string mDeviceKey = string.Empty;
        /// <summary>
        /// Set by SetCommObject and reported by GetCommKey and GetConnectedDeviceInfo.
        /// </summary>
        private string mCommKey = string.Empty;
        /// <summary>
        /// mCommName, mProtocolName and mCommPort are set by DeviceIdentification and ConnectDevice
        /// and reported by GetConnectedDeviceInfo. DeviceIdentification also builds its
        /// registration key from the port.
        /// </summary>
        private string mCommName = string.Empty;
        private string mProtocolName = string.Empty;
        private string mCommPort = string.Empty;
        /// <summary>
        /// Passed to the data-access manager and to CommonFeatures so that per-user parameter lists
        /// are loaded. ChangeUser replaces it.
        /// </summary>
        private string mUserName = string.Empty;
        private static readonly object mLockOutBuffer = new object();
        private static byte[] mOutBuffer = new byte[1];

        /// <summary>
        /// Live parameter set shared by most methods. It references the same dictionary object that
        /// the caller passed or received in OpenConfiguration or CreateNewConfiguration, so value
        /// changes made here are visible to the caller. Many methods use it without a null check,
        /// so a configuration must be opened, created or set first.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection;

        /// <summary>
        /// Serial object stored by SetCommObject. Identification, connection, reads and writes cast
        /// it to IRS232ETC1H, so any other implementation makes the cast throw. IsOnlineDevice only
        /// checks whether it is non-null.
        /// </summary>
        private ICommObject mCommObject = null;
        /// <summary>
        /// Data-access manager from Init. openDPFFile loads the parameter list through it and
        /// returns 0 without reading the file when it is null.
        /// </summary>
        private IDAMgr mDAMgr = null;
        /// <summary>
        /// Created in Init. Every method that delegates to it throws NullReferenceException if Init
        /// has not run.
        /// </summary>
        private CommonFeatures mCommonFeatureETC;
        /// <summary>
        /// Default language from settings. ResolveValue uses it to choose between the Enum and
        /// ChineseEnum columns.
        /// </summary>
        private string mLanguage = string.Empty;
        /// <summary>
        /// Full code number. It comes from the CodeNumber product info, from DeviceIdentification
        /// or from the code-number dialog. GetProductSpecificInfoFromParameters passes it on, and
        /// GetFullCodeNumber returns it.
        /// </summary>
        private string mFullCodeNumber=string.Empty;
        /// <summary>
        /// GetParameterEDRule counts a bit as enabled only when its enum readback, upper-cased,
        /// equals this word. Init sets the Chinese string for the legacy Chinese language and
        /// ENABLE otherwise. It stays empty when settings are missing or the language call fails.
        /// </summary>
        private string mEnableGloabalisation = string.Empty;
        #endregion

        #region ConstructorsandDestructors

        /// <summary>
        /// Does no setup. Init must be called before the configuration, file and device methods.
        /// </summary>
        public ETCConfigurationMgr() { }

        #endregion ConstructorsandDestructors

        #region PublicMethods

        /// <summary>
        /// Opens a configuration by path. A device descriptor built from the current names
        /// re-initialises CommonFeatures. A .dpf path then goes to openDPFFile, and any other path
        /// goes to CommonFeatures.OpenConfiguration. Description stays empty on the .dpf branch.
        /// The result is that branch's code, and openDPFFile gives only 1 or 0.
        /// </summary>
        public int OpenConfiguration(string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection,
            out string Description, Dictionary<string, string> ProductSpecificInfo)
        {
            Description = string.Empty;
            int result;

            ConnectedDeviceInfo DeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5,
            };

            // Stored before parsing, because openDPFFile reads the file through this field and
            // later saves write to it.
            mDeviceKey = ConfigFilePath;
            mCommonFeatureETC.InitForCommonFeatures(DeviceInfo, mDAMgr, mMapMgr, mProductConfig);
            // The extension comparison is exact and case-sensitive, so a path ending in .DPF takes
            // the CommonFeatures branch.
            if (Path.GetExtension(mDeviceKey) == ".dpf")
            {
                result = openDPFFile(ref ParameterCollection, ProductSpecificInfo);
            }
            else
            {
                // After this call, mParameterCollection references the collection CommonFeatures
                // filled for the caller.
                result = mCommonFeatureETC.OpenConfiguration(mUserName, ConfigFilePath, ref ParameterCollection, out Description);
                mParameterCollection = ParameterCollection;
            }

            return result;
        }

        /// <summary>
        /// Loads the parameter list from the data-access manager, applies ETC1Hx product info, then
        /// overlays values from the .dpf file. It returns 1 only when the collection is non-empty
        /// and the file has content. Otherwise it returns 0, and the list may be loaded with its
        /// values untouched. Flag-word rows are collected during the loop and spread over the
        /// individual flag parameters at the end by applyFlagValues.
        /// </summary>
        private int openDPFFile(ref Dictionary<string, IParameter> ParameterCollection, Dictionary<string, string> ProductSpecificInfo)
        {
            int result = 0;
            if (mDAMgr != null)
            {
                // Both calls fill the same collection: first the general list, then the list for
                // the current user name.
                mDAMgr.GetParameterList(ref ParameterCollection);
                mDAMgr.GetParameterList(mUserName, ref ParameterCollection);
                mParameterCollection = ParameterCollection;
                // Runs before the file is read, so a file value for the same parameter replaces
                // the product-info value.
                updateParametersWith(ProductSpecificInfo);
                if (mParameterCollection.Count > 0)
                {
                    // An empty file leaves the result at 0 even though the parameters were loaded.
                    FileInfo info = new FileInfo(mDeviceKey);
                    long filesize = info.Length;
                    int functionFlagVal = 0;
                    int remotFlagVal = 0;
                    if (filesize > 0)
                    {
                        string[] readlines = File.ReadAllLines(mDeviceKey);

                        // Reading starts at index 7, which skips the first seven lines. Each later
                        // line is read as name;value;… and is used only when it has more than two
                        // fields.
                        for (int readlinescount = 7; readlinescount < readlines.Length; readlinescount++)
                        {
                            string currentreadline = readlines[readlinescount].Trim();
                            if (currentreadline != "" && currentreadline != null)
                            {
                                string[] parameterdatavalue = currentreadline.Split(';');
                                string parametername = string.Empty;
                                float values = 0;

                                if (parameterdatavalue.Length > 2)
                                {
                                    // A comma in the value field means a comma decimal separator.
                                    // A clone of the current culture with ',' as its decimal
                                    // separator parses "49,95" as 49.95. A malformed comma value
                                    // makes float.Parse throw, while TryParse in the other branch
                                    // leaves 0 for a malformed value.
                                    if ((parameterdatavalue[1].IndexOf(',')) != -1)
                                    {
                                        CultureInfo cul = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                                        cul.NumberFormat.NumberDecimalSeparator = ",";
                                        values = float.Parse(parameterdatavalue[1], NumberStyles.Any, cul);
                                    }
                                    else
                                    {
                                        float.TryParse(parameterdatavalue[1], out values);
                                    }

                                    parametername = parameterdatavalue[0];
                                    // The function flag word is a single row whose name differs by
                                    // application; the export writes these four spellings. Its
                                    // value is kept and applied after the loop. The three
                                    // remote-flag spellings are handled the same way.
                                    if (parametername == "Functions flag" || parametername == "Functions flags" || parametername == "Function flag" || parametername == "Function flags")
                                    {
                                        functionFlagVal = (int)values;
                                    }
                                    else if (parametername == "RemoteFlag" || parametername == "Refrigerator RemoteFlag" || parametername == "Remote Flag")
                                    {
                                        remotFlagVal = (int)values;
                                    }
                                    else if (parametername == "Temp Set Bottom count")
                                    {
                                        // Rows whose file names differ from the collection keys
                                        // are mapped back: the count and number forms that the
                                        // export writes become the collection's names.
                                        parametername = "Temp Set Bottom";
                                    }
                                    else if (parametername == "Temp Set Top count")
                                    {
                                        parametername = "Temp Set Top";
                                    }
                                    else if (parametername == "Sensor Type (number)")
                                    {
                                        parametername = "Sensor Type (name)";
                                    }
                                    else if (parametername == "Defrost Method (number)")
                                    {
                                        parametername = "Defrost Method (name)";
                                    }

                                    IParameter parameter = null;
                                    ParameterCollection.TryGetValue(parametername, out parameter);
                                    // Rows whose names are not in the collection are ignored.
                                    if (parameter != null)
                                    {
                                        // Setpoints are stored as a 10-bit count that falls as the
                                        // percentage rises: percent = 100 - count/1023*100. For
                                        // example, count 512 gives 100 - 50.05 = 49.95, which
                                        // rounds to 50. MEDICINECOOLER files hold the value itself,
                                        // as the export and the device read treat it.
                                        if ((parametername == "Default Temp Set" || parametername == "Temp Set Top" || parametername == "Temp Set Bottom Low" || parametername == "Temp Set Bottom" || parametername == "Refrigerator User Setpoint" || parametername == "Freezer User Setpoint") && mName2 != "MEDICINECOOLER")
                                        {
                                            parameter.Value = (int)values & 1023;
                                            parameter.Value = ((100.0f) - (((values) / 1023.0f) * 100));
                                            parameter.Value = (float)Math.Round(parameter.Value, MidpointRounding.AwayFromZero);
                                        }
                                        else
                                        {
                                            parameter.Value = values;
                                        }
                                    }

                                }

                            }
                        }
                        // Runs after every row has been read, so the flag words are used wherever
                        // they appear in the file. A file without them sets each listed flag
                        // parameter that exists to 0.
                        applyFlagValues(functionFlagVal, remotFlagVal);
                        result = 1;

                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the whole function flag word into each function-flag parameter, and the whole
        /// remote flag word into each remote-flag parameter. The lists depend on the application
        /// and come from GetFunctionflagParameters and GetRemoteflagParameter. Each bit parameter
        /// therefore holds the full word, and its own bit is picked out later by BitPosition, as
        /// ResolveValue and GetBitValue do.
        /// </summary>
        private void applyFlagValues(int functionFlagVal, int remotFlagVal)
        {
            string[] functionflagparameterlist = null;
            GetFunctionflagParameters(out functionflagparameterlist);
            foreach (var flagParameterName in functionflagparameterlist)
            {
                IParameter tempparameter = null;
                mParameterCollection.TryGetValue(flagParameterName, out tempparameter);

                if (tempparameter != null)
                {
                    tempparameter.Value = functionFlagVal;
                }
            }

            functionflagparameterlist = null;
            // The same array variable is reused for the remote-flag member names.
            GetRemoteflagParameter(out functionflagparameterlist);
            foreach (var flagParameterName in functionflagparameterlist)
            {
                IParameter tempparameter = null;
                mParameterCollection.TryGetValue(flagParameterName, out tempparameter);

                if (tempparameter != null)
                {
                    tempparameter.Value = remotFlagVal;
                }
            }
        }

        /// <summary>
        /// Converts Fahrenheit to Celsius as (F − 32) × 5 / 9, so 212 gives 100 and 32 gives 0. A
        /// unit containing k or K instead divides the value by 1.8.
        /// </summary>
        private void convertToCelcius(float farnhietValue, string unit, out float celciusValue)
        {
            if (unit.Contains('k') || unit.Contains('K')) //for kelvin unit conversion
            {
                celciusValue = farnhietValue / 1.8f;
            }
            else
            {
                celciusValue = 0.0f;
                celciusValue = (((farnhietValue) - 32) * 5 / 9);
                Math.Round((decimal)celciusValue, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Saves one parameter value into the open file. The guards run in order and stop at the
        /// first failure: empty name -13, empty value -14, no file path -4, missing folder -5,
        /// missing file -11. A .dpf file is rewritten in place by saveDPFValue. Any other file goes
        /// to CommonFeatures.AutoSave after the helper is re-initialised, with mParameterCollection
        /// passed by ref.
        /// </summary>
        public int AutoSave(string ParameterName, string ParameterValue)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(ParameterName))
            {
                if (!string.IsNullOrEmpty(ParameterValue))
                {
                    if (!string.IsNullOrEmpty(mDeviceKey))
                    {
                        if (Directory.Exists(Path.GetDirectoryName(mDeviceKey)))
                        {
                            if (File.Exists(mDeviceKey))
                            {
                                if (Path.GetExtension(mDeviceKey) != ".dpf")
                                {
                                    ConnectedDeviceInfo DeviceInfo = new ConnectedDeviceInfo()
                                    {
                                        Name0 = mName0,
                                        Name1 = mName1,
                                        Name2 = mName2,
                                        Name3 = mName3,
                                        Name4 = mName4,
                                        Name5 = mName5,
                                    };
                                    mCommonFeatureETC.InitForCommonFeatures(DeviceInfo, mDAMgr, mMapMgr, mProductConfig);
                                    return mCommonFeatureETC.AutoSave(ParameterName, ParameterValue, ref mParameterCollection);
                                }
                                else
                                {
                                    result = saveDPFValue(ParameterName, ParameterValue);
                                }

                            }
                            else
                            {
                                result = -11;
                            }
                        }
                        else
                        {
                            result = -5;
                        }

                    }
                    else
                    {
                        result = -4;
                    }
                }
                else
                {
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
        /// Rewrites the whole .dpf file with one value changed and returns 1. A row containing the
        /// parameter name gets the new value in field 1, with '.' turned into ','. Otherwise, a
        /// remote-flag row or function-flag row gets the value when the parameter belongs to that
        /// flag word. Edited rows are trimmed and rejoined with ';'. Every row, edited or not, is
        /// written back with a CRLF ending, and the result replaces the file.
        /// </summary>
        private int saveDPFValue(string ParameterName, string ParameterValue)
        {
            StringBuilder stringToWrite = new StringBuilder();
            string[] readLine = File.ReadAllLines(mDeviceKey);

            string currentreadline = string.Empty;

            string[] functionflagparameterlist = null;
            string[] remotflagparameterlist = null;
            GetFunctionflagParameters(out functionflagparameterlist);
            GetRemoteflagParameter(out remotflagparameterlist);

            foreach (string line in readLine)
            {
                currentreadline = line;
                // The match is a substring test, so every row whose text contains the name is
                // rewritten with this value, including rows for longer names that contain it.
                if (line.Contains(ParameterName))
                {
                    string item = line.Trim();
                    if (item != "" && item != null)
                    {
                        string[] parameterdatavalue = item.Split(';');
                        if (parameterdatavalue.Length > 2)
                        {
                            // Requires more than two fields, the same rule the reader uses. A
                            // shorter row is rejoined without a new value.
                            parameterdatavalue[1] = ParameterValue.Replace('.', ',');
                        }
                        float values = 0;
                        // Parsed with the invariant culture, so the caller must use '.' decimals,
                        // as SaveParametersInFileOffline does. An unparsable value becomes 0. The
                        // indexer throws KeyNotFoundException when the name is not in the
                        // collection.
                        float.TryParse(ParameterValue, NumberStyles.Float, CultureInfo.InvariantCulture, out values);
                        mParameterCollection[ParameterName].Value = values;
                        // Writes setpoints to the file as a count, the inverse of openDPFFile.
                        // Percent 50 gives 1023 − 511.5 = 511.5, which Math.Round (to even) makes
                        // 512, and reading 512 back gives 50. The collection keeps the percentage
                        // set just above.
                        if ((ParameterName == "Default Temp Set" || ParameterName == "Temp Set Top" || ParameterName == "Temp Set Bottom Low" || ParameterName == "Temp Set Bottom" || ParameterName == "Refrigerator User Setpoint" || ParameterName == "Freezer User Setpoint") && mName2 != "MEDICINECOOLER")
                        {
                            values = (int)(Math.Round(1023f - ((values / 100f) * 1023f)));
                            parameterdatavalue[1] = values.ToString().Replace('.', ',');
                        }
                        currentreadline = string.Join(";", parameterdatavalue);
                    }

                }
                else if (line.Contains("RemoteFlag") || line.Contains("Remote Flag"))
                {
                    // A remote-flag member writes its value as the whole remote flag word in this
                    // row.
                    if (remotflagparameterlist.Contains(ParameterName))
                    {

                        string item = line.Trim();
                        if (item != "" && item != null)
                        {
                            string[] items = item.Split(';');
                            if (items.Length > 2)
                            {
                                items[1] = ParameterValue.Replace('.', ',');
                            }
                            currentreadline = string.Join(";", items);
                        }
                    }
                }
                else if (Constants.FunctionFlagListForETC.Any(flag => line.Contains(flag)))
                {
                    // A function-flag member writes its value as the whole function flag word. The
                    // row is recognised by containing any entry of
                    // Constants.FunctionFlagListForETC.
                    if (functionflagparameterlist.Contains(ParameterName))
                    {

                        string item = line.Trim();
                        if (item != "" && item != null)
                        {
                            string[] items = item.Split(';');
                            if (items.Length > 2)
                            {
                                items[1] = ParameterValue.Replace('.', ',');
                            }
                            currentreadline = string.Join(";", items);
                        }
                    }
                }

                // Untouched rows keep their original text, including any leading or trailing
                // spaces.
                stringToWrite.Append(currentreadline + "\r\n");
            }
            File.WriteAllText(mDeviceKey, stringToWrite.ToString());

            return 1;
        }

        /// <summary>
        /// Returns the parameter's Enum column text together with the column lookup's result code.
        /// </summary>
        public int ResolveEnum(IParameter parameter, out string Enum)
        {
            Enum = string.Empty;
            return parameter.GetColumnValue("Enum", out Enum);
        }

        /// <summary>
        /// Always returns 0 and reads nothing; device reads go through ReadInstData.
        /// </summary>
        public int Read(IParameter parameter)
        {
            return 0;
        }

        /// <summary>
        /// Must be called before identification, connection, reads and writes, which all cast the
        /// stored object to IRS232ETC1H.
        /// </summary>
        public void SetCommObject(string CommKey, ref ICommObject ICOMMOBJECT)
        {
            mCommKey = CommKey;
            mCommObject = ICOMMOBJECT;
        }

        /// <summary>
        /// Stores the names and service objects, fills the application table, picks the enable word
        /// from the default language, and creates the CommonFeatures helper. Any exception is
        /// caught and returns -109, including the duplicate-key exception from a repeated Init.
        /// Fields assigned before the exception keep their new values. Returns 1 on success.
        /// </summary>
        public int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5,
            ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings,
            IMAPMgr ObjIMapMgr, IDAMgr ObjIDAMgr, string UserName, IProjectMgr ObjIProjectMgr)
        {
            int result = 0;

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
                mProjectMgr = ObjIProjectMgr;

                // The insertion order here is also the order getApplicationIdFrom scans. The IDs
                // match the codes DeviceIdentification accepts.
                mApplicationTable.Add(1, "STANDARD");
                mApplicationTable.Add(2, "WINECOOLER");
                mApplicationTable.Add(3, "DOUBLEDOOR");
                mApplicationTable.Add(4, "COND101");
                mApplicationTable.Add(5, "GDM101");
                mApplicationTable.Add(6, "DUALBAND102");
                mApplicationTable.Add(7, "DUALDEFROST");
                mApplicationTable.Add(13, "DFNOFROST100");
                mApplicationTable.Add(14, "VFGDM100");
                mApplicationTable.Add(15, "MEDICINECOOLER");
                mApplicationTable.Add(16, "CondMKS100");
                mApplicationTable.Add(17, "KIR_NOFROST100");
                mApplicationTable.Add(18, "STANDARD_IPD");
                mApplicationTable.Add(20, "FG_GDM");
                mApplicationTable.Add(21, "WESTERN");
                string defaultLanguage = string.Empty;
                // When settings are missing or the call does not return 1, the language and the
                // enable word stay empty.
                if (mSettings != null && mSettings.GetDefaultLanguage(out defaultLanguage) == 1)
                {
                    mLanguage = defaultLanguage;
                    if(mLanguage == "Chinese (Simplified) Legacy") {
                       mEnableGloabalisation = "启用" ;
                    }
                    else{
                            mEnableGloabalisation = "ENABLE" ;
                    }
                }
                // Created after the table is filled, so if filling the table throws, no new helper
                // is created.
                mCommonFeatureETC = new CommonFeatures();
                result = 1;
            }
            catch
            {
                result = -109;
            }
            return result;
        }

        /// <summary>
        /// Drops the configuration, settings and map references and clears the application table,
        /// so Init can run again. The log file is released in finally even if clearing throws. The
        /// data-access manager, comm object, parameter collection and CommonFeatures helper are
        /// kept. Returns 1, or -110 on an exception.
        /// </summary>
        public int UnInit()
        {
            int result = 0;
            try
            {
                mProductConfig = null;
                mSettings = null;
                mMapMgr = null;
                mApplicationTable.Clear();
                result = 1;
            }
            catch
            {
                result = -110;
            }
            finally
            {
                mLogFile = null;
            }
            return result;
        }

        /// <summary>
        /// Creates a configuration through CommonFeatures, stores the returned collection, and
        /// applies ETC1Hx product info to it. ProductSpecificInfo is passed by ref, so whatever it
        /// holds after the CommonFeatures call is what updateParametersWith reads.
        /// </summary>
        public int CreateNewConfiguration(string ConfigName, out Dictionary<string, IParameter> ParameterCollection,
            string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            ConnectedDeviceInfo DeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5,
            };

            // Stored before delegation, so later AutoSave calls target the new file.
            mDeviceKey = ConfigFilePath;
            mCommonFeatureETC.InitForCommonFeatures(DeviceInfo, mDAMgr, mMapMgr, mProductConfig);
            int result = mCommonFeatureETC.CreateNewConfiguration(mUserName, out ParameterCollection, ConfigFilePath, Description, ref ProductSpecificInfo);
            mParameterCollection = ParameterCollection;
            updateParametersWith(ProductSpecificInfo);
            return result;
        }

        /// <summary>
        /// Runs only when Name0 is ETC1Hx. Copies product info into parameters: spindle sets the
        /// stop-function bit, application sets Application ID, and power supply together with the
        /// variant sets Hardware version. Missing keys give null strings, and each block checks for
        /// that. mFullCodeNumber takes the CodeNumber entry and becomes null when the key is
        /// missing.
        /// </summary>
        private void updateParametersWith(Dictionary<string, string> ProductSpecificInfo)
        {
            if (mName0 == "ETC1Hx")
            {
                string powerSupply = "";
                string application = "";
                string spindle = "";
                ProductSpecificInfo.TryGetValue("PowerSupply", out powerSupply);
                ProductSpecificInfo.TryGetValue("Application", out application);
                ProductSpecificInfo.TryGetValue("Spindle", out spindle);
                ProductSpecificInfo.TryGetValue("CodeNumber", out mFullCodeNumber);

                IParameter stopFunctionParameter = null;
                IParameter applicationsIDParameter = null;
                IParameter hardwareVersionParameter = null;

                if (spindle != null)
                {
                    bool stopFunctionState = false;
                    mParameterCollection.TryGetValue("Stop function", out stopFunctionParameter);
                    // Any spindle text that does not contain the substring "without" turns stop
                    // on. The test is case-sensitive.
                    if (spindle.IndexOf("without") == -1)
                    {
                        stopFunctionState = true;
                    }
                    else
                    {
                        stopFunctionState = false;
                    }

                    // The stop-function value is a 16-bit word whose bits are separate parameters.
                    // It is split into low and high bytes, low first, so BitArray index n is bit n
                    // of the word. The bit at BitPosition is then set or cleared; for example,
                    // value 5 with BitPosition 3 and stop on gives 13. Convert.ToUInt16 throws for
                    // a negative value or one above 65535.
                    int bitPosition = 0;
                    if (stopFunctionParameter != null)
                    {
                        stopFunctionParameter.GetColumnValue("BitPosition", out bitPosition);
                        ushort val = Convert.ToUInt16(stopFunctionParameter.Value);
                        byte fvh = (byte)(val >> 8);
                        byte fvl = (byte)(val & 255);

                        BitArray inValues = new BitArray(new byte[] { fvl, fvh });
                        inValues[bitPosition] = stopFunctionState;
                        int[] intvals = new int[1];
                        // CopyTo packs the 16 bits back into one int.
                        inValues.CopyTo(intvals, 0);
                        string[] dependantParameterKeys = null;
                        // The new word goes to every bit parameter that shares the stop function's
                        // PNU, because each of them carries the whole word.
                        GetDepedentBitParameterKeys(stopFunctionParameter, out dependantParameterKeys);
                        if (dependantParameterKeys != null)
                        {
                            for (int i = 0; i < dependantParameterKeys.Length; i++)
                            {
                                IParameter dependantParameter = null;
                                mParameterCollection.TryGetValue(dependantParameterKeys[i], out dependantParameter);
                                if (dependantParameter != null)
                                {
                                    dependantParameter.Value = intvals[0];
                                }
                            }
                        }
                    }

                }

                // The name is trimmed and looked up in the application table. An unknown name
                // gives 0, and "WINECOOLER" gives 2.
                if (!string.IsNullOrEmpty(application))
                {
                    mParameterCollection.TryGetValue("Application ID", out applicationsIDParameter);
                    if (applicationsIDParameter != null)
                    {
                        applicationsIDParameter.Value = getApplicationIdFrom(application);
                    }
                }

                if (!string.IsNullOrEmpty(powerSupply))
                {
                    mParameterCollection.TryGetValue("Hardware version", out hardwareVersionParameter);
                    if (hardwareVersionParameter != null)
                    {
                        int tempValue = 0;

                        // A power-supply text containing 120 picks 406–408 for ETC1H1–ETC1H3, and
                        // one containing 230 picks 409–411. A text containing both ends with the
                        // 230 code. No match, or another variant, writes 0. DeviceIdentification
                        // maps these codes back to variant names.
                        if (powerSupply.IndexOf("120") != -1)
                        {
                            if (mName1 == "ETC1H1")
                            {
                                tempValue = 406;
                            }
                            if (mName1 == "ETC1H2")
                            {
                                tempValue = 407;
                            }
                            if (mName1 == "ETC1H3")
                            {
                                tempValue = 408;
                            }
                        }
                        if (powerSupply.IndexOf("230") != -1)
                        {
                            if (mName1 == "ETC1H1")
                            {
                                tempValue = 409;
                            }
                            if (mName1 == "ETC1H2")
                            {
                                tempValue = 410;
                            }
                            if (mName1 == "ETC1H3")
                            {
                                tempValue = 411;
                            }
                        }
                        hardwareVersionParameter.Value = tempValue;
                    }
                }
            }
        }

        /// <summary>
        /// Reverse lookup in mApplicationTable after trimming. The ContainsValue check lets a miss
        /// return 0 without the scan. A name matches only with exact case.
        /// </summary>
        private int getApplicationIdFrom(string applicationName)
        {
            int applicationid = 0;

            if (!string.IsNullOrEmpty(applicationName) && mApplicationTable.ContainsValue(applicationName.Trim()))
            {
                for (int i = 0; i < mApplicationTable.Count; i++)
                {
                    if (mApplicationTable.ElementAt(i).Value == applicationName.Trim())
                    {
                        applicationid = mApplicationTable.ElementAt(i).Key;
                        break;
                    }
                }
            }

            return applicationid;
        }

        /// <summary>
        /// Passes the application name (mName2, or empty when null) and the code number to
        /// CommonFeatures, then builds product info from the live collection. Both values must be
        /// current before this call. SaveConfigurationAsXML calls it before saving.
        /// </summary>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters()
        {
            string appname = string.Empty;
            if (mName2 != null)
            {
                appname = mName2;
            }
            mCommonFeatureETC.SetETCAppNameAndCN(appname, mFullCodeNumber);
            return mCommonFeatureETC.GetProductSpecificInfoFromParametersETC(mParameterCollection);
        }

        /// <summary>
        /// Returns the stored path, or empty when none is set.
        /// </summary>
        public string GetConfigFilePath()
        {
            string deviceKey = string.Empty;
            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                deviceKey = mDeviceKey;
            }
            return deviceKey;
        }

        public string GetConfigName()
        {
            string configName = string.Empty;
            if (!string.IsNullOrEmpty(mConfigName))
            {
                configName = mConfigName;
            }
            return configName;
        }

        /// <summary>
        /// Returns the shared dictionary itself, so changes the caller makes also affect this
        /// manager. Returns null when nothing is loaded.
        /// </summary>
        public Dictionary<string, IParameter> GetParameterCollection()
        {
            Dictionary<string, IParameter> collection = null;
            if (mParameterCollection != null)
            {
                collection = mParameterCollection;
            }
            return collection;
        }

        /// <summary>
        /// Replaces the shared reference. Later saves, flag handling and online writes use this
        /// dictionary.
        /// </summary>
        public void SetParameterCollection(Dictionary<string, IParameter> ParameterCollection)
        {
            mParameterCollection = ParameterCollection;
        }

        /// <summary>
        /// Unregisters under mDeviceKey, the key ConnectDevice registers. DeviceIdentification
        /// registers under mName0 plus the port instead. Returns 1 once UnRegister returns.
        /// </summary>
        public int DisconnectDevice()
        {
            ((IRS232ETC1H)mCommObject).UnRegister(mDeviceKey);
            return 1;
        }

        /// <summary>
        /// True once SetCommObject has stored any object, whether or not the port is open.
        /// </summary>
        public bool IsOnlineDevice()
        {
            return (mCommObject != null);
        }

        public int DownLoadFirmware(string OutputFilePath)
        {
            throw new NotImplementedForETCException();
        }

        /// <summary>
        /// Loads this assembly's own DLL from the directory of the running assembly and creates an
        /// instance of each type assignable to ImageList without keeping it. ImageList stays null
        /// and the result is 0, or -103 when the assembly has no name.
        /// </summary>
        public int LoadImage(out object ImageList)
        {
            int result = 0;
            ImageList = null;
            string assemblyname = Assembly.GetExecutingAssembly().GetName().Name;

            if (!string.IsNullOrEmpty(assemblyname))
            {
                Assembly myAssembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyname + ".dll"));
                Type[] types = myAssembly.GetTypes();
                foreach (Type t in types)
                {
                    if (typeof(System.Windows.Forms.ImageList).IsAssignableFrom(t))
                    {
                        Activator.CreateInstance(t);
                    }
                }
            }
            else
            {
                result = -103;
            }

            return result;
        }

        /// <summary>
        /// Reads one parameter from the device by its PNU, converts the raw word, and stores the
        /// result in Parameter.Value. A failed Name or PNU lookup returns -15. A failed request
        /// returns its own code and leaves Value unchanged.
        /// </summary>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter,
            List<int> PnuBucket, out string ParameterValue)
        {
            int result = -206;
            IRS232ETC1H mStdRs232 = (IRS232ETC1H)mCommObject;
            ETCResponseInfo mResponseInfo;
            string parametername = string.Empty;
            ParameterValue = string.Empty;
            int pnuid = 0;

            result = Parameter.GetColumnValue("Name", out parametername);

            if (result == 1)
            {
                result = Parameter.GetColumnValue("PNU", out pnuid);
                if (result == 1)
                {
                    // Request40 takes the PNU as its second argument and returns the parameter's
                    // raw word in the response.
                    result = mStdRs232.Request40(10, pnuid, out mResponseInfo);
                    if (result == 1)
                    {
                        float mParameterValue = 0;
                        float decimalvalue = 0;
                        result = Parameter.GetColumnValue("Decimal", out decimalvalue);
                        // A MEDICINECOOLER PNU 37 keeps the raw word. Every other parameter is
                        // sign-resolved and scaled by ResolveParameterValue using the Decimal
                        // column.
                        if (pnuid != 37 || mName2.ToUpper() != "MEDICINECOOLER")
                            result = ResolveParameterValue(mResponseInfo, Parameter.DataType, decimalvalue, out mParameterValue);
                        else
                            mParameterValue = mResponseInfo.Value;

                        if (result == 1)
                        {
                            Parameter.Value = mParameterValue;

                            // PNU 84 is multiplied by 100 and then inverted over 1024. A resolved
                            // 5.12 becomes 512, and (1 − 512/1024) × 100 = 50, rounded to two
                            // decimals.
                            if (pnuid == 84)
                            {
                                Parameter.Value = Parameter.Value * 100;
                                Parameter.Value = (1 - (Parameter.Value / 1024)) * 100;
                                Parameter.Value = (float)Math.Round(Parameter.Value, 2, MidpointRounding.AwayFromZero); // Rounding to two decimal
                            }
                            else if (((pnuid == 13) || (pnuid == 12) || (pnuid == 36)) && mName2.ToUpper() == "WINECOOLER" && Parameter.Value != 0)
                            {
                                // The setpoint PNUs of each application are read as an inverted
                                // 10-bit count. Masking with 1023 keeps the low 10 bits, and 100 −
                                // count/1023 × 100 rounded gives the percentage, so 205 gives
                                // 79.96, which rounds to 80. The branches are tried in order, and
                                // the first that matches wins.
                                Parameter.Value = (int)Parameter.Value & 1023;
                                Parameter.Value = ((100.0f) - (((Parameter.Value) / 1023.0f) * 100));
                                Parameter.Value = (float)Math.Round(Parameter.Value, MidpointRounding.AwayFromZero);
                            }
                            else if ((pnuid == 12) && (mName2.ToUpper() == "GDM101" || mName2.ToUpper() == "STANDARD") && Parameter.Value != 0)
                            {
                                Parameter.Value = (int)Parameter.Value & 1023;
                                Parameter.Value = ((100.0f) - (((Parameter.Value) / 1023.0f) * 100));
                                Parameter.Value = (float)Math.Round(Parameter.Value, MidpointRounding.AwayFromZero);
                            }
                            else if ((pnuid == 12 || pnuid == 42) && (mName2.ToUpper() == "DOUBLEDOOR"))
                            {
                                Parameter.Value = (int)Parameter.Value & 1023;
                                Parameter.Value = ((100.0f) - (((Parameter.Value) / 1023.0f) * 100));
                                Parameter.Value = (float)Math.Round(Parameter.Value, MidpointRounding.AwayFromZero);
                            }
                            else if ((pnuid == 12) && (mName2.ToUpper() != "MEDICINECOOLER"))
                            {
                                // Any remaining application's PNU 12 divides by 1024 instead, so
                                // count 512 gives (1 − 0.5) × 100 = 50. A zero reading that
                                // skipped the branches above lands here and becomes 100.
                                Parameter.Value = (int)Parameter.Value & 1023;
                                Parameter.Value = (1 - (Parameter.Value / 1024)) * 100;
                                Parameter.Value = (float)Math.Round(Parameter.Value, MidpointRounding.AwayFromZero);
                            }

                        }
                    }
                }
                else
                {
                    result = -15;
                }
            }
            else
            {
                result = -15;
            }
            return result;
        }

        /// <summary>
        /// Turns a raw word into a signed, scaled value. For Float and INT types, a word whose top
        /// four bits are all set is read as a negative 16-bit two's-complement number: 0xFFF6 XOR
        /// 0xFFFF is 9, plus 1 is 10, giving −10. Floats are then divided by Decimal, so Decimal 10
        /// turns −10 into −1.0. Any other word is used as it is, and any other DataType passes the
        /// raw word through. Returns 1.
        /// </summary>
        public int ResolveParameterValue(ETCResponseInfo ObjResponseInfo, string DataType, float DecimalValue,
            out float ParameterValue)
        {
            if ((DataType == "Float") || (DataType == "float"))
            {
                if ((ObjResponseInfo.Value & 0xF000) == 0xF000)
                {
                    ParameterValue = ObjResponseInfo.Value ^ 0xFFFF;
                    ParameterValue = ParameterValue + 1;
                    ParameterValue = -(ParameterValue / DecimalValue);
                }
                else
                {
                    ParameterValue = ObjResponseInfo.Value / DecimalValue;
                }
            }
            else if (DataType == "INT")
            {
                if ((ObjResponseInfo.Value & 0xF000) == 0xF000)
                {
                    ParameterValue = ObjResponseInfo.Value ^ 0xFFFF;
                    ParameterValue = ParameterValue + 1;
                    ParameterValue = -ParameterValue;
                }
                else
                {
                    ParameterValue = ObjResponseInfo.Value;
                }
            }
            else
            {
                ParameterValue = ObjResponseInfo.Value;
            }
            return 1;
        }

        public int StartLogging()
        {
            throw new NotImplementedForETCException();
        }

        public int StopLogging()
        {
            throw new NotImplementedForETCException();
        }

        /// <summary>
        /// Identifies a device on the RS232ETC1H link. If the port is closed it opens it at 9600
        /// baud, 8 data bits, no parity and one stop bit. It then reads the application code (PNU
        /// 8), the hardware code (PNU 7), and PNUs 2 and 3 for the code number and version. On
        /// success it sets mName1–mName4, mFullCodeNumber and DeviceType. Any other CommName leaves
        /// the result at 0 and reads nothing. A port that cannot be opened gives -205.
        /// </summary>
        public int DeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            int result = 0;
            String HardwareName = string.Empty;
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;

            if (mCommName == "RS232ETC1H")
            {
                IRS232ETC1H mRS232 = (IRS232ETC1H)mCommObject;

                if (!mRS232.IsOpen())
                {
                    result = mRS232.Init(CommPort, 9600, Parity.None, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);
                    if (result == 1)
                    {
                        // Registered under Name0 plus the port, not under the device key.
                        mRS232.Register(mName0 + mCommPort);
                    }
                    else
                    {
                        result = -205;
                    }
                }
                if (result != -205)
                {
                    ETCResponseInfo mResponseInfo;

                    result = mRS232.Request40(10, 8, out mResponseInfo);

                    if (result == 1)
                    {

                        // Accepted codes are 1–7, 13–18 and 20–21, the same keys as
                        // mApplicationTable. Any other code, or a failed request, ends with -617.
                        if ((mResponseInfo.Value > 0 && mResponseInfo.Value < 8) || (mResponseInfo.Value > 12 && mResponseInfo.Value < 19) || (mResponseInfo.Value > 19 && mResponseInfo.Value < 22))
                        {
                            string applicationType = string.Empty;
                            if (mResponseInfo.Value == 1)
                                applicationType = "STANDARD";
                            else if (mResponseInfo.Value == 2)
                                applicationType = "WINECOOLER";
                            else if (mResponseInfo.Value == 3)
                                applicationType = "DOUBLEDOOR";
                            else if (mResponseInfo.Value == 4)
                                applicationType = "COND101";
                            else if (mResponseInfo.Value == 5)
                                applicationType = "GDM101";
                            else if (mResponseInfo.Value == 6)
                                applicationType = "DUALBAND102";
                            else if (mResponseInfo.Value == 7)
                                applicationType = "DUALDEFROST";
                            else if (mResponseInfo.Value == 13)
                                applicationType = "DFNOFROST100";
                            else if (mResponseInfo.Value == 14)
                                applicationType = "VFGDM100";
                            else if (mResponseInfo.Value == 15)
                                applicationType = "MEDICINECOOLER";
                            else if (mResponseInfo.Value == 16)
                                applicationType = "CondMKS100";
                            else if (mResponseInfo.Value == 17)
                                applicationType = "KIR_NOFROST100";
                            else if (mResponseInfo.Value == 18)
                                applicationType = "STANDARD_IPD";
                            else if (mResponseInfo.Value == 20)
                                applicationType = "FG_GDM";
                            else if (mResponseInfo.Value == 21)
                                applicationType = "WESTERN";

                            result = mRS232.Request40(10, 7, out mResponseInfo);
                            // 406–411 are the codes updateParametersWith writes. 406 and 409 name
                            // ETC1H1, 407 and 410 name ETC1H2, and 408 and 411 name ETC1H3, one of
                            // each pair per supply.
                            if ((result == 1) && (mResponseInfo.Value > 405 && mResponseInfo.Value < 412))
                            {
                                HardwareName = string.Empty;

                                if (mResponseInfo.Value == 406)
                                    HardwareName = "ETC1H1";
                                else if (mResponseInfo.Value == 407)
                                    HardwareName = "ETC1H2";
                                else if (mResponseInfo.Value == 408)
                                    HardwareName = "ETC1H3";
                                else if (mResponseInfo.Value == 409)
                                    HardwareName = "ETC1H1";
                                else if (mResponseInfo.Value == 410)
                                    HardwareName = "ETC1H2";
                                else if (mResponseInfo.Value == 411)
                                    HardwareName = "ETC1H3";
                                else
                                    HardwareName = "ETC1H1 - 120V ";
                            }
                            else
                            {
                                // Without a valid code, the user picks the hardware in a modal
                                // dialog. A dialog value of 0 sets the result to 0, which the
                                // check below turns into -617. Any other value is written to PNU 7
                                // with Request41, and that write's result decides whether
                                // identification continues.
                                int hardwareval = 0;
                                UIETC1HHardwareInput dlg = new UIETC1HHardwareInput();
                                dlg.ShowDialog();
                                HardwareName = dlg.HardwareName;
                                hardwareval = dlg.HardwareValue;

                                if (hardwareval == 0)
                                {
                                    result = 0;
                                }
                                else
                                {
                                    ETCResponseInfo mResponseInfoEX = new ETCResponseInfo();
                                    result = mRS232.Request41(10, 7, hardwareval, out mResponseInfoEX);
                                }
                            }

                            if (result == 1)
                            {

                                // A failed code-number or version read returns its own failure
                                // code at once, and no names are updated.
                                result = mRS232.Request40(10, 2, out mResponseInfo);
                                if (result != 1)
                                {
                                    return result;
                                }

                                // PNU 2 is padded to four digits, so 12 gives "0012". A fixed
                                // prefix is added to form both mName3 and mFullCodeNumber.
                                String name3 = mResponseInfo.Value.ToString("0000");

                                result = mRS232.Request40(10, 3, out mResponseInfo);
                                if (result != 1)
                                {
                                    return result;
                                }

                                // PNU 3 becomes a major.minor string: 105 gives "1" + "." + "05" =
                                // "1.05".
                                String name4 = ((int)(mResponseInfo.Value) / 100).ToString();
                                name4 = name4 + "." + (mResponseInfo.Value % 100).ToString("00");
                                mName1 = HardwareName;
                                mName2 = applicationType;

                                mName3 = "077F" + name3;
                                mName4 = name4;

                                mCommName = CommName;
                                mProtocolName = ProtocolName;
                                mCommPort = CommPort;

                                mFullCodeNumber = "077F" + name3;

                                // DeviceType joins ETC1Hx, the hardware name, comm name, protocol,
                                // port, application, code number and version with '/'.
                                DeviceType = "ETC1Hx" + "/" + HardwareName + "/" + CommName + "/" + ProtocolName + "/" + CommPort + "/" + applicationType + "/" + "077F" + name3 + "/" + name4;
                            }

                            else
                            {
                                result = -617;
                            }

                            return result;
                        }
                    }

                    result = -617;
                }
            }
            return result;
        }

        public int NewFirmwareDownload(string FilePath, string PortNumber, string CommName, string ProtocolName,
            IController objIcontroller)
        {
            throw new NotImplementedForETCException();
        }

        public int NewFirmwareDownload(string FilePath, string PortNumber, string CommName, string ProtocolName,
            IController objIcontroller, IDeviceMgr objIDeviceMgr)
        {
            throw new NotImplementedForETCException();
        }

        /// <summary>
        /// Writes the parameter collection as a .dpf text file: seven header lines, a column-header
        /// line, then one row per writable parameter, with decimal points turned into commas. Bit
        /// parameters are not written one by one. The first function-flag parameter and the first
        /// remote-flag parameter each write one flag-word row. Returns 1 after writing, or 0 when
        /// the path, its folder or a non-empty collection is missing.
        /// </summary>
        public int ExportDeviceSpecificExtensionFiles(Dictionary<string, IParameter> ParameterCollection,
            string DestinationPath)
        {
            int returnval = 0;
            string parameterName = string.Empty;
            string units = string.Empty;
            string readOnly = string.Empty;
            string value = string.Empty;

            bool isFunFlag = false;
            bool isRemoteFlag = false;

            if (!string.IsNullOrEmpty(DestinationPath) && Directory.Exists(Path.GetDirectoryName(DestinationPath)) && ParameterCollection != null && ParameterCollection.Count > 0)
            {
                StringBuilder ParameterData = new StringBuilder();
                ParameterData.AppendLine("Owner;Example Corp;");
                ParameterData.AppendLine("Description;Example Corp all parameter file;");

                // The version defaults to 2 unless a "Parameter version" parameter exists.
                string parameter_version = "2";
                IParameter ParameterVersion = null;
                ParameterCollection.TryGetValue("Parameter version", out ParameterVersion);

                if (ParameterVersion != null)
                {
                    parameter_version = Convert.ToString(ParameterVersion.Value);
                }
                // An empty or "Not Used" mName3 is replaced in the field itself, so the default
                // stays after the export.
                if (string.IsNullOrEmpty(mName3) || mName3 == "Not Used")
                {
                    mName3 = "077F0000";
                }

                ParameterData.AppendLine("Typenumber;" + mName3 + ";");
                ParameterData.AppendLine("Version;" + parameter_version + ";");
                ParameterData.AppendLine("Customer;" + mName2);
                ParameterData.AppendLine("Variant;" + mName1);
                ParameterData.AppendLine("Date;" + DateTime.Now.ToString("yyyy-MM-dd h:mm:ss") + ";");
                ParameterData.AppendLine("Parameter;File value;Device Value;Unit;Changed;SubID/ describtion;");

                foreach (IParameter IParameter in ParameterCollection.Values)
                {
                    //Getting Name
                    IParameter.GetColumnValue("Name", out parameterName);
                    parameterName = parameterName.Trim();
                    IParameter.GetColumnValue("Unit", out units);
                    units = units.Trim();
                    // Degree signs in units are replaced with 'ø', and K gets the same mark. The
                    // file is written with Encoding.Default.
                    if (units == "°C" || units == "°c")
                    {
                        units = "øC";
                    }
                    else if (units == "°F" || units == "°f")
                    {
                        units = "øF";
                    }
                    else if (units == "K" || units == "k")
                    {
                        units = "øK";
                    }
                    IParameter.GetColumnValue("ReadOnly", out readOnly);
                    // Read-only parameters (ReadOnly "1") are left out of the file.
                    if (!readOnly.Equals("1"))
                    {
                        switch (IParameter.DataType.ToUpper())
                        {
                            // Whole floats get ".00" so the file always shows decimals: 5 becomes
                            // "5.00" and then "5,00" in the row.
                            case "FLOAT":
                                value = IParameter.Value.ToString();

                                if (!value.Contains('.') && !value.Contains(','))
                                {
                                    value = value + ".00";
                                }
                                break;

                            case "INT":
                                float intvalue = IParameter.Value;
                                // For example, 80 percent gives 1023 − 818.4 = 204.6, which rounds
                                // to 205.
                                if (parameterName == "Default Temp Set" || parameterName == "Refrigerator User Setpoint" || parameterName == "Temp Set Top" || parameterName == "Temp Set Bottom" || parameterName == "Freezer User Setpoint")
                                {
                                    if (mName2 != "WINECOOLER" && mName2 != "MEDICINECOOLER")
                                    {
                                        // Converts percent back to a count for the file only; the
                                        // parameter keeps its percentage.
                                        intvalue = (int)Math.Round(1023f - ((intvalue / 100f) * 1023f));
                                        units = "Count";
                                    }
                                }

                                // Wine coolers convert only the top and bottom setpoints, which
                                // are renamed with " count" below.
                                if (parameterName == "Temp Set Top" || parameterName == "Temp Set Bottom")
                                {
                                    if (mName2 == "WINECOOLER")
                                    {
                                        intvalue = (int)Math.Round(1023f - ((intvalue / 100f) * 1023f));
                                        units = "Count";
                                    }
                                }

                                value = intvalue.ToString();
                                break;

                            case "BIN":
                                value = IParameter.Value.ToString();
                                break;

                            // Each bit parameter carries the whole flag word. So only the first
                            // one with a function-flag PNU (41, 40, 15 or 34) writes a row, under
                            // the spelling its application uses, and the first with PNU 60 writes
                            // the remote-flag row. Later bit parameters write nothing.
                            case "BIT":
                                float pnuval = 0;
                                IParameter.GetColumnValue("PNU", out pnuval);
                                if (!isFunFlag)
                                {
                                    if (pnuval == 41 || pnuval == 40 || pnuval == 15 || pnuval == 34)
                                    {
                                        isFunFlag = true;

                                        value = ((IParameter.Value).ToString()).Trim();

                                        if (mName2 == "DOUBLEDOOR")
                                        {
                                            ParameterData.AppendLine("Function flag;" + value.Replace('.', ',') + ";;number;Done;Function flag;");
                                        }
                                        else if (mName2 == "WINECOOLER")
                                        {
                                            ParameterData.AppendLine("Functions flags;" + value.Replace('.', ',') + ";;number;Done;Functions flags;");
                                        }
                                        else if (mName2 == "MEDICINECOOLER")
                                        {
                                            // Medicine coolers write the function flag word as an
                                            // integer.
                                            value = ((int)IParameter.Value).ToString();
                                            ParameterData.AppendLine("Functions flags;" + value.Replace('.', ',') + ";;number;Done;Functions flags;");
                                        }
                                        else if (mName2 == "STANDARD" || mName2 == "GDM101" || mName2 == "DUALDEFROST" || mName2 == "DUALBAND102" || mName2 == "COND101" || mName2 == "WESTERN")
                                        {
                                            ParameterData.AppendLine("Function flags;" + value.Replace('.', ',') + ";;number;Done;Function flags;");
                                        }
                                        else
                                        {
                                            ParameterData.AppendLine("Functions flag;" + value.Replace('.', ',') + ";;number;Done;Functions flag;");
                                        }
                                    }
                                }

                                if (!isRemoteFlag)
                                {
                                    if (pnuval == 60)
                                    {
                                        isRemoteFlag = true;
                                        value = ((IParameter.Value).ToString()).Trim();
                                        if (mName2 == "DOUBLEDOOR")
                                        {
                                            ParameterData.AppendLine("Refrigerator RemoteFlag;" + value.Replace('.', ',') + ";;Boolean;Done;Refrigerator RemoteFlag;");
                                        }
                                        else if (mName2 == "WINECOOLER" || mName2 == "MEDICINECOOLER")
                                        {
                                            ParameterData.AppendLine("Remote Flag;" + value.Replace('.', ',') + ";;Boolean;Done;Remote Flag;");
                                        }
                                        else
                                        {
                                            ParameterData.AppendLine("RemoteFlag;" + value.Replace('.', ',') + ";;Boolean;Done;RemoteFlag;");
                                        }
                                    }
                                }
                                break;

                            default:
                                value = IParameter.Value.ToString();
                                break;
                        }

                        /* For handling UI and offline configuration variables spcifications*/
                        if (mName2 != "DOUBLEDOOR")
                        {
                            // Name-form parameters are written under their number names except for
                            // DOUBLEDOOR. COND101 uses a spelling without the space before the
                            // parenthesis.
                            if (mName2 == "COND101")
                            {
                                if (parameterName == "Defrost Method (name)")
                                {
                                    parameterName = "Defrost Method(number)";
                                }
                            }
                            else
                            {
                                if (parameterName == "Defrost Method (name)")
                                {
                                    parameterName = "Defrost Method (number)";
                                }
                            }
                        }

                        // openDPFFile and GetDeviceFileModel map these number and count names back
                        // to the collection names.
                        if (parameterName == "Sensor Type (name)")
                        {
                            parameterName = "Sensor Type (number)";
                        }

                        if (mName2 == "WINECOOLER" && parameterName == "Temp Set Bottom")
                        {
                            parameterName = "Temp Set Bottom count";
                        }
                        else if (mName2 == "WINECOOLER" && parameterName == "Temp Set Top")
                        {
                            parameterName = "Temp Set Top count";
                        }


                        // Bit parameters were handled in the switch above. Every other parameter
                        // gets a row of the form name;value;;unit;No;name;.
                        if (IParameter.DataType.ToUpper() != "BIT")
                        {
                            value = value.Trim();
                            ParameterData.AppendLine(parameterName + ";" + value.Replace('.', ',') + ";;" + units + ";No;" + parameterName + ";");
                        }
                    }
                }

                // Overwrites any existing file at DestinationPath.
                File.WriteAllText(DestinationPath, ParameterData.ToString(), Encoding.Default);
                returnval = 1;

            }
            return returnval;
        }

        public int NewFirmwareDownload(string FilePath, string PortNumber, string CommName, string ProtocolName,
            IController objIcontroller, IDeviceMgr objIDeviceMgr, int NoofController)
        {
            throw new NotImplementedForETCException();
        }

        /// <summary>
        /// Opens the port at 9600 baud with 8 data bits, no parity and one stop bit, but only if it
        /// is closed. It then registers the port under DeviceKey, which DisconnectDevice later
        /// unregisters. Returns 1 when it opened the port, 0 when the port was already open, and
        /// -205 when opening failed.
        /// </summary>
        public int ConnectDevice(string CommName, string ProtocolName, string CommPort, string DeviceKey)
        {
            int result = 0;
            mCommName = CommName;
            mProtocolName = ProtocolName;
            mCommPort = CommPort;
            mDeviceKey = DeviceKey;

            IRS232ETC1H mRS232 = (IRS232ETC1H)mCommObject;

            if (!mRS232.IsOpen())
            {
                result = mRS232.Init(CommPort, 9600, Parity.None, StopBits.One, 8, mName0, mLogFile, mProductConfig, mSettings, mMapMgr);
                if (result == 1)
                {
                    mRS232.Register(mDeviceKey);
                }
                else
                {
                    result = -205;
                }
            }
            return result;
        }

        // Overload with BaudRate
        public int ConnectDevice(int BaudRate, string CommName, string ProtocolName, string CommPort,
            string DeviceKey)
        {
            return 0;
        }

        /// <summary>
        /// Writes one parameter's value to the device by PNU with Request41. Floats are multiplied
        /// by the Decimal column and rounded, so 2.5 with Decimal 10 sends 25. Setpoint PNUs are
        /// turned from percent into the inverted count: 50 gives 1023 − 511.5 = 511.5, truncated to
        /// 511. Returns the request's result, -15 when the Name lookup fails, or the PNU lookup's
        /// code when that fails.
        /// </summary>
        public int WriteInstData(IParameter IPARAMETER)
        {
            int result = Constants.WRITE_INST_FAIL;
            IRS232ETC1H mStdRs232 = (IRS232ETC1H)mCommObject;

            if (IPARAMETER != null)
            {
                ETCResponseInfo mResponseInfo;
                string parametername = string.Empty;

                int pnuval = 0;
                result = IPARAMETER.GetColumnValue("Name", out parametername);
                if (result == 1)
                {
                    result = IPARAMETER.GetColumnValue("PNU", out pnuval);
                    if (result == 1)
                    {
                        int data = 0;
                        // Captured before any in-place conversion. After the write, failed or not,
                        // Value is reset to it.
                        float actualvalue = IPARAMETER.Value;

                        if (IPARAMETER.DataType == "Float" || IPARAMETER.DataType == "float")
                        {
                            float decimalvalue = 0;
                            result = IPARAMETER.GetColumnValue("Decimal", out decimalvalue);
                            if (result == 1)
                            {
                                data = (int)(Math.Round((double)IPARAMETER.Value * decimalvalue));
                            }
                        }
                        else if (((pnuval == 13) || (pnuval == 12) || (pnuval == 36)) && (mName2.ToUpper() == "WINECOOLER"))
                        {
                            // The conversion is done in place on Value and undone by the restore
                            // after the request.
                            IPARAMETER.Value = 1023 - ((IPARAMETER.Value / 100) * 1023);
                            data = (int)(IPARAMETER.Value);
                        }
                        else if ((pnuval == 12 || pnuval == 42) && (mName2.ToUpper() == "DOUBLEDOOR"))
                        {
                            IPARAMETER.Value = 1023 - ((IPARAMETER.Value / 100) * 1023);
                            data = (int)(IPARAMETER.Value);
                        }

                        else if ((pnuval == 12) && (IPARAMETER.Value != 0) && mName2.ToUpper() != "MEDICINECOOLER")
                        {
                            // For other applications, a PNU 12 value of 0 skips this conversion
                            // and is sent as 0.
                            if (mName2.ToUpper() == "GDM101")
                            {
                                IPARAMETER.Value = 1023 - ((IPARAMETER.Value / 100) * 1023);
                                data = (int)(IPARAMETER.Value);
                            }
                            else
                            {
                                IPARAMETER.Value = 1023 - ((IPARAMETER.Value / 100) * 1023);
                                data = (int)(IPARAMETER.Value);
                            }
                        }
                        else
                        {
                            data = (int)IPARAMETER.Value;
                        }

                        // Remote Display Locktime sends Value truncated to an int, without the
                        // Decimal scaling that a Float type gets.
                        if (parametername == "Remote Display Locktime")
                        {
                            int actual_value = (int)IPARAMETER.Value;
                            result = mStdRs232.Request41(10, pnuval, actual_value, out mResponseInfo);
                        }
                        else
                        {
                            result = mStdRs232.Request41(10, pnuval, data, out mResponseInfo);
                        }
                        IPARAMETER.Value = actualvalue;
                    }
                }
                else
                {
                    result = -15;
                }
            }
            else
            {
                result = 0; /* Adding a return value as success, as though if parameter is not found when writing, the control is returned back as Write Failed which is not intended behaviour. */
            }
            return result;
        }

        public int DisableParameterProgramming()
        {
            //For the LED turning off. This operation in not available in ETC.
            return -611;
        }

        public int EnableParameterProgramming()
        {
            return 1; //for ETC, Enable parameter option is not available
        }

        public int Write6BCommand(uint value)
        {
            //For the LED turning off. This operation in not available in ETC.
            return -611;
        }

        /// <summary>
        /// Turns a raw word into display text. InputValue must be an integer string from 0 to
        /// 65535, or Convert.ToUInt16 throws. For BIT types, the bit at BitPosition gives key 0 or
        /// 1, which getEnumName looks up in the Enum column, or in ChineseEnum for the legacy
        /// Chinese language. For example, "5" with BitPosition 2 gives key 1. ENUM types return the
        /// input unchanged unless PNU 100 picks a field. Returns 1 for these two types, else 0 with
        /// empty output.
        /// </summary>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            int returnval = 0;
            OutputValue = "";
            ushort val = Convert.ToUInt16(InputValue);
            byte fvh = (byte)(val >> 8);
            byte fvl = (byte)(val & 255);
            if (IPARAMETER.DataType == "BIT")
            {
                string BitPosition = "";
                IPARAMETER.GetColumnValue("BitPosition", out BitPosition);
                // Low byte first, so BitArray index n is bit n of the 16-bit word.
                BitArray inValues = new BitArray(new byte[] { fvl, fvh });
                int i = 0;

                if (inValues[int.Parse(BitPosition)])
                    i = 1;
                string ENUM = "";
                if (mLanguage != "Chinese (Simplified) Legacy")
                    IPARAMETER.GetColumnValue("Enum", out ENUM);
                else
                    IPARAMETER.GetColumnValue("ChineseEnum", out ENUM);
                OutputValue = getEnumName(ENUM, i);
                returnval = 1;
            }
            if (IPARAMETER.DataType.ToUpper() == "ENUM")
            {
                string parametername = "";
                string pnuid = "";
                IPARAMETER.GetColumnValue("PNU", out pnuid);
                IPARAMETER.GetColumnValue("Name", out parametername);
                OutputValue = InputValue;
                returnval = 1;
                // "Status" and "Status refrigerator" both take bits 4–7, so 0x0035 gives 3.
                // "Status freezer" takes bits 8–11, so 0x0A00 gives 10.
                if (int.Parse(pnuid) == 100 && parametername == "Status")
                {
                    fvl = (byte)(fvl >> 4);
                    OutputValue = fvl.ToString();
                }
                else if (int.Parse(pnuid) == 100 && parametername == "Status refrigerator")
                {
                    int inVal = (val & 0x00F0);
                    inVal = inVal >> 4;
                    OutputValue = inVal.ToString();
                }
                else if (int.Parse(pnuid) == 100 && parametername == "Status freezer")
                {
                    int inVal = (val & 0x0F00);
                    inVal = inVal >> 8;
                    OutputValue = inVal.ToString();
                }
                // "Alarm" returns the high byte as a number, shifted down four bits for
                // DOUBLEDOOR. So 0x1200 gives 18, or 1 for DOUBLEDOOR.
                if (int.Parse(pnuid) == 100 && parametername == "Alarm")
                {
                    if (mName2.ToUpper() == "DOUBLEDOOR")
                    {
                        fvh = (byte)(fvh >> 4);
                    }
                    BitArray inValues = new BitArray(new byte[] { fvh });
                    int[] output = new int[1];
                    inValues.CopyTo(output, 0);
                    OutputValue = output[0].ToString();
                }
            }
            return returnval;
        }

        /// <summary>
        /// Looks up value in text of the form key:name,key:name. Entries without a colon are
        /// skipped, and the first matching key wins, so "0:OFF,1:ON" with 1 gives "ON". Returns
        /// empty for empty text, a negative value or no match.
        /// </summary>
        private string getEnumName(string ENUM, int value)
        {
            string returnval = string.Empty;
            if (!string.IsNullOrEmpty(ENUM) && value >= 0)
            {
                string[] EnumArray;

                EnumArray = ENUM.Split(',');
                if (EnumArray.Length != 0)
                {
                    for (int i = 0; i < EnumArray.Length; i++)
                    {
                        string[] EnumValue = EnumArray[i].Split(':');
                        if (EnumValue != null && EnumValue.Length >= 2)
                        {
                            if (EnumValue[0] == value.ToString())
                            {
                                returnval = EnumValue[1];
                                break;
                            }
                        }
                    }
                }
            }
            return returnval;
        }

        /// <summary>
        /// Builds the list of dependent parameters affected when PARAMETER takes Value. Each entry
        /// is E: or D: followed by a parameter name. The PNU and application select a block, and
        /// the blocks are tested in turn, so a later matching block would overwrite Rule. Returns 1
        /// when a block applied, else 0 with Rule null.
        /// </summary>
        public int GetParameterEDRule(string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            int result = 0;
            int parameterid = 0;
            Rule = null;
            PARAMETER.GetColumnValue("PNU", out parameterid);
            if (parameterid == 24 && mName2.ToUpper() == "KIR_NOFROST100")
            {
                // For PNU 24 on KIR_NOFROST100, values 0–3 each pick a fixed list. Any other value
                // leaves Rule null but still returns 1.
                if (Value == 0.0f)
                    Rule = new string[] { "D:Defrost Terminate Temperature", "D:Defrost Reset Temperature", "D:Defrost Start Temperature",
                    "D:Drip-off Time", "D:Minimum Defrost Time", "D:Maximum Defrost Time", "D:Initial Defrost Interval",
                    "D:Minimum Defrost Interval", "D:Maximum Defrost Interval", "D:Fan Start Delay After Defrost", "D:Fan on during defrost" };
                if (Value == 1.0f)
                    Rule = new string[] { "E:Defrost Terminate Temperature", "D:Defrost Reset Temperature", "D:Defrost Start Temperature",
                    "E:Drip-off Time", "E:Minimum Defrost Time", "E:Maximum Defrost Time", "E:Initial Defrost Interval", "E:Minimum Defrost Interval",
                    "D:Maximum Defrost Interval", "E:Fan Start Delay After Defrost", "E:Fan on during defrost" };
                if (Value == 2.0f)
                    Rule = new string[] { "E:Defrost Terminate Temperature", "E:Defrost Reset Temperature", "D:Defrost Start Temperature",
                    "E:Drip-off Time", "E:Minimum Defrost Time", "E:Maximum Defrost Time", "E:Initial Defrost Interval", "E:Minimum Defrost Interval",
                    "D:Maximum Defrost Interval", "E:Fan Start Delay After Defrost", "E:Fan on during defrost" };
                if (Value == 3.0f)
                    Rule = new string[] { "E:Defrost Terminate Temperature", "E:Defrost Reset Temperature", "E:Defrost Start Temperature",
                    "E:Drip-off Time", "E:Minimum Defrost Time", "E:Maximum Defrost Time", "E:Initial Defrost Interval", "E:Minimum Defrost Interval",
                    "E:Maximum Defrost Interval", "E:Fan Start Delay After Defrost", "E:Fan on during defrost" };
                result = 1;
            }
            // PNU 26 works the same way for every application except WINECOOLER.
            if (parameterid == 26 && mName2.ToUpper() != "WINECOOLER")
            {
                if (Value == 0.0f)
                    Rule = new string[] { "D:Defrost Terminate Temperature", "D:Defrost Reset Temperature", "D:Defrost Start Temperature",
                    "D:Drip-off Time", "D:Minimum Defrost Time", "D:Maximum Defrost Time", "D:Minimum Defrost Interval",
                    "D:Maximum Defrost Interval", "D:Fan Delay after Defrost","D:Fan on during defrost", "D:Hot-Gas Defrost", "D:Defrost timer reset on cutout",
                    "D:Fan Start Delay After Defrost"};
                if (Value == 1.0f)
                    Rule = new string[] { "E:Defrost Terminate Temperature", "D:Defrost Reset Temperature", "D:Defrost Start Temperature",
                    "E:Drip-off Time", "E:Minimum Defrost Time", "E:Maximum Defrost Time", "E:Minimum Defrost Interval",
                    "D:Maximum Defrost Interval", "E:Fan Delay after Defrost", "E:Fan on during defrost", "E:Hot-Gas Defrost", "E:Defrost timer reset on cutout",
                     "E:Fan Start Delay After Defrost"};
                if (Value == 2.0f)
                    Rule = new string[] { "E:Defrost Terminate Temperature", "E:Defrost Reset Temperature", "D:Defrost Start Temperature",
                    "E:Drip-off Time", "E:Minimum Defrost Time", "E:Maximum Defrost Time", "E:Minimum Defrost Interval",
                    "D:Maximum Defrost Interval", "E:Fan Delay after Defrost", "E:Fan on during defrost", "E:Hot-Gas Defrost", "E:Defrost timer reset on cutout",
                     "E:Fan Start Delay After Defrost"};
                if (Value == 3.0f)
                    Rule = new string[] { "E:Defrost Terminate Temperature", "E:Defrost Reset Temperature", "E:Defrost Start Temperature",
                    "E:Drip-off Time", "E:Minimum Defrost Time", "E:Maximum Defrost Time", "E:Minimum Defrost Interval",
                    "E:Maximum Defrost Interval", "E:Fan Delay after Defrost", "E:Fan on during defrost", "E:Hot-Gas Defrost", "E:Defrost timer reset on cutout" };
                result = 1;
            }
            // For wine and medicine coolers, PNU 34 is a bit word. ResolveValue reads this
            // parameter's own bit as enum text, and if that text equals the enable word every
            // entry is E. Otherwise the alarm delay stays E while the sibling alarm bit in Value
            // is set. For example, Value 2 with bitDetail 0 reads bit 0 as clear, finds bit 1 set,
            // and gives D, D, E. Convert.ToUInt16 throws for a negative or fractional Value.
            if (parameterid == 34)
            {
                if (mName2.ToUpper() == "WINECOOLER" || mName2.ToUpper() == "MEDICINECOOLER")
                {
                    BitArray inValues = null;
                    ushort val = Convert.ToUInt16(Value.ToString());
                    byte fvh = (byte)(val >> 8);
                    byte fvl = (byte)(val & 255);
                    inValues = new BitArray(new byte[] { fvl, fvh });
                    string readbackValue = string.Empty;
                    ResolveValue(PARAMETER, Value.ToString(), out readbackValue);
                    if (!string.IsNullOrEmpty(Value.ToString()))
                    {
                        float bitDetail = 0;
                        PARAMETER.GetColumnValue("BitPosition", out bitDetail);

                        if (bitDetail == 0)
                        {
                            if (readbackValue.ToUpper() == mEnableGloabalisation)
                                Rule = new string[] { "E:Cold Undertemp Alarm", "E:Warm Undertemp Alarm", "E:Alarm Delay" };
                            else if (inValues[1])
                                Rule = new string[] { "D:Cold Undertemp Alarm", "D:Warm Undertemp Alarm", "E:Alarm Delay" };
                            else
                                Rule = new string[] { "D:Cold Undertemp Alarm", "D:Warm Undertemp Alarm", "D:Alarm Delay" };
                        }
                        if (bitDetail == 1)
                        {
                            if (readbackValue.ToUpper() == mEnableGloabalisation)
                                Rule = new string[] { "E:Cold Overtemp Alarm", "E:Warm Overtemp Alarm", "E:Alarm Delay" };
                            else if (inValues[0])
                                Rule = new string[] { "D:Cold Overtemp Alarm", "D:Warm Overtemp Alarm", "E:Alarm Delay" };
                            else
                                Rule = new string[] { "D:Cold Overtemp Alarm", "D:Warm Overtemp Alarm", "D:Alarm Delay" };
                        }
                        if (bitDetail == 3)
                        {
                            if (readbackValue.ToUpper() == mEnableGloabalisation)
                                Rule = new string[] { "E:Minimum Cut-in Voltage", "E:Voltage Threshold", "E:Maximum Cut-in Voltage" };
                            else
                                Rule = new string[] { "D:Minimum Cut-in Voltage", "D:Voltage Threshold", "D:Maximum Cut-in Voltage" };
                        }
                        if (bitDetail == 4)
                        {
                            if (readbackValue.ToUpper() == mEnableGloabalisation)
                                Rule = new string[] { "E:Zero-Cross Switchning" };
                            else
                                Rule = new string[] { "D:Zero-Cross Switchning" };
                        }
                        result = 1;
                    }
                }
            }

            // DOUBLEDOOR PNU 15 follows the same pattern. Bits 0–3 are the refrigerator and
            // freezer alarms, and bit 5 is freezer zero-cross switching. Each alarm case keeps its
            // delay E while the bit it tests in Value is set.
            if (parameterid == 15 && mName2.ToUpper() == "DOUBLEDOOR")
            {
                BitArray inValues = null;
                ushort val = Convert.ToUInt16(Value.ToString());
                byte fvh = (byte)(val >> 8);
                byte fvl = (byte)(val & 255);
                inValues = new BitArray(new byte[] { fvl, fvh });
                string readbackValue = string.Empty;
                ResolveValue(PARAMETER, Value.ToString(), out readbackValue);
                if (!string.IsNullOrEmpty(Value.ToString()))
                {
                    float bitDetail = 0;
                    PARAMETER.GetColumnValue("BitPosition", out bitDetail);

                    if (bitDetail == 0)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Refrigerator Cold Undertemp Alarm", "E:Refrigerator Warm Undertemp Alarm", "E:Refrigerator Alarm Delay" };
                        else if (inValues[1])
                            Rule = new string[] { "D:Refrigerator Cold Undertemp Alarm", "D:Refrigerator Warm Undertemp Alarm", "E:Refrigerator Alarm Delay" };
                        else
                            Rule = new string[] { "D:Refrigerator Cold Undertemp Alarm", "D:Refrigerator Warm Undertemp Alarm", "D:Refrigerator Alarm Delay" };
                    }
                    if (bitDetail == 1)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Refrigerator Cold Overtemp Alarm", "E:Refrigerator Warm Overtemp Alarm", "E:Refrigerator Alarm Delay" };
                        else if (inValues[1])
                            Rule = new string[] { "D:Refrigerator Cold Overtemp Alarm", "D:Refrigerator Warm Overtemp Alarm", "E:Refrigerator Alarm Delay" };
                        else
                            Rule = new string[] { "D:Refrigerator Cold Overtemp Alarm", "D:Refrigerator Warm Overtemp Alarm", "D:Refrigerator Alarm Delay" };
                    }
                    if (bitDetail == 2)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Freezer Cold Undertemp Alarm", "E:Freezer Warm Undertemp alarm", "E:Freezer Alarm Delay" };
                        else if (inValues[2])
                            Rule = new string[] { "D:Freezer Cold Undertemp Alarm", "D:Freezer Warm Undertemp alarm", "E:Freezer Alarm Delay" };
                        else
                            Rule = new string[] { "D:Freezer Cold Undertemp Alarm", "D:Freezer Warm Undertemp alarm", "D:Freezer Alarm Delay" };
                    }
                    if (bitDetail == 3)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Freezer Cold Overtemp Alarm", "E:Freezer Warm Overtemp Alarm", "E:Freezer Alarm Delay" };
                        else if (inValues[3])
                            Rule = new string[] { "D:Freezer Cold Overtemp Alarm", "D:Freezer Warm Overtemp Alarm", "E:Freezer Alarm Delay" };
                        else
                            Rule = new string[] { "D:Freezer Cold Overtemp Alarm", "D:Freezer Warm Overtemp Alarm", "D:Freezer Alarm Delay" };
                    }
                    if (bitDetail == 5)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Freezer Zero-Cross switching" };
                        else
                            Rule = new string[] { "D:Freezer Zero-Cross switching" };
                    }
                    result = 1;
                }
            }
            // PNU 41 for applications other than WINECOOLER and DOUBLEDOOR, and PNU 40 on
            // KIR_NOFROST100, use bits 8 and 9 for max runtime and max stoptime. Bits 0 and 1 are
            // the alarms, bit 6 is the voltage limits and bit 10 is zero-cross switching.
            if ((parameterid == 41 && mName2.ToUpper() != "WINECOOLER" && mName2.ToUpper() != "DOUBLEDOOR")
                || (parameterid == 40 && mName2.ToUpper() == "KIR_NOFROST100"))
            {
                BitArray inValues = null;
                ushort val = Convert.ToUInt16(Value.ToString());
                byte fvh = (byte)(val >> 8);
                byte fvl = (byte)(val & 255);
                inValues = new BitArray(new byte[] { fvl, fvh });
                string readbackValue = string.Empty;
                ResolveValue(PARAMETER, Value.ToString(), out readbackValue);
                if (!string.IsNullOrEmpty(Value.ToString()))
                {
                    float bitDetail = 0;
                    PARAMETER.GetColumnValue("BitPosition", out bitDetail);

                    if (bitDetail == 8)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Max Runtime" };
                        else
                            Rule = new string[] { "D:Max Runtime" };
                    }
                    if (bitDetail == 9)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Max Stoptime" };
                        else
                            Rule = new string[] { "D:Max Stoptime" };
                    }
                    if (bitDetail == 1)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Cold Overtemp Alarm", "E:Warm Overtemp Alarm", "E:Alarm Delay" };
                        else if (inValues[0])
                            Rule = new string[] { "D:Cold Overtemp Alarm", "D:Warm Overtemp Alarm", "E:Alarm Delay" };
                        else
                            Rule = new string[] { "D:Cold Overtemp Alarm", "D:Warm Overtemp Alarm", "D:Alarm Delay" };
                    }
                    if (bitDetail == 0)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Cold Undertemp Alarm", "E:Warm Undertemp Alarm", "E:Alarm Delay" };
                        else if (inValues[1])
                            Rule = new string[] { "D:Cold Undertemp Alarm", "D:Warm Undertemp Alarm", "E:Alarm Delay" };
                        else
                            Rule = new string[] { "D:Cold Undertemp Alarm", "D:Warm Undertemp Alarm", "D:Alarm Delay" };
                    }
                    if (bitDetail == 6)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Minimum Cut-inVoltage", "E:Voltage Threshold", "E:Maximum Cut-in Voltage" };
                        else
                            Rule = new string[] { "D:Minimum Cut-inVoltage", "D:Voltage Threshold", "D:Maximum Cut-in Voltage" };
                    }
                    if (bitDetail == 10)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Zero-Cross Switching" };
                        else
                            Rule = new string[] { "D:Zero-Cross Switching" };
                    }
                    result = 1;
                }
            }
            // Bits 2, 3 and 5 of PNU 60 each decide Remote Display Locktime. The | operators
            // evaluate all three comparisons and give the same result as ||.
            if (parameterid == 60)
            {
                String readbackValue = string.Empty;
                ResolveValue(PARAMETER, Value.ToString(), out readbackValue);
                if (!string.IsNullOrEmpty(Value.ToString()))
                {
                    float bitDetail = 0;
                    PARAMETER.GetColumnValue("BitPosition", out bitDetail);

                    if (bitDetail == 2 | bitDetail == 3 | bitDetail == 5)
                    {
                        if (readbackValue.ToUpper() == mEnableGloabalisation)
                            Rule = new string[] { "E:Remote Display Locktime" };
                        else
                            Rule = new string[] { "D:Remote Display Locktime" };
                    }
                    result = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the bit parameters that share one flag-word PNU with PARAMETER.
        /// updateParametersWith writes a changed word to each of them. An unmatched PNU, or a PNU
        /// for another application, returns 0 with null.
        /// </summary>
        public int GetDepedentBitParameterKeys(IParameter PARAMETER, out string[] ParameterKeys)
        {
            int result = 0;
            int pnuid = -1;
            ParameterKeys = null;
            PARAMETER.GetColumnValue("PNU", out pnuid);

            if (pnuid == 41)
                ParameterKeys = new string[] { "Fan stops on compressor cutout",
                "Max Runtime function", "Max Stoptime Function", "Alarm low function", "Alarm high function",
                "Alarm on Heater relay", "Alarm on Fan relay", "Alarm on Relay Inverted", "Fan on during defrost",
                "Hot-Gas Defrost", "Voltage Protect function", "Stop function", "Zero-Cross switching Function",
                "Condensor Watch" };
            if (pnuid == 60)
                ParameterKeys = new string[] { "Remote display fahrenheit", "Remote display 1 decimal",
                "Remote Lock at Defrost", "Remote Indicate Defrost", "Remote  Lock to Setpoint", "Remote Stop Function" };
            if (pnuid == 34 && (mName2.ToUpper() == "WINECOOLER" || mName2.ToUpper() == "MEDICINECOOLER"))
                ParameterKeys = new string[] { "Alarm low function", "Alarm high function",
                "Fan on during defrost", "Voltage Protect function", "Zero-Cross switching Function" };
            if ((pnuid == 40 || pnuid == 42) && mName2.ToUpper() == "KIR_NOFROST100")
                ParameterKeys = new string[] { "Fan stops on compressor cutout",
                "Max Runtime function", "Max Stoptime Function", "Alarm high function",
                "Alarm on Heater relay", "Alarm on Fan relay", "Alarm on Relay Inverted", "Fan on during defrost",
                "Voltage Protect function", "Zero-Cross switching Function" };
            if (pnuid == 15 && mName2.ToUpper() == "DOUBLEDOOR")
                ParameterKeys = new string[] { "Fan stops on compressor cutout",
                "Refrigerator Overtemp Alarm", "Refrigerator Undertemp Alarm",
                "Fan on during defrost", "Zero Cross Switching", "Freezer Undertemp Alarm", "Freezer Overtemp Alarm" };

            if (ParameterKeys != null)
                result = 1;
            return result;
        }

        /// <summary>
        /// Snapshot of the names and connection fields. Name5 is not included.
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

        public string GetCommKey()
        {
            return mCommKey;
        }

        /// <summary>
        /// Reads a .dpf file into DeviceFileInfo (name to value) without touching the live
        /// collection. The caller's dictionary is replaced by a new one. Setpoints are turned from
        /// counts into percent for most applications, and count and number names are mapped to
        /// collection names. Returns 1 when the file exists and has content, else 0. A name that
        /// appears twice makes Add throw.
        /// </summary>
        public int GetDeviceFileModel(string DeviceFileName, out string ModelNumber,
            ref Dictionary<string, float> DeviceFileInfo)
        {
            int result = 0;
            ModelNumber = string.Empty;
            int functionFlagVal = 0;
            int remotFlagVal = 0;
            DeviceFileInfo = new Dictionary<string, float>();
            if (File.Exists(DeviceFileName) && new FileInfo(DeviceFileName).Length > 0)
            {
                string[] readlines = File.ReadAllLines(DeviceFileName);
                // Rows start at index 8, skipping the first eight lines.
                for (int readlinescount = 8; readlinescount < readlines.Length; readlinescount++)
                {
                    string currentreadline = readlines[readlinescount].Trim();
                    if (currentreadline != "" && currentreadline != null)
                    {
                        string[] parameterdatavalue = currentreadline.Split(';');
                        string parametername = string.Empty;
                        float values = 0;

                        if (parameterdatavalue.Length > 2)
                        {
                            // The same comma-decimal rule as openDPFFile applies here.
                            if ((parameterdatavalue[1].IndexOf(',')) != -1)
                            {
                                CultureInfo cul = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                                cul.NumberFormat.NumberDecimalSeparator = ",";
                                values = float.Parse(parameterdatavalue[1], NumberStyles.Any, cul);
                            }
                            else
                            {
                                float.TryParse(parameterdatavalue[1], out values);
                            }

                            parametername = parameterdatavalue[0];
                            if (parametername == "Functions flag" || parametername == "Functions flags" || parametername == "Function flag" || parametername == "Function flags")
                            {
                                functionFlagVal = (int)values;
                            }
                            else if (parametername == "RemoteFlag" || parametername == "Refrigerator RemoteFlag" || parametername == "Remote Flag")
                            {
                                remotFlagVal = (int)values;
                            }
                            else
                            {
                                if (parametername == "Default Temp Set" || parametername == "Refrigerator User Setpoint" || parametername == "Temp Set Top" || parametername == "Temp Set Bottom" || parametername == "Freezer User Setpoint")
                                {
                                    if (mName2 != "WINECOOLER" && mName2 != "MEDICINECOOLER")
                                    {
                                        // Count to percent as in openDPFFile, the inverse of the
                                        // export: count 205 gives 80.
                                        values = (float)Math.Round((100.0f) - ((values / 1023.0f) * 100), MidpointRounding.AwayFromZero);
                                    }
                                }
                                // Rows named with " count" are converted for every application,
                                // because the name alone marks them as counts.
                                if (parametername == "Temp Set Bottom count")
                                {
                                    parametername = "Temp Set Bottom";
                                    values = (float)Math.Round((100.0f) - ((values / 1023.0f) * 100), MidpointRounding.AwayFromZero);
                                }
                                else if (parametername == "Temp Set Top count")
                                {
                                    parametername = "Temp Set Top";
                                    values = (float)Math.Round((100.0f) - ((values / 1023.0f) * 100), MidpointRounding.AwayFromZero);
                                }
                                else if (parametername == "Sensor Type (number)")
                                {
                                    parametername = "Sensor Type (name)";
                                }
                                else if (parametername == "Defrost Method (number)")
                                {
                                    parametername = "Defrost Method (name)";
                                }

                                DeviceFileInfo.Add(parametername, values);
                            }

                        }

                    }
                }

                string[] functionflagparameterlist = null;
                float bitvalue = 0;
                GetFunctionflagParameters(out functionflagparameterlist);
                // The flag words are added under each flag parameter name that exists in
                // mParameterCollection, so a collection must be loaded. As in applyFlagValues,
                // each flag parameter receives the whole word.
                foreach (var flagParameterName in functionflagparameterlist)
                {
                    IParameter tempparameter = null;
                    mParameterCollection.TryGetValue(flagParameterName, out tempparameter);

                    if (tempparameter != null)
                    {
                        GetBitValue(tempparameter, functionFlagVal, out bitvalue);
                        DeviceFileInfo.Add(flagParameterName, functionFlagVal);
                    }
                }

                functionflagparameterlist = null;
                bitvalue = 0;
                GetRemoteflagParameter(out functionflagparameterlist);
                foreach (var flagParameterName in functionflagparameterlist)
                {
                    IParameter tempparameter = null;
                    mParameterCollection.TryGetValue(flagParameterName, out tempparameter);

                    if (tempparameter != null)
                    {
                        GetBitValue(tempparameter, remotFlagVal, out bitvalue);
                        DeviceFileInfo.Add(flagParameterName, remotFlagVal);
                    }
                }
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Gives 1 or 0 for the bit at the parameter's BitPosition within a 16-bit flag word, so
        /// word 6 with BitPosition 1 gives 1. It gives 0 when DataType is not exactly BIT.
        /// </summary>
        private void GetBitValue(IParameter flagParameter, int functionflagvalue, out float bitvalue)
        {
            bitvalue = 0;

            BitArray inValues = null;
            ushort val = Convert.ToUInt16(functionflagvalue);
            byte fvh = (byte)(val >> 8);
            byte fvl = (byte)(val & 255);
            if (flagParameter.DataType == "BIT")
            {
                string BitPosition = "";
                flagParameter.GetColumnValue("BitPosition", out BitPosition);
                inValues = new BitArray(new byte[] { fvl, fvh });
                bitvalue = Convert.ToInt32(inValues[int.Parse(BitPosition)]);
            }
        }

        /// <summary>
        /// Names of the bit parameters packed into the function flag word for the current
        /// application. Applications not named here use the general fourteen-name list. mName2 must
        /// not be null.
        /// </summary>
        private void GetFunctionflagParameters(out string[] ParameterKeys)
        {
            if (mName2.ToUpper() == "WINECOOLER" || mName2.ToUpper() == "MEDICINECOOLER")
            {
                ParameterKeys = new string[] { "Alarm low function", "Alarm high function",
       "Fan on during defrost", "Voltage Protect function", "Zero-Cross switching Function" };
            }
            else if (mName2.ToUpper() == "KIR_NOFROST100")
            {
                ParameterKeys = new string[] { "Fan stops on compressor cutout",
                    "Max Runtime function", "Max Stoptime Function", "Alarm high function",
                    "Alarm on Heater relay", "Alarm on Fan relay", "Alarm on Relay Inverted", "Fan on during defrost",
      "Voltage Protect function", "Zero-Cross switching Function" };
            }
            else if (mName2.ToUpper() == "DOUBLEDOOR")
            {
                ParameterKeys = new string[] { "Refrigerator Undertemp Alarm", "Refrigerator Overtemp Alarm", "Freezer Undertemp Alarm", "Freezer Overtemp Alarm",
       "Fan on during defrost", "Zero Cross Switching", "Fan stops on compressor cutout" };
            }
            else
            {
                ParameterKeys = new string[] { "Fan stops on compressor cutout",
                    "Max Runtime function", "Max Stoptime Function", "Alarm low function", "Alarm high function",
                    "Alarm on Heater relay", "Alarm on Fan relay", "Alarm on Relay Inverted", "Fan on during defrost",
      "Hot-Gas Defrost", "Voltage Protect function", "Stop function", "Zero-Cross switching Function",
       "Condensor Watch" };
            }
        }

        /// <summary>
        /// DOUBLEDOOR has a single remote-flag member, and every other application shares the six
        /// names.
        /// </summary>
        private void GetRemoteflagParameter(out string[] ParameterKeys)
        {
            if (mName2.ToUpper() == "DOUBLEDOOR")
            {
                ParameterKeys = new string[] {"Remote Lock at Defrost"};
            }
            else
            {
                ParameterKeys = new string[] {"Remote display fahrenheit", "Remote display 1 decimal",
                    "Remote Lock at Defrost", "Remote Indicate Defrost", "Remote  Lock to Setpoint", "Remote Stop Function" };
            }
        }
        /// <summary>
        /// This operation is to get the code number for the connected ETC controller
        /// </summary>
        /// <returns></returns>
        public int GetDeviceSpecificInfoViaUI()
        {
            int result = 0;
            string codenumber = "077F0000";
            if (!string.IsNullOrEmpty(mFullCodeNumber))
            {
                // Everything after the first '.' is dropped before the dialog shows the number, so
                // a stored "A.B" passes "A".
                if (mFullCodeNumber.Contains('.'))
                {
                    codenumber = mFullCodeNumber.Split('.')[0];
                }
                else
                {
                    codenumber = mFullCodeNumber;
                }
            }
            if (!string.IsNullOrEmpty(codenumber))
            {
                UIONLInput mUIONLInput = new UIONLInput();
                mUIONLInput.CodeNumber = codenumber;
                mUIONLInput.FileType = ".dpf";
                mUIONLInput.ShowDialog();
                // Only a confirmed dialog replaces mFullCodeNumber and returns 1. Cancelling
                // returns 0 and keeps the old number.
                if (mUIONLInput.IsOK)
                {
                    mFullCodeNumber = mUIONLInput.FullCodeNumber;
                    result = 1;
                }
            }
            return result;
        }

        public void ChangeUser(string UserName)
        {
            mUserName = UserName;
        }

        public void Migrate(string ConfigFilePath)
        {
            throw new NotImplementedForETCException();
        }

        public int ApplyEKERule(ref Dictionary<string, float> TempParameterCollection)
        {
            throw new NotImplementedForETCException();
        }

        public int MigrateProductSpecificInfo(string Name1, ref Dictionary<string, string> ProductSpecificInfo)
        {
            return 1;
        }

        public int GetControllerBaudRate(ref int BaudRate)
        {
            return 1;
        }

        public int SkipFactoryResetParameters()
        {
            return 1;
        }

        public int AddFactoryResetParameters()
        {
            return 1;
        }

        /// <summary>
        /// Waits half a second and reports variant 0.
        /// </summary>
        public int ReadDeviceVariant(out int ParameterValue)
        {
            ParameterValue = 0;
            System.Threading.Thread.Sleep(500);
            return 1;
        }

        public int GetSkipParameterlist(ref List<string> AttributeNames)
        {
            return 1;
        }
        public int GetDeviceChangedStatus(ConnectedDeviceInfo connectedDeviceInfo, String DeviceType, ref bool DeviceStatus)
        {
            return 1;
        }

        public int AddCheckSumValue(string ConfigFilePath)
        {
            return 1;
        }

        public bool ISValidCheckSum(string ConfigFilePath)
        {
            return true;
        }

        /// <summary>
        /// Builds print rows from product info and the variant, with missing keys giving empty
        /// values. ETC1H1, ETC1H2 and ETC1H3 add one, two and three relay-rating rows, and other
        /// variants add none. The part number fills both label rows.
        /// </summary>
        public Dictionary<string, string> GetPrimaryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            Dictionary<string, string> PrimaryInfo = new Dictionary<string, string>();
            if (ProductInfo.ContainsKey("PowerSupply"))
            {
                PrimaryInfo.Add("Main supply", ProductInfo["PowerSupply"]);
            }
            else
            {
                PrimaryInfo.Add("Main supply", "");
            }
            if (mName1.ToUpper() == "ETC1H1")
            {
                PrimaryInfo.Add("Current ratings RL1", "LRA96 FLA16");
            }
            else if (mName1.ToUpper() == "ETC1H2")
            {
                PrimaryInfo.Add("Current ratings RL1", "LRA96 FLA16");
                PrimaryInfo.Add("Current ratings RL2", "FLA5");

            }
            else if (mName1.ToUpper() == "ETC1H3")
            {
                PrimaryInfo.Add("Current ratings RL1", "LRA96 FLA16");
                PrimaryInfo.Add("Current ratings RL2", "FLA5");
                PrimaryInfo.Add("Current ratings RL3", "FLA5");
            }
            if (ProductInfo.ContainsKey("Application"))
            {
                PrimaryInfo.Add("Software", ProductInfo["Application"]);
            }
            else
            {
                PrimaryInfo.Add("Software", "");
            }
            PrimaryInfo.Add("Parameter ver", "");
            if (ProductInfo.ContainsKey("PartNumber"))
            {
                PrimaryInfo.Add("Customer no ETC-label", ProductInfo["PartNumber"]);
                PrimaryInfo.Add("Customer no Box-label", ProductInfo["PartNumber"]);
            }
            else
            {
                PrimaryInfo.Add("Customer no ETC-label", "");
                PrimaryInfo.Add("Customer no Box-label", "");
            }

            return PrimaryInfo;
        }

        /// <summary>
        /// The front panel, cover and nut rows are fixed, and only the spindle comes from product
        /// info.
        /// </summary>
        public Dictionary<string, string> GetAccessoryInfoForPrint(Dictionary<string, string> ProductInfo)
        {
            Dictionary<string, string> AccessoryInfo = new Dictionary<string, string>();
            AccessoryInfo.Add("Front panel", "Mounted");
            if (ProductInfo.ContainsKey("Spindle"))
            {
                AccessoryInfo.Add("Spindle", ProductInfo["Spindle"]);
            }
            else
            {
                AccessoryInfo.Add("Spindle", "");
            }
            AccessoryInfo.Add("Cover", "Mounted");
            AccessoryInfo.Add("Mounting nut", "Included, not mounted");

            return AccessoryInfo;
        }

        /// <summary>
        /// The setters replace the names Init or DeviceIdentification stored. mName2 in particular
        /// selects the application-specific conversions used by later reads, writes and file
        /// handling.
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

        /// <summary>
        /// Changes the file that AutoSave writes and the key DisconnectDevice unregisters.
        /// </summary>
        public void SetDeviceKey(string DeviceKey)
        {
            mDeviceKey = DeviceKey;
        }

        public int GetDependentParameterfromVisibility(string GroupName,
            Dictionary<string, IParameter> GroupParameterCollection,
            out Dictionary<string, IParameter> DependantParameterCollection)
        {
            DependantParameterCollection = new Dictionary<string, IParameter>();
            return 1;
        }

        /// <summary>
        /// Re-initialises CommonFeatures with the current names. It then calls
        /// GetProductSpecificInfoFromParameters so the helper has the current application name and
        /// code number before it saves the collection. mMode is not passed to the save.
        /// </summary>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo, FunctionMode mMode)
        {
            ConnectedDeviceInfo DeviceInfo = new ConnectedDeviceInfo()
            {
                Name0 = mName0,
                Name1 = mName1,
                Name2 = mName2,
                Name3 = mName3,
                Name4 = mName4,
                Name5 = mName5,
            };

            mCommonFeatureETC.InitForCommonFeatures(DeviceInfo, mDAMgr, mMapMgr, mProductConfig);
            GetProductSpecificInfoFromParameters();
            return mCommonFeatureETC.SaveConfigurationAsXML(ParameterCollection, FilePath, Description, VersionNo);
        }

        /// <summary>
        /// Returns 1 with the stored code number, or 0 when it is null, as after product info
        /// without a CodeNumber entry.
        /// </summary>
        public int GetFullCodeNumber(out String FullCodeNumber)
        {
            int result = 0;
            FullCodeNumber = string.Empty;
            if (mFullCodeNumber != null)
            {
                FullCodeNumber = mFullCodeNumber;
                result = 1;
            }
            return result;
        }
        #endregion PublicMethods

        #region Not Implemetned Methods

        public int AutoReadParameterCollection(ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            throw new NotImplementedForETCException();
        }

        public int OpenCDFFile(string filePath)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadRPCActiveAlarms(out List<string> RPCActiveAlarms)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadCDFFileinRPC(ref string FilePath)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadRPCActiveAlarms(out List<RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadRPCHistoryAlarms(out List<RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForETCException();
        }

        public int ResetActiveAlarms()
        {
            throw new NotImplementedForETCException();
        }

        public int ReadRPCActiveAlarms(out ObservableCollection<Dorrevia.Framework.RPCAlarmData> RPCActiveAlarms)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadRPCHistoryAlarms(out ObservableCollection<Dorrevia.Framework.RPCAlarmData> RPCHistoryAlarms)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadAKCCMainSwitchValue(out int ParameterValue)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteAKCCSpecificValue(int PNU, int ParameterValue)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadBulkData(ref Dictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForETCException();
        }

        public int ReadBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteBulkData(ref ConcurrentDictionary<string, IParameter> ParameterCollection)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteRPCSingleData(string key, IParameter IPARAMETER)
        {
            throw new NotImplementedForETCException();
        }

        public int GetEnumVisibilityRule(string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule)
        {
            throw new NotImplementedForETCException();
        }

        public int EnumVisibilityEval(string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out List<string> enumVisibility)
        {
            throw new NotImplementedForETCException();
        }

        public int OpenCDFFile(string filePath, IProductConfig productConfig)
        {
            throw new NotImplementedForETCException();
        }

        public void SetCBKObject(ref IExtractCBK ObjIExtractCBK)
        {
            throw new NotImplementedForETCException();
        }

        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN,
                 ref Dictionary<string, IParameter> NewConvSetCollection, ref Dictionary<string, IParameter> ParameterCollection
            , out List<string> DiffParameterKeyList)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteFirmwareFile(FirmwareData FirmwareData)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteFirmwareFile(FirmwareData FirmwareData, Dorrevia.Framework.IController Controller)
        {
            throw new NotImplementedForETCException();
        }

        public int GetERCActiveAlarms(out int Value)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteEETFirmware(Dorrevia.Framework.FirmwareData FirmwareData, Dorrevia.Framework.IController Controller)
        {
            throw new NotImplementedForETCException();
        }

        public int WriteEKE100Firmware(Dorrevia.Framework.FirmwareData FirmwareData, Dorrevia.Framework.IController Controller)
        {
            throw new NotImplementedForETCException();
        }

        public int OpenEKE100ZipFile(string filePath, out Dorrevia.Framework.FirmwareData firmwareData)
        {
            throw new NotImplementedForETCException();
        }

        public int CheckMainSwitchONStatus()
        {
            throw new NotImplementedForETCException();
        }

        public int WriteBulkValues(string FirstPNU, int[] Values)
        {
            throw new NotImplementedForETCException();
        }
        /// <summary>
        /// Saves each pending value to the open file through AutoSave, formatted with '.' decimals
        /// as saveDPFValue expects. It stops at the first result other than 1 and returns 0, and
        /// values saved before that stay in the file. A null entry in the write set throws when its
        /// Value is read.
        /// </summary>
        public int SaveParametersInFileOffline(ConcurrentDictionary<string, IParameter> WriteParameterCollection)
        {
            int functionresult = 1;
            IParameter tempParameter = null;
            foreach (string key in WriteParameterCollection.Keys)
            {
                WriteParameterCollection.TryGetValue(key, out tempParameter);
                float val = tempParameter.Value;
                int result = AutoSave(key, val.ToString(CultureInfo.InvariantCulture.NumberFormat));
                if (result != 1)
                {
                    functionresult = 0;
                    break;
                }
            }
            return functionresult;
        }

        /// <summary>
        /// OFFLINE and SAVE write to the file. Any other operation, including DOWNLOAD, writes to
        /// the device.
        /// </summary>
        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            int result;
            if (Operation == "OFFLINE" || Operation == "SAVE")
            {
                result = SaveParametersInFileOffline(WriteParameterCollection);
            }
            else
            {
                result = WriteParameterInControllerOnline(WriteParameterCollection, Operation);
            }

            return result;
        }

        /// <summary>
        /// Writes, in the key order of mParameterCollection, each key that also has an entry in
        /// WriteParameterCollection. Keys that exist only in the write set are skipped. A
        /// successful write copies the value into the live collection unless the operation is
        /// DOWNLOAD. The first failed write stops the loop and returns Constants.WRITE_INST_FAIL,
        /// and earlier writes stay on the device.
        /// </summary>
        public int WriteParameterInControllerOnline(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation)
        {
            int functionresult = 1;
            foreach (String key in mParameterCollection.Keys)
            {
                IParameter tempParameter = null;
                WriteParameterCollection.TryGetValue(key, out tempParameter);
                if (tempParameter != null)
                {
                    if (WriteInstData(tempParameter) == 1)
                    {
                        if (Operation != "DOWNLOAD")
                        {
                            mParameterCollection[key].Value = tempParameter.Value;
                        }
                    }
                    else
                    {
                        functionresult = Constants.WRITE_INST_FAIL;
                        break;
                    }

                }
            }
            return functionresult;
        }
        /// <summary>
        /// The parameter named mParameterCollection hides the field, so the argument is what gets
        /// scanned. Returns 1 with every parameter whose ReadOnly is not 1. Nothing is written to a
        /// file or the device.
        /// </summary>
        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            int result = 1;
            IParameter tempParameter = null;
            ParametersToFactoryReset = new Dictionary<string, IParameter>();
            foreach (string key in mParameterCollection.Keys)
            {
                mParameterCollection.TryGetValue(key, out tempParameter);
                if (tempParameter.ReadOnly != 1)
                {
                    ParametersToFactoryReset.Add(key, tempParameter);
                }
            }
            return result;
        }

        /// <summary>
        /// Offers .dpf alongside .xml only when the project has a device key.
        /// </summary>
        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            int Result;
            if (!string.IsNullOrEmpty(Projectinfo.DeviceKey))
            {
                Dialogfilter = "XML File (*.xml)|*.xml|ETC File (*.dpf)|*.dpf";
                Result = 1;
            }
            else
            {
                Dialogfilter = "XML File (*.xml)|*.xml";
                Result = 1;
            }
            return Result;
        }

        /// <summary>
        /// An empty project Name0 passes with 1. Otherwise Name1 and Name2 must be present on both
        /// sides, or the result is -800. Name0 and Name1 must then match ignoring case (-800 if
        /// not), and Name2 must match exactly (-802 if not).
        /// </summary>
        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            int result = 1;
            if (!string.IsNullOrEmpty(Projectinfo.Name0))
            {
                if (!string.IsNullOrEmpty(Projectinfo.Name1) && !string.IsNullOrEmpty(Controllerinfo.Name1)
                    && !string.IsNullOrEmpty(Projectinfo.Name2) && !string.IsNullOrEmpty(Controllerinfo.Name2))
                {
                    result = checkName0Name1Name2(Projectinfo, Controllerinfo, result);
                }
                else
                {
                    result = -800;
                }
            }
            return result;
        }
        /// <summary>
        /// The incoming result is replaced by -800 on a Name0 mismatch, or by the deeper check's
        /// result.
        /// </summary>
        public int checkName0Name1Name2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name0.ToUpper() == mConnectedDeviceInfo.Name0.ToUpper())
            {
                result = checkName1Name2(mProjectInfo, mConnectedDeviceInfo, result);
            }
            else
            {
                result = -800;
            }

            return result;
        }
        /// <summary>
        /// The incoming result is replaced by -800 on a Name1 mismatch, or by checkName2's result.
        /// </summary>
        public int checkName1Name2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name1.ToUpper() == mConnectedDeviceInfo.Name1.ToUpper())
            {
                result = checkName2(mProjectInfo, mConnectedDeviceInfo, result);
            }
            else
            {
                result = -800;
            }

            return result;
        }
        /// <summary>
        /// Name2 is compared with exact case, unlike Name0 and Name1.
        /// </summary>
        public int checkName2(ConnectedDeviceInfo mProjectInfo, ConnectedDeviceInfo mConnectedDeviceInfo, int result)
        {
            if (mProjectInfo.Name2 == mConnectedDeviceInfo.Name2)
            {
                result = 1;
            }
            else
            {
                result = -802;
            }

            return result;
        }
        public int OpenCDFFile(string filePath, bool isDBCreated)
        {
            throw new NotImplementedForETCException();
        }

        /// <summary>
        /// Maps each identifier in the parameters' Visibility expressions to the first parameter
        /// whose expression mentions it. Expressions are split on spaces, and tokens starting with
        /// a letter are kept with '(' removed. For example, "Mode == 1 &amp;&amp; Fan == 0" yields
        /// Mode and Fan. Parameters without a Visibility column are skipped. Returns 1.
        /// </summary>
        public int GetVisibilityParameterList(out Dictionary<string, IParameter> VisibilityParameterList)
        {
            VisibilityParameterList = new Dictionary<string, IParameter>();
            List<string> visibility = new List<string>();
            foreach (IParameter CurrentParameter in mParameterCollection.Values.ToList())
            {
                string Visbility = "";
                if (CurrentParameter.ParameterDataRow.Table.Columns.Contains("Visibility"))
                {
                    CurrentParameter.GetColumnValue("Visibility", out Visbility);
                }
                if (!string.IsNullOrEmpty(Visbility))
                {
                    string[] Item = Visbility.Split(' ');
                    for (int k = 0; k < Item.Count(); k++)
                    {
                        Visbility = Item[k];
                        if (!string.IsNullOrEmpty(Visbility) && Char.IsLetter(Visbility[0]))
                        {
                            string stringname = Item[k];
                            stringname = stringname.Replace("(", "");
                            if (!visibility.Contains(stringname))
                                if (CurrentParameter != null && !VisibilityParameterList.ContainsKey(stringname))
                                    VisibilityParameterList.Add(stringname, CurrentParameter);
                        }
                    }
                }

            }
            return 1;
        }
        public int BleDeviceIdentification(string CommName, string ProtocolName, string CommPort, ref string DeviceType)
        {
            throw new NotImplementedForETCException();
        }

        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            throw new NotImplementedForETCException();
        }
        #endregion Not Implemetned Methods

        /// <summary>
        /// Thrown by the members this manager does not support, with a fixed Message.
        /// </summary>
        public class NotImplementedForETCException : Exception
        {
            public override string Message
            {
                get
                {
                    return "The interface not implemented in ETCLibrary";
                }
            }
        }
    }
}
