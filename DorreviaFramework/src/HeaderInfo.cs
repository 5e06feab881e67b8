/*
 * Plain data holders for header information: HeaderInfo carries descriptive and numeric header
 * fields plus a list of HeaderCodeNumber entries, each pairing a code number with its text, text
 * index and name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.Framework
{
    [ExcludeFromCodeCoverage]
    public class HeaderInfo
    {
        public string AppType { get; set; } = null;
        /// <summary>
        /// Starts null rather than empty, so callers must create the list before adding entries and
        /// check for null before iterating.
        /// </summary>
        public List<HeaderCodeNumber> CodeNumbers { get; set; } = null;
        public int ConfigLockVarIdx { get; set; } = 0;
        public string Description { get; set; } = null;
        public int DescriptionIdx { get; set; } = 0;
        public int SWVersion { get; set; } = 0;
        public string Name { get; set; } = null;
        public string CDFFormat { get; set; }
        public string CDFVer { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class HeaderCodeNumber
    {
        public string CodeNumber { get; set; }
        public string Text { get; set; } = null;
        public int TextIdx { get; set; } = 0;
        public string Name { get; set; } = null;
    }
}
