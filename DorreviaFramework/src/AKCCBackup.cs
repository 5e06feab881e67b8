using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Dorrevia.Framework
{
    /// <summary>
    /// This is the place for all definitions of the BC built-in backup
    /// function.  The program reads data and parameters from a controller
    /// and builds a JSON file.  This JSON file is later read back to set
    /// the parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AKCCBackup
    {
        #region Opmode definitions
        public class OperationModeEntry
        {
            public int UniqueID { get; set; }
            /// <summary>
            /// Values are nullable, so one entry can hold gaps, for example [1.5, null, 3.0].
            /// </summary>
            public List<double?> Value { get; set; }
        }


        public class OperationMode
        {
            /// <summary>
            /// List of OperationModeEntry (UniqueID, Value[])
            /// </summary>
            public List<OperationModeEntry> OperationModeEntries { get; set; }
        }

        public class Root
        {
            public OperationMode OperationMode { get; set; }
        }
        #endregion
        #region Parameter backup definitions
        public class Header
        {
            public int ApplicationID = 0;
            public int BCKFormat = 0;
            public string CodeNumber;
            public string Description;
            public int SWVersion = 0;
            public string TimeStamp;
        }

        public class ParameterData
        {
            /// <summary>
            /// Left at 0 when the JSON omits it, the same as an explicit 0.
            /// </summary>
            public int CdfIndex = 0;
            public int Idx = 0;
            public string Text;
            public int UniqueID = 0;
            /// <summary>
            /// Stored as float, so a parameter keeps about 7 significant digits through a backup
            /// and restore round trip.
            /// </summary>
            public float Value = 0;
        }

        public class OEMSet
        {
            /// <summary>
            /// Both sets stay null until deserialization fills them, so a file lacking a set leaves
            /// it null rather than empty.
            /// </summary>
            public List<ParameterData> OEMSet1 = null;

            public List<ParameterData> OEMSet2 = null;
        }

        public class BackupData
        {
            public Header Header = null;
            public List<ParameterData> Parameters = null;
        }

        public class ChecksumData
        {
            public string FileName;

            /// <summary>
            /// Holds the MD5 digest of the file named by FileName, as text.
            /// </summary>
            public string MD5Checksum;
        }

        public class CheckSum
        {
            /// <summary>
            /// Null until loaded; callers must check before iterating.
            /// </summary>
            public List<ChecksumData> CheckSums = null;
        }
        #endregion
    }

}
