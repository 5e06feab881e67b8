/*
 * Builds and shows a window listing the parameters whose value read from the controller differs
 * from a reference value: the project value in offline mode, or the stored default otherwise. The
 * constructor keeps the caller's three parameter dictionaries, sets the thread culture from the
 * controller's default language, reads the map-file group column name and then calls
 * ShowComparisonReport. That method walks the display-model dictionary and drops entries missing
 * from either parameter collection or filtered by IsParameterExcluded. It formats both values by
 * data type and keeps only differing rows, both as ParameterPrint entries for saving and as
 * CompareReportModel rows for the grid. The save button hands the kept entries to ComparisonReport
 * for printing.
 */
namespace Dorrevia.T4CClient.Views
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Dorrevia.Framework;
    using Dorrevia.T4CClient;
    using Dorrevia.T4CClient.models;
    using Dorrevia.T4CClient.Utility;
    using Dorrevia.T4CClient.Utils;

    public partial class CompareReport : Window
    {
        #region private members
        /// <summary>
        /// Controller used for language, enum names, unit conversion and value resolution.
        /// </summary>
        private IController mController = null;
        private ConnectedDeviceInfo mProjectInfo = null;
        private CultureInfo mCultureKey = null;
        /// <summary>
        /// Decides which reference value is compared and which of grid columns 5 and 6 is shown.
        /// </summary>
        private FunctionMode mode;
        /// <summary>
        /// Group column name read from the map file in the constructor and passed to the
        /// invisible-group filter.
        /// </summary>
        private string mGroupName = string.Empty;
        /// <summary>
        /// Display models keyed by parameter key. They drive the report loop and supply names, menu
        /// codes, units, limits and, outside offline mode, default values.
        /// </summary>
        private Dictionary<string, ParameterModel> mDataGridCollection;
        private readonly IProductConfig mProductConfig;
        /// <summary>
        /// Project-side parameters keyed like mDataGridCollection; rows whose key is missing here
        /// are skipped.
        /// </summary>
        private Dictionary<string, IParameter> mCurrentCollection;
        /// <summary>
        /// Parameters read from the device; they supply the controller value of each row.
        /// </summary>
        private Dictionary<string, IParameter> mDeviceParameterCollection;
        private readonly IMAPMgr mMapMgr;
        /// <summary>
        /// Differing entries kept for the saved report, filled by ShowComparisonReport and read by
        /// the save button.
        /// </summary>
        private List<ParameterPrint> parameterList = new List<ParameterPrint>();
        /// <summary>
        /// Home page whose progress text is hidden once the grid is filled.
        /// </summary>
        private IHomePage homeWindow;
        #endregion
        #region c-tor

        /// <summary>
        /// Culture is set on the current thread before the report is built, so number formatting in
        /// ShowComparisonReport, such as ToString("F2"), follows the controller's default language.
        /// </summary>
        public CompareReport(IController ICONTROLLER, ConnectedDeviceInfo ProjectInfo, FunctionMode mMode, Dictionary<string, IParameter> parameterCollection,
            Dictionary<string, IParameter> deviceParameterCollection, Dictionary<string, ParameterModel> parameterModelListToRead, IHomePage mHomePage)
        {
            InitializeComponent();

            this.mController = ICONTROLLER;
            mProjectInfo = ProjectInfo;
            this.mode = mMode;
            mDataGridCollection = parameterModelListToRead;
            mCurrentCollection = parameterCollection;
            mDeviceParameterCollection = deviceParameterCollection;
            mMapMgr = ICONTROLLER.GetMapMgr();
            mProductConfig = ICONTROLLER.GetproductConfig();
            homeWindow = mHomePage;
            string strLanguageKey = string.Empty;

            // If either language lookup does not return SUCCESSFUL, the thread culture stays
            // unchanged.
            if (this.mController != null)
            {
                int iRes = mController.GetDefaultLanguage(out strLanguageKey);
                if (iRes == (int)enErrorStatus.SUCCESSFUL)
                {
                    iRes = mController.GetLanguageCulture(strLanguageKey, out mCultureKey);
                    if (iRes == (int)enErrorStatus.SUCCESSFUL)
                    {
                        Thread.CurrentThread.CurrentCulture = mCultureKey;
                        Thread.CurrentThread.CurrentUICulture = mCultureKey;
                    }
                }
            }
            string strMapFile = string.Empty;
            // Resolves the map file for this device model and reads its column names; only the
            // group column name is stored, in mGroupName.
            mProductConfig.GetProductConfigInfo(mProjectInfo.Name0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out strMapFile);
            string strPNU;
            mMapMgr.GetColumnName(strMapFile, "PNU", out strPNU);
            string strMenuCode;
            mMapMgr.GetColumnName(strMapFile, "MenuCode", out strMenuCode);
            string strDatatype;
            mMapMgr.GetColumnName(strMapFile, "Datatype", out strDatatype);
            string strReadOnly;
            mMapMgr.GetColumnName(strMapFile, "ReadOnly", out strReadOnly);
            string strUnit;
            mMapMgr.GetColumnName(strMapFile, "Unit", out strUnit);
            string strDefaultValue;
            mMapMgr.GetColumnName(strMapFile, "DefaultValue", out strDefaultValue);
            string strMinimumValue;
            mMapMgr.GetColumnName(strMapFile, "MinimumValue", out strMinimumValue);
            string strMaximumValue;
            mMapMgr.GetColumnName(strMapFile, "MaximumValue", out strMaximumValue);
            string strDecimal;
            mMapMgr.GetColumnName(strMapFile, "Decimal", out strDecimal);
            string strName;
            mMapMgr.GetColumnName(strMapFile, "Name", out strName);
            string strEnumText;
            mMapMgr.GetColumnName(strMapFile, "Enum", out strEnumText);
            mMapMgr.GetColumnName(strMapFile, "GroupName", out mGroupName);

            // The report is built inside the constructor, so the grid is already filled when the
            // window is shown.
            ShowComparisonReport();
        }


        /// <summary>
        /// Prefers the UnitUniqueId column when the parameter's data table has one and falls back
        /// to Unit. The result is passed to ConvertToF as the unit identifier.
        /// </summary>
        private string getUnitUniqueId(IParameter iParameter)
        {
            string unit;
            if (iParameter.ParameterDataRow.Table.Columns.Contains("UnitUniqueId"))
            {
                iParameter.GetColumnValue("UnitUniqueId", out unit);
            }
            else
            {
                iParameter.GetColumnValue("Unit", out unit);
            } 
            return unit;
        }

        /// <summary>
        /// Create comparison report.
        /// </summary>
        private void ShowComparisonReport()
        {
            // Clears the grid and rebuilds it from the three dictionaries, then binds the list of
            // differing rows.
            dgCompareReport.Items.Clear();
            List<CompareReportModel> reportModelList = new List<CompareReportModel>();
            float floatVal = 0; float values = 0;

            // Keys are read by position with ElementAt, so the loop visits every entry of
            // mDataGridCollection in its enumeration order.
            for (int i = 0; i < mDataGridCollection.Count; i++)
            {
                Thread.Sleep(10);
                ParameterPrint parameterPrint = new ParameterPrint();
                string strParamType = string.Empty;
                string strVisibility = string.Empty;
                ParameterModel parameterModelToRead = null;

                // The trimmed key is used for lookups in all three dictionaries.
                string parameterKey = mDataGridCollection.Keys.ElementAt(i).Trim();
                parameterModelToRead = mDataGridCollection[parameterKey];

                IParameter iParameter;
                mCurrentCollection.TryGetValue(parameterKey, out iParameter);
                // Rows without a project-side parameter are skipped.
                if (iParameter == null)
                    continue;
                IParameter deviceValues;
                mDeviceParameterCollection.TryGetValue(parameterKey, out deviceValues);
                string strDefaultValue;
                iParameter.GetColumnValue("DefaultValue", out strDefaultValue);
                iParameter.GetColumnValue("Datatype", out strParamType);
                string strUnitType;
                // Temperature unit setting passed to every ConvertToF call below.
                mController.GetTempratureUnit(out strUnitType);
                // A row needs a device value and either a shown visibility or the one model name
                // checked here, for which hidden parameters are listed too.
                if (deviceValues != null && iParameter != null && (parameterModelToRead.Visibility == ParameterVisibility.eShow || mProjectInfo.Name0.ToUpper() == "ERC11x".ToUpper()))
                {
                    string strCurrentGroupVisibility;
                    string strCurrentParameterVisibility;
                    if (IsParameterExcluded(parameterKey, out strCurrentGroupVisibility, out strCurrentParameterVisibility))
                        continue;

                    parameterPrint.Name = parameterModelToRead.ParameterName.ToString();
                    parameterPrint.MenuCode = parameterModelToRead.MenuCode.ToString();
                    parameterPrint.Unit = parameterModelToRead.Unit.ToString();
                    parameterPrint.GroupName = parameterModelToRead.GroupName;
                    string strDefaultValueLocal = string.Empty;
                    string strControllerValue = string.Empty;
                    string strUnitUniqueId = string.Empty;

                    int nDefault;
                    iParameter.GetColumnValue("DefaultValue", out nDefault);

                    // Formatting depends on the data type. Enum turns both numbers into enum names
                    // and leaves the limits empty. FLOAT converts units and shows two decimals.
                    // BIT resolves values to text. Any other type converts like FLOAT but uses the
                    // default float format.
                    if (strParamType.ToUpper() == "Enum".ToUpper())
                    {
                        parameterPrint.MinValue = string.Empty;
                        parameterPrint.MaxValue = string.Empty;
                        // In offline mode the reference is the project value converted to an enum
                        // name. Otherwise it is the default text already held in the display
                        // model.
                        if (mode == FunctionMode.OFFLINE)
                        {
                            mController.GetEnumName(mProjectInfo.DeviceKey, parameterModelToRead.EnumText, (int)iParameter.Value, out strDefaultValueLocal);
                            parameterPrint.DefaultValue = strDefaultValueLocal;
                        }
                        else
                        {
                            parameterPrint.DefaultValue = parameterModelToRead.DefaultValue;
                        }
                        
                        mController.GetEnumName(mProjectInfo.DeviceKey, parameterModelToRead.EnumText, (int)deviceValues.Value, out strControllerValue);
                        parameterPrint.Value = strControllerValue;
                    }
                    else if (strParamType.ToUpper() == "FLOAT".ToUpper())
                    {
                      strUnitUniqueId  =  getUnitUniqueId(iParameter);

                        string strNoOfDecimal;
                        iParameter.GetColumnValue("Decimal", out strNoOfDecimal);
                        parameterPrint.MinValue = parameterModelToRead.Minvalue;
                        parameterPrint.MaxValue = parameterModelToRead.Maxvalue;
                        mController.ConvertToF(strUnitType, strUnitUniqueId, deviceValues.Value, strNoOfDecimal, out strControllerValue);

                        // Example: a converted device value of 5.5 becomes 5.50. Text that does
                        // not parse yields 0 and shows 0.00.
                        float.TryParse(strControllerValue.Trim(), out floatVal);
                        parameterPrint.Value = floatVal.ToString("F2");

                        if (mode == FunctionMode.OFFLINE)
                        {
                            mController.ConvertToF(strUnitType, strUnitUniqueId, iParameter.Value, strNoOfDecimal, out strDefaultValueLocal);

                            float tempValueF;
                            float.TryParse(strDefaultValueLocal.Trim(), out tempValueF);
                            parameterPrint.DefaultValue = tempValueF.ToString("F2");
                        }
                        else
                        {
                            float temp;
                            // Outside offline mode the model's default text is parsed and
                            // formatted the same way, so 5.5 and 5.50 compare as equal.
                            float.TryParse(parameterModelToRead.DefaultValue.Trim(), out temp);
                            parameterPrint.DefaultValue = temp.ToString("F2");
                        }
                    }
                    else if (strParamType.ToUpper() == "BIT".ToUpper())
                    {
                        string strResolvedValue;
                        // ResolveValue receives the parameter object and its value as text, and
                        // returns the display text used for the comparison.
                        mController.ResolveValue(mProjectInfo.DeviceKey, deviceValues, deviceValues.Value.ToString(), out strResolvedValue);
                        parameterPrint.Value = strResolvedValue;

                        if (mode == FunctionMode.OFFLINE)
                        {
                            string strParameterValue;
                            mController.ResolveValue(mProjectInfo.DeviceKey, iParameter, iParameter.Value.ToString(), out strParameterValue);
                            parameterPrint.DefaultValue = strParameterValue;
                        }
                        else
                        {
                            parameterPrint.DefaultValue = parameterModelToRead.DefaultValue;
                        }                      
                    }
                    else
                    {
                        strUnitUniqueId = getUnitUniqueId(iParameter);

                        string strNoOfDecimal;
                        iParameter.GetColumnValue("Decimal", out strNoOfDecimal);
                        parameterPrint.MinValue = parameterModelToRead.Minvalue;
                        parameterPrint.MaxValue = parameterModelToRead.Maxvalue;

                        mController.ConvertToF(strUnitType, strUnitUniqueId, deviceValues.Value, strNoOfDecimal, out strControllerValue);
                        float.TryParse(strControllerValue.Trim(), out floatVal);
                        // Unlike FLOAT, this uses the default format of the current culture, so
                        // 5.5 shows without a trailing zero.
                        parameterPrint.Value = floatVal.ToString();

                        if (mode == FunctionMode.OFFLINE)
                        {
                            mController.ConvertToF(strUnitType, strUnitUniqueId, iParameter.Value, strNoOfDecimal, out strDefaultValueLocal);

                            float tempValueF;
                            float.TryParse(strDefaultValueLocal.Trim(), out tempValueF);
                            parameterPrint.DefaultValue = tempValueF.ToString();
                        }
                        else
                        {
                            float temp;
                            float.TryParse(parameterModelToRead.DefaultValue.Trim(), out temp);
                            parameterPrint.DefaultValue = temp.ToString();
                        }                        
                    }                    
                    // A row is kept only when the formatted reference and controller texts differ.
                    // The comparison is exact string equality, so both sides must be formatted
                    // alike.
                    if (parameterPrint.DefaultValue.ToString() != parameterPrint.Value.ToString() && ((values < 32678f) || (mProjectInfo.Name0.ToUpper() == "AK-CC25") || (mProjectInfo.Name0.ToUpper() == "AK-CC55")))
                    {
                        parameterList.Add(parameterPrint);
                        CompareReportModel compareReport = CreateCompareReportModel(parameterPrint);
                        reportModelList.Add(compareReport);
                    }
                }
            }
            // Column 5 is shown only in service-test mode and column 6 only in offline mode; the
            // indexes follow the grid's column order.
            dgCompareReport.Columns[5].Visibility = mode == FunctionMode.SERVICETEST ? Visibility.Visible : Visibility.Collapsed;
            dgCompareReport.Columns[6].Visibility = mode == FunctionMode.OFFLINE ? Visibility.Visible : Visibility.Collapsed;
            dgCompareReport.ItemsSource = reportModelList;
            // Hides the home page progress text once the grid is bound.
            homeWindow.hideProgressText();
        }

        private bool IsParameterExcluded(string Key, out string groupVisibility, out string visibility)
        {
            // The caller passes only keys it has already found in mCurrentCollection, so this
            // indexer lookup finds an entry.
            IParameter iParameter = mCurrentCollection[Key];
            groupVisibility = visibility = string.Empty;
            string strCopyType;
            iParameter.GetColumnValue("CopyType", out strCopyType);
            int pnu;
            iParameter.GetColumnValue("PNU", out pnu);
            bool isExceptionExist = mProjectInfo.Name0.ToUpper() == "AK-CC25".ToUpper() || mProjectInfo.Name0.ToUpper() == "AK-CC55".ToUpper();
            // The checks run in order, and the first match excludes the parameter. Example: PNU
            // 40000 on a model outside the two named here is excluded, while PNU 100 passes on to
            // the next checks.
            if (pnu > 32768 && !isExceptionExist)
                return true;

            if (Key.Contains("#"))
                return true;
            SkipInvisibleGroup toSkipInvisibleGroup = new SkipInvisibleGroup();

            if (toSkipInvisibleGroup.skipInvisibleGroup(mGroupName, mCurrentCollection, iParameter, mProjectInfo.Name0))
            {
                return true;
            }

            int nReadOnly;
            iParameter.GetColumnValue("ReadOnly", out nReadOnly);

            // ReadOnly 1 excludes in every mode, 9 excludes only in offline mode, and copy type N
            // excludes in every mode except service test.
            if (nReadOnly == 1 || (mode == FunctionMode.OFFLINE && nReadOnly == 9) || (strCopyType == "N" && mode != FunctionMode.SERVICETEST))
            {
                return true;
            }

            if (mProjectInfo.Name0.ToUpper() == "AK-CC55".ToUpper() ||
                mProjectInfo.Name0.ToUpper() == "EKE-100".ToUpper() ||
                mProjectInfo.Name0.ToUpper() == "EKE-110".ToUpper()||
                mProjectInfo.Name0.ToUpper() == "EKF".ToUpper()   ||
                mProjectInfo.Name0.ToUpper() == "EKE1X".ToUpper() ||
                mProjectInfo.Name0.ToUpper() == "EIM".ToUpper())
            {
                // Only for the listed models are the visibility outs filled; in every other case
                // they stay empty.
                iParameter.GetColumnValue("GroupVisibility", out groupVisibility);
                iParameter.GetColumnValue("Visibility", out visibility);
                // Only these exact texts count as hidden; any other visibility expression leaves
                // the parameter in the report.
                if (groupVisibility == "0" || groupVisibility == "0 == 1"
                    || visibility == "0" || visibility == "0 > 1")
                    return true;
            }
            
            return false;
        }

        /// <summary>
        /// Create the report model object based on the parameter print.
        /// </summary>
        /// <param name="parameterPrint">Parameter print model object</param>
        /// <returns>Model object for compare report model.</returns>
        private CompareReportModel CreateCompareReportModel(ParameterPrint parameterPrint)
        {
            // Offline mode puts the reference value in FileValue; other modes put it in
            // DefaultValue. The unused one of the two stays empty.
            string defaultValue = string.Empty;
            string fileValue = string.Empty;
            string controllerValue = string.Empty;

            if (mode == FunctionMode.OFFLINE)
            {
                fileValue = parameterPrint.DefaultValue;
                controllerValue = parameterPrint.Value;
            }
            else
            {
                defaultValue = parameterPrint.DefaultValue;
                controllerValue = parameterPrint.Value;
            }

            return new CompareReportModel()
            {
                GroupName = parameterPrint.GroupName,
                MenuCode = parameterPrint.MenuCode,
                Name = parameterPrint.Name,
                DefaultValue = defaultValue,
                FileValue = fileValue,
                ControllerValue = controllerValue,
                MinValue = parameterPrint.MinValue,
                MaxValue = parameterPrint.MaxValue
            };
        }
        #endregion

        #region Is key down trap click
        /// <summary>
        /// Get window direct control
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts DragMove, which requires that button to be pressed while
            // it runs.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        #endregion

        #region Button Clicks
        /// <summary>
        /// Button event after clicking push button close
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnSaveReport_Click(object sender, RoutedEventArgs e)
        {
            // Hands the differing entries collected while the window was built to ComparisonReport
            // for printing.
            ComparisonReport comparisonReport = new ComparisonReport(this.mController, this.mProjectInfo, mode, parameterList);
            comparisonReport.printComparisonReportViewer();
        }

        /// <summary>
        /// closing the current window
        /// </summary>
        /// <param name="sender">btnClosed button</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnClosed_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
