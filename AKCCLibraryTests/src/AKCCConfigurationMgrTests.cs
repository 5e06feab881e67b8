/*
 * Unit tests for the AKCC configuration manager, run with MSTest. Before each test the setup
 * method builds a fresh DeviceMgr, applies its default language culture to the test thread, opens
 * the mock configuration file and records the name and enum column of the first parameter whose
 * data type is ENUM. After each test, cleanup closes the device and clears those mock values. Each
 * test initializes the helpers and the manager in a fixed order, then checks integer status codes.
 * The asserted codes are 1 for valid input and 0 or -111 for empty, null or bad input.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Moq;
using System.Diagnostics.CodeAnalysis;
using AKCCLibraryTests;
using System.Threading;
using Dorrevia.Utility;
using Dorrevia.Framework;
using Dorrevia.Core;
using System.Globalization;
using AKCCLibrary;
using System.CodeDom;

namespace AKCCLibrary.Tests
{
    [ExcludeFromCodeCoverage]
    [TestClass()]
    public partial class AKCCConfigurationMgrTests
    {
        #region Private_Members
        /// <summary>
        /// Device manager that setup builds fresh for every test and cleanup sets to null, so no
        /// test reuses another's device state.
        /// </summary>
        IDeviceMgr mDeviceMgr;
        Dictionary<string, IParameter> mParameterCollection_null;
        /// <summary>
        /// Holds the communication object so it can be passed by reference to SetCommObject in
        /// IsOnlineDeviceTest.
        /// </summary>
        ICommObject mCommObject;
        readonly ProductConfig pc_null;
        /// <summary>
        /// Readonly dependencies handed straight to the manager's Init in InitTest and UnInitTest,
        /// in place of the helper objects used by the success cases.
        /// </summary>
        readonly ILogFile ILOGFILE;
        readonly IProductConfig IPRODUCTCONFIG;
        readonly ISettings ISETTINGS;
        readonly IMAPMgr IMAPMGR;
        readonly IDAMgr IDAMGR;
        readonly IProjectMgr IPROJECTMGR;
        readonly IHelpMgr objHelpMgr;
        #endregion
        #region TestMethods

        /// <summary>
        /// MSTest runs this before every test method.
        /// </summary>
        [TestInitialize]
        public void Init()
        {
            CultureInfo appCultureInfo = null;
            String cultureName = String.Empty;

            mDeviceMgr = new DeviceMgr();
            DAMgr da = new DAMgr();

            // The device manager is initialized before it is asked for its default language and
            // location or to open a configuration.
            mDeviceMgr.Init();

            mDeviceMgr.GetDefaultLanguage(out cultureName);
            mDeviceMgr.GetLanguageCulture(cultureName, out appCultureInfo);

            // Setting the thread culture here makes culture-sensitive formatting, including the
            // ToUpper comparison below, follow the device's default language for the rest of the
            // test.
            Thread.CurrentThread.CurrentCulture = appCultureInfo;
            mDeviceMgr.SetCurrentCulture(appCultureInfo);

            mDeviceMgr.GetDefaultLocation(out mock.AKCC_MOCK_mDefaultLocation);

            // Emptied before being passed by reference, so entries from an earlier fill are not
            // handed to OpenConfigurtion.
            mParameterCollection.Clear();
            // Fills the six name values and the description through ref and out arguments; the
            // tests later pass these names to the helper and manager Init calls.
            mDeviceMgr.OpenConfigurtion(mock.AKCC_MOCK_mConfigFilePath, ref mock.AKCC_MOCK_mName0, ref mock.AKCC_MOCK_mName1, ref mock.AKCC_MOCK_mName2, ref mock.AKCC_MOCK_mName3, ref mock.AKCC_MOCK_mName4, ref mock.AKCC_MOCK_mName5, ref mParameterCollection, out mock.AKCC_MOCK_mDescription);

            // Scans in dictionary order for the first ENUM parameter. For example, with data types
            // INT, enum, FLOAT the second entry matches because the value is upper-cased before
            // comparing; its name and enum columns are stored and the loop stops.
            for (int i = 0; i < mParameterCollection.Count; i++)
            {
                string tempDataType = "";
                mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.AKCC_MOCK_mDatatypeColumnName, out tempDataType);
                if (tempDataType.ToUpper() == "ENUM")
                {
                    mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.AKCC_MOCK_mNameColumnName, out mock.AKCC_MOCK_mEnumParameterName);
                    mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.AKCC_MOCK_mEnumColumnName, out mock.AKCC_MOCK_mEnum);
                    break;
                }
            }
        }

        /// <summary>
        /// MSTest runs this after every test method, including failed ones.
        /// </summary>
        [TestCleanup]
        public void UnInit()
        {
            if (mDeviceMgr != null)
            {
                // CloseDevice is called only when a configuration path is set; with a null or
                // empty path closing is skipped, but the manager is still uninitialized.
                if (!string.IsNullOrEmpty(mock.AKCC_MOCK_mConfigFilePath))
                {
                    mDeviceMgr.CloseDevice(mock.AKCC_MOCK_mConfigFilePath);
                }
                mDeviceMgr.UnInit();
            }

            // Clears the mock values so a later test cannot pick up names, paths or enum data left
            // over by this one.
            mock.AKCC_MOCK_mGroupColumnName = null;
            mock.AKCC_MOCK_mNameColumnName = null;
            mock.AKCC_MOCK_mDatatypeColumnName = null;
            mock.AKCC_MOCK_mEnumColumnName = null;
            mock.AKCC_MOCK_mUnitColumnName = null;

            mock.AKCC_MOCK_mMinColumnName = null;
            mock.AKCC_MOCK_mMaxColumnName = null;
            mock.AKCC_MOCK_mDefaultValueColumnName = null;
            mock.AKCC_MOCK_mReadOnlyColumnName = null;

            mock.AKCC_MOCK_mConfigName = null;
            mock.AKCC_MOCK_mConfigFilePath = null;

            mock.AKCC_MOCK_mEnumParameterName = null;
            mock.AKCC_MOCK_mEnum = null;

            mock.AKCC_MOCK_mName0 = null;
            mock.AKCC_MOCK_mName1 = null;
            mock.AKCC_MOCK_mName2 = null;

            mock.AKCC_MOCK_mDescription = null;
            mock.AKCC_MOCK_mDefaultLocation = null;

            mDeviceMgr = null;
            mParameterCollection = null;
        }

        [TestMethod()]
        public void AddCheckSumValueTest()
        {
            // pc and nDa are initialized before the manager's Init, which receives nDa as a
            // dependency.
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // A valid single-coil configuration file is expected to get its checksum added, with
            // result 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_SingleCoil_ConfigFile);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            ExtractCBK extractCBK = new ExtractCBK();
            string outputFileName = "";
            string decompresedString = "";
            string key;
            // The compact file is parsed with ExtractCBK first; the output name, key and
            // decompressed text it returns are not checked.
            extractCBK.ParseCBKFile(mock.AKCC_MOCK_Compact_ConfigFile, out outputFileName, out key, out decompresedString);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_Compact_ConfigFile);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            // Each bad input from here on must return 0: an empty path, a null path, a missing
            // file, paths with special characters, numeric or mixed characters, and an empty CBK
            // file.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_EmptyPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_NullPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_WrongFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_SpecialCharacterFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_NumericFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_AlphaNumericSpecialCharPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC_MOCK_EmptyCbkFile_AddCheckSum);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            pc.Init();
            // Re-initializes with the AKCC25 names. The device key and the CBK extraction object
            // are set before OpenConfiguration reads the CBK file, and the checksum is then added
            // with result 1.
            objAKCCConfigurationMgr.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC25_MOCK_CBKFilePath);
            IExtractCBK extract = new ExtractCBK();
            objAKCCConfigurationMgr.SetCBKObject(ref extract);
            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC25_MOCK_CBKFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            extractCBK.ParseCBKFile(mock.AKCC25_MOCK_CBKFilePath, out outputFileName, out key, out decompresedString);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddCheckSumValue(mock.AKCC25_MOCK_CBKFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        [TestMethod()]
        public void AddFactoryResetParametersTest()
        {
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // Creates a new configuration and fills mParameterCollection through the out argument.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            // If the named parameter is absent, TryGetValue yields null, and null is then stored
            // under all six keys below.
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_ParameterName, out mock.AKCC_MOCK_objIParameter);
            // Dictionary.Add throws on an existing key, so none of these six keys may already be
            // in the new configuration. All six entries point to the same parameter object.
            mParameterCollection.Add("Par_ID", mock.AKCC_MOCK_objIParameter);
            mParameterCollection.Add("Par_CAN_baudrate", mock.AKCC_MOCK_objIParameter);
            mParameterCollection.Add("Par_Modbus_baud", mock.AKCC_MOCK_objIParameter);
            mParameterCollection.Add("Par_Modbus_mapping", mock.AKCC_MOCK_objIParameter);
            mParameterCollection.Add("Par_Modbus_set", mock.AKCC_MOCK_objIParameter);
            mParameterCollection.Add("Par_Language", mock.AKCC_MOCK_objIParameter);
            // Adding the factory reset parameters is expected to succeed with 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        [TestMethod()]
        public void InitTest()
        {
            mDeviceMgr.Init();
            pc.Init();
            // Empty names yield -111.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(-111, mock.AKCC_MOCK_Result);
            // Null names also yield -111.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(-111, mock.AKCC_MOCK_Result);
            // Setting nDa's first three names and passing s as the settings object still gives
            // -111, because the names passed to Init stay empty.
            nDa.SetName0(mock.AKCC_MOCK_mName0);
            nDa.SetName1(mock.AKCC_MOCK_mName1);
            nDa.SetName2(mock.AKCC_MOCK_mName2);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String, ILOGFILE, IPRODUCTCONFIG, s, IMAPMGR, IDAMGR, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(-111, mock.AKCC_MOCK_Result);
            // Init returns 1 only here, once nDa is fully initialized and the real names and
            // helper objects are passed.
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        [TestMethod()]
        public void UnInitTest()
        {
            // UnInit is expected to return 1 both before any Init in this test and after an Init
            // with empty paths.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.UnInit();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.UnInit();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        [TestMethod()]
        public void IsOnlineDeviceTest()
        {
            //To check if device is offline as commobject is not set
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.IsOnlineDevice();
            Assert.IsFalse(mock.AKCC_MOCK_BoolResult);
            //To set CommObject
            RS232ModbusRTU mockObject = new RS232ModbusRTU();
            // A new RS232ModbusRTU is assigned through the field because SetCommObject takes the
            // object by reference.
            mCommObject = mockObject;
            objAKCCConfigurationMgr.SetCommObject(mock.AKCC_MOCK_CommPort, ref mCommObject);
            // To check if device is online, commobject already set
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.IsOnlineDevice();
            Assert.IsTrue(mock.AKCC_MOCK_BoolResult);

        }

        [TestMethod()]
        public void ReadDeviceVariantTest()
        {
            // Called without any manager Init in this test; expects status 1 and a device variant
            // of 1 in the out value.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ReadDeviceVariant(out mock.AKCC_MOCK_Parameter_Value);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            Assert.AreEqual(1, mock.AKCC_MOCK_Parameter_Value);
        }
        #endregion
    }

}
