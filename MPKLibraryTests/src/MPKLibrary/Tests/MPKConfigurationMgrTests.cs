/*
 * Unit tests drive MPKConfigurationMgr and MPKDAMgr through their public members, and reach
 * non-public members of a second MPKConfigurationMgr through a PrivateObject wrapper; most tests
 * assert the integer status a call returns. Before each test, Init starts a DeviceMgr, sets the
 * thread culture from the device's default language, opens the EET configuration file into the
 * shared Mock_MPK holder and records the first ENUM parameter it finds. After each test, UnInit
 * closes and shuts down that manager and nulls the holder's fields. Many tests first build a
 * parameter collection by initialising the shared DAMgr and ERCConfigurationMgr and calling
 * CreateNewConfiguration, then give that collection to the manager under test. The holder supplies
 * the inputs and also receives the ref and out results, so one call's output can become a later
 * call's input.
 */
#region using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Dorrevia.Core;
using Dorrevia.Framework;
using Dorrevia.Utility;
using ERCLibrary;
using EKCLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

#endregion

namespace MPKLibrary.Tests
{
    /// <summary>
    /// MSTest builds a new instance of this class for each test method, so every field initializer
    /// below runs again for each test. Object state held in fields does not pass from one test to
    /// the next; only files and static members can carry over. ExcludeFromCodeCoverage keeps the
    /// test code itself out of coverage figures.
    /// </summary>
    [TestClass, System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class MPKConfigurationMgrTests
    {
        #region Initializations

        /// <summary>
        /// This data-access manager is the one passed to ERCConfigurationMgr.Init and
        /// MPKConfigurationMgr.Init. Tests call its own Init with the same six names they give the
        /// configuration managers before they build a collection.
        /// </summary>
        private readonly Dorrevia.Core.DAMgr nDa = new DAMgr();

        private readonly Dorrevia.Utility.LogFile nL = new LogFile();

        private readonly ProductConfig pc = new ProductConfig();

        private readonly Settings s = new Settings();

        /// <summary>
        /// Passed unchanged to every Init call that takes it, including the comm object's Init.
        /// InitTest replaces it with the null IMAPMGR once.
        /// </summary>
        private readonly MAPMgr map = new MAPMgr();

        /// <summary>
        /// Holds a real ProjectMgr, unlike the null interface fields further down. It is the last
        /// argument of every manager Init call in this class.
        /// </summary>
        private readonly ProjectMgr IPROJECTMGR = new ProjectMgr();

        /// <summary>
        /// PrivateObject(Type) creates its own MPKConfigurationMgr through the default constructor
        /// and calls non-public members by name through Invoke. That instance is separate from
        /// objMPKConfigurationMgr. For this reason, the tests that use obj repeat SetCommObject,
        /// Init and SetParameterCollection through obj before they call the private method.
        /// </summary>
        private readonly PrivateObject obj = new PrivateObject(typeof(MPKConfigurationMgr));

        /// <summary>
        /// Most tests call this instance directly. Calls on it do not configure the instance inside
        /// obj, and calls on obj do not configure this one.
        /// </summary>
        private readonly MPKConfigurationMgr objMPKConfigurationMgr = new MPKConfigurationMgr();

        /// <summary>
        /// Produces the parameter collections the MPK tests need. Exception_MPKTest expects
        /// MPKConfigurationMgr.CreateNewConfiguration to throw NotImplementedForMPKException, so
        /// the collections come from CreateNewConfiguration on this manager.
        /// </summary>
        private readonly ERCConfigurationMgr objERCConfigurationMgr = new ERCConfigurationMgr();

        private readonly EKCConfigurationMgr objEKCConfigurationMgr = new EKCConfigurationMgr();

        /// <summary>
        /// Exercised by MPKDAMgrTest, GetQueryMPKDAMgrTest and the GetParameterList filtering test.
        /// Its UnInit is expected to throw a plain NotImplementedException.
        /// </summary>
        private readonly MPKDAMgr objMPKDAMgr = new MPKDAMgr();

        /// <summary>
        /// Holds the input values and also receives the ref and out results. Tests pass its fields
        /// by ref or out, so a result written into a field by one call is read by later calls in
        /// the same test.
        /// </summary>
        private readonly MPKLibraryTests.Mock_MPK mock = new MPKLibraryTests.Mock_MPK();

        private readonly ConcurrentDictionary<string, IParameter> WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();

        /// <summary>
        /// Each test that needs a serial port assigns a fresh RS232ModbusRTU here. The field is
        /// passed by ref to SetCommObject and stays null in the other tests.
        /// </summary>
        private ICommObject mCommObject = null;

        /// <summary>
        /// Created and initialised in Init and set to null in UnInit.
        /// GetVisibilityParameterListTest and MPKDAMgrTest call its Init a second time inside the
        /// test.
        /// </summary>
        private IDeviceMgr mDeviceMgr = null;

        /// <summary>
        /// These readonly interface fields are never assigned, so they stay null. InitTest passes
        /// ILOGFILE, IPRODUCTCONFIG, ISETTINGS, IMAPMGR and IDAMGR one at a time in place of the
        /// real object. objHelpMgr is the help-manager argument of every DAMgr.Init and
        /// MPKDAMgr.Init call here.
        /// </summary>
        private readonly IHelpMgr objHelpMgr = null;

        private readonly ILogFile ILOGFILE = null;

        private readonly IProductConfig IPRODUCTCONFIG = null;

        private readonly ISettings ISETTINGS = null;

        private readonly IMAPMgr IMAPMGR = null;

        private readonly IDAMgr IDAMGR = null;

        #endregion

        #region CommonMethods

        /// <summary>
        /// Runs before each test method. It leaves the device manager initialised and the mock
        /// holding the EET file's names, parameters and first ENUM parameter. Tests can then use
        /// these without opening the file again.
        /// </summary>
        [TestInitialize]
        public void Init()
        {
            // Both values are filled by the out calls below. The device's default language is what
            // selects the culture.
            System.Globalization.CultureInfo culture = null;
            string language;
            mDeviceMgr = new DeviceMgr();
            IDAMgr ida = new DAMgr();
            // Init runs first because every later call in this method goes through this same
            // manager.
            mDeviceMgr.Init();

            #region Set up the culture

            mDeviceMgr.GetDefaultLanguage(out language);
            mDeviceMgr.GetLanguageCulture(language, out culture);
            // Setting CurrentCulture on the test thread makes culture-sensitive parsing,
            // formatting and case conversion on this thread follow the device's default language.
            // That includes the ToUpper comparison below. SetCurrentCulture hands the same culture
            // to the device manager.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            mDeviceMgr.SetCurrentCulture(culture);
            #endregion

            // Empties the mock's collection before OpenConfigurtion fills it through its ref
            // argument.
            mock.MPK_MOCK_mParameterCollection.Clear();

            #region OPEN CONFIGURATION FILE and READ PARAMETER COLLECTION

            // The EET file path and the six _EET name fields are passed by ref, so the values read
            // from the file are written back into the mock. The parameters land in
            // mParameterCollection, which FactoryResetTest later receives unchanged as its input.
            // The description comes back through the out argument.
            mDeviceMgr.OpenConfigurtion(mock.MPK_MOCK_ConfigFilePath_EET, ref mock.MPK_MOCK_mName0_EET, ref mock.MPK_MOCK_mName1_EET, ref mock.MPK_MOCK_mName2_EET, ref mock.MPK_MOCK_mName3_EET, ref mock.MPK_MOCK_mName4_EET, ref mock.MPK_MOCK_mName5_EET, ref mock.MPK_MOCK_mParameterCollection, out mock.MPK_MOCK_mDescription);

            // Walks the collection by position with ElementAt. Each step re-enumerates the
            // dictionary, so positions follow the dictionary's enumeration order.
            for (int i = 0; i < mock.MPK_MOCK_mParameterCollection.Count; i++)
            {
                string strDataType = "";
                mock.MPK_MOCK_mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.MPK_MOCK_mDatatypeColumnName, out strDataType);

                // ToUpper makes the match case-insensitive: a data type of "Enum" becomes "ENUM"
                // and matches. The break keeps only the first match. If no parameter is ENUM,
                // mEnumParameterName and mEnum keep whatever the mock started with.
                if (strDataType.ToUpper() == "ENUM")
                {
                    mock.MPK_MOCK_mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.MPK_MOCK_mNameColumnName, out mock.MPK_MOCK_mEnumParameterName);
                    mock.MPK_MOCK_mParameterCollection.ElementAt(i).Value.GetColumnValue(mock.MPK_MOCK_mEnumColumnName, out mock.MPK_MOCK_mEnum);

                    break;
                }
            }

            #endregion
        }

