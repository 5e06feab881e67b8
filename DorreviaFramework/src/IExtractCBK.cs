/*
 * Takes one file path and yields three output paths plus status.
 */
namespace Dorrevia.Framework
{
    public interface IExtractCBK
    {
        int ParseCBKFile(string FilePath, out string BCKFilePath, out string JSOFilePath, out string ChksumPath);
    }
}
