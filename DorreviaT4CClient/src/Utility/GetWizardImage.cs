/*
 * Turns an EKE-100 parameter's value into the string the wizard shows. That string is the value
 * itself, an enum name, a name1-prefixed variant, or one of "S3", "S4" and "SH control". The mode
 * and sensor entries for channels A and B are read from mTempCollection and truncated to ints. A
 * chain of predicates over name1, parameterName, tabIndex and the resolved value is then tried in
 * a fixed order, and the first one that holds picks an evaluator fed with either the channel A or
 * the channel B ints. If none holds, the resolved value is returned.
 */
using Dorrevia.Framework;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Dorrevia.T4CClient.Utility
{
    public class GetWizardImage
    {
        /// <summary>
        /// A plain cast truncates toward zero, so 1.9 becomes 1 and -0.7 becomes 0; the mode codes
        /// below are compared as these ints.
        /// </summary>
        public void ConvertFloatToInt(float floatValue, out int intValue)
        {
            intValue = (int)floatValue;
        }
        /// <summary>
        /// mController and mDeviceKey_EKE100 feed only the enum lookup. name gates the whole
        /// method, name1 selects variants and prefixes some returned texts, and tabIndex splits the
        /// branches: the A branches test tabs 0 and 1, the B branches tabs 2 and 3.
        /// </summary>
        public string GetWizardSpecificImage(IController mController, string mDeviceKey_EKE100, string name, string name1, IParameter objIParameter, string parameterName, string parameter_Value, int tabIndex, Dictionary<string, float> mTempCollection)
        {
            string result = parameter_Value;
            // Any name other than exactly "EKE-100" returns parameter_Value untouched, before the
            // collection or the controller is consulted.
            if (IsNonCoreEke100Name(name)) return result;
            
            // A missing key leaves the out value at 0, so an absent mode or sensor is treated
            // exactly like mode 0 or sensor 0 below.
            mTempCollection.TryGetValue("Par_Operation_mode_A", out float operationMode_A);
            mTempCollection.TryGetValue("Par_Operation_mode_B", out float operationMode_B);
            mTempCollection.TryGetValue("Par_Thermostatic_mode_A", out float thermostaticMode_A);
            mTempCollection.TryGetValue("Par_Thermostatic_mode_B", out float thermostaticMode_B);
            mTempCollection.TryGetValue("Par_Thermostatic_sensor_A", out float thermostaticSensor_A);
            mTempCollection.TryGetValue("Par_Thermostatic_sensor_B", out float thermostaticSensor_B);
            ConvertFloatToInt(operationMode_A, out int operatationModeA_Int);
            ConvertFloatToInt(thermostaticMode_A, out int thermostaticModeA_Int);
            ConvertFloatToInt(thermostaticSensor_A, out int thermostaticSensorA_Int);
            ConvertFloatToInt(operationMode_B, out int operationModeB_Int);
            ConvertFloatToInt(thermostaticMode_B, out int thermostaticModeB_Int);
            ConvertFloatToInt(thermostaticSensor_B, out int thermostaticSensorB_Int);
            // For enum parameters the raw value is swapped for the name the controller gives for
            // the enum in the "Enum" column and the parameter's value as an int. With an empty
            // column, result stays parameter_Value. All later checks compare against this resolved
            // text.
            if (objIParameter.DataType == "Enum")
            {
                objIParameter.GetColumnValue("Enum", out string enumName);
                if (!string.IsNullOrEmpty(enumName))
                {
                    mController.GetEnumName(mDeviceKey_EKE100, enumName, (int)objIParameter.Value, out result);
                }
            }
            // Order decides the outcome. For example, "inp_S2B" on tab 0 is taken by the channel A
            // configuration branch and never reaches the channel B one, and "CutIn/CutOut" on tab
            // 1 goes to the channel A cut-in evaluator.
            if (IsModbusControlledIO(name1, result))
            {
                return name1 + "_" + result;
            }
            else if (IsName2VAndParameterIsThermostaticSensorA(name1, parameterName))
            {
                return result;
            }
            else if (IsS2AConfigurationParameterOrSHControlParameter(tabIndex, result))
            {
                return EvaluateConfigurationParameter(operatationModeA_Int, thermostaticModeA_Int, thermostaticSensorA_Int, name1, tabIndex, result);
            }
            else if(IsCutinCutOutorMTROperationModeAParameter(tabIndex, result))
            {
                return EvaluateCutInCutOutMTRConfigurationParameter(operatationModeA_Int, thermostaticModeA_Int, thermostaticSensorA_Int, result);
            }
            else if (IsS2BConfigurationParameterOrSHControlParameter(parameterName, result))
            {
                return EvaluateConfigurationParameter(operationModeB_Int, thermostaticModeB_Int, thermostaticSensorB_Int, name1, tabIndex, result);
            }
            else if (IsCutinCutOutorMTROperationModeBParameter(tabIndex, result))
            {
                return EvaluateCutInCutOutMTRConfigurationParameter(operationModeB_Int, thermostaticModeB_Int, thermostaticSensorB_Int, result);
            }
            else if (IsNotUsedOperationModeAParameter(result, tabIndex))
            {
                return EvaluateNotUsedParameter(operatationModeA_Int, thermostaticModeA_Int, thermostaticSensorA_Int, name1, tabIndex, result);
            }
            else if (IsNotUsedOperationModeBParameter(result, tabIndex))
            {
                return EvaluateNotUsedParameter(operationModeB_Int, thermostaticModeB_Int, thermostaticSensorB_Int, name1, tabIndex, result);
            }
            return result;
        }
        private bool IsNonCoreEke100Name(string name) => name != "EKE-100";
        private bool IsModbusControlledIO(string name1, string parameterValue) => (name1 == "EKE-100 2V" || name1 == "EKE-100 1V") && parameterValue == "Modbus Controlled I/O";
        private bool IsName2VAndParameterIsThermostaticSensorA(string name1, string parameterName) => name1 == "EKE-100 2V" && parameterName == "Par_Thermostatic_sensor_A";
        /// <summary>
        /// Channel A configuration values need tab 0 or 1 and one of four values; "Modbus" and
        /// "inp_S2A" are accepted here but not by the channel B test below.
        /// </summary>
        private bool IsS2AConfigurationParameterOrSHControlParameter(int tabIndex, string parameterValue) => (tabIndex == 0 || tabIndex == 1) && (parameterValue == "inp_S2A" || parameterValue == "inp_S2B" || parameterValue == "SH control" || parameterValue == "Modbus");
        private bool IsS2BConfigurationParameterOrSHControlParameter(string parameterName, string parameterValue) => parameterName != "Operation mode A" && (parameterValue == "inp_S2B" || parameterValue == "SH control");
        private bool IsCutinCutOutorMTROperationModeAParameter(int tabIndex, string parameterValue) => (tabIndex == 0 || tabIndex == 1) && (parameterValue == "CutIn/CutOut" || parameterValue == "MTR");
        private bool IsCutinCutOutorMTROperationModeBParameter(int tabIndex, string parameterValue) => (tabIndex == 2 || tabIndex == 3) && (parameterValue == "CutIn/CutOut" || parameterValue == "MTR");
        private bool IsNotUsedOperationModeAParameter(string parameterValue, int tabIndex) => parameterValue == "Not used" && (tabIndex == 0 ||tabIndex == 1);
        private bool IsNotUsedOperationModeBParameter(string parameterValue, int tabIndex) => parameterValue == "Not used" && tabIndex == 2;
        /// <summary>
        /// First branch: mode 0, 1 or 9 with thermostatic mode 1 or 2 on tab 0, 1 or 2 gives "S3"
        /// when the sensor is 0 and "S4" for any other sensor. For example, mode 1, thermostatic 2,
        /// sensor 1 on tab 0 gives "S4". Mode 2 is handed to EvaluateOperationMode2, mode 0 with
        /// thermostatic 0 gives "SH control", and anything else keeps paramValue.
        /// </summary>
        private string EvaluateConfigurationParameter(int operationMode, int thermostaticMode, int thermostaticSensor, string name1, int tabIndex, string paramValue)
        {
            if ((operationMode == 0 || operationMode == 1 || operationMode == 9) && (((thermostaticMode == 1 || thermostaticMode == 2) && (tabIndex == 0 || tabIndex == 1 || tabIndex == 2))))
            {
                return thermostaticSensor == 0 ? "S3" : "S4";
            }
            else if (operationMode == 2)
            {
                return EvaluateOperationMode2(operationMode, name1, thermostaticMode, thermostaticSensor, paramValue);
            }
            else if (operationMode == 0 && thermostaticMode == 0)
            {
                return "SH control";
            }
            return paramValue;
        }
        /// <summary>
        /// Branches are tried top to bottom, so earlier ones mask later ones. Mode 2 with
        /// thermostatic mode 1 on tab 0 yields "SH control", not the Modbus text, and mode 0 on tab
        /// 2 yields "SH control" whatever the sensor. Mode 0 with a sensor other than 0 or 1 falls
        /// through to paramValue.
        /// </summary>
        private string EvaluateNotUsedParameter(int operationMode, int thermostaticMode, int thermostaticSensor, string name1, int tabIndex, string paramValue)
        {
            if (operationMode == 9 && paramValue == "Not used")
            {
                return name1 + "_Not used";
            }
            else if (operationMode == 0 && tabIndex == 2)
            {
                return "SH control";
            }
            else if (operationMode == 0 && thermostaticMode == 0)
            {
                return "SH control";
            }
            else if (thermostaticMode == 1 && (tabIndex == 0 || tabIndex == 2))
            {
                return "SH control";
            }
            else if (operationMode == 0 && thermostaticMode != 0 && thermostaticSensor == 0)
            {
                return "S3";
            }
            else if (operationMode == 0 && thermostaticMode != 0 && thermostaticSensor == 1)
            {
                return "S4";
            }
            else if (operationMode == 2)
            {
                return name1 + "_Modbus Controlled I/O";
            }
            return paramValue;
        }
        /// <summary>
        /// Its only caller passes mode 2. "inp_S2A" always maps to name1 + "_Modbus Controlled
        /// I/O", while "Modbus" does so only with thermostatic mode 0 and sensor 0. "SH control"
        /// with thermostatic mode 1 or 2 becomes "S3" or "S4" for sensor 0 or 1, and every other
        /// combination keeps paramValue.
        /// </summary>
        private string EvaluateOperationMode2(int operationMode, string name1, int thermostaticMode, int thermostaticSensor, string paramValue)
        {
            if (operationMode == 2)
            {
                if (paramValue == "inp_S2A" || ((thermostaticMode == 0 && thermostaticSensor == 0) && paramValue == "Modbus"))
                {
                    return name1 + "_Modbus Controlled I/O";
                }
                else if (paramValue == "SH control" && (thermostaticMode == 1 || thermostaticMode == 2) && thermostaticSensor == 0)
                {
                    return "S3";
                }
                else if (paramValue == "SH control" && (thermostaticMode == 1 || thermostaticMode == 2) && thermostaticSensor == 1)
                {
                    return "S4";
                }
            }
            return paramValue;
        }
        /// <summary>
        /// Only mode 0 changes the value. With thermostatic mode 0, 1 or 2, sensor 0 gives "S3" and
        /// any other sensor gives "S4". Mode 0 with thermostatic mode 3, or any other mode, keeps
        /// paramValue.
        /// </summary>
        private string EvaluateCutInCutOutMTRConfigurationParameter(int operationMode, int thermostaticMode, int thermostaticSensor, string paramValue)
        {
            if (operationMode == 0 && (thermostaticMode == 0 || thermostaticMode == 1 || thermostaticMode == 2))
            {
                return thermostaticSensor == 0? "S3" : "S4";
            }
            return paramValue;
        }
    }
}
