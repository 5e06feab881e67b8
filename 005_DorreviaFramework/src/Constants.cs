using System;
using System.Collections.Generic;
using System.IO;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "Constants" class holds the names, paths and codes that every part shares.
    /// Where the code pins a value down (a literal twin written elsewhere, a fixed path) it is kept;
    /// a value that is a choice says so beside it.
    /// </summary>
    public static class Constants
    {
        #region Paths

        /// <summary>
        /// Name of the application's data folder, written literally in the parsers and the client.
        /// </summary>
        public const string KOOLPROG = "KoolProg";

        /// <summary>
        /// Folder below CommonApplicationData that holds the application's data folder.
        /// </summary>
        public const string FILEPATH_SUFFIX = "\\Appdata";

        /// <summary>
        /// CommonApplicationData\Appdata\&lt;application&gt;, the same folder the CDF parsers write literally.
        /// </summary>
        public static readonly string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FILEPATH_SUFFIX.TrimStart('\\'), KOOLPROG);

        /// <summary>
        /// Log file; LogFile.LogData prefixes its name with the date (choice of name).
        /// </summary>
        public static readonly string LOGFILE_PATH = AppDataPath + "\\Logs\\Log.txt";

        /// <summary>
        /// Usage log written by LogFile.LogUsageData (choice of name).
        /// </summary>
        public static readonly string CORE_SETTINGS_USAGEFILEPATH = AppDataPath + "\\Logs\\Usage.txt";

        /// <summary>
        /// Prefixes of the quick wizard files; the parser appends "&lt;AppType&gt;_&lt;SW&gt;.txt" and the client
        /// reads "QuickWizard_" and "QuickWizardParameters_" files from the data folder.
        /// </summary>
        public static readonly string CDF_QUICK_WIZARD_PATH = AppDataPath + "\\QuickWizard_";
        public static readonly string CDF_QUICK_WIZARD_PARAM_PATH = AppDataPath + "\\QuickWizardParameters_";

        /// <summary>
        /// Prefix of the manual IO files; the parser appends "_&lt;AppType&gt;_&lt;SW&gt;.xml" and the core reads
        /// MANUAL_IO_CONFIG_PREFIX + AppType + "_" + SW + ".xml" from the data folder.
        /// </summary>
        public const string MANUAL_IO_CONFIG_PREFIX = "ManualIO_";
        public static readonly string CDF_MANUAL_IO_PATH = AppDataPath + "\\ManualIO";

        #endregion

        #region Families

        /// <summary>
        /// Families whose CDF application type is their own Name0. The code names RCM15 as such a
        /// family (a choice; it must not hold "").
        /// </summary>
        public static readonly List<string> CROControllerFamilies = new List<string> { "RCM15" };

        /// <summary>
        /// AK-CC25 parameters kept out of a settings file's CONFIGURATION section. The code names none.
        /// </summary>
        public static readonly List<string> Skip_ParameterList_CC25 = new List<string>();

        #endregion

        #region Keys

        /// <summary>
        /// The EKE-100 firmware key is not in the code: the empty key makes decryption fail cleanly.
        /// </summary>
        public static readonly byte[] CORE_EKE100_FW_DECRYPTKEY = new byte[0];

        #endregion
    }
}
