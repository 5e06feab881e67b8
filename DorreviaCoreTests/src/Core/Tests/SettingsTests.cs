/*
 * Unit tests for Settings: one checks the return code of the default-language lookup, and the
 * other briefly corrupts the settings file on disk to check that parsing reports an XML format
 * error.
 */
namespace Dorrevia.Core.Tests
{
    using System.IO;
    using Dorrevia.CoreTests;
    using Dorrevia.Framework;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class SettingsTests
    {
        private Settings mSetting = new Settings();
        Mock_Core mock = new Mock_Core();

        [TestMethod]
        public void GetDefaultLanguageTest()
        {
            string language;
            mock.CORE_MOCK_Result = mSetting.GetDefaultLanguage(out language);

            Assert.AreEqual(1, mock.CORE_MOCK_Result);
        }

        [TestMethod]
        public void GetSettingsValuesReportsAMalformedSettingsFile()
        {
            string settingsFile = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
            // The file must already exist, because otherwise ReadAllText throws before the try and
            // nothing gets overwritten.
            string kept = File.ReadAllText(settingsFile);
            try
            {
                // The unclosed tags make the XML malformed, and the finally block restores the
                // saved text even if the assertion fails.
                File.WriteAllText(settingsFile, "<SETTINGS><Group>");
                Assert.AreEqual((int)enErrorCode.INVALID_XML_FORMAT, mSetting.GetSettingsValues(out var values, false, string.Empty));
            }
            finally
            {
                File.WriteAllText(settingsFile, kept);
            }
        }
    }

}
