/*
 * Keeps the application's settings in an XML file under the shared application-data folder, and
 * reads and writes single entries in it. Init checks the template SettingsName.xml beside the
 * application. It regenerates SettingsValue.xml from built-in defaults when the stored copy is
 * missing, malformed or lacks a template entry, copies bundled database, text and XML files into
 * the same folder, and sets the default thread culture from the stored language. Most getters go
 * through parseXml, which streams the file and returns the value attribute of a matching
 * SettingsName element; several then turn its 1/0 result into a specific error code. The setters
 * load the whole document, change one value attribute found by an XPath query, and save it back.
 * Results are integer status codes, where true.ToInt() means success and other values come from
 * enErrorCode or the class's negative constants.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.Win32.SafeHandles;

namespace Dorrevia.Core
{
    /// <summary>
    /// No setting values are kept in memory between calls. Every method reopens the file, so each
    /// call sees what is on disk at that moment, and a write by one method is seen by the next
    /// read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Settings: ISettings
    {
        /// <summary>
        /// These negative status codes are used alongside the enErrorCode values. -32 is returned
        /// when no satellite-resource folder is found, -25 when SetDefaultLanguage gets an empty
        /// language, and -15 when GetSettingsValues finds no entries of the requested kind.
        /// </summary>
        private const int NO_LANGUAGE_RESOURCES = -32;
        private const int INVALID_LANGUAGE_PARAM = -25;
        private const int NO_SETTINGS_NODES = -15;

        private LogFile mLogFile = null;

        public Settings()
        {
            mLogFile = new LogFile();
        }

        /// <summary>
        /// This method parse the XML.
        /// </summary>
        /// <param name="SettingsName">A String type settings name that need to parse</param>
        /// <param name="GroupName">A String type Group name that need to parse</param>
        /// <param name="AttributeValue">A String type settings value that have parse</param>
        /// <returns>If this method successful parse the XML then returns 1 else returns 0</returns>
        public int parseXml(string SettingsName, string GroupName, out string AttributeValue)
        {
            // Status starts as the failure code and only becomes the success code once a matching
            // name/value pair is seen. A missing, empty or non-matching file returns it unchanged,
            // with AttributeValue left empty.
            int Status = false.ToInt();
            AttributeValue = string.Empty;
            string name = string.Empty;
            XmlReaderSettings xrset;
            // The file lives at <CommonApplicationData>\Appdata\<product
            // folder>\SettingsValue.xml. The same path is built again in several methods below, so
            // all of them must change together if the location moves.
            string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", "KoolProg");
            string FilePath = AppDataPath + @"\SettingsValue.xml";
            // The length check keeps an empty file away from XmlReader, which would throw on a
            // stream that has no root element.
            if (Directory.Exists(Path.GetDirectoryName(FilePath)) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
            {
                using (FileStream fs = File.OpenRead(FilePath))
                {
                    xrset = new XmlReaderSettings();
                    xrset.ConformanceLevel = ConformanceLevel.Document;
                    // Ignore is needed because CreateSettingsFile writes a DOCTYPE line. Under the
                    // reader's default Prohibit setting, that line would raise an XmlException
                    // before any element is read.
                    xrset.DtdProcessing = DtdProcessing.Ignore;
                    using (XmlReader reader = XmlReader.Create(fs, xrset))
                    {
                        // Find the point in the stream.
                        while (reader.Read())
                        {
                            // Every SettingsName element in the document is considered, whatever
                            // Group it sits in. Reading continues to the end of the file, so when
                            // the same name occurs twice, the later value wins.
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "SettingsName")
                            {
                                // Attributes are visited in document order, so name must come
                                // before value on the element for a match. For example,
                                // <SettingsName name='LANGUAGE' value='English (United States)'/>
                                // looked up as 'LANGUAGE' yields 'English (United States)'. The
                                // name variable is not cleared between elements, so an element
                                // without a name attribute is compared using the previous
                                // element's name.
                                while (reader.MoveToNextAttribute())
                                {
                                    if (reader.Name == "name")
                                    {
                                        name = reader.Value;
                                    }
                                    if (reader.Name == "value" && name == SettingsName)
                                    {
                                        AttributeValue = reader.Value;
                                        Status = true.ToInt();
                                    }

                                }
                            }
                        }
                        reader.Close();
                    }
                    fs.Close();
                }
            }
            // Malformed XML is not caught here. The XmlException from Read propagates to the
            // caller, so this method can throw instead of returning 0.
            return Status;
        }

        /// <summary>
        /// This method returns the default language from the settings file. 
        /// </summary>
        /// <param name="DefaultLanguage"></param>
        /// <returns>if this method successful get the default language return 1 otherwise error code</returns>
        public int GetDefaultLanguage(out string DefaultLanguage)
        {
            int Status = false.ToInt();
            DefaultLanguage = string.Empty;
            // A plain 0 failure from parseXml becomes INVALID_LANGUAGE, so the caller can tell
            // which lookup failed. The value comes back as a culture's native name such as
            // 'English (United States)', which is the form GetLanguageCulture expects.
            Status = parseXml("LANGUAGE", "GeneralSettings", out DefaultLanguage);
            if (Status == true.ToInt())
                Status = true.ToInt();
            else
                Status = (int)enErrorCode.INVALID_LANGUAGE;
            return Status;
        }

        /// <summary>
        /// This method change the default language of software.
        /// </summary>
        /// <param name="Language"></param>
        /// <returns>if this method successful change the default language return 1 otherweise error code</returns>
        public int SetDefaultLanguage(string Language)
        {
            int Status = false.ToInt();
            string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", "KoolProg");
            string FilePath = AppDataPath + @"\SettingsValue.xml";
            // The checks run in a fixed order: empty argument, folder, file, file length, then the
            // LANGUAGE entry. The first check that fails decides the returned code.
            if (!string.IsNullOrEmpty(Language))
            {

                XmlDocument XMLDoc = new XmlDocument();
                if (Directory.Exists(Path.GetDirectoryName(FilePath)))
                {

                    if (File.Exists(FilePath))
                    {
                        FileInfo FileInfo = new FileInfo(FilePath);
                        if (FileInfo.Length > 0)
                        {
                            // XmlDocument.Load accepts the DOCTYPE line written by
                            // CreateSettingsFile. Malformed content throws from here rather than
                            // being reported as a code.
                            XMLDoc.Load(FilePath);
                            XmlElement Root = XMLDoc.DocumentElement;
                            // This relative path only reaches SettingsName elements that are
                            // direct children of a Group directly under the root, which is the
                            // layout CreateSettingsFile writes.
                            XmlNode node = Root.SelectSingleNode("Group/SettingsName[@name='LANGUAGE']");
                            if (node != null)
                            {
                                node.Attributes["value"].Value = Language;
                                // Save rewrites the whole file, so every other entry is written
                                // back exactly as it was loaded.
                                XMLDoc.Save(FilePath);
                                Status = true.ToInt();
                            }
                            else
                            {
                                // When the file can be read but has no LANGUAGE entry, this is
                                // reported as a format error; the entry is not added.
                                Status = (int)enErrorCode.INVALID_XML_FORMAT;
                            }
                        }
                        else
                        {
                            Status = (int)enErrorCode.EMPTY_FILE; // Empty file
                        }
                    }
                    else
                    {
                        Status = (int)enErrorCode.FILE_NOT_FOUND; // File not found
                    }

                }
                else
                {
                    Status = (int)enErrorCode.DIRECTORY_NOT_FOUND; // directory not found
                }
            }
            else

                Status = INVALID_LANGUAGE_PARAM;
            return Status;
        }

        /// <summary>
        /// This method returns the Default message save location
        /// </summary>
        /// <param name="DefaultLocation"></param>
        /// <returns>if this method successful return 1 otherwise return error code</returns>
        public int GetDefaultLocation(out string DefaultLocation)
        {

            // Returns parseXml's result unchanged, that is success or 0, unlike
            // GetDefaultLanguage, which maps failure to an error code.
            DefaultLocation = string.Empty;
            return parseXml("FILEPATH", "GeneralSettings", out DefaultLocation);
        }

        /// <summary>
        /// This method returns the message save as location
        /// </summary>
        /// <param name="SaveASLocation"></param>
        /// <returns>if this method successful return 1 otherwise return error code</returns>
        public int GetSaveASLocation(out string SaveASLocation)
        {
            SaveASLocation = string.Empty;
            // This is the same lookup as GetDefaultLocation, here for the SAVEASFILEPATH entry.
            // CreateSettingsFile gives both entries the same default folder.
            return parseXml("SAVEASFILEPATH", "GeneralSettings", out SaveASLocation);
        }

        /// <summary>
        /// Reports whether the file can be read to its end as XML; any exception while reading
        /// gives false. Setting XmlResolver to null stops the reader from loading external
        /// resources that the document refers to.
        /// </summary>
        private bool isValidXML(string filePath)
        {
            bool result = true;
            using (XmlTextReader Reader = new XmlTextReader(filePath) { XmlResolver = null })
            {
                try
                {
                    while (Reader.Read())
                    {
                        //do nothing
                    }
                }
                catch
                {
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// This method returns the culture information
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="CurrentCulture"></param>
        /// <returns>if this method successful return 1 otherwise return 0</returns>
        public int GetLanguageCulture(string Language, out System.Globalization.CultureInfo CurrentCulture)
        {
            int Status = false.ToInt();
            string Culturestr = string.Empty;
            List<CultureInfo> SupportedLanguages = null;
            CurrentCulture = null;
            Dictionary<string, string> CultureList = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(Language))
            {
                // The name-to-tag map is rebuilt from GetSupportedLanguages on every call. A
                // language is therefore accepted only while its satellite resource folder is
                // installed beside the assembly.
                GetSupportedLanguages(out SupportedLanguages);
                if (SupportedLanguages.Count > 0)
                {
                    foreach (var item in SupportedLanguages)
                    {
                        // Keys are native names and values are IETF tags. For example, if an en-US
                        // resource folder exists, 'English (United States)' maps to 'en-US', and a
                        // stored LANGUAGE value of 'English (United States)' yields new
                        // CultureInfo("en-US").
                        CultureList.Add(item.NativeName, item.IetfLanguageTag);
                    }

                    // TryGetValue leaves Culturestr null when the name is absent. The
                    // IsNullOrEmpty check then keeps Status at failure and CurrentCulture null.
                    CultureList.TryGetValue(Language, out Culturestr);
                    if (!string.IsNullOrEmpty(Culturestr))
                    {
                        CurrentCulture = new CultureInfo(Culturestr);
                        Status = true.ToInt();
                    }
                }

            }
            return Status;
        }

        /// <summary>
        /// this method returns all supported language information
        /// </summary>
        /// <param name="SupportCulture"></param>
        /// <returns>if this method successful return 1 otherwise return error code</returns>
        public int GetSupportedLanguages(out List<CultureInfo> SupportCulture)
        {
            // Status starts at NO_LANGUAGE_RESOURCES and becomes success after the first culture
            // that has resources. An empty list always comes back with -32.
            int Status = NO_LANGUAGE_RESOURCES;
            SupportCulture = new List<CultureInfo>();
            // The search looks beside the assembly that contains this class, not beside the
            // process's entry executable, so results depend on where this assembly is loaded from.
            var exeFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            foreach (var culture in cultures)
            {
                // The invariant culture has an empty Name. Skipping it stops Path.Combine from
                // returning the assembly folder itself as a resource folder.
                if (culture.Name.Length > 0)
                {
                    var resourceFolder = Path.Combine(exeFolder, culture.Name);
                    // A culture counts only if a subfolder named exactly like its Name, such as
                    // 'de-DE' or the neutral 'de', holds at least one *.resources.dll file. Each
                    // culture from GetCultures is checked once, so the list has no duplicates.
                    if (Directory.Exists(resourceFolder) && Directory.GetFiles(resourceFolder, "*.resources.dll").Length > 0)
                    {
                        SupportCulture.Add(culture);
                        Status = true.ToInt();
                    }
                }
            }
            return Status;
        }

        /// <summary>
        /// This method check the settings file if not available create the default xml file
        /// </summary>
        /// <returns>if this method successful create the setting file return 1 otherwise return error code</returns>
        public int Init()
        {
            // Status stays COPY_FILE_FAIL when the template SettingsName.xml is missing from the
            // application folder or is not well-formed. In that case nothing is created or copied,
            // and the thread culture is left untouched.
            int Status = (int)enErrorCode.COPY_FILE_FAIL;
            string AppDatapath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string FolderPath = Path.Combine(AppDatapath + @"\Appdata", "KoolProg");
            string FilePath = Path.Combine(AppDatapath + @"\Appdata", "KoolProg") + @"\SettingsValue.xml";
            string DBPath = Path.Combine(AppDatapath + @"\Appdata", "KoolProg") + @"\Dorrevia.UserMgr.db3";
            string ProdDBPath = Path.Combine(AppDatapath + @"\Appdata", "KoolProg") + @"\ProductConfig.xml";
            // The template is the reference list of setting names that isUpdatedSettingsFile
            // compares against. It reaches the data folder only through the *.xml copy loop below,
            // and only if no copy is there yet.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\SettingsName.xml") && isValidXML(AppDomain.CurrentDomain.BaseDirectory + "\\SettingsName.xml"))

            {

                // The short-circuit order matters: isValidXML runs before isUpdatedSettingsFile,
                // whose XmlDocument.Load would throw on a malformed file. A missing
                // ProductConfig.xml also forces regeneration. Regenerating overwrites
                // SettingsValue.xml with defaults, so stored user values are lost whenever the
                // template gains a setting name that the stored file lacks.
                if (!File.Exists(FilePath) || !isValidXML(FilePath) || !isUpdatedSettingsFile(FilePath) || !File.Exists(ProdDBPath))
                {
                    Status = CreateSettingsFile(FilePath);
                    if (Status == true.ToInt())
                    {
                        // The user database is copied only when the data folder has no copy yet,
                        // so an existing database with its accounts is kept.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Dorrevia.UserMgr.db3") && !File.Exists(DBPath))
                        {
                            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\Dorrevia.UserMgr.db3"), DBPath);
                            Status = true.ToInt();
                        }

                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\ProductConfig.xml"))
                        {
                            try
                            {
                                // File.Copy without overwrite throws IOException when
                                // ProductConfig.xml already exists. That exception is caught and
                                // written to the console, and Status keeps the success value from
                                // CreateSettingsFile.
                                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\ProductConfig.xml"), ProdDBPath);
                                Status = true.ToInt();
                            }
                            catch (IOException Error)
                            {
                                Console.WriteLine("Product Config File" + Error.Message);
                            }
                        }


                    }
                }
                else
                {
                    Status = true.ToInt();
                }

                // The bundled-file copies run both after a regeneration and when the stored
                // settings file was already current.
                if (Status == true.ToInt())
                {
                    try
                    {
                        // Missing database files are copied. Existing ones are overwritten with
                        // the bundled version, except any path containing the user database name,
                        // so that database keeps its data across starts.
                        foreach (string ApplicationFilePath in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.db3"))
                        {
                            string FileName = Path.GetFileName(ApplicationFilePath);

                            if (!File.Exists(FolderPath + "\\" + FileName))
                            {
                                File.Copy(ApplicationFilePath, FolderPath + "\\" + FileName);
                            }
                            else if (ApplicationFilePath.IndexOf("Dorrevia.UserMgr.db3") == -1)
                            {
                                File.Copy(ApplicationFilePath, FolderPath + "\\" + FileName, true);
                            }
                        }
                        // Text files are copied only when absent, so any changes made to the
                        // data-folder copies are kept.
                        foreach (string ApplicationFilePath in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.txt"))
                        {
                            string FileName = Path.GetFileName(ApplicationFilePath);
                            if (!File.Exists(FolderPath + "\\" + FileName))
                            {
                                File.Copy(ApplicationFilePath, FolderPath + "\\" + FileName);
                            }
                        }

                        // Validate the AKCC_Variants.txt file.
                        ValidateAndUpdateAKCCVariantFile(Path.Combine(FolderPath + "\\" + "AKCC_Variants.txt"));

                        // XML files, including the template and ProductConfig.xml, are also copied
                        // only when absent.
                        foreach (string ApplicationFilePath in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.xml"))
                        {
                            string FileName = Path.GetFileName(ApplicationFilePath);
                            if (!File.Exists(FolderPath + "\\" + FileName))
                            {
                                File.Copy(ApplicationFilePath, FolderPath + "\\" + FileName);
                            }
                        }



                    }
                    catch
                    {
                        // Any exception from the copy or validation steps is reported as this
                        // single code. Files copied before the failure stay in place.
                        Status = (int)enErrorCode.DB_FILE_COPY_ERROR;
                    }
                }

                // The culture is set even when the copy steps failed. If the stored language has
                // no matching resource folder, CurrentCulture stays null, and assigning null to
                // DefaultThreadCurrentCulture leaves new threads on the system culture.
                string Language = string.Empty;
                GetDefaultLanguage(out Language);
                System.Globalization.CultureInfo CurrentCulture = null;
                GetLanguageCulture(Language, out CurrentCulture);
                CultureInfo.DefaultThreadCurrentCulture = CurrentCulture;

            }
            return Status;
        }

        /// <summary>
        /// When ValidVariantFile rejects the data-folder copy of the variants file, it is replaced
        /// with the bundled one; otherwise compareTextFiles appends bundled lines the copy lacks.
        /// Clearing the attributes first lets File.Delete succeed on a read-only file. If the file
        /// is missing, ValidVariantFile returns false and SetAttributes throws
        /// FileNotFoundException, which Init reports as DB_FILE_COPY_ERROR.
        /// </summary>
        private void ValidateAndUpdateAKCCVariantFile(string fileName)
        {
            if (!ValidVariantFile(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal); // Remove the read-only attribute
                File.Delete(fileName);

                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "AKCC_Variants.txt"), fileName);
            }
            else
            {
                string baseFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\" + "AKCC_Variants.txt");

                compareTextFiles(baseFile, fileName);
            }
        }

        /// <summary>
        /// Compares the target text file from the Base file and appends the difference 
        /// to the target file.
        /// </summary>
        /// <param name="baseFile">The path to the Application defined text file which serves as base file for comparison.</param>
        /// <param name="targetFile">The path to the target text file which will be compared with the base file.
        /// Any other data other than the base file will be appended to the target file..</param>
        public void compareTextFiles(string baseFile, string targetFile)
        {
            // ReadLines is lazy, so neither file is read until diffLines is enumerated. Any()
            // reads both files once and ToArray() reads them again, and that snapshot is complete
            // before the first write to targetFile.
            IEnumerable<string> baseLines = File.ReadLines(baseFile);
            IEnumerable<string> targetLines = File.ReadLines(targetFile);

            IEnumerable<string> diffLines = baseLines.Except(targetLines); // Compares the lines in the base files to target file and recieves the difference
            // Except yields the distinct base lines that are missing from the target, in base
            // order, using exact case-sensitive comparison. Lines that exist only in the target
            // are kept. For example, base A,B,C,B against target A,C appends only B.
            if (diffLines.Any())
            {
                foreach (string line in diffLines.ToArray())
                {
                    // The file is opened in append mode separately for each missing line.
                    // WriteLine(Environment.NewLine) emits two line breaks, so each appended line
                    // follows a blank line.
                    using (StreamWriter sw = File.AppendText(targetFile))
                    {
                        sw.WriteLine(Environment.NewLine);
                        sw.WriteLine("" + line);
                    }
                }
            }
        }

        /// <summary>
        /// To validate the AKCC Variatant file item
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool ValidVariantFile(string fileName)
        {
            // A line is valid when splitting at '#' gives exactly four fields, for example
            // 'a#b#c#d'; an empty line gives one field. The loop stops at the first line with any
            // other count, and result is true exactly when the first line has four fields. A
            // missing or empty file gives false.
            bool result = false;
            if (File.Exists(fileName))
            {
                string[] lines = File.ReadAllLines(fileName);
                foreach (var Line in lines)
                {
                    string[] item = Line.Split('#');
                    if (item.Count() != 4)
                    {
                        break;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only when filepath exists, both files have at least one Group/SettingsName
        /// entry, and every name in the template beside the application also appears in filepath.
        /// Extra names in filepath are allowed. For example, template names LANGUAGE, USER and
        /// CANBAUDRATE against a stored file without CANBAUDRATE give false, which makes Init
        /// regenerate the file.
        /// </summary>
        private bool isUpdatedSettingsFile(string filepath)
        {
            bool result = false;
            string OldFilepath = AppDomain.CurrentDomain.BaseDirectory + "\\SettingsName.xml";
            List<string> BaseFileNodeList = new List<string>();
            // The template is read here without an existence check. Init calls this method only
            // after confirming the template exists and is well-formed.
            XmlTextReader reader = new XmlTextReader(OldFilepath) { XmlResolver = null };
            var xmldoc = new XmlDocument();
            xmldoc.Load(reader);
            reader.Close();
            XmlElement root = xmldoc.DocumentElement;
            XmlNodeList nodelist;
            string Xpath = "Group/SettingsName";
            nodelist = root.SelectNodes(Xpath);
            if (nodelist != null)
            {
                foreach (XmlNode node in nodelist)
                {
                    BaseFileNodeList.Add(node.Attributes["name"].Value);
                }
            }

            if (File.Exists(filepath))
            {
                List<string> NewFileNodeList = new List<string>();
                reader = new XmlTextReader(filepath) { XmlResolver = null };
                var xmlNewdoc = new XmlDocument();
                xmlNewdoc.Load(reader);
                reader.Close();
                nodelist = null;
                XmlElement rootNew = xmlNewdoc.DocumentElement;
                Xpath = "Group/SettingsName";
                nodelist = rootNew.SelectNodes(Xpath);
                if (nodelist != null)
                {
                    foreach (XmlNode node in nodelist)
                    {
                        NewFileNodeList.Add(node.Attributes["name"].Value);
                    }
                }



                // An empty name list on either side counts as not current, so result stays false.
                if (BaseFileNodeList.Count > 0 && NewFileNodeList.Count > 0)
                {
                    // Except compares names by exact, case-sensitive equality, so 'Language' in
                    // the stored file does not satisfy 'LANGUAGE' in the template.
                    var diffNodeList = BaseFileNodeList.Except(NewFileNodeList);


                    List<string> tempNodeList = new List<string>();
                    foreach (var Entry in diffNodeList)
                    {

                        tempNodeList.Add(Entry);
                    }

                    if (tempNodeList.Count > 0)
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }

            }
            else
            {
                result = false;
            }
            return result;

        }

        /// <summary>
        /// This method add the modbus setting in settings file
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns>returns the file write error code</returns>
        public int AppendModbusSettingInSettingFile(string FilePath)
        {
            int Status = (int)enErrorCode.FILE_WRITE_ERROR;
            try
            {
                if (Directory.Exists(Path.GetDirectoryName(FilePath)) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
                {
                    XDocument oDoc = XDocument.Load(FilePath);
                    // Descendants searches the whole document, so the group is added only when no
                    // ModbusSettingsName element exists anywhere. Calling the method again leaves
                    // the file unchanged.
                    if (!oDoc.Root.Descendants("ModbusSettingsName").Any())
                    {
                        // These values match the ModbusSettings group written by
                        // CreateSettingsFile, so an older file brought up to date gets the same
                        // defaults as a new one.
                        XElement Group = new XElement("Group");
                        Group.Add(new XAttribute("name", "ModbusSettings"));

                        XElement Node = new XElement("ModbusSettingsName");
                        Node.Add(new XAttribute("name", "MODBUSADDRESS"));
                        Node.Add(new XAttribute("value", "1"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsName");
                        Node.Add(new XAttribute("name", "COMPORT"));
                        Node.Add(new XAttribute("value", "NULL"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsName");
                        Node.Add(new XAttribute("name", "BAUDRATE"));
                        Node.Add(new XAttribute("value", "19200"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsName");
                        Node.Add(new XAttribute("name", "DATABIT"));
                        Node.Add(new XAttribute("value", "8"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsName");
                        Node.Add(new XAttribute("name", "PARITYBIT"));
                        Node.Add(new XAttribute("value", "Even"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsName");
                        Node.Add(new XAttribute("name", "STOPBIT"));
                        Node.Add(new XAttribute("value", "One"));

                        Group.Add(Node);
                        // On the document, Element("SETTINGS") returns the root only when the root
                        // is named SETTINGS; otherwise the resulting exception is caught below and
                        // nothing is saved. The new group goes after the existing groups.
                        oDoc.Element("SETTINGS").Add(Group);
                        oDoc.Save(FilePath);
                    }
                }
            }
            catch
            {
                Status = (int)enErrorCode.FILE_WRITE_ERROR;
            }
            return Status;
        }

        /// <summary>
        /// This method add the modbus AKCC_25 setting in settings file
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns>returns the file write error code</returns>
        public int AppendModbusSettingFORAKCC25InSettingFile(string FilePath)
        {
            int Status = (int)enErrorCode.FILE_WRITE_ERROR;
            try
            {
                if (Directory.Exists(Path.GetDirectoryName(FilePath)) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
                {
                    XDocument oDoc = XDocument.Load(FilePath);
                    // This follows the same pattern as AppendModbusSettingInSettingFile, keyed on
                    // ModbusSettingsAKCC25Name. The group differs by its 115200 baud rate and the
                    // extra PROTOCOL entry, matching the third group that CreateSettingsFile
                    // writes.
                    if (!oDoc.Root.Descendants("ModbusSettingsAKCC25Name").Any())
                    {
                        XElement Group = new XElement("Group");
                        Group.Add(new XAttribute("name", "AKCC25ModbusSettings"));

                        XElement Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "MODBUSADDRESS"));
                        Node.Add(new XAttribute("value", "1"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "COMPORT"));
                        Node.Add(new XAttribute("value", "NULL"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "BAUDRATE"));
                        Node.Add(new XAttribute("value", "115200"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "DATABIT"));
                        Node.Add(new XAttribute("value", "8"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "PARITYBIT"));
                        Node.Add(new XAttribute("value", "Even"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "STOPBIT"));
                        Node.Add(new XAttribute("value", "One"));

                        Group.Add(Node);

                        Node = new XElement("ModbusSettingsAKCC25Name");
                        Node.Add(new XAttribute("name", "PROTOCOL"));
                        Node.Add(new XAttribute("value", "MYK"));

                        Group.Add(Node);

                        oDoc.Element("SETTINGS").Add(Group);
                        oDoc.Save(FilePath);
                    }
                }
            }
            catch
            {
                Status = (int)enErrorCode.FILE_WRITE_ERROR;
            }
            return Status;
        }

        /// <summary>
        /// This method Create the XML settings File
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns>if this method successful create the xml file return  1 otherwise return error code</returns>
        public int CreateSettingsFile(string FilePath)
        {
            // Status stays FILE_WRITE_ERROR for a null or empty path, and for any exception while
            // creating the folder or writing the file.
            int Status = (int)enErrorCode.FILE_WRITE_ERROR;
            try
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    // CreateDirectory creates every missing folder along the path and does nothing
                    // when the folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));


                    // This is the default folder for the FILEPATH, SAVEASFILEPATH, OPENFILEPATH
                    // and OPENCDFFILEPATH entries. Only the setting is written; the folder itself
                    // is not created here.
                    var FileLocation = @"C:\KoolProg\Configurations";
                    // StreamWriter replaces any existing file and writes UTF-8 without a byte
                    // order mark, which agrees with the declared encoding and the '°C' value
                    // below.
                    using (StreamWriter textfile = new StreamWriter(FilePath))
                    {
                        string VersionInformation = "<?xml version='1.0' encoding='utf-8' ?>";
                        // Because of this empty internal DOCTYPE, the streaming readers in this
                        // class set DtdProcessing.Ignore. XmlDocument and XmlTextReader accept the
                        // line with their default settings.
                        string DocType = "<!DOCTYPE SETTINGS[]>";
                        textfile.WriteLine(VersionInformation);
                        textfile.WriteLine(DocType);
                        textfile.WriteLine("<SETTINGS>");
                        // The names written here are the ones the getters look up, and they must
                        // cover the template's list used by isUpdatedSettingsFile. A name added to
                        // the template but not here makes Init regenerate the file on every start.
                        textfile.WriteLine("<Group name='GeneralSettings'>");
                        textfile.WriteLine("<SettingsName name='LANGUAGE' value='English (United States)'/>");
                        textfile.WriteLine("<SettingsName name='FILEPATH' value='" + FileLocation + "'/>");
                        textfile.WriteLine("<SettingsName name='ISSOFTWAREUPDATE' value='TRUE'/>");
                        textfile.WriteLine("<SettingsName name='IsFirst' value='TRUE'/>");
                        textfile.WriteLine("<SettingsName name='MAXRECENTPROJECTS' value='" + 10.ToString() + "'/>");
                        textfile.WriteLine("<SettingsName name='UNITDISPLAY' value='°C'/>");
                        textfile.WriteLine("<SettingsName name='DISPLAYFORMAT' value='Dot(.)'/>");
                        textfile.WriteLine("<SettingsName name='REFRESHINTERVAL' value='30'/>");
                        // parseXml only needs name to come before value, so the leading note
                        // attribute does not affect lookups.
                        textfile.WriteLine("<SettingsName note='In millisec.' name='TIMEDELAY' value='100'/>");
                        textfile.WriteLine("<SettingsName note='In sec.' name='TIMEDELAYBETWEENREFRESH' value='5'/>");
                        textfile.WriteLine("<SettingsName name='ENABLEPASSWORDPROTECTION' value='FALSE'/>");
                        textfile.WriteLine("<SettingsName name='CANBAUDRATE' value='Auto'/>");
                        textfile.WriteLine("<SettingsName name='SAVEASFILEPATH' value='" + FileLocation + "'/>");
                        textfile.WriteLine("<SettingsName name='OPENFILEPATH' value='" + FileLocation + "'/>");
                        textfile.WriteLine("<SettingsName name='OPENCDFFILEPATH' value='" + FileLocation + "'/>");
                        textfile.WriteLine("<SettingsName name='LASTCONNECTEDCONTROLLER' value='ERC11x'/>");
                        textfile.WriteLine("<SettingsName name='USER' value='User'/>");
                        textfile.WriteLine("</Group>");
                        textfile.WriteLine("<Group name='ModbusSettings'>");
                        textfile.WriteLine("<ModbusSettingsName name='MODBUSADDRESS' value='1'/>");
                        textfile.WriteLine("<ModbusSettingsName name='COMPORT' value='NULL'/>");
                        textfile.WriteLine("<ModbusSettingsName name='BAUDRATE' value='19200'/>");
                        textfile.WriteLine("<ModbusSettingsName name='DATABIT' value='8'/>");
                        textfile.WriteLine("<ModbusSettingsName name='PARITYBIT' value='Even'/>");
                        textfile.WriteLine("<ModbusSettingsName name='STOPBIT' value='One'/>");
                        textfile.WriteLine("</Group>");
                        textfile.WriteLine("<Group name='AKCC25ModbusSettings'>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='MODBUSADDRESS' value='1'/>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='COMPORT' value='NULL'/>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='BAUDRATE' value='115200'/>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='DATABIT' value='8'/>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='PARITYBIT' value='Even'/>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='STOPBIT' value='One'/>");
                        textfile.WriteLine("<ModbusSettingsAKCC25Name name='PROTOCOL' value='MYK'/>");
                        textfile.WriteLine("</Group>");
                        textfile.WriteLine("</SETTINGS>");
                        textfile.Close();
                        Status = true.ToInt();

                    }

                }
            }
            catch
            {
                Status = (int)enErrorCode.FILE_WRITE_ERROR;
            }
            return Status;
        }

        /// <summary>
        /// This method check the given file is valid setting file or not
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns> if this method successful validate the settings file return 1 otherwise return error code</returns>
        public int IsValidSettingsFile(string FilePath)
        {
            // INVALID_PARAM covers an empty path, a missing folder or file, and a zero-length
            // file. A readable file gives success only if the reader reaches the end without an
            // XmlException.
            int Status = (int)enErrorCode.INVALID_PARAM;
            if (!string.IsNullOrEmpty(FilePath) && Directory.Exists(Path.GetDirectoryName(FilePath)) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
            {
                // XmlResolver is set to null so that external resources named in the document are
                // not fetched during the check.
                using (XmlTextReader reader = new XmlTextReader(FilePath) { XmlResolver = null })
                {
                    try
                    {
                        // Reading every node is the whole check: well-formedness is verified, but
                        // no particular element or entry is required.
                        while (reader.Read())
                        {
                            // do Nothing this is Valid Settings File
                        }
                        Status = true.ToInt();
                    }
                    catch (XmlException)
                    {
                        Status = (int)enErrorCode.INVALID_XML_FORMAT;
                    }
                }
            }
            return Status;
        }

        /// <summary>
        /// This method check that setting entry is first time during the launching of the software
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="SettingsName"></param>
        /// <param name="GroupName"></param>
        /// <param name="EntryStatus"></param>
        /// <param name="ModbusEntryStatus"></param>
        /// <returns>return TRUE or FALSE based on the entry status</returns>
        public int IsFirstTimeEntry(string FilePath, string SettingsName, string GroupName, out string EntryStatus, out string ModbusEntryStatus)
        {
            // Status becomes success only when SettingsName is found. Both out values start as
            // "TRUE" and keep that value when the file cannot be read or is empty.
            int Status = (int)enErrorCode.INVALID_PARAM;
            string name = string.Empty;
            string Currentname = string.Empty;
            bool Akccentry = false;
            EntryStatus = "TRUE";
            ModbusEntryStatus = "TRUE";
            if (!string.IsNullOrEmpty(FilePath) && !string.IsNullOrEmpty(SettingsName) && !string.IsNullOrEmpty(GroupName) && Directory.Exists(Path.GetDirectoryName(FilePath)))
            {
                if (File.Exists(FilePath))
                {
                    FileInfo FileSize = new FileInfo(FilePath);
                    if (FileSize.Length > 0)
                    {
                        XmlReaderSettings xrset;
                        using (FileStream fs = File.OpenRead(FilePath))
                        {
                            xrset = new XmlReaderSettings();
                            xrset.ConformanceLevel = ConformanceLevel.Document;
                            xrset.DtdProcessing = DtdProcessing.Ignore;
                            using (XmlReader reader = XmlReader.Create(fs, xrset))
                            {
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        // For the AKCC25ModbusSettings group, ModbusEntryStatus
                                        // tracks whether a Group element with that name exists.
                                        // The flag set here lets the check after the loop restore
                                        // "TRUE" when no such group is present.
                                        if (GroupName == "AKCC25ModbusSettings")
                                        {
                                            if (reader.Name == "Group" && reader.GetAttribute("name") == GroupName)
                                            {
                                                ModbusEntryStatus = "FALSE";
                                                Akccentry = true;
                                            }
                                        }
                                        // EntryStatus receives the matching entry's value
                                        // attribute as stored, for example "TRUE" or "FALSE" for
                                        // IsFirst. A later duplicate entry overrides an earlier
                                        // one.
                                        if (reader.Name == "SettingsName")
                                        {
                                            while (reader.MoveToNextAttribute())
                                            {
                                                if (reader.Name == "name")
                                                {
                                                    Currentname = reader.Value;
                                                }
                                                if (reader.Name == "value" && Currentname == SettingsName)
                                                {
                                                    name = reader.Value;
                                                    EntryStatus = name;
                                                    Status = true.ToInt();
                                                }
                                            }
                                        }
                                        else if (reader.Name != "SETTINGS" && reader.Name != "Group")
                                        {
                                            // Any ModbusSettingsName element sets
                                            // ModbusEntryStatus to "FALSE", whatever GroupName was
                                            // asked for.
                                            if (reader.Name == "ModbusSettingsName")
                                            {
                                                ModbusEntryStatus = "FALSE";
                                            }
                                        }
                                    }


                                }
                            }
                            // For example, a file holding only the ModbusSettings group, queried
                            // with GroupName "AKCC25ModbusSettings", first gets "FALSE" from its
                            // ModbusSettingsName elements. This reset then returns "TRUE", because
                            // the AKCC25ModbusSettings group was never seen.
                            if ((GroupName == "AKCC25ModbusSettings") && Akccentry == false)
                            {
                                ModbusEntryStatus = "TRUE";
                            }
                        }
                    }
                }
                else
                {
                    // A missing file is created with defaults, and the creation result is returned
                    // while both out values stay "TRUE".
                    Status = CreateSettingsFile(FilePath);
                }
            }

            return Status;
        }

        /// <summary>
        /// This method sets the value for the attributes in the xml file
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="AttributeName"></param>
        /// <param name="Filepath"></param>
        /// <returns>if this method successful set the value for the attribute return 1 otherwise return 0</returns>
        public int SetXMLValue(string Value, string AttributeName, string Filepath)
        {
            // Returns 0 for empty arguments, a missing folder or file, an empty file, or no
            // matching entry. Malformed XML throws from Load instead.
            int Status = false.ToInt();
            if (!string.IsNullOrEmpty(Value) && !string.IsNullOrEmpty(AttributeName) && !string.IsNullOrEmpty(Filepath))
            {
                XmlDocument XMLDoc = new XmlDocument();
                if (Directory.Exists(Path.GetDirectoryName(Filepath)) && File.Exists(Filepath) && new FileInfo(Filepath).Length > 0)
                {
                    XMLDoc.Load(Filepath);
                    XmlElement Root = XMLDoc.DocumentElement;
                    XmlNode node;
                    // The query matches a SettingsName with that name attribute in any Group
                    // directly under the root. Modbus entries use other element names, so they
                    // cannot be set through this method.
                    string Xpath = "Group/SettingsName[@name='" + AttributeName + "']";
                    node = Root.SelectSingleNode(Xpath);
                    if (node != null)
                    {
                        node.Attributes["value"].Value = Value;
                        XMLDoc.Save(Filepath);
                        Status = true.ToInt();
                    }
                }
            }
            return Status;
        }//End Method  
        /// <summary>
        /// Returns parseXml's 1 or 0; UserID stays empty when the USER entry is missing.
        /// </summary>
        public int GetUserID(out string UserID)
        {
            UserID = string.Empty;
            return parseXml("USER", "GeneralSettings", out UserID);

        }

        /// <summary>
        /// CheckUpdate receives the ISSOFTWAREUPDATE text as stored, for example 'TRUE', with no
        /// conversion to a boolean.
        /// </summary>
        public int GetSWUpdateStatus(out string CheckUpdate)
        {

            return parseXml("ISSOFTWAREUPDATE", "GeneralSettings", out CheckUpdate);
        }


        /// <summary>
        /// Unlike parseXml-based readers, this method checks the file step by step and returns a
        /// distinct code for each failure. It then loads every entry of one element kind into a
        /// dictionary keyed by name, so one call replaces several single lookups.
        /// </summary>
        public int GetSettingsValues(out Dictionary<string, string> settingsValue, bool IsModbusSetting, string Name0)
        {
            settingsValue = new Dictionary<string, string>();

            // Ensure the settings file path
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Appdata", "KoolProg", "SettingsValue.xml");

            // This checks the Appdata folder, the parent of the product folder. When Appdata
            // exists but the product folder does not, the result falls through to FILE_NOT_FOUND.
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetDirectoryName(filePath))))
                return (int)enErrorCode.DIRECTORY_NOT_FOUND; // directory not found

            if (!File.Exists(filePath))
                return (int)enErrorCode.FILE_NOT_FOUND; // file not found

            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Length == 0)
                return (int)enErrorCode.EMPTY_FILE; // empty file

            // IsValidSettingsFile reports malformed XML as an error code, so a broken file
            // returns INVALID_XML_FORMAT here.
            if (IsValidSettingsFile(filePath) != true.ToInt())
                return (int)enErrorCode.INVALID_XML_FORMAT; // Invalid XML format

            // Malformed XML has already been rejected above; this catch covers errors while
            // loading or querying, such as a file changed in between.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);

                string xpath = "Group/SettingsName";
                if (IsModbusSetting)
                {
                    // For Modbus settings, the element name depends on Name0. The two device names
                    // listed select the ModbusSettingsAKCC25Name entries, including PROTOCOL; any
                    // other value, including null, selects ModbusSettingsName.
                    xpath = (Name0 == "AK-CC25" || Name0 == "AK-CC55")
                        ? "Group/ModbusSettingsAKCC25Name"
                        : "Group/ModbusSettingsName";
                }

                // DocumentElement is null only for a document without a root. The null-conditional
                // operator sends that case to NO_SETTINGS_NODES.
                XmlNodeList nodes = xmlDoc.DocumentElement?.SelectNodes(xpath);
                if (nodes == null || nodes.Count == 0)
                    return NO_SETTINGS_NODES; // No settings entries

                foreach (XmlNode node in nodes)
                {
                    string name = node.Attributes?["name"]?.Value ?? string.Empty;
                    string value = node.Attributes?["value"]?.Value ?? string.Empty;

                    // Entries with a missing or empty name or value are skipped, and a repeated
                    // name keeps its last value. For example, the default ModbusSettingsName
                    // entries give six pairs, such as BAUDRATE -> 19200.
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                    {
                        settingsValue[name] = value;
                    }
                }

                return true.ToInt(); // Success
            }
            catch
            {
                return (int)enErrorCode.INVALID_XML_FORMAT; // Invalid XML format
            }
        }

        /// <summary>
        /// This method returns the temprature unit from the xml file.
        /// </summary>
        /// <param name="TemperatureUnit"></param>
        /// <returns>if this method successful return 1 otherweise error code</returns>
        public int GetTempratureUnit(out string TemperatureUnit)
        {
            int Status = false.ToInt();
            TemperatureUnit = string.Empty;
            // Failure becomes INVALID_TEMPERATURE_UNIT. The value is text such as '°C', as written
            // by CreateSettingsFile.
            Status = parseXml("UNITDISPLAY", "GeneralSettings", out TemperatureUnit);
            if (Status == true.ToInt())
                Status = true.ToInt();
            else
                Status = (int)enErrorCode.INVALID_TEMPERATURE_UNIT;
            return Status;
        }

        /// <summary>
        /// This method set the temparature unit from the xml file.
        /// </summary>
        /// <param name="TemparatureUnit"></param>
        /// <returns> if this method successful set the temparature unit return 1 otherwise return error code</returns>
        public int SetTempratureUnit(string TemparatureUnit)
        {
            int Status = false.ToInt();
            string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", "KoolProg");
            string FilePath = AppDataPath + @"\SettingsValue.xml";
            // This uses the same check ladder as SetDefaultLanguage, for the UNITDISPLAY entry; an
            // empty unit gives INVALID_TEMPERATURE_UNIT.
            if (!string.IsNullOrEmpty(TemparatureUnit))
            {

                XmlDocument XMLDoc = new XmlDocument();
                if (Directory.Exists(Path.GetDirectoryName(FilePath)))
                {

                    if (File.Exists(FilePath))
                    {
                        FileInfo FileInfo = new FileInfo(FilePath);
                        if (FileInfo.Length > 0)
                        {
                            XMLDoc.Load(FilePath);
                            XmlElement Root = XMLDoc.DocumentElement;
                            // The same path restriction applies: only a SettingsName directly
                            // inside a Group under the root is found, and a missing entry is
                            // reported as a format error.
                            XmlNode node = Root.SelectSingleNode("Group/SettingsName[@name='UNITDISPLAY']");
                            if (node != null)
                            {
                                node.Attributes["value"].Value = TemparatureUnit;
                                XMLDoc.Save(FilePath);
                                Status = true.ToInt();
                            }
                            else
                            {
                                Status = (int)enErrorCode.INVALID_XML_FORMAT;
                            }
                        }
                        else
                        {
                            Status = (int)enErrorCode.EMPTY_FILE;
                        }
                    }
                    else
                    {
                        Status = (int)enErrorCode.FILE_NOT_FOUND;
                    }

                }
                else
                {
                    Status = (int)enErrorCode.DIRECTORY_NOT_FOUND;
                }
            }
            else

                Status = (int)enErrorCode.INVALID_TEMPERATURE_UNIT;
            return Status;

        }

        /// <summary>
        /// This method returns the refresh interval value from the xml file.
        /// </summary>
        /// <param name="TimeoutInterval"></param>
        /// <returns> if this method successful refresh interval value return 1 otherwise return error code</returns>
        public int GetRefreshInterval(out string TimeoutInterval)
        {
            int Status = false.ToInt();
            TimeoutInterval = string.Empty;
            // REFRESHINTERVAL is returned as stored text, '30' by default, and failure becomes
            // INVALID_REFRESH_INTERVAL.
            Status = parseXml("REFRESHINTERVAL", "GeneralSettings", out TimeoutInterval);
            if (Status == true.ToInt())
                Status = true.ToInt();
            else
                Status = (int)enErrorCode.INVALID_REFRESH_INTERVAL;
            return Status;
        }

        /// <summary>
        /// This method returns the Settings values from settings.xml
        /// </summary>
        /// <param name="SettingName">SettingName for which we need the value</param>
        /// <returns>Value for the corresponding SettingName</returns>
        public string GetValue(string SettingName)
        {
            // Throws instead of returning a code when the entry is missing or the file is absent
            // or empty; malformed XML surfaces as the XmlException from parseXml. The group
            // argument does not narrow the search, so any SettingsName entry can be read.
            string Value = "";
            if (parseXml(SettingName, "GeneralSettings", out Value) == true.ToInt())
            {
                return Value;

            }
            else
            {
                throw new Exception("Setting " + SettingName + "not found");
            }

        }

        /// <summary>
        /// This method returns the information about software password protection is enabled or not
        /// </summary>
        /// <param name="ISPwdProtected"></param>
        /// <returns>if this method successful return 1 otherwise return error code</returns>
        public int GetPasswordProtectionStatus(out bool ISPwdProtected)
        {
            ISPwdProtected = false;
            string status = string.Empty;
            // The comparison is exact and case-sensitive, so only 'TRUE' enables protection;
            // 'true' or 'FALSE' leaves ISPwdProtected false. The returned status only reflects
            // whether the entry was found.
            int Status = parseXml("ENABLEPASSWORDPROTECTION", "GeneralSettings", out status);

            if (Status == true.ToInt() && status == "TRUE")
            {
                ISPwdProtected = true;
            }
            return Status;
        }

        /// <summary>
        /// This method returns the open cdf file  location 
        /// </summary>
        /// <param name="OpenCDFLocation"></param>
        /// <returns> if this method successful return 1 otherwise return error code </returns>
        public int GetOpenCDFLocation(out string OpenCDFLocation)
        {
            OpenCDFLocation = string.Empty;
            // Returns parseXml's result unchanged; the default value is the same folder as the
            // other path entries.
            return parseXml("OPENCDFFILEPATH", "GeneralSettings", out OpenCDFLocation);
        }

        /// <summary>
        /// This method return the open file location 
        /// </summary>
        /// <param name="OpenFileLocation"></param>
        /// <returns>if this method successful return 1 otherwise return error code</returns>
        public int GetOpenFileLocation(out string OpenFileLocation)
        {
            OpenFileLocation = string.Empty;
            // This is the same lookup for the OPENFILEPATH entry; OpenFileLocation stays empty
            // when the entry is missing.
            return parseXml("OPENFILEPATH", "GeneralSettings", out OpenFileLocation);
        }
    }
}
