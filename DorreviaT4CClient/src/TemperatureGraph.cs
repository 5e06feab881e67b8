/*
 * Fills a dictionary of graph values from seven fixed parameter names, converting values when the
 * controller's temperature unit is "°F". getUnitCollection looks up each name and writes the
 * resulting text under that name. Names with no parameter leave their existing entries untouched.
 * It writes into whichever dictionary is passed, which can be the public GraphParameters field.
 */
using Dorrevia.Framework;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class TemperatureGraph
    {
        /// <summary>
        /// These strings are dictionary keys in both the parameter collection and the result, so
        /// they must match exactly.
        /// </summary>
        readonly string[] EETGraphParamtersArray = { "Lowest Temperature Limit", "Highest Temperature Limit",
                                    "Lowest Temperature Differential", "Highest Temperature Differential",
                                    "Low temp Alarm limit", "High temp Alarm limit","Defrost Terminate Temp"};

        /// <summary>
        /// Does nothing for an empty collection. Entries are set in place, so the ref keyword does
        /// not change the outcome.
        /// </summary>
        public void getUnitCollection(ref Dictionary<string, string> GraphParameters, Dictionary<string, IParameter> ParameterCollection, IController ICONTROLLER)
        {
            if (ParameterCollection.Count > 0)
            {
                string sourceUnit = string.Empty;
                ICONTROLLER.GetTempratureUnit(out sourceUnit);
                IParameter iParameter = null;
                foreach (string parameterName in EETGraphParamtersArray)
                {
                    // On a miss, TryGetValue resets iParameter to null, so a missing name never
                    // reuses the previous parameter.
                    ParameterCollection.TryGetValue(parameterName, out iParameter);
                    if (iParameter != null)
                    {
                        string convertedValue = string.Empty;
                        string sDestinaitonUnit = string.Empty;
                        string sourceMapScale = string.Empty;
                        iParameter.GetColumnValue("Unit", out sDestinaitonUnit);
                        iParameter.GetColumnValue("Decimal", out sourceMapScale);
                        // Conversion happens only when the unit is exactly "°F"; otherwise the raw
                        // value's ToString text is stored.
                        if (sourceUnit == "°F")
                        {
                            ICONTROLLER.ConvertToF(sourceUnit, sDestinaitonUnit, iParameter.Value, sourceMapScale, out convertedValue);
                        }
                        else
                        {
                            convertedValue = iParameter.Value.ToString();
                        }
                        // The indexer adds a new key or overwrites an existing one.
                        GraphParameters[parameterName] = convertedValue;
                    }
                }
            }
        }

        public Dictionary<string, string> GraphParameters = new Dictionary<string, string>();
    }
}
