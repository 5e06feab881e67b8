using System.Globalization;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// Checks typed parameter values before they are range-checked and stored.
    /// </summary>
    internal class GetValidNumber
    {
        /// <summary>
        /// True when the text reads as a number in the given culture, e.g. "-3,5" in de-DE or
        /// "-3.5" in en-US.
        /// </summary>
        public bool IsValidNumber(string Text, CultureInfo Culture)
        {
            return float.TryParse(Text, NumberStyles.Float, Culture, out float value);
        }
    }
}
