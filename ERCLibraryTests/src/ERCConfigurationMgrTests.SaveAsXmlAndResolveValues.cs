/*
 * Exercises ERCConfigurationMgr's XML saving, collection retrieval and value resolution with
 * MSTest methods that share the manager, the mock data holder and the helper objects held as
 * fields of this partial class. Each scenario follows one sequence: the manager's Init with six
 * name strings and the helpers, pc.Init and nDa.Init with the same six names, then
 * CreateNewConfiguration, which returns a parameter collection through an out argument that later
 * calls take as input. Most switches to another set of names are preceded by UnInit on the
 * manager. Outcomes are read from integer return codes: 1 or 0 on the paths expected to succeed,
 * negative codes where input is rejected.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using ERCLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Core;
using Dorrevia.Utility;
using System.Diagnostics.CodeAnalysis;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        /// <summary>
        /// Runs the save cases in sequence on one manager, so later cases depend on state left by
        /// earlier ones: cases 3 to 13 reuse the collection created just before case 3, and case 13
        /// blanks the first name with SetName0, which is why UnInit and a fresh Init follow it.
        /// </summary>
        [TestMethod()]
        public void BSaveConfigurationAsXMLTest()
        {
            /*
             * ERCConfigurationMgr.SaveConfigurationAsXML(ParameterCollection mParameterCollection, string tConfigurationFilePath,
             *                            string tDescription, string tVersionNo, FunctionMode objFunctionMode)
             * Input Parameter(tConfigurationFilePath)       :
             * valid values                                  : Valid ConfigName               
             *                                       
             * Equivalence class                             : 
             *                                          1    : Not Empty and Not NULL
             *                                          2    : Empty or NULL
             * 
             */


            // Case:1 mParameterCollection as Null
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, 
                mock.ERC_MOCK_mName5, nL, pc, s,map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // A null collection is passed right after Init, before any configuration has been
            // created in this method; the expected result is -18.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection_Null, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            //Case :2 ConfigFileFormat is txt format ,Content is Empty
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // ERC_MOCK_ParameterCollection has not been assigned by CreateNewConfiguration at this
            // point in the method, and the save is expected to fail with the same -18 as the null
            // collection.
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            // Clear empties the object the field refers to now; CreateNewConfiguration below then
            // assigns the field through its out argument, and the cases that follow save whatever
            // collection it produces.
            mock.ERC_MOCK_mParameterCollection.Clear();
            // The helpers are set up before the manager in this scenario, each with the same six
            // names the manager gets below.
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3,mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5,
                nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // The manager is initialised a second time with the same names so it takes the freshly
            // initialised helpers before a configuration is created.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, 
                mock.ERC_MOCK_mName4,mock.ERC_MOCK_mName5, nL, pc,s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // Builds the configuration saved by cases 3 to 13; it is created from the text-file
            // path, while the saves below write it under several other paths.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_TxtFile, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);

            //Case :3 ConfigFileFormat is .mcfx , Factory setting is not created from XLS
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_111A, mock.ERC_MOCK_Description,
                                                mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // With a populated collection and a non-empty path the save returns 1.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :4 ConfigFileFormat is EmptyXmlFile_SaveAs
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_EmptyXmlFile_SaveAs, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // Saving to a path other than the one the configuration was created from still returns
            // 1.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :4 ConfigFileFormat is txtFile_SaveAs
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_TxtFile_SaveAs, mock.ERC_MOCK_Description,
                                                                                mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // A text-file target gives the same 1, so the return code alone does not tell the
            // target formats apart.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :5 ConfigFileFormat is pdf ,Which is not supported
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_PdfFile, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(1,mock.ERC_MOCK_Result);

            //Case :6 ConfigFilePath is NULL
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_Null_String, mock.ERC_MOCK_Description, 
                mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // -305 is the result for a null path; the next case expects the same code for an empty
            // path, so both sit in the "Empty or NULL" class from the header.
            Assert.AreEqual(-305, mock.ERC_MOCK_Result);

            //Case :7 ConfigFilePath is Empty
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Description, 
                mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(-305, mock.ERC_MOCK_Result);

            //Case :9 tDescription is Null
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Null_String, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // Description and version number are not checked for the return code: cases 9 to 12
            // pass null or empty strings for each and still expect 1.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :10 tDescription is Empty
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :11 tVersionNo is Null
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, 
                mock.ERC_MOCK_Null_String, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :12 tVersionNo is Empty
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, 
                mock.ERC_MOCK_Empty_String, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :13 mName0 is Empty , ConfigFile Format is .MCFX
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_Empty_String);
            // SetName0 has just set the first name to an empty string; with that, the save is
            // refused with -310 even though the collection and the path are the ones that
            // succeeded above.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(-310, mock.ERC_MOCK_Result);

            // UnInit after case 13 keeps the empty first name from carrying into the 2xx scenario,
            // which starts with a new Init.
            objERCConfigurationMgr.UnInit();
            //Case :14 ConfigFileFormat is .mcfx ,Refrigeration Category - ERC 2xx
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, 
                mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s,  map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // Here the helpers are initialised after the manager, the reverse of the first
            // scenario; nDa still receives exactly the six names given to the manager.
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X,
                mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // This scenario writes its collection into ERC_MOCK_ParameterCollection rather than
            // ERC_MOCK_mParameterCollection and saves it back to the same 2xx path it was created
            // from.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // Called so the EET scenario starts from a new Init rather than the 2xx state.
            objERCConfigurationMgr.UnInit();

            //Case :15 ConfigFileFormat is .mcfx , String - EET and Parameter MainVoltage
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, 
                mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET,
                mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // Same create-then-save pattern with the EET names; the collection is saved to the EET
            // path it was created from and 1 is expected.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //Case :16 ConfigFileFormat is .mcfx , ERC112D and Access Set point
            mock.ERC_MOCK_ParameterCollection.Clear();
            // The product info is passed by ref to CreateNewConfiguration below, so clearing it
            // here means the call receives it empty; the 2xx collection was cleared on the line
            // above.
            mock.ERC_MOCK_ProductSpecificInfO_ERC112D.Clear();
            // Literal strings replace the mock names for the last five names, and the identical
            // strings go to nDa.Init so the manager and nDa agree.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, "ERC112D",
                "080G3413", "080G3413-CFF(Blue LED with Buzzer)", "9.33", "PV02", nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, "ERC112D", "080G3413", "080G3413-CFF(Blue LED with Buzzer)", "9.33",
                "PV02", nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFile_112D, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_ERC112D);
            // The ERC112D configuration must contain this key, since the next line uses the
            // retrieved parameter directly without checking the TryGetValue result.
            mock.ERC_MOCK_ParameterCollection.TryGetValue("Access Set point", out mock.ERC_MOCK_objIParameter);
            // 32767 is the value this case saves for the parameter; the test expects the save to
            // succeed with it.
            mock.ERC_MOCK_objIParameter.Value = 32767f;
            // Remove comes before Add so the key is free when the modified parameter goes back in
            // under the same name.
            mock.ERC_MOCK_ParameterCollection.Remove("Access Set point");
            mock.ERC_MOCK_ParameterCollection.Add("Access Set point", mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFile_112D, 
                mock.ERC_MOCK_Description, mock.ERC_MOCK_VersionNo, FunctionMode.WRITE_TO_PRODUCT);
            // Saved to the ERC112D path the configuration was created from.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            
        }

        /// <summary>
        /// Checks that GetParameterCollection returns contents equal to what CreateNewConfiguration
        /// handed back through its out argument, for the default, 2xx and EET name sets in turn.
        /// </summary>
        [TestMethod()]
        public void AGetParameterCollectionTest()
        {
            /*
            * ERCConfigurationMgr.GetParameterCollection()
            * 
            * 
            * Check whether the present parameter collection is returned
            * Equivalence class Valid ConfigFilePath 
            * 
            * 
            */

            //Case:1 Success
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, 
                mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // Helper setup follows the manager's Init, with the same six names passed to nDa.
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4,
               mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            mock.ERC_MOCK_ParameterCollection = objERCConfigurationMgr.GetParameterCollection(); 
            // CollectionAssert.AreEqual compares element by element in order, so both collections
            // need the same count and matching entries in the same sequence.
            CollectionAssert.AreEqual(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ParameterCollection);
            // UnInit before the next Init, as in the save test, so the 2xx names replace the
            // default ones.
            objERCConfigurationMgr.UnInit();

            //Case :2 ConfigFileFormat is .mcfx ,Refrigeration Category - ERC 2xx
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, 
                mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X,mock.ERC_MOCK_mName4_2X,
                mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            // The out collection and the manager's returned collection are compared again, now for
            // the 2xx names.
            mock.ERC_MOCK_ParameterCollection = objERCConfigurationMgr.GetParameterCollection(); 
            CollectionAssert.AreEqual(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ParameterCollection);
            objERCConfigurationMgr.UnInit();

            //Case :3 ConfigFileFormat is .mcfx , String - EET and Parameter MainVoltage
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, 
                mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET,mock.ERC_MOCK_mName4_EET,
                mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET,
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            // Same comparison for the EET names; no UnInit follows within this method.
            mock.ERC_MOCK_ParameterCollection = objERCConfigurationMgr.GetParameterCollection(); 
            CollectionAssert.AreEqual(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ParameterCollection);
            
        }

        /// <summary>
        /// ResolveParameterValue is called without any Init in this method: it takes an int value
        /// and a float scale and returns a float, which each case compares exactly.
        /// </summary>
        [TestMethod()]
        public void ResolveParameterValueTest()
        {
            /*
            * ERCConfigurationMgr.ResolveParameterValue(int nValue, float fScaleName)
            * Input Parameter(nValue, fScaleName)       :
            * valid values                              : Valid ConfigName               
            *                                       
            * Equivalence class                         : 
            *                                          1    : any int for nValue
            *                                          2    : any float for fScale
            * 
            */
            
            //Case :1 ERC_MOCK_Value,Int 65535 and ScaleValue ,Float 1
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.ResolveParameterValue(mock.ERC_MOCK_Value, mock.ERC_MOCK_ScaleValue);
            // With scale 1 the expected result equals the input; the case comment gives 65535 for
            // ERC_MOCK_Value, and 65535 is expected back.
            Assert.AreEqual(65535f,mock.ERC_MOCK_ParameterValue);

            //Case :2 ERC_MOCK_Value,Int -2 and ScaleValue ,Float 1
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.ResolveParameterValue(-2, mock.ERC_MOCK_ScaleValue);
            // Negative input is expected to wrap: -2 resolves to 65534, which is -2 + 65536, the
            // same as taking the input modulo 65536.
            Assert.AreEqual(65534f, mock.ERC_MOCK_ParameterValue);

            //Case :3 ERC_MOCK_Value,Int 0 and ScaleValue ,Float 1
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.ResolveParameterValue(0, mock.ERC_MOCK_ScaleValue);
            // Zero with scale 1 stays 0.
            Assert.AreEqual(0f, mock.ERC_MOCK_ParameterValue);

            //Case :4 ERC_MOCK_Value,Int 1 and ScaleValue ,Float 1
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.ResolveParameterValue(1, mock.ERC_MOCK_ScaleValue);
            // 1 with scale 1 stays 1.
            Assert.AreEqual(1f, mock.ERC_MOCK_ParameterValue);

            //Case :5 ERC_MOCK_Empty_Value,Int 0 and ScaleValue ,Float 1
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.ResolveParameterValue(mock.ERC_MOCK_Empty_Value, mock.ERC_MOCK_ScaleValue);
            // ERC_MOCK_Empty_Value is used here as the int input, and the expected 0 matches the
            // zero given for it in the case comment.
            Assert.AreEqual(0f, mock.ERC_MOCK_ParameterValue);

            //Case :6 ERC_MOCK_Value,Int 1 and ScaleValue ,Float 0
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.ResolveParameterValue(1, mock.ERC_MOCK_Empty_Value);
            // The same ERC_MOCK_Empty_Value is now passed as the scale; a value of 1 is expected
            // to resolve to 0, which fits 1 × 0.
            Assert.AreEqual(0f, mock.ERC_MOCK_ParameterValue);

        }

        /// <summary>
        /// ResolveValue returns a status and fills an out value; only the status is asserted, 0 for
        /// the plain, enum, EET and MainVoltage parameters and 1 for the bit parameter and
        /// Relay1Switch.
        /// </summary>
        [TestMethod()]
        public void ResolveValueTest()
        {
            /*
            * ERCConfigurationMgr.ResolveValue(IParameter objIParameter, int nInputValue, out int nOutputValue)
            * 
            * 
            * Equivalence class Valid and Invalid value for  nInputValue, nOutputValue, 
            * Equivalence class Valid & InValid formats
            * 
            */
            //Case:1 Valid Case
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4,
                mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3,mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5,
                nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // The created collection is the source for the three parameter lookups below.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            // Each lookup overwrites ERC_MOCK_objIParameter, and the same ERC_MOCK_InputValue is
            // resolved for every parameter kind in this test.
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_ERC, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveValue(mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_InputValue, out mock.ERC_MOCK_OutputValue);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            //Case:2 Valid, Enum
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_ERC_Enum, out mock.ERC_MOCK_objIParameter);
            // An enum parameter resolves with the same status 0 as the plain one.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveValue(mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_InputValue, out mock.ERC_MOCK_OutputValue);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            //Case:3 valid,Bit
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_Bit, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveValue(mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_InputValue, out mock.ERC_MOCK_OutputValue);
            // The bit parameter yields 1 instead of 0 for the same input value.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // UnInit before switching to the EET names.
            objERCConfigurationMgr.UnInit();
            //Case 4:String - EET
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET,
                mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET,
                mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, 
                mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            // Unlike the first three cases, the EET collection is handed to the manager with
            // SetParameterCollection before its parameters are looked up and resolved.
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_EET, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveValue(mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_InputValue, out mock.ERC_MOCK_OutputValue);
            // The EET parameter resolves with status 0.
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            //Case 5:String - EET and Parameter MainVoltage
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_MainVoltage, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveValue(mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_InputValue, out mock.ERC_MOCK_OutputValue);
            // MainVoltage under the EET names also resolves with status 0.
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            //Case 6:String - EET and Relay1Switch
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_Relay1Switch, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveValue(mock.ERC_MOCK_objIParameter, mock.ERC_MOCK_InputValue, out mock.ERC_MOCK_OutputValue);
            // Relay1Switch, like the bit parameter in case 3, gives 1 rather than 0.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

        }
    }
}
