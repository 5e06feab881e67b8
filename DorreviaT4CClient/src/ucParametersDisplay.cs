/*
 * Manages the parameter grid's editing, saving and reading cycle. Edits collect in
 * mWriteParameterCollection, keyed by parameter key. checkAndSave and saveWriteCollection persist
 * them, then redisplay the stored values through handleResetValue; the pending set is cleared only
 * after a successful save. For a main switch, the key expands to every key in mMultipleKeyList
 * that contains it; those values are toggled and queued together. readRefresh registers parameters
 * with the controller according to the mode and then starts the read/write engine, while UnInit
 * saves or discards pending edits before stopping engines and can refuse closing by returning 0.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Dorrevia.T4CClient
{
	public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Acts only when result is 1 and the main switch key itself is pending. It then removes
		/// that key and every key in mMultipleKeyList whose text contains it as a substring.
		/// </summary>
		private void removeMainSwitchFromWriteCollection(int result, ConcurrentDictionary<string, IParameter> writeCollection, string Mainswitch_key)
		{
			if (result == 1 && writeCollection.ContainsKey(Mainswitch_key))
			{
				List<string> list = null;
				list = mMultipleKeyList.FindAll((string x) => x.Contains(Mainswitch_key));
				// FindAll returns a new list, so inserting the main key at index 0 leaves
				// mMultipleKeyList untouched and handles the main key first.
				list.Insert(0, Mainswitch_key);
				IParameter value = null;
				foreach (string item in list)
				{
					// Keys that are absent, or mapped to null, are left alone; only entries with a
					// value are removed.
					writeCollection.TryGetValue(item, out value);
					if (value != null)
					{
						writeCollection.TryRemove(item, out value);
					}
				}
			}
		}

		/// <summary>
		/// Toggles a switch parameter and refreshes its cell. For the key "Main switch", both the
		/// parameter and the local value are forced to 2 first, so case 2 then flips it to 1; that
		/// key always ends at 1. For other keys, a value outside 1 and 2 changes nothing and skips
		/// handleResetValue.
		/// </summary>
		private void setMainSwitchValue(float value, IParameter objParamColletn, ParameterModel parameterModel, string Mainswitch_key)
		{
			if (Mainswitch_key == "Main switch")
			{
				objParamColletn.Value = 2f;
				value = 2f;
			}
			switch (value)
			{
			case 1f:
				// When called with the parameter's own value, as
				// handleSavingChagedValueForMainSwitch does, a value of 1 becomes 0.
				objParamColletn.Value = ((objParamColletn.Value == 1f) ? 0 : 1);
				handleResetValue(parameterModel, Mainswitch_key, objParamColletn);
				break;
			case 2f:
				// Likewise, a value of 2 becomes 1 when the parameter's own value is passed.
				objParamColletn.Value = ((objParamColletn.Value == 2f) ? 1 : 2);
				handleResetValue(parameterModel, Mainswitch_key, objParamColletn);
				break;
			}
		}

		/// <summary>
		/// Redisplays the stored value of every pending key, which reverts edits that were shown
		/// but not saved. Every pending key is assumed to have a grid model.
		/// </summary>
		private void setOldValuesInDataGrid()
		{
			foreach (string key in mWriteParameterCollection.Keys)
			{
				IParameter value = null;
				mParameterCollection.TryGetValue(key, out value);
				ParameterModel paramModel = mParameterModelListToRead[key];
				handleResetValue(paramModel, key, value);
			}
		}

		/// <summary>
		/// Runs after a save attempt. It redisplays each pending key's stored value and paints its
		/// cell white (#FFFFFF); keys without a grid model are skipped. An empty collection returns
		/// at once.
		/// </summary>
		private void handleSavingChagedValue(ConcurrentDictionary<string, IParameter> writeCollection)
		{
			IParameter value = null;
			if (writeCollection.Count <= 0)
			{
				return;
			}
			foreach (string key in writeCollection.Keys)
			{
				if (mParameterModelListToRead != null && mParameterModelListToRead.Count > 0 && mParameterModelListToRead.ContainsKey(key))
				{
					ParameterModel paramModel = mParameterModelListToRead[key];
					mParameterCollection.TryGetValue(key, out value);
					handleResetValue(paramModel, key, value);
					setValueUIColor(value.DataType, paramModel, "#FFFFFF");
				}
			}
		}

		/// <summary>
		/// In service test, it first asks the controller to enable parameter programming. That
		/// result is applied to mWriteParameterCollection, not to the writeCollection argument.
		/// </summary>
		private void saveMainSwitchToWriteCollection(ConcurrentDictionary<string, IParameter> writeCollection, string Mainswitch_key, IParameter objParamColletn)
		{
			if (mMode == FunctionMode.SERVICETEST)
			{
				int result = mController.EnableParameterProgramming(mConnectedDeviceInfo.DeviceKey);
				removeMainSwitchFromWriteCollection(result, mWriteParameterCollection, Mainswitch_key);
			}
			// The main key plus every listed key containing it are toggled together, then queued
			// as one group.
			List<string> keyValues = mMultipleKeyList.FindAll((string x) => x.Contains(Mainswitch_key));
			keyValues.Insert(0, Mainswitch_key);
			handleSavingChagedValueForMainSwitch(keyValues, Mainswitch_key);
			foreach (string item in keyValues)
			{
				// GetOrAdd keeps any entry already pending for a key, and new keys all share the
				// same objParamColletn instance.
				writeCollection.GetOrAdd(item, objParamColletn);
			}
		}

		/// <summary>
		/// Feeds each key's current stored value into setMainSwitchValue, which toggles it. Empty
		/// keys are skipped, and nothing happens while no grid models are loaded.
		/// </summary>
		private void handleSavingChagedValueForMainSwitch(List<string> keyValues, string Mainswitch_key)
		{
			IParameter value = null;
			if (keyValues.Count <= 0)
			{
				return;
			}
			foreach (string item in keyValues)
			{
				if (!string.IsNullOrEmpty(item) && mParameterModelListToRead.Count > 0)
				{
					ParameterModel value2;
					mParameterModelListToRead.TryGetValue(item, out value2);
					mParameterCollection.TryGetValue(item, out value);
					setMainSwitchValue(value.Value, value, value2, Mainswitch_key);
				}
			}
		}

		public void displayRelationAlertMessage(string conditionMessage, string comparingParameterValue)
		{
			// The localized "Alert" line comes first, then a newline, then the localized relation
			// text, the condition and the compared value, joined by single spaces.
			string @string = mResourceMgr.GetString("Alert", mCultureKey);
			string text = mResourceMgr.GetString("RelationAlertMsg", mCultureKey) + " " + conditionMessage + " " + comparingParameterValue;
			Dorrevia.Utility.MessageBoxDisplay.Show(@string + "\n" + text, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Runs when a value box loses focus; the box's Tag holds the parameter key. Before any
		/// parameters are loaded it only clears the focus flag.
		/// </summary>
		private void txtValue_LostFocus(object sender, RoutedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// Cleared before the early return, so the focus state is reset even when nothing is
			// loaded.
			mIsTxtboxFocus = false;
			GetValidNumber getValidNumber = new GetValidNumber();
			if (mParameterCollection.Count <= 0 || mParameterModelListToRead.Count <= 0)
			{
				return;
			}
			// Valid text is committed through manualLostFocus unless the parameter has ReadOnly
			// set to 1. In both cases the last selected key is cleared.
			if (getValidNumber.IsValidNumber(textBox.Text.ToString(), mCultureKey))
			{
				mParameterCollection.TryGetValue(textBox.Tag.ToString().Trim(), out var value);
				if (value != null && value.ReadOnly != 1)
				{
					manualLostFocus(textBox, value.DataType);
				}
				LastSelectedParameterKey = string.Empty;
				return;
			}
			// Invalid text shows a range message naming the parameter from
			// mParameterNameColumnName, then restores the stored value in the grid.
			ParameterModel paramModel = mParameterModelListToRead[textBox.Tag.ToString().Trim()];
			mParameterCollection.TryGetValue(textBox.Tag.ToString().Trim(), out var value2);
			value2.GetColumnValue(mParameterNameColumnName, out string value3);
			string string2 = mResourceMgr.GetString("PleaseEnter", mCultureKey);
			string string3 = mResourceMgr.GetString("ValueWithInMinAndMaxRange", mCultureKey);
			Dorrevia.Utility.MessageBoxDisplay.Show(string2 + " " + value3 + " " + string3, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			handleResetValue(paramModel, textBox.Tag.ToString().Trim(), value2);
		}

		private void imgCollapse_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Expanding and collapsing is allowed only offline and online, not in service test.
			if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
			{
				// Each click flips mIsExpanded and applies the new state to the grid's groups.
				if (!mIsExpanded)
				{
					bool flag2 = mIsExpanded = true;
					expandAndCollapse(mIsExpanded);
				}
				else
				{
					bool flag2 = mIsExpanded = false;
					expandAndCollapse(mIsExpanded);
				}
			}
		}

		public void UpdateFWDownloadProgress(string Message)
		{
		}

		/// <summary>
		/// Commits the last edited box when its key is not yet pending. This way a value still
		/// being typed when the view closes is counted before checkAndSave looks at the pending
		/// set. A null box is ignored.
		/// </summary>
		private void checkAndAdd(TextBox txtValue)
		{
			if (txtValue != null)
			{
				IParameter parameter = mParameterCollection[txtValue.Tag.ToString()];
				if (!mWriteParameterCollection.ContainsKey(txtValue.Tag.ToString()))
				{
					manualLostFocus(txtValue, parameter.DataType);
				}
			}
		}

		private DialogResult DoYouWantToSavePopup()
		{
			string @string = mResourceMgr.GetString("DoYouWantToSaveChangeMade", mCultureKey);
			// Shows Yes and No buttons; checkAndSave also handles Cancel.
			return Dorrevia.Utility.MessageBoxDisplay.Show(@string, "SAVEDISCARD", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// This returns 0 only when the dialog returns Cancel, and 1 otherwise, including when
		/// nothing is pending or the mode is not offline.
		/// </summary>
		private int checkAndSave(FunctionMode mode)
		{
			int result = 1;
			// The progress indicator is left visible only while the compare-settings action is
			// active.
			if (!mISCompareSettingClicked)
			{
				hideProgress();
			}
			// Only offline mode with pending edits asks the user. Online and service test return 1
			// without prompting.
			if (mWriteParameterCollection.Count > 0 && mode == FunctionMode.OFFLINE)
			{
				switch (DoYouWantToSavePopup())
				{
				case DialogResult.Cancel:
					result = 0;
					break;
				case DialogResult.No:
					// Discarding goes through the main switch "No" handling, then focus returns to
					// the grid.
					handleMainSwitchPopupDialogSelectedNo();
					datagridParameters.Focus();
					break;
				case DialogResult.Yes:
				{
					getColumnNames();
					// The project's DeviceKey is used as a file path. When that file is read-only,
					// an error message is shown and the grid reverts to stored values, but the
					// pending entries stay in mWriteParameterCollection.
					FileInfo fileInfo = new FileInfo(mProjectInfo.DeviceKey);
					if (!fileInfo.IsReadOnly)
					{
						saveWriteCollection();
						break;
					}
					showUnableToSaveMsg();
					foreach (string key in mWriteParameterCollection.Keys)
					{
						IParameter value = null;
						mParameterCollection.TryGetValue(key, out value);
						ParameterModel paramModel = mParameterModelListToRead[key];
						handleResetValue(paramModel, key, value);
					}
					break;
				}
				}
			}
			return result;
		}

		/// <summary>
		/// The save runs under mPreviousSelectedValue as the selected column, then switches back to
		/// ColumnName. PF-type parameters are adjusted before SaveCollection writes them, and the
		/// grid is refreshed whatever the save returned.
		/// </summary>
		public void saveWriteCollection()
		{
			string deviceKey = getDeviceKey();
			operation = getMode();
			SetSelectedColumnName(mPreviousSelectedValue, CopyToSelectedOEM, deviceKey);
			handlePFTypeParameters(mWriteParameterCollection);
			int num = SaveCollection(mWriteParameterCollection, operation, deviceKey);
			SetSelectedColumnName(ColumnName, CopyToSelectedOEM, deviceKey);
			handleSavingChagedValue(mWriteParameterCollection);
			// Only a result of 1 with a non-empty project key adds the checksum, rebuilds the CBK
			// from the zip and clears the pending edits. After a failure the edits stay pending,
			// so a later save can retry them.
			if (num == 1 && !string.IsNullOrEmpty(mProjectInfo.DeviceKey))
			{
				mController.AddCheckSumValue(mProjectInfo.DeviceKey, mProjectInfo.DeviceKey);
				createCbk.CreateCBKFromZip(mProjectInfo);
				mWriteParameterCollection.Clear();
			}
		}

		/// <summary>
		/// Returns 0 to refuse closing: while discovery runs, while a chart is open in online or
		/// service test, or when the save prompt is cancelled. After a successful save step, result
		/// can also carry the code from StopReadWriteEngine or handleCloseView.
		/// </summary>
		public int UnInit()
		{
			int result = 1;
			if (!mController.IsDiscoveryEngineRunning())
			{
				if (mMode == FunctionMode.OFFLINE)
				{
					if (!mIsHomePressed)
					{
						// When Home was not pressed, the last edited box is committed first so its
						// value reaches the save prompt.
						checkAndAdd(mTxtLastEdited);
					}
					result = checkAndSave(mMode);
					if (result == 1)
					{
						// Offline teardown removes the handlers and stops auto-connect before any
						// engine handling.
						handleCloseView(result, "Home");
						removeHandlers();
						mController.StopAutoConnectEngine();
						mStatusView.UnInit();
						if (mIsHomePressed)
						{
							if (mConnectedDeviceInfo.DeviceKey != "")
							{
								// Stops the running read/write engine, then spins with
								// Thread.Sleep(0), which only yields, until the controller reports
								// it stopped. The view closes only after that.
								if (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
								{
									// result now holds the stop call's code instead of 1.
									result = mController.StopReadWriteEngine(mConnectedDeviceInfo.DeviceKey);
									while (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
									{
										Thread.Sleep(0);
									}
									handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Home");
								}
								else
								{
									// With no engine running, the update notification is reset and
									// hidden before the view closes.
									checkForUpdate.IsKoolKeyNotificationTriggered = false;
									mNotification.IsKoolKeyUpdateAvailable = false;
									mNotification.UpdateNoUpdateMessageVisibility();
									mNotification.RefreshContent();
									mNotification.Hide();
									result = handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Home");
								}
								// Pauses 500 ms, then clears IsAlarmEngineRunning.
								Thread.Sleep(500);
								IsAlarmEngineRunning = false;
							}
							else if (mProjectInfo.DeviceKey != "")
							{
								// With no connected device but a project open, the view closes
								// with code -43.
								handleCloseView(-43, "Home");
							}
						}
						if (mIsHomePressed)
						{
							mHomePage.Init();
						}
					}
				}
				// Online and service test follow the same sequence, except that StopEngine runs
				// when Home was not pressed. The handlers are also removed only after the engines
				// are handled.
				if (mMode == FunctionMode.ONLINE || mMode == FunctionMode.SERVICETEST)
				{
					if (!IsChartOpen)
					{
						if (!mIsHomePressed)
						{
							checkAndAdd(mTxtLastEdited);
						}
						result = checkAndSave(mMode);
						if (result == 1)
						{
							if (mIsHomePressed)
							{
								if (mConnectedDeviceInfo.DeviceKey != "")
								{
									if (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
									{
										result = mController.StopReadWriteEngine(mConnectedDeviceInfo.DeviceKey);
										while (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
										{
											Thread.Sleep(0);
										}
										handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Home");
									}
									else
									{
										result = handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Home");
									}
									Thread.Sleep(500);
								}
								else if (mProjectInfo.DeviceKey != "")
								{
									handleCloseView(-43, "Home");
								}
							}
							else
							{
								StopEngine();
							}
							removeHandlers();
							mController.StopAutoConnectEngine();
							mStatusView.UnInit();
							// The closing timer reference is dropped here, during online and
							// service test teardown.
							mServiceTestButtonHelpClosingTimer = null;
							if (mIsHomePressed)
							{
								mHomePage.Init();
							}
						}
					}
					else
					{
						string @string = mResourceMgr.GetString("Msg_UnableToCompleteYourRequestCloseChart", mCultureKey);
						Dorrevia.Utility.MessageBoxDisplay.Show(@string, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = 0;
					}
				}
				// Cleared whenever discovery is not running, even when closing was refused.
				mPreviousConnectedInfo = null;
			}
			else
			{
				string string2 = mResourceMgr.GetString("DeviceDiscoveryInprogress", mCultureKey);
				Dorrevia.Utility.MessageBoxDisplay.Show(string2, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Collects the distinct GroupVisibility expressions, splits each on spaces and keeps the
		/// tokens containing "Id_", without duplicates. Example: "Id_A and Id_B" plus "Id_B or
		/// Id_C" gives Id_A, Id_B and Id_C. Empty values are skipped.
		/// </summary>
		private void getGroupVisibilityParameters(out List<string> groupVisibilityParamList)
		{
			groupVisibilityParamList = null;
			List<string> list = new List<string>();
			List<string> collection = new List<string>();
			List<string> list2 = null;
			foreach (KeyValuePair<string, IParameter> item in mParameterCollection.ToList())
			{
				item.Value.GetColumnValue("GroupVisibility", out string value);
				if (value != "")
				{
					list.Add(value);
				}
			}
			list2 = list.Distinct().ToList();
			foreach (string item2 in list2)
			{
				string[] array = item2.Split(' ');
				foreach (string text in array)
				{
					if (text.Contains("Id_"))
					{
						collection.Add(text);
					}
				}
			}
			groupVisibilityParamList = collection.Distinct().ToList();
		}

		/// <summary>
		/// Does nothing without a connected device. Unless the quick wizard is open, it first waits
		/// in 500 ms steps until no read/write engine runs for the device.
		/// </summary>
		private void readRefresh()
		{
			int readWriteTimeoutPeriod = 0;
			int num = 0;
			if (string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
			{
				return;
			}
			if (!mQuickWizardOpen)
			{
				while (mController.IsReadWriteEngineRunning(mConnectedDeviceInfo.DeviceKey))
				{
					Thread.Sleep(500);
				}
			}
			showProgress();
			string deviceKey = mConnectedDeviceInfo.DeviceKey;
			if (mMode == FunctionMode.ONLINE || mMode == FunctionMode.OFFLINE)
			{
				// In online and offline modes, pending writes are reset and special polling is
				// cleared before every parameter is registered for reading.
				resetWriteData();
				num = mController.RemoveAllSpecialpollingParameter(deviceKey);
			}
			// The grid model list is rebuilt only when it is empty.
			if (!(mParameterModelListToRead.Count > 0))
			{
				addAllToReadDataGridRowCollection();
			}
			if (mMode == FunctionMode.OFFLINE || mMode == FunctionMode.ONLINE)
			{
				foreach (KeyValuePair<string, IParameter> item in mParameterCollection)
				{
					num = mController.AddReadParameter(deviceKey, item.Key);
					// The first failed registration shows the error and stops further
					// registrations. The engine is still started afterwards unless the code was
					// -218.
					if (num != 1)
					{
						hideProgress();
						string errorDescription = mController.GetErrorDescription(num);
						string @string = mResourceMgr.GetString("UnableToRead", mCultureKey);
						Dorrevia.Utility.MessageBoxDisplay.Show(errorDescription + " " + @string, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						break;
					}
				}
			}
			else if (mMode == FunctionMode.SERVICETEST)
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
				{
					mHomePage.UpdateMenuStateFor("Processing");
				}));
				updateSpecialParameterList();
				updateVariantParameterCollection();
				// Families outside pnuSupportedFamilies register only the parameters whose group
				// is currently expanded. Only the part of the expanded-group text before the first
				// '#' is used.
				if (!Constants.pnuSupportedFamilies.Contains(mConnectedDeviceInfo.Name0))
				{
					Dictionary<string, IParameter> dictionary = new Dictionary<string, IParameter>();
					string text = getAllExpandedExpanderGroupName();
					string[] array = text.Split('#');
					text = array[0].ToString();
					IParameter value = null;
					foreach (KeyValuePair<string, IParameter> item2 in mParameterCollection)
					{
						mParameterCollection.TryGetValue(item2.Key, out value);
						item2.Value.GetColumnValue(mGroupColumnName, out string value2);
						string text2 = "";
						// A group value such as "a|b|c" drops its first segment and becomes "b-c".
						// That string is then matched as a substring of the expanded-group text.
						if (value2.Contains("|"))
						{
							string[] source = value2.Split('|');
							string[] values = source.Where((string part, int index1) => index1 != 0).ToArray();
							text2 = string.Join("-", values);
						}
						else
						{
							text2 = value2;
						}
						if (text.IndexOf(text2.Trim()) != -1 && value != null)
						{
							mController.AddReadParameter(deviceKey, item2.Key);
							dictionary.Add(item2.Key, item2.Value);
							executeRule(item2.Key, value.Value.ToString(), value);
						}
					}
					// Parameters that the visibility rules make dependent on the registered ones
					// are also read, and their rules run.
					num = mController.GetDependentParameterfromVisibility(deviceKey, text, dictionary, out mDependantParameterCollection);
					if (num == 1 && mDependantParameterCollection.Count > 0)
					{
						foreach (KeyValuePair<string, IParameter> item3 in mDependantParameterCollection)
						{
							mParameterCollection.TryGetValue(item3.Key, out value);
							mController.AddReadParameter(deviceKey, item3.Key);
							executeRule(item3.Key, value.Value.ToString(), value);
						}
					}
					// The application mode parameter found from Name3 is polled specially and its
					// rule is applied.
					GetApplicationModeKey(mConnectedDeviceInfo.Name3, out mApplicationUniqueID);
					if (!string.IsNullOrEmpty(mApplicationUniqueID))
					{
						mController.AddParameterToSpecialPollingList(deviceKey, mApplicationUniqueID);
						IParameter value3 = null;
						mParameterCollection.TryGetValue(mApplicationUniqueID, out value3);
						if (value3 != null)
						{
							executeRule(mApplicationUniqueID, value3.Value.ToString(), value3);
						}
					}
				}
				string deviceType = "-1";
				// Parsing "-1" gives -1, so service test starts the engine with -1000 ms. Offline and
				// online keep 0.
				int.TryParse(deviceType, NumberStyles.Float, CultureInfo.InvariantCulture, out readWriteTimeoutPeriod);
				readWriteTimeoutPeriod *= 1000;
			}
			// The -218 check sees whichever controller result was stored in num last. It closes
			// the view as a disconnect without starting the engine.
			if (num == -218)
			{
				handleCloseView(-218, "Disconnect");
				return;
			}
			showProgress();
			// In online and offline modes the engine starts with a 0 ms period. If it does not
			// start (any result other than 1), the view closes and the status panel shows the
			// code.
			num = mController.StartReadWriteEngine(deviceKey, readWriteTimeoutPeriod, this, false);
			if (num != 1)
			{
				handleCloseView((int)ErrorCodes.ReadwriteEngineError, "Disconnect");
				mStatusView.updateConnectedInfoUIPanel(num);
			}
		}

		/// <summary>
		/// Runs only on the first read for an EKF device that has special parameters; it applies
		/// the rule for each one using its current value. mIsFirstTimeRead is cleared on every
		/// call, so later calls do nothing.
		/// </summary>
		private void updateEKFVariantsVisibility()
		{
			if (mConnectedDeviceInfo.Name0.ToUpper() == "EKF" && mSpecialParameterList.Count > 0 && mIsFirstTimeRead)
			{
				foreach (string key in mSpecialParameterList.Keys)
				{
					if (mConnectedDeviceInfo.Name0.ToUpper() == "EKF")
					{
						mParameterCollection.TryGetValue(key, out var value);
						string value2 = value.Value.ToString();
						executeRule(key, value2, value);
					}
				}
			}
			mIsFirstTimeRead = false;
		}

		/// <summary>
		/// Adds every special parameter to polling. For EKE1X and EKF devices the variant key takes
		/// the variant name read from the device, parsed with float.Parse under the current
		/// culture; other keys use their stored value. Every such key then has its rule run.
		/// </summary>
		private void updateVariantParameterCollection()
		{
			if (mSpecialParameterList != null && mSpecialParameterList.Count > 0)
			{
				for (int i = 0; i < mSpecialParameterList.Count; i++)
				{
					mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mSpecialParameterList.ElementAt(i).Key);
					if (mConnectedDeviceInfo.Name0.ToUpper() == "EKE1X")
					{
						string text = readEKEVariantName();
						string key = mSpecialParameterList.ElementAt(i).Key;
						if (key == "Par_EKE_1V_Variant")
						{
							mParameterCollection.TryGetValue(key, out var value);
							value.Value = float.Parse(text);
							executeRule(key, text, value);
						}
						else
						{
							mParameterCollection.TryGetValue(key, out var value2);
							text = value2.Value.ToString();
							executeRule(key, text, value2);
						}
					}
					else if (mConnectedDeviceInfo.Name0.ToUpper() == "EKF")
					{
						string text2 = readEKFVariantName();
						string key2 = mSpecialParameterList.ElementAt(i).Key;
						if (key2 == "VARIANT")
						{
							mParameterCollection.TryGetValue(key2, out var value3);
							value3.Value = float.Parse(text2);
							executeRule(key2, text2, value3);
						}
						else
						{
							mParameterCollection.TryGetValue(key2, out var value4);
							text2 = value4.Value.ToString();
							executeRule(key2, text2, value4);
						}
					}
				}
			}
		}

		/// <summary>
		/// Registers the input, output, alarm, manual IO and special lists for special polling, in
		/// that order.
		/// </summary>
		private void updateSpecialParameterList()
		{
			for (int i = 0; i < mInputList.Count; i++)
			{
				mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mInputList.ElementAt(i).Key);
			}
			for (int j = 0; j < mOutputList.Count; j++)
			{
				mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mOutputList.ElementAt(j).Key);
			}
			for (int k = 0; k < mAlarmList.Count; k++)
			{
				mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mAlarmList.ElementAt(k).Key);
			}
			for (int l = 0; l < mManualIOIDList.Count; l++)
			{
				mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mManualIOIDList.ElementAt(l));
			}
			for (int m = 0; m < mSpecialParameterList.Count; m++)
			{
				mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mSpecialParameterList.ElementAt(m).Key);
			}
			// Only AK-CC55, AK-CC25 and the exact-case name "EKC22x" also poll the quick wizard
			// settings.
			if (mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0 == "EKC22x" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
			{
				for (int n = 0; n < mQWSettingAllParamList.Count; n++)
				{
					mController.AddParameterToSpecialPollingList(mConnectedDeviceInfo.DeviceKey, mQWSettingAllParamList[n]);
				}
			}
		}

		/// <summary>
		/// Uses the trimmed key, and the first model added for a key wins. A null model is ignored.
		/// </summary>
		private void addToReadDataGridRowCollection(ParameterModel parameterModel)
		{
			if (parameterModel != null)
			{
				string key = parameterModel.Key;
				if (!mParameterModelListToRead.ContainsKey(key.Trim()))
				{
					mParameterModelListToRead.Add(key.Trim(), parameterModel);
				}
			}
		}

		/// <summary>
		/// Clears both the model list and the dependent parameters, then walks the grid's
		/// ItemsSource. Parameters whose Visibility is "0" are collapsed in two cases: offline for
		/// EKE1X, AK-CC55 and AK-CC25, or online and service test when the project is compatible
		/// and the family supports visibility.
		/// </summary>
		private void addAllToReadDataGridRowCollection()
		{
			mParameterModelListToRead.Clear();
			mDependantParameterCollection.Clear();
			if (datagridParameters.Items.Count > 0)
			{
				foreach (ParameterModel item in datagridParameters.ItemsSource)
				{
					if (item == null)
					{
						continue;
					}
					addToReadDataGridRowCollection(item);
					Thread.Sleep(0);
					if (mMode == FunctionMode.OFFLINE && (mProjectInfo.Name0.ToUpper() == "EKE1X" || mProjectInfo.Name0.ToUpper() == "AK-CC55" || mProjectInfo.Name0.ToUpper() == "AK-CC25"))
					{
						processParameter(item);
					}
					if (FunctionMode.ONLINE == mMode || FunctionMode.SERVICETEST == mMode)
					{
						// The compatibility check is repeated for every row.
						int num = isProjectCompatibleWithDevice();
						if (num == 1 && isControlsContainVisibility())
						{
							processParameter(item);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collapses the row only when the parameter exists and its Visibility column is exactly
		/// "0".
		/// </summary>
		private void processParameter(ParameterModel parameterModel)
		{
			string key = parameterModel.Key;
			mParameterCollection.TryGetValue(key, out var value);
			if (value != null)
			{
				value.GetColumnValue("Visibility", out string value2);
				if (value2 == "0")
				{
					collapseParameter(key);
				}
			}
		}

		/// <summary>
		/// True for eight device families. Each is compared in upper case, except "EKC22x", which
		/// must match exactly.
		/// </summary>
		private bool isControlsContainVisibility()
		{
			bool result = false;
			if (mConnectedDeviceInfo.Name0.ToUpper() == "EKE1X" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC55" || mConnectedDeviceInfo.Name0.ToUpper() == "EKF" || mConnectedDeviceInfo.Name0.ToUpper() == "EIM" || mConnectedDeviceInfo.Name0.ToUpper() == "EKE-100" || mConnectedDeviceInfo.Name0.ToUpper() == "EKE-110" || mConnectedDeviceInfo.Name0 == "EKC22x" || mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
			{
				result = true;
			}
			return result;
		}

		public void ReadParameterUpdated(int Status, string ParameterKey, string Message, DateTime Now)
		{
		}
	}
}
