/*
 * Shows a connected controller's active alarms or its alarm history in a grid grouped by parameter
 * group. Init stores the controller, device info and parameter models and localizes the two tree
 * headers; it must run before any load, because the load methods use mController and the device
 * key unchecked. Selecting a tree node records its header and reads active or history alarms
 * through the controller. showAlarms then matches each alarm to its parameter model and binds a
 * grouped view to the grid.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Dorrevia.Framework;
using Dorrevia.T4CClient.models;
using Dorrevia.T4CClient.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The alarm tab of service test: the controller's active alarms or its alarm history,
    /// grouped like the parameters they belong to. Alarm "7" is parameter "Id_7".
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class AlarmView : UserControl
    {
        private IController mController = null;
        private ConnectedDeviceInfo mConnectedDeviceInfo = null;
        /// <summary>
        /// Keyed "Id_" plus an alarm's unique id; only read here, so an alarm missing from it keeps
        /// its bare number as name.
        /// </summary>
        private Dictionary<string, ParameterModel> mParameterModelListToRead = null;
        private ResourceManager mResourceMgr = null;
        private CultureInfo mCultureKey = null;

        /// <summary>
        /// Header of the selected node: "Active alarms" or "Alarms" (the history).
        /// </summary>
        public string mAlarmNode = string.Empty;
        /// <summary>
        /// Both counts hold the size of the last read of each kind, 0 when the controller returned
        /// no collection.
        /// </summary>
        public int mActiveAlarmsCount = 0;
        public int mHistoryAlarmsCount = 0;

        public AlarmView()
        {
            InitializeComponent();
        }

        public void Init(IController controller, string tempUnit, ConnectedDeviceInfo connectedDeviceInfo,
            Dictionary<string, ParameterModel> parameterModelListToRead, Dictionary<string, IParameter> parameterCollection, IHomePage homePage)
        {
            mController = controller;
            mConnectedDeviceInfo = connectedDeviceInfo;
            mParameterModelListToRead = parameterModelListToRead;
            // Fills the resource manager and culture used for the header texts below.
            new LangaugeCulture().GetLanuageCulture(mController, out mResourceMgr, out mCultureKey);
            activeTreeViewItem.Header = mResourceMgr.GetString("ActiveAlarms", mCultureKey);
            historyTreeViewItem.Header = mResourceMgr.GetString("Alarms", mCultureKey);
        }

        public void LoadRPCActiveAlarms()
        {
            ObservableCollection<RPCAlarmData> activeAlarms;
            mController.ReadRPCActiveAlarms(mConnectedDeviceInfo.DeviceKey, out activeAlarms);
            // A null collection counts as zero alarms, and showAlarms then binds an empty list,
            // which clears the grid.
            mActiveAlarmsCount = activeAlarms == null ? 0 : activeAlarms.Count;
            showAlarms(activeAlarms);
        }

        public void LoadRPCAllAlarms()
        {
            ObservableCollection<RPCAlarmData> historyAlarms;
            mController.ReadRPCHistoryAlarms(mConnectedDeviceInfo.DeviceKey, out historyAlarms);
            mHistoryAlarmsCount = historyAlarms == null ? 0 : historyAlarms.Count;
            showAlarms(historyAlarms);
        }

        /// <summary>
        /// Clears the controller's active alarms and shows what is left.
        /// </summary>
        public void ResetActiveAlarms()
        {
            mController.ResetActiveAlarms(mConnectedDeviceInfo.DeviceKey);
            // Reading again makes the grid and mActiveAlarmsCount show only the alarms left after
            // the reset.
            LoadRPCActiveAlarms();
        }

        /// <summary>
        /// Name, group, code and help of an alarm come from its parameter; alarms without one
        /// are listed under their number.
        /// </summary>
        private void showAlarms(ObservableCollection<RPCAlarmData> alarms)
        {
            List<RPCAlarmModel> alarmList = new List<RPCAlarmModel>();
            if (alarms != null)
            {
                foreach (RPCAlarmData alarm in alarms)
                {
                    ParameterModel parameterModel;
                    // For UniqueID "7" the key is "Id_7"; on a miss TryGetValue leaves
                    // parameterModel null, which selects every fallback below.
                    mParameterModelListToRead.TryGetValue("Id_" + alarm.UniqueID, out parameterModel);
                    // Unmatched alarms are grouped under mAlarmNode, the selected node's header
                    // (for example "Active alarms"), so they still form one visible group.
                    alarmList.Add(new RPCAlarmModel()
                    {
                        UniqueID = alarm.UniqueID,
                        AlarmName = parameterModel != null ? parameterModel.ParameterName : alarm.UniqueID,
                        AlarmGroupName = parameterModel != null ? parameterModel.GroupName : mAlarmNode,
                        MenuCode = parameterModel != null ? parameterModel.MenuCode : string.Empty,
                        HelpText = parameterModel != null ? parameterModel.Description : string.Empty,
                        StartTime = alarm.StartTime,
                        EndTime = alarm.EndTime,
                        Priority = alarm.Priority,
                        Limit = alarm.Limit,
                        Values = alarm.Values,
                        RowIndex = alarm.RowIndex,
                        Visibility = Visibility.Visible
                    });
                }
            }
            ICollectionView alarmCollection = new ListCollectionView(alarmList);
            // The group property is named by string, so it must stay in step with
            // RPCAlarmModel.AlarmGroupName, or the grouping no longer matches that property.
            alarmCollection.GroupDescriptions.Add(new PropertyGroupDescription("AlarmGroupName"));
            datagridRPCAlarms.ItemsSource = alarmCollection;
        }

        private void treeViewAlarms_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem selectedItem = treeViewAlarms.SelectedItem as TreeViewItem;
            // Before Init, mController is null, so a selection then does nothing.
            if (selectedItem == null || mController == null)
            {
                return;
            }
            // Set before loading because showAlarms uses it as the fallback group name.
            mAlarmNode = selectedItem.Header.ToString();
            // Any node other than the active one loads the history.
            if (selectedItem == activeTreeViewItem)
            {
                LoadRPCActiveAlarms();
            }
            else
            {
                LoadRPCAllAlarms();
            }
        }
    }
}
