using System.Collections.Generic;
using System.Linq;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// Tells whether a parameter group is shown. The view records each group it hides or shows
    /// under its raw name ("Root|A|B") with "C" (collapsed) or "V" (visible).
    /// </summary>
    internal class GetCollapseGroupResult
    {
        /// <summary>
        /// 0 when the group, in the grid's format ("A-B"), is recorded as collapsed, else 1.
        /// </summary>
        public int getGroupName(string GroupName, Dictionary<string, string> GroupVisibilityCollection)
        {
            foreach (KeyValuePair<string, string> group in GroupVisibilityCollection)
            {
                if (group.Value == "C" && getGroupNameInCommonFormat(group.Key) == GroupName)
                {
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// The grid's form of a group name: "Root|A|B" gives "A-B", the first segment dropped;
        /// a name without '|' is kept.
        /// </summary>
        public string getGroupNameInCommonFormat(string GroupName)
        {
            string groupName = GroupName.Trim();
            if (groupName.Contains("|"))
            {
                groupName = string.Join("-", groupName.Split('|').Skip(1));
            }
            return groupName;
        }
    }
}
