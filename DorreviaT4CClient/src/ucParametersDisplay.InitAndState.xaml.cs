/*
 * Builds and refreshes a parameter view for a controller in one of three modes: offline, online
 * and service test. Init places the control in the home page, sets the thread culture, runs the
 * setup for the chosen mode, and queues the device connection on the dispatcher at Background
 * priority so it runs after Init's own UI work. The state methods compare the project info with
 * the connected device info and choose a named menu state, which is posted to the home page
 * through the dispatcher. showProgress and hideProgress wrap long operations by disabling and then
 * re-enabling the search, factory and setting-file buttons, and updateStatusInfo refills the
 * input, output and alarm status lists.
 */
using Dorrevia.Framework;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Dorrevia.T4CClient.Utility;
using Dorrevia.T4CClient.Views;
using System.Windows.Documents;

namespace Dorrevia.T4CClient
{
	/// <summary>
	/// Interaction logic for ucParametersDisplay.xaml
	/// </summary>
	public partial class ucParametersDisplay : UserControl, IView, IDiscoveryStatus, IMainUI, IPortDetectStatus, INotifyPropertyChanged
	{
		#region Private Methods

		/// <summary>
		/// For any controller other than ERC11X, walks mAlarmList and handles only keys that also
		/// exist in mParameterCollection. Each StatusModel gets its name, current value, MenuCode
		/// label and variable name, and is added to the active alarm grid only when its value reads
		/// as an alarm. ERC11X controllers are handled entirely by ERC11XAlarmStatus instead.
		/// </summary>
		private void updateStatusForAlarmList(string deviceKey)
        {
            getVisibilityForAlarmList();
            // The selected row is captured before any rows are added, so
            // setLastSelectedActiveAlarm can restore it after each addition.
            StatusModel oldActiveAlarm = dataGridActiveAlarm.CurrentCell.Item as StatusModel;
            if (mConnectedDeviceInfo.Name0.ToUpper()!= "ERC11X")
            {
                for (int i = 0; i < mAlarmList.Count; i++)
                {
                    string dname = mAlarmList.ElementAt(i).Key.Trim();
                    if (mParameterCollection.ContainsKey(dname))
                    {
                        IParameter iParameter = mParameterCollection[dname];
                        string dataType = iParameter.DataType;
                        dataType = dataType.ToUpper();
                        string pValue;
                        // getValuesBasedOnDatatype gets the upper-cased data type and fills pValue
                        // with the display value for this device.
                        getValuesBasedOnDatatype(iParameter, dataType, out pValue, deviceKey);
                        StatusModel statusModel = mAlarmList.ElementAt(i).Value;
                        iParameter.GetColumnValue(mParameterNameColumnName, out string stringValue);
                        statusModel.Name = stringValue;
                        statusModel.Value = pValue;
                        statusModel.Label = iParameter.ParameterDataRow["MenuCode"].ToString();
                        statusModel.VarName = dname;
                        // The upper-cased value is compared against the current-culture "AlarmOn"
                        // and "ERCALARMon" strings, the literal "ALARM", and the en-US "AlarmOn"
                        // string, so an English alarm text still counts when the UI runs in
                        // another language.
                        if ((statusModel.Value.ToUpper() == mResourceMgr.GetString("AlarmOn", mCultureKey) || statusModel.Value.ToUpper() == mResourceMgr.GetString("ERCALARMon", mCultureKey))|| statusModel.Value.ToUpper() == "ALARM" || statusModel.Value.ToUpper() == mResourceMgr.GetString("AlarmOn",new System.Globalization.CultureInfo("en-US")))
                        {
                            dataGridActiveAlarm.Items.Add(statusModel);
							// Count is read after the Add, so it numbers the rows in the order
							// they arrive: the first active alarm gets "1", the second "2", and
							// the header shows the running total.
							statusModel.Count = dataGridActiveAlarm.Items.Count.ToString();
							activeAlarmCountHeader.Header = dataGridActiveAlarm.Items.Count.ToString();
                            checkDataGridActiveAlarmForNull();
                            setLastSelectedActiveAlarm(oldActiveAlarm);
                            checkDataGridActiveAlarmCountOne();                            
                        }
                        // Runs for every matched parameter, whether or not it is in alarm, as does
                        // the tree view update below.
                        checkDatagridActivealarmCountZero();
                        treeViewOfAlarmList(statusModel, dname);
                    }
                }
            }
            else
            {
                ERC11XAlarmStatus();
            }
        }

