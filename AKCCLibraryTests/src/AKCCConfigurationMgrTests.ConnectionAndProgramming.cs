/*
 * Unit tests drive AKCCConfigurationMgr and AKCCDAMgr and check the integer codes and exceptions
 * they produce. Most tests build a manager around a Moq IUSBMyK whose WriteRPCSingleValue return
 * decides the outcome. They then initialise pc, nDa and the manager in that order before creating
 * or opening a configuration. Fixture fields of the partial class (pc, nDa, mock,
 * mParameterCollection, objAKCCConfigurationMgr, obj) carry state from call to call, so most
 * blocks re-run pc.Init before reusing them. SaveCheckSumValueTest reaches its target methods only
 * by name through obj.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Dorrevia.Core;
using Moq;

namespace AKCCLibrary.Tests
{
    public partial class AKCCConfigurationMgrTests
    {
        #region Public Methods

        /// <summary>
        /// Four cases in one test. Two build parameters with CreateNewConfiguration under the AKCC
        /// names, and two load them with OpenConfiguration from a CBK file under the AKCC25 names.
        /// Within each pair only the mock's WriteRPCSingleValue return changes, and the asserted
        /// result follows it: Returns(1) at 24 leads to an expected 1 at 34, and Returns(0) at 41
        /// to an expected 0 at 51.
        /// </summary>
        [TestMethod]
        public void EnableParameterProgrammingTest()
        {
            #region Positive Test
            var iobjUSBM = new Mock<IUSBMyK>();
            // Every setup matches any arguments, so the mock answers the same way whatever values
            // the manager passes. Members left without a setup return defaults under Moq's default
            // loose behaviour.
            iobjUSBM.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string,string>>())).Returns(1);
            iobjUSBM.Setup(o => o.IsOpen()).Returns(false);
            iobjUSBM.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(1);
            AKCCConfigurationMgr objConfigMgr = new AKCCConfigurationMgr(iobjUSBM.Object);
            // pc is initialised first because nDa.Init receives it, and the manager's Init then
            // receives both pc and nDa, so both must be ready before that call.
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objConfigMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // CreateNewConfiguration assigns the shared mParameterCollection field through its out
            // parameter; the returned value in result is never checked.
            var result = objConfigMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            // The lookup must come after CreateNewConfiguration, since the collection is only
            // assigned there. If the key is missing, TryGetValue sets the out field to its
            // default, which for a reference type is null, and the next line would throw.
            mParameterCollection.TryGetValue("Id_1048586", out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_objIParameter.Value = 1;
            mParameterCollection["Id_1048586"] = mock.AKCC_MOCK_objIParameter;
            mock.AKCC_MOCK_Result = objConfigMgr.EnableParameterProgramming();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            #endregion

            #region Negative Test
            // A fresh mock and manager are built so no state from the positive case leaks in; pc
            // and nDa are still shared and are re-initialised below.
            var iobjUSBM1 = new Mock<IUSBMyK>();
            iobjUSBM1.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            iobjUSBM1.Setup(o => o.IsOpen()).Returns(false);
            // This is the only setup that differs from the positive case: returning 0 here is what
            // makes EnableParameterProgramming yield 0.
            iobjUSBM1.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(0);
            AKCCConfigurationMgr objConfigMgr1 = new AKCCConfigurationMgr(iobjUSBM1.Object);
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objConfigMgr1.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            var result1 = objConfigMgr1.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            mParameterCollection.TryGetValue("Id_1048586", out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_objIParameter.Value = 1;
            mParameterCollection["Id_1048586"] = mock.AKCC_MOCK_objIParameter;
            mock.AKCC_MOCK_Result = objConfigMgr1.EnableParameterProgramming();
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            #endregion

            #region savechecksum
            var iobjUSBM3 = new Mock<IUSBMyK>();
            iobjUSBM3.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            iobjUSBM3.Setup(o => o.IsOpen()).Returns(false);
            iobjUSBM3.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(1);
            AKCCConfigurationMgr objConfigMgr2 = new AKCCConfigurationMgr(iobjUSBM3.Object);
            pc.Init();
            // No nDa.Init runs in this block, so the manager receives nDa as the previous block
            // left it. Names 0 to 3 are the AKCC25 ones, while names 4 and 5 stay the AKCC ones.
            objConfigMgr2.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // The device key and the extractor are set before OpenConfiguration, which reads the
            // same CBK path and fills mParameterCollection by ref. Unlike the first two cases, no
            // parameter value is edited by hand before programming.
            objConfigMgr2.SetDeviceKey(mock.AKCC25_MOCK_CBKFilePath);
            IExtractCBK objIExtractCBK = new ExtractCBK();
            objConfigMgr2.SetCBKObject(ref objIExtractCBK);
            objConfigMgr2.OpenConfiguration(mock.AKCC25_MOCK_CBKFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            mock.AKCC_MOCK_Result = objConfigMgr2.EnableParameterProgramming();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            #endregion

            #region negativetest
            var iobjUSBM4 = new Mock<IUSBMyK>();
            iobjUSBM4.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            iobjUSBM4.Setup(o => o.IsOpen()).Returns(false);
            iobjUSBM4.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(0);
            AKCCConfigurationMgr objConfigMgr3 = new AKCCConfigurationMgr(iobjUSBM4.Object);
            pc.Init();
            objConfigMgr3.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            objConfigMgr3.SetDeviceKey(mock.AKCC25_MOCK_CBKFilePath);
            // The ExtractCBK instance created in the previous block is passed again rather than a
            // new one.
            objConfigMgr3.SetCBKObject(ref objIExtractCBK);
            objConfigMgr3.OpenConfiguration(mock.AKCC25_MOCK_CBKFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            mock.AKCC_MOCK_Result = objConfigMgr3.EnableParameterProgramming();
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            #endregion
        }

        /// <summary>
        /// AKCCDAMgr is used directly without Init. Names 0 to 4 are set and UnInit is expected to
        /// return 1, while SetName5 is expected to throw.
        /// </summary>
        [TestMethod]
        public void AKCCDAMgrTest()
        {
            #region Positive Test
            AKCCDAMgr objAKCCDAMgr = new AKCCDAMgr();
            objAKCCDAMgr.SetName0(mock.AKCC_MOCK_mName0);
            objAKCCDAMgr.SetName1(mock.AKCC_MOCK_mName1);
            objAKCCDAMgr.SetName2(mock.AKCC_MOCK_mName2);
            objAKCCDAMgr.SetName3(mock.AKCC_MOCK_mName3);
            objAKCCDAMgr.SetName4(mock.AKCC_MOCK_mName4);
            mock.AKCC_MOCK_Result = objAKCCDAMgr.UnInit();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            #endregion

            #region NegativeTest
            // This expects System.NotImplementedException, not the manager's nested
            // NotImplementedForAKCCException used in ExceptionTest.
            Assert.ThrowsException<NotImplementedException>(() =>
            {
                objAKCCDAMgr.SetName5(mock.AKCC_MOCK_mName5);
            });
            #endregion
        }

        /// <summary>
        /// Both ConnectDevice overloads are called on the same manager after SetDeviceKey with the
        /// configuration file path, and they are expected to return different codes.
        /// </summary>
        [TestMethod]
        public void ConnectDeviceTest()
        {
            #region positiveTest
            var iobjUSBM4 = new Mock<IUSBMyK>();
            iobjUSBM4.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            iobjUSBM4.Setup(o => o.IsOpen()).Returns(false);
            iobjUSBM4.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(1);
            AKCCConfigurationMgr objConfigMgr = new AKCCConfigurationMgr(iobjUSBM4.Object);
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objConfigMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            objConfigMgr.SetDeviceKey(mock.AKCC_MOCK_ConfigFilePath);
            // The overload taking a leading int of 1 is expected to return 0.
            mock.AKCC_MOCK_Result = objConfigMgr.ConnectDevice(1, mock.AKCC_MOCK_commName, mock.AKCC_MOCK_ProtocolName, mock.AKCC_MOCK_CommPort, mock.AKCC_MOCK_Des);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            // GetCommKey is called on the shared field manager, not on the local objConfigMgr, and
            // its return value is discarded.
            objAKCCConfigurationMgr.GetCommKey();
            // The overload without the leading int, with the same remaining arguments, is expected
            // to return 1.
            mock.AKCC_MOCK_Result = objConfigMgr.ConnectDevice(mock.AKCC_MOCK_commName, mock.AKCC_MOCK_ProtocolName, mock.AKCC_MOCK_CommPort, mock.AKCC_MOCK_Des);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            #endregion
        }

        /// <summary>
        /// Unlike the other tests, this one uses the shared field manager and its injected
        /// collaborators rather than a local mock-backed instance.
        /// </summary>
        [TestMethod]
        public void GetVisibilityParameterListTest()
        {
            #region Positive Test
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // mDeviceMgr is initialised after the manager and before CreateNewConfiguration, which
            // fills mParameterCollection.
            mDeviceMgr.Init();
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            // Because the next call passes this variable as out, the callee must assign it, so the
            // dictionary created here is always replaced.
            Dictionary<string, IParameter> mVisibilityParameterCollection = new Dictionary<string, IParameter>();
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetVisibilityParameterList(out mVisibilityParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            // ChangeUser runs after the assertion and its outcome is not checked.
            objAKCCConfigurationMgr.ChangeUser(mock.AKCC_MOCK_User_Id);
            #endregion

        }

        /// <summary>
        /// Every call here is expected to throw. MSTest's ThrowsException fails when no exception
        /// is thrown or when the thrown type is not exactly the one given, so a derived exception
        /// type would also fail.
        /// </summary>
        [TestMethod]
        public void ExceptionTest()
        {
            #region Negative Test
            // Lambdas that return a value bind to the Func<object> overload of ThrowsException,
            // while the two void calls (Migrate and SetName5) bind to the Action overload.
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.ApplyEKERule(ref mock.AKCC_MOCK_TempParameterCollection);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.ExportDeviceSpecificExtensionFiles(mParameterCollection, mock.AKCC_MOCK_Des);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetAccessoryInfoForPrint(mock.AKCC_MOCK_productSpecificInfo);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetConfigFilePath();
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetConfigName();
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetControllerBaudRate(ref mock.AKCC_MOCK_Result);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetDeviceFileModel(mock.AKCC_MOCK_Des, out mock.AKCC_MOCK_Description, ref mock.AKCC_MOCK_TempParameterCollection);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetParameterCollection();
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetPrimaryInfoForPrint(mock.AKCC_MOCK_productSpecificInfo);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.LoadImage(out mock.AKCC_MOCK_ImageList);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                objAKCCConfigurationMgr.Migrate(mock.AKCC_MOCK_Description);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.Write6BCommand(mock.AKCC_MOCK_Data_6B);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.AutoReadParameterCollection(ref mParameterCollection_empty);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                objAKCCConfigurationMgr.SetName5(mock.AKCC_MOCK_Des);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_Des);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetERCActiveAlarms(out mock.AKCC_MOCK_Result);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.WriteEETFirmware(mock.AKCC_MOCK_FirmwareData, mock.AKCC_MOCK_Controller);
            });
            // WriteBulkData is the one entry in this list expected to throw NullReferenceException
            // rather than NotImplementedForAKCCException.
            Assert.ThrowsException<NullReferenceException>(() =>
            {
                return objAKCCConfigurationMgr.WriteBulkData(ref mock.AKCC_MOCK_ParameterCollection);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetDeviceBackupFileModel(mock.AKCC_MOCK_commName, out mock.AKCC_MOCK_Des, ref mock.AKCC_MOCK_TempParameterCollection);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.GetProductSpecificInfoFromParameters();
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.WriteBulkValues(mock.AKCC_MOCK_Bulk_PNU, mock.AKCC_MOCK_Bulk_PNU_Values);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.WriteEKE100Firmware(mock.AKCC_MOCK_FirmwareData, mock.AKCC_MOCK_Controller);
            });
            Assert.ThrowsException<AKCCConfigurationMgr.NotImplementedForAKCCException>(() =>
            {
                return objAKCCConfigurationMgr.OpenEKE100ZipFile(mock.AKCC_MOCK_Bulk_PNU, out FirmwareData mFirmwareData);
            });
            #endregion
        }

        /// <summary>
        /// The extractor is handed both to the shared manager directly and to obj by name.
        /// SaveCheckSumValue is then called four times with one argument changed each time, and the
        /// expected result switches between 1 and 0.
        /// </summary>
        [TestMethod]
        public void SaveCheckSumValueTest()
        {
            #region Positive Test
            // BACKUP_RESTORE MOCK
            IExtractCBK objIExtractCBK = new ExtractCBK();
            // SetCBKObject takes its argument by ref, so the direct call uses a local variable.
            // The Invoke call that follows passes the same instance as a plain argument.
            objAKCCConfigurationMgr.SetCBKObject(ref objIExtractCBK);
            obj.Invoke("SetCBKObject", objIExtractCBK);
            // The device key is set to the same CBK path that SaveCheckSumValue receives as its
            // third argument below.
            obj.Invoke("SetDeviceKey", mock.AKCC_MOCK_CDFFile_ExtractCBK);
            // Invoke returns object, so Convert.ToInt32 unboxes the result for the integer
            // comparison.
            mock.AKCC_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_CDFFile_ExtractCBK));
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            // Only the first argument changes, to AKCC_MOCK_Empty_String, and the expected result
            // drops from 1 to 0.
            mock.AKCC_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_CDFFile_ExtractCBK));
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            // Here the first two arguments are the same as in the passing call and only the path
            // argument is AKCC_MOCK_Empty_String, which is expected to give 0.
            mock.AKCC_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_Empty_String));
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            // After Name0 is set to this literal through obj, the same arguments as the first call
            // are expected to give 1 again.
            obj.Invoke("SetName0", "AK-CC25");
            mock.AKCC_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_CheckSumValue, mock.AKCC_MOCK_CDFFile_ExtractCBK));
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            #endregion
        }
        #endregion
    }
}