        /// <summary>
        /// Runs after each test method, including failed ones, so the device manager is shut down
        /// even when an assertion throws.
        /// </summary>
        [TestCleanup]
        public void UnInit()
        {
            // Guards the case where Init threw before mDeviceMgr was assigned.
            if (mDeviceMgr != null)
            {
                #region Close the Openned Parameter and configs

                // CloseDevice is called only when a config path is set, and it runs while the
                // manager is still initialised, before its UnInit.
                if (!string.IsNullOrEmpty(mock.MPK_MOCK_mConfigFilePath))
                {
                    mDeviceMgr.CloseDevice(mock.MPK_MOCK_mConfigFilePath);
                }
                #endregion

                mDeviceMgr.UnInit();
            }

            #region
            // Nulls the mock's string fields, the collection and mDeviceMgr after the device is
            // released. Clearing mDeviceMgr means a repeated cleanup on this instance skips the
            // close and shutdown block above.
            mock.MPK_MOCK_mGroupColumnName = null;
            mock.MPK_MOCK_mNameColumnName = null;
            mock.MPK_MOCK_mDatatypeColumnName = null;
            mock.MPK_MOCK_mEnumColumnName = null;
            mock.MPK_MOCK_mUnitColumnName = null;
            mock.MPK_MOCK_mMinColumnName = null;
            mock.MPK_MOCK_mMaxColumnName = null;
            mock.MPK_MOCK_mDefaultValueColumnName = null;
            mock.MPK_MOCK_mReadOnlyColumnName = null;
            mock.MPK_MOCK_mConfigName = null;
            mock.MPK_MOCK_mConfigFilePath = null;
            mock.MPK_MOCK_mEnumParameterName = null;
            mock.MPK_MOCK_mEnum = null;
            mock.MPK_MOCK_mName0 = null;
            mock.MPK_MOCK_mName1 = null;
            mock.MPK_MOCK_mName2 = null;
            mock.MPK_MOCK_mDescription = null;
            mock.MPK_MOCK_mDefaultLocation = null;
            mDeviceMgr = null;
            mock.MPK_MOCK_mParameterCollection = null;
            #endregion
        }

        /// <summary>
        /// Copies the ProductConfig.xml under Mock_Data_MPK into the application data folder, but
        /// only when no file is already there. An existing file is never replaced, even though Copy
        /// is told to overwrite.
        /// </summary>
        public void CreateDirectory()
        {
            // The target is built from Constants.AppDataPath with a backslash separator. The
            // source is a relative path, so it is resolved against the process's current
            // directory, which is normally the test output folder.
            string dir = "" + Constants.AppDataPath + "\\ProductConfig.xml";
            string path = @"Mock_Data_MPK/ProductConfig.xml";
            if (!System.IO.File.Exists(dir))
            {
                try
                {
                    // Only IOException is caught and written to the console. Other failures, such
                    // as UnauthorizedAccessException, propagate to the caller.
                    System.IO.File.Copy(path, dir, true);
                }
                catch (System.IO.IOException iox)
                {
                    Console.WriteLine(iox.Message);
                }
            }
        }

