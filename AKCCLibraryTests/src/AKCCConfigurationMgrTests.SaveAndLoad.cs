/*
 * Tests the configuration manager's XML saving, factory-reset parameters, zipped backup loading,
 * private name lookup, column checks, visibility-dependent parameters and checksum validation.
 * Every test drives the shared objAKCCConfigurationMgr fixture, the mock data holder and the
 * shared parameter collections. Each test asserts either an integer status (1, 0 or a negative
 * code) or a boolean. Cases inside a test run top to bottom and build on each other: early calls
 * hit the manager before Init, Init follows pc.Init and nDa.Init, and later calls reuse names,
 * device keys and collections set earlier. Some calls overwrite shared fields through ref or out,
 * so later cases see those new values.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Core;
using Dorrevia.Framework;
using System;
using System.Runtime;
using System.Security.Cryptography;
using Moq;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace AKCCLibrary.Tests
{
    public partial class AKCCConfigurationMgrTests
    {
        #region "Test Methods for WritingDBFiles"

        /// <summary>
        ///A test for SaveConfigurationAsXML
        ///</summary>
        [TestMethod()]
        public void ASaveConfigurationAsXMLTest()
        {
            #region "Case1"

            // A null parameter collection on a manager that has not yet been initialised in this
            // test is expected to return 0.
            mock!.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection_null!, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case2"

            // An empty collection gives a different result from a null one, so the two inputs must
            // stay separate cases.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection_empty!, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);

            // -18 is the exact code expected for the empty collection; it is asserted as a
            // literal, not as 0.
            Assert.AreEqual(-18, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case3"
            ///<summary>
            ///SaveConfigurationAsXML((Compact))
            ///</summary>

            pc!.Init();
            // nDa must be initialised with the same six names, pc, s and map before it is passed
            // into the manager's Init on the next line.
            nDa!.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, mock.AKCC_MOCK_User_Id, objHelpMgr!, IPROJECTMGR!);
            // From here on the manager holds these names and collaborators, so the save calls
            // below run against an initialised manager, unlike Case1 and Case2.
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR!);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_ConfigFile_SaveAs, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            // This first save creates the file at the SaveAs path; the next call writes to the
            // same path again.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            ///<summary>
            ///SaveConfigurationAsXML((FileAlreadyopen))
            ///</summary>

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_ConfigFile_SaveAs, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            // A second save to the same path, which the case label calls already open, is still
            // expected to succeed with 1.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            ///<summary>
            ///SaveConfigurationAsXML((WrongPath))
            ///</summary>

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_WrongFilePath, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            // A wrong file path is expected to return 0 rather than throw.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            ///<summary>
            ///SaveConfigurationAsXML((Nullname))
            ///</summary>

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_ConfigFile_SaveAs, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Null_String, FunctionMode.Normal);
            // Only the version argument is replaced by the null string here; the save is still
            // expected to return 1.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            ///<summary>
            ///SaveConfigurationAsXML((Empty path)) 
            ///</summary>

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            // The empty CBK file path names an existing but empty file, and saving over it is
            // expected to succeed.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // A null path and an empty path both return 0, in line with the wrong-path case.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // The empty path string is a separate input from the empty CBK file above, and it
            // fails where that one succeeds.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case4"
            ///<summary>
            ///SaveConfigurationAsXML((Serial No))
            ///</summary>

            pc.Init();
            // Re-initialises the same manager with the AKCC25 names for the first four slots,
            // while names 4 and 5 and the other collaborators stay the same.
            objAKCCConfigurationMgr.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, nDa!, mock.AKCC_MOCK_User_Id, IPROJECTMGR!);
            // The device key is taken from the same XML file that is opened and then saved below.
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC25_MOCK_XMLFilePath);
            IExtractCBK an = new ExtractCBK();
            // The ExtractCBK instance is handed over by ref before OpenConfiguration, which runs
            // next and uses it.
            objAKCCConfigurationMgr.SetCBKObject(ref an);
            // OpenConfiguration replaces the shared mParameterCollection through ref and writes
            // the description into mock.AKCC_MOCK_Des, so later tests see the loaded collection.
            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC25_MOCK_XMLFilePath, ref mParameterCollection!, out mock.AKCC_MOCK_Des!, mock.AKCC_MOCK_m_ParameterCollection!);
            // Saves the loaded collection back to the file it came from, a round trip of open and
            // save.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC25_MOCK_XMLFilePath, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.Normal);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case5"
            ///<summary>
            ///SaveConfigurationAsXML(AK-CC25P_OrgFactory)
            ///</summary>

            string MOCK = AppDomain.CurrentDomain.BaseDirectory;
            // Points the OEMS path at OPMODE.JSO inside the Mock_Data_AKCC folder under the test's
            // base directory, so the test does not depend on the working directory.
            mock.AKCC25_OEMS_FILEPATH = Path.Combine(MOCK, "Mock_Data_AKCC", "OPMODE.JSO");
            var mockLogFile = new Mock<IUSBMyK>();
            // Any ReadOEMSFile call with any ref string runs ReadDeviceOEMFile_CallBack and then
            // reports 1, so the manager gets OEMS data without real hardware.
            mockLogFile.Setup(o => o.ReadOEMSFile(ref It.Ref<string>.IsAny)).Callback(new ReadDeviceOEMFileDelegate(ReadDeviceOEMFile_CallBack)).Returns(1);
            // A new manager is built around the mocked interface; the shared
            // objAKCCConfigurationMgr fixture is left as it was.
            AKCCConfigurationMgr configuration = new AKCCConfigurationMgr(mockLogFile.Object);
            // The AK-CC25 name is set before Init, and Init is then given the AKCC25 names as
            // well.
            configuration.SetName0("AK-CC25");
            pc.Init();
            configuration.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, nDa!, mock.AKCC_MOCK_User_Id, IPROJECTMGR!);
            configuration.SetDeviceKey(mock.AKCC25_MOCK_CBKFilePath);
            // Uses the template save mode instead of Normal and expects 1. The device key comes
            // from the CBK file, while the output is the XML file.
            mock.AKCC_MOCK_Result = configuration.SaveConfigurationAsXML(mParameterCollection!, mock.AKCC25_MOCK_XMLFilePath, mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Version_No, FunctionMode.SaveConfigurationAsTemplete);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion
        }
        #endregion


        #region "TestMethods for Intializing the API"

        /// <summary>
        ///A test for SetParameterCollection
        ///</summary>
        [TestMethod()]
        public void SetParameterCollectionTest()
        {
            #region "Case1"

            // Names 0 to 4 are set one by one before Init; Init then supplies all six names again.
            objAKCCConfigurationMgr.SetName0(mock!.AKCC_MOCK_mName0);
            objAKCCConfigurationMgr.SetName1(mock.AKCC_MOCK_mName1);
            objAKCCConfigurationMgr.SetName2(mock.AKCC_MOCK_mName2);
            objAKCCConfigurationMgr.SetName3(mock.AKCC_MOCK_mName3);
            objAKCCConfigurationMgr.SetName4(mock.AKCC_MOCK_mName4);
            pc!.Init();
            nDa!.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, mock.AKCC_MOCK_User_Id, objHelpMgr!, IPROJECTMGR!);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR!);
            // CreateNewConfiguration fills the shared mParameterCollection through out, and that
            // collection is then handed to the manager.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection!, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection!);
            // AddFactoryResetParameters acts on the collection set here, not on a parameter, so
            // this call must come before it.
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection!);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case2"

            // The empty collection is expected to give 1, the same as the filled one.
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection_empty!);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case3"

            // A null collection also gives 1 here, unlike SaveConfigurationAsXML, which returns 0
            // for null.
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection_null!);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            #endregion
        }
        #endregion


        #region "Test Methods for IOSwitching TestMethods"

        /// <summary>
        ///A test for LoadZippedBCK
        ///</summary>
        [TestMethod()]
        public void LoadZippedBCKTest()
        {
            #region "Case1"

            // The single-coil config file is expected to load as a zipped backup and return true.
            mock!.AKCC_MOCK_Res = objAKCCConfigurationMgr.LoadZippedBCK(mock.AKCC_MOCK_SingleCoil_ConfigFile);
            Assert.IsTrue(mock.AKCC_MOCK_Res);

            #endregion

            #region "Case2"

            // The empty CBK file meant for checksum adding is expected to be rejected.
            mock.AKCC_MOCK_Res = objAKCCConfigurationMgr.LoadZippedBCK(mock.AKCC_MOCK_EmptyCbkFile_AddCheckSum);
            Assert.IsFalse(mock.AKCC_MOCK_Res);

            #endregion

            #region "Case3"

            // An empty string path returns false instead of throwing.
            mock.AKCC_MOCK_Res = objAKCCConfigurationMgr.LoadZippedBCK(mock.AKCC_MOCK_Empty_String);
            Assert.IsFalse(mock.AKCC_MOCK_Res);

            #endregion

        }

        #endregion

        #region "Test Methods For Private-Functions"

        /// <summary>
        ///A test for getName1FromAppType
        ///</summary>
        [TestMethod()]
        public void getName1FromAppTypeTest()
        {
            #region "Case1"

            // Calls the private method by name through obj. The string argument is mapped to a
            // display name, with "47" expected to give the single-coil name.
            mock!.AKCC_MOCK_Des = Convert.ToString(obj!.Invoke("getName1FromAppType", new object[] { "47" }));
            Assert.AreEqual("AK-CC55 Single Coil", mock.AKCC_MOCK_Des);

            #endregion

            #region "Case2"

            mock.AKCC_MOCK_Des = Convert.ToString(obj.Invoke("getName1FromAppType", new object[] { "55" }));
            Assert.AreEqual("AK-CC55 Compact", mock.AKCC_MOCK_Des);

            #endregion

            #region "Case3"

            mock.AKCC_MOCK_Des = Convert.ToString(obj.Invoke("getName1FromAppType", new object[] { "56" }));
            Assert.AreEqual("AK-CC55 Multi Coil", mock.AKCC_MOCK_Des);

            #endregion

            #region "Case4"

            // Empty and null inputs both fall back to the single-coil name, the same as "47".
            mock.AKCC_MOCK_Des = Convert.ToString(obj.Invoke("getName1FromAppType", new object[] { mock.AKCC_MOCK_Empty_String }));
            Assert.AreEqual("AK-CC55 Single Coil", mock.AKCC_MOCK_Des);

            #endregion

            #region "Case5"

            mock.AKCC_MOCK_Des = Convert.ToString(obj.Invoke("getName1FromAppType", new object[] { mock.AKCC_MOCK_Null_String }));
            Assert.AreEqual("AK-CC55 Single Coil", mock.AKCC_MOCK_Des);

            #endregion
        }

        /// <summary>
        ///A test for CheckIfColumnExists
        ///</summary>
        [TestMethod()]
        public void CheckIfColumnExistsTest()
        {
            #region "Case1"

            // Each case passes a table name, a column name and a database name. A wrong database
            // name is expected to give the mock's Wrong value.
            mock!.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Wrong_DatabaseName);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case2"

            // The same table and column are found in the Compact, MultiCoil and SingleCoil
            // databases, each giving Correct.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Correct_AKCC_Compact);
            Assert.AreEqual(mock.AKCC_MOCK_Correct, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case3"

            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Correct_AKCC_MultiCoil);
            Assert.AreEqual(mock.AKCC_MOCK_Correct, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case4"

            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Correct_AKCC_SingleCoil);
            Assert.AreEqual(mock.AKCC_MOCK_Correct, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case5"

            // Numeric strings, special characters, empty paths and null paths in all three
            // arguments are each expected to give Wrong instead of an exception.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Numbers);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case6"

            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_SpecialCharacter);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case7"

            // The empty path is passed as the table, the column and the database at once.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case8"

            // The null path is likewise used for all three arguments.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.CheckIfColumnExists(mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            #endregion
        }

        /// <summary>
        ///A test for GetDependentParameterfromVisibility
        ///</summary>
        [TestMethod()]
        public void GetDependentParameterfromVisibilityTest()
        {
            // pc must be initialised again before nDa.Init and the manager's Init, because the
            // test can run after others have used it.
            pc!.Init();
            ConnectedDeviceInfo? connectedDeviceinfo = objAKCCConfigurationMgr.GetConnectedDeviceInfo();
            nDa!.Init(mock!.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, mock.AKCC_MOCK_User_Id, objHelpMgr!, IPROJECTMGR!);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL!, pc, s!, map!, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR!);
            // The shared collection is set on the manager as well as passed as an argument to each
            // call below.
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection!);

            #region "Case1"

            // The dependent parameters go into the shared mParameterCollection_empty through out,
            // so that field no longer holds its earlier value afterwards.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetDependentParameterfromVisibility(mock.AKCC_MOCK_Group_Alarms, mParameterCollection!, out mParameterCollection_empty!);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case2"

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetDependentParameterfromVisibility(mock.AKCC_MOCK_Group_BasicSettingGeneric, mParameterCollection!, out mParameterCollection_empty!);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case3"

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetDependentParameterfromVisibility(mock.AKCC_MOCK_Group_BasicSettingDriver1, mParameterCollection!, out mParameterCollection_empty!);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case4"

            // An empty group name gives 0, while the three named groups above give 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetDependentParameterfromVisibility(mock.AKCC_MOCK_Empty_String, mParameterCollection!, out mParameterCollection_empty!);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            #endregion

            #region "Case5"

            // A null group name also gives 0, the same as the empty one.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetDependentParameterfromVisibility(mock.AKCC_MOCK_Null_String, mParameterCollection!, out mParameterCollection_empty!);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            #endregion
        }

        /// <summary>
        ///A test for ISValidCheckSum
        ///</summary>
        [TestMethod()]
        public void ISValidCheckSumTest()
        {
            #region "Case1"

            // A separate ExtractCBK parses the same single-coil file before the manager checks its
            // checksum.
            ExtractCBK exCBK = new ExtractCBK();
            string DeviceTypeID = "";
            string Version = "";
            string data = mock!.AKCC_MOCK_SingleCoil_IsValidChecksum;
            // The device type ID and version come back through out; the second out value is
            // discarded.
            exCBK.ParseCBKFile(data, out DeviceTypeID, out _, out Version);
            // The checksum of the single-coil file is expected to be valid.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC_MOCK_SingleCoil_IsValidChecksum);
            Assert.IsTrue(mock.AKCC_MOCK_BoolResult);
            // The check leaves the project free to be overwritten.
            File.Open(mock.AKCC_MOCK_SingleCoil_IsValidChecksum, FileMode.Open, FileAccess.Write).Dispose();

            #endregion

            #region "Case2"

            // Empty and null paths are both expected to return false.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC_MOCK_EmptyPath);
            Assert.IsFalse(mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case3" 

            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC_MOCK_NullPath);
            Assert.IsFalse(mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case4"

            // The empty CBK file fails the checksum check, the same as it fails to load as a
            // zipped backup.
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC_MOCK_EmptyCbkFile_AddCheckSum);
            Assert.IsFalse(mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case5"

            // Name0 is changed to AK-CC25 on the shared manager before the check, and the AKCC25
            // XML file is then expected to validate.
            objAKCCConfigurationMgr.SetName0("AK-CC25");
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC25_MOCK_XMLFilePath);
            Assert.IsTrue(mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case6"

            // A fresh ExtractCBK is set by ref, and the device key is taken from the CDF file that
            // is then checked.
            IExtractCBK cbkExtract = new ExtractCBK();
            objAKCCConfigurationMgr.SetCBKObject(ref cbkExtract);
            // The device key and the checked file are the same path, so both are read from that
            // file.
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC_MOCK_CDFFile_ExtractCBK);
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC_MOCK_CDFFile_ExtractCBK);
            Assert.IsTrue(mock.AKCC_MOCK_BoolResult);

            #endregion

            #region "Case7"

            // The device key is set from the empty BCK file before its checksum is checked, and
            // that check is expected to fail.
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC_MOCK_EmptyBCKFile);
            mock.AKCC_MOCK_BoolResult = objAKCCConfigurationMgr.ISValidCheckSum(mock.AKCC_MOCK_EmptyBCKFile);
            Assert.IsFalse(mock.AKCC_MOCK_BoolResult);

            #endregion
        }
        #endregion
    }
}
