/*
 * Unit tests that drive objERCConfigurationMgr through rule lookup, product-specific info
 * migration, factory-reset skipping, device and code-number info, enum string building, dependent
 * bit keys and print-info building. Each test asserts return codes of 1 or 0 and compares outputs
 * with expected values held in mock fields. Three tests run the same setup first:
 * objERCConfigurationMgr.Init, then pc.Init, then nDa.Init with the same _EET names, then
 * CreateNewConfiguration, which fills mock.ERC_MOCK_mParameterCollection through its out argument.
 * Other tests skip Init and call SetName0, SetName1, SetName4 or SetName5 before each call, so
 * each expected result is tied to the names set last.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using ERCLibrary;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        [TestMethod()]
        public void GetParameterEDRuleTestForEET()
        {
            #region Objects
            // The setup order is objERCConfigurationMgr.Init, pc.Init, nDa.Init, then
            // CreateNewConfiguration. nDa receives the same six _EET names and the same nL, pc, s
            // and map objects as the manager, plus objHelpMgr.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // CreateNewConfiguration writes the parameter collection into
            // mock.ERC_MOCK_mParameterCollection through out. Every TryGetValue below reads from
            // that collection, so this call has to come first. ERC_MOCK_ProductSpecificInfO_EET is
            // passed by ref, so the call can replace it.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            #endregion

            #region Parameters
            // The bool from TryGetValue is not used. Whatever it leaves in
            // mock.ERC_MOCK_objIParameter is passed straight to GetParameterEDRule together with
            // the same name.
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_EET, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetParameterEDRule(mock.ERC_MOCK_ParameterName_EET, mock.ERC_MOCK_Value, mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_WriteParameterCollection, out mock.ERC_MOCK_Rule);
            // For ERC_MOCK_ParameterName_EET with ERC_MOCK_Value the call returns 1, and the out
            // rule is not checked in this case.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_MainVoltage, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetParameterEDRule(mock.ERC_MOCK_ParameterName_MainVoltage, mock.ERC_MOCK_Value, mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_WriteParameterCollection, out mock.ERC_MOCK_Rule);
            // Main voltage here and relay 1 switch below both return 0 with an out rule equal to
            // ERC_MOCK_NoRule_Data, so in this test a result of 0 pairs with the no-rule data.
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            CollectionAssert.AreEqual(mock.ERC_MOCK_Rule, mock.ERC_MOCK_NoRule_Data);

            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_Relay1Switch, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetParameterEDRule(mock.ERC_MOCK_Parameter_Relay1Switch, mock.ERC_MOCK_Value, mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_WriteParameterCollection, out mock.ERC_MOCK_Rule);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            CollectionAssert.AreEqual(mock.ERC_MOCK_Rule, mock.ERC_MOCK_NoRule_Data);

            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_S2_Configuration, out mock.ERC_MOCK_objIParameter);
            // This call passes ERC_MOCK_Parameter_Value where the earlier calls passed
            // ERC_MOCK_Value. It expects 1 and a rule matching ERC_MOCK_Rule_Data.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetParameterEDRule(mock.ERC_MOCK_Parameter_S2_Configuration, mock.ERC_MOCK_Parameter_Value, mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_WriteParameterCollection, out mock.ERC_MOCK_Rule);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            CollectionAssert.AreEqual(mock.ERC_MOCK_Rule, mock.ERC_MOCK_Rule_Data);

            #endregion
        }

        [TestMethod()]
        public void MigrateProductSpecificInfoTest()
        {
            // Each name set is applied with SetName4 and SetName5 before the call, and the mName1
            // value of the same set is passed in. The first migration uses the unsuffixed set and
            // the filled ERC_MOCK_ProductSpecificInfo.
            objERCConfigurationMgr.SetName4(mock.ERC_MOCK_mName4);
            objERCConfigurationMgr.SetName5(mock.ERC_MOCK_mName5);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.MigrateProductSpecificInfo(mock.ERC_MOCK_mName1, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            objERCConfigurationMgr.SetName4(mock.ERC_MOCK_mName4_2X);
            objERCConfigurationMgr.SetName5(mock.ERC_MOCK_mName5_2X);
            // The _Empty dictionary is passed by ref, so this call can add entries to it. That is
            // why it is cleared before each reuse below.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.MigrateProductSpecificInfo(mock.ERC_MOCK_mName1_2X, ref mock.ERC_MOCK_ProductSpecificInfo_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Clear removes whatever the 2X migration left in the _Empty dictionary, so the EET
            // migration starts from no entries.
            mock.ERC_MOCK_ProductSpecificInfo_Empty.Clear();
            objERCConfigurationMgr.SetName4(mock.ERC_MOCK_mName4_EET);
            objERCConfigurationMgr.SetName5(mock.ERC_MOCK_mName5_EET);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.MigrateProductSpecificInfo(mock.ERC_MOCK_mName1_EET, ref mock.ERC_MOCK_ProductSpecificInfo_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_ProductSpecificInfo_Empty.Clear();
            objERCConfigurationMgr.SetName4(mock.ERC_MOCK_mName4_EET);
            objERCConfigurationMgr.SetName5(mock.ERC_MOCK_mName5_EET);
            // A null string and an empty string as the first argument both still return 1. The
            // _EET names set just above stay in place for all three calls.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.MigrateProductSpecificInfo(mock.ERC_MOCK_Null_String, ref mock.ERC_MOCK_ProductSpecificInfo_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.MigrateProductSpecificInfo(mock.ERC_MOCK_Empty_String, ref mock.ERC_MOCK_ProductSpecificInfo_Empty);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // Passing mName5_EET where earlier calls passed an mName1 value, with a null
            // dictionary by ref, is also expected to return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.MigrateProductSpecificInfo(mock.ERC_MOCK_mName5_EET, ref mock.ERC_MOCK_ProductSpecificInfo_Null);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        [TestMethod()]
        public void SkipFactoryResetParametersTest()
        {
            // This is the same setup sequence as GetParameterEDRuleTestForEET, so a configuration
            // exists before SkipFactoryResetParameters runs.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.SkipFactoryResetParameters();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Only name 0 is switched to the 2X value, while the rest of the EET setup stays. The
            // call is still expected to return 1.
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0_2X);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SkipFactoryResetParameters();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Marked Ignore, so the test runner skips it. It cycles Init, GetDeviceSpecificInfoViaUI
        /// and UnInit across the _EET, unsuffixed and _2X name sets.
        /// </summary>
        [TestMethod]
        [Ignore]
        public void GetDeviceSpecificInfoViaUITest()
        {
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // UnInit closes each block before Init is called again with the next name set.
            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // A second call straight after the first one on the _2X set is expected to return 0
            // instead of 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        [TestMethod()]
        public void resolveEnumValuesForAutoParamTest()
        {
            // The call is expected to list every integer from the first argument to the second,
            // inclusive, as "n:n" pairs joined by commas. For example, (0, 1) gives "0:0,1:1" and
            // (1, 3) gives "1:1,2:2,3:3".
            mock.ERC_MOCK_Enum = objERCConfigurationMgr.resolveEnumValuesForAutoParam(0, 1);
            Assert.AreEqual("0:0,1:1", mock.ERC_MOCK_Enum);
            // Equal bounds, as in (0, 0), give ERC_MOCK_Empty_String instead of a single pair. A
            // first argument larger than the second, as in (2, 1), does the same.
            mock.ERC_MOCK_Enum = objERCConfigurationMgr.resolveEnumValuesForAutoParam(0, 0);
            Assert.AreEqual(mock.ERC_MOCK_Enum, mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Enum = objERCConfigurationMgr.resolveEnumValuesForAutoParam(2, 1);
            Assert.AreEqual(mock.ERC_MOCK_Enum, mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Enum = objERCConfigurationMgr.resolveEnumValuesForAutoParam(1, 3);
            Assert.AreEqual("1:1,2:2,3:3", mock.ERC_MOCK_Enum);
            mock.ERC_MOCK_Enum = objERCConfigurationMgr.resolveEnumValuesForAutoParam(1, 2);
            Assert.AreEqual("1:1,2:2", mock.ERC_MOCK_Enum);
            // (2, 2) confirms that equal bounds give ERC_MOCK_Empty_String at a nonzero start as
            // well.
            mock.ERC_MOCK_Enum = objERCConfigurationMgr.resolveEnumValuesForAutoParam(2, 2);
            Assert.AreEqual(mock.ERC_MOCK_Enum, mock.ERC_MOCK_Empty_String);
            // ChangeUser runs with no assertion, so the test fails here only if it throws.
            objERCConfigurationMgr.ChangeUser(mock.ERC_MOCK_UserName);
        }

        /// <summary>
        /// Also marked Ignore. The first call happens before any Init and is still expected to
        /// return 1, with the out value equal to ERC_MOCK_FullCodeNumber_Empty.
        /// </summary>
        [TestMethod]
        [Ignore]
        public void GetFullCodeNumberTest()
        {
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFullCodeNumber(out mock.ERC_MOCK_FullCodeNumber);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_FullCodeNumber, mock.ERC_MOCK_FullCodeNumber_Empty);

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // In each block, GetDeviceSpecificInfoViaUI is called with its result unchecked before
            // GetFullCodeNumber. Each name set is paired with its own expected code number: _EET,
            // then ERC1X, then ERC2X.
            objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFullCodeNumber(out mock.ERC_MOCK_FullCodeNumber);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_FullCodeNumber, mock.ERC_MOCK_FullCodeNumber_EET);
            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFullCodeNumber(out mock.ERC_MOCK_FullCodeNumber);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_FullCodeNumber, mock.ERC_MOCK_FullCodeNumber_ERC1X);
            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.GetDeviceSpecificInfoViaUI();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFullCodeNumber(out mock.ERC_MOCK_FullCodeNumber);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_FullCodeNumber, mock.ERC_MOCK_FullCodeNumber_ERC2X);
        }

        [TestMethod()]
        public void GetDepedentBitParameterKeysTest()
        {
            // Setup repeats the Init, pc.Init, nDa.Init and CreateNewConfiguration sequence, so
            // the relay 1 switch and EET parameters can be looked up in the collection.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);

            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_Relay1Switch, out mock.ERC_MOCK_objIParameter);
            // For the relay 1 switch parameter the call returns 1, and the out list matches
            // ERC_MOCK_ParameterKeys. The out target mock.ERC_MOCK_Rule is the same field the rule
            // test writes.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDepedentBitParameterKeys(mock.ERC_MOCK_objIParameter, out mock.ERC_MOCK_Rule);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            CollectionAssert.AreEqual(mock.ERC_MOCK_Rule, mock.ERC_MOCK_ParameterKeys);

            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_EET, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDepedentBitParameterKeys(mock.ERC_MOCK_objIParameter, out mock.ERC_MOCK_Rule);
            // For ERC_MOCK_ParameterName_EET the result is 0, and it stays 0 after SetName0
            // switches name 0 to the unsuffixed value. The out list is not checked in either case.
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0);
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_EET, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetDepedentBitParameterKeys(mock.ERC_MOCK_objIParameter, out mock.ERC_MOCK_Rule);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        [TestMethod()]
        public void GetAccessoryInfoForPrintTest()
        {
            // Only name 0 is set before the calls, and each expected accessory list is paired with
            // one name 0 value and one input dictionary.
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0);
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetAccessoryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Accessary_1X);

            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0_2X);
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetAccessoryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_2X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Accessary_2X);

            // Name 0 stays on the 2X value for the 21X and 211X inputs, so these two cases differ
            // only in the dictionary passed in.
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetAccessoryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_21X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Accessary_21X);

            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetAccessoryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_211X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Accessary_211X);
        }

        [TestMethod()]
        public void GetPrimaryInfoForPrintTest()
        {
            // Name 0 and name 1 are set here. After that, only name 1 is replaced with literal
            // strings, while the input stays ERC_MOCK_ProductInfo_Data_1X.
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0);
            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_mName1);
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_1X);

            // "ERC112C" and "ERC113C" both expect ERC_MOCK_ProductInfo_Primary_1C. "ERC112D",
            // "ERC113D" and "ERC112D VSC" all expect ERC_MOCK_ProductInfo_Primary_1D, so the extra
            // " VSC" text leads to the same expected list.
            objERCConfigurationMgr.SetName1("ERC112C");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_1C);

            objERCConfigurationMgr.SetName1("ERC112D");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_1D);

            objERCConfigurationMgr.SetName1("ERC113C");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_1C);

            objERCConfigurationMgr.SetName1("ERC113D");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_1D);

            objERCConfigurationMgr.SetName1("ERC112D VSC");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_1X);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_1D);

            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0_2X);
            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_mName1_2X);
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_2XX);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_2X);

            // With the 2X name 0 and ERC_MOCK_ProductInfo_Data_2XX, "ERC213" is expected to give
            // the 2C list and "ERC214" the 2D list.
            objERCConfigurationMgr.SetName1("ERC213");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_2XX);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_2C);

            objERCConfigurationMgr.SetName1("ERC214");
            mock.ERC_MOCK_ProductInfo = objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_2XX);
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductInfo, mock.ERC_MOCK_ProductInfo_Primary_2D);

            // The 2XX dictionary is cleared and refilled with a single "CodeNumber" entry, first
            // "" and then "1-". No result is asserted, so these cases pass as long as
            // GetPrimaryInfoForPrint does not throw. The dictionary is left holding the "1-"
            // entry.
            mock.ERC_MOCK_ProductInfo_Data_2XX.Clear();
            mock.ERC_MOCK_ProductInfo_Data_2XX.Add("CodeNumber", "");
            objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_2XX);

            mock.ERC_MOCK_ProductInfo_Data_2XX.Clear();
            mock.ERC_MOCK_ProductInfo_Data_2XX.Add("CodeNumber", "1-");
            objERCConfigurationMgr.GetPrimaryInfoForPrint(mock.ERC_MOCK_ProductInfo_Data_2XX);
        }

    }
}
