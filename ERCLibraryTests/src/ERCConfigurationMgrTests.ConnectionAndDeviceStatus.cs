/*
 * Tests the configuration manager's connection and device-status methods. They cover whether it
 * reports an online device, connecting and disconnecting over a serial Modbus RTU comm object,
 * mapping numeric codes to unit strings, device-changed status for a set of device names, and
 * building the visibility parameter list. The tests share instance fields such as mock,
 * objERCConfigurationMgr and mCommObject, so state set by one call (an assigned comm object, a
 * name, an initialised configuration) feeds the calls after it. The order matters: SetCommObject
 * comes before the online and connection checks, and Init and CreateNewConfiguration come before
 * the parameter list is read. Moq stubs of the serial interface let ConnectDevice be driven by a
 * chosen IsOpen result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Framework;
using System.IO.Ports;
using Moq;
using ERCLibraryTests;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        #region
        /// <summary>
        /// IsOnlineDeviceTest expects false before any comm object is assigned and true straight
        /// after SetCommObject. The second assertion passes without Init being called on that
        /// object, so the online check here follows from assigning a comm object, not from opening
        /// a port.
        /// </summary>
        [TestMethod()]
        public void IsOnlineDeviceTest()
        {
            mock.ERC_MOCK_BoolResult = objERCConfigurationMgr.IsOnlineDevice();
            Assert.IsFalse(mock.ERC_MOCK_BoolResult);

            // A fresh comm object is passed by ref because SetCommObject declares a ref parameter,
            // which by the language lets the call replace what mCommObject holds.
            mCommObject = new Dorrevia.Core.RS232ModbusRTU();
            objERCConfigurationMgr.SetCommObject(mock.ERC_MOCK_CommPort, ref mCommObject);
            mock.ERC_MOCK_BoolResult = objERCConfigurationMgr.IsOnlineDevice();
            Assert.IsTrue(mock.ERC_MOCK_BoolResult);
        }
        /// <summary>
        /// DisconnectDeviceTest assigns a comm object, initialises it on the mock port at 19200
        /// baud, even parity, one stop bit and 8 data bits, and then sets a device key. It expects
        /// DisconnectDevice to return 1 even though the key passed is the wrong auto-save path
        /// value.
        /// </summary>
        [TestMethod()]
        public void DisconnectDeviceTest()
        {
            mCommObject = new Dorrevia.Core.RS232ModbusRTU();
            // p keeps a typed reference to the object created above, so Init can be called through
            // the serial interface after the manager has been handed mCommObject.
            var p = (Dorrevia.Framework.IRS232ModbusRTU)mCommObject;
            objERCConfigurationMgr.SetCommObject(mock.ERC_MOCK_CommPort, ref mCommObject);
            p.Init(mock.ERC_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.ERC_MOCK_mName0, nL, pc, s, map);

            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_WrongFilePath_AutoSave);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.DisconnectDevice();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }
        /// <summary>
        /// resolveUnitForAutoParam is expected to map codes 1 to 8 in order: 1 Celsius, 2 Kelvin, 3
        /// Second, 4 Minute, 5 Hour, 6 Degree, 7 Cycles and 8 V, each compared with the matching
        /// mock value.
        /// </summary>
        [TestMethod()]
        public void resolveUnitForAutoParamTest()
        {
            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(1);
            Assert.AreEqual(mock.ERC_MOCK_Celsius, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(2);
            Assert.AreEqual(mock.ERC_MOCK_Kelvin, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(3);
            Assert.AreEqual(mock.ERC_MOCK_Second, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(4);
            Assert.AreEqual(mock.ERC_MOCK_Minute, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(5);
            Assert.AreEqual(mock.ERC_MOCK_Hour, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(6);
            Assert.AreEqual(mock.ERC_MOCK_Degree, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(7);
            Assert.AreEqual(mock.ERC_MOCK_Cycles, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(8);
            Assert.AreEqual(mock.ERC_MOCK_V, mock.ERC_MOCK_OutputValue);

            // Codes outside the mapped range, 10 above it and 0 below it, are expected to give
            // mock.ERC_MOCK_Empty_String. Code 9 is not checked.
            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(10);
            Assert.AreEqual(mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_OutputValue);

            mock.ERC_MOCK_OutputValue = objERCConfigurationMgr.resolveUnitForAutoParam(0);
            // The arguments are in the opposite order from the other assertions; AreEqual compares
            // the same way, and only the expected and actual labels in a failure message swap.
            Assert.AreEqual(mock.ERC_MOCK_OutputValue, mock.ERC_MOCK_Empty_String);

        }

        /// <summary>
        /// ConnectDeviceTest runs three cases: a real serial object on the mock port, then two Moq
        /// stubs that differ only in what IsOpen returns.
        /// </summary>
        [TestMethod()]
        public void ConnectDeviceTest()
        {
            mCommObject = new Dorrevia.Core.RS232ModbusRTU();
            var p = (Dorrevia.Framework.IRS232ModbusRTU)mCommObject;
            objERCConfigurationMgr.SetCommObject(mock.ERC_MOCK_CommPort, ref mCommObject);
            p.Init(mock.ERC_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.ERC_MOCK_mName0, nL, pc, s, map);

            // With the real object initialised as in DisconnectDeviceTest, ConnectDevice is
            // expected to return -205 for the mock comm name, protocol, port and device type.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ConnectDevice(mock.ERC_MOCK_CommName, mock.ERC_MOCK_ProtocolName, mock.ERC_MOCK_CommPort, mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(-205, mock.ERC_MOCK_Result);

            // The stub's Init returns 1 for any arguments, and IsOpen returns false. The manager
            // is built through the constructor that takes the serial interface, so ConnectDevice
            // works against this stub, not the shared comm object, and is expected to return 1.
            var mockRS232 = new Mock<Dorrevia.Framework.IRS232ModbusRTU>();
            mockRS232.Setup(i => i.Init(It.IsAny<string>(), It.IsAny<int>(), It.IsAny<Parity>(), It.IsAny<StopBits>(),It.IsAny<int>(),It.IsAny<string>(), It.IsAny<ILogFile>(), It.IsAny<IProductConfig>(), It.IsAny<ISettings>(), It.IsAny<IMAPMgr>())).Returns(1);
            mockRS232.Setup(o => o.IsOpen()).Returns(false);

            var objTopModBusRTU = new ERCConfigurationMgr(mockRS232.Object);
            mock.ERC_MOCK_Result = objTopModBusRTU.ConnectDevice(mock.ERC_MOCK_CommName, mock.ERC_MOCK_ProtocolName, mock.ERC_MOCK_CommPort, mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // This second stub repeats the first with IsOpen returning true, and ConnectDevice is
            // expected to return 0. Because nothing else differs, the change from 1 to 0 comes
            // from the IsOpen result alone.
            var mockRS232_2 = new Mock<Dorrevia.Framework.IRS232ModbusRTU>();
            mockRS232_2.Setup(i => i.Init(It.IsAny<string>(), It.IsAny<int>(), It.IsAny<Parity>(), It.IsAny<StopBits>(), It.IsAny<int>(), It.IsAny<string>(), It.IsAny<ILogFile>(), It.IsAny<IProductConfig>(), It.IsAny<ISettings>(), It.IsAny<IMAPMgr>())).Returns(1);
            mockRS232_2.Setup(o => o.IsOpen()).Returns(true);
            var objTopModBusRTU_1 = new ERCConfigurationMgr(mockRS232_2.Object);
            mock.ERC_MOCK_Result = objTopModBusRTU_1.ConnectDevice(mock.ERC_MOCK_CommName, mock.ERC_MOCK_ProtocolName, mock.ERC_MOCK_CommPort, mock.ERC_MOCK_DeviceType);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// GetDeviceChangedStatusTest feeds one device name at a time through SetName1 and then
        /// reads GetConnectedDeviceInfo. It passes that info, the fixed mock device type and the
        /// shared status field by ref to GetDeviceChangedStatus. The same status field is reused,
        /// so whatever one call writes into it is what the next call receives. Every name is
        /// expected to return 1.
        /// </summary>
        [TestMethod()]
        public void GetDeviceChangedStatusTest()
        {
            // The first case uses the fixture name value, and the later cases use literal names
            // from the ERC and EETc/EETa families.
            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_mName1);
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // ERC112C
            objERCConfigurationMgr.SetName1("ERC112C");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // ERC112D
            objERCConfigurationMgr.SetName1("ERC112D");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "ERC112D VSC"
            objERCConfigurationMgr.SetName1("ERC112D VSC");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // ERC113C
            objERCConfigurationMgr.SetName1("ERC113C");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // ERC113D
            objERCConfigurationMgr.SetName1("ERC113D");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //"ERC211"
            objERCConfigurationMgr.SetName1("ERC211");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "ERC213"
            objERCConfigurationMgr.SetName1("ERC213");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "ERC214"
            objERCConfigurationMgr.SetName1("ERC214");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "EETc 11"
            objERCConfigurationMgr.SetName1("EETc 11");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "EETc 21"
            objERCConfigurationMgr.SetName1("EETc 21");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "EETc 12"
            objERCConfigurationMgr.SetName1("EETc 12");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "EETc 22"
            objERCConfigurationMgr.SetName1("EETc 22");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "EETa 2W"
            objERCConfigurationMgr.SetName1("EETa 2W");
            // The EETa names with the 2W and 3W endings are checked like the others, and each is
            // still expected to return 1.
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // "EETa 3W"
            objERCConfigurationMgr.SetName1("EETa 3W");
            mock.ERC_MOCK_connectedDeviceInfo = objERCConfigurationMgr.GetConnectedDeviceInfo();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceChangedStatus(mock.ERC_MOCK_connectedDeviceInfo, mock.ERC_MOCK_DeviceType, ref mock.ERC_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }
        /// <summary>
        /// GetVisibilityParameterListTest builds a configuration and reads the visibility list
        /// twice: once with the mName0 to mName5 values and once, after UnInit, with their _EET
        /// counterparts. Both passes expect 1.
        /// </summary>
        [TestMethod()]
        public void GetVisibilityParameterListTest()
        {
            // pc and nDa are initialised first here, because the manager's Init takes nDa along
            // with pc, nL, s and map.
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // mDeviceMgr is initialised before CreateNewConfiguration, which outputs the parameter
            // collection that the next line hands back to the manager.
            mDeviceMgr.Init();
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_UserName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            // The collection from CreateNewConfiguration is assigned explicitly before
            // GetVisibilityParameterList reads from the manager's state.
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);
            Dictionary<string, IParameter> objDictionaryofParameter;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetVisibilityParameterList(out objDictionaryofParameter);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // UnInit clears the first setup so Init can run again with the _EET names. In this
            // pass the manager's Init runs before pc.Init and nDa.Init, the reverse of the first
            // pass.
            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // The return of CreateNewConfiguration is stored but then overwritten by the next
            // call, so only the visibility list result is asserted. No SetParameterCollection call
            // follows in this pass, so the list is expected to succeed from the state
            // CreateNewConfiguration leaves.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetVisibilityParameterList(out objDictionaryofParameter);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }
        #endregion
    }
}
