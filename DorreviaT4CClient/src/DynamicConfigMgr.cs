/*
 * Creates an object whose type name is read from ProductConfig.xml in the application data folder.
 * GetDynamicUIConfigMgr asks the private lookup for the VALUE attribute of the ASSEMBLY element
 * named UIASSEMBLY under the PRODUCT whose NAME0 matches. It then resolves that string with
 * Type.GetType and instantiates it. The lookup returns 1 and the attribute text when the element
 * is found. It returns 0 and an empty string when the folder or file is missing, the file is
 * empty, or no element matches.
 */
using Dorrevia.Framework;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class DynamicConfigMgr
    {
        /// <summary>
        /// The created object comes back through obj, which stays null when Name0 is empty or no
        /// config entry is found.
        /// </summary>
        public int GetDynamicUIConfigMgr(string Name0, out object obj)
        {
            int retVal = 0;
            obj = null;
            if (!string.IsNullOrEmpty(Name0))
            {
                string attributeValue = string.Empty;
                if (GetProductConfigInfo(Name0, "ASSEMBLY", "UIASSEMBLY", "VALUE", out attributeValue) == 1)
                {
                    // With throwOnError set to true, an unresolvable type name throws instead of
                    // returning null. CreateInstance needs a public parameterless constructor on
                    // that type.
                    obj = Activator.CreateInstance(Type.GetType(attributeValue, true));
                    retVal = 0;
                }
            }
            return retVal;
        }        

        private int GetProductConfigInfo(string Name0, string TagName, string attributeName, string Value, out string attributeValue)
        {
            int funcRetVal = 0;
            attributeValue = string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, external DTDs and entities referenced by the file are not
            // fetched.
            xmlDoc.XmlResolver = null;
            string productConfigPath = Constants.AppDataPath
                                       + "\\ProductConfig.xml";

            string folderPath = Path.GetDirectoryName(productConfigPath);
            
            // A missing folder or file falls through to the final return with 0 and an empty
            // attributeValue.
            if (Directory.Exists(folderPath) && File.Exists(productConfigPath))
            {
                FileInfo fileInfo = new FileInfo(productConfigPath);
                long fileSizeInBytes = fileInfo.Length;
                // A zero-length file is skipped because loading an empty document would throw.
                if (fileSizeInBytes > 0)
                {
                    xmlDoc.Load(productConfigPath);

                    XmlNode node;
                    XmlDocument xDoc = null;
                    XmlElement root = null;
                    // The reader also has its resolver cleared, and it is closed right after
                    // loading so the file is not held open.
                    XmlTextReader xmlreader = new XmlTextReader(productConfigPath);
                    xmlreader.XmlResolver = null;
                    xDoc = new XmlDocument();
                    xDoc.Load(xmlreader);
                    xmlreader.Close();
                    root = xDoc.DocumentElement;
                    // Name0 and attributeName are inserted between single quotes, so the lookup
                    // matches attribute values exactly and is case-sensitive.
                    string xPath = "PRODUCT[@NAME0='" + Name0 + "']/" + TagName + "S/" + TagName + "[@NAME='" + attributeName + "']";
                    node = root.SelectSingleNode(xPath);
                    if (node != null)
                    {
                        // If the matched element lacks the requested attribute, the indexer
                        // returns null and reading Value throws.
                        attributeValue = node.Attributes[Value].Value;
                        funcRetVal = 1;
                    }
                    else
                    {
                        attributeValue = string.Empty;
                        funcRetVal = 0;
                    }

                }
            }

            return funcRetVal;
        }
    }
}
