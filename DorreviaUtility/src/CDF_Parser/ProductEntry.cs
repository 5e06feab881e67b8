/*
 * Adds new DATABASE elements to the DATABASES list of one PRODUCT in ProductConfig.xml under
 * Constants.AppDataPath, using a parsed CDF header and a database name. Each public WriteToxml
 * method loads the file and finds the PRODUCT whose NAME0 matches a fixed or header-derived
 * product name. It then fills one to three DATABASE elements with the same ten attributes, puts
 * them at the top of the list and saves the file over itself. The private helpers derive some
 * attribute values: getCodeNumbers joins matching code numbers, parsePVVersionFromDescription
 * takes the tail of the description, and for EKC, getName1FromAppType and addVariant read and
 * append lines of EKC_Variants.txt. The methods return 1 after a save and 0 when the database name
 * is empty or the header is null; nothing here catches exceptions, so any other failure reaches
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml;
using Dorrevia.Utility.cdf_models;
using System.IO;
using Dorrevia.Framework;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Dorrevia.Utility.CDF_Parser
{
    // Adds DATABASE entries for imported products to the product configuration file.
    public class ProductEntry
    {
        /// <summary>
        /// Readonly and set to an empty string at its declaration; addVariant writes it as the
        /// fourth '#'-separated field of each line it appends to EKC_Variants.txt.
        /// </summary>
        private readonly string mApplicationUID = string.Empty;

        // EIM
        [ExcludeFromCodeCoverage]
        public int WriteToxmlEIM(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            // Stays 0 when the guard below rejects the input and becomes 1 only after doc.Save has
            // returned, so a caller can tell a skipped write from a completed one.
            int returnValue = 0;  // status code 1 for success
            string configfile = Constants.AppDataPath + "\\ProductConfig.xml";
            // The list holds only the config path, so the loop below runs exactly once; Load reads
            // filenames[i] and Save writes configfile, which is the same path.
            List<string> filenames = new List<string>();
            filenames.Add(configfile);

            // An empty or null databaseName, or a null header, skips all work and returns 0
            // without opening the file.
            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null)
            {
                for (int i = 0; i < filenames.Count; i++)
                {
                    string productname = "EIM";
                    string strName2 = "PV--";

                    XmlDocument doc = new XmlDocument();
                    doc.Load(filenames[i]);
                    // SelectSingleNode
                    XmlNode node = doc.SelectSingleNode("//PRODUCT[@NAME0='" + productname + "']//DATABASES");

                    XmlElement database = doc.CreateElement("DATABASE");
                    XmlAttribute attribVALUE = doc.CreateAttribute("VALUE");
                    attribVALUE.Value = databaseName;
                    XmlAttribute attribNAME = doc.CreateAttribute("NAME");
                    List<CdfModels.CodeNumbers> lstmodel = objHeaderInfo.CodeNumbers;
                    // Only the first CodeNumbers entry feeds NAME, Label and Name3; an empty list
                    // throws ArgumentOutOfRangeException here, before anything is written.
                    attribNAME.Value = lstmodel[0].Text;
                    string strlabel = lstmodel[0].Text;
                    XmlAttribute attribLabel = doc.CreateAttribute("Label");
                    attribLabel.Value = strlabel;

                    XmlAttribute attribName4 = doc.CreateAttribute("Name4");
                    // Name4 shows SWVersion as major.minor, with major = SWVersion / 100 and minor
                    // = SWVersion % 100. With a one-digit major the minor is padded to two digits,
                    // so an integer 105 gives "1.05". With a longer major it is not padded, so
                    // 1205 gives "12.5" and 1230 gives "12.30".
                    if ((objHeaderInfo.SWVersion / 100).ToString().Length == 1)
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                         (objHeaderInfo.SWVersion % 100).ToString("00");
                    }
                    else
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                          (objHeaderInfo.SWVersion % 100).ToString();
                    }

                    XmlAttribute attribName3 = doc.CreateAttribute("Name3");
                    // Name3 takes the raw code number of entry 0, unlike the EKE and EKC methods,
                    // which build it with getCodeNumbers.
                    attribName3.Value = lstmodel[0].CodeNumber;

                    XmlAttribute attribName2 = doc.CreateAttribute("Name2");
                    // The same fixed text goes into both Name2 and Name5 of the EIM entry.
                    attribName2.Value = strName2;

                    XmlAttribute attribDividendValue = doc.CreateAttribute("DividendValue");
                    attribDividendValue.Value = "100";

                    XmlAttribute attribStatusInfo = doc.CreateAttribute("StatusInfo");
                    attribStatusInfo.Value = "EIM_1.0.xml";

                    XmlAttribute attribDefault = doc.CreateAttribute("Default");
                    attribDefault.Value = "Yes";

                    XmlAttribute attribName5 = doc.CreateAttribute("Name5");
                    attribName5.Value = strName2;

                    // The attributes are appended in a fixed order: VALUE, NAME, Label, Name2,
                    // Name3, Name4, DividendValue, StatusInfo, Default, Name5. Every WriteToxml
                    // method in this class repeats this order, so saved entries list their
                    // attributes the same way.
                    database.Attributes.Append(attribVALUE);
                    database.Attributes.Append(attribNAME);
                    database.Attributes.Append(attribLabel);
                    database.Attributes.Append(attribName2);
                    database.Attributes.Append(attribName3);
                    database.Attributes.Append(attribName4);
                    database.Attributes.Append(attribDividendValue);
                    database.Attributes.Append(attribStatusInfo);
                    database.Attributes.Append(attribDefault);
                    database.Attributes.Append(attribName5);

                    // Inserting before FirstChild puts the new entry at the top of DATABASES,
                    // ahead of older entries; if DATABASES is empty, FirstChild is null and
                    // InsertBefore appends instead. If no PRODUCT has NAME0 "EIM", node is null,
                    // this call throws NullReferenceException and the file is not saved.
                    node.InsertBefore(database, node.FirstChild);
                    // Writes the whole document back over the file it came from; nothing earlier
                    // touches the disk, so a failure before this line leaves ProductConfig.xml
                    // unchanged.
                    doc.Save(configfile);

                    returnValue = 1;
                }
            }

            return returnValue;
        }
        // EKF
        public int WriteToxmlEKF(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            int returnValue = 0;  // status code 1 for success
            string configfile = Constants.AppDataPath + "\\ProductConfig.xml";
            List<string> filenames = new List<string>();
            filenames.Add(configfile);

            // Same guard as the EIM method: without a database name or header the method returns 0
            // and the file is not opened.
            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null)
            {
                for (int i = 0; i < filenames.Count; i++)
                {
                    string productname = "EKF";
                    // This text fills Name2 and Name5 of all three EKF entries.
                    string strName2 = "Not Used";

                    XmlDocument doc = new XmlDocument();
                    doc.Load(filenames[i]);
                    // Looks for the PRODUCT whose NAME0 is "EKF"; when it is absent, node is null
                    // and the insert calls below throw before Save.
                    XmlNode node = doc.SelectSingleNode("//PRODUCT[@NAME0='" + productname + "']//DATABASES");

                    // Three entries are built from CodeNumbers entries 0, 1 and 2. They differ
                    // only in NAME, Label and Name3, and every other attribute has the same value
                    // in all three.
                    XmlElement database = doc.CreateElement("DATABASE");
                    XmlElement database1 = doc.CreateElement("DATABASE");
                    XmlElement database2 = doc.CreateElement("DATABASE");

                    XmlAttribute attribVALUE = doc.CreateAttribute("VALUE");
                    XmlAttribute attribVALUE1 = doc.CreateAttribute("VALUE");
                    XmlAttribute attribVALUE2 = doc.CreateAttribute("VALUE");

                    attribVALUE.Value = databaseName;
                    attribVALUE1.Value = databaseName;
                    attribVALUE2.Value = databaseName;

                    XmlAttribute attribNAME = doc.CreateAttribute("NAME");
                    XmlAttribute attribNAME1 = doc.CreateAttribute("NAME");
                    XmlAttribute attribNAME2 = doc.CreateAttribute("NAME");
                    List<CdfModels.CodeNumbers> lstmodel = objHeaderInfo.CodeNumbers;
                    // Needs at least three CodeNumbers entries; a shorter list throws
                    // ArgumentOutOfRangeException at the first missing index, and nothing is
                    // saved.
                    attribNAME.Value = lstmodel[0].Text;
                    attribNAME1.Value = lstmodel[1].Text;
                    attribNAME2.Value = lstmodel[2].Text;
                    string strlabel = lstmodel[0].Text;
                    string strlabel1 = lstmodel[1].Text;
                    string strlabel2 = lstmodel[2].Text;

                    XmlAttribute attribLabel = doc.CreateAttribute("Label");
                    XmlAttribute attribLabel1 = doc.CreateAttribute("Label");
                    XmlAttribute attribLabel2 = doc.CreateAttribute("Label");
                    attribLabel.Value = strlabel;
                    attribLabel1.Value = strlabel1;
                    attribLabel2.Value = strlabel2;

                    XmlAttribute attribName4 = doc.CreateAttribute("Name4");
                    XmlAttribute attribName4a = doc.CreateAttribute("Name4");
                    XmlAttribute attribName4b = doc.CreateAttribute("Name4");
                    attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString();
                    // The version string is computed once with the same major.minor rule as EIM
                    // (for example 210 gives "2.10") and then copied to the other two elements'
                    // Name4 attributes.
                    if ((objHeaderInfo.SWVersion / 100).ToString().Length == 1)
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                                            (objHeaderInfo.SWVersion % 100).ToString("00");
                        attribName4a.Value = attribName4.Value;
                        attribName4b.Value = attribName4.Value;
                    }
                    else
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                                            (objHeaderInfo.SWVersion % 100).ToString();
                        attribName4a.Value = attribName4.Value;
                        attribName4b.Value = attribName4.Value;
                    }


                    XmlAttribute attribName3 = doc.CreateAttribute("Name3");
                    XmlAttribute attribName3a = doc.CreateAttribute("Name3");
                    XmlAttribute attribName3b = doc.CreateAttribute("Name3");
                    // Each entry's Name3 is the raw code number of its own CodeNumbers entry, not
                    // a joined list.
                    attribName3.Value = lstmodel[0].CodeNumber;
                    attribName3a.Value = lstmodel[1].CodeNumber;
                    attribName3b.Value = lstmodel[2].CodeNumber;

                    XmlAttribute attribName2 = doc.CreateAttribute("Name2");
                    XmlAttribute attribName2a = doc.CreateAttribute("Name2");
                    XmlAttribute attribName2b = doc.CreateAttribute("Name2");
                    attribName2.Value = strName2;
                    attribName2a.Value = strName2;
                    attribName2b.Value = strName2;

                    XmlAttribute attribDividendValue = doc.CreateAttribute("DividendValue");
                    XmlAttribute attribDividendValue1 = doc.CreateAttribute("DividendValue");
                    XmlAttribute attribDividendValue2 = doc.CreateAttribute("DividendValue");
                    attribDividendValue.Value = "100";
                    attribDividendValue1.Value = "100";
                    attribDividendValue2.Value = "100";

                    XmlAttribute attribStatusInfo = doc.CreateAttribute("StatusInfo");
                    XmlAttribute attribStatusInfo1 = doc.CreateAttribute("StatusInfo");
                    XmlAttribute attribStatusInfo2 = doc.CreateAttribute("StatusInfo");
                    // All three entries point at the same status file name.
                    attribStatusInfo.Value = "EKF_1.0.xml";
                    attribStatusInfo1.Value = "EKF_1.0.xml";
                    attribStatusInfo2.Value = "EKF_1.0.xml";

                    XmlAttribute attribDefault = doc.CreateAttribute("Default");
                    XmlAttribute attribDefault1 = doc.CreateAttribute("Default");
                    XmlAttribute attribDefault2 = doc.CreateAttribute("Default");
                    attribDefault.Value = "Yes";
                    attribDefault1.Value = "Yes";
                    attribDefault2.Value = "Yes";

                    XmlAttribute attribName5 = doc.CreateAttribute("Name5");
                    XmlAttribute attribName5a = doc.CreateAttribute("Name5");
                    XmlAttribute attribName5b = doc.CreateAttribute("Name5");
                    attribName5.Value = strName2;
                    attribName5a.Value = strName2;
                    attribName5b.Value = strName2;

                    // database carries CodeNumbers entry 0, database1 carries entry 1 and
                    // database2 carries entry 2.
                    database.Attributes.Append(attribVALUE);
                    database.Attributes.Append(attribNAME);
                    database.Attributes.Append(attribLabel);
                    database.Attributes.Append(attribName2);
                    database.Attributes.Append(attribName3);
                    database.Attributes.Append(attribName4);
                    database.Attributes.Append(attribDividendValue);
                    database.Attributes.Append(attribStatusInfo);
                    database.Attributes.Append(attribDefault);
                    database.Attributes.Append(attribName5);

                    database1.Attributes.Append(attribVALUE1);
                    database1.Attributes.Append(attribNAME1);
                    database1.Attributes.Append(attribLabel1);
                    database1.Attributes.Append(attribName2a);
                    database1.Attributes.Append(attribName3a);
                    database1.Attributes.Append(attribName4a);
                    database1.Attributes.Append(attribDividendValue1);
                    database1.Attributes.Append(attribStatusInfo1);
                    database1.Attributes.Append(attribDefault1);
                    database1.Attributes.Append(attribName5a);

                    database2.Attributes.Append(attribVALUE2);
                    database2.Attributes.Append(attribNAME2);
                    database2.Attributes.Append(attribLabel2);
                    database2.Attributes.Append(attribName2b);
                    database2.Attributes.Append(attribName3b);
                    database2.Attributes.Append(attribName4b);
                    database2.Attributes.Append(attribDividendValue2);
                    database2.Attributes.Append(attribStatusInfo2);
                    database2.Attributes.Append(attribDefault2);
                    database2.Attributes.Append(attribName5b);

                    // The three calls build the order step by step. InsertBefore puts entry 0 at
                    // the top; InsertAfter(database2, FirstChild) puts entry 2 right after it;
                    // InsertAfter(database1, FirstChild) then places entry 1 between them. The
                    // result is entries 0, 1, 2 above the older content, and reordering these
                    // calls changes the saved order.
                    node.InsertBefore(database, node.FirstChild);
                    node.InsertAfter(database2, node.FirstChild);
                    node.InsertAfter(database1, node.FirstChild);
                    // One save covers all three inserts, so either all three entries reach the
                    // file or none do.
                    doc.Save(configfile);
                    returnValue = 1;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the CodeNumber of every CodeNumbers entry whose Text equals variant, joined with
        /// ";" in list order. For example, entries (C1,"X"), (C2,"Y") and (C3,"X") with variant "X"
        /// give "C1;C3". When nothing matches, the result is an empty string; only an empty list
        /// falls back to the header's Name.
        /// </summary>
        private string getCodeNumbers(CdfModels.Header objHeaderInfo, string variant)
        {
            List<string> lstModel = new List<string>();
            if (objHeaderInfo.CodeNumbers.Count > 0)
            {
                for (int i = 0; i < objHeaderInfo.CodeNumbers.Count; i++)
                {
                    string cvCode = objHeaderInfo.CodeNumbers[i].CodeNumber;
                    string cvTextValue = objHeaderInfo.CodeNumbers[i].Text;
                    // A plain string equality test, so the match is exact and case-sensitive.
                    if (variant == cvTextValue)
                    {
                        lstModel.Add(cvCode);
                    }
                }
                // A single match gives just that code with no separator.
                return string.Join(";", lstModel.ToArray());
            }
            else
            {
                return objHeaderInfo.Name.ToString();
            }
        }

        // EKE100
        public int WriteToxmlEKE100(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            int returnValue = 0;  // status code 1 for success
            string configfile = Constants.AppDataPath + "\\ProductConfig.xml";
            List<string> filenames = new List<string>();
            filenames.Add(configfile);
            // Same guard: an empty database name or a null header returns 0 with the file
            // untouched.
            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null)
            {
                for (int i = 0; i < filenames.Count; i++)
                {
                    // PRODUCT NAME
                    string productname = "EKE-100";
                    // This text fills Name2 and Name5 of both EKE-100 entries.
                    string strName2 = "Not Used";

                    XmlDocument doc = new XmlDocument();
                    doc.Load(filenames[i]);
                    // Looks for the PRODUCT whose NAME0 is "EKE-100"; if it is absent, node is
                    // null and the inserts throw before Save.
                    XmlNode node = doc.SelectSingleNode("//PRODUCT[@NAME0='" + productname + "']//DATABASES");

                    // Two entries are built, one from CodeNumbers entry 0 and one from entry 3;
                    // entries 1 and 2 are not written by this method.
                    XmlElement database = doc.CreateElement("DATABASE");
                    XmlElement database1 = doc.CreateElement("DATABASE");

                    XmlAttribute attribVALUE = doc.CreateAttribute("VALUE");
                    XmlAttribute attribVALUE1 = doc.CreateAttribute("VALUE");

                    attribVALUE.Value = databaseName;
                    attribVALUE1.Value = databaseName;

                    XmlAttribute attribNAME = doc.CreateAttribute("NAME");
                    XmlAttribute attribNAME1 = doc.CreateAttribute("NAME");
                    List<CdfModels.CodeNumbers> lstmodel = objHeaderInfo.CodeNumbers;
                    attribNAME.Value = lstmodel[0].Text;
                    // Needs at least four CodeNumbers entries; fewer throws
                    // ArgumentOutOfRangeException before anything is saved.
                    attribNAME1.Value = lstmodel[3].Text;
                    string strlabel = lstmodel[0].Text;
                    string strlabel1 = lstmodel[3].Text;
                    XmlAttribute attribLabel = doc.CreateAttribute("Label");
                    XmlAttribute attribLabel1 = doc.CreateAttribute("Label");
                    attribLabel.Value = strlabel;
                    attribLabel1.Value = strlabel1;

                    XmlAttribute attribName4 = doc.CreateAttribute("Name4");
                    XmlAttribute attribName4a = doc.CreateAttribute("Name4");
                    // Both entries get the same major.minor version string, with the minor padded
                    // only when the major has one digit.
                    if ((objHeaderInfo.SWVersion / 100).ToString().Length == 1)
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString("00");
                        attribName4a.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString("00");
                    }
                    else
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString();
                        attribName4a.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString();
                    }

                    XmlAttribute attribName3 = doc.CreateAttribute("Name3");
                    XmlAttribute attribName3a = doc.CreateAttribute("Name3");
                    // Name3 lists every code number whose Text equals the entry's label. So if
                    // entries 0 and 1 both have Text "X" with codes C1 and C2, the first entry's
                    // Name3 is "C1;C2" and not C1 alone.
                    attribName3.Value = getCodeNumbers(objHeaderInfo, strlabel);
                    attribName3a.Value = getCodeNumbers(objHeaderInfo, strlabel1);

                    XmlAttribute attribName2 = doc.CreateAttribute("Name2");
                    XmlAttribute attribName2a = doc.CreateAttribute("Name2");
                    attribName2.Value = strName2;
                    attribName2a.Value = strName2;

                    XmlAttribute attribDividendValue = doc.CreateAttribute("DividendValue");
                    XmlAttribute attribDividendValue1 = doc.CreateAttribute("DividendValue");
                    attribDividendValue.Value = "100";
                    attribDividendValue1.Value = "100";

                    XmlAttribute attribStatusInfo = doc.CreateAttribute("StatusInfo");
                    XmlAttribute attribStatusInfo1 = doc.CreateAttribute("StatusInfo");
                    // Both entries point at the same status file name.
                    attribStatusInfo.Value = "EKE100_1.0.xml";
                    attribStatusInfo1.Value = "EKE100_1.0.xml";

                    XmlAttribute attribDefault = doc.CreateAttribute("Default");
                    XmlAttribute attribDefault1 = doc.CreateAttribute("Default");
                    attribDefault.Value = "Yes";
                    attribDefault1.Value = "Yes";

                    XmlAttribute attribName5 = doc.CreateAttribute("Name5");
                    XmlAttribute attribName5a = doc.CreateAttribute("Name5");
                    attribName5.Value = strName2;
                    attribName5a.Value = strName2;

                    database.Attributes.Append(attribVALUE);
                    database.Attributes.Append(attribNAME);
                    database.Attributes.Append(attribLabel);
                    database.Attributes.Append(attribName2);
                    database.Attributes.Append(attribName3);
                    database.Attributes.Append(attribName4);
                    database.Attributes.Append(attribDividendValue);
                    database.Attributes.Append(attribStatusInfo);
                    database.Attributes.Append(attribDefault);
                    database.Attributes.Append(attribName5);

                    database1.Attributes.Append(attribVALUE1);
                    database1.Attributes.Append(attribNAME1);
                    database1.Attributes.Append(attribLabel1);
                    database1.Attributes.Append(attribName2a);
                    database1.Attributes.Append(attribName3a);
                    database1.Attributes.Append(attribName4a);
                    database1.Attributes.Append(attribDividendValue1);
                    database1.Attributes.Append(attribStatusInfo1);
                    database1.Attributes.Append(attribDefault1);
                    database1.Attributes.Append(attribName5a);

                    // Entry 0 goes to the top, and InsertAfter(FirstChild) then places entry 3
                    // directly below it, ahead of the older entries.
                    node.InsertBefore(database, node.FirstChild);
                    node.InsertAfter(database1, node.FirstChild);
                    // One save covers both inserts.
                    doc.Save(configfile);
                    returnValue = 1;
                }
            }
            return returnValue;
        }

        // EKE110
        public int WriteToxmlEKE110(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            int returnValue = 0;  // status code 1 for success
            string configfile = Constants.AppDataPath + "\\ProductConfig.xml";
            List<string> filenames = new List<string>();
            filenames.Add(configfile);
            // Same guard as the other writers; rejected input returns 0 without loading the file.
            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null)
            {
                for (int i = 0; i < filenames.Count; i++)
                {
                    // PRODUCT NAME
                    string productname = "EKE-110";
                    string strName2 = "Not Used";

                    XmlDocument doc = new XmlDocument();
                    doc.Load(filenames[i]);
                    // Looks for the PRODUCT whose NAME0 is "EKE-110"; only one DATABASE entry is
                    // added for it.
                    XmlNode node = doc.SelectSingleNode("//PRODUCT[@NAME0='" + productname + "']//DATABASES");

                    XmlElement database = doc.CreateElement("DATABASE");
                    XmlAttribute attribVALUE = doc.CreateAttribute("VALUE");
                    attribVALUE.Value = databaseName;
                    XmlAttribute attribNAME = doc.CreateAttribute("NAME");
                    List<CdfModels.CodeNumbers> lstmodel = objHeaderInfo.CodeNumbers;
                    // Only CodeNumbers entry 0 feeds NAME and Label; an empty list throws
                    // ArgumentOutOfRangeException here.
                    attribNAME.Value = lstmodel[0].Text;
                    string strlabel = lstmodel[0].Text;
                    XmlAttribute attribLabel = doc.CreateAttribute("Label");
                    attribLabel.Value = strlabel;

                    XmlAttribute attribName4 = doc.CreateAttribute("Name4");
                    // The same version rule as the other writers: 105 gives "1.05", 1205 gives
                    // "12.5".
                    if ((objHeaderInfo.SWVersion / 100).ToString().Length == 1)
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString("00");
                    }
                    else
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString();
                    }

                    XmlAttribute attribName3 = doc.CreateAttribute("Name3");
                    // Name3 joins the codes of all entries whose Text equals entry 0's Text, so it
                    // holds at least entry 0's own code.
                    attribName3.Value = getCodeNumbers(objHeaderInfo, strlabel);

                    XmlAttribute attribName2 = doc.CreateAttribute("Name2");
                    attribName2.Value = strName2;

                    XmlAttribute attribDividendValue = doc.CreateAttribute("DividendValue");
                    attribDividendValue.Value = "100";

                    XmlAttribute attribStatusInfo = doc.CreateAttribute("StatusInfo");
                    attribStatusInfo.Value = "EKE100_1.0.xml";

                    XmlAttribute attribDefault = doc.CreateAttribute("Default");
                    attribDefault.Value = "Yes";

                    XmlAttribute attribName5 = doc.CreateAttribute("Name5");
                    attribName5.Value = strName2;

                    database.Attributes.Append(attribVALUE);
                    database.Attributes.Append(attribNAME);
                    database.Attributes.Append(attribLabel);
                    database.Attributes.Append(attribName2);
                    database.Attributes.Append(attribName3);
                    database.Attributes.Append(attribName4);
                    database.Attributes.Append(attribDividendValue);
                    database.Attributes.Append(attribStatusInfo);
                    database.Attributes.Append(attribDefault);
                    database.Attributes.Append(attribName5);

                    // The new entry goes to the top of DATABASES; a missing "EKE-110" product
                    // makes node null, so this throws and nothing is saved.
                    node.InsertBefore(database, node.FirstChild);
                    doc.Save(configfile);

                    returnValue = 1;
                }
            }
            return returnValue;
        }

        // EKC
        public int WriteToxmlEKC(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            int returnValue = 0;  // status code 1 for success
            string configfile = Constants.AppDataPath + "\\ProductConfig.xml";
            List<string> filenames = new List<string>();
            filenames.Add(configfile);
            // Same guard; rejected input returns 0 and neither ProductConfig.xml nor
            // EKC_Variants.txt is touched.
            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null)
            {
                for (int i = 0; i < filenames.Count; i++)
                {
                    // PRODUCT NAME
                    string productname = "EKC22x";
                    string strName2 = "Not Used";

                    XmlDocument doc = new XmlDocument();
                    doc.Load(filenames[i]);
                    // Looks for the PRODUCT whose NAME0 is "EKC22x".
                    XmlNode node = doc.SelectSingleNode("//PRODUCT[@NAME0='" + productname + "']//DATABASES");

                    XmlElement database = doc.CreateElement("DATABASE");
                    XmlAttribute attribVALUE = doc.CreateAttribute("VALUE");
                    attribVALUE.Value = databaseName;
                    XmlAttribute attribNAME = doc.CreateAttribute("NAME");
                    List<CdfModels.CodeNumbers> lstmodel = objHeaderInfo.CodeNumbers;
                    // Here NAME comes from the header's AppType, while Label still comes from
                    // CodeNumbers entry 0, so the two can differ.
                    attribNAME.Value = objHeaderInfo.AppType.ToString();
                    string strlabel = lstmodel[0].Text;

                    XmlAttribute attribLabel = doc.CreateAttribute("Label");
                    attribLabel.Value = strlabel;

                    XmlAttribute attribName4 = doc.CreateAttribute("Name4");
                    // The value from EKC_Variants.txt is not put on any attribute; it is only
                    // passed to addVariant, which needs it to decide whether to append a line, so
                    // the lookup must come first.
                    string appType = getName1FromAppType(objHeaderInfo.AppType);
                    // This writes to EKC_Variants.txt before the XML is saved. If a later step
                    // throws, the appended variant line remains while ProductConfig.xml stays
                    // unchanged. A matching line whose second field is empty also counts as not
                    // found, so a new line is appended again.
                    addVariant(objHeaderInfo, appType);

                    attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString();
                    // The major.minor rule shared with the other writers picks the final Name4
                    // value.
                    if ((objHeaderInfo.SWVersion / 100).ToString().Length == 1)
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString("00");
                    }
                    else
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString();
                    }

                    XmlAttribute attribName3 = doc.CreateAttribute("Name3");
                    // Name3 joins the codes of all CodeNumbers entries whose Text equals entry 0's
                    // Text.
                    attribName3.Value = getCodeNumbers(objHeaderInfo, strlabel);

                    XmlAttribute attribName2 = doc.CreateAttribute("Name2");
                    attribName2.Value = strName2;

                    XmlAttribute attribDividendValue = doc.CreateAttribute("DividendValue");
                    attribDividendValue.Value = "100";

                    XmlAttribute attribStatusInfo = doc.CreateAttribute("StatusInfo");
                    // The fixed EKC status file name is used regardless of AppType.
                    attribStatusInfo.Value = "EKC_1.0.xml";

                    XmlAttribute attribDefault = doc.CreateAttribute("Default");
                    attribDefault.Value = "Yes";

                    XmlAttribute attribName5 = doc.CreateAttribute("Name5");
                    attribName5.Value = strName2;

                    database.Attributes.Append(attribVALUE);
                    database.Attributes.Append(attribNAME);
                    database.Attributes.Append(attribLabel);
                    database.Attributes.Append(attribName2);
                    database.Attributes.Append(attribName3);
                    database.Attributes.Append(attribName4);
                    database.Attributes.Append(attribDividendValue);
                    database.Attributes.Append(attribStatusInfo);
                    database.Attributes.Append(attribDefault);
                    database.Attributes.Append(attribName5);

                    // Inserted at the top of DATABASES; if the "EKC22x" product is absent, node is
                    // null and this throws after the variant file may already have been appended
                    // to.
                    node.InsertBefore(database, node.FirstChild);
                    doc.Save(configfile);

                    returnValue = 1;
                }
            }
            return returnValue;
        }

        // get Name1 from AppType for EKC
        private string getName1FromAppType(string appType)
        {
            // Returns the second '#'-separated field of the first line in EKC_Variants.txt that
            // contains appType followed by '#'. It returns an empty string when the file is
            // missing or no line matches. For a line "T1#Some text#C1,C2#" and appType "T1", the
            // result is "Some text".
            string strRetVal = string.Empty;
            string variantFile = Constants.AppDataPath + "\\EKC_Variants.txt";
            if (System.IO.File.Exists(variantFile))
            {
                using (StreamReader sR = new StreamReader(variantFile))
                {
                    // Peek returns -1 at end of stream, so the loop reads every line until a match
                    // breaks out.
                    while (sR.Peek() >= 0)
                    {
                        string readString = sR.ReadLine();
                        // The test is a substring search anywhere in the line, not only at its
                        // start, so appType "T1" also matches a line beginning "XT1#". A matched
                        // line always contains '#', so Split yields at least two parts and index 1
                        // exists.
                        if (readString.IndexOf(appType + "#") > -1)
                        {
                            strRetVal = readString.Split('#')[1].ToString();
                            // The first matching line wins; later lines for the same AppType are
                            // never read.
                            break;
                        }
                    }
                }
            }
            return strRetVal;
        }

        /// <summary>
        /// Acts only when variant is empty, meaning getName1FromAppType found no usable line. It
        /// then appends AppType#Description#codes#mApplicationUID, so a later lookup of the same
        /// AppType returns the header's Description as the second field.
        /// </summary>
        private void addVariant(CdfModels.Header objHeaderInfo, string variant)
        {
            if (string.IsNullOrEmpty(variant))
            {
                //Type of codeNumber
                string strByte = string.Empty;
                List<string> strByteList = new List<string>();
                // The codes are joined with "," here, unlike the ";" in getCodeNumbers; codes C1
                // and C2 become "C1,C2", and an empty list stores the header's Name instead.
                if (objHeaderInfo.CodeNumbers.Count > 0)
                {
                    for (int i = 0; i < objHeaderInfo.CodeNumbers.Count; i++)
                    {
                        string strCode = objHeaderInfo.CodeNumbers[i].CodeNumber;
                        strByteList.Add(strCode);
                    }
                    strByte = string.Join(",", strByteList.ToArray());
                }
                else
                {
                    strByte = objHeaderInfo.Name.ToString();
                }

                //Write entries into EKC_Variants if AppType not present
                string variantFile = Constants.AppDataPath + "\\EKC_Variants.txt";
                // Appends only to a file that already exists; a missing EKC_Variants.txt is not
                // created, and the method returns without writing.
                if (System.IO.File.Exists(variantFile))
                {
                    using (StreamWriter sW = File.AppendText(variantFile))
                    {
                        //CR -38 : To Add an entry in EKC_Variants.txt file, along with mApplicationUID

                        sW.WriteLine(Environment.NewLine);
                        // The preceding WriteLine(Environment.NewLine) writes two line breaks, so
                        // an empty line can sit before this entry; it has no '#' and is never
                        // matched. A '#' inside Description would end the value that
                        // getName1FromAppType returns at that character.
                        sW.WriteLine(objHeaderInfo.AppType + "#" + objHeaderInfo.Description + "#" + strByte
                        + "#" + mApplicationUID);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the trimmed text after the last comma of Description, so "Unit, rev A, PV 2.1"
        /// gives "PV 2.1". With no comma, the whole trimmed Description is returned, and a null
        /// Description throws NullReferenceException.
        /// </summary>
        private string parsePVVersionFromDescription(string Description)
        {
            string[] str = Description.Split(',');
            return str[str.Length - 1].Trim();
        }

        // CRO
        public int WriteToxmlCRO(CdfModels.Header objHeaderInfo, string databaseName, string AppEnumValues)
        {
            // Same guard as the other writers: an empty database name or a null header returns 0
            // without loading the file.
            int returnValue = 0;  // status code 1 for success
            string configfile = Constants.AppDataPath + "\\ProductConfig.xml";
            List<string> filenames = new List<string>();
            filenames.Add(configfile);
            if (!string.IsNullOrEmpty(databaseName) && objHeaderInfo != null)
            {
                for (int i = 0; i < filenames.Count; i++)
                {
                    // PRODUCT NAME
                    string productname = objHeaderInfo.AppFamilyName;

                    XmlDocument doc = new XmlDocument();
                    doc.Load(filenames[i]);
                    // The product name comes from the header's AppFamilyName and is placed between
                    // single quotes in the XPath; a PRODUCT with that NAME0 must exist, or node is
                    // null and the insert throws.
                    XmlNode node = doc.SelectSingleNode("//PRODUCT[@NAME0='" + productname + "']//DATABASES");

                    XmlElement database = doc.CreateElement("DATABASE");
                    XmlAttribute attribVALUE = doc.CreateAttribute("VALUE");
                    attribVALUE.Value = databaseName;
                    XmlAttribute attribNAME = doc.CreateAttribute("NAME");
                    List<CdfModels.CodeNumbers> lstmodel = objHeaderInfo.CodeNumbers;
                    // NAME and Label both take the header's HWType rather than a CodeNumbers text.
                    attribNAME.Value = objHeaderInfo.HWType;
                    string strlabel = objHeaderInfo.HWType;

                    XmlAttribute attribLabel = doc.CreateAttribute("Label");
                    attribLabel.Value = strlabel;

                    XmlAttribute attribName4 = doc.CreateAttribute("Name4");
                    if ((objHeaderInfo.SWVersion / 100).ToString().Length == 1)
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString("00");
                    }
                    else
                    {
                        attribName4.Value = (objHeaderInfo.SWVersion / 100).ToString() + "." +
                        (objHeaderInfo.SWVersion % 100).ToString();
                    }

                    XmlAttribute attribName3 = doc.CreateAttribute("Name3");
                    // Name3 joins entry 0's code and text with a hyphen, so code "C1" and text
                    // "Std" give "C1-Std", while Name2 holds the code alone; an empty CodeNumbers
                    // list throws here.
                    attribName3.Value = lstmodel[0].CodeNumber + "-" + lstmodel[0].Text;

                    XmlAttribute attribName2 = doc.CreateAttribute("Name2");
                    attribName2.Value = lstmodel[0].CodeNumber;

                    XmlAttribute attribDividendValue = doc.CreateAttribute("DividendValue");
                    attribDividendValue.Value = "100";

                    // The status file name is derived from the hardware type rather than fixed, so
                    // HWType "H7" gives "H7_StatusInfo.xml".
                    StringBuilder strBuildstatusInfo = new StringBuilder();
                    strBuildstatusInfo.Append(objHeaderInfo.HWType);
                    strBuildstatusInfo.Append("_");
                    strBuildstatusInfo.Append("StatusInfo.xml");

                    XmlAttribute attribStatusInfo = doc.CreateAttribute("StatusInfo");
                    attribStatusInfo.Value = strBuildstatusInfo.ToString();

                    XmlAttribute attribDefault = doc.CreateAttribute("Default");
                    attribDefault.Value = "Yes";

                    XmlAttribute attribName5 = doc.CreateAttribute("Name5");
                    // Name5 takes the last comma-separated part of the header's Description
                    // instead of a fixed text.
                    attribName5.Value = parsePVVersionFromDescription(objHeaderInfo.Description);

                    database.Attributes.Append(attribVALUE);
                    database.Attributes.Append(attribNAME);
                    database.Attributes.Append(attribLabel);
                    database.Attributes.Append(attribName2);
                    database.Attributes.Append(attribName3);
                    database.Attributes.Append(attribName4);
                    database.Attributes.Append(attribDividendValue);
                    database.Attributes.Append(attribStatusInfo);
                    database.Attributes.Append(attribDefault);
                    database.Attributes.Append(attribName5);

                    // Inserted at the top of DATABASES; as in the other writers, an empty
                    // DATABASES makes InsertBefore append the entry.
                    node.InsertBefore(database, node.FirstChild);
                    doc.Save(configfile);
                    // Set only after Save returns; an exception from any earlier step propagates
                    // and the method returns nothing.
                    returnValue = 1;
                }
            }
            return returnValue;
        }
    }
}
