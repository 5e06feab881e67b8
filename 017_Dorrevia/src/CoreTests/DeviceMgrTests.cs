namespace Dorrevia.CoreTests
{
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml;
    using Dorrevia.Core;
    using Dorrevia.Framework;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Moq;

    /// <summary>
    /// The start job and the core rules the other jobs rest on, through the program's own code.
    /// </summary>
    [TestClass]
    public class DeviceMgrTests
    {
        private static readonly string SettingsFile = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
        private static readonly string ProductConfigFile = Path.Combine(Constants.AppDataPath, "ProductConfig.xml");
        private static DeviceMgr mDeviceMgr;

        /// <summary>
        /// The client starts the engine before anything else; every test here does the same.
        /// </summary>
        [AssemblyInitialize]
        public static void StartEngine(TestContext context)
        {
            mDeviceMgr = new DeviceMgr();
            Assert.AreEqual(1, mDeviceMgr.Init());
        }

        [TestMethod]
        public void InitOnNewDataFolderCreatesSettingsAndCatalogue()
        {
            File.Delete(SettingsFile);
            File.Delete(ProductConfigFile);

            Assert.AreEqual(1, new DeviceMgr().Init());

            Assert.AreEqual(1, new Settings().GetDefaultLanguage(out string language));
            Assert.AreEqual("English (United States)", language);
            Assert.IsTrue(File.Exists(ProductConfigFile));
        }

        [TestMethod]
        public void SettingsInitRewritesAFileLackingAReferenceName()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SettingsFile);
            XmlNode user = doc.SelectSingleNode("SETTINGS/Group/SettingsName[@name='USER']");
            user.ParentNode.RemoveChild(user);
            doc.Save(SettingsFile);

            Assert.AreEqual(1, new Settings().Init());

            doc.Load(SettingsFile);
            Assert.IsNotNull(doc.SelectSingleNode("SETTINGS/Group/SettingsName[@name='USER']"));
        }

        [TestMethod]
        public void ProductConfigLooksUpAFamilyEntryAndMissesAnUnknownFamily()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProductConfigFile);
            XmlElement product = (XmlElement)doc.SelectSingleNode("PRODUCTS/PRODUCT[ASSEMBLYS/ASSEMBLY[@NAME='CONFIGASSEMBLY']]");
            Assert.IsNotNull(product, "the catalogue names no product library");
            string name0 = product.GetAttribute("NAME0");
            string expected = ((XmlElement)product.SelectSingleNode("ASSEMBLYS/ASSEMBLY[@NAME='CONFIGASSEMBLY']")).GetAttribute("VALUE");

            ProductConfig productConfig = new ProductConfig();
            Assert.AreEqual(1, productConfig.Init());
            Assert.AreEqual(1, productConfig.GetProductConfigInfo(name0, "ASSEMBLY", "CONFIGASSEMBLY", "VALUE", out string className));
            Assert.AreEqual(expected, className);
            Assert.AreEqual(0, productConfig.GetProductConfigInfo("NO-SUCH-FAMILY", "ASSEMBLY", "CONFIGASSEMBLY", "VALUE", out className));
        }

        [TestMethod]
        public void StatusDescriptionsComeFromTheCoreResources()
        {
            Assert.AreEqual("Communication Timeout", mDeviceMgr.GetStatusDescription(Constants.READ_TIMEOUT));
            Assert.AreEqual("Invalid Error Code", mDeviceMgr.GetStatusDescription(5));
        }

        [TestMethod]
        public void DiscoveryReportsTheEngineStartedAndStoppedCodes()
        {
            Mock<IController> controller = new Mock<IController>();
            Mock<IDiscoveryStatus> receiver = controller.As<IDiscoveryStatus>();

            Assert.AreEqual(1, mDeviceMgr.StartDiscoveryEngine(controller.Object));
            SpinWait.SpinUntil(() => receiver.Invocations.Count == 2, 60000);

            CollectionAssert.AreEqual(new[] { Constants.CORE_ENGINESTARTED, Constants.CORE_ENGINESTOPPED },
                receiver.Invocations.Select(call => (int)call.Arguments[0]).ToArray());
        }

        [TestMethod]
        public void PasswordSetForAUserAuthenticatesOnlyThatPassword()
        {
            Assert.AreEqual(string.Empty, mDeviceMgr.GetPasswordFor("Automation"));
            try
            {
                Assert.IsTrue(mDeviceMgr.UpdatePassword("Automation", "s3cret"));
                Assert.IsTrue(mDeviceMgr.AuthenticateUser("Automation", "s3cret"));
                Assert.IsFalse(mDeviceMgr.AuthenticateUser("Automation", "other"));
                Assert.IsFalse(mDeviceMgr.UpdatePassword("Nobody", "s3cret"));
            }
            finally
            {
                mDeviceMgr.UpdatePassword("Automation", string.Empty);
            }
        }
    }
}
