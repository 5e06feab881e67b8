using Dorrevia.Framework;
using Dorrevia.Utility;
using Dorrevia.T4CClient.models;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Button = System.Windows.Controls.Button;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataGrid = System.Windows.Controls.DataGrid;
using Image = System.Windows.Controls.Image;
using ListViewItem = System.Windows.Controls.ListViewItem;
using Orientation = System.Windows.Controls.Orientation;
using Panel = System.Windows.Controls.Panel;
using Point = System.Drawing.Point;
using TextBox = System.Windows.Controls.TextBox;
using System.Resources;
using System.Windows.Threading;
using System.Data;
using System.Security.AccessControl;
using System.CodeDom;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParametersDisplay.xaml
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        #region "Due to the .rules file change, some product not supported"
        /// <summary>
        /// Processing rules based on controller name and mode.
        /// </summary>
        private void ProcessRule(string[] rule, int index, List<string> splitEnumRules)
        {
            // Always handle collapse and visibility rules.
            getRuleForCollapse(rule, index);
            // Collapse and visible rules are applied on every pass, before the gate that may skip
            // disable/enable rules.
            getRuleForVisible(rule, index);

            // Check whether disable/enable rules should be evaluated (only for offline mode or specific conditions).
            if (ShouldEvaluateVisibilityRules())
            {
                getRuleForDisableandEnable(rule, index);
            }

            // Process Enum-specific rules.
            string ruleType = rule[index].Split(new char[] { ':' })[0];
            if (ruleType == "EC" || ruleType == "EV")
            {
                splitEnumRules.Add(rule[index]);
            }
        }
        /// <summary>
        /// Determines whether visibility rules should be evaluated based on connection.
        /// </summary>
        /// <returns>True if visibility rules should be evaluated; otherwise, false.</returns>
        private bool ShouldEvaluateVisibilityRules()
        {
            // This is true unless in service test and the device family is PNU-supported. Once all
            // rules have been evaluated more than once, it is true in every mode.
            return !(mMode == FunctionMode.SERVICETEST &&
                     Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0)) ||
                   mCountForEvalAllRule > 1;
        }

        /// <summary>
        /// Checks whether the current controller is EKE-100 or EKE-110.
        /// </summary>
        /// <returns>True if it's EKE-100 or EKE-110; otherwise, false.</returns>
        private bool IsEKEController()
        {
            string controllerName = getName0();
            return controllerName == "EKE-100" || controllerName == "EKE-110";
        }
        #endregion  

        /// <summary>
        /// Scroll the selected item into view and update the layout.
        /// </summary>
        private void scrollToSelectedItem()
        {
            // Re-assigning the item and forcing a layout pass makes the scroll take effect before
            // the method returns.
            if (datagridParameters.SelectedItem != null)
            {
                ParameterModel param = datagridParameters.SelectedItem as ParameterModel;
                datagridParameters.SelectedItem = param;
                datagridParameters.ScrollIntoView(param);
                this.datagridParameters.UpdateLayout();
            }
        }

        /// <summary>
        /// Sets the visibility for collapse for the given enumeration rule.
        /// </summary>
        /// <param name="rules">The string containing the enumeration rule.</param>
        /// <param name="setEnumVisibility">Ref dictionary of string and EnumVisibility for setting the enumeration visibility.</param>
        /// <param name="key">The key value.</param>
        private void setVisibilityForCollapse(string rules, ref Dictionary<string, EnumVisibility> setEnumVisibility, string key)
        {

            #region Enum-Collapse-Visible Rule
            //Set Collapse for EKC
            if (rules.Split(new char[] { ':' })[0] == "EC")
            {
                // The third ':' field is the collapse data, so the rule must have at least three
                // fields. Repeated rules for one key are joined with ',': "EC:k:3" followed by
                // "EC:k:4" gives "3,4".
                string[] strColData = rules.Split(new char[] { ':' });
                EnumVisibility data;

                setEnumVisibility.TryGetValue(key, out data);

                // if it is for the first time.
                if (data == null)
                {
                    data = new EnumVisibility();
                    data.CollapseData = strColData[2];
                    setEnumVisibility.Add(key, data);
                }
                // update the dictionary
                else
                {
                    data.CollapseData = data.CollapseData + "," + strColData[2];
                    setEnumVisibility[key] = data;
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets the visibility for expand enumeration rules.
        /// </summary>
        /// <param name="rules">Enumeration rules.</param>
        /// <param name="setEnumVisibility">Reference dictionary of strings and EnumVisibility for setting the visibility of enums.</param>
        /// <param name="key">The key string.</param>
        private void setVisibilityForExpand(string rules, ref Dictionary<string, EnumVisibility> setEnumVisibility, string key)
        {
            #region Enum-Collapse-Visible Rule
            //Set Visible for EKC
            if (rules.Split(new char[] { ':' })[0] == "EV")
            {
                // The third ':' field is the visible data. Repeated rules for the key are joined
                // with ',' in the same way as collapse data.
                string[] strColData = rules.Split(new char[] { ':' });
                EnumVisibility data;

                setEnumVisibility.TryGetValue(key, out data);

                // if it is for the first time.
                if (data == null)
                {
                    data = new EnumVisibility();
                    data.VisibleData = strColData[2];
                    setEnumVisibility.Add(key, data);
                }
                // update the dictionary
                else
                {
                    data.VisibleData = data.VisibleData + "," + strColData[2];
                    setEnumVisibility[key] = data;
                }
            }
            #endregion
        }

        /// <summary>
        /// Gets the enum visibility expressions.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="SplitEnumRule">The split enum rule.</param>
        private void GetEnumVisibilityExpressions(string key, List<string> SplitEnumRule)
        {
            if (!string.IsNullOrEmpty(key) && SplitEnumRule.Count > 0)
            {
                // Entries are stored under the caller's key, not the key inside each rule text, so
                // this dictionary never holds more than one entry.
                Dictionary<string, EnumVisibility> enumVisibility = new Dictionary<string, EnumVisibility>();
                foreach (var rules in SplitEnumRule)
                {
                    // Set Collapse rule
                    setVisibilityForCollapse(rules, ref enumVisibility, key);

                    // Setting Visibility data
                    setVisibilityForExpand(rules, ref enumVisibility, key);
                }

                foreach (var item in enumVisibility.Keys)
                {
                    EnumVisibility data;
                    enumVisibility.TryGetValue(item, out data);
                    if (data != null)
                    {
                        EvalEnumeration(item, data);
                    }
                }
            }
        }

        /// <summary>
        /// Collapses the parameter.
        /// </summary>
        /// <param name="key">The key.</param>
        private void collapseParameter(string key)
        {
            // Replace white space
            key = key.Trim();
            // check whether it contains item in the visibility list
            if (mParameterModelListToRead.ContainsKey(key))
            {
                // get the selected object
                ParameterModel parameterModel = mParameterModelListToRead[key];
                IParameter parameter = mParameterCollection[key];

                // Rows already hidden by a filter are left untouched here, so their filter state
                // is kept.
                if (!parameterModel.IsHiddenByFilter)
                {
                    // collapse the visibility
                    parameterModel.Visibility = System.Windows.Visibility.Collapsed;
                    parameter.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Hide the display parameter
        /// </summary>
        /// <param name="key">parameter key</param>
        private void hideParameter(string key)
        {
            // Replace white space
            key = key.Trim();

            if (mParameterCollection.Count != 0 && !string.IsNullOrEmpty(key) && mParameterCollection.ContainsKey(key))
            {
                IParameter parameter = mParameterCollection[key];
                // Current Mode is StandAlone and Family is AK-system.
                if (mFirstTimeRuleReading && mMode == FunctionMode.SERVICETEST &&
                    Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                {
                    parameter.IsVisible = false;
                }
                else if (mParameterModelListToRead.ContainsKey(key) && (!(mMode == FunctionMode.SERVICETEST && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0) && !mIsChartOpen) || (mCountForEvalAllRule > 1)))
                {
                    ParameterModel parameterModel = mParameterModelListToRead[key];
                    parameterModel.ForegroundBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                    // IsHiddenByFilter stops showParameter from bringing the row back. Only
                    // visibleParameter clears it.
                    parameterModel.IsHiddenByFilter = true;
                    parameterModel.Visibility = System.Windows.Visibility.Collapsed;
                    parameter.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Evaluates the enumeration collapse and visible values and updates the enums list accordingly.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="visibilityRule">The visibility rule.</param>
        private void EvalEnumeration(string key, EnumVisibility visibilityRule)
        {
            string name0, name1, name2, deviceKey;
            //Get the project info based on Mode
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            // if the key exist
            if (mParameterModelListToRead.ContainsKey(key))
            {
                bool IsEnumRemoved = false;
                // Gets the selected parameter.
                IParameter parameter = mParameterCollection[key];
                parameter.GetColumnValue(mEnumColumnName, out string enumRead);
                // The enum column holds comma-separated entries, and each entry must contain ':'.
                var cc = enumRead.Split(new char[] { ',' });
                // Split the selected parameter enum value 
                List<string> lstEnumList = cc.ToList<string>();
                // Evaluate collapse values and remove the matching enum
                if (visibilityRule.CollapseData != null)
                {
                    var collapsedata = visibilityRule.CollapseData.Split(new char[] { ',' });
                    foreach (var iIndex in collapsedata)
                    {
                        if (!string.IsNullOrEmpty(iIndex))
                        {
                            string strEnum = string.Empty;
                            // This removes only the first entry whose text contains the token as a
                            // substring. Each collapse token therefore removes at most one entry.
                            strEnum = lstEnumList.Find(x => x.Contains(iIndex));
                            // check the enum string is not empty, after finding the string
                            if (!string.IsNullOrEmpty(strEnum))
                            {
                                lstEnumList.Remove(strEnum);
                                IsEnumRemoved = true;
                            }
                        }
                    }
                }
                //Update the enum
                updateEnumBasedOnVisibility(key, deviceKey, IsEnumRemoved, parameter, lstEnumList);
            }
        }

        /// <summary>
        /// Method for updating enum data based on parameter visibility
        /// </summary>
        /// <param name="key">parameter key</param>
        /// <param name="deviceKey">device key</param>
        /// <param name="isEnumRemoved">enum removed flag</param>
        /// <param name="objParameter">parameter object</param>
        /// <param name="lstEnumList">after removal of collapse enum expression, enum list</param>
        private void updateEnumBasedOnVisibility(string key, string deviceKey, bool isEnumRemoved, IParameter objParameter, List<string> lstEnumList)
        {
            List<string> lstEnumListtoAdd = new List<string>();
            string enumValuestoInsert;
            ParameterModel parameterModel;
            for (int i = 0; i < lstEnumList.Count; i++)
            {
                // Only the second ':' field of each remaining entry is kept for display, so
                // "2:Auto" becomes "Auto".
                string enumValueToAdd = lstEnumList[i].Split(new char[] { ':' })[1];
                lstEnumListtoAdd.Add(enumValueToAdd);
            }

            //convert enum list to with , char we need to covert to controller
            enumValuestoInsert = string.Join(",", lstEnumList.ToArray());
            parameterModel = mParameterModelListToRead[key];

            parameterModel.Enum = lstEnumListtoAdd.ToArray();
            // if the selected value doesnot persist in the enum
            if (isEnumRemoved && !parameterModel.Enum.Contains(parameterModel.Value))
            {
                parameterModel = mParameterModelListToRead[key];
                objParameter.GetColumnValue("DefaultValue", out float defaultValue);
                // DefaultValue is truncated to int before the lookup, so 2.7 looks up 2.
                mController.GetEnumName(deviceKey, enumValuestoInsert, (int)defaultValue, out string deafultEnumValue);

                // To fix the issue of certain controllers like AK-CC25 and AK-CC55, which do not support the GetEnumName function in the parameter KEY,an additional check was introduced to handle like existing one.
                if ((getName0() == "AK-CC55" || getName0() == "AK-CC25") && mMode == FunctionMode.SERVICETEST)
                {
                    setEnumBasedOnOnlineModeForCCController(deafultEnumValue, parameterModel, lstEnumListtoAdd);
                }
                else
                {
                    setEnumBasedOnOfflineMode(deafultEnumValue, parameterModel, lstEnumListtoAdd);
                }
            }
        }

        /// <summary>
        /// To fix the issue of certain controllers like AK-CC25 and AK-CC55, which do not support the GetEnumName function in the parameter KEY,an additional check was introduced to handle like existing one.
        /// </summary>
        private static void setEnumBasedOnOnlineModeForCCController(string enumValue, ParameterModel parameterModel, List<string> lstEnumListtoAdd)
        {
            // To display current actual value.
            if (!string.IsNullOrEmpty(enumValue))
                parameterModel.Value = enumValue;
            else
                parameterModel.Value = lstEnumListtoAdd[0];//To set always index 0 value, enum over ride issue for AK-25 controller.
        }

        /// <summary>
        /// When the default has no name, the first remaining entry is used, so at least one entry
        /// must survive the collapse.
        /// </summary>
        private static void setEnumBasedOnOfflineMode(string enumValue, ParameterModel parameterModel, List<string> lstEnumListtoAdd)
        {
            // if default value not there on the updated enum then replace with index 0 value
            if (!string.IsNullOrEmpty(enumValue))
                parameterModel.Value = enumValue;
            else
                parameterModel.Value = lstEnumListtoAdd[0];
        }

        private void hideGroups(string groupName)
        {
            int index = 0;
            string[] strRValue = groupName.Split(new char[] { '|' });
            // This drops the first '|' segment and joins the rest with '-'. "Root|A|B" gives the
            // group "A-B" and index 2, the depth below the root.
            string[] Result = strRValue.Where((source, index1) => index1 != 0).ToArray();
            string strGroup = string.Join("-", Result);

            if (strRValue.Length != 0)
            {
                index = strRValue.Length - 1;
            }

            // The group is recorded as "C". visibleGroups writes "V" for the same key.
            mGroupVisibilityCollection[groupName] = "C";

            Dictionary<string, string> groupNamesOfFoundParameters = new Dictionary<string, string>();
            groupNamesOfFoundParameters.Add(strGroup, strGroup);
            // Expanders, rows and tree nodes are hidden in that order. The tree walk uses the '-'
            // joined name.
            hideAllExpanders(groupNamesOfFoundParameters);
            setHiddenTrueParameters(strGroup);
            hideTreeViewGroups(index, strGroup);
        }

        private void setHiddenTrueParameters(string groupName)
        {
            ArrayList parameterKeys = getParameterKeysUnder(groupName);

            IParameter param = null;

            for (int parameterCount = 0; parameterCount < parameterKeys.Count; parameterCount++)
            {
                string paramterKey = parameterKeys[parameterCount].ToString();

                mParameterCollection.TryGetValue(paramterKey, out param);

                // Every key with a row must also be in mParameterCollection. Otherwise param is
                // null and setting IsVisible throws.
                if (mParameterModelListToRead.ContainsKey(paramterKey))
                {
                    ParameterModel parameterModel = mParameterModelListToRead[paramterKey];
                    parameterModel.ForegroundBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                    parameterModel.Visibility = System.Windows.Visibility.Collapsed;
                    // GroupVisibility is collapsed together with Visibility, so showParameter will
                    // not reveal the row until visibleGroups resets the group.
                    parameterModel.GroupVisibility = System.Windows.Visibility.Collapsed;
                    param.IsVisible = false;
                }
            }
        }

        private void setHiddenFalseParameters(string groupName)
        {
            string[] strRValue = groupName.Split(new char[] { '|' });
            string[] Result = strRValue.Where((source, index1) => index1 != 0).ToArray();
            string strGroup = string.Join("-", Result);
            ArrayList parameterKeys = getParameterKeysUnder(strGroup);

            IParameter param = null;
            for (int parameterCount = 0; parameterCount < parameterKeys.Count; parameterCount++)
            {
                string paramterKey = parameterKeys[parameterCount].ToString();
                mParameterCollection.TryGetValue(paramterKey, out param);
                // GetColumnValue runs before the row check, so every key under the group must be
                // in mParameterCollection.
                param.GetColumnValue("Visibility", out string paramVisible);
                if (mParameterModelListToRead.ContainsKey(paramterKey))
                {
                    ParameterModel parameterModel = mParameterModelListToRead[paramterKey];
                    parameterModel.GroupVisibility = System.Windows.Visibility.Visible;
                    // Rows whose Visibility column holds a value keep their current visibility,
                    // and so does every row while a favourites, search or logs view is active.
                    // Only the group flag is restored for them.
                    if (string.IsNullOrEmpty(paramVisible) && !mIsFav_Search_Logs_Clicked)
                    {
                        parameterModel.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        private void hideTreeViewGroups(int index, string group)
        {
            foreach (var menuItem in treeViewParameters.Items)
            {
                TreeViewParameters tvp1 = (TreeViewParameters)menuItem;

                foreach (var submenuItem in tvp1.SubItems)
                {
                    TreeViewParameters tvp2 = (TreeViewParameters)submenuItem;

                    // Second-level nodes that have children are searched deeper according to the
                    // depth index.
                    if (tvp2.SubItems.Count > 0)
                    {
                        foreach (var submenu2Item in tvp2.SubItems)
                        {
                            hideTreeViewSubGroup(index, group, submenu2Item);
                        }
                    }
                    else
                    {
                        // Second-level leaf nodes are compared with the whole '-' joined group,
                        // for example "A-B".
                        if (tvp2.AllMenu.ToString() == group)
                        {
                            tvp2.IsVisibleItem = false;
                        }
                    }
                }
            }
        }

        private void hideTreeMultilevelSubGroups(TreeViewParameters tvp3, int index, string parentGroup, string childGroup)
        {
            foreach (object o3 in tvp3.SubItems)
            {
                setHideVisibilityForTreeView(o3, childGroup, parentGroup);
                tvp3.IsVisibleItem = isVisibleParentGroup(tvp3);
                // Only depth 4 searches the fifth level. Shallower depths stop at the fourth
                // level.
                if (index == 4)
                {
                    TreeViewParameters tvp5 = (TreeViewParameters)o3;

                    if (tvp5.ParentNode == parentGroup && tvp5.AllMenu.ToString() == childGroup)
                    {
                        tvp5.IsVisibleItem = false;
                        tvp3.IsVisibleItem = isVisibleParentGroup(tvp3);
                    }
                    foreach (object o5 in tvp5.SubItems)
                    {
                        setHideVisibilityForTreeView(o5, childGroup, parentGroup);
                        tvp5.IsVisibleItem = isVisibleParentGroup(tvp5);
                    }
                }
            }
        }

        private void hideTreeViewSubGroup(int index, string group, object obj2)
        {
            string secondLastWordOfGroup, lastWordOfGroup;

            // Only the last two '-' parts are used: "A-B-C" gives parent "B" and name "C". A
            // one-part group uses the same word for both.
            string[] strArr = group.Split(new char[] { '-' });
            lastWordOfGroup = strArr[0];
            secondLastWordOfGroup = strArr[0];
            if (strArr.Length > 1)
            {
                secondLastWordOfGroup = strArr[strArr.Length - 2];
                lastWordOfGroup = strArr[strArr.Length - 1];
            }

            TreeViewParameters tvp2 = (TreeViewParameters)obj2;

            // At depth 1 a third-level node is hidden by name alone. Depths 2 to 4 also require
            // the parent name to match.
            if (index == 1 && tvp2.AllMenu.ToString() == lastWordOfGroup)
            {
                tvp2.IsVisibleItem = false;
            }
            else if (index == 2 || index == 3 || index == 4)
            {
                foreach (object o3 in tvp2.SubItems)
                {
                    TreeViewParameters tvp3 = (TreeViewParameters)o3;

                    if (tvp3.ParentNode == secondLastWordOfGroup && tvp3.AllMenu.ToString() == lastWordOfGroup)
                    {
                        tvp3.IsVisibleItem = false;
                        // After a child is hidden, the parent stays visible only while any of its
                        // children is still visible.
                        tvp2.IsVisibleItem = isVisibleParentGroup(tvp2);
                    }
                    hideTreeMultilevelSubGroups(tvp3, index, secondLastWordOfGroup, lastWordOfGroup);
                }
            }
        }

        private bool isVisibleParentGroup(TreeViewParameters tvp)
        {
            // A node with no children counts as not visible.
            bool IsVisibleItem = false;

            foreach (var o in tvp.SubItems)
            {
                TreeViewParameters tvpForVisibility = (TreeViewParameters)o;
                if (tvpForVisibility.IsVisibleItem)
                {
                    IsVisibleItem = true;
                }
            }
            return IsVisibleItem;
        }

        private void setHideVisibilityForTreeView(object tvObj, string group, string parentGroup)
        {
            TreeViewParameters tvp = (TreeViewParameters)tvObj;

            if (tvp.ParentNode == parentGroup && tvp.AllMenu.ToString() == group)
            {
                tvp.IsVisibleItem = false;
            }
        }

        private void visibleGroups(string groupName)
        {
            string lastWordOfGroup = string.Empty;
            int index = 0;

            // Without '|', the index stays 0 and the whole name is used as the group.
            if (groupName.Contains('|'))
            {
                string[] strArr = groupName.Split(new char[] { '|' });
                lastWordOfGroup = strArr[strArr.Length - 1];
                index = strArr.Length - 1;
            }
            else
            {
                lastWordOfGroup = groupName;
            }

            mGroupVisibilityCollection[groupName] = "V";

            var groupNamesOfFoundParameters = new Dictionary<string, string>();

            string[] strRValue = groupName.Split(new char[] { '|' });
            string[] Result = strRValue.Where((source, index1) => index1 != 0).ToArray();
            string strGroup = string.Join("-", Result);

            // Depth 2 or more uses the '-' joined path ("Root|A|B" gives "A-B"). Depth 0 or 1 uses
            // only the last segment ("Root|A" gives "A").
            if (index > 1) // Considering single level group and subgroup
            {
                groupNamesOfFoundParameters.Add(strGroup, strGroup);
            }
            else
            {
                groupNamesOfFoundParameters.Add(lastWordOfGroup, lastWordOfGroup);
            }
            // While a tree node is selected, expanders are left alone and only rows and tree nodes
            // are restored.
            if (!mIsSelectedTreeNode)
            {
                visibleExpanders(groupNamesOfFoundParameters);
                expandGroupsExpander(groupNamesOfFoundParameters);
            }
            setHiddenFalseParameters(groupName);
            visibleTreeViewGroups(index, strGroup);
        }

        private void expandGroupsExpander(Dictionary<string, string> groupNamesOfFoundParameters)
        {
            // Expanders open only when a top-level menu node or the localized "All" node is
            // current.
            if (isParentTreeNodeClicked(mTreeNode) || mTreeNode == mResourceMgr.GetString("All", mCultureKey))
            {
                expandExpanders(groupNamesOfFoundParameters);
            }
        }
        private bool isParentTreeNodeClicked(string value)
        {
            // Every name except EKF is compared without regard to case.
            if ((value.ToUpper() == mResourceMgr.GetString("AKCC_Mainmenu", mCultureKey).ToUpper()) || value == "EKF" || value.ToUpper() == "MAIN MENU" || value.ToUpper() == "SETUP & SERVICE" || value.ToUpper() == "EKE")
            {
                return true;
            }
            return false;
        }
        public void hideInputOutputParameter(string key)
        {
            // A key found in the output list is never looked up in the input list.
            if (mOutputList.ContainsKey(key))
            {
                StatusModel data = mOutputList[key];
                if (data != null)
                {
                    if (dataGridOutput.Items.Contains(data))
                    {
                        dataGridOutput.Items.Remove(data);
                    }
                }
            }
            else if (mInputList.ContainsKey(key))
            {
                StatusModel data = mInputList[key];
                if (data != null)
                {
                    if (dataGridInput.Items.Contains(data))
                    {
                        dataGridInput.Items.Remove(data);
                    }
                }
            }
        }

        private void disableParameter(string key)
        {
            // Replace white space
            key = key.Trim();
            // check whether it contains item in the visibility list
            if (mParameterModelListToRead.ContainsKey(key))
            {
                // get the selected object
                ParameterModel parameterModel = mParameterModelListToRead[key];
                // Over ride the current active properties
                if (parameterModel.Datatype.ToUpper() == "Enum".ToUpper())
                {
                    // Enum rows are restyled through a style resource and other rows through a
                    // background brush. FindResource throws if the style is missing.
                    parameterModel.BackgroundStyle = this.FindResource("ComboDisabled") as Style;
                }
                else
                {
                    parameterModel.BackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#d4d4d8");
                }
                parameterModel.IsEnabled = false;
            }
        }

        private void showParameter(string key)
        {
            // Replace white space
            key = key.Trim();
            // check whether it contains item in the visibility list
            if (mParameterModelListToRead.ContainsKey(key))
            {
                // get the selected object
                ParameterModel parameterModel = mParameterModelListToRead[key];
                IParameter parameter = mParameterCollection[key];

                // A row is shown only if no filter hid it and its group is visible, so a show rule
                // cannot override a hidden group.
                if (!parameterModel.IsHiddenByFilter && parameterModel.GroupVisibility == System.Windows.Visibility.Visible)
                {
                    // show the parameter
                    parameterModel.Visibility = System.Windows.Visibility.Visible;
                    parameter.IsVisible = true;
                }
            }
        }

        private void showAlarmParameter(string keywithTime)
        {
            // keywithTime has the form "prefix_id#time". "Id_42#10:05" gives id "42", key "Id_42"
            // and time "10:05". Input without '#' or '_' throws.
            string uID = keywithTime.Split('#')[0].Split('_')[1];
            string key = "Id_" + uID;
            string time = keywithTime.Split('#')[1];
            // check whether it contains item in the visibility list
            if (mParameterModelListToRead.ContainsKey(key))
            {
                // Only the first alarm that matches both id and start time is made visible and
                // added.
                RPCAlarmModel selectedModel = RPCAllAlarmList.FirstOrDefault(x => x.UniqueID == uID && x.StartTime == time);
                if (selectedModel != null)
                {
                    selectedModel.Visibility = System.Windows.Visibility.Visible;
                    RPCSearchedAlarmList.Add(selectedModel);
                }
            }
        }

        private void visibleParameter(string key)
        {
            if (mParameterCollection.Count > 0 && !string.IsNullOrEmpty(key) && mParameterCollection.ContainsKey(key))
            {
                IParameter parameter = mParameterCollection[key];
                // Current Mode is StandAlone and Family is AK-system.
                if (mFirstTimeRuleReading && mMode == FunctionMode.SERVICETEST &&
                    Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                {
                    // In the first service-test rule reading on a PNU family, only the parameter flag is
                    // set and the grid row is not touched.
                    parameter.IsVisible = true;
                    mParameterCollection[key] = parameter;
                }
                else
                {
                    // mIsChartOpen - Value will be false when Switch To used in chart page.
                    // mCountForEvalAllRule -> only for SelectMenu
                    // check whether it contains item in the visibility list
                    if (mParameterModelListToRead.ContainsKey(key) && (!(mMode == FunctionMode.SERVICETEST && Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0) && !mIsChartOpen) || (mCountForEvalAllRule > 1)))
                    {
                        // get the selected object
                        ParameterModel parameterModel = mParameterModelListToRead[key];
                        // Over ride the current active properties
                        parameterModel.ForegroundBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                        // Clearing the filter flag lets later show rules make the row visible
                        // again.
                        parameterModel.IsHiddenByFilter = false;
                        parameterModel.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        private void enableParameter(string key)
        {
            // Replace white space
            key = key.Trim();
            // check whether it contains item in the visibility list
            if (mParameterModelListToRead.ContainsKey(key))
            {
                // get the selected object
                ParameterModel parameterModel = mParameterModelListToRead[key];
                // Over ride the current active properties
                if (parameterModel.Datatype.ToUpper() == "Enum".ToUpper())
                {
                    // These values restore what disableParameter set: StandardComboBox for enum
                    // rows and a white background for the others.
                    parameterModel.BackgroundStyle = this.FindResource("StandardComboBox") as Style;
                }
                else
                {
                    parameterModel.BackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFFFFF");
                }

                parameterModel.IsEnabled = true;
            }
        }

        private void getBoolValue(string name0, string strValue, out bool boolValue)
        {
            boolValue = false;
            //Need to Change while adding another family.
            string strEnumStringID = string.Empty;

            // This is a reverse lookup. It finds the first resource entry whose localized text
            // equals the UI value, so the checks below compare language-neutral resource keys
            // instead of translated words. When nothing matches, the raw text is compared instead.
            DictionaryEntry entryResult = mResourceMgr.GetResourceSet(mCultureKey, true, true).OfType<DictionaryEntry>().FirstOrDefault(dictionaryEntry => dictionaryEntry.Value.ToString() == strValue);

            if (entryResult.Key != null)
            {
                strEnumStringID = entryResult.Key.ToString();
            }
            else
            {
                strEnumStringID = strValue;
            }

            // The comparison ignores case. Any other key, such as DISABLE or OFF, leaves the
            // result false.
            if (strEnumStringID.ToUpper() == "ENABLE" || strEnumStringID.ToUpper() == "ON")
            {
                boolValue = true;
            }

            // On/Off translation on EET210
            else if (strValue.ToUpper() == "ON" && name0 == "EET")
            {
                boolValue = true;
            }
        }

        private void resolveBitValueFromUI(string key, IParameter PARAMETER, out string currentValue)
        {
            string name0, name1, name2, deviceKey;
            //Get the project info based on Mode
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);

            string[] keys;
            mController.GetDepedentBitParameterKeys(deviceKey, PARAMETER, out keys);
            // The mask starts as sixteen cleared bits (two zero bytes, low byte first). Only bits
            // named by the dependent parameters' BitPosition are set from the UI, so every other
            // bit, including the bit of the key itself, stays 0.
            short bitValue = Convert.ToInt16(0x00);

            // decompose the new value of the UI level parameter.
            byte high = (byte)(bitValue >> 8);
            byte low = (byte)(bitValue & 0xFF);

            BitArray byteBitMask = null;
            byteBitMask = new BitArray(new byte[] { low, high });

            for (int i = 0; i < keys.Length; i++)
            {
                // Number of Stages in EKCREF Controller number of stages parameter, may appear like 4xx.13, 4xx.14.
                // to handle the same skip the already processed bit combining.
                if (!keys[i].Equals(key))
                {
                    IParameter iParameter;
                    mParameterCollection.TryGetValue(keys[i].Trim(), out iParameter);
                    if (iParameter != null)
                    {
                        ParameterModel parameterModel;
                        mParameterModelListToRead.TryGetValue(keys[i].Trim(), out parameterModel);
                        if (parameterModel != null)
                        {
                            string paramValue = parameterModel.Value;
                            bool boolValue;
                            getBoolValue(name0, paramValue, out boolValue);

                            iParameter.GetColumnValue("BitPosition", out int bitPos);
                            // BitPosition must lie in 0..15, because BitArray throws
                            // ArgumentOutOfRangeException for any other index.
                            byteBitMask[bitPos] = boolValue;
                        }
                    }
                }
            }

            // CopyTo packs bit 0 as the least significant bit of the int. With bits 0 and 3 set
            // the result is 9, returned as "9".
            int[] Dest = new int[1];
            byteBitMask.CopyTo(Dest, 0);
            currentValue = Dest[0].ToString();
        }

        private void chkIOManualColumnVisibility(string value)
        {
            if (mIOView != null)
            {
                // "-1" selects manual, "0" selects standby, and any other value selects start. The
                // manual column is visible only for "-1".
                if (value == "-1")
                {
                    this.rdbManualMainSwitch.IsChecked = true;
                    mIOView.dgcManual.Visibility = System.Windows.Visibility.Visible;
                }
                else if (value == "0")
                {
                    this.rdbStandbyMainSwitch.IsChecked = true;
                    mIOView.dgcManual.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.rdbStartMainSwitch.IsChecked = true;
                    mIOView.dgcManual.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        private void showMsgAndHandleReset(IParameter iParameter, ParameterModel parameterModel, string key_1, string msg, string msgCon)
        {
            string ParameterName = string.Empty;
            iParameter.GetColumnValue(mParameterNameColumnName, out ParameterName);
            msg = mResourceMgr.GetString(msg, mCultureKey);
            msgCon = mResourceMgr.GetString(msgCon, mCultureKey);
            // Keys containing '#' skip the message, but the value is reset in either case.
            if (!key_1.Contains("#"))
            {
                MessageBoxDisplay.Show(msg + " " + ParameterName + " " + msgCon, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            handleResetValue(parameterModel, key_1, iParameter);
        }

        private void getResultForSaveCollectionInQuickWizard(ref int result, string key_1, ParameterModel parameterModel, IParameter iParameter, string from)
        {
            // Only quick-wizard writes offline or online check the saved collection
            // here, and a result other than 1 resets the value. Service-test writes use the save result
            // whatever the caller. Other offline writes leave result unchanged.
            if (from == "QUICKWIZARD" && (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE))
            {
                operation = getMode();
                result = checkConfigParamsSavecollection(mWriteParameterCollection, operation);
                if (result != 1)
                {
                    handleResetValue(parameterModel, key_1, iParameter);
                }
            }
            else if (mMode == FunctionMode.SERVICETEST)
            {
                getResultForSaveCollection(ref result);
            }
        }

        private void setVisibilityForQuickSetup()
        {
            if (mMode == FunctionMode.SERVICETEST)
            {
                if (dataGridActiveAlarm.Items.Count > 0)
                {
                    dataGridActiveAlarm.SelectedItem = dataGridActiveAlarm.Items[0];
                    showFirstActiveAlarmHelp();
                    mAlarmSelectedItem = string.Empty;
                }
                else
                {
                    activeAlarmCountHeader.Header = string.Empty;
                    dockActiveAlarmHelp.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Method Name: UpdateQuickSetup,
        /// Description: Updates the changed value form the UI to the memory in OFFLINE mode. updates the value to USB Regulator cotroll in ONLINE mode
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="dataType"></param>
        /// <param name="mode"></param>
        /// <param name="from"></param>
        /// <returns></returns>
        public int UpdateQuickSetup(string key, string value, string dataType, FunctionMode mode, string from)
        {
            // The flags are cleared on each call so that a popup flag left over from an earlier
            // call does not stop this update.
            mIsProtectedPopUpEnabled = false;
            mIsFav_Search_Logs_Clicked = false;

            // -207 is returned unchanged when no key is processed.
            int result = -207;
            string deviceKey = getDeviceKey();

            List<string> keyList = new List<string>();
            string enumValue = string.Empty;

            // Split the keys seperated by ';' and add them to the key list.
            checkDuplicateKey(ref keyList, key);

            // Need to Write the UI changed value in the controller.
            foreach (var key_1 in keyList)
            {
                // Keys without a row are skipped, and nothing is written while the main switch
                // popup is open.
                if (mParameterModelListToRead.Count > 0 && mParameterModelListToRead.ContainsKey(key_1) && !mIsMainSwitchPopupOpened)
                {
                    // Read the Key Value from mParameterCollection to Update.
                    ParameterModel parameterModel = mParameterModelListToRead[key_1];
                    IParameter iParameter = mParameterCollection[key_1];

                    addKeyToDependentAlarmCollection(key_1, parameterModel);

                    // Translate the User value to UD actual value
                    setValueBasedOnDatatype(key_1, dataType, ref value, parameterModel, iParameter, ref enumValue, deviceKey, from, out string outValue);
                    value = outValue;

                    // Validate the UI changed value.
                    if (validateChangedValue(value, value, enumValue, iParameter, parameterModel, key_1, dataType, from, ref result))
                    {
                        setValueUIColor(iParameter.DataType, parameterModel, "#FFFBD8CA");
                        addToWriteCollection(key_1, value, iParameter, parameterModel);
                        checkAndShowEclipse(value, iParameter, parameterModel);
                        // Check the result of writing and Handle the set value accordingly.
                        getResultForSaveCollectionInQuickWizard(ref result, key_1, parameterModel, iParameter, from);
                        // Rules run only after a successful save, so dependent visibility follows
                        // only accepted values.
                        if (result == 1)
                        {
                            executeRule(key_1, value, iParameter);
                        }

                        updateDeviceAddress(key_1, value);

                        // The loop stops when updateDuplicateparamInOnline returns true, when a
                        // quick-wizard write fails, or when mIsProtectedPopUpEnabled was set
                        // during this key.
                        if (shouldBreakUpdate(keyList, iParameter, parameterModel, result, from))
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        private bool shouldBreakUpdate(List<string> keyList, IParameter iParameter, ParameterModel parameterModel, int result, string from)
        {
            return updateDuplicateparamInOnline(keyList, iParameter, parameterModel) || (result != 1 && from == "QUICKWIZARD") || mIsProtectedPopUpEnabled;
        }

        private void updateDeviceAddress(string key, string value)
        {
            // && binds tighter than ||. In service test AK-CC25 always matches, while AK-CC55 matches only
            // with a non-empty protocol other than MYK.
            if (key == "Id_1054564" && mMode == FunctionMode.SERVICETEST && (getName0() == "AK-CC25" || getName0() == "AK-CC55" && !string.IsNullOrEmpty(mProtocol) && mProtocol != "MYK"))
            {
                mConnectedDeviceInfo.Name4 = value;
                mStatusView.updateAddress(value);
            }
        }
        /// <summary>
        /// Method Name: checkQuickSettingSupportedController,
        /// Description: Checks for a quick settings support in the given controller, AK-CC controllers does not support quick setting.
        /// </summary>
        /// <param name="name0"> nameo0 of the controller</param>
        /// <returns>bool</returns>
        private static bool checkQuickSettingSupportedController(string name0)
        {
            // This returns false only for AK-CC55, AK-CC25 and EKC22x, and the last one is
            // compared without regard to case.
            if (name0 != "AK-CC55" && name0 != "AK-CC25" && name0.ToUpper() != "EKC22x".ToUpper())
            {
                return true;
            }
            return false;
        }
        private void readQuickSettingFile()
        {
            // Both lists are cleared first, so they stay empty when no file matches.
            QWSettingParamList.Clear();
            mQWSettingAllParamList.Clear();

            string name3 = string.Empty;
            string name2 = string.Empty;
            string name1 = string.Empty;
            string name0 = string.Empty;


            if (mMode == FunctionMode.OFFLINE)
            {
                name3 = mProjectInfo.Name3;
                name2 = mProjectInfo.Name2;
                name1 = mProjectInfo.Name1;
                name0 = mProjectInfo.Name0;
            }
            else
            {
                // Online, the connected device names are preferred and the project names are the
                // fallback. If both are empty, all names stay empty.
                if (!string.IsNullOrEmpty(mConnectedDeviceInfo.Name0))
                {
                    name3 = mConnectedDeviceInfo.Name3;
                    name2 = mConnectedDeviceInfo.Name2;
                    name1 = mConnectedDeviceInfo.Name1;
                    name0 = mConnectedDeviceInfo.Name0;
                }
                else if (!string.IsNullOrEmpty(mProjectInfo.Name0))
                {
                    name3 = mProjectInfo.Name3;
                    name2 = mProjectInfo.Name2;
                    name1 = mProjectInfo.Name1;
                    name0 = mProjectInfo.Name0;
                }
            }

            // The files are read only when the check above returns false.
            if (!checkQuickSettingSupportedController(name0))
            {
                string appName;
                mController.GetAppTypeByName13(name0, name1, name3, out appName);

                string commonappDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string path = System.IO.Path.Combine(commonappDataPath, "Appdata",
                                    "KoolProg");

                // name2 must contain '.' followed by at least one character. The software key is
                // the first character after the first dot, so for "2.31" it is "3" and the
                // fallback pattern ends in "_2.3*.txt".
                string softwareKey = name2.Split('.')[1][0].ToString();

                // Get the Quick wizard root file - mandatory
                string quickWizFileName = System.IO.Path.Combine(path, "QuickWizard" + "_" +
                                                             appName + "_" + name2 + ".txt");
                // The exact name2 file is used first. Otherwise the first wildcard match is taken,
                // and Directory.GetFiles does not guarantee the order. GetFiles throws if the
                // folder is missing. No match gives null, and File.Exists(null) is false, so that
                // file is skipped.
                string tempPath = File.Exists(quickWizFileName) ? quickWizFileName :
                                            Directory.GetFiles(path,
                                                            "QuickWizard" + "_" +
                                                             appName + "_" + name2.Split('.')[0] + "." + softwareKey + "*.txt").FirstOrDefault();

                // Get the Quick wizard parameters - optional
                string quickWizParamFileName = System.IO.Path.Combine(path, "QuickWizardParameters" + "_" +
                                                             appName + "_" + name2 + ".txt");
                string tempParamPath = File.Exists(quickWizParamFileName) ? quickWizParamFileName :
                                           Directory.GetFiles(path,
                                                           "QuickWizardParameters" + "_" +
                                                            appName + "_" + name2.Split('.')[0] + "." + softwareKey + "*.txt").FirstOrDefault();

                if (File.Exists(tempPath))
                {
                    using (TextReader reader = new StreamReader(tempPath))
                    {
                        while (reader.Peek() >= 0)
                        {
                            string content = reader.ReadLine();
                            // Only lines containing "\t\tcase" with exactly two tabs are taken.
                            // Nested cases have three or more tabs.
                            if (content.IndexOf("\t\tcase") > -1)
                            {
                                int tabCount = content.Count(x => x == '\t');
                                if (tabCount < 3)
                                {
                                    // The token after the first space is kept with ':' removed, so
                                    // "\t\tcase Id_5:" gives "Id_5". A matching line without a
                                    // space throws.
                                    string quickSettingparam = content.Split(new[] { ' ' })[1].Replace(":", string.Empty);
                                    QWSettingParamList.Add(quickSettingparam);
                                }
                            }
                        }
                    }
                }

                if (File.Exists(tempParamPath))
                {
                    using (TextReader reader = new StreamReader(tempParamPath))
                    {
                        while (reader.Peek() >= 0)
                        {
                            string content = reader.ReadLine();
                            // Every line is stored exactly as read, blank lines included.
                            mQWSettingAllParamList.Add(content);
                        }
                    }
                }
            }
        }
    }
}
