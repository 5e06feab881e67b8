/*
 * Unit tests for EKEConfigurationMgr and EKEDAMgr that drive each method through fields shared by
 * this partial class and check the integer status it returns, which is 1 or 0 in every assert
 * here. Most tests run in the same order: Init the configuration manager, call pc.Init and
 * nDa.Init, then CreateNewConfiguration, so a parameter collection exists before the method under
 * test runs. Several tests build a fresh EKEConfigurationMgr over a Moq mock of IUSBMyK, so the
 * result of a device write is fixed by the mock's return value. The tests use mock's fields as
 * both inputs and outputs, so a value one call writes, such as the collection from
 * CreateNewConfiguration, is what the next call reads.
 */
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using EKELibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using static EKELibrary.EKEConfigurationMgr;

namespace EKELibrary.Tests
{
	/// <summary>
	/// Test class for EKEConfigurationMgr
	/// </summary>
	public partial class EKEConfigurationMgrTests
	{
		/// <summary>
		/// Test method for GetDeviceFileModel
		/// </summary>
		[TestMethod]
		public void GetDeviceFileModelTest()
		{
			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetDeviceFileModel(mock.EKE_MOCK_mName1, out mock.EKE_MOCK_Value_String, ref mock.EKE_MOCK_DeviceFileInfo);
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			//arange            
			pc.Init();
			// nDa gets the same six names, user name and IPROJECTMGR as the configuration manager,
			// and is then passed into objEKEConfigurationMgr.Init on the next call.
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			//action
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
										mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

			// The collection set here is the one the following getter returns; neither call's
			// result feeds an assertion.
			objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
			objEKEConfigurationMgr.GetParameterCollection();
			// The first five names go into EKE_MOCK_connectedDeviceInfo, while
			// GetConnectedDeviceInfo's result is stored in the separate
			// EKE_MOCK_connectedDeviceInfo_Empty field.
			mock.EKE_MOCK_connectedDeviceInfo.Name0 = mock.EKE_MOCK_mName0;
			mock.EKE_MOCK_connectedDeviceInfo.Name1 = mock.EKE_MOCK_mName1;
			mock.EKE_MOCK_connectedDeviceInfo.Name2 = mock.EKE_MOCK_mName2;
			mock.EKE_MOCK_connectedDeviceInfo.Name3 = mock.EKE_MOCK_mName3;
			mock.EKE_MOCK_connectedDeviceInfo.Name4 = mock.EKE_MOCK_mName4;
			mock.EKE_MOCK_connectedDeviceInfo_Empty = objEKEConfigurationMgr.GetConnectedDeviceInfo();
		}

		/// <summary>
		/// Test method for WriteInstData
		/// </summary>
		[TestMethod]
		public void WriteInstDataTest()
		{
			// The fifth name is "1" here and in nDa.Init below. In
			// WriteInstDataWithoutDecimalSendsTheValueTest, SetName4("1") is used instead, and the
			// verified write there receives 1 as its first argument.
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
							   "1", mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			//arange            
			pc.Init();
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, "1",
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			// CreateNewConfiguration fills mock.EKE_MOCK_mParameterCollection through its out
			// parameter. The lookups by variable name later in this test read from that
			// collection.
			objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection,
														  mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);

			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.WriteInstData(mock.EKE_MOCK_objIParameter);

			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);


