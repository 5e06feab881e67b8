/*
 * Builds the grouped list of manual input and output rows for a connected device, covering analog
 * inputs, digital inputs, analog outputs and digital outputs. The constructor fetches pin lists
 * and a virtual parameter list from the controller. ReadManualIOParameters walks each pin list and
 * matches each pin to a virtual parameter by name. It fills the matched ParameterModel with a
 * localized group, the pin name and a formatted status, then wraps the rows in a view grouped by
 * IOModel.GroupName. The caller's shared dictionaries supply the raw parameters and the models
 * that are changed and displayed, and digital input status values are only read once the first
 * call has cleared mIsFirstTimeManual.
 */
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Collections.ObjectModel;



namespace Dorrevia.T4CClient.models
{
    /// <summary>
    /// Keeps state across repeated ReadManualIOParameters calls: the first-call flag, the last
    /// selected key and the DI status IDs persist between calls, while the displayed view is
    /// replaced each time.
    /// </summary>
    public class IOViewModel : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Source of all device data: pin lists, enum names, unit conversion and registration of
        /// parameters to read, each call keyed by mDeviceKey.
        /// </summary>
        private readonly IController mController = null;
        /// <summary>
        /// Filled by setLanguageCulture together with mCultureKey; every group name is looked up
        /// through them, so group keys and group comparisons use localized strings rather than
        /// fixed codes.
        /// </summary>
        private System.Resources.ResourceManager mResourceMgr = null;
        private System.Globalization.CultureInfo mCultureKey = null;

        //Control ViewModel variables
        private readonly string mDeviceKey = String.Empty;
        /// <summary>
        /// Target unit setting handed to ConvertToF whenever a numeric value is formatted.
        /// </summary>
        private readonly string mTempUnitSettings = String.Empty;
        /// <summary>
        /// The case-insensitive comparer only applies to an instance built with the parameterless
        /// constructor; the main constructor replaces this dictionary with the caller's, whose
        /// comparer then governs every lookup.
        /// </summary>
        private readonly Dictionary<string, IParameter> mParameterCollection = new Dictionary<string, IParameter>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Models keyed by parameter ID; the fill methods change these shared objects in place, and
        /// the same objects become the IOModel of each row.
        /// </summary>
        private readonly Dictionary<string, ParameterModel> mParameterModelListToRead = new Dictionary<string, ParameterModel>();
        
        /// <summary>
        /// Maps the pin names DI1, DI2 and DI3 to status parameter IDs. It is filled at the end of
        /// the first ReadManualIOParameters call, in the same branch that can clear
        /// mIsFirstTimeManual, so whenever that flag is false all three keys are present.
        /// </summary>
        private Dictionary<string, string> mDictDIStatusID = null;
        /// <summary>
        /// While true, digital input rows keep the value from getValueofManualIO and no status
        /// parameters are registered for reading.
        /// </summary>
        private bool mIsFirstTimeManual = true;
        private InputOutputModel mIOSelectedValue = new InputOutputModel();

        /// <summary>
        /// Backing field for the grouped view; it is replaced, never edited, by
        /// ReadManualIOParameters and RebuildManualIOCollectionForGroup.
        /// </summary>
        private ICollectionView mManualIOCollection;
        /// <summary>
        /// Pin lists from GetManualIOInfoList; each entry has the form "pin#suffix" and must
        /// contain a '#', since the read methods index part 1 of the split. A null list means that
        /// kind of pin is skipped.
        /// </summary>
        private string[] mAnalogInputList = null;
        private string[] mAnalogOutputList = null;
        private string[] mDigitalInputList = null;
        private string[] mDigitalOutputList = null;
        /// <summary>
        /// Virtual parameter entries of the form "base#override"; the override part may be empty,
        /// but the '#' must be present.
        /// </summary>
        public string[] mVirtualList { get; set; }
        /// <summary>
        /// Set to the paramID of the first analog input row added and kept while non-empty; only
        /// analog input rows set it.
        /// </summary>
        public string mManualIOFirstKey { get; set; }
        /// <summary>
        /// The output fill methods skip reloading Value and ManualStatus on the override model
        /// whose ID equals this key, so that row keeps its current values through a rebuild.
        /// </summary>
        public string mIOLastSelectedKey { get; set; }

