/*
 * Tests AKCCConfigurationMgr's main switch check against a mocked USB link. The fields hold
 * collaborators shared by the partial test class. The test initializes the product configuration
 * and data-access manager, then injects a Moq IUSBMyK into a new manager. It creates a
 * configuration to get the parameter collection, changes the main switch parameter's value and
 * checks the result. A callback writes the mock OEM file path through its ref argument.
 */
namespace AKCCLibrary.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Resources;
    using AKCCLibrary;
    using AKCCLibraryTests;
    using Dorrevia.Core;
    using Dorrevia.Framework;
    using Dorrevia.Utility;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Moq;

    /// <summary>
    /// Definition of AKCC configuration test method
    /// </summary>
    public partial class AKCCConfigurationMgrTests
    {
        /// <summary>
        /// object of 'AKCCConfigurationMgr'
        /// </summary>
        private AKCCConfigurationMgr objAKCCConfigurationMgr = new AKCCConfigurationMgr();

        /// <summary>
        /// private instance member referred from 'Mock_File_AKCC' class
        /// </summary>
        private readonly Mock_File_AKCC mock = new Mock_File_AKCC();

        /// <summary>
        /// private object member referred from 'PrivateObject'
        /// </summary>
        private PrivateObject obj = new PrivateObject(typeof(AKCCConfigurationMgr));

        /// <summary>
        /// Receives the collection produced by CreateNewConfiguration through its out argument.
        /// </summary>
        private Dictionary<string, IParameter> mParameterCollection = new Dictionary<string, IParameter>();
        private Dictionary<string, IParameter> mParameterCollection_empty = new Dictionary<string, IParameter>();
        private ConcurrentDictionary<string, IParameter> WriteParameterCollection = new ConcurrentDictionary<string, IParameter>();

        private readonly DAMgr nDa = new DAMgr();

        private readonly LogFile nL = new LogFile();

        private readonly ProductConfig pc = new ProductConfig();

        private readonly Settings s = new Settings();

        private readonly MAPMgr map = new MAPMgr();

        private readonly Parameter param = new Parameter();

        public Dictionary<uint, string> mDeviceVariant = new Dictionary<uint, string>();

        /// <summary>
        /// Check_MainSwitch_Status test method.
        /// </summary>
        [TestMethod]
        public void CheckMainSwitchONStatusTest()
        {
            pc.Init();
            // nDa is set up here because the manager's Init below receives it; pc is initialized
            // first since nDa takes it too.
            nDa.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, mock.AKCC_MOCK_User_Id, objHelpMgr, IPROJECTMGR);

            ConcurrentDictionary<string, IParameter> readcollection = new ConcurrentDictionary<string, IParameter>();

            Mock<IUSBMyK> settcommObj = new Mock<IUSBMyK>();
            // Init answers 1 for any argument values.
            settcommObj.Setup(i => i.Init(It.IsAny<int>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Dictionary<string, string>>())).Returns(1);
            // The mocked connection always reports itself as closed.
            settcommObj.Setup(o => o.IsOpen()).Returns(false);
            // A ref argument is matched by value, so this setup answers only for readcollection; the
            // manager reads into its own dictionary holding a copy of the main switch, which
            // carries the value set below.
            settcommObj.Setup(r => r.ReadBulkParameterValue(ref readcollection)).Returns(1);

            // This constructor injects the mock in place of a real device link.
            AKCCConfigurationMgr akccObj = new AKCCConfigurationMgr(settcommObj.Object);

            akccObj.Init(mock.AKCC_MOCK_mName0, mock.AKCC_MOCK_mName1, mock.AKCC_MOCK_mName2, mock.AKCC_MOCK_mName3, mock.AKCC_MOCK_mName4, mock.AKCC_MOCK_mName5, nL, pc, s, map, nDa, mock.AKCC_MOCK_User_Id, IPROJECTMGR);
            mDeviceMgr.Init();
            // Fills mParameterCollection, which supplies the main switch parameter used below.
            mock.AKCC_MOCK_Result = akccObj.CreateNewConfiguration(mock.AKCC_MOCK_User_Id, out this.mParameterCollection, mock.AKCC_MOCK_EmptyCbkFile, mock.AKCC_MOCK_Alphabetics, ref mock.AKCC_MOCK_m_ParameterCollection);

            // If the configuration produced no entry with this key, the out value is null and
            // setting Value on the next line throws.
            this.mParameterCollection.TryGetValue("Id_1048586", out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_objIParameter.Value = 1f;
            readcollection.TryAdd("Id_1048586", mock.AKCC_MOCK_objIParameter);
            // The test expects 1 when the main switch value is 1.
            mock.AKCC_MOCK_Result = akccObj.CheckMainSwitchONStatus();

            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // TryAdd does not overwrite an existing key, so the entry is removed before the same
            // object is added back with its new value.
            readcollection.TryRemove("Id_1048586", out mock.AKCC_MOCK_objIParameter);
            mock.AKCC_MOCK_objIParameter.Value = 10f;
            readcollection.TryAdd("Id_1048586", mock.AKCC_MOCK_objIParameter);
            // The test expects 0 for the value 10.
            mock.AKCC_MOCK_Result = akccObj.CheckMainSwitchONStatus();
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Moq callbacks for members with out or ref parameters need a delegate of matching shape,
        /// such as these.
        /// </summary>
        private delegate void ReadDeviceDelegate(out string mName3, out string mName1, out string version, out string address);
        private delegate void ReadDeviceOEMFileDelegate(ref string path);

        private void ReadDeviceOEMFile_CallBack(ref string path)
        {
            // Writing through ref hands the mock OEM file path back to the caller.
            path = mock.AKCC25_OEMS_FILEPATH;
        }
    }
}
