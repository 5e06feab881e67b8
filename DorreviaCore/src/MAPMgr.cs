using Dorrevia.Framework;
using Dorrevia.Utility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace Dorrevia.Core
{
    /// <summary>
    /// Map Mgr
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class MAPMgr : IMAPMgr
    {
        #region Private attributes

        /// <summary>
        /// The English (UK) culture name
        /// </summary>
        private const string ENGLISH_UK_CULTURE = "en-GB";

        /// <summary>
        /// The M log file
        /// </summary>
        private LogFile mLogFile;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MAPMgr"/> class.
        /// </summary>
        public MAPMgr()
        {
            mLogFile = new LogFile();
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="FieldName">Name of the field.</param>
        /// <param name="ColumnName">Name of the column.</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int GetColumnName(string FileName, string FieldName, out string ColumnName)
        {
            int result = (int)ErrorCode.NotExecuted;
            ColumnName = string.Empty;
            string newFieldName = FieldName;

            if (!string.IsNullOrEmpty(FileName))
            {
                string XmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Configurations\" + FileName);
                if (File.Exists(XmlFilePath))
                {
                    if (!string.IsNullOrEmpty(FieldName))
                    {
                        // For translated fields the culture-suffixed name is tried first, e.g.
                        // "Name" under de-DE becomes "Name_de".
                        if (isLanguageSupportedField(FieldName))
                        {
                            newFieldName = getLanguageSupportedField(FieldName);
                        }

                        FileInfo fileinfo = new FileInfo(XmlFilePath);
                        if (fileinfo.Length > 0)
                        {
                            try
                            {
                                XmlTextReader reader = new XmlTextReader(XmlFilePath);
                                reader.XmlResolver = null;
                                XmlDocument doc = new XmlDocument();
                                doc.Load(reader);
                                reader.Close();

                                //Get the root of the XML file.
                                XmlElement root = doc.DocumentElement;
                                XmlNode node;
                                // The field name is inserted into the XPath unescaped, so an
                                // apostrophe in it makes the expression invalid, which is reported
                                // as XmlInvalidException.
                                string element = "ColumnName[@NAME ='" + newFieldName + "']";
                                node = root.SelectSingleNode(element);

                                // If no translated column exists, the lookup falls back to the
                                // plain field name.
                                if (node == null && isLanguageSupportedField(FieldName))
                                {
                                    element = "ColumnName[@NAME ='" + FieldName + "']";
                                    node = root.SelectSingleNode(element);
                                }

                                // If no node matches, ColumnName stays empty and the result stays
                                // NotExecuted.
                                if (node != null)
                                {
                                    // A matching node without a VALUE attribute throws here and is
                                    // reported as XmlInvalidException.
                                    ColumnName = node.Attributes["VALUE"].Value;                                                                  
                                    result = (int)ErrorCode.Success;
                                }
                            }
                            catch
                            {
                                result = (int)ErrorCode.XmlInvalidException;
                            }
                        }
                        else
                        {
                            result = (int)ErrorCode.InvalidFileLength;
                        }
                    }
                    else
                    {
                        result = (int)ErrorCode.InvalidFileName;
                    }
                }
                else
                {
                    result = (int)ErrorCode.MapFileNotFound;
                }
            }
            else
            {
                result = (int)ErrorCode.InvalidFilePath;
            }
            return result;
        }

        /// <summary>
        /// Determines whether [is language supported field] [the specified field name].
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        ///   <c>true</c> if [is language supported field] [the specified field name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool isLanguageSupportedField(string fieldName)
        {
            //Fields which have translated columns
            if (fieldName.Equals("GroupName") || fieldName.Equals("Name") || fieldName.Equals("Enum") || fieldName.Equals("Help"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the name of the language supported field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        /// Language Supported Field
        /// </returns>
        public static string getLanguageSupportedField(string fieldName)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            // Only en-GB maps to the plain field name; en-US and other English cultures get the
            // "_en" suffix instead.
            if (currentCulture.ToString() == ENGLISH_UK_CULTURE)
            {
                return fieldName;
            }
            else
            {
                return fieldName + "_" + currentCulture.TwoLetterISOLanguageName;
            }
        }
    }
}
