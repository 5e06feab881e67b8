/*
 * Runs the parameter search of this partial user control. One button switches between running a
 * keyword search and clearing it, and its mode is held in the button's Tag ("search" or "clear")
 * together with its icon. A search passes the keywords to mController.SearchParameters, which
 * marks entries of mParameterCollection through ContainsSearchKeywords. The result loops then show
 * the marked entries that are in mParameterModelListToRead, collapse the rest and open only the
 * expanders of the groups that held matches. Service test mode has separate paths for the manual
 * I/O and alarm tabs; the alarm path matches RPCAllAlarmList locally, pauses the alarm reading
 * loop and rebinds the alarm grid to a grouped view. Tree node selection runs a "#group#" search
 * that can also queue dependent parameters for reading, and each clear path restores the full
 * list, reapplies hidden groups and resets favourites.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.T4CClient.Utility;
using Dorrevia.T4CClient.Views;
using Dorrevia.Utility;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.NetworkInformation;
using System.Resources;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Dorrevia.T4CClient
{
    public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
    {
        /// <summary>
        /// The method search parameter using keywords and expand the groups
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearchParameters_Click(object sender, RoutedEventArgs e)
        {
            mLogFile.LogUsageData("Search");
            // The Tag written by setSearchBtnToClearUI and setSearchBtnToSearchUI decides the
            // action: "search" runs a search, and any other value clears the current one.
            if (btnSearchParameters.Tag.ToString() == "search")
            {
                if (mMode == FunctionMode.ServiceTest)
                {
                    string sHeaderText = string.Empty;

                    // Only for AK-CC55 and AK-CC25 is the selected service test tab header read;
                    // for other devices sHeaderText stays empty, so the dispatch below falls
                    // through to showSearchedParameters.
                    if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0 == "AK-CC25")
                    {
                        var selectedItem = tabctrlST.SelectedItem;
                        TabItem item = (TabItem)selectedItem;
                        sHeaderText = item.Header.ToString();
                    }
                    // The header is kept so the next clear click resets the same tab; outside
                    // service test mode this field keeps whatever value it last had, and the clear
                    // branch reads that value.
                    mHeaderTextST = sHeaderText;
                    // In service test mode an empty search box does nothing at all; in other modes
                    // showSearchedParameters handles empty text itself by resetting.
                    if (txtSearch.Text != "")
                    {
                        // Headers are compared with localized resource strings, so the match
                        // depends on the current mCultureKey.
                        if (sHeaderText == mResourceMgr.GetString("InputOutput", mCultureKey))
                        {
                            showSearchedManualIOParameters();
                        }
                        else if (sHeaderText == mResourceMgr.GetString("Alarms", mCultureKey))
                        {
                            showSearchedAlarmParameters();
                        }
                        else
                        {
                            showSearchedParameters();
                        }
                    }

                }
                else
                {
                    showSearchedParameters();
                }

            }
            else
            {
                // Clear branch: the reset chosen depends on the tab header recorded by the last
                // service test search.
                mIsFav_Search_Logs_Clicked = false;

                if (mHeaderTextST == mResourceMgr.GetString("Alarms", mCultureKey))
                {
                    resetAlarmSearchState();
                }
                else if (mHeaderTextST == mResourceMgr.GetString("InputOutput", mCultureKey))
                {
                    resetIOSearchState();
                }
                else
                {
                    resetSearchState();
                    clearSelectedTreeNode();

                    // First() needs at least one entry in mParameterModelListToRead; the first
                    // entry in enumeration order becomes the shown and selected parameter.
                    var firstItem = mParameterModelListToRead.First();
                    var firstParameterKey = firstItem.Key;
                    showParameterInfo(mParameterModelListToRead[firstParameterKey], null);

                    //Focus on first item in Datagrid
                    ParameterModel currentItem = mParameterModelListToRead[firstParameterKey];
                    this.datagridParameters.SelectedItem = currentItem;

                    // The layout is refreshed after the reset and selection, and only then is the
                    // selected model scrolled into view.
                    this.datagridParameters.UpdateLayout();
                    this.datagridParameters.ScrollIntoView(currentItem);
                }
            }
        }
        private void clearSelectedTreeNode()
        {
            if(treeViewParameters.SelectedItem != null)
            {
                // Deselecting the tree item and clearing the two fields below undoes the markers
                // that getSelectedTreenodeParameters and foundParameter set for a tree node
                // search.
                TreeViewParameters item = (TreeViewParameters)treeViewParameters.SelectedItem;
                if (item != null)
                    item.IsSelected = false;
            }
                 
            mTreeNode = string.Empty;
            mIsSelectedTreeNode = false;
        }
        private void setSearchBtnToClearUI()
        {
            this.imgSearch.Source = new BitmapImage(new Uri("/Views/Images/searchClose.png", UriKind.Relative));
            // The "clear" Tag makes the next click of the same button run the clear branch of
            // btnSearchParameters_Click.
            this.btnSearchParameters.Tag = "clear";
        }
        private void resetAlarmSearchState()
        {
            this.txtSearch.Text = "";
            // Searched alarms are dropped before all alarms are loaded again.
            RPCSearchedAlarmList.Clear();
            mAlarmView.LoadRPCAllAlarms();

            // mAlarmFirstKey may be null or empty, and then no parameter info is shown.
            if(!string.IsNullOrEmpty(mAlarmFirstKey))
                showParameterInfo(mParameterModelListToRead[mAlarmFirstKey], null);

            setSearchBtnToSearchUI();

            // The reading loop starts again on every reset. IsAlarmEngineRunning is set before the
            // start, so the loop's first check passes.
            IsAlarmEngineRunning = true;
            readAlarmEngine();
        }
        private void resetIOSearchState()
        {
            this.txtSearch.Text = "";
            // Order: the button and the I/O expanders are restored first, the I/O grid layout is
            // refreshed, the general parameter state is reset, and then the manual I/O list is
            // loaded again.
            setSearchBtnToSearchUI();
            showAllManualIOExpanders();
            mIOView.datagridInputOutput.UpdateLayout();
            resetParameterState();
            mIOView.loadManualIO();
        }
        private void resetParameterState()
        {
            // Unlike resetFavouriteState, this leaves the IsFavourite flags of the parameters as
            // they are; it clears only the selected flag and the header icon.
            resetSearchState();
            mIsFavouriteSelected = false;
            Image imgFavouritesColor = getHeaderImages("imgFavourites");
            // getHeaderImages may return null, and then only the flag is cleared.
            if (null != imgFavouritesColor)
            {
                imgFavouritesColor.Source = new BitmapImage(new Uri("/Views/Images/FavemptyHeader.png", UriKind.Relative));
            }
        }
        private void getGroupResult(string key, string groupName, string name0)
        {
            // Only devices other than AK-CC55 and AK-CC25 with a non-empty name are handled; for
            // any other value the method returns without doing anything.
            if (!string.IsNullOrEmpty(name0) && name0 != "AK-CC55" && name0 != "AK-CC25")
            {
                GetCollapseGroupResult GetCollapseGrp = new GetCollapseGroupResult();
                string groupNameInCommonFormat = GetCollapseGrp.getGroupNameInCommonFormat(groupName);
                // A result of 1 shows the parameter; any other value collapses it and hides its
                // group.
                int CollapseGrp = GetCollapseGrp.getGroupName(groupNameInCommonFormat, mGroupVisibilityCollection);
                if (CollapseGrp == 1)
                {
                    showParameter(key);
                }
                else
                {
                    // Only keys present in mParameterModelListToRead are collapsed; other keys are
                    // left as they are.
                    if (mParameterModelListToRead.ContainsKey(key))
                    {
                        collapseParameter(key);
                        hideGroups(groupName.Trim());
                    }
                }
            }
        }
        /// <summary>
        /// function to get visible treeview groups 
        /// </summary>
        private void visibleTreeViewGroups(int index, string group)
        {
            // Walks three levels of the tree: an item at the second level that has children passes
            // each child to visibleTreeViewSubGroup, and one without children is marked visible
            // when its AllMenu equals group.
            foreach (TreeViewParameters obj in treeViewParameters.Items)
            {
                foreach (TreeViewParameters obj2 in obj.SubItems)
                {
                    if (obj2.SubItems.Count > 0)
                    {
                        foreach (TreeViewParameters obj3 in obj2.SubItems)
                        {
                            visibleTreeViewSubGroup(index, group, obj3);
                        }
                    }
                    else
                    {
                        if (obj2.AllMenu.ToString() == group)
                        {
                            obj2.IsVisibleItem = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to get visible treeview subgroup
        /// </summary>
        private void visibleMultipleTreeviewSubGroup(TreeViewParameters tvp3, int index, string childGroup, string parentGroup)
        {
            // Checks each child of tvp3 against the child and parent group names; at index 4 it
            // goes one level further down.
            foreach (TreeViewParameters obj4 in tvp3.SubItems)
            {
                setVisibleForTreeViewIndex(obj4, childGroup, parentGroup);

                // to get visible service group level 4
                if (index == 4)
                {
                    foreach (TreeViewParameters obj6 in obj4.SubItems)
                    {
                        // This replaces any visibility set on obj4 by the call above with the
                        // value of isVisibleParentGroup, and it runs only when obj4 has children.
                        obj4.IsVisibleItem = isVisibleParentGroup(obj4);
                        setVisibleForTreeViewIndex(obj6, childGroup, parentGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Function to get visible treeview subgroups
        /// </summary>
        private void visibleTreeViewSubGroup(int index, string group, object obj2)
        {
            #region "To Enable Group only not Parent"
            string childGroup, parentGroup;
            // Only the last two segments of group count: "A-B-C" gives parentGroup "B" and
            // childGroup "C", and "A" with no dash gives "A" for both.
            string[] split = group.Split('-');
            childGroup = split[0];
            parentGroup = split[0];
            if (split.Length > 1)
            {
                parentGroup = split[split.Length - 2];
                childGroup = split[split.Length - 1];
            }
            #endregion
            TreeViewParameters tvp2 = (TreeViewParameters)obj2;
            // to get visibale service group level 1
            if (index == 1 && tvp2.AllMenu.ToString() == childGroup)
            {
                tvp2.IsVisibleItem = true;
            }
            else if (index == 2 || index == 3 || index == 4)
            {
                foreach (TreeViewParameters tvp3 in tvp2.SubItems)
                {
                    if (tvp3.ParentNode == parentGroup && tvp3.AllMenu.ToString() == childGroup)
                    {
                        tvp3.IsVisibleItem = true;
                        tvp2.IsVisibleItem = true;
                    }
                    // The descent runs for every child, whether or not it matched.
                    visibleMultipleTreeviewSubGroup(tvp3, index, childGroup, parentGroup);
                }
            }
        }

        /// <summary>
        /// Function to set visible for treeview index
        /// </summary>
        private void setVisibleForTreeViewIndex(object obj4, string group, string parentGroup)
        {
            TreeViewParameters tvp4 = (TreeViewParameters)obj4;
            // A node must match both its ParentNode and its AllMenu text, so a group with the same
            // name under another parent stays as it is.
            if (tvp4.ParentNode == parentGroup && tvp4.AllMenu.ToString() == group)
            {
                tvp4.IsVisibleItem = true;
            }
        }
        private void showAndHideParameterForReset(string name0, string inVisibleGrpName)
        {
            // ToList takes a snapshot, so the loop does not enumerate the collection while the
            // show and collapse calls run.
            foreach (IParameter obj in mParameterCollection.Values.ToList())
            {
                string key;
                obj.GetColumnValue(mKeyColumnName, out key);
                string groupName;
                obj.GetColumnValue(mGroupColumnName, out groupName);
                // For AK-CC55 and AK-CC25, a parameter is collapsed when its group name contains
                // inVisibleGrpName; when that name is empty, every parameter with a key is shown.
                if (name0 == "AK-CC55" || name0 == "AK-CC25")
                {
                    if (string.IsNullOrEmpty(inVisibleGrpName) || !groupName.Contains(inVisibleGrpName))
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            showParameter(key);
                        }
                    }
                    else
                    {
                        collapseParameter(key);
                    }
                }
                // This runs for every parameter, but getGroupResult returns at once for the two
                // AK-CC devices and for an empty name0.
                getGroupResult(key, groupName, name0);
            }
        }
        private void expandFirstGroup()
        {
            // Expands the first expander, applies the extra step for "NPar" groups and then shows
            // help for the first parameter.
            Expander firstExpander = getFirstExpander();
            expand(firstExpander);
            expandFirstGroupForUnknownController(firstExpander);
            showFirstParameterHelp();
        }
        private void expandFirstGroupForUnknownController(Expander firstExpander)
        {
            if (datagridParameters.Items.Count > 0)
            {
                // The group code is read from the parameter behind the first row of the data grid.
                string key = ((ParameterModel)datagridParameters.Items[0]).Key.Trim();
                IParameter parameter = mParameterCollection[key];
                string groupCode = null;
                if (null != parameter)
                {
                    parameter.GetColumnValue("GroupCode", out groupCode);
                    // Only when that group code is "NPar" is the first expander closed and
                    // reopened after a delay.
                    if (null != groupCode && groupCode == "NPar")
                    {
                        // The continuation runs after 1000 ms and is not tied to the UI thread, so
                        // the expander and grid are changed through Dispatcher.Invoke.
                        Task.Delay(1000).ContinueWith(_ =>
                        {
                            this.Dispatcher.Invoke(() =>
                            {
                                // The expander is collapsed and then expanded again, with the
                                // layout refreshed after each step, and then the grid layout is
                                // refreshed.
                                firstExpander.IsExpanded = false;
                                firstExpander.UpdateLayout();
                                firstExpander.IsExpanded = true;
                                firstExpander.UpdateLayout();

                                datagridParameters.UpdateLayout();
                            });
                        });
                    }
                }
            }
        }
        private void resetSearchState()
        {
            try
            {
                // Order: the text and match flags are cleared, every expander is shown and
                // collapsed, and the first group is opened. Visibility is then applied per
                // parameter, and hideInvisibleGroup runs last, after showAllExpanders has made
                // every group visible.
                this.txtSearch.Text = "";
                clearParameterSearchedState();
                showAllExpanders();
                collapseAllExpanders();
                expandFirstGroup();
                string name0 = getName0();
                string inVisibleGrpName = string.Empty;
                // For the AK-CC devices this fills inVisibleGrpName, which
                // showAndHideParameterForReset then uses to collapse parameters.
                skipInvisible.setInvisibleGroupNameForAKCC(mGroupColumnName, mParameterCollection, name0, ref inVisibleGrpName);
                showAndHideParameterForReset(name0, inVisibleGrpName);
                setSearchBtnToSearchUI();
                hideInvisibleGroup();
            }
            catch (Exception ex)
            {
                // Only the fixed text is logged; the exception message goes to the message box.
                mLogFile.LogData(Constants.LOGFILE_PATH, "Reset Search State");
                showMessageBox(ex.Message.ToString());
            }
        }
        private void setSearchBtnToSearchUI()
        {
            this.btnSearchParameters.Tag = "search";
            this.imgSearch.Source = new BitmapImage(new Uri("/Views/Images/Serchred.png", UriKind.Relative));
        }

        private void clearParameterFavouriteState()
        {
            // Every parameter loses its favourite flag, not only those on screen.
            foreach (IParameter parameter in mParameterCollection.Values.ToList())
            {
                parameter.IsFavourite = false;
            }
        }
        private void setFavouriteState()
        {
            mIsFavouriteSelected = true;
            Image imgFavouritesColor = getHeaderImages("imgFavourites");
            if (null != imgFavouritesColor)
            {
                imgFavouritesColor.Source = new BitmapImage(new Uri("/Views/Images/FavSelect.png", UriKind.Relative));
            }
        }
        private void resetFavouriteState()
        {
            try
            {
                // Clears the favourite flag and icon and every parameter's favourite mark, then
                // applies the same visibility pass as resetSearchState but keeps the search text
                // and the expander states.
                mIsFavouriteSelected = false;
                Image imgFavouritesColor = getHeaderImages("imgFavourites");
                if (null != imgFavouritesColor)
                {
                    imgFavouritesColor.Source = new BitmapImage(new Uri("/Views/Images/FavemptyHeader.png", UriKind.Relative));
                }

                clearParameterFavouriteState();
                showAllExpanders();

                string name0 = getName0();
                string inVisibleGrpName = string.Empty;
                skipInvisible.setInvisibleGroupNameForAKCC(mGroupColumnName, mParameterCollection, name0, ref inVisibleGrpName);
                showAndHideParameterForReset(name0, inVisibleGrpName);
                hideInvisibleGroup();
            }
            catch (Exception ex)
            {
                // Here the exception message is logged after it is shown, as well as the fixed
                // text.
                mLogFile.LogData(Constants.LOGFILE_PATH, "Reset Favourite State");
                showMessageBox(ex.Message.ToString());
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }
            
        }

        private void getAlarmParametersWith(string keywords)
        {
            foreach (RPCAlarmModel a in this.RPCAllAlarmList)
            {
                // Matching ignores case by lowering both sides, and it is a substring test: "fan"
                // matches an alarm named "Condenser Fan".
                string keyword = keywords.ToLower();
                string name = a.AlarmName;
                string groupname = a.AlarmGroupName;
                string menuCode = a.MenuCode;

                // An empty keyword marks nothing. The flag is only ever set to true here and is
                // never cleared in this method.
                if (!string.IsNullOrEmpty(keyword))
                {
                    // A hit in the alarm name, the group name or the menu code is each enough to
                    // mark the alarm.
                    if (name.ToLower().IndexOf(keyword) != -1)
                    {
                        a.IsContainsSerachKeywords = true;
                    }

                    if (groupname.ToLower().IndexOf(keyword) != -1)
                    {
                        a.IsContainsSerachKeywords = true;
                    }

                    if (menuCode.ToLower().IndexOf(keyword) != -1)
                    {
                        a.IsContainsSerachKeywords = true;
                    }
                }                
            }
        }

        private void getParametersWith(string keywords)
        {
            string deviceKey = getDeviceKey();
            // Trimmed inner spaces become the "#DEL#" marker, so "high temp" is sent as
            // "high#DEL#temp".
            keywords = keywords.Trim().Replace(" ", "#DEL#");
            // The collection is passed by ref, and the controller marks matches through
            // ContainsSearchKeywords, which the result loops read.
            mController.SearchParameters(deviceKey, ref mParameterCollection, keywords);
        }
        private void getTreeParametersWith(string keywords,int nodeIndex)
        {
            string deviceKey = getDeviceKey();
            // At node index 0, any keyword other than "Alarms" resets the parameter state and runs
            // no search.
            if (nodeIndex == 0)
            {
                if (keywords != "Alarms")
                {
                    resetParameterState();
                }
                else
                {
                    // Group searches send the "#group#" prefix, so "Alarms" is sent as
                    // "#group#Alarms"; the caller's keywords string is left unchanged.
                    keywords = "#group#" + keywords;
                    mController.SearchParameters(deviceKey, ref mParameterCollection, keywords);
                }
            }
            else
            {
                keywords = "#group#" + keywords;
                mController.SearchParameters(deviceKey, ref mParameterCollection, keywords);
            }
        }
        private void showSearchedManualIOParameters()
        {
            mLogFile.LogUsageData("Search");
            bool isAnyThingFound = false;
            resetFavouriteState();
            string firstParameterKey = "";
            // The four localized I/O group headers; only matches in these groups have their
            // expanders kept open.
            List<string> lGroupNameHeader = new List<string>()
            { mResourceMgr.GetString("AIAnalogInput",mCultureKey)
                , mResourceMgr.GetString("AOAnalogOutput",mCultureKey)
                , mResourceMgr.GetString("DIDigitalInput",mCultureKey)
                , mResourceMgr.GetString("DODigitalOutput",mCultureKey)
            };
            Dictionary<string, string> groupNamesOfFoundParameters = new Dictionary<string, string>();
            if (txtSearch.Text != "")
            {
                // Match flags are cleared before the new search so earlier matches do not stay
                // shown.
                clearParameterSearchedState();
                getParametersWith(txtSearch.Text);
                for (int i = 0; i < mParameterCollection.Count; i++)
                {
                    string key = mParameterCollection.ElementAt(i).Key;
                    // A parameter is a hit only if the controller marked it and it is also in
                    // mParameterModelListToRead; all other parameters are collapsed.
                    if (mParameterCollection.ElementAt(i).Value.ContainsSearchKeywords && mParameterModelListToRead.ContainsKey(key))
                    {
                        ParameterModel parameterModel = mParameterModelListToRead[key];
                        // Parameters hidden by a filter are collapsed even when they match.
                        if (!parameterModel.IsHiddenByFilter)
                        {
                            // The trimmed group name is the dictionary key, so each group is added
                            // once.
                            if (lGroupNameHeader.Contains(parameterModel.GroupName.Trim()) && !groupNamesOfFoundParameters.ContainsKey(parameterModel.GroupName.Trim()))
                            {
                                groupNamesOfFoundParameters.Add(parameterModel.GroupName.Trim(), parameterModel.GroupName);
                            }

                            showParameter(mParameterCollection.ElementAt(i).Key);
                            // The first hit in collection order is the parameter whose info is
                            // shown.
                            if (firstParameterKey == string.Empty)
                            {
                                firstParameterKey = mParameterCollection.ElementAt(i).Key;
                            }
                            isAnyThingFound = true;
                        }
                        else
                        {
                            collapseParameter(mParameterCollection.ElementAt(i).Key);
                        }
                    }
                    else
                    {
                        collapseParameter(mParameterCollection.ElementAt(i).Key);
                    }
                }
                if (isAnyThingFound)
                {
                    // Every other I/O expander is hidden, and the expanders of the groups with
                    // hits are opened.
                    manualIOHideAllExpandersExcept(groupNamesOfFoundParameters);
                    expandExpandersManualIO(groupNamesOfFoundParameters);
                    setSearchBtnToClearUI();
                    showParameterInfo(mParameterModelListToRead[firstParameterKey], null);

                }
                else
                {
                    // With no hit the I/O tab is reset before the "NoMatchFound" message is shown.
                    resetIOSearchState();
                    string message = mResourceMgr.GetString("NoMatchFound", mCultureKey);
                    MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                resetIOSearchState();
            }
            // Runs after every path, including an empty search box.
            updateSearchedStatus();
        }
        private void showSearchedAlarmParameters()
        {
            mLogFile.LogUsageData("Search");
            bool isAnyThingFound = false;
            // Alarm reading is paused while results are shown. resetAlarmSearchState sets the flag
            // back and starts the reading loop again.
            IsAlarmEngineRunning = false;
            resetFavouriteState();
            string firstParameterKey = "";
            // The field is cleared at the start, so a search with no hits leaves no groups from an
            // earlier search.
            mGroupNamesOfFoundParameters.Clear();
            Dictionary<string, string> groupNamesOfFoundParameters = new Dictionary<string, string>();
            if (txtSearch.Text != "")
            {
                clearParameterSearchedState();
                getAlarmParametersWith(txtSearch.Text);
                for (int i = 0; i < RPCAllAlarmList.Count; i++)
                {
                    string key = RPCAllAlarmList[i].UniqueID;
                    string time = RPCAllAlarmList[i].StartTime;
                    // Alarm entries in mParameterModelListToRead are keyed by "Id_" plus the
                    // alarm's UniqueID.
                    string originalKey = "Id_" + key;
                    if (RPCAllAlarmList[i].IsContainsSerachKeywords && mParameterModelListToRead.ContainsKey(originalKey))
                    {
                        // This returns the first alarm in the list with the same ID and start
                        // time, which can be an earlier entry than index i when two such entries
                        // exist.
                        RPCAlarmModel parameterModel = RPCAllAlarmList.FirstOrDefault(x => x.UniqueID == key && x.StartTime == time);
                        if (parameterModel != null)
                        {
                            if (!groupNamesOfFoundParameters.ContainsKey(parameterModel.AlarmGroupName))
                            {
                                groupNamesOfFoundParameters.Add(parameterModel.AlarmGroupName, parameterModel.AlarmGroupName);
                            }
                            // The shown row is named by key and start time: UniqueID "7" with
                            // StartTime T gives "Id_7#T".
                            string Id = originalKey + "#" + parameterModel.StartTime;
                            showAlarmParameter(Id);
                            if (firstParameterKey == "")
                            {
                                // The first key has no start time, so it can be looked up in
                                // mParameterModelListToRead.
                                firstParameterKey = originalKey;
                            }
                            isAnyThingFound = true;
                        }
                    }
                }
                if (isAnyThingFound)
                {
                    searchedAlarmGroup(groupNamesOfFoundParameters);                   
                    setSearchBtnToClearUI();
                    showParameterInfo(mParameterModelListToRead[firstParameterKey], null);
                }
                else
                {
                    // With no hit, the alarm reset also starts the reading loop again before the
                    // message is shown.
                    resetAlarmSearchState();
                    string message = mResourceMgr.GetString("NoMatchFound", mCultureKey);
                    MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                resetAlarmSearchState();
            }
            // Runs on every path, so the alarm grid is rebound after both a search and a reset.
            updateAlarmSearchedStatus();
        }
        private void searchedAlarmGroup(Dictionary<string, string> groupNamesOfFoundParameter)
        {
            // The field takes the caller's dictionary object itself, not a copy.
            mGroupNamesOfFoundParameters = groupNamesOfFoundParameter;
        }
        private void updateAlarmSearchedStatus()
        {
            // A new grouped view over RPCSearchedAlarmList is built on each call and becomes the
            // alarm grid's source.
            RPCAlarmCollection = new ListCollectionView(RPCSearchedAlarmList);
            RPCAlarmCollection.GroupDescriptions.Add(new PropertyGroupDescription("AlarmGroupName"));
            mAlarmView.datagridRPCAlarms.ItemsSource = RPCAlarmCollection;
            // Expanders are hidden and opened by group name only after the grouped view has been
            // bound.
            alarmsHideAllExpandersExcept(mGroupNamesOfFoundParameters);
            expandExpandersAlarms(mGroupNamesOfFoundParameters);
        }
        private void getSearchParameter(bool isAnyThingFound, Dictionary<string, string> groupNamesOfFoundParameters, string firstParameterKey)
        {
            if (isAnyThingFound)
            {
                // Hits: only the groups with hits stay visible and open, the button switches to
                // clear, and the first hit's info is shown.
                hideAllExpandersExcept(groupNamesOfFoundParameters);
                expandExpanders(groupNamesOfFoundParameters);
                setSearchBtnToClearUI();
                showParameterInfo(mParameterModelListToRead[firstParameterKey], null);
            }
            else
            {
                // No hit: the search state and the tree selection are reset, the message is shown,
                // and the tree items are loaded again.
                resetSearchState();
                clearSelectedTreeNode();
                showMessageBox("NoMatchFound");
                getTreeViewItems();
            }
        }
        private void showSearchedParameters()
        {
            try {
                // This flag is set on every search here and cleared by the clear branch of the
                // click handler.
                mIsFav_Search_Logs_Clicked = true;
                mLogFile.LogUsageData("Search");
                bool isAnyThingFound = false;
                resetFavouriteState();
                string firstParameterKey = "";
                Dictionary<string, string> groupNamesOfFoundParameters = new Dictionary<string, string>();
                if (txtSearch.Text != "")
                {
                    clearParameterSearchedState();
                    getParametersWith(txtSearch.Text);
                    for (int i = 0; i < mParameterCollection.Count; i++)
                    {
                        string key = mParameterCollection.ElementAt(i).Key;
                        if (mParameterCollection.ElementAt(i).Value.ContainsSearchKeywords && mParameterModelListToRead.ContainsKey(key))
                        {
                            ParameterModel parameterModel = mParameterModelListToRead[key];
                            // Beyond the filter, the parameter's group must also be visible, so
                            // hits in hidden groups are collapsed.
                            if (!parameterModel.IsHiddenByFilter && parameterModel.GroupVisibility == Visibility.Visible)
                            {
                                getGroupNamesOfFoundParameters(groupNamesOfFoundParameters, parameterModel);
                                showParameter(mParameterCollection.ElementAt(i).Key);
                                // setFirstParameterKey receives the loop index and the current
                                // first key.
                                firstParameterKey = setFirstParameterKey(firstParameterKey, i);
                                isAnyThingFound = true;
                            }
                            else
                            {
                                collapseParameter(mParameterCollection.ElementAt(i).Key);
                            }
                        }
                        else
                        {
                            collapseParameter(mParameterCollection.ElementAt(i).Key);
                        }
                    }
                    // The found or not found handling, including the reset and message on no hit,
                    // is done in getSearchParameter.
                    getSearchParameter(isAnyThingFound, groupNamesOfFoundParameters, firstParameterKey);
                }
                else
                {
                    // An empty search box resets the view, runs the rules for every parameter,
                    // hides invisible groups and clears the tree selection.
                    resetSearchState();
                    executeRuleForAllParameters();
                    hideInvisibleGroup();
                    clearSelectedTreeNode();
                }
                updateSearchedStatus();
            }
            catch
            {
                // Every exception from the search is caught, and only this fixed text is logged,
                // with no message to the user.
                mLogFile.LogData(Constants.LOGFILE_PATH, "Show searched parameters");
            }
        }
        private void updateSearchedStatus()
        {
            int nOverallParameterCount = 0;
            int nOverallVisibleParameterCount = 0;
            int nSearchedParameterCount = 0;
            int nSearchedVisibleParameterCount = 0;
            // Counts the marked parameters, overall and those also in mParameterModelListToRead.
            for (int i = 0; i < mParameterCollection.Count; i++)
            {
                string key = mParameterCollection.ElementAt(i).Key;
                if (mParameterCollection.ElementAt(i).Value.ContainsSearchKeywords && mParameterModelListToRead.ContainsKey(key))
                {
                    nSearchedParameterCount++;
                }
                if (mParameterCollection.ElementAt(i).Value.ContainsSearchKeywords)
                {
                    nOverallParameterCount++;
                }
            }
            // Counts the grid rows that are neither filtered out nor collapsed.
            for (int i = 0; i < datagridParameters.Items.Count; i++)
            {
                ParameterModel parameter = (ParameterModel)datagridParameters.Items[i];
                if (!parameter.IsHiddenByFilter && parameter.Visibility == Visibility.Visible)
                {
                    nSearchedVisibleParameterCount++;
                }
            }
            // Counts the same visible state over every model in mParameterModelListToRead.
            for (int i = 0; i < mParameterModelListToRead.Count; i++)
            {
                ParameterModel parameter = mParameterModelListToRead.ElementAt(i).Value;
                if (!parameter.IsHiddenByFilter && parameter.Visibility == Visibility.Visible)
                {
                    nOverallVisibleParameterCount++;
                }
            }
        }
        private void foundParameter(bool isAnyThingFound, Dictionary<string, string> groupNamesOfFoundParameters, string firstParameterKey, int firstParamIndex)
        {
            // A non-empty first key is needed too, because getFirstParameterKey returns "" when
            // the first hit was hidden.
            if (isAnyThingFound && firstParameterKey != string.Empty)
            {
                mIsSelectedTreeNode = true;
                hideAllExpandersExcept(groupNamesOfFoundParameters);
                expandExpanders(groupNamesOfFoundParameters);
                // Duplicate keys are removed from the hidden list before it is checked.
                mHideParameterList = mHideParameterList.Distinct().ToList();
               
                if (!mHideParameterList.Contains(firstParameterKey))
                {
                    showParameterInfo(mParameterModelListToRead[firstParameterKey], null);
                    //Focus on first item in Datagrid
                    ParameterModel currentItem = mParameterModelListToRead[firstParameterKey];
                    this.datagridParameters.SelectedItem = currentItem;
                }
                else
                {
                    // Scans mParameterCollection from the entry after firstParamIndex until a key
                    // is not in the hidden list: with index 0, a hidden entry at 1 and a visible
                    // one at 2, the key at 2 is used.
                    while (mHideParameterList.Contains(firstParameterKey))
                    {
                        firstParamIndex++;
                        firstParameterKey = mParameterCollection.ElementAt(firstParamIndex).Key;
                    }

                    // The scanned key may not be in the read list, and then nothing is shown or
                    // selected.
                    if (mParameterModelListToRead.ContainsKey(firstParameterKey))
                    {
                        showParameterInfo(mParameterModelListToRead[firstParameterKey], null);
                        //Focus on first item in Datagrid
                        ParameterModel currentItem = mParameterModelListToRead[firstParameterKey];
                        this.datagridParameters.SelectedItem = currentItem;
                    }
                }                
            }
            else
            {
                // With no hit the whole search state is reset; no message is shown on this path.
                resetSearchState();
            }
        }
        private void getSelectedTreenodeParameters(string keywords, int nodeIndex)
        {
            mLogFile.LogUsageData("Search");
            bool isAnyThingFound = false;
            resetFavouriteState();
            string firstParameterKey = "";
            int firstParamIndex = 0;
            // Set at once so the tree node search is marked even before any hit is found.
            mIsSelectedTreeNode = true; //for selected tree node
            // Despite its name this is a local dictionary; it collects the hits that are sent to
            // addReadParameterForServiceTest.
            Dictionary<string, IParameter> mGroupParameterCollection = new Dictionary<string, IParameter>();
            Dictionary<string, string> groupNamesOfFoundParameters = new Dictionary<string, string>();
            if (keywords != "")
            {
                clearParameterSearchedState();
                // At node index 0, for any keyword other than "Alarms", this resets the view
                // instead of searching.
                getTreeParametersWith(keywords, nodeIndex);
                foreach (IParameter parameter in mParameterCollection.Values.ToList())
                {
                    string curKey;
                    parameter.GetColumnValue(mKeyColumnName, out curKey);
                    // Keys are trimmed before the lookup in mParameterModelListToRead.
                    curKey = curKey.Trim();
                    if (parameter.ContainsSearchKeywords && mParameterModelListToRead.ContainsKey(curKey))
                    {
                        getGroupOfSelectedTreenode(curKey, keywords, ref groupNamesOfFoundParameters);
                        firstParameterKey = getFirstParameterKey(curKey, firstParameterKey);
                        isAnyThingFound = true;
                        // The dictionary is an out argument, so this call sets the local variable
                        // again for each hit.
                        addParameterToGroupParameterCollection(mMode, out mGroupParameterCollection, curKey);
                    }
                    else
                    {
                        collapseParameter(curKey);
                    }
                }
                addReadParameterForServiceTest(mMode, keywords, mGroupParameterCollection);
                // The fallback scan in foundParameter starts from index 0.
                foundParameter(isAnyThingFound, groupNamesOfFoundParameters, firstParameterKey, firstParamIndex);
            }
            else
            {
                resetSearchState();
            }
        }
        private void getGroupOfSelectedTreenode(string key, string keywords, ref Dictionary<string, string> groupNamesOfFoundParameters)
        {
            ParameterModel parameterModel = mParameterModelListToRead[key];
            IParameter parameter;
            mParameterCollection.TryGetValue(key, out parameter);
            // For the ETC1HX device the group is read from the "GroupCode" column; for every other
            // device it is read from "GroupName".
            string get_grpName = getName0() == "ETC1HX" ? "GroupCode" : "GroupName";
            string grpName;
            parameter.GetColumnValue(get_grpName, out grpName);

            // The test is case-sensitive and uses the keywords without the "#group#" prefix; a hit
            // whose group name lacks them is neither shown nor collapsed here.
            if (parameterModel.GroupName.Trim().IndexOf(keywords) != -1)
            {
                getGroupNamesOfFoundParameters(groupNamesOfFoundParameters, parameterModel);
                Dorrevia.T4CClient.Utility.GetCollapseGroupResult GetCollapseGrp = new Dorrevia.T4CClient.Utility.GetCollapseGroupResult();
                // The trimmed group name is checked against mGroupVisibilityCollection without the
                // common-format step that getGroupResult applies.
                int CollapseGrp = GetCollapseGrp.getGroupName(parameterModel.GroupName.Trim(), mGroupVisibilityCollection);
                if (CollapseGrp == 1)
                {
                    showParameter(key);
                }
                else
                {
                    collapseParameter(key);
                    // The group is hidden by its column value, GroupCode or GroupName, not by the
                    // model's display name.
                    hideGroups(grpName);
                }
            }
        }


        private string getFirstParameterKey(string key, string firstParameterKey)
        {
            // Keeps the first key it is given, but returns "" if that key is hidden, so the next
            // hit is tried. For A hidden and then B, the result is "" after A and B after B.
            if (firstParameterKey == "")
            {
                firstParameterKey = key;
            }
            if (mHideParameterList.Contains(firstParameterKey))
            {
                firstParameterKey = "";
            }
            return firstParameterKey;

        }
        private void addReadParameterForServiceTest(FunctionMode mMode, string keywords, Dictionary<string, IParameter> mGroupParameterCollection)
        {
            // Dependent parameters are only looked up in service test mode while no chart is open.
            // The parameter mMode hides the field of the same name.
            if (mMode == FunctionMode.ServiceTest && !mIsChartOpen)
            {
                // The dependent parameters are written to the field mDependantParameterCollection.
                int returnValue = mController.GetDependentParameterfromVisibility(mConnectedDeviceInfo.DeviceKey, keywords, mGroupParameterCollection, out mDependantParameterCollection);
                // Each dependent key is added as a read parameter only when the controller returns
                // 1 and at least one key is found.
                if (returnValue == 1 && mDependantParameterCollection.Count > 0)
                {
                    foreach (var param in mDependantParameterCollection)
                    {
                        mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, param.Key);
                    }
                }
            }
        }
    }
}
