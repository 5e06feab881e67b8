/*
 * Unit tests for the ERC configuration manager and its data-access class, written as one part of a
 * partial test class. The shared fixtures are set up outside this part: objERCConfigurationMgr,
 * the mock field holder, the parameter and data-access objects pc and nDa, and obj, which calls
 * members by name. Most tests check integer result codes. In the cases shown, accepted input is
 * expected to return 1 and rejected input 0, and firmware writes can return other codes. Fields on
 * mock are reused and overwritten from one call to the next, so each assertion reads only the
 * result of the call just before it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using ERCLibrary;
using ERCLibraryTests;
using Moq;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        /// <summary>
        /// Checks that each operation the ERC manager does not support throws
        /// NotImplementedForERCException. Overloads count separately, so OpenCDFFile,
        /// WriteFirmwareFile, ReadRPCActiveAlarms and ReadRPCHistoryAlarms are each tried with
        /// several argument shapes. The ref and out arguments are fields on mock, so every lambda
        /// passes a real variable.
        /// </summary>
        [TestMethod()]
        public void ERC_EXCEPTION_Test()
        {
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ApplyEKERule(ref mock.ERC_MOCK_TempParameterCollection));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.OpenCDFFile(mock.ERC_MOCK_ConfigFilePath));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadRPCActiveAlarms(out mock.ERC_MOCK_AttributeNames));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadCDFFileinRPC(ref mock.ERC_MOCK_ConfigFilePath));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadRPCActiveAlarms(out mock.ERC_MOCK_RPCActiveAlarms));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadRPCHistoryAlarms(out mock.ERC_MOCK_RPCActiveAlarms));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ResetActiveAlarms());
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadRPCActiveAlarms(out mock.ERC_MOCK_RPCActiveAlarms_Observerable));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadRPCHistoryAlarms(out mock.ERC_MOCK_RPCActiveAlarms_Observerable));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadAKCCMainSwitchValue(out mock.ERC_MOCK_Result));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteAKCCSpecificValue(mock.ERC_MOCK_Result, mock.ERC_MOCK_Result));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ReadBulkData(ref mock.ERC_MOCK_ParameterCollection_Concurrent));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteBulkData(ref mock.ERC_MOCK_ParameterCollection_Concurrent));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteRPCSingleData(mock.ERC_MOCK_Description, mock.ERC_MOCK_objIParameter));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.GetEnumVisibilityRule(mock.ERC_MOCK_Description, 1.0f, mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_QuicksettingValueCollection, out mock.ERC_MOCK_Rule));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.EnumVisibilityEval(mock.ERC_MOCK_Description, 1.0f, mock.ERC_MOCK_Description, mock.ERC_MOCK_WriteParameterCollection, out mock.ERC_MOCK_AttributeNames));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.Migrate(mock.ERC_MOCK_ConfigFilePath));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.OpenCDFFile(mock.ERC_MOCK_ConfigFilePath, pc));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.SetCBKObject(ref mock.ERC_MOCK_ObjIExtractCBK));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteFirmwareFile(mock.ERC_MOCK_FirmwareData));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteFirmwareFile(mock.ERC_MOCK_FirmwareData, mock.ERC_MOCK_Controller));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.OpenCDFFile(mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_BoolResult));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.ResetActiveAlarms());
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteEKE100Firmware(mock.ERC_MOCK_FirmwareData, mock.ERC_MOCK_Controller));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.OpenEKE100ZipFile(mock.ERC_MOCK_ConfigFilePath, out mock.ERC_MOCK_FirmwareData));
            Assert.ThrowsException<ERCConfigurationMgr.NotImplementedForERCException>(() => objERCConfigurationMgr.WriteBulkValues(mock.ERC_MOCK_Bulk_PNU, mock.ERC_MOCK_Bulk_PNU_Values));
            // obj reaches updateFirmware by name. With these mock arguments the test expects a
            // NullReferenceException rather than the ERC-specific exception.
            Assert.ThrowsException<NullReferenceException>(() => obj.Invoke("updateFirmware", mock.ERC_MOCK_Value_Uint, mock.ERC_MOCK_DataBuckets, mock.ERC_MOCK_ScaleValue, mock.ERC_MOCK_ScaleValue));
            // SetSelectedColumnName is the one call here expected to throw the standard
            // NotImplementedException instead of the ERC-specific one.
            Assert.ThrowsException<NotImplementedException>(() => objERCConfigurationMgr.SetSelectedColumnName(string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// ConnectDevice with baud argument 1 and the mock port settings is expected to return 0.
        /// The two calls after it are still expected to return 1, so they must not depend on that
        /// connect succeeding.
        /// </summary>
        [TestMethod()]
        public void ConnectDeviceTestWithBaudrate()
        {
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ConnectDevice(1, mock.ERC_MOCK_CommName, mock.ERC_MOCK_ProtocolName, mock.ERC_MOCK_CommPort, mock.ERC_MOCK_Device);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetSkipParameterlist(ref mock.ERC_MOCK_AttributeNames);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// convertToOnOff is reached by name. The correct flag must map to the On text and the
        /// wrong flag to the Off text.
        /// </summary>
        [TestMethod()]
        public void convertToOnOffTest()
        {
            mock.ERC_MOCK_Description = Convert.ToString(obj.Invoke("convertToOnOff", mock.ERC_MOCK_Correct));
            Assert.AreEqual(mock.ERC_MOCK_Description, mock.ERC_MOCK_On);
            mock.ERC_MOCK_Description = Convert.ToString(obj.Invoke("convertToOnOff", mock.ERC_MOCK_Wrong));
            Assert.AreEqual(mock.ERC_MOCK_Description, mock.ERC_MOCK_Off);

            // The key is stored but not asserted, so this line only checks that GetCommKey runs
            // without throwing.
            mock.ERC_MOCK_Description = objERCConfigurationMgr.GetCommKey();
        }

        /// <summary>
        /// Each supported model file should parse to 1. A modified file, the bare relative name
        /// "c.erc" and an empty file should each return 0.
        /// </summary>
        [TestMethod()]
        public void GetDeviceFileModelTest()
        {
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERC_Imperial, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // The info collection is passed by ref, so it is emptied between calls and each call
            // starts from an empty collection.
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC112C, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC112D, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC112D_VSC, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC113C, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC113D, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC211, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC213, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERCFile_ERC214, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERc, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            // The modified copy of an ERC file must be rejected with 0, even though the unmodified
            // files in this test return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_ERC_Modified, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel("c.erc", out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_DeviceFileInfo.Clear();
            // Creates a zero-length file on disk. Closing the writer releases the handle before
            // GetDeviceFileModel opens the same path.
            StreamWriter sw = File.CreateText(mock.ERC_MOCK_EmptyXmlFile);
            sw.Flush();
            sw.Close();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceFileModel(mock.ERC_MOCK_EmptyXmlFile, out mock.ERC_MOCK_mDescription, ref mock.ERC_MOCK_DeviceFileInfo);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Order matters here. The checksum is added to the config file first, and ISValidCheckSum
        /// must then accept that same file.
        /// </summary>
        [TestMethod()]
        public void AddCheckSumValueTest()
        {
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AddCheckSumValue(mock.ERC_MOCK_ConfigFilePath);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_BoolResult = objERCConfigurationMgr.ISValidCheckSum(mock.ERC_MOCK_ConfigFilePath);
            Assert.IsTrue(mock.ERC_MOCK_BoolResult);
            // This ReadBulkData overload takes the plain parameter collection and returns 1. The
            // concurrent-collection overload in ERC_EXCEPTION_Test throws instead.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ReadBulkData(ref mock.ERC_MOCK_mParameterCollection);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Set-up runs in this order: the manager's Init, pc.Init, nDa.Init, then
        /// CreateNewConfiguration. That last call fills mParameterCollection, which every
        /// visibility query below reads.
        /// </summary>
        [TestMethod()]
        public void GetDependentParameterfromVisibilityTest()
        {
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            // The out collection is overwritten on every call. Only the return code is checked: 1
            // for the Alarms, Service and General groups.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDependentParameterfromVisibility(mock.ERC_MOCK_Group_Alarms, mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDependentParameterfromVisibility(mock.ERC_MOCK_Group_Service, mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDependentParameterfromVisibility(mock.ERC_MOCK_Group_General, mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // An empty group name and a null group name are both expected to return 0.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDependentParameterfromVisibility(mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDependentParameterfromVisibility(mock.ERC_MOCK_Null_String, mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_ParameterCollection_Empty);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        [TestMethod()]
        public void WriteEETFirmwareTest()
        {
            // With a null controller, WriteEETFirmware is expected to return -207 rather than 0 or
            // 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.WriteEETFirmware(mock.ERC_MOCK_FirmwareData, null);
            Assert.AreEqual(-207, mock.ERC_MOCK_Result);
            // Reporting 100 percent progress has no assertion, so this only checks that the call
            // does not throw.
            objERCConfigurationMgr.ReportFWProgress(100.0);
        }

        [TestMethod()]
        public void WriteEETFirmwareReturnsTheResultOfThisUploadTest()
        {
            // An image of two whole 240-byte blocks, each accepted by the controller.
            ResponseInfo response;
            Mock<IRS232ModbusRTU> port = new Mock<IRS232ModbusRTU>();
            // Request15 on the mocked port returns 1 for any address, buffer and sizes, so every
            // block write succeeds.
            port.Setup(p => p.Request15(It.IsAny<uint>(), It.IsAny<byte[]>(), It.IsAny<int>(), It.IsAny<int>(), out response)).Returns(1);
            // The port is held in an ICommObject variable because a ref argument must be a
            // variable of exactly the parameter's type.
            ICommObject commObject = port.Object;
            ERCConfigurationMgr manager = new ERCConfigurationMgr();
            // The fresh manager is never initialised, so this test relies only on the comm object
            // registered under "COM1".
            manager.SetCommObject("COM1", ref commObject);

            // The controller is a bare Moq mock whose members return defaults. The expected 1 is
            // the upload's own result, unlike the -207 returned for a null controller.
            Assert.AreEqual(1, manager.WriteEETFirmware(new FirmwareData { Data = new byte[480] }, new Mock<IController>().Object));
        }

        /// <summary>
        /// Exercises GetQuery across ERC and EET model names. SetName0 sets the family and SetName1
        /// the model before each query. Only the first query's result is asserted; the rest must
        /// simply not throw.
        /// </summary>
        [TestMethod()]
        public void ERCDAMgrTest()
        {
            ERCDAMgr da = new ERCDAMgr();

            da.SetName0(mock.ERC_MOCK_mName0);
            da.SetName1(mock.ERC_MOCK_mName1);
            da.UnInit();
            // GetQuery is expected to succeed after UnInit, so it does not rely on state cleared
            // there.
            mock.ERC_MOCK_Result = da.GetQuery("ERC112B", out mock.ERC_MOCK_Description);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            da.GetQuery("ERC113C", out mock.ERC_MOCK_Description);
            da.GetQuery("ERC113D", out mock.ERC_MOCK_Description);
            da.GetQuery("ERC213D", out mock.ERC_MOCK_Description);
            da.GetQuery("ERC214D", out mock.ERC_MOCK_Description);
            da.SetName1("ERC112D VSC");
            da.SetName0("ERC21X");
            da.GetQuery("ERC112D VSC", out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_ERC211);
            da.GetQuery(mock.ERC_MOCK_ERC211, out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_ERC213);
            da.GetQuery(mock.ERC_MOCK_ERC213, out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_ERC214);
            da.GetQuery(mock.ERC_MOCK_ERC214, out mock.ERC_MOCK_Description);

            // The EET models are queried under the family name "EET", with SetName1 updated to
            // match each model.
            da.SetName0("EET");
            da.SetName1(mock.ERC_MOCK_EETc21);
            da.GetQuery(mock.ERC_MOCK_EETc21, out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_EETc12);
            da.GetQuery(mock.ERC_MOCK_EETc12, out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_EETc22);
            da.GetQuery(mock.ERC_MOCK_EETc22, out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_EETa2W);
            da.GetQuery(mock.ERC_MOCK_EETa2W, out mock.ERC_MOCK_Description);
            da.SetName1(mock.ERC_MOCK_EETa3W);
            da.GetQuery(mock.ERC_MOCK_EETa3W, out mock.ERC_MOCK_Description);
        }

        [TestMethod()]
        public void ERCDAMgrGetParameterListKeepsOnlyRowsThatListTheUserTest()
        {
            // "User" is user 1 in Dorrevia.UserMgr.db3; a row listing only user 12 is not his.
            DataTable table = new DataTable();
            // The User column holds comma-separated user numbers.
            table.Columns.Add("User");
            // table.Rows.Add returns the row it adds, so each Parameter is bound to its own new
            // row.
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>
            {
                { "Shared", new Parameter { ParameterDataRow = table.Rows.Add("1,2,3") } },
                { "Other user", new Parameter { ParameterDataRow = table.Rows.Add("12") } },
            };

            // The expected return here is 0. The collection passed by ref is expected to lose
            // entries whose row does not list user 1. For example, "1,2,3" contains the whole
            // number 1 and is kept, while "12" is not 1 and must be dropped even though it starts
            // with the digit 1.
            Assert.AreEqual(0, new ERCDAMgr().GetParameterList("User", ref collection));

            // CollectionAssert.AreEqual also compares order, so the collection must now hold
            // exactly one key, "Shared".
            CollectionAssert.AreEqual(new[] { "Shared" }, collection.Keys.ToList());
        }
    }
}
