/*
 * Identifies a controller from a saved configuration file and looks up its entries in the
 * ProductConfig.xml catalog. GetProductInfo reads .cbk archives (an extracted JSON backup), .dpf
 * and .erc delimited text, or XML, and produces Name0–Name5 strings that drive the later catalog
 * lookups. Init must run first: it loads the catalog into mXMLRoot and sets mXmlLabelLower, the
 * case-insensitive Label predicate that most XPath strings are built from. Other methods reload
 * the file on each call, and some of them replace mXMLRoot with their copy. GetProductDatabase and
 * SetName345 store the matched identity in mName3–mName5 for one GetProductConfigInfo overload.
 * Results are int codes: 1 for success, 0 for no match and negative values for failures.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Dorrevia.Utility;
using Dorrevia.Framework;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Linq;
using System.Xml.XPath;
using System.Globalization;
using static Dorrevia.Framework.AKCCBackup;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO.Compression;
using System.Xml.Serialization;

namespace Dorrevia.Core
{
	/// <summary>
	/// One instance holds the loaded catalog plus the last matched code number, SW and PV version.
	/// Call order therefore matters: Init, then the reads and matches, then the queries that depend
	/// on the stored state.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ProductConfig : IProductConfig
	{
		/// <summary>
		/// Members are matched by name against the first six non-space characters of a device
		/// variant string in GetHigherOrderNumberAndName0ByVariant. NO_DEVICE is the result
		/// whenever that parse fails.
		/// </summary>
		public enum ControllerType
		{
			NO_DEVICE = 0,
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
			EKC224 = 15,
		}

		private LogFile mLogFile;
		/// <summary>
		/// Catalog document loaded by Init and reloaded by GetERCName2andName4. UnInit sets it to
		/// null, after which GetProductConfigInfos throws and returns -17.
		/// </summary>
		private XmlDocument mXMLDocument;
		/// <summary>
		/// Root element that several queries search without reloading the file. Init,
		/// UpdateName345, GetERCName2andName4 and the five-argument GetProductConfigInfo each
		/// reassign it, so it always reflects whichever of them ran last.
		/// </summary>
		private XmlElement mXMLRoot;
		/// <summary>
		/// Code number, SW version and PV version of the last database match. GetProductDatabase
		/// (in its EKE-100/110 and default branches), checkCodeNumberAndAssignDB and SetName345
		/// write them, and the GetProductConfigInfo overload that takes a single Name2 reads them.
		/// </summary>
		private string mName3 = string.Empty;
		private string mName4 = string.Empty;
		private string mName5 = string.Empty;
		/// <summary>
		/// Set by GetProductsNamesList. While it is true, GetPVVersionList and GetPVVersion also
		/// accept DATABASE entries whose Default attribute is "NO".
		/// </summary>
		private bool mIsDefault;
		private string mXmlLabelLower = string.Empty;
		/// <summary>
		/// Path of the SETTINGS.BCK file for the last .cbk read. It is either set by ParseCBKFile
		/// or rebuilt from an already extracted BCKFILE folder.
		/// </summary>
		string mBCKFileName = string.Empty;
		/// <summary>
		/// Backup content from the last successful .cbk deserialization; its Header supplies the
		/// product fields.
		/// </summary>
		private BackupData objBCKFileParser { get; set; }
		private ExtractCBK mExtractCBK;

		public ProductConfig()
		{
			mLogFile = new LogFile();
			mExtractCBK = new ExtractCBK();
		}

        /// <summary>
        /// Reads Name0 (family), Name1 and Name2 from a .cbk backup or an XML product file. Returns
        /// 1 on success, -4 for an empty path, -11 for a missing file, -12 for an empty XML file,
        /// -17 when the XML cannot be read and -1 when the backup JSON fails to parse. It returns 0
        /// when no SETTINGS.BCK could be produced.
        /// </summary>
        public int GetProductInfo(ref string Name0, ref string Name1, ref string Name2, string ConfigFilePath)
        {
            int retVal = 0;

            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                if (File.Exists(ConfigFilePath))
                {
                    // A case-sensitive substring test, so ".cbk" anywhere in the path selects this
                    // branch. A file named with ".CBK" goes to the XML branch instead.
                    if (ConfigFilePath.Contains(".cbk"))
                    {
                        string fileName = Path.GetFileNameWithoutExtension(ConfigFilePath);
                        string dirPath = Path.GetDirectoryName(ConfigFilePath);

                        if (!Directory.Exists(dirPath + "\\BCKFILE\\" + fileName))
                        {
                            string objFileName;
                            string xmlFileName;

                            mExtractCBK.ParseCBKFile(ConfigFilePath, out mBCKFileName, out objFileName, out xmlFileName);
                        }
                        else
                        {
                            mBCKFileName = dirPath + "\\BCKFILE\\" + fileName + "\\SETTINGS.BCK";
                        }


                        // If extraction produced no file, retVal stays 0 and the name arguments
                        // keep their incoming values.
                        if (File.Exists(mBCKFileName))
                        {
                            if (!string.IsNullOrEmpty(mBCKFileName))
                            {
                                using (StreamReader objFileReader = new StreamReader(mBCKFileName))
                                {
                                    try
                                    {
                                        // The text is parsed into a JObject first, so malformed
                                        // JSON throws here. That exception is caught and turned
                                        // into -1 before any name is assigned.
                                        JObject jObject = JObject.Parse(objFileReader.ReadToEnd());
                                        objBCKFileParser = JsonConvert.DeserializeObject<BackupData>(jObject.ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Console.WriteLine(ex.Message);
                                        retVal = -1;
                                        return retVal;
                                    }
                                }

                                // In this overload the family is the fixed AK-CC55 string for
                                // every backup. The Description is used only as Name1.
                                Header obj = objBCKFileParser.Header;
                                Name0 = "AK-CC55";
                                Name1 = obj.Description.Trim();

                                // SWVersion is an integer in hundredths. 105 gives "1" and then
                                // "1.05", because a one-digit major part gets a zero-padded
                                // two-digit minor. 1234 gives "12" and then "12.34".
                                int SWVersion = obj.SWVersion;
                                Name2 = (SWVersion / 100).ToString();
                                if (Name2.Length == 1)
                                {
                                    Name2 = Name2 + "." + (SWVersion % 100).ToString("00");
                                }
                                else
                                {
                                    Name2 = Name2 + "." + (SWVersion % 100).ToString();
                                }
                                retVal = 1;
                            }
                        }
                    }
                    else
                    {
                        // Any other extension is read as an XML product description.
                        FileInfo fInfo = new FileInfo(ConfigFilePath);
                        if (fInfo.Length > 0)
                        {
                            try
                            {
                                // Setting XmlResolver to null stops the reader from fetching
                                // external DTDs or entities while it loads the file.
                                XmlTextReader objXMLReader = new XmlTextReader(ConfigFilePath);
                                objXMLReader.XmlResolver = null;
                                XmlDocument objXMLDocument = new XmlDocument();
                                objXMLDocument.Load(objXMLReader);
                                objXMLReader.Close();

                                XmlElement elemGlobal = objXMLDocument.DocumentElement;
                                // The root must have Name2, Name1 and Name0 children. A missing
                                // one makes SelectSingleNode return null, the InnerText access
                                // throws, and the catch returns -17.
                                XmlNode obj = elemGlobal.SelectSingleNode("Name2");
                                Name2 = obj.InnerText;
                                obj = elemGlobal.SelectSingleNode("Name1");
                                Name1 = obj.InnerText;
                                obj = elemGlobal.SelectSingleNode("Name0");
                                Name0 = obj.InnerText;
                                // For this family a dotted Name2 is mapped through
                                // PVVersionMapping.xml by GetPVNumber. If no mapping is found,
                                // Name2 is left as read, and retVal is still set to 1 afterwards.
                                if (Name0.ToUpper() == "EKE1X")
                                {
                                    if (Name2.Contains("."))
                                    {
                                        string correctName2 = string.Empty;
                                        retVal = GetPVNumber(Name1, Name2, out correctName2);
                                        if (retVal == 1)
                                        {
                                            Name2 = correctName2;
                                        }
                                    }
                                }
                                retVal = 1;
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
                    }
                }
                else
                {
                    retVal = -11;
                }
            }
            else
            {
                retVal = -4;
            }

            return retVal;
        }

        private int getCBKInfo(ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5, string ConfigFilePath)
        {
            int retVal = 0;

            string fileName = Path.GetFileNameWithoutExtension(ConfigFilePath);
            string dirPath = Path.GetDirectoryName(ConfigFilePath);

            string zipPath = dirPath + "\\" + fileName + ".zip";
            if (File.Exists(zipPath))
            {

                File.SetAttributes(zipPath, FileAttributes.Normal);
                File.Delete(zipPath);
            }

            // Unlike the three-argument GetProductInfo, this tests for the BCK file itself rather
            // than the folder, so a folder without SETTINGS.BCK triggers a new extraction.
            if (!File.Exists(dirPath + "\\BCKFILE\\" + fileName + "\\SETTINGS.BCK"))
            {
                string objFileName;
                string xmlFileName;
                retVal = mExtractCBK.ParseCBKFile(ConfigFilePath, out mBCKFileName, out objFileName, out xmlFileName);
            }
            else
            {
                mBCKFileName = dirPath + "\\BCKFILE\\" + fileName + "\\SETTINGS.BCK";
            }


            if (File.Exists(mBCKFileName))
            {
                if (!string.IsNullOrEmpty(mBCKFileName))
                {
                    using (StreamReader objFileReader = new StreamReader(mBCKFileName))
                    {
                        try
                        {
                            JObject jObject = JObject.Parse(objFileReader.ReadToEnd());
                            objBCKFileParser = JsonConvert.DeserializeObject<BackupData>(jObject.ToString());
                            // A backup without a header or with no parameters is rejected with -1,
                            // the same code as a parse failure.
                            if (objBCKFileParser == null || objBCKFileParser.Header == null || objBCKFileParser.Parameters == null || objBCKFileParser.Parameters.Count == 0)
                            {
                                retVal = -1;
                                return retVal;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message);
                            retVal = -1;
                            return retVal;
                        }
                    }

                    Header obj = objBCKFileParser.Header;
                    // The family is chosen from the Description: text containing "AK-CC25" selects
                    // that family, and any other text selects AK-CC55.
                    if (obj.Description.Contains("AK-CC25"))
                    {
                        Name0 = "AK-CC25";
                    }
                    else
                    {
                        Name0 = "AK-CC55";
                    }

                    // Name1 here is the numeric application ID as text, not the description used
                    // by the three-argument overload.
                    Name1 = obj.ApplicationID.ToString();

                    int SWVersion = obj.SWVersion;

                    // Single-digit versions are taken as whole major versions and scaled by 100,
                    // so 2 becomes 200 and finally "2.00". Two-digit values are left as they are,
                    // so 45 gives "0.45".
                    if (SWVersion.ToString().Length < 3)
                    {
                        if (SWVersion.ToString().Length == 1)
                        {
                            SWVersion = SWVersion * 100;
                        }
                        else if (SWVersion.ToString().Length == 0)
                        {
                            SWVersion = 0;
                        }
                    }

                    Name2 = (SWVersion / 100).ToString();
                    if (Name2.Length == 1)
                    {
                        Name2 = Name2 + "." + (SWVersion % 100).ToString("00");
                    }
                    else
                    {
                        Name2 = Name2 + "." + (SWVersion % 100).ToString();
                    }

                    // The code number is trimmed. Name4 and Name5 are cleared because the backup
                    // header supplies neither.
                    Name3 = obj.CodeNumber.Trim();
                    Name4 = "";
                    Name5 = "";
                    retVal = 1;
                }
            }

            return retVal;
        }
        /// <summary>
        /// Reads a semicolon-separated .dpf file and takes the second field of its sixth, fifth and
        /// third lines as Name1, Name2 and Name3. A file with fewer than six lines, or one of those
        /// lines without a ';', throws IndexOutOfRangeException to the caller. It returns 0 for a
        /// missing or empty file.
        /// </summary>
        private int getDPFFileInfo(ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5, string ConfigFilePath)
        {
            int retVal = 0;
            if (File.Exists(ConfigFilePath))
            {
                FileInfo fInfo = new FileInfo(ConfigFilePath);
                if (fInfo.Length > 0)
                {
                    string[] lines = File.ReadAllLines(ConfigFilePath);
                    if (lines.Length > 0)
                    {
                        Name0 = "ETC1Hx";
                        Name1 = lines[5].Split(';')[1].ToString();
                        Name2 = lines[4].Split(';')[1].ToString();
                        Name3 = lines[2].Split(';')[1].ToString();
                        Name4 = "";
                        Name5 = "";
                        retVal = 1;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Parses the comma-separated fourth line of an .erc file. The part after ':' on the third
        /// line is the code number suffix. More than four fields is the full layout with an
        /// explicit family. Exactly three fields is a shorter layout whose family is inferred from
        /// the model name. Any other count returns -17.
        /// </summary>
        private int readInfoFromERCFile(string[] lines, ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5)
        {
            string[] data = lines[3].Split(new char[1] { ',' });
            if (data.Length > 4)
            {
                Name0 = data[1].ToString();
                Name1 = data[2].ToString();
                if (Name0 == "EKC22x")
                {
                    Name2 = data[3].ToString();
                    // For this family the code number gets the 084B prefix and Name2 keeps the
                    // fourth field. Other families get the 080G prefix on both Name2 and Name3.
                    Name3 = "084B" + lines[2].Split(new char[1] { ':' })[1].ToString();
                }
                else
                {
                    Name2 = "080G" + lines[2].Split(new char[1] { ':' })[1].ToString();
                    Name3 = "080G" + lines[2].Split(new char[1] { ':' })[1].ToString();
                }
                Name4 = data[3].ToString();
                Name5 = data[4].ToString();
                return 1;
            }
            else if (data.Length == 3)
            {
                // Three-field layout. For example, a fourth line "x,ERC112C,1.20" with third line
                // "Code:3217" gives Name0 "ERC11x", Name1 "ERC112C", Name3 "080G3217" and Name4
                // "1.20".
                if (data[1].ToString().Contains("EKC"))
                {
                    Name0 = "EKC22x";
                    Name1 = data[1].ToString();
                    Name2 = data[2].ToString();
                    Name3 = "084B" + lines[2].Split(new char[1] { ':' })[1].ToString();
                    Name4 = data[2].ToString();
                    Name5 = "Not Used";
                }
                else
                {
                    Name1 = data[1].ToString();
                    Name0 = Name1.Contains("ERC2") ? "ERC21x" : "ERC11x";
                    Name2 = "080G" + lines[2].Split(new char[1] { ':' })[1].ToString();
                    Name3 = "080G" + lines[2].Split(new char[1] { ':' })[1].ToString();
                    Name4 = data[2].ToString();
                    // The three-field ERC layout carries no PV version, so Name5 is filled from
                    // the catalog. It takes the first DATABASE whose Name3 contains the code
                    // prefix and whose Name4 contains the SW version.
                    UpdateName345(Name0, Name1, Name2, ref Name3, ref Name4, ref Name5);
                }
                return 1;
            }
            else
            {
                return -17;
            }
        }
        /// <summary>
        /// Returns 0 for a missing or empty file. Otherwise it returns readInfoFromERCFile's code,
        /// and reading the file may throw to the caller.
        /// </summary>
        private int getERCFileInfo(ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5, string ConfigFilePath)
        {
            int retVal = 0;
            if (File.Exists(ConfigFilePath))
            {
                FileInfo fInfo = new FileInfo(ConfigFilePath);
                if (fInfo.Length > 0)
                {
                    string[] lines = File.ReadAllLines(ConfigFilePath);
                    retVal = readInfoFromERCFile(lines, ref Name0, ref Name1, ref Name2, ref Name3, ref Name4, ref Name5);
                }
            }

            return retVal;
        }

        /// <summary>
        /// When either Name4 or Name5 holds the "Not Used"/"NotUsed" placeholder (in any case),
        /// both are cleared and refilled from the catalog. With Name4 empty, UpdateName345 copies
        /// Name4 and Name5 from the first DATABASE matching the code prefix. For the ERC21x family,
        /// Name2 then takes the found PV version.
        /// </summary>
        private void checkERCFileInfo(ref string name0, ref string name1, ref string name2, ref string name3, ref string name4, ref string name5)
        {
            if (name4.ToLower() == "Not Used".ToLower() || name5.ToLower() == "Not Used".ToLower()
                || name4.ToLower() == "NotUsed".ToLower() || name5.ToLower() == "NotUsed".ToLower())
            {
                name4 = string.Empty;
                name5 = string.Empty;
                UpdateName345(name0, name1, name2, ref name3, ref name4, ref name5);
                if (name0.ToUpper() == "ERC21X")
                {
                    name2 = name5;
                }
            }
        }
        /// <summary>
        /// Full identity read, dispatching on the exact lower-case extension: ".cbk", ".dpf" and
        /// ".erc" have their own readers, and anything else is parsed as XML. It uses the same
        /// outer codes as the three-argument overload. Exceptions from the .dpf and .erc readers
        /// are not caught here.
        /// </summary>
        public int GetProductInfo(ref string Name0, ref string Name1, ref string Name2, ref string Name3, ref string Name4, ref string Name5, string ConfigFilePath)
        {
            int retVal = 0;

            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                if (File.Exists(ConfigFilePath))
                {
                    string fileExtn = Path.GetExtension(ConfigFilePath);

                    if(fileExtn == ".cbk")
                    {
                        retVal = getCBKInfo(ref Name0, ref Name1, ref Name2, ref Name3, ref Name4, ref Name5, ConfigFilePath);
                    }
                    else if (fileExtn == ".dpf")
                    {
                        retVal = getDPFFileInfo(ref Name0, ref Name1, ref Name2, ref Name3, ref Name4, ref Name5, ConfigFilePath);
                    }
                    else if (fileExtn == ".erc")
                    {
                        retVal = getERCFileInfo(ref Name0, ref Name1, ref Name2, ref Name3, ref Name4, ref Name5, ConfigFilePath);
                        // Runs even when the .erc read failed. It only changes values that hold
                        // the "Not Used" placeholder.
                        checkERCFileInfo(ref Name0, ref Name1, ref Name2, ref Name3, ref Name4, ref Name5);
                    }
                    else
                    {
                        FileInfo fInfo = new FileInfo(ConfigFilePath);
                        if (fInfo.Length > 0)
                        {
                            try
                            {
                                XmlTextReader objXMLReader = new XmlTextReader(ConfigFilePath);
                                objXMLReader.XmlResolver = null;
                                XmlDocument objXMLDocument = new XmlDocument();
                                objXMLDocument.Load(objXMLReader);
                                objXMLReader.Close();

                                XmlElement elemGlobal = objXMLDocument.DocumentElement;
                                XmlNode obj = elemGlobal.SelectSingleNode("Name2");
                                Name2 = obj.InnerText;
                                obj = elemGlobal.SelectSingleNode("Name1");
                                Name1 = obj.InnerText;
                                obj = elemGlobal.SelectSingleNode("Name0");
                                Name0 = obj.InnerText;
                                // For this family a dotted Name2 is converted through GetPVNumber,
                                // and GetPVNumber's code is returned. The else-if chain then skips
                                // ProductSpecificInfo, so Name3–Name5 keep their incoming values.
                                if (Name0.ToUpper() == "EKE1X" && Name2.Contains("."))
                                {
                                    string correctName2 = string.Empty;
                                    retVal = GetPVNumber(Name1, Name2, out correctName2);
                                    if (retVal == 1)
                                    {
                                        Name2 = correctName2;
                                    }
                                }
                                else if (Name0.ToUpper() == "ERC11X" || Name0.ToUpper() == "EET" || Name0.ToUpper() == "ERC21X" ||
                                    Name0.ToUpper() == "EKF" || Name0.ToUpper() == "EIM" || Name0.ToUpper() == "EKE-100" ||
                                    Name0.ToUpper() == "EKE-110" || Name0 == "EKC22x")
                                {
                                    // For these families CodeNumber, SWVersion and PVVersion come
                                    // from ProductSpecificInfo. If one of those children is
                                    // missing, the indexer returns null and InnerText throws. The
                                    // inner catch then falls back to UpdateName345 and returns its
                                    // code. Without ProductSpecificInfo at all, retVal stays 0.
                                    XmlNode productSpecificInfo = objXMLDocument.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                                    if (productSpecificInfo != null)
                                    {
                                        try
                                        {
                                            Name3 = productSpecificInfo["CodeNumber"].InnerText != null ? productSpecificInfo["CodeNumber"].InnerText : "0000";
                                            // With at least three children the PV version is taken
                                            // directly. With fewer, Name5 is looked up in the
                                            // catalog from the code number and SW version.
                                            if (productSpecificInfo.ChildNodes.Count >= 3)
                                            {                                         
                                                Name4 = productSpecificInfo["SWVersion"].InnerText != null ? productSpecificInfo["SWVersion"].InnerText : "0.00";
                                                Name5 = productSpecificInfo["PVVersion"].InnerText != null ? productSpecificInfo["PVVersion"].InnerText : "00";
                                            }
                                            else
                                            {
                                                Name4 = productSpecificInfo["SWVersion"].InnerText != null ? productSpecificInfo["SWVersion"].InnerText : "0.00";
                                                retVal = UpdateName345(Name0, Name1, Name2, ref Name3, ref Name4, ref Name5);
                                            }

                                            // An empty PVVersion element also triggers the catalog
                                            // lookup.
                                            if (string.IsNullOrEmpty(Name5))
                                            {
                                                retVal = UpdateName345(Name0, Name1, Name2, ref Name3, ref Name4, ref Name5);
                                            }
                                            // On this path success is reported even when
                                            // UpdateName345 found nothing.
                                            retVal = 1;
                                        }
                                        catch
                                        {
                                            retVal = UpdateName345(Name0, Name1, Name2, ref Name3, ref Name4, ref Name5);
                                        }
                                    }
                                }
                                else if (Name0.ToUpper() == "AK-CC55" || Name0.ToUpper() == "AK-CC25")
                                {
                                    XmlNode productSpecificInfo = objXMLDocument.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                                    if (productSpecificInfo != null)
                                    {
                                        // The AK-CC families read the first two children by
                                        // position, whatever their element names are. A missing
                                        // child throws and the outer catch returns -17. Name5 is
                                        // not touched.
                                        Name3 = productSpecificInfo.ChildNodes[0].InnerText;
                                        Name4 = productSpecificInfo.ChildNodes[1].InnerText;
                                        retVal = 1;
                                    }
                                }
                                else if (Name0.ToUpper() == "EKE1X")
                                {
                                    XmlNode productSpecificInfo = objXMLDocument.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                                    if (productSpecificInfo != null)
                                    {
                                        Name3 = productSpecificInfo["CodeNumber"].InnerText;
                                        // The family without a dotted Name2 stores the placeholder
                                        // as SW version and takes the PV version from the second
                                        // child.
                                        Name4 = "Not Used";
                                        Name5 = productSpecificInfo.ChildNodes[1].InnerText;
                                        retVal = 1;
                                    }
                                }
                                else
                                {
                                    // All remaining families succeed even without
                                    // ProductSpecificInfo. Name3 keeps its incoming value unless a
                                    // CodeNumber exists, and Name4 and Name5 become placeholders.
                                    XmlNode productSpecificInfo = objXMLDocument.DocumentElement.SelectSingleNode("ProductSpecificInfo");
                                    if (productSpecificInfo != null && productSpecificInfo["CodeNumber"] != null)
                                    {
                                        Name3 = productSpecificInfo["CodeNumber"].InnerText;
                                    }
                                    Name4 = "Not Used";
                                    Name5 = "Not Used";
                                    retVal = 1;
                                }
                            }
                            catch (Exception)
                            {
                                retVal = -17;
                            }
                        }
                        else
                        {
                            retVal = -12;
                        }
                    }
                }
                else
                {
                    retVal = -11;
                }
            }
            else
            {
                retVal = -4;
            }

            return retVal;
        }

        /// <summary>
        /// Fills a missing SW or PV version from the catalog. It needs Name0, Name1 and Name3, and
        /// Name3 must be at least eight characters long or Substring throws and -17 is returned. It
        /// reloads ProductConfig.xml from disk and makes that copy the new mXMLRoot. A load failure
        /// happens outside the try and reaches the caller.
        /// </summary>
        public int UpdateName345(string Name0, string Name1, string Name2, ref string Name3, ref string Name4, ref string Name5)
        {
            int val = 0;
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3))
            {
                XmlDocument xDoc = new XmlDocument();
                string path = Constants.AppDataPath + "\\ProductConfig.xml";
                xDoc.Load(path);
                XmlElement elem = xDoc.DocumentElement;
                mXMLRoot = elem;
                try
                {
                    // Example: Name0 "ERC11x" and Name1 "ERC112C" give
                    // PRODUCT[@NAME0='ERC11x']/DATABASES/DATABASE[translate(@Label,...)=
                    // 'erc112c']. NAME0 is matched exactly, while Label ignores case.
                    string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
                    XmlNodeList objList = mXMLRoot.SelectNodes(xPath);
                    if (objList.Count > 0)
                    {
                        foreach (XmlNode xNode in objList)
                        {
                            // An empty or "0.00" SW version means both Name4 and Name5 are copied
                            // from the first entry whose Name3 contains the first eight characters
                            // of the code number. For example, "080G3217XXXX" is matched on
                            // "080G3217".
                            if (string.IsNullOrEmpty(Name4) || Name4 == "0.00")
                            {
                                if (xNode.Attributes["Name3"].Value.IndexOf(Name3.Substring(0, 8)) != -1)
                                {
                                    Name4 = xNode.Attributes["Name4"].Value;
                                    Name5 = xNode.Attributes["Name5"].Value;

                                    val = 1;
                                    break;
                                }
                            }
                            else
                            {
                                // With a known SW version, only an empty Name5 is filled. The
                                // entry must match the code prefix and have a Name4 that contains
                                // the given version. If Name4 and Name5 are both already set,
                                // nothing changes and 0 is returned.
                                if (string.IsNullOrEmpty(Name5))
                                {
                                    if (xNode.Attributes["Name3"].Value.IndexOf(Name3.Substring(0, 8)) != -1 && xNode.Attributes["Name4"].Value.IndexOf(Name4) != -1)
                                    {
                                        Name5 = xNode.Attributes["Name5"].Value;
                                        val = 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    val = -17;
                }
            }
            return val;
        }

        /// <summary>
        /// Returns one attribute of the TagName entry whose NAME equals attributeName exactly. The
        /// container tag is TagName plus "S", so "DATABASE" searches DATABASES/DATABASE. It returns
        /// 0 with an empty value when there is no such entry, and -17 with null when the attribute
        /// is missing. It also replaces mXMLRoot with its freshly loaded copy.
        /// </summary>
        public int GetProductConfigInfo(string Name0, string TagName, string attributeName, string Value, out string attributeValue)
        {
            int retVal = 0;
            attributeValue = string.Empty;

            try
            {
                XmlDocument xDoc = new XmlDocument();
                string path = Constants.AppDataPath + "\\ProductConfig.xml";
                xDoc.Load(path);
                XmlElement elem = xDoc.DocumentElement;
                XmlNode objList;
                string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName + "[@NAME='" + attributeName + "']";
                objList = elem.SelectSingleNode(xPath);
                mXMLRoot = elem;
                if (objList != null)
                {
                    attributeValue = objList.Attributes[Value].Value;
                    retVal = 1;
                }
                else
                {
                    attributeValue = string.Empty;
                    retVal = 0;
                }
            }
            catch
            {
                attributeValue = null;
                retVal = -17;
            }

            return retVal;
        }

        /// <summary>
        /// Queries the in-memory mXMLRoot, so Init or a reloading method must have run first. The
        /// Label is matched case-insensitively in XPath. For the four listed families the first
        /// entry whose Name2 equals the argument wins. Other families need an exact-case Label and
        /// Name2 "0".
        /// </summary>
        public int GetProductConfigInfo(string Name0, string TagName, string attributeName, string Name2, string FWVersion, string Value, out string attributeValue)
        {
            int retVal = 0;
            attributeValue = string.Empty;

            try
            {
                XmlNodeList objList;
                string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName + mXmlLabelLower + attributeName.ToLower() + "']";
                objList = mXMLRoot.SelectNodes(xPath);
                if (objList != null)
                {
                    foreach (XmlNode xNode in objList)
                    {
                        if (Name0.ToUpper() == "ETC1HX" || Name0.ToUpper() == "EKE1X" || Name0.ToUpper() == "ERC21X" ||
                            Name0.ToUpper() == "EKF")
                        {
                            if (xNode.Attributes["Name2"].Value == Name2)
                            {
                                attributeValue = xNode.Attributes[Value].Value;
                                retVal = 1;
                                break;
                            }
                        }
                        else if (xNode.Attributes["Label"].Value == attributeName && xNode.Attributes["Name2"].Value == "0" && xNode.Attributes["Name4"].Value.Contains(FWVersion))
                        {

                            attributeValue = xNode.Attributes[Value].Value;
                            retVal = 1;
                            break;
                        }
                        else if (xNode.Attributes["Label"].Value == attributeName && xNode.Attributes["Name2"].Value == "0")
                        {
                            attributeValue = xNode.Attributes[Value].Value;
                            retVal = 1;
                            break;
                        }
                    }
                }
                else
                {
                    attributeValue = string.Empty;
                    retVal = -15;
                }
            }
            catch
            {
                attributeValue = null;
                retVal = -17;
            }

            return retVal;
        }

        /// <summary>
        /// Like the other GetProductConfigInfo overloads, but matching on family-specific fields
        /// and reloading the catalog on each call. If the catalog folder or file is missing or
        /// empty, it returns 0 with an empty value.
        /// </summary>
        public int GetProductConfigInfo(string Name0, string TagName, string attributeName, string Name2, string Name3, string Name4, string Value, out string attributeValue)
        {
            int retVal = 0;
            attributeValue = string.Empty;

            try
            {
                XmlNodeList objList;
                XmlDocument xDoc = new XmlDocument();
                string path = Constants.AppDataPath + "\\ProductConfig.xml";
                if (Directory.Exists(Path.GetDirectoryName(path)))
                {
                    if (File.Exists(path))
                    {
                        FileInfo fInfo = new FileInfo(path);
                        if (fInfo.Length > 0)
                        {
                            xDoc.Load(path);
                            XmlElement elem = xDoc.DocumentElement;
                            string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName + mXmlLabelLower + attributeName.ToLower() + "']";
                            objList = elem.SelectNodes(xPath);
                            if (objList != null)
                            {
                                foreach (XmlNode xNode in objList)
                                {
                                    // ETC1HX matches when the entry's Name2 contains the trimmed
                                    // Name2. The families in the next branch match when Name3
                                    // contains the whole trimmed code number.
                                    if (Name0.ToUpper() == "ETC1HX" && (xNode.Attributes["Name2"].Value.Contains(Name2.Trim())))
                                    {
                                        attributeValue = xNode.Attributes[Value].Value;
                                        retVal = 1;
                                        break;
                                    }
                                    else if (Name0.ToUpper() == "EKE1X" || Name0.ToUpper() == "ERC21X" ||
                                        Name0.ToUpper() == "EKF" || Name0.ToUpper() == "EIM" ||
                                        Name0.ToUpper() == "EKE-100" || Name0.ToUpper() == "EKE-110" ||
                                        Name0 == "EKC22x")
                                    {
                                        if (xNode.Attributes["Name3"].Value.Contains(Name3.Trim()))
                                        {
                                            attributeValue = xNode.Attributes[Value].Value;
                                            retVal = 1;
                                            break;
                                        }
                                    }
                                    else if (Name0.ToUpper() == "AK-CC55" || Name0.ToUpper() == "AK-CC25")
                                    {
                                        // The AK-CC families search every TagName element in the
                                        // document, not just the Label-filtered list. They first
                                        // want an exact Name2, then a Name2 that starts with the
                                        // argument minus its last character. For example, "1.05"
                                        // falls back to prefix "1.0". Both searches also need the
                                        // first eight characters of Name3.
                                        XmlNode node = elem.SelectSingleNode("//" + TagName + "[@Name2='" + Name2.Trim() + "' and contains(@Name3,'" + Name3.Substring(0, 8) + "')]");
                                        if (node == null)
                                        {
                                            node = elem.SelectSingleNode("//" + TagName + "[starts-with(@Name2,'" + Name2.Trim().Substring(0, Name2.Trim().Length - 1) + "') and contains(@Name3,'" + Name3.Substring(0, 8) + "')]");
                                        }
                                        if (node != null)
                                        {
                                            attributeValue = node.Attributes[Value].Value;
                                            retVal = 1;
                                        }
                                    }
                                    else if (Name0.ToUpper() == "ETC1HX")
                                    {
                                        attributeValue = xNode.Attributes[Value].Value;
                                        retVal = 1;
                                        break;
                                    }
                                    else if (xNode.Attributes["Label"].Value == attributeName && xNode.Attributes["Name3"].Value.Contains(Name2) &&
                                        xNode.Attributes["Name4"].Value.ToString() == Name4)
                                    {
                                        attributeValue = xNode.Attributes[Value].Value;
                                        retVal = 1;
                                        break;
                                    }
                                }
                                // When nothing matched and a StatusInfo file name was requested,
                                // one is built from the model. ERC11x appends "M_StatusInfo.xml",
                                // so "ERC112C" gives "ERC112CM_StatusInfo.xml", with "ERC112D VSC"
                                // mapped to "ERC112DM_StatusInfo.xml". EET and ERC21x append
                                // "_StatusInfo.xml".
                                if (retVal != 1)
                                {
                                    if (Name0.ToUpper() == "ERC11X")
                                    {
                                        if (Value == "StatusInfo")
                                        {
                                            if (attributeName != "ERC112D VSC")
                                                attributeValue = attributeName + "M_StatusInfo.xml";
                                            else
                                                attributeValue = "ERC112DM_StatusInfo.xml";
                                            retVal = 1;
                                        }
                                    }
                                    else if (Name0.ToUpper() == "EET" || Name0.ToUpper() == "ERC21X")
                                    {
                                        if (Value == "StatusInfo")
                                        {
                                            attributeValue = attributeName + "_StatusInfo.xml";
                                            retVal = 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                attributeValue = string.Empty;
                                retVal = -15;
                            }
                        }
                    }
                }
            }
            catch
            {
                attributeValue = null;
                retVal = -17;
            }

            return retVal;
        }

        /// <summary>
        /// Searches mXMLRoot without reloading. The listed families match on exact Name2. Other
        /// families use the identity stored in mName3–mName5 by an earlier GetProductDatabase,
        /// checkCodeNumberAndAssignDB or SetName345 call. If that state is empty, only the fallback
        /// below can succeed.
        /// </summary>
        public int GetProductConfigInfo(string Name0, string TagName, string attributeName, string Name2, string Value, out string attributeValue)
        {
            int retVal = 0;
            attributeValue = string.Empty;

            try
            {
                XmlNodeList objList;
                string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName + mXmlLabelLower + attributeName.ToLower() + "']";
                objList = mXMLRoot.SelectNodes(xPath);
                if (objList != null)
                {
                    foreach (XmlNode xNode in objList)
                    {
                        if (Name0.ToUpper() == "ETC1HX" || Name0.ToUpper() == "EKE1X" ||
                            Name0.ToUpper() == "ERC21X" || Name0.ToUpper() == "EET" ||
                            Name0.ToUpper() == "EKF")
                        {
                            if (xNode.Attributes["Name2"].Value == Name2)
                            {
                                attributeValue = xNode.Attributes[Value].Value;
                                retVal = 1;
                                break;
                            }
                        }
						else if (!string.IsNullOrEmpty(mName3) && !string.IsNullOrEmpty(mName4) && !string.IsNullOrEmpty(mName5) && xNode.Attributes["Name2"].Value == Name2 && xNode.Attributes["Name4"].Value == mName4 && xNode.Attributes["Name5"].Value == mName5)
						{
							if (xNode.Attributes["Name3"].Value.Contains(mName3))
							{

								attributeValue = xNode.Attributes[Value].Value;
								retVal = 1;
								break;
							}
						}
                    }
					// The fallback takes the first entry whose Name4 parses, in invariant culture,
					// to a value from 6.0 to 9.0. "7.10" qualifies and "5.90" does not. An entry
					// without Name4 throws and -17 is returned.
					if(retVal != 1)
                    {
						objList = mXMLRoot.SelectNodes(xPath);
						foreach(XmlNode xNode in objList)
                        {
                            string swVersion = xNode.Attributes["Name4"].Value;
                            double swValue;
                             if(double.TryParse(swVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out swValue) && swValue >= 6.0 && swValue <= 9.0)
                            {
                                attributeValue = xNode.Attributes[Value].Value;
                                retVal = 1;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    attributeValue = string.Empty;
                    retVal = -15;
                }
            }
            catch
            {
                attributeValue = null;
                retVal = -17;
            }

            return retVal;
        }

        /// <summary>
        /// Resolves the database name (the VALUE attribute) for a device identity. attributeName is
        /// the tag name, so "DATABASE" searches DATABASES/DATABASE. Each family uses its own match
        /// rule, and the fallback checkCodeNumberAndAssignDB runs when none matches. Any exception,
        /// including one from a code number shorter than eight characters, returns -17 with a null
        /// name.
        /// </summary>
        public int GetProductDatabase(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string attributeName, out string DataBaseName)
        {
            int retVal = 0;
            DataBaseName = string.Empty;

            try
            {
                XmlDocument xDoc = new XmlDocument();
                string path = Constants.AppDataPath + "\\ProductConfig.xml";
                if (Directory.Exists(Path.GetDirectoryName(path)))
                {
                    if (File.Exists(path))
                    {
                        FileInfo fInfo = new FileInfo(path);
                        if (fInfo.Length > 0)
                        {
                            xDoc.Load(path);
                            XmlNodeList objList;
                            XmlElement elem = xDoc.DocumentElement;
                            string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + attributeName + "S/" + attributeName + mXmlLabelLower + Name1.ToLower() + "']";
                            objList = elem.SelectNodes(xPath);
                            if (objList != null)
                            {
                                foreach (XmlNode xNode in objList)
                                {
                                    if (Name0.ToUpper() == "ETC1HX")
                                    {
										if (xNode.Attributes["Name2"].Value == Name2)
										{
											DataBaseName = xNode.Attributes["VALUE"].Value;
											retVal = 1;
											break;
										}
                                    }
                                    else if (Name0?.ToUpper() == "AK-CC55" || Name0?.ToUpper() == "AK-CC25")
                                    {
                                        if (!string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3))
                                        {
                                            // The AK-CC families search every DATABASE in the
                                            // document. An entry qualifies on an exact Name2 or on
                                            // Name2 minus its last character as a prefix, and its
                                            // Name3 must contain the first eight code characters.
                                            // FirstOrDefault tests both forms per entry, so a
                                            // prefix-only match that comes earlier in the document
                                            // wins.
                                            XmlNode node = elem.SelectNodes("//DATABASE")?
                                                .Cast<XmlNode>()?
                                                .FirstOrDefault(n =>
                                                {
                                                    string nodeName2 = n.Attributes["Name2"]?.Value;
                                                    string nodeName3 = n.Attributes["Name3"]?.Value;
                                                    return nodeName2 != null && nodeName3 != null &&
                                                           (nodeName2 == Name2 && nodeName3.Contains(Name3.Substring(0, 8)) ||
                                                            nodeName2.StartsWith(Name2.Substring(0, Name2.Length - 1)) && nodeName3.Contains(Name3.Substring(0, 8)));
                                                });

                                            if (node != null)
                                            {
                                                DataBaseName = node.Attributes["VALUE"]?.Value;
                                                retVal = 1;
                                            }

                                        }
                                    }
                                    else if (Name0.ToUpper() == "ERC21X")
                                    {
                                        // With a real PV version, ERC21x needs an equal Name5 and
                                        // the code prefix. With an empty or placeholder PV
                                        // version, the code prefix alone decides.
                                        if ((!string.IsNullOrEmpty(Name5)) && Name5 != "Not Used")
                                        {
                                            if (xNode.Attributes["Name5"].Value == Name5 && xNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)))
                                            {
                                                DataBaseName = xNode.Attributes["VALUE"].Value;
                                                retVal = 1;
                                                break;
                                            }
                                        }
                                        else // NOT USED NODE ERC211
                                        {
                                            if (xNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)))
                                            {
                                                DataBaseName = xNode.Attributes["VALUE"].Value;
                                                retVal = 1;
                                                break;
                                            }
                                        }
                                    }
                                    else if (Name0.ToUpper() == "EKE1X")
                                    {
                                        // For EKE1X the incoming Name2 holds the PV version and is
                                        // compared with the entry's Name5. An empty or placeholder
                                        // Name2 never matches here and goes to the fallback.
                                        if ((!string.IsNullOrEmpty(Name2)) && Name2 != "Not Used")
                                        {
                                            if (xNode.Attributes["Name5"].Value == Name2 && xNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)))
                                            {
                                                DataBaseName = xNode.Attributes["VALUE"].Value;
                                                retVal = 1;
                                                break;
                                            }
                                        }
                                    }
                                    else if (Name0.ToUpper() == "EKE-100" || Name0.ToUpper() == "EKE-110")
                                    {
                                        // EKE-100/110 compare SW versions with the last character
                                        // dropped from both, so "2.10" and "2.11" both become
                                        // "2.1" and match. A successful match stores the identity
                                        // for later GetProductConfigInfo calls.
                                        if (xNode.Attributes["Name4"].Value.Substring(0, xNode.Attributes["Name4"].Value.Length - 1) == Name4.Substring(0, Name4.Length - 1) && xNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)))
                                        {
                                            DataBaseName = xNode.Attributes["VALUE"].Value;
                                            mName3 = Name3;
                                            mName4 = Name4;
                                            mName5 = Name5;
                                            retVal = 1;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Name4 = 175/2.10, Name3 = 080G3217
                                        if (xNode.Attributes["Name4"].Value == Name4 && xNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)))
                                        {
                                            DataBaseName = xNode.Attributes["VALUE"].Value;
                                            mName3 = Name3;
                                            mName4 = Name4;
                                            mName5 = Name5;
                                            retVal = 1;
                                            break;
                                        }
                                    }
                                }
                                // Without a match, the code number alone, or a fixed name per
                                // model, picks the database.
                                if (retVal != 1)
                                {
                                    // DB Version Check 
                                    retVal = checkCodeNumberAndAssignDB(Name0, Name1, Name2, Name3, Name4, Name5, attributeName, out DataBaseName);
                                }
                            }
                            else
                            {
                                DataBaseName = string.Empty;
                                retVal = -15;
                            }
                        }
                    }
                }
            }
            catch
            {
                DataBaseName = null;
                retVal = -17;
            }

            return retVal;
        }

        /// <summary>
        /// Fallback database choice. For ERC11x, ERC21x and EET it scans the Label-matched entries
        /// without stopping, so the last one whose Name3 contains the code prefix wins. Otherwise a
        /// fixed file name is chosen from the model. It returns 1 whenever the catalog was
        /// readable, even if no name was assigned, and 0 if it was not. Exceptions are not caught
        /// here.
        /// </summary>
        public int checkCodeNumberAndAssignDB(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string attributeName, out string DataBaseName)
        {
            int retVal = 0;
            DataBaseName = string.Empty;
            XmlDocument xDoc = new XmlDocument();
            string path = Constants.AppDataPath + "\\ProductConfig.xml";
            if (Directory.Exists(Path.GetDirectoryName(path)))
            {
                if (File.Exists(path))
                {
                    FileInfo fInfo = new FileInfo(path);
                    if (fInfo.Length > 0)
                    {
                        xDoc.Load(path);
                        XmlElement elem = xDoc.DocumentElement;
                        string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + attributeName + "S/" + attributeName + mXmlLabelLower + Name1.ToLower() + "']";
                        XmlNode xDBNode;
                        foreach (XmlNode objList in elem.SelectNodes(xPath))
                        {
                            xDBNode = objList;
                            if (Name0.ToUpper() == "ERC11X" || Name0.ToUpper() == "ERC21X" || Name0.ToUpper() == "EET")
                            {
                                if (xDBNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)))
                                {
                                    DataBaseName = xDBNode.Attributes["VALUE"].Value;
									mName3 = Name3;
									mName4 = Name4;
									mName5 = Name5;
                                    retVal = 1;
                                }
                            }
                        }

                        if (retVal != 1)
                        {
                            // The order matters: "ERC112D VSC" is tested before the broader
                            // "ERC112" substring test, which would otherwise capture it.
                            if (Name1.Contains("ERC111"))
                            {
                                DataBaseName = "Dorrevia.ERC112_M.db3";
                            }
                            else if (Name1 == "ERC112D VSC")
                            {
                                DataBaseName = "Dorrevia.ERC112_080G3414.db3";
                            }
                            else if (Name1.Contains("ERC112"))
                            {
                                DataBaseName = "Dorrevia.ERC112_M.db3";
                            }
                            else if (Name1.Contains("ERC113"))
                            {
                                DataBaseName = "Dorrevia.ERC113_M.db3";
                            }
                            else if (Name0.ToUpper() == "ERC21X")
                            {
                                DataBaseName = "Dorrevia.ERC214_M.db3";
                            }
                            else if (Name0.ToUpper() == "EET")
                            {
                                DataBaseName = "Dorrevia.EETa.db3";
                            }

                            // The identity is stored even when no fixed name applied, so later
                            // lookups using mName3–mName5 see these values.
                            mName3 = Name3;
							mName4 = Name4;
							mName5 = Name5;
							retVal = 1;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reports whether an ERC11x or EET entry in mXMLRoot has exactly this Name4 and a Name2
        /// containing the given value. Other families always give false. Note that the parameter
        /// order puts Name4 before Name2.
        /// </summary>
        public bool ISDBExistsBySWVer(string Name0, string Name1, string Name4, string Name2, string attributeName)
        {
            bool retVal = false;


            XmlNodeList objList;
            string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + attributeName + "S/" + attributeName + mXmlLabelLower + Name1.ToLower() + "']";
            objList = mXMLRoot.SelectNodes(xPath);
            if (objList != null)
            {
                foreach (XmlNode xNode in objList)
                {
                    if (Name0.ToUpper() == "ERC11X" || Name0.ToUpper() == "EET")
                    {
                        if (xNode.Attributes["Name4"].Value == Name4 && xNode.Attributes["Name2"].Value.Contains(Name2))
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Decides whether a device is in the catalog. All five names must be non-empty and the
        /// catalog must be present and non-empty, otherwise the result is false. Name2 and Name4
        /// are parsed as invariant floats, and a failed parse leaves 0, so two unparsable values
        /// compare equal.
        /// </summary>
        public bool CheckSupportedController(string Name0, string Name1, string Name2, string Name3, string Name4)
        {
            bool retVal = false;

            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name4))
            {
                string path = Constants.AppDataPath + "\\ProductConfig.xml";
                if (Directory.Exists(Path.GetDirectoryName(path)))
                {
                    if (File.Exists(path))
                    {
                        FileInfo fInfo = new FileInfo(path);
                        if (fInfo.Length > 0)
                        {

                            XmlDocument xDoc = new XmlDocument();
                            xDoc.Load(path);
                            XmlNodeList objList;
                            XmlElement elem = xDoc.DocumentElement;
                            string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
                            objList = elem.SelectNodes(xPath);
                            if (objList != null)
                            {
                                float finalVersion = 0;
                                float.TryParse(Name4, NumberStyles.Float, CultureInfo.InvariantCulture, out finalVersion);

                                float name2 = 0;
                                float.TryParse(Name2, NumberStyles.Float, CultureInfo.InvariantCulture, out name2);

                                foreach (XmlNode xNode in objList)
                                {
                                    float tempVersion = 0;
                                    float.TryParse(xNode.Attributes["Name4"].Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out tempVersion);
                                    float tempVersion2 = 0;
                                    float.TryParse(xNode.Attributes["Name2"].Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out tempVersion2);

                                    // Reduces the code number to its first eight characters before
                                    // comparing. Repeating this on each pass changes nothing after
                                    // the first.
                                    getName3FromFullCN(ref Name3);

                                    // The AK-CC families may also match on Name2 within 1e-6.
                                    // Every family, these two included, then falls into the block
                                    // below.
                                    if (Name0 == "AK-CC25" || Name0 == "AK-CC55")
                                    {
                                        if (xNode.Attributes["Name3"].Value.Contains(Name3) && Math.Abs(tempVersion2 - name2) < 0.000001)
                                        {
                                            retVal = true;
                                            break;
                                        }
                                    }

                                    {
                                        // Name4 = 175/2.10, Name3 = 080G3217
                                        if ((xNode.Attributes["Name3"].Value.Contains(Name3) && tempVersion == finalVersion) ||
                                            ((Name0 == "EKE-100" || Name0 == "EKE-110") && xNode.Attributes["Name3"].Value.Contains(Name3) && tempVersion.ToString().Substring(0, tempVersion.ToString().Length - 1) == finalVersion.ToString().Substring(0, finalVersion.ToString().Length - 1)))
                                        {
                                            retVal = true;
                                            break;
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
        /// Keeps the first eight characters of a longer code number, for example "080G3217XXXX"
        /// becomes "080G3217". Shorter values are left unchanged.
        /// </summary>
        private void getName3FromFullCN(ref string Name3)
        {
            if(Name3.Length > 8)
            {
                Name3 = Name3.Substring(0 , 8);
            }
        }
        /// <summary>
        /// Returns the Label of every TagName entry marked Default "YES" (in any case). The array
        /// has one slot per entry, so slots for non-default entries stay null. It also points
        /// mXMLRoot at mXMLDocument, which throws and gives -17 if Init has not run or UnInit
        /// cleared it.
        /// </summary>
        public int GetProductConfigInfos(string Name0, string TagName, string attributeName, out string[] attributeValue)
		{
			int retVal = 0;
			attributeValue = new string[0];

			try
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlNodeList objList;
							XmlElement elem = xDoc.DocumentElement;
							mXMLRoot = mXMLDocument.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName;
							objList = elem.SelectNodes(xPath);
							if (objList != null)
							{
								attributeValue = new string[objList.Count];
								for (int i = 0; i < objList.Count; i++)
								{
									XmlNode xNode = objList[i];
									if (xNode.Attributes["Default"].Value.ToUpper() == "YES")
									{
										attributeValue[i] = xNode.Attributes["Label"].Value;
									}
								}
								retVal = 1;
							}
							else
							{
								attributeValue = null;
								retVal = -15;
							}
						}
					}
				}
			}
			catch
			{
				attributeValue = null;
				retVal = -17;
			}

			return retVal;
		}

		/// <summary>
		/// Lists the Name2 value of each entry in mXMLRoot whose Label matches AttributeName
		/// case-insensitively. It returns -15 when there are none.
		/// </summary>
		public int GetProductTypes(string Name0, string TagName, string AttributeName, out string[] AttributeValue)
		{
			int retVal;
			AttributeValue = new string[0];

			try
			{
				XmlNodeList objList;
				string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName + mXmlLabelLower + AttributeName.ToLower() + "']";
				objList = mXMLRoot.SelectNodes(xPath);
				if (objList != null && objList.Count > 0)
				{
					AttributeValue = new string[objList.Count];
					for (int i = 0; i < objList.Count; i++)
					{
						XmlNode xNode = objList[i];
						AttributeValue[i] = xNode.Attributes["Name2"].Value;
					}
					retVal = 1;
				}
				else
				{
					retVal = -15;
				}
			}
			catch
			{
				AttributeValue = null;
				retVal = -17;
			}

			return retVal;
		}

		/// <summary>
		/// Streams the catalog and collects the NAME0 attribute of every PRODUCT element, keeping
		/// duplicates in document order. It returns 1 if at least one PRODUCT exists. A missing
		/// file makes OpenRead throw to the caller. DtdProcessing.Ignore lets a file with a DOCTYPE
		/// be read.
		/// </summary>
		public int GetProducts(out string[] Products)
		{
			Products = new string[0];
			List<string> tempList = new List<string>();
			int retVal = 0;

			using (FileStream fileStream = File.OpenRead(Constants.AppDataPath + "\\ProductConfig.xml"))
			{
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				readerSettings.ConformanceLevel = ConformanceLevel.Document;
				readerSettings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader reader = XmlReader.Create(fileStream, readerSettings))
				{
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element && reader.Name == "PRODUCT")
						{
							// Display attributes.
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "NAME0")
								{
									tempList.Add(reader.Value);
								}
							}

							retVal = 1;
						}
					}
				}
				Products = tempList.ToArray();
			}

			return retVal;
		}

		/// <summary>
		/// Checks the product name against mXMLRoot with an exact, case-sensitive match. It returns
		/// 1 or -8, and -17 when mXMLRoot is null.
		/// </summary>
		public int IsValidName0(string Name0)
		{
			int retVal = 0;
			try
			{
				if (mXMLRoot.SelectSingleNode("PRODUCT[@NAME0='" + Name0 + "']") != null)
				{
					retVal = 1;
				}
				else
				{
					retVal = -8;
				}
			}
			catch
			{
				retVal = -17;
			}

			return retVal;
		}

		/// <summary>
		/// Reloads the catalog and accepts the name if any product has a DATABASE whose Label
		/// equals it exactly. It returns 1, -9, or -17 on a load failure.
		/// </summary>
		public int IsValidName1(string Name1)
		{
			int retVal = 0;
			try
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				xDoc.Load(path);
				XmlNodeList objList = xDoc.DocumentElement.SelectNodes("PRODUCT/DATABASES/DATABASE[@Label= '" + Name1 + "']");
				if (objList.Count > 0)
				{
					retVal = 1;
				}
				else
				{
					retVal = -9;
				}
			}
			catch
			{
				retVal = -17;
			}

			return retVal;
		}

		/// <summary>
		/// Matches the upper-case NAME2 attribute against mXMLRoot. XPath attribute names are
		/// case-sensitive.
		/// </summary>
		public int IsValidName2(string Name2)
		{
			int retVal = 0;
			try
			{
				XmlNodeList objList = mXMLRoot.SelectNodes("PRODUCT/DATABASES/DATABASE[@NAME2='" + Name2 + "']");
				if (objList.Count > 0)
				{
					retVal = 1;
				}
				else
				{
					retVal = -10;
				}
			}
			catch
			{
				retVal = -17;
			}

			return retVal;
		}
        /// <summary>
        /// Loads ProductConfig.xml relative to the current working directory rather than the
        /// AppDataPath copy. It returns the Name2 values of all DATABASE elements whose Label
        /// equals ProductType exactly, and -9 for an empty ProductType. An element without Label or
        /// Name2 throws, and nothing here catches it.
        /// </summary>
        public int GetProductTypes(string ProductType, out string[] ModelTypes)
        {
            int retVal = 0;
            ModelTypes = new string[0];

            var productModels = XDocument.Load("ProductConfig.xml").Descendants("DATABASE");
            if (productModels != null && !string.IsNullOrEmpty(ProductType))
            {
                ModelTypes = productModels.Where(c => c.Attribute("Label").Value.Equals(ProductType)).Select(s => s.Attribute("Name2").Value).ToArray();
                retVal = 1;
            }
            else
            {
                retVal = -9;
            }

            return retVal;
        }

        /// <summary>
        /// Afterwards, every method that reads mXMLRoot fails or returns -17 until Init runs again.
        /// </summary>
        public void UnInit()
		{
			mXMLDocument = null;
			mXMLRoot = null;
		}

		/// <summary>
		/// Sets mXmlLabelLower and loads the AppDataPath catalog into memory. If the file is
		/// missing, it is first copied from the application base directory, and the folder is
		/// created when needed. It returns 1 when loaded and -105 when the file is empty or was not
		/// created. A missing source file makes File.Copy throw to the caller.
		/// </summary>
		public int Init()
		{
			int retVal;
			string path = Constants.AppDataPath + "\\ProductConfig.xml";
			// translate maps only the ASCII capitals A–Z to lower case, so callers lowercase their
			// names with ToLower before appending them.
			string pattern = "[translate(@Label,'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')= '";
			mXmlLabelLower = pattern;

			if (Directory.Exists(Path.GetDirectoryName(path)))
			{
				if (File.Exists(path))
				{
					FileInfo fInfo = new FileInfo(path);
					if (fInfo.Length > 0)
					{
						XmlTextReader objXMLReader = new XmlTextReader(path);
						mXMLDocument = new XmlDocument();
						mXMLDocument.Load(objXMLReader);
						objXMLReader.Close();
						mXMLRoot = mXMLDocument.DocumentElement;
						retVal = 1;
					}
					else
					{
						retVal = -105;
					}
				}
				else
				{

					// Path.Combine with a single argument returns it unchanged, so the source is
					// simply the base directory plus the file name.
					File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\ProductConfig.xml"), path);
					FileInfo fInfo = new FileInfo(path);
					if (fInfo.Length > 0)
					{
						XmlTextReader objXMLReader = new XmlTextReader(path);
						mXMLDocument = new XmlDocument();
						mXMLDocument.Load(objXMLReader);
						objXMLReader.Close();
						mXMLRoot = mXMLDocument.DocumentElement;
						retVal = 1;
					}
					else
					{
						retVal = -105;
					}
				}
			}
			else
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\ProductConfig.xml"), path);
				if (File.Exists(path))
				{
					FileInfo fInfo = new FileInfo(path);
					if (fInfo.Length > 0)
					{
						XmlTextReader objXMLReader = new XmlTextReader(path);
						mXMLDocument = new XmlDocument();
						mXMLDocument.Load(objXMLReader);
						objXMLReader.Close();
						mXMLRoot = mXMLDocument.DocumentElement;
						retVal = 1;
					}
					else
					{
						retVal = -105;
					}
				}
				else
				{
					retVal = -105;
				}
			}

			return retVal;
		}

		public int GetERCV2Name4(ref string Name4)
		{
			return 0;
		}

		/// <summary>
		/// Returns the Name2 of the first entry in mXMLRoot whose Label matches Name1
		/// case-insensitively and whose Name3 contains Name3. It returns "" when there is none.
		/// </summary>
		public string GetName2FromProductConfigFor(string Name0, string Name1, string Name3)
		{
			string _val = "";

			XmlNodeList objList;
			string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
			objList = mXMLRoot.SelectNodes(xPath);
			if (objList.Count > 0)
			{
				foreach (XmlNode xNode in objList)
				{
					if (xNode.Attributes["Name3"].Value.IndexOf(Name3) != -1)
					{
						_val = xNode.Attributes["Name2"].Value;
						break;
					}
				}
			}
			return _val;
		}

		/// <summary>
		/// Returns the NAME attribute, not Name3, of the first entry whose Name3 contains
		/// CodeNumber. Labels "&lt;family&gt; 1v" are searched first and "&lt;family&gt; 2v" after,
		/// both lowercased. For example, "EKF" searches 'ekf 1v' and then 'ekf 2v'. It returns ""
		/// when neither matches.
		/// </summary>
		public string GetName3FromProductConfigFor(string Name0, string CodeNumber)
		{
			string _val = "";

			XmlNodeList objList;
			string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name0.ToLower() + " 1v']";
			objList = mXMLRoot.SelectNodes(xPath);
			if (objList.Count > 0)
			{
				foreach (XmlNode xNode in objList)
				{
					if (xNode.Attributes["Name3"].Value != null)
					{
						if (xNode.Attributes["Name3"].Value.Contains(CodeNumber))
						{
							_val = xNode.Attributes["NAME"].Value;
							return _val;
						}
					}
				}							
			}
			string xPath1 = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name0.ToLower() + " 2v']";
			XmlNodeList objList1 = mXMLRoot.SelectNodes(xPath1);
			if (objList1.Count > 0)
			{
				foreach (XmlNode xNode in objList1)
				{
					if (xNode.Attributes["Name3"].Value != null)
					{
						if (xNode.Attributes["Name3"].Value.Contains(CodeNumber))
						{
							_val = xNode.Attributes["NAME"].Value;
							return _val;
						}
					}
				}
			}
			return _val;
		}

		/// <summary>
		/// Stores the device identity used by the GetProductConfigInfo overload that takes a single
		/// Name2. When all five names are given they are stored as is. When Name5 is empty, the
		/// first PV version GetPVVersion finds for this code number and SW version is stored. If
		/// another name is empty while Name5 is set, nothing is stored. The value returned is 0 on
		/// the first branch and GetPVVersion's code on the second.
		/// </summary>
		public int SetName345(string Name0, string Name1, string Name3, string Name4, string Name5)
		{
			int retVal = 0;
			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name4) && !string.IsNullOrEmpty(Name5))
			{
				mName3 = Name3;
				mName4 = Name4;
				mName5 = Name5;
			}
			else if (string.IsNullOrEmpty(Name5))
			{
				string[] tempPV = null;
				retVal = GetPVVersion(Name0, Name1, Name3, Name4, out tempPV);
				mName3 = Name3;
				mName4 = Name4;
				if(tempPV.Length > 0)
				{
					mName5 = tempPV[0];
				}
			}
			return retVal;
		}

		/// <summary>
		/// Collects the attribute named by Name from entries whose Label equals Name1 exactly.
		/// Entries with Default "NO" are skipped unless IsDefault is true, and that flag is
		/// remembered for the PV-version lookups. Exceptions return null with 0 rather than -17.
		/// </summary>
		public int GetProductsNamesList(string Name0, string Name1, string Name, bool IsDefault, out string[] NameValue)
		{
			int retVal = 0;
			NameValue = new string[0];

			try
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlElement elem = xDoc.DocumentElement;
							XmlNodeList objList;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								List<string> namesList = new List<string>();
								mIsDefault = IsDefault;
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Default"].Value.ToUpper().Equals("NO") == false || IsDefault)
									{
										if (xNode.Attributes["Label"].Value == Name1)
										{
											namesList.Add(xNode.Attributes[Name].Value.ToString());
										}
									}
								}
								NameValue = namesList.ToArray();
								retVal = 1;
							}
							else
							{
								NameValue = null;
								retVal = -15;
							}
						}
					}
				}
			}
			catch
			{
				NameValue = null;
				retVal = 0;
			}

			return retVal;
		}

		/// <summary>
		/// Maps between SW and PV versions using PVVersionMapping.xml in the application base
		/// directory. A value equal to an entry's SWVersion yields its PVVersion, and one equal to
		/// a PVVersion yields its SWVersion. The loop does not stop, so the last matching entry
		/// wins. It returns 0 when nothing matches.
		/// </summary>
		public int GetPVNumber(string Name1, string SWVersion, out string AttributeValue)
		{
			int retVal = 0;
			AttributeValue = string.Empty;

			if (!string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(SWVersion))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PVVersionMapping.xml");
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlElement elem = xDoc.DocumentElement;
							XmlNodeList objList;
							string xPath = "PRODUCT[@Label= '" + Name1 + "']/VersionNo";
							objList = elem.SelectNodes(xPath);
							if (objList != null)
							{
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["SWVersion"].Value == SWVersion)
									{
										AttributeValue = xNode.Attributes["PVVersion"].Value.ToString();
										retVal = 1;
									}
									else if (xNode.Attributes["PVVersion"].Value == SWVersion)
									{
										AttributeValue = xNode.Attributes["SWVersion"].Value.ToString();
										retVal = 1;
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
		/// Lets the license manager rewrite the Name3 code list of each DATABASE in the in-memory
		/// catalog. An empty result removes that DATABASE. Changes are not saved to disk, so the
		/// next reload restores the file content. Every product child needs a NAME0 attribute and a
		/// DATABASES element. It returns 1 in every case.
		/// </summary>
		public int ApplyLicense(ILicenseMgr LICENSEMGR)
		{
			if (LICENSEMGR != null && mXMLRoot != null)
			{
				for (int i = 0; i < mXMLRoot.ChildNodes.Count; i++)
				{
					XmlNode objProduct = mXMLRoot.ChildNodes[i];
					string Name0 = objProduct.Attributes["NAME0"].Value;
					XmlNodeList objList = objProduct.SelectSingleNode("DATABASES").SelectNodes("DATABASE");
					if (objList != null)
					{
						string attributeValue;
						for (int d = 0; d < objList.Count; d++)
						{
							attributeValue = objList[d].Attributes["Name3"].Value;
							LICENSEMGR.GetUpdatedSupported(Name0, ref attributeValue);
							if (attributeValue == "")
							{
								objProduct.SelectSingleNode("DATABASES").RemoveChild(objList[d]);
							}
							else
							{
								objList[d].Attributes["Name3"].Value = attributeValue;
							}
						}
					}
				}
			}

			return 1;
		}

		public int SetERCV2Name4(string Name4)
		{
			return 0;
		}

		/// <summary>
		/// Lists the PV versions (Name5) of entries matching the Label case-insensitively and
		/// containing CodeNumber in Name3. The Default filter is controlled by mIsDefault. It
		/// returns 0 with an empty array when nothing matches or an input is empty.
		/// </summary>
		public int GetPVVersionList(string Name0, string Name1, string CodeNumber, out string[] Name5)
		{
			int retVal = 0;
			Name5 = new string[0];


			if (!string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(CodeNumber))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlNodeList objList;
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
							objList = elem.SelectNodes(xPath);
							if (objList != null)
							{
								List<string> PV5list = new List<string>();
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Default"].Value.ToUpper().Equals("NO") == false || mIsDefault)
									{
										if (xNode.Attributes["Name3"].Value.Contains(CodeNumber))//This condition checks wherether the Controller CodeNumber
																								 // Present in Database tag of ProductConfig.xml file. Then it add PVVersion5 to list.
										{
											PV5list.Add(xNode.Attributes["Name5"].Value.ToString());
										}
									}
								}
								if (PV5list.Count > 0)
								{
									Name5 = PV5list.ToArray();
									retVal = 1;
								}
							}
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Same as GetPVVersionList, except that the entry's Name4 must also equal SW exactly, so
		/// "2.1" does not match "2.10".
		/// </summary>
		public int GetPVVersion(string Name0, string Name1, string CodeNumber, string SW, out string[] Name5)
		{
			int retVal = 0;
			Name5 = new string[0];


			if (!string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(CodeNumber))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlNodeList objList;
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
							objList = elem.SelectNodes(xPath);
							if (objList != null)
							{
								List<string> PV5list = new List<string>();
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Default"].Value.ToUpper().Equals("NO") == false || mIsDefault)
									{
										if (xNode.Attributes["Name3"].Value.Contains(CodeNumber) && xNode.Attributes["Name4"].Value == SW)//This condition checks wherether the Controller CodeNumber and ControllerSW 
																																		  // Present in Database tag of ProductConfig.xml file. Then it add PVVersion5 to list.
										{
											PV5list.Add(xNode.Attributes["Name5"].Value.ToString());
										}
									}
								}
								if (PV5list.Count > 0)
								{
									Name5 = PV5list.ToArray();
									retVal = 1;
								}
							}
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Reloads the catalog into mXMLDocument and mXMLRoot, so later in-memory queries see the
		/// current file. Name3 must have at least eight characters, or Substring throws to the
		/// caller.
		/// </summary>
		public int GetERCName2andName4(string Name0, string Name1, string Name3, string Name5, out string Name2, out string Name4)
		{
			int retVal = 0;
			Name2 = string.Empty;
			Name4 = string.Empty;

			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name5))
			{
				XmlNodeList objList;
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							XmlTextReader objXMLReader = new XmlTextReader(path);
							mXMLDocument = new XmlDocument();
							mXMLDocument.Load(objXMLReader);
							objXMLReader.Close();
							mXMLRoot = mXMLDocument.DocumentElement;
							xDoc.Load(path);

							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";

							objList = mXMLRoot.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Name3"].Value.Contains(Name3.Substring(0, 8)) && xNode.Attributes["Name5"].Value == Name5) //Skipping GMOD part number which is 4 charcaters and searching the controllers in database
									{
										Name2 = Name3.Substring(0, 8);//storing Internal GMOD Column(BitField) which should be sent while sending AB CommanD
																	  //storing software version of the respective pvversion
										Name4 = xNode.Attributes["Name4"].Value;
										retVal = 1;
										break;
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
		/// Finds the PV version for a device. For ETC1HX and EKE1X it returns the VALUE attribute
		/// of the entry with an exact Name2. For the ERC, EIM and EKE-100/110 families it returns
		/// the Name5 of the first entry with an equal parsed Name4 and a Name3 containing the code
		/// number. For EET it returns the highest PV version among matching entries.
		/// </summary>
		public int GetName5FromProdcutConfig(string Name0, string Name1, string Name2, string Name3, string Name4, out string PVVersion)
		{
			int retVal = 0;
			PVVersion = string.Empty;

			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name4))
			{
				try
				{
					XmlNodeList objList;
					XmlDocument xDoc = new XmlDocument();
					string path = Constants.AppDataPath + "\\ProductConfig.xml";
					if (Directory.Exists(Path.GetDirectoryName(path)))
					{
						if (File.Exists(path))
						{
							FileInfo fInfo = new FileInfo(path);
							if (fInfo.Length > 0)
							{
								xDoc.Load(path);
								string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
								objList = xDoc.DocumentElement.SelectNodes(xPath);
								if (objList != null)
								{
									foreach (XmlNode xNode in objList)
									{
										if (Name0.ToUpper() == "ETC1HX" || Name0.ToUpper() == "EKE1X")
										{
											if (xNode.Attributes["Name2"].Value == Name2)
											{
												PVVersion = xNode.Attributes["VALUE"].Value;
												retVal = 1;
												break;
											}
										}
										else if (Name0.ToUpper() == "ERC11X" || Name0.ToUpper() == "ERC21X" ||
											Name0.ToUpper() == "EIM" || Name0.ToUpper() == "EKE-100" ||
											Name0.ToUpper() == "EKE-110")
										{
											float tempVersion = 0;
											float.TryParse(xNode.Attributes["Name4"].Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out tempVersion);
											float newInfo = 0;
											float.TryParse(Name4, NumberStyles.Float, CultureInfo.InvariantCulture, out newInfo);
											if (newInfo == tempVersion && xNode.Attributes["Name3"].Value.Contains(Name3))
											//This will compare between the SW version (174/2.00) of the DB's and Controller to update the Pvversion
											{
												PVVersion = xNode.Attributes["Name5"].Value;
												retVal = 1;
												break;
											}
										}
										else if (Name0.ToUpper() == "EET")
										{
											float tempVersion = 0;
											float.TryParse(xNode.Attributes["Name4"].Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out tempVersion);
											float newInfo = 0;
											float.TryParse(Name4, NumberStyles.Float, CultureInfo.InvariantCulture, out newInfo);
											if (newInfo == tempVersion && xNode.Attributes["Name3"].Value.Contains(Name3))
											{
												string[] tempPVVersion = new string[0];
												// For EET, the Name5 of every DATABASE anywhere in
												// the document with this exact Name4 string and code
												// number is gathered. Max compares them as strings,
												// so "9" ranks above "10".
												XmlNodeList tempList = xDoc.SelectNodes("//DATABASE[@Name4= '" + Name4 + "' and contains(@Name3, '" + Name3 + "')]/@Name5");
												tempPVVersion = new string[tempList.Count];
												for (int count = 0; count < tempList.Count; count++)
												{
													tempPVVersion[count] = tempList[count].Value;
												}
												PVVersion = tempPVVersion.Max();
												retVal = 1;
												break;
											}
										}
									}
								}
								else
								{
									PVVersion = string.Empty;
									retVal = -15;
								}
							}
						}
					}
				}
				catch
				{
					PVVersion = null;
					retVal = -17;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Lists the Name2 values of entries whose Label matches case-insensitively and whose Name3
		/// contains Name3. Name2 stays null and 0 is returned when nothing matches.
		/// </summary>
		public int GetName2ByName013(string Name0, string Name1, string Name3, out string[] Name2)
		{
			int retVal = 0;
			Name2 = null;

			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);

						if (fInfo.Length > 0)
						{
							XmlNodeList objList;

							xDoc.Load(Constants.AppDataPath + "\\ProductConfig.xml");
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								List<string> Name2List = new List<string>();
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Name3"].Value.Contains(Name3))
									{
										Name2List.Add(xNode.Attributes["Name2"].Value.ToString());
									}
								}
								if (Name2List.Count > 0)
								{
									Name2 = Name2List.ToArray();
									retVal = 1;
								}
							}
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Lists the Name4 values of entries whose Label matches case-insensitively and whose Name3
		/// contains Name3. Name2 must be non-empty but takes no part in the match.
		/// </summary>
		public int GetName4ByName0123(string Name0, string Name1, string Name2, string Name3, out string[] Name4)
		{
			int retVal = 0;
			Name4 = null;

			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3))
			{
				XmlNodeList objList;
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{

							xDoc.Load(path);
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								List<string> Name4List = new List<string>();
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Name3"].Value.Contains(Name3))
									{
										Name4List.Add(xNode.Attributes["Name4"].Value.ToString());
									}
								}
								if (Name4List.Count > 0)
								{
									Name4 = Name4List.ToArray();
									retVal = 1;
								}
							}
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Gathers version and code lists for one product. FilePath is only checked for being
		/// non-empty. It returns 1 whenever the catalog was read, even when the product has no
		/// entries.
		/// </summary>
		public int GetAKCCSWVerion(string Name0, string Name1, string FilePath, out string[] SWVersion, out string[] codes, out string[] productVersion)
		{
			int retVal = 0;
			SWVersion = new string[0];
			codes = new string[0];
			productVersion = new string[0];

			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(FilePath))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							XmlNodeList objList;
							xDoc.Load(path);
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE";

							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								List<string> tempList = new List<string>();
								List<string> tempCNList = new List<string>();
								List<string> tempProductVersionList = new List<string>();

								foreach (XmlNode xNode in objList)
								{
									// The AK-CC families match the NAME attribute against Name1
									// and report Name2 as the version and Name3 as the code.
									if ((Name0 == "AK-CC55" && xNode.Attributes["NAME"].Value == Name1) || (Name0 == "AK-CC25" && xNode.Attributes["NAME"].Value == Name1))
									{
										tempList.Add(xNode.Attributes["Name2"].Value.ToString());
										tempCNList.Add(xNode.Attributes["Name3"].Value.ToString());
									}
									else
									{
										// These families report Name4 as the version. Families
										// listed in Constants.CROControllerFamilies take every
										// entry of the product without a NAME filter and put Name2
										// in codes, Name4 in versions and Name5 in productVersion.
										if ((Name0 == "EKF" || Name0 == "EIM" || Name0 == "EKE-100" || Name0 == "EKE-110" || Name0 == "EKC22x") && xNode.Attributes["NAME"].Value == Name1)
										{
											tempList.Add(xNode.Attributes["Name4"].Value.ToString());
											tempCNList.Add(xNode.Attributes["Name3"].Value.ToString());
										}
										else if (Constants.CROControllerFamilies.Contains(Name0))
										{
											tempCNList.Add(xNode.Attributes["Name2"].Value.ToString());
											tempList.Add(xNode.Attributes["Name4"].Value.ToString());
											tempProductVersionList.Add(xNode.Attributes["Name5"].Value.ToString());
										}
									}
								}
								SWVersion = tempList.ToArray();
								codes = tempCNList.ToArray();
								productVersion = tempProductVersionList.ToArray();
								retVal = 1;

							}
							else
							{
								retVal = 1;
							}
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Finds the Label of the first entry whose whitespace-normalized Name2 equals Name2, or
		/// starts with Name2 minus its last character, and whose Name3 contains Name3. For example,
		/// "1.05" also accepts "1.02". Both forms are tested together, so document order decides
		/// which entry is taken.
		/// </summary>
		public int GetName1ByName023(string Name0, string Name2, string Name3, out string Name1)
		{
			int retVal = 0;
			Name1 = null;

			if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3))
			{
				XmlNodeList objList;
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlElement elem = xDoc.DocumentElement;

							string name2WO = Name2.Substring(0, Name2.Length - 1);
							string xPath = "//PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE[normalize-space(@Name2)='" + Name2 + "' or starts-with(normalize-space(@Name2), '" + name2WO + "')]";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Name3"].Value.Contains(Name3))
									{
										Name1 = xNode.Attributes["Label"].Value.ToString();
										retVal = 1;
										break;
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
		/// Replaces the application name in Name1 with the Label of the matching entry. It prefers
		/// an exact Name2 and otherwise accepts a Name2 sharing all but the last character. A
		/// one-character Name2 gives an empty prefix, which starts-with accepts for any entry.
		/// Name1 is left unchanged when nothing matches or an input is empty.
		/// </summary>
		public void UpdateName1usingAppID(string Name0, string Name2, ref string Name1)
		{
			bool controllerInfo = !string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2);
			string configFilePath = Path.Combine(Constants.AppDataPath, "ProductConfig.xml");
			FileInfo fInfo = new FileInfo(configFilePath);
			bool fileAvail = File.Exists(configFilePath) && fInfo.Length > 0;
			if(controllerInfo && fileAvail)
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.Load(configFilePath);
				XmlElement root = xDoc.DocumentElement;

				if(root != null)
				{
					XmlNode nodes = root.SelectSingleNode("//PRODUCT[@NAME0='" + Name0 + "']");
					if(nodes != null)
                    {
                        XmlNode node = nodes.SelectSingleNode(".//DATABASE[@NAME='" + Name1 + "' and @Name2='" + Name2 + "']")
										  ?? nodes.SelectSingleNode(".//DATABASE[@NAME='" + Name1 + "' and starts-with(@Name2,'"
										  + Name2.Substring(0, Name2.Length - 1) + "')]");
						if (node != null && node.Attributes["Label"] != null)
						{
							Name1 = node.Attributes["Label"].Value;
						}
					}					
				}			

			}									 
		}

		/// <summary>
		/// Returns the NAME attribute of the first entry whose Label matches case-insensitively in
		/// XPath and also contains Name1 case-sensitively, and whose Name3 contains Name3.
		/// </summary>
		public int GetAppTypeByName13(string Name0, string Name1, string Name3, out string AppType)
		{
			int retVal = 0;
			AppType = null;

			if (!string.IsNullOrEmpty(Name1))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlNodeList objList;
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/DATABASES/DATABASE" + mXmlLabelLower + Name1.ToLower() + "']";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["Label"].Value.Contains(Name1) && xNode.Attributes["Name3"].Value.Contains(Name3))
									{
										AppType = xNode.Attributes["NAME"].Value.ToString();
										retVal = 1;
										break;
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
		/// Reads the MAINSWITCH_ON control of a product. Visibility and writability are true when
		/// the VISIBILITY and VALUE attributes contain "TRUE". If the first visible control is
		/// found, 1 is returned, and a product whose controls are all hidden returns 0.
		/// </summary>
		public int GetMainSwitchONStatus(string Name0, string Name1, out bool IsVisible, out bool IsWrite)
		{
			int retVal = 0;
			IsVisible = false;
			IsWrite = false;
			if (!string.IsNullOrEmpty(Name1))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlNodeList objList;
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/UICONTROLS/UICONTROL[@NAME= 'MAINSWITCH_ON']";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								foreach (XmlNode xNode in objList)
								{
									if (xNode.Attributes["VISIBILITY"].Value.Contains("TRUE"))
									{
										IsVisible = true;

										if (xNode.Attributes["VALUE"].Value.Contains("TRUE"))
										{
											IsWrite = true;
										}
										else
										{
											IsWrite = false;
										}
										retVal = 1;
										break;
									}
									else
									{
										IsVisible = false;
									}
								}
							}
							else
							{
								// A product without the control gets a new UICONTROLS element
								// after its last GROUPS element, and the catalog file is saved, so
								// this read also changes the file on disk. The AK-CC families
								// start visible and the others hidden.
								XmlNode productNode = xDoc.SelectSingleNode("//PRODUCT[@NAME0='" + Name0 + "']//GROUPS[last()]");
								XmlElement UiControlElement = xDoc.CreateElement("UICONTROLS");

								XmlElement UiControlsNode = xDoc.CreateElement("UICONTROL");
								UiControlsNode.SetAttribute("NAME", "MAINSWITCH_ON");
								if (Name0 == "AK-CC55" || Name0 == "AK-CC25")
								{
									UiControlsNode.SetAttribute("VISIBILITY", "TRUE");
									UiControlsNode.SetAttribute("VALUE", "FALSE");
									IsVisible = true;
									IsWrite = true;
								}
								else
								{
									UiControlsNode.SetAttribute("VISIBILITY", "FALSE");
									UiControlsNode.SetAttribute("VALUE", "FALSE");
									IsVisible = false;
									IsWrite = false;
								}
								UiControlElement.AppendChild(UiControlsNode);
								productNode.ParentNode.InsertAfter(UiControlElement, productNode);
								xDoc.Save(path);
								retVal = 1;
							}
						}
					}
				}
			}
			return retVal;
		}




		/// <summary>
		/// Sets VISIBILITY and VALUE on every MAINSWITCH_ON control of the product. It saves the
		/// file even when no control exists and returns 0 in every case.
		/// </summary>
		public int WriteMainSwitchONStatus(string Name0, string Name1, bool IsVisible, bool IsWrite)
		{
			int retVal = 0;
			if (!string.IsNullOrEmpty(Name1))
			{
				XmlDocument xDoc = new XmlDocument();
				string path = Constants.AppDataPath + "\\ProductConfig.xml";
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					if (File.Exists(path))
					{
						FileInfo fInfo = new FileInfo(path);
						if (fInfo.Length > 0)
						{
							xDoc.Load(path);
							XmlNodeList objList;
							XmlElement elem = xDoc.DocumentElement;
							string xPath = "PRODUCT[@NAME0='" + Name0 + "']/UICONTROLS/UICONTROL[@NAME= 'MAINSWITCH_ON']";
							objList = elem.SelectNodes(xPath);
							if (objList.Count > 0)
							{
								foreach (XmlNode xNode in objList)
								{
									if (IsVisible)
									{
										xNode.Attributes["VISIBILITY"].Value = "TRUE";
									}
									else
									{
										xNode.Attributes["VISIBILITY"].Value = "FALSE";
									}

									if (IsWrite)
									{
										xNode.Attributes["VALUE"].Value = "TRUE";
									}
									else
									{
										xNode.Attributes["VALUE"].Value = "FALSE";
									}
								}
							}
							xDoc.Save(path);
						}
					}
				}
			}
			return retVal;
		}

        /// <summary>
        /// Loads the saved controller selection from ControllersValue.xml under the common
        /// application data folder. An entry is added when its value attribute is read, using the
        /// most recent name attribute, so name must come before value. Only the exact text "True"
        /// counts as selected. It returns 1 if any entry was read.
        /// </summary>
        public int GetControllerInfo(out ObservableCollection<Controllers> ControllerCollection)
        {
            int retVal = 0;
            ControllerCollection = new ObservableCollection<Controllers>();

            string controllerName = string.Empty;
            bool selected = false;

            String path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata" + "\\KoolProg" + "\\ControllersValue.xml");

            if (File.Exists(path))
            {
                FileInfo fInfo = new FileInfo(path);
                if (fInfo.Length > 0)
                {
                    using (FileStream fileStream = File.OpenRead(path))
                    {
                        XmlReaderSettings readerSettings = new XmlReaderSettings();
                        readerSettings.ConformanceLevel = ConformanceLevel.Document;
                        readerSettings.DtdProcessing = DtdProcessing.Ignore;
                        using (XmlReader reader = XmlReader.Create(fileStream, readerSettings))
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ControllerName")
                                {
                                    // Display attributes.
                                    while (reader.MoveToNextAttribute())
                                    {
                                        if (reader.Name == "name")
                                        {
                                            controllerName = reader.Value;
                                        }
                                        if (reader.Name == "value")
                                        {
                                            if (reader.Value == "True")
                                            {
                                                selected = true;
                                            }
                                            else
                                            {
                                                selected = false;
                                            }
                                            ControllerCollection.Add(new Controllers { ControllerName = controllerName, IsSelected = selected });
                                            retVal = 1;
                                        }
                                    }
                                }
                            }
                            reader.Close();
                        }
                        fileStream.Close();
                    }
                }
            }
		
			return retVal;
        }

     

        /// <summary>
        /// Rewrites the selection file from scratch with an XML header, an empty DOCTYPE and one
        /// ControllerName element per entry. bool.ToString writes "True" or "False", which
        /// GetControllerInfo reads back. A missing folder or any write failure returns 0.
        /// </summary>
        public int CreateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection)
        {
            int retVal = 0;

            String path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata" + "\\KoolProg" + "\\ControllersValue.xml");
            try
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    string xmlHeader = "<?xml version='1.0' encoding='utf-8' ?>";
                  
					string strDoc = "<!DOCTYPE SETTINGS[]>";
                    sw.WriteLine(xmlHeader);
                   
					sw.WriteLine(strDoc);
                    sw.WriteLine("<CONTROLLERS>");
                    sw.WriteLine("<Group name='ControllerSettings'>");
                    foreach (Controllers controllers in ControllerCollection)
                    {
                        sw.WriteLine("<ControllerName name='" + controllers.ControllerName + "' value='" + controllers.IsSelected.ToString() + "'/>");
                    }
                    sw.WriteLine("</Group>");
                    sw.WriteLine("</CONTROLLERS>");
                    sw.Close();
                    retVal = 1;
                }
            }
            catch
            {
                retVal = 0;
            }

            return retVal;
        }

        /// <summary>
        /// Returns a fixed version string per ERC model, matched case-insensitively through
        /// ToUpper. Any other model returns null.
        /// </summary>
        public string getDBVersion(string mName1)
		{
			string Name5 = null;
			switch (mName1.ToUpper())
			{
				case "ERC111A":
					Name5 = "2.58";
					break;
				case "ERC112C":
					Name5 = "10.26";
					break;
				case "ERC112D":
					Name5 = "12.82";
					break;
				case "ERC112D VSC":
					Name5 = "12.83";
					break;
				case "ERC113C":
					Name5 = "20.52";
					break;
				case "ERC113D":
					Name5 = "23.08";
					break;
				case "ERC211":
					Name5 = "2.02";
					break;
				case "ERC213":
					Name5 = "4.02";
					break;
				case "ERC214":
					Name5 = "5.02";
					break;
			}
			return Name5;
		}


        /// <summary>
        /// Updates the value attribute of each listed controller that already exists in the file
        /// and saves after every change. Unknown names are skipped. It returns 1 if at least one
        /// entry was updated.
        /// </summary>
        public int UpdateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection)
        {
            int retVal = 0;

            XmlDocument xDoc = new XmlDocument();

            String path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata" + "\\KoolProg" + "\\ControllersValue.xml");
            if (Directory.Exists(Path.GetDirectoryName(path)))
            {
                if (File.Exists(path))
                {
                    FileInfo fInfo = new FileInfo(path);
                    if (fInfo.Length > 0)
                    {
                        xDoc.Load(path);
                        XmlNode xNode;
                        XmlElement elem = xDoc.DocumentElement;
                        foreach (Controllers obj in ControllerCollection)
                        {
                            string xPath = "Group/" + "ControllerName[@name='" + obj.ControllerName + "']";
                            xNode = elem.SelectSingleNode(xPath);
                            if(xNode != null)
                            {
                                xNode.Attributes["value"].Value = obj.IsSelected.ToString();
                                xDoc.Save(path);
                                retVal = 1;
                            }						
                        }
                    }
                }
            }

            return retVal;
        }


		/// <summary>
		/// Builds the device description for a programming key. The response's ProductType must
		/// contain "MPK", otherwise result is set to -204 and result is not touched on success.
		/// Without a variant, Name0 and Name3 stay unset, so the PV lookup finds nothing and Name5
		/// stays empty.
		/// </summary>
		public void GetControllerDetailsForMPK(string Name2, ResponseInfo objResponse, ref int result, out ConnectedDeviceInfo connectedDeviceInfo)
        {
			connectedDeviceInfo = new ConnectedDeviceInfo();
			if (objResponse != null && objResponse.ProductType.Contains("MPK"))
			{
				connectedDeviceInfo.Name1 = "Programming Key";
                if(!string.IsNullOrEmpty(objResponse.Variant))
				{
					connectedDeviceInfo.Name2 = objResponse.Variant;
					GetHigherOrderNumberAndName0ByVariant(ref connectedDeviceInfo.Name2, objResponse, out connectedDeviceInfo.Name3, out connectedDeviceInfo.Name0);
				}
                else
				{
					connectedDeviceInfo.Name2 = "No configuration file available in the device";
                }
				// The firmware version is formatted with two decimals and a comma replaced by a
				// dot, so 1.5 becomes "1.50" in any culture.
				connectedDeviceInfo.Name4 = objResponse.FWVersion.ToString("0.00").Replace(",", ".");
				string[] outProductionVersions;
				GetPVVersion(connectedDeviceInfo.Name0, connectedDeviceInfo.Name2, connectedDeviceInfo.Name3, connectedDeviceInfo.Name4, out outProductionVersions);
				connectedDeviceInfo.Name5 = string.Empty;
				if (outProductionVersions.Length > 0)
					connectedDeviceInfo.Name5 = outProductionVersions[0];
			}
			else
			{
				result = -204;
			}
		}

		/// <summary>
		/// Derives the order number prefix and family from a variant string and may extend Name2
		/// with a model letter. Spaces are removed and the first six characters are parsed as a
		/// ControllerType, so the variant needs at least six non-space characters. Unknown types
		/// leave both outputs empty.
		/// </summary>
		public void GetHigherOrderNumberAndName0ByVariant(ref string Name2, ResponseInfo objResponse, out string productCode, out string tempName0)
		{
            Dictionary<string, string> dict = new Dictionary<string, string>(){
                {"1","A"},
                {"2","B"},
                {"3","C"},
                {"4","D"},
                {"0",""}};

			productCode = tempName0 = string.Empty;

			string name2 = Name2.Replace(" ", "").Substring(0,6);
            if (Name2 == "No configuration file available in the device")
            {
				 name2 = "NO_DEVICE";
            }
			// Get Enumerated value from string
			ControllerType controllerType;
			try
			{
				controllerType = (ControllerType)Enum.Parse(typeof(ControllerType), name2.ToUpper());
			}
			catch
			{
				controllerType = ControllerType.NO_DEVICE;
			}
			switch (controllerType)
			{
				//Variant: ERC111A//..........................
				case ControllerType.ERC111:
				case ControllerType.ERC112:
				case ControllerType.ERC113:
					{
						// ERC11x variants get a letter from the relay count (1→A through 4→D,
						// 0→none), and a VSCType of 55 appends " VSC". For example, "ERC112" with
						// 3 relays and VSCType 55 becomes "ERC112C VSC". A relay count outside the
						// table adds no letter.
						productCode = "080G" + objResponse.OrderNumberLow;
						tempName0 = "ERC11x";
						string relayAdded = objResponse.NumberofRelays.ToString();
						byte isVSC = objResponse.VSCType;
						string variantSuffix;
						dict.TryGetValue(relayAdded, out variantSuffix);
						if (isVSC == 55)
						{
							variantSuffix += " VSC";
						}
						Name2 += variantSuffix;
						break;
					}
				//Variant: ERC211A//..........................
				case ControllerType.ERC211:
				case ControllerType.ERC212:
				case ControllerType.ERC213:
				case ControllerType.ERC214:
					productCode = "080G" + objResponse.OrderNumberLow;
					tempName0 = "ERC21x";
					break;

				//Variant: EETC11A//..........................
				case ControllerType.EETC11:
				case ControllerType.EETC21:
				case ControllerType.EETC12:
				case ControllerType.EETC22:
				case ControllerType.EETA2W:
				case ControllerType.EETA3W:
					productCode = "080N" + objResponse.OrderNumberLow;
					tempName0 = "EET";
					break;

				//Variant: EKC223A/
				case ControllerType.EKC223:
				case ControllerType.EKC224:
					productCode = "084B" + objResponse.OrderNumberLow;
					tempName0 = "EKC22x";
					break;
			}
		}


		/// <summary>
		/// Adds the value of a NAME0 attribute and removes duplicates after each addition. Distinct
		/// keeps the order of first appearance.
		/// </summary>
		private void findDefaultAttributes(XmlReader objReader, ref List<string> productslist)
		{
			if (objReader.Name == "NAME0")
			{
				productslist.Add(objReader.Value);
				productslist = productslist.Distinct().ToList();
			}
		}

		/// <summary>
		/// Collects NAME0 from a PRODUCT element's attributes. It returns 1 for every node.
		/// </summary>
		private int xmlReadAndFindAttributes(XmlReader objReader, ref List<string> productslist)
		{
			int retVal = 1;

			if (objReader.NodeType == XmlNodeType.Element && objReader.Name == "PRODUCT")
			{
				// Display attributes.
				while (objReader.MoveToNextAttribute())
				{
					findDefaultAttributes(objReader, ref productslist);
				}
				retVal = 1;
			}

			return retVal;
		}

		/// <summary>
		/// Like GetProducts but without duplicates. Because the helper returns 1 for every node,
		/// the result is 1 as soon as the reader yields anything.
		/// </summary>
		public int GetCreateNewProducts(out string[] Products)
		{
			Products = new string[0];
			List<string> tempList = new List<string>();
			int retVal = 0;

			using (FileStream fileStream = File.OpenRead(Constants.AppDataPath + "\\ProductConfig.xml"))
			{
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				readerSettings.ConformanceLevel = ConformanceLevel.Document;
				readerSettings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader reader = XmlReader.Create(fileStream, readerSettings))
				{
					while (reader.Read())
					{
						retVal = xmlReadAndFindAttributes(reader, ref tempList);
					}
				}
				Products = tempList.ToArray();
			}

			return retVal;
		}
	}
}
