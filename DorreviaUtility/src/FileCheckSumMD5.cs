/*
 * Computes an MD5 checksum over the content of an XML config's root CNF element, leaving out any
 * CheckSumValue child, and either stores it in the file or checks it against the stored copy.
 * AddCheckSumValue chains VerifyFile, GetDataTocalulate, CalculateCheckSumValue and
 * SaveCheckSumValue, and stops at the first step that does not return 1. ISValidCheckSum reads the
 * stored value and then recomputes it through the same two helpers. Status codes are 1 for
 * success, 0 when a precondition fails, and -17 when saving throws. The checksum element is never
 * part of the hashed text, so writing or replacing it does not feed back into the hash.
 */
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Dorrevia.Utility
{
    public class FileCheckSumMD5
    {
        /// <summary>
        /// Parse Config file, calculate checksum and add it in the same file
        /// </summary>
        public int AddCheckSumValue(string ConfigFilePath)
        {
            // Stays 0 when the file fails VerifyFile or its extension is not exactly ".xml"; the
            // comparison is case-sensitive, so ".XML" also gives 0.
            int function_status = 0;
            string fileExtension = Path.GetExtension(ConfigFilePath);
            if (VerifyFile(ConfigFilePath) && fileExtension == ".xml")
            {
                string datatoCalculate = string.Empty;
                // Each later step runs only after a 1 from the step before; otherwise that step's
                // status is returned unchanged.
                function_status = GetDataTocalulate(ConfigFilePath, out datatoCalculate);
                if (function_status == 1)
                {
                    string checkSum = string.Empty;
                    function_status = CalculateCheckSumValue(datatoCalculate, out checkSum);
                    if (function_status == 1)
                    {
                        function_status = SaveCheckSumValue(checkSum, ConfigFilePath);
                    }
                }
            }
            return function_status;
        }

        /// <summary>
        /// Check if file exits and has some data in it
        /// </summary>
        public bool VerifyFile(string FilePath)
        {
            bool retVal = false;
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath) &&
                new FileInfo(FilePath).Length > 0)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Read Config file, remove the stored checksum element
        /// and store the remaining content of the root element 'CNF' in DatatoCalculate
        /// </summary>
        public int GetDataTocalulate(string ConfigFilePath, out string DatatoCalculate)
        {
            // Nothing here is wrapped in try, so an unreadable file or malformed XML throws to the
            // caller. The root must be named CNF, or xncnf is null and reading InnerXml throws.
            int function_status = 0;
            DatatoCalculate = string.Empty;
            if (!string.IsNullOrEmpty(ConfigFilePath))
            {
                string fileData = File.ReadAllText(ConfigFilePath);
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(fileData);
                XmlNode xncnf = xd.SelectSingleNode("/CNF");
                XmlNode xnCheckSum = xd.SelectSingleNode("/CNF/CheckSumValue");

                if (xnCheckSum != null)
                {
                    // The removal happens only in this in-memory copy; the file on disk is
                    // untouched.
                    xncnf.RemoveChild(xnCheckSum);
                }

                // InnerXml is the markup of CNF's children without the CNF tags themselves, so the
                // root's attributes are not hashed.
                DatatoCalculate = xncnf.InnerXml.ToString();
                function_status = 1;
            }
            return function_status;
        }

        /// <summary>
        /// Calculate checksum with MD5 hash 
        /// </summary>
        public int CalculateCheckSumValue(string DatatoCalculate, out string CheckSumValue)
        {
            int function_status = 0;
            CheckSumValue = string.Empty;
            // Empty text returns 0 with an empty checksum, so a CNF with no remaining children can
            // never receive one.
            if (!string.IsNullOrEmpty(DatatoCalculate))
            {
                MD5 md5 = MD5.Create();
                // ASCII encoding turns every non-ASCII character into '?', so texts that differ
                // only in such characters hash the same.
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(DatatoCalculate);
                byte[] hash = md5.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // Each of the 16 hash bytes becomes two uppercase hex digits, for example 0x0A
                    // gives "0A", so the result is 32 characters long.
                    sb.Append(hash[i].ToString("X2"));
                }
                CheckSumValue = sb.ToString();
                function_status = 1;
            }
            return function_status;
        }

        /// <summary>
        /// Store CheckSum to last of the Config file
        /// This will store as element named 'CheckSumValue' to root element named 'CNF'
        /// or will overwrite if checksum alraedy exist
        /// </summary>
        public int SaveCheckSumValue(string CheckSumValue, string ConfigFilePath)
        {
            int function_status = 0;
            try
            {
                if (!string.IsNullOrEmpty(CheckSumValue) && !string.IsNullOrEmpty(ConfigFilePath))
                {
                    XmlDocument xd = new XmlDocument();
                    // A missing file leaves the status at 0 rather than creating the file.
                    if (File.Exists(ConfigFilePath))
                    {
                        // The file is reloaded from disk here instead of reusing the document
                        // parsed for hashing, so the checksum element is written into the full,
                        // unmodified content.
                        xd.Load(ConfigFilePath);
                        XmlNode rootNode = xd.DocumentElement;
                        // The absolute path only matches under a root named CNF; under any other
                        // root a new CheckSumValue element is appended instead.
                        XmlNode checkSumNode = rootNode.SelectSingleNode("/CNF/CheckSumValue");
                        if (checkSumNode != null)
                        {
                            checkSumNode.InnerText = CheckSumValue;
                        }
                        else
                        {
                            XmlElement checkSum = xd.CreateElement("CheckSumValue");
                            checkSum.InnerText = CheckSumValue;
                            rootNode.AppendChild(checkSum);
                        }
                        xd.Save(ConfigFilePath);
                        function_status = 1;
                    }
                }
            }
            catch
            {
                // Any exception from loading, editing or saving is reported as -17.
                function_status = -17;
            }
            return function_status;
        }

        /// <summary>
        /// This will compare stored checksum with calculated and return the result
        /// </summary>
        public bool ISValidCheckSum(string ConfigFilePath)
        {
            bool retVal = false;
            if (VerifyFile(ConfigFilePath))
            {
                XmlTextReader reader = new XmlTextReader(ConfigFilePath);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                reader.XmlResolver = null;
                XmlDocument xml = new XmlDocument();
                xml.Load(reader);
                reader.Close();
                // Relative to the document element, so only a direct child of the root counts as
                // the stored checksum.
                XmlNode resolutionNode = xml.DocumentElement.SelectSingleNode("CheckSumValue");
                string storedChecksum;
                try
                {
                    storedChecksum = resolutionNode.InnerText;
                }
                // If checksum not present in the ConfigFile
                catch
                {
                    // A missing element leaves resolutionNode null; the exception from reading
                    // InnerText is caught here and reported as false.
                    return false;
                }
                string dataToCalculate = string.Empty;
                // Exceptions from re-reading the file are not caught here and reach the caller.
                int function_status = GetDataTocalulate(ConfigFilePath, out dataToCalculate);
                if (function_status == 1)
                {
                    string calculatedChecksum = string.Empty;
                    function_status = CalculateCheckSumValue(dataToCalculate, out calculatedChecksum);
                    // The match is exact and case-sensitive, so a stored checksum in lowercase hex
                    // never validates.
                    if (function_status == 1 && storedChecksum == calculatedChecksum)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }
    }
}
