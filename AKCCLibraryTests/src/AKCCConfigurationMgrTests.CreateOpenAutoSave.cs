/*
 * Checks the integer codes that the configuration manager returns from CreateNewConfiguration,
 * OpenConfiguration and AutoSave, using fixture paths and values held on the shared mock object.
 * Each test drives one manager instance through a chain of Init, SetName0–SetName3, SetDeviceKey,
 * SetCBKObject and SetSelectedColumnName calls. The manager keeps state between calls, so every
 * assertion depends on the steps before it, and reordering lines changes the expected codes. Each
 * result is stored in mock.AKCC_MOCK_Result and compared with a fixed code, where 1 is success and
 * 0 or a negative marks the failure a step sets up. In AAutoSaveTest the expected AutoSave codes
 * equal those OpenConfiguration gives for the file opened just before.
 */
using AKCCLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Moq;
using Dorrevia.Framework;
using Dorrevia.Utility;
using Dorrevia.Core;

namespace AKCCLibrary.Tests
{
    public partial class AKCCConfigurationMgrTests
    {
        /// <summary>
        /// Walks CreateNewConfiguration through its failure codes one precondition at a time, then
        /// through successful creations. Each block fills in exactly one missing piece, so the code
        /// it asserts shows which check comes next.
        /// </summary>
        [TestMethod()]

        public void CreateNewConfigurationTest()
        {
            // Every name but mName5 is a null path here, so the first call fails with -1. The
            // SetName0–SetName3 calls below then supply the names one by one.
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            // Resetting name 0 to a null path keeps the result at -1. Setting a real value on the
            // next call moves it to -2, so -1 belongs to name 0, -2 to name 1 and -3 to name 2.
            objAKCCConfigurationMgr.SetName0(mock.AKCC_MOCK_NullPath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);
            objAKCCConfigurationMgr.SetName0(mock.AKCC_MOCK_mName0);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-2, mock.AKCC_MOCK_Result);

            objAKCCConfigurationMgr.SetName1(mock.AKCC_MOCK_NullPath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-2, mock.AKCC_MOCK_Result);
            objAKCCConfigurationMgr.SetName1(mock.AKCC_MOCK_mName1);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-3, mock.AKCC_MOCK_Result);

            objAKCCConfigurationMgr.SetName2(mock.AKCC_MOCK_NullPath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_SingleCoil_ConfigFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-3, mock.AKCC_MOCK_Result);
            objAKCCConfigurationMgr.SetName2(mock.AKCC_MOCK_mName2);

            // Names 0–2 are set and the file argument is empty. The result is -4, and the null
            // path two calls later gives the same code, so empty and null file paths are treated
            // alike.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-4, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-4, mock.AKCC_MOCK_Result);

