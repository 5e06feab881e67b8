/*
 * Tests the EKE-100 product end to end through one static DeviceMgr that every test in the
 * assembly shares. StartEngine runs once before any test: it deletes ProductConfig.xml,
 * initialises the manager and stores a Projects folder under the working directory as the FILEPATH
 * setting. Most tests build a settings file with CreateProject and read it back with Open, and
 * each passes its own project name. They cover creating, saving with a checksum, converting to
 * software version 3.20 and reopening, plus connecting on a COM port, opening a firmware zip and
 * resolving a negative reading.
 */
namespace EKE100Library.Tests
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using Dorrevia.Core;
    using Dorrevia.Framework;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// The EKE-100 jobs through DeviceMgr, called as the client's Controller calls it.
    /// </summary>
    [TestClass]
    public class EKE100LibraryTests
    {
        private const string Name0 = "EKE-100", Name1 = "EKE-100 1V", CodeNumber = "080G5300";
        private static readonly string ProjectFolder = Path.Combine(Directory.GetCurrentDirectory(), "Projects");
        /// <summary>
        /// Static because StartEngine, an AssemblyInitialize method, must be static, and the
        /// helpers and every test use this one instance.
        /// </summary>
        private static DeviceMgr mDeviceMgr;

        /// <summary>
        /// The client starts the engine once; the shipped catalogue is taken afresh and new
        /// projects go to the default folder set in the settings window.
        /// </summary>
        [AssemblyInitialize]
        public static void StartEngine(TestContext context)
        {
            // The catalogue is deleted before Init, so Init runs without the ProductConfig.xml
            // left from an earlier run.
            File.Delete(Path.Combine(Constants.AppDataPath, "ProductConfig.xml"));
            mDeviceMgr = new DeviceMgr();
            // A return of 1 means success here, as in every other DeviceMgr call these tests
            // assert.
            Assert.AreEqual(1, mDeviceMgr.Init());
            Directory.CreateDirectory(ProjectFolder);
            // This stores ProjectFolder under the key FILEPATH in SettingsValue.xml; the directory
            // is created first so the path already exists.
            Assert.AreEqual(1, new Settings().SetXMLValue(ProjectFolder, "FILEPATH", Path.Combine(Constants.AppDataPath, "SettingsValue.xml")));
        }

        /// <summary>New-file wizard: EKE100UIMgr gives Name2 = Name4 = software version.</summary>
        private static string CreateProject(string name)
        {
            Dictionary<string, IParameter> parameters = new Dictionary<string, IParameter>();
            Dictionary<string, string> productInfo = new Dictionary<string, string> { { "CodeNumber", CodeNumber }, { "SWVersion", "3.10" } };
            // "3.10" is passed both as Name2 and as Name4, the software version, as the summary
            // notes; the new file's path comes back through the out argument.
            Assert.AreEqual(1, mDeviceMgr.CreateNewConfiguration(Name0, Name1, "3.10", CodeNumber, "3.10", "Not Used", name, ref parameters, out string path, "test project", productInfo));
            // The device is closed before returning, so each test then reopens the file by its
            // path.
            mDeviceMgr.CloseDevice(path);
            return path;
        }

        private static Dictionary<string, IParameter> Open(string path, out string name4)
        {
            string name0 = "", name1 = "", name2 = "", name3 = "";
            string name5 = "";
            name4 = "";
            Dictionary<string, IParameter> parameters = new Dictionary<string, IParameter>();
            // The description output is discarded; only the names and the parameter collection are
            // checked.
            Assert.AreEqual(1, mDeviceMgr.OpenConfigurtion(path, ref name0, ref name1, ref name2, ref name3, ref name4, ref name5, ref parameters, out _));
            Assert.AreEqual(Name0, name0);
            Assert.AreEqual(Name1, name1);
            return parameters;
        }

        [TestMethod]
        public void CreateNewSettingsFileWritesTheDatabaseDefaults()
        {
            string path = CreateProject("Create");

            string text = File.ReadAllText(path);
            StringAssert.Contains(text, "<Name0>EKE-100</Name0>");
            StringAssert.Contains(text, "parameter=\"Par_SH_Reference\"");
            StringAssert.Contains(text, "<CodeNumber>080G5300</CodeNumber>");
        }

        [TestMethod]
        public void OpenSettingsFileReadsTheProductAndItsValues()
        {
            string path = CreateProject("Open");

            Dictionary<string, IParameter> parameters = Open(path, out string name4);

            Assert.AreEqual("3.10", name4);
            // 6 is the value the new file holds for Par_SH_Reference, as CreateProject wrote it.
            Assert.AreEqual(6f, parameters["Par_SH_Reference"].Value);
            Assert.IsTrue(parameters.ContainsKey("Par_StartUp_Time"));
        }

        /// <summary>The compare view unboxes each row's PNU as int (ucParametersDisplay.CompareAndOEM).</summary>
        [TestMethod]
        public void ParameterRowsGivePnuAsInt()
        {
            foreach (KeyValuePair<string, IParameter> parameter in Open(CreateProject("Pnu"), out _))
            {
                Assert.IsInstanceOfType(parameter.Value.ParameterDataRow["PNU"], typeof(int), parameter.Key);
            }
        }

        [TestMethod]
        public void ChangedParameterIsSavedAndOpensAgain()
        {
            string path = CreateProject("Save");
            Dictionary<string, IParameter> parameters = Open(path, out _);
            // Only this one entry, now set to 8.5, goes to SaveCollection with the mode "SAVE".
            IParameter changed = new Parameter(parameters["Par_SH_Reference"]) { Value = 8.5f };

            Assert.AreEqual(1, mDeviceMgr.SaveCollection(new ConcurrentDictionary<string, IParameter>(new Dictionary<string, IParameter> { { "Par_SH_Reference", changed } }), "SAVE", path));
            // The checksum is added after the save, so it is computed over the content that holds
            // the new value.
            Assert.AreEqual(1, mDeviceMgr.AddCheckSumValue(path, path));
            mDeviceMgr.CloseDevice(path);

            Assert.AreEqual(8.5f, Open(path, out _)["Par_SH_Reference"].Value);
        }

        [TestMethod]
        public void ConvertToAnotherSoftwareVersionKeepsValuesAndListsTheDifferences()
        {
            string path = CreateProject("Convert");
            Dictionary<string, IParameter> parameters = Open(path, out _);
            // The 4 is set only in memory, so the reopened value of 4 shows that the conversion
            // carries over the collection it is given.
            parameters["Par_ShMin"].Value = 4;

            Assert.AreEqual(1, mDeviceMgr.Convertsettingfile(Name0, Name1, "3.10", CodeNumber, "3.20", "3.20", CodeNumber, path, ref parameters, out List<string> differences));
            string converted = Path.Combine(ProjectFolder, "Convert_3.20.xml");
            // The converted collection goes to its own file, Convert_3.20.xml, which is then
            // reopened and must report Name4 "3.20".
            Assert.AreEqual(1, mDeviceMgr.SaveConfigurationAsXML(path, parameters, converted, "1.0", FunctionMode.OFFLINE));
            mDeviceMgr.CloseDevice(path);

            // AreEquivalent ignores the order in which Convertsettingfile lists the differences.
            CollectionAssert.AreEquivalent(new[] { "A:Par_StartUp_Delay", "U:Par_ShMax", "D:Start-up time:n15" }, differences);
            Dictionary<string, IParameter> reopened = Open(converted, out string name4);
            Assert.AreEqual("3.20", name4);
            Assert.AreEqual(4f, reopened["Par_ShMin"].Value);
            Assert.IsTrue(reopened.ContainsKey("Par_StartUp_Delay"));
        }

        [TestMethod]
        public void ConnectOnAPortWithoutControllerReportsThePortFailure()
        {
            Assert.AreEqual(-601, mDeviceMgr.ConnectDevice(Name0, Name1, "3.10", CodeNumber, "3.10", "Not Used", "COM9", out string deviceKey));
            // The key is Name0 followed by the port, "EKE-100" plus "COM9", and it is returned
            // even though the connect gives -601.
            Assert.AreEqual("EKE-100COM9", deviceKey);
        }

        [TestMethod]
        public void FirmwarePackageOpensWhenItsChecksumMatches()
        {
            // The connect result is not checked; only the device key it returns is used.
            mDeviceMgr.ConnectDevice(Name0, Name1, "3.10", CodeNumber, "3.10", "Not Used", "COM8", out string deviceKey);

            Assert.AreEqual(1, mDeviceMgr.OpenEKE100ZipFile(deviceKey, Path.GetFullPath("EKE100_3_10.zip"), out FirmwareData firmware));

            Assert.AreEqual("EKE-100_3_10.bin", firmware.FileName);
            // Only the start of the image, read as ASCII, is compared.
            StringAssert.StartsWith(System.Text.Encoding.ASCII.GetString(firmware.Data), "EKE-100 application image 3.10");
        }

        [TestMethod]
        public void NegativeReadingOfANumberParameterResolvesWithoutText()
        {
            DataTable table = new DataTable();
            table.Columns.Add("MenuCode");
            // The row has just a MenuCode column, holding "n10", so the only other input
            // ResolveValue gets is the data type INT.
            IParameter parameter = new Parameter { ParameterDataRow = table.Rows.Add("n10"), DataType = "INT" };

            Assert.AreEqual(0, new EKE100ConfigurationMgr().ResolveValue(parameter, "-5", out string output));

            // For the reading "-5" ResolveValue returns 0 and leaves the output text empty.
            Assert.AreEqual("", output);
        }
    }
}
