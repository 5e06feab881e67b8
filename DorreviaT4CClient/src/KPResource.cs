/*
 * Looks up UI strings in the assembly's embedded Resources table for a culture that is set later,
 * and reports the version of a fixed executable file.
 */
using Dorrevia.Framework;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class KPResource : IResource
    {
        private ResourceManager mResourceMgr = null;
        private CultureInfo mCultureInfo = null;

        public KPResource()
        {
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Returns the version of the assembly
        /// </summary>
        /// <returns></returns>
        public string GetAssemblyName()
        {
            AssemblyName objAssemblyName = AssemblyName.GetAssemblyName("KoolProg.exe");
            string assemblyVersion = objAssemblyName.Version.ToString();
            return assemblyVersion;
        }

        /// <summary>
        /// Returns an empty string for a null or empty key, and also until SetCultureInfo has
        /// supplied a culture. ResourceManager returns null for a key it cannot find.
        /// </summary>
        public string GetResourceString(string UIString)
        {
            string retVal = string.Empty;
            if (!string.IsNullOrEmpty(UIString) && mCultureInfo != null)
            {
                retVal = mResourceMgr.GetString(UIString, mCultureInfo);
            }
            return retVal;
        }

        public void SetCultureInfo(CultureInfo objCultureInfo)
        {
            // Null is ignored, so the previous culture stays in effect.
            if (objCultureInfo != null) mCultureInfo = objCultureInfo;
        }
    }
}
