/*
 * Opens CDF files, which are zip archives holding a device.jso JSON document, and turns that JSON
 * into a CDFFileParser whose Header goes back to the caller. The CDF is copied into a scratch
 * folder under Constants.AppDataPath, renamed to .zip and extracted. device.jso is taken from the
 * extraction root or from its single subfolder. GetHeaderInfo and parseHeaderInfo check required
 * header fields, while ReadHeaderInfo records unknown app types in a variants text file and
 * rewrites Header.Name from the code numbers.
 */
using Dorrevia.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using static Dorrevia.Utility.cdf_models.CdfModels;

namespace Dorrevia.Utility
{
    [ExcludeFromCodeCoverage]
    public class CdfHeaderParserUtils
    {
        /// <summary>
        /// ReadHeaderInfo and parseHeaderInfo both set this, so it holds whichever parse ran last
        /// on this instance.
        /// </summary>
        private Utility.cdf_models.CdfModels.CDFFileParser mObjCDFFileParser { get; set; }

        /// <summary>
        /// Returns 0 for a missing path or failed extraction, -1 when device.jso does not parse or
        /// lacks required fields, and 1 otherwise. It passes AppDataPath\cdffile, and
        /// CreatePathAndUnzipCdf appends another \cdffile, so extraction lands in
        /// AppDataPath\cdffile\cdffile. ReadHeaderInfo clears the whole AppDataPath\cdffile tree,
        /// this folder included.
        /// </summary>
        public int GetHeaderInfo(string FilePath, out Header Header, out Utility.cdf_models.CdfModels.CDFFileParser objCDFFileParser)
        {
            int Result = 0;
            objCDFFileParser = new Utility.cdf_models.CdfModels.CDFFileParser();
            string jsonContentFilePath = string.Empty;
            Header = new Header();
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
            {
                string tempFolderPath = Constants.AppDataPath + "\\cdffile";
                string jsonFolderPath = CreatePathAndUnzipCdf(tempFolderPath, FilePath);
                if (!string.IsNullOrEmpty(jsonFolderPath))
                {
                    jsonContentFilePath = jsonFolderPath + "\\device.jso";
                    Result = parseHeaderInfo(jsonContentFilePath, out Header, out objCDFFileParser);
                }
            }
            return Result;
        }

        /// <summary>
        /// The substring checks run in a fixed order and the first hit wins, so a description
        /// holding two known markers maps to the earlier one. appType is matched against
        /// Constants.CROControllerFamilies only after the first six description checks fail, and is
        /// then returned unchanged. Anything unmatched gets the last default.
        /// </summary>
        public string getName0FromDescription(string description, string appType)
        {
            if (description.Contains("AK-CC55"))
                return "AK-CC55";
            else if (description.Contains("EET"))
                return "EET";
            else if (description.Contains("EKF"))
                return "EKF";
            else if (description.Contains("EKE-100"))
                return "EKE-100";
            else if (description.Contains("EKE-110"))
                return "EKE-110";
            else if (description.Contains("EKC"))
                return "EKC22x";
            else if (Constants.CROControllerFamilies.Contains(appType))
                return appType;
            else if (description.Contains("AK-CC25"))
                return "AK-CC25";
            else
                return "EIM";
        }

        /// <summary>
        /// Resets the attributes of every file in the tree, depth first, so a following recursive
        /// Delete does not fail on read-only files.
        /// </summary>
        public void setAttributesNormal(DirectoryInfo dir)
        {
            foreach (var subDir in dir.GetDirectories())
                setAttributesNormal(subDir);
            foreach (var file in dir.GetFiles())
                file.Attributes = FileAttributes.Normal;
        }

