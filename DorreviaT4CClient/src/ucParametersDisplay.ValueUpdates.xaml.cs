/*
 * Applies edited or quick-setup values to device parameters in a parameter display control and
 * queues them for writing. A manual edit enters at manualLostFocus, which reads the control's text
 * or selection and calls updateValues. updateValues expands the key into its '#' aliases and
 * converts the value per data type in setValueBasedOnDatatype into a display value and a check
 * value. It then validates that value, adds it to mWriteParameterCollection, runs rules and, in
 * service test, saves online. Dynamic min/max dependencies can push new limits onto other
 * parameters and re-enter updateValues for them, while readQuickSetupFile fills mTempQWCollection
 * from a quick-setup script and the main-switch helpers decide whether a protected write proceeds
 * after a confirmation dialog.
 */
namespace Dorrevia.T4CClient
{
    #region Using
    using Dorrevia.Framework;
    using Dorrevia.T4CClient.Utility;
    using Dorrevia.Utility;
    using Microsoft.ApplicationInsights.DataContracts;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    #endregion

    /// <summary>
    /// Class for Parameter Display in UI
    /// </summary>
    public partial class ucParametersDisplay
    {
        #region Config Parameter Display Methods

        /// <summary>
        /// Gets the saved list based on access level and updates the value in textboxes/combobox UI
        /// </summary>
        ///
        ///
        /// <param name="uniqueID">
        /// The unique id.
        /// </param>
        /// <param name="datatype">
        /// The datatype.
        /// </param>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        private void readQuickSetupFile(string uniqueID, string datatype, int index, string value)
        {
            var projecttype = string.Empty;
            var name2 = string.Empty;
            var name1 = string.Empty;
            var name0 = string.Empty;

            string deviceKey;

            // The connected device supplies the names and key only when the mode is not offline
            // and it has a device key; offline work, or a device without a key, uses the open
            // project's values instead.
            if (mMode != FunctionMode.OFFLINE && !string.IsNullOrEmpty(mConnectedDeviceInfo.DeviceKey))
            {
                projecttype = mConnectedDeviceInfo.Name3;
                name2 = mConnectedDeviceInfo.Name2;
                name1 = mConnectedDeviceInfo.Name1;
                name0 = mConnectedDeviceInfo.Name0;
                deviceKey = mConnectedDeviceInfo.DeviceKey;
            }
            else
            {
                projecttype = mProjectInfo.Name3;
                name2 = mProjectInfo.Name2;
                name1 = mProjectInfo.Name1;
                name0 = mProjectInfo.Name0;
                deviceKey = mProjectInfo.DeviceKey;
            }

            // When checkQuickSettingSupportedController returns true for the family name, nothing
            // is read and mTempQWCollection is left unchanged.
            if (checkQuickSettingSupportedController(name0))
            {
                return;
            }

            var appType = string.Empty;
            // The application type from the controller, together with name2, selects the
            // quick-setup file name built next.
            mController.GetAppTypeByName13(name0, name1, projecttype, out appType);

            // File Path definition
            string fileName = $@"C:\ProgramData\Appdata\KoolProg\QuickWizard_{appType}_{name2}.txt";

            if (!File.Exists(fileName))
            {
                // The fallback needs name2 to contain a dot followed by at least one character.
                // Example: name2 "1.23" searches for "QuickWizard_<appType>_1.2*.txt" and takes
                // the first match. With no match no dependent values are added.
                string firstSetting = name2.Split('.')[1][0].ToString();
                string directoryPath = Path.GetDirectoryName(fileName);
                // Directory.GetFiles throws DirectoryNotFoundException when the folder is absent;
                // with several matches, the chosen file is whichever the enumeration returns
                // first, not the first by name.
                fileName = Directory.GetFiles(directoryPath, $"QuickWizard_{appType}_{name2.Split('.')[0] + "." + firstSetting}*.txt").FirstOrDefault();
            }

            // Read whole Lines of the file
            var source = fileName == null ? new string[0] : File.ReadAllLines(fileName);

            // oncaseFlag marks that the scan is inside the wanted block; both passes below reuse
            // it, so the first pass clears it at its closing break for the second pass to start
            // outside a block.
            bool oncaseFlag = false;
            IParameter mSelectedParameter = null;
            string enumCol = string.Empty;
            // The data type test ignores case. For enum parameters the incoming value is a display
            // name and is stored as its enum integer; other types store the value as given. Either
            // way an existing entry for uniqueID is kept, so the first value recorded for a key
            // wins.
            if (datatype.ToUpper() == "Enum".ToUpper())
            {
                int enumValue = -1;
                // mSelectedParameter is read straight after the lookup, so uniqueID must be
                // present in mParameterCollection.
                this.mParameterCollection.TryGetValue(uniqueID, out mSelectedParameter);
                mSelectedParameter.GetColumnValue(this.mEnumColumnName, out enumCol);
                // GetEnumValue maps the display name in the parameter's enum column to its
                // integer; enumValue starts at -1 ahead of the call.
                this.mController.GetEnumValue(deviceKey, enumCol, value, out enumValue);

                if (!this.mTempQWCollection.ContainsKey(uniqueID))
                {
                    this.mTempQWCollection.Add(uniqueID, enumValue.ToString());
                }
            }
            else
            {
                this.mParameterCollection.TryGetValue(uniqueID, out mSelectedParameter);
                if (!this.mTempQWCollection.ContainsKey(uniqueID))
                {
                    this.mTempQWCollection.Add(uniqueID, value);
                }
            }

            // caselist holds the lines of the outer block for uniqueID, from its case line through
            // its closing break line, for the second pass to search.
            List<string> caselist = new List<string>();

            // First Case Check 1 - True, 2 - 3 ,4 - 4 ,5 - 5 etc..
            foreach (string lines in source)
            {
                // Only a line that is exactly two tabs, "case", the key and a colon opens the
                // block; extra spaces or a different indent do not match. Such a line has two
                // tabs, so the tab count test below holds for it.
                if (lines == $"\t\tcase {uniqueID}:")
                {
                    int tabCounts = lines.Count(x => x == '\t');
                    if (tabCounts < 3)
                    {
                        oncaseFlag = true;
                    }
                }

                // Lines are collected while inside the block, so the opening case line and the
                // closing break line both become part of caselist.
                if (oncaseFlag)
                {
                    caselist.Add(lines);
                }

                // The block ends at the first line that is exactly three tabs then "break;";
                // breaks of inner cases have more tabs and do not match this exact string, so they
                // do not end the outer block.
                if (lines.Equals("\t\t\tbreak;") && oncaseFlag)
                {
                    int tabCounts = lines.Count(x => x == '\t');
                    if (tabCounts == 3)
                    {
                        oncaseFlag = false;
                        break;
                    }
                }
            }

            // Second Case Check 1,2 - 3 , 3 - 4 ,4 - 5 etc..
            foreach (string lines in caselist)
            {
                // Inside the outer block the inner case for index is a line of exactly four tabs,
                // "case", the index and a colon.
                if (lines == $"\t\t\t\tcase {index}:")
                {
                    int tabCounts = lines.Count(x => x == '\t');

                    if (tabCounts == 4)
                    {
                        oncaseFlag = true;
                    }
                }

                // Every line containing "SetVar" after the inner case and before its five-tab
                // break is parsed as a key and a number. Example: five tabs then "SetVar(P7,
                // 2.5);" splits at the comma into a part ending "SetVar(P7" and " 2.5);", giving
                // key "P7" and value 2.5; float.Parse uses the current culture and accepts the
                // leading space.
                if (oncaseFlag && lines.Contains("SetVar"))
                {
                    string[] num = lines.Split(',');
                    string setVarKey = num[0].Split('(')[1];
                    float setVarValue = float.Parse(num[1].Split(')')[0]);
                    // The dependent key is looked up in mParameterCollection and its parameter is
                    // read straight away, so the key must be present.
                    this.mParameterCollection.TryGetValue(setVarKey, out mSelectedParameter);
                    mSelectedParameter.GetColumnValue("Datatype", out datatype);

                    // The number is stored as its current-culture string, so 2.5 becomes "2.5" or
                    // "2,5" depending on culture, and only when the key has no entry yet.
                    if (!this.mTempQWCollection.ContainsKey(setVarKey))
                    {
                        this.mTempQWCollection.Add(setVarKey, setVarValue.ToString());
                    }
                }

                // The five-tab break closes the inner case and stops the pass, so SetVar lines of
                // later inner cases are ignored.
                if (lines.Equals("\t\t\t\t\tbreak;") && oncaseFlag)
                {
                    int tabCounts = lines.Count(x => x == '\t');
                    if (tabCounts == 5)
                    {
                        oncaseFlag = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The check key.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="keyList">
        /// The key list.
        /// </param>
        private void CheckKey(string key, ref List<string> keyList)
        {
            // Entries of mMultipleKeyList are split at '#'. FindAll matches by substring, then
            // only entries whose part before '#' equals key are added after key itself. Example:
            // key "P1" with list {"P1#1", "P1#2", "P10#1"} matches all three, but keyList becomes
            // {"P1", "P1#1", "P1#2"}.
            var multiList = this.mMultipleKeyList.FindAll(x => x.Contains(key));
            keyList.Add(key);
            if (multiList.Count > 0)
            {
                foreach (var multikey in multiList)
                {
                    var multiKeySplit = multikey.Split('#');
                    if (key == multiKeySplit[0])
                    {
                        keyList.Add(multikey);
                    }
                }

                if (keyList.Count < multiList.Count)
                {
                    keyList.Add(key);
                }
            }
        }

        /// <summary>
        /// The check duplicate key.
        /// </summary>
        /// <param name="keyList">
        /// The key list.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        private void checkDuplicateKey(ref List<string> keyList, string key)
        {
            // A '#' suffix is dropped first, so editing either "P1" or "P1#2" expands to the same
            // base key and its aliases. keyList is appended to, not cleared, so callers pass an
            // empty list or clear it between uses.
            if (key.Contains('#'))
            {
                var keyList_s = key.Split('#');
                key = keyList_s[0];
            }

            this.CheckKey(key, ref keyList);

            if (keyList.Count < 1)
            {
                keyList.Add(key);
            }
        }

        /// <summary>
        /// The add key to dependent alarm collection.
        /// </summary>
        /// <param name="key_1">
        /// The key.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        private void addKeyToDependentAlarmCollection(string key_1, ParameterModel parameterModel)
        {
            // Only the first model per key is kept; updateValues clears this collection at its
            // start.
            if (!this.mDependantAlarmCollection.ContainsKey(key_1))
            {
                this.mDependantAlarmCollection.Add(key_1, parameterModel);
            }
        }

        /// <summary>
        /// The check config params savecollection.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void getResultForSaveCollection(ref int result)
        {
            // operation is refreshed from getMode before each check so
            // checkConfigParamsSavecollection receives the current mode; result receives its
            // return value.
            this.operation = this.getMode();
            result = this.checkConfigParamsSavecollection(this.mWriteParameterCollection, this.operation);
        }

        /// <summary>
        /// The set value for bit data.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="deviceKey">
        /// The device key.
        /// </param>
        /// <param name="key_1">
        /// The key.
        /// </param>
        /// <param name="chkValue">
        /// The chk value.
        /// </param>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        private void setValueForBitData(ref string value, string deviceKey, string key_1, ref string chkValue, IParameter iParameter, ParameterModel parameterModel)
        {
            // The new bit state comes from the model's display value, not from the value passed
            // in, which is overwritten here.
            value = parameterModel.Value;
            string enumColName;
            iParameter.GetColumnValue(this.mEnumColumnName, out enumColName);
            int bitPosition;

            iParameter.GetColumnValue("BitPosition", out bitPosition);
            int enumValue;
            this.mController.GetEnumValue(deviceKey, enumColName, value, out enumValue);

            string enumString;
            // The current combined value for this key comes from resolveBitValueFromUI as a number
            // string; Convert.ToUInt16 rounds it to the nearest integer and throws
            // OverflowException outside 0 to 65535.
            this.resolveBitValueFromUI(key_1, iParameter, out enumString);

            float enumFloat = float.Parse(enumString);
            var enumInt = Convert.ToUInt16(enumFloat);
            var lsb = (byte)(enumInt >> 8);
            var msb = (byte)(enumInt & 0xff);
            // The BitArray is built from the low byte then the high byte, so index 0 is the least
            // significant bit of the 16-bit value and bitPosition must lie in 0 to 15. Example:
            // combined value 5 (binary 101), bitPosition 1 and a nonzero enum value give 7.
            var bitarray = new BitArray(new[] { msb, lsb });
            // Any nonzero enum integer sets the bit; only 0 clears it.
            if (enumValue == 0)
            {
                bitarray[bitPosition] = false;
            }
            else
            {
                bitarray[bitPosition] = true;
            }

            var array = new int[1];

            // CopyTo packs the 16 bits into the low bits of one int, which becomes both the
            // display value and chkValue.
            bitarray.CopyTo(array, 0);  // Result updated in array [0] index
            value = array[0].ToString();
            chkValue = value;
        }

        /// <summary>
        /// The set value for alEnum data in config view
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="deviceKey">
        /// The device key.
        /// </param>
        /// <param name="chkValue">
        /// The chk value.
        /// </param>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        private void setValueForALEnumData(ref string value, string deviceKey, ref string chkValue, IParameter iParameter, ParameterModel parameterModel)
        {
            string enumColName;
            iParameter.GetColumnValue(this.mEnumColumnName, out enumColName);
            // The model's three access-level columns are each converted from display names to enum
            // integers below.
            string sConfigValue = parameterModel.SHPValue;
            string scConfigValue = parameterModel.SVCValue;
            string oConfigValue = parameterModel.OEMValue;

            // Starts from the low byte of the parameter's current value; the passed-in value is
            // ignored and replaced by the packed result.
            float enumValue1 = iParameter.Value;
            var enumInt = Convert.ToUInt16(enumValue1);
            var msb = (byte)(enumInt & 0xff);
            var bitarray = new BitArray(new[] { msb });

            int enumValue;
            this.mController.GetEnumValue(deviceKey, enumColName, sConfigValue, out enumValue);
            // Each level's enum integer goes to updateAccessLevelInBits with a bit pair, (1,0),
            // (3,2) and (5,4) in that order, and that method edits the same BitArray by ref.
            this.updateAccessLevelInBits(enumValue, 1, 0, ref bitarray);

            this.mController.GetEnumValue(deviceKey, enumColName, scConfigValue, out enumValue);
            this.updateAccessLevelInBits(enumValue, 3, 2, ref bitarray);

            this.mController.GetEnumValue(deviceKey, enumColName, oConfigValue, out enumValue);
            this.updateAccessLevelInBits(enumValue, 5, 4, ref bitarray);

            var array = new int[1];

            // The 8 bits pack into the int's low byte, giving a result from 0 to 255.
            bitarray.CopyTo(array, 0);  // Result updated in array [0] index
            value = array[0].ToString();
            chkValue = value;
        }

        /// <summary>
        /// Checks if is enum visibility parameter.
        /// </summary>
        /// <param name="iParameter"></param>
        /// <returns></returns>
        private bool isEnumVisibilityParameter(IParameter iParameter)
        {
            var Enumvisible = false;
            var deviceFamily = this.getName0();
            // Only the two families named here can have enum-visibility parameters; for every
            // other family this returns false without reading the column. A non-empty
            // EnumVisibility column marks the parameter.
            if (deviceFamily == "AK-CC55" || deviceFamily == "AK-CC25")
            {
                iParameter.GetColumnValue("EnumVisibility", out string islinked);

                Enumvisible = string.IsNullOrEmpty(islinked) ? false : true;
            }
            return Enumvisible;
        }

        /// <summary>
        /// Set value nos Enum Visibility Parameter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="deviceKey"></param>
        /// <param name="iParameter"></param>
        /// <param name="parameterModel"></param>
        /// <param name="from"></param>
        private void setValueNonEnumVisibilityParameter(ref string value, string deviceKey, IParameter iParameter, ParameterModel parameterModel, string from)
        {
            // An empty value means nothing was entered or selected, so the model's current display
            // text is used instead.
            if (!string.IsNullOrEmpty(value))
            {
                // Quick-wizard callers pass the enum integer as text, which is turned into its
                // display name for the model and back into an integer string for value; int.Parse
                // throws FormatException on non-integer text. Enum-visibility parameters skip this
                // and keep value unchanged. Other callers pass the display name and only update
                // the model.
                if (from == "DatagridQWParameters" || from == "QUICKWIZARD")
                {
                    if (!this.isEnumVisibilityParameter(iParameter))
                    {
                        iParameter.GetColumnValue(this.mEnumColumnName, out string enumColName);
                        this.mController.GetEnumName(deviceKey, enumColName, int.Parse(value), out string enumValue);
                        // TriggedByCode is true only while the model value is assigned and is
                        // reset right after.
                        TriggedByCode = true;
                        parameterModel.Value = enumValue;
                        TriggedByCode = false;
                        this.mController.GetEnumValue(deviceKey, enumColName, enumValue, out int enumValue1);
                        value = enumValue1.ToString();
                        // mHideParameterList is emptied after each quick-wizard enum update.
                        this.mHideParameterList.Clear();
                    }
                }
                else
                {
                    TriggedByCode = true;
                    parameterModel.Value = value;
                    TriggedByCode = false;
                }
            }
            else
            {
                value = parameterModel.Value;
            }
        }

        /// <summary>
        /// Get the enum value from the enum list
        /// </summary>
        /// <param name="value"></param>
        /// <param name="deviceKey"></param>
        /// <param name="iParameter"></param>
        /// <param name="from"></param>
        /// <param name="enumValue"></param>
        private void getEnumValueFromEnumList(ref string value, string deviceKey, IParameter iParameter, string from, out int enumValue)
        {
            iParameter.GetColumnValue(this.mEnumColumnName, out string enumColName);
            // Quick-wizard callers hold an integer string, so it is mapped to a name and back to
            // its integer, and value is rewritten; other callers hold a display name, so only
            // enumValue is filled and value keeps the name. Both paths empty mHideParameterList.
            if (from == "DatagridQWParameters" || from == "QUICKWIZARD")
            {
                this.mController.GetEnumName(deviceKey, enumColName, int.Parse(value), out string enumValue2);

                this.mController.GetEnumValue(deviceKey, enumColName, enumValue2, out enumValue);
                value = enumValue.ToString();
                this.mHideParameterList.Clear();
            }
            else
            {
                this.mController.GetEnumValue(deviceKey, enumColName, value, out enumValue);
                this.mHideParameterList.Clear();
            }

        }

        /// <summary>
        /// Set Enum Data
        /// </summary>
        /// <param name="value"></param>
        /// <param name="deviceKey"></param>
        /// <param name="key_1"></param>
        /// <param name="chkValue"></param>
        /// <param name="iParameter"></param>
        /// <param name="parameterModel"></param>
        /// <param name="from"></param>
        private void setValueForEnumData(ref string value, string deviceKey, string key_1, ref string chkValue, IParameter iParameter, ParameterModel parameterModel, string from)
        {
            // The model's display value is set before the main-switch and application refreshes
            // run.
            this.setValueNonEnumVisibilityParameter(ref value, deviceKey, iParameter, parameterModel, from);

            // The family test uses the connected device's name; the first comparison is
            // case-sensitive, the second ignores case. The main-switch and application keys
            // refresh their related UI right away.
            if (this.mConnectedDeviceInfo.Name0 == "AK-CC55" || this.mConnectedDeviceInfo.Name0.ToUpper() == "AK-CC25")
            {
                if (key_1 == this.mMainswitch_key)
                {
                    this.readAndSetIOMainSwitch();
                }

                if (key_1 == this.mApplicationUniqueID)
                {
                    this.txtApplicationManual.Text = this.readAKCCApplicationValue();
                }
            }

            int enumValue;

            this.getEnumValueFromEnumList(ref value, deviceKey, iParameter, from, out enumValue);
            // For any caller other than "NotQWParameter", value is by now an integer string, so
            // the model is set again to its display name and enumValue is re-read from that name.
            // For "NotQWParameter", value keeps the display name while chkValue gets the integer.
            if (from != "NotQWParameter")
            {
                iParameter.GetColumnValue(this.mEnumColumnName, out string enumColName);
                this.mController.GetEnumName(deviceKey, enumColName, int.Parse(value), out string enumValue3);

                TriggedByCode = true;
                parameterModel.Value = enumValue3;
                TriggedByCode = false;
                this.mController.GetEnumValue(deviceKey, enumColName, enumValue3, out enumValue);
            }

            // Quick-setup visibility is refreshed after every enum update, whatever the caller;
            // chkValue is the enum integer as text, the form updateValues compares and queues for
            // writing.
            this.setVisibilityForQuickSetup();
            chkValue = enumValue.ToString();
        }

        private void readAndSetIOMainSwitch()
        {
            var mainSwitchIOValue = this.readManualIOMainSwitchValue();
            this.chkIOManualColumnVisibility(mainSwitchIOValue);
        }

        /// <summary>
        /// The set Numeric data.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="decimalValue">
        /// The decimal value.
        /// </param>
        /// <param name="key_1">
        /// The key.
        /// </param>
        /// <param name="chkValue">
        /// The chk value.
        /// </param>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        /// <param name="from">
        /// The from.
        /// </param>
        private void setValueForNumericData(ref string value, ref string decimalValue, string key_1, ref string chkValue, IParameter iParameter, ParameterModel parameterModel, string from)
        {
            string unit;

            // Only quick-wizard callers convert, and only when the unit settings contain "°F"; the
            // text passes through ConvertToF with the parameter's UnitUniqueId and the caller's
            // decimalValue, so float.Parse must accept value first.
            if ((from == "QUICKWIZARD" || from == "DatagridQWParameters") && this.mTempUnitSettings.Contains("°F"))
            {
                iParameter.GetColumnValue("UnitUniqueId", out string UnitUniqueId);
                this.mController.ConvertToF(this.mTempUnitSettings, UnitUniqueId, float.Parse(value), decimalValue, out value);
            }

            try
            {
                // Float and double values get their precision set by checkDecimalPrecision; other
                // numeric types are reparsed and reprinted, so for example "12.0" becomes "12"
                // where '.' is the decimal separator.
                if (iParameter.DataType.ToUpper() == "FLOAT" || iParameter.DataType.ToUpper() == "DOUBLE")
                {
                    this.txtValidation.checkDecimalPrecision(iParameter, ref value);
                }
                else
                {
                    value = float.Parse(value).ToString();
                }
            }
            catch (Exception ex)
            {
                // Any exception while formatting empties value, which skips the conversion below
                // and makes validateChangedValue report an invalid entry; the message is logged.
                value = "";
                this.mLogFile.LogData(Constants.LOGFILE_PATH, ex.Message);
            }

            unit = this.getUnitUniqueId(iParameter);
            // decimalValue is overwritten with the parameter's decimal column, so the caller sees
            // that value after this call.
            iParameter.GetColumnValue(this.mDecimalColumnName, out decimalValue);

            if (value != "")
            {
                // Text with a comma is parsed with the de-DE number format, so "12,5" reads as
                // 12.5; other text uses the current culture.
                var floatValue = value.Contains(",") ? float.Parse(value, CultureInfo.GetCultureInfo("de-DE").NumberFormat) : float.Parse(value);

                if (value != "")
                {
                    // chkValue is the value passed through ConvertToC with the parameter's unit;
                    // it is what gets compared with the stored value and written, while value
                    // stays as shown.
                    this.mController.ConvertToC(this.mTempUnitSettings, unit, floatValue, decimalValue, out chkValue);
                    // Entries from "QUICKWIZARD" leave the model's display value untouched; every
                    // other caller, including "DatagridQWParameters", shows the formatted value.
                    if (from != "QUICKWIZARD")
                    {
                        TriggedByCode = true;
                        parameterModel.Value = value;
                        TriggedByCode = false;
                    }
                }

                // The graph receives chkValue for each non-empty value.
                this.updateGraphValue(key_1, chkValue);
            }
        }

        /// <summary>
        /// This method will set the value based on data type
        /// </summary>
        /// <param name="key_1">
        /// The Key
        /// </param>
        /// <param name="dataType">
        /// The Datatype
        /// </param>
        /// <param name="value">
        /// The Value
        /// </param>
        /// <param name="parameterModel">
        /// The ParameterModel
        /// </param>
        /// <param name="iParameter">
        /// The IParameter
        /// </param>
        /// <param name="decimalValue">
        /// The decimalValue
        /// </param>
        /// <param name="deviceKey">
        /// The deviceKey
        /// </param>
        /// <param name="from">
        /// The From
        /// </param>
        public void setValueBasedOnDatatype(string key_1, string dataType, ref string value, ParameterModel parameterModel, IParameter iParameter, ref string decimalValue, string deviceKey, string from, out string chkValue)
        {
            // chkValue stays empty for unrecognized data types, and value is then left as passed
            // in.
            chkValue = string.Empty;
            // Data type names are compared without case; INT, FLOAT and DOUBLE share the numeric
            // path.
            if (dataType.ToUpper() == "FLOAT" || dataType.ToUpper() == "INT" || dataType.ToUpper() == "DOUBLE")
            {
                this.setValueForNumericData(ref value, ref decimalValue, key_1, ref chkValue, iParameter, parameterModel, from);
            }
            else if (dataType.ToUpper() == "Enum".ToUpper())
            {
                this.setValueForEnumData(ref value, deviceKey, key_1, ref chkValue, iParameter, parameterModel, from);
            }
            else if (dataType.ToUpper() == "ALENUM")
            {
                this.setValueForALEnumData(ref value, deviceKey, ref chkValue, iParameter, parameterModel);
            }
            else if ((dataType.ToUpper() == "BIT" && iParameter.ReadOnly == 0) || (dataType.ToUpper() == "BIT" && iParameter.ReadOnly == 99))
            {
                // BIT parameters are handled only when ReadOnly is 0 or 99; other bit parameters
                // fall through with an empty chkValue.
                this.setValueForBitData(ref value, deviceKey, key_1, ref chkValue, iParameter, parameterModel);
            }
        }

        /// <summary>
        /// The set default value for enum based on from.
        /// </summary>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        /// <param name="key_1">
        /// The key.
        /// </param>
        /// <param name="dataType">
        /// The data Type.
        /// </param>
        /// <param name="from">
        /// The from.
        /// </param>
        private void setDefaultValueForEnum(IParameter iParameter, ParameterModel parameterModel, string key_1, string dataType, string from, ref bool result_Value)
        {
            // Called only for an out-of-range value. Manual edits are reset: non-enum types show a
            // range message through showMsgAndHandleReset, and enums go back to their DefaultValue
            // column. Any other caller gets result_Value true, so the value is accepted even
            // though it is out of range.
            if (from == "NotQWParameter")
            {
                if (dataType.ToUpper() != "Enum".ToUpper())
                {
                    this.showMsgAndHandleReset(iParameter, parameterModel, key_1, "PleaseEnter", "ValueWithInMinAndMaxRange");
                }
                else
                {
                    iParameter.GetColumnValue("DefaultValue", out string deafultVal);
                    this.handleResetEnumValue(parameterModel, key_1, iParameter, deafultVal);
                }
            }
            else
            {
                result_Value = true;
            }
        }

        /// <summary>
        /// The validate changed value and call required method.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="chkValue">
        /// The chk value.
        /// </param>
        /// <param name="decimalValue">
        /// The decimal value.
        /// </param>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        /// <param name="key_1">
        /// The key.
        /// </param>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        /// <param name="from">
        /// The from.
        /// </param>
        /// <param name="result"></param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool validateChangedValue(string value, string chkValue, string decimalValue, IParameter iParameter, ParameterModel parameterModel, string key_1, string dataType, string from, ref int result)
        {
            // Returns true only for a non-empty value whose chkValue differs from the stored value
            // and which is either in range or comes from a caller other than "NotQWParameter".
            // result becomes 1 for an in-range change or for an unchanged value.
            bool result_Value = false;
            if (value != "")
            {
                // An edit equal to the stored value is not written; its display is reset through
                // handleResetValue when a model exists.
                if (!this.IsSameValue(iParameter.Value.ToString(), chkValue, decimalValue))
                {
                    // isWithInRange receives value, the display text, not chkValue.
                    if (this.isWithInRange(parameterModel, value))
                    {
                        result_Value = true;
                        result = 1;
                    }
                    else
                    {
                        this.setDefaultValueForEnum(iParameter, parameterModel, key_1, dataType, from, ref result_Value);
                    }
                }
                else
                {
                    if (parameterModel != null)
                    {
                        this.handleResetValue(parameterModel, key_1, iParameter);
                    }

                    result = 1;
                }
            }
            else
            {
                // An empty value, such as one emptied by a failed numeric parse or an empty
                // selection, shows an error message and resets the display.
                this.showMsgAndHandleReset(iParameter, parameterModel, key_1, "PleaseEnterCorrect", "Value");
            }

            return result_Value;
        }

        /// <summary>
        /// The save value for online service mode.
        /// </summary>
        /// <param name="key_1">
        /// The key.
        /// </param>
        private void saveValueForOnlineServiceMode(string key_1)
        {
            //result save the check time validation get result pass or fail.
            int result = 0;
            // Only service-test mode saves here; other modes return without saving.
            if (this.mMode == FunctionMode.SERVICETEST)
            {
                // With a BLE connection the controller is told automation parsing is on before the
                // save and off after it, so the save runs between those two calls.
                if (BleObject.mIsBleConnected)
                {
                    this.mIsAutomationParse = true;
                    this.mController.UpdateAutomationDataParse(this.mConnectedDeviceInfo.DeviceKey, ref this.mIsAutomationParse);
                }

                // A '#' alias is saved under its base key, e.g. "P1#2" as "P1".
                var key2 = key_1.Contains("#") ? key_1.Split('#')[0] : key_1;

                this.CheckAndSaveCollectionOnline(key2, ref result);
                if (BleObject.mIsBleConnected)
                {
                    this.mIsAutomationParse = false;
                    this.mController.UpdateAutomationDataParse(this.mConnectedDeviceInfo.DeviceKey, ref this.mIsAutomationParse);
                }
            }
        }

        /// <summary>
        /// For families outside the listed names, the save runs only when LastSelectedParameterKey
        /// contains key2 as a substring, or, for one family, when the dynamic min/max dependency
        /// list is non-null and non-empty; the listed families always save. Some name comparisons
        /// ignore case and others are exact.
        /// </summary>
        private void CheckAndSaveCollectionOnline(string key2, ref int result)
        {
            if (this.mConnectedDeviceInfo.Name0.ToUpper() != "AK-CC55" && this.mConnectedDeviceInfo.Name0.ToUpper() != "AK-CC25" && this.mConnectedDeviceInfo.Name0.ToUpper() != "ERC21X" && this.mConnectedDeviceInfo.Name0 != "EKC22x" && this.mConnectedDeviceInfo.Name0 != "EKE-100" && this.mConnectedDeviceInfo.Name0 != "EKE-110")
            {
                if (this.LastSelectedParameterKey.Trim().Contains(key2) || (this.mDynMinMaxDependencyList != null && this.mConnectedDeviceInfo.Name0.ToUpper() == "ERC11x".ToUpper() && this.mDynMinMaxDependencyList.Count > 0))
                {
                    this.getResultForSaveCollection(ref result);
                }
            }
            else
            {
                this.getResultForSaveCollection(ref result);
            }
        }

        /// <summary>
        /// The add bit read only keys to write collection.
        /// </summary>
        /// <param name="dataType">
        /// The data Type.
        /// </param>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="key_1">
        /// The key.
        /// </param>
        /// <param name="deviceKey">
        /// The device key.
        /// </param>
        /// <param name="chkValue">
        /// The chk value.
        /// </param>
        private void AddBitReadOnlyKeysToWriteCollection(string dataType, IParameter iParameter, string key_1, string deviceKey, string chkValue)
        {
            // Only writable BIT parameters (ReadOnly 0) pass their value on; bits with ReadOnly 99
            // are set by setValueForBitData but not propagated here.
            if (dataType.ToUpper() == "BIT" && iParameter.ReadOnly == 0)
            {
                // Each dependent bit key the controller returns, other than key_1 and keys absent
                // from mParameterCollection, gets the same chkValue, the whole packed value, with
                // no model.
                this.mController.GetDepedentBitParameterKeys(deviceKey, iParameter, out string[] depBitKeys);
                for (var i = 0; i < depBitKeys.Length; i++)
                {
                    if (!depBitKeys[i].Equals(key_1))
                    {
                        this.mParameterCollection.TryGetValue(depBitKeys[i], out IParameter dependentParameter);
                        if (dependentParameter != null)
                        {
                            this.addToWriteCollection(depBitKeys[i], chkValue, dependentParameter, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check dynamic min max value
        /// </summary>
        /// <param name="parameterModel"></param>
        /// <param name="key_1"></param>
        /// <param name="value"></param>
        /// <param name="chkValue"></param>
        private void checkDynamicMinAndMaxValue(ParameterModel parameterModel, string key_1, string value, string chkValue)
        {
            // Dependent limits are only pushed from a value that isWithInRange accepts.
            if (this.isWithInRange(parameterModel, value))
            {
                this.checkDynMinMaxDepenedency(key_1, chkValue);
            }
        }

        /// <summary>
        /// The update values.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        private void updateValues(string key, string value, string dataType)
        {
            // Runs for a manual edit and again, nested, when a dynamic min/max change clamps
            // another parameter's value.
            this.mIsFav_Search_Logs_Clicked = false;
            string decimalValue = string.Empty;
            // Each run starts with an empty dependent alarm collection and a fresh key list
            // holding the key's base and its '#' aliases.
            this.mDependantAlarmCollection.Clear();
            string deviceKey = this.getDeviceKey();
            var keyList = new List<string>();
            var result = 0;
            this.checkDuplicateKey(ref keyList, key);
            foreach (string key_1 in keyList)
            {
                // Keys without a model in mParameterModelListToRead are skipped; a key that has a
                // model must also exist in mParameterCollection, whose indexer throws
                // KeyNotFoundException otherwise.
                if (this.mParameterModelListToRead.Count > 0 && this.mParameterModelListToRead.ContainsKey(key_1))
                {
                    ParameterModel parameterModel = this.mParameterModelListToRead[key_1];
                    IParameter iParameter = this.mParameterCollection[key_1];
                    this.addKeyToDependentAlarmCollection(key_1, parameterModel);
                    string chkValue;
                    // value is passed by ref and rewritten here, so later aliases in the loop
                    // receive the converted value rather than the raw input.
                    this.setValueBasedOnDatatype(key_1, dataType, ref value, parameterModel, iParameter, ref decimalValue, deviceKey, "NotQWParameter", out chkValue);
                    // Dependency limits are pushed before validation, so they also run when the
                    // value turns out unchanged.
                    this.checkDynamicMinAndMaxValue(parameterModel, key_1, value, chkValue);

                    // On an accepted change the order matters: the row is colored, the entry is
                    // queued in the write collection, rules run, dependent bits are queued, and
                    // only then does the online save read the write collection.
                    if (this.validateChangedValue(value, chkValue, decimalValue, iParameter, parameterModel, key_1, dataType, "NotQWParameter", ref result))
                    {
                        this.setValueUIColor(iParameter.DataType, parameterModel, "#FFFBD8CA");
                        this.addToWriteCollection(key_1, chkValue, iParameter, parameterModel);
                        this.executeRule(key_1, chkValue, iParameter);
                        this.AddBitReadOnlyKeysToWriteCollection(dataType, iParameter, key_1, deviceKey, chkValue);
                        this.checkAndShowEclipse(chkValue, iParameter, parameterModel);
                        this.saveValueForOnlineServiceMode(key_1);
                    }

                    // The device address update runs for every key with a model, accepted or not.
                    this.updateDeviceAddress(key_1, value);
                    // In service test on these families, the first key's values are copied to every
                    // '#' alias, so the loop stops instead of processing and writing each alias
                    // separately.
                    if (this.updateDuplicateparamInOnline(keyList, iParameter, parameterModel))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The update duplicateparam in online.
        /// </summary>
        /// <param name="keyList">
        /// The key list.
        /// </param>
        /// <param name="iParameter">
        /// The iparameter.
        /// </param>
        /// <param name="parameterModel">
        /// The parameter model.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool updateDuplicateparamInOnline(List<string> keyList, IParameter iParameter, ParameterModel parameterModel)
        {
            // Only in service test, for the three named families, and only with more than one key;
            // in other cases this returns false and the loop in updateValues goes on.
            var isKeyDuplicated = false;
            if (this.mMode == FunctionMode.SERVICETEST && (this.getName0() == "AK-CC25" || this.getName0() == "AK-CC55" || this.getName0().ToUpper() == "EKC22x".ToUpper()) && keyList.Count > 1)
            {
                foreach (var secondaryKey in keyList)
                {
                    // The base key is skipped; every '#' alias with a model copies the display
                    // value, the stored value and the OEM and temporary default fields from the
                    // first parameter.
                    if (!secondaryKey.Contains("#"))
                    {
                        continue;
                    }

                    this.mParameterCollection.TryGetValue(secondaryKey, out IParameter secondaryParameter);
                    this.mParameterModelListToRead.TryGetValue(secondaryKey, out ParameterModel parameterModelToRead);
                    if (parameterModelToRead == null)
                    {
                        continue;
                    }

                    // TriggedByCode is held true across all the copies and cleared before
                    // checkAndShowEclipse runs for the alias.
                    TriggedByCode = true;
                    parameterModelToRead.Value = parameterModel.Value;
                    secondaryParameter.Value = iParameter.Value;
                    secondaryParameter.OEMValue1 = iParameter.OEMValue1;
                    secondaryParameter.OEMValue2 = iParameter.OEMValue2;
                    secondaryParameter.TempDefaultvalue = iParameter.TempDefaultvalue;
                    TriggedByCode = false;
                    this.checkAndShowEclipse(secondaryParameter.Value.ToString(), secondaryParameter, parameterModelToRead);
                    // Becomes true once any alias is copied, telling the caller to stop after the
                    // first key.
                    isKeyDuplicated = true;
                }
            }

            return isKeyDuplicated;
        }

        /// <summary>
        /// The manual lost focus.
        /// </summary>
        /// <param name="ctrl">
        /// The CTRL.
        /// </param>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        public void manualLostFocus(Control ctrl, string dataType)
        {
            string value = string.Empty;
            this.mDependantAlarmCollection.Clear();

            // The control's Tag holds the parameter key. Numeric types must come from a TextBox
            // and enums from a ComboBox, otherwise the cast throws InvalidCastException; other
            // types, or an enum with no selection, pass an empty value.
            string key = ctrl.Tag.ToString().Trim();
            if (dataType.ToUpper() == "FLOAT" || dataType.ToUpper() == "INT" || dataType.ToUpper() == "DOUBLE")
            {
                value = ((TextBox)ctrl).Text;
            }
            else if (dataType.ToUpper() == "Enum".ToUpper() && ((ComboBox)ctrl).SelectedItem != null)
            {
                value = ((ComboBox)ctrl).SelectedItem.ToString();
            }

            // The flag is set only when getMode returns "ONLINE" and is cleared after updateValues
            // returns, whatever the mode.
            if (this.getMode() == "ONLINE")
            {
                this.mIsWriteOperationTrigerredInServiceTest = true;
            }

            this.updateValues(key, value, dataType);
            this.mIsWriteOperationTrigerredInServiceTest = false;
        }

        /// <summary>
        /// The is dynamic min max value validity.
        /// </summary>
        /// <param name="targetKey">
        /// The target key.
        /// </param>
        /// <param name="tUnit">
        /// The tunit.
        /// </param>
        /// <param name="decimalValue">
        /// The decimal value.
        /// </param>
        /// <param name="convertedVal">
        /// The converted val.
        /// </param>
        /// <param name="objParamModel">
        /// The obj param model.
        /// </param>
        /// <param name="maxValue">
        /// The max value.
        /// </param>
        /// <param name="minValue">
        /// The min value.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool checkIsDynamicMinMaxValidity(string targetKey, string tUnit, string decimalValue, string convertedVal, ParameterModel objParamModel, out string maxValue, out string minValue)
        {
            // Reads the static limits from the parameter's mapped minimum and maximum columns and
            // returns whether convertedVal lies between them, both ends included; non-numeric
            // types always pass. Both limits pass through ConvertToF with tUnit and decimalValue
            // and are returned in that form. Example: limits 0 and 50 with convertedVal "60" give
            // false.
            string datatype = objParamModel.Datatype;
            IParameter objParamColletn = this.mParameterCollection[targetKey];
            // The project's family name wins when set; otherwise the connected device's is used.
            var name0 = !string.IsNullOrEmpty(this.mProjectInfo.Name0) ? this.mProjectInfo.Name0 : this.mConnectedDeviceInfo.Name0;
            // The product config names the map file, which in turn gives the actual column names
            // for the minimum and maximum.
            this.mProductConfig.GetProductConfigInfo(name0, "MAPFILE", "PARAMETERDISPLAY", "VALUE", out string mapFile);

            this.mMapMgr.GetColumnName(mapFile, "MinimumValue", out string minCol);
            this.mMapMgr.GetColumnName(mapFile, "MaximumValue", out string maxCol);

            objParamColletn.GetColumnValue(minCol, out minValue);
            // float.Parse uses the current culture and throws on empty or non-numeric column text.
            float minValueFloat = float.Parse(minValue);
            this.mController.ConvertToF(this.mTempUnitSettings, tUnit, minValueFloat, decimalValue, out minValue);

            objParamColletn.GetColumnValue(maxCol, out maxValue);
            float maxValueFloat = float.Parse(maxValue);
            this.mController.ConvertToF(this.mTempUnitSettings, tUnit, maxValueFloat, decimalValue, out maxValue);

            if (datatype.ToUpper() == "INT" || datatype.ToUpper() == "FLOAT" || datatype.ToUpper() == "DOUBLE")
            {
                if (float.Parse(convertedVal) >= float.Parse(minValue) && float.Parse(convertedVal) <= float.Parse(maxValue))
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// The get obj param for key input.
        /// </summary>
        /// <param name="targetKey">
        /// The target key.
        /// </param>
        /// <param name="objParam">
        /// The obj param.
        /// </param>
        private void getObjParamForKeyInput(string targetKey, out IParameter objParam)
        {
            // A pending write copy is preferred, so comparisons use the value about to be written
            // rather than the one last read.
            if (this.mWriteParameterCollection.ContainsKey(targetKey))
            {
                this.mWriteParameterCollection.TryGetValue(targetKey, out objParam);
            }
            else
            {
                this.mParameterCollection.TryGetValue(targetKey, out objParam);
            }
        }

        /// <summary>
        /// The set dynamic min max value.
        /// </summary>
        /// <param name="targetKey">
        /// The target key.
        /// </param>
        /// <param name="tUnit">
        /// The tunit.
        /// </param>
        /// <param name="decimalValue">
        /// The decimal value.
        /// </param>
        /// <param name="valMinOrMax">
        /// The val min or max.
        /// </param>
        /// <param name="convertedVal">
        /// The converted val.
        /// </param>
        /// <param name="objParamModel">
        /// The obj param model.
        /// </param>
        private void setDynamicMinMaxValue(string targetKey, string tUnit, string decimalValue, string valMinOrMax, string convertedVal, ParameterModel objParamModel)
        {
            this.getObjParamForKeyInput(targetKey, out IParameter objParam);
            // The target's current value is converted with the same unit and decimals as the new
            // limit, so the two compare on one scale.
            this.mController.ConvertToF(this.mTempUnitSettings, tUnit, objParam.Value, decimalValue, out string convertedParamVal);

            var deviceFamily = this.getName0();

            // checkIsDynamicMinMaxValidity runs first on every call. When the new limit lies
            // outside the static range and the family is in Constants.CROControllerFamilies, the
            // static limit is used instead and the target's value is left alone.
            if (!this.checkIsDynamicMinMaxValidity(targetKey, tUnit, decimalValue, convertedVal, objParamModel, out var maxValue, out var minValue) && Constants.CROControllerFamilies.Contains(deviceFamily, StringComparer.OrdinalIgnoreCase))
            {
                if (valMinOrMax == "Max")
                {
                    objParamModel.Maxvalue = maxValue;
                }
                else if (valMinOrMax == "Min")
                {
                    objParamModel.Minvalue = minValue;
                }
            }
            else
            {
                // Otherwise the new limit is applied. If the target's value already breaks it, the
                // value is clamped to the limit and written through a nested updateValues.
                // Example: a Max of 5 with a current value of 8 sets both Maxvalue and Value to 5.
                if (valMinOrMax == "Max")
                {
                    if (float.Parse(convertedParamVal) <= float.Parse(convertedVal))
                    {
                        objParamModel.Maxvalue = convertedVal;
                    }
                    else
                    {
                        objParamModel.Maxvalue = convertedVal;
                        objParamModel.Value = convertedVal;
                        // LastSelectedParameterKey holds the target only during the nested call,
                        // so the check in CheckAndSaveCollectionOnline matches it; it is cleared
                        // afterwards.
                        this.LastSelectedParameterKey = targetKey;
                        this.updateValues(targetKey, convertedVal, objParam.DataType);
                        this.LastSelectedParameterKey = string.Empty;
                    }
                }
                else if (valMinOrMax == "Min")
                {
                    // Mirrors the Max case with the comparison reversed: a value below the new
                    // minimum is raised to it.
                    if (float.Parse(convertedParamVal) >= float.Parse(convertedVal))
                    {
                        objParamModel.Minvalue = convertedVal;
                    }
                    else
                    {
                        objParamModel.Minvalue = convertedVal;
                        objParamModel.Value = convertedVal;
                        this.LastSelectedParameterKey = targetKey;
                        this.updateValues(targetKey, convertedVal, objParam.DataType);
                        this.LastSelectedParameterKey = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// The check dyn min max depenedency.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        private void checkDynMinMaxDepenedency(string key, string value)
        {
            var keyList = new List<string>();
            // Entries read as "source,Kind#target", and setDynamicMinMaxValue acts only when Kind
            // is "Max" or "Min". Example: "P1,Max#P2" makes the value of P1 the new maximum of P2.
            // The Contains filter is a substring match; the exact source check follows.
            if (this.mDynMinMaxDependencyList.Count > 0)
            {
                IEnumerable<string> itemList = this.mDynMinMaxDependencyList.Where(x => x.Contains(key));
                IParameter iparam = null;
                ParameterModel tempobj = null;

                foreach (string item in itemList)
                {
                    string splithKey = item.Split(',')[0];
                    if (splithKey == key)
                    {
                        string slaveKeyValues = item.Split(',')[1];
                        string valMaxOrMin = slaveKeyValues.Split('#')[0];
                        string targetKeys = slaveKeyValues.Split('#')[1];
                        // The target expands to its base key and '#' aliases; the list is cleared
                        // after each entry because checkDuplicateKey appends.
                        this.checkDuplicateKey(ref keyList, targetKeys);
                        foreach (string targetKey in keyList)
                        {
                            if (this.mParameterModelListToRead.Count > 0 && this.mParameterModelListToRead.Keys.Contains(targetKey))
                            {
                                tempobj = this.mParameterModelListToRead[targetKey];
                                if (this.mParameterCollection.Count > 0)
                                {
                                    this.mParameterCollection.TryGetValue(targetKey, out iparam);
                                    if (iparam != null)
                                    {
                                        string convertedVal = string.Empty;
                                        string tUnit = string.Empty;
                                        string decimalValue = string.Empty;

                                        // The unit comes from the Unit column, replaced by
                                        // UnitUniqueId for the two families in gettUnit; the
                                        // source value is converted with the target's unit and
                                        // decimals before the limits are compared.
                                        iparam.GetColumnValue("Unit", out tUnit);
                                        iparam.GetColumnValue("Decimal", out decimalValue);
                                        this.gettUnit(iparam, ref tUnit);
                                        this.mController.ConvertToF(this.mTempUnitSettings, tUnit, float.Parse(value), decimalValue, out convertedVal);
                                        this.setDynamicMinMaxValue(targetKey, tUnit, decimalValue, valMaxOrMin, convertedVal, tempobj);
                                    }
                                }
                            }
                        }

                        keyList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Get tUnit
        /// </summary>
        /// <param name="objParameter"></param>
        /// <param name="tUnit"></param>
        private void gettUnit(IParameter objParameter, ref string tUnit)
        {
            // For every other family tUnit keeps the value the caller passed in.
            var deviceFamily = this.getName0();
            if (deviceFamily.ToUpper() == "AK-CC55" || deviceFamily.ToUpper() == "AK-CC25")
            {
                objParameter.GetColumnValue("UnitUniqueId", out tUnit);
            }
        }

        /// <summary>
        /// The Init DIConfigCollection.
        /// </summary>
        private void InitDIConfigCollection()
        {
            // Each of the three fixed keys present in mParameterCollection has its current value
            // stored as text in mManualDICollection, replacing any earlier entry; absent keys are
            // skipped.
            string[] ManualDIKeys = new string[] { "Id_1056200", "Id_1056217", "Id_1056234" };
            foreach (string item in ManualDIKeys)
            {
                if (this.mParameterCollection.Keys.Contains(item))
                {
                    this.mParameterCollection.TryGetValue(item, out IParameter param);
                    string message = param.Value.ToString();
                    this.mManualDICollection[item] = message;
                }
            }
        }

        /// <summary>
        /// Add Visibility For ERCWS
        /// </summary>
        private void addVisibilityForERCWS()
        {
            // Only one family name triggers executeERCWSVisibility, and the comparison is
            // case-sensitive.
            if (this.getName0() == "ERC21X")
            {
                this.executeERCWSVisibility();
            }
        }

        /// <summary>
        ///  Check whether it is protected device or not with MainSwitch
        /// </summary>
        /// <param name="objParamColletn"></param>
        /// <param name="name0"></param>
        private bool MainSwitchValue(IParameter objParamColletn, string name0)
        {
            // Value is a float, so equality uses a tolerance of 0.000001. The first family
            // protects at value 2; other families protect at value 1 only when MainSwitchProtected
            // reports them as supported.
            if (name0 == "ERC21X" && Math.Abs(objParamColletn.Value - 2) < 0.000001)
            {
                return true;
            }

            if (name0 != "ERC21X" && Utility.MainSwitchProtected.IsMainSwitchSupported(name0) && Math.Abs(objParamColletn.Value - 1) < 0.000001)
            {
                return true;
            }



            return false;
        }

        /// <summary>
        /// Mainswitch Popup Dialog SelectedNo
        /// </summary>
        private int handleMainSwitchPopupDialogSelectedNo()
        {
            // Returns 0, the same result as the default branch of handleMainSwitchPopUpMessage.
            // Unless an export triggered the prompt, the grid's old values are restored;
            // afterwards the switch is marked protected and the popup and export flags are
            // cleared.
            this.mController.UpdateAutomationDataParse(this.mConnectedDeviceInfo.DeviceKey, ref this.mIsAutomationParse);
            this.mIsProtectedPopUpEnabled = true;
            if (!this.mIsExportSettingsClicked)
            {
                this.setOldValuesInDataGrid();
                this.addVisibilityForERCWS();
            }

            this.mIsMainSwitchProtected = 1;
            this.mIsExportSettingsClicked = false;
            this.mIsMainSwitchPopupOpened = false;
            return 0;
        }

        /// <summary>
        /// Mainswitch Popup Dialog SelectedYes
        /// </summary>
        private int handleMainSwitchPopupDialogSelectedYes(string Mainswitch_key, IParameter objParamColletn)
        {
            // Returns 1 after queuing the main-switch parameter in mWriteParameterCollection and
            // marking the switch unprotected.
            this.mController.UpdateAutomationDataParse(this.mConnectedDeviceInfo.DeviceKey, ref this.mIsAutomationParse);
            this.mIsMainSwitchPopupOpened = false;
            this.saveMainSwitchToWriteCollection(this.mWriteParameterCollection, Mainswitch_key, objParamColletn);
            this.mIsExportSettingsClicked = false;
            this.mIsMainSwitchProtected = 0;
            return 1;
        }

        /// <summary>
        /// Mainswitch Popup Message Display
        /// </summary>
        /// <param name="Mainswitch_key"></param>
        /// <param name="name0"></param>
        private int handleMainSwitchPopUpMessage(string Mainswitch_key, string name0)
        {
            // result stays 1 when no prompt is shown, which happens if the switch value is not
            // protected or a popup is already open.
            int result = 1;
            this.mController.UpdateAutomationDataParse(this.mConnectedDeviceInfo.DeviceKey, ref this.mIsMainSwitchPopupOpened);
            this.mParameterCollection.TryGetValue(Mainswitch_key, out IParameter objParamColletn);
            // mIsMainSwitchPopupOpened is set before the dialog, so a call while it is set shows
            // no second dialog.
            if (this.MainSwitchValue(objParamColletn, name0) && !this.mIsMainSwitchPopupOpened)
            {
                this.hideProgress();
                this.mIsMainSwitchPopupOpened = true;
                var message1 = this.mResourceMgr.GetString("ParameterProtected", this.mCultureKey);
                // The second line of text depends on whether the current project is of the family
                // passed to isCurrentProjectAvailable; both texts come from resources for the
                // current culture key.
                var message2 = this.isCurrentProjectAvailable("ERC21X") ? "Msg_MainswitchOff" : "Msg_MainswitchStop";
                var confirm = MessageBoxDisplay.Show(message1 + Environment.NewLine + this.mResourceMgr.GetString(message2, this.mCultureKey), "KoolProg", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
                switch (confirm)
                {
                    // The dialog offers OK and Cancel; No is treated like Cancel. Either way the
                    // handlers run only when a connected or project device key exists; otherwise
                    // result keeps 1.
                    case System.Windows.Forms.DialogResult.Cancel:
                    case System.Windows.Forms.DialogResult.No:
                        if (!string.IsNullOrEmpty(this.mConnectedDeviceInfo.DeviceKey) || !string.IsNullOrEmpty(this.mProjectInfo.DeviceKey))
                        {
                            result = this.handleMainSwitchPopupDialogSelectedNo();
                        }

                        break;
                    case System.Windows.Forms.DialogResult.OK:
                        if (!string.IsNullOrEmpty(this.mConnectedDeviceInfo.DeviceKey) || !string.IsNullOrEmpty(this.mProjectInfo.DeviceKey))
                        {
                            result = this.handleMainSwitchPopupDialogSelectedYes(Mainswitch_key, objParamColletn);
                        }

                        break;
                    // Any other dialog result resets the flags as a refusal does, without
                    // restoring the grid, and returns 0.
                    default:
                        this.mController.UpdateAutomationDataParse(this.mConnectedDeviceInfo.DeviceKey, ref this.mIsAutomationParse);
                        this.mIsMainSwitchPopupOpened = false;
                        this.mIsMainSwitchProtected = 1;
                        this.mIsProtectedPopUpEnabled = true;
                        this.mIsExportSettingsClicked = false;
                        result = 0;
                        break;
                }
            }

            return result;
        }
        #endregion
    }
}
