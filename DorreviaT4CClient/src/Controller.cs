/*
 * Relays calls between UI views and the device manager that the constructor creates. Most public
 * methods first preset any out values to a default and check their string inputs. They then
 * forward the call and return the manager's status unchanged, so a skipped call shows up only as
 * that default. The manager is also given this object as its callback target: progress, status and
 * read/write notifications come back here and go to whichever view was stored most recently in
 * mView. Discovery and auto-connect notifications go to two separate listeners, and each listener
 * is replaced and called under its own lock. Init is the only place that hands this controller to
 * the manager through SetController, and it does so only when the manager's Init returns 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;

using Dorrevia.Framework;
using Dorrevia.Core;
using System.Windows.Forms;
using System.Reflection;
using Dorrevia.T4CClient;
using System.Windows;
using Dorrevia.Utility;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    /************************************************************************/
    /* Class            : Controller                                        */
    /* Description      : Manage communication between media and view       */
    /************************************************************************/
    [ExcludeFromCodeCoverage]
    class Controller : IController, IDiscoveryStatus, IModbusSetting
    {
        #region private Variables

        /// <summary>
        /// The one device manager that every call is forwarded to. It is readonly and assigned once
        /// in the constructor, so every view that shares this controller works against the same
        /// manager state.
        /// </summary>
        readonly IDeviceMgr mDeviceMgr = null;
        /// <summary>
        /// View that receives progress, status and parameter-update callbacks. Engine start,
        /// instant write, heartbeat and the firmware writes each overwrite it, so callbacks reach
        /// the view passed to the latest of those calls. The firmware helpers also cast it to
        /// IFirmwareView when their queued work runs.
        /// </summary>
        private IView mView = null;
        /// <summary>
        /// Listener for discovery and port-status events. It stays null until StartDiscoveryEngine
        /// or SetDiscoveryStatus assigns one, and while it is null those events are dropped.
        /// </summary>
        private IDiscoveryStatus mDiscoveryStatus = null;
        /// <summary>
        /// Guards both the assignment of mDiscoveryStatus and every call made through it, so the
        /// listener cannot be replaced partway through a notification.
        /// </summary>
        private readonly Object mDiscoveryStatusLock = new Object();
        /// <summary>
        /// Listener for auto-connect port detection results, set by StartAutoConnectEngine. While
        /// it is null, detection results are discarded.
        /// </summary>
        private IPortDetectStatus mAutoPortDetectStatus = null;
        /// <summary>
        /// A lock separate from mDiscoveryStatusLock, so discovery notifications and auto-connect
        /// notifications do not contend for the same lock.
        /// </summary>
        private readonly Object mAutoPortDetectStatusLock = new Object();
        #endregion private Variables

        #region constructor

        /// <summary>
        /// constructor to Controller Class 
        /// </summary>
        public Controller()
        {

            // Construction only builds the manager; starting it is left to Init.
            mDeviceMgr = CreateDeviceMgr();

        }

        /// <summary>
        /// function to Create   Device Manager
        /// </summary>
        private IDeviceMgr CreateDeviceMgr()
        {
            // Always returns a new concrete DeviceMgr, so each Controller owns a manager instance
            // of its own.
            return new DeviceMgr();
        }
        #endregion constructor

        #region public Functions

        /// <summary>
        /// function to initiate low level library
        /// </summary>
        public int Init()
        {
            // -105 is returned unchanged when there is no manager; otherwise the manager's Init
            // status replaces it.
            int nStatus = -105;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.Init();
                // The user is set to "User" after every Init attempt, whatever status Init
                // returned.
                mDeviceMgr.SetUser("User");
                // Only a status of 1 registers this controller with the manager. For example, an
                // Init result of 0 skips SetController and 0 is still returned to the caller.
                if (nStatus == 1)
                {
                    mDeviceMgr.SetController(this);
                }
            }
            return nStatus;
        }

        /// <summary>
        /// function to stop low level library.
        /// </summary>
        public int UnInit()
        {
            // -106 is the result when there is no manager; otherwise UnInit's own status is passed
            // back.
            int nStatus = -106;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.UnInit();
            }

            return nStatus;
        }

        /// <summary>
        /// function to read Default Language from User Settings
        /// </summary>
        public int GetDefaultLanguage(out string Language)
        {
            int nStatus = 0;
            // Without a manager the caller gets status 0 and a null language; the manager's out
            // value overwrites the null otherwise.
            Language = null;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetDefaultLanguage(out Language);
            }

            return nStatus;
        }

        /// <summary>
        /// function to read Supported Languages from Setting File
        /// </summary>
        public int GetSupportedLanguages(out List<System.Globalization.CultureInfo> SupportedLanguages)
        {
            int nStatus = 0;
            // Starts as an empty list so the caller never sees null when the manager is absent. A
            // manager call replaces this list with its own out value, which may be a different
            // object.
            SupportedLanguages = new List<System.Globalization.CultureInfo>();

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetSupportedLanguages(out SupportedLanguages);
            }

            return nStatus;
        }

        /// <summary>
        /// function to read Default Location from User Settings
        /// </summary>
        public int GetDefaultLocation(out string DefaultLocation)
        {
            int nStatus = 0;
            // The default here is an empty string, not null, unlike GetDefaultLanguage.
            DefaultLocation = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetDefaultLocation(out DefaultLocation);
            }

            return nStatus;
        }

        /// <summary>
        /// function to get save As File Location
        /// </summary>
        public int GetSaveASLocation(out string SaveASLocation)
        {
            int nStatus = 0;
            // Same fallback as GetDefaultLocation: an empty string and status 0 when no manager
            // exists.
            SaveASLocation = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetSaveASLocation(out SaveASLocation);
            }

            return nStatus;
        }

        /// <summary>
        /// function to get Open File Location
        /// </summary>
        public int GetOpenFileLocation(out string OpenFileLocation)
        {
            int nStatus = 0;
            // An empty string with status 0 unless the manager supplies a location.
            OpenFileLocation = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetOpenFileLocation(out OpenFileLocation);
            }

            return nStatus;
        }

        /// <summary>
        /// function to get Open CDF File Location
        /// </summary>
        public int GetOpenCDFLocation(out string OpenCDFLocation)
        {
            int nStatus = 0;
            // An empty string with status 0 unless the manager supplies a location.
            OpenCDFLocation = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetOpenCDFLocation(out OpenCDFLocation);
            }

            return nStatus;
        }

        /// <summary>
        /// FilePath reaches the manager without any check; -322 is returned only when there is no
        /// manager.
        /// </summary>
        public int CreateSettingsFile(string FilePath)
        {
            int nStatus = -322;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.CreateSettingsFile(FilePath);
            }

            return nStatus;
        }

        /// <summary>
        /// -323 without a manager; otherwise the manager's result for FilePath is returned.
        /// </summary>
        public int IsValidSettingsFile(string FilePath)
        {
            int nStatus = -323;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.IsValidSettingsFile(FilePath);
            }

            return nStatus;
        }

        /// <summary>
        /// Both entry-status outputs start as empty strings and -323 is the fallback, matching
        /// IsValidSettingsFile. The path and the two names go to the manager unchecked.
        /// </summary>
        public int IsFirstTimeEntry(string FilePath, string SettingsName, string GroupName, out string EntryStatus, out string ModbusEntryStatus)
        {
            int nStatus = -323;
            EntryStatus = string.Empty;
            ModbusEntryStatus = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.IsFirstTimeEntry(FilePath, SettingsName, GroupName, out EntryStatus, out ModbusEntryStatus);
            }

            return nStatus;
        }

        public string GetUser()
        {
            // Null is returned when there is no manager.
            string UserType = null;

            if (mDeviceMgr != null)
            {
                UserType = mDeviceMgr.GetUser();
            }

            return UserType;
        }

        /// <summary>
        /// function to Set Default Language to User Settings
        /// </summary>
        public int SetDefaultLanguage(String Language)
        {
            int nStatus = 0;

            // A null Language is skipped and reported as status 0, the same value returned when
            // there is no manager. An empty string is still forwarded.
            if (mDeviceMgr != null && Language != null)
            {
                nStatus = mDeviceMgr.SetDefaultLanguage(Language);
            }

            return nStatus;
        }

        /// <summary>
        /// function to get SW Update status from User Settings
        /// </summary>
        public int GetSWUpdateStatus(out string UpdateStatus)
        {
            int nStatus = 0;
            // Null, not an empty string, is the default for the update status.
            UpdateStatus = null;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetSWUpdateStatus(out UpdateStatus);
            }

            return nStatus;
        }

        /// <summary>
        /// function to get Help file path
        /// </summary>
        public int GetGeneralHelpFilepath(out string Filepath)
        {
            int nStatus = 0;
            // Filepath stays empty with status 0 unless the manager fills it.
            Filepath = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetGeneralHelpFilepath(out Filepath);
            }


            return nStatus;
        }

        /// <summary>
        /// CurrentCulture is forwarded even when null; only a missing manager makes this return 0
        /// without a call.
        /// </summary>
        public int SetCurrentCulture(System.Globalization.CultureInfo CurrentCulture)
        {
            int nStatus = 0;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.SetCurrentCulture(CurrentCulture);
            }

            return nStatus;
        }

        public int GetLanguageCulture(string Language, out System.Globalization.CultureInfo CurrentCulture)
        {
            int nStatus = 0;
            CurrentCulture = null;

            // A null or an empty Language skips the lookup. For example, GetLanguageCulture("",
            // out c) returns 0 with c left null.
            if ((mDeviceMgr != null) && !string.IsNullOrEmpty(Language))
            {
                nStatus = mDeviceMgr.GetLanguageCulture(Language, out CurrentCulture);
            }

            return nStatus;
        }

        public int GetProductsList(out Dictionary<string, string[]> Products)
        {
            int nStatus = 0;
            // Products starts empty so callers can enumerate it even when nothing is fetched. The
            // manager's GetProductList replaces it otherwise.
            Products = new Dictionary<string, string[]>();

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetProductList(out Products);
            }

            return nStatus;
        }

        /// <summary>
        /// get destination index
        /// </summary>
        public int GetDestinationIndex(string name0, string name1, string destinationIndex, out string destinationName, out string filePath)
        {
            int nStatus = 0;
            destinationName = string.Empty;
            filePath = string.Empty;

            // All three strings must be non-empty. If any is missing, the call is skipped and both
            // outputs stay empty with status 0. This path calls the manager without a null check
            // on it.
            if (!string.IsNullOrEmpty(name0) && !string.IsNullOrEmpty(name1) && !string.IsNullOrEmpty(destinationIndex))
            {
                nStatus = mDeviceMgr.GetDestinationIndex(name0, name1, destinationIndex, out destinationName, out filePath);
            }
            return nStatus;
        }

        /// <summary>
        /// function to get recent project list
        /// </summary>
        public int GetRecentProjectList(out Dictionary<string, string> projectList, out int maxProjectList)
        {
            // Forwarded with no checks; both outputs come only from the manager.
            return mDeviceMgr.GetRecentProjectsList(out projectList, out maxProjectList);
        }
        /// <summary>
        /// function to Update recent project list
        /// </summary>
        public int UpdateRecentProjectList(string projectPath, string projectName, out Dictionary<string, string> projectList)
        {
            int nStatus = 0;
            // projectList is null, not empty, when projectPath or projectName is null or empty, so
            // callers must check it before use.
            projectList = null;

            if (!string.IsNullOrEmpty(projectPath) && !string.IsNullOrEmpty(projectName))
            {
                nStatus = mDeviceMgr.UpdateRecentProjectsList(projectPath, projectName, out projectList);
            }

            return nStatus;
        }

        /// <summary>
        /// function to Get Favourite File List
        /// </summary>
        public int GetFavouriteFileList(out ObservableCollection<FavouriteFileInfo> projectList)
        {
            // Forwarded directly with no argument or manager checks.
            return mDeviceMgr.GetFavouriteFileList(out projectList);
        }

        /// <summary>
        /// function to Set Favourite File List
        /// </summary>
        public int SetFavouriteFileList(string projectName, string projectPath, string controllerType, out ObservableCollection<FavouriteFileInfo> projectList)
        {
            // Forwarded directly; the three strings are not validated here.
            return mDeviceMgr.SetFavouriteFileList(projectName, projectPath, controllerType, out projectList);
        }

        /// <summary>
        /// CreateNewConfiguration with given parameters
        /// </summary>
        public int CreateNewConfiguration(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string ConfigName, ref Dictionary<string, IParameter> ParameterCollection, out string ConfigFilePath, string Description,Dictionary<string,string> ProductSpecificInfo)
        {
            int nStatus = 0;
            ConfigFilePath = string.Empty;
            // Name0, Name1, Name2, Name5 and ConfigName are required. Name3, Name4, Description
            // and ProductSpecificInfo pass through even when empty or null. When the call is
            // skipped, ParameterCollection is left as passed and ConfigFilePath stays empty with
            // status 0.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(ConfigName) && !string.IsNullOrEmpty(Name5))
            {
                nStatus = mDeviceMgr.CreateNewConfiguration(Name0, Name1, Name2, Name3, Name4, Name5, ConfigName, ref ParameterCollection, out ConfigFilePath, Description, ProductSpecificInfo);
            }

            return nStatus;
        }
        /// <summary>
        /// function to Get ProductConfig from Device Manager
        /// </summary>
        public IProductConfig GetproductConfig()
        {
            // Null when there is no manager; otherwise whatever GetIProductConfig returns.
            IProductConfig nIprdConfig = null;

            if (mDeviceMgr != null)
            {
                nIprdConfig = mDeviceMgr.GetIProductConfig();
            }

            return nIprdConfig;
        }
        /// <summary>
        /// Returns the result of GetIMAPMgr, or null when there is no manager.
        /// </summary>
        public IMAPMgr GetMapMgr()
        {
            IMAPMgr nIMapMgr = null;

            if (mDeviceMgr != null)
            {
                nIMapMgr = mDeviceMgr.GetIMAPMgr();
            }

            return nIMapMgr;
        }


        /// <summary>
        /// function to Get enum names from model file
        /// </summary>
        public int GetEnumNames(string deviceKey, string enumValue, out string[] enums)
        {
            int nStatus = 0;
            // enums starts as a zero-length array. Only deviceKey is checked, so a null or empty
            // enumValue is still forwarded.
            enums = new string[0];

            if (!string.IsNullOrEmpty(deviceKey) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetEnumNames(deviceKey, enumValue, out enums);
            }

            return nStatus;
        }

        /// <summary>
        /// function to Get Setting file values
        /// </summary>
        public int GetSettingsValues(out Dictionary<string, string> settingsValue, bool IsModbusSetting, string Name0)
        {
            int nStatus = 0;
            // The IsModbusSetting flag and Name0 reach the manager unchanged. settingsValue is an
            // empty dictionary when no call is made.
            settingsValue = new Dictionary<string, string>();

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetSettingsValues(out settingsValue, IsModbusSetting, Name0);
            }

            return nStatus;
        }

        public int AddtoFavouritesGroup(string groupName, string parameterName, string configFilePath, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // -13 is returned when any of the three strings is null or empty; ParameterCollection
            // itself is not checked. The manager is called without a null check.
            int nStatus = -13;

            if (!string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(parameterName) && !string.IsNullOrEmpty(configFilePath))
            {
                nStatus = mDeviceMgr.AddtoFavouritesGroup(groupName, parameterName, configFilePath, ref ParameterCollection);
            }

            return nStatus;
        }

        public int RemovefromFavouritesGroup(string groupName, string parameterName, string configFilePath, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Same checks and -13 fallback as AddtoFavouritesGroup.
            int nStatus = -13;

            if (!string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(parameterName) && !string.IsNullOrEmpty(configFilePath))
            {
                nStatus = mDeviceMgr.RemovefromFavouritesGroup(groupName, parameterName, configFilePath, ref ParameterCollection);
            }

            return nStatus;
        }


        public int GetEnumName(string deviceKey, string enumValue, int Value, out string enumName)
        {
            int nStatus = 0;
            // enumName stays empty with status 0 when deviceKey is missing; enumValue and Value
            // are passed through unchecked.
            enumName = string.Empty;

            if (!string.IsNullOrEmpty(deviceKey) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetEnumName(deviceKey, enumValue, Value, out enumName);
            }

            return nStatus;
        }

        public int GetEnumValue(string DeviceKey, string EnumNames, string EnumName, out int EnumValue)
        {
            int nStatus = 0;
            // EnumValue defaults to -1 rather than 0, so a lookup skipped for an empty DeviceKey
            // differs from an enum whose value is 0. EnumNames and EnumName are not checked.
            EnumValue = -1;

            if (!string.IsNullOrEmpty(DeviceKey) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetEnumValue(DeviceKey, EnumNames, EnumName, out EnumValue);
            }
            return nStatus;
        }


        public int OpenConfiguration(string projectName, ref string name0, ref string name1, ref string name2, ref string name3, ref string name4, ref string name5, ref Dictionary<string, IParameter> parameterCollection, out string Description)
        {
            int nStatus = 0;
            Description = string.Empty;
            // When projectName is null or empty, the six ref names and parameterCollection come
            // back exactly as passed, Description is empty and the status is 0. Otherwise the
            // manager may overwrite all of them from the opened configuration.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(projectName))
            {
                nStatus = mDeviceMgr.OpenConfigurtion(projectName, ref name0, ref name1, ref name2, ref name3, ref name4, ref name5, ref parameterCollection, out Description);
            }

            return nStatus;
        }

        /// <summary>
        /// function to Save Parameter Value and Record status based on parameter Name and parameter Value
        /// </summary>
        public int Save(string ParameterName, string ParameterValue, string MinVal, string MaxVal, string DataType, string ConfigFilePath)
        {
            int nStatus = 0;

            // ParameterName, ParameterValue and ConfigFilePath must be non-empty, while MinVal,
            // MaxVal and DataType may be empty. An empty value therefore returns 0 without
            // reaching the manager's AutoSave.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(ParameterName) && !string.IsNullOrEmpty(ParameterValue) && !string.IsNullOrEmpty(ConfigFilePath))
            {
                nStatus = mDeviceMgr.AutoSave(ParameterName, ParameterValue, MinVal, MaxVal, DataType, ConfigFilePath);
            }
            return nStatus;
        }

        /// <summary>
        /// Get the description for the status
        /// </summary>
        public string GetErrorDescription(int ErrorNumber)
        {
            // An empty string is the description when there is no manager.
            string ErrorDescription = string.Empty;
            if (mDeviceMgr != null)
            {
                ErrorDescription = mDeviceMgr.GetStatusDescription(ErrorNumber);
            }

            return ErrorDescription;
        }

        #endregion public Functions

        #region Implementation of IProgress

        /// <summary>
        /// Only records the firmware view, cast to IView, as the callback target. None of the port,
        /// file or product arguments are used, nothing reaches the manager, and the result is
        /// always 0. objIFirmwareView must also implement IView or the cast throws
        /// InvalidCastException. A null view leaves the previous mView in place.
        /// </summary>
        public int NewFirmwareDownload(string ComPort, string DeviceID, string FilePath, string Name0, string Name1, string Name2, string CommName, string ProtocolName, int NoOfController, IFirmwareView objIFirmwareView)
        {
            int nStatus = 0;
            if (objIFirmwareView != null)
            {
                mView = (IView)objIFirmwareView;
            }

            return nStatus;
        }

        public void UpdateFWDownloadStatus(string msg)
        {
            // Queued onto the WPF UI dispatcher at Background priority, so this method returns at
            // once and the update runs later. mView is read and cast to IFirmwareView when the
            // delegate runs, not when this method is called.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((IFirmwareView)mView).UpdateFWDownloadProgress(msg)));
        }

        public void UpdateProgressBar(string msg)
        {
            // Same dispatch pattern as UpdateFWDownloadStatus: msg is captured now, while the view
            // is resolved when the queued action executes.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((IFirmwareView)mView).UpdateProgressBar(msg)));

        }

        /// <summary>
        /// Unlike the firmware updates, this calls the view directly on the calling thread with no
        /// dispatching. With no registered view, the progress is dropped.
        /// </summary>
        public void UpdateProgress(int TotalWork, int Progress, string Message, string Operation)
        {
            if (mView != null)
            {
                mView.UpdateProgress(TotalWork, Progress, Message, Operation);
            }
        }

        /// <summary>
        /// Status updates go straight to the current view, or are dropped when no view is stored.
        /// </summary>
        public void UpdateStatus(int EngineStatus, int Status, string Message, DateTime Now)
        {
            if (mView != null)
            {
                mView.UpdateStatus(EngineStatus, Status, Message, Now);
            }
        }

        /// <summary>
        /// Forwards the end-of-reading flag to the current view, if one is stored.
        /// </summary>
        public void UpdateTheEndOfReadingStatus(bool value)
        {
            if (mView != null)
            {
                mView.UpdateTheEndOfReadingStatus(value);
            }
        }
        #endregion Implementation of IProgress

        #region  Implementaion of Iview

        /// <summary>
        /// Overload without a baud rate. DeviceKey is empty with status 0 when there is no manager;
        /// the names and port are not validated.
        /// </summary>
        public int ConnectDevice(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, string PortNumber, out string DeviceKey)
        {
            int nStatus = 0;
            DeviceKey = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.ConnectDevice(Name0, Name1, Name2, Name3, Name4, Name5, PortNumber, out DeviceKey);
            }

            return nStatus;
        }

        /// <summary>
        /// Same as the other ConnectDevice overload, with BaudRate also passed to the manager.
        /// </summary>
        public int ConnectDevice(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, int BaudRate, string PortNumber, out string DeviceKey)
        {
            int nStatus = 0;
            DeviceKey = string.Empty;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.ConnectDevice(Name0, Name1, Name2, Name3, Name4, Name5, BaudRate, PortNumber, out DeviceKey);
            }

            return nStatus;
        }

        public int StartReadWriteEngine(string DeviceKey, int ReadInterval, IView UserControl, bool Log)
        {

            int nStatus = 0;

            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                // The view is stored before the engine starts, so any callback the engine makes
                // afterwards finds it. The manager receives this controller rather than
                // UserControl, so engine callbacks pass through the forwarding methods here. An
                // empty DeviceKey leaves mView unchanged.
                mView = UserControl;
                nStatus = mDeviceMgr.StartReadWriteEngine(DeviceKey, ReadInterval, this, Log);
            }
            return nStatus;
        }

        /// <summary>
        /// Function to tell the library whether the charts are opened or not.
        /// </summary>
        public void setChartIsOpenStatus(string DeviceKey, Boolean value)
        {
            // Does nothing when DeviceKey is null or empty.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                mDeviceMgr.setChartIsOpenStatus(DeviceKey, value);
            }
        }


        public int WriteInstData(string DeviceKey, IView UserControl)
        {
            int nStatus = 0;
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                // Same ordering as StartReadWriteEngine: the view is stored first and this
                // controller is passed as the callback target.
                mView = UserControl;
                nStatus = mDeviceMgr.WriteInstData(DeviceKey, this);
            }

            return nStatus;
        }

        public int WriteInstData(string DeviceKey, IParameter IPARAMETER)
        {
            int nStatus = 0;
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                // Writes a single parameter; unlike the IView overload, mView is not changed.
                nStatus = mDeviceMgr.WriteInstData(DeviceKey, IPARAMETER);
            }

            return nStatus;
        }

        public int AutoReadParameterCollection(string DeviceKey, ref Dictionary<string, IParameter> ReadparameterCollection)
        {
            int nStatus = 0;
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                // ReadparameterCollection is returned as passed when DeviceKey is empty.
                nStatus = mDeviceMgr.AutoReadParameterCollection(DeviceKey, ref ReadparameterCollection);
            }

            return nStatus;
        }

        public int closeDevice(string DeviceID)
        {
            int nStatus = 0;
            if (mDeviceMgr != null)
            {
                // DeviceID is passed to the manager's CloseDevice unchecked.
                nStatus = mDeviceMgr.CloseDevice(DeviceID);
            }

            return nStatus;
        }

        public int CheckLicense(string LicenseKey, string InstalledData)
        {
            int nStatus = 0;
            // InstalledData may be empty; only an empty LicenseKey skips the check and returns 0.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(LicenseKey))
            {
                nStatus = mDeviceMgr.CheckLicense(LicenseKey, InstalledData);
            }

            return nStatus;
        }
        public void setAddReadParameterCompletionStatus(string DeviceKey, Boolean setValue)
        {
            // Does nothing when DeviceKey is null or empty.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                mDeviceMgr.setAddReadParameterCompletionStatus(DeviceKey, setValue);
            }
        }

        public void controllerConnectionWhenGraphOpenedStatus(string DeviceKey, Boolean setValue)
        {
            // Does nothing when DeviceKey is null or empty.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                mDeviceMgr.controllerConnectionWhenGraphOpenedStatus(DeviceKey, setValue);
            }
        }
        public int GetProductFeatures(string Name0, string TagName, string AttributeName, string Value, out string AttributeValue)
        {
            int nStatus = 0;
            AttributeValue = string.Empty;

            // All four strings must be non-empty; otherwise AttributeValue stays empty with status
            // 0.
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(TagName) && !string.IsNullOrEmpty(AttributeName) && !string.IsNullOrEmpty(Value) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetProductFeatures(Name0, TagName, AttributeName, Value, out AttributeValue);
            }

            return nStatus;
        }

        public int ShowTimer(bool flag)
        {
            int nStatus = 0;

            // The method returns 0 before the timer update has run, because the update is only
            // queued on the UI dispatcher. flag is captured at call time.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((IFirmwareView)mView).UpdateTimer(flag)));

            return nStatus;
        }

        public void StartProgressBar()
        {
            // Queued on the UI dispatcher; the current view must implement IFirmwareView when the
            // action runs.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((IFirmwareView)mView).StartProgressBar()));
        }

        public void StopProgressBar()
        {
            // Same dispatch pattern as StartProgressBar.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((IFirmwareView)mView).StopProgressBar()));

        }
        public void ShowCounter(int count)
        {
            // count is captured now and shown when the queued action runs on the UI thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => ((IFirmwareView)mView).ShowCounter(count)));
        }

        public void ReadParameterUpdated(int Status, string ParameterKey, string Message, DateTime Now)
        {

            // Read results are forwarded on the caller's thread to whichever view was stored last.
            if (mView != null)
            {
                mView.ReadParameterUpdated(Status, ParameterKey, Message, Now);
            }
        }

        public void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, DateTime Now)
        {

            // Write results, including the written value, go to the current view, or are dropped
            // when no view is set.
            if (mView != null)
            {
                mView.WriteParameterUpdated(Status, ParameterKey, ParameterValue, Message, Now);
            }
        }

        public int GetParameterList(string DeviceKey, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Forwarded with no checks; the manager may replace or fill ParameterCollection
            // through the ref.
            int nStatus = mDeviceMgr.GetParameterList(DeviceKey, ref ParameterCollection);
            return nStatus;
        }

        public int SetParameterList(string DeviceKey, ref Dictionary<string, IParameter> ParameterCollection)
        {
            // Forwarded with no checks on DeviceKey or the collection.
            int nStatus = mDeviceMgr.SetParameterList(DeviceKey, ref ParameterCollection);
            return nStatus;
        }

        public int GetPVNumber(string Name1, string Name2, out string AttributeValue)
        {
            // Passed straight to the manager; AttributeValue comes only from it.
            return mDeviceMgr.GetPVNumber(Name1, Name2, out AttributeValue);
        }

        public int AddReadParameter(string DeviceKey, string ParameterKey)
        {
            // Direct forward; DeviceKey and ParameterKey are not validated at this level.
            return mDeviceMgr.AddReadParameter(DeviceKey, ParameterKey);
        }

        public int RemoveReadParameter(string DeviceKey, string ParameterKey)
        {
            // Direct forward with no validation.
            return mDeviceMgr.RemoveReadParameter(DeviceKey, ParameterKey);
        }

        public int AddWriteParameter(string DeviceKey, string ParameterKey, float ParameterValue)
        {
            // Direct forward; the float value is not range-checked here.
            return mDeviceMgr.AddWriteParameter(DeviceKey, ParameterKey, ParameterValue);
        }

        public int RemoveWriteParameter(string DeviceKey, string ParameterKey)
        {
            // Direct forward with no validation.
            return mDeviceMgr.RemoveWriteParameter(DeviceKey, ParameterKey);
        }

        public int StopReadWriteEngine(string DeviceKey)
        {
            // Direct forward; the stored view is not cleared when the engine stops.
            return mDeviceMgr.StopReadWriteEngine(DeviceKey);
        }


        public bool IsDeviceDictionaryisNULL()
        {
            // The result comes entirely from the manager.
            return mDeviceMgr.IsDeviceDictionaryisNULL();
        }

        public int DisableParameterProgramming(string DeviceKey)
        {
            // Direct forward with no validation.
            return mDeviceMgr.DisableParameterProgramming(DeviceKey);
        }

        public int EnableParameterProgramming(string DeviceKey)
        {
            // Direct forward with no validation.
            return mDeviceMgr.EnableParameterProgramming(DeviceKey);
        }

        public int GetVCPPorts(out string[] PortNumber)
        {
            // PortNumber is filled only by the manager.
            return mDeviceMgr.GetVCPPorts(out PortNumber);
        }

        public int GetUSBPorts(out string[] PortNumber)
        {
            // PortNumber is filled only by the manager.
            return mDeviceMgr.GetUSBPorts(out PortNumber);
        }

        public int GetAvailableVCPPorts(ref string[] ComPortList, ref int NumberofPort)
        {
            // Both ref values may be replaced by the manager.
            return mDeviceMgr.GetAvailableVCPPorts(ref ComPortList, ref NumberofPort);
        }

        /// <summary>
        /// The device manager has no ERC information query (nothing calls this either): it
        /// reports failure with no response.
        /// </summary>
        public int GetERCInformation(string CommName, string ProtocolName, string PortNumber, out ResponseInfo objResponse, out string CommId)
        {
            objResponse = null;
            CommId = string.Empty;
            return 0;
        }

        public int GetTempratureUnit(out string TempratureUnit)
        {
            // The temperature unit comes only from the manager.
            return mDeviceMgr.GetTempratureUnit(out TempratureUnit);
        }

        public int SetTempratureUnit(string TemparatureUnit)
        {
            // The unit string is passed through unchecked.
            return mDeviceMgr.SetTempratureUnit(TemparatureUnit);
        }


        public bool IsReadWriteEngineRunning(string DeviceKey)
        {
            // The running state is taken from the manager for the given key.
            return mDeviceMgr.IsReadWriteEngineRunning(DeviceKey);
        }

        public bool ClearDeviceDictionary()
        {
            // The result comes directly from the manager.
            return mDeviceMgr.ClearDeviceDictionary();
        }
        #endregion Implementaion of Iview

        #region Implementation of IDiscoveryStatus

        public void UpdateAutoConnectPortDetectionStatus(string Status, int Result)
        {
            // Takes the auto-detect lock so StartAutoConnectEngine cannot swap the listener while
            // this runs. With a null listener, the result is discarded. The listener's method is
            // named UpdateAutoConnectPortDetectStatus.
            lock (mAutoPortDetectStatusLock)
            {
                if (mAutoPortDetectStatus != null)
                {
                    mAutoPortDetectStatus.UpdateAutoConnectPortDetectStatus(Status, Result);
                }
            }
        }

        public void UpdateDiscoveryStatus(int EngineStatus, int Status, string Message,
            string[] Name0, string[] Name1, string[] Name2, string[] Name3, string[] Name4, string[] Name5,
            string[] CommName, string[] ProtocolName, string[] PortNumber, string[] DeviceKey)

        {
            // The listener runs while mDiscoveryStatusLock is held, so a concurrent
            // SetDiscoveryStatus or StartDiscoveryEngine waits until it returns. All thirteen
            // arguments are passed through unchanged.
            lock (mDiscoveryStatusLock)
            {
                if (mDiscoveryStatus != null)
                {
                    mDiscoveryStatus.UpdateDiscoveryStatus(EngineStatus, Status, Message, Name0, Name1, Name2, Name3, Name4, Name5, CommName, ProtocolName, PortNumber, DeviceKey);
                }
            }
        }

        public void UpdatePortStatus(string Status)
        {
            // Shares the lock and the listener with UpdateDiscoveryStatus, so port and discovery
            // updates reach the same listener in turn.
            lock (mDiscoveryStatusLock)
            {
                if (mDiscoveryStatus != null)
                {
                    mDiscoveryStatus.UpdatePortStatus(Status);
                }
            }
        }
        #endregion Implementation of IDiscoveryStatus

        /// <summary>
        /// Function used to set the Discovery Status interface.
        /// The status is used to update massages by the Discovery Engine.
        /// </summary>
        public void SetDiscoveryStatus(IDiscoveryStatus IDISCOVERYSTATUS)
        {
            // Swaps the listener under the lock, so an in-progress notification finishes with the
            // old listener first.
            lock (mDiscoveryStatusLock)
            {
                mDiscoveryStatus = IDISCOVERYSTATUS;
            }
        }

        /// <summary>
        /// Function used to Start the Discovery Engine   
        /// </summary>
        public int StartDiscoveryEngine(IDiscoveryStatus IDISCOVERYSTATUS)
        {
            // The listener is installed before the engine starts, so no discovery event arrives
            // while it is still unset.
            lock (mDiscoveryStatusLock)
            {
                mDiscoveryStatus = IDISCOVERYSTATUS;
            }

            // The manager receives this controller rather than the listener, so events flow
            // through UpdateDiscoveryStatus and UpdatePortStatus. The manager's outcome is not
            // inspected, and the method always returns 1.
            mDeviceMgr.StartDiscoveryEngine(this);
            return 1;
        }

        /// <summary>
        /// Function to get Product Help Description
        /// </summary>
        public int GetProductHelpDescription(string Name0, string Name1, string Name2, out string Description)
        {
            // The three names are passed through unchecked.
            return mDeviceMgr.GetProductHelpDescription(Name0, Name1, Name2, out Description);
        }

        /// <summary>
        /// Function to get Product Help Image
        /// </summary>
        public int GetProductHelpImage(string Name0, string Name1, string Name2, out System.Drawing.Image ProductImage)
        {
            // The image comes only from the manager.
            return mDeviceMgr.GetProductHelpImage(Name0, Name1, Name2, out ProductImage);
        }

        /// <summary>
        /// Function to get Product Help Support Image
        /// </summary>
        public int GetProductHelpSupportImage(string Name0, string Name1, string Name2, out System.Drawing.Image SupportImage)
        {
            // The image comes only from the manager.
            return mDeviceMgr.GetProductHelpSupportImage(Name0, Name1, Name2, out SupportImage);
        }

        /// <summary>
        /// Function to get Product Help Support SubImage
        /// </summary>
        public int GetProductHelpSupportSubImage(string Name0, string Name1, string Name2, out System.Drawing.Image SupportImage)
        {
            // The image comes only from the manager.
            return mDeviceMgr.GetProductHelpSupportSubImage(Name0, Name1, Name2, out SupportImage);
        }

        //Getting wizard image and text
        public int GetWizardImageandText(string Name1, string Name, string ParameterName, string EnumValue, out System.Drawing.Image GeneralImage, out System.Drawing.Image ValueSpecificImage, out string GeneralText, out string ValueSpecificText, string SelectedParameter = null)
        {
            // SelectedParameter defaults to null and is forwarded as given. All four outputs come
            // from the manager.
            return mDeviceMgr.GetWizardImageandText(Name1, Name, ParameterName, EnumValue, out GeneralImage, out ValueSpecificImage, out GeneralText, out ValueSpecificText, SelectedParameter);
        }

        /// <summary>
        /// Functon to get list of Product Names for the given Name0, Name1 and Name.
        /// </summary>
        public int GetProductsNamesList(string Name0, string Name1, string Name, bool IsDefault, out string[] NameValue)
        {
            // IsDefault and the three names are forwarded unchanged.
            return mDeviceMgr.GetProductsNamesList(Name0, Name1, Name, IsDefault, out NameValue);
        }

        /// <summary>
        /// Function to get refresh interval
        /// </summary>
        public int GetRefreshInterval(out string RefreshInterval)
        {
            // The interval is returned as a string exactly as the manager gives it.
            return mDeviceMgr.GetRefreshInterval(out RefreshInterval);
        }

        /// <summary>
        /// Function to save the selected product Info in XML file.
        /// </summary>
        public int SaveProductSpecificInfo(Dictionary<String, String> ProductInfo, string ConfigFilePath)
        {
            // The dictionary and path go to the manager unchecked.
            return mDeviceMgr.SaveProductSpecificInfo(ProductInfo, ConfigFilePath);
        }

        /// <summary>
        /// Function to search the parameters with given keyword.
        /// </summary>
        public int SearchParameters(string DeviceKey, ref Dictionary<string, IParameter> InputParameterCollection, string KeyWord)
        {
            // InputParameterCollection may be replaced through the ref by the search result.
            return mDeviceMgr.SearchParameters(DeviceKey, ref InputParameterCollection, KeyWord);
        }

        /// <summary>
        /// Function to Check whether the Discovery Engine is still running.
        /// </summary>
        public bool IsDiscoveryEngineRunning()
        {
            // The result comes directly from the manager.
            return mDeviceMgr.IsDiscoveryEngineRunning();
        }

        /// <summary>
        /// Function to get the product which User has selected from Configuration File.
        /// </summary>
        public int GetProductSpecificInfo(string ConfigFilePath, out Dictionary<string, string> ProductInfo)
        {
            // ProductInfo comes only from the manager.
            return mDeviceMgr.GetProductSpecificInfo(ConfigFilePath, out ProductInfo);
        }

        /// <summary>
        /// Function to get Unit and Min, Max Values for a selected parameter based on the Unit Setting
        /// </summary>
        public int CheckAndConvertUnitInfo(string UnitSetting, string UnitColumnName, string DefaultValueColumnName, string MinColumnName,
            string MaxColumnName, string ReadOnlyColumnName, string ScaleColumnName, IParameter IPARAMETER, out string Unit, out string DefaultValue,
            out string MinValue, out string MaxValue, out string Value, out string ScaleValue)
        {
            // Seven column names, the unit setting and the parameter go through unchanged; all six
            // outputs are filled by the manager.
            return mDeviceMgr.CheckAndConvertUnitInfo(UnitSetting, UnitColumnName, DefaultValueColumnName, MinColumnName, MaxColumnName, ReadOnlyColumnName,
                ScaleColumnName, IPARAMETER, out Unit, out  DefaultValue, out MinValue, out MaxValue, out Value, out ScaleValue);
        }

        /// <summary>
        /// Function to get Unit and Min, Max Values for a selected parameter based on the Unit Setting
        /// </summary>
        public int CheckAndConvertUnitInfo(string UnitSetting, string UnitColumnName, string UnitUniqueId, string DefaultValueColumnName, string MinColumnName,
           string MaxColumnName, string ReadOnlyColumnName, string ScaleColumnName, IParameter IPARAMETER, out string Unit, out string DefaultValue,
           out string MinValue, out string MaxValue, out string Value, out string ScaleValue)
        {
            // Overload that also passes UnitUniqueId, placed after UnitColumnName; it is otherwise
            // identical to the overload above.
            return mDeviceMgr.CheckAndConvertUnitInfo(UnitSetting, UnitColumnName, UnitUniqueId, DefaultValueColumnName, MinColumnName, MaxColumnName, ReadOnlyColumnName,
                ScaleColumnName, IPARAMETER, out Unit, out  DefaultValue, out MinValue, out MaxValue, out Value, out ScaleValue);
        }

        /// <summary>
        /// Convert given celsius value to fahrenheit value
        /// </summary>
        public void ConvertToF(string UnitSetting, string Unit, float CValue, string DecimalValue, out string FValue)
        {
            // FValue is set by the manager; the method has no status result.
            mDeviceMgr.ConvertToF(UnitSetting, Unit, CValue, DecimalValue, out  FValue);

        }

        /// <summary>
        /// Convert given fahrenheit value to celsius value
        /// </summary>
        public void ConvertToC(string UnitSetting, string Unit, float FValue, string DecimalValue, out string CValue)
        {
            // CValue is set by the manager; the method has no status result.
            mDeviceMgr.ConvertToC(UnitSetting, Unit, FValue, DecimalValue, out  CValue);
        }

        /// <summary>
        /// Function to get unit from model file based on unit setting
        /// </summary>
        public void CheckAndGetUnit(string UnitSetting, string UnitColumnName, IParameter IPARAMETER, out string Unit)
        {
            // Unit is set by the manager from the unit setting and column.
            mDeviceMgr.CheckAndGetUnit(UnitSetting, UnitColumnName, IPARAMETER, out Unit);
        }

        public int GetStatusInfoList(string DeviceKey, out string[] InputList, out string[] OutputList, out string[] AlarmList, out string[] SpecialParameters)
        {
            // All four lists come from the manager.
            return mDeviceMgr.GetStatusInfoList(DeviceKey, out InputList, out OutputList, out AlarmList, out SpecialParameters);
        }

        public int ResolveValue(string DeviceKey, IParameter IPARAMETER, string InputValue, out string OutputValue)
        {
            // OutputValue comes only from the manager.
            return mDeviceMgr.ResolveValue(DeviceKey, IPARAMETER, InputValue, out OutputValue);
        }

        public int GetFavouritesList(string Name0, string Name1, out Dictionary<string, string> FavouriteParameterKeys)
        {
            // The dictionary comes only from the manager.
            return mDeviceMgr.GetFavouritesList(Name0, Name1, out FavouriteParameterKeys);
        }

        public int RemoveFavouriteFile(string projectName, string projectPath, string name1)
        {
            // The three strings are forwarded unchecked.
            return mDeviceMgr.RemoveFavouriteFile(projectName, projectPath, name1);
        }

        public void ResolveAccessLevelEnum(float AccessLevelValue, out string[] AccessLevelNames)
        {
            // AccessLevelNames is set by the manager for the given float.
            mDeviceMgr.ResolveAccessLevelEnum(AccessLevelValue, out AccessLevelNames);
        }

        public int GetLicenseKey(out string LicenseKey)
        {
            // The key comes only from the manager.
            return mDeviceMgr.GetLicenseKey(out LicenseKey);
        }


        public string GetLicenseId()
        {
            // An empty string, not null, is returned when there is no manager.
            string LicenseId = "";
            if (mDeviceMgr != null)
            {
                LicenseId = mDeviceMgr.GetLicenseId();
            }
            return LicenseId;
        }

        public bool UpdateLicense(string LicenseKey)
        {
            // false when there is no manager; the key is forwarded unchecked otherwise.
            bool IsValidLicenseKey = false;
            if (mDeviceMgr != null)
            {
                IsValidLicenseKey = mDeviceMgr.UpdateLicense(LicenseKey);
            }
            return IsValidLicenseKey;
        }


        public int GetExpiryDate(string LicenseKey, string InstalledDate, out string NDays, out string ExpiryDate)
        {
            // Both outputs come from the manager and are returned as strings.
            return mDeviceMgr.GetExpiryDate(LicenseKey, InstalledDate, out NDays, out ExpiryDate);
        }

        public int GetInstalledDate(string InstalledData, out string installedDate)
        {
            // installedDate is filled by the manager from InstalledData.
            return mDeviceMgr.GetInstalledDate(InstalledData, out installedDate);
        }

        public int GetDepedentBitParameterKeys(string DeviceKey, IParameter PARAMETER, out string[] ParameterKeys)
        {
            // The keys are filled by the manager.
            return mDeviceMgr.GetDepedentBitParameterKeys(DeviceKey, PARAMETER, out ParameterKeys);
        }

        public int GetParameterEDRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, ConcurrentDictionary<string, IParameter> WriteParameterCollection, out string[] Rule)
        {
            // WriteParameterCollection is passed as a concurrent dictionary, unchanged.
            return mDeviceMgr.GetParameterEDRule(DeviceKey, ParameterKey, Value, PARAMETER, WriteParameterCollection, out Rule);
        }

        public int GetFolderDlgFilter(ConnectedDeviceInfo Projectinfo, string Devicekey, out string Dialogfilter)
        {
            // Dialogfilter comes only from the manager.
            return mDeviceMgr.GetFolderDlgFilter(Projectinfo, Devicekey, out Dialogfilter);
        }


        public int SaveCollection(ConcurrentDictionary<string, IParameter> WriteParameterCollection, string Operation, string Devicekey)
        {
            // The concurrent collection and operation name are forwarded unchanged.
            return mDeviceMgr.SaveCollection(WriteParameterCollection, Operation, Devicekey);
        }

        public void SetSelectedColumnName(string selectedColumnName, string copyToSelectedOEM, string deviceKey)
        {
            // All three strings are forwarded unchecked.
            mDeviceMgr.SetSelectedColumnName(selectedColumnName, copyToSelectedOEM, deviceKey);
        }

        public int EnumVisibilityEval(string deviceKey, string parameterKey, float value, string rule, ConcurrentDictionary<string, IParameter> writeParameterCollection, out List<string> enumVisibility)
        {
            int nStatus = 0;
            enumVisibility = null;

            // Only a null rule skips evaluation; an empty rule string is still forwarded.
            // parameterKey and writeParameterCollection are not checked. When the call is skipped,
            // enumVisibility is null and the status is 0.
            if (rule != null && !string.IsNullOrEmpty(deviceKey) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.EnumVisibilityEval(deviceKey, parameterKey, value, rule, writeParameterCollection, out enumVisibility);
            }
            return nStatus;
        }

        public int IsProjectCompatibleWithDevice(ConnectedDeviceInfo Projectinfo, ConnectedDeviceInfo Controllerinfo, string Devicekey)
        {
            // Both device infos are forwarded without checks.
            return mDeviceMgr.IsProjectCompatibleWithDevice(Projectinfo, Controllerinfo, Devicekey);
        }

        public int FactoryReset(Dictionary<string, IParameter> mParameterCollection, string Operation, string Devicekey, out Dictionary<string, IParameter> ParametersToFactoryReset)
        {
            // The parameters to reset are produced by the manager.
            return mDeviceMgr.FactoryReset(mParameterCollection, Operation, Devicekey, out ParametersToFactoryReset);
        }

        public ConnectedDeviceInfo GetConnectedDeviceInfo()
        {
            // The manager's object is returned as is, with no null handling.
            ConnectedDeviceInfo DeviceProfile = mDeviceMgr.GetConnectedDeviceInfo();
            return DeviceProfile;
        }

        public void AddParameterToSpecialPollingList(string DeviceKey, string ParameterKey)
        {
            // Direct forward with no return value.
            mDeviceMgr.AddParameterToSpecialPollingList(DeviceKey, ParameterKey);
        }

        public void RemoveParameterFromSpecialPollingList(string DeviceKey, string ParameterKey)
        {
            // Direct forward with no return value.
            mDeviceMgr.RemoveParameterFromSpecialPollingList(DeviceKey, ParameterKey);
        }

        public void emptySpecialPNUBuckets(string DeviceKey)
        {
            // Direct forward; DeviceKey is not validated.
            mDeviceMgr.emptySpecialPNUBuckets(DeviceKey);
        }


        public void emptyReadPNUBuckets(string DeviceKey)
        {
            // Direct forward; DeviceKey is not validated.
            mDeviceMgr.emptyReadPNUBuckets(DeviceKey);
        }

        public int GetDeviceFileModel(string DeviceKey, string DeviceFileName, out string ModelNumber, ref Dictionary<string, float> deviceFileInfo)
        {
            // deviceFileInfo may be filled or replaced through the ref.
            return mDeviceMgr.GetDeviceFileModel(DeviceKey, DeviceFileName, out ModelNumber, ref deviceFileInfo);
        }


        public int GetDeviceSpecificInfoViaUI(string DeviceKey)
        {
            // Direct forward.
            return mDeviceMgr.GetDeviceSpecificInfoViaUI(DeviceKey);
        }

        public int GetNormalPolligParameterListCount(string DeviceKey)
        {
            // The count comes directly from the manager.
            return mDeviceMgr.GetNormalPolligParameterListCount(DeviceKey);
        }

        public int GetSpecialPollingParameterListCount(string DeviceKey)
        {
            // The count comes directly from the manager.
            return mDeviceMgr.GetSpecialPollingParameterListCount(DeviceKey);
        }

        /// <summary>
        /// login a user
        /// </summary>
        public bool AuthenticateUser(string UserName, string Password)
        {
            // false when there is no manager; UserName and Password are forwarded unchecked.
            bool isValidUser = false;

            if (mDeviceMgr != null)
            {
                isValidUser = mDeviceMgr.AuthenticateUser(UserName, Password);
            }

            return isValidUser;
        }

        /// <summary>
        /// Method to update user password
        /// </summary>
        public bool UpdatePassword(string User, string Password)
        {
            // false when there is no manager.
            bool isValidUser = false;

            if (mDeviceMgr != null)
            {
                isValidUser = mDeviceMgr.UpdatePassword(User, Password);
            }

            return isValidUser;
        }

        public void SetUser(string User)
        {
            // Forwarded without a manager null check, unlike most user methods here.
            mDeviceMgr.SetUser(User);
        }


        /// <summary>
        /// Method to get password for user
        /// </summary>
        public string GetPasswordFor(string User)
        {
            // An empty string when there is no manager.
            string Password = "";

            if (mDeviceMgr != null)
            {
                Password = mDeviceMgr.GetPasswordFor(User);
            }

            return Password;
        }

        /// <summary>
        /// Method to get feature list based on login user
        /// </summary>
        public string[] GetFeatureListFor(string User)
        {
            // Null when there is no manager.
            string[] FeatureList = null;

            if (mDeviceMgr != null)
            {
                FeatureList = mDeviceMgr.GetFeatureListFor(User);
            }
            return FeatureList;
        }

        public int SaveConfigurationAsXML(string DeviceKey, Dictionary<string, IParameter> ParameterCollection, string FilePath, Dorrevia.Framework.FunctionMode mMode)
        {
            string SWversion = AssemblyName.GetAssemblyName(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KoolProg.exe")).Version.ToString();
            return mDeviceMgr.SaveConfigurationAsXML(DeviceKey, ParameterCollection, FilePath, SWversion, mMode);
        }


        public int ExportExtensionFiles(string DeviceKey, Dictionary<string, IParameter> ParameterCollection, string DestinationPath)
        {
            int nStatus = 0;
            // DeviceKey and DestinationPath must be non-empty; ParameterCollection is passed even
            // if null.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey) && !string.IsNullOrEmpty(DestinationPath))
            {
                nStatus = mDeviceMgr.ExportExtensionFiles(DeviceKey, ParameterCollection, DestinationPath);
            }

            return nStatus;
        }

        /// <summary>
        /// StartAutoConnectEngine
        /// </summary>
        public int StartAutoConnectEngine(IPortDetectStatus IPortDetectStatus)
        {
            // The detection listener is set under its lock before the engine starts, so early
            // results reach it.
            lock (mAutoPortDetectStatusLock)
            {
                mAutoPortDetectStatus = IPortDetectStatus;
            }

            // The manager receives this controller, so results come back through
            // UpdateAutoConnectPortDetectionStatus. The return value is always 1.
            mDeviceMgr.StartAutoConnectEngine(this);
            return 1;
        }

        /// <summary>
        /// StopAutoConnectEngine
        /// </summary>        
        public int StopAutoConnectEngine()
        {

            // The auto-detect listener is not cleared here, so any later detection callback still
            // reaches it. The result is always 1.
            mDeviceMgr.StopAutoConnectEngine();
            return 1;
        }

        /// <summary>
        /// IsAutoDetectEngineRunning
        /// </summary>        
        public bool IsAutoDetectEngineRunning()
        {
            // The running state comes directly from the manager.
            return mDeviceMgr.IsAutoDetectEngineRunning();
        }

        public float GetParameterValue(string DeviceKey, string ParameterKey)
        {
            // 0 is returned when either key is empty, the same value a real reading of zero would
            // give.
            float ParameterValue = 0;
            if (!string.IsNullOrEmpty(DeviceKey) && !string.IsNullOrEmpty(ParameterKey) && mDeviceMgr != null)
            {
                ParameterValue = mDeviceMgr.GetParameterValue(DeviceKey, ParameterKey);
            }

            return ParameterValue;
        }

        /// <summary>
        /// UpdateDescription 
        /// </summary>
        public int UpdateDescription(string DeviceKey, string Description)
        {
            int nStatus = 0;
            // Only DeviceKey is checked; Description may be null or empty.
            if (!string.IsNullOrEmpty(DeviceKey) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.UpdateDescription(DeviceKey, Description);
            }

            return nStatus;
        }

        /// <summary>
        /// Function to Set AutoDetection Status
        /// </summary>
        public void SetAutoDetectionStatus(int Status)
        {
            // The status is passed through; nothing happens without a manager.
            if (mDeviceMgr != null)
            {
                mDeviceMgr.SetAutoDetectionStatus(Status);
            }
        }

        /// <summary>
        /// Function to Apply parameters modified by EKE Rule in the Setup screen
        /// </summary>
        public int ApplyEKERule(string DeviceKey, ref Dictionary<string, float> TempParameterCollection)
        {
            int status = 0;

            // DeviceKey is only checked for null, so an empty key is forwarded.
            // TempParameterCollection must not be null, because Count is read directly. An empty
            // collection returns 0 without calling the manager.
            if (DeviceKey != null && TempParameterCollection.Count > 0)
            {
                status = mDeviceMgr.ApplyEKERule(DeviceKey, ref TempParameterCollection);
            }

            return status;
        }

        /// <summary>
        ///  Function to Get Controller BaudRate
        /// </summary>
        public int GetControllerBaudRate(string DeviceKey, ref int BaudRate)
        {
            // BaudRate may be replaced through the ref.
            return mDeviceMgr.GetControllerBaudRate(DeviceKey, ref BaudRate);
        }

        /// <summary>
        /// Method to skip Factory Reset parameters
        /// </summary>
        public int SkipFactoryResetParameters(string DeviceKey)
        {
            // Direct forward.
            return mDeviceMgr.SkipFactoryResetParameters(DeviceKey);
        }

        /// <summary>
        /// Method to add Factory Reset parameters
        /// </summary>
        public int AddFactoryResetParameters(string DeviceKey)
        {
            // Direct forward.
            return mDeviceMgr.AddFactoryResetParameters(DeviceKey);
        }
        public int GetDeviceType(ref int Name1)
        {
            int status = 0;
            if (mDeviceMgr != null)
            {
                // The connected info is dereferenced without a check, so the manager must return
                // an object here.
                ConnectedDeviceInfo lDeviceInfo = mDeviceMgr.GetConnectedDeviceInfo();
                // Maps the exact, case-sensitive Name1 text: "EKE 1A" gives 0, "EKE 1B" gives 1
                // and "EKE 1C" gives 2, each with status 1. Any other text leaves the ref Name1
                // unchanged and returns 0. For example, "EKE 1B" sets Name1 to 1 and returns 1.
                if (lDeviceInfo.Name1 == "EKE 1A")
                {
                    Name1 = 0;
                    status = 1;
                }
                else if (lDeviceInfo.Name1 == "EKE 1B")
                {
                    Name1 = 1;
                    status = 1;

                }
                else if (lDeviceInfo.Name1 == "EKE 1C")
                {
                    Name1 = 2;
                    status = 1;
                }
            }
            return status;
        }

        public int GetSkipParameterlist(string DeviceKey, ref List<string> AttributeNames)
        {
            int status = 0;
            // Only null is rejected; an empty DeviceKey is still forwarded, and AttributeNames is
            // left as passed when skipped.
            if (DeviceKey != null)
            {
                status = mDeviceMgr.GetSkipParameterlist(DeviceKey, ref AttributeNames);
            }

            return status;
        }

        public void setUpdatedReadValueStatus(string DeviceKey, Boolean value)
        {
            // Does nothing when DeviceKey is null or empty.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                mDeviceMgr.setUpdatedReadValueStatus(DeviceKey, value);
            }
        }


        public void setParameterCollectionModificationStatus(string DeviceKey, Boolean value)
        {
            // Does nothing when DeviceKey is null or empty.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                mDeviceMgr.setParameterCollectionModificationStatus(DeviceKey, value);
            }
        }


        /// <summary>
        /// Function to Let know the user that the connected device has changed. 
        /// </summary>
        public int ISDeviceChanged(string DeviceKey, ref Boolean DeviceStatus)
        {
            int status = 0;
            // Only a null DeviceKey is rejected; DeviceStatus is then left as passed with status
            // 0.
            if (DeviceKey != null)
            {
                status = mDeviceMgr.ISDeviceChanged(DeviceKey, ref DeviceStatus);
            }

            return status;
        }
        public int GetPasswordProtectionStatus(out Boolean ISPwdProtected)
        {
            // The flag comes only from the manager.
            return mDeviceMgr.GetPasswordProtectionStatus(out ISPwdProtected);
        }

        public int AddCheckSumValue(string DeviceKey, string ConfigFilePath)
        {
            int nStatus = 0;

            // Only a null DeviceKey skips the call; ConfigFilePath is not checked.
            if (DeviceKey != null)
            {
                nStatus = mDeviceMgr.AddCheckSumValue(DeviceKey, ConfigFilePath);
            }

            return nStatus;
        }

        public string GetName2FromProductConfigFor(string Name0, string Name1, string Name3)
        {
            // An empty string when there is no manager.
            string productCode = "";
            if (mDeviceMgr != null)
            {
                productCode = mDeviceMgr.GetName2FromProductConfigFor(Name0, Name1, Name3);
            }

            return productCode;
        }

        public Dictionary<string, string> GetPrimaryInfoForPrint(string Devicekey, Dictionary<string, string> ProductInfo)
        {
            // Null when there is no manager.
            Dictionary<string, string> PrimaryInfo = null;

            if (mDeviceMgr != null)
            {
                PrimaryInfo = mDeviceMgr.GetPrimaryInfoForPrint(Devicekey, ProductInfo);
            }

            return PrimaryInfo;
        }

        public Dictionary<string, string> GetAccessoryInfoForPrint(string Devicekey, Dictionary<string, string> ProductInfo)
        {
            // Null when there is no manager.
            Dictionary<string, string> AccessoryInfo = null;

            if (mDeviceMgr != null)
            {
                AccessoryInfo = mDeviceMgr.GetAccessoryInfoForPrint(Devicekey, ProductInfo);
            }
            return AccessoryInfo;
        }

        public object GetResourceObject(string DeviceKey, string Name)
        {
            object Resource = null;

            // Null when there is no manager.
            if(mDeviceMgr != null)
            {
                Resource = mDeviceMgr.GetResourceObject(DeviceKey, Name);
            }
            return Resource;          
        }

        public int StartHeartBeat(string DeviceKey, IView UserControl)
        {
            int nStatus = 0;
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                // Same rule as the engine start: the view is stored first, then this controller is
                // passed so heartbeat callbacks go through it.
                mView = UserControl;
                nStatus = mDeviceMgr.StartHeartBeat(DeviceKey, this);
            }

            return nStatus;
        }

        public int StopHeartBeat(string DeviceKey)
        {
            // Direct forward; mView is kept.
            return mDeviceMgr.StopHeartBeat(DeviceKey);
        }

        public int GetDependentParameterfromVisibility(string DeviceKey, string GroupName, Dictionary<string, IParameter> GroupParameterCollection, out Dictionary<string, IParameter> DependantParameterCollection)
        {
            int nStatus = 0;
            DependantParameterCollection = new Dictionary<string, IParameter>();

            // Only GroupName is checked; DeviceKey and GroupParameterCollection are not. An empty
            // dictionary is returned when the call is skipped.
            if (!string.IsNullOrEmpty(GroupName) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetDependentParameterfromVisibility(DeviceKey, GroupName, GroupParameterCollection, out DependantParameterCollection);
            }
            return nStatus;
        }

        public int GetFullCodeNumber(string DeviceKey, out string FullCodeNumber)
        {
            int nStatus = 0;
            FullCodeNumber = string.Empty;
            // FullCodeNumber stays empty when DeviceKey is missing.
            if (mDeviceMgr != null && !string.IsNullOrEmpty(DeviceKey))
            {
                nStatus = mDeviceMgr.GetFullCodeNumber(DeviceKey, out FullCodeNumber);
            }
            return nStatus;
        }

        public int SetXMLValue(string DeviceKey, string Value, string AttributeName, string Filepath)
        {
            int nStatus = 0;
            // No argument checks; only a missing manager skips the call.
            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.SetXMLValue(DeviceKey, Value, AttributeName, Filepath);
            }
            return nStatus;
        }

        public int GetPVVersionList(string Name0, string Name1, string CodeNumber, out string[] Name5)
        {
            int nStatus = 0;
            Name5 = new string[0];

            // Name0 is not checked; Name5 is an empty array with status 0 when Name1 or CodeNumber
            // is empty.
            if (!string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(CodeNumber))
            {
                nStatus = mDeviceMgr.GetPVVersionList(Name0, Name1, CodeNumber, out Name5);
            }

            return nStatus;
        }

        public int GetERCName2andName4(string Name0, string Name1, string Name3, string Name5, out string Name2, out string Name4)
        {
            int nStatus = 0;
            Name2 = string.Empty;
            Name4 = string.Empty;

            // All four inputs are required; Name2 and Name4 stay empty when any is missing.
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name5))
            {
                nStatus = mDeviceMgr.GetERCName2andName4(Name0, Name1, Name3, Name5, out Name2, out Name4);
            }
            return nStatus;
        }

        public bool CheckSupportedController(string Name0, string Name1, string Name2, string Name3, string Name4)
        {
            bool nStatus = false;

            // false when any of the five names is null or empty.
            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3) && !string.IsNullOrEmpty(Name4))
            {
                nStatus = mDeviceMgr.CheckSupportedController(Name0, Name1, Name2, Name3, Name4);
            }
            return nStatus;
        }

        public int GetName2ByName013(string Name0, string Name1, string Name3, out string[] Name2)
        {
            int nStatus = 0;
            // An empty array is returned when Name1 or Name3 is missing; Name0 is not checked.
            Name2 = new string[0];

            if (!string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name3))
            {
                nStatus = mDeviceMgr.GetName2ByName013(Name0, Name1, Name3, out Name2);
            }

            return nStatus;
        }


        public int GetName4ByName0123(string Name0, string Name1, string Name2, string Name3, out string[] Name4)
        {
            // Name4 is null, not an empty array, when any of the four names is missing, unlike
            // GetName2ByName013.
            Name4 = null;
            int nStatus = 0;

            if (!string.IsNullOrEmpty(Name0) && !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2) && !string.IsNullOrEmpty(Name3))
            {
                nStatus = mDeviceMgr.GetName4ByName0123(Name0, Name1, Name2, Name3, out Name4);
            }
            return nStatus;
        }

        public int OpenCDFFile(string Devicekey, string filePath)
        {
            // No argument checks; 0 without a manager.
            int nStatus = 0;
            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.OpenCDFFile(Devicekey, filePath);
            }
            return nStatus;
        }

        /// <summary>
        /// Gets the Alarm details from DLL and return to UI
        /// </summary>
        public int ReadRPCActiveAlarms(string DeviceKey, out ObservableCollection<RPCAlarmData> RPCActiveAlarms)
        {
            int nStatus = 0;
            // A null collection is returned when DeviceKey is empty.
            RPCActiveAlarms = null;
            if ((!string.IsNullOrEmpty(DeviceKey)) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.ReadRPCActiveAlarms(DeviceKey, out RPCActiveAlarms);
            }
            return nStatus;

        }

        public int ReadRPCHistoryAlarms(string DeviceKey, out ObservableCollection<RPCAlarmData> RPCHistoryAlarms)
        {
            int nStatus = 0;
            // A null collection is returned when DeviceKey is empty.
            RPCHistoryAlarms = null;
            if ((!string.IsNullOrEmpty(DeviceKey)) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.ReadRPCHistoryAlarms(DeviceKey, out RPCHistoryAlarms);
            }
            return nStatus;

        }

        public int ReadCDFFileinRPC(string DeviceKey, ref string FilePath)
        {
            int nStatus = 0;
            // FilePath is left as passed when DeviceKey is empty.
            if ((!string.IsNullOrEmpty(DeviceKey)) && mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.ReadCDFFileinRPC(DeviceKey, ref FilePath);
            }
            return nStatus;
        }

        public int ResetActiveAlarms(string DeviceKey)
        {
            int nStatus = 0;
            if ((!string.IsNullOrEmpty(DeviceKey)) && mDeviceMgr != null)
            {
                // 0 without a call when DeviceKey is empty.
                nStatus = mDeviceMgr.ResetActiveAlarms(DeviceKey);
            }
            return nStatus;
        }

        public int GetManualIOInfoList(string DeviceKey, out string[] AnalogInputList, out string[] AnalogOutputList, out string[] DigitalInputList, out string[] DigitalOutputList, out string[] VirtualList)
        {
            // All five lists come only from the manager.
            return mDeviceMgr.GetManualIOInfoList(DeviceKey, out AnalogInputList, out AnalogOutputList, out DigitalInputList, out DigitalOutputList, out VirtualList);
        }

        public int SetName1(string DeviceKey, string Name)
        {
            int nStatus = 0;
            if ((!string.IsNullOrEmpty(DeviceKey)) && mDeviceMgr != null)
            {
                // Name is not checked; only DeviceKey must be non-empty.
                nStatus = mDeviceMgr.SetName1(DeviceKey, Name);
            }
            return nStatus;
        }


        public int WriteAKCCSpecificValue(string DeviceKey, int PNU, int ParameterValue)
        {
            // PNU and the value are passed as integers without range checks.
            return mDeviceMgr.WriteAKCCSpecificValue(DeviceKey, PNU, ParameterValue);
        }

        public int GetServiceAndTestOnlyParameters(string deviceKey, out ArrayList relationList)
        {
            // relationList comes only from the manager.
            return mDeviceMgr.GetServiceAndTestOnlyParameters(deviceKey, out relationList);
        }

        /// <summary>
        /// To Get parameter relation names and respective syntax
        /// </summary>
        public int GetParameterRelationList(string deviceKey, out ArrayList relationList)
        {
            // relationList comes only from the manager.
            return mDeviceMgr.GetParameterRelationList(deviceKey, out relationList);
        }

        /// <summary>
        /// Function to Remove all Special polling parameter
        /// </summary>
        public int RemoveAllSpecialpollingParameter(string DeviceKey)
        {
            // Direct forward.
            return mDeviceMgr.RemoveAllSpecialpollingParameter(DeviceKey);
        }

        public int GetEnumVisibilityRule(string DeviceKey, string ParameterKey, float Value, IParameter PARAMETER, Dictionary<string, int> QuicksettingValueCollection, out string[] Rule)
        {
            // The quick-setting values are passed as a plain dictionary; Rule is set by the
            // manager.
            return mDeviceMgr.GetEnumVisibilityRule(DeviceKey, ParameterKey, Value, PARAMETER, QuicksettingValueCollection, out Rule);
        }

        public int GetQuickParameterStrings(string DeviceKey, out Dictionary<string, List<string>> quickSetupParameterStrings)
        {
            // The dictionary comes only from the manager.
            return mDeviceMgr.GetQuickParameterStrings(DeviceKey, out quickSetupParameterStrings);
        }

        public int Convertsettingfile(string Name0, string Name1, string Name2, string Name3, string Name4, string SelectedSW, string SelectedCN, string Filepath, ref Dictionary<string, IParameter> ParameterCollection, out List<string> DiffParameterKeyList)
        {
            // ParameterCollection may be changed through the ref, and the differing keys come back
            // in DiffParameterKeyList.
            return mDeviceMgr.Convertsettingfile(Name0, Name1, Name2, Name3, Name4, SelectedSW, SelectedCN, Filepath, ref ParameterCollection, out DiffParameterKeyList);
        }

        /// <summary>
        /// Method to get appType from Product Config based on name0,name1 and name3
        /// </summary>
        public int GetAppTypeByName13(string Name0, string Name1, string Name3, out string AppType)
        {
            // AppType comes only from the manager.
            return mDeviceMgr.GetAppTypeByName13(Name0, Name1, Name3, out AppType);
        }

        public int ReadCDFHeaderInfo(string DeviceKey, string FileName, out HeaderInfo HeaderInfo)
        {
            // HeaderInfo is null when there is no manager; DeviceKey and FileName are not checked.
            HeaderInfo = null;
            int nStatus = 0;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.ReadCDFHeaderInfo(DeviceKey, FileName, out HeaderInfo);
            }

            return nStatus;
        }

        public int WriteFirmwareFile(string Filename, FirmwareData FirmwareData, IView UserControl)
        {
            // UserControl is stored unconditionally, even when null, replacing any earlier view
            // before the write starts.
            mView = UserControl;
            return mDeviceMgr.WriteFirmwareFile(Filename, FirmwareData, this);
        }

        public int OpenBinaryFile(string FileName, out FirmwareData FirmwareData, out string CDFFilePath)
        {
            // Both outputs come only from the manager.
            return mDeviceMgr.OpenBinaryFile(FileName, out FirmwareData, out CDFFilePath);
        }

        public int GetERCActiveAlarms(string DeviceKey, out int AlarmValue)
        {
            // AlarmValue comes only from the manager.
            return mDeviceMgr.GetERCActiveAlarms(DeviceKey, out AlarmValue);
        }

        public int GetMainSwitchONStatus(string Name0, string Name1, out bool IsVisible,out bool IsWrite)
        {
            // Both flags come only from the manager.
            return mDeviceMgr.GetMainSwitchONStatus(Name0, Name1, out IsVisible, out IsWrite);
        }

        public int WriteMainSwitchONStatus(string Name0, string Name1, bool IsVisible,bool IsWrite)
        {
            // Both flags are passed through unchanged.
            return mDeviceMgr.WriteMainSwitchONStatus(Name0, Name1, IsVisible, IsWrite);
        }
        public int OpenEETBinaryFile(string FileName, out FirmwareData FirmwareData, out string RealyType, out string CDFFilePath)
        {
            // All three outputs come only from the manager.
            return mDeviceMgr.OpenEETBinaryFile(FileName, out FirmwareData, out RealyType, out CDFFilePath);
        }

        public int WriteEETFirmware(string Filename, FirmwareData FirmwareData, IView UserControl)
        {
            mView = UserControl;
            // The view is stored first and this controller is the callback target, as in
            // WriteFirmwareFile.
            return mDeviceMgr.WriteEETFirmware(Filename, FirmwareData, this);
        }
        
        /// <summary>
        /// Method to automatic firmware update
        /// </summary>
        public int AutoFirmwareUpdate(string fileName, FirmwareData firmwareData, IController controller)
        {
            // Passes the caller's controller instead of this and leaves mView untouched, so
            // firmware callbacks go to that controller. It uses the same manager method as
            // WriteEKE100Firmware.
            return mDeviceMgr.WriteEKE100Firmware(fileName, firmwareData, controller);
        }

        public int WriteEKE100Firmware(string Filename, FirmwareData FirmwareData, IView UserControl)
        {
            mView = UserControl;
            // The view is stored unconditionally and this controller receives the callbacks.
            return mDeviceMgr.WriteEKE100Firmware(Filename, FirmwareData, this);
        }

        public int OpenEKE100ZipFile(string DeviceKey, string FilePath, out FirmwareData firmwareData)
        {
            // firmwareData comes only from the manager.
            return mDeviceMgr.OpenEKE100ZipFile(DeviceKey, FilePath, out firmwareData);
        }

        public int CheckMainSwitchONStatus(string DeviceKey)
        {
            // Direct forward.
            return mDeviceMgr.CheckMainSwitchONStatus(DeviceKey);
        }

        public int GetVisibilityParameterList(string DeviceKey, out Dictionary<string, IParameter> VisibilityParamterList)
        {
            // The list comes only from the manager.
            return mDeviceMgr.GetVisibilityParameterList(DeviceKey, out VisibilityParamterList);
        }

        public int GetControllerInfo(out ObservableCollection<Controllers> ControllerCollection)
        {
            // The collection comes only from the manager.
            return mDeviceMgr.GetControllerInfo(out ControllerCollection);
        }

        public int CreateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection)
        {
            // The collection is forwarded unchanged.
            return mDeviceMgr.CreateControllerSettingFile(ControllerCollection);
        }

        public int UpdateControllerSettingFile(ObservableCollection<Controllers> ControllerCollection)
        {
            // The collection is forwarded unchanged.
            return mDeviceMgr.UpdateControllerSettingFile(ControllerCollection);
        }

        public int UpdateAutomationDataParse(string DeviceKey, ref bool IsAutomationParse)
        {
            // IsAutomationParse may be changed through the ref.
            return mDeviceMgr.UpdateAutomationDataParse(DeviceKey, ref IsAutomationParse);
        }

        public int GetConnectedDeviceInfo_DeviceConnected(out ConnectedDeviceInfo ConnectedDeviceInfo)
        {
            // The out info comes only from the manager.
            return mDeviceMgr.GetConnectedDeviceInfo_DeviceConnected(out ConnectedDeviceInfo);
        }

        public int SetConnectedDeviceInfo_DeviceConnected(string productInfo)
        {
            // The string is forwarded unchecked.
            return mDeviceMgr.SetConnectedDeviceInfo_DeviceConnected(productInfo);
        }

        public void UpdateConnectedInfoAddress(string address)
        {
            // The address is forwarded unchecked.
            mDeviceMgr.UpdateConnectedInfoAddress(address);
        }

        public int AppendModbusSettingInSettingFile(string FilePath)
        {
            // -323 without a manager, the same fallback used by the settings-file checks.
            int nStatus = -323;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.AppendModbusSettingInSettingFile(FilePath);
            }

            return nStatus;
        }

        public int GetCreateNewProductsList(out Dictionary<string, string[]> Products)
        {
            int nStatus = 0;
            // Products is an empty dictionary when no manager call is made.
            Products = new Dictionary<string, string[]>();

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.GetCreateNewProductsList(out Products);
            }

            return nStatus;
        }

        public void ResetConnectedDeviceInfo()
        {
            // Forwarded without a manager null check.
            mDeviceMgr.ResetConnectedDeviceInfo();
        }


        /// <summary>
        /// The Modbus properties are plain auto-properties with no validation; each string stays
        /// null until a caller sets it.
        /// </summary>
        public string ModbusAddress
        {
            get;
            set;
        }

        public string ModbusComport
        {
            get;
            set;
        }

        public string ModbusBaudrate
        {
            get;
            set;
        }


        public string ModbusDatabit
        {
            get;
            set;
        }


        public string ModbusParitybit
        {
            get;
            set;
        }


        public string ModbusStopbit
        {
            get;
            set;
        }

        public int getControllerValues(string DeviceKey, Dorrevia.Framework.IController ICONTROLLER, ref Dictionary<string, IParameter> mDeviceParameterCollection)
        {
            // The caller's ICONTROLLER, not this object, is passed to the manager.
            return mDeviceMgr.getControllerValues(DeviceKey, ICONTROLLER, ref mDeviceParameterCollection);
        }

        public int AppendModbusSettingFORAKCC25InSettingFile(string FilePath)
        {
            // -323 without a manager, matching AppendModbusSettingInSettingFile.
            int nStatus = -323;

            if (mDeviceMgr != null)
            {
                nStatus = mDeviceMgr.AppendModbusSettingFORAKCC25InSettingFile(FilePath);
            }

            return nStatus;
        }
    }
}
