/*
 * Splits a packed version number into "major.minor", with major = value / 256 and minor = value %
 * 256. A one-digit major pads minor to two digits, so 259 gives "1.03", while 2561 gives "10.1".
 * The method always returns 0.
 */
using Dorrevia.Framework;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.Utility
{
    [ExcludeFromCodeCoverage]
    internal class FormatVersions : IFormats
    {
        public int FormatSWVersion(int FWVersion, out String formattedFWVersion)
        {
            int retVal = 0;
            formattedFWVersion = string.Empty;

            formattedFWVersion = (FWVersion / 256).ToString();
            if (formattedFWVersion.Length == 1)
            {
                formattedFWVersion = formattedFWVersion + "." + (FWVersion % 256).ToString("00");
            }
            else
            {
                formattedFWVersion = formattedFWVersion + "." + (FWVersion % 256).ToString();
            }
            return retVal;
        }
    }
}
