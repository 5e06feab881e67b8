/*
 * Runs two MSTest cases that take an EKF 1A settings file through DeviceMgr, from creation through
 * open, save and reopen. Each test builds and inits its own DeviceMgr. It points the FILEPATH user
 * setting at a local "Projects" folder only for the create call, then puts back the folder
 * GetDefaultLocation reported. Both open helpers close the file, reopen it with OpenConfigurtion,
 * and assert the identity names and the MD5 checksum. Every reopen therefore also checks that the
 * previous save left a file with a valid checksum.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Dorrevia.Core;
using Dorrevia.Framework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EKFLibrary.Tests
{
    /// <summary>
    /// The EKF settings-file jobs through DeviceMgr, joined as the client's Controller joins it:
    /// create a file, open it, change a parameter and save, open it again.
    /// </summary>
    [TestClass]
    public class EKFJobsTests
    {
        [TestMethod]
        public void SettingsFileCreateOpenSaveReopen()
        {
            DeviceMgr deviceMgr = new DeviceMgr();
            // 1 is the success code that every DeviceMgr call asserted in these tests returns.
            Assert.AreEqual(1, deviceMgr.Init());
            // The project folder is the user setting FILEPATH; its default names drive C:, which Mono does not map.
            string settingsFile = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
            // CreateDirectory returns the existing folder when it is already there, so reruns
            // reuse "Projects" under the current working directory.
            string folder = Directory.CreateDirectory("Projects").FullName;
            // oldFolder keeps the user's project folder, so the SetXMLValue call after creation
            // can restore it.
            deviceMgr.GetDefaultLocation(out string oldFolder);
            Assert.AreEqual(1, deviceMgr.SetXMLValue(folder, folder, "FILEPATH", settingsFile));

            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>();
            Dictionary<string, string> info = new Dictionary<string, string> { { "CodeNumber", "080G5030" }, { "SWVersion", "1.22" }, { "PVVersion", "Not Used" } };
            // Fills collection with the new file's parameters and returns the file's location in
            // path; "EKF job" is the description, and info repeats the code number and versions.
            Assert.AreEqual(1, deviceMgr.CreateNewConfiguration("EKF", "EKF 1A", "Not Used", "080G5030", "1.22", "Not Used", "EKF_Job", ref collection, out string path, "EKF job", info));
            // The restore is not asserted, so a failed restore does not fail the test.
            deviceMgr.SetXMLValue(folder, oldFolder, "FILEPATH", settingsFile);

            // A freshly created file holds 1 for DRIVER_1_ENABLING, the value this test changes.
            collection = open(deviceMgr, path);
            Assert.AreEqual(1f, collection["DRIVER_1_ENABLING"].Value);
            // The value that gets written is a new Parameter built from the opened entry with
            // Value 0.
            IParameter changed = new Parameter(collection["DRIVER_1_ENABLING"]) { Value = 0 };
            ConcurrentDictionary<string, IParameter> write = new ConcurrentDictionary<string, IParameter>();
            write["DRIVER_1_ENABLING"] = changed;
            // Only the entries in write are passed to the "SAVE" job.
            Assert.AreEqual(1, deviceMgr.SaveCollection(write, "SAVE", path));
            // open asserts that the file's MD5 checksum is valid, so the checksum is added after
            // saving and before reopening.
            Assert.AreEqual(1, deviceMgr.AddCheckSumValue(path, path));

            // Reading 0 here shows the save reached the file and was not just kept in memory.
            Assert.AreEqual(0f, open(deviceMgr, path)["DRIVER_1_ENABLING"].Value);
            deviceMgr.CloseDevice(path);
        }

        [TestMethod]
        public void SaveOverTheOpenedFileKeepsDescriptionAndProductInfo()
        {
            DeviceMgr deviceMgr = new DeviceMgr();
            Assert.AreEqual(1, deviceMgr.Init());
            string settingsFile = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
            string folder = Directory.CreateDirectory("Projects").FullName;
            deviceMgr.GetDefaultLocation(out string oldFolder);
            Assert.AreEqual(1, deviceMgr.SetXMLValue(folder, folder, "FILEPATH", settingsFile));
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>();
            Dictionary<string, string> info = new Dictionary<string, string> { { "CodeNumber", "080G5030" }, { "SWVersion", "1.22" }, { "PVVersion", "Not Used" } };
            // The description contains "&", a character that XML must escape, so the reopen checks
            // that it survives the round trip.
            Assert.AreEqual(1, deviceMgr.CreateNewConfiguration("EKF", "EKF 1A", "Not Used", "080G5030", "1.22", "Not Used", "EKF_SaveOver", ref collection, out string path, "Room 1 & 2", info));
            deviceMgr.SetXMLValue(folder, oldFolder, "FILEPATH", settingsFile);

            collection = open(deviceMgr, path);
            // Source and destination are the same path, so this writes over the file that is open,
            // with version "1.0" in OFFLINE mode.
            Assert.AreEqual(1, deviceMgr.SaveConfigurationAsXML(path, collection, path, "1.0", FunctionMode.OFFLINE));

            open(deviceMgr, path, out string description);
            Assert.AreEqual("Room 1 & 2", description);
            deviceMgr.CloseDevice(path);
        }

        private static Dictionary<string, IParameter> open(DeviceMgr deviceMgr, string path)
        {
            return open(deviceMgr, path, out _);
        }

        /// <summary>
        /// Only name0, name1, name3 and name4 are checked, joined with "/" into "EKF/EKF
        /// 1A/080G5030/1.22"; name2 and name5 are ignored.
        /// </summary>
        private static Dictionary<string, IParameter> open(DeviceMgr deviceMgr, string path, out string description)
        {
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>();
            string name0 = "", name1 = "", name2 = "", name3 = "", name4 = "", name5 = "";
            // Closing first makes the open read the file from disk even if an earlier call left it
            // open.
            deviceMgr.CloseDevice(path);
            Assert.AreEqual(1, deviceMgr.OpenConfigurtion(path, ref name0, ref name1, ref name2, ref name3, ref name4, ref name5, ref collection, out description));
            Assert.AreEqual("EKF/EKF 1A/080G5030/1.22", name0 + "/" + name1 + "/" + name3 + "/" + name4);
            Assert.IsTrue(new Dorrevia.Utility.FileCheckSumMD5().ISValidCheckSum(path));
            return collection;
        }
    }
}
