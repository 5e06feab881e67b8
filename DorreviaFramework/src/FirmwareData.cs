using System;
using System.Threading;

namespace Dorrevia.Framework
{  
    /// <summary>
    /// The "FirmwareData" class details about the firmware. It includes the file name, file size, hash value, creation date.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public class FirmwareData
    {
        public UInt16 DeviceID { get; set; }
        public Byte SourceID { get; set; }
        public UInt16 SessionID { get; set; }
        public string FileName { get; set; }
        public UInt32 FileSize { get; set; }
        public byte[] HashValue { get; set; }
        public string CreationDate { get; set; }
        public byte[] Data { get; set; }
        /// <summary>
        /// Progress&lt;double&gt; posts reports to the synchronization context captured at its
        /// construction, so create it on the UI thread if handlers touch controls.
        /// </summary>
        public Progress<double> Progress { get; set; }
        public CancellationToken CancellationToken { get; set; }
    }

}
