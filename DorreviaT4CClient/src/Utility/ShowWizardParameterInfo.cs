/*
 * Looks up one parameter and returns its menu code, name and help text, with the name and help
 * column names chosen by the caller. An unknown paramName leaves the parameter null, and the first
 * column read throws.
 */
using Dorrevia.Framework;
using System.Collections.Generic;

namespace Dorrevia.T4CClient.Utility
{
    public class ShowWizardParameterInfo
    {
        public void ShowParameterInfo(string paramName, Dictionary<string, IParameter> mParameterCollection, string mParameterNameColumnName, string mHelpColumnName, out string menuCode, out string parameterName, out string textDescription)
        {
            IParameter parameter;
            mParameterCollection.TryGetValue(paramName, out parameter);
            parameter.GetColumnValue("MenuCode", out menuCode);
            parameter.GetColumnValue(mParameterNameColumnName, out parameterName);
            parameter.GetColumnValue(mHelpColumnName, out textDescription);
        }
    }
}