        /// <summary>
        /// Each replacement raises PropertyChanged so bindings pick up the new view; only this
        /// class can assign it.
        /// </summary>
        public ICollectionView ManualIOCollection
        {
            get { return mManualIOCollection; }
            private set
            {
                mManualIOCollection = value;
                NotifyPropertyChanged("ManualIOCollection");
            }
        }
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same object is
        /// assigned again.
        /// </summary>
        public InputOutputModel IOSelectedValue
        {
            get { return mIOSelectedValue; }
            set
            {
                mIOSelectedValue = value;
                NotifyPropertyChanged("IOSelectedValue");
            }
        }

        /// <summary>
        /// Each fill method appends the paramID of the row it fills to the list of its kind.
        /// </summary>
        public List<string> mAnalogInputIDList { get; set; }
        public List<string> mAnalogOutputIDList { get; set; }
        public List<string> mDigitalInputIDList { get; set; }
        public List<string> mDigitalOutputIDList { get; set; }
        /// <summary>
        /// Localized group names visited by the last read pass, with key equal to value; a group is
        /// recorded as soon as its read method runs, even if no row of that group is added.
        /// </summary>
        public Dictionary<string, string> mGroupNamesOfFoundParameters { get; set; }
        #endregion Variables

        #region Constructor
        /// <summary>
        /// Leaves the controller, resource manager, pin lists and helper collections unset; only
        /// the field initializers apply.
        /// </summary>
        public IOViewModel()
        {

        }

