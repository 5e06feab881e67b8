/*
 * Exercises EKEConfigurationMgr against fixture collaborators held in fields and argument values
 * stored on a Mock_EKE instance. The first test builds a configuration, sets its "Par_main_switch"
 * parameter to 1, and checks that EnableParameterProgramming returns 1 when the manager is built
 * on a Moq stub of IUSBMyK. The second test reaches the private getEnumName through PrivateObject.
 * The remaining members wrap single manager calls as delegates. Because those calls read and write
 * the same mock fields through ref and out, the order in which the delegates run changes what each
 * one receives.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace EKELibrary.Tests
{
    public partial class EKEConfigurationMgrTests
    {
        private readonly DAMgr nDa = new DAMgr();
        private readonly LogFile nL = new LogFile();
        private readonly ProductConfig pc = new ProductConfig();
        private readonly EKELibraryTests.Mock_EKE mock = new EKELibraryTests.Mock_EKE();
        private readonly Settings s = new Settings();
        private readonly MAPMgr map = new MAPMgr();
        /// <summary>
        /// PrivateObject built from a Type creates its own EKEConfigurationMgr through the default
        /// constructor, separate from objEKEConfigurationMgr, and lets tests call private members
        /// by name.
        /// </summary>
        private readonly PrivateObject obj = new PrivateObject(typeof (EKEConfigurationMgr));
        private readonly ConcurrentDictionary<string, IParameter> WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
        private readonly EKEConfigurationMgr objEKEConfigurationMgr = new EKEConfigurationMgr();
        [TestMethod]
        public void EnableParameterProgrammingTest()
        {
            // pc is initialized first because it is passed into both nDa.Init and
            // objEKEConfigurationMgr.Init below; nDa must likewise be initialized before the
            // manager that receives it.
            pc.Init();
            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // Fills mock.EKE_MOCK_mParameterCollection through the out argument, which the
            // following lines read.
            objEKEConfigurationMgr.CreateNewConfiguration(mock.EKE_MOCK_ConfigName, out mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_mConfigFilePath, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_ProductSpecificInfo);
            // If the collection has no "Par_main_switch" entry, TryGetValue leaves the parameter
            // null and the next line throws NullReferenceException.
            mock.EKE_MOCK_mParameterCollection.TryGetValue("Par_main_switch", out mock.EKE_MOCK_objIParameter);
            mock.EKE_MOCK_objIParameter.Value = 1;
            // Stores the changed parameter back under the same key so the collection carries Value
            // 1.
            mock.EKE_MOCK_mParameterCollection["Par_main_switch"] = mock.EKE_MOCK_objIParameter;
            objEKEConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);

            var mock_EKE = new Mock<IUSBMyK>();
            // Init with any arguments returns 1 and IsOpen returns false. Moq mocks are loose by
            // default, so calls not set up here return their type's default value.
            mock_EKE.Setup(i => i.Init(
                It.IsAny<int>(), It.IsAny<string>(),
                It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            mock_EKE.Setup(o => o.IsOpen()).Returns(false);
            mock_EKE.Setup(r => r.WriteSingleParameterValue(It.IsAny<int>(), It.IsAny<int>(), It.IsAny<long>())).Returns(1);

            // Takes the stubbed IUSBMyK through the constructor, so device calls reach the setups
            // above instead of hardware.
            var mockedConfigurationMgr = new EKEConfigurationMgr(mock_EKE.Object);
            // Matches the earlier Init except for the fifth argument, the literal "1".
            mockedConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, "1", mock.EKE_MOCK_mName5, nL, pc, s, map, nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            // Hands over the collection in which the main switch was set to 1.
            mockedConfigurationMgr.SetParameterCollection(mock.EKE_MOCK_mParameterCollection);
            mock.EKE_MOCK_Result = mockedConfigurationMgr.EnableParameterProgramming();
            // 1 is the same value the stub returns from Init and WriteSingleParameterValue.
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }
        [TestMethod]
        public void getEnumNameTest()
        {
            // Convert.ToString turns a null return into an empty string, so a null result fails
            // the assertion instead of throwing.
            mock.EKE_MOCK_mEnumColumnName = Convert.ToString(obj.Invoke("getEnumName", new object[] { "1,0:S3,1:S4", 0 }));
            Assert.AreEqual("S3", mock.EKE_MOCK_mEnumColumnName);
        }
        /// <summary>
        /// Each expression-bodied property returns a new lambda on every access. The wrapped call
        /// runs only when the delegate is invoked, and ref and out arguments write into mock fields
        /// at that moment.
        /// </summary>
        Func<object> autoReadParameterCollection => () => objEKEConfigurationMgr.AutoReadParameterCollection(ref mock.EKE_MOCK_mParameterCollection);
        /// <summary>
        /// Writes EKE_MOCK_Description, which several later delegates pass on as input, so running
        /// this one first changes what they send.
        /// </summary>
        Func<object> getFullCodeNumber => () => objEKEConfigurationMgr.GetFullCodeNumber(out mock.EKE_MOCK_Description);
        Func<object> openCdfFile => () => objEKEConfigurationMgr.OpenCDFFile(mock.EKE_MOCK_mConfigFilePath);
        /// <summary>
        /// Both alarm readers write the same EKE_MOCK_RPCHistoryAlarms field, so whichever runs
        /// last leaves its result there.
        /// </summary>
        Func<object> readRpcActiveAlarms => () => objEKEConfigurationMgr.ReadRPCActiveAlarms(out mock.EKE_MOCK_RPCHistoryAlarms);
        Func<object> readRpcHistoryAlarms => () => objEKEConfigurationMgr.ReadRPCHistoryAlarms(out mock.EKE_MOCK_RPCHistoryAlarms);
        Func<object> readCdfFileInRpc => () => objEKEConfigurationMgr.ReadCDFFileinRPC(ref mock.EKE_MOCK_Description);
        Func<object> resetActiveAlarms => () => objEKEConfigurationMgr.ResetActiveAlarms();
        Func<object> readAkccMainSwitchValue => () => objEKEConfigurationMgr.ReadAKCCMainSwitchValue(out mock.EKE_MOCK_Result);
        /// <summary>
        /// Passes the same EKE_MOCK_Result value as both arguments; readAkccMainSwitchValue and
        /// getErcActiveAlarms overwrite that field through out.
        /// </summary>
        Func<object> writeAkccSpecificValue => () => objEKEConfigurationMgr.WriteAKCCSpecificValue(mock.EKE_MOCK_Result, mock.EKE_MOCK_Result);
        Func<object> writeRpcSingleData => () => objEKEConfigurationMgr.WriteRPCSingleData(mock.EKE_MOCK_Description, mock.EKE_MOCK_objIParameter);
        Func<object> readBulkData => () => objEKEConfigurationMgr.ReadBulkData(ref mock.EKE_MOCK_ParameterCollection_Concurrent);
        Func<object> writeBulkData => () => objEKEConfigurationMgr.WriteBulkData(ref mock.EKE_MOCK_ParameterCollection_Concurrent);
        Func<object> getEnumVisibilityRule => () => objEKEConfigurationMgr.GetEnumVisibilityRule(mock.EKE_MOCK_ParameterName, mock.EKE_MOCK_Value, mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_QuicksettingValueCollection, out mock.EKE_MOCK_Rule);
        /// <summary>
        /// EKE_MOCK_Description appears as both the first and third argument.
        /// </summary>
        Func<object> enumVisibilityEval => () => objEKEConfigurationMgr.EnumVisibilityEval(mock.EKE_MOCK_Description, mock.EKE_MOCK_Value, mock.EKE_MOCK_Description, mock.EKE_MOCK_ParameterCollection_Concurrent, out mock.EKE_MOCK_enumVisibility);
        Func<object> openCdfFileWithProductConfig => () => objEKEConfigurationMgr.OpenCDFFile(mock.EKE_MOCK_ConfigFilePath, pc);
        /// <summary>
        /// Wrapped as an Action, so no return value is taken from SetCBKObject.
        /// </summary>
        Action setCbkObject => () => objEKEConfigurationMgr.SetCBKObject(ref mock.EKE_MOCK_ObjIExtractCBK);
        /// <summary>
        /// The same collection goes in as both ref arguments, so writes through either one land in
        /// one field.
        /// </summary>
        Func<object> convertSettingFile => () => objEKEConfigurationMgr.Convertsettingfile(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, mock.EKE_MOCK_Description, ref mock.EKE_MOCK_mParameterCollection, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_enumVisibility);
        /// <summary>
        /// Two WriteFirmwareFile overloads are wrapped: this one with a controller, the next
        /// without.
        /// </summary>
        Func<object> writeFirmwareFileToController => () => objEKEConfigurationMgr.WriteFirmwareFile(mock.EKE_MOCK_FirmwareData, mock.EKE_MOCK_Controller);
        Func<object> writeFirmwareFile => () => objEKEConfigurationMgr.WriteFirmwareFile(mock.EKE_MOCK_FirmwareData);
        Func<object> getErcActiveAlarms => () => objEKEConfigurationMgr.GetERCActiveAlarms(out mock.EKE_MOCK_Result);
        Func<object> writeEetFirmware => () => objEKEConfigurationMgr.WriteEETFirmware(mock.EKE_MOCK_FirmwareData, mock.EKE_MOCK_Controller);
        /// <summary>
        /// Third OpenCDFFile form, choosing the overload by a bool flag rather than a
        /// ProductConfig.
        /// </summary>
        Func<object> openCdfFileWithFlag => () => objEKEConfigurationMgr.OpenCDFFile(mock.EKE_MOCK_ConfigFilePath, mock.EKE_MOCK_BoolResult);
        Func<object> disableParameterProgramming => () => objEKEConfigurationMgr.DisableParameterProgramming();
        Func<object> getAccessoryInfoForPrint => () => objEKEConfigurationMgr.GetAccessoryInfoForPrint(mock.EKE_MOCK_ProductSpecificInfo);
        Func<object> getPrimaryInfoForPrint => () => objEKEConfigurationMgr.GetPrimaryInfoForPrint(mock.EKE_MOCK_ProductSpecificInfo);
        Func<object> getConfigName => () => objEKEConfigurationMgr.GetConfigName();
        Func<object> getDeviceSpecificInfoViaUI => () => objEKEConfigurationMgr.GetDeviceSpecificInfoViaUI();
        Func<object> getDependentBitParameterKeys => () => objEKEConfigurationMgr.GetDepedentBitParameterKeys(mock.EKE_MOCK_objIParameter, out mock.EKE_MOCK_Rule);
        Func<object> getParameterEDRule => () => objEKEConfigurationMgr.GetParameterEDRule(mock.EKE_MOCK_DeviceType, mock.EKE_MOCK_Description, mock.EKE_MOCK_val, mock.EKE_MOCK_objIParameter, mock.EKE_MOCK_ParameterCollection_Concurrent, out mock.EKE_MOCK_Rule);
        Func<object> loadImage => () => objEKEConfigurationMgr.LoadImage(out mock.EKE_MOCK_ImageList);
        /// <summary>
        /// The u suffix makes 1 a uint literal, which selects the overload taking an unsigned
        /// argument.
        /// </summary>
        Func<object> write6BCommand => () => objEKEConfigurationMgr.Write6BCommand(1u);
        Func<object> getConfigFilePath => () => objEKEConfigurationMgr.GetConfigFilePath();
        Func<object> exportDeviceSpecificExtensionFiles => () => objEKEConfigurationMgr.ExportDeviceSpecificExtensionFiles(mock.EKE_MOCK_mParameterCollection, mock.EKE_MOCK_Description);
        Func<object> writeEke100Firmware => () => objEKEConfigurationMgr.WriteEKE100Firmware(mock.EKE_MOCK_FirmwareData, mock.EKE_MOCK_Controller);
        /// <summary>
        /// Writes EKE_MOCK_FirmwareData through out, which the firmware-writing delegates read.
        /// </summary>
        Func<object> openEke100ZipFile => () => objEKEConfigurationMgr.OpenEKE100ZipFile(mock.EKE_MOCK_ConfigFilePath, out mock.EKE_MOCK_FirmwareData);
        Func<object> checkMainSwitchOnStatus => () => objEKEConfigurationMgr.CheckMainSwitchONStatus();
        Func<object> writeBulkValues => () => objEKEConfigurationMgr.WriteBulkValues(mock.EKE_MOCK_Bulk_PNU, mock.EKE_MOCK_Bulk_PNU_Values);
        /// <summary>
        /// All three arguments are string.Empty.
        /// </summary>
        Action setSelectedColumnName => () => objEKEConfigurationMgr.SetSelectedColumnName(string.Empty, string.Empty, string.Empty);
    }
}