        #endregion

        #region TestMethods
        #region CommonTestMethods

        /// <summary>
        /// Builds a full serial setup before disconnecting. The manager gets an RS232ModbusRTU
        /// through SetCommObject, the port is then initialised with 19200 baud, even parity, one
        /// stop bit and 8 data bits, and a device key comes from the EET config path. With all of
        /// that in place, DisconnectDevice is expected to return 1.
        /// </summary>
        [TestMethod]
        public void DisconnectDeviceTest()
        {
            // Called for its side effects only; the returned device info is discarded.
            objMPKConfigurationMgr.GetConnectedDeviceInfo();

            RS232ModbusRTU commObject = new RS232ModbusRTU();
            mCommObject = commObject;
            // The cast gives access to the port-specific Init. It throws InvalidCastException only
            // if RS232ModbusRTU does not implement IRS232ModbusRTU.
            IRS232ModbusRTU objCommObject = (IRS232ModbusRTU)mCommObject;

            objMPKConfigurationMgr.SetCommObject(mock.MPK_MOCK_CommPort, ref mCommObject);

            // Init is called on the same object that was handed to the manager, after the
            // hand-over.
            objCommObject.Init(mock.MPK_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.MPK_MOCK_mName0, nL, pc, s, map);

            objMPKConfigurationMgr.SetDeviceKey(mock.MPK_MOCK_ConfigFilePath_EET);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.DisconnectDevice();

            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void GetUnitCollectionsTest()
        {
            // GetCommKey's result is discarded. The call precedes GetUnitCollections, and
            // CollectionAssert.AreEqual then requires the expected and actual unit collections to
            // match element by element in the same order.
            objMPKConfigurationMgr.GetCommKey();
            mock.MPK_MOCK_GetUnitCollections_Result = objMPKConfigurationMgr.GetUnitCollections();
            CollectionAssert.AreEqual(mock.MPK_MOCK_GetUnitCollections, mock.MPK_MOCK_GetUnitCollections_Result);
        }

        [TestMethod]
        public void GetDeviceChangedStatusTest()
        {
            // Name1 is set to a fixed string before the connected-device info is read. That info
            // object is then passed back in with the mock device type, and the status is written
            // into mock.MPK_MOCK_DeviceStatus by ref.
            objMPKConfigurationMgr.SetName1("Programming Key");
            mock.MPK_MOCK_connectedDeviceInfo = objMPKConfigurationMgr.GetConnectedDeviceInfo();

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.GetDeviceChangedStatus(mock.MPK_MOCK_connectedDeviceInfo, mock.MPK_MOCK_DeviceType, ref mock.MPK_MOCK_DeviceStatus);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        #endregion

        #region InternalMethods

        [TestMethod]
        public void ResolveParameterValueTest()
        {
            // Calls ResolveParameterValue with a single register holding -1, and again with one
            // holding 1. The data types used are Int, Float, Double and Enum; Double and Enum are
            // tried only with -1. Every combination must return 1. Each call writes its float
            // output into the same mock field, so only the last value survives.
            ResponseInfo objResponse = new ResponseInfo();
            objResponse.registerValue = new int[] { -1 };

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveParameterValue(objResponse, mock.MPK_MOCK_DataType_Int, 1f, out mock.MPK_MOCK_Empty_Float);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            ResponseInfo objResponse_Else = new ResponseInfo();
            objResponse_Else.registerValue = new int[] { 1 };

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveParameterValue(objResponse_Else, mock.MPK_MOCK_DataType_Int, 1f, out mock.MPK_MOCK_Empty_Float);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveParameterValue(objResponse, mock.MPK_MOCK_DataType_Float, 1f, out mock.MPK_MOCK_Empty_Float);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveParameterValue(objResponse_Else, mock.MPK_MOCK_DataType_Float, 1f, out mock.MPK_MOCK_Empty_Float);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveParameterValue(objResponse, mock.MPK_MOCK_DataType_Double, 1f, out mock.MPK_MOCK_Empty_Float);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveParameterValue(objResponse, mock.MPK_MOCK_DataType_Enum, 1f, out mock.MPK_MOCK_Empty_Float);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void ResolveValueTest()
        {
            // The ERC manager, the product config and the data-access manager are initialised in
            // this order with the default names. CreateNewConfiguration then writes a new
            // collection into mock.MPK_MOCK_mParameterCollection through its out argument, which
            // gives the test real parameters to resolve.
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo);

            // If the key is missing, TryGetValue leaves objIParameter null, and the DataType
            // assignments below throw NullReferenceException.
            mock.MPK_MOCK_mParameterCollection.TryGetValue("Accumulated Compressor run time", out mock.MPK_MOCK_objIParameter);

            // With the parameter's own data type, resolving "0" is expected to return 0.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveValue(mock.MPK_MOCK_objIParameter, "0", out mock.MPK_MOCK_Des);

            Assert.AreEqual(0, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_mParameterCollection.TryGetValue("Accumulated Compressor run time", out mock.MPK_MOCK_objIParameter);
            // The dictionary holds the parameter object itself, so setting DataType here also
            // changes the entry inside the collection. After this line the parameter is treated as
            // BIT, and resolving "0" is expected to return 1.
            mock.MPK_MOCK_objIParameter.DataType = "BIT";
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveValue(mock.MPK_MOCK_objIParameter, "0", out mock.MPK_MOCK_Des);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // After switching the same object to ENUM, resolving "1" is expected to return 0.
            mock.MPK_MOCK_objIParameter.DataType = "ENUM";
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.ResolveValue(mock.MPK_MOCK_objIParameter, "1", out mock.MPK_MOCK_Des);

            Assert.AreEqual(0, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void convertToOnOffTest()
        {
            // Calls the private convertToOnOff through PrivateObject: false maps to "Off" and true
            // to "On". Convert.ToString turns a null return into an empty string, so a null result
            // fails the assertion instead of throwing.
            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"convertToOnOff", false));
            Assert.AreEqual("Off", mock.MPK_MOCK_Des);
            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"convertToOnOff", true));
            Assert.AreEqual("On", mock.MPK_MOCK_Des);
        }

        #endregion

        [TestMethod]
        public void InitTest()
        {
            // Calls Init on one instance 20 times, each call reusing the state left by the
            // previous one. It starts with the default names and then the EET names. Next, each of
            // the six names is replaced in turn by the null string and then by the empty string.
            // Then the logging, product-config, settings, map and data-access arguments are each
            // replaced by a null interface field. A final call repeats the defaults. Every call is
            // expected to return 1.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // From here on, each call differs from the first call in exactly one argument, so a
            // failing assertion points to the argument that caused it.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_Null_String, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_Null_String, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);


            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_Null_String, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_Null_String, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_Null_String, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_Null_String, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_Empty_String, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_Empty_String, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_Empty_String, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_Empty_String, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_Empty_String, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_Empty_String, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // The five calls below pass, in turn, a null logging object, product config, settings,
            // map manager and data-access manager, with every other argument valid.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, ILOGFILE, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, IPRODUCTCONFIG, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, ISETTINGS, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, IMAPMGR, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, IDAMGR, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // A last call with the default arguments shows the instance still initialises with
            // valid input after all the null and empty variants.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void IsOnlineDeviceTest()
        {
            // Before any comm object is set, IsOnlineDevice is expected to return false.
            mock.MPK_MOCK_BoolResult = objMPKConfigurationMgr.IsOnlineDevice();
            Assert.IsFalse(mock.MPK_MOCK_BoolResult);

            RS232ModbusRTU commObject = new RS232ModbusRTU();
            mCommObject = commObject;

            // IsOnlineDevice returns true right after SetCommObject, even though the port's Init
            // is never called in this test.
            objMPKConfigurationMgr.SetCommObject(mock.MPK_MOCK_CommPort, ref mCommObject);

            mock.MPK_MOCK_BoolResult = objMPKConfigurationMgr.IsOnlineDevice();
            Assert.IsTrue(mock.MPK_MOCK_BoolResult);
        }

        [TestMethod]
        public void GetProductSpecificInfoFromParametersTest()
        {
            // The first collection comes from the default names. When the MPK manager reads
            // product-specific info from it, the result must equal the mock's list of empty
            // values, in order.
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo);

            objMPKConfigurationMgr.SetParameterCollection(mock.MPK_MOCK_mParameterCollection);
            mock.MPK_MOCK_ProductSpecificInfo_Empty = objMPKConfigurationMgr.GetProductSpecificInfoFromParameters();
            CollectionAssert.AreEqual(mock.MPK_MOCK_ProductSpecificInfo_Empty, mock.MPK_MOCK_ProductSpecificInfo_Data_EmptyValues);

            // Clears the product info and uninitialises the ERC manager. It then builds a second
            // configuration from the _2X names and path.
            mock.MPK_MOCK_ProductSpecificInfo.Clear();
            objERCConfigurationMgr.UnInit();
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0_2X, mock.MPK_MOCK_mName1_2X, mock.MPK_MOCK_mName2_2X, mock.MPK_MOCK_mName3_2X, mock.MPK_MOCK_mName4_2X, mock.MPK_MOCK_mName5_2X, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0_2X, mock.MPK_MOCK_mName1_2X, mock.MPK_MOCK_mName2_2X, mock.MPK_MOCK_mName3_2X, mock.MPK_MOCK_mName4_2X, mock.MPK_MOCK_mName5_2X, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath_2X, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo);

            // The MPK manager's Name0 is switched to the _2X value and it reads again. No
            // assertion follows, so this part passes as long as the call does not throw.
            objMPKConfigurationMgr.SetName0(mock.MPK_MOCK_mName0_2X);
            objMPKConfigurationMgr.GetProductSpecificInfoFromParameters();
        }

