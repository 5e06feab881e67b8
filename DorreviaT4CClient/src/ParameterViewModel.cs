/*
 * Builds bindable ParameterModel rows from a dictionary of IParameter, keeping only the rows the
 * current function mode allows. The full constructor stores the controller, names, device key and
 * mode, reads the display temperature unit, then calls loadParameters. That method fetches the
 * product config and map manager. getParameterFields resolves the map file and its column names,
 * and addParametersToCollection reads each parameter through those names, filters it by mode and
 * read-only flag, and hands it to addCollection. addCollection formats the values by data type,
 * applies dynamic limits, and appends a model. Per-parameter values travel through instance fields
 * rather than locals, so a field not re-read for a parameter keeps the previous parameter's value.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class ParameterViewModel
    {
        public ICollectionView Parameters { get; private set; }
        public ICollectionView GroupedParameters { get; private set; }

        /// <summary>
        /// Source list for both views and for GetParameterNames; rows are appended in dictionary
        /// key order.
        /// </summary>
        public List<ParameterModel> mListParameters = new List<ParameterModel>();
        readonly Dictionary<string, IParameter> mParameterCollection = new Dictionary<string, IParameter>();
        readonly IController mController = null;

        /// <summary>
        /// Assigned only by the full constructor. With the parameterless constructor they stay
        /// empty and no parameters are ever loaded.
        /// </summary>
        readonly string mName0 = string.Empty, mName2 = string.Empty, mDeviceKey = string.Empty;
        /// <summary>
        /// Column names looked up once per map file in getParameterFields and reused for every
        /// parameter.
        /// </summary>
        string mFileName, mKeyColName, mParameterNameColName, mMinimulValueColName, mMaximumValueColName, mDynMinValueColName, mDynMaxValueColName,
            mMenuCodeColName, mDecimalColName, mDatatypeColName, mGroupColName, mUnitColName, mReadOnlyColName, mDescripColName, mEnumColName, mDefaultAccessColName;
        /// <summary>
        /// Read from the Decimal column and passed to ConvertToF as text.
        /// </summary>
        float mScale = 0;
        /// <summary>
        /// Scratch fields overwritten for each parameter in turn by addParametersToCollection and
        /// addCollection.
        /// </summary>
        string mMenuCodeValue, mDatatypeVal, mDefaultAccessVal, mKey, mParamName, mGroupValue, mDefaultValue,
        mDefaultValColName, mDefaultUnit, mUnit, mReadonlyValue, mMaximumValue, mMinimulValue, mDynMinValue
        , mDynMaxValue, mValue, mEnum, mOEMValue, mSVCValue, mSHPValue, mDescription;
        string mVisibilityColName = string.Empty;
        string mDecimalValue = string.Empty;
        readonly string mTempUnitsettings = string.Empty;
        /// <summary>
        /// Foreground is fixed; the background is reset per parameter in addCollection, white
        /// normally and grey when the raw read-only value is "1".
        /// </summary>
        readonly Brush mForegroundBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#000000"));
        Brush mBackgroundBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFFFFF"));
        /// <summary>
        /// Never changed after initialisation, so every model starts with IsHiddenByFilter false.
        /// </summary>
        readonly bool mIsHiddenByFilter = false;
        Visibility mVisibility = Visibility.Visible;
        /// <summary>
        /// Defaults to Daily, but only the full constructor's value matters for filtering.
        /// </summary>
        readonly FunctionMode mMode = FunctionMode.Daily;
        bool mReadOnly = false;

        public ParameterViewModel() { }

        /// <summary> Method to get the parameter list </summary>
        public System.Windows.Forms.AutoCompleteStringCollection GetParameterNames()
        {
            System.Windows.Forms.AutoCompleteStringCollection parameterName = new System.Windows.Forms.AutoCompleteStringCollection();
            if (mListParameters != null)
            {
                List<string> parameterNameList = mListParameters.Select(x => x.ParameterName).ToList();
                if (parameterNameList.Count > 0)
                {
                    parameterName.AddRange(parameterNameList.ToArray());
                }
            }
            return parameterName;
        }

        /// <summary> controller </summary>
        public ParameterViewModel(IController controller, string name0, string name2, Dictionary<string, IParameter> parameterCollection, string deviceKey, FunctionMode mode)
        {
            mController = controller;
            mName0 = name0;
            mName2 = name2;
            mDeviceKey = deviceKey;
            mMode = mode;

            controller.GetTempratureUnit(out mTempUnitsettings);
            mParameterCollection = parameterCollection;

            loadParameters(parameterCollection);
        }

        /// <summary>
        /// The list stays empty unless the collection, controller, Name0, product config and map
        /// manager are all present.
        /// </summary>
        private void loadParameters(Dictionary<string, IParameter> parameterCollection)
        {
            IMAPMgr mapMgr = null;
            IProductConfig productconfig = null;
            if (parameterCollection != null && mController != null)
            {
                productconfig = mController.GetproductConfig();
                mapMgr = mController.GetMapMgr();
                if (!string.IsNullOrEmpty(mName0) && productconfig != null && mapMgr != null)
                {
                    getParameterFields(productconfig, mapMgr, parameterCollection);
                }
            }
        }

        /// <summary> Get the parameter fields </summary>

        private void getParameterFields(IProductConfig productconfig, IMAPMgr mapMgr, Dictionary<string, IParameter> parameterCollection)
        {
            productconfig.GetProductConfigInfo(mName0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out mFileName);

            //For MPK controller, if controller is EKC, the map file is seperate
            if (mName0 == "MPK" && mName2.Contains("EKC"))
            {
                mFileName = "MPK_EKC_Mapfile.xml";
            }

            productconfig.GetProductConfigInfo(mName0, "MAPFILE", "KEY", "VALUE", out mKeyColName);
            mapMgr.GetColumnName(mFileName, "Name", out mParameterNameColName);
            mapMgr.GetColumnName(mFileName, "Enum", out mEnumColName);
            mapMgr.GetColumnName(mFileName, "GroupName", out mGroupColName);
            mapMgr.GetColumnName(mFileName, "Help", out mDescripColName);
            mapMgr.GetColumnName(mFileName, "MinimumValue", out mMinimulValueColName);
            mapMgr.GetColumnName(mFileName, "MaximumValue", out mMaximumValueColName);
            mapMgr.GetColumnName(mFileName, "DynMinValue", out mDynMinValueColName);
            mapMgr.GetColumnName(mFileName, "DynMaxValue", out mDynMaxValueColName);
            mapMgr.GetColumnName(mFileName, "MenuCode", out mMenuCodeColName);
            mapMgr.GetColumnName(mFileName, "Datatype", out mDatatypeColName);
            mapMgr.GetColumnName(mFileName, "DefaultAccess", out mDefaultAccessColName);
            mapMgr.GetColumnName(mFileName, "DefaultValue", out mDefaultValColName);
            mapMgr.GetColumnName(mFileName, "Decimal", out mDecimalColName);
            mapMgr.GetColumnName(mFileName, "Unit", out mUnitColName);
            mapMgr.GetColumnName(mFileName, "MenuCode", out mMenuCodeColName);
            mapMgr.GetColumnName(mFileName, "ReadOnly", out mReadOnlyColName);

            // Only EKE1X looks up a Visibility column; for other controllers mVisibilityColName
            // stays empty.
            if (mName0.ToUpper() == "EKE1X")
            {
                mapMgr.GetColumnName(mFileName, "Visibility", out mVisibilityColName);
            }

            // Must run after every column name above is set, since each parameter is read through
            // them.
            addParametersToCollection(parameterCollection);
        }

        private void addParametersToCollection(Dictionary<string, IParameter> parameterCollection)
        {
            // Iterates a snapshot of the keys taken with ToList.
            foreach (string iPKey in parameterCollection.Keys.ToList())
            {
                IParameter iParameter = null;
                // The key comes from the same dictionary, so the lookup finds it. The null check
                // only skips entries stored with a null value.
                parameterCollection.TryGetValue(iPKey, out iParameter);
                if (iParameter != null)
                {
                    iParameter.GetColumnValue(mKeyColName, out mKey);

                    iParameter.GetColumnValue(mParameterNameColName, out mParamName);
                    iParameter.GetColumnValue(mMinimulValueColName, out mMinimulValue);
                    iParameter.GetColumnValue(mMaximumValueColName, out mMaximumValue);
                    // The check uses the literal column name "DynMin" in the parameter's own
                    // table, not a mapped name. When that column is absent, both dynamic fields
                    // keep whatever the previous parameter left in them.
                    if(iParameter.ParameterDataRow.Table.Columns.Contains("DynMin"))
                    {
                        iParameter.GetColumnValue(mDynMinValueColName, out mDynMinValue);
                        iParameter.GetColumnValue(mDynMaxValueColName, out mDynMaxValue);
                    }
                    iParameter.GetColumnValue(mMenuCodeColName, out mMenuCodeValue);
                    iParameter.GetColumnValue(mDatatypeColName, out mDatatypeVal);
                    iParameter.GetColumnValue(mDefaultAccessColName, out mDefaultAccessVal);
                    iParameter.GetColumnValue(mDecimalColName, out mScale);
                    iParameter.GetColumnValue(mGroupColName, out mGroupValue);
                    iParameter.GetColumnValue(mDefaultValColName, out mDefaultValue);
                    iParameter.GetColumnValue(mUnitColName, out mUnit);

                    // For numeric types, the current value is converted from mUnit to the unit id
                    // from getUnitUniqueId. The stored value is overwritten with the parsed result
                    // when that text differs from the default text, except when ReadOnly is 3 or
                    // 5.
                    if (mDatatypeVal == "FLOAT" || mDatatypeVal == "INT" || mDatatypeVal == "DOUBLE")
                    {
                        string destUnitUniqueId = getUnitUniqueId(iParameter);
                        string convertedDefaultValue;

                        mController.ConvertToF(mUnit, destUnitUniqueId, iParameter.Value, mScale.ToString(), out convertedDefaultValue);
                        if (mDefaultValue != convertedDefaultValue && iParameter.ReadOnly != 5 && iParameter.ReadOnly != 3)
                        {
                            iParameter.Value = float.Parse(convertedDefaultValue);
                        }
                    }

                    iParameter.GetColumnValue(mMenuCodeColName, out mMenuCodeValue);
                    iParameter.GetColumnValue(mReadOnlyColName, out mReadonlyValue);
                    iParameter.GetColumnValue(mDescripColName, out mDescription);
                    iParameter.GetColumnValue(mEnumColName, out mEnum);

                    int mReadOnlyValueString = -1;
                    // NumberStyles.Float lets "1.0" parse as 1. On failure, TryParse sets the
                    // result to 0 rather than keeping -1, so non-numeric text counts as not
                    // read-only.
                    int.TryParse(mReadonlyValue, NumberStyles.Float, CultureInfo.InvariantCulture, out mReadOnlyValueString);
                    mReadOnly = mReadOnlyValueString == 1;

                    // Extended and SuperExtended modes show every parameter. Daily mode shows
                    // everything for AK-CC25; otherwise it hides raw read-only values "1" and "9".
                    // For example, in Daily mode "9" is hidden and "2" is shown. Any other mode
                    // shows nothing.
                    bool isPermissionAllowed = mMode == FunctionMode.Extended || mMode == FunctionMode.SuperExtended ||
                    (mMode == FunctionMode.Daily &&
                    (mName0 == "AK-CC25" || (mReadonlyValue != "1" && mReadonlyValue != "9")));

                    if (isPermissionAllowed)
                    {
                        // Passing true means addCollection always runs its body from this call.
                        addCollection(iParameter, true);
                    }
                }
            }
        }

        /// <summary>
        /// Prefers a UnitUniqueId column. Otherwise it uses the current mUnit value as the column
        /// name to read, so it depends on mUnit having been set for this parameter first.
        /// </summary>
        public string getUnitUniqueId(IParameter iParameter)
        {
            string unitUniqueId;

            if (iParameter.ParameterDataRow.Table.Columns.Contains("UnitUniqueId"))
            {
                iParameter.GetColumnValue("UnitUniqueId", out unitUniqueId);
            }
            else
            {
                iParameter.GetColumnValue(mUnit, out unitUniqueId);
            }

            return unitUniqueId;
        }

        /// <summary>  Method to add parameters to a collection, which will be used for binding
        /// visible - set visible value to hide and show parameters </summary>

        private void addCollection(IParameter iParameter, bool IsWriteOnly)
        {
            if (IsWriteOnly)
            {
                float fDefValue = 0;
                string[] names = null;
                bool circleVisible = false;
                string enumelatedText = string.Empty;

                // An empty group falls back to the controller name, so every row gets a group.
                if (string.IsNullOrEmpty(mGroupValue)) mGroupValue = mName0;
                // Default text that does not parse leaves fDefValue at 0, which feeds the enum
                // lookups and the changed-value comparison below.
                float.TryParse(mDefaultValue, out fDefValue);
                mDefaultUnit = string.Empty;

                // A null data type throws here. A type not matched by any case leaves the value
                // fields as they were before.
                switch (mDatatypeVal.ToUpper())
                {
                    // ResolveAccessLevelEnum must return at least three parts. The default is
                    // shown as the three joined with spaces, and the current value's parts become
                    // SHP, SVC and OEM in that order.
                    case "ALENUM":
                        mController.GetEnumNames(mDeviceKey, mEnum, out names);
                        string[] accessLevelValue = null;
                        mController.ResolveAccessLevelEnum(fDefValue, out accessLevelValue);
                        mDefaultValue = accessLevelValue[0] + " " + accessLevelValue[1] + " " + accessLevelValue[2];

                        mValue = iParameter.Value.ToString();
                        mController.ResolveAccessLevelEnum(iParameter.Value, out accessLevelValue);
                        mSHPValue = accessLevelValue[0]; mSVCValue = accessLevelValue[1]; mOEMValue = accessLevelValue[2];

                        mMinimulValue = string.Empty;
                        mMaximumValue = string.Empty;
                        break;
                    // Writable enums show the default as enum text unless the raw read-only value
                    // is "1" or "2". Read-only enums blank the limits, default and unit, and map
                    // the resolved value back to enum text, which requires ResolveValue to return
                    // integer text.
                    case "ENUM":
                        if (mEnum != null)
                        {
                            if (!mReadOnly)
                            {
                                mController.GetEnumNames(mDeviceKey, mEnum, out names);
                                mController.GetEnumName(mDeviceKey, mEnum, (int)fDefValue, out enumelatedText);
                                if (mReadonlyValue != "1" && mReadonlyValue != "2")
                                {
                                    mDefaultValue = enumelatedText;
                                }
                                else
                                {
                                    mDefaultValue = string.Empty;
                                }

                                mController.GetEnumName(mDeviceKey, mEnum, (int)iParameter.Value, out enumelatedText);

                                mValue = enumelatedText;
                                mMinimulValue = string.Empty;
                                mMaximumValue = string.Empty;
                            }
                            if (mReadOnly)
                            {
                                mMinimulValue = string.Empty;
                                mMaximumValue = string.Empty;
                                mDefaultValue = string.Empty;
                                mUnit = string.Empty;
                                mDefaultUnit = string.Empty;
                                mController.GetEnumNames(mDeviceKey, mEnum, out names);
                                mController.ResolveValue(mDeviceKey, iParameter, iParameter.Value.ToString(), out mValue);
                                if (!string.IsNullOrEmpty(mValue))
                                {
                                    mController.GetEnumName(mDeviceKey, mEnum, int.Parse(mValue), out enumelatedText);
                                    mValue = enumelatedText;
                                }
                            }
                        }
                        break;
                    // An empty string value is shown as "0".
                    case "STRING":
                        if (!string.IsNullOrEmpty(iParameter.StringValue))
                        {
                            mValue = iParameter.StringValue;
                        }
                        else
                        {
                            mValue = "0";
                        }
                        break;

                    case "FLOAT":
                    case "INT":
                    case "DOUBLE":
                        // AK-CC55 and AK-CC25 convert through the parameter's own UnitUniqueId.
                        // Without one, only the raw value is shown, and unit, limits and default
                        // keep the values read from the columns.
                        if (mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "AK-CC25")
                        {
                            string iDestUnitUniqueId = string.Empty;
                            iParameter.GetColumnValue("UnitUniqueId", out iDestUnitUniqueId);

                            if (!string.IsNullOrEmpty(iDestUnitUniqueId))
                            {
                                mController.CheckAndConvertUnitInfo(mTempUnitsettings, mUnitColName, iDestUnitUniqueId, mDefaultValColName,
                                                                                    mMinimulValueColName, mMaximumValueColName, mReadOnlyColName, mDecimalColName,
                                                                                    iParameter, out mUnit, out mDefaultValue, out mMinimulValue, out mMaximumValue,
                                                                                    out mValue, out mDecimalValue);
                            }
                            else
                            {
                                mValue = iParameter.Value.ToString();
                            }
                        }
                        else
                        {
                            mController.CheckAndConvertUnitInfo(mTempUnitsettings, mUnitColName, mDefaultValColName,
                                                                                    mMinimulValueColName, mMaximumValueColName, mReadOnlyColName, mDecimalColName,
                                                                                    iParameter, out mUnit, out mDefaultValue, out mMinimulValue, out mMaximumValue,
                                                                                    out mValue, out mDecimalValue);
                        }

                        break;
                    // Writable bits resolve both the default and the current value through
                    // ResolveValue, so the two are comparable texts for the marker below.
                    case "BIT":
                        if (mReadOnly)
                        {
                            mMinimulValue = string.Empty;
                            mMaximumValue = string.Empty;
                            mDefaultValue = string.Empty;
                            mUnit = string.Empty;
                            mDefaultUnit = string.Empty;
                            mController.ResolveValue(mDeviceKey, iParameter, iParameter.Value.ToString(), out mValue);
                        }
                        else
                        {
                            mMinimulValue = string.Empty;
                            mMaximumValue = string.Empty;
                            mUnit = string.Empty;
                            mDefaultUnit = string.Empty;
                            mController.GetEnumNames(mDeviceKey, mEnum, out names);

                            mController.ResolveValue(mDeviceKey, iParameter, fDefValue.ToString(), out mDefaultValue);
                            mController.ResolveValue(mDeviceKey, iParameter, iParameter.Value.ToString(), out mValue);
                        }


                        break;
                }

                // Raw read-only "1" gets a grey background and no marker. Otherwise the marker
                // shows when the current value differs from the default. For example, default "5"
                // with Value 5 shows no marker, while Value 6 shows one.
                if (mReadonlyValue != "1")
                {
                    mDefaultUnit = mUnit;

                    mBackgroundBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFFFFF"));


                    if (mDatatypeVal.ToUpper() == "BIT" && !mReadOnly)
                    {
                        if (!mDefaultValue.Equals(mValue)) { circleVisible = true; }
                    }
                    else
                    {
                        if (fDefValue != iParameter.Value) { circleVisible = true; }
                    }
                }
                else
                {
                    mBackgroundBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#d4d4d8"));
                }


                // Construct the Group name
                string groupName = string.Empty;
                // The first segment is dropped and the rest are joined with dashes, so "A|B|C"
                // becomes "B-C". SubGroupName keeps the full "A|B|C".
                if (mGroupValue.Contains("|"))
                {
                    var temp = mGroupValue.Split('|');
                    var result = temp.Where((source, index1) => index1 != 0).ToArray();
                    groupName = string.Join("-", result);
                }
                else
                {
                    groupName = mGroupValue;
                }

                // mDynMinValue names another parameter whose value is converted to the display
                // temperature unit. It must exist in mParameterCollection or the reads below
                // throw. CRO families only raise the minimum: static "2" with converted "4" gives
                // "4", and converted "1" keeps "2". Other families always take the converted
                // value.
                if (!string.IsNullOrEmpty(mDynMinValue))
                {
                    IParameter iParameterGet = null;
                    string tempValue = string.Empty;
                    string destUnit = string.Empty;
                    string convertedValue = string.Empty;
                    string destMapScale = string.Empty;

                    mParameterCollection.TryGetValue(mDynMinValue, out iParameterGet);
                    mController.GetTempratureUnit(out destUnit);
                    iParameterGet.GetColumnValue("Unit", out tempValue);
                    iParameterGet.GetColumnValue("Decimal", out destMapScale);

                    // For these two models the UnitUniqueId column replaces the Unit column as the
                    // source unit.
                    if (mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "AK-CC25")
                    {
                        iParameterGet.GetColumnValue("UnitUniqueId", out tempValue);
                    }

                    mController.ConvertToF(destUnit, tempValue, iParameterGet.Value, destMapScale, out convertedValue);

                    if (Constants.CROControllerFamilies.Contains(mName0, StringComparer.OrdinalIgnoreCase))
                    {
                        if (float.Parse(convertedValue) > float.Parse(mMinimulValue))
                        {
                            mMinimulValue = convertedValue.ToString();
                        }
                    }
                    else
                    {
                        mMinimulValue = convertedValue.ToString();
                    }
                }

                // Mirrors the minimum logic: CRO families only lower the maximum, and others
                // always replace it.
                if (!string.IsNullOrEmpty(mDynMaxValue))
                {
                    IParameter iParameterSet = null;
                    string tempValue = string.Empty;
                    string destUnit = string.Empty;
                    string convertedValue = string.Empty;
                    string destMapScale = string.Empty;

                    mParameterCollection.TryGetValue(mDynMaxValue, out iParameterSet);
                    mController.GetTempratureUnit(out destUnit);
                    iParameterSet.GetColumnValue("Unit", out tempValue);
                    iParameterSet.GetColumnValue("Decimal", out destMapScale);

                    if (mName0.ToUpper() == "AK-CC55" || mName0.ToUpper() == "AK-CC25")
                    {
                        iParameterSet.GetColumnValue("UnitUniqueId", out tempValue);
                    }

                    mController.ConvertToF(destUnit, tempValue, iParameterSet.Value, destMapScale, out convertedValue);
                    if (Constants.CROControllerFamilies.Contains(mName0, StringComparer.OrdinalIgnoreCase))
                    {
                        if(float.Parse(convertedValue) < float.Parse(mMaximumValue))
                        {
                            mMaximumValue = convertedValue.ToString();
                        }
                    }
                    else
                    {
                        mMaximumValue = convertedValue.ToString();
                    }
                }
                // Dots, commas and pipes are removed before comparing, so both "32767" and
                // "3276.7" match and are shown as "***".
                if ((mName0 == "EKE-100" || mName0 == "EKE-110") && Regex.Replace(iParameter.Value.ToString(), "[.|,]", "", RegexOptions.None, TimeSpan.FromMilliseconds(200)) == "32767")
                {
                    mValue = "***";
                }
                //New logic for making parameter visible incase of PNU supported controllers
                if (Constants.pnuSupportedFamilies.Contains(mName0) && !iParameter.IsVisible)
                {
                    mVisibility = Visibility.Collapsed;
                }
                else
                {
                    mVisibility = Visibility.Visible;
                }

                mListParameters.Add(new ParameterModel()
                {
                    Key = mKey,
                    ParameterName = mParamName,
                    Minvalue = mMinimulValue,
                    Maxvalue = mMaximumValue,
                    Datatype = mDatatypeVal,
                    GroupName = groupName,
                    SubGroupName = mGroupValue,
                    Unit = mUnit,
                    DefaultUnit = mDefaultUnit,
                    DefaultValue = mDefaultValue,
                    MenuCode = mMenuCodeValue,
                    Value = mValue,
                    OEMValue = mOEMValue,
                    SVCValue = mSVCValue,
                    SHPValue = mSHPValue,
                    FavouritesValue = iParameter.IsFavourite,
                    Enum = names,
                    CircleVisible = circleVisible,
                    Description = mDescription,

                    AccessValue = new string[4] { "ReadOnly", "WriteOnly", "NotVisible", "ReadWrite" },
                    ReadOnly = mReadOnly,
                    IsEnabled = !mReadOnly,
                    ForegroundBrush = mForegroundBrush,
                    BackgroundBrush = mBackgroundBrush,
                    IsHiddenByFilter = mIsHiddenByFilter,
                    ManualStatus = mValue,
                    EnumText = mEnum,
                    Visibility = mVisibility
                });

                // Both views are rebuilt after every append, so once loading ends they cover the
                // whole list. GroupedParameters groups rows by GroupName.
                Parameters = CollectionViewSource.GetDefaultView(mListParameters);
                GroupedParameters = new ListCollectionView(mListParameters);
                GroupedParameters.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            }
        }
    }
}
