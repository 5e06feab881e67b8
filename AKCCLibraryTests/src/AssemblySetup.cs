using Dorrevia.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AKCCLibrary.Tests
{
    /// <summary>
    /// The tests expect the data folder of an installed application (ProductConfig.xml, settings,
    /// parameter databases); the program sets it up in DeviceMgr.Init, so that runs once first.
    /// </summary>
    [TestClass]
    public class AssemblySetup
    {
        [AssemblyInitialize]
        public static void Init(TestContext context)
        {
            new DeviceMgr().Init();
        }
    }
}
