using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using Dorrevia.Framework;
using Dorrevia.T4CClient.Utility;
using Dorrevia.Utility;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// The Modbus settings of one controller family (SettingsValue.xml; AK-CC25 and AK-CC55 have
    /// their own group). Saving also writes them to the USB gateway, when one is plugged in, and
    /// asks gateways newer than 3.25 to restart with them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ModbusSetting : Window
    {
        private readonly IController mController = null;
        private readonly string mControllerName;
        /// <summary>
        /// Reads and writes the Modbus group of the settings file for mControllerName.
        /// </summary>
        private readonly Settings mSettings = null;
        private readonly GetKoolKeyInfo mKoolKeyInfo = new GetKoolKeyInfo();
        private readonly ResourceManager mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
        private ModbusSettingProps mModbusSettings = null;

        public string KoolKeyDrivePath { get; private set; } = string.Empty;
        /// <summary>
        /// 1 when the gateway was asked to restart itself with the new settings, else 0.
        /// </summary>
        public int KoolKeyRestartStatus { get; private set; }
        /// <summary>
        /// The gateway's software version; 0 when there is none or it cannot be read.
        /// </summary>
        public double KoolKeySWVersion { get; private set; }

        public ModbusSetting(IController controller, string controllerName)
        {
            InitializeComponent();
            mController = controller;
            mControllerName = controllerName;
            mSettings = new Settings(controller, controllerName);
        }

        /// <summary>
        /// The gateway's REBOOT entry: 0 once it has restarted, -1 when it cannot be read.
        /// </summary>
        public int getRebootValue()
        {
            int value;
            return int.TryParse(mKoolKeyInfo.ReadSetting("REBOOT"), out value) ? value : -1;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lblController.Text = mControllerName;
            Dictionary<string, string> values;
            if (mController.GetSettingsValues(out values, true, mControllerName) == 1
                && mSettings.ValidateModbusSettingValue(values, out mModbusSettings) == 1)
            {
                txtAddress.Text = mModbusSettings.ModbusAddress;
                cmbBaudrate.Text = mModbusSettings.ModbusBaudrate;
                cmbParity.Text = mModbusSettings.ModbusParitybit;
                cmbStopbit.Text = mModbusSettings.ModbusStopbit;
            }
            else
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("Msg_UnableToStartAppliaction"), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Close();
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            int address;
            if (!int.TryParse(txtAddress.Text, out address) || address < 1 || address > 247)
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("PleaseEnterTheValueBetween") + " 1 " + mResourceMgr.GetString("to") + " 247", "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            mModbusSettings.ModbusAddress = address.ToString();
            mModbusSettings.ModbusBaudrate = cmbBaudrate.Text;
            mModbusSettings.ModbusParitybit = cmbParity.Text;
            mModbusSettings.ModbusStopbit = cmbStopbit.Text;

            string filePath = Path.Combine(Constants.AppDataPath, "SettingsValue.xml");
            int result = mSettings.SetXMLValue(mModbusSettings.ModbusAddress, "MODBUSADDRESS", filePath, true);
            result &= mSettings.SetXMLValue(mModbusSettings.ModbusBaudrate, "BAUDRATE", filePath, true);
            result &= mSettings.SetXMLValue(mModbusSettings.ModbusParitybit, "PARITYBIT", filePath, true);
            result &= mSettings.SetXMLValue(mModbusSettings.ModbusStopbit, "STOPBIT", filePath, true);
            if (result != 1)
            {
                MessageBoxDisplay.Show(mResourceMgr.GetString("SettingsNotSaved"), "KoolProg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (mKoolKeyInfo.FindKoolKey() == 1)
            {
                KoolKeyDrivePath = mKoolKeyInfo.KoolKeyDrivePath;
                KoolKeySWVersion = mKoolKeyInfo.getKoolKeyVersion();
                // Gateways up to 3.25 cannot restart themselves; they are restarted by hand.
                KoolKeyRestartStatus = KoolKeySWVersion > 3.25 ? 1 : 0;
                mModbusSettings.ModbusAutoReboot = KoolKeyRestartStatus.ToString();
                mKoolKeyInfo.UpdateModbusSettingsFile(mModbusSettings, KoolKeyDrivePath);
            }
            DialogResult = true;
        }
    }
}
