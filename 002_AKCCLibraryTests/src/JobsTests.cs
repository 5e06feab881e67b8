using System;
using System.Collections.Generic;
using System.IO;
using Dorrevia.Core;
using Dorrevia.Framework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AKCCLibrary.Tests
{
    /// <summary>
    /// The AK-CC55 jobs as the client runs them through DeviceMgr, on the data AKCCLibrary ships.
    /// </summary>
    [TestClass]
    public class JobsTests
    {
        /// <summary>
        /// A new settings file (.cbk) opens with its names, converts to software 1.40 (one
        /// parameter added, one range changed) and is saved as a 1.40 file that keeps the value.
        /// The project folder is set as on the settings page, and set back afterwards.
        /// </summary>
        [TestMethod]
        public void CreateOpenConvertSaveAsTest()
        {
            var dm = new DeviceMgr();
            Assert.AreEqual(1, dm.Init());
            var settings = new Settings();
            string settingsFile = Constants.AppDataPath + "\\SettingsValue.xml", folder;
            dm.GetDefaultLocation(out folder);
            settings.SetXMLValue(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mock_Data_AKCC"), "FILEPATH", settingsFile);
            try
            {
                createOpenConvertSaveAs(dm);
            }
            finally
            {
                settings.SetXMLValue(folder, "FILEPATH", settingsFile);
            }
        }

        private static void createOpenConvertSaveAs(DeviceMgr dm)
        {
            var collection = new Dictionary<string, IParameter>();
            string path;
            Assert.AreEqual(1, dm.CreateNewConfiguration("AK-CC55", "AK-CC55 Single Coil", "1.33", "084B4082-AK-CC55 Single Coil", "", "", "JobsTest", ref collection, out path, "", new Dictionary<string, string>()));
            dm.CloseDevice(path);
            string n0 = "", n1 = "", n2 = "", n3 = "", n4 = "", n5 = "", description;
            Assert.AreEqual(1, dm.OpenConfigurtion(path, ref n0, ref n1, ref n2, ref n3, ref n4, ref n5, ref collection, out description));
            Assert.AreEqual("AK-CC55 Single Coil 1.33 084B4082", n1 + " " + n2 + " " + n3);
            collection["Id_1053671"].Value = 4.5f;
            List<string> differences;
            Assert.AreEqual(1, dm.Convertsettingfile(n0, n1, n2, n3, n4, "1.40", n3, path, ref collection, out differences));
            CollectionAssert.AreEqual(new[] { "A:Id_1053672", "C:Id_1053671" }, differences);
            string converted = Path.Combine(Path.GetDirectoryName(path), "JobsTest_1.40.cbk");
            Assert.AreEqual(1, dm.SaveConfigurationAsXML(path, collection, converted, "", FunctionMode.OFFLINE));
            dm.CloseDevice(path);
            Assert.AreEqual(1, dm.OpenConfigurtion(converted, ref n0, ref n1, ref n2, ref n3, ref n4, ref n5, ref collection, out description));
            Assert.AreEqual("1.40", n2);
            Assert.AreEqual(4.5f, collection["Id_1053671"].Value);
            dm.CloseDevice(converted);
        }
    }
}
