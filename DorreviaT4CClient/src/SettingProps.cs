/*
 * Two plain data holders for client settings. SettingProps keeps general preferences as public
 * string fields, each starting as an empty string. ModbusSettingProps keeps serial Modbus
 * connection options as string properties that start as null. Its Clone method builds a new
 * instance holding the same eight values, so a caller can edit the copy without touching the
 * original object.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    /// <summary>
    /// Shared all the setting properties
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SettingProps
    {
        /// <summary>
        /// Every value is kept as a string, including numeric or on/off ones such as
        /// RefreshInterval or EnablePasswordProtection, so callers must parse them.
        /// </summary>
        public string Language = string.Empty;
        public string FilePath = string.Empty;
        public string SWUpdate = string.Empty;
        public string IsfirstEntry = string.Empty;
        public string MaxRecentProjects = string.Empty;
        public string Units = string.Empty;
        public string Decimalformat = string.Empty;
        public string RefreshInterval = string.Empty;
        public string TimeDelay = string.Empty;
        public string TimeDelayBetweenRefresh = string.Empty;
        public string EnablePasswordProtection = string.Empty;
        public string CANBaudRate = string.Empty;
        public string SaveASFilePath = string.Empty;
        public string OpenFilePath = string.Empty;
        public string OpenCDFFilePath = string.Empty;
        public string LastConnectedController = string.Empty;
        public string UserName = string.Empty;
    }

    public class ModbusSettingProps
    {
        /// <summary>
        /// These properties have no initializer, so they stay null until assigned.
        /// </summary>
        public string ModbusAddress { get; set; }
        public string ModbusComport { get; set; }
        public string ModbusBaudrate { get; set; }
        public string ModbusDatabit { get; set; }
        public string ModbusParitybit { get; set; }
        public string ModbusStopbit { get; set; }
        public string Protocol { get; set; }
        public string ModbusAutoReboot { get; set; }

        /// <summary>
        /// Copies each property by assignment. Because strings are immutable, later assignments on
        /// either object never show up in the other.
        /// </summary>
        public ModbusSettingProps Clone()
        {
            return new ModbusSettingProps()
            {
                ModbusAddress = ModbusAddress,
                ModbusComport = ModbusComport,
                ModbusBaudrate = ModbusBaudrate,
                ModbusDatabit = ModbusDatabit,
                ModbusParitybit = ModbusParitybit,
                ModbusStopbit = ModbusStopbit,
                Protocol = Protocol,
                ModbusAutoReboot = ModbusAutoReboot
            };
        }

    }

}
