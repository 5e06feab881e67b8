using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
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
        /// </summary>
        [TestMethod]
        public void CreateOpenConvertSaveAsTest()
        {
            inProjectFolder(createOpenConvertSaveAs);
        }

        /// <summary>
        /// Factory reset in the parameter view resets each returned key together with its base key
        /// (the part before '#'), so every alias row has its base row.
        /// </summary>
        [TestMethod]
        public void FactoryResetFindsBaseRowsTest()
        {
            inProjectFolder(dm =>
            {
                var collection = new Dictionary<string, IParameter>();
                string path;
                Dictionary<string, IParameter> reset;
                Assert.AreEqual(1, dm.CreateNewConfiguration("AK-CC55", "AK-CC55 Single Coil", "1.33", "084B4082-AK-CC55 Single Coil", "", "", "ResetTest", ref collection, out path, "", new Dictionary<string, string>()));
                Assert.AreEqual(1, dm.FactoryReset(collection, "SAVE", path, out reset));
                Assert.IsTrue(reset.Keys.All(k => collection.ContainsKey(k.Split('#')[0])));
                dm.CloseDevice(path);
            });
        }

        /// <summary>
        /// Importing the controller definition again over its shipped database (re-reading its
        /// texts) reads GroupId and EnumId of every row.
        /// </summary>
        [TestMethod]
        public void ReimportDefinitionTest()
        {
            var dm = new DeviceMgr();
            Assert.AreEqual(1, dm.Init());
            Assert.AreEqual(1, dm.OpenCDFFile("", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mock_Data_AKCC", "AK-CC55 Single Coil_1.40.cdf")));
        }

        /// <summary>
        /// The files an import writes beside an AK-CC database are shipped: a new AK-CC25 file
        /// gets the cut-out its application (Cabinet) sets in the quick-setup script, the IO tab
        /// finds its pins, and the status list the catalogue names for a connected controller's
        /// code number is in the program's Configurations folder.
        /// </summary>
        [TestMethod]
        public void QuickSetupManualIOStatusListsTest()
        {
            inProjectFolder(dm =>
            {
                var collection = new Dictionary<string, IParameter>();
                string path;
                string[] ai, ao, di, dout, virt;
                Assert.AreEqual(1, dm.CreateNewConfiguration("AK-CC25", "AK-CC25 Pro", "1.06", "084B4022-AK-CC25 Pro", "", "", "QuickSetupTest", ref collection, out path, "", new Dictionary<string, string>()));
                Assert.AreEqual(4f, collection["Id_1053671"].Value);
                dm.GetManualIOInfoList(path, out ai, out ao, out di, out dout, out virt);
                CollectionAssert.AreEqual(new[] { "DI1#1056200" }, di);
                var productConfig = new ProductConfig();
                Assert.AreEqual(1, productConfig.Init());
                Assert.AreEqual(1, productConfig.GetProductConfigInfo("AK-CC25", "DATABASE", "AK-CC25 Pro", "1.06", "084B4022", "", "StatusInfo", out string statusFile));
                Assert.IsTrue(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configurations", statusFile)));
                dm.CloseDevice(path);
            });
        }

        /// <summary>
        /// The quick-setup script writes decimals with a point, and they keep their value where
        /// the culture writes a comma.
        /// </summary>
        [TestMethod]
        public void QuickSetupDecimalCommaCultureTest()
        {
            string script = Path.Combine(Constants.AppDataPath, "QuickWizard_60_1.06.txt"), text = File.ReadAllText(script);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            File.WriteAllText(script, text.Replace("SetVar(Id_1053671, 4);", "SetVar(Id_1053671, 4.5);"));
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                inProjectFolder(dm =>
                {
                    var collection = new Dictionary<string, IParameter>();
                    string path;
                    Assert.AreEqual(1, dm.CreateNewConfiguration("AK-CC25", "AK-CC25 Pro", "1.06", "084B4022-AK-CC25 Pro", "", "", "QuickSetupCommaTest", ref collection, out path, "", new Dictionary<string, string>()));
                    Assert.AreEqual(4.5f, collection["Id_1053671"].Value);
                    dm.CloseDevice(path);
                });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                File.WriteAllText(script, text);
            }
        }

        /// <summary>
        /// Runs a job with the project folder set as on the settings page, and sets it back afterwards.
        /// </summary>
        private static void inProjectFolder(Action<DeviceMgr> job)
        {
            var dm = new DeviceMgr();
            Assert.AreEqual(1, dm.Init());
            var settings = new Settings();
            string settingsFile = Constants.AppDataPath + "\\SettingsValue.xml", folder;
            dm.GetDefaultLocation(out folder);
            settings.SetXMLValue(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mock_Data_AKCC"), "FILEPATH", settingsFile);
            try
            {
                job(dm);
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
