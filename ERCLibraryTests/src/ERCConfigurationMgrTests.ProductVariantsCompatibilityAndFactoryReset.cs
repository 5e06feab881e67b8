/*
 * Runs the ERC configuration manager through setup and CreateNewConfiguration for a series of
 * product variants, through the result codes of IsProjectCompatibleWithDevice, through
 * FactoryReset, and through GetFolderDlgFilter. Each test works on the class-level mock object and
 * manager instance. Mock fields changed inside a test are not put back, so each step sees the
 * values left by the steps before it. Each variant block repeats one sequence: the manager's Init,
 * then pc.Init, then nDa.Init with the same identity strings, then CreateNewConfiguration, which
 * must return 1.
 */
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using static ERCLibraryTests.Mock_ERC;

namespace ERCLibrary.Tests
{
    /// <summary>
    /// ERC Configuration Manager Tests
    /// </summary>
    public partial class ERCConfigurationMgrTests
    {
        /// <summary>
        /// ZVariants OF ERC
        /// </summary>
        [TestMethod]
        public void ZVariantsOFERC()
        {
            //ERC 112
            //MK1 ERC112C Data
            mock.ERC_MOCK_ParameterCollection.Clear();
            // The manager's Init takes the variant's six identity strings together with the shared
            // nL, pc, s, map and nDa objects. The same strings are passed again to nDa.Init two
            // lines later, so both calls are set up for the same variant. The first five variants
            // pass mock.ERC_MOCK_mName0 as the first argument.
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, "ERC112C", "080G3239", "080G3239-GDM(Red LED with Buzzer)", "3.24", mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, "ERC112C", "080G3239", "080G3239-GDM(Red LED with Buzzer)", "3.24", mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // ProductSpecificInf is passed by ref to CreateNewConfiguration, so it is cleared
            // before every call. Without this, a variant would start with whatever the previous
            // call left in it.
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            // The out parameter overwrites mock.ERC_MOCK_ParameterCollection on every call, so
            // only the collection from the last variant remains after the block. Every variant
            // must return 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ERC112D
            //MK2 Data
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, "ERC112D", "080G3415", "080G3415-GDM(Blue LED without Buzzer)", "6.05", mock.ERC_MOCK_mName5_D, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, "ERC112D", "080G3415", "080G3415-GDM(Blue LED without Buzzer)", "6.05", mock.ERC_MOCK_mName5_D, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ERC112 VSC
            //MK3 Data
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, "ERC112D VSC", "080G3414", "080G3414-CFF(Blue LED with Buzzer)", "9.49", mock.ERC_MOCK_mName5_VSC, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, "ERC112D VSC", "080G3414", "080G3414-CFF(Blue LED with Buzzer)", "9.49", mock.ERC_MOCK_mName5_VSC, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ERC113C
            //EET1
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, "ERC113C", "080G3254", "080G3254-GDM(No LED No Buzzer)", "3.04", mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, "ERC113C", "080G3254", "080G3254-GDM(No LED No Buzzer)", "3.04", mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ERC113D
            //EET2
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, "ERC113D", "080G3423", "080G3423-GDM(No LED No Buzzer)", "9.10", mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, "ERC113D", "080G3423", "080G3423-GDM(No LED No Buzzer)", "9.10", mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ERC 213
            //MK4
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, "ERC213", "080G3470", "080G3470-(ERC213, 230V NAM Controller(New))", "9.21", mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, "ERC213", "080G3470", "080G3470-(ERC213, 230V NAM Controller(New))", "9.21", mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ERC214
            //MK5
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_2X, "ERC214", "080G3295", "080G3295-(Red LED,230V,Single/Multi Pack)", "5.01", mock.ERC_MOCK_mName5_214, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0_2X, "ERC214", "080G3295", "080G3295-(Red LED,230V,Single/Multi Pack)", "5.01", mock.ERC_MOCK_mName5_214, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            mock.ERC_MOCK_ProductSpecificInf.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_CreateNewConfigFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInf);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // UnInit is called once, after all seven variants. The manager is then set up again
            // with the default mock identity, mName0 to mName5.
            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            // This block uses mock.ERC_MOCK_ProductSpecificInfo, a different field from the
            // ProductSpecificInf cleared in the variant blocks. It also passes
            // mock.ERC_MOCK_TxtFile as the file argument instead of
            // mock.ERC_MOCK_CreateNewConfigFile.
            mock.ERC_MOCK_ProductSpecificInfo.Clear();
            mock.ERC_MOCK_Result = objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_ParameterCollection, mock.ERC_MOCK_TxtFile, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // Clearing the field again after the call leaves it empty once the configuration
            // exists.
            mock.ERC_MOCK_ProductSpecificInfo.Clear();
            // LoadImage runs only after the default configuration has been created, here from
            // another working directory, as for a program started from another folder.
            string workingDirectory = System.IO.Directory.GetCurrentDirectory();
            // While the temp folder is current, any relative path that LoadImage resolves is
            // looked up there instead of in the folder the tests started in.
            System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetTempPath());
            try
            {
                // The out list overwrites mock.ERC_MOCK_ImageList. No assertion follows, so this
                // step only requires that LoadImage returns without throwing.
                objERCConfigurationMgr.LoadImage(out mock.ERC_MOCK_ImageList);
            }
            finally
            {
                // The finally block restores the original directory even when LoadImage throws.
                // The current directory is shared by the whole process, so leaving it changed
                // would shift relative paths for every later test in the same run.
                System.IO.Directory.SetCurrentDirectory(workingDirectory);
            }
        }

        /// <summary>
        /// Is Project Compatible With Device Test
        /// </summary>
        [TestMethod]
        public void IsProjectCompatibleWithDeviceTest()
        {
            // The project and the connected device start with the same six names. This baseline
            // must give 1.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.ERC_MOCK_Name0;
            mock.ERC_MOCK_ProjectInfo.Name1 = mock.ERC_MOCK_Name1;
            mock.ERC_MOCK_ProjectInfo.Name2 = mock.ERC_MOCK_Name2;
            mock.ERC_MOCK_ProjectInfo.Name3 = mock.ERC_MOCK_Name3;
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ProjectInfo.Name5 = mock.ERC_MOCK_Name5;

            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.ERC_MOCK_Name0;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name1 = mock.ERC_MOCK_Name1;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name2 = mock.ERC_MOCK_Name2;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name3 = mock.ERC_MOCK_Name3;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = mock.ERC_MOCK_Name4;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name5 = mock.ERC_MOCK_Name5;
            // DeviceKey is set only on the project side, to the same value as Name0.
            mock.ERC_MOCK_ProjectInfo.DeviceKey = mock.ERC_MOCK_Name0;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Only Name4 differs here, and the expected code is mock.NAME_SWVERSIONMISMATCH.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = mock.ERC_MOCK_Name4_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(mock.ERC_MOCK_Result, mock.NAME_SWVERSIONMISMATCH);
            // A null Name4 on the device gives 0 instead of the mismatch code. Name4 stays null
            // for the rest of the test, so every later check runs without it.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name4 = null;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // With Name4 already null, a different Name2 gives mock.CN_ERROR.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name2 = mock.ERC_MOCK_Name2_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(mock.ERC_MOCK_Result, mock.CN_ERROR);
            // Name2 now also stays null, and the result is again 0.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name2 = null;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // A mismatched Name1, with Name2 and Name4 null, gives mock.COMPATIBLE_ERROR. A null
            // Name1 then gives 0.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name1 = mock.ERC_MOCK_Name1_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(mock.ERC_MOCK_Result, mock.COMPATIBLE_ERROR);
            mock.ERC_MOCK_ConnectedDeviceInfo.Name1 = null;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // A mismatched Name0, with Name1, Name2 and Name4 all null on the device, also gives
            // mock.COMPATIBLE_ERROR. The device keeps this Name0 into the next section.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.ERC_MOCK_Name0_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(mock.ERC_MOCK_Result, mock.COMPATIBLE_ERROR);

            //WS Checks Start
            mock.ERC_MOCK_ProjectInfo = new ConnectedDeviceInfo();
            // A freshly constructed project info gives 1 against the device left by the previous
            // steps: Name0 mismatched, and Name1, Name2 and Name4 null.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Project Name0 to Name3 take the WS values. Name4 and Name5 keep what the new
            // ConnectedDeviceInfo was built with, and DeviceKey is again the ERC Name0.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.WS_MOCK_Name0;
            mock.ERC_MOCK_ProjectInfo.Name1 = mock.WS_MOCK_Name1;
            mock.ERC_MOCK_ProjectInfo.Name2 = mock.WS_MOCK_Name2;
            mock.ERC_MOCK_ProjectInfo.Name3 = mock.WS_MOCK_Name3;
            mock.ERC_MOCK_ProjectInfo.DeviceKey = mock.ERC_MOCK_Name0;

            // The device's Name4 is still null, and its Name5 is still mock.ERC_MOCK_Name5 from
            // the first block.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.WS_MOCK_Name0;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name1 = mock.WS_MOCK_Name1;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name2 = mock.WS_MOCK_Name2;
            // The device's Name3 is the online WS value, not the project's mock.WS_MOCK_Name3.
            // This pairing gives 0.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name3 = mock.WS_MOCK_ONLINE_Name3;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // A mismatched Name3 gives mock.CN_ERROR, the same code a Name2 mismatch gave with the
            // ERC names. A null Name3 then gives 0.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name3 = mock.WS_MOCK_Name3_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(mock.ERC_MOCK_Result, mock.CN_ERROR);
            mock.ERC_MOCK_ConnectedDeviceInfo.Name3 = null;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // Name3 is set back to the online value first, so that only Name1 differs in the next
            // check.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name3 = mock.WS_MOCK_ONLINE_Name3;
            // With WS names, a mismatched Name1 gives mock.COMPATIBLE_ERROR and a null Name1 gives
            // 0, the same pattern as with the ERC names.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name1 = mock.WS_MOCK_Name1_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(mock.ERC_MOCK_Result, mock.COMPATIBLE_ERROR);
            mock.ERC_MOCK_ConnectedDeviceInfo.Name1 = null;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            // Here the device's Name0 is the mismatched ERC value while its Name1 is null. With WS
            // names in the project this gives 0, where the ERC section got mock.COMPATIBLE_ERROR
            // for a mismatched Name0.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.ERC_MOCK_Name0_MISMATCH;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.ERC_MOCK_Result);

            //MPK TOOL Device Checks Start
            mock.ERC_MOCK_ProjectInfo = new ConnectedDeviceInfo();
            // The project info is rebuilt once more. Against the device as left by the WS steps,
            // the result is 1, as it was for the first fresh project info.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //WS_FIFO
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.MPK_MOCK_Name0;
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.WS_MOCK_Name0;
            // At the call, the project's Name0 is mock.WS_MOCK_Name0 and the device's Name0 is
            // mock.MPK_MOCK_Name0. This pair must give 1.
            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.MPK_MOCK_Name0;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //ETT_FIFO
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.MPK_MOCK_Name0;
            // The pattern repeats with mock.EETC_MOCK_Name0 as the project's Name0 at the call.
            // The project's other fields keep their constructed values.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.EETC_MOCK_Name0;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.MPK_MOCK_Name0;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //SW_ZC_VSC
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.MPK_MOCK_Name0;
            // The pattern repeats with mock.EKE_MOCK_Name0. All three project Name0 values give 1
            // against the device's MPK Name0.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0;
            mock.ERC_MOCK_ConnectedDeviceInfo.Name0 = mock.MPK_MOCK_Name0;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.IsProjectCompatibleWithDevice(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConnectedDeviceInfo, mock.ERC_MOCK_Empty_String);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// FActory Reset Test
        /// </summary>
        [TestMethod]
        public void FactoryResetTest()
        {
            //MK1
            pc.Init();
            // In this test, pc.Init and nDa.Init run before the manager's Init, the reverse of the
            // order in ZVariantsOFERC. All three calls use the default mock identity.
            nDa.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0, mock.ERC_MOCK_mName1, mock.ERC_MOCK_mName2, mock.ERC_MOCK_mName3, mock.ERC_MOCK_mName4, mock.ERC_MOCK_mName5, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            // The return value of CreateNewConfiguration is not asserted. Its job here is to fill
            // mock.ERC_MOCK_mParameterCollection through the out parameter, using the same path
            // that FactoryReset receives next.
            objERCConfigurationMgr.CreateNewConfiguration(mock.ERC_MOCK_ConfigName, out mock.ERC_MOCK_mParameterCollection, mock.ERC_MOCK_mConfigFilePath, mock.ERC_MOCK_Description, ref mock.ERC_MOCK_ProductSpecificInfo);
            // FactoryReset receives that collection, the literal "SAVE" and the same path, and
            // must return 1. newParametersData is declared inline here and is reused as the out
            // target in the second call.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.FactoryReset(mock.ERC_MOCK_mParameterCollection, "SAVE", mock.ERC_MOCK_mConfigFilePath, out Dictionary<string, IParameter> newParametersData);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            //MK2
            pc.Init();
            // The second block sets up again with the _EET strings but creates no new
            // configuration. FactoryReset therefore receives the collection built under the
            // default identity.
            nDa.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, mock.ERC_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.ERC_MOCK_mName0_EET, mock.ERC_MOCK_mName1_EET, mock.ERC_MOCK_mName2_EET, mock.ERC_MOCK_mName3_EET, mock.ERC_MOCK_mName4_EET, mock.ERC_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.ERC_MOCK_UserName, IPROJECTMGR);
            mock.ERC_MOCK_Result = objERCConfigurationMgr.FactoryReset(mock.ERC_MOCK_mParameterCollection, "SAVE", mock.ERC_MOCK_mConfigFilePath, out newParametersData);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
        }

        /// <summary>
        /// Get Folder Dlg Filter Test
        /// </summary>
        [TestMethod]
        public void GetFolderDlgFilterTest()
        {
            // Only Name0 to Name4 are set. Name5 and DeviceKey keep whatever
            // mock.ERC_MOCK_ProjectInfo already holds.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.ERC_MOCK_Name0;
            mock.ERC_MOCK_ProjectInfo.Name1 = mock.ERC_MOCK_Name1;
            mock.ERC_MOCK_ProjectInfo.Name2 = mock.ERC_MOCK_Name2;
            mock.ERC_MOCK_ProjectInfo.Name3 = mock.ERC_MOCK_Name3;
            mock.ERC_MOCK_ProjectInfo.Name4 = mock.ERC_MOCK_Name4;
            string strDialog = string.Empty;
            // strDialog is filled through the out parameter. The test checks only the return code,
            // 1.
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFolderDlgFilter(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConfigFilePath, out strDialog);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);
            // In the second case, Name0 becomes mock.EKE_MOCK_Name0 and DeviceKey is set to the
            // config file path. The result must still be 1.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.EKE_MOCK_Name0;
            mock.ERC_MOCK_ProjectInfo.DeviceKey = mock.ERC_MOCK_ConfigFilePath;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFolderDlgFilter(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConfigFilePath, out strDialog);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

            // Name0 is set back, but DeviceKey keeps the config file path. This third case
            // therefore differs from the first only in DeviceKey.
            mock.ERC_MOCK_ProjectInfo.Name0 = mock.ERC_MOCK_Name0;
            mock.ERC_MOCK_Result = objERCConfigurationMgr.GetFolderDlgFilter(mock.ERC_MOCK_ProjectInfo, mock.ERC_MOCK_ConfigFilePath, out strDialog);
            Assert.AreEqual(1, mock.ERC_MOCK_Result);

        }
    }
}