        /// <summary>
        /// Returns the folder holding device.jso, or an empty string when extraction fails or when
        /// device.jso is absent at the root and there is not exactly one subfolder (Single throws
        /// for zero or several). Errors from the copy and rename happen before the try and reach
        /// the caller. Example: "Dev.cdf" is copied to &lt;CdfTempPath&gt;\cdffile\Dev.cdf, renamed
        /// Dev.zip and extracted into &lt;CdfTempPath&gt;\cdffile\Dev.
        /// </summary>
        public string CreatePathAndUnzipCdf(string CdfTempPath, string BrowsePath)
        {
            string Fname = Path.GetFileName(BrowsePath);
            string CdfZipFilePath = string.Empty;
            string extractPath = string.Empty;
            CdfTempPath += "\\cdffile";
            DirectoryInfo currentDirectory = new DirectoryInfo(CdfTempPath);
            // Removing the previous scratch folder keeps File.Copy (no overwrite) and
            // ExtractToDirectory from failing on leftover files.
            if (Directory.Exists(CdfTempPath))
            {
                this.setAttributesNormal(currentDirectory);
                currentDirectory.Delete(true);
            }
            Directory.CreateDirectory(CdfTempPath);

            File.Copy(BrowsePath, Path.Combine(CdfTempPath, Path.GetFileName(BrowsePath)), false);
            CdfZipFilePath = CdfTempPath + "\\" + Fname;
            extractPath = CdfTempPath + "\\" + Path.GetFileNameWithoutExtension(Fname);
            FileInfo fi = new FileInfo(CdfZipFilePath); fi.MoveTo(Path.ChangeExtension(CdfZipFilePath, ".zip"));
            try
            {
                System.IO.Compression.ZipFile.ExtractToDirectory(fi.FullName, extractPath);
                if (!File.Exists(extractPath + "\\device.jso"))
                {
                    DirectoryInfo examples = new DirectoryInfo(extractPath);
                    // When the archive wraps its content in one top folder, that folder is used as
                    // the one holding device.jso, without a further check.
                    string folderName = (from subDirectory in examples.GetDirectories() select subDirectory.Name).Single();
                    extractPath = extractPath + "\\" + folderName;

                }
            }
            catch
            {
                return extractPath = string.Empty;
            }
            return extractPath;
        }

        /// <summary>
        /// Scans the variants file for the first line that contains appType followed by '#'
        /// anywhere in it, and returns the text between the first and second '#'. For appType "X1",
        /// the line "X1#Fan unit" gives "Fan unit". Returns empty when the file is missing or no
        /// line matches.
        /// </summary>
        private string getName1FromAppType(string appType)
        {
            string name1 = string.Empty;
            string variantsListPath = Constants.AppDataPath + "\\AKCC_Variants.txt";

            if (File.Exists(variantsListPath))
            {
                using (StreamReader sr = new StreamReader(variantsListPath))
                {
                    while (sr.Peek() >= 0)
                    {
                        string variant = sr.ReadLine();

                        if (variant.IndexOf(appType + "#") > -1)
                        {
                            name1 = variant.Split('#')[1].ToString();
                            break;
                        }
                    }
                }
            }

            return name1;
        }

        /// <summary>
        /// Appends only to an existing variants file and returns 1; returns 0 when the file is
        /// missing. WriteLine(Environment.NewLine) puts a blank line before the new
        /// "appId#description" entry.
        /// </summary>
        private int addVariant(string appId, string description)
        {
            int Result = 0;
            string variantsListPath = Constants.AppDataPath + "\\AKCC_Variants.txt";
            if (File.Exists(variantsListPath))
            {
                using (StreamWriter w = File.AppendText(variantsListPath))
                {
                    w.WriteLine(Environment.NewLine);
                    w.WriteLine(appId + "#" + description);
                    Result = 1;
                }
            }
            return Result;
        }

