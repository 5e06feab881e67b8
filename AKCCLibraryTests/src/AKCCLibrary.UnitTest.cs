/*
 * Tests for the AKCC configuration manager that drive it through its public calls, check the
 * integer result codes it returns, and compare rule arrays where it produces them. The tests share
 * fields of this partial class: a data-access object nDa, an object pc, the manager under test,
 * and a mock holder whose fields supply the inputs and receive the results and most out values.
 * Before a lookup, a test sets names on nDa, resets pc, initialises nDa and then initialises the
 * manager with that nDa, so each Init works on freshly prepared objects. Convertsettingfile runs
 * across several Init and CreateNewConfiguration rounds that switch coil variants, and the final
 * test builds its own manager over a Moq mock of IUSBMyK.
 */
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using AKCCLibraryTests;

// <summary>
// Description 	  :	This File Has Test Cases For AKCC Access Layer Class
// </summary>
namespace AKCCLibrary.Tests
{
    public partial class AKCCConfigurationMgrTests
    {
        #region AKCC Library - GetParameterEDRule Method TestCases

        /// <summary>
        /// This is the test method GetParameterEDRule
        /// </summary> 
        [TestMethod]
        [Ignore("The expected rule lists are those of the full parameter database of an AK-CC55 Single Coil 1.33, which is not in the repository.")]
        public void GetParameterEDRuleTest()
        {
            // The steps run in a fixed order: nDa gets its three names, pc is reset, nDa is
            // initialised, and only then is the manager initialised with nDa as an argument. This
            // way the manager receives an nDa that has already been through Init in this test.
            nDa.SetName0(mock.AKCC_MOCK_mName0);
            nDa.SetName1(mock.AKCC_MOCK_mName1);
            nDa.SetName2(mock.AKCC_MOCK_mName2);

            // pc is reset before either Init because the same pc field goes to both nDa and the
            // manager, so whatever it holds is seen by both.
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            // Initializes an instance of DAMgrTest class
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            // Loads the single-coil configuration file. mParameterCollection is passed by ref, so
            // the method may replace it, and the description comes back through the out field. The
            // return code is not checked, so a failed load would show up only in the rule
            // assertions below.
            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile,
                ref mParameterCollection,
                out mock.AKCC_MOCK_Des,
                mock.AKCC_MOCK_m_ParameterCollection);

            // Each key is a parameter id from the mock, and each value is the float passed to
            // GetParameterEDRule for that id. For example, the first id is queried with 0f and the
            // third with 1f.
            Dictionary<string, float> parameterValue_EDRule = new Dictionary<string, float>()
            {
                {mock.AKCC_MOCK_Parameter_Id_1048586, 0f},
                {mock.AKCC_MOCK_Parameter_Id_1048610, 0f},
                {mock.AKCC_MOCK_Parameter_Id_1056155, 1f},
                {mock.AKCC_MOCK_Parameter_Id_1056200, 1f},
                {mock.AKCC_MOCK_Parameter_Id_1056217, 1f},
                {mock.AKCC_MOCK_Parameter_Id_1056234, 0f}
            };

            // Holds the expected rule arrays, keyed by the same ids as above. Because lookup is by
            // key, the loop below does not depend on the order in which the dictionary yields its
            // entries.
            Dictionary<string, string[]> parameterEDRule = new Dictionary<string, string[]>()
            {
                {mock.AKCC_MOCK_Parameter_Id_1048586, mock.AKCC_MOCK_Id_1048586},
                {mock.AKCC_MOCK_Parameter_Id_1048610, mock.AKCC_MOCK_Id_1048610},
                {mock.AKCC_MOCK_Parameter_Id_1056155, mock.AKCC_MOCK_Id_1056155},
                {mock.AKCC_MOCK_Parameter_Id_1056200, mock.AKCC_MOCK_Id_1056200},
                {mock.AKCC_MOCK_Parameter_Id_1056217, mock.AKCC_MOCK_Id_1056217},
                {mock.AKCC_MOCK_Parameter_Id_1056234, mock.AKCC_MOCK_Id_1056234}
            };

