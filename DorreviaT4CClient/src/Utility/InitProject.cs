/*
 * Brings the machine-wide ProductConfig.xml in line with the copy shipped beside the executable,
 * after the controller initialises. compareProductConfig drives the sequence: it tries to open up
 * the data folder's permissions, then deletes the user file's entries for controller products
 * outside six fixed families. Next, compareXMLFiles copies or merges entries from the installed
 * file, updateProductConfig reorders some families, and RemoveDatabase drops one database version.
 * Each step loads the file from disk and saves it again, so each step sees the previous step's
 * saved result and the order matters.
 */
using Dorrevia.Framework;
using Dorrevia.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Dorrevia.T4CClient.Utility
{
    [ExcludeFromCodeCoverage]
    public class InitProject
    {
        private readonly IController mController;


        public InitProject(IController objIController)
        {
            this.mController = objIController;
        }

        public void Init()
        {
            // Only a return of 1 from the controller's Init starts the update; any other value
            // leaves ProductConfig.xml untouched.
            int RetVal = mController.Init();
            if (RetVal == 1)
            {
                compareProductConfig();
            }
        }

        /// <summary>
        /// Merges the installed ProductConfig.xml into the one under AppDataPath, saving once at
        /// the end, and changes nothing if either file is missing. Families outside
        /// CDFSupportedFamily are replaced wholesale by the installed entry. Families inside it
        /// keep the user entry and only gain missing DATABASE elements, or are appended whole when
        /// absent.
        /// </summary>
        private static void compareXMLFiles()
        {
            //using path of application
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            string codeBase = execAssembly.CodeBase;
            // CodeBase is a file URI, so its directory is passed through Uri and LocalPath to get
            // an ordinary Windows path.
            Uri uri = new Uri(Path.GetDirectoryName(codeBase));
            string exe_path = uri.LocalPath;

            string programProductConfigPath = Path.Combine(exe_path + "\\ProductConfig.xml");
            string productConfigPath = Path.Combine(Constants.AppDataPath + "\\ProductConfig.xml");
            if (!File.Exists(programProductConfigPath) || !File.Exists(productConfigPath))
            {
                return;
            }
            XmlDocument programProductConfigDoc = new XmlDocument();
            programProductConfigDoc.Load(programProductConfigPath);

            XmlDocument productConfigDoc = new XmlDocument();
            productConfigDoc.Load(productConfigPath);

            XmlNode productsRoot = productConfigDoc.SelectSingleNode("/PRODUCTS");
            // A loaded file without a PRODUCTS root gets one created here, so the later appends
            // have a parent.
            if (productsRoot == null)
            {
                productsRoot = productConfigDoc.CreateElement("PRODUCTS");
                productConfigDoc.AppendChild(productsRoot);
            }

            XmlNodeList programProductNodes = programProductConfigDoc.SelectNodes("/PRODUCTS/PRODUCT");

            // compareProductConfig skips the same six names in its own condition, so keep both
            // lists in step when a family is added.
            HashSet<string> CDFSupportedFamily = new HashSet<string>()
            {
                "AK-CC55",
                "AK-CC25",
                "EKF",
                "EKE-100",
                "EKC22x",
                "EKE-110"
            };

            foreach (XmlNode programProductNode in programProductNodes)
            {
                string namevalue = programProductNode.Attributes["NAME0"]?.Value;

                if (string.IsNullOrEmpty(namevalue))
                {
                    continue; // Skip to the next iteration if the namevalue is empty
                }

                XmlNode existingProductNode = productConfigDoc.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0='" + namevalue + "']");

                // Example: for an installed ERC21x entry, which is not in the set, any user ERC21x
                // entry is removed and a copy of the installed one is appended. An EKF entry
                // already in the user file instead goes to the DATABASE merge.
                if (!CDFSupportedFamily.Contains(namevalue))
                {
                    updateProductConfigProductEntryForNotCDFSupportedFamily(existingProductNode, productsRoot, productConfigDoc, programProductNode);
                    continue;
                }

                if (!string.IsNullOrEmpty(namevalue) && existingProductNode == null)
                {
                    updateProductConfigNewProductEntry(productsRoot, productConfigDoc, programProductNode);
                }
                else
                {
                    updateProductConfigForMissingDBEntries(existingProductNode, programProductNode, productConfigDoc);
                }
            }
            productConfigDoc.Save(productConfigPath);
        }

        /// <summary>
        /// ImportNode makes a deep copy owned by productConfigDoc; appending a node that belongs to
        /// the other document directly would throw. The PRODUCTS lookup runs only when the caller
        /// passes null.
        /// </summary>
        private static void updateProductConfigNewProductEntry(XmlNode productsRoot, XmlDocument productConfigDoc, XmlNode programProductNode)
        {
            if (productsRoot == null)
            {
                productsRoot = productConfigDoc.SelectSingleNode("/PRODUCTS");
            }

            if (productsRoot != null)
            {
                XmlNode importedProduct = productConfigDoc.ImportNode(programProductNode, true);
                productsRoot.AppendChild(importedProduct);
            }
        }

        /// <summary>
        /// Replacing an entry moves it to the end of PRODUCTS, which is why updateProductConfig
        /// later repositions some families. Nothing happens when productsRoot is null.
        /// </summary>
        private static void updateProductConfigProductEntryForNotCDFSupportedFamily(XmlNode existingProductNode, XmlNode productsRoot, XmlDocument productConfigDoc, XmlNode programProductNode)
        {
            if (productsRoot != null)
            {
                if (existingProductNode != null)
                {
                    // If the product already exists, remove it
                    productsRoot.RemoveChild(existingProductNode);
                }
                XmlNode importedProduct = productConfigDoc.ImportNode(programProductNode, true);
                productsRoot.AppendChild(importedProduct);
            }
        }

        /// <summary>
        /// Creates DATABASES first if it is missing, and never removes an existing user database.
        /// </summary>
        private static void updateProductConfigForMissingDBEntries(XmlNode existingProductNode, XmlNode programProductNode, XmlDocument productConfigDoc)
        {
            // If the product already exists
            if (existingProductNode != null)
            {
                // Check if the DATABASES node exists for the product and its node is missing due to program installation
                XmlNode productDatabases = existingProductNode.SelectSingleNode("DATABASES");
                if (productDatabases == null)
                {
                    productDatabases = existingProductNode.AppendChild(productConfigDoc.CreateElement("DATABASES"));
                }
                XmlNodeList databaseNodes = programProductNode.SelectNodes("DATABASES/DATABASE");
                XmlNodeList existingDatabaseNodes = productDatabases.SelectNodes("DATABASE");

                // Check if the DATABASES node exists for the product
                foreach (XmlNode programDatabase in databaseNodes)
                {
                    // Matching compares the full OuterXml text, so two databases that differ only
                    // in attribute order or whitespace count as different, and the installed one
                    // is added alongside. Example: the user has A and the installed file has A and
                    // B, so only B is appended.
                    bool databaseExists = existingDatabaseNodes.Cast<XmlNode>().Any(db => db.OuterXml == programDatabase.OuterXml);

                    if (!databaseExists)
                    {
                        // Add the new DATABASE node to the DATABASES node
                        XmlNode importedDatabase = productConfigDoc.ImportNode(programDatabase, true);
                        productDatabases.AppendChild(importedDatabase);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless ProductConfig.xml exists and is non-empty. For each controller
        /// product outside the six fixed families, it deletes the matching PRODUCT and saves at
        /// once. Without write access, or on any exception, it shows a message and kills the
        /// process, so the later steps never run.
        /// </summary>
        private void compareProductConfig()
        {
            bool isAccess = false;
            // Check if the AppDataPath folder and its child folders have access to write
            checkAccess(out isAccess);
            Dictionary<string, string[]> productsList = null;
            mController.GetProductsList(out productsList);

            XmlDocument productConfig = new XmlDocument();
            string productConfigPath = Constants.AppDataPath + "\\ProductConfig.xml";
            string productConfigFolderPath = Path.GetDirectoryName(productConfigPath);
            //Check whether the productConfig fle is exists in user folder it is available then comparing productName node with DLL
            if (Directory.Exists(productConfigFolderPath) && File.Exists(productConfigPath))
            {
                FileInfo info = new FileInfo(productConfigPath);
                long size = info.Length;
                // An empty file is skipped, because XmlDocument.Load throws on a document with no
                // root element.
                if (size > 0)
                {
                    productConfig.Load(productConfigPath);
                    foreach (string productName in productsList.Keys)
                    {
                        // Iterate over all the products except cdf suppported family
                        if (productName != "AK-CC55" && productName != "AK-CC25" && productName != "EKF" && productName != "EKE-100" && productName != "EKC22x" && productName != "EKE-110")
                        {
                            try
                            {
                                if (isAccess)
                                {
                                    //Remove all the products along with version information
                                    XmlNode currentProduct = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productName + "']");
                                    if (currentProduct != null)
                                    {
                                        currentProduct.ParentNode.RemoveChild(currentProduct);
                                        productConfig.Save(productConfigPath);
                                    }
                                }
                                else
                                {
                                    MessageBoxDisplay.Show("Access to the path 'C:\\ProgramData\\Appdata\\KoolProg' is denied.", "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    Process.GetCurrentProcess().Kill();
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBoxDisplay.Show(ex.Message, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Process.GetCurrentProcess().Kill();
                            }
                        }
                    }
                    // These three steps reload the file from disk, so the removals above must
                    // already be saved.
                    compareXMLFiles();
                    updateProductConfig();
                    RemoveDatabase(productConfigPath, "EKE-100", "3.10");
                }
            }
        }

        /// <summary>
        /// Checks for folder access before executing
        /// </summary>
        /// <param name="isAccess"></param>
        private void checkAccess(out bool isAccess)
        {
            // Works on a fixed subfolder under the machine-wide application data folder. It clears
            // the folder's read-only attribute and grants the Everyone SID full control, inherited
            // by subfolders and files but, through NoPropagateInherit, only one level down. Any
            // failure, such as a missing folder or no right to change permissions, leaves isAccess
            // false.
            isAccess = false;
            try
            {
                DirectoryInfo directory = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", @"KoolProg"));
                directory.Attributes &= ~FileAttributes.ReadOnly;

                DirectorySecurity directorySecurity = directory.GetAccessControl();
                directorySecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, (InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit), PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                directory.SetAccessControl(directorySecurity);
                isAccess = true;
            }
            catch
            {
                // Handle any exceptions
                isAccess = false;
            }
        }

        /// <summary>
        /// Repositions families so they read in sequence: EKF directly after ERC21x, and AK-CC55
        /// after EKE1x, followed by EKE-100, EKC22x, EKE-110 and AK-CC25, each directly after the
        /// one before. Each InsertAfter moves its first node to just after its second. Later steps
        /// attach to nodes placed by earlier ones, so the order of the steps matters.
        /// </summary>
        private void updateProductConfig()
        {
            XmlDocument productConfig = new XmlDocument();
            string productConfigPath = Constants.AppDataPath + "\\ProductConfig.xml";
            string productConfigFolderPath = Path.GetDirectoryName(productConfigPath);
            //Check whether the productConfig fle is exists in user folder it is available then comparing productName node with DLL
            if (Directory.Exists(productConfigFolderPath) && File.Exists(productConfigPath))
            {
                FileInfo info = new FileInfo(productConfigPath);
                long size = info.Length;
                if (size > 0)
                {
                    productConfig.Load(productConfigPath);
                    // A family missing from the catalogue is not moved.
                    string productFamilyName = "ERC21x";
                    XmlNode familyName = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='EKF']");
                    XmlNode erc21x = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productFamilyName + "']");
                    if (familyName != null && erc21x != null)
                        familyName.ParentNode.InsertAfter(familyName, erc21x);

                    string productFamilyName1 = "EKE1x";
                    XmlNode familyName1 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='AK-CC55']");
                    XmlNode erc21x1 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productFamilyName1 + "']");
                    if (familyName1 != null && erc21x1 != null)
                        familyName1.ParentNode.InsertAfter(familyName1, erc21x1);

                    // Move EKE-100 family below AK-CC55 family
                    string productFamilyName2 = "AK-CC55";
                    XmlNode erc21x2 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='EKE-100']");
                    XmlNode erc21x3 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productFamilyName2 + "']");
                    if (erc21x2 != null && erc21x3 != null)
                        erc21x2.ParentNode.InsertAfter(erc21x2, erc21x3);

                    // Move EKC22x family below EKE-100 family
                    string productFamilyName3 = "EKE-100";
                    XmlNode familyName4 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='EKC22x']");
                    XmlNode erc21x4 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productFamilyName3 + "']");
                    if (familyName4 != null && erc21x4 != null)
                        familyName4.ParentNode.InsertAfter(familyName4, erc21x4);

                    // Move EKE-110 family below EKC22x family
                    string productFamilyName4 = "EKC22x";
                    XmlNode familyName5 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='EKE-110']");
                    XmlNode erc21x5 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productFamilyName4 + "']");
                    if (familyName5 != null && erc21x5 != null)
                        familyName4.ParentNode.InsertAfter(familyName5, erc21x5);

                    // Move AK-CC25 family below EKE-110 family
                    string productFamilyName5 = "EKE-110";
                    XmlNode familyName6 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='AK-CC25']");
                    XmlNode erc21x6 = productConfig.SelectSingleNode("/PRODUCTS/PRODUCT[@NAME0 ='" + productFamilyName5 + "']");
                    // AK-CC25 moves only when EKC22x is also present, because the parent is taken
                    // from the EKC22x node.
                    if (familyName4 != null && familyName6 != null && erc21x6 != null)
                        familyName4.ParentNode.InsertAfter(familyName6, erc21x6);
                    productConfig.Save(productConfigPath);
                }
            }
        }

        /// <summary>
        /// Finds the first PRODUCT whose NAME0 equals productName and removes its DATABASE children
        /// whose Name4 text equals version exactly, so "3.10" removes "3.10" but not "3.1". It
        /// returns without saving if the file, the product or DATABASES is missing; otherwise it
        /// saves even when nothing matched.
        /// </summary>
        private static void RemoveDatabase(string filePath, string productName, string version)
        {
            if (!File.Exists(filePath)) return;

            XDocument doc = XDocument.Load(filePath);

            XElement product = doc.Descendants("PRODUCT")
                                  .FirstOrDefault(p => (string)p.Attribute("NAME0") == productName);

            if (product == null) return;

            XElement databases = product.Element("DATABASES");
            // ToList fixes the matches before removal, so removing elements does not disturb the
            // lazy query being enumerated.
            List<XElement> toRemove = databases?.Elements("DATABASE")
                                                .Where(d => (string)d.Attribute("Name4") == version)
                                                .ToList();
            if (toRemove == null) return;

            foreach (var d in toRemove)
            {
                d.Remove();
            }

            doc.Save(filePath);
        }
    }
}
