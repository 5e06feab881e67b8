/*
 * Drives the service-test screen's tab switching between alarms, parameters and input-output,
 * along with grid keyboard handling and the main-switch radio buttons. tabctrlST_SelectionChanged
 * decides which panels are visible, stops or restarts the controller's read/write engine, and
 * starts the readAlarmEngine polling loop. That loop is stopped by IsAlarmEngineRunning or by a
 * newer loop through mAlarmLoopGeneration. GetApplicationModeKey reads a '#'-separated variants
 * file to map a code number to an application parameter key; readAKCCApplicationValue and the
 * input-output tab both use it. The main-switch buttons write through writeAKCCMainswitchValue,
 * which validates each value, queues it and, in service test, saves at once. When the parameter
 * grid's binding updates, rule evaluation and the tree rebuild are queued on the dispatcher at
 * Background priority.
 */
using Dorrevia.T4CClient.models;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Views;
using Dorrevia.Utility;
using System;
using System.IO;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using DataGridCell = System.Windows.Controls.DataGridCell;
using TextBox = System.Windows.Controls.TextBox;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Interaction logic for ucParametersDisplay.xaml
    /// </summary>
    public partial class ucParametersDisplay : UserControl, IView
    {
		/// <summary>
		/// Preview key handler for datagrid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void datagridParameters_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Any exception in this handler is swallowed and the key is marked handled, so a
			// failing key press never reaches the grid.
			try
			{
				// Whenever Ctrl is held, in any combination, the clipboard is emptied on every key
				// press before the grid sees the key.
				if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
				{
					System.Windows.Forms.Clipboard.Clear();
				}
				UIElement uIElement = e.OriginalSource as UIElement;
				// Return, Down and Up move between rows only when the event came from a UIElement
				// and no value text box has focus; marking the key handled stops the grid's own
				// navigation, so the row does not move twice.
				if ((e.Key == Key.Return || e.Key == Key.Down || e.Key == Key.Up) && uIElement != null && !mIsTxtboxFocus)
				{
					e.Handled = true;
					keyPressUpDownInDatagridRows(e.Key);
				}
				else if (e.Key == Key.Insert && (Keyboard.Modifiers & ModifierKeys.Control) != 0)
				{
					// Ctrl+Insert empties the clipboard again, this time through the WPF clipboard
					// API.
					System.Windows.Clipboard.Clear();
					System.Windows.Clipboard.Flush();
				}
			}
			catch
			{
                e.Handled = true;
			}
		}

		/// <summary>
		/// Preview key handler for textbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtValue_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			//Parameter Values: Space bar should not be allowed
			if (e.Key == Key.Space)
			{
				// Space is blocked but not returned early; the Return check that follows cannot
				// match it.
				e.Handled = true;
			}
			if (e.Key == Key.Return)
			{
				// Return ends the edit. Focus is cleared, the lost-focus handler is called
				// directly with this key event, and the selection then moves with the same Return
				// logic the grid uses.
				e.Handled = true;
				Keyboard.ClearFocus();
				txtValue_LostFocus(sender, e);
				keyPressUpDownInDatagridRows(e.Key);
			}
		}

		/// <summary>
		/// this method is to change cmbEnums combobox 
		/// focusable value to false 
		/// so that 'cmbEnums_Gotfocus' will not 
		/// be triggered upon change pf grid index selection.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbEnums_GotFocus(object sender, RoutedEventArgs e)
		{
			ComboBox combo = (ComboBox)sender;
			// Nothing in this file sets Focusable back to true, so once it has received focus the
			// combo stays unfocusable.
			combo.Focusable = false;
		}
        /// <summary>
        /// Read MainswitchValue of Manual IO
        /// </summary>
        /// <returns></returns>
        private string readManualIOMainSwitchValue()
        {
            // Refreshes mMainswitch_key from getName0() before the lookups, so the key always
            // matches the current device.
            getMainswitch(getName0(), out mMainswitch_key);

            string mainswitchValue = string.Empty;

            // The current value comes from the model list and the enum definition from
            // mParameterCollection; only when both entries are non-null is a conversion done,
            // otherwise the method returns an empty string.
            ParameterModel mainSwitchParmDet = mParameterModelListToRead[mMainswitch_key];

            Dorrevia.Framework.IParameter mainSwitchParm;
            mParameterCollection.TryGetValue(mMainswitch_key, out mainSwitchParm);

            if ((mainSwitchParmDet != null) && (mainSwitchParm != null))
            {
                mainswitchValue = mainSwitchParmDet.Value.ToString();

                String enumsDefinationsString;
                mainSwitchParm.GetColumnValue(mEnumColumnName, out enumsDefinationsString);


                int valueToReturn;

                // Converts the displayed enum text into its numeric value using the definition
                // read from the mEnumColumnName column; the number is returned as text, for
                // example "2" rather than the label.
                mController.GetEnumValue(mConnectedDeviceInfo.DeviceKey, enumsDefinationsString, mainswitchValue, out valueToReturn);

                mainswitchValue = valueToReturn.ToString();
            }

            return mainswitchValue;

        }

        /// <summary>
        /// Maps four exact labels from getName1() to "0" through "3". Any other value, including
        /// the same label in different case, returns an empty string.
        /// </summary>
        private String readEKEVariantName()
        {
            String valueToWrite = getName1();
            String actulaVal = string.Empty;

            if (valueToWrite == "EKE 1A")
            {
                actulaVal = "0";
            }
            else if (valueToWrite == "EKE 1B")
            {
                actulaVal = "1";
            }
            else if (valueToWrite == "EKE 1C")
            {
                actulaVal = "2";
            }
            else if (valueToWrite == "EKE 1D")
            {
                actulaVal = "3";
            }

            return actulaVal;
        }

        
        /// <summary>
        /// Defaults to "10". The first two labels are compared exactly and give "0" and "1"; the
        /// third is compared case-insensitively, by upper-casing both sides, and gives "4".
        /// </summary>
        private String readEKFVariantName()
        {
            String valueToWrite = getName1();
            String actulaVal = "10";
            if (valueToWrite == "EKF 1A")
            {
                actulaVal = "0";
            }
            else if (valueToWrite == "EKF 2A")
            {
                actulaVal = "1";
            }
            else if (valueToWrite.ToUpper() == "EKF 2A Coated".ToUpper())
            {
                actulaVal = "4";
            }
            return actulaVal;
        }
        /// <summary>
        /// Only one exact label gives "1"; every other value, including an empty one, gives "2".
        /// </summary>
        private String readEKE100VariantName()
        {
            String valueToWrite = getName1();
            String actulaVal;
            if (valueToWrite == "EKE-100 1V")
            {
                actulaVal = "1";
            }
            else
            {
                actulaVal = "2";
            }
            return actulaVal;
        }
        /// <summary>
        /// Returns the localized "Application" label, a colon and the parameter's value. It returns
        /// an empty string when the parameter list is empty or the chosen key has no model.
        /// </summary>
        private string readAKCCApplicationValue()
        {
            string strApplicationValue = string.Empty;
            if(mViewmodel.mListParameters.Count > 0)
            {
                // This fixed key is used unless the code number maps to an entry in the variants
                // file.
                string key = "Id_1053441"; // for NC Default appl.
                // Offline reads the code number from the project and online from the device.
                // Online uses the project only when the project has a device name.
                string strCodenumber = mMode == FunctionMode.OFFLINE ? mProjectInfo.Name3 : mConnectedDeviceInfo.Name3;
                if (mMode == FunctionMode.ONLINE && !string.IsNullOrEmpty(mProjectInfo.Name0))
                {
                    strCodenumber = mProjectInfo.Name3;
                }
                // When the code number maps to a variant, that variant's application ID replaces
                // the default key.
                int controllerMode = GetApplicationModeKey(strCodenumber, out string applicationUniqueID);
                if (controllerMode == (int)enControllerTypeMode.AKCC)
                {
                    key = applicationUniqueID;
                }

                // FirstOrDefault takes the first model with a matching key and returns null when
                // none match.
                ParameterModel paramAppMode = mViewmodel.mListParameters.FirstOrDefault(x => x.Key == key);

                if (paramAppMode != null)
                {
                    strApplicationValue = mResourceMgr.GetString("Application", mCultureKey) + ": " + paramAppMode.Value.ToString();
                }
            }            
            return strApplicationValue;
        }

        /// <summary>
        /// Returns AKCC together with the matching line's fourth column, or Other with an empty ID.
        /// For example, code number "12345678XY" is cut to "12345678"; the line
        /// "n#d#11111111,12345678#Id_42" has four columns, its third column lists "12345678", so
        /// the result is AKCC with ID "Id_42".
        /// </summary>
        private int GetApplicationModeKey(string codeNumber, out string applicationUniqueID)
        {
            applicationUniqueID = string.Empty;
            string deviceName = getName0();

            // An empty code number, or a getName0() value other than the two accepted device
            // names, gives Other without reading the file.
            if (string.IsNullOrEmpty(codeNumber) || (deviceName != "AK-CC55" && deviceName != "AK-CC25"))
                return (int)enControllerTypeMode.Other;

            // The code number needs at least eight characters; only the first eight are compared.
            codeNumber = codeNumber.Substring(0, 8);

            string variantsFilePath = System.IO.Path.Combine(Dorrevia.Framework.Constants.AppDataPath, "AKCC_Variants.txt");
            if (!System.IO.File.Exists(variantsFilePath))
            {
                // If the variants file is absent, the result is Other.
                return (int)enControllerTypeMode.Other;
            }

            try
            {
                foreach (var line in System.IO.File.ReadLines(variantsFilePath))
                {
                    // Lines with fewer than four '#' columns are skipped. Column three is a comma
                    // list matched exactly, with no trimming, and the first matching line wins.
                    string[] columns = line.Split('#');

                    if (columns.Length < 4)
                        continue;

                    string[] codeNumbers = columns[2].Split(',');
                    if (codeNumbers.Contains(codeNumber))
                    {
                        applicationUniqueID = columns[3];
                        return (int)enControllerTypeMode.AKCC;
                    }

                }
            }
            catch (Exception ex)
            {
                // A read error goes to the console, and the method falls through to Other with the
                // ID still empty.
                Console.WriteLine("Error reading file: " + ex.Message);
            }
            return (int)enControllerTypeMode.Other;
        }

        /// <summary>
        /// Incremented each time an alarm loop starts. A loop keeps running only while its captured
        /// number is still current, so starting a new loop ends any older one at its next check.
        /// </summary>
        private int mAlarmLoopGeneration;

        /// <summary>
        /// Thread method to read data from alarm buffer and refresh UI if any changes found
        /// </summary>
        private async void readAlarmEngine()
        {
            // This method is started from the tab handler on the UI thread, so each continuation
            // after an await resumes there and can touch the views directly.
            int generation = ++mAlarmLoopGeneration;
            String grpActiveAlarms = mResourceMgr.GetString("ActiveAlarms", mCultureKey);
            try
            {
            while (IsAlarmEngineRunning && generation == mAlarmLoopGeneration)
            {   
                // Polls every two seconds. Both conditions are checked again after the delay, so a
                // stop or a newer loop during the wait skips this round.
                await Task.Delay(2000);
                if (!IsAlarmEngineRunning || generation != mAlarmLoopGeneration)
                    break;
                int allAlarmsCount = ( mAlarmView.mActiveAlarmsCount + mAlarmView.mHistoryAlarmsCount);
                // The status line is time | active | history | total; for example, 3 active and 2
                // history alarms give "... | 3 | 2 | 5".
                mStatusView.UpdateStatus(DateTime.Now.ToLongTimeString() + " | " + mAlarmView.mActiveAlarmsCount.ToString() + " | " + mAlarmView.mHistoryAlarmsCount.ToString() + " | " + allAlarmsCount.ToString());


                // The active list is reloaded only while the alarm view shows the localized
                // active-alarms node, the parameter tab flag is clear and mIsAutomationParse is
                // false.
                if (mAlarmView.mAlarmNode == grpActiveAlarms
                      && !ISParameterTabClicked
                      && !mIsAutomationParse)
                {
                    // Awaiting the dispatcher operation lets the reload finish before the history
                    // count is reset to zero.
                    await Application.Current.Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Normal, new Action(() => mAlarmView.LoadRPCActiveAlarms()));

                    mAlarmView.mHistoryAlarmsCount = 0;
                }
            }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and is logged; this method does not restart it.
                mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }
        }

        /// <summary>
        /// Thread to read and write handler
        /// </summary>
        private void readWriteEngine()
        {
            //USB
            showProgress();

            // Starts the engine with the dynamic read interval and this control as its target. Any
            // non-success result closes the view with ReadwriteEngineError and passes the raw
            // result to the connection panel.
            int result = mController.StartReadWriteEngine(mConnectedDeviceInfo.DeviceKey, Constants.READINTERVAL_DYNAMIC, this, false);
            if (result != (int)ErrorCodes.Success)
            {
                handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Disconnect");
                //Check the connection status
                mStatusView.updateConnectedInfoUIPanel(result);
            }
        }

        private void tabctrlST_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // These steps run on every tab change. The main-switch key uses the project's device
            // name offline and the connected device's name otherwise, and the application text is
            // recomputed.
            hideProductInfo();

            // Takes the first newly added item as the tab; the cast requires it to be a TabItem.
            object selectedItem = e.AddedItems[0];
            TabItem tabST = (TabItem)selectedItem;

            string deviceNameToGetMainSwith = mMode == FunctionMode.OFFLINE ? mProjectInfo.Name0.ToString() : mConnectedDeviceInfo.Name0.ToString();

            getMainswitch(deviceNameToGetMainSwith, out mMainswitch_key);
            txtApplicationManual.Text = readAKCCApplicationValue();

            // Tabs are identified by comparing the header text with localized resource strings, so
            // headers must match what mResourceMgr returns for mCultureKey.
            string header = tabST.Header.ToString();

            #region ALARMs Tab

            // Opening the alarm tab disables the search box and widens the right margin of the
            // inner bar.
            if (header == mResourceMgr.GetString("Alarms", mCultureKey))
            {
                dckSearchBox.IsHitTestVisible = false;
                dckSearchBox.Opacity = 0.5;
                dpInnerBar.Margin = new Thickness(20, 0, 230, 0);

                ISParameterTabClicked = false;
                ISAlarmtabClicked = true;

                // Before the alarms are shown, the engine is stopped. The first loop spins on the
                // UI thread until the pending write collection is empty and then requests a stop;
                // the second waits until the engine reports it is no longer running.
                if (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
                {
                    while (true)
                    {
                        if (mWriteParameterCollection.Count == 0)
                        {
                            mController.StopReadWriteEngine(mConnectedDeviceInfo.DeviceKey);
                            break;
                        }
                    }
                    while (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
                    {
                        // wait for write engine to finish.
                        Thread.Sleep(0);
                    }
                }

                mHeaderTextST = header;

                // mKeyList is cleared so that keys gathered for an earlier tab are not reused.
                mKeyList.Clear();
                
                // Hide / Show controls
                btnCompareSetfile.Visibility = Visibility.Hidden;
                btnServiceTestMain.Visibility = Visibility.Hidden;
                btnResetAlarm.Visibility = Visibility.Visible;
                dockPanelStatusInfo.Visibility = Visibility.Hidden;
                datagridParameters.Visibility = Visibility.Hidden;

                treeViewContainer.Visibility = Visibility.Hidden;

                txtApplicationManual.Visibility = Visibility.Visible;
                btnQuickSetting.Visibility = Visibility.Hidden;

                txtSearch.Text = "";
                setSearchBtnToSearchUI();

                // Show alarms in UI
                mAlarmView = ucAlarmView;
                // The alarm view is given the shared controller, models and collections each time
                // this tab opens.
                mAlarmView.Init(mController, mTempUnitSettings, mConnectedDeviceInfo, mParameterModelListToRead, mParameterCollection, mHomePage);
                ucAlarmView.Visibility = Visibility.Visible;
                ucAlarmView.datagridRPCAlarms.UpdateLayout();

                // Hide IO View
                ucIOView.Visibility = Visibility.Hidden;

                dockParameterHelpPanel.Visibility = Visibility.Hidden;

                // Select Active Alarms.
                if (!mAlarmView.activeTreeViewItem.IsSelected)
                {
                    mAlarmView.activeTreeViewItem.IsSelected = true;
                }

                // Thread to read alarm buffer
                mThreadReadAlarmEngine = null;
                // Setting the flag and calling readAlarmEngine starts a new generation, which
                // retires any loop left from an earlier visit.
                IsAlarmEngineRunning = true;
                readAlarmEngine();
            }

            #endregion

            #region Parameters Tab

            else if (header == mResourceMgr.GetString("Parameters", mCultureKey) )
            {
                dckSearchBox.IsHitTestVisible = true;
                dckSearchBox.Opacity = 1;
                dpInnerBar.Margin = new Thickness(20, 0, 20, 0);

                ISParameterTabClicked = true;
                // Clearing IsAlarmEngineRunning ends the polling loop at its next check.
                IsAlarmEngineRunning = false;
                mIsFirstTimeParameter = true;
                // The engine is restarted only if it was stopped when the alarm tab was opened.
                if (!mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey) && ISAlarmtabClicked)
                {
                    readWriteEngine();
                    ISAlarmtabClicked = false;
                }

                mHeaderTextST = header;

                // fix for AK CC - 'Parameters List' loading on Manual Io tab after activating Alarm option.
                if(mManualIOGroupNameList.Count > 0 && mParameterModelListToRead.Count > 0)
                {
                    // Each entry is split on '#': field 0 is the model key, field 1 holds the menu
                    // code and field 2 the menu path. For example, "K1#M1-x#G|A|B-r" sets K1's
                    // GroupName to "A-B", dropping the first '|' segment, and its MenuCode to
                    // "M1".
                    for (int i = 0; i < mManualIOGroupNameList.Count; i++)
                    {
                        string[] groupFieldsValues = mManualIOGroupNameList[i].Split(
                            new string[] { "#" },
                            StringSplitOptions.None
                        );
                        string groupName = string.Empty;
                        string menucode = string.Empty;

                        // If the path has a '-' but no '|' before the first '-', GroupName stays
                        // empty and that empty value is still assigned.
                        if (groupFieldsValues[2].Contains('-'))
                        {
                            string[] menuPathParts = groupFieldsValues[2].Split('-');
                            if (menuPathParts[0].Contains('|'))
                            {
                                string[] groupPathParts = menuPathParts[0].Split('|');

                                string[] subGroupNames = groupPathParts.Where((source, index1) => index1 != 0).ToArray();
                                groupName = String.Join("-", subGroupNames);
                            }
                                
                            ParameterModel mdl1 = mParameterModelListToRead[groupFieldsValues[0]];
                            mdl1.GroupName = groupName;
                        }

                        else
                        {
                            ParameterModel mdl = mParameterModelListToRead[groupFieldsValues[0]];
                            mdl.GroupName = groupFieldsValues[1];
                        }

                        if (groupFieldsValues[1].Contains('-'))
                        {
                            string[] menuCodeParts = groupFieldsValues[1].Split('-');
                            menucode = menuCodeParts[0];

                            ParameterModel mdl =
                            mParameterModelListToRead[groupFieldsValues[0]];
                            mdl.MenuCode = menucode;
                            // ParameterName is replaced by the fourth '-' part only when there are
                            // more than three parts and the second part is longer than three
                            // characters.
                            if (menuCodeParts.Length > 3 && menuCodeParts[1].Length > 3)
                            {
                                mdl.ParameterName = menuCodeParts[3];
                            }
                        }
                    }
                }
                string startStopKey = mResourceMgr.GetString("StartStop", mCultureKey);
                Dictionary<string, string> startStopGroup =
                    new Dictionary<string, string>() {
                                                { startStopKey , startStopKey }
                                            };

                // Only the localized StartStop group's expander stays visible, and it is expanded.
                hideAllExpandersExcept(startStopGroup);
                expandExpanders(startStopGroup);

                resetParameterState();
                getTreeViewItems();

                btnCompareSetfile.Visibility = getName0().ToUpper() == "ETC1HX".ToUpper()
                    ? Visibility.Collapsed : Visibility.Visible;
                btnServiceTestMain.Visibility = Visibility.Visible;
                btnResetAlarm.Visibility = Visibility.Hidden;
                // Selects the first row and shows its help; if the grid is empty, firstRow is null
                // and is passed on as null.
                datagridParameters.SelectedIndex = 0;

                var firstRow = datagridParameters.SelectedItem as ParameterModel;
                dockPanelStatusInfo.Visibility = Visibility.Visible;
                datagridParameters.Visibility = Visibility.Visible;
                txtApplicationManual.Visibility = Visibility.Visible;

                treeViewContainer.Visibility = Visibility.Visible;
                alarmDetailsContainer.Visibility = Visibility.Hidden;
                btnQuickSetting.Visibility = Visibility.Visible;

                ucAlarmView.Visibility = Visibility.Hidden;
                ucIOView.Visibility = Visibility.Hidden;

                dockParameterHelpPanel.Visibility = Visibility.Visible;

                showParameterInfo(firstRow, null);

                // USB
                for (int i = 0; i < 3; i++)
                {
                    if (!mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey) && ISAlarmtabClicked)
                    {
                        readWriteEngine();
                        ISAlarmtabClicked = false;
                    }
                    else
                        break;
                }
            }
            #endregion
            #region Input-Output Tab

            else if (header == mResourceMgr.GetString("InputOutput", mCultureKey) )
            {
                btnCompareSetfile.Visibility = Visibility.Hidden;
                dckSearchBox.IsHitTestVisible = false;
                dckSearchBox.Opacity = 0.5;
                dpInnerBar.Margin = new Thickness(20, 0, 230, 0);

                IsAlarmEngineRunning = false;

                ISParameterTabClicked = true;

                if (treeViewParameters.SelectedItem != null)
                {
                    var node = (Dorrevia.T4CClient.models.TreeViewParameters)treeViewParameters.SelectedItem;
                }

                //USB
                if (!mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey) && ISAlarmtabClicked)
                {
                    showProgress();

                    int result = mController.StartReadWriteEngine(mConnectedDeviceInfo.DeviceKey, Constants.READINTERVAL_DYNAMIC, this, false);
                    if (result != (int)ErrorCodes.Success)
                    {
                        handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Disconnect");
                        //Check the connection status
                        mStatusView.updateConnectedInfoUIPanel(result);
                    }
                    ISAlarmtabClicked = false;
                }
                mHeaderTextST = header;
                mIsTabClicked = true;

                #region AK-CC
                Dorrevia.Framework.IParameter mainSwitchParm = null;
                string mainswitchDefinitionString = string.Empty;

                mainSwitchParm = mParameterCollection[mMainswitch_key];

                mainSwitchParm.GetColumnValue(mEnumColumnName, out mainswitchDefinitionString);

                // The enum definition must be comma-separated "value:text" pairs with at least
                // three entries. For example, "0:Man,1:Stby,2:Run" labels the three buttons Man,
                // Stby and Run.
                string[] mainswitchEnumStringArray = mainswitchDefinitionString.Split(',');

                rdbManualMainSwitch.Content = mainswitchEnumStringArray[0].Split(':')[1];
                rdbStandbyMainSwitch.Content = mainswitchEnumStringArray[1].Split(':')[1];
                rdbStartMainSwitch.Content = mainswitchEnumStringArray[2].Split(':')[1];


                alarmDetailsContainer.Visibility = Visibility.Hidden;
                btnServiceTestMain.Visibility = Visibility.Hidden;
                btnResetAlarm.Visibility = Visibility.Hidden;

                datagridParameters.Visibility = Visibility.Hidden;
                dockPanelStatusInfo.Visibility = Visibility.Hidden;
                txtApplicationManual.Visibility = Visibility.Visible;

                treeViewContainer.Visibility = Visibility.Hidden;
                btnQuickSetting.Visibility = Visibility.Hidden;

                dockParameterHelpPanel.Visibility = Visibility.Hidden;

                ucAlarmView.Visibility = Visibility.Hidden;

                ucIOView.Visibility = Visibility.Visible;

                mIOView = ucIOView;
                mIOView.Init(mController, mMode, mTempUnitSettings, mConnectedDeviceInfo, mParameterModelListToRead, mParameterCollection, this, mHomePage);

                resetParameterState();

                showIODescription();

                // Fix for AK-CC - New parameters ID available for AK-CC in Manual io load.
                string applicationUniqueGroupName = string.Empty;
                string applicationUniqueID = string.Empty;
                string groupNameValue = string.Empty;
                // The code number is chosen the same way as in readAKCCApplicationValue.
                String codeNumber = mMode == FunctionMode.OFFLINE ? mProjectInfo.Name3 : mConnectedDeviceInfo.Name3;
                if (mMode == FunctionMode.ONLINE && !string.IsNullOrEmpty(mProjectInfo.Name0))
                {
                    codeNumber = mProjectInfo.Name3;
                }
                int controllerMode = GetApplicationModeKey(codeNumber, out applicationUniqueID);
                if (controllerMode == (int)enControllerTypeMode.AKCC)
                {
                    try
                    {
                        var parm = mParameterCollection[applicationUniqueID];
                        // The group column is "GroupName_" followed by the two-letter language
                        // code, and its last '|' segment names the group. For example,
                        // "Main|Sub|App" gives "App", whose keys are gathered and whose expander
                        // is opened. Any failure is logged and skipped.
                        parm.GetColumnValue("GroupName_" + mCultureKey.TwoLetterISOLanguageName, out groupNameValue);
                        var arr = groupNameValue.Split('|');
                        applicationUniqueGroupName = arr[arr.Length - 1];
                        getParameterKeysUnder(applicationUniqueGroupName);
                        Dictionary<string, string> dictGrp = new Dictionary<string, string>() {
                                                { applicationUniqueGroupName , applicationUniqueGroupName }
                                            };
                        expandExpanders(dictGrp);
                    }
                    catch (Exception ex)
                    {
                        mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
                    }
                }

                // On the first visit only the search box is reset; on later visits the manual I/O
                // list is reloaded.
                if (mIsFirstTimeManual)
                {
                    txtSearch.Text = "";
                    setSearchBtnToSearchUI();
                }
                else
                    mIOView.loadManualIO();

                // Clears any tree selection left from an earlier visit; the selected item must be
                // a TreeViewItem.
                if (mIOView.treeViewManualIO.SelectedItem != null)
                {
                    TreeViewItem selectedTreeItem = (TreeViewItem)mIOView.treeViewManualIO.SelectedItem;
                    selectedTreeItem.IsSelected = false;
                }

                // Makes sure the engine is running on this tab, whatever the alarm flag says.
                if (!mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
                {
                    readWriteEngine();
                    ISAlarmtabClicked = false;
                }
                #endregion
            }
            #endregion
            else
            {
                // Any other header relies on mIOView having been set by an earlier visit to the
                // input-output tab.
                mIOView.datagridInputOutput.Visibility = Visibility.Hidden;
                datagridParameters.Visibility = Visibility.Visible;
                dockPanelStatusInfo.Visibility = Visibility.Hidden;
                txtApplicationManual.Visibility = Visibility.Hidden;

                treeViewContainer.Visibility = Visibility.Hidden;
            }
        }

        private void tabParameters_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void tabAlarms_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void datagridAlarm_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnQuickSetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                QuickSetupWizard wiz = null;

                // Shows every parameter, sorted by menu order, before the wizard opens.
                showParametersForSelectedGroup(mResourceMgr.GetString("All", mCultureKey), (int)enSortingColumn.SortByMenuOrder);


                // Offline and online, pending edits are saved before the wizard opens so
                // it starts from the edited values.
                if (mWriteParameterCollection.Count > 0)
                {
                    // Column names are loaded before pending writes are checked and saved.
                    getColumnNames();
                    if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
                    {
                        checkConfigParamsSavecollection(mWriteParameterCollection, "SAVE");
                    }
                }

                // Service test builds the wizard from the connected device's info; every other
                // mode uses the project info. The code number shown is its first eight characters.
                if (mMode == FunctionMode.SERVICETEST)
                {
                    //Get the parameters
                    getTreeViewItems();
                    wiz = new QuickSetupWizard(mController, (HomePage)mHomePage, mConnectedDeviceInfo, mParameterModelListToRead, ref mParameterCollection, mConnectedDeviceInfo.DeviceKey, mMode, mDelegateList, "SetParameter", this);

                    wiz.txtCodeNumber.Text = mConnectedDeviceInfo.Name3.Substring(0, 8);
                    wiz.txtProductNumber.Text = mConnectedDeviceInfo.Name1;
                    wiz.txtVersionNumber.Text = mConnectedDeviceInfo.Name2;
                    wiz.stackProductInfo.Visibility = Visibility.Visible;
                    wiz.lblTitle.Content = mResourceMgr.GetString("QuickSetup", mCultureKey);

                }
                else
                {
                    wiz = new QuickSetupWizard(mController, (HomePage)mHomePage, mProjectInfo, mParameterModelListToRead, ref mParameterCollection, mProjectInfo.DeviceKey, mMode, mDelegateList, "SetParameter", this);
                    wiz.txtCodeNumber.Text = mProjectInfo.Name3.Substring(0, 8);

                    wiz.txtProductNumber.Text = mProjectInfo.Name1; 
                    wiz.txtVersionNumber.Text = mProjectInfo.Name2;
                    wiz.stackProductInfo.Visibility = Visibility.Visible;
                    wiz.lblTitle.Content = mResourceMgr.GetString("QuickSetup", mCultureKey);
                }
                // The flag is set before the modal dialog opens and is not cleared here after it
                // closes.
                mQuickWizardOpen = true;
                wiz.ShowDialog();

            }
            catch (Exception ex)
            {
                // Any failure while building or showing the wizard is written to the console, and
                // no dialog is shown.
                Console.WriteLine(ex.Message);
            }
        }

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
        }


        private void btnResetActiveAlarm_Click(object sender, RoutedEventArgs e)
        {
            //PLease wait
            mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
            // The wait text stays up for the whole reset and is hidden right after it.
            mAlarmView.ResetActiveAlarms();
            mHomePage.hideProgressText();
        }

        private void cmbEnums_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnConvSetfile_KeyDown(object sender, KeyEventArgs e)
        {

        }

        #region AK-CC Mainswitch 
        /// <summary>
        /// this method is to write the dependent parameters value 
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="index"></param>
        private void writeAKCCMainswitchValue(Control ctrl, int index)
        {
            // result is only updated by the service-test save calls and is not returned.
            int result = 0;
            string key = mMainswitch_key;
            string data = string.Empty;

            List<string> keyList = new List<string>();
            // CheckKey fills keyList starting from the main-switch key; each key must exist in
            // both the model list and the parameter collection.
            CheckKey(key, ref keyList);

            foreach (String skey in keyList)
            {
                // Par. details
                if (mParameterModelListToRead.Count > 0)
                {
                    ParameterModel dep_utem = mParameterModelListToRead[skey];

                    // Par. defination
                    Dorrevia.Framework.IParameter dep = mParameterCollection[skey];

                    string value = dep_utem.Value;
                    // The button's content, which is the enum text set when the I/O tab opened,
                    // becomes the model value. TriggedByCode is true only during this assignment.
                    if (((RadioButton)ctrl).Content != null)
                    {
                        value = ((RadioButton)ctrl).Content.ToString();
                        TriggedByCode = true;
                        dep_utem.Value = (value);
                        TriggedByCode = false;
                    }

                    // Dependents alarm initialization
                    addKeyToDependentAlarmCollection(skey, dep_utem);

                    string strEnums;
                    dep.GetColumnValue(mEnumColumnName, out strEnums);
                    int valueToReturn;
                    // The numeric value is passed as both the new and the old value to
                    // validateChangedValue.
                    mController.GetEnumValue(mConnectedDeviceInfo.DeviceKey, strEnums, value, out valueToReturn);                    
                    value = valueToReturn.ToString();

                    // Only values that pass validation get rules, highlight colour and queuing.
                    // In service test each one is written immediately; in other modes it stays queued.
                    if (validateChangedValue(value, value, data, dep, dep_utem, skey, string.Empty, string.Empty, ref index))
                    {
                        executeRule(skey, value, dep);
                        setValueUIColor(dep.DataType, dep_utem, "#FFFBD8CA");
                        addToWriteCollection(skey, value, dep, dep_utem);
                        checkAndShowEclipse(value, dep, dep_utem);

                        // Only service test saves right away; other modes leave the value in the
                        // write collection.
                        if (mMode == FunctionMode.SERVICETEST)
                        {
                            getResultForSaveCollection(ref result);
                        }
                    }
                }
            }                          
        }

        /// <summary>
        /// This method is use to write Manual parameter value in AK-CC.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbManualMainSwitch_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rdb = sender as RadioButton;

            // Each button passes its own index (-1, 0 or 1) through to validateChangedValue; only
            // Manual shows the dgcManual column after the reload.
            writeAKCCMainswitchValue(rdb, -1);

            //refresh manual io
            mIOView.loadManualIO();
            // The button is re-checked after the reload so it matches the value just written.
            rdbManualMainSwitch.IsChecked = true;
            mIOView.dgcManual.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This method is use to write Standby parameter value in AK-CC.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbStandbyMainSwitch_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            // Standby hides the dgcManual column after the reload.
            writeAKCCMainswitchValue(rdb, 0);

            //refresh manual io
            mIOView.loadManualIO();
            mIOView.dgcManual.Visibility = Visibility.Hidden;
            rdbStandbyMainSwitch.IsChecked = true;
        }

        /// <summary>
        /// This method is use to write Start parameter value in AK-CC.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbStartMainSwitch_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            // Start also hides the dgcManual column after the reload.
            writeAKCCMainswitchValue(rdb, 1);

            //refresh manual io
            mIOView.loadManualIO();
            mIOView.dgcManual.Visibility = Visibility.Hidden;
            rdbStartMainSwitch.IsChecked = true;
        }
        #endregion

        /// <summary>
        /// Allowing only characters in PreviewText row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDescription_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects typed characters that CheckUnSupportChars does not allow.
            UnSupportCharactersUtils.CheckUnSupportChars(e, mResourceMgr, mCultureKey);
        }

        /// <summary>
        /// parameters grid updated event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datagridParameters_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            //while optimized code read part is done then only trigger the folllowing code         
            if (datagridParameters.Items.Count > 0)
            {
                // Marks the read values as updated whenever the grid has rows.
                mController.setUpdatedReadValueStatus(mConnectedDeviceInfo.DeviceKey, true);

                // The wait text is shown unless an export or an unknown read is in progress.
                if (!mIsExportSettingsClicked && !IsUnKnownReadTrigreed)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey))));

                }
                loadDefaultStyleToGridRows();

                addAllToReadDataGridRowCollection();

                // Online skips the rule pass here.
                if (mMode == FunctionMode.SERVICETEST)
                {
                    if (Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => executeRuleForAllParameters()));
                        mController.setUpdatedReadValueStatus(mConnectedDeviceInfo.DeviceKey, true);

                        if (mIsChartOpen)
                        {
                            startChartBeat = true;
                            UpdateTheEndOfReadingStatus(false);
                        }
                    }

                    else
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => executeRuleForAllParameters()));
                    }
                }
                else if (mMode != FunctionMode.ONLINE)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => executeRuleForAllParameters()));
                }


                // Operations queued at the same dispatcher priority run in order, so the tree is
                // rebuilt after the queued rule pass.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => getTreeViewItems()));

                // expandFirstGroup runs now, before any of the queued Background operations.
                expandFirstGroup();

                // Offline hides the wait text unless an export, OEM selection or unknown read is
                // in progress. Online instead replaces it with the import progress text.
                if (mMode == FunctionMode.OFFLINE && !mIsExportSettingsClicked && !IsOEMSelectionTrigreed && !IsUnKnownReadTrigreed)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => mHomePage.hideProgressText()));
                }
                else if (mMode == FunctionMode.ONLINE)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((HomePage)(mHomePage)).showProgressText(mResourceMgr.GetString("ImportingSettingsFromController", mCultureKey))));
                }
            }

        }

        /// <summary>
        /// Combo box dropdown opned event
        /// calling from room/return Humidity sensor ComboBox's (cmbEnums)DropDownOpened = "cmbEnums_DropDownOpened"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbEnums_DropDownOpened(object sender, EventArgs e)
        {
            mIsComboBoxOpened = true;
        }

        private void showComparisonReport(bool comparisonFound, Dictionary<string, Dorrevia.Framework.IParameter> filteredDeviceParameterCollection)
        {
            // The compare flag is cleared first, whatever the outcome.
            mISCompareSettingClicked = false;
            if (comparisonFound)
            {
                CompareReport report = null;
                if (mMode == FunctionMode.OFFLINE)
                {
                    report = new CompareReport(mController, mProjectInfo, mMode, mParameterCollection, filteredDeviceParameterCollection, mParameterModelListToRead, mHomePage);
                }
                else
                {
                    report = new CompareReport(mController, mConnectedDeviceInfo, mMode, mParameterCollection, filteredDeviceParameterCollection, mParameterModelListToRead, mHomePage);
                }
                // ShowDialog blocks until the report closes, so Activate, Focus and Topmost take
                // effect only afterwards.
                report.ShowDialog();
                report.Activate();
                report.Focus();
                report.Topmost = true;
                //Hide Please wait
                mHomePage.hideProgressText();
            }
            else
            {
                // When nothing differs, the wait text is hidden at Background priority, and
                // offline and online show different localized messages.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => mHomePage.hideProgressText()));
                //No change
                // "Click to open compare settings.."
                String info = mResourceMgr.GetString("ClickToOpenCompareSettings", mCultureKey);

                //"Comparison-file has no change!"
                var msg = mResourceMgr.GetString("ComparisonFileHasNoChange", mCultureKey);
                var msgOnline = mResourceMgr.GetString("ComaparedValuesIdentical", mCultureKey);

                if (mMode == FunctionMode.OFFLINE)
                {
                    MessageBoxDisplay.Show(msg, info, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBoxDisplay.Show(msgOnline, info, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }

            // hideProgress runs in both branches, after the dialog or message box has closed.
            hideProgress();
        }
    }
}