            // Loop to check the method GetParameterEDRule
            for (int i = 0; i < parameterValue_EDRule.Count; i++)
            {
                // ElementAt(i) enumerates the dictionary from the start on each call, so the key
                // and the value are read by two separate walks. They stay paired because the
                // dictionary is not changed inside the loop.
                mock.AKCC_MOCK_ParameterName = parameterValue_EDRule
                    .ElementAt(i)
                    .Key;
                mock.AKCC_MOCK_Value = parameterValue_EDRule
                    .ElementAt(i)
                    .Value;

                // param and WriteParameterCollection are the same for every id; only the name and
                // the value change. The rule array arrives through the out field.
                mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetParameterEDRule(mock.AKCC_MOCK_ParameterName,
                    mock.AKCC_MOCK_Value,
                    param,
                    WriteParameterCollection,
                    out mock.AKCC_MOCK_Rule);
                // Each of the six ids must return 1.
                Assert.AreEqual(1, mock.AKCC_MOCK_Result);
                // CollectionAssert.AreEqual compares element by element in order, so the rule
                // strings must match in count and sequence, not merely as a set.
                CollectionAssert.AreEqual(parameterEDRule[mock.AKCC_MOCK_ParameterName], mock.AKCC_MOCK_Rule);
            }

            // Using null
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetParameterEDRule(mock.AKCC_MOCK_Null_String,
                mock.AKCC_MOCK_Value,
                param,
                WriteParameterCollection,
                out mock.AKCC_MOCK_Rule);
            // A null name must return 0. The out rule is not compared for the failing cases.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Using empty String
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetParameterEDRule(mock.AKCC_MOCK_Empty_String,
                mock.AKCC_MOCK_Value,
                param,
                WriteParameterCollection,
                out mock.AKCC_MOCK_Rule);
            // An empty name is expected to give 0, the same as null.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Using alphabets
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetParameterEDRule(mock.AKCC_MOCK_Alphabetics,
                mock.AKCC_MOCK_Value,
                param,
                WriteParameterCollection,
                out mock.AKCC_MOCK_Rule);
            // A purely alphabetic name is also expected to give 0.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            //Null
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection_null);

