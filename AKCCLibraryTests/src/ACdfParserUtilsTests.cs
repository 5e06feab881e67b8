/*
 * Tests a description-file parser: header reading, phrase and language text parsing, XML writing
 * and SQLite saving. Public methods run on one parser instance held in a field, and private ones
 * are reached by name through PrivateObject. Each call's result is written into a field of the
 * mock and compared with an expected 1, 0 or -1 code, or with a value the mock supplies. Init
 * copies config files into the app data folder before every test. The later tests build small
 * description-file JSON in code, run the private parsing steps in order on a fresh parser, and
 * then inspect its private fields or the SQLite database it writes.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.IO;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using Dorrevia.Framework;
using AKCCLibraryTests;

namespace AKCCLibrary.Tests
{
    /// <summary>
    /// Test Class For ACDf Parser Utils.
    /// </summary>
    [TestClass]
    [ExcludeFromCodeCoverage]
    public class ACdfParserUtilsTests
    {
        /// <summary>
        /// Parser whose public methods the tests call directly. MSTest builds a new test-class
        /// instance for each test method, so state left on it by one test does not carry into
        /// another.
        /// </summary>
        private readonly CdfParserUtils objcdfParserUtils = new CdfParserUtils();
        /// <summary>
        /// Supplies the input paths, strings and expected values, and holds each result so the
        /// following Assert can read it. AKCC_MOCK_Result and AKCC_MOCK_HeaderInfo are overwritten
        /// by every call, so an assertion always sees the latest call.
        /// </summary>
        private readonly Mock_File_AKCC mock = new Mock_File_AKCC();
        /// <summary>
        /// A second parser, separate from objcdfParserUtils, built through PrivateObject so that
        /// private methods and fields can be reached by name. Fields set on it with SetField stay
        /// in place for later Invoke calls within the same test.
        /// </summary>
        PrivateObject obj = new PrivateObject(typeof(CdfParserUtils));

        /// <summary>
        /// Initial setup
        /// </summary>
        [TestInitialize]
        public void Init()
        {
            // The targets sit in the app data folder; the sources are relative paths, so they
            // resolve against the test run's working directory.
            string productConfigPath = Path.Combine(Constants.AppDataPath, "ProductConfig.xml");
            string variantsPath = Path.Combine(Constants.AppDataPath, "AKCC_Variants.txt");
            string testProductConfigPath = "Mock_Data_AKCC/ProductConfig.xml";
            string testVariantPath = "Mock_Data_AKCC/AKCC_Variants.txt";
            // Both copies depend only on ProductConfig.xml being absent. When the config file is
            // already there, the variants file is not checked or copied.
            if (!File.Exists(productConfigPath))
            {
                try
                {
                    // Overwrite is true, so a copy left by an earlier run is replaced rather than
                    // raising an IOException.
                    File.Copy(testProductConfigPath, productConfigPath, true);
                    File.Copy(testVariantPath, variantsPath, true);
                }
                catch (IOException ioExp)
                {
                    // A failed copy is only written to the console, so the test still runs and
                    // fails later on, in the step that needs the file.
                    System.Console.WriteLine(ioExp.Message);
                }
            }
        }

        /// <summary>
        /// Delete Database Files
        /// </summary>
        private void deleteDatabaseFiles()
        {
            // Each name starts with a backslash because it is joined to AppDataPath by string
            // concatenation rather than by Path.Combine.
            string[] deletePaths = new string[]
            {
                "\\Dorrevia.AKCC_5XX_084B4081_1.90.db3",
                "\\Dorrevia.AKCC_5XX_084B4081_1.91.db3",
                "\\Dorrevia.AKCC_5XX_084B4082_1.40.db3",
                "\\Dorrevia.AKCC_5XX_084B4082_14.0.db3",
                "\\Dorrevia.AKCC_5XX_084B4084_1.72.db3"
            };
            foreach (string path in deletePaths)
            {
                string deletePath = Constants.AppDataPath + path;
                // Only files that exist are deleted. A delete that raises an IOException is logged
                // and the loop moves on to the next name.
                if (File.Exists(deletePath))
                {
                    try
                    {
                        File.Delete(deletePath);
                    }
                    catch (IOException ioExp)
                    {
                        System.Console.WriteLine(ioExp.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Get Header Info Test
        /// </summary>
        [TestMethod]
        public void getHeaderInfoTest()
        {
            // getHeaderInfo is expected to return 1 for the three valid description files and 0
            // for every malformed, missing, null or empty input; no case here expects -1.
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_EmptyCdfFile);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_NotCdfFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_Single_Coil_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_Multi_Coil_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_Compact_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_SpecialCharacterFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_NumericFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_AlphaNumericSpecialCharPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_NullPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_WrongFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            mock.AKCC_MOCK_Result = objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_EmptyPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Get Name 0 From Description Test
        /// </summary>
        [TestMethod]
        public void getName0FromDescriptionTest()
        {
            // AKCC_MOCK_Des is set here and serves as both the input and the expected value for
            // the calls that follow.
            mock.AKCC_MOCK_Des = "AK-CC55";
            mock.AKCC_MOCK_Description = objcdfParserUtils.getName0FromDescription(mock.AKCC_MOCK_Des);
            Assert.AreEqual(mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Des);

            mock.AKCC_MOCK_Description = objcdfParserUtils.getName0FromDescription(mock.AKCC_MOCK_Des);
            Assert.AreEqual(mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Des);

            mock.AKCC_MOCK_Description = objcdfParserUtils.getName0FromDescription(mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(mock.AKCC_MOCK_Description, string.Empty);

            mock.AKCC_MOCK_Description = objcdfParserUtils.getName0FromDescription(mock.AKCC_MOCK_Numbers);
            Assert.AreEqual(mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Des);

            mock.AKCC_MOCK_Description = objcdfParserUtils.getName0FromDescription(mock.AKCC_MOCK_SpecialCharacter);
            Assert.AreEqual(mock.AKCC_MOCK_Description, mock.AKCC_MOCK_Des);

            mock.AKCC_MOCK_Description = objcdfParserUtils.getName0FromDescription(mock.AKCC_MOCK_Null_String);
            Assert.AreEqual(mock.AKCC_MOCK_Description, string.Empty);
        }

        /// <summary>
        /// Read Header Info Test
        /// </summary>
        [TestMethod]
        public void ReadHeaderInfoTest()
        {
            // The header read through the out parameter lands in the mock's field and is replaced
            // by each following call.
            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_Single_Coil_CdfFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_Multi_Coil_CdfFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_Compact_CdfFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
            
            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_Modified_Apptype, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_Empty_DeviceFile, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_Empty_CodeNumberCDF, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // A null path gives 0 rather than an exception, so ReadHeaderInfo handles null itself.
            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_NullPath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_EmptyCdfFile, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_NumericFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_EmptyPath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.ReadHeaderInfo(mock.AKCC_MOCK_DeviceFileCDF, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Handle Single Quote String Test
        /// </summary>
        [TestMethod]
        public void HandleSingleQuoteStringTest ()
        {
            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Alphabetics));
            Assert.AreEqual(mock.AKCC_MOCK_Alphabetics, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", "'", mock.AKCC_MOCK_Alphabetics));
            // A lone single quote is kept as it is (the parser's SQL takes values as parameters).
            // In that case the fallback text is ignored.
            Assert.AreEqual("'", mock.AKCC_MOCK_Text);

            // A non-empty first argument is returned unchanged and the second argument is ignored.
            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Alphabetics, mock.AKCC_MOCK_NotCdfFilePath));
            Assert.AreEqual(mock.AKCC_MOCK_Alphabetics, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Alphabetics));
            Assert.AreEqual(mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_Alphabetics));
            Assert.AreEqual(mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Numbers));
            Assert.AreEqual(mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_SpecialCharacter));
            Assert.AreEqual(mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String));
            Assert.AreEqual(mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_Text);

            mock.AKCC_MOCK_Text = System.Convert.ToString(obj.Invoke("handleSingleQuoteString", mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String));
            Assert.AreEqual(mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_Text);
        }

        /// <summary>
        /// Parse Header Info Test
        /// </summary>
        [TestMethod]
        public void parseHeaderInfoTest()
        {
            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_DeviceJsoFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_Empty_Code_deviceFile, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_EmptyJsoFile, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_EmptyPath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_NotCdfFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_NullPath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_NumericFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_SpecialCharacterFilePath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_AlphaNumericSpecialCharPath, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(-1, mock.AKCC_MOCK_Result);

            // This wrong path and the bare number and special-character strings that follow are
            // expected to give 0 rather than -1.
            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_WrongFilePath_Header, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_Numbers, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_SpecialCharacter, out mock.AKCC_MOCK_HeaderInfo);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Check If Column Exits Test
        /// </summary>
        [TestMethod]
        public void VCheckIfColumnExistsTest()
        {
            // The three valid databases are expected to report the column, and each malformed
            // database name, including null arguments, is expected to give the mock's false value.
            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Correct_AKCC_Compact);
            Assert.AreEqual(mock.AKCC_MOCK_Correct, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Correct_AKCC_MultiCoil);
            Assert.AreEqual(mock.AKCC_MOCK_Correct, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Correct_AKCC_SingleCoil);
            Assert.AreEqual(mock.AKCC_MOCK_Correct, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_TableName, mock.AKCC_MOCK_ColumnName, mock.AKCC_MOCK_Wrong_DatabaseName);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Numbers, mock.AKCC_MOCK_Numbers);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_SpecialCharacter, mock.AKCC_MOCK_SpecialCharacter);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath, mock.AKCC_MOCK_EmptyPath);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);

            mock.AKCC_MOCK_BoolResult = objcdfParserUtils.CheckIfColumnExists(mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath, mock.AKCC_MOCK_NullPath);
            Assert.AreEqual(mock.AKCC_MOCK_Wrong, mock.AKCC_MOCK_BoolResult);
        }

        /// <summary>
        /// Write To xml Test
        /// </summary>
        [TestMethod]
        public void WriteToxmlTest()
        {

            // The getHeaderInfo results are not checked. Its call and the parseHeaderInfo call
            // only prepare the header that the following WriteToxml call receives through the
            // mock's field.
            objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_Compact_CdfFilePath);
            objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_Compact_deviceFile, out mock.AKCC_MOCK_HeaderInfo);
            // Init runs again here so that the config and variants files are copied if
            // ProductConfig.xml is missing at this point.
            Init();
            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo, mock.AKCC_MOCK_Correct_AKCC_Compact, mock.AKCC_MOCK_AppEnumValues_Compact);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_Single_Coil_CdfFilePath);
            objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_DeviceJsoFilePath, out mock.AKCC_MOCK_HeaderInfo);
            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo, mock.AKCC_MOCK_Correct_AKCC_SingleCoil, mock.AKCC_MOCK_AppEnumValues_SingleCoil);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // Both this call and the next reuse the single-coil arguments and change only the
            // header being written.
            objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_Empty_Code_deviceFile, out mock.AKCC_MOCK_HeaderInfo);
            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo, mock.AKCC_MOCK_Correct_AKCC_SingleCoil, mock.AKCC_MOCK_AppEnumValues_SingleCoil);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_ModifiedSW_device, out mock.AKCC_MOCK_HeaderInfo);
            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo, mock.AKCC_MOCK_Correct_AKCC_SingleCoil, mock.AKCC_MOCK_AppEnumValues_SingleCoil);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            objcdfParserUtils.getHeaderInfo(mock.AKCC_MOCK_Multi_Coil_CdfFilePath);
            objcdfParserUtils.parseHeaderInfo(mock.AKCC_MOCK_MultiCoil_deviceFile, out mock.AKCC_MOCK_HeaderInfo);
            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo, mock.AKCC_MOCK_Correct_AKCC_MultiCoil, mock.AKCC_MOCK_AppEnumValues_MultiCoil);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo_Empty, mock.AKCC_MOCK_Empty_String, mock.AKCC_MOCK_Empty_String);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.WriteToxml(mock.AKCC_MOCK_HeaderInfo_Null, mock.AKCC_MOCK_Null_String, mock.AKCC_MOCK_Null_String);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);




        }

        /// <summary>
        /// Parse CDf File Test
        /// </summary>
        [TestMethod]
        public void ParseCDfFileTest()
        {
            // Database files left by earlier runs are removed first, so the parse calls below
            // start without them.
            deleteDatabaseFiles();
            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_EmptyCdfFile);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            // Init runs again so the config files are present before the remaining parse calls.
            Init();
            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_NotCdfFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_NumericFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_NullPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_AlphaNumericSpecialCharPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            // Each invalid input is expected to give 0 whether the first argument is true or
            // false.
            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_EmptyCdfFile);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_NotCdfFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_SpecialCharacterFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_NumericFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_NullPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_AlphaNumericSpecialCharPath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_SpecialCharacterFilePath);
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_Single_Coil_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_Multi_Coil_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_Compact_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_Single_Coil_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_Multi_Coil_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_Compact_CdfFilePath);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            // Modified files, including one with an empty help file and one with its language file
            // removed, are still expected to parse and give 1.
            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_Modified_Cdf);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_Empty_HelpFileCDF);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_ModifiedParseParameter);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_ModifiedSwVersionCDF);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(true, mock.AKCC_MOCK_RemovedLangFile);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Test Parse Help Text
        /// </summary>
        [TestMethod]
        public void ParseHelpText()
        {
            // CollectionAssert.AreEqual compares the two dictionaries pair by pair in enumeration
            // order, so the keys must come out in the same order as the mock's expected
            // dictionary.
            mock.AKCC_MOCK_LangResult = (Dictionary<string, string>)obj.Invoke("parseHelpText", mock.AKCC_MOCK_LangFile);
            CollectionAssert.AreEqual(mock.AKCC_MOCK_LangResult, mock.AKCC_MOCK_Lang);

            // parseLanguageText is expected to give the same dictionary as parseHelpText for the
            // same file.
            mock.AKCC_MOCK_LangResult = (Dictionary<string, string>)obj.Invoke("parseLanguageText", mock.AKCC_MOCK_LangFile);
            CollectionAssert.AreEqual(mock.AKCC_MOCK_LangResult, mock.AKCC_MOCK_Lang);

            mock.AKCC_MOCK_Result = objcdfParserUtils.parseCDfFile(false, mock.AKCC_MOCK_Modified_Cdf);
            Assert.AreEqual(1, mock.AKCC_MOCK_Result);
        }

        /// <summary>
        /// Add Manual Io Collection Test
        /// </summary>
        [TestMethod]
        public void AddManualIoCollectionTest()
        {
            // On a fresh parser, whose collections have not been filled, addManualIoCollection is
            // expected to return 0.
            mock.AKCC_MOCK_Result = System.Convert.ToInt32(obj.Invoke("addManualIoCollection"));
            Assert.AreEqual(0, mock.AKCC_MOCK_Result);
            // The result is not checked, so this only requires that addIOParameters runs without
            // throwing.
            obj.Invoke("addIOParameters");

        }

        /// <summary>
        /// Description file text with the given parameters, thermostatItems in the group
        /// "Thermostat", one alarm at bit 3 in the group "Alarms", and rootItems placed directly in
        /// the root group.
        /// </summary>
        private static string deviceFileText(string parameters, string rootItems, string thermostatItems)
        {
            return "{\"Header\":{\"AppType\":\"56\",\"CodeNumbers\":[{\"CodeNumber\":\"084B4084\",\"Text\":\"AK-CC55 Multi Coil\"}],\"Description\":\"AK-CC55 Multi Coil\",\"SWVersion\":172,\"Name\":\"084B4084\"}," +
                "\"Alarms\":[{\"Idx\":0,\"UniqueID\":1054591,\"Vid\":1010,\"Bit\":3,\"Label\":\"A01\",\"Text\":\"High temp. alarm\",\"TextIdx\":-1}]," +
                "\"Parameters\":[" + parameters + "]," +
                "\"Enumerations\":[],\"EngUnitTypes\":[{\"Idx\":0,\"Text\":\"°C\",\"UniqueID\":1,\"Factor\":1,\"Offset\":0}]," +
                "\"Groups\":[{\"Idx\":0,\"Text\":\"Main menu\",\"TextIdx\":-1,\"Items\":[" + rootItems + "{\"Index\":1,\"ItemType\":\"G\"},{\"Index\":2,\"ItemType\":\"G\"}]}," +
                "{\"Idx\":1,\"Text\":\"Thermostat\",\"TextIdx\":-1,\"Items\":[" + thermostatItems + "]}," +
                "{\"Idx\":2,\"Text\":\"Alarms\",\"TextIdx\":-1,\"Items\":[{\"Index\":0,\"ItemType\":\"A\"}]}]}";
        }

        /// <summary>
        /// Builds one parameter entry, with only the index, unique ID and label varying. The
        /// variable ID is 100 plus the index, so idx 1 gives Vid 101.
        /// </summary>
        private static string parameterText(int idx, int uniqueId, string label)
        {
            return "{\"Idx\":" + idx + ",\"UniqueID\":" + uniqueId + ",\"EngUnitIdx\":0,\"StorageType\":7,\"EnumIdx\":-1,\"ItemType\":\"S\",\"CopyType\":\"\",\"Default\":2,\"Min\":-50,\"Max\":50,\"Decimals\":1,\"DynMinIdx\":-1,\"DynMaxIdx\":-1,\"Vid\":" + (100 + idx) + ",\"Label\":\"" + label + "\",\"Text\":\"Cutout temp.\",\"TextIdx\":-1}";
        }

        /// <summary>
        /// Runs the steps of parseCDfFile that build the parameter list from an unpacked
        /// description file, up to the grouping, on a parser of its own.
        /// </summary>
        private static PrivateObject groupDeviceFile(string deviceText)
        {
            // A GUID in "N" format (32 hex digits with no hyphens) gives each call its own folder,
            // so tests do not read each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "AKCC_cdf_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "device.jso"), deviceText);
            // visib.js gets one line of rule text, so that it exists next to device.jso.
            File.WriteAllText(Path.Combine(folder, "visib.js"), "if (RuleId == 0) return 1;");
            // A new parser is used so that no collections or fields are shared with obj or with
            // another call.
            PrivateObject parser = new PrivateObject(typeof(CdfParserUtils));
            cdf_models.CdfModels.Header header;
            // The header must parse (result 1) before the private steps run; otherwise the test
            // stops here.
            Assert.AreEqual(1, ((CdfParserUtils)parser.Target).parseHeaderInfo(Path.Combine(folder, "device.jso"), out header));
            // The collections are created and the folder path is set before the add steps, which
            // fill those collections from the files in that folder.
            parser.Invoke("intializeCollections");
            parser.Invoke("intializeFilesPath", folder);
            parser.Invoke("addAlarmCollection");
            parser.Invoke("addParameterCollection");
            // Grouping runs last, after both the alarm and parameter collections are filled, since
            // the groups refer to alarms and parameters by index.
            parser.Invoke("addGroupParameters");
            return parser;
        }

        private static string saveDeviceFile(PrivateObject parser, string databaseName)
        {
            string databasePath = Path.Combine(Constants.AppDataPath, databaseName);
            // Deleting first means saveToDatabase writes to a new file and not to rows from an
            // earlier run. File.Delete does nothing if the file does not exist.
            File.Delete(databasePath);
            parser.Invoke("saveToDatabase", databaseName);
            // Returned as a SQLite connection string for the test to open.
            return "Data Source=" + databasePath;
        }

        /// <summary>
        /// A parameter whose unique ID is the start of an earlier one (1053671 after 10536710)
        /// appears once, so it keeps its plain key and gets no '#' suffix.
        /// </summary>
        [TestMethod]
        public void AddGroupParametersPrefixUniqueIdTest()
        {
            // 10536710 comes first, and 1053671 matches its first seven digits. Both sit in the
            // Thermostat group.
            PrivateObject parser = groupDeviceFile(deviceFileText(parameterText(0, 10536710, "r01") + "," + parameterText(1, 1053671, "r00"), "",
                "{\"Index\":0,\"ItemType\":\"P\"},{\"Index\":1,\"ItemType\":\"P\"}"));

            // The keys are read from the parser's private grouped collection after
            // addGroupParameters has run.
            var keys = ((Dictionary<string, cdf_models.CdfModels.TblParameters>)parser.GetField("mgroupParameterCollection")).Keys;
            // The shorter ID must keep its plain key "1053671" and must not get a "#1" suffix.
            CollectionAssert.Contains(keys, "1053671");
            CollectionAssert.DoesNotContain(keys, "1053671#1");
        }

        /// <summary>
        /// The application mode parameter (label o61) names the application's unique ID, which
        /// the variant list takes.
        /// </summary>
        [TestMethod]
        public void AddParameterCollectionApplicationModeTest()
        {
            string application = "{\"Idx\":0,\"UniqueID\":1056893,\"EngUnitIdx\":-1,\"StorageType\":2,\"EnumIdx\":0,\"ItemType\":\"S\",\"CopyType\":\"\",\"Default\":1,\"Min\":1,\"Max\":2,\"DynMinIdx\":-1,\"DynMaxIdx\":-1,\"Vid\":102,\"Label\":\"o61\",\"Text\":\"Application\",\"TextIdx\":-1}";
            // Replace swaps the empty Enumerations array from deviceFileText for one with two
            // values.
            PrivateObject parser = groupDeviceFile(deviceFileText(application, "", "{\"Index\":0,\"ItemType\":\"P\"}")
                .Replace("\"Enumerations\":[]", "\"Enumerations\":[{\"Idx\":0,\"Values\":[{\"Text\":\"Cabinet\",\"TextIdx\":-1,\"Value\":1},{\"Text\":\"Coldroom\",\"TextIdx\":-1,\"Value\":2}]}]"));

            // The expected value is "Id_" followed by the parameter's unique ID, the same form as
            // VariableName in the database tests below.
            Assert.AreEqual("Id_1056893", parser.GetField("mApplicationUID"));
        }

        /// <summary>
        /// A parameter placed directly in the root group has no group name. It is left out of the
        /// database, and the parameters in named groups are still saved.
        /// </summary>
        [TestMethod]
        public void SaveToDatabaseRootGroupParameterTest()
        {
            // Parameter 0 (1048586) goes straight into the root group through rootItems, and
            // parameter 1 (1053671) goes into Thermostat.
            PrivateObject parser = groupDeviceFile(deviceFileText(parameterText(0, 1048586, "r12") + "," + parameterText(1, 1053671, "r00"),
                "{\"Index\":0,\"ItemType\":\"P\"},", "{\"Index\":1,\"ItemType\":\"P\"}"));

            using (SQLiteConnection connection = new SQLiteConnection(saveDeviceFile(parser, "Dorrevia.AKCC_RootGroupTest.db3")))
            {
                connection.Open();
                // Only the named-group parameter is counted, and exactly one row with its variable
                // name is expected.
                SQLiteCommand command = new SQLiteCommand("select count(*) from tblParameters where VariableName = 'Id_1053671'", connection);
                Assert.AreEqual(1, System.Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        /// <summary>
        /// An alarm row keeps the bit position given in the description file.
        /// </summary>
        [TestMethod]
        public void SaveToDatabaseAlarmBitPositionTest()
        {
            // The alarm comes from deviceFileText itself: unique ID 1054591 at bit 3.
            PrivateObject parser = groupDeviceFile(deviceFileText(parameterText(0, 1053671, "r00"), "", "{\"Index\":0,\"ItemType\":\"P\"}"));

            using (SQLiteConnection connection = new SQLiteConnection(saveDeviceFile(parser, "Dorrevia.AKCC_BitPositionTest.db3")))
            {
                connection.Open();
                // Alarm rows are stored in tblParameters, under the same "Id_" plus unique ID
                // variable name as parameters.
                SQLiteCommand command = new SQLiteCommand("select BitPosition from tblParameters where VariableName = 'Id_1054591'", connection);
                Assert.AreEqual(3, System.Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        /// <summary>
        /// An empty phrase still takes its place, so the phrase after it keeps the key of its
        /// position in the file, in help, language and translated texts alike.
        /// </summary>
        [TestMethod]
        public void ParseTextEmptyPhraseTest()
        {
            string englishFile = Path.GetTempFileName();
            string danishFile = Path.GetTempFileName();
            // The middle phrase is empty in both files, so the third phrase must still get key
            // "2". Keys are zero-based positions written as strings.
            File.WriteAllText(englishFile, "{\"Phrases\":[\"First\",\"\",\"Third\"]}");
            File.WriteAllText(danishFile, "{\"Phrases\":[\"Første\",\"\",\"Tredje\"]}");

            Assert.AreEqual("Third", ((Dictionary<string, string>)obj.Invoke("parseHelpText", englishFile))["2"]);
            // The English collection must be set on the parser before addLanguageTextToCollection
            // runs. The Danish phrases are then merged against it, and the result keeps the same
            // position keys.
            obj.SetField("mENGBLanguageTextCollection", obj.Invoke("parseLanguageText", englishFile));
            Dictionary<string, string> danish = (Dictionary<string, string>)obj.Invoke("addLanguageTextToCollection", obj.Invoke("parseLanguageText", danishFile));
            Assert.AreEqual("Tredje", danish["2"]);
        }

    }
}
