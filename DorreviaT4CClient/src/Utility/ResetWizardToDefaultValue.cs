/*
 * Sets each parameter whose name is a key of mTempParameterCollection back to its DefaultValue
 * column. The float values in that dictionary are ignored, and names missing from
 * mParameterCollection are skipped.
 */
using Dorrevia.Framework;
using System.Collections.Generic;

namespace Dorrevia.T4CClient.Utility
{
    public class ResetWizardToDefaultValue
    {
        public void resetWizardParametersToDefaultValue(Dictionary<string, float> mTempParameterCollection, Dictionary<string, IParameter> mParameterCollection)
        {
            foreach (string paramName in mTempParameterCollection.Keys)
            {
                if (mParameterCollection.Count > 0 && mParameterCollection.ContainsKey(paramName))
                {
                    IParameter parameter;
                    mParameterCollection.TryGetValue(paramName, out parameter);

                    float defaultValue;
                    parameter.GetColumnValue("DefaultValue", out defaultValue);
                    parameter.Value = defaultValue;
                }
            }
        }
    }
}
