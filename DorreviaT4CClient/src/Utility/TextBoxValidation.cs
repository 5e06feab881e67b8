/*
 * Checks one piece of typed text for a numeric text box. TxtNumeric_PreviewTextInput stores the
 * typed text, the box's current text and the decimal separator in fields, then picks one checker
 * by data type; the checker leaves its verdict in IsValidChar, which is returned. The flag ends up
 * true when the input has a character outside the type's set, is a '-' typed into a non-empty box,
 * or is a decimal separator the box cannot take yet. checkDecimalPrecision separately rounds a
 * value to the parameter's "Decimal" setting.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Dorrevia.T4CClient.Utility
{
    [ExcludeFromCodeCoverage]
    public class TextBoxValidation
    {
        bool IsValidChar;
        private string mCurrentText;
        private string mNumericTextBoxText;
        private string decimalValue;
        /// <summary>
        /// Each pattern matches characters outside the allowed set, so IsMatch is true for input
        /// such as "a" or "1x"; the 200 ms timeout bounds each match.
        /// </summary>
        private static readonly Regex _regex_Float = new Regex("[^0-9.-]+", RegexOptions.None, TimeSpan.FromMilliseconds(200));
        private static readonly Regex _regex_Float_Comma = new Regex("[^0-9,-]+", RegexOptions.None, TimeSpan.FromMilliseconds(200));
        private static readonly Regex _regex_Int = new Regex("[^0-9-]+", RegexOptions.None, TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// dataType is compared in upper case and must be INT, DOUBLE, FLOAT or COMMASEPARATOR. An
        /// unknown key leaves the validator list null, and indexing it then throws.
        /// </summary>
        public bool TxtNumeric_PreviewTextInput(string dataType, char decimalCheck, string textBoxText, Dictionary<string, IParameter> mParameterCollection, TextCompositionEventArgs e)
        {
            mNumericTextBoxText = textBoxText;
            decimalValue = decimalCheck.ToString();
            if (dataType.ToUpper() == "FLOAT" && decimalCheck == ',')
            {
                dataType = "COMMASEPARATOR";
            }
            List<Action> checkFloatCommaList = new List<Action> { checkFloatCommaSeparator };
            List<Action> checkIntList = new List<Action> { checkInt };
            List<Action> checkFloatList = new List<Action> { checkFloat };

            Dictionary<string, List<Action>> validateInput = new Dictionary<string, List<Action>>
            {
                { "INT", checkIntList },
                { "DOUBLE", checkIntList },
                { "FLOAT", checkFloatList },
                { "COMMASEPARATOR", checkFloatCommaList }
            };
            mCurrentText = e.Text;
            return validateDict(validateInput, dataType);
        }
        private bool validateDict(Dictionary<string, List<Action>> validateText, string dataType)
        {
            validateText.TryGetValue(dataType.ToUpper(), out List<Action> currentValidator);
            Action currentAction = currentValidator[0];
            currentAction();
            return IsValidChar;

        }

        private void checkFloatCommaSeparator()
        {
            IsValidChar = _regex_Float_Comma.IsMatch(mCurrentText);
            IsValidChar = checkMinus();
            if (mCurrentText == decimalValue)
            {
                IsValidChar = checkDotComma();
            }
        }
        private void checkInt()
        {
            IsValidChar = _regex_Int.IsMatch(mCurrentText);
            IsValidChar = checkMinus();
        }
        private void checkFloat()
        {
            IsValidChar = _regex_Float.IsMatch(mCurrentText);
            IsValidChar = checkMinus();
            if (mCurrentText == decimalValue)
            {
                IsValidChar = checkDotComma();
            }
        }
        private bool checkMinus()
        {
            if (!string.IsNullOrEmpty(mNumericTextBoxText) && mCurrentText == "-")
            {
                IsValidChar = true;
            }
            return IsValidChar;
        }
        /// <summary>
        /// Starts at true and clears it only when the box already has text, holds no separator yet
        /// and does not end in '-'. With box "12", typing "." gives false; with "1.2", "-" or an
        /// empty box it stays true.
        /// </summary>
        private bool checkDotComma()
        {
            IsValidChar = true;
            if (mNumericTextBoxText.Length >= 1)
            {
                char mTextLast = mNumericTextBoxText[mNumericTextBoxText.Length - 1];
                if (!mNumericTextBoxText.Contains(decimalValue) && mTextLast != '-')
                {
                    IsValidChar = false;
                }
            }
            return IsValidChar;
        }
        /// <summary>
        /// The "Decimal" column is read as an integer, and its truncated base-10 logarithm is the
        /// number of decimal places. For example, 100 gives 2 and format "0.00", so "3.14159"
        /// becomes "3.14", while 1 gives no decimal places. This overwrites decimalValue, which the
        /// next preview call resets.
        /// </summary>
        public void checkDecimalPrecision(IParameter parameter, ref string value)
        {
            parameter.GetColumnValue("Decimal", out decimalValue);
            int decimalVal = int.Parse(decimalValue);
            
            if (decimalVal > 0 && !string.IsNullOrEmpty(value))
            {
                int formatV = (int)Math.Log10(decimalVal);
                string floatFormat = "0." + new String('0', formatV);
                value = float.Parse(value).ToString(floatFormat);
            }

        }
    }
}