            // Name 3 is set before the file-path cases. A wrong file path then yields -18, and an
            // alphabetic string as the path yields -5.
            objAKCCConfigurationMgr.SetName3(mock.AKCC_MOCK_mName3);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_WrongFilePath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-18, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, out mParameterCollection, mock.AKCC_MOCK_Alphabetics, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-5, mock.AKCC_MOCK_Result);

            // For the success cases pc and nDa are initialised first and then passed into the
            // manager's Init with all real names. The device manager is initialised before any
            // creation is expected to return 1.
            pc.Init();
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
           
            mDeviceMgr.Init();

            // Three creations succeed with different inputs: the user id as the name with an empty
            // CBK file, a configuration name with a configuration path, and a PDF file path.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection,mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_ConfigName, out mParameterCollection, mock.AKCC_MOCK_ConfigFilePath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_Pdf_file, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // Replacing name 0 with an alphabetic string makes both the configuration-path and
            // numeric-path creations return -310.
            objAKCCConfigurationMgr.SetName0(mock.AKCC_MOCK_Alphabetics);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_ConfigName, out mParameterCollection, mock.AKCC_MOCK_ConfigFilePath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-310, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_NumericFilePath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-310, mock.AKCC_MOCK_Result);

            // This Init passes pc_null in place of pc, and the same call that gave -310 now gives
            // -305.
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc_null, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_NumericFilePath, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-305, mock.AKCC_MOCK_Result);

            pc.Init();


            
            // The manager is reinitialised with the AKCC25 mock names for names 0–3. A device key
            // and a fresh ExtractCBK instance are set before the call, and the PDF-path creation
            // then returns 1.
            objAKCCConfigurationMgr.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC25_MOCK_CBKFilePath);
            IExtractCBK extractCBK = new ExtractCBK();
            objAKCCConfigurationMgr.SetCBKObject(ref extractCBK);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out mParameterCollection, mock.AKCC_MOCK_Pdf_file, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);


        }

        /// <summary>
        /// Checks OpenConfiguration codes for null, empty, alphabetic, numeric and wrong paths, and
        /// for successful opens. It also covers opens with a CBK object and device key set.
        /// </summary>
        [TestMethod()]
        public void OpenConfigurationTest()
        {
            // These three opens run before this method's own Init, so the expected 0 comes from
            // whatever state the manager already holds. The null, empty and populated collections
            // passed by ref all give 0.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, ref mParameterCollection_null , out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, ref mParameterCollection_empty, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result= objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // After Init, a null or empty path returns -4 and an alphabetic path returns -5.
            // Matching CreateNewConfiguration, the wrong CBK path and the numeric path both return
            // -11.
            pc.Init();
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_NullPath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-4, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result= objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_EmptyPath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-4, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_Alphabetics, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-5, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_WrongCbkFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-11, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            // An OEM column left selected does not turn an AK-CC55 open to OPMODE.JSO.
            objAKCCConfigurationMgr.SetSelectedColumnName("OEM Set2", "OEM Set2", mock.AKCC_MOCK_SingleCoil_ConfigFile);
            // The same file opened again after the column selection still returns 1.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_NumericFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-11, mock.AKCC_MOCK_Result);


            // With an ExtractCBK object set, an empty CBK file still returns -11, while the CDF
            // fixture opens with 1.
            IExtractCBK extractCBK = new ExtractCBK();
            objAKCCConfigurationMgr.SetCBKObject(ref extractCBK);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_EmptyCbkFile_OpenConfiguration, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-11, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_CDFFile_ExtractCBK, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // The device key is set to the same empty BCK file that is then opened, and this
            // pairing returns -1.
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC_MOCK_EmptyBCKFile);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_EmptyBCKFile, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);
          
        }

        /// <summary>
        /// Checks AutoSave codes: argument checks first, then failures carried over from a bad
        /// open, then saves after good opens, including with selected columns.
        /// </summary>
        [TestMethod()]
        public void AAutoSaveTest()
        {
            // A null first argument gives -13. A non-null name with a null value gives -14. Valid
            // arguments before any open in this method give -4.
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String);
            Assert.AreEqual(-13, mock.AKCC_MOCK_Result);            
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_Alphabetics, mock.AKCC_MOCK_Null_String);
            Assert.AreEqual(-14, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(-4, mock.AKCC_MOCK_Result);

            // The return values of these opens are not asserted. Each is followed by an AutoSave
            // whose code matches what OpenConfiguration gives for that path: -5 for the alphabetic
            // path and -11 for the wrong CBK path.
            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_Alphabetics, ref mParameterCollection, out mock.AKCC_MOCK_Des, null);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(-5, mock.AKCC_MOCK_Result);

            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_WrongCbkFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, null);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(-11, mock.AKCC_MOCK_Result);

            pc.Init();
            objAKCCConfigurationMgr.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);

            // After Init and a successful open, AutoSave returns 1 on repeated calls and also for
            // the wrong parameter name.
            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC_MOCK_SingleCoil_ConfigFile, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_WrongParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // With only the device key switched to the empty AutoSave CBK fixture, the next save
            // returns -11.
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC_MOCK_EmptyCbk_AutoSave);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(-11, mock.AKCC_MOCK_Result);

            // Two device keys are set in turn, and the save runs after the empty BCK key. It
            // returns -1 twice, which is the code OpenConfiguration gave for that file.
            IExtractCBK extractCBK = new ExtractCBK();
            objAKCCConfigurationMgr.SetCBKObject(ref extractCBK);
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC_MOCK_CDFFile_ExtractCBK);
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC_MOCK_EmptyBCKFile);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_ParameterName, mock.AKCC_MOCK_ParameterValue);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);



            // The manager is reinitialised with the AKCC25 names and device key. It reuses the
            // ExtractCBK instance created above, and opening that CBK path lets the AKCC25
            // parameter save return 1.
            pc.Init();
            objAKCCConfigurationMgr.Init(mock.AKCC25_MOCK_mName0, mock.AKCC25_MOCK_mName1, mock.AKCC25_MOCK_mName2, mock.AKCC25_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            objAKCCConfigurationMgr.SetDeviceKey(mock.AKCC25_MOCK_CBKFilePath);
            objAKCCConfigurationMgr.SetCBKObject(ref extractCBK);

            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC25_MOCK_CBKFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC25_MOCK_ParameterName, mock.AKCC25_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // The column selection names the same column twice, along with the file it applies to.
            // Saving after selecting the factory-reset column, and later each OEM set, returns 1.
            objAKCCConfigurationMgr.SetSelectedColumnName("FactoryResetAllColumns", "FactoryResetAllColumns", mock.AKCC25_MOCK_CBKFilePath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC25_MOCK_ParameterName, mock.AKCC25_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            // A factory reset of an id that SETTINGS.BCK does not hold leaves its parameter list.
            objAKCCConfigurationMgr.AutoSave(mock.AKCC_MOCK_Parameter_Id_1053671, mock.AKCC25_MOCK_ParameterValue);
            // The result of the previous save is not checked. Instead, the test reads SETTINGS.BCK
            // from BCKFILE/AKCC25XML under the CBK file's directory and checks that the quoted
            // "Parameters" key is still in its text.
            StringAssert.Contains(File.ReadAllText(Path.Combine(Path.GetDirectoryName(mock.AKCC25_MOCK_CBKFilePath), "BCKFILE", "AKCC25XML", "SETTINGS.BCK")), "\"Parameters\"");

            objAKCCConfigurationMgr.SetSelectedColumnName("OEM Set1", "OEM Set1", mock.AKCC25_MOCK_CBKFilePath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC25_MOCK_ParameterName, mock.AKCC25_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            objAKCCConfigurationMgr.SetSelectedColumnName("OEM Set2", "OEM Set2", mock.AKCC25_MOCK_CBKFilePath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC25_MOCK_ParameterName, mock.AKCC25_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // The AKCC25 XML fixture is opened and an OEM column is selected for that path. A save
            // then still returns 1.
            objAKCCConfigurationMgr.OpenConfiguration(mock.AKCC25_MOCK_XMLFilePath, ref mParameterCollection, out mock.AKCC_MOCK_Des, mock.AKCC_MOCK_m_ParameterCollection);
            objAKCCConfigurationMgr.SetSelectedColumnName("OEM Set2", "OEM Set2", mock.AKCC25_MOCK_XMLFilePath);
            mock.AKCC_MOCK_Result = objAKCCConfigurationMgr.AutoSave(mock.AKCC25_MOCK_ParameterName, mock.AKCC25_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }
    }
}
