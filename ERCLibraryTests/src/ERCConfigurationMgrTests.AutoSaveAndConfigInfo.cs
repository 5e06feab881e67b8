/*
 * Unit tests for the configuration manager's auto-save, enum resolution, product-specific info,
 * config path and config name, each checked through integer return codes or returned strings. Most
 * tests follow one order: Init the manager, call pc.Init and then nDa.Init, create a
 * configuration, then hand its parameter collection back with SetParameterCollection before
 * calling the method under test. All tests share the instance state held on this class, such as
 * the manager, the mock values and the collaborators passed to Init. Several tests switch from one
 * set of Init names to another within one method, calling UnInit in some of those switches.
 */
using System.IO;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Win32;

using System.Security;


using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Dorrevia.Core;

namespace ERCLibrary.Tests
{
    public partial class ERCConfigurationMgrTests
    {
        /// <summary>
        /// Walks AutoSave through its failure codes first and then its success paths, so the order
        /// of the blocks matters: the early cases run with no configuration created in this method,
        /// and the later ones depend on the Init and CreateNewConfiguration calls made just before
        /// them.
        /// </summary>
        [TestMethod]
        public void AutoSaveTest()
        {
            // Runs before any AutoSave call, and the expected codes below assume it has already
            // run.
            CreateDirectory();

            // A null or empty parameter name gives -13 and a null or empty value gives -14, each
            // paired here with a valid counterpart so that only one argument is bad per call.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_Null_String, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-13, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_Empty_String, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-13, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_Null_String);
            Assert.AreEqual(-14, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(-14, mock.ERC_MOCK_Result);

            // With valid name and value, the result now depends on the device key. An empty key
            // gives -4, a key under a wrong directory gives -5, and a wrong file path gives -11.
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_Empty_String);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-4, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_WrongDirectory);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-5, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_WrongFilePath_AutoSave);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-11, mock.ERC_MOCK_Result);

            // File.CreateText creates the file, or truncates an existing one, so the AutoSave
            // below sees a zero-length file at this path.
            StreamWriter sw = File.CreateText(mock.ERC_MOCK_EmptyXmlFile_SaveAs);
            sw.Flush();
            sw.Close();

            // Init runs with the 2X names but no configuration is created afterwards, and under
            // that state both the empty file and the ordinary config path give -12.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_EmptyXmlFile_SaveAs);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-12, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_ConfigFilePath);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(-12, mock.ERC_MOCK_Result);

            // pc.Init runs before nDa.Init, which receives pc as an argument, and both run before
            // CreateNewConfiguration so that the collection it produces comes from a freshly
            // set-up state.
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // CreateNewConfiguration fills the collection through its out parameter and updates
            // the product info by ref. SetParameterCollection then gives that collection to the
            // manager, after which AutoSave returns 1.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_XmlFile_ERC1x, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // With the configuration loaded, changing the device key to other paths still gives 1
            // each time, unlike the -4, -5, -11 and -12 cases above, which ran before this
            // configuration existed.
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_Modified_ConfigPath);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_ERCExtensionFile);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_ERC_Imperial);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC, mock.ERC_MOCK_ParameterValue_ERC);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Switches to the 2X names. The out collection here is ERC_MOCK_ParameterCollection
            // and no SetParameterCollection call follows, yet AutoSave with a 2X parameter name
            // and value is still expected to return 1.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_2X, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC2X, mock.ERC_MOCK_ParameterValue_ERC2X);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // UnInit closes the 2X state before the manager is initialised again with the EET
            // names.
            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_ERC2X, mock.ERC_MOCK_ParameterValue_ERC2X);
            // Under the EET names, the 2X parameter name gives -17, while the EET name and value
            // give 1.
            Assert.AreEqual(-17, mock.ERC_MOCK_Result);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.AutoSave(mock.ERC_MOCK_ParameterName_EET, mock.ERC_MOCK_ParameterValue_EET);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Loads an EET configuration and resolves three parameters taken from the collection that
        /// CreateNewConfiguration produced.
        /// </summary>
        [TestMethod]
        public void ResolveEnumTest()
        {
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);

            // The TryGetValue result is not checked, so each ResolveEnum call receives whatever
            // the lookup placed in ERC_MOCK_objIParameter.
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_Relay1Switch, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveEnum(mock.ERC_MOCK_objIParameter, out mock.ERC_MOCK_Enum);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_Enum, mock.ERC_MOCK_Parameter_Relay1Switch_Enum);

            // ResolveEnum still returns 1 for this parameter while its out string is the empty
            // string. A success code alone therefore does not mean an enum text was produced.
            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_LowestTemperatureLimit, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveEnum(mock.ERC_MOCK_objIParameter, out mock.ERC_MOCK_Enum);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_Enum, mock.ERC_MOCK_Empty_String);

            mock.ERC_MOCK_mParameterCollection.TryGetValue(mock.ERC_MOCK_Parameter_Operatingmode, out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.ResolveEnum(mock.ERC_MOCK_objIParameter, out mock.ERC_MOCK_Enum);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            Assert.AreEqual(mock.ERC_MOCK_Enum, mock.ERC_MOCK_Parameter_Operatingmode_Enum);
        }

        /// <summary>
        /// Compares the product-specific info that the manager rebuilds from its parameters against
        /// expected arrays for the default names and the 2X names, then drives the EET path with no
        /// assertion.
        /// </summary>
        [TestMethod]
        public void AGetProductSpecificInfoFromParametersTest()
        {
            // Clears the shared collection left over from earlier use before this test builds its
            // own.
            mock.ERC_MOCK_mParameterCollection.Clear();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);

            // SetName1 is called with the same name already passed to Init, just before the
            // configuration is created from the text file.
            objERCConfigurationMgr.SetName1(mock.ERC_MOCK_mName1);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_TxtFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);

            mock.ERC_MOCK_ProductSpecificInfo_Empty = objERCConfigurationMgr.GetProductSpecificInfoFromParameters();
            // CollectionAssert.AreEqual compares the elements pairwise in order, so the same
            // values in a different order would fail.
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductSpecificInfo_Empty, mock.ERC_MOCK_ProductSpecificInfo_Data);

            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, mock.ERC_MOCK_mName1_2X, mock.ERC_MOCK_mName2_2X, mock.ERC_MOCK_mName3_2X, mock.ERC_MOCK_mName4_2X, mock.ERC_MOCK_mName5_2X, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_XmlFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf_2X);
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_ParameterCollection);

            mock.ERC_MOCK_ProductSpecificInfo_Empty = objERCConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.ERC_MOCK_ProductSpecificInfo_Empty, mock.ERC_MOCK_ProductSpecificInfo_2X);

            objERCConfigurationMgr.UnInit();

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);

            // For the EET names the result is not asserted, so this call and the later ones only
            // check that the method completes without throwing.
            mock.ERC_MOCK_ProductSpecificInfo_Empty = objERCConfigurationMgr.GetProductSpecificInfoFromParameters();

            // Takes the "Condenser Temp" parameter, sets its Value to 0f and adds that same object
            // under "Database version". Both keys then refer to one object, so a later change to
            // either entry shows through the other.
            mock.ERC_MOCK_mParameterCollection.TryGetValue("Condenser Temp", out mock.ERC_MOCK_objIParameter);
            mock.ERC_MOCK_objIParameter.Value = 0f;
            mock.ERC_MOCK_mParameterCollection.Add("Database version", mock.ERC_MOCK_objIParameter);
            // The modified collection is handed back to the manager before
            // GetProductSpecificInfoFromParameters runs, because the result is built from the
            // collection the manager holds.
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);
            objERCConfigurationMgr.GetProductSpecificInfoFromParameters();

            // OpenConfiguration fills ERC_MOCK_ParameterCollection by ref and writes the
            // description out, but the collection then set on the manager is
            // ERC_MOCK_mParameterCollection, the one carrying the added entry.
            objERCConfigurationMgr.OpenConfiguration(mock.ERC_MOCK_ERCExtensionFile, ref mock.ERC_MOCK_ParameterCollection, out mock.ERC_MOCK_Description, mock.ERC_MOCK_ProductSpecificInfO_EET);
            objERCConfigurationMgr.SetParameterCollection(mock.ERC_MOCK_mParameterCollection);
            objERCConfigurationMgr.GetProductSpecificInfoFromParameters();
        }


        /// <summary>
        /// GetConfigFilePath returns the device key as set, apart from the empty and null cases.
        /// </summary>
        [TestMethod]
        public void GetConfigFilePathTest()
        {
            // Before any SetDeviceKey call in this test the path is expected to be empty, so the
            // test relies on the manager starting without a device key.
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigFilePath();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_Empty_String);
            // A null device key comes back from GetConfigFilePath as the empty string, not null.
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_Null_String);
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigFilePath();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_Empty_String);
            // Each of the three config paths, set in turn, is returned unchanged.
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_ConfigFilePath);
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigFilePath();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_ConfigFilePath);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_ConfigFilePath_2X);
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigFilePath();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_ConfigFilePath_2X);
            objERCConfigurationMgr.SetDeviceKey(mock.ERC_MOCK_ConfigFilePath_EET);
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigFilePath();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_ConfigFilePath_EET);
        }

        /// <summary>
        /// GetConfigName returns the empty string before any configuration exists and the name of
        /// the most recent CreateNewConfiguration call afterwards.
        /// </summary>
        [TestMethod]
        public void GetConfigNameTest()
        {
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigName();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_Empty_String);

            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigName();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_ConfigName);

            // Creating a configuration with a null name replaces the earlier name, and
            // GetConfigName then returns the empty string rather than null or the earlier name.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_Null_String, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_ConfigFilePath_EET, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfO_EET);
            mock.ERC_MOCK_Device = objERCConfigurationMgr.GetConfigName();
            Assert.AreEqual(mock.ERC_MOCK_Device, mock.ERC_MOCK_Empty_String);
        }
    }
}
