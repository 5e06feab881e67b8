using Dorrevia.Framework;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Dorrevia.Utility
{
    /// <summary>
    /// Works out visibility for parameters whose rules reference a changed parameter. Rules found
    /// for a key are cached in mParameterRules, and each rule's result is reported as a tagged
    /// string.
    /// </summary>
    public class VisibilityRule : Base2
    {
        /// <summary>
        /// Filename to check against current Iqan XML file
        /// </summary>
        string mXmlFilename = string.Empty;

        /// <summary>
        /// First time read variable
        /// </summary>
        int mFirstTimeVisibleRead;

        /// <summary>
        /// Dictionary of parameter keys and rule in Parameter Collection
        /// </summary>
        Dictionary<string, IParameter> mParameterCollection;

        /// <summary>
        /// Dictionary of parameter keys and rule in Visibility Rule
        /// </summary>
        Dictionary<string, string[]> mParameterRules;

        /// <summary>
        /// Datatable to compute visibility expression
        /// </summary>
        System.Data.DataTable mExpressionEval;

        /// <summary>
        /// Function to initialise object properties
        /// </summary>
        /// <param name="Name0">class name</param>
        /// <param name="Name1">Method name</param>
        /// <param name="Name2">Visibility Rule</param>
        public void InitVisibility(string Name0, string Name1, string Name2, string XmlFileName, IMAPMgr objMapMgr, IProductConfig objProductConfig)
        {
            mName0 = Name0;
            mName1 = Name1;
            mName2 = Name2;
            mProductConfig = objProductConfig;
            mMapMgr = objMapMgr;
            mXmlFilename = XmlFileName;
            // While this flag is 1, the rule scan collects every rule in the collection, not only
            // those that mention the triggering key.
            mFirstTimeVisibleRead = 1;
            mParameterRules = new Dictionary<string, string[]>();
            mExpressionEval = new DataTable();
        }

        /// <summary>
        /// Function to check which all parameter has visibility rule and modified visibility flag according
        /// </summary>
        /// <param name="ParameterKey">parameter key which triggers rule</param>
        /// <param name="ParameterCollection">Collection of all parameters</param>
        /// <param name="WriteParameterCollection">Collection of modified parameter</param>
        /// <param name="Rule">String array of key on which rule has to be computed with their flag</param>
        /// <returns>1 if any rule was computed, otherwise 0</returns>
        public int GetParameterEDRule(string ParameterKey, Dictionary<string, IParameter> ParameterCollection,
            ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            int status = 0;
            Rule = null;
            mParameterCollection = ParameterCollection;
            try
            {
                if (mParameterCollection.ContainsKey(ParameterKey))
                {
                    string[] parameterRuleRead;
                    // Leaves parameterRuleRead null when this key has not been scanned yet, which
                    // makes the next call scan the whole collection.
                    mParameterRules.TryGetValue(ParameterKey, out parameterRuleRead);
                    status = this.getFinalVisibilityRule(ParameterKey, parameterRuleRead, WriteParameterCollection, out Rule);
                }
            }
            catch
            {
                status = 0;
            }
            // Cleared after the first call, even if that call failed. Later scans for uncached
            // keys then keep only rules whose text contains the key.
            mFirstTimeVisibleRead = 0;
            return status;
        }

        private int getFinalVisibilityRule(string parameterKey, string[] ruleActual, 
            ConcurrentDictionary<string, IParameter> writeParameterCollection, out string[] rule)
        {
            int status = 0;
            var lstRule = new List<string>();
            rule = null;

            // Only uncached keys are scanned. The scan result is stored even when it is just
            // "NORULE", so that key is never scanned again.
            if (ruleActual == null)
            {
                lstRule.Add("NORULE");
                this.getRuleFromCollection(parameterKey, out ruleActual);
                if (!mParameterRules.ContainsKey(parameterKey))
                {
                    mParameterRules.Add(parameterKey, ruleActual);
                }
            }
            if (ruleActual != null)
            {
                // "NORULE" as the first entry means no rule matched during the scan, so nothing is
                // evaluated.
                if ((ruleActual[0] != "NORULE"))
                {
                    rule = this.eval(ruleActual, writeParameterCollection);
                    // Status is 1 only if at least one rule produced a result. A rule whose
                    // expression threw an InvalidExpressionException adds no result.
                    if (rule.Length != 0)
                    {
                        status = 1;
                    }
                }
            }
            return status;
        }
        /// <summary>
        /// Function to filter parameter collection for visibility rule
        /// </summary>
        /// <param name="ParameterKey">Key of parameter whose visibility rule has to be computed</param>
        /// <param name="rule">String array of key and which rule has to be computed</param>
        private void getRuleFromCollection(string ParameterKey, out string[] rule)
        {
            var lstRule = new List<string>();
            lstRule.Add("NORULE");

            for (int i = 0; i < mParameterCollection.Count; i++)
            {
                string paramVisiblity = "";
                string paramVarName = "";
                string paramGrpVisibility = "";
                string paramGrpName = "";
                string paramEnumVisibility = string.Empty;

                string groupNameColumn = string.Empty;
                //Read Visibility
                mParameterCollection.ElementAt(i).Value.GetColumnValue("Visibility", out paramVisiblity);
                //Read Variable name
                mParameterCollection.ElementAt(i).Value.GetColumnValue("VariableName", out paramVarName);
                //Read Group Visibility
                mParameterCollection.ElementAt(i).Value.GetColumnValue("GroupVisibility", out paramGrpVisibility);

                //Read EnumVisibility
                mParameterCollection.ElementAt(i).Value.GetColumnValue("EnumVisibility", out paramEnumVisibility);
                //Read GroupName
                mMapMgr.GetColumnName(mXmlFilename, "GroupName", out groupNameColumn);
                mParameterCollection.ElementAt(i).Value.GetColumnValue(groupNameColumn, out paramGrpName);

                // Each entry has the form "name:rule". Group rules use the group name, while
                // variable and enum rules use the variable name.
                addToRuleList(paramGrpVisibility, paramGrpName, ParameterKey, ref lstRule);
                addToRuleList(paramVisiblity, paramVarName, ParameterKey, ref lstRule);
                addToRuleList(paramEnumVisibility, paramVarName, ParameterKey, ref lstRule);
            }
            // Drops the "NORULE" placeholder once a real rule exists. ["NORULE","A:x==1"] becomes
            // ["A:x==1"]. If no rule was found, the placeholder stays as the only entry.
            if (lstRule.Count > 1)
            {
                lstRule.RemoveAt(0);
            }
            // A rule of "0" can be added twice on the first read, once for that read and once for
            // the zero check, so duplicates are removed.
            lstRule = lstRule.Distinct().ToList();
            rule = lstRule.ToArray();
        }

        private void addToRuleList(string visibilityType, string name_Type, string ParameterKey, ref List<string> lstRule)
        {
            if (!string.IsNullOrEmpty(visibilityType))
            {
                //read everything on first read
                if (mFirstTimeVisibleRead == 1)
                {
                    lstRule.Add(name_Type + ":" + visibilityType);
                }
                //read only if rule contains key
                else if (visibilityType.IndexOf(ParameterKey) != -1)
                {
                    lstRule.Add(name_Type + ":" + visibilityType);
                }
                //check here for value zero and make rule independent of key
                if (visibilityType == "0")
                {
                    lstRule.Add(name_Type + ":" + visibilityType);
                }
            }
        }

        /// <summary>
        /// Turns C-style operators into DataTable expression syntax, for example "a == 1 &amp;&amp;
        /// b != 2" becomes "a = 1 and b &lt;&gt; 2".
        /// </summary>
        public string replaceOperators(string rule)
        {
            StringBuilder builder = new StringBuilder(rule);
            builder.Replace("==", "=");
            builder.Replace("!=", "<>");
            builder.Replace("&&", "and");
            builder.Replace("||", "or");

            return builder.ToString();
        }

        /// <summary>
        /// Function to check and update occurance of any value in visibility Rule
        /// </summary>
        /// <param name="tempRuleList">individual rulelist tokenized</param>
        /// <param name="WriteParameterCollection">Collection of modified paramter values</param>
        /// <param name="visibilityRule">Rule to be computed</param>
        private void updateValueInVisibilityRule(String[] tempRuleList, ConcurrentDictionary<String, IParameter> WriteParameterCollection, ref String visibilityRule)
        {
            IParameter objParam = null;

            for (int i = 0; i < tempRuleList.Length; i++)
            {
                string strElement = tempRuleList[i];
                //check if element contains alphabets
                if (Regex.Matches(strElement, "[a-zA-Z]", System.Text.RegularExpressions.RegexOptions.None,
                    System.TimeSpan.FromMilliseconds(200)).Count != 0)
                {
                    // Values from the modified-parameter collection take precedence over the full
                    // collection.
                    WriteParameterCollection.TryGetValue(strElement, out objParam);
                    if (objParam == null)
                    {
                        mParameterCollection.TryGetValue(strElement, out objParam);
                    }
                    if (objParam != null)
                    {
                        var value = objParam.Value.ToString();
                        // Whole-word replacement, so a token such as "Speed" does not change
                        // "MaxSpeed".
                        visibilityRule = Regex.Replace(visibilityRule, @"\b" + strElement + @"\b", value);
                    }
                }
            }
        }

        /// <summary>
        /// Function to compute visibility rule
        /// </summary>
        /// <param name="rule">visibilty rule</param>
        private String[] eval(String[] rule, ConcurrentDictionary<String, IParameter> WriteParameterCollection)
        {
            List<String> lstComputeRules = new List<string>();
            if (rule != null)
            {
                for (int i = 0; i < rule.Length; i++)
                {
                    String[] vals = rule[i].Split(':');
                    String key = vals[0];
                    String visibilityRule = vals[1];
                    //If rule does not have $ symbol then evaluate expression
                    if (!visibilityRule.Contains('$'))
                    {
                        // Tokens are separated by spaces with the parentheses removed, so a name
                        // written directly against an operator, such as "a==1", is not found as a
                        // separate token.
                        string[] tempRuleList = visibilityRule.Replace("(", "").Replace(")", "").Split(' ');
                        updateValueInVisibilityRule(tempRuleList, WriteParameterCollection, ref visibilityRule);
                        // Commas are changed to dots so that decimal values written with a comma
                        // can be evaluated.
                        computeVisibilityRule(key, visibilityRule.Replace(',', '.'), ref lstComputeRules);
                    }
                    //If has $ symbol then get value before symbol as enum value and other as rule
                    else
                    {
                        // The text before each '$' is the list choice and the text after it is its
                        // condition. Several pairs are separated by commas, for example "1$a ==
                        // 2,3$b == 0".
                        setEnumRule(WriteParameterCollection, key, visibilityRule, ref lstComputeRules);
                    }
                }
            }
            return lstComputeRules.ToArray();
        }

        public void setEnumRule(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string key, string visibilityRule, ref List<string> lstComputeRules)
        {
            string[] ruleTokens = null;
            var lstEnum = new List<string>();
            if (visibilityRule.Contains(','))
            {
                ruleTokens = visibilityRule.Split(',');
            }
            else
            {
                lstEnum.Add(visibilityRule);
                ruleTokens = lstEnum.ToArray();
            }
            for (int j = 0; j < ruleTokens.Length; j++)
            {
                // A token without '$' has no index 1. The exception from this line is not caught
                // here, only by the outer caller.
                string[] ruleEnum = ruleTokens[j].Split('$');
                visibilityRule = ruleEnum[1];
                try
                {
                    string[] tempRuleList = visibilityRule.Replace("(", "").Replace(")", "").Split(' ');
                    updateValueInVisibilityRule(tempRuleList, WriteParameterCollection, ref visibilityRule);
                    visibilityRule = replaceOperators(visibilityRule);
                    // Compute returns a boolean, whose string form is "True" or "False".
                    if (mExpressionEval.Compute(visibilityRule, "").ToString() == "True")
                    {
                        // "EV:key:choice" marks the list choice as visible and "EC:key:choice"
                        // marks it as hidden.
                        lstComputeRules.Add("EV" + ":" + key + ":" + ruleEnum[0]);
                    }
                    else
                    {
                        lstComputeRules.Add("EC" + ":" + key + ":" + ruleEnum[0]);
                    }
                }
                catch (InvalidExpressionException eEx)
                {
                    // A failed expression adds no result for that choice, and the remaining
                    // choices are still evaluated.
                    Console.WriteLine(eEx.Message);
                }
            }
        }

        public void computeVisibilityRule(string key, string visibilityRule, ref List<string> lstComputeRules)
        {
            try
            {
                visibilityRule = replaceOperators(visibilityRule);
                if (mExpressionEval.Compute(visibilityRule, "").ToString() == "True")
                {
                    // "V:key" marks the parameter or group as visible and "C:key" marks it as
                    // hidden.
                    lstComputeRules.Add("V" + ":" + key);
                }
                else
                {
                    lstComputeRules.Add("C" + ":" + key);
                }
            }
            catch (InvalidExpressionException eEx)
            {
                Console.WriteLine(eEx.Message);
            }
        }
    }

}
