/*
 * Decides whether a parameter is to be skipped as part of a hidden group, and does so for
 * "AK-CC55" alone. The hidden group name is the second '|'-separated field of parameter
 * "Id_1048590"'s group column, and a parameter is skipped when its "GroupName" column contains
 * that text.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorrevia.T4CClient.Utility
{
    internal class SkipInvisibleGroup
    {
        public bool skipInvisibleGroup(string mGroupColumnName, Dictionary<string, IParameter> mParameterCollection, IParameter objFileValueParam, string mName0)
        {
            if (mName0 == "AK-CC55")
            {
                string inVisibleGrpName=string.Empty;
               setInvisibleGroupNameForAKCC(mGroupColumnName,mParameterCollection, mName0, ref inVisibleGrpName);

                objFileValueParam.GetColumnValue("GroupName", out string paramGroupName);
                // The test is a substring match, so a hidden name "Alarm" also matches a group
                // named "Alarm settings"; an empty name never causes a skip.
                if (!string.IsNullOrEmpty(inVisibleGrpName) && paramGroupName.Contains(inVisibleGrpName))
                {
                    return true;
                }
            }
            return false;
        }
       
        public void setInvisibleGroupNameForAKCC(string mGroupColumnName, Dictionary<string, IParameter> mParameterCollection, string name0, ref string inVisibleGrpName)
        {
            if (name0 == "AK-CC55" || name0 == "AK-CC25" )
            {
                mParameterCollection.TryGetValue("Id_1048590", out IParameter objIParameter);
                if (objIParameter != null)
                {
                    objIParameter.GetColumnValue(mGroupColumnName, out string ParamName);
                    // The column value must hold at least one '|', as field 1 of the split is
                    // read. If "Id_1048590" is absent, inVisibleGrpName keeps whatever the caller
                    // passed in.
                    inVisibleGrpName = ParamName.Split(new char[] { '|' })[1];
                }
            }
        }

    }
}
