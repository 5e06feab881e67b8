/*
 * Checks that ucParametersDisplay reports ".xml" as its supported file extension, storing the
 * returned value in a mock field before comparing it.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using Dorrevia.T4CClientTests;

namespace Dorrevia.T4CClient.Tests
{
    [STATestClass]
    public class ucParametersDisplayTests
    {
        /// <summary>
        /// MSTest builds a new instance of this class for each test method, so these fields start
        /// fresh in every test.
        /// </summary>
        ucParametersDisplay objUCParameterDisplay = new ucParametersDisplay();
        Mock_T4CClient mock = new Mock_T4CClient();

        [TestMethod]
        public void getProductSupportedFileExtensionTest()
        {                     
            mock.CLIENT_MOCK_Extension = objUCParameterDisplay.getProductSupportedFileExtension();
            Assert.AreEqual(mock.CLIENT_MOCK_Extension, ".xml");           
        }
    }
}
