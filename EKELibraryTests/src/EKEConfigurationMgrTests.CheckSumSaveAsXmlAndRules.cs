/*
 * Exercises checksum saving and calculation, XML saving, rule lookup and product-info selection on
 * the configuration manager by feeding each method good, wrong, empty and null inputs and
 * asserting the status it returns. The checksum methods are called by name through obj.Invoke,
 * while the save, rule and product-info methods are called directly on objEKEConfigurationMgr.
 * Every step writes its status into the shared mock.EKE_MOCK_Result field and asserts it at once,
 * so each assertion sees only the call just before it. Several tests re-run Init on the manager
 * and on nDa between steps, and later cases depend on the state those calls leave behind.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Linq;


namespace EKELibrary.Tests
{
    public partial class EKEConfigurationMgrTests
    {
        /// <summary>
        /// Expects SaveCheckSumValue to return 1 for a modified file, the _D configuration path and
        /// a file with its checksum removed, and 0 for empty or null arguments and for the
        /// empty-XML checksum file after re-initialisation.
        /// </summary>
        [TestMethod]
        public void SaveCheckSumValueTest()
        {
            // The return passes through Convert.ToInt32, so a boolean or numeric result both
            // compare as 1 or 0 against the integer literals; a wrong checksum paired with the
            // modified file still yields 1.
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_CheckSumValueWrong, mock.EKE_MOCK_ModifiedConfigFile));
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // Empty strings for both the checksum and the path are expected to give 0.
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            // Null for both arguments is expected to give the same 0 as the empty case.
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_Null_String, mock.EKE_MOCK_Null_String));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            // With the _D path, both the correct checksum here and the wrong one in the next step
            // return 1, so this status does not depend on whether the checksum matches.
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_CheckSumValueCorrect, mock.EKE_MOCK_mConfigFilePath_D));
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_CheckSumValueWrong, mock.EKE_MOCK_mConfigFilePath_D));
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // A file whose checksum was removed is also expected to return 1.
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_CheckSumValueWrong, mock.EKE_MOCK_RemovedChecksum));
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // Re-initialises the manager with the _D names before the final case, so the last save
            // runs against that state rather than whatever earlier steps or tests left; saving the
            // correct checksum to the empty-XML checksum file is then expected to return 0.
            obj.Invoke("Init", mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D,
     mock.EKE_MOCK_mName5_D, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("SaveCheckSumValue", mock.EKE_MOCK_CheckSumValueCorrect, mock.EKE_MOCK_EmptyXmlFile_Checksum));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
        }
        /// <summary>
        /// CalculateCheckSumValue returns 1 when the data and the correct checksum are given
        /// together, and 0 when both arguments are null or both are empty.
        /// </summary>
        [TestMethod]
        public void CalculateCheckSumValueTest()
        {
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("CalculateCheckSumValue", mock.EKE_MOCK_DatatoCalculate, mock.EKE_MOCK_CheckSumValueCorrect));
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("CalculateCheckSumValue", mock.EKE_MOCK_Null_String, mock.EKE_MOCK_Null_String));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("CalculateCheckSumValue", mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// getDataTocalulate returns 1 for the _D configuration path even with an empty second
        /// argument, while null or empty values for both arguments give 0.
        /// </summary>
        [TestMethod]
        public void getDataTocalulateTest()
        {
            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("getDataTocalulate", mock.EKE_MOCK_mConfigFilePath_D, mock.EKE_MOCK_Empty_String));
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("getDataTocalulate", mock.EKE_MOCK_Null_String, mock.EKE_MOCK_Null_String));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = Convert.ToInt32(obj.Invoke("getDataTocalulate", mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String));
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// The test runner skips this test while the Ignore attribute is present.
        /// </summary>
        [Ignore]
        [TestMethod]
        public void AASaveConfigurationAsXMLTest()
        {
            // The manager is initialised with the plain names before the null and empty collection
            // checks, and both of those saves are expected to return -310.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
     mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection_Null, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(-310, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_ParameterCollection_Empty, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(-310, mock.EKE_MOCK_Result);

            // nDa receives the plain names, pc.Init is called, and nDa is initialised and then
            // handed to the manager's Init, so both share the same names before the configuration
            // is opened.
            nDa.SetName0(mock.EKE_MOCK_mName0);
            nDa.SetName1(mock.EKE_MOCK_mName1);
            nDa.SetName2(mock.EKE_MOCK_mName2);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // OpenConfiguration fills mock.EKE_MOCK_mParameterCollection by ref and the
            // description by out; every save below reuses that collection and description, so this
            // call must come first.
            objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_Product_Info_1A);
            // Saving the opened collection to ConfigFile_1A in edit mode is expected to return 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1A, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // A null or empty target path returns -305, a code distinct from the -310 given for a
            // null or empty collection.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_Null_String, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(-305, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(-305, mock.EKE_MOCK_Result);

            // A wrong file path returns 0 rather than a negative code.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_WrongFilePath, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            // A null version number still saves and returns 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1A, mock.EKE_MOCK_Description, mock.EKE_MOCK_Null_String,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // Re-initialising nDa and the manager with empty first and second names makes the next
            // save return -310, the same code as for a null or empty collection.
            nDa.Init(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
                mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1A, mock.EKE_MOCK_Description, mock.EKE_MOCK_Version_No,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(-310, mock.EKE_MOCK_Result);

            // For each of the B, C and D variants the manager and nDa are re-initialised with that
            // variant's names and pc.Init is called, then CreateNewConfiguration produces a fresh
            // collection through its out parameter, which is saved with a null version and
            // expected to return 1.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4,
                mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath_B, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_Product_Info_1B);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1B, mock.EKE_MOCK_Description, mock.EKE_MOCK_Null_String,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_C, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_C, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_C, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_C, mock.EKE_MOCK_mName4,
                mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath_C, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_Product_Info_1C);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1C, mock.EKE_MOCK_Description, mock.EKE_MOCK_Null_String,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D,
            mock.EKE_MOCK_mName5_D, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D,
                mock.EKE_MOCK_mName5_D, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // In the D case the collection created for ConfigFile_1D is then passed by ref to
            // OpenConfiguration for mConfigFilePath_D, so the save to CreateXmlFile uses whatever
            // that call leaves in it.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1D, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath_D, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.SaveConfigurationAsXML(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_CreateXmlFile, mock.EKE_MOCK_Description, mock.EKE_MOCK_Null_String,
            Dorrevia.Framework.FunctionMode.EditMode);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }
        /// <summary>
        /// Expects GetParameterEDRule to return 1 and a specific rule array for five parameters, 1
        /// for the valve parameter, and 0 for the main switch, for null or empty names and for the
        /// comm name.
        /// </summary>
        [TestMethod]
        public void GetParameterEDRuleTest()
        {
            // A single fresh Parameter instance is passed to every call below.
            Dorrevia.Framework.Parameter parameter = new Dorrevia.Framework.Parameter();

            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // CreateNewConfiguration here receives the user name as its first argument, and its
            // out collection replaces the shared one.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_UserName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_ConfigFile_1A, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);

            // Maps each parameter name to the value, 0.0F or 1.0F, that is handed to
            // GetParameterEDRule for it.
            var values = new Dictionary<string, float>
    {
        {mock.EKE_MOCK_Parameter_Par_ShRef_Mode,0.0F },
        {mock.EKE_MOCK_Parameter_Par_Mapping_AI4_AB   ,0.0F },
        {mock.EKE_MOCK_Parameter_Par_EKE_1V_Variant,1.0F },
        {mock.EKE_MOCK_Parameter_Par_Startup_Mode,1.0F },
        {mock.EKE_MOCK_Parameter_Par_Mapping_AI4_C   ,1.0F }

    };

            // Holds the rule array each parameter should yield for its value in values; its keys
            // must match those in values, since the loop looks them up by name and a missing key
            // would throw KeyNotFoundException.
            var expected = new Dictionary<string, string[]>
        {
        {mock.EKE_MOCK_Parameter_Par_ShRef_Mode,mock.EKE_MOCK_Par_ShRef_Mode },
        {mock.EKE_MOCK_Parameter_Par_Mapping_AI4_AB,mock.EKE_MOCK_Par_Mapping_AI4_AB},
        {mock.EKE_MOCK_Parameter_Par_EKE_1V_Variant,mock.EKE_MOCK_Par_EKE_1V_Variant},
        {mock.EKE_MOCK_Parameter_Par_Startup_Mode ,mock.EKE_MOCK_Par_Startup_Mode},
        {mock.EKE_MOCK_Parameter_Par_Mapping_AI4_C ,mock.EKE_MOCK_Par_Mapping_AI4_C}

    };

            // ElementAt(i) enumerates the dictionary up to index i on each pass; because the
            // expected rule is fetched by key, the match does not depend on the order the entries
            // come out in.
            for (int i = 0; i < values.Count; ++i)
            {
                mock.EKE_MOCK_ParameterName = values.ElementAt(i).Key;
                mock.EKE_MOCK_value = values.ElementAt(i).Value;
                // The rule comes back through the out argument into mock.EKE_MOCK_Rule, and
                // CollectionAssert.AreEqual then compares it element by element, in order, with
                // the expected array.
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_ParameterName, mock.EKE_MOCK_value, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
                Assert.AreEqual(1, mock.EKE_MOCK_Result);
                CollectionAssert.AreEqual(expected[mock.EKE_MOCK_ParameterName], mock.EKE_MOCK_Rule);
            }

            // After the loop mock.EKE_MOCK_value still holds the value set in the last pass; the
            // main switch returns 0 with it and again with 0.0F, so the value does not change that
            // result.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_Parameter_Par_main_switch, mock.EKE_MOCK_value, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_Parameter_Par_main_switch, 0.0F, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            // The valve parameter returns 1 with the same leftover value; its rule output is not
            // checked.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_Parameter_Valveemergencyspeedtoofast, mock.EKE_MOCK_value, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // A null name, an empty name and the comm name each return 0.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_Null_String, mock.EKE_MOCK_value, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_value, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_commName, mock.EKE_MOCK_value, parameter, mock.EKE_MOCK_WriteParameterCollection, out mock.EKE_MOCK_Rule);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);

        }
        /// <summary>
        /// Each SetDeviceKey call selects what GetProductSpecificInfoFromParameters returns: the 1A
        /// to 1D checksum keys map to the 1A to 1D info arrays, "Data" with a matching parameter
        /// gives the online 1A info, and empty or null keys give the empty info.
        /// </summary>
        [TestMethod]
        public void GetProductSpecificInfoFromParametersTest()
        {
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
    mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4,
            mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_EKE1A_CheckSum);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Specific_Info_1A);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_EKE1B_CheckSum);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Specific_Info_1B);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_EKE1C_CheckSum);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Specific_Info_1C);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_EKE1D_CheckSum);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Specific_Info_1D);

            // For the "Data" key, a parameter is added under that same key and the collection is
            // handed over through SetParameterCollection before the lookup, so the manager holds
            // an entry under the device key when GetProductSpecificInfoFromParameters runs.
            objEKEConfigurationMgr.SetDeviceKey("Data");
            mock.EKE_MOCK_mParameterCollection.Add("Data", mock.EKE_MOCK_objIParameter);
            objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Specific_Info_Online_1A);

            // The collection with the "Data" entry stays installed, so the empty-key and null-key
            // cases run with it in place; both expect Product_Info_Empty.
            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_Empty_String);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Info_Empty);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_Null_String);
            mock.EKE_MOCK_ProductSpecificInfo = objEKEConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKE_MOCK_ProductSpecificInfo, mock.EKE_MOCK_Product_Info_Empty);
        }
    }
}
