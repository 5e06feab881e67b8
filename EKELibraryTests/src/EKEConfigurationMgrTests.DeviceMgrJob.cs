using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Dorrevia.Framework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EKELibrary.Tests
{
    public partial class EKEConfigurationMgrTests
    {
        /// <summary>
        /// The EKE1x job as the client runs it through DeviceMgr: open a settings file, change a
        /// parameter, save it with its checksum, open the file again and find the new value.
        /// </summary>
        [TestMethod]
        public void SaveAndReopenThroughDeviceMgrTest()
        {
            string path = "Mock_Data_EKE/Job.xml", n0 = "", n1 = "", n2 = "", n3 = "", n4 = "", n5 = "", description;
            File.Copy(mock.EKE_MOCK_EKE1A_CheckSum, path, true);
            var collection = new Dictionary<string, IParameter>();
            Assert.AreEqual(1, mDeviceMgr.OpenConfigurtion(path, ref n0, ref n1, ref n2, ref n3, ref n4, ref n5, ref collection, out description));
            collection["Par_StartUpTime"].Value = 120;
            var write = new ConcurrentDictionary<string, IParameter>();
            write["Par_StartUpTime"] = collection["Par_StartUpTime"];
            Assert.AreEqual(1, mDeviceMgr.SaveCollection(write, "SAVE", path));
            Assert.AreEqual(1, mDeviceMgr.AddCheckSumValue(path, path));
            mDeviceMgr.CloseDevice(path);
            collection = new Dictionary<string, IParameter>();
            Assert.AreEqual(1, mDeviceMgr.OpenConfigurtion(path, ref n0, ref n1, ref n2, ref n3, ref n4, ref n5, ref collection, out description));
            Assert.AreEqual(120f, collection["Par_StartUpTime"].Value);
        }
    }
}