        /// <summary>
        /// Repeats the CreatePathAndUnzipCdf steps directly in AppDataPath\cdffile but without its
        /// try, so copy, zip or folder errors surface as exceptions. Returns -1 with headerInfo
        /// null when device.jso does not parse, otherwise 1. Unlike parseHeaderInfo, it does not
        /// check required fields.
        /// </summary>
        public int ReadHeaderInfo(string cdfFile, out Header headerInfo)
        {
            int Result = 0;
            headerInfo = null;
            string jsonfilepath;
            string containsFolder = string.Empty;

            #region Extract Cdf Data

            string CdfToReadPath = cdfFile;
            string appPath = Constants.AppDataPath;
            string cdfFileName = Path.GetFileName(CdfToReadPath);
            string cdfZipPath = string.Empty;
            string extractPath = string.Empty;

            appPath += "\\cdffile";
            DirectoryInfo di = new DirectoryInfo(appPath);
            if (Directory.Exists(appPath))
            {
                this.setAttributesNormal(di);
                di.Delete(true);
            }
            Directory.CreateDirectory(appPath);

            File.Copy(CdfToReadPath, Path.Combine(appPath, Path.GetFileName(CdfToReadPath)), false);
            cdfZipPath = appPath + "\\" + cdfFileName;
            extractPath = appPath + "\\" + Path.GetFileNameWithoutExtension(cdfFileName);
            FileInfo fileInfo = new FileInfo(cdfZipPath); fileInfo.MoveTo(Path.ChangeExtension(cdfZipPath, ".zip"));
            System.IO.Compression.ZipFile.ExtractToDirectory(fileInfo.FullName, extractPath);
            if (!File.Exists(extractPath + "\\device.jso"))
            {
                DirectoryInfo directory = new DirectoryInfo(extractPath);
                containsFolder = (from subDirectory in directory.GetDirectories() select subDirectory.Name).Single();
                extractPath = extractPath + "\\" + containsFolder;

            }

            #endregion

            jsonfilepath = extractPath + "\\device.jso";

            if (!string.IsNullOrEmpty(jsonfilepath))
            {
                using (StreamReader sr = new StreamReader(jsonfilepath))
                {
                    try
                    {
                         JObject jsonFile = JObject.Parse(sr.ReadToEnd());
                         mObjCDFFileParser = JsonConvert.DeserializeObject<Utility.cdf_models.CdfModels.CDFFileParser>(jsonFile.ToString());
                    }
                    catch(Exception e)
                    {
                        Console.WriteLine(e.Message);
                        Result = -1;
                        return Result;
                    }

                    headerInfo = mObjCDFFileParser.Header;
                    // An app type missing from the variants file is appended with its description,
                    // so later lookups find it.
                    if (string.IsNullOrEmpty(getName1FromAppType(headerInfo.AppType)))
                    {
                        Result = addVariant(headerInfo.AppType, headerInfo.Description);
                        if (Result == 1)
                            getName1FromAppType(headerInfo.AppType);
                    }

                    setHeaderName(ref headerInfo);
                    Result = 1;
                }
            }

            return Result;
        }

        /// <summary>
        /// With code numbers present, Name becomes them joined by " , ": ["123", "456"] gives "123
        /// , 456". With none, Name keeps its value.
        /// </summary>
        private void setHeaderName(ref Header headerInfo)
        {
            List<string> lstCodeNumbers = new List<string>();
            if (headerInfo.CodeNumbers.Count > 0)
            {
                string result = string.Empty;

                for (int i = 0; i < headerInfo.CodeNumbers.Count; i++)
                {
                    string codenumber = headerInfo.CodeNumbers[i].CodeNumber;
                    lstCodeNumbers.Add(codenumber);
                }

                result = string.Join(" , ", lstCodeNumbers.ToArray());
                headerInfo.Name = result;
            }
            else
                headerInfo.Name = headerInfo.Name.ToString();
        }

        /// <summary>
        /// Returns 0 for an empty path. Returns -1 when the JSON does not parse, with both outputs
        /// null, or when the header has no code numbers or an empty SWVersion, Name or Description.
        /// Otherwise returns 1. When only the field check fails, both outputs still carry the
        /// parsed data.
        /// </summary>
        public int parseHeaderInfo(string FilePath, out Header objHeaderInfo, out Utility.cdf_models.CdfModels.CDFFileParser cdfFileParser)
        {
            int Result = 0;
            objHeaderInfo = null;
            cdfFileParser = null;
            if (!string.IsNullOrEmpty(FilePath))
            {
                using (StreamReader sr = new StreamReader(FilePath))
                {
                    try
                    {
                        // Parsing into a JObject first rejects text that is not a JSON object
                        // before deserializing.
                        JObject jsonFile = JObject.Parse(sr.ReadToEnd());
                        mObjCDFFileParser = JsonConvert.DeserializeObject<Utility.cdf_models.CdfModels.CDFFileParser>(jsonFile.ToString());
                        cdfFileParser = mObjCDFFileParser;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        Result = -1;
                        return Result;
                    }

                    objHeaderInfo = mObjCDFFileParser.Header;
                    Result = 1;
                    if (mObjCDFFileParser.Header.CodeNumbers.Count <= 0 || string.IsNullOrEmpty(objHeaderInfo.SWVersion.ToString())
                        || string.IsNullOrEmpty(objHeaderInfo.Name) || string.IsNullOrEmpty(objHeaderInfo.Description))
                    {
                        Result = -1;
                        return Result;
                    }
                }
            }

            return Result;
        }
    }
}
