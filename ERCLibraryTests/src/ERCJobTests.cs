/*
 * Tests an ERC111A settings file through DeviceMgr. TestInitialize makes a new file in a local
 * "Jobs" folder for every test and autosaves "Set point" as 5.5. The tests then check that value
 * after a reopen, after an .erc export, across two identical exports, and after conversion to
 * another code number. Init points FILEPATH at the folder through Settings before creating the
 * file. Cleanup calls UnInit and restores the default location it saved.
 */
using System.Collections.Generic;
using System.IO;
using Dorrevia.Core;
using Dorrevia.Framework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ERCLibrary.Tests
{
    /// <summary>
    /// The jobs on an ERC11x settings file, run through DeviceMgr as the client runs them: a new
    /// ERC111A file whose "Set point" (default 4 in Dorrevia.ERC112_M.db3) is changed to 5.5, then
    /// reopened, exported as .erc and converted to the catalogue's other ERC111A code number.
    /// </summary>
    [TestClass]
    public class ERCJobTests
    {
        /// <summary>
        /// The full catalogue text is passed both as the code-number argument and in the info
        /// dictionary; the .erc and the reopen report only "080G3237".
        /// </summary>
        private const string CodeNumber = "080G3237-Standard(Blue LED without Buzzer)";
        private readonly DeviceMgr mDeviceMgr = new DeviceMgr();
        private readonly string mSettingsFile = Constants.AppDataPath + "\\SettingsValue.xml";
        /// <summary>
        /// MSTest makes a new class instance for each test method, so the folder is created, or
        /// reused, once per test.
        /// </summary>
        private readonly string mFolder = Directory.CreateDirectory("Jobs").FullName;
        private Dictionary<string, IParameter> mParameters = new Dictionary<string, IParameter>();
        private string mDefaultLocation;
        private string mFilePath;

        [TestInitialize]
        public void Init()
        {
            mDeviceMgr.Init();
            mDeviceMgr.GetDefaultLocation(out mDefaultLocation);
            // FILEPATH is written through Settings directly, not through DeviceMgr, before the
            // file is created in the folder.
            new Settings().SetXMLValue(mFolder, "FILEPATH", mSettingsFile);
            Assert.AreEqual(1, mDeviceMgr.CreateNewConfiguration("ERC11x", "ERC111A", "080G3237", CodeNumber, "3.06", "PV01", "ERC111A_Job",
                ref mParameters, out mFilePath, "", new Dictionary<string, string> { { "CodeNumber", CodeNumber } }));
            // The arguments are name, value, lower and upper bound, type and file; 5.5 lies inside
            // the -40 to 40 range passed with it.
            Assert.AreEqual(1, mDeviceMgr.AutoSave("Set point", "5.5", "-40", "40", "Float", mFilePath));
        }

        [TestCleanup]
        public void UnInit()
        {
            mDeviceMgr.UnInit();
            // Puts back the location read in Init, so later runs and other tests see the user's
            // own folder.
            new Settings().SetXMLValue(mDefaultLocation, "FILEPATH", mSettingsFile);
        }

        /// <summary>
        /// Only name3 is handed back, since the tests check just the code number.
        /// </summary>
        private Dictionary<string, IParameter> open(string filePath, out string name3)
        {
            string name0 = "", name1 = "", name2 = "", name4 = "", name5 = "";
            name3 = "";
            var parameters = new Dictionary<string, IParameter>();
            Assert.AreEqual(1, mDeviceMgr.OpenConfigurtion(filePath, ref name0, ref name1, ref name2, ref name3, ref name4, ref name5, ref parameters, out _));
            return parameters;
        }

        [TestMethod]
        public void ChangedValueIsInTheReopenedFileTest()
        {
            // The file is closed so that the reopen reads what AutoSave wrote to disk.
            mDeviceMgr.CloseDevice(mFilePath);
            Assert.AreEqual(5.5f, open(mFilePath, out _)["Set point"].Value);
        }

        [TestMethod]
        public void ExportedErcFileOpensWithTheSameValuesTest()
        {
            string ercFile = Path.Combine(mFolder, "3237.erc");
            // Exports from the file together with the collection returned when the file was
            // created.
            Assert.AreEqual(1, mDeviceMgr.ExportExtensionFiles(mFilePath, mParameters, ercFile));
            // The .erc keeps the code number as its "Model number" (the value of "Order No Low").
            Assert.AreEqual(5.5f, open(ercFile, out string name3)["Set point"].Value);
            Assert.AreEqual("080G3237", name3);
        }

        [TestMethod]
        public void SecondExportWritesTheSameErcFileTest()
        {
            string first = Path.Combine(mFolder, "3237_first.erc");
            string second = Path.Combine(mFolder, "3237_second.erc");
            Assert.AreEqual(1, mDeviceMgr.ExportExtensionFiles(mFilePath, mParameters, first));
            Assert.AreEqual(1, mDeviceMgr.ExportExtensionFiles(mFilePath, mParameters, second));
            // Comparing the whole text shows that exporting twice from the same source gives the
            // same file.
            Assert.AreEqual(File.ReadAllText(first), File.ReadAllText(second));
        }

        [TestMethod]
        public void ConvertedFileHasTheOtherCodeNumberTest()
        {
            string otherCodeNumber = "080G3238-Standard(Red LED without Buzzer)";
            string convertedFile = Path.Combine(mFolder, "ERC111A_Job_3238.xml");
            // Convertsettingfile rewrites mParameters for the other code number, keeping software
            // version 3.06; SaveConfigurationAsXML then writes the result to a separate file.
            Assert.AreEqual(1, mDeviceMgr.Convertsettingfile("ERC11x", "ERC111A", "080G3237", CodeNumber, "3.06", "3.06", otherCodeNumber, mFilePath, ref mParameters, out _));
            Assert.AreEqual(1, mDeviceMgr.SaveConfigurationAsXML(mFilePath, mParameters, convertedFile, "", FunctionMode.OFFLINE));
            Assert.AreEqual(5.5f, open(convertedFile, out string name3)["Set point"].Value);
            // Unlike the .erc file, the converted XML reports the full code-number text as name3.
            Assert.AreEqual(otherCodeNumber, name3);
        }
    }
}
