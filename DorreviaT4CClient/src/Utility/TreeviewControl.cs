/*
 * Builds the group tree for a grouped parameter grid from three roots: "Favourites",
 * "SelectedLogs" in SIMULATION mode only, and "All", under which every grid group is placed by its
 * '|'-separated path. The constructor sets the thread culture from the controller's default
 * language, and the root captions are looked up with that culture. TreeViewUI collects the
 * distinct path-like group values from the parameter collection, maps each grid group name to its
 * full path, and inserts it level by level. tvObjects holds the current node at each depth, so
 * repeated prefixes reuse existing nodes.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Data;

namespace Dorrevia.T4CClient.Utility
{
    [ExcludeFromCodeCoverage]
    public class TreeviewControl
    {
        private readonly ResourceManager mResourceMgr = null;
        private readonly System.Globalization.CultureInfo mCultureKey = null;
        /// <summary>
        /// Names of nodes created during one TreeViewUI call; it is cleared at the start of each
        /// call.
        /// </summary>
        private readonly List<string> mExistGroupList = null;
        private readonly ILogFile mLogFile = new LogFile();

        /// <summary>
        /// If the controller is null or either lookup fails, mCultureKey stays null and GetString
        /// falls back to the current UI culture. On success the calling thread's culture changes
        /// too, which also affects number and date formatting elsewhere on that thread.
        /// </summary>
        public TreeviewControl(IController ICONTROLLER)
        {
            mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
            string cultureKey = string.Empty;
            mExistGroupList = new List<string>();

            if (ICONTROLLER != null)
            {
                int result = ICONTROLLER.GetDefaultLanguage(out cultureKey);

                if (result == RetCode.OK)
                {
                    result = ICONTROLLER.GetLanguageCulture(cultureKey, out mCultureKey);
                    if (result == RetCode.OK)
                    {
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
            }
        }

        public void TreeViewUI(string GroupName, FunctionMode Mode, ItemCollection DGCollection, Dictionary<string, IParameter> ParameterCollection, 
            out List<string> MultipleKeyList, out List<TreeViewParameters> GroupTreeRoots)
        {
            List<string> subGroupList = null;
            GroupTreeRoots = new List<TreeViewParameters>();
            mExistGroupList.Clear();
            TreeViewParameters favGroupNode = new TreeViewParameters { AllMenu = mResourceMgr.GetString("Favourites", mCultureKey), Index = 0, ImageSource = @"Images/FavempBlack.png" };
                favGroupNode.MenuFontWeight = "Bold";

            TreeViewParameters selLogTreeNodes = new TreeViewParameters { AllMenu = mResourceMgr.GetString("SelectedLogs", mCultureKey), Index = 0, ImageSource = @"Images/ServiceTestIconGrey.png" };
            selLogTreeNodes.MenuFontWeight = "Bold";

            TreeViewParameters allGroupNode = new TreeViewParameters { AllMenu = mResourceMgr.GetString("All", mCultureKey), Index = 0 };
            allGroupNode.MenuFontWeight = "Bold";
            allGroupNode.IsExpanded = true;


            // subGroupList holds the distinct group values that contain '|', and MultipleKeyList
            // holds the parameter keys containing '#'.
            getSubGroupList(GroupName, ParameterCollection, out subGroupList, out MultipleKeyList);

            // One slot per tree level: the deepest path, such as "A|B|C", has two '|', so three
            // slots are made; with no paths there is a single slot.
            int iMax = getMaxOccurance(subGroupList);
            TreeViewParameters[] tvObjects = new TreeViewParameters[iMax + 1];
            tvObjects[0] = new TreeViewParameters();
            for (int i = 1; i <= iMax; i++)
            {
                tvObjects[i] = new TreeViewParameters();
            }
            // Each entry is cast to CollectionViewGroup and its Name is used, so the items' view
            // must be grouped with such entries.
            foreach (var g in DGCollection.Groups)
            {
                var cvg = g as CollectionViewGroup;
                string[] arrGroupName;
                getGroupNames(cvg.Name.ToString(), subGroupList, out arrGroupName);
                fillTreeNodes(tvObjects, ref allGroupNode, arrGroupName);
            }

            // Roots are added in display order, Favourites first and All last.
            GroupTreeRoots.Add(favGroupNode);
            if (Mode == FunctionMode.SIMULATION)
            {
                GroupTreeRoots.Add(selLogTreeNodes);
            }
            GroupTreeRoots.Add(allGroupNode);
        }
        /// <summary>
        /// Grid group "B-C" becomes "B|C" and is looked up as the end of a stored path after a '|';
        /// if no path ends that way, the original "B-C" is tried. A hit such as "A|B|C" splits into
        /// three levels, but a hit containing "EKE-100" or "EKE-110" leaves the array empty, so
        /// nothing is added. With no hit the name itself is split, so a plain name becomes a single
        /// top-level node. The first matching path is the one used.
        /// </summary>
        private void getGroupNames(string groupName, List<string> subGroupList, out string[] groupNameArray)
        {
            groupNameArray = new string[0];
            string originalGroupName = groupName;
            if (groupName.Contains('-'))
            {
                groupName = groupName.Replace('-', '|');
            }

            int indexOfGroupName = subGroupList.FindIndex(x => x.EndsWith("|" + groupName));
            if (indexOfGroupName == -1)
            {
                groupName = originalGroupName;
            }
            indexOfGroupName = subGroupList.FindIndex(x => x.EndsWith("|" + groupName));
            if (indexOfGroupName != -1)
            {
                string groupWithMaxDepth = subGroupList[indexOfGroupName].ToString();

                if (groupWithMaxDepth.Contains("|") && !groupWithMaxDepth.Contains("EKE-100") && !groupWithMaxDepth.Contains("EKE-110"))
                {
                    groupNameArray = groupWithMaxDepth.Split(new char[] { '|' });
                }
            }
            else
            {
                groupNameArray = groupName.Split(new char[] { '|' });
            }

        }

        private void getSubGroupList(string GroupDBName, Dictionary<string, IParameter> parameterCollection, out List<string> subGroupList, out List<string> multipleKeyList)
        {
            subGroupList = new List<string>();
            multipleKeyList = new List<string>();

            try
            {
                // Grouping ignores case, so "Alarm|Low" and "alarm|low" give one key, spelled as
                // first met.
                List<string> groupNameList = parameterCollection.Values.GroupBy(x => x.ParameterDataRow[GroupDBName].ToString(), StringComparer.OrdinalIgnoreCase)
                                                                       .Where(g => g.Any())
                                                                       .Select(g => g.Key)
                                                                       .ToList();
                subGroupList = groupNameList.Where(x => x.Contains('|')).ToList();
                multipleKeyList = parameterCollection.Keys.Where(x => x.Contains('#')).ToList();

            }
            catch (Exception _exc)
            {
                // The out lists were assigned before the try, so on failure the caller still gets
                // lists, not null, and the tree is built from the grid group names alone.
                mLogFile.LogData(Constants.LOGFILE_PATH, _exc.Message);
                Console.WriteLine(_exc.Message);
                return;
            }

        }

        private int getMaxOccurance(List<string> groupList)
        {
            int iMaxMatch = 0;
            foreach (string str in groupList)
            {
                int itMatch = str.Count(x => x == '|');
                if (itMatch > iMaxMatch)
                {
                    iMaxMatch = itMatch;
                }
            }
            return iMaxMatch;
        }
        /// <summary>
        /// An empty path is ignored. Level 0 is placed by addGroupInTreeNode, which sets
        /// tvObjects[0], and each later level i is placed under tvObjects[i - 1], so the loop must
        /// run in increasing order. addSubGroups does nothing for i = 0.
        /// </summary>
        private void fillTreeNodes(TreeViewParameters[] tvObjects, ref TreeViewParameters groupRoot, string[] groupNameArray)
        {
            if (groupNameArray.Length == 0)
            {
                return;
            }
            addGroupInTreeNode(tvObjects, ref groupRoot, groupNameArray);
            for (int i = 0; i < groupNameArray.Length; i++)
            {
                addSubGroups(tvObjects, i, groupNameArray);
            }

        }
        /// <summary>
        /// Top-level names are compared exactly, case included; new ones are created bold, expanded
        /// and with Index 1.
        /// </summary>
        private void addGroupInTreeNode(TreeViewParameters[] tvObjects, ref TreeViewParameters groupRoot, string[] groupNameArray)
        {
            // An existing top-level name is not added again, and tvObjects[0] is pointed at that
            // node.
            TreeViewParameters existingNode = null;
            for (int i = 0; i < groupRoot.SubItems.Count; i++)
            {
                if (groupRoot.SubItems[i].AllMenu == groupNameArray[0])
                {
                    existingNode = groupRoot.SubItems[i];
                    break;
                }
            }
            if (existingNode != null)
            {
                tvObjects[0] = existingNode;
            }
            else
            {
                tvObjects[0] = new TreeViewParameters { AllMenu = groupNameArray[0], Index = 1 };
                tvObjects[0].MenuFontWeight = "Bold";
                tvObjects[0].IsExpanded = true;
                mExistGroupList.Add(groupNameArray[0]);

                groupRoot.SubItems.Add(tvObjects[0]);
            }
        }
        /// <summary>
        /// For path ["A","B","C"], level 1 looks for "B" among the children of tvObjects[0]. If it
        /// is absent, a bold node with Index 2 and ParentNode "A" is added; otherwise the existing
        /// child is reused. Either way tvObjects[1] then points at it for level 2. Unlike top-level
        /// nodes, these are not set expanded.
        /// </summary>
        private void addSubGroups(TreeViewParameters[] tvObjects, int iIndex, string[] groupNameArray)
        {
            if (iIndex >= 1)
            {

                List<string> matchExists = new List<string>();

                for (int i = 0; i < tvObjects[iIndex - 1].SubItems.Count; i++)
                {
                    matchExists.Add(tvObjects[iIndex - 1].SubItems[i].AllMenu);
                }
                if (!matchExists.Contains(groupNameArray[iIndex]))
                {
                    tvObjects[iIndex] = new TreeViewParameters { AllMenu = groupNameArray[iIndex], Index = iIndex + 1 };
                    tvObjects[iIndex].MenuFontWeight = "Bold";
                    tvObjects[iIndex].ParentNode = groupNameArray[iIndex - 1];
                    mExistGroupList.Add(groupNameArray[iIndex]);

                    tvObjects[iIndex - 1].SubItems.Add(tvObjects[iIndex]);
                }
                else
                {
                    tvObjects[iIndex] = tvObjects[iIndex - 1].SubItems[matchExists.IndexOf(groupNameArray[iIndex])];
                }
            }
        }
    }
}
