using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Dorrevia.Utility.Tests
{
    [TestClass()]
    public class CdfParserUtilsTests
    {
        /// <summary>
        /// MSTest creates a new class instance per test method, so each test gets its own parser.
        /// </summary>
        private readonly CdfHeaderParserUtils mCDFParser = new CdfHeaderParserUtils();

        [TestMethod()]
        public void getName0FromDescriptionTest()
        {
            String result = mCDFParser.getName0FromDescription("", "");
            // The expected name is a fixed literal; the test fails if the helper returns anything
            // else.
            Assert.AreEqual("EIM", result);

        }
    }
}
