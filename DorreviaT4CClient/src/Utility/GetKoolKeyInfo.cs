using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// Finds the USB gateway that shows itself as a removable drive labelled KOOLKEY, and reads and
    /// writes the Modbus settings file on it (ModbusSettings.xml, in the Group/ModbusSettingsName
    /// form of SettingsValue.xml). The gateway reports its software version there as SWVERSION and
    /// clears REBOOT once it has restarted with new settings.
    /// </summary>
    public class GetKoolKeyInfo
    {
        private const string VolumeLabel = "KOOLKEY";
        private const string SettingsFileName = "ModbusSettings.xml";

        /// <summary>
        /// The root folder of the gateway drive; empty until FindKoolKey has found one.
        /// </summary>
        public string KoolKeyDrivePath { get; private set; } = string.Empty;

        /// <summary>
        /// Returns 1 and sets KoolKeyDrivePath when the gateway drive is present, else 0.
        /// </summary>
        public int FindKoolKey()
        {
            DriveInfo drive = DriveInfo.GetDrives().FirstOrDefault(d => d.IsReady && d.DriveType == DriveType.Removable
                && string.Equals(d.VolumeLabel, VolumeLabel, StringComparison.OrdinalIgnoreCase));
            KoolKeyDrivePath = drive != null ? drive.RootDirectory.FullName : string.Empty;
            return drive != null ? 1 : 0;
        }

        /// <summary>
        /// The gateway's software version, or 0 when it cannot be read.
        /// </summary>
        public double getKoolKeyVersion()
        {
            double version;
            return double.TryParse(ReadSetting("SWVERSION"), NumberStyles.Float, CultureInfo.InvariantCulture, out version) ? version : 0;
        }

        /// <summary>
        /// The value of one entry of the gateway's settings file, or null when the gateway, the
        /// file or the entry is missing.
        /// </summary>
        public string ReadSetting(string name)
        {
            string filePath = Path.Combine(KoolKeyDrivePath, SettingsFileName);
            if (string.IsNullOrEmpty(KoolKeyDrivePath) || !File.Exists(filePath))
                return null;
            return XDocument.Load(filePath).Descendants("ModbusSettingsName")
                .Where(x => (string)x.Attribute("name") == name)
                .Select(x => (string)x.Attribute("value")).FirstOrDefault();
        }

        /// <summary>
        /// Writes the settings file to the gateway drive at drivePath. Returns 1 when written,
        /// 0 when there is no drive.
        /// </summary>
        public int UpdateModbusSettingsFile(ModbusSettingProps settings, string drivePath)
        {
            if (string.IsNullOrEmpty(drivePath) || !Directory.Exists(drivePath))
                return 0;
            XElement group = new XElement("Group", new XAttribute("name", "ModbusSettings"),
                Entry("MODBUSADDRESS", settings.ModbusAddress),
                Entry("BAUDRATE", settings.ModbusBaudrate),
                Entry("DATABIT", settings.ModbusDatabit),
                Entry("PARITYBIT", settings.ModbusParitybit),
                Entry("STOPBIT", settings.ModbusStopbit),
                Entry("REBOOT", settings.ModbusAutoReboot));
            new XDocument(new XElement("SETTINGS", group)).Save(Path.Combine(drivePath, SettingsFileName));
            return 1;
        }

        private static XElement Entry(string name, string value)
        {
            return new XElement("ModbusSettingsName", new XAttribute("name", name), new XAttribute("value", value ?? string.Empty));
        }
    }
}
