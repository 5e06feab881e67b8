/*
 * Turns an integer firmware version into display text, returning a status.
 */
using System;

namespace Dorrevia.Framework
{
    public interface IFormats
    {
        int FormatSWVersion(int FWVersion, out String formattedFWVersion);
    }
}
