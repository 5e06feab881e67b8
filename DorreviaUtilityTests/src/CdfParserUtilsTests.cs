using System;
using System.Collections.Generic;
using System.IO;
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

        /// <summary>
        /// An empty phrase still takes its place, so the help text after it keeps the key of its
        /// position in the file, which is what a parameter's help index points at.
        /// </summary>
        [TestMethod()]
        public void parseHelpTextEmptyPhraseTest()
        {
            string helpFile = Path.GetTempFileName();
            File.WriteAllText(helpFile, "{\"Phrases\":[\"First\",\"\",\"Third\"]}");
            PrivateObject parser = new PrivateObject(typeof(CDF_Parser.CdfParserUtils));

            Dictionary<string, string> texts = (Dictionary<string, string>)parser.Invoke("parseHelpText", helpFile);

            Assert.AreEqual("Third", texts["2"]);
        }
    }
}
