/*
 * These MSTest cases drive one shared configuration manager through opening configuration files,
 * saving single parameters and adding checksums, and assert the integer code each call returns.
 * Before most scenarios, the manager and nDa are both initialized with the same six mock names and
 * shared collaborators. The manager also receives nDa itself, so the name sets passed to the two
 * objects (plain, _B, _C or _D) have to match. Results flow through shared mock fields: the
 * parameter collection that CreateNewConfiguration fills through its out argument, and the
 * product-specific info, which is cleared between scenarios. OpenConfiguration and AutoSave return
 * 1 for success and negative codes for failure, while AddCheckSumValue returns 1 or 0.
 */
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.IO;

namespace EKELibrary.Tests
{
    public partial class EKEConfigurationMgrTests
    {
        /// <summary>
        /// Open EKE Configuration file and its Integrity
        /// </summary>

        [TestMethod]
        public void AOpenConfigurationTest()
        {
            // This first block initializes only the manager, not nDa, and its negative cases run
            // before any CreateNewConfiguration call, so they test validation against whatever
            // state the shared mock fields start with.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
               , mock.EKE_MOCK_mName1
               , mock.EKE_MOCK_mName2
               , mock.EKE_MOCK_mName3
               , mock.EKE_MOCK_mName4
               , mock.EKE_MOCK_mName5
               , nL
               , pc
               , s
               , map
               , nDa
               , mock.EKE_MOCK_UserName
               , IPROJECTMGR);
            pc.Init();
            //Open
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_Null_String, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-4, mock.EKE_MOCK_Result); // File found error code
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_Empty_String, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-4, mock.EKE_MOCK_Result); // File found error code
            // A bad directory and a wrong file path both expect -11, not -4. A path string that is
            // present but unusable therefore gets past the null-or-empty check and fails on a
            // later one.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_InvalidDirectory_Open, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-11, mock.EKE_MOCK_Result); // Wrong extension Error code
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_WrongFilePath_open, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-11, mock.EKE_MOCK_Result); // Wrong extension Error code

            #region Empty xml file

            //Handled File Opening exception
            StreamWriter sw = File.CreateText(mock.EKE_MOCK_EmptyXmlFile_Open);
            // File.CreateText creates or truncates the file, so it has zero bytes. Close releases
            // that handle so the manager can then open the file itself.
            sw.Flush();
            sw.Close();
            // The empty file exists, so it passes the path checks. It then fails with -12 when its
            // content is read, which is why it is written out first.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_EmptyXmlFile_Open, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result); // File opening error code
            #endregion

            // With a valid path, a null collection and an empty collection passed by ref both give
            // -18. Separate mock fields are used for them, so the shared mParameterCollection
            // stays unchanged for the calls that follow.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath, ref mock.EKE_MOCK_mParameterCollection_Null, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath, ref mock.EKE_MOCK_ParameterCollection_Empty, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-18, mock.EKE_MOCK_Result);



            
            // The manager is re-initialized, and this time nDa gets the same six names and
            // collaborators plus objHelpMgr. Here the manager's Init runs before nDa's, but
            // AAutoSaveTest starts with the reverse order.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
            , mock.EKE_MOCK_mName1
            , mock.EKE_MOCK_mName2
            , mock.EKE_MOCK_mName3
            , mock.EKE_MOCK_mName4
            , mock.EKE_MOCK_mName5
            , nL
            , pc
            , s
            , map
            , nDa
            , mock.EKE_MOCK_UserName
            , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1
           , mock.EKE_MOCK_mName2
           , mock.EKE_MOCK_mName3
           , mock.EKE_MOCK_mName4
           , mock.EKE_MOCK_mName5
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            #region Config Validation
            // CreateNewConfiguration assigns the shared mParameterCollection through its out
            // parameter and takes ProductSpecificInfo by ref. The OpenConfiguration calls below
            // then pass that same collection by ref.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);

            // Without Config Integrity and CRC
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            // On the plain config path the open now returns 1 once the collection has been filled.
            // Compare the -18 that the same path gave for a null or empty collection.
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // Success

            //With Config Integrity 
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_ModifiedConfigFile, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // Success          
            // ProductSpecificInfo is cleared so entries from this scenario are not carried into
            // the next CreateNewConfiguration, which receives the same object by ref.
            mock.EKE_MOCK_ProductSpecificInfo.Clear();
            #endregion //Config Validation End

            #region I/P Validation

            // The _B set changes only the second and fourth names (mName1_B and mName3_B) and
            // keeps the other four. nDa below receives the identical set.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
   , mock.EKE_MOCK_mName1_B
   , mock.EKE_MOCK_mName2
   , mock.EKE_MOCK_mName3_B
   , mock.EKE_MOCK_mName4
   , mock.EKE_MOCK_mName5
   , nL
   , pc
   , s
   , map
   , nDa
   , mock.EKE_MOCK_UserName
   , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_B
           , mock.EKE_MOCK_mName2
           , mock.EKE_MOCK_mName3_B
           , mock.EKE_MOCK_mName4
           , mock.EKE_MOCK_mName5
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // Success is asserted against the _B config path, which matches the _B names just
            // passed to both Init calls.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath_B, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // Success  
            mock.EKE_MOCK_ProductSpecificInfo.Clear();


            // The _C set also changes only the second and fourth names (mName1_C and mName3_C).
            // Its config path is opened again at the end of this test under different conditions.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
         , mock.EKE_MOCK_mName1_C
         , mock.EKE_MOCK_mName2
         , mock.EKE_MOCK_mName3_C
         , mock.EKE_MOCK_mName4
         , mock.EKE_MOCK_mName5
         , nL
         , pc
         , s
         , map
         , nDa
         , mock.EKE_MOCK_UserName
         , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_C
           , mock.EKE_MOCK_mName2
           , mock.EKE_MOCK_mName3_C
           , mock.EKE_MOCK_mName4
           , mock.EKE_MOCK_mName5
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // This open of the _C path returns 1. The same call at the end of the test expects
            // -17, once nDa has been set up differently.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath_C, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // Success  
            mock.EKE_MOCK_ProductSpecificInfo.Clear();


            // The _D set replaces every name except mName0, using mName1_D through mName5_D, for
            // both the manager and nDa.
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
         , mock.EKE_MOCK_mName1_D
         , mock.EKE_MOCK_mName2_D
         , mock.EKE_MOCK_mName3_D
         , mock.EKE_MOCK_mName4_D
         , mock.EKE_MOCK_mName5_D
         , nL
         , pc
         , s
         , map
         , nDa
         , mock.EKE_MOCK_UserName
         , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_D
           , mock.EKE_MOCK_mName2_D
           , mock.EKE_MOCK_mName3_D
           , mock.EKE_MOCK_mName4_D
           , mock.EKE_MOCK_mName5_D
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath_D, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // Success  
            mock.EKE_MOCK_ProductSpecificInfo.Clear();

            #endregion

            //wrong configiling location
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
          , mock.EKE_MOCK_mName1_C
          , mock.EKE_MOCK_mName2
          , mock.EKE_MOCK_mName3_C
          , mock.EKE_MOCK_mName4
          , mock.EKE_MOCK_mName5
          , nL
          , pc
          , s
          , map
          , nDa
          , mock.EKE_MOCK_UserName
          , IPROJECTMGR);

            // Only nDa is re-initialized, with pc_Null in place of pc, and no new configuration is
            // created. Opening the same _C path that returned 1 above now returns -17, so the
            // result comes from nDa's inputs and not from the file.
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_C
           , mock.EKE_MOCK_mName2
           , mock.EKE_MOCK_mName3_C
           , mock.EKE_MOCK_mName4
           , mock.EKE_MOCK_mName5
           , nL
            , pc_Null
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.OpenConfiguration(mock.EKE_MOCK_mConfigFilePath_C, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description, mock.EKE_MOCK_ProductSpecificInfo);
            Assert.AreEqual(-17, mock.EKE_MOCK_Result);

        }

        /// <summary>
        /// AutoSave EKE configuration file with new parameter value
        /// </summary>
        [TestMethod]
        public void AAutoSaveTest()
        {
            CreateDirectory();
            #region Initialization
            pc.Init();
            #endregion
            // File Open
            nDa.Init(mock.EKE_MOCK_mName0
            , mock.EKE_MOCK_mName1
            , mock.EKE_MOCK_mName2
            , mock.EKE_MOCK_mName3
            , mock.EKE_MOCK_mName4
            , mock.EKE_MOCK_mName5
            , nL
            , pc
            , s
            , map
            , mock.EKE_MOCK_UserName
            , objHelpMgr
            , IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
               , mock.EKE_MOCK_mName1
               , mock.EKE_MOCK_mName2
               , mock.EKE_MOCK_mName3
               , mock.EKE_MOCK_mName4
               , mock.EKE_MOCK_mName5
               , nL
               , pc
               , s
               , map
               , nDa
               , mock.EKE_MOCK_UserName
               , IPROJECTMGR);

            // The next four calls pair a null or empty parameter name with a valid value, and a
            // valid name with a null or empty value. All expect the same -12, so the code does not
            // say which argument was missing.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Null_String, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result); // Parameter and value null check error code

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result); // Parameter and value null check error code

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Valveconfigurationerror, mock.EKE_MOCK_Null_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result); // Parameter and value null check error code

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Valveconfigurationerror, mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result); // Parameter and value null check error code
            // SetDeviceKey is then given a series of locations: an empty string, a wrong
            // directory, a wrong XML path and an empty XML file. AutoSave returns -12 for each
            // one, as it does for the bad arguments above.
            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_Empty_String);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Configurationerror, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result); // File Location Null Check error code

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_WrongDirectory);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Configurationerror, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_WrongFilePath_Xml);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Alm_low_superheat, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_EmptyXmlFile_AutoSave);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Alm_low_superheat, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-12, mock.EKE_MOCK_Result);
            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_mConfigFilePath);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_DI3configuration, mock.EKE_MOCK_Value_String);
            // Even the real config path returns -12 at this point. At 311 the same parameter and
            // value return 1, after re-initialization, CreateNewConfiguration and
            // SetParameterCollection, so that setup is what turns -12 into 1.
            Assert.AreEqual(-12, mock.EKE_MOCK_Result);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5
               , nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // The config file path itself is passed to CreateNewConfiguration. The resulting
            // collection is then handed to the manager explicitly through SetParameterCollection
            // before the save.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection
                , mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_DI3configuration, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // With the device key switched to ModifiedSetXml, a save of a different parameter
            // still returns 1.
            objEKEConfigurationMgr.SetDeviceKey(mock.EKE_MOCK_ModifiedSetXml);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Driverreferenceconfiguration, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            // An unknown parameter name returns -17, not the -12 of the input and location checks,
            // so a failed name lookup has its own code.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_WrongParameterName, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(-17, mock.EKE_MOCK_Result);

            #region I/P Validation
            // ProductSpecificInfo is cleared so the _B scenario's CreateNewConfiguration starts
            // with no entries left over from the earlier saves.
            mock.EKE_MOCK_ProductSpecificInfo.Clear();
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
               , mock.EKE_MOCK_mName1_B
               , mock.EKE_MOCK_mName2
               , mock.EKE_MOCK_mName3_B
               , mock.EKE_MOCK_mName4
               , mock.EKE_MOCK_mName5
               , nL
               , pc
               , s
               , map
               , nDa
               , mock.EKE_MOCK_UserName
               , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_B
           , mock.EKE_MOCK_mName2
           , mock.EKE_MOCK_mName3_B
           , mock.EKE_MOCK_mName4
           , mock.EKE_MOCK_mName5
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            // The _B and _C scenarios pass their own config paths to CreateNewConfiguration,
            // unlike the open test, which passes TxtFile. AutoSave then runs with no SetDeviceKey
            // or SetParameterCollection call in between.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath_B, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_Sensorsupplyoverload, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            mock.EKE_MOCK_ProductSpecificInfo.Clear();
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
         , mock.EKE_MOCK_mName1_C
         , mock.EKE_MOCK_mName2
         , mock.EKE_MOCK_mName3_C
         , mock.EKE_MOCK_mName4
         , mock.EKE_MOCK_mName5
         , nL
         , pc
         , s
         , map
         , nDa
         , mock.EKE_MOCK_UserName
         , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_C
           , mock.EKE_MOCK_mName2
           , mock.EKE_MOCK_mName3_C
           , mock.EKE_MOCK_mName4
           , mock.EKE_MOCK_mName5
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            // The _C config path is passed here, and the save of DI1unstableinput is expected to
            // return 1 straight after creation.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath_C, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_DI1unstableinput, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_ProductSpecificInfo.Clear();


            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0
         , mock.EKE_MOCK_mName1_D
         , mock.EKE_MOCK_mName2_D
         , mock.EKE_MOCK_mName3_D
         , mock.EKE_MOCK_mName4_D
         , mock.EKE_MOCK_mName5_D
         , nL
         , pc
         , s
         , map
         , nDa
         , mock.EKE_MOCK_UserName
         , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0
           , mock.EKE_MOCK_mName1_D
           , mock.EKE_MOCK_mName2_D
           , mock.EKE_MOCK_mName3_D
           , mock.EKE_MOCK_mName4_D
           , mock.EKE_MOCK_mName5_D
           , nL
           , pc
           , s
           , map
           , mock.EKE_MOCK_UserName
           , objHelpMgr
            , IPROJECTMGR);
            // The _D scenario passes TxtFile to CreateNewConfiguration, as the open test does, and
            // still expects the save to return 1.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_TxtFile, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AutoSave(mock.EKE_MOCK_Parameter_SHcontrolsignalmissing, mock.EKE_MOCK_Value_String);
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            #endregion
        }

        /// <summary>
        /// Get And Update Check Sum Value from EKE XML file
        /// </summary>
        [TestMethod]
        public void AddCheckSumValueTest()
        {
            // No Init or CreateNewConfiguration runs in this method, so the success cases depend
            // on the state of the shared manager and of the _D config file when the test runs.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_mConfigFilePath_D);
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // success
            // Failure here is 0, not a negative code as with OpenConfiguration and AutoSave, so a
            // check for values below zero would not catch it.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_Empty_String);
            Assert.AreEqual(0, mock.EKE_MOCK_Result); // File found error code
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_Null_String);
            Assert.AreEqual(0, mock.EKE_MOCK_Result); // File found error code
            // ModifiedConfigFile, which OpenConfiguration also opened with 1, gets a checksum
            // added successfully.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_ModifiedConfigFile);
            Assert.AreEqual(1, mock.EKE_MOCK_Result); // success
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_WrongFilePath);
            Assert.AreEqual(0, mock.EKE_MOCK_Result); // File location error code
            // A path of special characters, a numeric path and an empty XML file also expect 0,
            // the same code as a null, empty or wrong path.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_SpecialCharacterFilePath);
            Assert.AreEqual(0, mock.EKE_MOCK_Result); // File location error code
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_NumericFilePath);
            Assert.AreEqual(0, mock.EKE_MOCK_Result); // File location error code
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.AddCheckSumValue(mock.EKE_MOCK_EmptyXml_AddCheckSum);
            Assert.AreEqual(0, mock.EKE_MOCK_Result); // File location error code
        }

    }
}
