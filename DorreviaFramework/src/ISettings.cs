using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Interface for Settings
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// This function shall initialize the settings file
        /// Creates a settings file if file doesnt exist
        /// </summary>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int Init();

        /// <summary>
        /// Gets the default language.
        /// </summary>
        /// <param name="DefaultLanguage">The default language.</param>
        /// <returns></returns>
        int GetDefaultLanguage(out string DefaultLanguage);

        /// <summary>
        /// Sets the default language.
        /// </summary>
        /// <param name="Language">The language.</param>
        /// <returns></returns>
        int SetDefaultLanguage(string Language);

        /// <summary>
        /// Gets the default location.
        /// </summary>
        /// <param name="DefaultLocation">The default location.</param>
        /// <returns></returns>
        int GetDefaultLocation(out string DefaultLocation);

        /// <summary>
        /// Gets the password protection status.
        /// </summary>
        /// <param name="ISPwdProtected">if set to <c>true</c> [IS PWD protected].</param>
        /// <returns></returns>
        int GetPasswordProtectionStatus(out bool ISPwdProtected);

        /// <summary>
        /// Gets the user ID.
        /// </summary>
        /// <param name="UserID">The user ID.</param>
        /// <returns></returns>
        int GetUserID(out string UserID);

        /// <summary>
        /// Creates the settings file.
        /// </summary>
        /// <param name="FilePath">The file path.</param>
        /// <returns></returns>
        int CreateSettingsFile(String FilePath);

        /// <summary>
        /// Determines whether [is valid settings file] [the specified settings file].
        /// </summary>
        /// <param name="FilePath">The settings file.</param>
        /// <returns>
        ///   <c>true</c> if [is valid settings file] [the specified settings file]; otherwise, <c>false</c>.
        /// </returns>
        int IsValidSettingsFile(string FilePath);

        /// <summary>
        /// Determines whether [is first time entry] [the specified settings file].
        /// </summary>
        /// <param name="FilePath">The settings file.</param>
        /// <param name="SettingsName">Name of the settings.</param>
        /// <param name="GroupName">Name of the group.</param>
        /// <param name="EntryStatus">The entrystatus.</param>
        /// <param name="ModbusEntryStatus">The modbus entrystatus.</param>
        /// <returns>
        ///   <c>true</c> if [is first time entry] [the specified settings file]; otherwise, <c>false</c>.
        /// </returns>
        int IsFirstTimeEntry(string FilePath, string SettingsName, string GroupName,
                              out string EntryStatus, out string ModbusEntryStatus);

        /// <summary>
        /// Hands back the update-check setting as a string, not as a bool.
        /// </summary>
        int GetSWUpdateStatus(out string CheckUpdate);

        /// <summary>
        /// Writes Value to AttributeName in the XML file at Filepath.
        /// </summary>
        int SetXMLValue(string Value, string AttributeName, string Filepath);

        /// <summary>
        /// This function get the Setting Values
        /// </summary>
        /// <param name="settingsValue">The setting value.</param>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int GetSettingsValues(out Dictionary<string, string> settingsValue, bool IsModbusSetting, string Name0);

        /// <summary>
        /// Reads one attribute by settings name and group name and passes the value out.
        /// </summary>
        int parseXml(string SettingsName,
                              string GroupName, out string AttributeValue);

        /// <summary>
        /// Stores the temperature unit; its spelling matches GetTempratureUnit.
        /// </summary>
        int SetTempratureUnit(string TemparatureUnit);

        int GetTempratureUnit(out string TempratureUnit);

        /// <summary>
        /// The refresh interval comes back as a string, so callers must parse it before using it as
        /// a timeout.
        /// </summary>
        int GetRefreshInterval(out string TimeoutInterval);

        /// <summary>
        /// Unlike the other getters, this returns the value directly and gives no status code.
        /// </summary>
        string GetValue(string SettingName);

        int GetSaveASLocation(out String SaveASLocation);

        int GetOpenFileLocation(out String OpenFileLocation);

        int GetOpenCDFLocation(out String OpenCDFLocation);

        /// <summary>
        /// Lists the cultures that can be chosen as the application language.
        /// </summary>
        int GetSupportedLanguages(out List<CultureInfo> SupportCulture);

        /// <summary>
        /// Adds the Modbus settings section to an existing settings file.
        /// </summary>
        int AppendModbusSettingInSettingFile(string FilePath);

        /// <summary>
        /// Variant of the call above that adds the section in the AKCC25 form.
        /// </summary>
        int AppendModbusSettingFORAKCC25InSettingFile(string FilePath);
    }
}