			// This mock accepts every Init with 1, reports the port as not open, and answers every
			// single-parameter write with 1. WriteInstData's result below therefore reflects that
			// write returning 1.
			Mock<IUSBMyK> objUSBMyK = new Mock<IUSBMyK>();
			objUSBMyK.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
			objUSBMyK.Setup(o => o.IsOpen()).Returns(false);
			objUSBMyK.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);
			// The mock is handed to the constructor, so this instance's writes reach objUSBMyK
			// rather than any device.
			EKEConfigurationMgr WriteInstData = new EKEConfigurationMgr(objUSBMyK.Object);


			WriteInstData.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
							   "1", mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			// TryGetValue sets the out field to null if the key is absent, so this lookup decides
			// which parameter WriteInstData receives.
			mock.EKE_MOCK_mParameterCollection.TryGetValue("Par_CAN_baudrate", out mock.EKE_MOCK_objIParameter);

			//action
			mock.EKE_MOCK_Result = WriteInstData.WriteInstData(mock.EKE_MOCK_objIParameter);

			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// A second parameter, looked up the same way and written through the same mock, also
			// yields 1.
			mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Alm_low_superheat, out mock.EKE_MOCK_objIParameter);
			mock.EKE_MOCK_Result = WriteInstData.WriteInstData(mock.EKE_MOCK_objIParameter);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// The setup matches objUSBMyK except that the write returns 0. For the same
			// Par_CAN_baudrate parameter, WriteInstData is then expected to return that 0.
			Mock<IUSBMyK> objUSBMyK1 = new Mock<IUSBMyK>();
			objUSBMyK1.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
			objUSBMyK1.Setup(o => o.IsOpen()).Returns(false);
			objUSBMyK1.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(0);
			EKEConfigurationMgr WriteInstData1 = new EKEConfigurationMgr(objUSBMyK1.Object);


			WriteInstData1.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
							   "1", mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			mock.EKE_MOCK_mParameterCollection.TryGetValue("Par_CAN_baudrate", out mock.EKE_MOCK_objIParameter);

			//action
			mock.EKE_MOCK_Result = WriteInstData1.WriteInstData(mock.EKE_MOCK_objIParameter);

			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);
		}

		/// <summary>
		/// Test method for IsOnlineDevice
		/// </summary>
		[TestMethod]
		public void IsOnlineDeviceTest()
		{
			//action
			mock.EKE_MOCK_BoolResult = objEKEConfigurationMgr.IsOnlineDevice();
			//assert
			Assert.IsFalse(mock.EKE_MOCK_BoolResult);

			//arange
			RS232ModbusRTU _objRS232ModbusRTU = new RS232ModbusRTU();
			// Before a comm object is set, IsOnlineDevice returns false. After SetCommObject with
			// an RS232ModbusRTU instance, it returns true. mCommObject is passed by ref, so the
			// manager can reassign it.
			mCommObject = _objRS232ModbusRTU;
			objEKEConfigurationMgr.SetCommObject(mock.EKE_MOCK_CommPort, ref mCommObject);
			//action
			mock.EKE_MOCK_BoolResult = objEKEConfigurationMgr.IsOnlineDevice();
			//assert
			Assert.IsTrue(mock.EKE_MOCK_BoolResult);
		}

		/// <summary>
		/// Test method for ReorderBaudRateIndex
		/// </summary>
		[TestMethod]
		public void ReorderBaudRateIndexTest()
		{
			// The reorder reads the last-rate file, so it is written here (50000) rather than left
			// to an earlier test; run alone, the test found no file.
			nL.LogLastBaudRate(Constants.LASTBAUDRATE_PATH, "50000");
			// With 50000 logged as the last rate, this six-rate list, where 50000 is second,
			// returns 1.
			List<int> items = new List<int> { 20000, 50000, 125000, 250000, 500000, 1000000 };
			//action
			mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("ReorderBaudRateIndex", items));
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// Here 50000 is already first, and the result is still 1.
			List<int> items1 = new List<int> { 50000, 125000, 250000, 500000, 1000000 };
			//action
			mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("ReorderBaudRateIndex", items1));
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// An empty list returns 0, even though the last-rate file exists.
			List<int> items2 = new List<int> { };
			//action
			mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("ReorderBaudRateIndex", items2));
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);
		}

		/// <summary>
		/// Test method for GetVisibilityParameterList
		/// </summary>
		[TestMethod]
		public void GetVisibilityParameterListTest()
		{
			//arange
			pc.Init();
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
										mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			// mDeviceMgr is initialised before CreateNewConfiguration here, a step the other tests
			// in this file do not take.
			mDeviceMgr.Init();

			// The user name is used as the configuration name, and EKE_MOCK_EmptyXml replaces the
			// text file used elsewhere. GetVisibilityParameterList returns 1 with this
			// configuration in place.
			objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_UserName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_EmptyXml,
														  mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);


			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetVisibilityParameterList(out Dictionary<string, IParameter> visibilityparameterlist);
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
		}

		/// <summary>
		/// Test method for MigrateProductSpecificInfo
		/// </summary>
		[TestMethod]
		public void MigrateProductSpecificInfoTest()
		{
			// Expected results by input: mName1 with 1A gives 0, mName1_B with 1B gives 1,
			// mName1_C with 1C gives 0, and mName1_D with 1D gives 1.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_mName1, ref mock.EKE_MOCK_Product_Specific_Info_Migrate_1A);
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_mName1_B, ref mock.EKE_MOCK_Product_Specific_Info_Migrate_1B);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_mName1_C, ref mock.EKE_MOCK_Product_Specific_Info_Migrate_1C);
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_mName1_D, ref mock.EKE_MOCK_Product_Specific_Info_Migrate_1D);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// The 1D dictionary is reused by ref, so this call sees whatever the previous call
			// left in it. Empty and null names both give 1.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_Empty_String, ref mock.EKE_MOCK_Product_Specific_Info_Migrate_1D);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_Null_String, ref mock.EKE_MOCK_Product_Specific_Info_Migrate_1D);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// mName1, which gave 0 with the 1A dictionary, gives 1 when the dictionary is null.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_mName1, ref mock.EKE_MOCK_Product_Info_Null);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
		}

		/// <summary>
		/// An old file whose software and database versions both map gives one product version.
		/// </summary>
		[TestMethod]
		public void MigrateProductSpecificInfoWithBothVersionsTest()
		{
			// The input holds exactly two keys, SoftwareVersion and DatabaseVersion, both "1.15".
			Dictionary<string, string> productInfo = new Dictionary<string, string> { { "SoftwareVersion", "1.15" }, { "DatabaseVersion", "1.15" } };

			// The dictionary is passed by ref, so the asserts below read whatever the method left
			// in productInfo.
			Assert.AreEqual(1, objEKEConfigurationMgr.MigrateProductSpecificInfo(mock.EKE_MOCK_mName1, ref productInfo));

			// After migration the dictionary holds a single key, ProductVersion. Both source keys
			// are removed and nothing else is added.
			CollectionAssert.AreEqual(new[] { "ProductVersion" }, productInfo.Keys.ToList());
			// This is the ProductVersion expected for the 1.15/1.15 pair.
			Assert.AreEqual("PV05", productInfo["ProductVersion"]);
		}

		/// <summary>
		/// A parameter whose Decimal column is empty is sent to the controller unscaled.
		/// </summary>
		[TestMethod]
		public void WriteInstDataWithoutDecimalSendsTheValueTest()
		{
			// Only WriteSingleParameterValue is set up. Any other member, such as Init or IsOpen,
			// returns Moq's default under the default loose behaviour, 0 or false.
			Mock<IUSBMyK> usb = new Mock<IUSBMyK>();
			usb.Setup(u => u.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);
			EKEConfigurationMgr manager = new EKEConfigurationMgr(usb.Object);
			// SetName4 stands in for the full Init call used elsewhere. The verified write below
			// receives 1 as its first argument.
			manager.SetName4("1");
			// A minimal table with the four columns the row fills, all string-typed because no
			// type is given.
			DataTable table = new DataTable();
			table.Columns.Add("Name");
			table.Columns.Add("VariableName");
			table.Columns.Add("PNU");
			table.Columns.Add("Decimal");
			// The row holds Delay, Par_Delay, PNU "3050" and an empty Decimal, and the parameter's
			// Value is 5.
			IParameter parameter = new Parameter { ParameterDataRow = table.Rows.Add("Delay", "Par_Delay", "3050", ""), Value = 5 };

			Assert.AreEqual(1, manager.WriteInstData(parameter));

			// Verify pins all three arguments: 1, the PNU converted from the string "3050" to
			// 3050, and the value 5 unchanged. Any scaling of 5 would make this check fail.
			usb.Verify(u => u.WriteSingleParameterValue(1, 3050, 5));
		}

		/// <summary>
		/// Test method for GetwithscaleValue
		/// </summary>
		[TestMethod]
		public void GetwithscaleValueTest()
		{
			//arange            
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
										mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			// Here Init runs before pc.Init and nDa.Init, the reverse of GetDeviceFileModelTest.
			pc.Init();
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			// The parameters named in the calls below must exist in the collection this call
			// creates.
			objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);

			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetwithscaleValue("Par_Refrigerant_A1", mock.EKE_MOCK_Value, out mock.EKE_MOCK_FormattedValue);
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
			// Each of the four parameters is expected to turn mock.EKE_MOCK_Value into 1f, so with
			// this input every case returns 1 and yields the same formatted value.
			Assert.AreEqual(1f, mock.EKE_MOCK_FormattedValue);

			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetwithscaleValue((mock.EKE_MOCK_Parameter_Alm_low_superheat), mock.EKE_MOCK_Value, out mock.EKE_MOCK_FormattedValue);
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
			Assert.AreEqual(1f, mock.EKE_MOCK_FormattedValue);

			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetwithscaleValue("Par_Overdrive", mock.EKE_MOCK_Value, out mock.EKE_MOCK_FormattedValue);
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
			Assert.AreEqual(1f, mock.EKE_MOCK_FormattedValue);

			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetwithscaleValue("Par_BS_P0", mock.EKE_MOCK_Value, out mock.EKE_MOCK_FormattedValue);
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
			Assert.AreEqual(1f, mock.EKE_MOCK_FormattedValue);
		}

		/// <summary>
		/// Test method for EKEDAMgr
		/// </summary>
		[TestMethod]
		public void EKEDAMgrTest()
		{
			//arange
			EKEDAMgr objEKEDAMgr = new EKEDAMgr();
			// This EKEDAMgr is built on its own and given its six names through setters rather
			// than Init. UnInit is expected to return 1 in that state.
			objEKEDAMgr.SetName0(mock.EKE_MOCK_mName0);
			objEKEDAMgr.SetName1(mock.EKE_MOCK_mName1);
			objEKEDAMgr.SetName2(mock.EKE_MOCK_mName2);
			objEKEDAMgr.SetName3(mock.EKE_MOCK_mName3);
			objEKEDAMgr.SetName4(mock.EKE_MOCK_mName4);
			objEKEDAMgr.SetName5(mock.EKE_MOCK_mName5);
			//action
			mock.EKE_MOCK_Result = objEKEDAMgr.UnInit();
			//assert
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
		}

		/// <summary>
		/// Test method for ApplyEKERule
		/// </summary>
		[TestMethod]
		public void ApplyEKERuleTest()
		{
			//action
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
										mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			// The order is the same as in GetwithscaleValueTest: Init, then pc and nDa, then
			// CreateNewConfiguration.
			pc.Init();
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
			// ApplyEKERule works on EKE_MOCK_ParameterCollection_EKERule, not on the collection
			// CreateNewConfiguration returned. It returns 0 here and for each
			// Par_ApplicationSelect value from 1 to 5 below.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.ApplyEKERule(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			//action
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ApplicationSelect"] = 1;
			// Each call sees the collection as the previous by-ref call left it, with only
			// Par_ApplicationSelect changed.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.ApplyEKERule(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			//action
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ApplicationSelect"] = 2;
			// Value 2, still expected to give 0.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.ApplyEKERule(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			//action
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ApplicationSelect"] = 3;
			// Value 3, still expected to give 0.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.ApplyEKERule(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			//action
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ApplicationSelect"] = 4;
			// Value 4, still expected to give 0.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.ApplyEKERule(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			//action
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ApplicationSelect"] = 5;
			// Value 5, the last case; it is still expected to give 0.
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.ApplyEKERule(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);
		}

		/// <summary>
		/// Test method for CalculateCoolingValuesforAllApp
		/// </summary>
		[TestMethod]
		public void CalculateCoolingValuesforAllAppTest()
		{
			//action
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.CalculateCoolingValuesforAllApp(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			//assert
			Assert.AreEqual(0, mock.EKE_MOCK_Result);

			//action
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
										mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			// The call above ran before any Init and returned 0. The calls below repeat it after
			// setup.
			pc.Init();
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			// CreateNewConfiguration runs before the calculations below, which are expected to
			// return 1 once it has.
			objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);

			// With Par_ShRef_Mode set to 0 on an initialised manager, the cooling calculation
			// returns 1.
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ShRef_Mode"] = 0;
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.CalculateCoolingValuesforAllApp(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			// Par_SensorSelect changes while Par_ShRef_Mode stays 0 from above, and the result is
			// still 1.
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_SensorSelect"] = 1;
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.CalculateCoolingValuesforAllApp(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);

			//action
			objEKEConfigurationMgr.NormalisetoMax(1, ref mock.EKE_MOCK_val);
			//Arange
			mock.EKE_MOCK_val = 10;
			//action
			objEKEConfigurationMgr.NormalisetoMinMax(1, 1, ref mock.EKE_MOCK_val);
			//Arange
			mock.EKE_MOCK_val = 10;
			//action
			objEKEConfigurationMgr.NormalisetoMinMax(11, 11, ref mock.EKE_MOCK_val);

		}

		/// <summary>
		/// Test method for CalculateHeatingValuesforAllApp
		/// </summary>
		[TestMethod]
		public void CalculateHeatingValuesforAllAppTest()
		{
			//action
			objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
										mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
			pc.Init();
			nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
					 mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
			objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);

			// This mirrors the cooling case: after Init and CreateNewConfiguration, Par_ShRef_Mode
			// set to 0 gives 1 from the heating calculation.
			mock.EKE_MOCK_ParameterCollection_EKERule["Par_ShRef_Mode"] = 0;
			mock.EKE_MOCK_Result = objEKEConfigurationMgr.CalculateHeatingValuesforAllApp(ref mock.EKE_MOCK_ParameterCollection_EKERule);
			Assert.AreEqual(1, mock.EKE_MOCK_Result);
		}
	}
}