            // After the manager is given mParameterCollection_null, even a lookup by
            // AKCC_MOCK_Description is expected to return 0. This call changes the manager's held
            // collection, so any later call on it in this method sees that collection.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetParameterEDRule(mock.AKCC_MOCK_Description,
               mock.AKCC_MOCK_Value,
               param,
               WriteParameterCollection,
               out mock.AKCC_MOCK_Rule);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        #endregion AKCC Library - GetParameterEDRule Method TestCases

        #region AKCC Library - GetEnumVisibilityRule Method TestCases

        /// <summary>
        /// This is the test method GetEnumVisibilityRule
        /// </summary> 
        [TestMethod]
        public void GetEnumVisibilityRuleTest()
        {
            // A new default Parameter is passed to every GetEnumVisibilityRule call in this test.
            Parameter p = new Parameter();
            nDa.SetName0(mock.AKCC_MOCK_mName0);
            nDa.SetName1(mock.AKCC_MOCK_mName1);
            nDa.SetName2(mock.AKCC_MOCK_mName2);

            // Same preparation order as in the ED-rule test, followed by handing the manager
            // mParameterCollection.
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            // Initializes an instance of DAMgrTest class
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0,
                    mock.AKCC_MOCK_mName1,
                    mock.AKCC_MOCK_mName2,
                    mock.AKCC_MOCK_mName3,
                    mock.AKCC_MOCK_mName4,
                    mock.AKCC_MOCK_mName5,
                    nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            // Calling SetParameterCollection method inside GetEnumVisibilityRuleTest
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection);

            // Loop to get the string parameter name and double parameter value
            for (int i = 0; i < mock.AKCC_MOCK_QuicksettingValueCollection.Count; i++)
            {
                // Only the result of the call after the loop is asserted. The loop first runs
                // every name/value pair of the quick-setting collection through the manager.
                mock.AKCC_MOCK_ParameterName = mock.AKCC_MOCK_QuicksettingValueCollection
                    .ElementAt(i)
                    .Key;
                mock.AKCC_MOCK_Value = mock.AKCC_MOCK_QuicksettingValueCollection
                    .ElementAt(i)
                    .Value;

                mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetEnumVisibilityRule(mock.AKCC_MOCK_ParameterName,
                    mock.AKCC_MOCK_Value,
                    p,
                    mock.AKCC_MOCK_QuicksettingValueCollection,
                    out mock.AKCC_MOCK_Rule);
            }
            // This call runs after the loop, so AKCC_MOCK_Value still holds the value of the last
            // pair the loop read. With that value and the same collection, id 1054083 must give 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetEnumVisibilityRule(mock.AKCC_MOCK_Parameter_Id_1054083,
                mock.AKCC_MOCK_Value,
                p,
                mock.AKCC_MOCK_QuicksettingValueCollection,
                out mock.AKCC_MOCK_Rule);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // Using null
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetEnumVisibilityRule(mock.AKCC_MOCK_Null_String,
                mock.AKCC_MOCK_Value,
                p,
                mock.AKCC_MOCK_QuicksettingValueCollection,
                out mock.AKCC_MOCK_Rule);
            // Null, empty and alphabetic names each give 0 here, matching the ED-rule test.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Using empty String
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetEnumVisibilityRule(mock.AKCC_MOCK_Empty_String,
                mock.AKCC_MOCK_Value,
                p,
                mock.AKCC_MOCK_QuicksettingValueCollection,
                out mock.AKCC_MOCK_Rule);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Using alphabets
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetEnumVisibilityRule(mock.AKCC_MOCK_Alphabetics,
                mock.AKCC_MOCK_Value,
                p,
                mock.AKCC_MOCK_QuicksettingValueCollection,
                out mock.AKCC_MOCK_Rule);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            //Null
            objAKCCConfigurationMgr.SetParameterCollection(mParameterCollection_null);

            // The null-collection check repeats here: once the manager holds
            // mParameterCollection_null, the lookup is expected to return 0.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetEnumVisibilityRule(mock.AKCC_MOCK_Description,
                mock.AKCC_MOCK_Value,
                p,
                mock.AKCC_MOCK_QuicksettingValueCollection,
                out mock.AKCC_MOCK_Rule);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        #endregion AKCC Library - GetEnumVisibilityRule Method TestCases

        #region AKCC Library - OpenCDFFile Method TestCases

        /// <summary>
        /// This is the test method OpenCDFFile
        /// </summary> 
        [TestMethod]
        public void OpenCDFFileTest()
        {
            //// Calling OpenCDFFile method inside OpenCDFFileTest
            // Passing Empty cdf file path
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_EmptyCdfFile, true);
            // This test calls OpenCDFFile without running the Init sequence first. With the second
            // argument true, the empty, cbk, numeric and alphanumeric-special paths each return
            // -806.
            Assert.AreEqual(-806, mock.AKCC_MOCK_Result);

            // Passing the path of a file with cbk extension
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_NotCdfFilePath, true);
            Assert.AreEqual(-806, mock.AKCC_MOCK_Result);

            // Passing a numeric cdf file path
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_NumericFilePath, true);
            Assert.AreEqual(-806, mock.AKCC_MOCK_Result);

            // Passing a null file path
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_NullPath, true);
            // Unlike the other paths, a null path returns 0 even with the flag true.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Passing a file path with alphanumeric and special characters
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_AlphaNumericSpecialCharPath, true);
            Assert.AreEqual(-806, mock.AKCC_MOCK_Result);

            //// Calling OpenCDFFile method inside OpenCDFFileTest
            // Passing an empty cdf file path
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_EmptyCdfFile, false);
            // With the flag false, every path returns 0, including the special-character one not
            // tried above. For these inputs, the flag alone decides whether -806 can occur.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Passing the path of a file with cbk extension
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_NotCdfFilePath, false);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Passing the path file with special characters
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_SpecialCharacterFilePath, false);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Passing a numeric cdf file path
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_NumericFilePath, false);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Passing a null file path
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_NullPath, false);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Passing a file path with alphanumeric and special characters
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenCDFFile(mock.AKCC_MOCK_AlphaNumericSpecialCharPath, false);
            // The last false-flag case closes the set: six paths, each expected to give 0.
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        #endregion AKCC Library - OpenCDFFile Method TestCases

        #region AKCC Library - GetDepedentBitParameterKeys Method TestCases

        /// <summary>
        /// This is the test method GetDepedentBitParameterKeys
        /// </summary> 
        [TestMethod]
        public void GetDepedentBitParameterKeysTest()
        {
            // This call runs on the manager as the shared fields leave it, with no Init in this
            // test. It is expected to give 0, and the keys arrive through the out field.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.GetDepedentBitParameterKeys(param, out mock.AKCC_MOCK_ParameterKeys);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        #endregion AKCC Library - GetDepedentBitParameterKeys Method TestCases

        #region AKCC Library - Convertsettingfile Method TestCases


        /// <summary>
        /// This is the test method Convertsettingfile
        /// </summary>
        [TestMethod]
        public void ConvertsettingfileTest()
        {
            // An out argument needs no prior value; each Convertsettingfile call overwrites this
            // null.
            List<string> differences = null;
            // Arguments six and seven repeat mName2 and mName3 from positions three and four. Both
            // ref collections are the same variable, so a reassignment inside the method through
            // one ref is seen through the other.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                ref mParameterCollection,
                ref mParameterCollection,
                out differences);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // An empty collection as the first ref and a full one as the second must still return
            // 1. The next call swaps them.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                ref mParameterCollection_empty,
                ref mParameterCollection,
                out differences);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                ref mParameterCollection,
                ref mParameterCollection_empty,
                out differences);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            //Total Drive Support
            pc.Init();
            // Re-initialises nDa and then the manager with the multi-coil names and
            // ModifiedCN_Multicoil, so the configuration created next follows that variant.
            nDa.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1_Multicoil,
                mock.AKCC_MOCK_mName2_Multicoil,
                mock.AKCC_MOCK_ModifiedCN_Multicoil,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1_Multicoil,
                mock.AKCC_MOCK_mName2_Multicoil,
                mock.AKCC_MOCK_ModifiedCN_Multicoil,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            // mDeviceMgr is initialised again before each CreateNewConfiguration call in this
            // test.
            mDeviceMgr.Init();

            // Writes a new collection into mParameterCollection through out, replacing what it
            // held. The mock's m_ParameterCollection is passed by ref, so the call may update it
            // as well.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);

            // The second multi-coil round differs from the first only in ModifiedCN_multiCoil_UI,
            // so the two created collections differ by that one argument.
            nDa.Init(mock.AKCC_MOCK_mName0,
               mock.AKCC_MOCK_mName1_Multicoil,
               mock.AKCC_MOCK_mName2_Multicoil,
               mock.AKCC_MOCK_ModifiedCN_multiCoil_UI,
               mock.AKCC_MOCK_mName4,
               mock.AKCC_MOCK_mName5,
               nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0,
              mock.AKCC_MOCK_mName1_Multicoil,
               mock.AKCC_MOCK_mName2_Multicoil,
                mock.AKCC_MOCK_ModifiedCN_multiCoil_UI,
               mock.AKCC_MOCK_mName4,
               mock.AKCC_MOCK_mName5,
               nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            // Despite its name, mParameterCollection_empty now holds the collection this call
            // writes through out, and it keeps that collection for the later conversions.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection_empty, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);

            ////Comparing with Same Drive type but different firmware version.(mDriveORFirmware changes - Only one device connected via MyNest in the test environment.)
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                 mock.AKCC_MOCK_mName1_Multicoil,
                 mock.AKCC_MOCK_mName2_Multicoil,
                 mock.AKCC_MOCK_ModifiedCN_Multicoil,
                 mock.AKCC_MOCK_mName4,
                 mock.AKCC_MOCK_mName2_Multicoil,
                 mock.AKCC_MOCK_ModifiedCN_multiCoil_UI,
                 ref mParameterCollection,
                 ref mParameterCollection_empty,
                 out differences);

            // The conversion between the two multi-coil collections is expected to give 1.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // mParameterCollection_null as the source and the created collection as the target are
            // still expected to give 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                  mock.AKCC_MOCK_mName1,
                  mock.AKCC_MOCK_mName2,
                  mock.AKCC_MOCK_mName3,
                  mock.AKCC_MOCK_mName4,
                  mock.AKCC_MOCK_mName2,
                  mock.AKCC_MOCK_mName3,
                  ref mParameterCollection_null,
                  ref mParameterCollection_empty,
                  out differences);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // Returns to the original names. mParameterCollection is rebuilt below, so the Value
            // changes that follow act on that new collection.
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1,
                mock.AKCC_MOCK_mName2,
                mock.AKCC_MOCK_mName3,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            mDeviceMgr.Init();

            // Creates a fresh configuration for the original names into mParameterCollection.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);


            //Test case for order of Parameters
            mParameterCollection.TryGetValue("Id_1048586", out mock.AKCC_MOCK_objIParameter);
            // The result of TryGetValue is not checked; the test relies on "Id_1048586" being
            // present in the configuration just created.
            mock.AKCC_MOCK_objIParameter.Value = 11;
            // The value fetched above, now with Value 11, is added under two further keys. The
            // next conversion therefore runs with extra target entries whose keys differ from the
            // one they were read under.
            mParameterCollection_empty.Add("Id_1056110", mock.AKCC_MOCK_objIParameter);
            mParameterCollection_empty.Add("Id_1056773", mock.AKCC_MOCK_objIParameter);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                     mock.AKCC_MOCK_mName1,
                     mock.AKCC_MOCK_mName2,
                     mock.AKCC_MOCK_mName3,
                     mock.AKCC_MOCK_mName4,
                     mock.AKCC_MOCK_mName2,
                     mock.AKCC_MOCK_mName3,
                     ref mParameterCollection,
                     ref mParameterCollection_empty,
                     out differences);
            // With those added entries, the conversion must still return 1.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // mParameterCollection_null as the source gives 1 as well.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                      mock.AKCC_MOCK_mName1,
                      mock.AKCC_MOCK_mName2,
                      mock.AKCC_MOCK_mName3,
                      mock.AKCC_MOCK_mName4,
                      mock.AKCC_MOCK_mName2,
                      mock.AKCC_MOCK_mName3,
                      ref mParameterCollection_null,
                      ref mParameterCollection_empty,
                      out differences);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // This repeats the check with mParameterCollection_null as the target instead of the
            // source.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                   mock.AKCC_MOCK_mName1,
                   mock.AKCC_MOCK_mName2,
                   mock.AKCC_MOCK_mName3,
                   mock.AKCC_MOCK_mName4,
                   mock.AKCC_MOCK_mName2,
                   mock.AKCC_MOCK_mName3,
                   ref mParameterCollection,
                   ref mParameterCollection_null,
                   out differences);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // Sets Value to 10 on Id_1056200 in mParameterCollection. That collection is not
            // reassigned afterwards and is the target of the final conversion.
            mParameterCollection.TryGetValue("Id_1056200", out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_objIParameter.Value = 10;

            //Normal Drive
            pc.Init();
            // The third round initialises nDa and then the manager with the single-coil names.
            nDa.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1_SingleCoill,
                mock.AKCC_MOCK_mName2_SingleCoil,
                mock.AKCC_MOCK_ModifiedCN_SingleCoil,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0,
                mock.AKCC_MOCK_mName1_SingleCoill,
                mock.AKCC_MOCK_mName2_SingleCoil,
                mock.AKCC_MOCK_ModifiedCN_SingleCoil,
                mock.AKCC_MOCK_mName4,
                mock.AKCC_MOCK_mName5,
                nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            //Creating new configuration
            mDeviceMgr.Init();
            // Here CreateNewConfiguration writes into mParameterCollection_null. The final
            // conversion then gets that single-coil collection as its source, and
            // mParameterCollection, still holding 10 on Id_1056200, as its target.
            objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection_null, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);

            ////Comparing different drives(mDriveORFirmware changes - It will give error as only one device is connected via MyNest in the test environment.)
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.Convertsettingfile(mock.AKCC_MOCK_mName0,
                  mock.AKCC_MOCK_mName1,
                  mock.AKCC_MOCK_mName2,
                  mock.AKCC_MOCK_mName3,
                  mock.AKCC_MOCK_mName4,
                  mock.AKCC_MOCK_mName2,
                  mock.AKCC_MOCK_mName3,
                  ref mParameterCollection_null,
                  ref mParameterCollection,
                  out differences);
            // The conversion across these differing configurations is still expected to return 1.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        #endregion AKCC Library - Convertsettingfile Method TestCases

        #region AKCC Library - ReadCDFFileinRPC Method TestCases

        /// <summary>
        /// This test does not use the shared Init sequence. It constructs a separate manager around
        /// a Moq mock of IUSBMyK.
        /// </summary>
        [TestMethod]
        public void ReadCDFFileinRPCTest()
        {
            // A Moq mock is Loose by default, so a call that matches no setup returns the default
            // value, which is 0 for an int method.
            var mockUSBMyK = new Mock<IUSBMyK>();

            // Setting initialize parameter
            mockUSBMyK
                .Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>()))
                .Returns(1);

            // Setting Boolean method
            mockUSBMyK
                .Setup(o => o.IsOpen())
                .Returns(false);

            // Setting Read Function method
            mockUSBMyK
                .Setup(r => r.ReadCDFFileinRPC(ref mock.AKCC_MOCK_Path))
                .Returns(1);

            // Instantiating AKCC Library Constructor
            AKCCConfigurationMgr am = new AKCCConfigurationMgr(mockUSBMyK.Object);

            // Calling ReadCDFFileinRPC method inside ReadCDFFileinRPCTest
            mock.AKCC_MOCK_Result = am.ReadCDFFileinRPC(ref mock.AKCC_MOCK_Path);
            // The read was set up with ref mock.AKCC_MOCK_Path, and Moq matches a ref argument
            // against the value given at setup. Because the test passes the same field, the call
            // matches, and the expected 1 is the value that setup returns.
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }
        #endregion
    }
}
