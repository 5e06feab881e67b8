/*
 * Drives the parameter grid from the group tree and from device port-detection events. A tree
 * selection is turned into a node string and queued on the dispatcher to
 * showParametersForSelectedGroup. That method branches on favourites, a parent node, all
 * parameters, selected logs or a single group; it shows or collapses rows, picks the row whose
 * details are shown, and reapplies the stored group visibility. Port-detect callbacks branch first
 * on the current mode and then on the status string, update the status and menu views through the
 * dispatcher, and start a background thread that may reset auto-detection after a pause. Keyboard
 * helpers move the grid selection past collapsed rows, and the active-alarm grid shows details for
 * the focused alarm.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.Utility;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Dorrevia.T4CClient
{
    public partial class ucParametersDisplay : System.Windows.Controls.UserControl, IView, IDiscoveryStatus, IMainUI, INotifyPropertyChanged, IPortDetectStatus
    {
        private void showParametersForSelectedGroup(string value, int nodeIndex)
        {
            // Cleared first, so only the favourites and selected-logs branches below leave this
            // flag set; every other selection starts from false.
            mIsFav_Search_Logs_Clicked = false;
            // Stores the node string as passed in; for nodes below the top levels it is already
            // the parent-prefixed form built by TreeView_OnSelectedItemChanged, which overwrites
            // the bare name set there.
            mTreeNode = value;
            // The grid's first visual child is expected to be a Decorator wrapping its
            // ScrollViewer, and scrolling it to the top makes each new selection start from the
            // first row; when that child is not a Decorator the scroll is skipped.
            var decorator = VisualTreeHelper.GetChild(datagridParameters, 0) as Decorator;
            if (decorator != null)
            {
                var scrollViewer = decorator.Child as ScrollViewer;
                scrollViewer.ScrollToTop();
            }
            // Stays empty until the first favourite row is shown; that row is the one whose
            // details appear in the info panel.
            string firstParameterKey = "";
            // Maps trimmed group name to the group name as stored, so each group is recorded once
            // even if favourites in it carry different padding.
            var favGroupNames = new Dictionary<string, string>();
            string name0, name1, name2, deviceKey;
            // The node labels are resource strings, so the comparison is with the localized text
            // for the current culture, not a fixed key.
            if (value == mResourceMgr.GetString("Favourites", mCultureKey))
            {
                mIsFav_Search_Logs_Clicked = true;
                // Of the values fetched here, only name0 and name1 are used below, as the keys for
                // the stored favourites list.
                getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
                resetSearchState();   
                clearParameterFavouriteState();
                // mIsFavouriteSelected acts as a toggle: when favourites are already shown,
                // choosing the node again only resets the favourite state in the else branch.
                if (!mIsFavouriteSelected)
                {
                    Dictionary<string, string> favoriteParameters = new Dictionary<string, string>();
                    mController.GetFavouritesList(name0, name1, out favoriteParameters);
                    // True when the favourites hold at most one distinct non-empty group name.
                    // Example: group values {Alarms, Alarms, ""} give Distinct {Alarms}, Skip(1)
                    // is empty, Any is false, so the result is true.
                    var groupValueCount = !favoriteParameters.Select(item => item.Value).Where(x => !string.IsNullOrEmpty(x)).Distinct().Skip(1).Any();
                    // Offline, favourites are refused when their only group is
                    // "Alarms". An empty favourites list still passes here and is reported by the
                    // Count check further down.
                    if ((mMode == FunctionMode.OFFLINE && !(groupValueCount && favoriteParameters.Values.Contains("Alarms"))) || mMode == FunctionMode.ONLINE || mMode == FunctionMode.SERVICETEST)
                    {
                        if (favoriteParameters.Count > 0)
                        {
                            // Marks each favourite that exists in the parameter collection; keys
                            // are trimmed because the stored list may carry padding, and names not
                            // in the collection are ignored.
                            for (int i = 0; i < favoriteParameters.Count; i++)
                            {
                                IParameter parameter = null;
                                mParameterCollection.TryGetValue(favoriteParameters.ElementAt(i).Key.Trim(), out parameter);
                                if (parameter != null)
                                {
                                    parameter.IsFavourite = true;
                                }
                            }
                        }
                        setFavouriteState();
                        if (favoriteParameters.Count > 0)
                        {
                            string key = string.Empty;
                            // Walks every parameter, not only the favourites: a favourite that is
                            // also in the read list is shown, and every other row is collapsed, so
                            // the grid ends up holding only favourites.
                            foreach (IParameter parameter in mParameterCollection.Values.ToList<IParameter>())
                            {
                                parameter.GetColumnValue(mKeyColumnName, out key);

                                if (parameter.IsFavourite && mParameterModelListToRead.ContainsKey(key.Trim()))
                                {
                                    ParameterModel paramModel = mParameterModelListToRead[key.Trim()];
                                    if (!favGroupNames.ContainsKey(paramModel.GroupName.Trim()))
                                    {
                                        favGroupNames.Add(paramModel.GroupName.Trim(), paramModel.GroupName);
                                    }
                                    showParameter(key);
                                    // Keeps the first shown favourite in collection order.
                                    if (firstParameterKey == "")
                                    {
                                        firstParameterKey = key;
                                    }
                                }
                                else
                                {
                                    collapseParameter(key);
                                }
                            }
                            if (firstParameterKey != "")
                            {
                                // Trimmed because the key came from GetColumnValue untrimmed,
                                // while the read list was checked with the trimmed key above.
                                showParameterInfo(mParameterModelListToRead[firstParameterKey.Trim()], null);
                            }
                            mIsSelectedTreeNode = true;
                            // Collapses the expanders of groups with no favourite and expands
                            // those that have one, so each favourite is visible without manual
                            // expansion.
                            hideAllExpandersExcept(favGroupNames);
                            expandExpanders(favGroupNames);
                            if (favoriteParameters.Count > 0)
                            {
                                // Sorts each favourite by the state it had before: in the visible
                                // list, else in the hidden list, else in neither. A key found in
                                // both lists counts as visible.
                                List<string> visibleParameterListTemp = new List<string>();
                                List<string> hideParameterListTemp = new List<string>();
                                List<string> visibleParameterFavList = new List<string>();
                                for (int i = 0; i < favoriteParameters.Count; i++)
                                {
                                    var key1 = favoriteParameters.ElementAt(i).Key.Trim();
                                    if (mVisibleParameterList.Contains(key1))
                                    {
                                        visibleParameterListTemp.Add(key1);
                                    }
                                    else if (mHideParameterList.Contains(key1))
                                    {
                                        hideParameterListTemp.Add(key1);
                                    }
                                    else
                                    {
                                        visibleParameterFavList.Add(key1);
                                    }
                                }
                                // Both lists are emptied after the sort, so earlier per-parameter
                                // visibility is not carried into the favourites view; only the
                                // group visibility is reapplied next.
                                mVisibleParameterList.Clear();
                                mHideParameterList.Clear();
                                if (mGroupVisibilityCollection.Count > 0)
                                {
                                    // Each stored group visibility is reapplied: the value "C"
                                    // hides the group, and any other value shows it.
                                    for (int i = 0; i < mGroupVisibilityCollection.Count; i++)
                                    {
                                        string groupKey = mGroupVisibilityCollection.ElementAt(i).Key;
                                        string visibility = mGroupVisibilityCollection.ElementAt(i).Value;
                                        if (visibility == "C")
                                        {
                                            hideGroups(groupKey);
                                        }
                                        else
                                        {
                                            visibleGroups(groupKey);
                                        }
                                    }
                                }
                                // Reached when every favourite was in the hidden list, which would
                                // leave the favourites view empty. Example: favourites A and B
                                // both in mHideParameterList leave both counts at 0, so the
                                // message is shown instead.
                                if (visibleParameterListTemp.Count == 0 && visibleParameterFavList.Count == 0)
                                {
                                    var noFavMsg = mResourceMgr.GetString("NoFavouritesSelected", mCultureKey);
                                    MessageBoxDisplay.Show(noFavMsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    resetFavouriteState();
                                    // Rebuilds the tree, expands every node and deselects the
                                    // favourites item; without the deselect, choosing the same
                                    // item again would not change the selection.
                                    getTreeViewItems();
                                    mIsExpanded = true;
                                    expandAndCollapse(true);
                                    if (treeViewParameters.SelectedItem != null)
                                    {
                                        var itemTemp = (TreeViewItem)treeViewParameters.ItemContainerGenerator.ContainerFromItem(treeViewParameters.SelectedItem);
                                        itemTemp.IsSelected = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No favourites are stored for this device: the same message and reset
                            // as above, but the tree is not expanded.
                            var noFavMsg = mResourceMgr.GetString("NoFavouritesSelected", mCultureKey);
                            MessageBoxDisplay.Show(noFavMsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            resetFavouriteState();
                            getTreeViewItems();
                            if (treeViewParameters.SelectedItem != null)
                            {
                                var itemTemp = (TreeViewItem)treeViewParameters.ItemContainerGenerator.ContainerFromItem(treeViewParameters.SelectedItem);
                                itemTemp.IsSelected = false;
                            }
                        }
                    }
                    else
                    {
                        // Offline with only alarm favourites: the tree is not rebuilt here, only
                        // deselected.
                        var noFavMsg = mResourceMgr.GetString("NoFavouritesSelected", mCultureKey);
                        MessageBoxDisplay.Show(noFavMsg, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        resetFavouriteState();
                        if (treeViewParameters.SelectedItem != null)
                        {
                            var itemTemp = (TreeViewItem)treeViewParameters.ItemContainerGenerator.ContainerFromItem(treeViewParameters.SelectedItem);
                            itemTemp.IsSelected = false;
                        }
                    }
                }
                else
                {
                    // Favourites were already shown, so choosing the node again leaves favourites
                    // mode.
                    resetFavouriteState();
                }
            }
            else if (isParentTreeNodeClicked(value))
            {
                // Still empty at the check below, so whenever the grid has rows the first row
                // proposes the default key.
                var defaultParamKey = "";
                resetParameterState();
                mIsSelectedTreeNode = false;
                mIsExpanded = true;
                // A top-level parent node expands all groups, and mIsExpanded is kept in step with
                // that.
                expandAndCollapse(true);
                if (defaultParamKey == "" && datagridParameters.Items.Count > 0)
                {
                    ParameterModel paramModel = datagridParameters.Items[0] as ParameterModel;
                    defaultParamKey = paramModel.Key.ToString();
                }
                if (defaultParamKey != "")
                {
                    var paramKey = string.Empty;
                    // Falls back to the first read-list entry when the first grid row's key is not
                    // in the read list.
                    if (mParameterModelListToRead.Keys.Contains(defaultParamKey))
                    {
                        paramKey = defaultParamKey;
                    }
                    else
                    {
                        paramKey = mParameterModelListToRead.First().Key;
                    }

                    showParameterInfo(mParameterModelListToRead[paramKey], null);
                    var selectedItem = mParameterModelListToRead[paramKey];
                    datagridParameters.SelectedItem = selectedItem;
                    // UpdateLayout runs before ScrollIntoView so the grid has laid out the new
                    // selection before it scrolls to it.
                    datagridParameters.UpdateLayout();
                    datagridParameters.ScrollIntoView(selectedItem);
                }
                // Reapplied after resetParameterState and the expand, so groups stored as hidden
                // stay hidden in this view.
                if (mGroupVisibilityCollection.Count > 0)
                {
                    for (int i = 0; i < mGroupVisibilityCollection.Count; i++)
                    {
                        string key = mGroupVisibilityCollection.ElementAt(i).Key;
                        string visibility = mGroupVisibilityCollection.ElementAt(i).Value;
                        if (visibility == "C")
                        {
                            hideGroups(key);
                        }
                        else
                        {
                            visibleGroups(key);
                        }
                    }
                }
            }
            else if (mResourceMgr.GetString("All", mCultureKey) == value)
            {
                // In service test, showing all parameters restarts the heartbeat.
                if (mMode == FunctionMode.SERVICETEST)
                {
                    stopHeartBeat();
                    startHeartBeat();
                }
                var defaultParamKey = "";
                resetParameterState();
                mIsSelectedTreeNode = false;
                // Unlike the parent-node branch, mIsExpanded is left unchanged here.
                expandAndCollapse(true);
                if (defaultParamKey == "" && datagridParameters.Items.Count > 0)
                {
                    ParameterModel paramModel = datagridParameters.Items[0] as ParameterModel;
                    defaultParamKey = paramModel.Key.ToString();
                }
                if (defaultParamKey != "")
                {
                    // The first grid row is used only when it is in the read list and visible;
                    // otherwise the first visible entry of the read list is selected instead.
                    if (mParameterModelListToRead.Keys.Contains(defaultParamKey) && mParameterModelListToRead[defaultParamKey].Visibility == Visibility.Visible)
                    {
                        showParameterInfo(mParameterModelListToRead[defaultParamKey], null);
                        var selectedItem = mParameterModelListToRead[defaultParamKey];
                        datagridParameters.SelectedItem = selectedItem;
                        // Setting CurrentCell to the first column ties the grid's current cell to
                        // the selected row, so later keyboard moves start from it.
                        datagridParameters.CurrentCell = new DataGridCellInfo(selectedItem, datagridParameters.Columns[0]);
                        datagridParameters.UpdateLayout();
                        datagridParameters.ScrollIntoView(selectedItem);
                    }
                    else
                    {
                        // FirstOrDefault walks the read list in its enumeration order; when no
                        // entry is visible the pair is default and its key is null.
                        var pair = mParameterModelListToRead.FirstOrDefault(p => p.Value.Visibility == Visibility.Visible);
                        var paramKey = pair.Key;
                        showParameterInfo(mParameterModelListToRead[paramKey], null);
                        var selectedItem = mParameterModelListToRead[paramKey];
                        datagridParameters.SelectedItem = selectedItem;
                        datagridParameters.CurrentCell = new DataGridCellInfo(selectedItem, datagridParameters.Columns[0]);
                        datagridParameters.UpdateLayout();
                        datagridParameters.ScrollIntoView(selectedItem);
                    }
                }
                if (mGroupVisibilityCollection.Count > 0)
                {
                    // Group visibility is restored here as in the parent-node branch.
                    for (int i = 0; i < mGroupVisibilityCollection.Count; i++)
                    {
                        string key = mGroupVisibilityCollection.ElementAt(i).Key;
                        string visibility = mGroupVisibilityCollection.ElementAt(i).Value;
                        if (visibility == "C")
                        {
                            hideGroups(key);
                        }
                        else
                        {
                            visibleGroups(key);
                        }
                    }
                }
            }
            else if (mResourceMgr.GetString("SelectedLogs", mCultureKey) == value)
            {
                // Flagged like favourites, as a filtered view rather than a plain group.
                mIsFav_Search_Logs_Clicked = true;
                resetParameterState();
                // In service test, every parameter is first dropped from the controller's read set
                // for the device; getSelectedlogsList then adds back only the logged ones, so only
                // they remain. This is skipped when nothing is logged.
                if (mMode == FunctionMode.SERVICETEST && mListServiceParams.Count > 0)
                {
                    var key = string.Empty;
                    foreach (var parameter in mParameterCollection.Values.ToList<IParameter>())
                    {
                        parameter.GetColumnValue(mKeyColumnName, out key);
                        mController.RemoveReadParameter(mConnectedDeviceInfo.DeviceKey, key);
                    }
                }
                getSelectedlogsList();
            }
            else
            {
                resetParameterState();
                // In service test, for device families outside the listed set and with no chart
                // open, the read set is cleared before the group's own parameters are loaded; with
                // a chart open the read set is left as is.
                if (mMode == FunctionMode.SERVICETEST && !Dorrevia.Framework.Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0) && !mIsChartOpen)
                {
                    foreach (var parameter in mParameterCollection.Values.ToList<IParameter>())
                    {
                        var key = string.Empty;
                        parameter.GetColumnValue(mKeyColumnName, out key);
                        mController.RemoveReadParameter(mConnectedDeviceInfo.DeviceKey, key);
                    }
                }
                getSelectedTreenodeParameters(value, nodeIndex);
            }
            hideInvisibleGroup();
            // The progress text shown by TreeView_OnSelectedItemChanged stays up while a compare
            // or export is in progress; otherwise it is cleared once the view is built.
            if (!mISCompareSettingClicked && !mIsExportSettingsClicked)
            {
                mHomePage.hideProgressText();
            }
        }

        private void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null new value occurs when the selection is cleared, for example by the deselect
            // calls in showParametersForSelectedGroup; nothing is loaded then.
            if (e.NewValue != null)
            {
                mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                TreeViewParameters treeviewItem = (TreeViewParameters)e.NewValue;
                var value = treeviewItem.AllMenu.ToString();
                var parentNode = treeviewItem.ParentNode.ToString();
                mTreeNode = value;
                var nodeIndex = treeviewItem.Index;
                // Nodes with an index above 2 are joined to their parent name. Example: parent
                // "Control", node "Setpoint", index 3 give "Control-Setpoint"; index 2 or lower
                // keeps the bare name, which the label comparisons in
                // showParametersForSelectedGroup rely on.
                if (nodeIndex > 2)
                {
                    value = parentNode + "-" + value;
                }
                // Queued at Background priority, below rendering, so the wait text can be drawn
                // before the grid is rebuilt.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => showParametersForSelectedGroup(value, nodeIndex)));
            }
        }

        /// <summary>
        /// Returns the key unchanged once it is set; otherwise returns the key at position i of
        /// mParameterCollection, so the first match in a loop over the collection wins.
        /// </summary>
        private string setFirstParameterKey(string firstParameterKey, int i)
        {
            if (firstParameterKey == "")
            {
                firstParameterKey = mParameterCollection.ElementAt(i).Key;
            }
            return firstParameterKey;
        }

        /// <summary>
        /// Adds the trimmed group name once and ignores repeats, so the map ends as the set of
        /// groups that hold a found parameter.
        /// </summary>
        private void getGroupNamesOfFoundParameters(Dictionary<string, string> groupNamesOfFoundParameters, ParameterModel parameterModel)
        {
            if (!groupNamesOfFoundParameters.ContainsKey(parameterModel.GroupName.Trim()))
            {
                groupNamesOfFoundParameters.Add(parameterModel.GroupName.Trim(), parameterModel.GroupName);
            }
        }

        /// <summary>
        /// Shows only the parameters listed in mListServiceParams and adds each one to the
        /// controller's read set for the connected device; all other rows are collapsed.
        /// </summary>
        private void getSelectedlogsList()
        {
            var firstParameterKey = "";
            Dictionary<string, string> groupNamesOfFoundParameters = new Dictionary<string, string>();
            if (mListServiceParams.Count > 0)
            {
                // Walks the collection by position so that setFirstParameterKey can fetch the key
                // at the same index i.
                for (int i = 0; i < mParameterCollection.Count; i++)
                {
                    string key = mParameterCollection.ElementAt(i).Key;
                    if (mListServiceParams.Contains(mParameterCollection.ElementAt(i).Key))
                    {
                        ParameterModel parameterModel = mParameterModelListToRead[key];
                        getGroupNamesOfFoundParameters(groupNamesOfFoundParameters, parameterModel);
                        showParameter(mParameterCollection.ElementAt(i).Key);
                        firstParameterKey = setFirstParameterKey(firstParameterKey, i);
                        // Parameters are added to the read set row by row, after the selected-logs
                        // branch of showParametersForSelectedGroup has cleared it in service test.
                        mController.AddReadParameter(mConnectedDeviceInfo.DeviceKey, key);
                    }
                    else
                    {
                        collapseParameter(mParameterCollection.ElementAt(i).Key);
                    }
                }
                if (firstParameterKey != "")
                {
                    showParameterInfo(mParameterModelListToRead[firstParameterKey.Trim()], null);
                }
                mIsSelectedTreeNode = true;
                hideAllExpandersExcept(groupNamesOfFoundParameters);
                expandExpanders(groupNamesOfFoundParameters);
            }
            else
            {
                // With nothing logged, the message is shown, favourite state is reset and the tree
                // is rebuilt.
                showMessageBox("NoSelectedLogsSelected");
                resetFavouriteState();
                getTreeViewItems();
            }
        }

        /// <summary>
        /// Runs on its own background thread, so the five-second sleep blocks neither the caller
        /// nor the UI. Only result -619 outside a compare acts: offline and online modes re-enable
        /// the UI state, service test queues a no-device menu state, and after the pause
        /// auto-detection is marked as not started.
        /// </summary>
        private void handleRediscover(int result)
        {
            if (result == -619 && !mISCompareSettingClicked)
            {
                if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
                {
                    enableState();
                }
                else if (mMode == FunctionMode.SERVICETEST)
                {
                    // Queued to the dispatcher because this method runs off the UI thread.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("STDeviceNotConnected")));
                }
                // Auto-detection keeps its current status for five seconds before it is marked as
                // not started.
                Thread.Sleep(5000);
                mController.SetAutoDetectionStatus((int)AutoDDEnableStatus.AutoDetectionNotStarted);
            }
        }

        /// <summary>
        /// Branches on mode first, then on the status string; statuses other than the three
        /// checked, and any other mode, do nothing. UI work is queued on the dispatcher, while
        /// controller calls run on the calling thread.
        /// </summary>
        public void UpdateAutoConnectPortDetectStatus(string Status, int Result)
        {
            ConnectedDeviceInfo deviceInfo = null;
            if (mMode == FunctionMode.OFFLINE)
            {
                // Discovery start clears IsHeartBeatRunning, then queues the panel update with
                // Result, the Processing menu state and the status text.
                if (Status == "DISCOVERY_STARTED")
                {
                    IsHeartBeatRunning = false;
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("Processing")));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STARTED")));
                }
                else if (Status == "DISCOVERY_STOPPED")
                {
                    // Detection is marked stopped before the connected device is read.
                    mController.SetAutoDetectionStatus((int)AutoDDEnableStatus.AutoDetectionStopped);
                    // Invoke, not BeginInvoke, so the stopped status is applied before the device
                    // checks continue.
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STOPPED")));
                    deviceInfo = mController.GetConnectedDeviceInfo();
                    // Only a device with a non-empty key replaces mConnectedDeviceInfo; otherwise
                    // the previous device info is kept.
                    if (deviceInfo != null && !string.IsNullOrEmpty(deviceInfo.DeviceKey))
                    {
                        mConnectedDeviceInfo = deviceInfo;
                        // Only the parameters UI is shown when the project has no device key, or
                        // for the two named families while Name1 contains the reading text;
                        // otherwise the device is connected against the project.
                        if ((mProjectInfo.DeviceKey == null) || ((mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25") && mConnectedDeviceInfo.Name1.Contains("Reading CDF File..")))
                        {
                            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => showParametersUI(true)));
                        }
                        else
                        {
                            // Queued, so on the UI thread it runs after the compatibility check
                            // and heartbeat start below, which execute straight away.
                            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => connectAndShowDevice(true)));
                            if (mMode == FunctionMode.OFFLINE && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                            {
                                // The parameter collection is set for the device only when the
                                // project is compatible; the heartbeat starts either way unless
                                // Name2 reports that no configuration file is on the device.
                                int statusCode = isProjectCompatibleWithDevice();
                                if (statusCode == (int)T4CStatusCodes.Success)
                                {
                                    mController.SetParameterList(mConnectedDeviceInfo.DeviceKey, ref mParameterCollection);
                                }
                                if (mConnectedDeviceInfo.Name2 != "No configuration file available in the device")
                                {
                                    startHeartBeat();
                                }
                            }
                        }
                    }
                    updateOfflineState();
                    if (Result != (int)PortDetectStatus.AutoDetectionStarted)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                    }
                    // A new background thread is started for each stop event, so the sleep in
                    // handleRediscover does not hold up this callback; IsBackground lets the
                    // process exit without waiting for it.
                    var rediscoverThread = new Thread(() => handleRediscover(Result));
                    rediscoverThread.IsBackground = true;
                    rediscoverThread.Start();
                }
                else if (Status == "REMOVED")
                {
                    // Device removal queues StopEngine on the UI thread.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => StopEngine()));
                }
            }
            else if (mMode == FunctionMode.ONLINE)
            {
                if (Status == "DISCOVERY_STARTED")
                {
                    // Online start also hides the no-data panel but, unlike offline and service
                    // test, does not refresh the connected-info panel with Result.
                    IsHeartBeatRunning = false;
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => stackNoData.Visibility = Visibility.Collapsed));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STARTED")));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("Processing")));
                }
                else if (Status == "DISCOVERY_STOPPED")
                {
                    // Here the status text is queued before detection is marked stopped, and with
                    // BeginInvoke rather than the blocking Invoke used offline.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STOPPED")));
                    mController.SetAutoDetectionStatus((int)AutoDDEnableStatus.AutoDetectionStopped);
                    deviceInfo = mController.GetConnectedDeviceInfo();
                    if (deviceInfo != null && !string.IsNullOrEmpty(deviceInfo.DeviceKey))
                    {
                        mConnectedDeviceInfo = deviceInfo;
                        // Online mode shows the parameters UI directly, with no project
                        // compatibility check and no heartbeat start.
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => showParametersUI(true)));
                    }
                    updateOnlineState();
                    if (Result != (int)PortDetectStatus.AutoDetectionStarted)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                    }
                    // With no project loaded (empty Name0), the connected controller is enabled in
                    // the status view.
                    if (string.IsNullOrEmpty(mProjectInfo.Name0))
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.EnableConnectedController()));
                    }
                    var rediscoverThread = new Thread(() => handleRediscover(Result));
                    rediscoverThread.IsBackground = true;
                    rediscoverThread.Start();
                }
                else if (Status == "REMOVED")
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => StopEngine()));
                }
            }
            else if (mMode == FunctionMode.SERVICETEST)
            {
                // Service-test start leaves IsHeartBeatRunning unchanged, unlike the other two
                // modes.
                if (Status == "DISCOVERY_STARTED")
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => stackNoData.Visibility = Visibility.Collapsed));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STARTED")));
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mHomePage.UpdateMenuStateFor("Processing")));
                }
                else if (Status == "DISCOVERY_STOPPED")
                {
                    mController.SetAutoDetectionStatus((int)AutoDDEnableStatus.AutoDetectionStopped);
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => mStatusView.UpdateConnectedControllerStatus("DISCOVERY_STOPPED")));
                    deviceInfo = mController.GetConnectedDeviceInfo();
                    if (deviceInfo != null && !string.IsNullOrEmpty(deviceInfo.DeviceKey))
                    {
                        mConnectedDeviceInfo = deviceInfo;
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => showParametersUI(true)));
                    }
                    updateSTState();
                    if (Result != (int)PortDetectStatus.AutoDetectionStarted)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => mStatusView.updateConnectedInfoUIPanel(Result)));
                    }
                    var rediscoverThread = new Thread(() => handleRediscover(Result));
                    rediscoverThread.IsBackground = true;
                    rediscoverThread.Start();
                }
                else if (Status == "REMOVED")
                {
                    // With a chart open, the chart is told on the calling thread of a
                    // communication error with device busy, stamped with the current time, before
                    // the engine stop is queued.
                    if (IsChartOpen)
                    {
                        ((IView)mChartView).UpdateStatus( (int)T4CStatusCodes.CommnuicationErr, (int)LogConstants.DeviceBusy, "", DateTime.Now);
                    }
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action)(() => StopEngine()));
                }
            }
        }

        private void dataGridActiveAlarm_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // The alarm row holding the current cell supplies the name; mAlarmSelectedItem keeps
            // it untrimmed while the lookup uses the trimmed name, and names not in the read list
            // only update mAlarmSelectedItem.
            var cell = dataGridActiveAlarm.CurrentCell.Item as StatusModel;
            var selectedItemTemp = string.Empty;
            if (cell != null)
            {
                selectedItemTemp = cell.VarName.ToString();
                mAlarmSelectedItem = selectedItemTemp;
                if (mParameterModelListToRead.ContainsKey(selectedItemTemp.Trim()))
                {
                    showActiveAlarmInfo(mParameterModelListToRead[selectedItemTemp.Trim()], null);
                }
            }
        }

        /// <summary>
        /// Down and Return move one row down; every other key, Up included, moves one row up and
        /// stops at row 0. With no selection (index -1), Down selects row 0 and Up does nothing.
        /// </summary>
        private void changeSelectedRowBasedOnKeyPress(Key key)
        {
            if (key == Key.Down || key == Key.Return)
            {
                if (datagridParameters.Items.Count > datagridParameters.SelectedIndex)
                {
                    datagridParameters.SelectedIndex++;
                }
            }
            else
            {
                if (datagridParameters.SelectedIndex > 0)
                {
                    datagridParameters.SelectedIndex--;
                }
            }
        }

        /// <summary>
        /// One step of the skip loop in keyPressUpDownInDatagridRows. isBreakLoop is set at the
        /// last index of the read list for any key, or at row 0 with Up; otherwise the selection
        /// moves one row and selectedItem is re-read from the read list by the new row's key.
        /// </summary>
        private void skipParameterRowForSelected(out bool isBreakLoop, Key key, ref ParameterModel paramModel, ref ParameterModel selectedItem)
        {
            isBreakLoop = false;
            if (datagridParameters.SelectedIndex == mParameterModelListToRead.Count - 1)
            {
                isBreakLoop = true;
            }
            if (datagridParameters.SelectedIndex == 0 && key == Key.Up)
            {
                isBreakLoop = true;
            }
            if (!isBreakLoop)
            {
                changeSelectedRowBasedOnKeyPress(key);
                paramModel = datagridParameters.SelectedItem as ParameterModel;
                if (paramModel != null && mParameterModelListToRead.ContainsKey(paramModel.Key))
                {
                    selectedItem = mParameterModelListToRead[paramModel.Key];
                    datagridParameters.SelectedItem = selectedItem;
                    datagridParameters.UpdateLayout();
                    datagridParameters.ScrollIntoView(selectedItem);
                }
            }
        }

        /// <summary>
        /// Moves the grid selection one row for an arrow or Return key, then past rows whose own or
        /// group visibility is collapsed. While a combo box is open, paramModel stays null and
        /// nothing moves.
        /// </summary>
        private void keyPressUpDownInDatagridRows(Key key)
        {
            ParameterModel paramModel = null;
            var selectedIndex = -1;
            if (!mIsComboBoxOpened)
            {
                changeSelectedRowBasedOnKeyPress(key);
                paramModel = datagridParameters.SelectedItem as ParameterModel;
                selectedIndex = datagridParameters.SelectedIndex;
            }
            if (paramModel != null && mParameterModelListToRead.ContainsKey(paramModel.Key))
            {
                ParameterModel selectedItem = mParameterModelListToRead[paramModel.Key];
                // Steps in the key's direction until a visible row in a visible group is reached,
                // or until skipParameterRowForSelected signals a boundary.
                while (selectedItem.Visibility == Visibility.Collapsed || selectedItem.GroupVisibility == Visibility.Collapsed)
                {
                    bool isBreakLoop;
                    skipParameterRowForSelected(out isBreakLoop, key, ref paramModel,ref selectedItem);
                    if (isBreakLoop)
                    {
                        break;
                    }
                }
                // Example: Down from row 2 lands on hidden row 3, so selectedIndex is 3; if every
                // row below is hidden, the loop stops at the last row and the else branch sets
                // SelectedIndex to 3 - 1 = 2, the starting row.
                if (selectedItem.Visibility == Visibility.Visible && selectedItem.GroupVisibility == Visibility.Visible)
                {
                    showParameterInfo(selectedItem, null);
                    datagridParameters.SelectedItem = selectedItem;
                    datagridParameters.UpdateLayout();
                    datagridParameters.ScrollIntoView(selectedItem);
                }
                else
                {
                    datagridParameters.SelectedIndex = selectedIndex - 1;
                }
            }

        }

    }
}
