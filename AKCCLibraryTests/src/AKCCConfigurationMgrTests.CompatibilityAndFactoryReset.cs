/*
 * Drives the configuration manager through device-change detection, enum visibility evaluation,
 * saving a parameter collection, factory reset, dialog-filter lookup and two private helpers,
 * asserting the integer codes they return. Three methods repeat one setup chain: pc.Init, then
 * nDa.Init with the mock names and shared objects, then the manager's Init taking nDa, then
 * mDeviceMgr.Init and CreateNewConfiguration to produce mParameterCollection. The ONLINE save and
 * DOWNLOAD reset cases use a second manager built over a Moq IUSBMyK with fixed return values, so
 * a result code can be tied to one chosen write outcome. Some tests change shared mock fields step
 * by step, so each later case inherits the earlier changes.
 */
namespace AKCCLibrary.Tests
{
    using System;
    using System.IO.Compression;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using System.Runtime.CompilerServices;
    using Moq;
    using AKCCLibrary;
    using Dorrevia.Framework;
    using Dorrevia.Core;
    using Dorrevia.Utility;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    public partial class AKCCConfigurationMgrTests
    {
        /// <summary>
        ///A test for GetDeviceChangedStatus
        /// </summary>
        [TestMethod]
        public void GetDeviceChangedStatusTest()
        {
            // The name is set before GetConnectedDeviceInfo is read, and the device info it
            // returns is stored on the mock and passed straight back into GetDeviceChangedStatus.
            this.objAKCCConfigurationMgr.SetName1(this.mock.AKCC_MOCK_mName1);
            this.mock.AKCC_MOCK_connectedDeviceInfo = this.objAKCCConfigurationMgr.GetConnectedDeviceInfo();
            // The device status goes by ref, so the call can overwrite the shared mock field; only
            // the integer result is checked, expected to be 1.
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.GetDeviceChangedStatus(
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_DeviceType,
                ref this.mock.AKCC_MOCK_DeviceStatus);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
        }

        /// <summary>
        ///A test for EnumVisibilityEval
        /// </summary>
        [TestMethod]
        public void EnumVisibilityEvalTest()
        {
            // pc is initialised first and nDa second because each is handed to the next Init: pc
            // goes into nDa.Init, and nDa goes into the manager's Init.
            this.pc.Init();
            this.nDa.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.mock.AKCC_MOCK_User_Id,
                this.objHelpMgr,
                this.IPROJECTMGR);
            // The manager's Init takes nDa in place of objHelpMgr, placed before the user id; the
            // other arguments are the same mock names and shared objects in the same order.
            this.objAKCCConfigurationMgr.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.nDa,
                this.mock.AKCC_MOCK_User_Id,
                this.IPROJECTMGR);
            this.mDeviceMgr.Init();
            // CreateNewConfiguration fills mParameterCollection through its out parameter, and the
            // mock's own parameter collection is passed by ref, so the call may replace that field
            // as well.
            this.objAKCCConfigurationMgr.CreateNewConfiguration(
                this.mock.AKCC_MOCK_User_Id,
                out this.mParameterCollection,
                this.mock.AKCC_MOCK_EmptyCbkFile,
                this.mock.AKCC_MOCK_Alphabetics,
                ref this.mock.AKCC_MOCK_m_ParameterCollection);
            // If Id_1053450 is absent, TryGetValue sets the out field to its default, null, and
            // that null is what gets added to the write collection below.
            this.mParameterCollection.TryGetValue(
                "Id_1053450",
                out this.mock.AKCC_MOCK_objIParameter);
            // If the key is already present, TryAdd keeps the existing entry and returns false,
            // and that return value is ignored here.
            this.WriteParameterCollection.TryAdd("Id_1053450", this.mock.AKCC_MOCK_objIParameter);
            // The expression tests Id_1053441, an id other than the one whose visibility is
            // evaluated, while only Id_1053450 was added to the collection passed in.
            string enumEvalExpression = "4$Id_1053441 != 6 && Id_1053441 != 7";
            // The visibility outcome lands in a shared mock field through out, but only the return
            // code is asserted.
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.EnumVisibilityEval(
                "Id_1053450",
                2f,
                enumEvalExpression,
                this.WriteParameterCollection,
                out this.mock.AKCC_MOCK_enumVisibility);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
        }

        /// <summary>
        ///A test for IsProjectCompatibleWithDevice
        /// </summary>
        [TestMethod]
        public void IsProjectCompatibleWithDeviceTest()
        {
            // Project and device start with identical Name0, Name1 and Name2, so the first call
            // covers the all-matching case; the project's DeviceKey is given the same value as its
            // Name2.
            this.mock.AKCC_MOCK_ProjectInfo.Name0 = this.mock.AKCC_MOCK_Name0;
            this.mock.AKCC_MOCK_ProjectInfo.Name1 = this.mock.AKCC_MOCK_Name1_SINGLE;
            this.mock.AKCC_MOCK_ProjectInfo.Name2 = this.mock.AKCC_MOCK_SW_VERSION_160_NAME2;
            this.mock.AKCC_MOCK_ProjectInfo.DeviceKey = this.mock.AKCC_MOCK_SW_VERSION_160_NAME2;
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name0 = this.mock.AKCC_MOCK_Name0;
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name1 = this.mock.AKCC_MOCK_Name1_SINGLE;
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name2 = this.mock.AKCC_MOCK_SW_VERSION_160_NAME2;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
            // Only the device's Name2 changes, to the 140 value, while Name0 and Name1 still
            // match; the expected result is the mock's NAME_SWVERSIONMISMATCH code.
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name2 = this.mock.AKCC_MOCK_SW_VERSION_140_NAME2;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(this.mock.AKCC_MOCK_Result, this.mock.NAME_SWVERSIONMISMATCH);
            // With the device's Name2 set to null, the expected result is 0, not the mismatch code
            // returned for a differing non-null value.
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name2 = null;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(0, this.mock.AKCC_MOCK_Result);
            // Name2 stays null from the previous step while Name1 becomes the MULT value, and this
            // case expects COMPATIBLE_ERROR instead of 0.
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name1 = this.mock.AKCC_MOCK_Name1_MULT;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(this.mock.AKCC_MOCK_Result, this.mock.COMPATIBLE_ERROR);
            // With both Name1 and Name2 of the device now null, the expected result returns to 0.
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name1 = null;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(0, this.mock.AKCC_MOCK_Result);
            // Name0 changes to the EKE value while Name1 and Name2 remain null, and the expected
            // result is COMPATIBLE_ERROR.
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name0 = this.mock.AKCC_MOCK_Name0_EKE;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(this.mock.AKCC_MOCK_Result, this.mock.COMPATIBLE_ERROR);
            // This replaces the shared project info with a newly constructed ConnectedDeviceInfo
            // whose names are not assigned here, and against the same EKE device the expected
            // result becomes 1.
            this.mock.AKCC_MOCK_ProjectInfo = new ConnectedDeviceInfo();
            this.mock.AKCC_MOCK_connectedDeviceInfo.Name0 = this.mock.AKCC_MOCK_Name0_EKE;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.IsProjectCompatibleWithDevice(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_connectedDeviceInfo,
                this.mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Covers four saves: OFFLINE with the single coil CDF expects 1, OFFLINE with the wrong
        /// CBK path as device key expects 0, ONLINE with the mocked write returning 1 expects 1,
        /// and ONLINE with it returning 0 expects -207.
        /// </summary>
        public void NewSaveCollectionTest()
        {
            this.pc.Init();
            this.nDa.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.mock.AKCC_MOCK_User_Id,
                this.objHelpMgr,
                this.IPROJECTMGR);
            this.objAKCCConfigurationMgr.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.nDa,
                this.mock.AKCC_MOCK_User_Id,
                this.IPROJECTMGR);
            this.mDeviceMgr.Init();
            this.objAKCCConfigurationMgr.CreateNewConfiguration(
                this.mock.AKCC_MOCK_User_Id,
                out this.mParameterCollection,
                this.mock.AKCC_MOCK_EmptyCbkFile,
                this.mock.AKCC_MOCK_Alphabetics,
                ref this.mock.AKCC_MOCK_m_ParameterCollection);
            this.mParameterCollection.TryGetValue(
                "Id_1053450",
                out this.mock.AKCC_MOCK_objIParameter);
            this.WriteParameterCollection.TryAdd("Id_1053450", this.mock.AKCC_MOCK_objIParameter);
            // SetCBKObject receives the local cbk by ref before any save, so the manager can
            // replace the variable as well as read it.
            IExtractCBK cbk = new ExtractCBK();
            this.objAKCCConfigurationMgr.SetCBKObject(ref cbk);
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.SaveCollection(
                this.WriteParameterCollection,
                "OFFLINE",
                this.mock.AKCC_MOCK_AKCC_SingleCoil_CDF);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
            // The wrong path is set as the device key and also passed as the file argument, and
            // this save is expected to return 0.
            this.objAKCCConfigurationMgr.SetDeviceKey(this.mock.AKCC_MOCK_WrongCbkFilePath);
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.SaveCollection(
                this.WriteParameterCollection,
                "OFFLINE",
                this.mock.AKCC_MOCK_WrongCbkFilePath);
            Assert.AreEqual(0, this.mock.AKCC_MOCK_Result);
            // Because the setups use It.IsAny, the mock returns these values for any arguments:
            // Init gives 1, IsOpen gives false and WriteSingleParameterValue gives 1; other
            // members fall back to Moq defaults.
            var mockUsb = new Mock<IUSBMyK>();
            mockUsb.Setup(i => i.Init(
                    It.IsAny<int>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<Dictionary<string, string>>()))
                .Returns(1);
            mockUsb.Setup(o => o.IsOpen()).Returns(false);
            mockUsb.Setup(r => r.WriteSingleParameterValue(
                    It.IsAny<int>(),
                    It.IsAny<int>(),
                    It.IsAny<long>()))
                .Returns(1);
            // This manager is built around the mocked USB object instead of the shared instance,
            // and goes through the same pc, nDa and Init sequence before it is used.
            var objAKCCConfigurationMgrMock = new AKCCConfigurationMgr(mockUsb.Object);
            // The parameter for AKCC_MOCK_Parameter_Id_1048586 goes into the shared mock field,
            // while WriteParameterCollection still holds the entry added earlier under Id_1053450.
            this.mParameterCollection.TryGetValue(this.mock.AKCC_MOCK_Parameter_Id_1048586, out this.mock.AKCC_MOCK_objIParameter);
            this.pc.Init();
            this.nDa.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.mock.AKCC_MOCK_User_Id,
                this.objHelpMgr,
                this.IPROJECTMGR);
            objAKCCConfigurationMgrMock.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.nDa,
                this.mock.AKCC_MOCK_User_Id,
                this.IPROJECTMGR);
            // This manager never calls CreateNewConfiguration; it is given the collection built by
            // the shared manager above, and Name4 is set to "1" before the ONLINE save.
            objAKCCConfigurationMgrMock.SetParameterCollection(this.mParameterCollection);
            objAKCCConfigurationMgrMock.SetName4("1");
            
            this.mock.AKCC_MOCK_Result = objAKCCConfigurationMgrMock.SaveCollection(
                this.WriteParameterCollection,
                "ONLINE",
                this.mock.AKCC_MOCK_AKCC_SingleCoil_CDF);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
            // The second mock matches the first except that WriteSingleParameterValue returns 0;
            // with that single change, the same ONLINE save is expected to return -207 instead of
            // 1.
            var mockUsb1 = new Mock<IUSBMyK>();
            mockUsb1.Setup(i => i.Init(
                    It.IsAny<int>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<Dictionary<string, string>>()))
                .Returns(1);
            mockUsb1.Setup(o => o.IsOpen()).Returns(false);
            mockUsb1.Setup(r => r.WriteSingleParameterValue(
                    It.IsAny<int>(),
                    It.IsAny<int>(),
                    It.IsAny<long>())).Returns(0);
            var objAKCCConfigurationMgrMock1 = new AKCCConfigurationMgr(mockUsb1.Object);
            this.mParameterCollection.TryGetValue(this.mock.AKCC_MOCK_Parameter_Id_1048586, out this.mock.AKCC_MOCK_objIParameter);
            this.pc.Init();
            this.nDa.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.mock.AKCC_MOCK_User_Id,
                this.objHelpMgr,
                this.IPROJECTMGR);
            objAKCCConfigurationMgrMock1.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.nDa,
                this.mock.AKCC_MOCK_User_Id,
                this.IPROJECTMGR);
            objAKCCConfigurationMgrMock1.SetParameterCollection(this.mParameterCollection);
            objAKCCConfigurationMgrMock1.SetName4("1");
            this.mock.AKCC_MOCK_Result = objAKCCConfigurationMgrMock1.SaveCollection(this.WriteParameterCollection, "ONLINE", this.mock.AKCC_MOCK_AKCC_SingleCoil_CDF);
            Assert.AreEqual(-207, this.mock.AKCC_MOCK_Result);
        }

        /// <summary>
        ///A test for FactoryReset
        /// </summary>
        [TestMethod]
        public void NewFactoryResetTest()
        {
            // The empty dictionary created here is replaced on each FactoryReset call, because an
            // out argument has to be assigned by the method being called.
            Dictionary<string, IParameter> objNonResetParameterCollection = new Dictionary<string, IParameter>();
            this.pc.Init();
            this.nDa.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.mock.AKCC_MOCK_User_Id,
                this.objHelpMgr,
                this.IPROJECTMGR);
            this.objAKCCConfigurationMgr.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.nDa,
                this.mock.AKCC_MOCK_User_Id,
                this.IPROJECTMGR);
            this.mDeviceMgr.Init();
            this.objAKCCConfigurationMgr.CreateNewConfiguration(
                this.mock.AKCC_MOCK_User_Id,
                out this.mParameterCollection,
                this.mock.AKCC_MOCK_EmptyCbkFile,
                this.mock.AKCC_MOCK_Alphabetics,
                ref this.mock.AKCC_MOCK_m_ParameterCollection);
            // As in the save test, the CBK object is set before any FactoryReset call.
            IExtractCBK cbk = new ExtractCBK();
            this.objAKCCConfigurationMgr.SetCBKObject(ref cbk);
            // With mode "SAVE" and the mock config path the reset expects 1; the same call with
            // the mock's Empty_String value as mode expects 0.
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.FactoryReset(
                this.mParameterCollection,
                "SAVE",
                this.mock.AKCC_MOCK_mConfigFilePath,
                out objNonResetParameterCollection);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.FactoryReset(
                this.mParameterCollection,
                this.mock.AKCC_MOCK_Empty_String,
                this.mock.AKCC_MOCK_mConfigFilePath,
                out objNonResetParameterCollection);
            Assert.AreEqual(0, this.mock.AKCC_MOCK_Result);
            // The DOWNLOAD reset runs on a manager over a mocked USB object whose writes return 1;
            // unlike the save test, Name4 is not set before this call.
            var mockUsb = new Mock<IUSBMyK>();
            mockUsb.Setup(i => i.Init(
                    It.IsAny<int>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<Dictionary<string, string>>()))
                .Returns(1);
            mockUsb.Setup(o => o.IsOpen()).Returns(false);
            mockUsb.Setup(r => r.WriteSingleParameterValue(
                    It.IsAny<int>(),
                    It.IsAny<int>(),
                    It.IsAny<long>()))
                .Returns(1);
            var objAKCCConfigurationMgrMock = new AKCCConfigurationMgr(mockUsb.Object);
            this.pc.Init();
            this.nDa.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.mock.AKCC_MOCK_User_Id,
                this.objHelpMgr,
                this.IPROJECTMGR);
            objAKCCConfigurationMgrMock.Init(
                this.mock.AKCC_MOCK_mName0,
                this.mock.AKCC_MOCK_mName1,
                this.mock.AKCC_MOCK_mName2,
                this.mock.AKCC_MOCK_mName3,
                this.mock.AKCC_MOCK_mName4,
                this.mock.AKCC_MOCK_mName5,
                this.nL,
                this.pc,
                this.s,
                this.map,
                this.nDa,
                this.mock.AKCC_MOCK_User_Id,
                this.IPROJECTMGR);
            // The shared manager's collection is both installed with SetParameterCollection and
            // passed as the reset's input.
            objAKCCConfigurationMgrMock.SetParameterCollection(this.mParameterCollection);
            this.mock.AKCC_MOCK_Result = objAKCCConfigurationMgrMock.FactoryReset(this.mParameterCollection, "DOWNLOAD", this.mock.AKCC_MOCK_mConfigFilePath, out objNonResetParameterCollection);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
        }

        /// <summary>
        ///A test for GetFolderDlgFilter
        /// </summary>
        [TestMethod]
        public void GetFolderDlgFilterTest()
        {
            // All three GetFolderDlgFilter calls expect 1, and only the return code is checked,
            // not the filter written to dialogFilter.
            this.mock.AKCC_MOCK_ProjectInfo.Name0 = this.mock.AKCC_MOCK_Name0;
            this.mock.AKCC_MOCK_ProjectInfo.Name1 = this.mock.AKCC_MOCK_Name1_SINGLE;
            this.mock.AKCC_MOCK_ProjectInfo.Name2 = this.mock.AKCC_MOCK_SW_VERSION_160_NAME2;
            string dialogFilter = string.Empty;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.GetFolderDlgFilter(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_ConfigFilePath,
                out dialogFilter);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
            // The second call adds a DeviceKey equal to the config path; the third also switches
            // Name0 to the AKCC25 mock name and keeps that DeviceKey.
            this.mock.AKCC_MOCK_ProjectInfo.DeviceKey = this.mock.AKCC_MOCK_ConfigFilePath;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.GetFolderDlgFilter(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_ConfigFilePath,
                out dialogFilter);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
            this.mock.AKCC_MOCK_ProjectInfo.Name0 = this.mock.AKCC25_MOCK_mName0;
            this.mock.AKCC_MOCK_Result = this.objAKCCConfigurationMgr.GetFolderDlgFilter(
                this.mock.AKCC_MOCK_ProjectInfo,
                this.mock.AKCC_MOCK_ConfigFilePath,
                out dialogFilter);
            Assert.AreEqual(1, this.mock.AKCC_MOCK_Result);
        }
        /// <summary>
        ///A test for private functions (getEnumName and ReorderBaudRateIndex)
        /// </summary>
        [TestMethod]
        public void PrivateFunctionTest()
        {
            // The two baud rates 10 and 20 are the input to ReorderBaudRateIndex, which must throw
            // ArgumentOutOfRangeException for this list.
            List<Int32> baudRates = new List<Int32>();
            baudRates.Add(10);
            baudRates.Add(20);
            // The three getEnumName calls have no assertions, so they pass only if none throws;
            // they cover the literal "" with index 1, the text Empty with index -1, and a
            // comma-separated list of index:label pairs with index 2.
            obj.Invoke("getEnumName", new object[] { "", 1 });
            obj.Invoke("getEnumName", new object[] { "Empty", -1 });
            obj.Invoke("getEnumName", new object[] { "0:None,1:Vegetables,2:Dairy,3:Meat and fish,4:Frozen food,5:Ice cream", 2 });
            // ThrowsException fails the test if the call returns normally or throws a different
            // exception type; the lambda returns Invoke's result only to match the Func overload.
            Assert.ThrowsException<ArgumentOutOfRangeException>(() =>
            {
                return obj.Invoke("ReorderBaudRateIndex", new object[] { baudRates });
            });
        }
    }
}
