using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Dorrevia.Framework;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Members of the view that no other piece defines: the main window's menu handlers and the
    /// helpers the other pieces call. Offline the view works on the open project (mProjectInfo);
    /// online and in service test on the connected controller (mConnectedDeviceInfo).
    /// </summary>
    public partial class ucParametersDisplay
    {
        #region Menu handlers

        /// <summary>
        /// Closes the view (saving or dropping pending edits first) and shows the home screen.
        /// UnInit refuses while discovery runs, a chart is open or the save prompt is cancelled.
        /// </summary>
        private void ucParametersDisplay_Home(object sender, EventArgs e)
        {
            mLogFile.LogUsageData("Home");
            mIsHomePressed = true;
            if (UnInit() != 1)
            {
                mIsHomePressed = false;
            }
        }

        /// <summary>
        /// Opens a settings file, or imports a controller's device file into the open one.
        /// </summary>
        private void UcParametersDisplay_Open(object sender, EventArgs e)
        {
            mLogFile.LogUsageData("Open");
            import();
        }

        /// <summary>
        /// Writes the pending edits into the open settings file. A read-only file is not written:
        /// the edits are shown as stored again.
        /// </summary>
        private void ucParametersDisplay_Save(object sender, EventArgs e)
        {
            mLogFile.LogUsageData("Save");
            checkAndAdd(mTxtLastEdited);
            if (mWriteParameterCollection.Count == 0 || string.IsNullOrEmpty(mProjectInfo.DeviceKey))
            {
                return;
            }
            getColumnNames();
            if (new FileInfo(mProjectInfo.DeviceKey).IsReadOnly)
            {
                showUnableToSaveMsg();
                setParamValuesToDefault(mWriteParameterCollection);
                return;
            }
            saveWriteCollection();
            // A failed save leaves the edits pending.
            if (mWriteParameterCollection.Count > 0)
            {
                showUnableToSaveMsg();
                return;
            }
            string message = mResourceMgr.GetString("SavedSuccessfully", mCultureKey);
            MessageBoxDisplay.Show(message, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Saves the shown parameters as another file, in the save-as folder. The device file
        /// types (.erc, .dpf) are exported; a settings file saved offline is opened in place of
        /// the current one.
        /// </summary>
        private void ucParametersDisplay_SaveAs(object sender, EventArgs e)
        {
            mLogFile.LogUsageData("Save as");
            string name0, name1, name2, deviceKey;
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            if (string.IsNullOrEmpty(deviceKey) || checkAndSave(mMode) == 0)
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string filter;
            mController.GetFolderDlgFilter(mMode == FunctionMode.OFFLINE ? mProjectInfo : mConnectedDeviceInfo, deviceKey, out filter);
            saveFileDialog.Filter = filter;
            string saveAsLocation;
            mController.GetSaveASLocation(out saveAsLocation);
            if (!Directory.Exists(saveAsLocation))
            {
                saveAsLocation = "C:\\KoolProg\\Configurations";
            }
            saveFileDialog.InitialDirectory = saveAsLocation;
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string fileName = saveFileDialog.FileName;
            mHomePage.showProgressText(mResourceMgr.GetString("Pleasewait", mCultureKey));
            string extension = Path.GetExtension(fileName).ToLower();
            int result = (extension == ".erc" || extension == ".dpf")
                ? mController.ExportExtensionFiles(deviceKey, mParameterCollection, fileName)
                : mController.SaveConfigurationAsXML(deviceKey, mParameterCollection, fileName, mMode);
            mHomePage.hideProgressText();
            if (result != 1)
            {
                MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            string settingsPath = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
            mController.SetXMLValue(fileName, Path.GetDirectoryName(fileName), "SAVEASFILEPATH", settingsPath);
            MessageBoxDisplay.Show(mResourceMgr.GetString("SavedSuccessfully", mCultureKey), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (mMode == FunctionMode.OFFLINE && (extension == ".xml" || extension == ".cbk"))
            {
                closeProject();
                openProject(fileName);
            }
        }

        /// <summary>
        /// Reads all values of the connected controller; when the read ends the view offers to
        /// keep them as a new settings file.
        /// </summary>
        private void ucParametersDisplay_Upload(object sender, EventArgs e)
        {
            mLogFile.LogUsageData("Upload");
            if (string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey) || checkAndSave(mMode) == 0)
            {
                return;
            }
            mHomePage.showProgressText(mResourceMgr.GetString("ImportingSettingsFromController", mCultureKey));
            stopHeartBeat();
            readRefresh();
        }

        #endregion

        #region IView members the view does not serve

        public int UpdateSetParameters(IHomePage homeUI, IController controller, ref Dictionary<string, IParameter> ParameterCollection)
        {
            throw new NotSupportedException();
        }

        public int UpdateCopyController(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        public int UpdateServicandTest(IHomePage homeUI, IController controller)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Project and controller

        private void getDeviceInfoBasedOnMode(FunctionMode mode, out string name0, out string name1, out string name2, out string deviceKey)
        {
            ConnectedDeviceInfo info = mode == FunctionMode.OFFLINE ? mProjectInfo : mConnectedDeviceInfo;
            name0 = info.Name0;
            name1 = info.Name1;
            name2 = info.Name2;
            deviceKey = info.DeviceKey;
        }

        private void getDeviceInfoBasedOnMode(FunctionMode mode, out string name0, out string name1, out string name2, out string name3, out string name4, out string name5, out string deviceKey)
        {
            ConnectedDeviceInfo info = mode == FunctionMode.OFFLINE ? mProjectInfo : mConnectedDeviceInfo;
            getDeviceInfoBasedOnMode(mode, out name0, out name1, out name2, out deviceKey);
            name3 = info.Name3;
            name4 = info.Name4;
            name5 = info.Name5;
        }

        /// <summary>
        /// The family name upper-cased ("ERC11X", "EKE1X", "ETC1HX"), as its callers compare it.
        /// </summary>
        private string getName0()
        {
            return (mMode == FunctionMode.OFFLINE ? mProjectInfo.Name0 : mConnectedDeviceInfo.Name0)?.ToUpper();
        }

        private string getName1()
        {
            return mMode == FunctionMode.OFFLINE ? mProjectInfo.Name1 : mConnectedDeviceInfo.Name1;
        }

        private string getName3()
        {
            return mMode == FunctionMode.OFFLINE ? mProjectInfo.Name3 : mConnectedDeviceInfo.Name3;
        }

        private string getDeviceKey()
        {
            return mMode == FunctionMode.OFFLINE ? mProjectInfo.DeviceKey : mConnectedDeviceInfo.DeviceKey;
        }

        /// <summary>
        /// The file type a settings file of the shown product is: .cbk for AK-CC55 and AK-CC25,
        /// .xml for the others (as the core names new files).
        /// </summary>
        public string getProductSupportedFileExtension()
        {
            string name0 = (getName0() ?? string.Empty).ToUpper();
            return name0 == "AK-CC55" || name0 == "AK-CC25" ? ".cbk" : ".xml";
        }

        /// <summary>
        /// The operation name SaveCollection is given for an edit: offline it is written to the
        /// file, online and in service test to the controller.
        /// </summary>
        private string getMode()
        {
            return mMode == FunctionMode.OFFLINE ? "OFFLINE" : "ONLINE";
        }

        /// <summary>
        /// A factory reset in the project ("SAVE") works on the file, one in the controller
        /// ("DOWNLOAD") on the connected controller.
        /// </summary>
        private string getDeviceKeyForFactoyreset(string operation)
        {
            return operation == "DOWNLOAD" ? mConnectedDeviceInfo.DeviceKey : mProjectInfo.DeviceKey;
        }

        private bool isCurrentProjectAvailable(string name0)
        {
            return string.Equals(mProjectInfo.Name0, name0, StringComparison.OrdinalIgnoreCase);
        }

        private bool isAKCC_EKF_OnlineOROffline()
        {
            string name0 = getName0();
            return name0 == "AK-CC55" || name0 == "AK-CC25" || name0 == "EKF";
        }

        private int isProjectCompatibleWithDevice()
        {
            return mController.IsProjectCompatibleWithDevice(mProjectInfo, mConnectedDeviceInfo, mConnectedDeviceInfo.DeviceKey);
        }

        /// <summary>
        /// Takes a controller that is already connected (closing it first when it was swapped),
        /// else waits for the auto-connect engine to report one. Offline the project is shown
        /// either way.
        /// </summary>
        private void checkExistingDeviceAndConnect()
        {
            bool isDeviceChanged = false;
            ConnectedDeviceInfo connectedDeviceInfo = mController.GetConnectedDeviceInfo();
            mController.ISDeviceChanged(connectedDeviceInfo.DeviceKey, ref isDeviceChanged);
            if (isDeviceChanged)
            {
                mController.closeDevice(connectedDeviceInfo.DeviceKey);
                connectedDeviceInfo = new ConnectedDeviceInfo();
            }
            if (!string.IsNullOrEmpty(connectedDeviceInfo.DeviceKey))
            {
                mConnectedDeviceInfo = connectedDeviceInfo;
                showParametersUI(true);
                if (mMode == FunctionMode.OFFLINE)
                {
                    updateOfflineState();
                }
            }
            else if (mMode == FunctionMode.OFFLINE)
            {
                loadParameters(mMode);
                addAllToReadDataGridRowCollection();
                executeRuleForAllParameters();
                mHomePage.hideProgressText();
                updateOfflineState();
            }
            else
            {
                showNoData();
                mHomePage.hideProgressText();
            }
            mController.StartAutoConnectEngine(this);
        }

        /// <summary>
        /// Opens a settings file in this view, offline.
        /// </summary>
        private void openProject(string file)
        {
            string name0 = string.Empty, name1 = string.Empty, name2 = string.Empty, name3 = string.Empty, name4 = string.Empty, name5 = string.Empty;
            string description;
            Dictionary<string, IParameter> parameterCollection = new Dictionary<string, IParameter>();
            int result = mController.OpenConfiguration(file, ref name0, ref name1, ref name2, ref name3, ref name4, ref name5, ref parameterCollection, out description);
            if (result != 1)
            {
                hideProgress();
                mHomePage.hideProgressText();
                MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            Dictionary<string, string> recentProjects;
            mController.UpdateRecentProjectList(file, Path.GetFileNameWithoutExtension(file), out recentProjects);
            mDescription = description;
            // Init wires the menu handlers again.
            removeHandlers();
            Init(mHomePage, mController, name0, name1, name2, name3, name4, name5, parameterCollection, file, FunctionMode.OFFLINE);
        }

        /// <summary>
        /// Writes the values read from the controller into a new settings file (NewFileName gives
        /// its path); 1 when written.
        /// </summary>
        private int CreateNewFileFromController(ConnectedDeviceInfo deviceInfo, ref Dictionary<string, IParameter> parameterCollection, string fileName)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(fileName))
            {
                result = mController.SaveConfigurationAsXML(deviceInfo.DeviceKey, parameterCollection, fileName, mMode);
                if (result != 1)
                {
                    MessageBoxDisplay.Show(mController.GetErrorDescription(result), "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            hideProgress();
            mHomePage.hideProgressText();
            return result;
        }

        /// <summary>
        /// The key of the main switch parameter in each family's parameter list.
        /// </summary>
        private void getMainswitch(string name0, out string key)
        {
            switch (name0.ToUpper())
            {
                case "AK-CC55":
                case "AK-CC25":
                    key = "Id_1048586";
                    break;
                case "EKF":
                    key = "MAIN_SWITCH";
                    break;
                case "EKE-100":
                case "EKE-110":
                    key = "Par_Main_switch";
                    break;
                case "EKE1X":
                    key = "Par_main_switch";
                    break;
                case "ERC11X":
                case "ERC21X":
                    key = "Main switch";
                    break;
                default:
                    key = string.Empty;
                    break;
            }
        }

        #endregion

        #region Saving

        private int SaveCollection(ConcurrentDictionary<string, IParameter> writeParameterCollection, string operation, string deviceKey)
        {
            return mController.SaveCollection(writeParameterCollection, operation, deviceKey);
        }

        /// <summary>
        /// Which value set (current values or an OEM set) the AK-CC library reads and writes. The
        /// other product libraries have no value sets and refuse the call.
        /// </summary>
        private void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            string name0 = getName0();
            if (name0 == "AK-CC55" || name0 == "AK-CC25")
            {
                mController.SetSelectedColumnName(selectedColumnName, copyToSelectedOEM, deviceKey);
            }
        }

        /// <summary>
        /// Saves the pending edits: offline into the file (then checksum and, for a .cbk, the
        /// package), online and in service test into the controller. Saved rows turn white and
        /// leave the pending list; on failure they keep their edit and the user is told.
        /// </summary>
        private int checkConfigParamsSavecollection(ConcurrentDictionary<string, IParameter> writeParameterCollection, string operation)
        {
            string deviceKey = getDeviceKey();
            if (writeParameterCollection.Count == 0 || string.IsNullOrEmpty(deviceKey))
            {
                return 0;
            }
            handlePFTypeParameters(writeParameterCollection);
            int result = SaveCollection(writeParameterCollection, operation, deviceKey);
            if (result == 1)
            {
                if (operation == "OFFLINE" || operation == "SAVE")
                {
                    AddCheckSumAndCreateCBK(result);
                }
                handleSavingChagedValue(writeParameterCollection);
                writeParameterCollection.Clear();
                mParameterModelListToWrite.Clear();
            }
            else
            {
                showUnableToSaveMsg();
            }
            return result;
        }

        /// <summary>
        /// A parameter listed in several groups has alias keys ("Id_7#2"), which the product
        /// libraries neither store nor write. An edit held only under an alias is carried over to
        /// the parameter's own key.
        /// </summary>
        private void handlePFTypeParameters(ConcurrentDictionary<string, IParameter> writeParameterCollection)
        {
            foreach (string aliasKey in writeParameterCollection.Keys.Where(key => key.Contains("#")).ToList())
            {
                string key = aliasKey.Split('#')[0];
                IParameter parameter;
                if (!writeParameterCollection.ContainsKey(key) && mParameterCollection.TryGetValue(key, out parameter))
                {
                    IParameter writeParameter = new Parameter(parameter);
                    writeParameter.Value = writeParameterCollection[aliasKey].Value;
                    writeParameterCollection.TryAdd(key, writeParameter);
                }
            }
        }

        /// <summary>
        /// Ends a write of the collection to the controller: on success the rows show the written
        /// values in white; otherwise the reason is shown on the status panel and in a message.
        /// </summary>
        private void getexportsuccessresult(ConcurrentDictionary<string, IParameter> writeParameterCollection, int result)
        {
            if (result == 1)
            {
                handleSavingChagedValue(writeParameterCollection);
                return;
            }
            hideProgress();
            mHomePage.hideProgressText();
            mStatusView.updateConnectedInfoUIPanel(result);
            string message = result == 0 ? mResourceMgr.GetString("Msg_UnableToSaveParameter", mCultureKey) : mController.GetErrorDescription(result);
            MessageBoxDisplay.Show(message, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// After the project file was written (result 1): its checksum, then for AK-CC55/AK-CC25
        /// the .cbk package.
        /// </summary>
        private void AddCheckSumAndCreateCBK(int result)
        {
            if (result == 1 && !string.IsNullOrEmpty(mProjectInfo.DeviceKey))
            {
                mController.AddCheckSumValue(mProjectInfo.DeviceKey, mProjectInfo.DeviceKey);
                createCbk.CreateCBKFromZip(mProjectInfo);
            }
        }

        /// <summary>
        /// The rows of the collection show their stored values again, in white.
        /// </summary>
        private void setParamValuesToDefault(ConcurrentDictionary<string, IParameter> writeParameterCollection)
        {
            handleSavingChagedValue(writeParameterCollection);
        }

        private void showUnableToSaveMsg()
        {
            string message = mResourceMgr.GetString("Msg_UnableToSaveParameter", mCultureKey);
            MessageBoxDisplay.Show(message, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// ETC1HX answers one frame at a time: a write waits a second for a frame the heartbeat
        /// may still have under way.
        /// </summary>
        private void setTimeDelayETC()
        {
            if (getName0().ToUpper() == "ETC1HX")
            {
                Thread.Sleep(1000);
            }
        }

        #endregion

        #region Grid

        /// <summary>
        /// The map file's column names for the shown family (the key column comes from the
        /// product configuration, as in the view model).
        /// </summary>
        private void getColumnNames()
        {
            string name0, name1, name2, deviceKey;
            getDeviceInfoBasedOnMode(mMode, out name0, out name1, out name2, out deviceKey);
            string mapFile;
            mProductConfig.GetProductConfigInfo(name0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mapFile);
            if (name0 == "MPK" && name2.Contains("EKC"))
            {
                mapFile = "MPK_EKC_Mapfile.xml";
            }
            mProductConfig.GetProductConfigInfo(name0, "MAPFILE", "KEY", "VALUE", out mKeyColumnName);
            mMapMgr.GetColumnName(mapFile, "Name", out mParameterNameColumnName);
            mMapMgr.GetColumnName(mapFile, "DefaultValue", out mDefaultValueColumnName);
            mMapMgr.GetColumnName(mapFile, "Unit", out mUnitColumnName);
            mMapMgr.GetColumnName(mapFile, "GroupName", out mGroupColumnName);
            mMapMgr.GetColumnName(mapFile, "Decimal", out mDecimalColumnName);
            mMapMgr.GetColumnName(mapFile, "Help", out mHelpColumnName);
            mMapMgr.GetColumnName(mapFile, "Enum", out mEnumColumnName);
        }

        /// <summary>
        /// Fills the grid from the parameters of the project (offline) or controller.
        /// </summary>
        private void loadParameters(FunctionMode mode)
        {
            string name0, name1, name2, deviceKey;
            getDeviceInfoBasedOnMode(mode, out name0, out name1, out name2, out deviceKey);
            loadViewModel(deviceKey, name0, name2, mode);
        }

        /// <summary>
        /// AK-CC25 shows the OEM set selector over the value column.
        /// </summary>
        private void setDataGridTemplate(string name0)
        {
            dgcolValue.HeaderTemplate = (DataTemplate)Resources[name0.ToUpper() == "AK-CC25" ? "OEMHeaderTemplate" : "DefaultHeaderTemplate"];
        }

        /// <summary>
        /// Editable rows start white, rows with a pending edit in the edit colour.
        /// </summary>
        private void loadDefaultStyleToGridRows()
        {
            foreach (ParameterModel parameterModel in mViewmodel.mListParameters)
            {
                bool isPending = parameterModel.Key != null && mWriteParameterCollection != null && mWriteParameterCollection.ContainsKey(parameterModel.Key.Trim());
                setValueUIColor(parameterModel.Datatype, parameterModel, isPending ? "#FFFBD8CA" : "#FFFFFF");
            }
        }

        #endregion

        #region Search

        private void clearParameterSearchedState()
        {
            foreach (IParameter parameter in mParameterCollection.Values.ToList())
            {
                parameter.ContainsSearchKeywords = false;
            }
            foreach (models.RPCAlarmModel alarm in RPCAllAlarmList)
            {
                alarm.IsContainsSerachKeywords = false;
            }
        }

        /// <summary>
        /// A search still applied is undone, so the whole list is back before the operation.
        /// </summary>
        private void resetSearchUI()
        {
            if (btnSearchParameters.Tag.ToString() != "search")
            {
                resetSearchState();
            }
        }

        /// <summary>
        /// Shows the resource text of the key, or the text itself when it is no key.
        /// </summary>
        private void showMessageBox(string message)
        {
            string text = mResourceMgr.GetString(message, mCultureKey) ?? message;
            MessageBoxDisplay.Show(text, "KoolProg", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion
    }
}
