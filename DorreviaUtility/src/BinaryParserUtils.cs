/*
 * Reads firmware packages from disk into FirmwareData objects and cuts embedded files out of them.
 * Two header-prefixed binary layouts are read field by field with a BinaryReader. The RO path
 * copies the second embedded region into a file, then reads that file's own header to cut its
 * first region out as the device CDF. Both header readers hash the rest of the stream with
 * SHA-256. A separate path checks a package folder, unpacks a zip and then a 7z archive to reach
 * the firmware, and AES-CBC-decrypts it when the folder name's version is 3.13 or later. Status is
 * reported as integers: 1 success, 0 failure or exception, -45 empty content.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Dorrevia.Utility
{
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using Dorrevia.Framework;
    using SevenZipExtractor;

    [ExcludeFromCodeCoverage]
    public class BinaryParserUtils
    {

        /// <summary>
        /// Result codes come from readROFile: 1 when the CDF was extracted, -45 when the embedded
        /// RO region is empty, and 0 on an exception or when the CDF region is empty.
        /// </summary>
        public int ReadBinaryFile(string fileName, out FirmwareData FirmwareData, out string CDFFilePath)
        {
            FirmwareData = new FirmwareData();
            CDFFilePath = string.Empty;
            return readROFile(fileName, out FirmwareData, out CDFFilePath);
        }

        #region EET BIN FILE READ

        /// <summary>
        /// Reads a 189-byte header: a 32-byte hash, file size, start address, 4 relay bytes and a
        /// count byte, then two 72-byte file entries (32-byte name, start, size, 32-byte hash).
        /// Returns 1 when a relay type was read and -45 with a blank FirmwareData when it is empty.
        /// Returns 0 when reading throws, and FirmwareData then keeps the file data assigned before
        /// the try.
        /// </summary>
        public int ReadEETBinaryFile(string fileName, out FirmwareData FirmwareData, out string RelayType, out string CDFFilePath)
        {
            int Result = 0;
            FirmwareData = new FirmwareData();
            CDFFilePath = string.Empty;
            RelayType = string.Empty;

            // The whole file is read once into memory for FirmwareData.Data, and opened again as a
            // stream to parse the header.
            byte[] BinaryFileByteContent = File.ReadAllBytes(fileName);
            EETBinaryStruct PS = new EETBinaryStruct();
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                BinaryReader binaryReader = new BinaryReader(stream);
                var fileSize = BinaryFileByteContent.Length;
                FirmwareData.FileName = "FIRMWARE.BIN";
                FirmwareData.CreationDate = File.GetCreationTime(fileName).ToString();
                FirmwareData.Data = BinaryFileByteContent;
                FirmwareData.FileSize = (uint)fileSize;

                try
                {
                    PS.HashMainFile = binaryReader.ReadBytes(32);
                    PS.FileSize = binaryReader.ReadUInt32();
                    PS.StartAddress = binaryReader.ReadUInt32();
                    byte[] RelayByte = binaryReader.ReadBytes(4);
                    // Only the first relay byte is kept, as two uppercase hex digits: bytes 1A 00
                    // 00 00 format as "1A-00-00-00", and the split yields "1A".
                    RelayType = BitConverter.ToString(RelayByte).Split('-')[0];
                    PS.NumberOfFileInfo = binaryReader.ReadByte();
                    PS.First_FileName = binaryReader.ReadBytes(32);
                    PS.First_StartAddress = binaryReader.ReadUInt32();
                    PS.First_FileSize = binaryReader.ReadUInt32();
                    PS.First_Hash = binaryReader.ReadBytes(32);
                    PS.Second_FileName = binaryReader.ReadBytes(32);
                    PS.Second_StartAddress = binaryReader.ReadUInt32();
                    PS.Second_FileSize = binaryReader.ReadUInt32();
                    PS.Second_Hash = binaryReader.ReadBytes(32);
                    // The reader has already consumed the header, so the SHA-256 covers only the
                    // bytes after it. Disposing the buffered wrapper inside
                    // GetChecksumArrayBuffered also disposes this stream.
                    FirmwareData.HashValue = GetChecksumArrayBuffered(stream);

                    if (RelayType != string.Empty)
                    {
                        Result = 1;                        
                    }
                    else
                    {
                        Result = -45;
                        FirmwareData = new FirmwareData();
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, and Result keeps its initial 0.
                    Console.WriteLine("Exception caught in process: {0}", e);
                }
                finally
                {
                    binaryReader.Close();
                }
            }

            return Result;
        }

        #endregion
        #region RO BIN FILE READ

        /// <summary>
        /// Uses the same header pattern as the EET reader, but with four 32-bit words after the
        /// hash (size, value point, feature mask, feature requirements), which gives a 193-byte
        /// header.
        /// </summary>
        private int readROFile(string fileName, out FirmwareData firmwareData, out string cdfFilePath)
        {
            int Result = 0;
            firmwareData = new FirmwareData();
            cdfFilePath = string.Empty;

            byte[] BinaryFileByteContent = File.ReadAllBytes(fileName);
            BinaryStruct PS = new BinaryStruct();
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                BinaryReader binaryReader = new BinaryReader(stream);
                var fileSize = BinaryFileByteContent.Length;
                firmwareData.FileName = "FIRMWARE.BIN";
                firmwareData.CreationDate = File.GetCreationTime(fileName).ToString();
                firmwareData.Data = BinaryFileByteContent;
                firmwareData.FileSize = (uint)fileSize;

                try
                {
                    PS.HashMainFile = binaryReader.ReadBytes(32);
                    PS.FileSize = binaryReader.ReadUInt32();
                    PS.ValuePoint = binaryReader.ReadUInt32();
                    PS.FeatureMask = binaryReader.ReadUInt32();
                    PS.FeatureRequirements = binaryReader.ReadUInt32();
                    PS.NumberOfFileInfo = binaryReader.ReadByte();
                    PS.First_FileName = binaryReader.ReadBytes(32);
                    PS.First_StartAddress = binaryReader.ReadUInt32();
                    PS.First_FileSize = binaryReader.ReadUInt32();
                    PS.First_Hash = binaryReader.ReadBytes(32);
                    PS.Second_FileName = binaryReader.ReadBytes(32);
                    PS.Second_StartAddress = binaryReader.ReadUInt32();
                    PS.Second_FileSize = binaryReader.ReadUInt32();
                    PS.Second_Hash = binaryReader.ReadBytes(32);
                    // As in the EET reader, the hash covers only the bytes that follow the
                    // 193-byte header.
                    firmwareData.HashValue = GetChecksumArrayBuffered(stream);

                    // The second file entry locates the RO image inside the whole-file buffer:
                    // start 0x200 and size 0x1000 give bytes 512 to 4607. Take stops at the end of
                    // the buffer, so a region running past it comes back shorter, and a start
                    // beyond the end gives an empty array.
                    var roFileContent = BinaryFileByteContent.Skip((int)PS.Second_StartAddress).Take((int)PS.Second_FileSize).ToArray();

                    if (roFileContent.Length != 0)
                    {
                        // The slice is written to a fixed path and read back from disk, because
                        // getCDFFileFromROFile takes a path. Each call overwrites the previous
                        // ROFILE.BIN.
                        var filePath = "C:\\KoolProg\\Configurations" + "\\ROFILE.BIN";
                        ByteArrayToFile(filePath, roFileContent);

                        // The final status comes from the CDF step, so an empty CDF region returns
                        // 0 while firmwareData stays filled.
                        Result = getCDFFileFromROFile(filePath, out cdfFilePath);
                    }
                    else
                    {
                        // -45 marks an empty RO region, and the returned FirmwareData is reset so
                        // callers get no data.
                        Result = -45;
                        firmwareData = new FirmwareData();
                    }                    
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception caught in process: {0}", e);
                }
                finally
                {
                    binaryReader.Close();
                }
            }

            return Result;
        }

        /// <summary>
        /// Parses the extracted RO image with the same 193-byte layout and writes its first file
        /// entry out as the CDF. cdfFilePath is set only on success (return 1). An empty region or
        /// an exception leaves it empty and returns 0.
        /// </summary>
        private int getCDFFileFromROFile(string fileName, out string cdfFilePath)
        {
            int Result = 0;
            cdfFilePath = string.Empty;

            byte[] BinaryFileByteContent = File.ReadAllBytes(fileName);
            BinaryStruct PS = new BinaryStruct();
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                BinaryReader binaryReader = new BinaryReader(stream);
                try
                {
                    PS.HashMainFile = binaryReader.ReadBytes(32);
                    PS.FileSize = binaryReader.ReadUInt32();
                    PS.ValuePoint = binaryReader.ReadUInt32();
                    PS.FeatureMask = binaryReader.ReadUInt32();
                    PS.FeatureRequirements = binaryReader.ReadUInt32();
                    PS.NumberOfFileInfo = binaryReader.ReadByte();
                    PS.First_FileName = binaryReader.ReadBytes(32);
                    PS.First_StartAddress = binaryReader.ReadUInt32();
                    PS.First_FileSize = binaryReader.ReadUInt32();
                    PS.First_Hash = binaryReader.ReadBytes(32);
                    PS.Second_FileName = binaryReader.ReadBytes(32);
                    PS.Second_StartAddress = binaryReader.ReadUInt32();
                    PS.Second_FileSize = binaryReader.ReadUInt32();
                    PS.Second_Hash = binaryReader.ReadBytes(32);

                    var cdfFileContent = BinaryFileByteContent.Skip((int)PS.First_StartAddress).Take((int)PS.First_FileSize).ToArray();

                    if (cdfFileContent.Length != 0)
                    {
                        // This is a fixed output path, and FileMode.Create overwrites it on each
                        // call.
                        var filePath = "C:\\KoolProg\\Configurations\\DEVICE.CDF";
                        ByteArrayToFile(filePath, cdfFileContent);
                        cdfFilePath = filePath;
                        Result = 1;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception caught in process: {0}", e);
                }
                finally
                {
                    binaryReader.Close();
                }
            }

            return Result;
        }

        #endregion
        /// <summary>
        /// Hashes from the stream's current position to its end, reading in 32 KB blocks, so the
        /// caller picks the start point by how much it has already read. Disposing the
        /// BufferedStream also disposes the stream passed in.
        /// </summary>
        public static byte[] GetChecksumArrayBuffered(Stream stream)
        {
            using (BufferedStream bs = new BufferedStream(stream, 1024 * 32))
            {
                using (var sha = new SHA256Managed())
                {
                    byte[] checksum = sha.ComputeHash(bs);

                    return checksum;
                }
            }
        }

        /// <summary>
        /// Creates or truncates the target file and writes the whole array. Any exception is logged
        /// and turned into false instead of being thrown. The target folder must already exist,
        /// because FileStream does not create directories.
        /// </summary>
        private static bool ByteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(byteArray, 0, byteArray.Length);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught in process: {0}", ex);
                return false;
            }
        }

        /// <summary>
        /// Extracts the zip at dirName into a subfolder of Firmware_Extracted named after the zip
        /// minus its last four characters: "Pack_3_13.zip" becomes "Pack_3_13". Returns 1 with
        /// zipDirName set to that folder, or 0 with zipDirName null when anything throws.
        /// </summary>
        public int UnZipFileandExtract(string dirName, out string zipDirName)
        {
            try
            {
                zipDirName = string.Empty;
                string filename = Path.GetFileName(dirName);
                filename = filename.Substring(0, filename.Length - 4);
                string extractPath = Path.Combine("C:\\KoolProg\\Configurations", "Firmware_Extracted") + "\\" + filename;

                // A folder left from an earlier run is deleted first, because ExtractToDirectory
                // throws when a target file already exists.
                if (Directory.Exists(extractPath))
                {
                    Directory.Delete(extractPath, true);
                    ZipFile.ExtractToDirectory(dirName, extractPath);
                    zipDirName = extractPath;
                    return 1;
                }
                ZipFile.ExtractToDirectory(dirName, extractPath);
                zipDirName = extractPath;
                return 1;
            }
            catch (Exception e)
            {
                zipDirName = null;
                Console.WriteLine("Exception caught in process: {0}", e);
            }
            return 0;
        }

        /// <summary>
        /// Returns false (name acceptable) only when all four checks pass, and true when any one
        /// fails. With name0 "AB-1", the name "AB1_3_13" passes: its last character is allowed, it
        /// does not end in a single underscore, it has exactly two underscores and it contains
        /// "AB1".
        /// </summary>
        public bool IsEKE100FolderContainsSpecialCharacters(string folderName, string name0)
        {
            // The pattern is anchored only at the end, so it tests the trailing characters:
            // "A-B_1_2" does not match, while "AB_1_2-" does. Each match throws
            // RegexMatchTimeoutException if it runs past 200 ms.
            var specialCheck = Regex.IsMatch(folderName, "[^a-zA-Z0-9_]+$", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            // Matches names that do not start with an underscore, contain no double underscore,
            // and end in one underscore preceded by another character, such as "AB_1_".
            var firstCheck = Regex.IsMatch(folderName, "^(?!_)(?!.*__.*$).*[^_]_$", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            // Two underscores give three segments, and GetEKE100FirmwareData reads the last two of
            // them as major and minor version.
            var patternSplits = folderName.Count(c => { return c == '_'; });
            if (!specialCheck && !firstCheck && patternSplits == 2 && folderName.Contains(name0.Replace("-", "")))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts a folder holding exactly two files and no subfolders: one .7z whose name
        /// contains one of two model strings, and one .txt whose name starts with CERT in any
        /// letter case. Any exception, such as a missing folder, yields false.
        /// </summary>
        public bool IsValidEKE100Directory(string dirName)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(dirName);
                FileInfo[] files = di.GetFiles();
                FileInfo[] fileSevenZips = di.GetFiles("*.7z");
                FileInfo[] fileTxt = di.GetFiles("*.txt");

                var fc = files.Length;
                var fd = di.GetDirectories().Length;
                var ft = fileSevenZips.Length + fileTxt.Length;
                var isEKE100Directory = false;

                // fc is 2 and ft counts only .7z and .txt files, so ft == 2 with one of each means
                // no file of another type is present.
                if ((fc == 2 && fd == 0 && ft == 2 && fileSevenZips.Length != 0 && fileTxt.Length != 0) && (fileSevenZips.Length == 1 && fileTxt.Length == 1))
                {
                    if (fileSevenZips[0].Name.Contains("EKE-100") || fileSevenZips[0].Name.Contains("EKE-110"))
                    {
                        if (fileTxt[0].Name.ToUpper().Substring(0, 4) == "CERT")
                        {
                            isEKE100Directory = true;
                        }
                    }
                }

                return isEKE100Directory;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught in process: {0}", e);
                return false;
            }
        }

        /// <summary>
        /// Reads the archive from Firmware_Extracted\&lt;last segment of dirName&gt;, the same path
        /// UnZipFileandExtract fills when the names match. The first .7z there is unpacked into
        /// dirName\FIRMWARE.BIN, which is then listed as a folder. Returns 1 with firmwareData
        /// filled. Returns 0 for zero or several .bin files, a too-long version segment, or any
        /// exception (no archive, unparseable version, decryption error).
        /// </summary>
        public int GetEKE100FirmwareData(string dirName, out FirmwareData firmwareData)
        {
            firmwareData = new FirmwareData();

            try
            {

                string folderName = "\\" + Path.GetFileName(dirName);
                string subName = "\\FIRMWARE.BIN";
                Console.WriteLine(subName);
                string binarycontent = Path.Combine("C:\\KoolProg\\Configurations", "Firmware_Extracted") + folderName;
                var binaryFile = dirName + subName;

                DirectoryInfo diResultSubFolder01 = new DirectoryInfo(binarycontent);

                using (ArchiveFile archiveFile = new ArchiveFile(diResultSubFolder01.GetFiles("*.7z")[0].FullName, null))
                {
                    archiveFile.Extract(binaryFile, false);
                }

                DirectoryInfo diResultSubFolder02 = new DirectoryInfo(binaryFile);
                FileInfo[] files = diResultSubFolder02.GetFiles("*.bin");
                if (files.Length == 0 || files.Length > 1)
                {
                    return 0;
                }
                // The version comes from the last two underscore segments: "AB1_3_13" gives
                // "3.13". A last segment longer than two characters is rejected.
                var nameParts = Path.GetFileName(dirName).Split('_');
                var versionNumber = nameParts[nameParts.Length - 2] + '.' + nameParts[nameParts.Length - 1];
                if (nameParts[nameParts.Length - 1].Length > 2)
                {
                    return 0;
                }
                byte[] firmwareByte = File.ReadAllBytes(files[0].FullName);

                // Version compares each component as a number, not as a decimal: "3.2" has minor 2
                // < 13, so it stays undecrypted, while "3.13" and "4.0" are decrypted.
                Version objVersion = Version.Parse(versionNumber);
                Version applicableVersion = new Version("3.13");
                int compareToResult = objVersion.CompareTo(applicableVersion);

                if (compareToResult == 0 || compareToResult == 1)
                {
                    GetDecryptedFirmwareData(firmwareByte, out firmwareByte);
                }

                // Data and size come from firmwareByte, so FileSize is the decrypted length, 16
                // bytes shorter than the raw file when decryption ran.
                using (FileStream stream = new FileStream(files[0].FullName, FileMode.Open, FileAccess.Read))
                {                    
                    var fileSize = firmwareByte.Length;
                    firmwareData.FileName = files[0].Name;
                    firmwareData.CreationDate = File.GetCreationTime(files[0].FullName).ToString();
                    firmwareData.Data = firmwareByte;
                    firmwareData.FileSize = (uint)fileSize;
                }
                return 1;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught in process: {0}", e);
                return 0;
            }
        }

        /// <summary>
        /// Treats the first 16 bytes as the CBC IV and the rest as ciphertext, so a 4112-byte file
        /// yields a 16-byte IV and 4096 bytes to decrypt. An input shorter than 16 bytes throws
        /// before decryption, and GetEKE100FirmwareData catches it.
        /// </summary>
        private int GetDecryptedFirmwareData(byte[] RawBinaryFileContent, out byte[] finalDecryptedBytes)
        {
            byte[] iv = new byte[16];
            Array.Copy(RawBinaryFileContent, 0, iv, 0, 16);

            //Bytes left after IV part is removed.
            byte[] cipherText = new byte[RawBinaryFileContent.Length - 16];
            Array.Copy(RawBinaryFileContent, 16, cipherText, 0, cipherText.Length);

            //AES CBC Decrypt
            finalDecryptedBytes = AES_CBC_Decrypt(cipherText, Framework.Constants.CORE_EKE100_FW_DECRYPTKEY, iv);

            return 1;
        }

        /// <summary>
        /// No padding is stripped, so the output is as long as the input, and the input must be a
        /// whole number of 16-byte blocks or FlushFinalBlock throws. Aes accepts only a 16, 24 or
        /// 32-byte key.
        /// </summary>
        private byte[] AES_CBC_Decrypt(byte[] cipherText, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                //Ignoring padding causes the Invalid CIPHER text issue. Data is always a multiple of Block length.
                aes.Padding = PaddingMode.None;

                using (ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
                        {
                            cs.Write(cipherText, 0, cipherText.Length);
                            // FlushFinalBlock pushes the last block into ms before ToArray reads
                            // it.
                            cs.FlushFinalBlock();
                            return ms.ToArray();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Field order and sizes follow the RO header read sequence: 32+4+4+4+4+1 bytes, then two
    /// 72-byte file entries, 193 bytes in all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public struct BinaryStruct
    {
        public byte[] HashMainFile { get; set; }
        public uint FileSize { get; set; }
        public uint ValuePoint { get; set; }
        public uint FeatureMask { get; set; }
        public uint FeatureRequirements { get; set; }
        public byte NumberOfFileInfo { get; set; }
        public byte[] First_FileName { get; set; }
        public uint First_StartAddress { get; set; }
        public uint First_FileSize { get; set; }
        public byte[] First_Hash { get; set; }
        public byte[] Second_FileName { get; set; }
        public uint Second_StartAddress { get; set; }
        public uint Second_FileSize { get; set; }
        public byte[] Second_Hash { get; set; }
    }
    /// <summary>
    /// Has the same shape as BinaryStruct but one 32-bit word fewer before the count byte, matching
    /// the 189-byte header read by ReadEETBinaryFile.
    /// </summary>
    public struct EETBinaryStruct
    {
        public byte[] HashMainFile { get; set; }
        public uint FileSize { get; set; }
        public uint StartAddress { get; set; }
        public uint ApplicationCapability { get; set; }
        public byte NumberOfFileInfo { get; set; }
        public byte[] First_FileName { get; set; }
        public uint First_StartAddress { get; set; }
        public uint First_FileSize { get; set; }
        public byte[] First_Hash { get; set; }
        public byte[] Second_FileName { get; set; }
        public uint Second_StartAddress { get; set; }
        public uint Second_FileSize { get; set; }
        public byte[] Second_Hash { get; set; }
    }
}
