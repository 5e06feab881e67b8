/*
 * Exercises DeviceMgr, and the Settings, ProductConfig and Parameter classes beneath it, against
 * the real files in Constants.AppDataPath. One DeviceMgr is started once for the whole test
 * assembly and shared. Tests that change process or file state either restore it in a finally
 * block or check that Init rebuilds it; that state includes the thread culture, the
 * connected-device info, a password, the settings file and the catalogue. Several tests set de-DE
 * to check that numbers are still read correctly where the culture writes decimals with a comma.
 * Private fields are read by reflection where a result is not exposed.
 */
namespace Dorrevia.CoreTests
{
    using System.Collections;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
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
        /// <summary>
        /// Set once by StartEngine and used by the tests that need no fresh instance.
        /// </summary>
        private static DeviceMgr mDeviceMgr;

        /// <summary>
        /// The client starts the engine before anything else; every test here does the same.
        /// </summary>
        [AssemblyInitialize]
        public static void StartEngine(TestContext context)
        {
            // Init must return 1 before the engine is used; an assertion failing in an
            // AssemblyInitialize method fails the whole run.
            mDeviceMgr = new DeviceMgr();
            Assert.AreEqual(1, mDeviceMgr.Init());
        }

        [TestMethod]
        public void InitOnNewDataFolderCreatesSettingsAndCatalogue()
        {
            // File.Delete does nothing when the file is missing, so the test runs whether or not
            // these files exist yet.
            File.Delete(SettingsFile);
            File.Delete(ProductConfigFile);

            // The Init of a fresh DeviceMgr has to write both files again, with the default
            // language and the product catalogue.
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
            // Removes the USER entry from the settings file, so the next Settings.Init finds a
            // reference name missing.
            XmlNode user = doc.SelectSingleNode("SETTINGS/Group/SettingsName[@name='USER']");
            user.ParentNode.RemoveChild(user);
            doc.Save(SettingsFile);

            Assert.AreEqual(1, new Settings().Init());

            doc.Load(SettingsFile);
            // Init has put the USER entry back into the file.
            Assert.IsNotNull(doc.SelectSingleNode("SETTINGS/Group/SettingsName[@name='USER']"));
        }

