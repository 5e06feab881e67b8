/*
 * Unit tests for ERCConfigurationMgr covering the Name4/Name5 check, Bluetooth LE device
 * identification and an online parameter write. Each test drives the manager through a shared
 * Mock_ERC instance whose fields hold both inputs and results, so later steps in a test inherit
 * values set by earlier ones. Bluetooth tests inject a Moq BluetoothLE that returns a fixed
 * device-information string. The online-write test calls Init, CreateNewConfiguration and then
 * WriteParameterInControllerOnline, and finally calls the private getModelNumber through
 * reflection.
 */
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using ERCLibrary;
using ERCLibraryTests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using System;
using System.Collections.Concurrent;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        #region Variable Declaration
        private readonly DAMgr nDa = new DAMgr();
        private readonly LogFile nL = new LogFile();
        private readonly ProductConfig pc = new ProductConfig();
        private readonly Settings s = new Settings();
        private readonly MAPMgr map = new MAPMgr();
        /// <summary>
        /// PrivateObject built from a Type creates its own ERCConfigurationMgr with the default
        /// constructor, separate from objERCConfigurationMgr, so private calls made through it see
        /// none of that instance's state.
        /// </summary>
        private readonly PrivateObject obj = new PrivateObject(typeof(ERCConfigurationMgr));
        private readonly ConcurrentDictionary<string, IParameter> WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
        private readonly ERCConfigurationMgr objERCConfigurationMgr = new ERCConfigurationMgr();
        /// <summary>
        /// MSTest creates a new test-class instance per test method, so this mock and the fields
        /// above start fresh in each test.
        /// </summary>
        private readonly Mock_ERC mock = new Mock_ERC();
        #endregion
        #region Test Cases

        /// <summary>
        /// Description   : Test method checkName4Name5
        /// </summary>
        [TestMethod]
        public void checkName4Name5Test()
        {
            // Sets identical Name4 and Name5 on both sides so the first call sees a full match,
            // which the test expects to return 1.
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = mock.ERC_MOCK_Name4;

            mock.ERC_MOCK_ProjectInfo.Name5 = mock.ERC_MOCK_Name5;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name5 = mock.ERC_MOCK_Name5;

            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName4Name5(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Only the project's Name5 is cleared; the test expects 0 when it is empty.
            mock.ERC_MOCK_ProjectInfo.Name5 = string.Empty;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name5 = mock.ERC_MOCK_Name5;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName4Name5(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // Project Name5 is still empty from the previous step, so this case expects -804 for a
            // Name4 mismatch even with Name5 empty.
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4_MISMATCH;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName4Name5(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(-804, mock.ERC_MOCK_Result);


            // Name4 is restored to match so that only the Name5 mismatch remains, which the test
            // expects to return -805.
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ProjectInfo.Name5 = mock.ERC_MOCK_Name5_MISMATCH;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name5 = mock.ERC_MOCK_Name5;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName4Name5(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(-805, mock.ERC_MOCK_Result);
        }

        [TestMethod]
        public void BleDeviceIdentificationTest()
        {
            // Moq can only override virtual or abstract members, so GetDeviceInformationDetails
            // must be overridable for this setup to take effect.
            var objBluetooth = new Mock<BluetoothLE>();
            // It.IsAny matches any GattDeviceService argument, including null, and ReturnsAsync
            // wraps the string in a completed task.
            objBluetooth
                .Setup(i => i.GetDeviceInformationDetails(It.IsAny<GattDeviceService>()))
                .ReturnsAsync("EETa 3W/1.50/080N0015");
            ERCConfigurationMgr objERCConfigurationMgr1 = new ERCConfigurationMgr(objBluetooth.Object);
            objERCConfigurationMgr1.SetName0("EET");
            // DeviceType is passed by ref to a field on the shared mock, so any value the call
            // writes carries into the later calls.
            mock.ERC_MOCK_Result = objERCConfigurationMgr1.BleDeviceIdentification(mock.EETC_MOCK_Name0, mock.ERC_MOCK_CommName, mock.ERC_MOCK_CommPort, ref mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Same manager and reply as above, but with "ERC11x" set through SetName0 the test
            // expects 0 instead of 1.
            objERCConfigurationMgr1.SetName0("ERC11x");
            mock.ERC_MOCK_Result = objERCConfigurationMgr1.BleDeviceIdentification(mock.EETC_MOCK_Name0, mock.ERC_MOCK_CommName, mock.ERC_MOCK_CommPort, ref mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            var objBluetooth1 = new Mock<BluetoothLE>();
            objBluetooth1
                .Setup(i => i.GetDeviceInformationDetails(It.IsAny<GattDeviceService>()))
                .ReturnsAsync("");
            ERCConfigurationMgr objERCConfigurationMgr2 = new ERCConfigurationMgr(objBluetooth1.Object);
            // SetName0 is never called on this new manager, and an empty reply is expected to give
            // 0.
            mock.ERC_MOCK_Result = objERCConfigurationMgr2.BleDeviceIdentification(mock.EETC_MOCK_Name0, mock.ERC_MOCK_CommName, mock.ERC_MOCK_CommPort, ref mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            var objBluetooth2 = new Mock<BluetoothLE>();
            objBluetooth2
                .Setup(i => i.GetDeviceInformationDetails(It.IsAny<GattDeviceService>()))
                .ReturnsAsync("ERC112D/9.49/080N0015");
            // A reply whose first segment starts with "ERC11" together with SetName0("ERC11x") is
            // expected to give 1.
            ERCConfigurationMgr objERCConfigurationMgr3 = new ERCConfigurationMgr(objBluetooth2.Object);
            objERCConfigurationMgr3.SetName0("ERC11x");
            mock.ERC_MOCK_Result = objERCConfigurationMgr3.BleDeviceIdentification(mock.EETC_MOCK_Name0, mock.ERC_MOCK_CommName, mock.ERC_MOCK_CommPort, ref mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            var objBluetooth3 = new Mock<BluetoothLE>();
            objBluetooth3
                .Setup(i => i.GetDeviceInformationDetails(It.IsAny<GattDeviceService>()))
                .ReturnsAsync("ERC213/6.49/080N0015");
            ERCConfigurationMgr objERCConfigurationMgr4 = new ERCConfigurationMgr(objBluetooth3.Object);
            objERCConfigurationMgr4.SetName0("ERC21x");
            mock.ERC_MOCK_Result = objERCConfigurationMgr4.BleDeviceIdentification(mock.EETC_MOCK_Name0, mock.ERC_MOCK_CommName, mock.ERC_MOCK_CommPort, ref mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

        }
        [TestMethod]
        public void WriteParameterInControllerOnlineTest()
        {
            #region source

            // The manager receives the same collaborator instances that are initialized on the
            // next two lines.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // CreateNewConfiguration fills ERC_MOCK_ParameterCollection through its out parameter,
            // and the next line picks one parameter from it by name.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            mock.ERC_MOCK_ParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_ERC2X, out mock.ERC_MOCK_objIParameter);
            // TryAdd returns false without replacing anything if "Main switch" is already present,
            // and that result is ignored here.
            mock.ERC_MOCK_WriteParameterCollection.TryAdd("Main switch", mock.ERC_MOCK_objIParameter);
            // The write is run with the "DOWNLOAD" argument; nothing is asserted about its
            // outcome, so this step only fails the test if it throws.
            objERCConfigurationMgr.WriteParameterInControllerOnline(mock.ERC_MOCK_WriteParameterCollection, "DOWNLOAD");
            // After the write, the test expects getVersionNumberForERC to throw
            // NullReferenceException.
            Assert.ThrowsException<NullReferenceException>(() => objERCConfigurationMgr.getVersionNumberForERC(1.23f));
            #endregion
            #region Target Teach Test Cases

            mock.ERC_MOCK_mName3 = "1.02";
            // Each version string is passed as both arguments to the private getModelNumber. The
            // results are discarded, so these calls only fail the test if one throws.
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });

            mock.ERC_MOCK_mName3 = "2.02";
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });

            mock.ERC_MOCK_mName3 = "4.02";
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });

            mock.ERC_MOCK_mName3 = "5.02";
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });

            mock.ERC_MOCK_mName3 = "5.03";
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });

            mock.ERC_MOCK_mName3 = "8.04";
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });

            mock.ERC_MOCK_mName3 = "9.04";
            obj.Invoke("getModelNumber", new object[] { mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName3 });
            #endregion
        }
        #endregion
    }
}
