/*
 * Rejects some typed characters in a text-input handler by setting e.Handled and showing a warning
 * that lists the characters plus a localized message. Only the first character of the input is
 * tested. Anything the regex class matches is rejected, and a second check also catches '&' and
 * the character with code 92.
 */
using Dorrevia.Utility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Input;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class UnSupportCharactersUtils
    {
        public static void CheckUnSupportChars(TextCompositionEventArgs e, ResourceManager mResourceMgr, CultureInfo mCultureKey)
        {
            int value = 0;
            if (string.IsNullOrEmpty(e.Text))
            {
                return;
            }

            // Only the first character is tested, so in multi-character text a later unsupported
            // character passes.
            string userInput = e.Text[0].ToString();
            // Parsed over the whole text; numeric input is never blocked by the second check.
            bool isNumeric = Int32.TryParse(e.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            string charaterCheck = "& * | ; : < > / \" ? \\ , ' ";
            string errorString = mResourceMgr.GetString("Msg_CharacterNotSupport", mCultureKey);
            // The regex class does not include code 92, so that character is rejected only by the
            // following check.
            bool isRegexMatch = Regex.IsMatch(userInput, "[&*|;:<>/\"?,']", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            if (!isRegexMatch)
            {
                if (!isNumeric && (e.Text[0] < 'a' || e.Text[0] > 'z') && (e.Text[0] < 'A' || e.Text[0] > 'Z') && (e.Text[0] == '&' || e.Text[0] == (char)92))
                {
                    e.Handled = true;
                    // The message shows the listed characters followed by the resource text for
                    // Msg_CharacterNotSupport in the given culture.
                    MessageBoxDisplay.Show(charaterCheck + " " + errorString, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                e.Handled = true;
                MessageBoxDisplay.Show(charaterCheck + " " + errorString, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