        [TestMethod]
        public void SaveConfigurationAsXMLTest()
        {
            // The first two saves are expected to return -18. The first uses a null collection.
            // The second uses mock.MPK_MOCK_ParameterCollection, which has not yet been filled by
            // CreateNewConfiguration at this point.
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);

            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName1_2X);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_mParameterCollection_Null, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual((-18), mock.MPK_MOCK_Result);

            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName1_2X);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual((-18), mock.MPK_MOCK_Result);

            // Builds a real collection with the default names and re-initialises the MPK manager.
            // Saving it to the default config path is then expected to return 1.
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo);
            objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName1);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // The same collection saved to the mock's EmptyXmlFile_SaveAs path is expected to
            // return -310.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_EmptyXmlFile_SaveAs, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual((-310), mock.MPK_MOCK_Result);

            // The same save is repeated with Name2 set first to the _2X value and then to the EET
            // value. Both are expected to return 1, so Name2 alone does not make the save fail.
            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName1_2X);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName1_EET);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // Builds an EET collection into mock.MPK_MOCK_ParameterCollection and saves it to the
            // EET config file. A save of a matching collection and file is expected to return 1.
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_EET_ConfigFile, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfO_EET);
            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName1_EET);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_EET_ConfigFile, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // This save runs on the ERC manager, not the MPK one. With Name0 set to the empty
            // string, it is expected to return -310.
            objERCConfigurationMgr.SetName0(mock.MPK_MOCK_Empty_String);
            mock.MPK_MOCK_Result = objERCConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual((-310), mock.MPK_MOCK_Result);

            #region Cluster Testing

            mock.MPK_MOCK_ParameterCollection.Clear();
            mock.MPK_MOCK_ProductSpecificInfO_ERC112D.Clear();
            // Switches every manager to fixed ERC112D names and the matching config file. These
            // literal names replace the mock's values for the rest of the test.
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, "ERC112D", "080G3413", "080G3413-CFF(Blue LED with Buzzer)", "9.33", "PV02", nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, "ERC112D", "080G3413", "080G3413-CFF(Blue LED with Buzzer)", "9.33", "PV02", nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objMPKConfigurationMgr.Init(mock.MPK_MOCK_mName0, "ERC112D", "080G3413", "080G3413-CFF(Blue LED with Buzzer)", "9.33", "PV02", nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_ConfigFile_112D, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfO_ERC112D);

            // The parameter object's Value is set to 32767, the largest value a signed 16-bit
            // integer holds. Remove comes before Add because Add throws ArgumentException when the
            // key is already present. The same object is re-inserted under the same key. If the
            // key is missing, the Value assignment throws NullReferenceException first.
            mock.MPK_MOCK_ParameterCollection.TryGetValue("Access Set point", out mock.MPK_MOCK_objIParameter);
            mock.MPK_MOCK_objIParameter.Value = 32767;
            mock.MPK_MOCK_ParameterCollection.Remove("Access Set point");
            mock.MPK_MOCK_ParameterCollection.Add("Access Set point", mock.MPK_MOCK_objIParameter);
            // With Name2 matching the ERC112D data, saving the collection containing the edited
            // value is expected to return 1.
            objMPKConfigurationMgr.SetName2("ERC112D");
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.SaveConfigurationAsXML(mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_ConfigFile_112D, mock.MPK_MOCK_Description, mock.MPK_MOCK_VersionNo, 0);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            #endregion
        }

        [TestMethod]
        public void GetVisibilityParameterListTest()
        {
            // Sets all six names directly on the MPK manager. The same names then initialise the
            // other managers, and mDeviceMgr is initialised again before a collection is built.
            // The user name is used as the configuration name here.
            objMPKConfigurationMgr.SetName0(mock.MPK_MOCK_mName0);
            objMPKConfigurationMgr.SetName1(mock.MPK_MOCK_mName1);
            objMPKConfigurationMgr.SetName2(mock.MPK_MOCK_mName2);
            objMPKConfigurationMgr.SetName3(mock.MPK_MOCK_mName3);
            objMPKConfigurationMgr.SetName4(mock.MPK_MOCK_mName4);
            objMPKConfigurationMgr.SetName5(mock.MPK_MOCK_mName5);

            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            mDeviceMgr.Init();
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_UserName, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo);

            // GetVisibilityParameterList returns its list through an out variable. That variable
            // is reused when the EET collection is tested below, and both runs are expected to
            // return 1.
            objMPKConfigurationMgr.SetParameterCollection(mock.MPK_MOCK_mParameterCollection);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.GetVisibilityParameterList(out var visibileParameters);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_ConfigFilePath_EET, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfO_EET);

            objMPKConfigurationMgr.SetParameterCollection(mock.MPK_MOCK_ParameterCollection);
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.GetVisibilityParameterList(out visibileParameters);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

        }

        [TestMethod]
        public void EnableParameterProgrammingTest()
        {
            // After ChangeUser is called with the mName1 value, EnableParameterProgramming is
            // expected to return 0.
            this.objMPKConfigurationMgr.ChangeUser(mock.MPK_MOCK_mName1);
            mock.MPK_MOCK_Result = this.objMPKConfigurationMgr.EnableParameterProgramming();
            Assert.AreEqual(0, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void ConnectDeviceTest1()
        {
            // ConnectDevice is called on a manager that has had no comm object set and no Init,
            // and it is expected to return 0.
            mock.MPK_MOCK_Result = this.objMPKConfigurationMgr.ConnectDevice(1, mock.MPK_MOCK_CommName, mock.MPK_MOCK_ProtocolName, mock.MPK_MOCK_CommPort, mock.MPK_MOCK_DeviceType);

            Assert.AreEqual(0, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void MPKDAMgrTest()
        {
            // Setting the six names and then calling Init on the MPKDAMgr is expected to return 1.
            objMPKDAMgr.SetName0(mock.MPK_MOCK_mName0);
            objMPKDAMgr.SetName1(mock.MPK_MOCK_mName1);
            objMPKDAMgr.SetName2(mock.MPK_MOCK_mName2);
            objMPKDAMgr.SetName3(mock.MPK_MOCK_mName3);
            objMPKDAMgr.SetName4(mock.MPK_MOCK_mName4);
            objMPKDAMgr.SetName5(mock.MPK_MOCK_mName5);

            mock.MPK_MOCK_Result = this.objMPKDAMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // Builds a collection the usual way. It is handed to the configuration manager and
            // also passed by ref to the MPKDAMgr's GetParameterList. That call may replace or
            // change the mock's collection before the next calls use it.
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            mDeviceMgr.Init();
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_UserName, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_mConfigFilePath, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo);

            objMPKConfigurationMgr.SetParameterCollection(mock.MPK_MOCK_mParameterCollection);
            // With the mock user and a filled collection, GetParameterList is expected to return
            // 0. An empty user name or the mock's empty collection is expected to return -314.
            mock.MPK_MOCK_Result = objMPKDAMgr.GetParameterList(mock.MPK_MOCK_UserName, ref mock.MPK_MOCK_mParameterCollection);
            Assert.AreEqual(0, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetParameterList(mock.MPK_MOCK_Empty_String, ref mock.MPK_MOCK_mParameterCollection);
            Assert.AreEqual(-314, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetParameterList(mock.MPK_MOCK_UserName, ref mock.MPK_MOCK_mParameterCollection_Empty);
            Assert.AreEqual(-314, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void MPKDAMgrGetParameterListKeepsOnlyRowsThatListTheUserTest()
        {
            // "User" is user 1 in Dorrevia.UserMgr.db3; a row listing only user 12 is not his.
            DataTable table = new DataTable();
            // Each Rows.Add call creates and returns a new DataRow with the given "User" cell, so
            // each Parameter gets its own row from the same one-column table.
            table.Columns.Add("User");
            Dictionary<string, IParameter> collection = new Dictionary<string, IParameter>
            {
                { "Shared", new Parameter { ParameterDataRow = table.Rows.Add("1,2,3") } },
                { "Other user", new Parameter { ParameterDataRow = table.Rows.Add("12") } },
            };

            // "12" contains the character "1". Because the "Other user" entry is removed, the test
            // shows that the user is matched against whole comma-separated entries, not as a
            // substring. The ref dictionary is changed in place, and only "Shared" remains.
            Assert.AreEqual(0, objMPKDAMgr.GetParameterList(mock.MPK_MOCK_UserName, ref collection));

            CollectionAssert.AreEqual(new[] { "Shared" }, collection.Keys.ToList());
        }

        [TestMethod]
        public void WriteEETFirmwareOfWholeBlocksSucceedsAndRestartsTheKeyTest()
        {
            // An image of two whole 240-byte blocks, each accepted by the key.
            ResponseInfo response;
            // A Moq mock stands in for the serial port, and every Request15 call on it returns 1,
            // whatever its arguments. The mock uses Moq's default loose behaviour, so Request06 is
            // not set up and returns 0.
            Mock<IRS232ModbusRTU> port = new Mock<IRS232ModbusRTU>();
            port.Setup(p => p.Request15(It.IsAny<uint>(), It.IsAny<byte[]>(), It.IsAny<int>(), It.IsAny<int>(), out response)).Returns(1);
            ICommObject commObject = port.Object;
            // The same mocked port is given to the constructor and again through SetCommObject.
            MPKConfigurationMgr manager = new MPKConfigurationMgr(port.Object);
            manager.SetCommObject("COM1", ref commObject);

            // 480 bytes of zeros is the whole-block image. The write must return 1 even though
            // every Request06 call returns the default 0, so the result does not depend on
            // Request06's return value.
            Assert.AreEqual(1, manager.WriteEETFirmware(new FirmwareData { Data = new byte[480] }, new Mock<IController>().Object));

            // Verify with no Times argument passes if Request06 was called at least once with 100,
            // 11 and 1.
            port.Verify(p => p.Request06(100, 11, 1, out response));
        }

        [TestMethod]
        public void GetQueryMPKDAMgrTest()
        {
            // Asks GetQuery for each listed model name, and every query is expected to return 1.
            // Each query overwrites mock.MPK_MOCK_Des, so only the last query text remains.
            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_mName1, out mock.MPK_MOCK_Des);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery("ERC111B", out mock.MPK_MOCK_Des);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC112C, out mock.MPK_MOCK_Des);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC112D, out mock.MPK_MOCK_Des);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            // Re-initialises the MPKDAMgr with the ERC112DVSC value as Name1 before that model is
            // queried.
            objMPKDAMgr.Init(mock.MPK_MOCK_mName0, mock.MPK_MOCK_ERC112DVSC, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC112DVSC, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC113C, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC113D, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC211, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC213, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_ERC214, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            #region Misc Attempts

            // These queries use EET-style names, one of them a literal with a space. All are
            // expected to return 1.
            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery("EETc 11", out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_EETc21, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_EETc12, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_EETc22, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_EETa2W, out mock.MPK_MOCK_Des);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKDAMgr.GetQuery(mock.MPK_MOCK_EETa3W, out mock.MPK_MOCK_Des);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            #endregion
        }

        #endregion TestMethods

        #region ExceptionTestMethods

        [TestMethod]
        public void Exception_MPKTest()
        {
            // Assert.ThrowsException matches the exact exception type, not a derived one. So each
            // line proves that the member throws NotImplementedForMPKException itself. The test
            // stops at the first member that does not throw it. The ref and out arguments are mock
            // fields, because lambdas cannot capture ref or out locals.
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteRPCSingleData(mock.MPK_MOCK_Des, mock.MPK_MOCK_objIParameter));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.AddFactoryResetParameters());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ApplyEKERule(ref mock.MPK_MOCK_TempParameterCollection));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.AutoReadParameterCollection(ref mock.MPK_MOCK_mParameterCollection));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.AutoSave(mock.MPK_MOCK_Des, mock.MPK_MOCK_Description));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.AddFactoryResetParameters());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.Convertsettingfile(mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, mock.MPK_MOCK_Des, ref mock.MPK_MOCK_mParameterCollection, ref mock.MPK_MOCK_mParameterCollection, out mock.MPK_MOCK_enumVisibility));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigFilePath_EET, out mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_ConfigFilePath_EET, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfo));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.DisableParameterProgramming());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetConfigFilePath());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetConfigName());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetControllerBaudRate(ref mock.MPK_MOCK_Result));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.EnumVisibilityEval(mock.MPK_MOCK_Des, Convert.ToSingle(mock.MPK_MOCK_Value), mock.MPK_MOCK_Description, mock.MPK_MOCK_ParameterCollection_Concurrent, out mock.MPK_MOCK_enumVisibility));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ExportDeviceSpecificExtensionFiles(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_Des));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetAccessoryInfoForPrint(mock.MPK_MOCK_ProductSpecificInfo));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetDepedentBitParameterKeys(mock.MPK_MOCK_objIParameter, out mock.MPK_MOCK_Rule));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetDependentParameterfromVisibility(mock.MPK_MOCK_Description, mock.MPK_MOCK_mParameterCollection, out mock.MPK_MOCK_mParameterCollection_Empty));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetDeviceSpecificInfoViaUI());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetDeviceFileModel(mock.MPK_MOCK_Des, out mock.MPK_MOCK_Description, ref mock.MPK_MOCK_deviceFileInfo));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetDeviceSpecificInfoViaUI());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetEnumVisibilityRule(mock.MPK_MOCK_Des, Convert.ToSingle(mock.MPK_MOCK_Value), mock.MPK_MOCK_objIParameter, mock.MPK_MOCK_QuicksettingValueCollection, out mock.MPK_MOCK_Rule));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetERCActiveAlarms(out mock.MPK_MOCK_Result));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetFullCodeNumber(out mock.MPK_MOCK_Des));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetParameterCollection());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetPrimaryInfoForPrint(mock.MPK_MOCK_ProductSpecificInfo));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.GetSkipParameterlist(ref mock.MPK_MOCK_AttributeNames));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ISValidCheckSum(mock.MPK_MOCK_mConfigFilePath));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.LoadImage(out mock.MPK_MOCK_ImageList));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.Migrate(mock.MPK_MOCK_mConfigFilePath));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.MigrateProductSpecificInfo(mock.MPK_MOCK_mName1, ref mock.MPK_MOCK_ProductSpecificInfo));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.OpenCDFFile(mock.MPK_MOCK_ConfigName));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.OpenCDFFile(mock.MPK_MOCK_ConfigName, mock.MPK_MOCK_BoolResult));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.OpenConfiguration(mock.MPK_MOCK_ConfigName, ref mock.MPK_MOCK_mParameterCollection, out mock.MPK_MOCK_Des, mock.MPK_MOCK_ProductSpecificInfo));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ReadBulkData(ref mock.MPK_MOCK_ParameterCollection_Concurrent));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ReadCDFFileinRPC(ref mock.MPK_MOCK_ConfigName));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ResetActiveAlarms());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ReadRPCHistoryAlarms(out mock.MPK_MOCK_RPCHistoryAlarms));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.ReadRPCActiveAlarms(out mock.MPK_MOCK_RPCHistoryAlarms));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.SetCBKObject(ref mock.MPK_MOCK_ObjIExtractCBK));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.SkipFactoryResetParameters());
            // UnInit on the configuration manager is among the members expected to throw.
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.UnInit());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.Write6BCommand(mock.MPK_MOCK_Value_6B));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteAKCCSpecificValue(mock.MPK_MOCK_Result, mock.MPK_MOCK_Result));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteBulkData(ref mock.MPK_MOCK_ParameterCollection_Concurrent));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteFirmwareFile(mock.MPK_MOCK_FirmwareData, mock.MPK_MOCK_Controller));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteRPCSingleData(mock.MPK_MOCK_ConfigName, mock.MPK_MOCK_objIParameter));
            // Two calls expect a plain NotImplementedException instead: MPKDAMgr.UnInit and
            // SetSelectedColumnName.
            Assert.ThrowsException<NotImplementedException>(() => objMPKDAMgr.UnInit());
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteEKE100Firmware(mock.MPK_MOCK_FirmwareData, mock.MPK_MOCK_Controller));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.OpenEKE100ZipFile(mock.MPK_MOCK_mConfigFilePath, out mock.MPK_MOCK_FirmwareData));
            Assert.ThrowsException<MPKConfigurationMgr.NotImplementedForMPKException>(() => objMPKConfigurationMgr.WriteBulkValues(mock.MPK_MOCK_Bulk_PNU, mock.MPK_MOCK_Bulk_PNU_Values));
            Assert.ThrowsException<NotImplementedException>(() => objMPKConfigurationMgr.SetSelectedColumnName(string.Empty, string.Empty, string.Empty));
        }

        [TestMethod]
        public void eraceMPKDeviceTest()
        {
            // Sets up a real port on objMPKConfigurationMgr. The private call, however, runs on
            // obj's separate instance, which is why SetCommObject and Init are repeated through
            // obj. With this setup, eraceMPKDevice is expected to return -207.
            RS232ModbusRTU commObject = new RS232ModbusRTU();
            mCommObject = commObject;
            IRS232ModbusRTU objCommObject = (IRS232ModbusRTU)mCommObject;

            objMPKConfigurationMgr.SetCommObject(mock.MPK_MOCK_CommPort, ref mCommObject);

            objCommObject.Init(mock.MPK_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.MPK_MOCK_mName0, nL, pc, s, map);

            obj.Invoke(@"SetCommObject", mock.MPK_MOCK_CommPort, mCommObject);
            obj.Invoke(@"Init", mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);

            mock.MPK_MOCK_Result = Convert.ToInt32(obj.Invoke(@"eraceMPKDevice"));

            Assert.AreEqual((-207), mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void postWriteInstDataMPKTest()
        {
            // Uses the same port and initialisation steps as eraceMPKDeviceTest. The private
            // postWriteInstDataMPK called through obj is also expected to return -207.
            RS232ModbusRTU commObject = new RS232ModbusRTU();
            mCommObject = commObject;
            IRS232ModbusRTU objCommObject = (IRS232ModbusRTU)mCommObject;

            objMPKConfigurationMgr.SetCommObject(mock.MPK_MOCK_CommPort, ref mCommObject);

            objCommObject.Init(mock.MPK_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.MPK_MOCK_mName0, nL, pc, s, map);

            obj.Invoke(@"SetCommObject", mock.MPK_MOCK_CommPort, mCommObject);
            obj.Invoke(@"Init", mock.MPK_MOCK_mName0, mock.MPK_MOCK_mName1, mock.MPK_MOCK_mName2, mock.MPK_MOCK_mName3, mock.MPK_MOCK_mName4, mock.MPK_MOCK_mName5, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);

            mock.MPK_MOCK_Result = Convert.ToInt32(obj.Invoke(@"postWriteInstDataMPK"));

            Assert.AreEqual((-207), mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void preWriteInstDataMPKTest()
        {
            // First builds the EET collection, then initialises obj with the EET names and gives
            // it that collection through SetParameterCollection. Only after these steps is the
            // private preWriteInstDataMPK called, and it is expected to return -207.
            objERCConfigurationMgr.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            pc.Init();
            nDa.Init(mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, mock.MPK_MOCK_UserName, objHelpMgr, IPROJECTMGR);
            objERCConfigurationMgr.CreateNewConfiguration(mock.MPK_MOCK_ConfigName, out mock.MPK_MOCK_ParameterCollection, mock.MPK_MOCK_ConfigFilePath_EET, mock.MPK_MOCK_Description, ref mock.MPK_MOCK_ProductSpecificInfO_EET);

            RS232ModbusRTU commObject = new RS232ModbusRTU();
            mCommObject = commObject;
            IRS232ModbusRTU objCommObject = (IRS232ModbusRTU)mCommObject;

            objMPKConfigurationMgr.SetCommObject(mock.MPK_MOCK_CommPort, ref mCommObject);

            objCommObject.Init(mock.MPK_MOCK_CommPort, 19200, Parity.Even, StopBits.One, 8, mock.MPK_MOCK_mName0, nL, pc, s, map);

            obj.Invoke(@"SetCommObject", mock.MPK_MOCK_CommPort, mCommObject);
            obj.Invoke(@"Init", mock.MPK_MOCK_mName0_EET, mock.MPK_MOCK_mName1_EET, mock.MPK_MOCK_mName2_EET, mock.MPK_MOCK_mName3_EET, mock.MPK_MOCK_mName4_EET, mock.MPK_MOCK_mName5_EET, nL, pc, s, map, nDa, mock.MPK_MOCK_UserName, IPROJECTMGR);
            obj.Invoke(@"SetParameterCollection", mock.MPK_MOCK_ParameterCollection);

            mock.MPK_MOCK_Result = Convert.ToInt32(obj.Invoke(@"preWriteInstDataMPK"));

            Assert.AreEqual((-207), mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void IsProjectCompatibleWithDeviceTest()
        {
            // Sets the project info names and the mock's connected-device names to the EET values,
            // and expects matching names to return 1. Changing only the project's Name0 to the
            // mName1 value is expected to return -800.
            mock.MPK_MOCK_ProjectInfo.Name0 = mock.MPK_MOCK_mName0_EET;
            mock.MPK_MOCK_ProjectInfo.Name1 = mock.MPK_MOCK_mName1_EET;
            mock.MPK_MOCK_ProjectInfo.Name2 = mock.MPK_MOCK_mName2_EET;
            mock.MPK_MOCK_connectedDeviceInfo.Name0 = mock.MPK_MOCK_mName0_EET;
            mock.MPK_MOCK_connectedDeviceInfo.Name1 = mock.MPK_MOCK_mName1_EET;
            mock.MPK_MOCK_connectedDeviceInfo.Name2 = mock.MPK_MOCK_mName2_EET;
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.IsProjectCompatibleWithDevice(mock.MPK_MOCK_ProjectInfo, mock.MPK_MOCK_ConnectedDeviceInfo, mock.MPK_MOCK_ConfigFilePath_EET);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_ProjectInfo.Name0 = mock.MPK_MOCK_mName1;
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.IsProjectCompatibleWithDevice(mock.MPK_MOCK_ProjectInfo, mock.MPK_MOCK_ConnectedDeviceInfo, mock.MPK_MOCK_ConfigFilePath_EET);

            Assert.AreEqual((-800), mock.MPK_MOCK_Result);

            // An empty project Name0 is expected to return 1, so an empty name is not treated like
            // a mismatched one.
            mock.MPK_MOCK_ProjectInfo.Name0 = mock.MPK_MOCK_Empty_String;
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.IsProjectCompatibleWithDevice(mock.MPK_MOCK_ProjectInfo, mock.MPK_MOCK_ConnectedDeviceInfo, mock.MPK_MOCK_ConfigFilePath_EET);

            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void getDBVersion()
        {
            // Calls the private getDBVersion through PrivateObject for each model name and
            // compares the version string it returns. The names include "ERC112D VSC" with a
            // space, which gets its own version distinct from "ERC112D".
            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC111A"));
            Assert.AreEqual("2.58", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC112C"));
            Assert.AreEqual("10.26", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC112D"));
            Assert.AreEqual("12.82", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC112D VSC"));
            Assert.AreEqual("12.83", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC113C"));
            Assert.AreEqual("20.52", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC113D"));
            Assert.AreEqual("23.08", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC211"));
            Assert.AreEqual("2.02", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC213"));
            Assert.AreEqual("4.02", mock.MPK_MOCK_Des);

            mock.MPK_MOCK_Des = Convert.ToString(obj.Invoke(@"getDBVersion", "ERC214"));
            Assert.AreEqual("5.02", mock.MPK_MOCK_Des);
            objMPKConfigurationMgr.mAutoUnitCollection.Value.Add(10, "");
        }

        [TestMethod]
        public void GetFolderDlgFilterTest()
        {
            // The filter returned through the out variable is passed straight into
            // AddCheckSumValue, and both calls are expected to return 1.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.GetFolderDlgFilter(mock.MPK_MOCK_ProjectInfo, mock.MPK_MOCK_ConfigFilePath_EET, out var folderDlgFilter);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);

            mock.MPK_MOCK_Result = objMPKConfigurationMgr.AddCheckSumValue(folderDlgFilter);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void FactoryResetTest()
        {
            // The input is the EET collection that the test Init loaded into the mock. The out
            // argument writes the result back into the same field once the call returns, and the
            // same description string fills both string arguments.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.FactoryReset(mock.MPK_MOCK_mParameterCollection, mock.MPK_MOCK_Des, mock.MPK_MOCK_Des, out mock.MPK_MOCK_mParameterCollection);
            Assert.AreEqual(1, mock.MPK_MOCK_Result);
        }

        [TestMethod]
        public void CheckMainSwitchONStatusTest()
        {
            // Called on a manager with no comm object set and no Init, CheckMainSwitchONStatus is
            // expected to return 0.
            mock.MPK_MOCK_Result = objMPKConfigurationMgr.CheckMainSwitchONStatus();
            Assert.AreEqual(0, mock.MPK_MOCK_Result);
        }
        #endregion ExceptionTestMethods
    }
}
