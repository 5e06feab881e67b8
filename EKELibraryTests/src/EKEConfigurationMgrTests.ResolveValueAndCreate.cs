using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EKELibrary.Tests
{
    /// <summary>
    /// Description      : Provides EKE specific tests related to Configuration operations.
    ///                     
    /// </summary>
    public partial class EKEConfigurationMgrTests
    {
        /// <summary>
        /// Gets the resolved value.
        /// </summary>
        [TestMethod]
        public void ResolveValueTest()
        {
            //Positive Scenario - Checking Valve configuration error parameter value
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // pc.Init runs before nDa.Init because nDa.Init takes pc as an argument. Both run
            // after objEKEConfigurationMgr.Init, which was already handed nDa.
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // CreateNewConfiguration fills mParameterCollection through the ref argument. Every
            // TryGetValue below depends on it, so if this call fails, each lookup yields null.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // TryGetValue sets the out value to null when the key is missing, so the DoubleValue
            // assignment below would throw instead of failing an assertion.
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Valveconfigurationerror, out mock.EKE_MOCK_objIParameter);
            // The value 1111 is set before resolving, and this case expects result 1 with the text
            // "Off".
            mock.EKE_MOCK_objIParameter.DoubleValue = 1111;
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking Configuration error parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Configurationerror, out mock.EKE_MOCK_objIParameter);
            // DoubleValue is not assigned here, yet the expected outcome is the same "Off" with
            // result 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking Alm low superheat parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Alm_low_superheat, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_objIParameter.DoubleValue = 1111;
            // This case passes EKE_MOCK_Value_String as the input, not EKE_MOCK_InputValue, and
            // still expects "Off".
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_Value_String, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking SH control signal missing parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_SHcontrolsignalmissing, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking Low supply voltage parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Lowsupplyvoltage, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking DI1 unstable input parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_DI1unstableinput, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking Valve emergency speed too fast parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Valveemergencyspeedtoofast, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual("Off", mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking Ext_ref_configuration parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Extrefconfiguration, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            // A result of 0 means no mapping was applied, and the output is expected to equal the
            // input unchanged.
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_InputValue, mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking DI3 configuration parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_DI3configuration, out mock.EKE_MOCK_objIParameter);
            // Like the preceding case, this one expects a pass-through with result 0.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_InputValue, mock.EKE_MOCK_OutputValue);

            //Positive Scenario - Checking Driver reference configuration parameter value
            mock.EKE_MOCK_mParameterCollection.TryGetValue(mock.EKE_MOCK_Parameter_Driverreferenceconfiguration, out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_InputValue, mock.EKE_MOCK_OutputValue);

            //Negative Scenario - Assinging null to parameter & verifying the resolved parameter value
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveValue(null, mock.EKE_MOCK_InputValue, out mock.EKE_MOCK_OutputValue);
            // With a null parameter the result is 0, and the output is expected to equal
            // EKE_MOCK_mConfigName rather than the input value.
            Assert.AreEqual(0, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_mConfigName, mock.EKE_MOCK_OutputValue);
        }

        /// <summary>
        /// Creates the new configuration.
        /// </summary>
        [TestMethod]
        public void CreateNewConfigurationTest()
        {
            // The directory setup must happen before any CreateNewConfiguration call, so that the
            // path-based error codes below depend only on the argument passed.
            CreateDirectory();

            //Negative Scenario - Assigning null value to name0 & passing the parameters for creating the configuration
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // Each name check blanks exactly one name. The previous name is restored first, so
            // each -18 comes from a single invalid name.
            objEKEConfigurationMgr.SetName0(mock.EKE_MOCK_Null_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // A null name0 gives -18, the same code as an empty name0, so the two cases cannot be
            // told apart by result.
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Negative Scenario - Assigning empty value to name0 & passing the parameters for creating the configuration
            objEKEConfigurationMgr.SetName0(mock.EKE_MOCK_Empty_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Negative Scenario - Assigning null value to name1 & passing the parameters for creating the configuration
            objEKEConfigurationMgr.SetName0(mock.EKE_MOCK_mName0);
            // name0 is restored before name1 is blanked; otherwise this -18 could come from name0.
            objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_Null_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Negative Scenario - Assigning empty value to name1 & passing the parameters for creating the configuration
            objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_Empty_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Negative Scenario - Assigning null value to name2 & passing the parameters for creating the configuration
            objEKEConfigurationMgr.SetName1(mock.EKE_MOCK_mName1);
            // name1 is restored before name2 is blanked, keeping the failure isolated to name2.
            objEKEConfigurationMgr.SetName2(mock.EKE_MOCK_Null_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Negative Scenario - Assigning empty value to name2 & passing the parameters for creating the configuration
            objEKEConfigurationMgr.SetName2(mock.EKE_MOCK_Empty_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Negative Scenario - Passing null to path parameter for creating the configuration
            objEKEConfigurationMgr.SetName2(mock.EKE_MOCK_mName2);
            // name2 is restored here, so all names are valid again and the -4 below can only come
            // from the null path.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_Null_String, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-4, mock.EKE_MOCK_Result);

            //Negative Scenario - Passing empty value to path parameter for creating the configuration
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // An empty path gives -4, matching the null path.
            Assert.AreEqual(-4, mock.EKE_MOCK_Result);

            //Negative Scenario - Passing the incorrect directory path to create the configuration
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_WrongDirectory, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // A directory that does not fit the expected location gives -5, a different code from
            // a null or empty path.
            Assert.AreEqual(-5, mock.EKE_MOCK_Result);

            //Negative Scenario - Passing the config file path for creating the configuration
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_ParameterCollection, mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // Even with all names restored, this path yields -18, the same code used for invalid
            // names.
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);

            //Positive Scenario - Creating new configuration with the direcotry specified in the config file 
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // mParameterCollection is used here, not EKE_MOCK_ParameterCollection as in the
            // negative cases.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // ProductSpecificInfo is passed by ref and reused by every case, so it is cleared
            // after each success to keep the next case independent.
            mock.EKE_MOCK_ProductSpecificInfo.Clear();

            //Positive Scenario - Creating the configuration with the specified name2 in the dataaccess config file path
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_ProductSpecificInfo.Clear();

            //Positive Scenario - Creating the configuration with the specified name2 in the configuration config file path
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_C, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_C, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_C, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_C, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_ProductSpecificInfo.Clear();

            //Positive Scenario - Creating the configuration with the specified name2 in the configuration config file path
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D, mock.EKE_MOCK_mName5_D, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D, mock.EKE_MOCK_mName5_D, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_ProductSpecificInfo.Clear();

            //Negative Scenario - Passing wrong name0 in productconfig file
            objEKEConfigurationMgr.SetName0(mock.EKE_MOCK_Wrong_mName0);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-310, mock.EKE_MOCK_Result);

            //Positive Scenario - Creating the configuration with the CDF file format
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D, mock.EKE_MOCK_mName5_D, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D, mock.EKE_MOCK_mName5_D, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // The same _D names are used with a CDF file instead of the text file, and success is
            // expected as result 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_CDF_File, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }
    }
}
