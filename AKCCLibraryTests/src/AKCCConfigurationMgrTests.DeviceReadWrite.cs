/*
 * Tests the device read and write members of AKCCConfigurationMgr against two kinds of link: a
 * real USBMyK that is initialised and attached to the shared manager with SetCommObject, and a Moq
 * mock of IUSBMyK given to the constructor of a fresh manager. Each mocked link method is set up
 * to return 1, and the assertions then expect that 1 back from the manager call. Tests that need
 * parameters call Init on pc, then on nDa, then on the manager, which receives nDa, and finally
 * CreateNewConfiguration. That last call fills the shared mParameterCollection through its out
 * argument, and the parameter lookups that follow read from it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Framework;
using AKCCLibrary;
using Moq;
using Dorrevia.Core;
using Dorrevia.Utility;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.IO.Ports;

namespace AKCCLibrary.Tests
{
    public partial class AKCCConfigurationMgrTests
    {
        /// <summary>
        /// This method is used for TestDisconnectDevice
        /// </summary>
        [TestMethod]
        
        public void DisconnectDeviceTest()
        {
            // The first call comes before any comm object is attached, and the shared manager is
            // still expected to report 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.DisconnectDevice();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            USBMyK usbMyK = new USBMyK();
            mCommObject = usbMyK;
            usbMyK.Init(mock.AKCC_MOCK_Baudrate, mock.AKCC_MOCK_commkey, "", mock.AKCC_MOCK_Modbus);
            // SetCommObject takes its argument by ref, which needs a variable of the parameter's
            // exact type, so the new USBMyK is first stored in the mCommObject field rather than
            // passed directly.
            objAKCCConfigurationMgr.SetCommObject(mock.AKCC_MOCK_CommPort, ref mCommObject);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.DisconnectDevice();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            var mock1 = new Mock<IUSBMyK>();
            // The setups match any arguments: Init returns 1 and IsOpen reports false, so this
            // manager sees a link that is not open.
            mock1.Setup(i => i.Init(It.IsAny<int>(),It.IsAny<string>(),It.IsAny<string>(),It.IsAny<Dictionary<string,string>>())).Returns(1);
            mock1.Setup(o => o.IsOpen()).Returns(false);
            mock1.Setup(r => r.ReadCDFFileinRPC(ref mock.AKCC_MOCK_Path)).Returns(1);
            // The mock goes in through the constructor, and this manager never has Init or
            // SetCommObject called on it.
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mock1.Object);
            // Disconnecting while the link reports itself closed is still expected to return 1.
            mock.AKCC_MOCK_Result = aKCCConfigurationMgr.DisconnectDevice();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// This method is used for TestWriteInstData
        /// </summary>
        [TestMethod]
        public void WriteInstDataTest()
        {
            // This call comes before any link, configuration or parameter lookup, so it uses
            // whatever AKCC_MOCK_objIParameter holds at this point and is expected to return 0.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.WriteInstData(mock.AKCC_MOCK_objIParameter);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            USBMyK usbMyK = new USBMyK();
            mCommObject = usbMyK;
            usbMyK.Init(mock.AKCC_MOCK_Baudrate, mock.AKCC_MOCK_commkey, "", mock.AKCC_MOCK_Modbus);
            objAKCCConfigurationMgr.SetCommObject(mock.AKCC_MOCK_CommPort, ref mCommObject);
            // The return code of ReadCDFFileinRPC is ignored here, and the test goes on whatever
            // it reports.
            objAKCCConfigurationMgr.ReadCDFFileinRPC(ref mock.AKCC_MOCK_Path);
            mDeviceMgr.Init();
            pc.Init();
            // pc must be initialised before this call, and nDa before the manager's Init on the
            // next line, because the manager's Init receives nDa.
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // CreateNewConfiguration replaces mParameterCollection through out, so every lookup
            // below reads the collection built here rather than any earlier one.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_ParameterName, out mock.AKCC_MOCK_objIParameter);
            objAKCCConfigurationMgr.SetName4("1");
            var mockObj = new Mock<IUSBMyK>();
            mockObj.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            mockObj.Setup(o => o.IsOpen()).Returns(false);
            // WriteSingleParameterValue is matched for any int, int and long, so the result does
            // not depend on the parameter's id or encoded value.
            mockObj.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(),It.IsAny<int>(), It.IsAny<long>())).Returns(1);
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mockObj.Object);
            aKCCConfigurationMgr.SetName4("1");
            // The parameter comes from the collection built by the shared manager but is written
            // through the mocked manager, so this test only checks that WriteInstData passes on
            // the mock's 1.
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_Parameter_Id_1048586, out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_Result = aKCCConfigurationMgr.WriteInstData(mock.AKCC_MOCK_objIParameter);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// A FLOAT parameter is sent as the bits of its float and keeps its value.
        /// </summary>
        [TestMethod]
        public void WriteInstDataFloatTest()
        {
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            // The indexer throws KeyNotFoundException if the id is missing, so the test stops
            // there instead of writing a null parameter.
            IParameter parameter = mParameterCollection[mock.AKCC_MOCK_Parameter_Id_1053671];
            parameter.Value = 4.5f;
            var mockObj = new Mock<IUSBMyK>();
            // Init and IsOpen are not set up, so this loose mock returns their defaults: 0 and
            // false.
            mockObj.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mockObj.Object);
            // The "1" given here matches the first argument that the Verify below expects in the
            // write.
            aKCCConfigurationMgr.SetName4("1");
            Assert.AreEqual(1, aKCCConfigurationMgr.WriteInstData(parameter));
            // The third argument must be the IEEE 754 bits of 4.5f read as an Int32 and widened to
            // long. 4.5 is 1.125 × 2², so the sign bit is 0, the exponent is 129 and the fraction
            // is 0.125, which gives 0x40900000 = 1083179008. A numeric conversion would have sent
            // 4 or 5 instead.
            mockObj.Verify(r => r.WriteSingleParameterValue(1, It.IsAny<int>(), BitConverter.ToInt32(BitConverter.GetBytes(4.5f), 0)));
            // Encoding the value for the write must leave the parameter's own Value as the float
            // 4.5f and not replace it with the bit pattern.
            Assert.AreEqual(4.5f, parameter.Value);
        }

        /// <summary>
        /// This method is used for WriteRPCSingleData
        /// </summary>
        [TestMethod]
        public void WriteRPCSingleDataTest()
        {
            var mockObj = new Mock<IUSBMyK>();
            mockObj.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            mockObj.Setup(o => o.IsOpen()).Returns(false);
            mockObj.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(1);
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mockObj.Object);
            // This reads the shared mParameterCollection without building a configuration first.
            // If the id is absent, TryGetValue sets the out value to null, and
            // It.IsAny<IParameter> in the setup still matches null, so the mock returns 1.
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_Parameter_Id_1053671, out mock.AKCC_MOCK_objIParameter);
            // The id string and the parameter are both passed on, and the mock accepts any string,
            // so only the return code is checked.
            mock.AKCC_MOCK_Result = aKCCConfigurationMgr.WriteRPCSingleData(mock.AKCC_MOCK_Parameter_Id_1053671, mock.AKCC_MOCK_objIParameter);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }
        /// <summary>
        /// This method is used for ReadBulkData
        /// </summary>
        [TestMethod]
        public void ReadBulkDataTest()
        {
            USBMyK usbMyK = new USBMyK();
            mCommObject = usbMyK;
            usbMyK.Init(mock.AKCC_MOCK_Baudrate, mock.AKCC_MOCK_commkey, "", mock.AKCC_MOCK_Modbus);
            objAKCCConfigurationMgr.SetCommObject(mock.AKCC_MOCK_CommPort, ref mCommObject);
            objAKCCConfigurationMgr.ReadCDFFileinRPC(ref mock.AKCC_MOCK_Path);
            // This local hides the field of the same name and starts empty, so ReadBulkData fills,
            // or leaves empty, a collection that no other test sees.
            ConcurrentDictionary<string, IParameter> mParameterCollection = new ConcurrentDictionary<string, IParameter>();
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ReadBulkData(ref mParameterCollection);
            // With the real USBMyK attached and an empty collection, the expected return code is
            // -206.
            Assert.AreEqual(-206, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// This method is used for TestResolveValue
        /// </summary>
        [TestMethod]
        public void ResolveValueTest()
        {
            #region initializing
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            mDeviceMgr.Init();
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            #endregion
            // The same AKCC_MOCK_InputValue is resolved against three parameter ids: 0 is expected
            // for the first two and 1 for the third. The outcome therefore depends on the
            // parameter and not on the input.
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_Parameter_Id_1053700, out mock.AKCC_MOCK_objIParameter);
            // The resolved AKCC_MOCK_OutputValue is overwritten by each call and never asserted,
            // so only the return codes are tested.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveValue(mock.AKCC_MOCK_objIParameter, mock.AKCC_MOCK_InputValue, out mock.AKCC_MOCK_OutputValue);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_Parameter_Id_1048586, out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveValue(mock.AKCC_MOCK_objIParameter, mock.AKCC_MOCK_InputValue, out mock.AKCC_MOCK_OutputValue);
            Assert.AreEqual(0,  mock.AKCC_MOCK_Result);
            mParameterCollection.TryGetValue(mock.AKCC_MOCK_Parameter_Id_1054591, out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveValue(mock.AKCC_MOCK_objIParameter, mock.AKCC_MOCK_InputValue, out mock.AKCC_MOCK_OutputValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }
        /// <summary>
        /// This method is used for TestReadRPCActiveAlarms
        /// </summary>
        [TestMethod]
        public void ReadRPCActiveAlarmsTest()
        {
            USBMyK usbMyK = new USBMyK();
            mCommObject = usbMyK;
            usbMyK.Init(mock.AKCC_MOCK_Baudrate, mock.AKCC_MOCK_commkey, "", mock.AKCC_MOCK_Modbus);
            objAKCCConfigurationMgr.SetCommObject(mock.AKCC_MOCK_CommPort, ref mCommObject);
            // Only the return code is checked, and the alarm collection returned through out is
            // not inspected.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ReadRPCActiveAlarms(out ObservableCollection<RPCAlarmData> obsv);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// This method is used for TestReadRPCHistoryAlarms
        /// </summary>
        [TestMethod]
        public void ReadRPCHistoryAlarmsTest()
        {
            USBMyK usbMyK = new USBMyK();
            mCommObject = usbMyK;
            usbMyK.Init(mock.AKCC_MOCK_Baudrate, mock.AKCC_MOCK_commkey, "", mock.AKCC_MOCK_Modbus);
            objAKCCConfigurationMgr.SetCommObject(mock.AKCC_MOCK_CommPort, ref mCommObject);
            // As with the active alarms, only the return code is asserted, and obsv is left
            // unchecked.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ReadRPCHistoryAlarms(out ObservableCollection<RPCAlarmData> obsv);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }
        /// <summary>
        /// This method is used for TestResolveParameterValue
        /// </summary>
        [TestMethod]
        public void ResolveParameterValueTest()
        {
            // The same raw value and scale are resolved once for each of the float, int, enum and
            // string data types, and every call is expected to return 1. AKCC_MOCK_ConvertedValue
            // is overwritten each time and never asserted.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(mock.AKCC_MOCK_ResolveValue, mock.AKCC_MOCK_Float_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(mock.AKCC_MOCK_ResolveValue, mock.AKCC_MOCK_Int_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(mock.AKCC_MOCK_ResolveValue, mock.AKCC_MOCK_Enum_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(mock.AKCC_MOCK_ResolveValue, mock.AKCC_MOCK_String_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            // A raw value of -1 is tried for the int, enum and float types, not for string, and
            // each call is still expected to return 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(-1, mock.AKCC_MOCK_Int_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(-1, mock.AKCC_MOCK_Enum_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.ResolveParameterValue(-1, mock.AKCC_MOCK_Float_DataType, mock.AKCC_MOCK_ScaleValue, out mock.AKCC_MOCK_ConvertedValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// This method is used for TestWriteAKCCSpecificeValue
        /// </summary>
        [TestMethod]
        public void WriteAKCCSpecificValueTest()
        {
            var mockObj = new Mock<IUSBMyK>();
            mockObj.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string,string>>())).Returns(1);
            mockObj.Setup(o => o.IsOpen()).Returns(false);
            mockObj.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mockObj.Object);
            aKCCConfigurationMgr.SetName4("1");
            // The mock returns 1 for any WriteSingleParameterValue call, so the expected 1 holds
            // for whatever arguments WriteAKCCSpecificValue builds from 117 and 1.
            mock.AKCC_MOCK_Result = aKCCConfigurationMgr.WriteAKCCSpecificValue(117, 1);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// This method is used for TestResetActiveAlarms
        /// </summary>
        [TestMethod]
        public void ResetActiveAlarmsTest()
        {
            var mockObj = new Mock<IUSBMyK>();
            mockObj.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string,string>>())).Returns(1);
            mockObj.Setup(o => o.IsOpen()).Returns(false);
            mockObj.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);
            // Both write methods are set up to return 1, so the test passes whichever of the two
            // ResetActiveAlarms uses.
            mockObj.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(1);
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mockObj.Object);
            #region initializing
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            // This Init runs on the mocked manager, not the shared one, so its parameters and
            // links come from nDa and the mock.
            aKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            aKCCConfigurationMgr.SetName4("1");
            // The manager gets the shared mParameterCollection as it stands, without
            // CreateNewConfiguration being called in this test.
            aKCCConfigurationMgr.SetParameterCollection(mParameterCollection);
            #endregion
            // Any link method other than the two writes set up above would return Moq's default of
            // 0, not 1.
            mock.AKCC_MOCK_Result = aKCCConfigurationMgr.ResetActiveAlarms();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// This method is used for TestDisableParameterProgramming
        /// </summary>
        [TestMethod]
        public void DisableParameterProgrammingTest()
        {
            var mockObj = new Mock<IUSBMyK>();
            mockObj.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string,string>>())).Returns(1);
            mockObj.Setup(o => o.IsOpen()).Returns(false);
            // Only WriteRPCSingleValue is set up to return 1, and any other link call on this mock
            // returns 0 or false.
            mockObj.Setup(r => r.WriteRPCSingleValue(It.IsAny<string>(), It.IsAny<IParameter>())).Returns(1);
            AKCCConfigurationMgr aKCCConfigurationMgr = new AKCCConfigurationMgr(mockObj.Object);
            #region initializing
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            aKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            // As in ResetActiveAlarmsTest, no SetName4 call is made, and the collection passed in
            // is the shared field as it stands.
            aKCCConfigurationMgr.SetParameterCollection(mParameterCollection);
            #endregion
            // DisableParameterProgramming is expected to return 1 with this mock, and nothing
            // checks which link calls it made.
            mock.AKCC_MOCK_Result = aKCCConfigurationMgr.DisableParameterProgramming();
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }
    }
}
