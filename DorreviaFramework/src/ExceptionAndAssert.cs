using System;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ExceptionAndAssert" class throws the exception and provides details about the exception encountered.This is called exceptipon handling.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ExceptionAndAssert
    {
        /// <summary>
        /// Always throws a plain Exception whose message is the key followed by " not found.", and
        /// never returns normally.
        /// </summary>
        public static void ThrowDeviceNotFoundException(string DeviceKey)
        {
            throw new Exception(DeviceKey + " not found.");
        }

        public static void AssertEmptyOrNull(string DeviceKey)
        {
        }
    }
}
