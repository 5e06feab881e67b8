/*
 * Unit tests for CdfParserUtils that call its private methods by name through reflection, plus
 * helpers that stage ProductConfig.xml and remove database files under the application data
 * folder.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using System;
using Dorrevia.Utility.CDF_Parser;
using System.Diagnostics.CodeAnalysis;
using Dorrevia.Framework;
using System.IO;
using EKFLibraryTests;

namespace EKFLibrary.Tests
{
    [ExcludeFromCodeCoverage]
    [TestClass]
    public class CdfParserUtilsTests
    {
        CdfParserUtils objcdfParserUtils = new CdfParserUtils();
        Mock_File_EKF mock = new Mock_File_EKF();
        /// <summary>
        /// PrivateObject builds its own CdfParserUtils instance, separate from objcdfParserUtils,
        /// so state on one is not seen by the other.
        /// </summary>
        PrivateObject obj = new PrivateObject(typeof(CdfParserUtils));

        private void createDirectory()
        {
            string filePath = Constants.AppDataPath + "\\ProductConfig.xml";
            string sourcePath = "Mock_Data_EKF/ProductConfig.xml";
            // Copies only when the target is missing; IO errors are printed, not thrown, so setup
            // cannot fail a test.
            if (!File.Exists(filePath))
                try
                {
                    File.Copy(sourcePath, filePath, true);
                }
                catch (IOException copyError)
                {
                    Console.WriteLine(copyError.Message);
                }
        }

        private void deleteDatabaseFiles()
        {
            string[] files = { "\\Dorrevia.EKF_EKF_0.25.db3", "\\Dorrevia.EKF_EKF_0.01.db3", "\\Dorrevia.EKF_EKF_122.0.db3", "\\Dorrevia.EKF_EKF_25.0.db3", "\\Dorrevia.EKF_EKF_1.00.db3", "\\Dorrevia.EKF_EKF_1.22.db3" };
            foreach (var item in files)
            {
                string filePath = Constants.AppDataPath + item;
                if (File.Exists(filePath))
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (IOException deleteError)
                    {
                        Console.WriteLine(deleteError.Message);
                    }
            }
        }


        [TestMethod]
        public void PrivateFunction()
        {
            // Invoke returns object, so Convert.ToInt32 makes it comparable with 0.
            mock.EKF_MOCK_Result = Convert.ToInt32(obj.Invoke("addManualIoCollection"));
            Assert.AreEqual(0, mock.EKF_MOCK_Result);
            // Its return value is unchecked; only a thrown exception fails here.
            obj.Invoke("addIOParameters");
        }
    }
}
