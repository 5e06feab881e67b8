/*
 * Drives objERCConfigurationMgr through its lifecycle: Init with six name strings, collaborators
 * and a user name, then OpenConfiguration against a range of files, then UnInit. Every call
 * returns an integer code. The tests expect 1 for success and a specific negative code for each
 * failure, such as -111, -4, -11, -12, -17, -18 or -45. The manager, the mock values and
 * collaborators such as nL, pc, s, map, nDa and IPROJECTMGR are fields shared across the partial
 * class, so each result depends on the calls made before it. The tests expect a second Init
 * without an UnInit between to fail, and configurations are written with CreateNewConfiguration
 * before they are opened.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Utility;
using Dorrevia.Core;
using System.IO;
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        /// <summary>
        /// Checks Init in one running sequence. The base, _2X and _EET name sets must each succeed
        /// right after an UnInit, and every later call, with no UnInit in between, is expected to
        /// return -111.
        /// </summary>
        [TestMethod()]
        public void InitTest()
        {
            //Success
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // Init reports success with 1, the same code UnInit and OpenConfiguration use.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // UnInit comes first because the later asserts show that a second Init on a manager
            // that is already initialized returns -111.
            objERCConfigurationMgr.UnInit();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // The same reset lets the _EET name set start from an uninitialized manager.
            objERCConfigurationMgr.UnInit();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // This call mixes the _2X first name with base names for the rest and follows the _EET
            // Init with no UnInit, so -111 is expected here.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            //FAILURE
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_Null_String, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // A null first name gives -111. The manager is still initialized from the _EET call,
            // and so is every call up to the end of this method.
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_Null_String, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // Each null name position in turn, here the second, is expected to give the same -111.
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_Null_String, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_Null_String, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_Null_String, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_Null_String, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            // The empty-string cases repeat the six positions and expect the same code as the null
            // cases.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_Empty_String, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, ILOGFILE, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // From here on each call swaps one collaborator for the matching upper-case field (nL,
            // pc, s, map and then nDa), keeping all other arguments as in the first successful
            // call.
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, IPRODUCTCONFIG, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, ISETTINGS, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, IMAPMGR, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, IDAMGR, mock.ERC_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // These are exactly the arguments that returned 1 at the start, yet -111 is expected,
            // because no UnInit has followed the _EET Init.
            Assert.AreEqual(-111, mock.ERC_MOCK_Result);

        }


        /// <summary>
        /// Runs OpenConfiguration through its failure codes first, then through successful opens of
        /// files made by CreateNewConfiguration, under the base, _2X and _EET name sets in that
        /// order.
        /// </summary>
        [TestMethod]
        public void AOpenConfigurationTest()
        {

            CreateDirectory();

            // pc gets its own Init before it is passed to the manager's Init.
            pc.Init();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);

            //Failure Cases
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ConfigFilePath, ref mock.ERC_MOCK_ParameterCollection_Open, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // Before any configuration has been created, opening ConfigFilePath with
            // ParameterCollection_Open is expected to return -18.
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_Null_String, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // Null and empty paths both map to -4.
            Assert.AreEqual(-4, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_Empty_String, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            Assert.AreEqual(-4, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_WrongDirectory, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // A path in a wrong directory and a wrong file path both map to -11.
            Assert.AreEqual(-11, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_WrongFilePath, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            Assert.AreEqual(-11, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ConfigFilePath, ref mock.ERC_MOCK_mParameterCollection_Null_Open, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // With a null collection this open gives -18 here. The same call made after the setup
            // below is expected to give -17, so the code returned depends on the state reached by
            // then.
            Assert.AreEqual(-18, mock.ERC_MOCK_Result);

            // pc and then nDa are initialized with the base names before the manager's Init is
            // called again without an UnInit. That Init result is not checked, and InitTest
            // expects -111 for such a repeat.
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);

            // CreateNewConfiguration writes XmlFile_ERC1x and fills mParameterCollection through
            // its out parameter, giving the next opens a real file to read.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_XmlFile_ERC1x, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_XmlFile_ERC1x, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // A file just produced by CreateNewConfiguration opens with 1.
            Assert.AreEqual 
                (1, mock.ERC_MOCK_Result);
            // The extension file opens with the same collection and also returns 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ERCExtensionFile, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // The current collection is kept in ParameterCollection so the _2X section can put it
            // back into mParameterCollection.
            mock.ERC_MOCK_ParameterCollection = mock.ERC_MOCK_mParameterCollection;

            // With name0 set to an empty string, opening the extension file that just succeeded is
            // expected to return -45.
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ERCExtensionFile, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            Assert.AreEqual(-45, mock.ERC_MOCK_Result);
            // File.CreateText creates the file or truncates an existing one. Flushing and closing
            // without writing leaves it at zero bytes and releases the handle before
            // OpenConfiguration reads it.
            StreamWriter sw = File.CreateText(mock.ERC_MOCK_EmptyXmlFile_Open);
            sw.Flush();
            sw.Close();
            // name0 is restored first, so the -12 that follows comes from the empty file and not
            // from the emptied name.
            objERCConfigurationMgr.SetName0(mock.ERC_MOCK_mName0);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_EmptyXmlFile_Open, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            Assert.AreEqual(-12, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_TxtFile_Open, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // The text file is expected to be rejected with -17.
            Assert.AreEqual(-17, mock.ERC_MOCK_Result);


            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ConfigFilePath, ref mock.ERC_MOCK_mParameterCollection_Null_Open, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // The same arguments gave -18 before the setup steps; at this point -17 is expected.
            Assert.AreEqual(-17, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_WrongParameter_ERC111A, ref mock.ERC_MOCK_ParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Open);
            // Despite its name, WrongParameter_ERC111A is expected to open with 1 when read with
            // ParameterCollection.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_Modified_ERC1x, ref mock.ERC_MOCK_ParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_Info);
            // Modified_ERC1x opens with 1 when ProductSpecificInfo_Info is passed in place of
            // ProductSpecificInfo_Open.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);



            // The switch to the _2X names needs UnInit first. In this section the manager's Init
            // comes before pc.Init and nDa.Init, the reverse of the base section.
            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);

            // The saved collection goes back into mParameterCollection, because
            // CreateNewConfiguration next overwrites ParameterCollection through its out
            // parameter.
            mock.ERC_MOCK_mParameterCollection = mock.ERC_MOCK_ParameterCollection;
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            // SetName4 gets "6.25" before the _2X file is opened, and the result of that open is
            // not asserted.
            objERCConfigurationMgr.SetName4("6.25");
            objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ConfigFilePath_2X, ref mock.ERC_MOCK_ParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfo_2X_Applicaton);

            // After SetName3 gets "6.28", opening the same file with the checkUnsupported info is
            // expected to return -45, the code also seen when name0 was emptied.
            objERCConfigurationMgr.SetName3("6.28");
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ConfigFilePath_2X, ref mock.ERC_MOCK_ParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInf_2X_checkUnsupported);
            Assert.AreEqual(-45, mock.ERC_MOCK_Result);

            // The _EET section repeats the reset, re-initializing the manager, pc and nDa with the
            // _EET names before a new file is created.
            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            // The open passes the same ProductSpecificInfO_EET object that CreateNewConfiguration
            // received by ref, and it is expected to succeed.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ConfigFilePath_EET, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfO_EET);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // EET_New is expected to open with 1 under the same _EET state.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_EET_New, ref mock.ERC_MOCK_mParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfO_EET);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Checks that UnInit returns 1 both before and after an Init call in this method.
        /// </summary>
        [TestMethod]
        public void UnInitTest()
        {
            // UnInit is called before any Init in this method and is still expected to return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.UnInit();
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Init gets empty strings for all six names and the upper-case collaborators. Its
            // result is ignored, and InitTest expects -111 for empty names.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_Empty_String, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.ERC_MOCK_UserName, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.UnInit();
            // UnInit is again expected to return 1, so it must report success whether or not the
            // Init before it was accepted.
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }
    }
}
