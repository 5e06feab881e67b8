/*
 * Holds a current CultureInfo that can be set and read, and returns general or
 * name0/name1-specific help file paths.
 */
using System;
using System.Globalization;

namespace Dorrevia.Framework
{
    public interface IHelpMgr
    {
        int Init();

        int SetCurrentCulture(CultureInfo CultureInfo);

        int GetCurrentCulture(out CultureInfo cultureInfo);

        int GetGeneralHelpFilepath(out String Filepath);
 
        int GetDestinationIndexFilePath(String name0, String name1, out String filePath);
    }
}
