using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading;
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

        /// <summary>
        /// A parameter with decimals may have a fractional maximum; it is read as it stands.
        /// </summary>
        [TestMethod()]
        public void parseHeaderInfoFractionalMaxTest()
        {
            string jsonFile = Path.GetTempFileName();
            File.WriteAllText(jsonFile, "{\"Header\":{\"CodeNumbers\":[{\"CodeNumber\":\"084B\"}],\"Description\":\"EKF\",\"Name\":\"T1\"},\"Parameters\":[{\"Decimals\":1,\"Min\":-0.5,\"Max\":12.5}]}");

            int result = mCDFParser.parseHeaderInfo(jsonFile, out cdf_models.CdfModels.Header header, out cdf_models.CdfModels.CDFFileParser cdfFileParser);

            Assert.AreEqual(1, result);
            Assert.AreEqual(12.5, cdfFileParser.Parameters[0].Max);
        }

        /// <summary>
        /// The manual IO file is written, then the database build fails on the missing visib.js:
        /// the caller must get the failure code, not success.
        /// </summary>
        [TestMethod()]
        public void parseCdfFileDatabaseFailureTest()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "device.jso"), "{\"Header\":{\"AppType\":\"A1\",\"CodeNumbers\":[{\"CodeNumber\":\"084B\"}],\"Description\":\"EKF\",\"SWVersion\":100,\"Name\":\"T1\"},\"Alarms\":[],\"Groups\":[],\"Parameters\":[{\"Idx\":0,\"EnumIdx\":-1,\"EngUnitIdx\":-1,\"ItemType\":\"S\",\"DynMinIdx\":-1,\"DynMaxIdx\":-1,\"Name\":\"p0\"}],\"IOConfig\":[{\"Idx\":0,\"IOCategory\":1,\"PinName\":\"S1\",\"IOFunctionVarIdx\":0}]}");
            string cdfFile = folder + ".cdf";
            System.IO.Compression.ZipFile.CreateFromDirectory(folder, cdfFile);

            int result = new CDF_Parser.CdfParserUtils().ParseCdfFile(false, cdfFile, "EKF");

            Assert.AreEqual(-806, result);
        }

        /// <summary>
        /// On a machine with a decimal comma the fractional default and limits of a parameter are
        /// stored as the numbers they are, not cut to whole numbers.
        /// </summary>
        [TestMethod()]
        public void parseCdfFileFractionalValuesCommaCultureTest()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "visib.js"), "if (RuleId == 0) return 1;");
            File.WriteAllText(Path.Combine(folder, "device.jso"), "{\"Header\":{\"AppType\":\"A1\",\"CodeNumbers\":[{\"CodeNumber\":\"084B\"}],\"Description\":\"EKF\",\"SWVersion\":100,\"Name\":\"" + Path.GetFileNameWithoutExtension(folder) + "\"},\"Alarms\":[],\"Groups\":[{\"Idx\":0,\"Text\":\"Main\",\"Items\":[{\"Index\":1,\"ItemType\":\"G\"}]},{\"Idx\":1,\"Text\":\"Setup\",\"Items\":[{\"Index\":0,\"ItemType\":\"S\"}]}],\"Parameters\":[{\"Idx\":0,\"EnumIdx\":-1,\"EngUnitIdx\":-1,\"ItemType\":\"S\",\"DynMinIdx\":-1,\"DynMaxIdx\":-1,\"Name\":\"p0\",\"Label\":\"r01\",\"Text\":\"Cutout\",\"CopyType\":\"\",\"Decimals\":1,\"Default\":2.5,\"Min\":-0.5,\"Max\":12.5}],\"IOConfig\":[]}");
            string cdfFile = folder + ".cdf";
            System.IO.Compression.ZipFile.CreateFromDirectory(folder, cdfFile);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // The database is built before the product entry, which fails here for want of
                // ProductConfig.xml.
                new CDF_Parser.CdfParserUtils().ParseCdfFile(false, cdfFile, "EKF");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(Framework.Constants.AppDataPath, "Dorrevia.EKF_" + Path.GetFileNameWithoutExtension(folder) + "_1.00.db3")))
            {
                connection.Open();
                DataTable table = new DataTable();
                new SQLiteDataAdapter("select DefaultValue, Min, Max from tblParameters", connection).Fill(table);
                CollectionAssert.AreEqual(new object[] { 2.5, -0.5, 12.5 }, table.Rows[0].ItemArray);
            }
        }
    }
}
