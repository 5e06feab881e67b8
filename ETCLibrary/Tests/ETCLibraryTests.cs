/*
 * Tests the ETC1Hx library in two ways. Some tests go through one shared DeviceMgr, using
 * createNew to make files and open to reopen them. Others build an ETCConfigurationMgr directly
 * with createManager and feed it hand-made DataTable rows and Moq objects for IDAMgr and the RS232
 * port. ClassInitialize copies ProductConfig.xml into the app-data folder, inits the shared
 * DeviceMgr as user "User" and points FILEPATH at a "Projects" folder beside the program.
 * ClassCleanup restores that setting. The tests cover the wizard choices, the percent/count
 * handling of the setpoint, .dpf export and read-back, writes to the port, image loading, and
 * filtering rows by user.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Dorrevia.Core;
using Dorrevia.Framework;
using ETCLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace ETCLibraryTests
{
    /// <summary>
    /// The ETC1Hx settings-file jobs through DeviceMgr, joined as the client's Controller joins it:
    /// create a file, open it, change a parameter and save, export it as .dpf and open the .dpf.
    /// </summary>
    [TestClass]
    public class ETCLibraryTests
    {
        /// <summary>
        /// The fields are static and shared by every test in the class, so each test that creates a
        /// file gives it its own name.
        /// </summary>
        private static readonly string mSettingsFile = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
        private static DeviceMgr mDeviceMgr;
        private static string mFolder;
        private static string mOldFolder;

        [ClassInitialize]
        public static void ClassInit(TestContext context)
        {
            // The working catalogue is copied only when absent; this run uses the one beside the program.
            Directory.CreateDirectory(Constants.AppDataPath);
            // overwrite is true, so a catalogue already in app data is replaced with the one
            // beside the program.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProductConfig.xml"), Path.Combine(Constants.AppDataPath, "ProductConfig.xml"), true);

            mDeviceMgr = new DeviceMgr();
            Assert.AreEqual(1, mDeviceMgr.Init());
            // The same user name is used by GetParameterList_KeepsOnlyRowsThatListTheUser.
            mDeviceMgr.SetUser("User");
            // The project folder is the user setting FILEPATH; its default names drive C:, which Mono does not map.
            mDeviceMgr.GetDefaultLocation(out mOldFolder);
            // The folder is anchored to BaseDirectory rather than the current directory, which
            // LoadImage_FromAnotherWorkingDirectory changes for a while.
            mFolder = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects")).FullName;
            Assert.AreEqual(1, mDeviceMgr.SetXMLValue(mFolder, mFolder, "FILEPATH", mSettingsFile));
        }

        [ClassCleanup]
        public static void ClassCleanup()
        {
            mDeviceMgr.SetXMLValue(mFolder, mOldFolder, "FILEPATH", mSettingsFile);
        }

        private static string createNew(string name, out Dictionary<string, IParameter> collection)
        {
            collection = new Dictionary<string, IParameter>();
            // What the new-file wizard hands on for ETC1Hx (ETCUIMgr.AddInfo).
            Dictionary<string, string> info = new Dictionary<string, string>
            {
                { "Application", "STANDARD" }, { "PowerSupply", "120Vac 60Hz" }, { "Spindle", "Spindle with stop" },
                { "PartNumber", "" },
            };
            // Code number and versions are "Not Used" for ETC1Hx; the application "STANDARD" and
            // the info entries carry the choices.
            Assert.AreEqual(1, mDeviceMgr.CreateNewConfiguration("ETC1Hx", "ETC1H1", "STANDARD", "Not Used", "Not Used", "Not Used",
                name, ref collection, out string path, "ETC1Hx test", info));
            return path;
        }

        private static ETCConfigurationMgr createManager(string application, IDAMgr daMgr)
        {
            // Made directly: ProductConfig.xml here offers only STANDARD.
            ETCConfigurationMgr manager = new ETCConfigurationMgr();
            // Only family, model, application, code number, daMgr and user are given; daMgr is
            // null or a Moq object, depending on the test.
            manager.Init("ETC1Hx", "ETC1H1", application, "077F0000", "", "", null, null, null, null, daMgr, "User", null);
            return manager;
        }

        private static Dictionary<string, IParameter> open(string path, out string name1, out string name2)
        {
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>();
            string name0 = "", name3 = "", name4 = "", name5 = "";
            name1 = name2 = "";
            // Closing first makes a path that DeviceMgr already holds open be read again from
            // disk.
            mDeviceMgr.CloseDevice(path);
            Assert.AreEqual(1, mDeviceMgr.OpenConfigurtion(path, ref name0, ref name1, ref name2, ref name3, ref name4, ref name5, ref collection, out _));
            Assert.AreEqual("ETC1Hx", name0);
            return collection;
        }

        [TestMethod]
        public void CreateNewConfiguration_AppliesWizardChoices()
        {
            // As a worked number, flag word 3 with bit 11 set is 3 + 2048 = 2051.
            createNew("ETC_Create", out Dictionary<string, IParameter> collection);

            // ETC1H1 on 120 V is hardware code 406 (the database default is 409, 230 V).
            Assert.AreEqual(406f, collection["Hardware version"].Value);
            // Default flag word 3 with the stop bit (11) set for a spindle with stop.
            Assert.AreEqual(2051f, collection["Stop function"].Value);
        }

        [TestMethod]
        public void OpenConfiguration_ReadsCreatedFile()
        {
            string path = createNew("ETC_Open", out _);

            Dictionary<string, IParameter> collection = open(path, out string name1, out string name2);

            Assert.AreEqual("ETC1H1", name1);
            Assert.AreEqual("STANDARD", name2);
            // The file holds the setpoint as a count (512); opening turns it back into percent.
            Assert.AreEqual(50f, collection["Default Temp Set"].Value);
        }

        [TestMethod]
        public void SaveCollection_ChangedValueIsReadBack()
        {
            // The entry is changed in place in the collection returned by creation; only that
            // entry goes into changed for the save.
            string path = createNew("ETC_Save", out Dictionary<string, IParameter> collection);
            IParameter setpoint = collection["Default Temp Set"];
            setpoint.Value = 25;
            ConcurrentDictionary<string, IParameter> changed = new ConcurrentDictionary<string, IParameter>();
            changed["Default Temp Set"] = setpoint;

            Assert.AreEqual(1, mDeviceMgr.SaveCollection(changed, "SAVE", path));

            // The reopen reads 25 back as a percent, so the conversion to a count on save and back
            // on open round-trips.
            Assert.AreEqual(25f, open(path, out _, out _)["Default Temp Set"].Value);
        }

        [TestMethod]
        public void ExportExtensionFiles_DpfOpensWithSameValues()
        {
            string path = createNew("ETC_Export", out Dictionary<string, IParameter> collection);
            // These changes are made only in the in-memory collection; path is not saved, so the
            // .dpf gets them from the collection passed to the export.
            collection["Defrost Terminate Temperature"].Value = 10.5f;
            collection["Default Temp Set"].Value = 80;
            string dpfPath = Path.ChangeExtension(path, ".dpf");

            Assert.AreEqual(1, mDeviceMgr.ExportExtensionFiles(path, collection, dpfPath));
            // The file holds the count (80 percent is count 205); the open collection keeps the percentage.
            Assert.AreEqual(80f, collection["Default Temp Set"].Value);
            Dictionary<string, float> fileInfo = null;
            // GetDeviceFileModel reads the .dpf back as name/value floats and reports the setpoint
            // as a percent again.
            Assert.AreEqual(1, mDeviceMgr.GetDeviceFileModel(path, dpfPath, out _, ref fileInfo));
            Assert.AreEqual(80f, fileInfo["Default Temp Set"]);

            Dictionary<string, IParameter> opened = open(dpfPath, out string name1, out string name2);
            Assert.AreEqual("ETC1H1", name1);
            Assert.AreEqual("STANDARD", name2);
            Assert.AreEqual(80f, opened["Default Temp Set"].Value);
            Assert.AreEqual(10.5f, opened["Defrost Terminate Temperature"].Value);
            // 2051 comes from the stop choice made when the file was created, and it survives the
            // export.
            Assert.AreEqual(2051f, opened["Stop function"].Value);
        }

        [TestMethod]
        public void OpenConfiguration_MedicineCoolerSetpointKeepsExportedValue()
        {
            // The medicine cooler reads, writes and exports its setpoint (PNU 12) as is, not as a count.
            ETCConfigurationMgr manager = createManager("MEDICINECOOLER", new Mock<IDAMgr>().Object);
            DataTable table = new DataTable();
            table.Columns.Add("Name"); table.Columns.Add("Unit"); table.Columns.Add("ReadOnly"); table.Columns.Add("PNU");
            // The row carries unit "%" and PNU 12, the same as the standard setpoint, so only the
            // MEDICINECOOLER application decides that the value is kept as is.
            IParameter setpoint = new Parameter { ParameterDataRow = table.Rows.Add("Default Temp Set", "%", "0", "12"), DataType = "INT", Value = 30 };
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter> { { "Default Temp Set", setpoint } };
            string dpfPath = Path.Combine(mFolder, "ETC_Medicine.dpf");
            Assert.AreEqual(1, manager.ExportDeviceSpecificExtensionFiles(collection, dpfPath));
            // Zeroing the value before opening proves that the 30 comes from the file.
            setpoint.Value = 0;

            Assert.AreEqual(1, manager.OpenConfiguration(dpfPath, ref collection, out _, new Dictionary<string, string>()));
            Assert.AreEqual(30f, setpoint.Value);
            // AutoSave takes no path; the 40 read from dpfPath shows that it writes to the file
            // this manager last opened.
            Assert.AreEqual(1, manager.AutoSave("Default Temp Set", "40"));
            Dictionary<string, float> fileInfo = null;
            Assert.AreEqual(1, manager.GetDeviceFileModel(dpfPath, out _, ref fileInfo));
            Assert.AreEqual(40f, fileInfo["Default Temp Set"]);
        }

        [TestMethod]
        public void GetDeviceFileModel_ReadsWineCoolerRemoteFlag()
        {
            ETCConfigurationMgr manager = createManager("WINECOOLER", null);
            // A remote flag bit (PNU 60); wine cooler files name its row "Remote Flag".
            DataTable table = new DataTable();
            // Bit position 2 makes Value 4 (1 << 2) the one-bit flag.
            table.Columns.Add("Name"); table.Columns.Add("Unit"); table.Columns.Add("ReadOnly"); table.Columns.Add("PNU"); table.Columns.Add("BitPosition");
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>
            {
                { "Remote Lock at Defrost", new Parameter { ParameterDataRow = table.Rows.Add("Remote Lock at Defrost", "", "0", "60", "2"), DataType = "BIT", Value = 4 } },
            };
            // The manager is given the collection before the export and the read-back.
            manager.SetParameterCollection(collection);
            string dpfPath = Path.Combine(mFolder, "ETC_Remote.dpf");
            Assert.AreEqual(1, manager.ExportDeviceSpecificExtensionFiles(collection, dpfPath));
            Dictionary<string, float> fileInfo = null;

            Assert.AreEqual(1, manager.GetDeviceFileModel(dpfPath, out _, ref fileInfo));

            // The value is read back as 4, the bit's weight, not as 1.
            Assert.AreEqual(4f, fileInfo["Remote Lock at Defrost"]);
        }

        [TestMethod]
        public void WriteInstData_ParameterKeepsItsDisplayValue()
        {
            // 1.5 with Decimal 10 is sent as 15 and stays 1.5 after the write. 80 % is sent as a count;
            // when the port does not answer, the setpoint still holds 80 for the retry.
            DataTable table = new DataTable();
            table.Columns.Add("Name"); table.Columns.Add("PNU"); table.Columns.Add("Decimal");
            IParameter parameter = new Parameter { ParameterDataRow = table.Rows.Add("Defrost Terminate Temperature", "27", "10"), DataType = "Float", Value = 1.5f };
            IParameter setpoint = new Parameter { ParameterDataRow = table.Rows.Add("Default Temp Set", "12", "1"), DataType = "INT", Value = 80 };
            ETCResponseInfo reply;
            Mock<IRS232ETC1H> port = new Mock<IRS232ETC1H>();
            // Only this exact call returns 1; 15 is 1.5 times Decimal 10, and 27 is the PNU. Any
            // other Request41 call gets Moq's default 0.
            port.Setup(p => p.Request41(10, 27, 15, out reply)).Returns(1);
            ICommObject commObject = port.Object;
            ETCConfigurationMgr manager = createManager("STANDARD", null);
            // The port is handed over by ref as an ICommObject under the name "COM1".
            manager.SetCommObject("COM1", ref commObject);

            Assert.AreEqual(1, manager.WriteInstData(parameter));
            // The setpoint's write is not set up on the mock, so it reports failure.
            Assert.AreNotEqual(1, manager.WriteInstData(setpoint));

            Assert.AreEqual(1.5f, parameter.Value);
            // After the failed write the setpoint still holds 80, the display value, and not its
            // count.
            Assert.AreEqual(80f, setpoint.Value);
        }

        [TestMethod]
        public void LoadImage_FromAnotherWorkingDirectory()
        {
            // A program started from another folder still finds this library beside itself.
            string workingDirectory = Directory.GetCurrentDirectory();
            // The temp folder becomes the working directory, and the finally block restores it so
            // that other tests are not affected.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                // 0 is the result this test expects from LoadImage.
                Assert.AreEqual(0, createManager("STANDARD", null).LoadImage(out _));
            }
            finally
            {
                Directory.SetCurrentDirectory(workingDirectory);
            }
        }

        [TestMethod]
        public void GetParameterList_KeepsOnlyRowsThatListTheUser()
        {
            // "User" is user 1 in Dorrevia.UserMgr.db3; a row listing only user 12 is not his.
            DataTable table = new DataTable();
            // Each row has a single "User" column that holds a comma-separated list of user
            // numbers.
            table.Columns.Add("User");
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>
            {
                { "Shared", new Parameter { ParameterDataRow = table.Rows.Add("1,2,3") } },
                { "Other user", new Parameter { ParameterDataRow = table.Rows.Add("12") } },
            };

            // User 1 is matched against whole entries: "1,2,3" is kept, while "12" is dropped even
            // though it starts with 1.
            Assert.AreEqual(0, new ETCDAMgr().GetParameterList("User", ref collection));

            CollectionAssert.AreEqual(new[] { "Shared" }, collection.Keys.ToList());
        }
    }
}
