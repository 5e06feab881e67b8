// Stand-in for the SevenZipExtractor package (not served here, and it needs a native 7z library).
// It carries only what DorreviaUtility BinaryParserUtils calls: open an archive and extract it to a folder.
// The extraction itself is handed on to SharpCompress.
using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace SevenZipExtractor
{
    public class ArchiveFile : IDisposable
    {
        private readonly IArchive mArchive;

        public ArchiveFile(string archiveFilePath, string libraryFilePath = null)
        {
            mArchive = ArchiveFactory.Open(archiveFilePath);
        }

        public void Extract(string outputFolder, bool overwrite = false)
        {
            outputFolder = outputFolder.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(outputFolder);
            foreach (IArchiveEntry entry in mArchive.Entries)
            {
                if (entry.IsDirectory)
                {
                    continue;
                }
                string target = Path.Combine(outputFolder, entry.Key);
                if (!overwrite && File.Exists(target))
                {
                    continue;
                }
                entry.WriteToDirectory(outputFolder, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
            }
        }

        public void Dispose()
        {
            mArchive.Dispose();
        }
    }
}