        /// <summary>
        /// The controller and device key must be stored before setLanguageCulture and
        /// getInputOutputKeyList call the controller. The two dictionaries are kept by reference,
        /// so later changes by the caller are seen by each read. No view is built here;
        /// ReadManualIOParameters has to be called for that.
        /// </summary>
        public IOViewModel(IController controller, ConnectedDeviceInfo connectedDeviceInfo, string unit, string unitSetting,
                           Dictionary<string, ParameterModel> parameterModelListToRead,
                           ref Dictionary<string, IParameter> parameterCollection)
        {
            mController = controller;
            mParameterCollection = parameterCollection;
            mParameterModelListToRead = parameterModelListToRead;
            mTempUnitSettings = unitSetting;

            mDeviceKey = connectedDeviceInfo.DeviceKey;

            setLanguageCulture();

            //Initialize Variable
            initializeComponent();

            // Pin lists are fetched once here and reused by every later ReadManualIOParameters
            // call.
            getInputOutputKeyList();
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Creates empty ID lists, the group dictionary and the DI status map;
        /// ReadManualIOParameters later replaces the group dictionary on each call.
        /// </summary>
        private void initializeComponent()
        {
            mAnalogInputIDList = new List<string>();
            mAnalogOutputIDList = new List<string>();
            mDigitalInputIDList = new List<string>();
            mDigitalOutputIDList = new List<string>();
            mGroupNamesOfFoundParameters = new Dictionary<string, string>();
            mDictDIStatusID = new Dictionary<string, string>();
        }
        /// <summary>
        /// Fills mResourceMgr and mCultureKey through out parameters; it must run before any read
        /// method, since they all call GetString on them.
        /// </summary>
        private void setLanguageCulture()
        {
            Dorrevia.T4CClient.Utility.LangaugeCulture languageCulture = new Dorrevia.T4CClient.Utility.LangaugeCulture();
            languageCulture.GetLanuageCulture(mController, out mResourceMgr, out mCultureKey);
        }

        /// <summary>
        /// Computes a row's display value into both value and parVirtual.ManualStatus. Enum
        /// parameters get the enum name for their integer value. INT, FLOAT and DOUBLE parameters
        /// found under paramID are converted using the unit setting and their unit and decimal
        /// columns. Any other type leaves value as passed in, which callers set to
        /// parameter.Value.ToString().
        /// </summary>
        private void getValueofManualIO(string paramID, IParameter parameter, ref ParameterModel parVirtual, ref string value)
        {
            string paramDataType = string.Empty;
            string unitName = string.Empty;
            IParameter tempParam = null;
            string formatOut = string.Empty;
            string EnumText = string.Empty;


            parameter.GetColumnValue("Datatype", out paramDataType);
            parameter.GetColumnValue("Enum", out EnumText);
            // Both sides are upper-cased, so "ENUM" or "enum" also take this branch.
            if (paramDataType.ToUpper() == "Enum".ToUpper())
            {
                // The value is cast to int before the lookup, so a value of 2 gets the name
                // defined for 2 in the enum named by the Enum column.
                mController.GetEnumName(mDeviceKey, EnumText, (int)(parameter.Value), out unitName);
                parVirtual.ManualStatus = unitName;
                value = unitName;
            }
            else
            {
                string decimalValue = String.Empty;
                if (!string.IsNullOrEmpty(paramID))
                {
                    // Looks paramID up again in the shared collection rather than using parameter,
                    // so the conversion only happens when paramID is present there.
                    mParameterCollection.TryGetValue(paramID, out tempParam);
                    if (tempParam != null && (tempParam.DataType.ToUpper() == "INT" || tempParam.DataType.ToUpper() == "FLOAT" || tempParam.DataType.ToUpper() == "DOUBLE"))
                    {
                        tempParam.GetColumnValue("Unit", out string treeDataUnit);
                        tempParam.GetColumnValue("Decimal", out decimalValue);
                        // The converted text replaces the incoming value; for a non-numeric type
                        // value keeps what the caller passed.
                        mController.ConvertToF(mTempUnitSettings, treeDataUnit, tempParam.Value, decimalValue, out formatOut);
                        value = formatOut;
                    }
                }
                parVirtual.ManualStatus = value;
            }
        }

        #region Fill DIGITAL INPUT methods
        /// <summary>
        /// Looks up the status parameter by key and, when found, writes its enum name to both
        /// ManualStatus and val_1; otherwise both stay unchanged. The key must not be null, because
        /// Dictionary.TryGetValue throws on a null key.
        /// </summary>
        private void ReadDIParameters(string key, string enumFullString, ref ParameterModel parVirtual, ref string val_1)
        {
            {
                string EnumStringValue = string.Empty;
                mParameterCollection.TryGetValue(key, out IParameter paraDI1_Status);
                if (paraDI1_Status != null)
                {
                    mController.GetEnumName(mDeviceKey, enumFullString, (int)(paraDI1_Status.Value), out EnumStringValue);
                    parVirtual.ManualStatus = EnumStringValue;
                    val_1 = EnumStringValue;
                }
            }
        }
        /// <summary>
        /// Only pins named exactly DI1, DI2 or DI3 are read; any other pin name leaves parVirtual
        /// and val_1 as they were. The IDs come from mDictDIStatusID, which already holds all three
        /// keys by the time this is reached.
        /// </summary>
        private void readDIFromParamCollection(string pinName, string enumFullString, ref ParameterModel parVirtual, ref string val_1)
        {
            if (pinName == "DI1")
            {

                string id_DI1_Status;
                mDictDIStatusID.TryGetValue("DI1", out id_DI1_Status);
                ReadDIParameters(id_DI1_Status, enumFullString, ref parVirtual, ref val_1);

            }
            else if (pinName == "DI2")
            {
                string id_DI2_Status;
                mDictDIStatusID.TryGetValue("DI2", out id_DI2_Status);
                ReadDIParameters(id_DI2_Status, enumFullString, ref parVirtual, ref val_1);
            }
            else if (pinName == "DI3")
            {

                string id_DI3_Status;
                mDictDIStatusID.TryGetValue("DI3", out id_DI3_Status);
                ReadDIParameters(id_DI3_Status, enumFullString, ref parVirtual, ref val_1);
            }
        }
        #endregion Fill DIGITAL INPUT methods

        #region To fillcollection of IO

        /// <summary>
        /// Fills an analog input row: records paramID, formats the value, sets the localized group
        /// and the pin name, and shows the manual column only when the virtual entry has an
        /// override ID.
        /// </summary>
        private void fillAnalogInputCollection(string paramID, string pinName, string overridID, IParameter parameter, ref ParameterModel parVirtual, ref string val_1)
        {
            mAnalogInputIDList.Add(paramID);
            // Keeps Visible as it is and turns any other visibility, such as Hidden, into
            // Collapsed.
            System.Windows.Visibility isVisible = parVirtual.Visibility;
            if (isVisible == System.Windows.Visibility.Visible)
            {
                parVirtual.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                parVirtual.Visibility = System.Windows.Visibility.Collapsed;
            }


            getValueofManualIO(paramID, parameter, ref parVirtual, ref val_1);

            parVirtual.GroupName = mResourceMgr.GetString("AIAnalogInput", mCultureKey);
            parVirtual.MenuCode = pinName;
            parVirtual.ManualStatus = val_1;

            // getOverrideID leaves overridID as String.Empty when the virtual entry has nothing
            // after '#'.
            if (overridID != "")
            {
                parVirtual.IsManualColumnVisible = true;
            }
            else
            {
                parVirtual.IsManualColumnVisible = false;
            }

        }
        /// <summary>
        /// Fills a digital input row the same way as an analog input row. On calls after the first
        /// it also registers all three DI status IDs for reading and replaces the status with the
        /// enum name of the pin's status parameter.
        /// </summary>
        private void fillDigitalInputCollection(string paramID, string pinName, string overridID, IParameter parameter, ref ParameterModel parVirtual, ref string val_1)
        {
            string EnumText = string.Empty;
            // The Enum column of the row's own parameter names the enum used to translate the
            // status value in readDIFromParamCollection.
            parameter.GetColumnValue("Enum", out EnumText);
            mDigitalInputIDList.Add(paramID);
            getValueofManualIO(paramID, parameter, ref parVirtual, ref val_1);

            parVirtual.GroupName = mResourceMgr.GetString("DIDigitalInput", mCultureKey);

            ParameterModel parameterModel = parVirtual;
            parameterModel.MenuCode = pinName;

            if (overridID != "")
            {
                parameterModel.IsManualColumnVisible = true;
            }
            else
            {
                parameterModel.IsManualColumnVisible = false;
            }

            // Skipped on the first call because mDictDIStatusID is still empty then; it is filled
            // at the end of that call.
            if (!mIsFirstTimeManual)
            {
                foreach (string readParam in mDictDIStatusID.Values)
                {
                    // Runs for each digital input row, so with three such rows every status ID is
                    // passed to AddReadParameter three times per call.
                    mController.AddReadParameter(mDeviceKey, readParam);
                }
                readDIFromParamCollection(pinName, EnumText, ref parVirtual, ref val_1);
            }
        }
        /// <summary>
        /// Fills an analog output row. Without an override the base model stays the row, with its
        /// manual column hidden. With an override, parVirtual is replaced through ref by the
        /// override model, so the caller adds that model as the row instead of the base one.
        /// </summary>
        private void fillAnalogOutputCollection(string paramID, string pinName, string overridID, string paramName, IParameter parameter, ref ParameterModel parVirtual, ref string val_1)
        {
            string groupName = string.Empty; string paramDataName = string.Empty; string menucode = string.Empty;
            string dataType = string.Empty; string EnumText = string.Empty;
            // Captured before parVirtual can be swapped, so the override model takes over the base
            // model's visibility.
            System.Windows.Visibility isVisible = parVirtual.Visibility;
            mAnalogOutputIDList.Add(paramID);


            getValueofManualIO(paramID, parameter, ref parVirtual, ref val_1);
            parVirtual.GroupName = mResourceMgr.GetString("AOAnalogOutput", mCultureKey);
            parVirtual.MenuCode = pinName;
            parVirtual.ManualStatus = val_1;
            if (overridID != "")
            {
                // Registers the override parameter for reading on each call that fills this row.
                mController.AddReadParameter(mDeviceKey, overridID);
                // Both lookups use indexers and throw KeyNotFoundException if the override ID is
                // missing from either dictionary; the model lookup uses the untrimmed ID, the
                // parameter lookup the trimmed one.
                parVirtual = mParameterModelListToRead[overridID];
                parameter = mParameterCollection[overridID.Trim()];
                parameter.GetColumnValue("GroupName", out groupName);
                parameter.GetColumnValue("Name", out paramDataName);
                parameter.GetColumnValue("MenuCode", out menucode);
                parameter.GetColumnValue("Datatype", out dataType);
                parameter.GetColumnValue("Enum", out EnumText);

                parVirtual.IsManualColumnVisible = true;
                parVirtual.GroupName = mResourceMgr.GetString("AOAnalogOutput", mCultureKey);
                parVirtual.MenuCode = pinName;
                // The override row shows the base parameter name, that is, the pin's Value that
                // matched it.
                parVirtual.ParameterName = paramName;
                // For any override other than the last selected key, Value is reloaded from the
                // device value and ManualStatus is set to the base row's formatted status.
                if (mIOLastSelectedKey != overridID)
                {
                    parVirtual.Value = parameter.Value.ToString();
                    parVirtual.ManualStatus = val_1;
                }
                if (isVisible == System.Windows.Visibility.Visible)
                {
                    parVirtual.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    parVirtual.Visibility = System.Windows.Visibility.Collapsed;
                }

                // Shows the circle marker when the override value differs from its default, for
                // example Value "5" with DefaultValue "0".
                if (parVirtual.Value != parVirtual.DefaultValue)
                {
                    parVirtual.CircleVisible = true;
                }
                else
                {
                    parVirtual.CircleVisible = false;
                }
            }
            else
            {
                parVirtual.IsManualColumnVisible = false;
            }
        }
        /// <summary>
        /// Fills a digital output row with the same flow as an analog output, except that the
        /// status first takes the model's Value and an Enum-typed override stores its enum name as
        /// Value.
        /// </summary>
        private void fillDigitalOutputCollection(string paramID, string pinName, string overridID, string paramName, IParameter parameter, ref ParameterModel parVirtual, ref string val_1)
        {
            string groupName = string.Empty; string paramDataName = string.Empty; string menucode = string.Empty;
            System.Windows.Visibility isVisible = parVirtual.Visibility;

            mDigitalOutputIDList.Add(paramID);

            getValueofManualIO(paramID, parameter, ref parVirtual, ref val_1);
            parVirtual.GroupName = mResourceMgr.GetString("DODigitalOutput", mCultureKey);
            parVirtual.MenuCode = pinName;
            // Overwrites the status just written by getValueofManualIO with the model's stored
            // Value.
            parVirtual.ManualStatus = parVirtual.Value;
            if (overridID != "")
            {
                mController.AddReadParameter(mDeviceKey, overridID);
                string EnumText = string.Empty;
                string DataType = string.Empty;
                parVirtual = mParameterModelListToRead[overridID];
                parameter = mParameterCollection[overridID.Trim()];
                parameter.GetColumnValue("GroupName", out groupName);
                parameter.GetColumnValue("Name", out paramDataName);
                parameter.GetColumnValue("MenuCode", out menucode);
                parameter.GetColumnValue("Enum", out EnumText);
                parameter.GetColumnValue("Datatype", out DataType);
                parVirtual.IsManualColumnVisible = true;
                parVirtual.MenuCode = pinName;
                parVirtual.ParameterName = paramName;

                parVirtual.GroupName = mResourceMgr.GetString("DODigitalOutput", mCultureKey);
                if (mIOLastSelectedKey != overridID)
                {
                    if (DataType.ToUpper() == "Enum".ToUpper())
                    {
                        string unitName = string.Empty;
                        // The enum used is the override model's EnumText, which replaces the Enum
                        // column value read above.
                        EnumText = parVirtual.EnumText;
                        mController.GetEnumName(mDeviceKey, EnumText, (int)(parameter.Value), out unitName);

                        parVirtual.Value = unitName;
                        parVirtual.ManualStatus = val_1;
                    }
                    else
                    {
                        parVirtual.Value = parameter.Value.ToString();
                        parVirtual.ManualStatus = val_1;
                    }
                }
                if (isVisible == System.Windows.Visibility.Visible)
                {
                    parVirtual.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    parVirtual.Visibility = System.Windows.Visibility.Collapsed;
                }
                if (parVirtual.Value != parVirtual.DefaultValue)
                {
                    parVirtual.CircleVisible = true;
                }
                else
                {
                    parVirtual.CircleVisible = false;
                }
            }
            else
            {
                parVirtual.IsManualColumnVisible = false;
            }
        }

        #endregion To fillcollection of IO

        /// <summary>
        /// Splits the virtual entry at indexCount: "7#9" gives paramID "Id_7" and overridID "Id_9",
        /// and "7#" gives "Id_7" with an empty overridID. It also returns the base parameter and
        /// its value as text; the indexer throws if the trimmed paramID is not in the collection.
        /// </summary>
        public void getOverrideID(int indexCount, out string paramID, out string overridID, out IParameter parameter, out string val_1)
        {
            overridID = string.Empty;
            paramID = "Id_" + mVirtualList[indexCount].Split('#')[0];
            if (mVirtualList[indexCount].Split('#')[1] != "")
            {
                overridID = "Id_" + mVirtualList[indexCount].Split('#')[1];
            }
            parameter = mParameterCollection[paramID.Trim()];
            val_1 = parameter.Value.ToString();
        }


        //All Forms - get AI,AO,DIdigital,DO values
        #region Common Get Analog input values from param collection to IO Collection
        private void getAnalogInputParameters(string pinName, ParameterModel pmModel, ref List<InputOutputModel> IOCollection)
        {
            // The pin parameter's Value holds the name of the virtual parameter it is mapped to; a
            // row matches when that name equals its ParameterName.
            string valueOfParaName = pmModel.Value;
            // Scans the virtual list in order and stops at the first match, so a pin yields at
            // most one row. getOverrideID runs for every entry before the match check, so each
            // virtual entry scanned must exist in both dictionaries.
            for (int indexCount = 0; indexCount < mVirtualList.Length; indexCount++)
            {
                getOverrideID(indexCount, out string paramID, out string overridID, out IParameter parameter, out string val_1);
                ParameterModel parVirtual = mParameterModelListToRead[paramID];

                if (valueOfParaName == parVirtual.ParameterName
                    && parVirtual.Visibility == System.Windows.Visibility.Visible
                    && pmModel.Visibility == System.Windows.Visibility.Visible)
                {
                    fillAnalogInputCollection(paramID, pinName, overridID, parameter, ref parVirtual, ref val_1);
                    IOCollection.Add(new InputOutputModel() { IOModel = parVirtual, Status = val_1, PinName = pinName });
                    // Only the first analog input row added sets the key.
                    if (string.IsNullOrEmpty(mManualIOFirstKey))
                    {
                        mManualIOFirstKey = paramID;
                    }
                    break;
                }
            }
        }

        private void getDigitalInputParameters(string pinName, ParameterModel pmModel, ref List<InputOutputModel> IOCollection)
        {
            string valueOfParaName = pmModel.Value;
            for (int indexCount = 0; indexCount < mVirtualList.Length; indexCount++)
            {
                getOverrideID(indexCount, out string paramID, out string overridID, out IParameter parameter, out string val_1);
                ParameterModel parVirtual = mParameterModelListToRead[paramID];

                // Unlike the other three kinds, only the pin model's visibility is checked here,
                // so a hidden virtual model can still become a digital input row.
                if (valueOfParaName == parVirtual.ParameterName
                    && pmModel.Visibility == System.Windows.Visibility.Visible)
                {
                    fillDigitalInputCollection(paramID, pinName, overridID, parameter, ref parVirtual, ref val_1);
                    IOCollection.Add(new InputOutputModel() { IOModel = parVirtual, Status = val_1, PinName = pinName });
                    break;
                }
            }
        }
        private void getAnalogOutputParameters(string pinName, ParameterModel pmModel, ref List<InputOutputModel> IOCollection)
        {
            string valueOfParaName = pmModel.Value;
            for (int indexCount = 0; indexCount < mVirtualList.Length; indexCount++)
            {

                getOverrideID(indexCount, out string paramID, out string overridID, out IParameter parameter, out string val_1);
                ParameterModel parVirtual = mParameterModelListToRead[paramID];

                if (valueOfParaName == parVirtual.ParameterName
                    && parVirtual.Visibility == System.Windows.Visibility.Visible
                    && pmModel.Visibility == System.Windows.Visibility.Visible)
                {
                    // valueOfParaName is passed on as the display name for the override model.
                    fillAnalogOutputCollection(paramID, pinName, overridID, valueOfParaName, parameter, ref parVirtual, ref val_1);
                    IOCollection.Add(new InputOutputModel() { IOModel = parVirtual, Status = val_1, PinName = pinName });
                    break;
                }

            }
        }
        private void getDigitalOutputParameters(string pinName, ParameterModel pmModel, ref List<InputOutputModel> IOCollection)
        {
            string valueOfParaName = pmModel.Value;
            for (int indexCount = 0; indexCount < mVirtualList.Length; indexCount++)
            {

                getOverrideID(indexCount, out string paramID, out string overridID, out IParameter parameter, out string val_1);
                ParameterModel parVirtual = mParameterModelListToRead[paramID];

                if (valueOfParaName == parVirtual.ParameterName
                    && pmModel.Visibility == System.Windows.Visibility.Visible
                    && parVirtual.Visibility == System.Windows.Visibility.Visible)
                {
                    fillDigitalOutputCollection(paramID, pinName, overridID, valueOfParaName, parameter, ref parVirtual, ref val_1);
                    // After the ref call parVirtual may be the override model, and that is the
                    // model added as the row.
                    IOCollection.Add(new InputOutputModel() { IOModel = parVirtual, Status = val_1, PinName = pinName });
                    break;
                }
            }
        }
        #endregion Common Get Analog input values from param collection to IO Collection

        /// <summary>
        /// Copies the five lists from the controller; any pin list may be null, and
        /// ReadManualIOParameters skips a null pin list. mVirtualList is indexed directly by the
        /// get methods.
        /// </summary>
        private void getInputOutputKeyList()
        {
            string[] analogInputPinList = null;
            string[] analogOutputPinList = null;
            string[] digitalInputPinList = null;
            string[] digitalOutputPinList = null;
            string[] virtualparamList = null;
            mController.GetManualIOInfoList(mDeviceKey, out analogInputPinList, out analogOutputPinList, out digitalInputPinList,
                                            out digitalOutputPinList, out virtualparamList);
            mAnalogInputList = analogInputPinList;
            mAnalogOutputList = analogOutputPinList;
            mDigitalInputList = digitalInputPinList;
            mDigitalOutputList = digitalOutputPinList;
            mVirtualList = virtualparamList;
        }

        /// <summary>
        /// For each analog input entry, for example "AI1#12", the pin is "AI1" and the ID "Id_12".
        /// The pin is skipped if the trimmed ID is not in the parameter collection; otherwise its
        /// model is read from mParameterModelListToRead, which must then hold the untrimmed ID.
        /// </summary>
        private void readAnalogInputParameters(ref List<InputOutputModel> IOCollection)
        {
            string analogInputKey = mResourceMgr.GetString("AIAnalogInput", mCultureKey);

            // The group is recorded before scanning, so it is listed even when no pin produces a
            // row.
            if (!mGroupNamesOfFoundParameters.ContainsKey(analogInputKey))
            {
                mGroupNamesOfFoundParameters.Add(analogInputKey, analogInputKey);
            }
            for (int indexCount = 0; indexCount < mAnalogInputList.Length; indexCount++)
            {
                string pinName = mAnalogInputList[indexCount].Split('#')[0];
                string paramID = "Id_" + mAnalogInputList[indexCount].Split('#')[1];

                if (mParameterCollection.ContainsKey(paramID.Trim()))
                {
                    ParameterModel pmModel = mParameterModelListToRead[paramID];

                    getAnalogInputParameters(pinName, pmModel, ref IOCollection);
                }

            }
        }
        /// <summary>
        /// Same steps as the analog input read, for digital input pins and the localized digital
        /// input group.
        /// </summary>
        private void readDigitalInputParameters(ref List<InputOutputModel> IOCollection)
        {
            string digitalInputKey = mResourceMgr.GetString("DIDigitalInput", mCultureKey);
            if (!mGroupNamesOfFoundParameters.ContainsKey(digitalInputKey))
            {
                mGroupNamesOfFoundParameters.Add(digitalInputKey, digitalInputKey);
            }
            for (int indexCount = 0; indexCount < mDigitalInputList.Length; indexCount++)
            {
                string pinName = mDigitalInputList[indexCount].Split('#')[0];
                string paramID = "Id_" + mDigitalInputList[indexCount].Split('#')[1];
                if (mParameterCollection.ContainsKey(paramID.Trim()))
                {
                    ParameterModel pmModel = mParameterModelListToRead[paramID];

                    getDigitalInputParameters(pinName, pmModel, ref IOCollection);
                }
            }
        }
        /// <summary>
        /// Same steps as the analog input read, for analog output pins and the localized analog
        /// output group.
        /// </summary>
        private void readAnalogOutputParameters(ref List<InputOutputModel> IOCollection)
        {
            string analogOutputKey = mResourceMgr.GetString("AOAnalogOutput", mCultureKey);

            if (!mGroupNamesOfFoundParameters.ContainsKey(analogOutputKey))
            {
                mGroupNamesOfFoundParameters.Add(analogOutputKey, analogOutputKey);
            }
            for (int indexCount = 0; indexCount < mAnalogOutputList.Length; indexCount++)
            {
                string pinName = mAnalogOutputList[indexCount].Split('#')[0];
                string paramID = "Id_" + mAnalogOutputList[indexCount].Split('#')[1];

                if (mParameterCollection.ContainsKey(paramID.Trim()))
                {
                    ParameterModel pmModel = mParameterModelListToRead[paramID];

                    getAnalogOutputParameters(pinName, pmModel, ref IOCollection);
                }

            }
        }
        /// <summary>
        /// Same steps as the analog input read, for digital output pins and the localized digital
        /// output group.
        /// </summary>
        private void readDigitalOutputParameters(ref List<InputOutputModel> IOCollection)
        {
            string digitalOutputKey = mResourceMgr.GetString("DODigitalOutput", mCultureKey);
            if (!mGroupNamesOfFoundParameters.ContainsKey(digitalOutputKey))
            {
                mGroupNamesOfFoundParameters.Add(digitalOutputKey, digitalOutputKey);
            }
            for (int indexCount = 0; indexCount < mDigitalOutputList.Length; indexCount++)
            {
                string pinName = mDigitalOutputList[indexCount].Split('#')[0];
                string paramID = "Id_" + mDigitalOutputList[indexCount].Split('#')[1];

                if (mParameterCollection.ContainsKey(paramID.Trim()))
                {
                    ParameterModel pmModel = mParameterModelListToRead[paramID];

                    getDigitalOutputParameters(pinName, pmModel, ref IOCollection);
                }
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Narrows the current view to rows whose group name equals selectedGroup and restores the
        /// grouping. Because it filters the current view rather than the full list, switching from
        /// one group to another needs a new ReadManualIOParameters call in between. "All" leaves
        /// the view unchanged and only moves to its first item.
        /// </summary>
        public void RebuildManualIOCollectionForGroup(string selectedGroup)
        {
            if (ManualIOCollection == null) return;

            // Only filter non-"All" groups
            if (selectedGroup != "All")
            {
                var filtered = ManualIOCollection
                    .Cast<InputOutputModel>()
                    .Where(x => x.IOModel.GroupName == selectedGroup)
                    .ToList();

                // Assigning through the property raises PropertyChanged for the new view.
                ManualIOCollection = new ListCollectionView(filtered);
                ManualIOCollection.GroupDescriptions.Clear();
                ManualIOCollection.GroupDescriptions.Add(new PropertyGroupDescription("IOModel.GroupName"));
            }

            // Selects the first row; on an empty view there is no current item afterwards.
            ManualIOCollection.MoveCurrentToFirst();
        }
        
        #region Public Methods
        /// <summary>
        /// Rebuilds the whole view from the pin lists in a fixed order, analog inputs, digital
        /// inputs, analog outputs, then digital outputs, which is also the row order in the list.
        /// Each call re-reads values into the shared models and replaces ManualIOCollection.
        /// </summary>
        public void ReadManualIOParameters()
        {
            // Replaced on each call so it only lists the groups visited in this pass.
            mGroupNamesOfFoundParameters = new Dictionary<string, string>();

            List<InputOutputModel> IOCollection = new List<InputOutputModel>();
            if (mAnalogInputList != null)
            {
                readAnalogInputParameters(ref IOCollection);
            }
            if (mDigitalInputList != null)
            {
                readDigitalInputParameters(ref IOCollection);
            }
            if (mAnalogOutputList != null)
            {
                readAnalogOutputParameters(ref IOCollection);
            }

            if (mDigitalOutputList != null)
            {
                readDigitalOutputParameters(ref IOCollection);
            }

            ManualIOCollection = new ListCollectionView(IOCollection);
            // Grouping by the nested IOModel.GroupName path places each row under its localized
            // group header.
            ManualIOCollection.GroupDescriptions.Add(new PropertyGroupDescription("IOModel.GroupName"));

            // The first call ends by storing the DI status IDs. The flag is cleared when
            // mManualIOFirstKey is anything but the empty string, and from then on digital input
            // rows read their status parameters.
            if (mIsFirstTimeManual)
            {
                if (mManualIOFirstKey != "")
                {
                    mIsFirstTimeManual = false;
                }

                mDictDIStatusID["DI1"] = "Id_1056202";
                mDictDIStatusID["DI2"] = "Id_1056219";
                mDictDIStatusID["DI3"] = "Id_1056236";
            }
        }
        #endregion Public Methods


        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Event Methods

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Event Methods

    }

}
