/*
 * Unit tests drive EKEConfigurationMgr through migration, its unsupported-operation guards,
 * project-to-device compatibility checks, offline and online saving of a parameter collection,
 * factory reset and the folder dialog filter. Most tests prepare state in one order: pc.Init, then
 * nDa.Init receiving pc, then the manager's Init receiving both, then CreateNewConfiguration,
 * whose out parameter fills mock.EKE_MOCK_mParameterCollection for later calls. The mock object
 * and WriteParameterCollection are shared fixtures that the tests mutate step by step, so later
 * asserts depend on values set by earlier lines. Online saves use a manager built around a Moq
 * IUSBMyK, so controller writes reach the mock, where they can be counted or made to fail.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dorrevia.Core;
using Dorrevia.Framework;
using EKELibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using static EKELibrary.EKEConfigurationMgr;

namespace EKELibrary.Tests
{
    public partial class EKEConfigurationMgrTests
    {
        #region Test Cases

        /// <summary>
        /// Passes if Migrate returns without throwing, because its result is not checked. Here the
        /// manager's Init runs before pc.Init and nDa.Init, and the mName1_B and mName3_B variants
        /// are used throughout.
        /// </summary>
        [TestMethod]
        public void MigrateTest()
        {
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // The configuration is created from EKE_MOCK_TxtFile rather than the config file path
            // used by the other tests, and 1 is expected from it before Migrate is called.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            objEKEConfigurationMgr.Migrate(mock.EKE_MOCK_Migrate);
        }

        [TestMethod]
        public void Exception_EKE()
        {
            // Each call passes only if it throws NotImplementedForEKEException itself. A call that
            // returns normally also fails its assert.
            Assert.ThrowsException<NotImplementedForEKEException>(() => autoReadParameterCollection());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getFullCodeNumber());
            Assert.ThrowsException<NotImplementedForEKEException>(() => openCdfFile());
            Assert.ThrowsException<NotImplementedForEKEException>(() => readRpcActiveAlarms());
            Assert.ThrowsException<NotImplementedForEKEException>(() => readRpcHistoryAlarms());
            Assert.ThrowsException<NotImplementedForEKEException>(() => readCdfFileInRpc());
            Assert.ThrowsException<NotImplementedForEKEException>(() => resetActiveAlarms());
            Assert.ThrowsException<NotImplementedForEKEException>(() => readAkccMainSwitchValue());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeAkccSpecificValue());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeRpcSingleData());
            Assert.ThrowsException<NotImplementedForEKEException>(() => readBulkData());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeBulkData());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getEnumVisibilityRule());
            Assert.ThrowsException<NotImplementedForEKEException>(() => enumVisibilityEval());
            Assert.ThrowsException<NotImplementedForEKEException>(() => openCdfFileWithProductConfig());
            Assert.ThrowsException<NotImplementedForEKEException>(() => setCbkObject());
            Assert.ThrowsException<NotImplementedForEKEException>(() => convertSettingFile());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeFirmwareFileToController());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeFirmwareFile());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getErcActiveAlarms());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeEetFirmware());
            Assert.ThrowsException<NotImplementedForEKEException>(() => openCdfFileWithFlag());
            Assert.ThrowsException<NotImplementedForEKEException>(() => disableParameterProgramming());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getAccessoryInfoForPrint());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getPrimaryInfoForPrint());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getConfigName());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getDeviceSpecificInfoViaUI());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getDependentBitParameterKeys());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getParameterEDRule());
            Assert.ThrowsException<NotImplementedForEKEException>(() => loadImage());
            Assert.ThrowsException<NotImplementedForEKEException>(() => write6BCommand());
            Assert.ThrowsException<NotImplementedForEKEException>(() => getConfigFilePath());
            Assert.ThrowsException<NotImplementedForEKEException>(() => exportDeviceSpecificExtensionFiles());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeEke100Firmware());
            Assert.ThrowsException<NotImplementedForEKEException>(() => openEke100ZipFile());
            Assert.ThrowsException<NotImplementedForEKEException>(() => checkMainSwitchOnStatus());
            Assert.ThrowsException<NotImplementedForEKEException>(() => writeBulkValues());
            // Only setSelectedColumnName is held to the plain NotImplementedException. Because the
            // match is exact, throwing the EKE-specific subtype there would fail this line.
            Assert.ThrowsException<NotImplementedException>(() => setSelectedColumnName());
        }

        [TestMethod]
        public void IsProjectCompatibleWithDeviceTest()
        {
            // Starting case: project and device agree on Name0, Name1 and Name2, and the expected
            // result is 1. Every call in this test passes the empty string as the third argument.
            mock.EKE_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0_EKE;
            mock.EKE_MOCK_ProjectInfo.Name1 = mock.EKE_MOCK_Name1_EKE1A;
            mock.EKE_MOCK_ProjectInfo.Name2 = mock.EKE_MOCK_Name2_PV04;
            mock.EKE_MOCK_connectedDeviceInfo.Name0 = mock.EKE_MOCK_Name0_EKE;
            mock.EKE_MOCK_connectedDeviceInfo.Name1 = mock.EKE_MOCK_Name1_EKE1A;
            mock.EKE_MOCK_connectedDeviceInfo.Name2 = mock.EKE_MOCK_Name2_PV04;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);


            // Only Name2 now differs, PV01 on the device against PV04 in the project, so the
            // expected result is PV_COMPATIBLE_ERROR.
            mock.EKE_MOCK_connectedDeviceInfo.Name2 = mock.EKE_MOCK_Name2_PV01;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(mock.PV_COMPATIBLE_ERROR, mock.EKE_MOCK_Result);


            // Name1 now differs while Name2 still differs. The expected code is COMPATIBLE_ERROR,
            // not PV_COMPATIBLE_ERROR, so the Name1 mismatch decides the reported result.
            mock.EKE_MOCK_ProjectInfo.Name1 = mock.EKE_MOCK_Name1_EKE1B;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(mock.COMPATIBLE_ERROR, mock.EKE_MOCK_Result);


            // Name1 matches again, but Name0 differs (EKF against EKE) and Name2 is still
            // mismatched. This also yields COMPATIBLE_ERROR.
            mock.EKE_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0_EKF;
            mock.EKE_MOCK_ProjectInfo.Name1 = mock.EKE_MOCK_Name1_EKE1A;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(mock.COMPATIBLE_ERROR, mock.EKE_MOCK_Result);


            // A fresh ConnectedDeviceInfo with no names set is compared with a device that still
            // holds EKE, EKE1A and PV01. The expected result is 1, the same as the full match.
            mock.EKE_MOCK_ProjectInfo = new ConnectedDeviceInfo();
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // Name1 stays unset on the project while the device keeps EKE1A from earlier. Name0
            // and Name2 now match, so that one Name1 gap gives COMPATIBLE_ERROR.
            mock.EKE_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0_EKE;
            mock.EKE_MOCK_ProjectInfo.Name2 = mock.EKE_MOCK_Name2_PV04;
            mock.EKE_MOCK_connectedDeviceInfo.Name0 = mock.EKE_MOCK_Name0_EKE;
            mock.EKE_MOCK_connectedDeviceInfo.Name2 = mock.EKE_MOCK_Name2_PV04;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(mock.COMPATIBLE_ERROR, mock.EKE_MOCK_Result);

            // Name0 and Name1 match here, but the new project has no Name2 while the device has
            // PV04. The expected result is 0, not the 1 a full match returns.
            mock.EKE_MOCK_ProjectInfo = new ConnectedDeviceInfo();
            mock.EKE_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0_EKE;
            mock.EKE_MOCK_ProjectInfo.Name1 = mock.EKE_MOCK_Name1_EKE1A;
            mock.EKE_MOCK_connectedDeviceInfo.Name0 = mock.EKE_MOCK_Name0_EKE;
            mock.EKE_MOCK_connectedDeviceInfo.Name1 = mock.EKE_MOCK_Name1_EKE1A;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
        }

        [TestMethod]
        public void SaveCollectionTest()
        {
            // pc is initialised before it is handed to nDa.Init, and nDa is initialised before it
            // is handed to the manager. These offline saves use the plain name variants.
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // Registers the collection produced by CreateNewConfiguration with the manager before
            // any save.
            objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
            mock.EKE_MOCK_mParameterCollection.TryGetValue("Par_CAN_baudrate", out mock.EKE_MOCK_objIParameter);
            // TryAdd never replaces an existing key. This entry therefore stays in
            // WriteParameterCollection for every later SaveCollection call in this test, including
            // the online ones.
            WriteParameterCollection.TryAdd("Par_CAN_baudrate", mock.EKE_MOCK_objIParameter);
            // Baseline: "OFFLINE" with the valid config file path is expected to return 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveCollection(WriteParameterCollection, "OFFLINE", mock.EKE_MOCK_mConfigFilePath);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // The device key is set to the same value before each of the three remaining offline
            // saves, so each case starts with the same device key.
            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_WrongFilePath_SaveCollection);                  //Full Path for catching in save.

            // A non-empty wrong path as the third argument still gives 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveCollection(WriteParameterCollection, "OFFLINE", mock.EKE_MOCK_WrongFilePath);               //Wrong DeviceKey Path
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_WrongFilePath_SaveCollection);

            // An empty save-mode string, neither "OFFLINE" nor "ONLINE", makes the save return 0.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveCollection(WriteParameterCollection, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_WrongFilePath);               //Wrong Save Location
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_WrongFilePath_SaveCollection);                  //Full Path for catching in save.

            // An empty path with "OFFLINE" returns 0, unlike the non-empty wrong path above, which
            // returned 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveCollection(WriteParameterCollection, "OFFLINE", mock.EKE_MOCK_Empty_String);              //Wrong Description Path
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            //Online Mode
            mock.EKE_MOCK_ProductSpecificInfo.Clear();
            // The product-specific info emptied just above is passed by ref again below. The
            // mock's Init accepts any arguments and returns 1, IsOpen reports false, and every
            // WriteSingleParameterValue call returns 1, so each write the manager attempts
            // succeeds.
            var USBTestOnline = new Mock<IUSBMyK>();
            USBTestOnline.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            USBTestOnline.Setup(o => o.IsOpen()).Returns(false);
            USBTestOnline.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);
            // The manager is constructed around the mocked USB interface, so its ONLINE save calls
            // the mock and not a device.
            EKEConfigurationMgr EKEMgrOnline = new EKEConfigurationMgr(USBTestOnline.Object);
            // Init runs twice on this manager: first with "1" in the fifth name slot, then with
            // the regular mock name after pc and nDa are initialised again. SetName4("1") is
            // called afterwards, before the save.
            EKEMgrOnline.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, "1", mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            EKEMgrOnline.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            EKEMgrOnline.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            EKEMgrOnline.SetName4("1");
            mock.EKE_MOCK_mParameterCollection.TryGetValue("Par_CAN_baudrate", out mock.EKE_MOCK_objIParameter);
            // Par_CAN_baudrate is already a key from the offline part, so this TryAdd adds
            // nothing. The collection keeps the parameter object taken from the first
            // configuration.
            WriteParameterCollection.TryAdd("Par_CAN_baudrate", mock.EKE_MOCK_objIParameter);
            // Expected to return 1 while the mock reports success for any write.
            mock.EKE_MOCK_Result = EKEMgrOnline.SaveCollection(WriteParameterCollection, "ONLINE", mock.EKE_MOCK_mConfigFilePath);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // Par_CAN_baudrate (PNU 3010) is listed in EKESkipParameters.xml, so the download must
            // not send it to the controller.
            USBTestOnline.Verify(r => r.WriteSingleParameterValue(It.IsAny<int>(), 3010, It.IsAny<long>()), Times.Never());

            mock.EKE_MOCK_ProductSpecificInfo.Clear();
            // The second online case is set up the same way, except that every
            // WriteSingleParameterValue call returns 0, so each write the manager attempts reports
            // failure.
            var USBTestOnline2 = new Mock<IUSBMyK>();
            USBTestOnline2.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            USBTestOnline2.Setup(o => o.IsOpen()).Returns(false);
            USBTestOnline2.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(0);
            EKEConfigurationMgr EKEMgrOnline2 = new EKEConfigurationMgr(USBTestOnline2.Object);
            EKEMgrOnline2.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, "1", mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            EKEMgrOnline2.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            EKEMgrOnline2.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            EKEMgrOnline2.SetName4("1");
            // A parameter that is not skipped, so the download really writes it.
            mock.EKE_MOCK_mParameterCollection.TryGetValue("Par_Refrigerant_A1", out mock.EKE_MOCK_objIParameter);
            // The collection now holds Par_CAN_baudrate from before plus Par_Refrigerant_A1. The
            // baudrate entry is skipped, so the failing write comes from the refrigerant entry.
            WriteParameterCollection.TryAdd("Par_Refrigerant_A1", mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = EKEMgrOnline2.SaveCollection(WriteParameterCollection, "ONLINE", mock.EKE_MOCK_mConfigFilePath);
            // With the same setup, the first online case got 1 from a succeeding write. The failed
            // write here comes back from SaveCollection as -207.
            Assert.AreEqual(-207, mock.EKE_MOCK_Result);
        }

        [TestMethod]
        public void FactoryResetTest()
        {
            // Uses the same setup order as SaveCollectionTest, on the shared manager.
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);

            // "SAVE" mode on the whole created collection is expected to return 1. The next call
            // overwrites the out list of parameters to reset.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.FactoryReset(mock.EKE_MOCK_mParameterCollection, "SAVE", mock.EKE_MOCK_mConfigFilePath, out mock.EKE_MOCK_ParametersToFactoryReset);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // "DOWNLOAD" mode runs on the same collection right after the SAVE call and is also
            // expected to return 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.FactoryReset(mock.EKE_MOCK_mParameterCollection, "DOWNLOAD", mock.EKE_MOCK_mConfigFilePath, out mock.EKE_MOCK_ParametersToFactoryReset);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }

        [TestMethod]
        public void GetFolderDlgFilterTest()
        {
            // Only Name0 and Name2 are set, and this test has not yet assigned a DeviceKey. In
            // this state GetFolderDlgFilter returns 0.
            mock.EKE_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0_EKF;
            mock.EKE_MOCK_ProjectInfo.Name2 = mock.EKE_MOCK_Name2_PV04;
            // The filter string comes back through an out variable that is declared inline and
            // reused below. The test checks only the return code, never the filter content.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetFolderDlgFilter(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_mConfigFilePath, out string EKE_MOCK_FilterString);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            // Setting DeviceKey to the config file path, which is also the second argument,
            // changes the result to 1.
            mock.EKE_MOCK_ProjectInfo.DeviceKey = mock.EKE_MOCK_mConfigFilePath;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetFolderDlgFilter(mock.EKE_MOCK_ProjectInfo, mock.EKE_MOCK_mConfigFilePath, out EKE_MOCK_FilterString);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }
        #endregion Test Cases
    }
}
