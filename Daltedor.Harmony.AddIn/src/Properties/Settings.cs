using System.Configuration;
using System.Diagnostics;

namespace Daltedor.Harmony.AddIn.Properties
{
    /// <summary>
    /// The add-in's user settings: the recently used save locations, the last target location and
    /// whether the save dialog shows its extra options.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        public System.Collections.Specialized.StringCollection RecentLocations
        {
            get { return (System.Collections.Specialized.StringCollection)this["RecentLocations"]; }
            set { this["RecentLocations"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastTargetLocation
        {
            get { return (string)this["LastTargetLocation"]; }
            set { this["LastTargetLocation"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool MoreOptionsExtended
        {
            get { return (bool)this["MoreOptionsExtended"]; }
            set { this["MoreOptionsExtended"] = value; }
        }
    }
}