        /// <summary>
        /// Reselects the previous row only if that same object is still in the grid. It then shows
        /// that row's details when its trimmed variable name is in mParameterModelListToRead. A
        /// null or vanished row falls back to checkDataGridActiveAlarmCountOne.
        /// </summary>
        private void setLastSelectedActiveAlarm(StatusModel statusModel)
        {
            if (statusModel != null && dataGridActiveAlarm.Items.Contains(statusModel))
            {
                dataGridActiveAlarm.SelectedItem = statusModel;
                if (mParameterModelListToRead.ContainsKey(statusModel.VarName.Trim()))
                {
                    showActiveAlarmInfo(mParameterModelListToRead[statusModel.VarName.Trim()], null);
                }
            }
            else
            {
                checkDataGridActiveAlarmCountOne();
            }
        }

        /// <summary>
        /// Resolves the device key for the current mode, resets, and then refreshes the inputs,
        /// outputs and alarms in that order.
        /// </summary>
        private void updateStatusInfo()
        {
            string name0 = string.Empty, name1 = string.Empty, name2 = string.Empty, deviceKey = string.Empty;
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            resetStatusInfo();

            // Inputs and outputs are refreshed only when their lists are non-null and non-empty.
            // The output border is collapsed when there is nothing to show.
            if (mInputList != null && mInputList.Count > 0)
            {
                updateStatusForList(mInputList, deviceKey, "Input");
            }

            if (mOutputList != null && mOutputList.Count > 0)
            {
                bdrDGOutput.Visibility = Visibility.Visible;
                updateStatusForList(mOutputList, deviceKey, "OutPut");
            }
            else
            {
                bdrDGOutput.Visibility = Visibility.Collapsed;
            }

            // The alarm list only has to be non-null, so an empty list still goes through
            // updateStatusForAlarmList.
            if (mAlarmList != null)
            {
                updateStatusForAlarmList(deviceKey);
			}

            // The service-test connected menu state is posted only when the header is not the
            // Alarms text, the controller is supported, and setting comparison has not been
            // clicked.
            if (mHeaderTextST != mResourceMgr.GetString("Alarms", mCultureKey) && !mIsNotSupportedController && !mISCompareSettingClicked)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("STDeviceConnected")));
            }
        }

        /// <summary>
        /// The BitArray is built from one int, so it holds 32 bits with index 0 as the least
        /// significant bit. For example, AlarmValue 5 (binary 101) gives true for nPos 0, false for
        /// 1 and true for 2. An nPos outside 0 to 31 makes the BitArray indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool IsBitSet(int AlarmValue, int nPos)
        {
            return new BitArray(new[] { AlarmValue })[nPos];
	    }

        /// <summary>
        /// Prefers the "UnitUniqueId" column when the parameter row's table has it, and otherwise
        /// reads the column named by mUnitColumnName.
        /// </summary>
        private string getUnitUniqueId(IParameter iParameter)
        {
            string unitKey;
            if (iParameter.ParameterDataRow.Table.Columns.Contains("UnitUniqueId"))
            {
                iParameter.GetColumnValue("UnitUniqueId", out unitKey);
            }
            else
            {
                iParameter.GetColumnValue(mUnitColumnName, out unitKey);
            }
			return unitKey;
		}

		#endregion

		#region IView Members

		/// <summary>
		/// Returns a ReturnCode value that starts as SUCCESS and is replaced by each later call
		/// that assigns result: the default-language lookup, the language-culture lookup, and
		/// GetApplicationModeKey for the AK-CC and EKC22x families. So the caller sees the outcome
		/// of the last of these that ran.
		/// </summary>
		public int Init(IHomePage homeUI, IController controller, string name0, string name1, string name2, string name3, string name4, string name5, Dictionary<String, IParameter> parameterCollection, string configFilePath, FunctionMode Mode)
		{
            uploadstarttime = DateTime.Now;
            Console.WriteLine("UploadStartTime:" + uploadstarttime.ToString());
            int result = (int)ReturnCode.SUCCESS;
			mController = controller;
			mMapMgr = controller.GetMapMgr();
			mProductConfig = controller.GetproductConfig();
			mIsNotSupportedController = false;
			mHomePage = homeUI;
			mmHomePage = (HomePage)homeUI;
			mNotification = Notification.GetInstance(mmHomePage, mController);
			checkForUpdate = CheckForUpdates.GetInstance(mController);
			// New write collections are created on every Init, so pending writes from an earlier
			// session are dropped.
			mParameterModelListToWrite = new Dictionary<string, ParameterModel>();
			mWriteParameterCollection = new ConcurrentDictionary<string, IParameter>();
			Clipboard.Clear();
			mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
			string defaultLanguageString = string.Empty;
			if (mController != null)
			{
				mCommonUIInfoMgr = new CommonUIInfoMgr();
				mCommonInfo = mCommonUIInfoMgr.Init(controller);
				mCommonInfo.objICulture = new UICultureKey(mController);
				// The culture is set first from UICultureKey and then replaced by the controller's
				// default-language culture when both lookups succeed. Setting both CurrentCulture
				// and CurrentUICulture makes number parsing and resource lookups on this thread
				// follow it.
				mCultureKey = mCommonInfo.objICulture.GetCultureKey(mController);
				Thread.CurrentThread.CurrentCulture = mCultureKey;
				Thread.CurrentThread.CurrentUICulture = mCultureKey;
                mCommonInfo.objIResource.SetCultureInfo(mCultureKey);
                result = mController.GetDefaultLanguage(out defaultLanguageString);
                if (result == (int)ReturnCode.SUCCESS)
                {
                    result = mController.GetLanguageCulture(defaultLanguageString, out mCultureKey);
                    if (result == (int)ReturnCode.SUCCESS)
                    {
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
			}
			mMode = Mode;
			mNotification.mMode = Mode;
			// With both the due time and the period set to Timeout.Infinite, the timer is created
			// stopped, so closeServiceTestToolTip does not run until the timer is changed
			// elsewhere.
			mServiceTestButtonHelpClosingTimer = new Timer(closeServiceTestToolTip, null, Timeout.Infinite, Timeout.Infinite);
			hideProductInfo();
			showNoData();
			((HomePage)homeUI).dckpanlMain.Children.Clear();
			((HomePage)homeUI).dckpanlMain.Children.Add(this);
			((HomePage)homeUI).dockpaneltop.Visibility = Visibility.Collapsed;
			dockpanelInfo.Visibility = Visibility.Hidden;
			if (!mQuickWizardOpen)
			{
				addHandlers();
			}
			else
			{
				removeHandlers();
				addHandlers();
			}
			ShowControls(homeUI);
			mHomePage.DisplayUser(mController.GetUser());
			NotSupportedcontroller.Visibility = Visibility.Collapsed;
			if (!mIsNotSupportedController)
			{
				// Offline mode takes the project identity from the name arguments and uses
				// configFilePath as the project device key. It is the only mode in which Init
				// assigns mParameterCollection; the other modes keep whatever collection was set
				// before.
				if (Mode == FunctionMode.OFFLINE)
				{
                    btnConvSetfile.IsEnabled = true;
                    IsHeartBeatRunning = false;
					mProjectInfo.Name0 = name0;
					mProjectInfo.Name1 = name1;
					mProjectInfo.Name2 = name2;
					mProjectInfo.Name3 = name3;
					mProjectInfo.Name4 = name4;
					mProjectInfo.Name5 = name5;
					mParameterCollection = parameterCollection;
					mProjectInfo.DeviceKey = configFilePath;
					removeServiceOnlyParams();
					Dictionary<string, string> productInfo = new Dictionary<string, string>();
					mController.GetProductSpecificInfo(mProjectInfo.DeviceKey, out productInfo);
					setDataGridTemplate(name0);
					// For AK-CC55 and AK-CC25, when the controller returns no product info, the
					// info is built from the arguments: name3 as code number, name2 as software
					// version and name4 as application.
					if ((name0.ToUpper()=="AK-CC55" || name0.ToUpper()=="AK-CC25") && (productInfo == null || productInfo.Count==0))
					{
						productInfo = new Dictionary<string, string>()
						{
							{"CodeNumber", name3},
							{"SoftwareVersion", name2},
							{"Application", name4},
						};
					}

                    mStatusView = UCconnectedcontrol;
					mStatusView.Init(controller, this);
					mStatusView.DisbleConnectedController();
					mHomePage.UpdateMenuStateFor("OfflineDeviceNotConnected");

					// The name is compared upper-cased, so these five families match in any letter
					// case.
					if (name0.ToUpper() == "EKE1X" ||
					name0.ToUpper()=="AK-CC25" ||
					name0.ToUpper()=="AK-CC55" ||
					name0.ToUpper()=="ERC21X" ||
					name0.ToUpper()=="EKF")
						TriggedByCode = true;
					mHomePage.DisableAllMenuState();
					// Connecting and the product info display are queued at Background priority.
					// The lines that follow therefore run before them.
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
					{
						checkExistingDeviceAndConnect();
						showProductInfo();
						showProductInfoOnUI(mProjectInfo.Name0, mProjectInfo.Name1, mProjectInfo.Name2, productInfo);
					}));

					// AK-CC55 and AK-CC25 match in any case, while "EKC22x" must match exactly.
					// For these families the application id is looked up from name3, and the
					// quick-setting button and application text are shown.
					if (mProjectInfo.Name0.ToUpper() == "AK-CC55" || mProjectInfo.Name0.ToUpper() == "AK-CC25" ||
						mProjectInfo.Name0 == "EKC22x")
					{
						mApplicationUniqueID = string.Empty;
						result = GetApplicationModeKey(name3, out mApplicationUniqueID);
						btnQuickSetting.Visibility = Visibility.Visible;
						txtApplicationManual.Visibility = Visibility.Visible;
						txtApplicationManual.Text = readAKCCApplicationValue();
					}
					else
					{
						btnQuickSetting.Visibility = Visibility.Collapsed;
						txtApplicationManual.Visibility = Visibility.Collapsed;
					}
                    showConvertSettingIcon();
				}
				else if (Mode == FunctionMode.ONLINE)
				{
                    // In online mode Init does not set the project device key, so the convert
                    // button depends on a key left by an earlier project.
                    if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
                    {
                        btnConvSetfile.IsEnabled = true;
                    }
					dgcolValue.HeaderTemplate = (DataTemplate)Resources["DefaultHeaderTemplate"];
					IsHeartBeatRunning = false;
					btnServiceTestMain.Visibility = Visibility.Collapsed;
					mStatusView = UCconnectedcontrol;
					mStatusView.Init(controller, this);
					DisableControls(mHomePage);
					mHomePage.UpdateMenuStateFor("OnlineDeviceNotConnected");
					mHomePage.DisableAllMenuState();
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
					{
						checkExistingDeviceAndConnect();
					}));

					// checkExistingDeviceAndConnect has only been queued at this point, so this
					// test reads the connected device info as it stood before the queued connect
					// runs.
					if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0 == "AK-CC25" ||
						mConnectedDeviceInfo.Name0 == "EKC22x")
					{
						mApplicationUniqueID = string.Empty;
						result = GetApplicationModeKey(mConnectedDeviceInfo.Name3, out mApplicationUniqueID);
						btnQuickSetting.Visibility = Visibility.Visible;
						txtApplicationManual.Visibility = Visibility.Visible;
						txtApplicationManual.Text = readAKCCApplicationValue();
					}
					else
					{
						btnQuickSetting.Visibility = Visibility.Collapsed;
						txtApplicationManual.Visibility = Visibility.Collapsed;
					}
                    showConvertSettingIcon();
				}
				else if (Mode == FunctionMode.SERVICETEST)
				{
                    mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
                    // Standard Win32 execution-state flags: the display is kept on until another
                    // call with ES_CONTINUOUS clears the state.
                    SetThreadExecutionState(ES_CONTINUOUS | ES_DISPLAY_REQUIRED);
                    dgcolServicetest.Visibility = Visibility.Visible;
                    lblTitle.Content = mResourceMgr.GetString("OnlineService", mCultureKey);
                    imgTitle.Source = new BitmapImage(new Uri(@"/Views/Images/ServiceTestIconGrey.png", UriKind.Relative));                    
					mStatusView = UCconnectedcontrol;
					mStatusView.Init(controller, this);
                    mStatusView.EnableConnectedController();
					// Unlike the offline and online branches, service test shows quick setting
					// only for the exact names AK-CC55 and AK-CC25, and EKC22x is not included.
					if (mConnectedDeviceInfo.Name0 == "AK-CC55" || mConnectedDeviceInfo.Name0 == "AK-CC25")
					{
						btnQuickSetting.Visibility = Visibility.Visible;
					}
					else
					{
						btnQuickSetting.Visibility = Visibility.Collapsed;
					}
					dgcolValue.HeaderTemplate = (DataTemplate)Resources["DefaultHeaderTemplate"];
                    showConvertSettingIcon();                    
                    DisableControls(mHomePage);
                    mHomePage.UpdateMenuStateFor("STDeviceNotConnected");
					// The DI configuration collection is initialised in the same queued action,
					// right after the connect attempt.
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        checkExistingDeviceAndConnect();
                        InitDIConfigCollection();
                    }));
				}
				// The temperature unit is read in every mode, but only when the controller is not
				// flagged as unsupported.
				controller.GetTempratureUnit(out mTempUnitSettings);
			}
			// The checks below use mParameterCollection, which in online and service-test modes is
			// the collection left from before this call.
			getColumnNames();
			if (mProjectInfo.Name0.ToUpper() == "AK-CC55" || mProjectInfo.Name0 == "EKC22x" ||
			mProjectInfo.Name0=="EKE-100" || mProjectInfo.Name0 == "EKE-110" || getName0()=="EKE1X" || mProjectInfo.Name0.ToUpper() == "AK-CC25")
			{
				readQuickSettingFile();
				getDynamicMinMaxDependency(mParameterCollection);
			}
			else if (Constants.CROControllerFamilies.Contains(mProjectInfo.Name0, StringComparer.OrdinalIgnoreCase))
			{
				getDynamicMinMaxDependency(mParameterCollection);
                initTemperatureGraph();
            }
			// When getName0() returns a name, the progress text stays visible after Init returns.
			if(string.IsNullOrEmpty(getName0()))
				mHomePage.hideProgressText();
			return result;
		}

        /// <summary>
        /// Each of the five graph labels shows the unit in parentheses; for example a setting of
        /// "°F" displays "(°F)".
        /// </summary>
        private void setTempGraphUnit()
        {
            txtCutin.Text = "(" + mTempUnitSettings + ")";
            txtCutout.Text = "(" + mTempUnitSettings + ")";
            txtDefrostTemp.Text = "(" + mTempUnitSettings + ")";
			txtAlarmLowTemp.Text = "(" + mTempUnitSettings + ")";
			txtAlarmHighTemp.Text = "(" + mTempUnitSettings + ")";
		}

        /// <summary>
        /// Only EET controllers get a temperature graph. The graph object is created once, and
        /// getUnitCollection fills mGraphParameter by reference. The panel is shown only when that
        /// produced at least one entry.
        /// </summary>
        private void initTemperatureGraph()
        {
            if (mProjectInfo.Name0.ToUpper() == "EET")
            {
                if (tempGraph == null)
                {
                    tempGraph = new TemperatureGraph();
                    tempGraph.getUnitCollection(ref mGraphParameter, mParameterCollection, mController);
                }
                if (mGraphParameter.Count > 0)
                {
                    initTempGraphValues();
                    setTempGraphUnit();
                    dckTempGraphPanel.Visibility = Visibility.Visible;
                }
            }
            else
            {
                dckTempGraphPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Keys that are not graph parameters are ignored. The stored text is converted to
        /// Fahrenheit by the controller only when the unit setting is "°F"; otherwise the raw value
        /// is stored. The whole graph is then redrawn from mGraphParameter.
        /// </summary>
        private void updateGraphValue(string key, string value)
        {
            if (mGraphParameter.ContainsKey(key))
            {
                string strValue = value;
                mParameterCollection.TryGetValue(key, out IParameter iParameter);
                string unitKey = getUnitUniqueId(iParameter);
                iParameter.GetColumnValue("Decimal", out string dIDecimals);
                if (mTempUnitSettings == "°F")
                {
                    // float.Parse uses the thread culture set in Init, so the value text must use
                    // that culture's decimal separator, or parsing throws FormatException.
                    mController.ConvertToF(mTempUnitSettings, unitKey, float.Parse(value), dIDecimals, out strValue);
                }
                mGraphParameter[key] = strValue;
                initTempGraphValues();
            }
        }

		/// <summary>
		/// Records, for each parameter with a non-empty DynMin or DynMax, which parameter bounds
		/// it. For example, DynMin "r02" on parameter "r01" adds "r02,Min#r01".
		/// mDynMinMaxDependencyList is rebuilt on each call, while mDynMinMaxParameterList is not
		/// cleared here and gets the id once for each non-empty bound.
		/// </summary>
		private void getDynamicMinMaxDependency(Dictionary<String, IParameter> parameterCollection)
		{
			mDynMinMaxDependencyList.Clear();
			for (int i = 0; i < parameterCollection.Count; i++)
			{
				string id = parameterCollection.Keys.ElementAt(i);
				parameterCollection.TryGetValue(id, out IParameter iParameter);
				// The column check is made on each parameter row's own table, so a collection can
				// mix rows with and without the dynamic columns.
				if (iParameter.ParameterDataRow.Table.Columns.Contains("DynMin"))
				{
					iParameter.GetColumnValue("DynMin", out string dynmin);
					iParameter.GetColumnValue("DynMax", out string dynmax);
                    if (!string.IsNullOrEmpty(dynmin))
                    {
                        mDynMinMaxDependencyList.Add(dynmin + ",Min#" + id);
                        mDynMinMaxParameterList.Add(id);
                    }
                    if (!string.IsNullOrEmpty(dynmax))
                    {
                        mDynMinMaxDependencyList.Add(dynmax + ",Max#" + id);
                        mDynMinMaxParameterList.Add(id);
                    }
				}
				else
				{
					// In offline mode for a non-CRO family, the first row without DynMin shows a
					// message and stops the scan, keeping the entries already gathered. In other
					// modes such rows are simply skipped.
					if (mMode == FunctionMode.OFFLINE && !Constants.CROControllerFamilies.Contains(mProjectInfo.Name0, StringComparer.OrdinalIgnoreCase))
					{
						string message = "Existing database doesn’t support “dynamic min-max”, please reload CDF for this feature.";
						Dorrevia.Utility.MessageBoxDisplay.Show(message, "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
						return;
					}
				}
			}
			
		}

		/// <summary>
		/// Refreshes the menu state for the current mode and then queues re-enabling of the
		/// buttons. In service test, the unknown-controller flag is cleared first, so updateSTState
		/// cannot pick the UnknowController state here.
		/// </summary>
		private void hideProgress()
		{
			if (mMode == FunctionMode.OFFLINE)
			{
                updateOfflineState();				
            }
            else if (mMode == FunctionMode.ONLINE)
            {
                updateOnlineState();
            }
            else if (mMode == FunctionMode.SERVICETEST)
            {
                mIsUnkownController = false;
                updateSTState();				
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => enableSearchandFactory()));
        }

        /// <summary>
        /// Same mode dispatch as hideProgress, but the buttons are left alone. In service test with
        /// the chart open, a dedicated chart-open menu state is used instead of updateSTState.
        /// </summary>
        private void enableState()
        {
			if (mMode == FunctionMode.OFFLINE)
			{
				updateOfflineState();
			}
			else if (mMode == FunctionMode.ONLINE)
			{
				updateOnlineState();
			}
			else if (mMode == FunctionMode.SERVICETEST)
			{
				if(IsChartOpen)
				{
					mHomePage.UpdateMenuStateFor("STDeviceConnectedAndChartOpen");
				}
				else
				{
					updateSTState();
				}
			}
		}

        /// <summary>
        /// Both actions are queued at the same priority, so the buttons are disabled before the
        /// "Processing" menu state is applied.
        /// </summary>
        private void showProgress()
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => disableSearchandFactory()));
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("Processing")));
        }
        
        /// <summary>
        /// Quick setting comes back only while no chart is open, and convert only when a project
        /// device key exists. In service test with a connected device and no chart, compare is
        /// enabled and copy-to-OEM is hidden, though it was enabled just above.
        /// </summary>
        private void enableSearchandFactory()
        {
            btnSearchParameters.IsEnabled = true;
            txtSearch.IsEnabled = true;
            btnFactoryReset.IsEnabled = true;
            btnCopyToOEM.IsEnabled = true;
            if (!mIsChartOpen)
            {
                btnQuickSetting.IsEnabled = true;                
            }
            if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey))
            {
                btnConvSetfile.IsEnabled = true;                
            }
			if (mMode == FunctionMode.SERVICETEST && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey) && !mIsChartOpen)
			{
				btnCompareSetfile.IsEnabled = true;
				btnCopyToOEM.Visibility = Visibility.Collapsed;
			}
        }

        /// <summary>
        /// Disables every button unconditionally. Compare is re-enabled only under the service-test
        /// conditions in enableSearchandFactory.
        /// </summary>
        private void disableSearchandFactory()
        {
            btnSearchParameters.IsEnabled = false;
            txtSearch.IsEnabled = false;
            btnFactoryReset.IsEnabled = false;
            btnQuickSetting.IsEnabled = false;
            btnConvSetfile.IsEnabled = false;
            btnCompareSetfile.IsEnabled = false;
            btnCopyToOEM.IsEnabled = false;
        }

        /// <summary>
        /// Does nothing while a chart is open. Each triggered flag is reset before its notification
        /// is queued, so a repeat call shows nothing until the flag is set again. Only the KoolKey
        /// case also sets KoolKeyNotificationActivated.
        /// </summary>
        public void NotificationWindowTrigger()
        {
			if (IsChartOpen)
				return;
			if (checkForUpdate.IsKoolKeyNotificationTriggered)
            {
                KoolKeyNotificationActivated = true;
                checkForUpdate.IsKoolKeyNotificationTriggered = false;
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => NotificationActivate(checkForUpdate.KoolKey_Latest_FirmwareVersion, "KOOLKEY")));
            }
            if (checkForUpdate.IsEKE100NotificationTriggered)
            {
                checkForUpdate.IsEKE100NotificationTriggered = false;
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => NotificationActivate(checkForUpdate.EKE100_Latest_FirmwareVersion, "EKE-100")));
            }
            if (checkForUpdate.IsEKE110NotificationTriggered)
            {
                checkForUpdate.IsEKE110NotificationTriggered = false;
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => NotificationActivate(checkForUpdate.EKE110_Latest_FirmwareVersion, "EKE-110")));
            }
		}

		/// <summary>
		/// Returns at once during OEM selection. A device counts as connected only when both the
		/// project and the device have a Name1. Compatibility is computed on the calling thread,
		/// and the UI updates are queued. On success, notifications show only when Home was not
		/// pressed, and mNotCompatible is cleared.
		/// </summary>
		public void updateOfflineState()
        {
			if (IsOEMSelectionTrigreed)
				return;
			if (!string.IsNullOrEmpty(mProjectInfo.Name1) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name1))
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.DisbleConnectedController()));
                int compatibility = isProjectCompatibleWithDevice();
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(compatibility)));
				if(compatibility==(int)ReturnCode.SUCCESS)
				{
					if(!IsOEMSelectionTrigreed)
						Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OfflineDeviceConnected")));
					if ((checkForUpdate.IsKoolKeyNotificationTriggered || checkForUpdate.IsEKE100NotificationTriggered || checkForUpdate.IsEKE110NotificationTriggered) && mIsHomePressed == false)
					{
						NotificationWindowTrigger();
					}
					mNotification.mNotCompatible = 0;
				}
                else
                {
					// When the device is incompatible, EKE-100 and EKE-110 notifications are
					// raised whether or not Home was pressed, while KoolKey notifications still
					// need Home not to be pressed.
					if (checkForUpdate.IsEKE100NotificationTriggered||checkForUpdate.IsEKE110NotificationTriggered)
					{
						NotificationWindowTrigger();
					}
					// Only the invalid-channel code is stored in mNotCompatible. Any other failure
					// code leaves the previous value.
					if (compatibility == (int)ReturnCode.INVALIDORNOTSUPPORTEDCHANNEL) 
					{
						mNotification.mNotCompatible = (int)ReturnCode.INVALIDORNOTSUPPORTEDCHANNEL;
					}
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OfflineDeviceConnectedButNotCompatible")));
					if (checkForUpdate.IsKoolKeyNotificationTriggered && mIsHomePressed == false)
					{
						NotificationWindowTrigger();
					}
				}
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OfflineDeviceNotConnected")));
            }
		}

        /// <summary>
        /// The connected panel is first queued with SUCCESS whenever the device has a Name0. On
        /// incompatibility a second update with the real code is queued after it, so the panel ends
        /// up showing the failure.
        /// </summary>
        private void updateOnlineState()
        {
			if (!string.IsNullOrEmpty(mConnectedDeviceInfo.Name0)) Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel((int)ReturnCode.SUCCESS)));
            if (!string.IsNullOrEmpty(mProjectInfo.Name1) && !string.IsNullOrEmpty(mConnectedDeviceInfo.Name1))
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.DisbleConnectedController()));
                int compatibility = isProjectCompatibleWithDevice();
				if (compatibility == (int)ReturnCode.SUCCESS)
				{
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OnlineProjectOpenDeviceConnected")));
					if (checkForUpdate.IsEKE100NotificationTriggered)
					{
						NotificationWindowTrigger();
					}
				}
				else
				{
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OnlineProjectOpenDeviceConnectedButNotCompatible")));
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel((compatibility))));
				}
            }
            else
            {
                // Without both Name1 values, the choice rests on the device keys. Project only
                // gives not connected. Both give not compatible with the no-project-file panel.
                // Neither gives OnlineDeviceNotConnected. A device key with no project queues no
                // menu update.
                if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey) && string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OnlineProjectOpenDeviceNotConnected")));
                }

                if (!string.IsNullOrEmpty(mProjectInfo.DeviceKey) && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OnlineProjectOpenDeviceConnectedButNotCompatible")));
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mStatusView.updateConnectedInfoUIPanel(((int)ReturnCode.NORMAL_WITHOUT_PROJECTFILE))));
                }

                if (string.IsNullOrEmpty(mProjectInfo.DeviceKey) && string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("OnlineDeviceNotConnected")));
                }
            }
        }

        /// <summary>
        /// Records a telemetry page view on every call. For a connected device, the menu state is
        /// chosen in priority order: Home, then not supported, then unknown controller, then the
        /// service-test rules.
        /// </summary>
        private void updateSTState()
        {            
            TelemetryClientSingleton.Instance.TrackPageView("Service and Test Screen");             
            if (!string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
            {
                if (mIsHomePressed)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("Home")));
                }
                else if (mIsNotSupportedController)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("NotSupported")));
                }
                else if (mIsUnkownController)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("UnknowController")));
                }
                else if (mMode == FunctionMode.SERVICETEST)
                {
                    // In service test, the connected state is posted only after at least one
                    // cycle, or at once for MPK, and only while compare is not clicked. Otherwise
                    // no menu state is posted. The firmware success message shows once because its
                    // flag is reset first.
                    if ((mCycleCount > 0 || mConnectedDeviceInfo.Name0.ToUpper()=="MPK" ) && !mISCompareSettingClicked)
                    {
						if (mNotification.IsKoolKeyFirmwareUpdated)
						{
							mNotification.IsKoolKeyFirmwareUpdated = false;
							Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => Dorrevia.Utility.MessageBoxDisplay.Show(mResourceMgr.GetString("FirmwareUpgradeSuccessfully", mCultureKey), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk)));
						}
						Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("STDeviceConnected")));
                        if (checkForUpdate.IsKoolKeyNotificationTriggered || checkForUpdate.IsEKE100NotificationTriggered|| checkForUpdate.IsEKE110NotificationTriggered)
                        {
                            NotificationWindowTrigger();
                        }
                    }
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("STDeviceConnected")));
                    if (checkForUpdate.IsEKE100NotificationTriggered || checkForUpdate.IsEKE110NotificationTriggered)
                    {
                        NotificationWindowTrigger();
                    }
                }
                // For AK-CC55, the settings are read under the "AK-CC25" key. If "PROTOCOL" is
                // missing, TryGetValue sets mProtocol to null.
                if (getName0() == "AK-CC55")
                {
                    mController.GetSettingsValues(out Dictionary<string, string> settingsKeyValue, true, "AK-CC25");
                    settingsKeyValue.TryGetValue("PROTOCOL", out mProtocol);
                }
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => mHomePage.UpdateMenuStateFor("STDeviceNotConnected")));
            }
        }

        /// <summary>
        /// Returns the GetVCPPorts return code and discards the port names. In offline mode the
        /// call runs on the thread pool while the caller blocks on Wait, so any exception from it
        /// arrives wrapped in an AggregateException.
        /// </summary>
        private int isVCPPortsExists()
        {
            int vcp = 0;
            string[] availableVCPPorts = null;
            if (mMode == FunctionMode.OFFLINE)
            {
                Task.Run(() =>
                {
                    vcp = mController.GetVCPPorts(out availableVCPPorts);
                }).Wait();
            }
            else
            {
                vcp = mController.GetVCPPorts(out availableVCPPorts);
            }
            return vcp;
        }   

		#endregion
	}
}
