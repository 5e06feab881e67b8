/*
 * Checks a typed parameter value against the parameter's Min and Max after both bounds pass
 * through the controller's ConvertToF with the preferred temperature unit. It returns 1 when the
 * text is a number in range. Otherwise it returns 0, shows the allowed range in a message box, and
 * returns the parameter's current value, converted the same way, in DefaultValue.
 */
using Dorrevia.Framework;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient.Utility
{
    public class MinMaxValidation
    {
        public int ValidateMinMaxRange(string ParameterName, string TextValue, Dictionary<string, IParameter> mParameterCollection, string mParameterNameColumnName, IController mController, ResourceManager mResourceMgr, CultureInfo mCultureKey, string mName0, out string DefaultValue)
        {
            int isValid = 0;
            DefaultValue = string.Empty;
            IParameter parameter;
            // An unknown ParameterName leaves parameter null, and the next call on it throws.
            mParameterCollection.TryGetValue(ParameterName, out parameter);
            string MinValue;
            parameter.GetColumnValue("Min", out MinValue);
            string MaxValue;
            parameter.GetColumnValue("Max", out MaxValue);
            string preferredTempUnit;
            mController.GetTempratureUnit(out preferredTempUnit);
            string UnitValue;
            parameter.GetColumnValue("Unit", out UnitValue);
            if (mName0 == "AK-CC55")
            {
                // For AK-CC55, the unit comes from UnitUniqueId, replacing the Unit column read
                // above.
                parameter.GetColumnValue("UnitUniqueId", out UnitValue);
            }
            string Name;
            parameter.GetColumnValue(mParameterNameColumnName, out Name);
            string DecimalValue;
            parameter.GetColumnValue("Decimal", out DecimalValue);

            float MinParameterValue, MaxParameterValue, ParameterValue;

            // These parse with the current culture, and a bound that fails to parse becomes 0.
            float.TryParse(MinValue, out MinParameterValue);
            float.TryParse(MaxValue, out MaxParameterValue);

            string convertedActualValue;
            mController.ConvertToF(preferredTempUnit, UnitValue, parameter.Value, DecimalValue, out convertedActualValue);
            string convertedMinValue;
            mController.ConvertToF(preferredTempUnit, UnitValue, MinParameterValue, DecimalValue, out convertedMinValue);
            string convertedMaxValue;
            mController.ConvertToF(preferredTempUnit, UnitValue, MaxParameterValue, DecimalValue, out convertedMaxValue);

            // float.Parse throws if ConvertToF returns text that is not a number in the current
            // culture.
            float actualMinValue = float.Parse(convertedMinValue);
            float actualMaxValue = float.Parse(convertedMaxValue);

            GetValidNumber valid = new GetValidNumber();
            // A lone minus sign is rejected as incomplete input, and the text must pass
            // IsValidNumber for mCultureKey before it is parsed.
            if (!string.IsNullOrEmpty(TextValue) && TextValue != "-" && valid.IsValidNumber(TextValue.ToString(), mCultureKey))
            {

                float.TryParse(TextValue, NumberStyles.Float | NumberStyles.AllowThousands, mCultureKey, out ParameterValue);
                // Both ends are inclusive. Example: converted bounds of -50 and 50 accept "50" and
                // "-50", but "50.1" shows the message and returns 0.
                if (ParameterValue >= actualMinValue && ParameterValue <= actualMaxValue)
                {
                    isValid = 1;
                }
                else
                {
                    DefaultValue = convertedActualValue;
                    MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + actualMinValue.ToString() + " " + mResourceMgr.GetString("to", mCultureKey) + " " + actualMaxValue.ToString() + " " + mResourceMgr.GetString("For", mCultureKey) + " " + Name, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                DefaultValue = convertedActualValue;
                MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween", mCultureKey) + " " + actualMinValue.ToString() + " " + mResourceMgr.GetString("to", mCultureKey) + " " + actualMaxValue.ToString() + " " + mResourceMgr.GetString("For", mCultureKey) + " " + Name, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return isValid;
        }
    }
}
