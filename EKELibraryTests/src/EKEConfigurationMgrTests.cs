/*
 * Runs MSTest unit tests against objEKEConfigurationMgr, checking the status codes its Init,
 * UnInit and ResolveParameterValue return. Before each test, Init starts a DeviceMgr, applies that
 * manager's default language culture to the current thread, opens the configuration file into the
 * shared mock fields and records the first parameter whose data type column is ENUM. After each
 * test, UnInit closes and uninitializes that DeviceMgr and resets those mock fields to null, so
 * values from one test do not carry into the next. The null-valued readonly fields let a test pass
 * a null dependency in one argument slot at a time.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;

using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using EKELibrary;

namespace EKELibrary.Tests
{
    [TestClass()]
    [ExcludeFromCodeCoverage]
    public partial class EKEConfigurationMgrTests
    {
        private ICommObject mCommObject;
        /// <summary>
        /// Recreated before every test by Init, then released and set to null by UnInit, so each
        /// test works with its own DeviceMgr.
        /// </summary>
        private IDeviceMgr mDeviceMgr;
        

        private readonly ProductConfig pc_Null;
        /// <summary>
        /// Readonly fields held at null: InitTest passes one at a time in place of its live
        /// counterpart, and UnInitTest passes them all together, to see what status Init gives for
        /// each missing dependency.
        /// </summary>
        private readonly ILogFile ILOGFILE = null;
        private readonly IProductConfig IPRODUCTCONFIG = null;
        private readonly ISettings ISETTINGS = null;
        private readonly IMAPMgr IMAPMGR = null;
        private readonly IDAMgr IDAMGR = null;
        private readonly IProjectMgr IPROJECTMGR = null;
        private readonly IHelpMgr objHelpMgr;

        [TestInitialize]
        public void Init()
        {

            // Order matters: the manager is initialized before it reports its default language,
            // and that language name is turned into a CultureInfo before being applied to the
            // thread and the manager.
            mDeviceMgr = new DeviceMgr();
            mDeviceMgr.Init();
            mDeviceMgr.GetDefaultLanguage(out string culture);
            mDeviceMgr.GetLanguageCulture(culture, out CultureInfo cultureInfo);
            // The thread culture set here governs culture-sensitive calls on this thread,
            // including the ToUpper used in the loop below.
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            mDeviceMgr.SetCurrentCulture(cultureInfo);    // Means Mgr.SetCurrentCulture(Thread.CurrentThread.CurrentCulture);
            // Emptied so the collection starts with no entries before OpenConfigurtion receives it
            // by ref.
            mock.EKE_MOCK_mParameterCollection.Clear();

            //Init DevicTool

            mDeviceMgr.OpenConfigurtion(mock.EKE_MOCK_mConfigFilePath,ref mock.EKE_MOCK_mName0,ref mock.EKE_MOCK_mName1,ref mock.EKE_MOCK_mName2,ref mock.EKE_MOCK_mName3,ref mock.EKE_MOCK_mName4, ref mock.EKE_MOCK_mName5, ref mock.EKE_MOCK_mParameterCollection, out mock.EKE_MOCK_Description);
          


            // OpenConfigurtion has filled the name fields, the parameter collection and the
            // description; this loop scans the parameters in order and stops at the first one
            // whose data type column reads ENUM in any letter case.
            for (int i = 0; i < mock.EKE_MOCK_mParameterCollection.Count; i++)
            {
                string datatype = "";
                // Reads the data type cell of entry i; ElementAt walks the collection
                // positionally, so i follows the enumeration order, not a key.
                mock.EKE_MOCK_mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.EKE_MOCK_mDatatypeColumnName, out datatype);

                // Example: a cell of "enum" or "Enum" upper-cases to "ENUM" and matches; if no
                // parameter matches, the enum name and enum fields keep their previous values.
                if (datatype.ToUpper() == "ENUM")
                {
                    mock.EKE_MOCK_mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.EKE_MOCK_mNameColumnName, out mock.EKE_MOCK_mEnumParameterName);
                    mock.EKE_MOCK_mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.EKE_MOCK_mEnumColumnName, out mock.EKE_MOCK_mEnum);
                    // Breaking here keeps only the first ENUM parameter; any later ones are
                    // ignored.
                    break;
                }
            }
        }

        [TestCleanup]
        public void UnInit()
        {
            

            // Skipped when mDeviceMgr is null, so cleanup makes no calls on a manager that was
            // never created.
            if (mDeviceMgr != null)
            {
                // CloseDevice is called with the config path only when that path is set; UnInit on
                // the manager follows in either case.
                if (!string.IsNullOrEmpty(mock.EKE_MOCK_mConfigFilePath))
                {
                    mDeviceMgr.CloseDevice(mock.EKE_MOCK_mConfigFilePath);
                }
                mDeviceMgr.UnInit();
            }

            // Resets the shared mock fields so the next test's Init starts from nulls instead of
            // this test's values.
            mock.EKE_MOCK_mGroupColumnName = null;
            mock.EKE_MOCK_mNameColumnName = null;
            mock.EKE_MOCK_mDatatypeColumnName = null;
            mock.EKE_MOCK_mEnumColumnName = null;
            mock.EKE_MOCK_mUnitColumnName = null;
            mock.EKE_MOCK_mMinColumnName = null;
            mock.EKE_MOCK_mMaxColumnName = null;
            mock.EKE_MOCK_mDefaultValueColumnName = null;
            mock.EKE_MOCK_mReadOnlyColumnName = null;
            mock.EKE_MOCK_mConfigName = null;
            mock.EKE_MOCK_mConfigFilePath = null;
            mock.EKE_MOCK_mEnumParameterName = null;
            mock.EKE_MOCK_mEnum = null;
            mock.EKE_MOCK_mName0 = null;
            mock.EKE_MOCK_mName1 = null;
            mock.EKE_MOCK_mName2 = null;
            mock.EKE_MOCK_Description = null;
            mock.EKE_MOCK_mDefaultLocation = null;
            
            mDeviceMgr = null;
            mock.EKE_MOCK_mParameterCollection = null;
        }

        /// <summary>
        /// Copies ProductConfig.xml from the relative Mock_Data_EKE folder into
        /// Constants.AppDataPath only when no copy exists there; the variable destination supplies
        /// File.Copy's source path and source its target path. An IOException is written to the
        /// console and swallowed, while other exceptions reach the caller.
        /// </summary>
        public void CreateDirectory()
        {
            string source = Constants.AppDataPath + @"\ProductConfig.xml";
            string destination = "Mock_Data_EKE/ProductConfig.xml";

            if (!File.Exists(source))
            {
                try
                {
                    // Overwrite is true, though the File.Exists check above means the target is
                    // normally absent when this runs.
                    File.Copy(destination, source, true);
                }
                catch (IOException nIOException)
                {
                    Console.WriteLine(nIOException.Message);
                }
            }
        }

        /// <summary>
        /// Checks the status from objEKEConfigurationMgr.Init across repeated calls, alternate name
        /// sets, null or empty names and null dependencies. pc and nDa are initialized first
        /// because nDa.Init receives pc, and nDa is then handed to objEKEConfigurationMgr.Init.
        /// </summary>
        [TestMethod()]
        public void InitTest()
        {

            pc.Init();

            nDa.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3,
                     mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map, mock.EKE_MOCK_UserName, objHelpMgr, IPROJECTMGR);
                    
            // Valid  Inputs

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            // A status of 1 is expected; the identical call repeated next shows a second Init on
            // the same object must also return 1.
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            // The _B, _C and _D variants swap alternate names into some slots; each set is still
            // expected to give 1.
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_B, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_B, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_C, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3_C, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1_D, mock.EKE_MOCK_mName2_D, mock.EKE_MOCK_mName3_D, mock.EKE_MOCK_mName4_D, mock.EKE_MOCK_mName5_D, nL, pc, s, map,
               nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            //Invalid Inputs

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            // A null string in any one of the six name slots is expected to give 1, the same
            // status as valid names.
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_Null_String, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);
            
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_Null_String, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            // Empty strings in each name slot, one slot at a time, are likewise expected to give
            // 1.
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_mName5, nL, pc, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_Empty_String, nL, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
      
            //Null assignment

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, ILOGFILE, pc, s, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            // A null log file in the seventh slot still yields 1.
            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, IPRODUCTCONFIG, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            // The null product config is the only case in this test expected to fail, with -111;
            // null settings, map and DA arguments below all give 1.
            Assert.AreEqual(-111, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, ISETTINGS, map,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, IMAPMGR,
                nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                IDAMGR, mock.EKE_MOCK_UserName, IPROJECTMGR);

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            mock.EKE_MOCK_Result = objEKEConfigurationMgr.Init(mock.EKE_MOCK_mName0, mock.EKE_MOCK_mName1, mock.EKE_MOCK_mName2, mock.EKE_MOCK_mName3, mock.EKE_MOCK_mName4, mock.EKE_MOCK_mName5, nL, pc, s, map,
                 nDa, mock.EKE_MOCK_UserName, IPROJECTMGR);

            // A final call with all valid arguments expects 1 again, showing the object can still
            // initialize after the -111 failure above.
            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// UnInit is expected to return 1 both with no Init called in this test and after an Init
        /// whose arguments are all empty or null; the status of that Init is not checked.
        /// </summary>
        [TestMethod()]
        public void UnInitTest()
        {
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.UnInit();

            Assert.AreEqual(1, mock.EKE_MOCK_Result);

            objEKEConfigurationMgr.Init(mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String,
                mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String, mock.EKE_MOCK_Empty_String,
                mock.EKE_MOCK_Empty_String, ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR, IDAMGR, mock.EKE_MOCK_UserName, IPROJECTMGR);
            mock.EKE_MOCK_Result = objEKEConfigurationMgr.UnInit();

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
        }

        /// <summary>
        /// Each call sits in a try block whose catch sets the status to -111, so an exception shows
        /// up as a failed AreEqual(1, ...) on the status rather than as an unhandled exception.
        /// </summary>
        [TestMethod()]
        public void ResolveParameterValueTest()
        {
            //Valid Inputs

            try
            {
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveParameterValue(mock.EKE_MOCK_Value, mock.EKE_MOCK_DataType_Int, 1f, out mock.EKE_MOCK_ParameterValue);
            }
            catch (Exception)
            {
                mock.EKE_MOCK_Result = -111;
            }

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_ParameterValue, mock.EKE_MOCK_Output_Value);


            try
            {
                // Negative_Value with the integer type is expected to produce ScaleValue rather
                // than Output_Value.
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveParameterValue(mock.EKE_MOCK_Negative_Value, mock.EKE_MOCK_DataType_Int, 1f, out mock.EKE_MOCK_ParameterValue);
            }
            catch (Exception)
            {
                mock.EKE_MOCK_Result = -111;
            }

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_ScaleValue, mock.EKE_MOCK_ParameterValue);

            try
            {
                // The float type is expected to mirror the integer cases: Output_Value for Value
                // and ScaleValue for Negative_Value.
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveParameterValue(mock.EKE_MOCK_Value, mock.EKE_MOCK_DataType_Float, 1f, out mock.EKE_MOCK_ParameterValue);
            }
            catch (Exception)
            {
                mock.EKE_MOCK_Result = -111;
            }

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_Output_Value, mock.EKE_MOCK_ParameterValue);

            try
            {
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveParameterValue(mock.EKE_MOCK_Negative_Value, mock.EKE_MOCK_DataType_Float, 1f, out mock.EKE_MOCK_ParameterValue);
            }
            catch (Exception)
            {
                mock.EKE_MOCK_Result = -111;
            }

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_ScaleValue, mock.EKE_MOCK_ParameterValue);

            try
            {
                // With the third argument raised from 1f to 2f, the double type is expected to
                // produce convertedValue.
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveParameterValue(mock.EKE_MOCK_Value, mock.EKE_MOCK_DataType_Double, 2f, out mock.EKE_MOCK_ParameterValue);
            }
            catch (Exception)
            {
                mock.EKE_MOCK_Result = -111;
            }

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_convertedValue, mock.EKE_MOCK_ParameterValue);

            try
            {
                // The enum type with 2f is expected to give the same convertedValue as the double
                // case.
                mock.EKE_MOCK_Result = objEKEConfigurationMgr.ResolveParameterValue(mock.EKE_MOCK_Value, mock.EKE_MOCK_DataType_Enum, 2f, out mock.EKE_MOCK_ParameterValue);
            }
            catch (Exception)
            {
                mock.EKE_MOCK_Result = -111;
            }

            Assert.AreEqual(1, mock.EKE_MOCK_Result);
            Assert.AreEqual(mock.EKE_MOCK_convertedValue, mock.EKE_MOCK_ParameterValue);
        }
    }
}
