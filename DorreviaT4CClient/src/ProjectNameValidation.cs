/*
 * Checks project names and file names against character rules; each regex match is limited to 200
 * ms.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class ProjectNameValidation
    {
        /// <summary>
        /// Empty text gives false, and so does any text containing &amp; * | ; : &lt; &gt; / " ? ,
        /// or '. Other text passes unless it is not an integer and starts with a backslash: "abc"
        /// and "123" pass, while "a:b" and "\abc" fail.
        /// </summary>
        public bool ValidProjectName(string txt)
        {
            bool isValidProjectName = false;
            Int32 tempVal = 0;
            if (!string.IsNullOrEmpty(txt.ToString()))
            {
                isValidProjectName = Int32.TryParse(txt.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out tempVal);

                if (!Regex.IsMatch(txt, "[&*|;:<>/\"?,']", RegexOptions.None, TimeSpan.FromMilliseconds(200)))
                {
                    if (!isValidProjectName && !(txt[0] >= 97 && txt[0] <= 122) && !(txt[0] >= 65 && txt[0] <= 90) && (txt[0] == '&' || txt[0] == '\\'))
                    {
                        isValidProjectName = false;
                    }
                    else
                    {
                        isValidProjectName = true;
                    }
                }
            }
            return isValidProjectName;
        }
        /// <summary>
        /// The pattern is applied only for the two model names checked here, compared after
        /// upper-casing; any other model returns true. It rejects names that end in a dot or
        /// whitespace, so "file." fails and "file" passes.
        /// </summary>
        public bool ValidateAKCCFileName(string filePath, string mName0)
        {
            bool result = true;            
            if (mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "AK-CC25")
            {
                string validationPattern = "^(?!.*[.\\s]$)(?!^[.\\s]+$).*$";
                result = Regex.IsMatch(filePath, validationPattern, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            return result;
        }
    }
}
