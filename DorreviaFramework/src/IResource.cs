using System;
using System.Globalization;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Looks up localized strings by key for one assembly.
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// This function shall return the assembly name.
        /// </summary>
        /// <returns>
        /// returns assembly name
        /// </returns>
        string GetAssemblyName();

        /// <summary>
        /// This function shall return the resource 
        /// string for the given string.
        /// </summary>
        /// <param name="UIString">Name</param>
        /// <returns>
        /// returns resource string
        /// </returns>
        string GetResourceString(String UIString);

        /// <summary>
        /// This function sets the culture info
        /// </summary>
        /// <param name="objCultureInfo">culture info</param>
        void SetCultureInfo(CultureInfo objCultureInfo);
    }
}
