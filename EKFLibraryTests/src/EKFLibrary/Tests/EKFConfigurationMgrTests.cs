/*
 * Unit tests for EKFConfigurationMgr and EKFDAMgr that cover configuration files, checksums,
 * parameter rules, serial communication objects, device compatibility and value resolution, each
 * checked through an integer status code or a boolean. Most tests first initialise collaborators
 * in a fixed order: ProductConfig, then DAMgr, then the configuration manager itself, which
 * receives the DAMgr. The TestInitialize method prepares a DeviceMgr and a parameter collection.
 * The TestCleanup method closes the device and clears the shared mock fields. The mock object
 * supplies the paths, names and expected values, and its fields also receive each result that is
 * then asserted.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Dorrevia.Framework;
using Dorrevia.Core;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Collections.ObjectModel;
using System.IO;
using System;
using System.Xml;
using System.IO.Ports;
using System.Collections.Concurrent;

namespace EKFLibrary.Tests
{
    /// <summary>
    /// Keeps this test class out of code coverage measurement, so only the code under test counts
    /// toward coverage.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [TestClass()]
    public class EKFConfigurationMgrTests
    {
        #region Variable Declaration
        /// <summary>
        /// The object under test. MSTest creates a new instance of the test class for each test
        /// method, so each test starts with a fresh, uninitialised manager built by this field
        /// initializer.
        /// </summary>
        private readonly EKFConfigurationMgr objEKFConfigurationMgr = new EKFConfigurationMgr();
        /// <summary>
        /// Supplies the inputs and expected values, and receives every result. The tests pass its
        /// members with ref and out, so those members must be fields, because C# does not allow
        /// properties as ref or out arguments.
        /// </summary>
        private readonly EKFLibraryTests.Mock_File_EKF mock = new EKFLibraryTests.Mock_File_EKF();
        /// <summary>
        /// Created and initialised in Init, where it supplies the default language, the culture and
        /// the first parameter collection. Some tests call its Init again. UnInit closes the
        /// configured device and drops the reference.
        /// </summary>
        private IDeviceMgr mDeviceMgr;
        /// <summary>
        /// Filled in Init by the device manager. Many tests then replace it through the out
        /// argument of CreateNewConfiguration, or update it by ref through OpenConfiguration.
        /// UnInit sets it to null at the end of every test.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection = new Dictionary<string, IParameter>();
        /// <summary>
        /// Starts as an empty dictionary, so SkipFactoryResetParametersTest can pass a collection
        /// with zero entries. GetDependentParameterfromVisibilityTest also uses it as the target of
        /// its out arguments.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection_empty = new Dictionary<string, IParameter>();
        /// <summary>
        /// Never initialised, so it is null. OpenConfigurationTest passes it by ref to check how
        /// OpenConfiguration handles a null collection.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection_null;
        /// <summary>
        /// Passed empty to every GetParameterEDRule call. Its concurrent type matches the parameter
        /// type that GetParameterEDRule expects.
        /// </summary>
        private readonly ConcurrentDictionary<string, IParameter> WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
        /// <summary>
        /// Holds the RS232ModbusRTU instance as its ICommObject interface, so it can be handed by
        /// ref to SetCommObject. It stays null until a test assigns it.
        /// </summary>
        private ICommObject mCommObject;
        /// <summary>
        /// Readonly and never assigned, so it is always null. CreateNewConfigurationTest passes it
        /// to Init in place of a ProductConfig to reach the -305 result.
        /// </summary>
        private readonly Dorrevia.Core.ProductConfig pc_null;
        /// <summary>
        /// nDa, nL, pc, s and map are concrete collaborator instances shared within one test. The
        /// usual sequence is pc.Init, then nDa.Init with nL, pc, s and map, then
        /// objEKFConfigurationMgr.Init with the same objects plus nDa.
        /// </summary>
        private readonly Dorrevia.Core.DAMgr nDa = new Dorrevia.Core.DAMgr();
        private readonly Dorrevia.Utility.LogFile nL = new Dorrevia.Utility.LogFile();
        private readonly Dorrevia.Core.ProductConfig pc = new Dorrevia.Core.ProductConfig();
        private readonly Dorrevia.Core.Settings s = new Dorrevia.Core.Settings();
        private readonly Dorrevia.Core.MAPMgr map = new Dorrevia.Core.MAPMgr();
        /// <summary>
        /// A default-constructed Parameter, passed to every GetParameterEDRule call.
        /// </summary>
        private readonly Dorrevia.Framework.Parameter param = new Dorrevia.Framework.Parameter();
        /// <summary>
        /// This field and the next six interface fields are readonly and never assigned, so each is
        /// null. InitTest and UnInitTest pass them to Init to see how the manager behaves without
        /// collaborators.
        /// </summary>
        private readonly Dorrevia.Framework.ILogFile ILOGFILE;
        private readonly Dorrevia.Framework.IProductConfig IPRODUCTCONFIG;
        private readonly Dorrevia.Framework.ISettings ISETTINGS;
        private readonly Dorrevia.Framework.IMAPMgr IMAPMGR;
        private readonly Dorrevia.Framework.IDAMgr IDAMGR;
        /// <summary>
        /// Null. It is passed to every DAMgr and configuration manager Init call, so all tests run
        /// without a project manager.
        /// </summary>
        private readonly Dorrevia.Framework.IProjectMgr IPROJECTMGR;
        /// <summary>
        /// Null. It is passed to each nDa.Init call in the position for the help manager.
        /// </summary>
        private readonly Dorrevia.Framework.IHelpMgr objHelpMgr;
        /// <summary>
        /// Tested directly, without ever calling Init on it. The configuration manager receives nDa
        /// instead, so setting names on this object does not affect objEKFConfigurationMgr.
        /// </summary>
        private readonly EKFDAMgr objEKFDAMgr = new EKFDAMgr();
        public Dictionary<uint, string> mDeviceVariant = new Dictionary<uint, string>();
        #endregion Variable Declaration

        #region Initalize and Uninitialize
        /// <summary>
        /// Runs before each test method. It sets up the culture and loads a parameter collection
        /// from the mock configuration path, so every test sees a thread culture and a parameter
        /// collection that are already set.
        /// </summary>
        [TestInitialize()]
        public void Init()
        {

            // Both locals are overwritten by the out arguments below. The initial values only
            // satisfy definite assignment.
            CultureInfo objCulture = null;
            string language = string.Empty;

            // The device manager must be initialised before it is asked for the language or
            // culture, or for the configuration.
            mDeviceMgr = new DeviceMgr();
            mDeviceMgr.Init();
            // First the default language name is read. Then that language is mapped to its
            // CultureInfo.
            mDeviceMgr.GetDefaultLanguage(out language);
            mDeviceMgr.GetLanguageCulture(language, out objCulture);

            // Sets the thread culture, so culture-sensitive parsing and formatting on this thread
            // follow the device manager's culture. That includes the ToUpper comparison below and
            // any number handling in the code under test.
            Thread.CurrentThread.CurrentCulture = objCulture;
            // The device manager is told the same culture, so its own lookups agree with the
            // thread.
            mDeviceMgr.SetCurrentCulture(objCulture);

            // Ensures that OpenConfigurtion fills an empty dictionary, even if the field was
            // reused.
            mParameterCollection.Clear();
            // Loads the configuration file at the mock path. The six mock name fields are passed
            // by ref and the description by out, so the file can rewrite them, and later tests see
            // the names the file supplied.
            mDeviceMgr.OpenConfigurtion(mock.EKF_MOCK_mConfigFilePath, ref mock.EKF_MOCK_mName0, ref mock.EKF_MOCK_mName1, ref mock.EKF_MOCK_mName2, ref mock.EKF_MOCK_mName3, ref mock.EKF_MOCK_mName4, ref mock.EKF_MOCK_mName5, ref mParameterCollection, out mock.EKF_MOCK_mDescription);

            // Scans the collection for the first parameter whose data type column reads ENUM. It
            // stores that parameter's name and enum column into the mock. If no parameter matches,
            // those mock fields keep whatever values they had.
            for (int i = 0; i < mParameterCollection.Count; i++)
            {
                // GetColumnValue overwrites this through its out argument. The empty start value
                // only satisfies definite assignment.
                string dataType = "";
                mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.EKF_MOCK_mDatatypeColumnName, out dataType);
                // The comparison ignores case by upper-casing with the current culture, so "enum",
                // "Enum" and "ENUM" all match.
                if (dataType.ToUpper() == "ENUM")
                {
                    mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.EKF_MOCK_mNameColumnName, out mock.EKF_MOCK_mEnumParameterName);
                    mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.EKF_MOCK_mEnumColumnName, out mock.EKF_MOCK_mEnum);
                    // Stops at the first match, so only one ENUM parameter is recorded, even if
                    // the collection holds several.
                    break;
                }
            }
        }

        /// <summary>
        /// Runs after each test method, whether it passed or failed. It releases the device, then
        /// clears the mock fields the tests depend on.
        /// </summary>
        [TestCleanup()]
        public void UnInit()
        {
            //To Unintialize the system. 
            if (mDeviceMgr != null)
            {
                // A device is closed only when a configuration path is known. The device manager's
                // UnInit runs in either case.
                if (!string.IsNullOrEmpty(mock.EKF_MOCK_mConfigFilePath))
                {
                    // Closes the device that was opened for the configuration path in Init.
                    mDeviceMgr.CloseDevice(mock.EKF_MOCK_mConfigFilePath);
                }
                // Releases the device manager after the device itself is closed, keeping the
                // reverse of the setup order.
                mDeviceMgr.UnInit();
            }

            // Resets the mock's column names, configuration name and path, the recorded ENUM data,
            // the first three names, the description and the default location to null.
            mock.EKF_MOCK_mGroupColumnName = null;
            mock.EKF_MOCK_mNameColumnName = null;
            mock.EKF_MOCK_mDatatypeColumnName = null;
            mock.EKF_MOCK_mEnumColumnName = null;
            mock.EKF_MOCK_mUnitColumnName = null;
            mock.EKF_MOCK_mMinColumnName = null;
            mock.EKF_MOCK_mMaxColumnName = null;
            mock.EKF_MOCK_mDefaultValueColumnName = null;
            mock.EKF_MOCK_mReadOnlyColumnName = null;
            mock.EKF_MOCK_mConfigName = null;
            mock.EKF_MOCK_mConfigFilePath = null;
            mock.EKF_MOCK_mEnumParameterName = null;
            mock.EKF_MOCK_mEnum = null;
            mock.EKF_MOCK_mName0 = null;
            mock.EKF_MOCK_mName1 = null;
            mock.EKF_MOCK_mName2 = null;
            mock.EKF_MOCK_mDescription = null;
            mock.EKF_MOCK_mDefaultLocation = null;

            // Drops the device manager and the collection, so nothing from this test is reachable
            // afterwards through these fields.
            mDeviceMgr = null;
            mParameterCollection = null;
        }
        #endregion Initalize and Uninitialize

        #region Unit Test Cases

        #region AddCheckSumValueTest
        /// <summary>
        /// AddCheckSumValueTest.
        /// </summary>
        [TestMethod()]
        public void AddCheckSumValueTest()
        {
            // AddCheckSumValue is called only after the full three-step initialisation: pc first,
            // then nDa with pc, then the manager with nDa.
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);

            // Test case added to Add check sum value to Modified MMI XML File
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_CorrectConfigFile_AddCheckSum);
            // A correctly formed configuration file gives 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Test case Add check sum value for Empty Path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_EmptyPath);
            // An empty path and a null path both return 0 rather than throwing, so callers see the
            // same failure code as for a bad path.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Test case Add check sum value for Null file path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_NullPath);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // A file whose data was modified also returns 1, the same as the correct file, so
            // AddCheckSumValue does not reject edited content.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_ModifiedEKF);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
                        
            // Test case Add check sum value for a wrong file path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_WrongFilePath_AddCheckSumValue);
            // A wrong path, a path with special characters, a numeric path and a mixed
            // alphanumeric and special-character path all give 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Test case Add check sum value for a Special Character File path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_SpecialCharacterFilePath);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Test case Add check sum value for a Numeric File path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_NumericFilePath);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Test case Add check sum value for a AlphaNumeric Special Character File path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_AlphaNumericSpecialCharPath);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Test case Add check sum value for a Xml File with empty.
            var writer2 = File.CreateText(mock.EKF_MOCK_EmptyXmlFile);
            // File.CreateText creates the file or truncates it to zero length. Flush and Close
            // release the handle before AddCheckSumValue opens the file.
            writer2.Flush();
            writer2.Close();
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddCheckSumValue(mock.EKF_MOCK_EmptyXmlFile);
            // A zero-length XML file gives 0, the same code as an unreachable path.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);
        }
        #endregion AddCheckSumValueTest

        #region AddFactoryResetParametersTest
        /// <summary>
        /// AddFactoryResetParametersTest.
        /// </summary>
        [TestMethod()]
        public void AddFactoryResetParametersTest()
        {
            // Positive test case with set Parameter Collection
            pc.Init();
            // Full initialisation, so the manager has a DAMgr and a product configuration before
            // parameters are handed to it.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Hands over the collection that Init loaded through the device manager.
            // AddFactoryResetParameters works on that collection and returns 1.
            objEKFConfigurationMgr.SetParameterCollection(mParameterCollection);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion AddFactoryResetParametersTest

        #region ISValidCheckSumTest
        /// <summary>
        /// ISValidCheckSumTest.
        /// </summary>
        [TestMethod()]
        public void ISValidCheckSumTest()
        {
            // Positive test case
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.ISValidCheckSum(mock.EKF_MOCK_ConfigFile_GetData);
            // ISValidCheckSum is called without any Init on the manager, so the result depends
            // only on the file given. Only the file with a valid checksum gives true.
            Assert.IsTrue(mock.EKF_MOCK_BoolResult);

            // Negative test case with xml file which does not have CheckSum.
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.ISValidCheckSum(mock.EKF_MOCK_RemovedCheckSumXmlFile);
            // An XML file whose checksum was removed gives false, not an exception.
            Assert.IsFalse(mock.EKF_MOCK_BoolResult);

            // Negative test case with path which leads to empty xml file.
            var writer = File.CreateText(mock.EKF_MOCK_EmptyXmlFile);
            // The empty file is recreated at zero length on every run, so this case never depends
            // on content left by an earlier test.
            writer.Flush();
            writer.Close();
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.ISValidCheckSum(mock.EKF_MOCK_EmptyXmlFile);
            Assert.IsFalse(mock.EKF_MOCK_BoolResult);

            // Negative test case with null path.
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.ISValidCheckSum(mock.EKF_MOCK_NullPath);
            // A null path and an empty path both give false, the same answer as for an invalid
            // file.
            Assert.IsFalse(mock.EKF_MOCK_BoolResult);

            // Negative test case with empty path.
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.ISValidCheckSum(mock.EKF_MOCK_EmptyPath);
            Assert.IsFalse(mock.EKF_MOCK_BoolResult);
        }
        #endregion ISValidCheckSumTest

        #region AutoSaveTest
        /// <summary>
        /// AutoSaveTest.
        /// </summary>
        [TestMethod()]
        public void AutoSaveTest()
        {
            // AutoSave needs a configuration created from the current names, so the device
            // manager, ProductConfig, DAMgr and manager are all initialised before
            // CreateNewConfiguration.
            mDeviceMgr.Init();
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Builds a new configuration, fills mParameterCollection through out, and passes the
            // mock's reference collection by ref. That creates the state AutoSave writes into. Its
            // return value is not checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_CorrectXmlFile_SaveAs, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            // Positive test case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AutoSave(mock.EKF_MOCK_ParameterName, mock.EKF_MOCK_ParameterValue);
            // Saving a known parameter name with its value gives 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Test case with parameter collection count as 0
            objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_EmptySetValue, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // The configuration is reopened from the EmptySetValue file, which the existing
            // comment describes as a zero-count case. AutoSave still gives 1, and the return of
            // OpenConfiguration is not checked.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AutoSave(mock.EKF_MOCK_ParameterName, mock.EKF_MOCK_ParameterValue);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Test case with String.Empty Parameter Name.
            objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_EmptySetValue, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AutoSave(mock.EKF_MOCK_WrongParameterName, mock.EKF_MOCK_ParameterValue);
            // A parameter name the configuration does not know gives -17.
            Assert.AreEqual(-17, mock.EKF_MOCK_Result);

            // Test case with LastSavedParameterList null
            objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_Empty_Xml_File, ref mParameterCollection, out mock.EKF_MOCK_Des, null);
            // OpenConfiguration is given an empty XML file and null for the last-saved collection.
            // AutoSave then works on whatever state that call left.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AutoSave(mock.EKF_MOCK_ParameterName, mock.EKF_MOCK_ParameterValue);
            // The expected -12 is the same code that OpenConfiguration itself returns for an empty
            // XML file in OpenConfigurationTest.
            Assert.AreEqual(-12, mock.EKF_MOCK_Result);
        }
        #endregion AutoSaveTest

        #region InitTest
        /// <summary>
        /// InitTest.
        /// </summary>
        [TestMethod()]
        public void InitTest()
        {
            // Only the device manager and pc are initialised here. nDa is not yet initialised, so
            // the first three Init calls run before it is ready.
            mDeviceMgr.Init();
            pc.Init();

            // All six names are empty and every collaborator is one of the null readonly interface
            // fields, so Init fails with -111.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(-111, mock.EKF_MOCK_Result);

            // Null names with null collaborators give the same -111 as empty names, so Init treats
            // null and empty alike.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_Null_String, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_Null_String, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(-111, mock.EKF_MOCK_Result);

            // Names are set on nDa, but nDa itself is not passed. IDAMGR, which is null, is still
            // used, and only the real Settings s replaces ISETTINGS. Init still gives -111.
            nDa.SetName0(mock.EKF_MOCK_mName0);
            nDa.SetName1(mock.EKF_MOCK_mName1);
            nDa.SetName2(mock.EKF_MOCK_mName2);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Empty_String, ILOGFILE, IPRODUCTCONFIG, s, IMAPMGR, IDAMGR, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(-111, mock.EKF_MOCK_Result);

            // With nDa and every collaborator initialised and all names supplied, Init gives 1.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Places path as Failure
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Name 2 SW Version
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Name 3 HW Version
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Name 4 Mode
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Places path as null
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_Null_String, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion InitTest

        #region OpenCDFFileTest
        /// <summary>
        /// OpenCDFFileTest.
        /// </summary>
        [TestMethod()]
        public void OpenCDFFileTest()
        {
            // Negative test case with path which leads to empty Xml file.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_EmptyCdfFile, true);
            // OpenCDFFile is tested without Init. Every invalid input, whether an empty file, a
            // non-CDF file, a numeric path, a null path or an unknown special character, gives
            // -806, and the boolean flag is true for the first five cases.
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Negative test case with Path which leadas to pdf file
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_NotCdfFilePath, true);
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Negative test case with numeric path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_NumericFilePath, true);
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Negative test case with null path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_NullPath, true);
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Negative test case with Path Containing unknown Special Character.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_AlphaNumericSpecialCharPath, true);
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Negative test case with path which leads to empty Xml file.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_EmptyCdfFile, false);
            // With the flag false, an empty CDF file and a non-CDF file still give -806, so the
            // flag does not change the failure code for bad input.
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Negative test case with path which leads to empty Xml file with pdf file.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_NotCdfFilePath, false);
            Assert.AreEqual(-806, mock.EKF_MOCK_Result);

            // Positive test case with Path which is correct.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_CorrectCdfFilePath, true);
            // A correct CDF path with the flag true gives 1. This two-argument overload returns
            // codes, while Test_Exception expects the one-argument overload to throw
            // NotImplementedForEKFException.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion OpenCDFFileTest

        #region CreateNewConfigurationTest
        /// <summary>
        /// CreateNewConfigurationTest.
        /// </summary>
        [TestMethod()]
        public void CreateNewConfigurationTest()
        {
            pc.Init();
            // The first block runs the manager's Init with null in place of nDa, while pc and nDa
            // themselves are initialised.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            // Negative test case with Null Path
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, null, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Because the DAMgr passed to Init was null, SetName2 sets the name directly on the
            // manager before the three failing calls.
            objEKFConfigurationMgr.SetName2(mock.EKF_MOCK_mName2);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_CorrectConfigFile, out mParameterCollection, mock.EKF_MOCK_NullPath, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            // A null target path gives -5.
            Assert.AreEqual(-5, mock.EKF_MOCK_Result);

            // Negative test case with incorrect wrong path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_CorrectConfigFile, out mParameterCollection, mock.EKF_MOCK_WrongFilePath, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            // A wrong path gives -18, which is different from the -5 for a null path.
            Assert.AreEqual(-18, mock.EKF_MOCK_Result);

            // Negative test case With params Null path, name and description
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_CorrectConfigFile, out mParameterCollection, mock.EKF_MOCK_Alphabetics, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            // Passing plain letters as the path gives -5, the same code as a null path.
            Assert.AreEqual(-5, mock.EKF_MOCK_Result);

            // Re-initialises pc, nDa and the manager, this time passing the real nDa. The
            // remaining calls pass User_Id as the first argument.
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // An empty-XML target, the correct configuration file and even a PDF path all give 1
            // once the manager is fully initialised.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EmptyXml_CreateNew, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_CorrectConfigFile, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_Pdf_file, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Init receives the literal "Empty" as the first name. The next CreateNewConfiguration
            // call then fails with -310.
            objEKFConfigurationMgr.Init("Empty", mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_CorrectConfigFile, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            // The same -310 is expected in SaveConfigurationAsXMLTest after the first two names
            // are set to the empty path.
            Assert.AreEqual(-310, mock.EKF_MOCK_Result);

            // The null ProductConfig pc_null replaces pc, and CreateNewConfiguration gives -305.
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc_null, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_CorrectConfigFile, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(-305, mock.EKF_MOCK_Result);
        }
        #endregion CreateNewConfigurationTest

        #region OpenConfigurationTest
        /// <summary>
        /// OpenConfigurationTest.
        /// </summary>
        [TestMethod()]
        public void OpenConfigurationTest()
        {
            pc.Init();
            // The first case runs on a fully initialised manager and checks how OpenConfiguration
            // handles a null collection.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);

            //(Null collection, then clone device db parameters)
            mParameterCollection_null = null;
            // mParameterCollection_null is passed by ref while null, and the expected result is
            // -17.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_ConfigFileXml, ref mParameterCollection_null, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // -17 is also expected for a corrupted XML file later in this test, and from AutoSave
            // for an unknown parameter name.
            Assert.AreEqual(-17, mock.EKF_MOCK_Result);

            // Positive test case with correct configuration file
            pc.Init();
            // Fresh initialisation before the positive case, so the null-collection failure leaves
            // no state behind.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);

            // CreateNewConfiguration fills mParameterCollection, so the following
            // OpenConfiguration gets a non-null collection by ref. Its return value is not
            // checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EmptyXmlFile, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_CorrectConfigFileXml, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // The correct XML configuration opens with 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            pc.Init();
            // pc and the manager are re-initialised here, but nDa is not. The manager reuses nDa
            // in the state its last Init left.
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_EmptySetValue, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // The EmptySetValue file opens with 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // To check whether the required file is parsed successfully for a corrupted file
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_Alphabetics, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // A letters-only path and a wrong path both give -11, an empty file gives -12 and a
            // corrupted file gives -17, so the expected codes separate these kinds of failure.
            Assert.AreEqual(-11, mock.EKF_MOCK_Result);

            // Negative test case with wrong file path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_WrongPath, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(-11, mock.EKF_MOCK_Result);

            // Negative test case with empty file
            var writer = File.CreateText(mock.EKF_MOCK_EmptyXmlFile_Open);
            // Flush and Close release the file before OpenConfiguration reads it, so the empty
            // file can be opened.
            writer.Flush();
            writer.Close();
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_EmptyXmlFile_Open, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(-12, mock.EKF_MOCK_Result);

            // Parameter Collection contain values compared to the XML file
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_CorrectConfigFileXml, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // After the failed opens, the correct file still opens with 1 into the same
            // collection, so a failed open does not leave the collection unusable.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Modified File Path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_ModifiedDataXml_OpenConfiguration, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // The modified data file opens with 1. SaveConfigurationAsXMLTest opens the same file
            // to prepare its collection.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            //corrupted file
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_Corrupted_Xml, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            Assert.AreEqual(-17, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_EKF1A_ConfigFile, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);
            // The EKF1A configuration file opens with 1 on the same manager.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion OpenConfigurationTest

        #region SaveConfigurationAsXMLTest
        /// <summary>
        /// SaveConfigurationAsXMLTest.
        /// </summary>
        [TestMethod()]
        public void SaveConfigurationAsXMLTest()
        {
            // Names are set on nDa before its Init. nDa.Init then receives the same names again.
            nDa.SetName0(mock.EKF_MOCK_mName0);
            nDa.SetName1(mock.EKF_MOCK_mName1);
            nDa.SetName2(mock.EKF_MOCK_mName2);
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Opens the modified data file to fill mParameterCollection, which every save below
            // writes out. Its return value is not checked.
            objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_ModifiedDataXml_OpenConfiguration, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);

            // Positive test case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_CorrectConfigFile_SaveAsXml, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            // Saving to a new path and saving over the modified data file both give 1 with
            // FunctionMode.ALL.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_ModifiedDataXml, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Negative test case with Null file path
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_NullPath, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            // A null path and an empty path both give -305.
            Assert.AreEqual(-305, mock.EKF_MOCK_Result);

            // Negative test case with Empty String file path and Empty String Description and Empty Version no with local collection data
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            Assert.AreEqual(-305, mock.EKF_MOCK_Result);

            // Negative test case with incorrect file path of changed configuration.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_WrongFilePath_SaveAsXml, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            // A wrong path gives 0, which is different from the -305 for a null or empty path.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Negative test case with Null check sum values
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_CorrectConfigFile, mock.EKF_MOCK_Description, mock.EKF_MOCK_NullPath, FunctionMode.ALL);
            // Here null is passed in the fourth argument, where the other calls pass Version_No,
            // and the save still gives 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Negative test case with Corrupted file
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_Corrupted_Xml, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            // Saving to a file that holds corrupted XML gives 1, so existing content in the target
            // does not block the save.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Negative test case if user null
            nDa.Init(mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SaveConfigurationAsXML(mParameterCollection, mock.EKF_MOCK_CorrectConfigFile, mock.EKF_MOCK_Description, mock.EKF_MOCK_Version_No, FunctionMode.ALL);
            Assert.AreEqual(-310, mock.EKF_MOCK_Result);
        }
        #endregion SaveConfigurationAsXMLTest

        #region UnInitTest
        /// <summary>
        /// UnInitTest.
        /// </summary>
        [TestMethod()]
        public void UnInitTest()
        {
            // UnInit gives 1 even before any Init call.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.UnInit();
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Init with empty names and null collaborators is the case InitTest expects to give
            // -111. UnInit after it still gives 1.
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, mock.EKF_MOCK_EmptyPath, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.UnInit();
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion UnInitTest

        #region GetParameterEDRuleTest
        /// <summary>
        /// GetParameterEDRuleTest.
        /// </summary>
        [TestMethod()]
        public void AGetParameterEDRuleTest()
        {
            // Full initialisation followed by a new configuration, so GetParameterEDRule has
            // parameters to look up.
            nDa.SetName0(mock.EKF_MOCK_mName0);
            nDa.SetName1(mock.EKF_MOCK_mName1);
            nDa.SetName2(mock.EKF_MOCK_mName2);
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);

            // The result is stored but never asserted. The next GetParameterEDRule call overwrites
            // it.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EmptyXml_CreateNew, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);

            // Five parameter names, each paired with the value 0, to be passed to
            // GetParameterEDRule.
            Dictionary<string, float> data = new Dictionary<string, float>()
            {
                { mock.EKF_MOCK_Parameter_DRIVER_1_VALVE_POSITION, 0 },
                { mock.EKF_MOCK_Parameter_VARIANT, 0 },
                { mock.EKF_MOCK_Parameter_DRIVER_1_VALVE_POSITIONING_MODE, 0 },
                { mock.EKF_MOCK_Parameter_DRIVER_2_VALVE_POSITION, 0 },
                { mock.EKF_MOCK_Parameter_DRIVER_2_VALVE_POSITIONING_MODE, 0 }
            };

            // The expected rule array for each name. The keys are the same five names as in data,
            // so every lookup in the loop finds an entry.
            Dictionary<string, string[]> passData = new Dictionary<string, string[]>()
            {
                { mock.EKF_MOCK_Parameter_DRIVER_1_VALVE_POSITION ,mock.EKF_MOCK_Dict },
                { mock.EKF_MOCK_Parameter_VARIANT, mock.EKF_MOCK_VARIANT },
                { mock.EKF_MOCK_Parameter_DRIVER_1_VALVE_POSITIONING_MODE,mock.EKF_MOCK_DRIVER_1_VALVE_POSITIONING_MODE },
                { mock.EKF_MOCK_Parameter_DRIVER_2_VALVE_POSITION,mock.EKF_MOCK_DRIVER_2_VALVE_POSITION },
                { mock.EKF_MOCK_Parameter_DRIVER_2_VALVE_POSITIONING_MODE,mock.EKF_MOCK_DRIVER_2_VALVE_POSITIONING_MODE },
            };

            // For each name and value, GetParameterEDRule must return 1 and a rule equal to the
            // expected array. CollectionAssert.AreEqual compares element by element, in order and
            // by count.
            for (int iParamCount = 0; iParamCount < data.Count; iParamCount++)
            {
                // These writes leave the mock holding the last pair in data. The call with
                // Empty_Float below therefore uses the DRIVER_2_VALVE_POSITIONING_MODE name.
                mock.EKF_MOCK_ParameterName = data.ElementAt(iParamCount).Key;
                mock.EKF_MOCK_Value = data.ElementAt(iParamCount).Value;
                mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_ParameterName, mock.EKF_MOCK_Value, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
                Assert.AreEqual(1, mock.EKF_MOCK_Result);
                CollectionAssert.AreEqual(passData[mock.EKF_MOCK_ParameterName], mock.EKF_MOCK_Rule);
            }

            // VALVE_1_USER, with the value left by the loop, gives 1. Its rule is not checked.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_Parameter_VALVE_1_USER, mock.EKF_MOCK_Value, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // The name left by the loop, with the Empty_Float value, gives 1.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_ParameterName, mock.EKF_MOCK_Empty_Float, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_Parameter_Par_main_switch, mock.EKF_MOCK_Value, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
            // The Par_main_switch name gives 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_Null_String, mock.EKF_MOCK_Value, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
            // A null name, an empty name and a plain letters name all give 0 rather than throwing.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_Empty_String, mock.EKF_MOCK_Value, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetParameterEDRule(mock.EKF_MOCK_Alphabetics, mock.EKF_MOCK_Value, param, WriteParameterCollection, out mock.EKF_MOCK_Rule);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);
        }
        #endregion GetParameterEDRuleTest

        #region GetProductSpecificInfoFromParametersTest
        /// <summary>
        /// GetProductSpecificInfoFromParametersTest.
        /// </summary>
        [TestMethod()]
        public void GetProductSpecificInfoFromParametersTest()
        {
            // Full initialisation, so GetProductSpecificInfoFromParameters runs against an
            // initialised manager for each device key option.
            nDa.SetName0(mock.EKF_MOCK_mName0);
            nDa.SetName1(mock.EKF_MOCK_mName1);
            nDa.SetName2(mock.EKF_MOCK_mName2);
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            //Option 1: When Device Key is Config file
            objEKFConfigurationMgr.SetDeviceKey(mock.EKF_MOCK_ConfigFile_Product);
            // With the device key set to the configuration product file, the returned info must
            // equal Product_Info, compared element by element.
            mock.EKF_MOCK_productSpecificInfo = objEKFConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKF_MOCK_productSpecificInfo, mock.EKF_MOCK_Product_Info);

            //Option 2: When Device Key is Online version
            objEKFConfigurationMgr.SetDeviceKey(mock.EKF_MOCK_Alphabetics);
            // The device key changes to plain letters and the manager gets the collection loaded
            // in Init. The result must then equal Product_Info_Online.
            objEKFConfigurationMgr.SetParameterCollection(mParameterCollection);
            mock.EKF_MOCK_productSpecificInfo = objEKFConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKF_MOCK_productSpecificInfo, mock.EKF_MOCK_Product_Info_Online);

            //Option 3: When Device Key is Empty
            objEKFConfigurationMgr.SetDeviceKey(mock.EKF_MOCK_Empty_String);
            // An empty device key and a null device key both produce Product_Info_Empty.
            mock.EKF_MOCK_productSpecificInfo = objEKFConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKF_MOCK_productSpecificInfo, mock.EKF_MOCK_Product_Info_Empty);

            //Option 4: When Device Key is NULL
            objEKFConfigurationMgr.SetDeviceKey(mock.EKF_MOCK_Null_String);
            mock.EKF_MOCK_productSpecificInfo = objEKFConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.EKF_MOCK_productSpecificInfo, mock.EKF_MOCK_Product_Info_Empty);
        }
        #endregion GetProductSpecificInfoFromParametersTest

        #region DisconnectDeviceTest
        /// <summary>
        /// DisconnectDeviceTest
        /// </summary>
        [TestMethod()]
        public void DisconnectDeviceTest()
        {
            ConnectedDeviceInfo mConnectedDeviceInfo = new ConnectedDeviceInfo
            {
                DeviceKey = mock.EKF_MOCK_MDeviceKey
            };
            pc.Init();
            // This test and the next use the Version1 variant for the third name in both nDa.Init
            // and the manager's Init.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Builds a configuration from the MDeviceKey path. Its return value is not checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_MDeviceKey, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            RS232ModbusRTU objCRS232ModbusRTU = new RS232ModbusRTU();
            // The same RS232ModbusRTU object is held as ICommObject for SetCommObject and cast to
            // IRS232ModbusRTU for Init. The cast throws InvalidCastException if the class does not
            // implement that interface.
            mCommObject = objCRS232ModbusRTU;
            IRS232ModbusRTU objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            // SetCommObject runs before the port's Init. Both references point to one object, so
            // the manager sees the initialised port.
            objEKFConfigurationMgr.SetCommObject(mock.EKF_MOCK_CommPort, ref mCommObject);
            // Initialises the serial object with the port name and the settings 19200,
            // Parity.Even, StopBits.One and 8, plus mName0 and the collaborators.
            objIRS232ModbusRTU.Init(mock.EKF_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.EKF_MOCK_mName0, nL, pc, s, map);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.DisconnectDevice();
            // DisconnectDevice gives 1, although no connection is opened in this test.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion DisconnectDeviceTest

        #region DisableParameterProgrammingTest
        /// <summary>
        /// DisableParameterProgrammingTest.
        /// </summary>
        [TestMethod()]
        public void DisableParameterProgrammingTest()
        {
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Builds the configuration from the EKF_Version_1 file. Its return value is not
            // checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EKF_Version_1, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);

            // Negative test case
            RS232ModbusRTU objCRS232ModbusRTU = new RS232ModbusRTU();
            // The serial object is set up the same way as in DisconnectDeviceTest: assigned to
            // mCommObject, handed to the manager, then initialised.
            mCommObject = objCRS232ModbusRTU;
            IRS232ModbusRTU objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            objEKFConfigurationMgr.SetCommObject(mock.EKF_MOCK_CommPort, ref mCommObject);
            objIRS232ModbusRTU.Init(mock.EKF_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.EKF_MOCK_mName0, nL, pc, s, map);

            // Reads the MAIN_SWITCH entry into the mock. TryGetValue sets the out value to null
            // when the key is absent. The value is not used later in this test.
            mParameterCollection.TryGetValue("MAIN_SWITCH", out mock.EKF_MOCK_objIParameter);
            // DisableParameterProgramming works on the collection handed over here.
            objEKFConfigurationMgr.SetParameterCollection(mParameterCollection);

            mock.EKF_MOCK_Result = objEKFConfigurationMgr.DisableParameterProgramming();
            // With the port set up but no device identified, DisableParameterProgramming gives
            // -207.
            Assert.AreEqual(-207, mock.EKF_MOCK_Result);
        }
        #endregion

        #region IsOnlineDeviceTest
        /// <summary>
        /// IsOnlineDeviceTest.
        /// </summary>
        [TestMethod()]
        public void IsOnlineDeviceTest()
        {
            // Negative case of CommObj = null 
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.IsOnlineDevice();
            // Without a communication object, IsOnlineDevice gives false.
            Assert.IsFalse(mock.EKF_MOCK_BoolResult);

            RS232ModbusRTU objCRS232ModbusRTU = new RS232ModbusRTU();
            mCommObject = objCRS232ModbusRTU;
            // After SetCommObject, IsOnlineDevice gives true, although the port is never
            // initialised or opened in this test.
            objEKFConfigurationMgr.SetCommObject(mock.EKF_MOCK_CommPort, ref mCommObject);
            mock.EKF_MOCK_BoolResult = objEKFConfigurationMgr.IsOnlineDevice();
            Assert.IsTrue(mock.EKF_MOCK_BoolResult);
        }
        #endregion IsOnlineDeviceTest

        #region SetParameterCollectionTest
        /// <summary>
        /// SetParameterCollectionTest.
        /// </summary>
        [TestMethod()]
        public void SetParameterCollectionTest()
        {
            // Names are set directly on the manager before its Init, which then receives the same
            // first two names and the Version1 variant for the third.
            objEKFConfigurationMgr.SetName0(mock.EKF_MOCK_mName0);
            objEKFConfigurationMgr.SetName1(mock.EKF_MOCK_mName1);
            objEKFConfigurationMgr.SetName2(mock.EKF_MOCK_mName2);
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Produces the collection that SetParameterCollection hands over. Its return value is
            // not checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EKF_Version_1, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);

            // AddFactoryResetParameters gives 1 for a collection freshly built by
            // CreateNewConfiguration, as it does for the Init-loaded collection in
            // AddFactoryResetParametersTest.
            objEKFConfigurationMgr.SetParameterCollection(mParameterCollection);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.AddFactoryResetParameters();
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion SetParameterCollectionTest

        #region ResolveValueTest
        /// <summary>
        /// ResolveValueTest
        /// </summary>
        [TestMethod()]
        public void ResolveValueTest()
        {
            // Empties the collection from Init before CreateNewConfiguration replaces it through
            // out.
            mParameterCollection.Clear();

            pc.Init();

            // This test and the next use the 2A variants for the second and fourth names and the
            // Version1 variant for the third, matching the EKF2A_Version_1 file.
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1_2A, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3_2A, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1_2A, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3_2A, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EKF2A_Version_1, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);

            // The parameter named by the mock must exist in this collection. Otherwise TryGetValue
            // leaves the out value null, and setting DataType below throws NullReferenceException.
            mParameterCollection.TryGetValue(mock.EKF_MOCK_ParameterName, out mock.EKF_MOCK_objIParameter);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveValue(mock.EKF_MOCK_objIParameter, "0", out mock.EKF_MOCK_Des);
            // With the parameter's own data type, ResolveValue of "0" gives 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            mParameterCollection.TryGetValue(mock.EKF_MOCK_ParameterName, out mock.EKF_MOCK_objIParameter);
            // The data type is set to the BIT name. ResolveValue of "0" then gives 1, so the
            // result depends on the parameter's data type.
            mock.EKF_MOCK_objIParameter.DataType = Datatype.BIT.ToString();
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveValue(mock.EKF_MOCK_objIParameter, "0", out mock.EKF_MOCK_Des);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion ResolveValueTest

        #region ResolveParameterValueTest
        /// <summary>
        /// ResolveParameterValueTest.
        /// </summary>
        [TestMethod()]
        public void ResolveParameterValueTest()
        {
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1_2A, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3_2A, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1_2A, mock.EKF_MOCK_mName2_Version1, mock.EKF_MOCK_mName3_2A, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Full setup: initialisation, a new 2A configuration, and a serial object. The
            // parameter list, device identification and open configuration follow, and none of
            // their return values are checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EKF2A_Version_1, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);
            RS232ModbusRTU objCRS232ModbusRTU = new RS232ModbusRTU();
            mCommObject = objCRS232ModbusRTU;
            IRS232ModbusRTU objIRS232ModbusRTU = (IRS232ModbusRTU)mCommObject;
            objEKFConfigurationMgr.SetCommObject(mock.EKF_MOCK_CommPort, ref mCommObject);
            objIRS232ModbusRTU.Init(mock.EKF_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.EKF_MOCK_mName0, nL, pc, s, map);
            // nDa rewrites the collection by ref before device identification and before the
            // configuration is reopened into it.
            nDa.GetParameterList(ref mParameterCollection);
            objEKFConfigurationMgr.DeviceIdentification(mock.EKF_MOCK_CommName, mock.EKF_MOCK_ProtocolName, mock.EKF_MOCK_CommPort, ref mock.EKF_MOCK_Des);
            objEKFConfigurationMgr.OpenConfiguration(mock.EKF_MOCK_EKF2A_Version_1, ref mParameterCollection, out mock.EKF_MOCK_Des, mock.EKF_MOCK_m_ParameterCollection);

            //Negative test case
            ResponseInfo objResponse = new ResponseInfo();
            // A single register holding -1. It is used below with int, float, double and enum
            // types.
            int[] value = new[] { -1 };
            objResponse.registerValue = value;
            // With the int type and one register, a negative register value still gives 1. The
            // resolved value goes into the mock's Empty_Float field.
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveParameterValue(objResponse, mock.EKF_MOCK_DataType_Int, 1, out mock.EKF_MOCK_Empty_Float);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            //Positive test case
            ResponseInfo objResponse1 = new ResponseInfo();
            int[] value1 = new[] { 1 };
            objResponse1.registerValue = value1;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveParameterValue(objResponse1, mock.EKF_MOCK_DataType_Int, 1, out mock.EKF_MOCK_Empty_Float);
            // A register holding 1 gives 1 for int. Both -1 and 1 give 1 for float.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveParameterValue(objResponse, mock.EKF_MOCK_DataType_Float, 1, out mock.EKF_MOCK_Empty_Float);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveParameterValue(objResponse1, mock.EKF_MOCK_DataType_Float, 1, out mock.EKF_MOCK_Empty_Float);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            //Default case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveParameterValue(objResponse, mock.EKF_MOCK_DataType_Double, 1, out mock.EKF_MOCK_Empty_Float);
            // The double and enum data types also give 1 with the -1 register, as the default
            // case.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.ResolveParameterValue(objResponse, mock.EKF_MOCK_DataType_Enum, 1, out mock.EKF_MOCK_Empty_Float);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion ResolveParameterValueTest

        #region GetDependentParameterfromVisibilityTest
        /// <summary>
        /// GetDependentParameterfromVisibilityTest.
        /// </summary>
        [TestMethod()]
        public void GetDependentParameterfromVisibilityTest()
        {
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // The device manager is re-initialised before CreateNewConfiguration reads the
            // configuration path that Init used.
            mDeviceMgr.Init();
            // This call passes the mConfigFilePath file, the Description text and ProductInfo by
            // ref, unlike the other tests, which pass Alphabetics and m_ParameterCollection.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_mConfigFilePath, mock.EKF_MOCK_Description, ref mock.EKF_MOCK_ProductInfo);
            objEKFConfigurationMgr.SetParameterCollection(mParameterCollection);

            //positive Test case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDependentParameterfromVisibility(mock.EKF_MOCK_Group_Alarms, mParameterCollection, out mParameterCollection_empty);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            //Default Case for all Groups
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDependentParameterfromVisibility(mock.EKF_MOCK_Group_BasicSettingGeneric, mParameterCollection, out mParameterCollection_empty);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            //Default Case for Basic settings Driver 1
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDependentParameterfromVisibility(mock.EKF_MOCK_Group_BasicSettingDriver1, mParameterCollection, out mParameterCollection_empty);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            //Negative Test case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDependentParameterfromVisibility(mock.EKF_MOCK_Empty_String, mParameterCollection, out mParameterCollection_empty);
            // An empty group name and a null group name both give 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            //Negative Test case with null group name
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDependentParameterfromVisibility(mock.EKF_MOCK_Null_String, mParameterCollection, out mParameterCollection_empty);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);
        }
        #endregion GetDependentParameterfromVisibilityTest

        #region SkipFactoryResetParametersTest
        /// <summary>
        /// SkipFactoryResetParametersTest.
        /// </summary>
        [TestMethod()]
        public void SkipFactoryResetParametersTest()
        {
            objEKFConfigurationMgr.SetName0(mock.EKF_MOCK_mName0);
            objEKFConfigurationMgr.SetName1(mock.EKF_MOCK_mName1);
            objEKFConfigurationMgr.SetName2(mock.EKF_MOCK_mName2);
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // The collection comes from a new configuration built on the empty XML file. Its
            // return value is not checked.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EmptyXmlFile, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);

            //Positive Test Case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SkipFactoryResetParameters();
            // SkipFactoryResetParameters gives 1 with the manager's current collection.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Test case with parameter collection count as 0
            objEKFConfigurationMgr.SetParameterCollection(mParameterCollection_empty);
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.SkipFactoryResetParameters();
            // After an empty collection is handed over, the result is still 1, so having nothing
            // to skip is not an error.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion SkipFactoryResetParametersTest

        #region EKFDAMgrTest
        /// <summary>
        /// EKFDAMgrTest.
        /// </summary>
        [TestMethod()]
        public void EKFDAMgrTest()
        {
            // These setters on the configuration manager, including the empty device key, have no
            // effect on the assertion below. It only concerns objEKFDAMgr.
            objEKFConfigurationMgr.SetName3(mock.EKF_MOCK_mName3);
            objEKFConfigurationMgr.SetName4(mock.EKF_MOCK_mName4);
            objEKFConfigurationMgr.SetName5(mock.EKF_MOCK_mName5);
            objEKFConfigurationMgr.SetDeviceKey(string.Empty);
            // All six names are set on the EKFDAMgr, which has never been initialised.
            objEKFDAMgr.SetName0(mock.EKF_MOCK_mName0);
            objEKFDAMgr.SetName1(mock.EKF_MOCK_mName1);
            objEKFDAMgr.SetName2(mock.EKF_MOCK_mName2);
            objEKFDAMgr.SetName3(mock.EKF_MOCK_mName3);
            objEKFDAMgr.SetName4(mock.EKF_MOCK_mName4);
            objEKFDAMgr.SetName5(mock.EKF_MOCK_mName5);

            // Positive test case
            mock.EKF_MOCK_Result = objEKFDAMgr.UnInit();
            // UnInit on the EKFDAMgr gives 1 without a prior Init.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion EKFDAMgrTest

        #region EKFDAMgrGetParameterListTest
        /// <summary>
        /// EKFDAMgrGetParameterListTest.
        /// </summary>
        [TestMethod()]
        public void EKFDAMgrGetParameterListTest()
        {
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Only the configuration manager is initialised. objEKFDAMgr is never initialised or
            // passed to it.
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_EmptyXml_CreateNew, mock.EKF_MOCK_Alphabetics, ref mock.EKF_MOCK_m_ParameterCollection);

            // Parameter list for each user level
            mock.EKF_MOCK_Result = objEKFDAMgr.GetParameterList(mock.EKF_MOCK_User_Id, ref mParameterCollection);
            // For the user, admin and automation IDs, GetParameterList on the uninitialised
            // EKFDAMgr gives 0 each time.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFDAMgr.GetParameterList(mock.EKF_MOCK_Admin, ref mParameterCollection);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            mock.EKF_MOCK_Result = objEKFDAMgr.GetParameterList(mock.EKF_MOCK_Automation, ref mParameterCollection);
            Assert.AreEqual(0, mock.EKF_MOCK_Result);
        }
        #endregion EKFDAMgrGetParameterListTest

        #region AGetVisibilityParameterListTest
        /// <summary>
        /// GetVisibilityParameterListTest.
        /// </summary>
        [TestMethod()]
        public void AGetVisibilityParameterListTest()
        {
            pc.Init();
            nDa.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, mock.EKF_MOCK_User_Id, objHelpMgr, IPROJECTMGR);
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);
            // Same setup as GetDependentParameterfromVisibilityTest, but without handing the
            // collection to SetParameterCollection.
            mDeviceMgr.Init();
            objEKFConfigurationMgr.CreateNewConfiguration(mock.EKF_MOCK_User_Id, out mParameterCollection, mock.EKF_MOCK_mConfigFilePath, mock.EKF_MOCK_Description, ref mock.EKF_MOCK_ProductInfo);

            //Positive Test case
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetVisibilityParameterList(out Dictionary<string, IParameter> dict);
            // GetVisibilityParameterList gives 1. The dictionary it returns through the inline out
            // variable is not checked.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion AGetVisibilityParameterListTest

        #region GetDeviceChangedStatusTest
        /// <summary>
        /// GetDeviceChangedStatusTest.
        /// </summary>
        [TestMethod()]
        public void GetDeviceChangedStatusTest()
        {
            // Positive test case compatible with device information
            objEKFConfigurationMgr.SetName1(mock.EKF_MOCK_mName1);
            // The manager is never initialised here. GetConnectedDeviceInfo builds its info after
            // SetName1, and GetDeviceChangedStatus compares that info with the mock device type.
            mock.EKF_MOCK_connectedDeviceInfo = objEKFConfigurationMgr.GetConnectedDeviceInfo();
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDeviceChangedStatus(mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_DeviceType, ref mock.EKF_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Positive test case with compatible 
            objEKFConfigurationMgr.SetName1("EKF 2A");
            mock.EKF_MOCK_connectedDeviceInfo = objEKFConfigurationMgr.GetConnectedDeviceInfo();
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDeviceChangedStatus(mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_DeviceType, ref mock.EKF_MOCK_DeviceStatus);
            // SetName1 with "EKF 2A" and with "EKF 2A Coated" both give 1 as well.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Positive test case with compatible 
            objEKFConfigurationMgr.SetName1("EKF 2A Coated");
            mock.EKF_MOCK_connectedDeviceInfo = objEKFConfigurationMgr.GetConnectedDeviceInfo();
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetDeviceChangedStatus(mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_DeviceType, ref mock.EKF_MOCK_DeviceStatus);
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
            // ChangeUser is called at the end. Its return value is not checked.
            objEKFConfigurationMgr.ChangeUser(mock.EKF_MOCK_User_Id);
        }
        #endregion GetDeviceChangedStatusTest

        #region IsProjectCompatibleWithDeviceTest
        /// <summary>
        /// IsProjectCompatibleWithDeviceTest.
        /// </summary>
        [TestMethod()]
        public void IsProjectCompatibleWithDeviceTest()
        {
            // Project and device start with identical first three names. Each later case changes
            // one field and keeps all earlier changes.
            mock.EKF_MOCK_ProjectInfo.Name0 = mock.EKF_MOCK_Name0_EKF;
            mock.EKF_MOCK_ProjectInfo.Name1 = mock.EKF_MOCK_Name1_EKF1A;
            mock.EKF_MOCK_ProjectInfo.Name2 = mock.EKF_MOCK_SW_VERSION_122;

            mock.EKF_MOCK_connectedDeviceInfo.Name0 = mock.EKF_MOCK_Name0_EKF;
            mock.EKF_MOCK_connectedDeviceInfo.Name1 = mock.EKF_MOCK_Name1_EKF1A;
            mock.EKF_MOCK_connectedDeviceInfo.Name2 = mock.EKF_MOCK_SW_VERSION_122;

            // Positive Test case to check compatibility between the device and project
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // Identical names give 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Negative Test case when SW Version Mismatches
            mock.EKF_MOCK_connectedDeviceInfo.Name2 = mock.EKF_MOCK_SW_VERSION_124;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // Only the device's Name2 differs, so the mock's software-version-mismatch code is
            // expected.
            Assert.AreEqual(mock.EKF_MOCK_Result, mock.EKF_MOCK_NAME_SWVERSIONMISMATCH);

            //Negative Test Case for Project Device name2 version is null
            mock.EKF_MOCK_connectedDeviceInfo.Name2 = null;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // The device's Name2 is now null while the Name1 values match, which gives 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Negative Test case when mName1 mismatches
            mock.EKF_MOCK_ProjectInfo.Name1 = mock.EKF_MOCK_Name1_EKF1A;
            mock.EKF_MOCK_connectedDeviceInfo.Name1 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // Name1 now differs and the device's Name2 is still null from the case above. The
            // result is the compatible-error code, not the 0 of the previous case, so a Name1
            // mismatch takes precedence over a null Name2.
            Assert.AreEqual(mock.EKF_MOCK_COMPATIBLE_ERROR, mock.EKF_MOCK_Result);

            // Default Test Case when mName1 and Project name 1 is null 
            mock.EKF_MOCK_ProjectInfo.Name1 = null;
            mock.EKF_MOCK_connectedDeviceInfo.Name1 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // With the project's Name1 null, the result is 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Default Test Case when device name0 and Project name 0 is mismatches
            mock.EKF_MOCK_ProjectInfo.Name0 = mock.EKF_MOCK_Name0_EKE;
            mock.EKF_MOCK_connectedDeviceInfo.Name1 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // The project's Name0 now differs while its Name1 is still null, and the result is the
            // compatible-error code, so a Name0 mismatch takes precedence over the null-Name1
            // case.
            Assert.AreEqual(mock.EKF_MOCK_COMPATIBLE_ERROR, mock.EKF_MOCK_Result);

            // Default Test Case when mName0 is null
            mock.EKF_MOCK_ProjectInfo = new ConnectedDeviceInfo();
            mock.EKF_MOCK_connectedDeviceInfo.Name1 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // The project info is replaced by a freshly constructed ConnectedDeviceInfo with no
            // names set, and the result is 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);

            // Default Test Case when device info name0, name1 and name2 are null
            mock.EKF_MOCK_connectedDeviceInfo.Name1 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_ProjectInfo.Name0 = mock.EKF_MOCK_Name0_EKF;
            mock.EKF_MOCK_ProjectInfo.Name1 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // The project's Name0 and Name1 now match the device, but the device's Name2 is still
            // null, so the result is 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            //Default Test case when device name2 compatible version is null
            mock.EKF_MOCK_ProjectInfo.Name2 = mock.EKF_MOCK_Name1_EKF1B;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.IsProjectCompatibleWithDevice(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_connectedDeviceInfo, mock.EKF_MOCK_Empty_String);
            // Giving the project a Name2 does not change the result, because the device's Name2 is
            // still null. The result stays 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);
        }
        #endregion IsProjectCompatibleWithDeviceTest

        #region GetFolderDlgFilterTest
        /// <summary>
        /// GetFolderDlgFilterTest.
        /// </summary>
        [TestMethod()]
        public void GetFolderDlgFilterTest()
        {
            // Only the manager's Init runs. pc and nDa are passed without their own Init in this
            // test.
            objEKFConfigurationMgr.Init(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, nL, pc, s, map, nDa, mock.EKF_MOCK_User_Id, IPROJECTMGR);

            mock.EKF_MOCK_ProjectInfo.Name0 = mock.EKF_MOCK_Name0_EKF;
            mock.EKF_MOCK_ProjectInfo.Name1 = mock.EKF_MOCK_Name1_EKF1A;
            mock.EKF_MOCK_ProjectInfo.Name2 = mock.EKF_MOCK_SW_VERSION_122;
            // Overwritten by the out argument. The filter text is not checked by either assertion.
            string filter = string.Empty;
            // Test case if project info contains empty device key
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetFolderDlgFilter(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_EKF1A_ConfigFile, out filter);
            // With no DeviceKey set in the project info, GetFolderDlgFilter gives 0.
            Assert.AreEqual(0, mock.EKF_MOCK_Result);

            // Positive test case if project info contains exist device key
            mock.EKF_MOCK_ProjectInfo.DeviceKey = mock.EKF_MOCK_EKF1A_ConfigFile;
            mock.EKF_MOCK_Result = objEKFConfigurationMgr.GetFolderDlgFilter(mock.EKF_MOCK_ProjectInfo, mock.EKF_MOCK_EKF1A_ConfigFile, out filter);
            // After DeviceKey is set to the EKF1A configuration file path, the same call gives 1.
            Assert.AreEqual(1, mock.EKF_MOCK_Result);
        }
        #endregion GetFolderDlgFilterTest

        #region NotImplemented test cases

        /// <summary>
        /// Test ExceptionMethod.
        /// Negative Test Case.
        /// </summary>
        [TestMethod()]
        public void Test_Exception()
        {
            // Test for the method : WriteRPCSingleData
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.WriteRPCSingleData(mock.EKF_MOCK_Des, mock.EKF_MOCK_objIParameter));

            // Test for the method : WriteFirmwareFile.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.WriteFirmwareFile(mock.EKF_MOCK_FirmwareData, mock.EKF_MOCK_Controller));

            // Test for the method : WriteEETFirmware.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.WriteEETFirmware(mock.EKF_MOCK_FirmwareData, mock.EKF_MOCK_Controller));

            // Test for the method : WriteBulkData.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.WriteBulkData(ref mock.EKF_MOCK_ParameterCollection));

            // Test for the method : WriteAKCCSpecificValue.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.WriteAKCCSpecificValue(mock.EKF_MOCK_Result, mock.EKF_MOCK_Result));

            // Test for the method : Write6BCommand.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.Write6BCommand(mock.EKF_MOCK_Value_6B));

            // Test for the method : SetCBKObject.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.SetCBKObject(ref mock.EKF_MOCK_ObjIExtractCBK));

            // Test for the method : ResetActiveAlarms.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ResetActiveAlarms());

            // Test for the method : ReadRPCHistoryAlarms.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ReadRPCHistoryAlarms(out mock.EKF_MOCK_RPCHistoryAlarms));

            // Test for the method : ReadRPCActiveAlarms.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ReadRPCActiveAlarms(out mock.EKF_MOCK_RPCHistoryAlarms));

            // Test for the method : ReadCDFFileinRPC.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ReadCDFFileinRPC(ref mock.EKF_MOCK_Des));

            // Test for the method : ReadBulkData.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ReadBulkData(ref mock.EKF_MOCK_ParameterCollection));

            // Test for the method : OpenCDFFile.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.OpenCDFFile(mock.EKF_MOCK_mConfigFilePath));

            // Test for the method : MigrateProductSpecificInfo.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.MigrateProductSpecificInfo(mock.EKF_MOCK_Des, ref mock.EKF_MOCK_Product_Info));

            // Test for the method : Migrate.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.Migrate(mock.EKF_MOCK_mConfigFilePath));

            // Test for the method : LoadImage.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.LoadImage(out mock.EKF_MOCK_ImageList));

            // Test for the method : GetPrimaryInfoForPrint.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetPrimaryInfoForPrint(mock.EKF_MOCK_Product_Info));

            // Test for the method : GetParameterCollection.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetParameterCollection());

            // Test for the method : GetFullCodeNumber.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetFullCodeNumber(out mock.EKF_MOCK_Des));

            // Test for the method : GetERCActiveAlarms.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetERCActiveAlarms(out mock.EKF_MOCK_Result));

            // Test for the method : GetEnumVisibilityRule.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetEnumVisibilityRule(mock.EKF_MOCK_ParameterName, mock.EKF_MOCK_Value, mock.EKF_MOCK_objIParameter, mock.EKF_MOCK_QuicksettingValueCollection, out mock.EKF_MOCK_Rule));

            // Test for the method : GetDeviceSpecificInfoViaUI.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetDeviceSpecificInfoViaUI());

            // Test for the method : GetDeviceFileModel.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetDeviceFileModel(mock.EKF_MOCK_Des, out mock.EKF_MOCK_mDescription, ref mock.EKF_MOCK_deviceFileInfo));

            // Test for the method : GetDepedentBitParameterKeys.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetDepedentBitParameterKeys(mock.EKF_MOCK_objIParameter, out mock.EKF_MOCK_Rule));

            // Test for the method : GetControllerBaudRate.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetControllerBaudRate(ref mock.EKF_MOCK_Result));

            // Test for the method : GetConfigName.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetConfigName());

            // Test for the method : GetConfigFilePath.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetConfigFilePath());

            // Test for the method : GetAccessoryInfoForPrint.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.GetAccessoryInfoForPrint(mock.EKF_MOCK_ProductInfo));

            // Test for the method : ExportDeviceSpecificExtensionFiles.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ExportDeviceSpecificExtensionFiles(mParameterCollection, mock.EKF_MOCK_Des));

            // Test for the method : EnumVisibilityEval.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.EnumVisibilityEval(mock.EKF_MOCK_Des, mock.EKF_MOCK_Value, mock.EKF_MOCK_Description, mock.EKF_MOCK_ParameterCollection, out mock.EKF_MOCK_enumVisibility));

            // Test for the method : Convertsettingfile.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.Convertsettingfile(mock.EKF_MOCK_mName0, mock.EKF_MOCK_mName1, mock.EKF_MOCK_mName2, mock.EKF_MOCK_mName3, mock.EKF_MOCK_mName4, mock.EKF_MOCK_mName5, mock.EKF_MOCK_Des, ref mParameterCollection, ref mParameterCollection, out mock.EKF_MOCK_enumVisibility));

            // Test for the method : ConnectDevice Part 1.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ConnectDevice(mock.EKF_MOCK_Des, mock.EKF_MOCK_Des, mock.EKF_MOCK_Des, mock.EKF_MOCK_Des));

            // Test for the method : ConnectDevice Part 2.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ConnectDevice(mock.EKF_MOCK_Result, mock.EKF_MOCK_Des, mock.EKF_MOCK_Des, mock.EKF_MOCK_Des, mock.EKF_MOCK_Des));

            // Test for the method : AutoReadParameterCollection.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.AutoReadParameterCollection(ref mParameterCollection));

            // Test for the method : ApplyEKERule.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.ApplyEKERule(ref mock.EKF_MOCK_deviceFileInfo));

            // Test for the method : WriteBulkValues.
            Assert.ThrowsException<EKFConfigurationMgr.NotImplementedForEKFException>(() => objEKFConfigurationMgr.WriteBulkValues(mock.EKF_MOCK_Bulk_PNU, mock.EKF_MOCK_Bulk_PNU_Values));

            // Test for the method : SetSelectedColumnName.
            Assert.ThrowsException<System.NotImplementedException>(() => objEKFConfigurationMgr.SetSelectedColumnName(string.Empty, string.Empty, string.Empty));
        }
        #endregion NotImplemented test cases
        #endregion Unit Test Cases
    }
}
