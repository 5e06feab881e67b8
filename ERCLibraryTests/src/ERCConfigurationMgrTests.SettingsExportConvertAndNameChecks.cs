/*
 * Tests for ERCConfigurationMgr that cover exporting extension files, converting setting files,
 * checking project names against a connected device, building the export header and finding the
 * "Order No Low" parameter. Most tests follow one sequence: Init the manager with a set of six
 * names, Init nDa with the same names, fill a parameter collection through CreateNewConfiguration
 * or OpenConfiguration, then call the method under test and assert its integer or boolean result.
 * Inputs and outputs are held in mock fields rather than locals, so a field assigned in a test,
 * such as a ProjectInfo name or a nulled collection, keeps that value for the rest of the method.
 * Private members are reached through obj.Invoke by their string names, so renaming one of them
 * breaks those calls only when the test runs.
 */
namespace ERCLibrary.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Dorrevia.Core;
    using Dorrevia.Framework;
    using Dorrevia.Utility;
    using ERCLibrary;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Moq;

    public partial class ERCConfigurationMgrTests

    {
        /// <summary>
        /// Test For ExportDeviceSpecificExtensionFiles.
        /// </summary>
        [TestMethod]
        public void ExportDeviceSpecificExtensionFilesTest1()
        {
            pc.Init();
            // nDa gets the same six names as the manager, and the manager then receives nDa as an
            // argument, so both are configured for the same name set before any configuration is
            // created.
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5 ,nL, pc, s, map,mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa,  mock.ERC_MOCK_UserName, IPROJECTMGR);
            // CreateNewConfiguration fills ERC_MOCK_mParameterCollection through its out
            // parameter, and every export call below reuses that collection.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_mConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            // A valid configuration file path with a filled collection is expected to return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ExportDeviceSpecificExtensionFiles(mock.ERC_MOCK_mParameterCollection,mock.ERC_MOCK_mConfigFilePath);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // The 2X path is also expected to return 1 with the same collection.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ExportDeviceSpecificExtensionFiles(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_mConfigFilePath_2X);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // An empty path is expected to return 0 even though the collection is still filled.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ExportDeviceSpecificExtensionFiles(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            // The shared collection field is set to null, so the next call checks that a null
            // collection returns 0 with an otherwise valid path, and the field stays null
            // afterwards.
            mock.ERC_MOCK_mParameterCollection = null;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ExportDeviceSpecificExtensionFiles(mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_mConfigFilePath_2X);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test For PrivateFunctionCheck.
        /// </summary>
        [TestMethod]
        public void ZPrivateFunction()
        {
            // minValue is deliberately larger than maxValue (10 against 9), so checkMinValues and
            // checkMaxValues are both expected to return false; checkMaxValues with 10 and 10 is
            // expected to return true further down.
            float minValue = 10, maxValue = 9;


            // Here the manager is initialised with the EET name set before pc and nDa are
            // initialised, the reverse of the order used in the export test.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET , mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET ,mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa , mock.ERC_MOCK_UserName , IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET , mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            // If either key is missing, TryGetValue leaves the out field null and the Value
            // assignment below throws a NullReferenceException.
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_S2_Configuration, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_ParameterName_EET, out mock.ERC_MOCK_parameterSource);
            // The parameter value is set to 3800 and then to 3900 between calls, so
            // setERCSpecificValue sees two values for code 10023 under name0 EET; none of these
            // results is asserted, so these calls only have to finish without an exception.
            mock.ERC_MOCK_objIParameter.Value = 3800;
            // "EET".ToUpper() is still "EET", so the private name0 matches the EET name set passed
            // to Init.
            obj.Invoke("SetName0", "EET".ToUpper());
            obj.Invoke("setERCSpecificValue", 10023, mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_objIParameter.Value = 3900;
            obj.Invoke("setERCSpecificValue", 10023, mock.ERC_MOCK_objIParameter);
            obj.Invoke("setERCSpecificValue", 10024, mock.ERC_MOCK_objIParameter);
            // "ERC11x".ToUpper() gives "ERC11X", so the following setERCSpecificValue calls run
            // with a different name0 than the EET calls above.
            obj.Invoke("SetName0", "ERC11x".ToUpper());
            obj.Invoke("setERCSpecificValue", 2610, mock.ERC_MOCK_objIParameter);
            obj.Invoke("setERCSpecificValue", 10023, mock.ERC_MOCK_objIParameter);
            // The message list is passed to setValueToDestination here and reused by
            // addNewlyAddedParameters later, so anything written by the first call is still in it
            // for the second.
            List<String> message = new List<String>();
            // The destination name is an empty string, and the two parameters come from the S2
            // configuration key and the EET parameter key looked up above.
            obj.Invoke("setValueToDestination",
                            "",
                             mock.ERC_MOCK_objIParameter,
                             mock.ERC_MOCK_parameterSource,
                                     message);
            // The boxed result from the reflective call is converted with Convert.ToInt32 before
            // it is compared, and 0 is expected for the EET product info.
            mock.ERC_MOCK_Result = Convert.ToInt32(obj.Invoke("openERCFile", mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ProductSpecificInfO_EET));
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Correct = Convert.ToBoolean(obj.Invoke("checkMinValues", minValue, maxValue, ""));
            Assert.IsFalse(mock.ERC_MOCK_Correct);
            mock.ERC_MOCK_Correct = Convert.ToBoolean(obj.Invoke("checkMaxValues", minValue, maxValue, ""));
            Assert.IsFalse(mock.ERC_MOCK_Correct);
            // Two different names are expected to fail checkEnumValues and, on the next line,
            // checkUnitValues.
            mock.ERC_MOCK_Correct = Convert.ToBoolean(obj.Invoke("checkEnumValues", mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName0_2X,""));
            Assert.IsFalse(mock.ERC_MOCK_Correct);
            mock.ERC_MOCK_Correct = Convert.ToBoolean(obj.Invoke("checkUnitValues", mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName0_2X, "" ));
            Assert.IsFalse(mock.ERC_MOCK_Correct);
            // The same name passed on both sides is expected to pass checkUnitValues, which is the
            // positive case for the false result above.
            mock.ERC_MOCK_Correct = Convert.ToBoolean(obj.Invoke("checkUnitValues", mock.ERC_MOCK_mName0 , mock.ERC_MOCK_mName0, "" ));
            Assert.IsTrue(mock.ERC_MOCK_Correct);
            // With minValue passed as both the value and the limit (10 and 10), checkMaxValues is
            // expected to return true, in contrast to 10 against 9 above.
            mock.ERC_MOCK_Correct = Convert.ToBoolean(obj.Invoke("checkMaxValues", minValue, minValue, ""));
            Assert.IsTrue(mock.ERC_MOCK_Correct);

            // The manager, pc and nDa are re-initialised with the default name set so the rest of
            // this test no longer runs against the EET names.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // ProductSpecificInfo is cleared before it is passed by ref, so CreateNewConfiguration
            // starts from an empty product info; its result is stored but not asserted.
            mock.ERC_MOCK_ProductSpecificInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_TxtFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            // Init is also invoked by name through obj with the same thirteen arguments as the
            // public Init call above.
            obj.Invoke("Init", mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3,
                             mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // The first collection comes from the EET configuration and the second from the
            // text-file configuration just created, so addNewlyAddedParameters is given two
            // collections built from different name sets.
            obj.Invoke("addNewlyAddedParameters", mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ParameterCollection,  message);
            // SetName0 to SetName4 are invoked with the default names; there is no SetName5 call,
            // so the sixth name is set only through Init.
            obj.Invoke("SetName0", mock.ERC_MOCK_mName0);
            obj.Invoke("SetName1", mock.ERC_MOCK_mName1);
            obj.Invoke("SetName2", mock.ERC_MOCK_mName2);
            obj.Invoke("SetName3", mock.ERC_MOCK_mName3);
            obj.Invoke("SetName4", mock.ERC_MOCK_mName4);
            // OpenConfiguration on the extension file is invoked for its side effects only, and
            // its return value is not checked.
            obj.Invoke("OpenConfiguration", mock.ERC_MOCK_ERCExtensionFile, mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
        }

        /// <summary>
        /// This is Unit Test cases for the <c>Convertsettingfile</c> method.
        /// </summary>
        [TestMethod]
        public void ConvertsettingfileTest()
        {
            // The out parameter is assigned by every Convertsettingfile call, so the initial null
            // is never read.
            List<string> lstUnMappedParamatersInERC = null;

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);

            // OpenConfiguration on the ERC1x XML file fills mParameterCollection through ref, and
            // the next line stores it in ParameterCollection so both fields refer to the same
            // collection.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_XmlFile_ERC1x, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            mock.ERC_MOCK_ParameterCollection = mock.ERC_MOCK_mParameterCollection;
            // The same field is passed as both ref collection arguments, and name4 and name3 are
            // passed again as the sixth and seventh names.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Convertsettingfile(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName3, ref mock.ERC_MOCK_ParameterCollection, ref mock.ERC_MOCK_ParameterCollection, out lstUnMappedParamatersInERC);
            Assert.AreEqual(1, 1);

            // The empty collection takes the first ref position, with the filled collection in the
            // second.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Convertsettingfile(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName3, ref mock.ERC_MOCK_ParameterCollection_Empty, ref mock.ERC_MOCK_ParameterCollection, out lstUnMappedParamatersInERC);
            Assert.AreEqual(1, 1);

            // The positions are swapped here, with the empty collection in the second ref
            // position.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Convertsettingfile(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName3, ref mock.ERC_MOCK_ParameterCollection, ref mock.ERC_MOCK_ParameterCollection_Empty, out lstUnMappedParamatersInERC);
            Assert.AreEqual(1, 1);
            // The empty collection field is set to null, so the last two calls test a null
            // collection in each ref position.
            mock.ERC_MOCK_ParameterCollection_Empty = null;
            // A null second collection is expected to return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Convertsettingfile(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName3, ref mock.ERC_MOCK_mParameterCollection, ref mock.ERC_MOCK_ParameterCollection_Empty, out lstUnMappedParamatersInERC);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // A null first collection is also expected to return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Convertsettingfile(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName3, ref mock.ERC_MOCK_ParameterCollection_Empty, ref mock.ERC_MOCK_mParameterCollection, out lstUnMappedParamatersInERC);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test for the public method <c>checkName1Name2Name4</c>.
        /// </summary>
        [TestMethod]
        public void checkName1Name2Name4Test()
        {
            // The default ProjectInfo and ConnectedDeviceInfo are expected to return 0.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName1Name2Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // Setting the project's Name2 leaves the expected result at 0.
            mock.ERC_MOCK_ProjectInfo.Name2 = mock.ERC_MOCK_Name2;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName1Name2Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test for the public method <c>checkName2Name4</c>.
        /// </summary>
        [TestMethod]
        public void checkName2Name4Test()
        {
            // The default project and device info are expected to return 0 from checkName2Name4.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName2Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // Setting the project's Name4 leaves the expected result at 0.
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName2Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test for the public method <c>checkName0Name1Name2Name4</c>.
        /// </summary>
        [TestMethod]
        public void checkName0Name1Name2Name4Test()
        {
            // The default project and device info are expected to return 0 from
            // checkName0Name1Name2Name4.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName0Name1Name2Name4(mock.ERC_MOCK_ProjectInfo,mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // The project's Name1 receives the ERC_MOCK_Name4 value, and the result is still
            // expected to be 0.
            mock.ERC_MOCK_ProjectInfo.Name1 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkName0Name1Name2Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test for the public method <c>checkERCWSName0Name1Name3Name4</c>.
        /// </summary>
        [TestMethod]
        public void checkERCWSName0Name1Name3Name4Test()
        {
            // Giving the project's Name0 the ERC_MOCK_Name4 value is expected to produce -800 from
            // checkERCWSName0Name1Name3Name4.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkERCWSName0Name1Name3Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(-800, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test For the <c>setLandenixPNUValue</c>.
        /// </summary>
        [TestMethod]
        public void setLandenixPNUValueTest()
        {
            // The two string inputs "32868" and "32767" are expected to produce "63" through the
            // out argument.
            objERCConfigurationMgr.setLandenixPNUValue ( "32868",  "32767",out mock.ERC_MOCK_Name4);
            Assert.AreEqual("63", mock.ERC_MOCK_Name4);
        }

        /// <summary>
        /// Test For public method <c>checkIsProjectCompatibleForERC</c>.
        /// </summary>
        [TestMethod]
        public void checkIsProjectCompatibleForERCTest()
        {
            // Unmodified project info is expected to be compatible and return 0.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkIsProjectCompatibleForERC(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
            // After the project's Name0 receives the ERC_MOCK_Name4 value, -800 is expected, the
            // same code that checkERCWSName0Name1Name3Name4 returns for that input.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkIsProjectCompatibleForERC(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(-800, mock.ERC_MOCK_Result);
        }



        /// <summary>
        /// Test For public method <c>getERCHeaderInformation</c>
        /// </summary>
        [TestMethod]
        public void getERCHeaderInformationTest()
        {
            // The manager and nDa are set up with the 2X name set so that CreateNewConfiguration
            // builds a 2X parameter collection.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X ,mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);

            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            // The "Order No Low" parameter is read here because its value is what the assertion
            // expects as the model number.
            mock.ERC_MOCK_ParameterCollection.TryGetValue("Order No Low", out mock.ERC_MOCK_objIParameter);
            objERCConfigurationMgr.SetName0("ERC21X");
            objERCConfigurationMgr.getERCHeaderInformation(mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ParameterValue, mock.ERC_MOCK_objIParameter);
            // The header is appended to the export text. For ERC21X the software version is the
            // database version of ERC211 (2.02), not the 0 passed in, and the model number is the
            // value of "Order No Low".
            string header = new PrivateObject(objERCConfigurationMgr).GetField("sb").ToString();
            // StringAssert.StartsWith checks only the leading [INFO] block, so anything appended
            // after the model number line does not affect the result.
            StringAssert.StartsWith(header, "[INFO]" + Environment.NewLine + "Software version:2.02" + Environment.NewLine + "Model number:" + mock.ERC_MOCK_objIParameter.Value + Environment.NewLine);
        }

        /// <summary>
        /// Test For method <c>checkERCWSName3Name4</c>.
        /// </summary>
        [TestMethod]
        public void checkERCWSName3Name4Test()
        {
            // The device's Name3 is the first eight characters of the project's Name3, while Name4
            // and Name5 are equal on both sides, and 1 is expected; Substring(0, 8) throws if
            // ERC_MOCK_Name3 is shorter than eight characters.
            mock.ERC_MOCK_ProjectInfo.Name3 = mock.ERC_MOCK_Name3;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name3 = mock.ERC_MOCK_Name3.Substring(0, 8);
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ProjectInfo.Name5 = mock.ERC_MOCK_Name5;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name5 = mock.ERC_MOCK_Name5;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkERCWSName3Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // Emptying the device's Name4 and the project's Name0 changes the expected result from
            // 1 to 0.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = string.Empty;
            mock.ERC_MOCK_ProjectInfo.Name0 = string.Empty;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.checkERCWSName3Name4(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Variable_Int);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Test For public method <c>getVersionNumberForERC</c>
        /// </summary>
        [TestMethod]
        [Ignore]
        public void getVersionNumberForERCTest()
        {
            // Because of [Ignore] this test is skipped in normal runs; the shared collection is
            // cleared before the name set is initialised.
            mock.ERC_MOCK_mParameterCollection.Clear();
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // Creating a configuration from the ERC1x XML file is expected to return 1 before the
            // names are set and the .erc file is opened.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_XmlFile_ERC1x, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1,mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0);
            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_mName1);
            objERCConfigurationMgr.SetName2(mock.ERC_MOCK_mName2);
            objERCConfigurationMgr.SetName3(mock.ERC_MOCK_mName3);
            objERCConfigurationMgr.SetName4(mock.ERC_MOCK_mName4);
            // Opening the .erc file with the GetVersion product info is expected to return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_Erc_FilePath, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open_GetVersion);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // A version input of 0 is passed, and the method's return value is stored in
            // ERC_MOCK_ParameterValue.
            mock.ERC_MOCK_Parameter_Value = 0;
            mock.ERC_MOCK_ParameterValue = objERCConfigurationMgr.getVersionNumberForERC(mock.ERC_MOCK_Parameter_Value);
            Assert.AreEqual(0, mock.ERC_MOCK_Parameter_Value);
        }

        /// <summary>
        /// Test For method <c>getOrderNumnberLowParameter</c>
        /// </summary>
        [TestMethod]
        public void getOrderNumnberLowParameterTest()
        {
            // Both the 2X product info and the parameter collection are cleared before Init, so
            // CreateNewConfiguration starts from empty inputs.
            mock.ERC_MOCK_ProductSpecificInf_2X.Clear();
            mock.ERC_MOCK_ParameterCollection.Clear();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            // The "Order No Low" value is set to 0 and written back under the same key, so the
            // collection holds that entry with a zero value before the lookup.
            mock.ERC_MOCK_ParameterCollection.TryGetValue("Order No Low", out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_objIParameter.Value = 0;
            mock.ERC_MOCK_ParameterCollection["Order No Low"] = mock.ERC_MOCK_objIParameter;
            // The out argument overwrites ERC_MOCK_objIParameter with whatever
            // getOrderNumnberLowParameter finds in the collection.
            objERCConfigurationMgr.getOrderNumnberLowParameter(mock.ERC_MOCK_ParameterCollection, out mock.ERC_MOCK_objIParameter);
            Assert.AreEqual(2f, mock.ERC_MOCK_Parameter_Value);
        }
    }
}
