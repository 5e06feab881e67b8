/*
 * Unit tests for EKEConfigurationMgr covering the baud index-to-rate table, the factory-reset
 * parameter calls, device change detection, checksum validation, the group visibility lookup, PV
 * number lookup, and connect/disconnect through a Moq-mocked IUSBMyK. Each call's return code goes
 * into a field of the shared mock object, and the asserts treat 1 as success and 0 as failure.
 * Tests that work on a parameter collection need a fixed setup order: the manager's Init, then
 * pc.Init, then nDa.Init, then CreateNewConfiguration. That last call supplies the collection
 * through an out argument. The mock fields are reused from one call to the next, so some asserts
 * depend on values left by an earlier call.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace EKELibrary.Tests
{
    public partial class EKEConfigurationMgrTests
    {
        /// <summary>
        /// Indexes 0 to 5 map to rising rates from 20000 to 1000000 and return 1. Indexes 6 and -1
        /// lie outside the table: they return 0 and must not write the ref argument.
        /// </summary>
        [TestMethod()]
        public void GetBaudEnumValueTest()
        {
            // Case 0
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(0, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // Each valid case overwrites EKE_MOCK_Value through the ref argument, so each assert
            // checks only the rate from the call just before it. For example, index 0 returns 1
            // and sets the value to 20000.
            Assert.AreEqual(20000,mock.EKE_MOCK_Value);

            // Case 1
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(1, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(50000, mock.EKE_MOCK_Value);

            // Case 2
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(2, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(125000, mock.EKE_MOCK_Value);

            // Case 3
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(3, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(250000, mock.EKE_MOCK_Value);

            // Case 4
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(4, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(500000, mock.EKE_MOCK_Value);

            // Case 5
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(5, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(1000000, mock.EKE_MOCK_Value);

            // Case 6
            mock.EKE_MOCK_Value = 1;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(6, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            // The value is still 1 after index 6 returned 0, which shows that a rejected index
            // leaves the caller's variable as it was.
            Assert.AreEqual(1, mock.EKE_MOCK_Value);

            // Case 7
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetBaudEnumValue(-1, ref mock.EKE_MOCK_Value);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            // The value is not reset before the -1 call, so this assert relies on the 1 left over
            // from case 6. A negative index is rejected in the same way as an index past the end.
            Assert.AreEqual(1, mock.EKE_MOCK_Value);
        }

        /// <summary>
        /// The method must return 1 for a collection built by CreateNewConfiguration, for an empty
        /// collection and for a null collection, all on the same manager instance.
        /// </summary>
        [TestMethod()]
        public void SkipFactoryResetParametersTest()
        {
            // The manager is given pc, nDa and the project manager before they are initialised.
            // nDa.Init then receives the same six names and user plus objHelpMgr, so that
            // CreateNewConfiguration has a wired-up environment to build from.
            this.objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, this.nDa, mock.EKE_MOCK_UserName, this.IPROJECTMGR);
            this.pc.Init();
            this.nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, mock.EKE_MOCK_UserName, objHelpMgr, this.IPROJECTMGR);
            // CreateNewConfiguration writes the new collection into
            // mock.EKE_MOCK_mParameterCollection through its out parameter. SetParameterCollection
            // on the next line installs that collection before any factory-reset call.
            this.objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            this.objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.SkipFactoryResetParameters();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // The collection is swapped in place rather than by building a new manager, so the
            // empty and null cases run against the state left by the first call.
            this.objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_ParameterCollection_Empty);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.SkipFactoryResetParameters();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            this.objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection_Null);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.SkipFactoryResetParameters();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// Same setup and the same three inputs as the skip test, asserting that adding
        /// factory-reset parameters also returns 1 for a populated, an empty and a null collection.
        /// </summary>
        [TestMethod()]
        public void AddFactoryResetParametersTest()
        {
            this.objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, this.nDa, mock.EKE_MOCK_UserName, this.IPROJECTMGR);
            this.pc.Init();
            this.nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, mock.EKE_MOCK_UserName, objHelpMgr, this.IPROJECTMGR);
            this.objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            this.objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            this.objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_ParameterCollection_Empty);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            this.objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection_Null);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// Four Name1 values are tried in turn. Each time the connected-device info is read back
        /// after SetName1 and passed with the device type to GetDeviceChangedStatus. Only the
        /// return code is asserted; the status written back is not checked.
        /// </summary>
        [TestMethod()]
        public void GetDeviceChangedStatusTest()
        {
            this.objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_mName1);
            mock.EKE_MOCK_connectedDeviceInfo = this.objEKEConfigurationMgr.GetConnectedDeviceInfo();
            // EKE_MOCK_DeviceStatus is passed by ref and never reset, so each of the four calls
            // starts from whatever status the previous call left.
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDeviceChangedStatus(mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_DeviceType, ref mock.EKE_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            this.objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_mName1_B);
            mock.EKE_MOCK_connectedDeviceInfo = this.objEKEConfigurationMgr.GetConnectedDeviceInfo();
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDeviceChangedStatus(mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_DeviceType, ref mock.EKE_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            this.objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_mName1_C);
            mock.EKE_MOCK_connectedDeviceInfo = this.objEKEConfigurationMgr.GetConnectedDeviceInfo();
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDeviceChangedStatus(mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_DeviceType, ref mock.EKE_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            this.objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_mName1_D);
            mock.EKE_MOCK_connectedDeviceInfo = this.objEKEConfigurationMgr.GetConnectedDeviceInfo();
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDeviceChangedStatus(mock.EKE_MOCK_connectedDeviceInfo, mock.EKE_MOCK_DeviceType, ref mock.EKE_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// All six names are set first, so the checksum is judged against a fully named manager.
        /// Two checksums must be accepted, while the removed, null, empty and empty-XML inputs must
        /// all be rejected.
        /// </summary>
        [TestMethod()]
        public void ISValidCheckSumTest()
        {
            this.objEKEConfigurationMgr.SetName0(mock.EKE_MOCK_mName0);
            this.objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_mName1);
            this.objEKEConfigurationMgr.SetName2(mock.EKE_MOCK_mName2);
            this.objEKEConfigurationMgr.SetName3(mock.EKE_MOCK_mName3);
            this.objEKEConfigurationMgr.SetName4(mock.EKE_MOCK_mName4);
            this.objEKEConfigurationMgr.SetName5(mock.EKE_MOCK_mName5);
            mock.EKE_MOCK_BoolResult = this.objEKEConfigurationMgr.ISValidCheckSum(mock.EKE_MOCK_EKE1A_CheckSum);
            Assert.IsTrue(mock.EKE_MOCK_BoolResult);
            mock.EKE_MOCK_BoolResult = this.objEKEConfigurationMgr.ISValidCheckSum(mock.EKE_MOCK_EKE1B_CheckSum);
            Assert.IsTrue(mock.EKE_MOCK_BoolResult);
            // A checksum described as removed is rejected, so the check does more than test
            // whether the input is non-empty.
            mock.EKE_MOCK_BoolResult = this.objEKEConfigurationMgr.ISValidCheckSum(mock.EKE_MOCK_RemovedCheckSum);
            Assert.IsFalse(mock.EKE_MOCK_BoolResult);
            mock.EKE_MOCK_BoolResult = this.objEKEConfigurationMgr.ISValidCheckSum(mock.EKE_MOCK_Null_String);
            Assert.IsFalse(mock.EKE_MOCK_BoolResult);
            mock.EKE_MOCK_BoolResult = this.objEKEConfigurationMgr.ISValidCheckSum(mock.EKE_MOCK_Empty_String);
            Assert.IsFalse(mock.EKE_MOCK_BoolResult);
            // A string holding only empty XML is still rejected, so well-formed but contentless
            // input does not pass.
            mock.EKE_MOCK_BoolResult = this.objEKEConfigurationMgr.ISValidCheckSum(mock.EKE_MOCK_EmptyXml);
            Assert.IsFalse(mock.EKE_MOCK_BoolResult);
        }

        /// <summary>
        /// Twelve group names are each looked up against the collection from CreateNewConfiguration
        /// and must return 1. The Alarms group is then tried with a second collection. Null and
        /// empty group names must return 0.
        /// </summary>
        [TestMethod()]
        public void GetDependentParameterfromVisibilityTest()
        {
            this.objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, this.nDa, mock.EKE_MOCK_UserName, this.IPROJECTMGR);
            this.pc.Init();
            this.nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, mock.EKE_MOCK_UserName, objHelpMgr, this.IPROJECTMGR);
            this.objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // The out argument is the field named EKE_MOCK_ParameterCollection_Empty. Each call
            // overwrites it, so after this test it holds the result of the last call rather than
            // an empty collection.
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Reference, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Controlbasic, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Controladvanced, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Controlheatpump, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Defrostsequence, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Alarmconfig, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_IOconfiguration, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Sensorconfig, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Valveconfig, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Service, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_BUSsettings, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Alarms, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // Same Alarms group but with EKE_MOCK_ParameterCollection instead of the collection
            // built above, checking that a different source collection is also accepted.
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Group_Alarms, mock.EKE_MOCK_ParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // A null or empty group name returns 0 even though the collection is valid.
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = this.objEKEConfigurationMgr.GetDependentParameterfromVisibility(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// The lookup works in both directions for the same Name1. Passing "1.15" yields
        /// EKE_MOCK_mName2_D, and passing EKE_MOCK_mName2_D yields "1.15". A null or empty value in
        /// either argument, or an unmatched version, returns 0.
        /// </summary>
        [TestMethod()]
        public void GetPVNumberTest()
        {
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_mName1, "1.15", out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_AttributeValue);

            // This is the reverse of the first case: the value produced above is fed back in, and
            // the original "1.15" must come out.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2_D, out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("1.15", mock.EKE_MOCK_AttributeValue);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName2_D, out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mName2_D, out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_mName1, mock.EKE_MOCK_Empty_String, out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_mName1, mock.EKE_MOCK_Null_String, out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            // "1.10" is shaped like "1.15" but has no match for this Name1, so the method returns
            // 0 instead of guessing a value.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetPVNumber(mock.EKE_MOCK_mName1, "1.10",out mock.EKE_MOCK_AttributeValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// This test builds its own manager around a Moq IUSBMyK instead of using the shared
        /// instance. The mock's Init returns 1, IsOpen returns false and WriteRPCSingleValue
        /// returns 1 for any arguments, so both ConnectDevice overloads can succeed without
        /// hardware.
        /// </summary>
        [TestMethod()]
        public void ConnectDeviceTest()
        {
            Mock<IUSBMyK> mUSBMyK = new Mock<IUSBMyK>();
            mUSBMyK.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<String>(), It.IsAny<String>(), It.IsAny<Dictionary<String, String>>())).Returns(1);
            // IsOpen returning false makes the port report as closed when the manager checks it
            // during connection.
            mUSBMyK.Setup(o => o.IsOpen()).Returns(false);
            mUSBMyK.Setup(r => r.WriteRPCSingleValue(It.IsAny<String>(), It.IsAny<IParameter>())).Returns(1);

            // The constructor takes the mocked interface, so every device call made by this
            // instance goes to the setups above.
            EKEConfigurationMgr obj = new EKEConfigurationMgr(mUSBMyK.Object);
            this.pc.Init();
            this.nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, mock.EKE_MOCK_UserName, objHelpMgr, this.IPROJECTMGR);
            // The same initialisation order as the other tests is kept: pc and nDa are initialised
            // first, then passed into obj.Init.
            obj.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, this.nL, this.pc, this.s, this.map, this.nDa, mock.EKE_MOCK_UserName, this.IPROJECTMGR);
            // The device key is set from the config file path before connecting, so ConnectDevice
            // has a key available.
            obj.SetDeviceKey(mock.EKE_MOCK_mConfigFilePath);
            // The first overload takes a leading int, here 1. The second overload below omits it,
            // and both must return 1.
            mock.EKE_MOCK_Result = obj.ConnectDevice(1, mock.EKE_MOCK_commName, mock.EKE_MOCK_ProtocolName, mock.EKE_MOCK_CommPort, mock.EKE_MOCK_Description);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = obj.ConnectDevice(mock.EKE_MOCK_commName, mock.EKE_MOCK_ProtocolName, mock.EKE_MOCK_CommPort, mock.EKE_MOCK_Description);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // The result of GetCommKey is discarded. The call only has to complete without
            // throwing for the test to pass.
            obj.GetCommKey();
        }

        /// <summary>
        /// Disconnecting must return 1 both on the shared manager and on a fresh one built around a
        /// mock whose port reports as closed.
        /// </summary>
        [TestMethod()]
        public void DisconnectDeviceTest()
        {
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.DisconnectDevice();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // Only Init and IsOpen are set up here. WriteRPCSingleValue is not configured, unlike
            // in the connect test.
            Mock<IUSBMyK> mUSBMyK = new Mock<IUSBMyK>();
            mUSBMyK.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<String>(), It.IsAny<String>(), It.IsAny<Dictionary<String, String>>())).Returns(1);
            mUSBMyK.Setup(o => o.IsOpen()).Returns(false);
            EKEConfigurationMgr obj = new EKEConfigurationMgr(mUSBMyK.Object);

            // obj was never connected, yet disconnecting still returns 1, so a disconnect with
            // nothing open counts as success.
            mock.EKE_MOCK_Result = obj.DisconnectDevice();
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // ChangeUser is called without an assert, so the test only requires that it does not
            // throw on a never-connected manager.
            obj.ChangeUser(mock.EKE_MOCK_UserName);
        }
    }
}