        [TestMethod]
        public void ProductConfigLooksUpAFamilyEntryAndMissesAnUnknownFamily()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ProductConfigFile);
            // Picks the first product in the catalogue that names a CONFIGASSEMBLY, so the
            // expected class name is read from the file itself rather than fixed in the test.
            XmlElement product = (XmlElement)doc.SelectSingleNode("PRODUCTS/PRODUCT[ASSEMBLYS/ASSEMBLY[@NAME='CONFIGASSEMBLY']]");
            Assert.IsNotNull(product, "the catalogue names no product library");
            string name0 = product.GetAttribute("NAME0");
            string expected = ((XmlElement)product.SelectSingleNode("ASSEMBLYS/ASSEMBLY[@NAME='CONFIGASSEMBLY']")).GetAttribute("VALUE");

            ProductConfig productConfig = new ProductConfig();
            Assert.AreEqual(1, productConfig.Init());
            Assert.AreEqual(1, productConfig.GetProductConfigInfo(name0, "ASSEMBLY", "CONFIGASSEMBLY", "VALUE", out string className));
            Assert.AreEqual(expected, className);
            // A family the catalogue does not contain gives 0.
            Assert.AreEqual(0, productConfig.GetProductConfigInfo("NO-SUCH-FAMILY", "ASSEMBLY", "CONFIGASSEMBLY", "VALUE", out className));
        }

        [TestMethod]
        public void ProductConfigFindsTheVersionRangeDatabaseUnderACommaCulture()
        {
            CultureInfo kept = Thread.CurrentThread.CurrentCulture;
            ProductConfig productConfig = new ProductConfig();
            Assert.AreEqual(1, productConfig.Init());
            try
            {
                // The culture is set after Init, so only the lookup itself runs under the comma
                // culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // No entry of ERC112D has this code, so the 6.0 to 9.0 version range decides.
                Assert.AreEqual(1, productConfig.GetProductConfigInfo("ERC11x", "DATABASE", "ERC112D", "080G0000", "VALUE", out string database));
                Assert.AreEqual("Dorrevia.ERC112_M.db3", database);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kept;
            }
        }

        [TestMethod]
        public void FractionalColumnReadsAsFloatUnderACommaCulture()
        {
            // The databases hold Min, Max and DefaultValue as REAL; a window may run in the user's culture.
            DataTable table = new DataTable();
            // A double column, in the form that REAL values come back in from the databases.
            table.Columns.Add("Min", typeof(double));
            table.Rows.Add(2.5);
            Parameter parameter = new Parameter();
            parameter.SetDataRow(table.Rows[0]);
            CultureInfo kept = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Under de-DE, 2.5 written as text is "2,5", and the read must still give 2.5f.
                Assert.AreEqual(1, parameter.GetColumnValue("Min", out float min));
                Assert.AreEqual(2.5f, min);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kept;
            }
        }

        [TestMethod]
        public void FahrenheitOfAWholeScaleKeepsTheValue()
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "Unit", "DefaultValue", "Min", "Max", "ReadOnly", "Decimal" })
            {
                table.Columns.Add(column);
            }
            // A 0 to 10 °C parameter with default 5 and one decimal; columns added without a type
            // hold strings.
            table.Rows.Add("°C", "5", "0", "10", "0", "1");
            Parameter parameter = new Parameter();
            parameter.SetDataRow(table.Rows[0]);
            parameter.Value = 5;

            // Asks for the same parameter in °F: 5 °C is 5 × 9/5 + 32 = 41 °F and 10 °C is 50 °F,
            // and both come back without a fraction.
            Assert.AreEqual(1, mDeviceMgr.CheckAndConvertUnitInfo("°F", "Unit", "DefaultValue", "Min", "Max", "ReadOnly", "Decimal", parameter,
                out string unit, out string defaultValue, out string minValue, out string maxValue, out string value, out string scale));
            Assert.AreEqual("°F", unit);
            Assert.AreEqual("41", value);
            Assert.AreEqual("41", defaultValue);
            Assert.AreEqual("50", maxValue);
        }

        [TestMethod]
        public void ProductStringWithAnAddressSetsTheProtocol()
        {
            try
            {
                // The slash-separated string contains MODBUSRTUMASTER and COM3, and the info read
                // back must hold them as the protocol and the port.
                Assert.AreEqual(1, mDeviceMgr.SetConnectedDeviceInfo_DeviceConnected(
                    "EKE-100/EKE-100 1V/RS232ModbusRTU/MODBUSRTUMASTER/COM3/Not Used/080G5300/3.20/1/Not Used/RS232ModbusRTU/MODBUSRTUMASTER/COM3"));
                Assert.AreEqual(1, mDeviceMgr.GetConnectedDeviceInfo_DeviceConnected(out ConnectedDeviceInfo info));
                Assert.AreEqual("MODBUSRTUMASTER", info.ProtocolName);
                Assert.AreEqual("COM3", info.CommPort);
            }
            finally
            {
                // The connected-device info lives in the shared DeviceMgr, so it is cleared for
                // the other tests.
                mDeviceMgr.ResetConnectedDeviceInfo();
            }
        }

        [TestMethod]
        public void StatusDescriptionsComeFromTheCoreResources()
        {
            Assert.AreEqual("Communication Timeout", mDeviceMgr.GetStatusDescription(Constants.READ_TIMEOUT));
            // A code the resources do not describe gets the fallback text.
            Assert.AreEqual("Invalid Error Code", mDeviceMgr.GetStatusDescription(5));
        }

        [TestMethod]
        public void DiscoveryReportsTheEngineStartedAndStoppedCodes()
        {
            Mock<IController> controller = new Mock<IController>();
            // As<> adds IDiscoveryStatus to the same mock, so the engine can report status through
            // the controller it is given.
            Mock<IDiscoveryStatus> receiver = controller.As<IDiscoveryStatus>();

            Assert.AreEqual(1, mDeviceMgr.StartDiscoveryEngine(controller.Object));
            // The result of SpinUntil is ignored; if the two reports do not arrive within 60 s,
            // the assertion below fails.
            SpinWait.SpinUntil(() => receiver.Invocations.Count == 2, 60000);

            // The first argument of each report is its code, in the order received: started first,
            // then stopped.
            CollectionAssert.AreEqual(new[] { Constants.CORE_ENGINESTARTED, Constants.CORE_ENGINESTOPPED },
                receiver.Invocations.Select(call => (int)call.Arguments[0]).ToArray());
        }

        [TestMethod]
        public void DevicesAddedFromSeveralThreadsAreAllKept()
        {
            // Discovery stores its last controller through SetXMLValue, which adds a device for an
            // unknown key, while other threads add theirs; the file here does not exist.
            DeviceMgr deviceMgr = new DeviceMgr();
            Assert.AreEqual(1, deviceMgr.Init());
            string file = Path.Combine(Constants.AppDataPath, "NoSuchFile.xml");
            string failure = null;
            // Four threads each add 5000 keys that differ by thread and loop index, so 20000
            // distinct devices are expected if no add is lost.
            Thread[] threads = Enumerable.Range(0, 4).Select(t => new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 5000; i++)
                    {
                        deviceMgr.SetXMLValue("Device" + t + "_" + i, "Admin", "USER", file);
                    }
                }
                catch (System.Exception e)
                {
                    // An exception on any thread is kept here and shown as the assertion message;
                    // when several threads fail, the last one to write this value wins.
                    failure = e.ToString();
                }
            }) { IsBackground = true }).ToArray();
            foreach (Thread thread in threads)
            {
                thread.Start();
            }

            Assert.IsTrue(threads.All(thread => thread.Join(60000)), "adding the devices did not end");
            Assert.IsNull(failure, failure);
            // The device dictionary is private, so its count is read through reflection.
            ICollection devices = (ICollection)typeof(DeviceMgr).GetField("mDeviceDictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(deviceMgr);
            Assert.AreEqual(20000, devices.Count);
        }

        [TestMethod]
        public void PasswordSetForAUserAuthenticatesOnlyThatPassword()
        {
            // The user starts with no password, and the finally block puts the empty one back for
            // the other tests.
            Assert.AreEqual(string.Empty, mDeviceMgr.GetPasswordFor("Automation"));
            try
            {
                Assert.IsTrue(mDeviceMgr.UpdatePassword("Automation", "s3cret"));
                Assert.IsTrue(mDeviceMgr.AuthenticateUser("Automation", "s3cret"));
                Assert.IsFalse(mDeviceMgr.AuthenticateUser("Automation", "other"));
                // Updating the password of a user that does not exist returns false.
                Assert.IsFalse(mDeviceMgr.UpdatePassword("Nobody", "s3cret"));
            }
            finally
            {
                mDeviceMgr.UpdatePassword("Automation", string.Empty);
            }
        }
    }
}
