/*
 * Resolves the UI culture by asking the controller for its default language key and then for the
 * culture that matches that key.
 */
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class UICultureKey : ICultureInfo
    {
        private IController mController = null;

        public UICultureKey(IController objIcontroller)
        {
            mController = objIcontroller;
        }

        /// <summary>
        /// Returns null when the argument is null or the language lookup does not return
        /// RetCode.OK. Both lookups use the controller passed to the constructor, not the argument.
        /// </summary>
        public CultureInfo GetCultureKey(IController objIController)
        {
            CultureInfo retVal = null;

            if (objIController != null)
            {
                string defaultLanguageKey = string.Empty;
                int success = mController.GetDefaultLanguage(out defaultLanguageKey);
                if (success == RetCode.OK)
                {
                    success = mController.GetLanguageCulture(defaultLanguageKey, out retVal);
                }
            }

            return retVal;
        }
    }
}
