/*
 * Runs MSTest checks of CreateNewConfiguration on a configuration manager, feeding it fixture
 * values held in mock. Before each test, Init takes the device manager's default language, applies
 * its culture to the thread and opens the configuration file named in mock, filling the parameter
 * collection. After each test, UnInit closes and releases the device and nulls the mock values.
 * The test asserts the integer code returned for each input: -18 for a null or empty name, -4 for
 * a null or empty path, -5 for a wrong directory, 1 for accepted files, and -310 and -305 for the
 * last two cases.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;
using System.Threading;
using System;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace ERCLibrary.Tests
{
    [TestClass]
    [ExcludeFromCodeCoverage]
    public partial class ERCConfigurationMgrTests
    {
        private ICommObject mCommObject;
        /// <summary>
        /// Created anew by Init before every test and set to null at the end of UnInit.
        /// </summary>
        private IDeviceMgr mDeviceMgr;

        private readonly DAMgr nDa_null = null;
        /// <summary>
        /// Passed to objERCConfigurationMgr.Init in place of pc in the last step of the test, where
        /// the expected result is -305.
        /// </summary>
        private readonly ProductConfig pc_null = null;
        private readonly ILogFile ILOGFILE = new LogFile();
        private readonly IProductConfig IPRODUCTCONFIG = new ProductConfig();
        private readonly ISettings ISETTINGS = new Settings();
        private readonly IMAPMgr IMAPMGR = new MAPMgr();
        private readonly IDAMgr IDAMGR = new DAMgr();
        private readonly IProjectMgr IPROJECTMGR = new ProjectMgr();
        /// <summary>
        /// Always null; it is handed to nDa.Init in each of its three calls in the test.
        /// </summary>
        private readonly IHelpMgr objHelpMgr = null;

        [TestInitialize]
        public void Init()
        {
            mDeviceMgr = new DeviceMgr();
            mDeviceMgr.Init();
            // The default language is turned into a CultureInfo, which is then set on both the
            // test thread and the device manager, so both work under that culture.
            mDeviceMgr.GetDefaultLanguage(out string currentLanguage);
            mDeviceMgr.GetLanguageCulture(currentLanguage, out CultureInfo CurrentCulture);
            Thread.CurrentThread.CurrentCulture = CurrentCulture;
            mDeviceMgr.SetCurrentCulture(CurrentCulture);

            // OpenConfigurtion receives the collection by ref, so it is emptied first. The names,
            // collection and description it returns are written back into the mock fields that the
            // tests then read.
            mock.ERC_MOCK_mParameterCollection.Clear();
            mDeviceMgr.OpenConfigurtion(mock.ERC_MOCK_mConfigFilePath, ref mock.ERC_MOCK_mName0, ref mock.ERC_MOCK_mName1, ref mock.ERC_MOCK_mName2, ref mock.ERC_MOCK_mName3, ref mock.ERC_MOCK_mName4, ref mock.ERC_MOCK_mName5, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_mDescription);
        }
        [TestCleanup]
        public void UnInit()
        {
            // Cleanup is skipped when the manager was never set. The device is closed only for a
            // non-empty path, and then the manager is released.
            if (mDeviceMgr != null)
            {
                if (!string.IsNullOrEmpty(mock.ERC_MOCK_mConfigFilePath))
                {
                    mDeviceMgr.CloseDevice(mock.ERC_MOCK_mConfigFilePath);
                }
                mDeviceMgr.UnInit();

            }

            // Every value that Init or the tests wrote into mock is set to null, including the
            // path. For that reason, the path check above has to run before this reset.
            mock.ERC_MOCK_mGroupColumnName = null;
            mock.ERC_MOCK_mNameColumnName = null;
            mock.ERC_MOCK_mDatatypeColumnName = null;
            mock.ERC_MOCK_mEnumColumnName = null;
            mock.ERC_MOCK_mUnitColumnName = null;
            mock.ERC_MOCK_mMinColumnName = null;
            mock.ERC_MOCK_mMaxColumnName = null;
            mock.ERC_MOCK_mDefaultValueColumnName = null;
            mock.ERC_MOCK_mReadOnlyColumnName = null;
            mock.ERC_MOCK_mConfigName = null;
            mock.ERC_MOCK_mConfigFilePath = null;
            mock.ERC_MOCK_mEnumParameterName = null;
            mock.ERC_MOCK_mEnum = null;

            mock.ERC_MOCK_mName0 = null;
            mock.ERC_MOCK_mName1 = null;
            mock.ERC_MOCK_mName2 = null;
            mock.ERC_MOCK_mDescription = null;
            mock.ERC_MOCK_mDefaultLocation = null;

            mDeviceMgr = null;
            mock.ERC_MOCK_mParameterCollection = null;
        }
        public void CreateDirectory()
        {
            // The target is built with a literal backslash separator, while the source is a path
            // relative to the working directory.
            string targetPath = Constants.AppDataPath + "\\ProductConfig.xml";
            string sourcePath = "Mock_Data_ERC/ProductConfig.xml";

            // Copying happens only when the target is missing, so an existing ProductConfig.xml in
            // app data is left as it is.
            if (File.Exists(targetPath) == false)
            {
                try
                {
                    // The file is copied from the mock folder to the app data folder, overwriting
                    // if present.
                    File.Copy(sourcePath, targetPath, true);
                }
                catch (IOException ex)
                {
                    // An IOException is only written to the console and is not rethrown, so the
                    // test goes on and any effect shows up in its asserts.
                    Console.WriteLine(ex.Message);
                }
            }
        }
        [TestMethod]
        public void CreateNewConfigurationTest()
        {
            // Makes sure ProductConfig.xml exists in app data before the manager is initialized.
            CreateDirectory();

            // Starts from the names that Init loaded. The steps below break one name at a time and
            // restore it before the next, so each -18 comes from a single null or empty name.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_Null_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0);
            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_Null_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_mName1);
            objERCConfigurationMgr.SetName2(mock.ERC_MOCK_Null_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName2(mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName2(mock.ERC_MOCK_mName2);
            // With all three names valid again, the path argument is checked: both null and empty
            // return -4.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_Null_String, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-4, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-4, mock.ERC_MOCK_Result);

            // A path in a directory that does not exist returns -5.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_WrongDirectory, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-5, mock.ERC_MOCK_Result);

            // Valid names and a valid path still return -18 at this point. The result becomes 1
            // only after the pc.Init and nDa.Init calls below, so the outcome depends on those
            // being made first.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // After those calls, the TxtFile path, the EmptyXmlFile path with the empty product
            // info, and the real config path with ERC_MOCK_ProductSpecificInf each return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_TxtFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_EmptyXmlFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // UnInit, then Init with the _2X names, followed by the same two Init calls, repeats
            // the success case for the 2X file. The block after this one does the same for the EET
            // set.
            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Setting Name0 to the literal text "Empty", rather than an empty string, with
            // everything else valid, returns -310 instead of -18.
            objERCConfigurationMgr.SetName0("Empty");
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            Assert.AreEqual(-310, mock.ERC_MOCK_Result);

            // Init is called again without a preceding UnInit and with pc_null in place of pc.
            // CreateNewConfiguration then returns -305.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc_null, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            Assert.AreEqual(-305, mock.ERC_MOCK_Result);
        }
    }
}
