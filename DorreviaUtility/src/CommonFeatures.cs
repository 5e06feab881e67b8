/*
 * Reads and writes device configuration files in a CNF XML layout, and moves parameter values
 * between a parameter collection, those files and a device over Modbus RTU. CreateNewConfiguration
 * and SaveConfigurationAsXML write the file through a temporary copy in createNewBackupFile.
 * Saving then appends a ProductSpecificInfo block and, for most products, a checksum. Opening
 * fills the collection from the data-access manager, then overwrites values from the file's SET
 * elements and, for AK-CC25, from the OEMSettings JSON. AutoSave edits single values in the file
 * named by mDeviceKey, which create, open and save set, so one of those must run first.
 * InitForCommonFeatures must run before everything else, because many paths branch on the device
 * names it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Dorrevia.Framework;
using static Dorrevia.Framework.AKCCBackup;
using Newtonsoft.Json;

namespace Dorrevia.Utility
{
    /// <summary>Product independent</summary>
    public class CommonFeatures : Base2
    {
        /// <summary>
        /// Path of the configuration file in use. CreateNewConfiguration, OpenConfiguration and
        /// SaveConfigurationAsXML set it, and AutoSave, the key lookups and
        /// GetProductSpecificInfoFromParameters read and rewrite that file.
        /// </summary>
        private string mDeviceKey = string.Empty;
        /// <summary>
        /// Software version text given through SetDotERCSWVersion; UpdateDBVersion turns it into a
        /// database version when the parameter reports 0.
        /// </summary>
        private string mDotERCSWVersion = string.Empty;
        /// <summary>
        /// Data-access manager that supplies the parameter lists; when it is null, create and open
        /// get no parameters from it.
        /// </summary>
        private IDAMgr mDAMgr;
        /// <summary>
        /// Application name and code number set through SetETCAppNameAndCN; only the ETC1HX
        /// product-info builder reads them.
        /// </summary>
        private string mETCAppName = string.Empty;
        private string mETCCodeNumber = string.Empty;

        /// <summary>
        /// Holds the OEM settings last deserialized by fillOEMSData and is replaced on each AK-CC25
        /// open.
        /// </summary>
        private Root jsoFileParser { get; set; }

        /// <summary>Initializes the manager for common features.</summary>
        /// <param name="mNameInfo">The m name information.</param>
        /// <param name="objDAMgr">The object dam MGR.</param>
        /// <param name="objMapMgr">The object map MGR.</param>
        /// <param name="objProductConfig">The object product configuration.</param>
        public void InitForCommonFeatures(ConnectedDeviceInfo mNameInfo, IDAMgr objDAMgr, IMAPMgr objMapMgr, IProductConfig objProductConfig)
        {
            // Copies the six device names into the inherited fields. Name0 picks the product
            // branch throughout and Name1 the variant. AutoSave also reads Name5 as a column
            // choice.
            mName0 = mNameInfo.Name0;
            mName1 = mNameInfo.Name1;
            mName2 = mNameInfo.Name2;
            mName3 = mNameInfo.Name3;
            mName4 = mNameInfo.Name4;
            mName5 = mNameInfo.Name5;
            
            // These managers must be set before any create, open or save, because the write path
            // calls mProductConfig and mMapMgr directly.
            mMapMgr = objMapMgr;
            mDAMgr = objDAMgr;
            mProductConfig = objProductConfig;

        }

        /// <summary>Creates the new configuration.</summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <param name="Description">The description.</param>
        /// <returns>1 | -5 | -18 | -305 | -310</returns>
        public int CreateNewConfiguration(string UserName, out Dictionary<string, IParameter> ParameterCollection,
            string ConfigFilePath, string Description, ref Dictionary<string, string> ProductSpecificInfo)
        {
            // The out collection always starts empty, so a null data-access manager leads to -18
            // below.
            ParameterCollection = new Dictionary<string, IParameter>();
            var configFileDirectory = Path.GetDirectoryName(ConfigFilePath);
            // Recorded before any check, so later AutoSave calls target this path even when
            // creation fails.
            mDeviceKey = ConfigFilePath;
            int retValue;
            // Only the folder must exist, because the file itself is created or overwritten. A
            // missing folder gives -5.
            if (Directory.Exists(configFileDirectory))
            {
                if (mDAMgr != null)
                {
                    // Two fills into one dictionary: the general list first, then the list for
                    // this user, which adds to or changes the same entries.
                    mDAMgr.GetParameterList(ref ParameterCollection);
                    mDAMgr.GetParameterList(UserName, ref ParameterCollection);
                }

                if (ParameterCollection != null && ParameterCollection.Count > 0)
                {
                    // "New" makes createNewBackupFile write each row's default value rather than
                    // the parameter's current value.
                    retValue = validAndWriteXmlFile(ConfigFilePath, Description, "New", ParameterCollection);
                }
                else
                {
                    retValue = -18;
                }
            }
            else
            {
                retValue = -5;
            }

            return retValue;
        }

        /// <summary>Validates the configuration and writes the XML file.</summary>
        /// <param name="configFilePath">The configuration file path.</param>
        /// <param name="description">The description.</param>
        /// <param name="from">From.</param>
        /// <param name="parameterCollection">The parameter collection.</param>
        /// <returns>1 | -305 | -310</returns>
        private int validAndWriteXmlFile(string configFilePath, string description, string from, Dictionary<string, IParameter> parameterCollection)
        {
            int retValue;
            // The temp name is the target path plus .tmp, so the temp file sits in the same folder
            // as the target, e.g. a.cnf and a.cnf.tmp.
            string tempFilePath = configFilePath + ".tmp";
            try
            {
                // The body is written to a temporary file first and copied over the target only
                // on success, so a -310 result or a failed write leaves the existing file as is.
                using (var writer = new StreamWriter(tempFilePath))
                {
                    string xmlFileName = string.Empty;
                    string attributeValue = string.Empty;
                    
                    // The product config names the map file, and the map manager later resolves
                    // the DefaultValue, MenuCode and Decimal column names from it.
                    if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out xmlFileName) == 1)
                    {
                        // KEY gives the name of the data-row column that holds each parameter's
                        // name; that column's text becomes the SET element's parameter attribute.
                        if (mProductConfig.GetProductConfigInfo(mName0, "MAPFILE", "KEY", "VALUE", out attributeValue) == 1)
                        {
                            if (parameterCollection != null && parameterCollection.Count > 0)
                            {
                                retValue = createNewBackupFile(writer, configFilePath, xmlFileName, attributeValue, description, from, parameterCollection);
                            }
                            else
                            {
                                retValue = -310; // Show Error Message
                            }
                        }
                        else
                        {
                            retValue = -310; // Show Error Message
                        }
                    }
                    else
                    {
                        retValue = -310; // Show Error Message
                    }
                }
                // The copy happens only on success. Overwrite is allowed, so saving over an
                // existing configuration works.
                if (retValue == 1)
                {
                    File.Copy(tempFilePath, configFilePath, true);
                }
            }
            catch
            {
                // Any exception from the product config, the map manager, the version read or the
                // copy ends here as -305. The finally block still removes the temp file.
                return -305; // Show Error Message
            }
            finally
            {
                // Runs after success, error codes and exceptions alike, so no .tmp file is left
                // behind.
                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
            }

            return retValue;
        }
        
        /// <summary>Gets the EKE variant name.</summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        public void GetEKEVariantName(ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Applies only to EKE1X, compared case-insensitively, and only when the collection has
            // entries; other products pass through unchanged.
            if (mName0.ToUpper() == "EKE1X" && ParameterCollection != null && ParameterCollection.Count > 0)
            {
                IParameter IParameter = null;
                // A missing variant parameter leaves the collection unchanged.
                ParameterCollection.TryGetValue("Par_EKE_1V_Variant", out IParameter);
                if (IParameter != null)
                {
                    // Maps the variant name in Name1 to an index: EKE 1A to 0, EKE 1B to 1, EKE 1C
                    // to 2, EKE 1D to 3. Any other Name1 leaves the value alone. Each case writes
                    // both the value and the row's DefaultValue, so the choice holds whether a
                    // later step reads the current value or the default.
                    if (mName1 == "EKE 1A")
                    {
                        IParameter.Value = 0;
                        IParameter.ParameterDataRow["DefaultValue"] = IParameter.Value;
                    }
                    else if (mName1 == "EKE 1B")
                    {
                        IParameter.Value = 1;
                        IParameter.ParameterDataRow["DefaultValue"] = IParameter.Value;
                    }
                    else if (mName1 == "EKE 1C")
                    {
                        IParameter.Value = 2;
                        IParameter.ParameterDataRow["DefaultValue"] = IParameter.Value;
                    }
                    else if (mName1 == "EKE 1D")
                    {
                        IParameter.Value = 3;
                        IParameter.ParameterDataRow["DefaultValue"] = IParameter.Value;
                    }
                }
            }
        }
        /// <summary>Checks the copy type parameter.</summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="copyType">Type of the copy.</param>
        private void checkCopyTypeParameter(IParameter parameter, out string copyType)
        {
            // An empty result means no copy type. Callers exclude a parameter only when the copy
            // type is exactly N.
            copyType = string.Empty;
            // Checking the column first avoids asking GetColumnValue for a column the table lacks.
            if ((parameter != null) && (parameter.ParameterDataRow.Table.Columns.Contains("CopyType")))
            {
                parameter.GetColumnValue("CopyType", out copyType);
            }
        }

        /// <summary>Gets the etc value.</summary>
        /// <param name="paramname">The parameter.</param>
        /// <param name="value">The value.</param>
        private void getETCValue(string paramname, ref string value)
        {
            // Only ETC1HX stores these six setpoints on an inverted 0 to 1023 scale; every other
            // product and parameter passes through unchanged.
            if (mName0.ToUpper() == "ETC1HX")
            {
                if (paramname == "Default Temp Set" || paramname == "Temp Set Top"
                    || paramname == "Temp Set Bottom Low" || paramname == "Temp Set Bottom" ||
                    paramname == "Refrigerator User Setpoint" || paramname == "Freezer User Setpoint")
                {
                    float tempSet = 0f;
                    // The input must be an invariant-culture number. Text like 2,5 or empty text
                    // throws FormatException, which validAndWriteXmlFile reports as -305 and
                    // AutoSave as -17.
                    tempSet = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                    // Converts a percentage to device units: 25 becomes round(1023 - 255.75) =
                    // 767, and 0 becomes 1023. Math.Round here rounds halves to even, so 50 gives
                    // 511.5, written as 512.
                    value = (int)Math.Round(1023 - (tempSet / 100 * 1023)) + "";
                    value = value.Replace(",", ".");
                }
            }
        }

        /// <summary>Sets the etc value.</summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="objparameter">The objparameter.</param>
        private void setETCValue(string parameter, ref IParameter objparameter)
        {
            if (mName0.ToUpper() == "ETC1HX")
            {
                if (parameter == "Default Temp Set" || parameter == "Temp Set Top" ||
                    parameter == "Temp Set Bottom Low" || parameter == "Temp Set Bottom" ||
                    parameter == "Refrigerator User Setpoint" || parameter == "Freezer User Setpoint")
                {
                    // Inverse of getETCValue. It keeps the low ten bits, then maps 0 to 1023 back
                    // onto 100 to 0 percent: a stored 767 gives 100 - 74.98 = 25.02, rounded to
                    // 25.
                    objparameter.Value = ((int)objparameter.Value & 1023);
                    objparameter.Value = 100 - ((objparameter.Value / 1023) * 100);
                    // Halves round away from zero here, unlike the to-even rounding used when
                    // writing.
                    objparameter.Value = (float)Math.Round(objparameter.Value, MidpointRounding.AwayFromZero);
                }
            }
        }
        /// <summary>
        /// True only for AK-CC25 when the row's name column, the one chosen by the KEY attribute,
        /// holds an entry of Skip_ParameterList_CC25. Such rows are left out of the SET list.
        /// </summary>
        private bool isModbusParameterForAKCC25(string attributeValue, DataRow objDataRow)
        {
            bool isValidPrm = false;
            string PNU = objDataRow[attributeValue].ToString().Trim();
            if (mName0 == "AK-CC25" && Constants.Skip_ParameterList_CC25.Contains(PNU))
            {
                isValidPrm = true;
            }
            return isValidPrm;
        }

        /// <summary>Creates the new backup file.</summary>
        /// <param name="writer">The writer.</param>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <param name="xmlFileName">Name of the XML file.</param>
        /// <param name="attributeValue">The attribute value.</param>
        /// <param name="description">The description.</param>
        /// <param name="from">From.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1</returns>
        private int createNewBackupFile(StreamWriter writer, string ConfigFilePath, string xmlFileName, string attributeValue, string description, string from, Dictionary<string, IParameter> ParameterCollection)
        {
            // Writes the CNF file by hand, line by line. Header values, the description, the
            // file name and parameter names are escaped so that text containing '<' or '&'
            // still produces XML that loads.
            StringBuilder strTempValue = new StringBuilder();
            // A literal column name: the PNU attribute always comes from the row's PNU column,
            // whatever the map file says.
            string expoAttributeValue = "PNU";
            string defaultValue = string.Empty;
            // Column names for default value, menu code and decimals come from the map file, so
            // rows are indexed by those mapped names below.
            mMapMgr.GetColumnName(xmlFileName, "DefaultValue", out defaultValue);
            string MenuCode = ""; mMapMgr.GetColumnName(xmlFileName, "MenuCode", out MenuCode);
            string Decimal = ""; mMapMgr.GetColumnName(xmlFileName, "Decimal", out Decimal);

            string tempRoot = "<?xml version='1.0' encoding='utf-8' ?>";
            string DocType = "<!DOCTYPE CNF>";
            // Only the base name goes into the file, so unit1.cnf in any folder gives unit1.
            string cnfFileName = Path.GetFileNameWithoutExtension(ConfigFilePath);
            writer.WriteLine(tempRoot);
            writer.WriteLine(DocType);
            writer.WriteLine("<CNF>");
            writer.WriteLine("<Name2>" + SecurityElement.Escape(mName2) + "</Name2>");
            writer.WriteLine("<Name1>" + SecurityElement.Escape(mName1) + "</Name1>");
            writer.WriteLine("<Name0>" + SecurityElement.Escape(mName0) + "</Name0>");
            writer.WriteLine("<Description>" + SecurityElement.Escape(description) + "</Description>");
            // The version is read from KoolProg.exe in the program folder. If it is
            // missing, an exception propagates, and validAndWriteXmlFile turns it into -305.
            writer.WriteLine("<CONFIGURATION name=\"" + SecurityElement.Escape(cnfFileName) + "\" " + "version=\"" + AssemblyName.GetAssemblyName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KoolProg.exe")).Version + "\">");
            
            // Runs before the loop, so an EKE1X variant index is already in place when defaults or
            // values are read.
            GetEKEVariantName(ref ParameterCollection);
            List<OperationModeEntry> operationModeEntries = new List<OperationModeEntry>();
            // ElementAt walks the dictionary in its enumeration order, so SET lines follow that
            // order.
            for (int row = 0; row < ParameterCollection.Count; row++)
            {
                int readWriteFlag = 1;
                string copyType = string.Empty;
                string parameterValue = string.Empty;
                IParameter tempIParam = ParameterCollection.ElementAt(row).Value;
                DataRow objDataRow = tempIParam.ParameterDataRow;

                string Decivalue = objDataRow[Decimal].ToString().Trim();
                // ReadOnly values 1 and 9 mark rows that are never written. Other values fall
                // through to the checks below.
                tempIParam.GetColumnValue("ReadOnly", out readWriteFlag);
                checkCopyTypeParameter(tempIParam, out copyType);
                // "New" takes the row default and anything else, such as "Save", takes the live
                // value. Commas become dots in both cases, so 2,5 is written as 2.5.
                if (from == "New")
                {
                    parameterValue = objDataRow[defaultValue].ToString().Trim();
                    parameterValue = parameterValue.Replace(",", ".");
                }
                else
                {
                    parameterValue = tempIParam.Value.ToString().Replace(",", ".");
                }

                switch (readWriteFlag)
                {
                    case 1:
                        continue;
                    case 9:
                        continue;
                    default:
                        // For AK-CC25 rows not marked N, the two OEM values are gathered for the
                        // OEMSettings block. A row with UniqueId 0 skips the rest of the loop
                        // body, so it gets neither an OEM entry nor a SET line.
                        if (copyType != "N" && mName0 == "AK-CC25")
                        {
                            int oem_UniqueId;
                            tempIParam.GetColumnValue("UniqueId", out oem_UniqueId);
                            if (oem_UniqueId == 0) continue;
                            // OEM entries are collected before the Skip_ParameterList_CC25 check,
                            // so a row left out of the SET list can still appear in OEMSettings.
                            operationModeEntries.Add(new OperationModeEntry { UniqueID = oem_UniqueId, Value = new List<double?>
                        { Convert.ToDouble(tempIParam.OEMValue1), Convert.ToDouble(tempIParam.OEMValue2) } });
                        }
                        break;
                }
                // A SET line needs a writable row and a copy type other than N; for AK-CC25 the
                // name must also be outside the skip list.
                if (readWriteFlag != 1 && readWriteFlag != 9
                    && copyType != "N" && !isModbusParameterForAKCC25(attributeValue, objDataRow))
                {
                    strTempValue.Append("<SET ");
                    strTempValue.Append(" expo=\"" + Decivalue + "\" ");
                    string PNUValue = objDataRow[expoAttributeValue].ToString().Trim();
                    // Strips every character outside printable ASCII, with a 200 ms regex timeout.
                    // The code is then padded on the left with dashes to three characters: r1
                    // becomes -r1, while longer codes stay as they are.
                    string MenuCodeValue = Regex.Replace(objDataRow[MenuCode].ToString().Trim(), "[^\x20-\x7E]", "",
                    RegexOptions.None, TimeSpan.FromMilliseconds(200));
                    MenuCodeValue = MenuCodeValue.PadLeft(3, '-');
                    strTempValue.Append(" PNU=\"" + PNUValue + "\" ");
                    strTempValue.Append(" menucode=\"" + MenuCodeValue + "\" ");
                    strTempValue.Append(" parameter=");
                    string paramname = objDataRow[attributeValue].ToString().Trim();
                    // ETC1HX setpoints are converted from percent to device units before being
                    // written.
                    getETCValue(paramname, ref parameterValue);
                    strTempValue.Append("\"" + SecurityElement.Escape(paramname) + "\"" + " >");
                    strTempValue.Append(parameterValue + "</SET>");
                    // Each SET element goes on its own line, and the builder is cleared for the
                    // next row.
                    writer.WriteLine(strTempValue);
                    strTempValue.Clear();
                }
            }
            writer.WriteLine("</CONFIGURATION>");
            // Only AK-CC25 files get an OEMSettings element. The list is never null here, so JSON
            // is always written, possibly with an empty entry list, inside a CDATA section that
            // fillOEMSData and UpdateOEMSettings read back.
            if (mName0 == "AK-CC25")
            {
                string OemStringData = string.Empty;
                writer.WriteLine("<OEMSettings>");
                if (operationModeEntries != null)
                {
                    OemStringData = JsonConvert.SerializeObject(new Root
                    {
                        OperationMode = new OperationMode { OperationModeEntries = operationModeEntries }
                    });
                }
                writer.WriteLine("<![CDATA[" + OemStringData + "]]>");
                writer.WriteLine("</OEMSettings>");
            }
            writer.WriteLine("</CNF>");
            writer.Close();
            // Success is always 1. Any failure reaches the caller as an exception, which
            // validAndWriteXmlFile maps to -305.
            return 1;
        }

        /// <summary>Opens the XML file.</summary>
        /// <param name="fileSize">Size of the file.</param>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="Description">The description.</param>
        /// <returns>1 | -12 | -17 | -18</returns>
        private int openXMLFile(long fileSize, string UserName, string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description)
        {
            string name2_fromFile = string.Empty;
            string name0_fromFile = string.Empty;
            Description = string.Empty;
            int retVal;
            // An empty file gives -12 without being parsed.
            if (fileSize > 0)
            {
                try
                {
                    // With XmlResolver null, no external resource is fetched while the document
                    // and its DOCTYPE line load.
                    XmlTextReader objReader = new XmlTextReader(ConfigFilePath) { XmlResolver = null };
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(objReader);
                    objReader.Close();
                    XmlElement root = xmldoc.DocumentElement;
                    // Name2, Name0 and Description must all be present. A missing node makes
                    // InnerText throw, which the catch turns into -17.
                    XmlNode optional = root.SelectSingleNode("Name2");

                    name2_fromFile = optional.InnerText;

                    optional = root.SelectSingleNode("Name0");
                    name0_fromFile = optional.InnerText;

                    optional = root.SelectSingleNode("Description");
                    Description = optional.InnerText;

                    if (mDAMgr != null)
                    {
                        // The collection is refilled from the data-access manager, general list
                        // then user list, before the file's values are laid over it.
                        mDAMgr.GetParameterList(ref ParameterCollection);

                        mDAMgr.GetParameterList(UserName, ref ParameterCollection);

                    }

                    // Any exception while reading values also lands in the catch and gives -17,
                    // for example a SET text that is not a number.
                    retVal = getParameterCollectionFromFile(ConfigFilePath, ref ParameterCollection);
                }
                catch
                {
                    retVal = -17;
                }
            }
            else
            {
                retVal = -12;
            }

            return retVal;
        }

        /// <summary>Opens the configuration.</summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1 | -4 | -11 | -12 | -17 | -18</returns>
        public int OpenConfiguration(string UserName, string ConfigFilePath, ref Dictionary<string, IParameter> ParameterCollection, out string Description)
        {
            Description = string.Empty;
            // Set even when the open later fails, so a later AutoSave works on this path.
            mDeviceKey = ConfigFilePath;
            int retVal;
            // An empty path gives -4 and a missing folder or file gives -11. Otherwise openXMLFile
            // chooses among 1, -12, -17 and -18.
            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                if (Directory.Exists(Path.GetDirectoryName(ConfigFilePath)) && File.Exists(ConfigFilePath))
                {
                    FileInfo file = new FileInfo(ConfigFilePath);
                    long fileSize = file.Length;
                    retVal = openXMLFile(fileSize, UserName, ConfigFilePath, ref ParameterCollection, out Description);
                }
                else
                    retVal = -11;
            }
            else
                retVal = -4;

            return retVal;
        }
        /// <summary>
        /// Get Parameter List from file 
        /// </summary>
        /// <param name="configFilePath">Full path and name of the file</param>
        /// <param name="ParameterCollection">Original has all prameters with its value</param>
        /// <returns>1-> sucess, -18 -> Failure</returns>
        private int getParameterCollectionFromFile(string configFilePath, ref Dictionary<string, IParameter> ParameterCollection)
        {
            int retval;
            // A null or empty collection leaves nothing to match, so the result is -18 without
            // opening the file.
            if (ParameterCollection != null && ParameterCollection.Count > 0)
            {
                using (FileStream fileStream = File.OpenRead(configFilePath))
                {
                    // DtdProcessing.Ignore lets the reader skip the CNF DOCTYPE line that
                    // createNewBackupFile writes, instead of rejecting the document.
                    XmlReaderSettings xmlReaderSettings = new XmlReaderSettings()
                    {
                        ConformanceLevel = ConformanceLevel.Document,
                        DtdProcessing = DtdProcessing.Ignore
                    };

                    using (XmlReader objReader = XmlReader.Create(fileStream, xmlReaderSettings))
                    {
                        retval = findNodeAndFillCollection(objReader, ref ParameterCollection);
                    }
                }
                // AK-CC25 files are read a second time, after the SET values, to pick up the
                // OEMSettings JSON.
                if (mName0 == "AK-CC25")
                {
                    fillOEMSData(configFilePath, ref ParameterCollection);
                }
            }
            else
            {
                retval = -18;
            }

            return retval;
        }
            
         /// <summary>Finds the node and fill collection.</summary>
        /// <param name="objReader">The object reader.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1</returns>
        /// <remarks>Currently constant value is returned</remarks>
        private int findNodeAndFillCollection(XmlReader objReader, ref Dictionary<string, IParameter> ParameterCollection)
        {
            int retValue = 0;

            // Every element, not only SET, is passed to GetValueFromFile, and the fill methods
            // ignore names other than SET. The result is the last call's value, which is always 1
            // once any element has been read.
            while (objReader.Read())
            {
                switch (objReader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.
                        retValue = GetValueFromFile(objReader, ref ParameterCollection);
                        break;
                    case XmlNodeType.EndElement: // End of Element
                        break;
                }
            }
            return retValue;
        }

        /// <summary>Fills the parameter collection.</summary>
        /// <param name="objReader">The object reader.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1</returns>
        /// <remarks>Constant retValue is returned</remarks>
        private int fillParameterCollection(XmlReader objReader, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Stays empty when the SET has no parameter attribute; then no key matches and nothing
            // is set.
            string parameterName = string.Empty;
            if (objReader.Name == "SET")
            {
                // Walks the attributes and keeps the value of the one named parameter.
                while (objReader.MoveToNextAttribute())	// Read the attributes.
                {
                    if (objReader.Name == "parameter")
                        parameterName = objReader.Value;
                }
                // Moves the reader from the attribute back to the SET element so its text can be
                // read. ReadElementContentAsString then leaves the reader past the end tag.
                objReader.MoveToContent();
                string text = objReader.ReadElementContentAsString(); // Read the element's text content
                if (ParameterCollection.ContainsKey(parameterName.Trim()))
                {
                    IParameter value;
                    ParameterCollection.TryGetValue(parameterName, out value);
                    // The value goes to the base key and to every key of the form name#..., so all
                    // copies of one parameter get it. The text must be an invariant-culture
                    // number; otherwise Convert.ToSingle throws.
                    var keyList = GetParametersByKey(parameterName, ref ParameterCollection);
                    foreach (var item in keyList)
                    {
                        item.Value = Convert.ToSingle(text, CultureInfo.InvariantCulture.NumberFormat);
                        item.TempDefaultvalue = Convert.ToSingle(text, CultureInfo.InvariantCulture.NumberFormat);
                    }

                    // Only the base entry is converted back from ETC1HX device units to percent.
                    // For other products and names this call changes nothing.
                    setETCValue(parameterName, ref value);
                }
            }
            return 1;
        }

        /// <summary>
        /// Returns the entry under baseKey, then every entry whose key starts with baseKey and #.
        /// With keys Id_7, Id_7#1 and Id_70, asking for Id_7 gives Id_7 and Id_7#1; the # keeps
        /// Id_70 out. A missing baseKey gives an empty list, even when suffixed keys exist.
        /// </summary>
        public List<IParameter> GetParametersByKey(string baseKey, ref Dictionary<string, IParameter> collection)
        {
            List<IParameter> parameters = new List<IParameter>();
            if (collection.ContainsKey(baseKey))
            {
                var hashTableValues = collection
                    .Where(kvp => kvp.Key.StartsWith(baseKey + "#"))
                    .Select(kvp => kvp.Value)
                    .ToList();
                if (hashTableValues.Any())
                {
                    parameters.Add(collection[baseKey]);
                    parameters.AddRange(hashTableValues);
                }
                else
                {
                    parameters.Add(collection[baseKey]);
                }
             }
            return parameters;
        }
        /// <summary>Fills the parameter collection for cro.</summary>
        /// <param name="objReader">The object reader.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1</returns>
        private int fillParameterCollectionForCRO( XmlReader objReader, ref Dictionary<string, IParameter> ParameterCollection )
        {
          string parameterName = string.Empty;
          // CRO families match SET elements by the PNU attribute instead of by parameter name.
          if ("SET" == objReader.Name)
          {
            while (objReader.MoveToNextAttribute())	// Read the attributes.
            {
              if( "PNU" == objReader.Name )
                parameterName = objReader.Value ;
            }
            objReader.MoveToContent();
            string text = objReader.ReadElementContentAsString(); // Read the element's text content

            // Compares the row's PNU column as text, without trimming. Only the first parameter
            // with that PNU gets the value, and an unknown PNU is ignored.
            IParameter parameter = ParameterCollection.Values.FirstOrDefault( x => (x.ParameterDataRow["PNU"].ToString() == parameterName) ) ;
            if (null != parameter)
            {
                parameter.Value = Convert.ToSingle(text, CultureInfo.InvariantCulture.NumberFormat);
            }
          }
          return  1;
        }
        /// <summary>Gets the value from file.</summary>
        /// <param name="objReader">The object reader.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1</returns>
        /// <remarks>Constant retValue is returned</remarks>
        private int GetValueFromFile(XmlReader objReader, ref Dictionary<string, IParameter> ParameterCollection)
        {
          int retVal;
          // CROControllerFamilies decides whether file entries are matched by PNU or by name.
          if (Constants.CROControllerFamilies.Contains(mName0))
          {
            retVal = fillParameterCollectionForCRO( objReader, ref ParameterCollection);
          }
          else
          {
            retVal = fillParameterCollection(objReader, ref ParameterCollection);
          }
            return retVal;
        }

        private void fillOEMSData(string filePath, ref Dictionary<string, IParameter> ParameterCollection)
        {
                // Loads the whole file again with XmlDocument to reach the OEMSettings element.
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNode node = doc.SelectSingleNode("//OEMSettings");
            if (node != null)
            {
                // InnerText returns the CDATA content, and HtmlDecode turns any entities back into
                // characters before the JSON is parsed.
                string OemDecodedData = WebUtility.HtmlDecode(node.InnerText);
                jsoFileParser = JsonConvert.DeserializeObject<Root>(OemDecodedData);

                // Iterates through all operationModeEntries to map by id
                foreach (OperationModeEntry operationModeEntry in jsoFileParser.OperationMode.OperationModeEntries)
                {
                    // Entries link to parameters through keys made of Id_ and the UniqueID, so
                    // UniqueID 42 maps to Id_42 and any Id_42#... keys.
                    string enterykey = "Id_" + operationModeEntry.UniqueID;
                    List<IParameter> keysCollection = GetParametersByKey(enterykey, ref ParameterCollection);
                    if (ParameterCollection.ContainsKey(enterykey.Trim()))
                    {
                        IParameter parameterValue;
                        if (ParameterCollection.TryGetValue(enterykey, out parameterValue))
                        {
                            float defValue;
                            // Both OEM values start at the base parameter's DefaultValue, and each
                            // JSON value that is not null then replaces its slot. For [3.5, null],
                            // OEMValue1 becomes 3.5 and OEMValue2 keeps the default.
                            parameterValue.GetColumnValue("DefaultValue", out defValue );

                            foreach (var objeachKeys in keysCollection)
                            {
                                objeachKeys.OEMValue1 = defValue;
                                objeachKeys.OEMValue2 = defValue;

                                if (operationModeEntry.Value[0] != null)
                                {
                                    // Formatting with the invariant culture before float.Parse
                                    // keeps the decimal point a dot, whatever the machine's
                                    // culture.
                                    string oemVal1 = (operationModeEntry.Value[0] is IFormattable formattableValue1)
                                        ? formattableValue1.ToString(null, CultureInfo.InvariantCulture)
                                        : operationModeEntry.Value[0]?.ToString();
                                    objeachKeys.OEMValue1 = float.Parse(oemVal1, CultureInfo.InvariantCulture.NumberFormat);
                                }

                                if (operationModeEntry.Value[1] != null)
                                {
                                    string oemVal2 = (operationModeEntry.Value[1] is IFormattable formattableValue2)
                                        ? formattableValue2.ToString(null, CultureInfo.InvariantCulture)
                                        : operationModeEntry.Value[1]?.ToString();
                                    objeachKeys.OEMValue2 = float.Parse(oemVal2, CultureInfo.InvariantCulture.NumberFormat);
                                }
                            }
                        }
                    }
                }
                Console.WriteLine("OEM XML parsing and assignment completed.");
            }
        }
        /// <summary>Saves the configuration as XML.</summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="FilePath">The file path.</param>
        /// <param name="Description">The description.</param>
        /// <param name="VersionNo">The version no.</param>
        /// <returns> 1 | 0 | -305 | -310 | checksum result</returns>
        public int SaveConfigurationAsXML(Dictionary<string, IParameter> ParameterCollection, string FilePath, string Description, string VersionNo)
        {
            // Points later AutoSave calls and GetProductSpecificInfoFromParameters at the file
            // being saved.
            mDeviceKey = FilePath;
            Dictionary<string, string> ProductSpecificInfo;
            // "Save" makes createNewBackupFile write current values rather than defaults.
            int retVal = validAndWriteXmlFile(FilePath, Description, "Save", ParameterCollection);
            if (retVal == 1) // Success
            {
                // Product info comes from one of three builders: the ERC family, ETC1HX, or the
                // general builder. The general one reads the just-written file, finds no
                // ProductSpecificInfo block yet, and so builds the info from the device names.
                if (isFromERCFamily())
                    ProductSpecificInfo = GetProductSpecificInfoFromParametersERC(ParameterCollection);
                else if (mName0.ToUpper() == "ETC1HX")
                    ProductSpecificInfo = GetProductSpecificInfoFromParametersETC(ParameterCollection);
                else
                    ProductSpecificInfo = GetProductSpecificInfoFromParameters(ParameterCollection);

                // Returns 0 when the path is empty or the file no longer exists, and 1 once the
                // block is appended.
                retVal = SaveProductSpecificInfo(ProductSpecificInfo, FilePath);
                // Only products outside the ERC family and ETC1HX get a checksum. It is added
                // last, after the product info block is in the file.
                if (retVal == 1 && !isFromERCFamily() && mName0.ToUpper() != "ETC1HX")
                {
                    retVal = AddCheckSumValue(FilePath);
                }
            }
            return retVal;
        }

        /// <summary>Saves the product specific information.</summary>
        /// <param name="ProductInfo">The product information.</param>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <returns>1 | 0</returns>
        private int SaveProductSpecificInfo(Dictionary<string, string> ProductInfo, string ConfigFilePath)
        {
            int retVal = 0;
            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                // The file is loaded, extended and saved in place. A null or empty path or a
                // missing file returns 0 without changes.
                XmlDocument xmlDoc = new XmlDocument();
                if (File.Exists(ConfigFilePath))
                {
                    xmlDoc.Load(ConfigFilePath);
                    XmlNode objRoot = xmlDoc.DocumentElement;
                    XmlElement productSpecificInfoElement = xmlDoc.CreateElement("ProductSpecificInfo");
                    // Each key becomes an element name, so keys must be valid XML names, or
                    // CreateElement throws.
                    foreach (KeyValuePair<string, string> kvp in ProductInfo)
                    {
                        XmlElement objtag = xmlDoc.CreateElement(kvp.Key);
                        objtag.InnerText = kvp.Value;
                        productSpecificInfoElement.AppendChild(objtag);
                    }
                    // Appended after the existing content, so the block follows CONFIGURATION and
                    // any OEMSettings inside the root.
                    objRoot.AppendChild(productSpecificInfoElement);
                    xmlDoc.Save(ConfigFilePath);
                    retVal = 1;
                }
            }
            return retVal;
        }

        /// <summary>Verifies the file.</summary>
        /// <param name="FilePath">The file path.</param>
        /// <returns>true if the file exists and is not empty</returns>
        public bool VerifyFile(string FilePath)
        {
            // False for a null or empty path, a missing file, or a file of zero bytes.
            bool retValue = false;
            if (!string.IsNullOrEmpty(FilePath))
            {
                if (File.Exists(FilePath))
                {
                    FileInfo file = new FileInfo(FilePath);
                    if (file.Length > 0)
                        retValue = true;
                }
            }
            return retValue;
        }

        /// <summary>Adds the check sum value.</summary>
        /// <param name="ConfigFilePath">The configuration file path.</param>
        /// <returns>The result of the checksum writer</returns>
        public int AddCheckSumValue(string ConfigFilePath)
        {
            // The checksum work is left to FileCheckSumMD5, and its return value is passed back
            // unchanged.
            FileCheckSumMD5 objCheckSum = new FileCheckSumMD5();
            return objCheckSum.AddCheckSumValue(ConfigFilePath);
        }

        /// <summary>Gets the product specific information from parameters.</summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns></returns>
        public Dictionary<string, string> GetProductSpecificInfoFromParameters(Dictionary<string, IParameter> ParameterCollection)
        {
            Dictionary<string, string> ProductSpecificInfo = new Dictionary<string, string>();
            // An empty result comes back when no file has been set or the file is missing.
            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (File.Exists(mDeviceKey))
                {
                    xmlDoc.Load(mDeviceKey);
                    // An existing ProductSpecificInfo block wins: each child element becomes an
                    // entry under its name, and two children with the same name make
                    // Dictionary.Add throw.
                    XmlNode productSpecificInfoNode = xmlDoc.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                    if (productSpecificInfoNode != null)
                    {
                        for (int index = 0; index < productSpecificInfoNode.ChildNodes.Count; index++)
                        {
                            ProductSpecificInfo.Add(productSpecificInfoNode.ChildNodes[index].Name, productSpecificInfoNode.ChildNodes[index].InnerText);
                        }
                    }
                    else
                    {
                        // With no block in the file, the entries are built from the device names.
                        addValueToProductSpecificInfo(ParameterCollection, ref ProductSpecificInfo);
                    }
                }
            }
            return ProductSpecificInfo;
        }

        /// <summary>Adds the value to product specific information.</summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="productSpecificInfo">The product specific information.</param>
        private void addValueToProductSpecificInfo(Dictionary<string, IParameter> ParameterCollection, ref Dictionary<string, string> productSpecificInfo)
        {
            // A null collection adds nothing. CodeNumber is always Name3, and the version entry
            // depends on Name0: EKE1X writes ProductVersion from Name2, AK-CC25 and AK-CC55 write
            // SWVersion from Name2, and others write SWVersion from Name4.
            if (ParameterCollection != null)
            {
                if (mName0.ToUpper() == "EKE1X")
                {
                    productSpecificInfo.Add("CodeNumber", mName3);
                    productSpecificInfo.Add("ProductVersion", mName2);
                }
                else if (mName0.ToUpper() == "AK-CC25" || mName0.ToUpper() == "AK-CC55")
                {
                    productSpecificInfo.Add("CodeNumber", mName3);
                    productSpecificInfo.Add("SWVersion", mName2);
                }
                else
                {
                    productSpecificInfo.Add("CodeNumber", mName3);
                    productSpecificInfo.Add("SWVersion", mName4);
                }
            }
        }

        private bool isFromERCFamily()
        {
            bool isFromERCFamily = false;
            // Case-insensitive match on four product names. These use the ERC product-info builder
            // and get no checksum on save.
            if (mName0.ToUpper() == "ERC11X" || mName0.ToUpper() == "ERC21X"
                    || mName0.ToUpper() == "EET" || mName0.ToUpper() == "EKC22X")
            {
                isFromERCFamily = true;
            }
            return isFromERCFamily;
        }

        /// <summary>Gets the product specific information from configuration.</summary>
        /// <returns></returns>
        public Dictionary<string, string> GetProductSpecificInfoFromParametersERC(Dictionary<string, IParameter> ParameterCollection)
        {
            Dictionary<string, string> ProductSpecificInfo = new Dictionary<string, string>();
            string DatabaseVersion = string.Empty;
            IParameter IParameter = null;
            // The Database version parameter is optional. Without it the version stays empty,
            // except for ERC21X below.
            ParameterCollection.TryGetValue("Database version", out IParameter);
            if (IParameter != null)
            {
                // Commas become dots, so a value shown as 2,58 reads 2.58.
                DatabaseVersion = IParameter.Value.ToString().Replace(',', '.');
                // A version of 0 is replaced: from the GetDBVersion table when mDotERCSWVersion is
                // null, otherwise by UpdateDBVersion.
                if (DatabaseVersion == "0")
                {
                    if (mDotERCSWVersion == null)
                        DatabaseVersion = GetDBVersion();
                    else
                        UpdateDBVersion(ref DatabaseVersion);
                }
            }
            // ERC21X always takes the table value, overriding anything found above.
            if (mName0.ToUpper() == "ERC21X")
            {
                DatabaseVersion = GetDBVersion();
            }

            ProductSpecificInfo.Add("CodeNumber", mName3);
            // EKC22X gets no DatabaseVersion entry. All four products get CodeNumber, SWVersion
            // and PVVersion from Name3, Name4 and Name5.
            if (mName0.ToUpper() != "EKC22X")
            {
                ProductSpecificInfo.Add("DatabaseVersion", DatabaseVersion);
            }
            ProductSpecificInfo.Add("SWVersion", mName4);
            ProductSpecificInfo.Add("PVVersion", mName5);
            return ProductSpecificInfo;
        }

        /// <summary>
        /// Must be called before an ETC1HX save for the Application and CodeNumber entries to use
        /// these values.
        /// </summary>
        public void SetETCAppNameAndCN(string AppName, string codeNumber)
        {
            mETCAppName = AppName;
            mETCCodeNumber = codeNumber;
        }

        /// <summary>Gets the product specific information from etc configuration.</summary>
        /// <returns></returns>
        public Dictionary<string, string> GetProductSpecificInfoFromParametersETC(Dictionary<string, IParameter> ParameterCollection)
        {
            Dictionary<string, string> ProductSpecificInfo = new Dictionary<string, string>();
            string powerSupply = string.Empty;
            IParameter IParameter2 = null;
            if (!string.IsNullOrEmpty(mETCAppName))
                ProductSpecificInfo.Add("Application", mETCAppName);
            ParameterCollection.TryGetValue("Hardware version", out IParameter2);
            if (IParameter2 != null)
            {
                // Hardware version 406 to 408 gives 120Vac 60Hz and 409 to 411 gives 230Vac
                // 50/60Hz. Any other value gives an empty PowerSupply entry, which is still added.
                if (IParameter2.Value >= 406 && IParameter2.Value <= 408)
                {
                    powerSupply = "120Vac 60Hz";
                }
                if (IParameter2.Value >= 409 && IParameter2.Value <= 411)
                {
                    powerSupply = "230Vac 50/60Hz";
                }
                ProductSpecificInfo.Add("PowerSupply", powerSupply);
            }
            // An empty code number falls back to a fixed default, which is also stored in the
            // field so later calls reuse it. A dotted number keeps only the part before the first
            // dot, so AB12.3 gives AB12.
            if (string.IsNullOrEmpty(mETCCodeNumber))
            {
                mETCCodeNumber = "077F0000";
                ProductSpecificInfo.Add("CodeNumber", mETCCodeNumber);
            }
            else if (mETCCodeNumber.Contains("."))
            {
                string[] cnVersion = mETCCodeNumber.Split('.');
                ProductSpecificInfo.Add("CodeNumber", cnVersion[0].ToString());
            }
            else
            {
                ProductSpecificInfo.Add("CodeNumber", mETCCodeNumber);
            }
            return ProductSpecificInfo;
        }

        /// <summary>Updates the database version.</summary>
        /// <param name="DatabaseVersion">The database version.</param>
        public void UpdateDBVersion(ref string DatabaseVersion)
        {
            // ERC21X copies the version text as it is.
            if (mName0.ToUpper() == "ERC21X")
            {
                DatabaseVersion = mDotERCSWVersion;
                return;
            }

            if (!string.IsNullOrEmpty(mDotERCSWVersion))
            {
                // Other products read the text without dots as hexadecimal and split it into
                // hundreds and remainder. For 1.02, the text 102 is hex 258, giving 2 and 58, so
                // 2.58. Non-hex text throws FormatException, and an empty version leaves
                // DatabaseVersion unchanged.
                DatabaseVersion = (Convert.ToInt32(mDotERCSWVersion.Replace(".", string.Empty), 16) / 100).ToString();
                DatabaseVersion += "." + (Convert.ToInt32(mDotERCSWVersion.Replace(".", string.Empty), 16) % 100);
            }
        }

        public string SetDotERCSWVersion(string swversion)
        {
            // Stores the version and returns the stored value.
            return mDotERCSWVersion = swversion;
        }

        public string GetDBVersion()
        {
            string dbVersion = null;
            // Looks up Name1 case-insensitively; any variant not listed returns null.
            switch (mName1.ToUpper())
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

        private void getKeyToSaveValueForCRO( string ParameterName, Dictionary<string, IParameter> ParameterCollection, out IParameter objParam, out XmlNode oldCd, out XmlElement root, out XmlDocument xmldoc)
        {
          oldCd = null;

          // Reloads the current file on every call and keeps whitespace. XmlResolver is null, so
          // the DOCTYPE is not resolved against anything.
          XmlTextReader objReader = new XmlTextReader(mDeviceKey) { XmlResolver = null };
          xmldoc = new XmlDocument { PreserveWhitespace = true };
          xmldoc.Load(objReader);
          objReader.Close();
          root = xmldoc.DocumentElement;


          string parameterPNU = string.Empty;
          // An unknown name leaves objParam and oldCd null, which AutoSave treats as no existing
          // entry.
          ParameterCollection.TryGetValue(ParameterName, out objParam);
          if (null != objParam)
          {
            objParam.GetColumnValue("PNU", out parameterPNU);
            // The XPath is built from the trimmed PNU and returns the first SET under
            // CONFIGURATION with that PNU attribute.
            oldCd = root.SelectSingleNode("CONFIGURATION/SET[@PNU='" + parameterPNU.Trim() + "']");
          }
        }

        private void UpdateOEMSettings(XmlDocument xmldoc, string ParameterName, string newValue, string mColumnName)
        {
            // Nothing changes when the file has no OEMSettings element or when that element is
            // blank.
            XmlNode oemSettingsNode = xmldoc.SelectSingleNode("//OEMSettings");

            if (oemSettingsNode == null || string.IsNullOrWhiteSpace(oemSettingsNode.InnerText)) return;

            try
            {
                var oemdeserializer = JsonConvert.DeserializeObject<Root>(WebUtility.HtmlDecode(oemSettingsNode.InnerText));

                if (oemdeserializer?.OperationMode?.OperationModeEntries != null)
                {
                    // It iterates through all entries and updates the required one.
                    var operationModeEntry = oemdeserializer.OperationMode.OperationModeEntries
                        .FirstOrDefault(e => "Id_" + e.UniqueID.ToString() == ParameterName);

                    // An entry needs at least two values. OEM Set1 writes index 0 and OEM Set2
                    // writes index 1. Any other column name, or text that is not an invariant
                    // float, leaves the values unchanged, though the JSON is still rewritten
                    // below.
                    if (operationModeEntry != null && operationModeEntry.Value != null && operationModeEntry.Value.Count >= 2)
                    {
                        if (float.TryParse(newValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float parsedValue))
                        {
                            if (mColumnName == "OEM Set1")
                            {
                                operationModeEntry.Value[0] = Convert.ToDouble(parsedValue);
                            }
                            else if (mColumnName == "OEM Set2")
                            {
                                operationModeEntry.Value[1] = Convert.ToDouble(parsedValue);
                            }
                        }
                    }
                    // Serialize the entire updated object back to JSON
                    string updatedOemSettingsJson = JsonConvert.SerializeObject(oemdeserializer, Newtonsoft.Json.Formatting.None);

                    // Clear existing OemSettings node and Save the updated JSON data into OemSettings node.
                    oemSettingsNode.RemoveAll();
                    // The element's old content is removed and the JSON goes back as one CDATA
                    // section, the layout createNewBackupFile writes.
                    XmlCDataSection cdataSection = xmldoc.CreateCDataSection(updatedOemSettingsJson);
                    oemSettingsNode.AppendChild(cdataSection);
                }
            }
            catch{ }
        }
        private void getKeyToSaveValue(string ParameterName, Dictionary<string, IParameter> ParameterCollection, out IParameter objIparam, out XmlNode oldCd, out XmlElement root, out XmlDocument xmldoc)
        {
            // Whitespace is not preserved here, unlike the CRO lookup.
            XmlTextReader objReader = new XmlTextReader(mDeviceKey) { XmlResolver = null };
            xmldoc = new XmlDocument();
            xmldoc.Load(objReader);
            objReader.Close();
            root = xmldoc.DocumentElement;
            string trimmedName = ParameterName.Trim();
            // Matches the parameter attribute against the trimmed name and returns the first SET
            // under CONFIGURATION, or null.
            oldCd = root.SelectNodes("CONFIGURATION/SET").Cast<XmlNode>()
                .FirstOrDefault(node => node.Attributes?["parameter"]?.Value == trimmedName);
            // The indexer throws KeyNotFoundException for a name not in the collection; AutoSave
            // catches it and returns -17.
            objIparam = ParameterCollection[ParameterName];
        }

        private void GetKeyFromFile(string ParameterName, Dictionary<string, IParameter> ParameterCollection, out IParameter objIparam, out XmlNode oldCd, out XmlElement root, out XmlDocument xmldoc)
        {
            // CRO families look up by PNU and the rest by parameter name. Both return a freshly
            // loaded document of the current file.
            if (Constants.CROControllerFamilies.Contains(mName0))
            {
                getKeyToSaveValueForCRO(ParameterName, ParameterCollection, out objIparam, out oldCd, out root, out xmldoc);
            }
            else
            {
                getKeyToSaveValue(ParameterName, ParameterCollection, out objIparam, out oldCd, out root, out xmldoc);
            }
        }

        /// <summary>Autoes the save.</summary>
        /// <param name="ParameterName">Name of the parameter.</param>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <returns>1 | -12 | -17</returns>
        public int AutoSave(string ParameterName, string ParameterValue, ref Dictionary<string, IParameter> ParameterCollection)
        {
            IParameter objIparam;
            // No current file, or an empty one, gives -12.
            if (!string.IsNullOrEmpty(mDeviceKey))
            {
                FileInfo file = new FileInfo(mDeviceKey);
                if (file.Length > 0)
                {
                    try
                    {       
                        // Name5 picks the branch. FactoryResetAllColumns updates the SET value and
                        // then the OEM JSON. A name containing OEM Set updates only the OEM JSON.
                        // Anything else updates the SET entry or creates one.
                        if (mName5 == "FactoryResetAllColumns")
                        {
                            XmlTextReader objReader;
                            XmlNode oldCd;
                            XmlElement root;
                            XmlDocument xmldoc; 
                            GetKeyFromFile(ParameterName, ParameterCollection, out objIparam, out oldCd,out root, out xmldoc);
                            if (oldCd != null)
                            {
                                // Inside the file the value is stored in device units, while the
                                // collection gets the value parsed from the string as given.
                                string collectionValue = ParameterValue;
                                // getETCValue changes only ETC1HX setpoints: 25 becomes 767 in the
                                // file while the collection gets 25.
                                getETCValue(ParameterName, ref ParameterValue);
                                oldCd.InnerText = ParameterValue;
                                float tempIParamVal = 0;
                                // Unparsable text leaves 0 in the collection, while the file still
                                // gets the text.
                                float.TryParse(collectionValue, NumberStyles.Float, CultureInfo.InvariantCulture, out tempIParamVal);
                                ParameterCollection[ParameterName].Value = tempIParamVal;
                                xmldoc.Save(mDeviceKey);
                            }

                            // Save the paramerter value in Menu Setting Custom Values
                            objReader = new XmlTextReader(mDeviceKey) { XmlResolver = null };
                            xmldoc.Load(objReader);
                            objReader.Close();
                            UpdateOEMSettings(xmldoc, ParameterName, ParameterValue, mName5);
                            xmldoc.Save(mDeviceKey);
                            return 1;
                        }
                        else if (!mName5.Contains("OEM Set"))
                        {
                            XmlNode oldCd;
                            XmlElement root;
                            XmlDocument xmldoc;
                            GetKeyFromFile(ParameterName, ParameterCollection, out objIparam, out oldCd, out root, out xmldoc);
                            string copyType;
                            // The copy type matters only when a new SET entry has to be created.
                            checkCopyTypeParameter(objIparam, out copyType);
                            if (oldCd != null)
                            {
                                string collectionValue = ParameterValue;
                                getETCValue(ParameterName, ref ParameterValue);
                                oldCd.InnerText = ParameterValue;
                                float tempIParamVal = 0;
                                float.TryParse(collectionValue, NumberStyles.Float, CultureInfo.InvariantCulture, out tempIParamVal);
                                ParameterCollection[ParameterName].Value = tempIParamVal;
                                xmldoc.Save(mDeviceKey);
                                return 1;
                            }
                            else
                            {
                                // With no matching SET, a new one is built. It is added to the
                                // file only when the copy type is not N and the name is not on the
                                // CC25 skip list.
                                return createNewEntryInXMLSave(root, xmldoc, ParameterName, ParameterValue, copyType, ref ParameterCollection);
                            }
                        }
                        else
                        {
                            XmlTextReader objReader;
                            
                            // OEM columns leave the SET entries and the collection untouched; only
                            // the JSON in OEMSettings changes.
                            objReader = new XmlTextReader(mDeviceKey) { XmlResolver = null };
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.Load(objReader);
                            objReader.Close();
                            UpdateOEMSettings(xmldoc, ParameterName, ParameterValue, mName5);
                            xmldoc.Save(mDeviceKey);
                            return 1;

                        }
                    }
                    catch
                    {
                        // Any load, lookup, parse or save failure in the three branches becomes
                        // -17.
                        return -17; // Show Error Message
                    }
                }
                else
                    return -12; // Show Error Message
            }
            else
                return -12; // Show Error Message
        }

        /// <summary>Autoes the save. Name5 doubles as the AK-CC column choice above; with
        /// ValueColumn the value goes to the plain SET value whatever Name5 holds (EKE1x keeps its
        /// product version there).</summary>
        /// <returns>1 | -12 | -17</returns>
        public int AutoSave(string ParameterName, string ParameterValue, ref Dictionary<string, IParameter> ParameterCollection, bool ValueColumn)
        {
            // The old Name5 is kept so the finally block can restore it, even when the inner call
            // throws.
            string name5 = mName5;
            // With ValueColumn false, Name5 stays as it is and the inner call branches on it as
            // usual.
            if (ValueColumn)
                mName5 = "Value";
            try
            {
                return AutoSave(ParameterName, ParameterValue, ref ParameterCollection);
            }
            finally
            {
                mName5 = name5;
            }
        }

        /// <summary>Creates the new entry in XML save.</summary>
        /// <param name="root"></param>
        /// <param name="xmldoc"></param>
        /// <returns></returns>
        private int createNewEntryInXMLSave(XmlElement root, XmlDocument xmldoc, string parameterName, string parameterValue, string copyType, ref Dictionary<string, IParameter> parameterCollection)
        {
            // A name not in the collection returns -17 and leaves the file alone.
            if (parameterCollection.ContainsKey(parameterName.Trim()))
            {
                XmlNode addRoot = root.SelectSingleNode("CONFIGURATION");
                XmlNode newCd = xmldoc.CreateNode(XmlNodeType.Element, "SET", null);
                XmlAttribute decimalAttribute = xmldoc.CreateAttribute("expo");
                string expoValue;
                // Attributes come from the parameter's Decimal, PNU and MenuCode columns, in the
                // order createNewBackupFile writes them.
                parameterCollection[parameterName.Trim()].GetColumnValue("Decimal", out expoValue);
                decimalAttribute.Value = expoValue;
                newCd.Attributes.Append(decimalAttribute);
                XmlAttribute attribPNU = xmldoc.CreateAttribute("PNU");
                string valAttribPNU = "";
                parameterCollection[parameterName].GetColumnValue("PNU", out valAttribPNU);
                attribPNU.Value = valAttribPNU;
                newCd.Attributes.Append(attribPNU);
                XmlAttribute attribMenuCode = xmldoc.CreateAttribute("menucode");
                string valAttribMenuCode = "";
                parameterCollection[parameterName].GetColumnValue("MenuCode", out valAttribMenuCode);
                attribMenuCode.Value = valAttribMenuCode;
                newCd.Attributes.Append(attribMenuCode);
                XmlAttribute attrib = xmldoc.CreateAttribute("parameter");
                attrib.Value = parameterName;
                newCd.Attributes.Append(attrib);
                newCd.InnerText = parameterValue;
                float tempIParamVal = 0;
                float.TryParse(parameterValue, NumberStyles.Float, CultureInfo.InvariantCulture, out tempIParamVal);
                // The collection gets the parsed value, or 0 for unparsable text, even when the
                // entry is not added to the file.
                parameterCollection[parameterName].Value = tempIParamVal;
                // Copy type N, or a name on Skip_ParameterList_CC25, keeps the new SET out of the
                // file. The method returns 1 either way.
                if (copyType != "N" && !Constants.Skip_ParameterList_CC25.Contains(parameterName))
                {
                    addRoot.AppendChild(newCd);
                    xmldoc.Save(mDeviceKey);
                }
                return 1;
            }
            else
            {
                return -17; // Show Error Message
            }
        }

        /// <summary>Gets the visibility parameter list.</summary>
        /// <param name="parameterCollection">The parameter collection.</param>
        /// <param name="VisibilityParameterList">The visibility parameter list.</param>
        /// <returns>1</returns>
        /// <remarks>Visibility is loaded as the key </remarks>
        public int GetVisibilityParameterList(Dictionary<string, IParameter> parameterCollection, out Dictionary<string, IParameter> VisibilityParameterList)
        {
            VisibilityParameterList = new Dictionary<string, IParameter>();

            // Parameters without a Visibility column, or with an empty expression, are skipped.
            foreach (IParameter IParameter in parameterCollection.Values.ToList())
            {
                string visibilityValue = "";
                if (IParameter.ParameterDataRow.Table.Columns.Contains("Visibility"))
                {
                    IParameter.GetColumnValue("Visibility", out visibilityValue);
                }
                if (!string.IsNullOrEmpty(visibilityValue))
                {
                    // The expression is split on single spaces, and each qualifying token is
                    // mapped to the parameter that holds the expression. For Par_A == 1, only
                    // Par_A is added.
                    string[] value = visibilityValue.Split(' ');
                    addParameterToVisibilityList(value, IParameter, ref VisibilityParameterList);
                }
            }

            // Always returns 1.
            return 1;
        }
        /// <summary>Adds the parameter to visibility list.</summary>
        /// <param name="visibilityValue">The visibility value.</param>
        /// <param name="objIParameter">The object i parameter.</param>
        /// <param name="VisibilityParameterList">The visibility parameter list.</param>
        private void addParameterToVisibilityList(string[] visibilityValue, IParameter objIParameter, ref Dictionary<string, IParameter> VisibilityParameterList)
        {
            for (int visibility = 0; visibility < visibilityValue.Count(); visibility++)
            {
                string visibilityString = visibilityValue[visibility];
                // Only tokens whose first character is a letter count, so operators and numbers
                // drop out. A token that starts with ( is dropped too.
                if (!string.IsNullOrEmpty(visibilityString) && Char.IsLetter( visibilityString[0] ))
                {
                    string paramName = visibilityValue[visibility].ToString();
                    // Every ( inside the token is removed, so Par_B( becomes Par_B.
                    paramName = paramName.Replace("(", "");
                    // The first parameter to mention a name keeps it and later ones are ignored,
                    // so keys stay unique.
                    if (null!= objIParameter && !VisibilityParameterList.ContainsKey(paramName))
                        VisibilityParameterList.Add(paramName, objIParameter);
                }
            }
        }
        /// <summary>Gets the dependent parameterfrom visibility.</summary>
        /// <param name="GroupName">Name of the group.</param>
        /// <param name="parameterCollection">The parameter collection.</param>
        /// <param name="GroupParameterCollection">The group parameter collection.</param>
        /// <param name="DependantParameterCollection">The dependant parameter collection.</param>
        /// <returns>1 | 0</returns>
        public int GetDependentParameterfromVisibility(string GroupName, Dictionary<string, IParameter> parameterCollection,
            Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            const int SUCCESS = 1;
            int retValue = 0;

            DependantParameterCollection = new Dictionary<string, IParameter>();

            // An empty group name returns 0 with an empty result.
            if (!string.IsNullOrEmpty(GroupName))
            {
                // The visibility map is loaded first, so its entries win over group members with
                // the same key.
                GetVisibilityParameterList(parameterCollection, out DependantParameterCollection);
                // Group members not already keyed are added. The result is one dictionary holding
                // the parameters that visibility refers to plus the group itself.
                foreach (string paramName in GroupParameterCollection.Keys)
                {
                    if (!DependantParameterCollection.ContainsKey(paramName))
                    {
                        IParameter IParameter;
                        GroupParameterCollection.TryGetValue(paramName, out IParameter);
                        if (IParameter != null)
                        {
                            DependantParameterCollection.Add(paramName, IParameter);
                        }
                    }
                }
                retValue = SUCCESS;
            }
            return retValue;
        }
        /// <summary>Factories the reset.</summary>
        /// <param name="mParameterCollection">The mParameter collection.</param>
        /// <param name="Operation">The operation.</param>
        /// <param name="ParametersToFactoryReset">The parameters to factory reset.</param>
        /// <returns> 1 | 0</returns>

        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {

            int retValue = 0;
            IParameter objIparam = null;
            ParametersToFactoryReset = new Dictionary<string, IParameter>();

            // SAVE returns every parameter whose ReadOnly is not 1. DOWNLOAD returns only the
            // product's reset parameter, set to 1. Any other operation returns 0 and an empty
            // result.
            if (Operation == "SAVE")
            {
                foreach (string ParameterName in mParameterCollection.Keys)
                {
                    string copyType = string.Empty;
                    mParameterCollection.TryGetValue(ParameterName, out objIparam);
                    objIparam.GetColumnValue("CopyType", out copyType);
                    if (objIparam.ReadOnly != 1)
                    {
                        ParametersToFactoryReset.Add(ParameterName, objIparam);
                    }
                }
                retValue = 1;
            }
            else if (Operation == "DOWNLOAD")
            {
                // The collection must hold this product's reset key. Its value is set to 1 in
                // place, so the caller's collection sees the change too.
                mParameterCollection.TryGetValue(getFactoryResetKey(), out objIparam);
                objIparam.Value = 1;
                ParametersToFactoryReset.Add(getFactoryResetKey(), objIparam);
                retValue = 1;
            }
            return retValue;
        }

        private string getFactoryResetKey()
        {
            // Picks the key by Name0, case-sensitively: EKF and EIM have their own names, and all
            // others use Par_Apply_defaults.
            if (mName0 == "EKF")
            {
                return "FACTORY_RESET";
            }
            else if (mName0 == "EIM")
            {
                return "Params_FactoryToUser";
            }
            return "Par_Apply_defaults";
        }

        /// <summary>Resolves the parameter value.</summary>
        /// <param name="RESPONSEINFO">The rESPONSEINFO.</param>
        /// <param name="DataType">The data type.</param>
        /// <param name="DecimalValue">The decimal value.</param>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <returns></returns>
        public int ResolveParameterValue(ResponseInfo RESPONSEINFO, string DataType, float DecimalValue, out float ParameterValue)
        {
            // Non-ALENUM types read the first register as a signed 16-bit value in two's
            // complement. 65526 xor 65535 is 9, plus 1 is 10, negated; with DecimalValue 10 the
            // result is -1. Values below 32768 are only divided, so 235 / 10 gives 23.5.
            if (DataType.ToUpper() != "ALENUM")
            {
                if ((RESPONSEINFO.registerValue[0] & 32768) == 32768)
                {
                    ParameterValue = RESPONSEINFO.registerValue[0] ^ 65535;
                    ParameterValue = ParameterValue + 1;
                    ParameterValue = -(ParameterValue / DecimalValue);
                }
                else
                {
                    ParameterValue = RESPONSEINFO.registerValue[0] / DecimalValue;
                }
            }
            else
            {
                // ALENUM keeps the register unsigned, so 65526 / 10 gives 6552.6.
                ParameterValue = RESPONSEINFO.registerValue[0] / DecimalValue;
            }
            return 1;
        }

        /// <summary>
        /// Same decoding as the overload above, but it takes the register value directly.
        /// requestRead uses it for each register of a bulk read.
        /// </summary>
        public int ResolveParameterValue(int value, string DataType, float DecimalValue, out float ParameterValue)
        {
            if (DataType.ToUpper() != "ALENUM")
            {
                if ((value & 32768) == 32768)
                {
                    ParameterValue = value ^ 65535;
                    ParameterValue = ParameterValue + 1;
                    ParameterValue = -(ParameterValue / DecimalValue);
                }
                else
                {
                    ParameterValue =value / DecimalValue;
                }
            }
            else
            {
                ParameterValue = value / DecimalValue;
            }
            return 1;
        }

        /// <summary>Resolves the value.</summary>
        /// <param name="IPARAMETER">The iPARAMETER.</param>
        /// <param name="InputValue">The input value.</param>
        /// <param name="OutputValue">The output value.</param>
        /// <returns>1 | 0</returns>
        public int ResolveValue(IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            int retValue = 0;
            OutputValue = "";

            BitArray stateBit = null;
            // The input must be a whole number from 0 to 65535; otherwise Convert.ToUInt16 throws.
            UInt16 stateRegValue = Convert.ToUInt16(InputValue);
            byte highByte = (byte)(stateRegValue >> 8);
            byte lowByte = (byte)(stateRegValue & 0xFF);

            // BIT is compared case-sensitively and ENUM case-insensitively.
            if (IPARAMETER.DataType == "BIT")
            {
                string BitPosition = "";
                IPARAMETER.GetColumnValue("BitPosition", out BitPosition);
                // Low byte first, so index 0 is the lowest bit of the register and index 8 the
                // lowest bit of the high byte. Input 256 with BitPosition 8 gives On.
                stateBit = new BitArray(new byte[] { lowByte, highByte });
                OutputValue = convertToOnOff(stateBit[int.Parse(BitPosition)]);
                retValue = 1;
            }
            // ENUM passes the input through but leaves the return value at 0; only BIT returns 1.
            if (IPARAMETER.DataType.ToUpper() == "ENUM")
            {
                OutputValue = InputValue;
            }

            return retValue;
        }

        /// <summary>Converts to on off.</summary>
        /// <param name="bitVaue">if set to <c>true</c> [bit vaue].</param>
        /// <returns></returns>
        private string convertToOnOff(bool bitVaue)
        {
            string retVal = "Off";
            if (bitVaue)
                retVal = "On";
            return retVal;
        }

        /// <summary>Reads the inst data.</summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="Parameter">The parameter.</param>
        /// <param name="objIRS232ModbusRTU">The object IRS232 modbus RTU.</param>
        /// <param name="mCommObject">The m comm object.</param>
        /// <param name="mDeviceAddress">The m device address.</param>
        /// <param name="mLogFile">The m log file.</param>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <returns>1 | -206</returns>
        public int ReadInstData(ref Dictionary<string, IParameter> ParameterCollection, IParameter Parameter, IRS232ModbusRTU objIRS232ModbusRTU, ICommObject mCommObject,
            uint mDeviceAddress, ILogFile mLogFile, List<int> PnuBucket, out string ParameterValue)
        {
            int retValue = -206;
            // The bucket size is the number of registers to read. The read starts at the given
            // parameter's PNU, so the bucket must list PNUs in the order the registers come back.
            uint readLength = (uint)PnuBucket.Count;
            if (null != Parameter)
            {
                // An empty bucket gets the parameter's own PNU added, which changes the caller's
                // list, and one register is read.
                if (readLength == 0)
                {
                    int PNUNumber;
                    Parameter.GetColumnValue("PNU", out PNUNumber);
                    PnuBucket.Add( PNUNumber);
                    readLength = 1;
                }
                // Without a direct Modbus object, the comm object is cast to one; a comm object of
                // another type throws InvalidCastException.
                if (objIRS232ModbusRTU == null)
                    objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
                string Name;
                int PNUNumber0;
                float DecimalValue;
                // Needs the Name, PNU and Decimal columns. If any lookup fails, -206 is returned
                // without a request.
                if (1 == getNameValuePNU( Parameter, out Name, out PNUNumber0, out DecimalValue))
                {
                    retValue = requestRead(ref ParameterCollection, objIRS232ModbusRTU, mLogFile, PnuBucket, mDeviceAddress, PNUNumber0,readLength, Name, DecimalValue);
                }
            }
            // No value text is returned here; the results land in the collection's Value fields.
            ParameterValue = string.Empty;
            return retValue;
        }

        private void setERCSpecificValue(int PNUNumber, IParameter IPARAMETER, int value)
        {
            // Both cases compare the PNUNumber passed in, which requestRead gives as the request's
            // start PNU. They overwrite the value set by the normal decoding.
            if (isFromERCFamily())
            {
                // ERC11X PNU 2610 keeps only the low four bits, so 0x1234 gives 4.
                if ((PNUNumber == 2610) && (mName0.ToUpper() == "ERC11X"))
                {
                    float res = 0;
                    res = (value & 0x000F);
                    IPARAMETER.Value = res;
                }

                // EET PNU 10023 caps the raw reading at 3800 and turns it into a percentage that
                // falls as the reading rises. 1900 gives (1 - 0.5) * 100 = 50, and 3800 or more
                // gives 0.
                if ((PNUNumber == 10023) && (mName0.ToUpper() == "EET"))
                {
                    float result = 0;
                    result = Convert.ToSingle(value);
                    int eetADC = 3800;
                    if (result > eetADC)
                        result = eetADC;
                    int intResult = Convert.ToInt32((1 - (result / eetADC)) * 100);
                    IPARAMETER.Value = intResult;
                }
            }
        }

        /// <summary>Requests the read.</summary>
        /// <param name="ParameterCollection">The parameter collection.</param>
        /// <param name="objIRS232ModbusRTU">The object IRS232 modbus RTU.</param>
        /// <param name="mLogFile">The m log file.</param>
        /// <param name="mDeviceAddress">The m device address.</param>
        /// <param name="Name"></param>
        /// <param name="PNUNumber"></param>
        /// <param name="DecimalValue"></param>
        /// <returns></returns>
        public int requestRead(ref Dictionary<string, IParameter> ParameterCollection, IRS232ModbusRTU objIRS232ModbusRTU, ILogFile mLogFile, List<int> PnuBucket, uint mDeviceAddress, int PNUNumber, uint length, string Name, float DecimalValue)
        {
            int retValue;
            ResponseInfo objresponseInfo;
            // Up to four attempts in all; see retryRequest.
            retValue = retryRequest(objIRS232ModbusRTU, mDeviceAddress, PNUNumber, length, out objresponseInfo);
                if (retValue == 1)
                {
                    var i = 0;
                    // Register i belongs to bucket entry i, so the bucket order must match the
                    // register order of the read.
                    foreach (int pnuBucket in PnuBucket.ToList())
                    {
                        int value = objresponseInfo.registerValue[i];

                        // Every parameter whose PNU column equals the bucket PNU as text gets the
                        // value, so several parameters sharing a PNU are all updated.
                        ParameterCollection.Values.ToList().Where(x => x.ParameterDataRow["PNU"].ToString() == pnuBucket.ToString())
                            .ToList().ForEach(ParamMapped =>
                            {
                                // Each parameter's own Decimal column overrides the DecimalValue
                                // passed in.
                                ParamMapped.GetColumnValue("Decimal", out DecimalValue);

                                // ResolveParameterValue always returns 1, so after a good read the
                                // method returns 1.
                                retValue = ResolveParameterValue(value, ParamMapped.DataType, DecimalValue, out float ParameterValue);

                                if (retValue == 1)
                                {
                                    ParamMapped.Value = ParameterValue;
                                }

                                setERCSpecificValue(PNUNumber, ParamMapped, value);
                            });
                        i++;
                    }
                }
            else
            {
                // Log File
                retValue = -206;
                // A read that fails on every attempt is logged with the product and parameter
                // names and returns -206.
                mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request03 failed in " + mName0 + ", ReadInstData() Method" + Name);
            }

            return retValue;
        }

        private int retryRequest(IRS232ModbusRTU objIRS232ModbusRTU, uint mDeviceAddress, int PNUNumber, uint length, out ResponseInfo objresponseInfo)
        {
            // One first attempt plus up to three retries, so four requests at most. The first
            // success stops the loop, and the last result is returned.
            int retryCount = 3;
            int retValue = objIRS232ModbusRTU.Request03(mDeviceAddress, PNUNumber, length, out objresponseInfo);
            if (retValue != 1)
            {
                for (; retryCount > 0; retryCount--)
                {
                    retValue = objIRS232ModbusRTU.Request03(mDeviceAddress, PNUNumber, length, out objresponseInfo);
                    if (retValue == 1)
                        break;
                }
            }
            return retValue;
        }

        private int getNameValuePNU(IParameter Parameter, out string Name, out int PNUNumber, out float DecimalValue)
        {
            DecimalValue = 0;
            PNUNumber = 0;
            Name = string.Empty;
            // Reads Name, PNU and Decimal in that order. It stops at the first lookup that does
            // not return 1 and returns that lookup's code.
            int retValue = Parameter.GetColumnValue("Name", out Name);
            if (retValue == 1)
            {
                retValue = Parameter.GetColumnValue("PNU", out PNUNumber);
                if (retValue == 1)
                {
                    retValue = Parameter.GetColumnValue("Decimal", out DecimalValue);
                }
            }
            return retValue;
        }

        /// <summary>Writes the bulk data.</summary>
        /// <param name="firstPNU">The first PNU.</param>
        /// <param name="ValueArray">The values to write.</param>
        /// <param name="objIRS232ModbusRTU">The object IRS232 modbus RTU.</param>
        /// <param name="mCommObject">The m comm object.</param>
        /// <param name="mDeviceAddress">The m device address.</param>
        /// <param name="mLogFile">The m log file.</param>
        /// <returns>The result of the write request</returns>
        public int WriteBulkData(string firstPNU, int[] ValueArray, IRS232ModbusRTU objIRS232ModbusRTU, ICommObject mCommObject, uint mDeviceAddress, ILogFile mLogFile)
        {
            // Falls back to casting the comm object, as ReadInstData does.
            if (objIRS232ModbusRTU == null)
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;

            int length = ValueArray.Length;
            ResponseInfo objresponseInfo;
            // Writes all values in one multi-register request starting at firstPNU. firstPNU must
            // be a decimal integer, or int.Parse throws.
            return objIRS232ModbusRTU.Request16(mDeviceAddress, int.Parse( firstPNU), (uint)length, ValueArray, out objresponseInfo);
        }


        /// <summary>Writes the inst data.</summary>
        /// <param name="IPARAMETER">The iPARAMETER.</param>
        /// <param name="objIRS232ModbusRTU">The object IRS232 modbus RTU.</param>
        /// <param name="mCommObject">The m comm object.</param>
        /// <param name="mDeviceAddress">The m device address.</param>
        /// <param name="mLogFile">The m log file.</param>
        /// <returns>1 | -15 | -207 | 0</returns>
        public int WriteInstData(IParameter IPARAMETER, IRS232ModbusRTU objIRS232ModbusRTU, ICommObject mCommObject, uint mDeviceAddress, ILogFile mLogFile)
        {
            if (objIRS232ModbusRTU == null)
                objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;

            if (null != IPARAMETER)
            {
                string mName;
                int mPNUNumber;
                float mDecimalValue;
                if (1 == getNameValuePNU(IPARAMETER, out mName, out mPNUNumber, out mDecimalValue))
                {
                    ResponseInfo objresponseInfo;
                    int dataValDup;
                    // Scales the value to a register integer. FLOAT rounds and other types
                    // truncate toward zero, so 2.7 with Decimal 1 gives 3 for FLOAT and 2
                    // otherwise.
                    if (IPARAMETER.DataType.ToUpper() == "FLOAT")
                    {
                        dataValDup = (int)Math.Round((double)IPARAMETER.Value * mDecimalValue);
                    }
                    else
                    {
                        dataValDup = (int)((double)IPARAMETER.Value * mDecimalValue);
                    }
                    // Writes a single register at the parameter's PNU.
                    int retVal = objIRS232ModbusRTU.Request06(mDeviceAddress, mPNUNumber, dataValDup, out objresponseInfo);

                    if (retVal == 1)
                    {
                        return 1;
                    }
                    else
                    {
                        // A failed write is logged with the name, PNU, scaled value and the
                        // request's code, and returns WRITE_INST_FAIL.
                        mLogFile.LogData(Constants.LOGFILE_PATH, "objIRS232ModbusRTU.Request06 failed in ERCConfiguration.cs, WriteInstData() Method" + mName + "-" + mPNUNumber + "-" + dataValDup + "-" + retVal);
                        return Constants.WRITE_INST_FAIL;
                    }
                }
                // -15 means a column lookup failed, and the 0 below means no parameter was given.
                return -15;
            }
            return 0;
        }

        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            int retVal = 0;
            // Only the DeviceKey of the passed info is checked. When it is set, the filter is XML
            // files and 1 is returned; otherwise the filter is empty and 0 is returned.
            if (!string.IsNullOrEmpty(Projectinfo.DeviceKey))
            {
                Dialogfilter = "XML File (*.xml)|*.xml";
                return 1;
            }
            else
            {
                Dialogfilter = string.Empty;
                return retVal;
            }
        }
        
        public void DeleteDirectoryWithAttributesReset(string path)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // Clears attributes such as read-only on every file and folder below the path first,
            // because a recursive Delete throws on read-only files.
            foreach (var file in dirInfo.GetFileSystemInfos("*", SearchOption.AllDirectories))
            {
                file.Attributes = FileAttributes.Normal;
            }
            dirInfo.Attributes = FileAttributes.Normal;
            dirInfo.Delete(true);
        }
    }
}
