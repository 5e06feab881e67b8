using System.Configuration;

namespace Dorrevia.T4CClient.Properties
{
    /// <summary>
    /// The user settings of the program, kept per user by the .NET settings store.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// True until the splash screen has run once.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FirstTime
        {
            get { return (bool)this["FirstTime"]; }
            set { this["FirstTime"] = value; }
        }
    }
}
